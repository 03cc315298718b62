#!/usr/bin/env bash
# Builds the screen, creates web/App_Data/ixlelin.db from db/ixlelin.sql when it is missing, and
# serves web/ with fastcgi-mono-server4 (on 127.0.0.1:${FCGI_PORT:-9000}) behind nginx on http://127.0.0.1:${PORT:-8080}/.
# Ctrl-C stops both.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-9000}
dotnet build src -c Release -o web/bin
mkdir -p web/App_Data
[ -f web/App_Data/ixlelin.db ] || sqlite3 web/App_Data/ixlelin.db < db/ixlelin.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        root $root/web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi_port;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$root/web" /socket=tcp:127.0.0.1:$fcgi_port &
mono_pid=$!
trap 'kill $mono_pid 2>/dev/null; rm -rf "$run"' EXIT
echo "Serving http://127.0.0.1:$port/UID02802B.aspx (Ctrl-C stops)"
nginx -c "$run/nginx.conf"

using System;
using System.Configuration;
using System.Text;
using System.Web;
namespace Ixlelin.Framework.Util
{
    public static class ZZGeneral
    {
        /// <summary>UTF-8 text as Base64.</summary>
        public static string Base64Encoder(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? ""));
        }

        /// <summary>The config's DbName setting: the name of the connection string to use.</summary>
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }

        /// <summary>A field of the current request (query string or form), "" when missing.</summary>
        public static string XRequest(string name)
        {
            return HttpContext.Current.Request[name] ?? "";
        }
    }
}

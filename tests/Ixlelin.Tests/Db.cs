using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// <summary>
    /// A fresh database from db/ixlelin.sql for each test, named by the config as in Web.config,
    /// and requests run through the screen's handler as ASP.NET runs them.
    /// </summary>
    public static class Db
    {
        public const string Site = @"
INSERT INTO ZZLIVE VALUES ('B1', 'U1', 'EN');
INSERT INTO ZZDOCSPERM VALUES ('UID02802B', 'U1', 'ACCESS'), ('UID02802B', 'U1', 'ADDNEW'), ('UID02802B', 'U1', 'UPDATE'), ('UID02802B', 'U1', 'DELETE');
INSERT INTO VENRTBM (VEN_CODE, VEN_NAME01) VALUES ('V1', 'Vendor One');
INSERT INTO VQTHDTM (VQT_NO, VEN_CODE, CCY_CODE) VALUES ('Q0001', 'V1', 'USD'), ('Q0002', 'V1', 'EUR');
INSERT INTO UOMTBLM (UOM_CODE) VALUES ('PCS'), ('BOX');
INSERT INTO PARTBLM (ITEM_NO, ITEM_NAME01, ITEM_NAME02, UOM_CODE) VALUES ('I1', 'Bolt', 'M6 bolt', 'PCS'), ('I2', 'Nut', 'M6 nut', 'PCS');";

        public const string Lines = @"
INSERT INTO VQTDTLM (VQT_DT, VQT_NO, SERIAL_NO, ITEM_NO, UOM_CODE, VEN_ITEM_NO, VQT_QTY, VQT_UNIT_PRICE) VALUES
    ('Q00010001', 'Q0001', 1, 'I1', 'PCS', 'AX-1', 5, 2.5), ('Q00010002', 'Q0001', 2, 'I2', 'PCS', 'BX-2', 7, 1),
    ('Q00010003', 'Q0001', 3, 'I1', 'PCS', 'CX-3', 9, 3), ('Q00020001', 'Q0002', 1, 'I2', 'PCS', 'DX-9', 1, 1);";

        static Db()
        {
            // Under Mono the test host's domain has no entry assembly, so its config system finds
            // no config file, and System.Web swaps in one that needs a web host. Give it back the
            // client one, reading this assembly's config as ASP.NET reads Web.config.
            FieldInfo objField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object objSystem = objField.GetValue(null);
            objSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objSystem, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
            new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            objField.SetValue(null, objSystem);
        }

        /// <summary>A new database with the schema, the framework rows and the given rows.</summary>
        public static void Fresh(string sql = Site)
        {
            string objDir = Path.Combine(Path.GetTempPath(), "ixlelin-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(objDir);
            AppDomain.CurrentDomain.SetData("DataDirectory", objDir);
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ixlelin.sql")) + sql);
        }

        public static void Exec(string sql)
        {
            Scalar(sql);
        }

        public static object Scalar(string sql)
        {
            using (SqliteConnection objConnection = new SqliteConnection(ConfigurationManager.ConnectionStrings["Ixlelin"].ConnectionString))
            {
                objConnection.Open();
                using (SqliteCommand objCommand = objConnection.CreateCommand())
                {
                    objCommand.CommandText = sql;
                    return objCommand.ExecuteScalar();
                }
            }
        }

        /// <summary>One request to UID02802B.aspx with these fields (name, value, ...); the page written.</summary>
        public static string Page(params string[] fields)
        {
            string objQuery = "ZZLiveBlock=B1&ZZPanel.UID02802A.XVQT_NO=Q0001";
            for (int i = 0; i + 1 < fields.Length; i += 2) objQuery += "&" + HttpUtility.UrlEncode(fields[i]) + "=" + HttpUtility.UrlEncode(fields[i + 1]);
            StringWriter objOutput = new StringWriter();
            HttpContext objContext = new HttpContext(new HttpRequest("UID02802B.aspx", "http://127.0.0.1/UID02802B.aspx", objQuery), new HttpResponse(objOutput));
            HttpContext.Current = objContext;
            new Ixlelin.UserPanel.UID02802BUI().ProcessRequest(objContext);
            return objOutput.ToString();
        }
    }
}

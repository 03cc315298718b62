using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
namespace Ixlelin.Framework
{
    /// <summary>
    /// Data permission of a logon on a table (ZZDATAPERM): its security codes restrict which
    /// rows it reaches, its SECURITY_RIGHT which rows it may change.
    /// </summary>
    public class ZZDataPermission : BLogic
    {
        public string TABLE_NAME { get; set; } = "";
        public VContexts ACCESS_AUTH { get; set; } = new VContexts();

        private VContexts Row(string table)
        {
            return VContexts.Select(Trans, "SELECT * FROM ZZDATAPERM WHERE TABLE_NAME = @p0 AND LOGON_ID = @p1", table, ZZLOGON_ID).FirstOrDefault() ?? new VContexts();
        }

        public void DataAccessRight()
        {
            ACCESS_AUTH = Row(TABLE_NAME);
        }

        private static void Restrict(Condition objCondition, VContexts objAuth)
        {
            for (int i = 1; i <= 6; i++)
            {
                string objCode = objAuth.getValue("SECURITY_CODE" + i);
                if (objCode != "") objCondition.Equals("ZSECURITY_CODE" + i, objCode);
            }
        }

        /// <summary>Restricts to the rows the logon reaches in the current TABLE_NAME.</summary>
        public void AccessCondition(Condition objCondition)
        {
            Restrict(objCondition, Row(TABLE_NAME));
        }

        /// <summary>As ACCESS_AUTH reaches, and no row whose right is above the logon's.</summary>
        public void UpdateCondition(Condition objCondition)
        {
            if (ACCESS_AUTH.Count == 0) return;
            Restrict(objCondition, ACCESS_AUTH);
            objCondition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
        }

        public void DeleteCondition(Condition objCondition)
        {
            UpdateCondition(objCondition);
        }
    }

    /// <summary>The rights of a logon on a screen (ZZDOCSPERM): ACCESS, ADDNEW, UPDATE...</summary>
    public class ZZDocsPermission : BLogic
    {
        public bool AccessRight(string uid, string logon, string right)
        {
            return VContexts.Select(Trans, "SELECT RIGHT_CODE FROM ZZDOCSPERM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", uid, logon, right).Count > 0;
        }
    }

    /// <summary>The site's settings (ZZSETTING).</summary>
    public class ZZSetting : BLogic
    {
        /// <summary>True when the setting, or the default where it has none, is YES.</summary>
        public bool getBoolean(string code, string defaultValue)
        {
            VContexts objRow = VContexts.Select(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", code).FirstOrDefault();
            return (objRow == null ? defaultValue : objRow.getValue("SETTING_VALUE")).Trim().ToUpperInvariant() == "YES";
        }
    }

    /// <summary>A screen's configured default values (ZZDEFAULT), for the fields left empty.</summary>
    public class ZZDefault : BLogic
    {
        private XConvert _Convert = new XConvert();
        public string UID_CODE { get; set; } = "";

        private string Lookup(string column, bool empty, string current)
        {
            if (!empty) return current;
            VContexts objRow = VContexts.Select(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, column).FirstOrDefault();
            return objRow == null ? current : objRow.getValue("DEFAULT_VALUE");
        }

        public string getDefault(string column, string current)
        {
            return Lookup(column, current == "", current);
        }
        public int getDefault(string column, int current)
        {
            return _Convert.ToInt(Lookup(column, current == 0, _Convert.ToString(current)));
        }
        public decimal getDefault(string column, decimal current)
        {
            return _Convert.ToDecimal(Lookup(column, current == 0, _Convert.ToString(current)));
        }
        public bool getDefault(string column, bool current)
        {
            return _Convert.ToBoolean(Lookup(column, !current, _Convert.ToString(current)));
        }
    }
}

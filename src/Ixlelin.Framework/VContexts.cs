using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using System.Linq;
using Ixlelin.Framework.Util;
namespace Ixlelin.Framework
{
    /// <summary>
    /// Named values; a missing name reads "". Text holds them all as one string (Base64 pairs
    /// separated by '|'), the form in which a panel keeps them.
    /// </summary>
    public class VContexts
    {
        private Dictionary<string, string> _Values = new Dictionary<string, string>();
        private XConvert _Convert = new XConvert();

        public string this[string name]
        {
            get { return getValue(name); }
            set { _Values[name] = value ?? ""; }
        }
        public IEnumerable<string> Names
        {
            get { return _Values.Keys; }
        }
        public int Count
        {
            get { return _Values.Count; }
        }
        public string getValue(string name)
        {
            string objValue;
            return _Values.TryGetValue(name, out objValue) ? objValue : "";
        }
        public int getInteger(string name)
        {
            return _Convert.ToInt(getValue(name));
        }
        public bool getBoolean(string name)
        {
            return _Convert.ToBoolean(getValue(name));
        }
        public string Text
        {
            get { return string.Join("|", _Values.Select(v => ZZGeneral.Base64Encoder(v.Key + "=" + v.Value))); }
        }
        public static VContexts Parse(string text)
        {
            Spliter objSpliter = new Spliter(text);
            objSpliter.DecodeBase64 = true;
            objSpliter.Split();
            VContexts objVContexts = new VContexts();
            foreach (string objName in objSpliter.Names) objVContexts[objName] = objSpliter[objName];
            return objVContexts;
        }
    
        /// <summary>The rows of a framework query, each as named text; values go as @p0, @p1...</summary>
        internal static List<VContexts> Select(StreamContext trans, string sql, params object[] values)
        {
            Dictionary<string, object> objParameters = new Dictionary<string, object>();
            foreach (object objValue in values) StreamContext.AddParameter(objParameters, objValue);
            return trans.Run(sql, objParameters, r =>
            {
                List<VContexts> objRows = new List<VContexts>();
                while (r.Read())
                {
                    VContexts objRow = new VContexts();
                    for (int i = 0; i < r.FieldCount; i++) objRow[r.GetName(i)] = r.GetValue(i).ToString();
                    objRows.Add(objRow);
                }
                return objRows;
            });
        }
    }

    /// <summary>
    /// The request's status keys; a missing key reads "". The page writes them back as hidden
    /// fields.
    /// </summary>
    public class XStatus : VContexts
    {
        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string objName in new string[] { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts", "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" })
            {
                this[objName] = objHttpContext.Request[objName];
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
namespace Ixlelin.Framework
{
    /// <summary>
    /// The live sign-in blocks (ZZLIVE): [block] gives its LOGON_ID and LOGON_LANG. The sign-in
    /// screen, not part of this project, writes them.
    /// </summary>
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();
        public static XLiveManagement getInstance()
        {
            return _Instance;
        }
        public string DbName { get; set; } = "";

        public VContexts this[string block]
        {
            get
            {
                return VContexts.Select(new StreamContext(DbName), "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", block).FirstOrDefault() ?? new VContexts();
            }
        }
    }

    /// <summary>The captions of the screens (ZZCAPTION); a label with none reads as itself.</summary>
    public class ZZCaptions
    {
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();
        public string DbName { get; set; } = "";

        public void LoadCaption()
        {
            _Captions.Clear();
            foreach (VContexts objRow in VContexts.Select(new StreamContext(DbName), "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
            {
                _Captions[objRow.getValue("UID_CODE") + "|" + objRow.getValue("LABEL_ID")] = objRow.getValue("CAPTION");
            }
        }

        public string Caption(string uid, string label)
        {
            string objCaption;
            return _Captions.TryGetValue(uid + "|" + label, out objCaption) ? objCaption : label;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
namespace Ixlelin.Framework
{
    /// <summary>Builds the panels of a screen from the request's ZZPanel.UID.KEY fields.</summary>
    public class dbTab : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public WebPanels Panels { get; private set; } = new WebPanels();

        public void Create()
        {
            Panels = new WebPanels();
            HttpRequest objRequest = HttpContext.Current.Request;
            foreach (string objName in objRequest.QueryString.AllKeys.Concat(objRequest.Form.AllKeys))
            {
                if (objName != null && objName.StartsWith(WebPanels.PREFIX))
                {
                    Panels.Values[objName.Substring(WebPanels.PREFIX.Length)] = objRequest[objName];
                }
            }
        }
    }

    /// <summary>
    /// Buttons (ZZBTNS) of the ';'-separated BTNS_CODE sets, of the class BTN_CLASS_CODE (any
    /// when empty), whose DATA_STATUS is empty or lists DATA_STATUS_CODE, by ORDINAL.
    /// </summary>
    public class ZZBTNS : BLogic
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string BTN_CLASS_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public List<VContexts> BTNS { get; private set; } = new List<VContexts>();

        public void Process()
        {
            BTNS = new List<VContexts>();
            foreach (string objCode in BTNS_CODE.Split(';').Where(c => c != ""))
            {
                BTNS.AddRange(VContexts.Select(Trans, "SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 AND (@p1 = '' OR BTN_CLASS_CODE = @p1) ORDER BY ORDINAL", objCode, BTN_CLASS_CODE)
                    .Where(b => b.getValue("DATA_STATUS") == "" || b.getValue("DATA_STATUS").Split(',').Contains(DATA_STATUS_CODE)));
            }
        }
    }

    /// <summary>The toolbar of a screen: the ZZBTNS buttons of BTNS_CODE, as WebBTNS.</summary>
    public class dbToolbar : BLogic
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public WebBTNS XWebBTNS { get; private set; } = new WebBTNS();

        public void Process()
        {
            ZZBTNS objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = BTNS_CODE;
            objZZBTNS.UID_CODE = UID_CODE;
            objZZBTNS.Trans = Trans;
            objZZBTNS.DATA_STATUS_CODE = DATA_STATUS_CODE;
            objZZBTNS.Process();
            XWebBTNS = new WebBTNS();
            XWebBTNS.BTNS = objZZBTNS.BTNS;
        }
    }

    /// <summary>The custom fields of a screen (ZZCDF), by ORDINAL.</summary>
    public class ZZCDF : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = VContexts.Select(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>The field status rules of a screen (ZZDEPEND): OBJECT_NAME takes STATUS_CODE.</summary>
    public class XDepend : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public List<VContexts> Depends { get; private set; } = new List<VContexts>();

        public void Process()
        {
            Depends = VContexts.Select(Trans, "SELECT OBJECT_NAME, STATUS_CODE FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
        }
    }

    /// <summary>The option lists of a screen.</summary>
    public class XOption : BLogic
    {
        public string UID_CODE { get; set; } = "";
    }
}

/*
 * Assembles one screen as an HTML page whose single form posts back to the request path. OnInit
 * copies posted fields into the attached form controls and quick lookup. Render then writes, in
 * order, the hidden status and panel fields, the toolbar, the messages, the lookup, the form and
 * the list. The script's Post function fills the hidden event fields and submits, so buttons, row
 * clicks and page buttons all travel the same way. Parts must be attached before OnInit and
 * Render, which use whatever is attached at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The page of a screen: it takes the posted values into its controls (OnInit) and writes
    /// the status and panel fields, the toolbar, the messages, the quick lookup, the form and the
    /// list (Render), with the one small script that posts the events.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// Post needs hidden fields named ZZEventArgs, ZZEventStatus and ZZEventOpts in the first
        /// form, which Render writes from WindowsStatus. RefreshData reposts DEFAULT only while the
        /// view status is ADDNEW or UPDATE, and Page sets the named field and posts RETRIEVE; with
        /// an empty status.
        /// </summary>
        private const string SCRIPT = "function Post(a,s,o){var f=document.forms[0];f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;if(o!=null)f.ZZEventOpts.value=o;f.submit();}"
            + "function RefreshData(u,m,b){var v=document.forms[0].ZZVIEW_STATUS_CODE.value;if(v=='ADDNEW'||v=='UPDATE')Post('DEFAULT',v);}"
            + "function Page(n,p){document.forms[0].elements[n].value=p;Post('RETRIEVE;','');}";
        private const string STYLE = "input[readonly],textarea[readonly]{background:#eee}tr.Pointer{font-weight:bold}table.Wxf tr[onclick]{cursor:pointer}";
        /// <summary>
        /// These defaults are empty, so a screen without AddPanels, AddWebForm or AddToolBar still
        /// renders; the lookup and list stay null and are skipped.
        /// </summary>
        private WebPanels _Panels = new WebPanels();
        private WebLookup _Lookup;
        private XForm _Form = new XForm();
        private WebCellsPanel _WxfPanel;
        private WebBTNS _ToolBar = new WebBTNS();
        private string _Action = "";

        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; } = "";
        public string LOGON_LANG { get; set; } = "";
        public string DbName { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string Template { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
        public void AddWebForm(XForm objForm) { _Form = objForm; }
        public void AddWxfPanel(WebCellsPanel objPanel) { _WxfPanel = objPanel; }
        public void AddToolBar(WebBTNS objBTNS) { _ToolBar = objBTNS; }

        /// <summary>Each form control, the lookup and its option take the posted value of their Name.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest objRequest = objHttpContext.Request;
            // The form's action is this path, so each post returns to the same screen.
            _Action = objRequest.Path;
            // A control whose field is absent, as on a first request, gets ""; only controls in
            // _Form.Objects are filled, not those added with AuthObject.
            foreach (AComponent objComponent in _Form.Objects) objComponent.Text = objRequest[objComponent.Name] ?? "";
            if (_Lookup == null) return;
            _Lookup.Text = objRequest[_Lookup.Name] ?? "";
            WebOption objOption = _Lookup.XWebOption;
            // The option keeps the posted choice; otherwise it takes the first option's key, or ""
            // when it has no options.
            if (objOption != null) objOption.Text = objRequest[objOption.Name] ?? objOption.Options.Select(o => o.Key).FirstOrDefault() ?? "";
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            ZZCaptions objCaptions = new ZZCaptions();
            objCaptions.DbName = DbName;
            // Captions are read from the database on every render; a label with no caption prints
            // as the label itself.
            objCaptions.LoadCaption();
            string objTitle = HttpUtility.HtmlEncode(objCaptions.Caption(UID_CODE, "lbl_" + UID_CODE));
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + objTitle + "</title><style>" + STYLE + "</style><script>" + SCRIPT + "</script></head><body>");
            objTextWriter.Write("<h1>" + objTitle + "</h1><form method=\"post\" action=\"" + AComponent.E(_Action) + "\">");
            foreach (string objName in WindowsStatus.Names)
            {
                // ZZEventArgs and ZZEventOpts are written empty, so a later submit carries no
                // event unless Post sets one. IsPostBack is always written as 1, and every other
                // status value is echoed unchanged.
                AComponent.Hidden(objTextWriter, objName, objName == "ZZEventArgs" || objName == "ZZEventOpts" ? "" : objName == "IsPostBack" ? "1" : WindowsStatus[objName]);
            }
            // Each panel value goes out as ZZPanel. plus its uid.key name, so uid ORDER with key
            // FILTER posts as ZZPanel.ORDER.FILTER.
            foreach (string objName in _Panels.Values.Names) AComponent.Hidden(objTextWriter, WebPanels.PREFIX + objName, _Panels.Values[objName]);
            _ToolBar.Render(objTextWriter, VIEW_STATUS_CODE, UID_CODE, objCaptions);
            objTextWriter.Write("<ul class=\"Exceptions\">");
            foreach (LogisticException objException in Exceptions)
            {
                // Each message reads as the caption of lbl_ plus its Name, a colon, the caption of
                // its Logistic code and its Refx, all encoded as one string.
                objTextWriter.Write("<li>" + HttpUtility.HtmlEncode(objCaptions.Caption(UID_CODE, "lbl_" + objException.Name) + ": " + objCaptions.Caption(UID_CODE, objException.Logistic) + " " + objException.Refx) + "</li>");
            }
            objTextWriter.Write("</ul>");
            if (_Lookup != null) _Lookup.Render(objTextWriter, UID_CODE, objCaptions);
            _Form.Render(objTextWriter, VIEW_STATUS_CODE);
            if (_WxfPanel != null) _WxfPanel.Render(objTextWriter, objCaptions);
            objTextWriter.Write("</form></body></html>");
        }
    }

    /// <summary>
    /// Values kept across requests per screen and key, posted as ZZPanel.UID.KEY fields; a
    /// missing value reads "".
    /// </summary>
    public class WebPanels
    {
        internal const string PREFIX = "ZZPanel.";
        internal VContexts Values = new VContexts();

        public string this[string uid, string key]
        {
            get { return Values[uid + "." + key]; }
            set { Values[uid + "." + key] = value; }
        }
        /// <summary>
        /// A null context stores ""; otherwise its Text form is stored, which getVContexts parses
        /// back into names and values.
        /// </summary>
        public void setValue(string uid, string key, VContexts objVContexts)
        {
            this[uid, key] = objVContexts == null ? "" : objVContexts.Text;
        }
        public VContexts getVContexts(string uid, string key)
        {
            return VContexts.Parse(this[uid, key]);
        }
    }

    /// <summary>
    /// Toolbar buttons (ZZBTNS rows): each shown when its VIEW_STATUS is empty or lists the view
    /// status, posting its EVENT_ARGS and EVENT_STATUS.
    /// </summary>
    public class WebBTNS
    {
        public List<VContexts> BTNS { get; set; } = new List<VContexts>();

        internal void Render(HtmlTextWriter objTextWriter, string viewStatus, string uid, ZZCaptions objCaptions)
        {
            string objView = viewStatus == "" ? "VIEW" : viewStatus;
            objTextWriter.Write("<div class=\"Toolbar\">");
            // A button shows when its VIEW_STATUS is empty or, once split on commas with no
            // trimming, holds the view exactly. ADDNEW,UPDATE shows in UPDATE but not in VIEW, and
            // an empty view status is matched as VIEW.
            foreach (VContexts objButton in BTNS.Where(b => b.getValue("VIEW_STATUS") == "" || b.getValue("VIEW_STATUS").Split(',').Contains(objView)))
            {
                // Event values are escaped for a JavaScript string, then the whole handler is
                // passed through AComponent.E before it goes into the attribute.
                string objClick = "Post('" + HttpUtility.JavaScriptStringEncode(objButton.getValue("EVENT_ARGS")) + "','" + HttpUtility.JavaScriptStringEncode(objButton.getValue("EVENT_STATUS")) + "')";
                objTextWriter.Write("<button type=\"button\" name=\"Btn_" + AComponent.E(objButton.getValue("BTN_CODE")) + "\" onclick=\"" + AComponent.E(objClick) + "\">" + HttpUtility.HtmlEncode(objCaptions.Caption(uid, objButton.getValue("LABEL_ID"))) + "</button> ");
            }
            objTextWriter.Write("</div>");
        }
    }

    /// <summary>The quick lookup: a search text, the column option, and a find button that posts RETRIEVE;LOOKUP.</summary>
    public class WebLookup
    {
        public string Name { get; set; } = "Txt_Quick_Data";
        public string Text { get; set; } = "";
        public string UGET_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebOption XWebOption { get; set; }

        internal void Render(HtmlTextWriter objTextWriter, string uid, ZZCaptions objCaptions)
        {
            objTextWriter.Write("<div class=\"Lookup\">");
            // The column option is written before the search box; the find button posts
            // RETRIEVE;LOOKUP with an empty status.
            if (XWebOption != null) XWebOption.Render(objTextWriter);
            objTextWriter.Write("<input type=\"text\" name=\"" + AComponent.E(Name) + "\" value=\"" + AComponent.E(Text) + "\"> <button type=\"button\" name=\"Btn_LOOKUP\" onclick=\"Post('RETRIEVE;LOOKUP','')\">" + HttpUtility.HtmlEncode(objCaptions.Caption(uid, "lbl_LOOKUP")) + "</button></div>");
        }
    }

    /// <summary>A choice among options (value, caption); HIDDEN keeps it as a hidden field.</summary>
    public class WebOption
    {
        internal List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";

        public void Add(string value, string caption)
        {
            Options.Add(new KeyValuePair<string, string>(value, caption));
        }

        internal void Render(HtmlTextWriter objTextWriter)
        {
            // A HIDDEN option writes only its current Text as a hidden field, so the value still
            // posts without a visible choice.
            if (STATUS_CODE == "HIDDEN")
            {
                AComponent.Hidden(objTextWriter, Name, Text);
                return;
            }
            objTextWriter.Write("<select name=\"" + AComponent.E(Name) + "\">");
            foreach (KeyValuePair<string, string> objOption in Options)
            {
                // The option whose key equals Text is marked selected; if none match, no option
                // carries the mark.
                objTextWriter.Write("<option value=\"" + AComponent.E(objOption.Key) + "\"" + (objOption.Key == Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(objOption.Value) + "</option>");
            }
            objTextWriter.Write("</select> ");
        }
    }
}

using System;
using System.Linq;
using System.Web;
using System.Web.UI;
namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A form control: its request field Name, its Text and caption, its place on the form, and
    /// STATUS_CODE, the view statuses (e.g. ADDNEW,UPDATE) in which it is editable; HIDDEN makes
    /// it a hidden field; in any other status it is read-only but still posted.
    /// </summary>
    public class AComponent
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string Caption { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string OnBlurEvents { get; set; } = "";
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public int COLSPAN { get; set; } = 1;
        public int ROWSPAN { get; set; } = 1;
        public int Index { get; set; }
        public bool Compulsory { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }

        internal static string E(string text)
        {
            return HttpUtility.HtmlAttributeEncode(text ?? "");
        }

        internal static void Hidden(HtmlTextWriter objTextWriter, string name, string value)
        {
            objTextWriter.Write("<input type=\"hidden\" name=\"" + E(name) + "\" value=\"" + E(value) + "\">");
        }

        internal bool IsHidden
        {
            get { return STATUS_CODE == "HIDDEN"; }
        }

        internal bool IsEditable(string viewStatus)
        {
            return STATUS_CODE.Split(',').Contains(viewStatus == "" ? "VIEW" : viewStatus);
        }

        protected string Attributes(string viewStatus)
        {
            string objAttributes = " name=\"" + E(Name) + "\" id=\"" + E(Name) + "\"";
            if (!IsEditable(viewStatus)) return objAttributes + " readonly";
            return OnBlurEvents == "" ? objAttributes : objAttributes + " onblur=\"" + E(OnBlurEvents) + "\"";
        }

        /// <summary>Writes the control's input (or hidden field) for the view status.</summary>
        internal virtual void RenderInput(HtmlTextWriter objTextWriter, string viewStatus)
        {
            if (IsHidden)
            {
                Hidden(objTextWriter, Name, Text);
                return;
            }
            string objLength = Length > 0 ? " size=\"" + Math.Min(Length, 40) + "\" maxlength=\"" + Length + "\"" : "";
            objTextWriter.Write("<input type=\"" + InputType + "\"" + Attributes(viewStatus) + objLength + " value=\"" + E(Text) + "\">");
        }

        protected virtual string InputType
        {
            get { return "text"; }
        }
    }

    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; }
        public string UGET_CODE { get; set; } = "";
    }

    public class WebDigitBox : AComponent { }

    public class WebFloatBox : AComponent { }

    public class WebDateBox : AComponent
    {
        protected override string InputType
        {
            get { return "date"; }
        }
    }

    public class WebHideBox : AComponent
    {
        public WebHideBox()
        {
            STATUS_CODE = "HIDDEN";
        }
    }

    public class WebMemoBox : AComponent
    {
        internal override void RenderInput(HtmlTextWriter objTextWriter, string viewStatus)
        {
            if (IsHidden) { base.RenderInput(objTextWriter, viewStatus); return; }
            objTextWriter.Write("<textarea" + Attributes(viewStatus) + " rows=\"" + Math.Max(Height, 2) + "\" cols=\"" + Math.Min(Math.Max(Length, 20), 80) + "\">" + HttpUtility.HtmlEncode(Text) + "</textarea>");
        }
    }

    /// <summary>A check box: it posts True when ticked; read-only, it still posts its value.</summary>
    public class WebCheckBox : AComponent
    {
        internal override void RenderInput(HtmlTextWriter objTextWriter, string viewStatus)
        {
            if (IsHidden) { base.RenderInput(objTextWriter, viewStatus); return; }
            string objChecked = new Util.XConvert().ToBoolean(Text) ? " checked" : "";
            if (IsEditable(viewStatus))
            {
                objTextWriter.Write("<input type=\"checkbox\"" + Attributes(viewStatus) + " value=\"True\"" + objChecked + ">");
            }
            else
            {
                objTextWriter.Write("<input type=\"checkbox\" disabled" + objChecked + ">");
                Hidden(objTextWriter, Name, objChecked == "" ? "" : "True");
            }
        }
    }

    /// <summary>A caption shown as text: it is not posted.</summary>
    public class WebCaption : AComponent
    {
        internal override void RenderInput(HtmlTextWriter objTextWriter, string viewStatus)
        {
            objTextWriter.Write("<span id=\"" + E(Name) + "\">" + HttpUtility.HtmlEncode(Text) + "</span>");
        }
    }

    /// <summary>The browse screen (UGET_CODE) that can fill a box; those screens are not part of this project.</summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; } = "";
        public string Data_Viewer { get; set; } = "";
        public string ACTIVE_FIELD { get; set; } = "";
    }
}

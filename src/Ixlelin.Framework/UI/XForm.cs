/*
 * Lays out a screen's form as an HTML table with a caption cell and an input cell per control.
 * Render sorts the added controls by Index and appends those from AuthObject unsorted. It writes
 * every hidden control first, outside the table, then each visible one, starting a new row at
 * NEW_LINE. AddXDepend rewrites STATUS_CODE on controls matched by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The form of a screen: its controls in Index order, a new row at each NEW_LINE, then the
    /// controls added with AuthObject in the order they came.
    /// </summary>
    public class XForm
    {
        internal List<AComponent> Objects = new List<AComponent>();
        private List<AComponent> _AuthObjects = new List<AComponent>();
        public string UID_CODE { get; set; } = "";
        public string DbName { get; set; } = "";

        public void AddObject(AComponent objComponent)
        {
            Objects.Add(objComponent);
        }

        public void AuthObject(AComponent objComponent)
        {
            _AuthObjects.Add(objComponent);
        }

        /// <summary>Each rule gives the control named OBJECT_NAME its STATUS_CODE.</summary>
        public void AddXDepend(List<VContexts> objDepends)
        {
            foreach (VContexts objDepend in objDepends)
            {
                // Every control with that name is changed, and a later rule for the same name
                // overrides an earlier one.
                foreach (AComponent objComponent in Objects.Where(o => o.Name == objDepend.getValue("OBJECT_NAME")))
                {
                    objComponent.STATUS_CODE = objDepend.getValue("STATUS_CODE");
                }
            }
        }

        internal void Render(HtmlTextWriter objTextWriter, string viewStatus)
        {
            // OrderBy is stable, so controls with equal Index keep the order they were added in.
            List<AComponent> objComponents = Objects.OrderBy(o => o.Index).Concat(_AuthObjects).ToList();
            foreach (AComponent objComponent in objComponents.Where(o => o.IsHidden)) objComponent.RenderInput(objTextWriter, viewStatus);
            objTextWriter.Write("<table class=\"XForm\"><tr>");
            bool objEmptyRow = true;
            foreach (AComponent objComponent in objComponents.Where(o => !o.IsHidden))
            {
                // A new row starts only once the current one has a control, so NEW_LINE on the
                // first visible control adds no empty row.
                if (objComponent.NEW_LINE && !objEmptyRow) objTextWriter.Write("</tr><tr>");
                objTextWriter.Write("<th>" + HttpUtility.HtmlEncode(objComponent.Caption) + (objComponent.Compulsory ? " *" : "") + "</th><td colspan=\"" + objComponent.COLSPAN + "\">");
                objComponent.RenderInput(objTextWriter, viewStatus);
                objTextWriter.Write("</td>");
                objEmptyRow = false;
            }
            objTextWriter.Write("</tr></table>");
        }
    }
}

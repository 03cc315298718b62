using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The HTTP handler of a screen: ASP.NET creates it from Web.config, and each request runs
    /// OnInit, Process (which dispatches ZZEventArgs to the On* handlers) and Render.
    /// </summary>
    public class BaseAction : IHttpHandler
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string ZZVIEW_STATUS_CODE { get; set; } = "";

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/html";
            OnInit(objHttpContext);
            Process();
            HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            Render(objTextWriter);
            objTextWriter.Flush();
        }

        public virtual void OnInit(HttpContext objHttpContext) { ; }
        public virtual void Render(HtmlTextWriter objTextWriter) { ; }
        public virtual void OnRetrieve(string cDefined_Code) { ; }
        public virtual void OnDefault() { ; }
        public virtual void OnAddNew() { ; }
        public virtual void OnUpdate() { ; }
        public virtual void OnDelete() { ; }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { ; }

        /// <summary>
        /// RETRIEVE;code (or nothing, on a first visit), DEFAULT, ADDNEW, UPDATE, DELETE and
        /// USERDEF;action;code.
        /// </summary>
        public virtual void Process()
        {
            string[] objArgs = (ZZEventArgs ?? "").Split(';');
            switch (objArgs[0])
            {
                case "":
                case "RETRIEVE": OnRetrieve(objArgs.Length > 1 ? objArgs[1] : ""); break;
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                case "USERDEF": OnUserDef(objArgs.Length > 1 ? objArgs[1] : "", objArgs.Length > 2 ? objArgs[2] : ""); break;
            }
        }
    }
}

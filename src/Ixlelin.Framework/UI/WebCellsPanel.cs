/*
 * Builds a screen's list and writes it as a paged, clickable HTML table. Process runs the stored
 * statement with the queued where clauses and copies each result row into _Wxf. It tags each row
 * with a PK_DATA made from its key columns. Render writes one page of those rows and the page
 * buttons. OnInit and Process must both run before Render.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The list of a screen: the rows of its ZZSQL statement USQL_CODE with the where clauses
    /// added, PageSize rows a page with page buttons; a row posts RETRIEVE;PICKUP with its
    /// PK_DATA, and the row whose PK_DATA is Pointer_Value is marked.
    /// </summary>
    public class WebCellsPanel
    {
        /// <summary>
        /// Clauses are replayed in the order they were added, inside Process, after the statement
        /// loads and before Make; a clause added after Process changes nothing.
        /// </summary>
        private List<Action<ZZQLite>> _Clauses = new List<Action<ZZQLite>>();
        private Wxf _Wxf = new Wxf();

        public string ZZMUKI_EDITION { get; set; } = "";
        public string Name { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public bool IsRender { get; set; }
        public bool WxfLook_Up { get; set; }
        public int PageSize { get; set; } = 15;
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string Pointer_Value { get; set; } = "";
        /// <summary>The list's own state: PAGE, the page shown.</summary>
        public VContexts VIEW_STATUS { get; set; } = new VContexts();

        public void OnInit(HttpContext objHttpContext)
        {
            VIEW_STATUS = new VContexts();
            // Reads the field that Render writes as Name_PAGE; when that field is missing it is
            // stored as "" and reads as page 0.
            VIEW_STATUS["PAGE"] = objHttpContext.Request[Name + "_PAGE"];
        }

        public void AddSimpleWhereClause(string table, string column, object value)
        {
            _Clauses.Add(q => q.AddSimpleWhereClause(table, column, value));
        }

        public void AddXWhereClause(string kind, string columns, string text)
        {
            _Clauses.Add(q => q.AddXWhereClause(kind, columns, text));
        }

        public void Process()
        {
            ZZSQLStatement objStatement = new ZZSQLStatement();
            objStatement.Trans = Trans;
            objStatement.UID_CODE = UID_CODE;
            objStatement.Process(USQL_CODE);
            ZZQLite objZZQLite = objStatement.oZZQLite;
            foreach (Action<ZZQLite> objClause in _Clauses) objClause(objZZQLite);
            objZZQLite.Make();

            QueryRows objRows = new QueryRows(Trans);
            objRows.CommandText = objZZQLite.SQLStatement;
            objRows.Open();
            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = Trans;
            _Wxf.XDeclareStart();
            foreach (AttributeMapping objMap in objZZQLite.AttributeMappings) _Wxf.XDeclare(objMap);
            _Wxf.XDeclareFinal();
            // Cells are read by position, so the i-th result column pairs with the i-th declared
            // column.
            for (; !objRows.EOF; objRows.MoveNext())
            {
                List<string> objKeys = new List<string>();
                _Wxf.AddNew();
                for (int i = 0; i < _Wxf.Columns.Count; i++)
                {
                    AttributeMapping objMap = _Wxf.Columns[i];
                    _Wxf[objMap.Name] = objRows[i];
                    objZZCOLUMN.getDefault(objMap.TableName, objMap.ColumnName);
                    if (objZZCOLUMN.PK_COLUMN_BIT) objKeys.Add(ZZGeneral.Base64Encoder(objMap.ColumnName + "=" + objRows[i]));
                }
                _Wxf.PK_DATA = string.Join("|", objKeys);
                _Wxf.Update();
            }
            objRows.Close();
        }

        internal void Render(HtmlTextWriter objTextWriter, ZZCaptions objCaptions)
        {
            // With IsRender false not even the page field is written, so the next request shows
            // page 1.
            if (!IsRender) return;
            // Rounds up and is at least 1: 31 rows at 15 a page give (31+14)/15 = 3, and 0 rows
            // still give 1 page.
            int objPages = Math.Max(1, (_Wxf.Rows.Count + PageSize - 1) / PageSize);
            // A missing page reads 0 and becomes 1; with 31 rows, page 5 of 3 becomes 3 and shows
            // only row index 30.
            int objPage = Math.Min(Math.Max(1, VIEW_STATUS.getInteger("PAGE")), objPages);
            AComponent.Hidden(objTextWriter, Name + "_PAGE", objPage.ToString());
            objTextWriter.Write("<table class=\"Wxf\" id=\"" + AComponent.E(Name) + "\"><tr>");
            foreach (AttributeMapping objMap in _Wxf.Columns)
            {
                objTextWriter.Write("<th>" + HttpUtility.HtmlEncode(objCaptions.Caption(UID_CODE, "lbl_" + objMap.ColumnName)) + "</th>");
            }
            objTextWriter.Write("</tr>");
            for (int r = (objPage - 1) * PageSize; r < Math.Min(objPage * PageSize, _Wxf.Rows.Count); r++)
            {
                Dictionary<string, object> objRow = _Wxf.Rows[r];
                string objPK_DATA = objRow["PK_DATA"].ToString();
                // A click posts RETRIEVE;PICKUP with PK_DATA as the option value; the row matching
                // Pointer_Value gets the Pointer class, which the page style shows in bold.
                objTextWriter.Write("<tr" + (objPK_DATA == Pointer_Value ? " class=\"Pointer\"" : "") + " onclick=\"Post('RETRIEVE;PICKUP','','" + AComponent.E(objPK_DATA) + "')\">");
                foreach (AttributeMapping objMap in _Wxf.Columns)
                {
                    objTextWriter.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(objRow[objMap.Name], System.Globalization.CultureInfo.InvariantCulture)) + "</td>");
                }
                objTextWriter.Write("</tr>");
            }
            objTextWriter.Write("</table><div class=\"Pages\">");
            for (int p = 1; p <= objPages; p++)
            {
                // Sets the Name_PAGE field and posts RETRIEVE;, so OnInit reads the new page on
                // the next request; the current page's button is disabled.
                objTextWriter.Write("<button type=\"button\" onclick=\"Page('" + AComponent.E(Name) + "_PAGE'," + p + ")\"" + (p == objPage ? " disabled" : "") + ">" + p + "</button> ");
            }
            objTextWriter.Write("</div>");
        }
    }
}

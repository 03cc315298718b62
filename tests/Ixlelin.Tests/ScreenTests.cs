/*
 * Tests the quotation-line screen end to end. Each test seeds a new database, sends one or more
 * requests through Db.Page, which always adds live block B1 and header key Q0001, and reads the
 * HTML written. Value pulls a field's value out of the page by its name attribute, and ListRows
 * counts list rows by their PICKUP click handler, so the checks follow the markup itself. Across a
 * sequence of requests, state carries only in the fields the test posts back, such as ZZEventArgs,
 * ZZEventStatus and ZZVIEW_STATUS_CODE.
 */
using System.Text.RegularExpressions;
using System.Web;
using Ixlelin.Framework.Util;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>The screen's jobs, each a request to UID02802BUI as ASP.NET sends it.</summary>
    public class ScreenTests
    {

        /// <summary>The value the page gives the field, or null when it has no such field.</summary>
        private static string Value(string page, string name)
        {
            // Matches the name attribute, then the first value attribute in the same tag, and
            // HTML-decodes it. A tag with value before name, or a textarea, gives null.
            Match objMatch = Regex.Match(page, "name=\"" + Regex.Escape(name) + "\"[^>]*?value=\"([^\"]*)\"");
            return objMatch.Success ? HttpUtility.HtmlDecode(objMatch.Groups[1].Value) : null;
        }

        private static int ListRows(string page)
        {
            // Each list row has one RETRIEVE;PICKUP handler, so counting that text counts the rows
            // shown.
            return Regex.Matches(page, "Post\\('RETRIEVE;PICKUP'").Count;
        }

        [Fact]
        public void OpensTheQuotationWithItsLines()
        {
            string objMore = "";
            // Fourteen lines, Q00010004 to Q00010017, join the three of Db.Lines, seventeen in
            // all. The trailing ';' and line ends are trimmed so the new tuples continue Db.Lines'
            // INSERT.
            for (int i = 4; i <= 17; i++) objMore += ",('Q000100" + i.ToString("00") + "', 'Q0001', " + i + ", 'I2', 'PCS', '', 1, 1)";
            Db.Fresh(Db.Site + Db.Lines.TrimEnd(';', '\r', '\n') + objMore + ";");
            string objPage = Db.Page();
            Assert.Contains("<th>Quantity *</th>", objPage);
            Assert.Contains("name=\"Btn_NEW\"", objPage);
            Assert.Contains("name=\"Btn_EDIT\"", objPage);
            Assert.DoesNotContain("name=\"Btn_SAVE_ADDNEW\"", objPage);
            Assert.NotNull(Value(objPage, "Txt_Quick_Data"));
            Assert.Equal("Q00010001", Value(objPage, "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal("Vendor One", Value(objPage, "Txt_VARIABLE_VEN_NAME01"));
            // The first list page shows 15 rows and links page 2, which then shows the remaining
            // 17 − 15 = 2.
            Assert.Equal(15, ListRows(objPage));
            Assert.Contains("Page('Wxf_PAGE',2)", objPage);
            Assert.Equal(2, ListRows(Db.Page("Wxf_PAGE", "2", "IsPostBack", "1")));
            // A list link posts its key as lnk_VQTDTLM_VQT_DT, and the form then shows that line.
            Assert.Equal("Q00010002", Value(Db.Page("lnk_VQTDTLM_VQT_DT", "Q00010002"), "Txt_VQTDTLM_VQT_DT"));
        }

        [Fact]
        public void MovesThroughTheLines()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // LAST needs no current key. NEXT and PREV move from the posted Txt_VQTDTLM_VQT_DT,
            // and at either end the page writes caption, message and code together.
            Assert.Equal("Q00010003", Value(Db.Page("ZZEventArgs", "RETRIEVE;LAST"), "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal("Q00010002", Value(Db.Page("ZZEventArgs", "RETRIEVE;NEXT", "Txt_VQTDTLM_VQT_DT", "Q00010001"), "Txt_VQTDTLM_VQT_DT"));
            Assert.Contains("Line key: no next line DataEOF", Db.Page("ZZEventArgs", "RETRIEVE;NEXT", "Txt_VQTDTLM_VQT_DT", "Q00010003"));
            Assert.Contains("Line key: no previous line DataBOF", Db.Page("ZZEventArgs", "RETRIEVE;PREV", "Txt_VQTDTLM_VQT_DT", "Q00010001"));
        }

        [Fact]
        public void AddsANewLine()
        {
            Db.Fresh(Db.Site + Db.Lines + "INSERT INTO ZZDEFAULT VALUES ('UID02802B', 'VQT_DT_RMKS', 'by mail');");
            // DEFAULT while adding clears the posted line. Key, item and vendor item come back
            // empty, and serial and quantity come back 0. The remark shows the ZZDEFAULT text in
            // place of carton, and PRIM_VQT is unchecked. Quotation, vendor and currency are
            // filled from Q0001.
            string objNew = Db.Page("ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW", "ZZVIEW_STATUS_CODE", "VIEW", "Txt_VQTDTLM_VQT_NO", "Q0001",
                "Txt_VQTDTLM_VQT_DT", "Q00010001", "Txt_VQTDTLM_SERIAL_NO", "1", "Txt_VQTDTLM_ITEM_NO", "I1", "Txt_VQTDTLM_VEN_ITEM_NO", "AX-1",
                "Txt_VQTDTLM_VQT_QTY", "5", "Txt_VQTDTLM_PRIM_VQT", "True", "Txt_VQTDTLM_VQT_DT_RMKS", "carton");
            Assert.Equal("ADDNEW", Value(objNew, "ZZVIEW_STATUS_CODE"));
            Assert.Contains("by mail</textarea>", objNew);
            Assert.Equal("Q0001|V1|USD||0|||0", string.Join("|", Value(objNew, "Txt_VQTDTLM_VQT_NO"), Value(objNew, "Txt_VARIABLE_VEN_CODE"), Value(objNew, "Txt_VARIABLE_CCY_CODE"),
                Value(objNew, "Txt_VQTDTLM_VQT_DT"), Value(objNew, "Txt_VQTDTLM_SERIAL_NO"), Value(objNew, "Txt_VQTDTLM_ITEM_NO"), Value(objNew, "Txt_VQTDTLM_VEN_ITEM_NO"), Value(objNew, "Txt_VQTDTLM_VQT_QTY")));
            Assert.DoesNotContain("checked", objNew);
            // In ADDNEW the item field is editable and carries an onblur RefreshData handler.
            Assert.Matches("name=\"Txt_VQTDTLM_ITEM_NO\" id=\"Txt_VQTDTLM_ITEM_NO\" onblur=\"RefreshData", objNew);
            Assert.Contains("name=\"Btn_SAVE_ADDNEW\"", objNew);

            string[] objFields = { "Txt_VQTDTLM_VQT_NO", "Q0001", "Txt_VQTDTLM_ITEM_NO", "I2", "Txt_VQTDTLM_VQT_UNIT_PRICE", "4" };
            // With ZZVIEW_STATUS_CODE already ADDNEW, DEFAULT keeps the posted item I2 and fills
            // its name and its unit PCS.
            string objRefreshed = Db.Page(With(objFields, "ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW", "ZZVIEW_STATUS_CODE", "ADDNEW"));
            Assert.Equal("Nut", Value(objRefreshed, "Txt_VARIABLE_ITEM_NAME01"));
            Assert.Equal("PCS", Value(objRefreshed, "Txt_VQTDTLM_UOM_VQT"));

            // Saving without a quantity fails validation; the page stays in ADDNEW and shows the
            // field's message.
            string objMissing = Db.Page(With(objFields, "ZZEventArgs", "ADDNEW", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "ADDNEW"));
            Assert.Contains("Quantity: is required", objMissing);
            Assert.Equal("ADDNEW", Value(objMissing, "ZZVIEW_STATUS_CODE"));

            // With quantity 6 the line saves as Q00010004, next after the three lines of Db.Lines.
            // The page returns to VIEW and the list shows four rows.
            string objSaved = Db.Page(With(objFields, "ZZEventArgs", "ADDNEW", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "ADDNEW", "Txt_VQTDTLM_VQT_QTY", "6"));
            Assert.Equal("VIEW", Value(objSaved, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("Q00010004", Value(objSaved, "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal(4, ListRows(objSaved));
            Assert.Equal("I2|6|4", Db.Scalar("SELECT ITEM_NO || '|' || VQT_QTY || '|' || VQT_UNIT_PRICE FROM VQTDTLM WHERE VQT_DT = 'Q00010004'"));
        }

        /// <summary>
        /// Appends more after fields, so the shared pairs come first and each test adds its own
        /// event fields.
        /// </summary>
        private static string[] With(string[] fields, params string[] more)
        {
            string[] objAll = new string[fields.Length + more.Length];
            fields.CopyTo(objAll, 0);
            more.CopyTo(objAll, fields.Length);
            return objAll;
        }

        [Fact]
        public void EditsSavesAndCancels()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // RETRIEVE with an empty move and status UPDATE loads the posted key in edit mode,
            // where the quantity is a sized input.
            string objEdit = Db.Page("ZZEventArgs", "RETRIEVE;", "ZZEventStatus", "UPDATE", "Txt_VQTDTLM_VQT_DT", "Q00010002");
            Assert.Equal("UPDATE", Value(objEdit, "ZZVIEW_STATUS_CODE"));
            Assert.Matches("name=\"Txt_VQTDTLM_VQT_QTY\" id=\"Txt_VQTDTLM_VQT_QTY\" size", objEdit);
            // UPDATE posts the fields the line needs; the page returns to VIEW, and the stored
            // quantity and price change.
            string objSaved = Db.Page("ZZEventArgs", "UPDATE", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "UPDATE", "Txt_VQTDTLM_VQT_NO", "Q0001",
                "Txt_VQTDTLM_VQT_DT", "Q00010002", "Txt_VQTDTLM_ITEM_NO", "I2", "Txt_VQTDTLM_UOM_CODE", "PCS", "Txt_VQTDTLM_VQT_QTY", "8", "Txt_VQTDTLM_VQT_UNIT_PRICE", "1.5");
            Assert.Equal("VIEW", Value(objSaved, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("8|1.5", Db.Scalar("SELECT VQT_QTY || '|' || VQT_UNIT_PRICE FROM VQTDTLM WHERE VQT_DT = 'Q00010002'"));
            // CANCEL during UPDATE returns the page to VIEW.
            Assert.Equal("VIEW", Value(Db.Page("ZZEventArgs", "RETRIEVE;CANCEL", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "UPDATE"), "ZZVIEW_STATUS_CODE"));
        }

        [Fact]
        public void DeletesAndShowsTheNextLine()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // After Q00010001 is deleted, the page shows Q00010002, and the list holds the two
            // remaining Q0001 lines.
            string objPage = Db.Page("ZZEventArgs", "DELETE", "Txt_VQTDTLM_VQT_DT", "Q00010001");
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM VQTDTLM WHERE VQT_DT = 'Q00010001'"));
            Assert.Equal("Q00010002", Value(objPage, "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal(2, ListRows(objPage));
        }

        [Fact]
        public void LooksUpAnyColumnOrOneColumn()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // With no Txt_Quick_Field, BX is sought in any column and finds BX-2. The panel then
            // records ZZLOOKUP_ANY_COLUMN as the column.
            string objAny = Db.Page("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Data", "BX");
            Assert.Equal("Q00010002", Value(objAny, "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal(1, ListRows(objAny));
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", Value(objAny, "ZZPanel.UID02802B.column"));

            // Posting the panel's lookup and column back with ACTIVETAB restores the quick-search
            // text and the filtered one-row list.
            string objBack = Db.Page("ZZEventArgs", "RETRIEVE;ACTIVETAB", "ZZPanel.UID02802B.lookup", "BX", "ZZPanel.UID02802B.column", "ZZLOOKUP_ANY_COLUMN");
            Assert.Equal("BX", Value(objBack, "Txt_Quick_Data"));
            Assert.Equal(1, ListRows(objBack));

            // An empty Txt_Quick_Field searches VQT_DT and records that column in the panel.
            string objNoColumn = Db.Page("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Data", "Q00010003", "Txt_Quick_Field", "");
            Assert.Equal("Q00010003", Value(objNoColumn, "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal("VQT_DT", Value(objNoColumn, "ZZPanel.UID02802B.column"));

            // With ZZLOOKUP_ANY_COLUMN set to NO, the quick field becomes a select of columns
            // starting with VQT_NO. I1 in ITEM_NO finds its two Q0001 lines, Q00010001 and
            // Q00010003.
            Db.Exec("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
            string objOne = Db.Page("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Data", "I1", "Txt_Quick_Field", "VQTDTLM.ITEM_NO");
            Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"VQTDTLM.VQT_NO\">", objOne);
            Assert.Equal("Q00010001", Value(objOne, "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal(2, ListRows(objOne));
        }

        [Fact]
        public void PicksALineFromTheList()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // ZZEventOpts carries the key as Base64 of name=value text, the same value each list
            // row posts from its onclick.
            string objKey = ZZGeneral.Base64Encoder("VQT_DT=Q00010003");
            string objPage = Db.Page("ZZEventArgs", "RETRIEVE;PICKUP", "ZZEventOpts", objKey);
            Assert.Equal("Q00010003", Value(objPage, "Txt_VQTDTLM_VQT_DT"));
            Assert.Contains("<tr class=\"Pointer\" onclick=\"Post('RETRIEVE;PICKUP','','" + objKey + "')\">", objPage);
        }

        [Fact]
        public void RightsCustomFieldsAndDependsShapeTheForm()
        {
            // U2 gets live block B2 but no screen rights. U1 gains SECURITY_CODE, a custom field
            // COLOR and a rule hiding the quantity field.
            Db.Fresh(Db.Site + Db.Lines + @"INSERT INTO ZZLIVE VALUES ('B2', 'U2', 'EN');
INSERT INTO ZZDOCSPERM VALUES ('UID02802B', 'U1', 'SECURITY_CODE');
INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_NAME01, CDF_LENGTH, STATUS_CODE, COLUMN_NULLABLE, ORDINAL) VALUES ('UID02802B', 'COLOR', 'C', 'Colour', 10, 'ADDNEW,UPDATE', 'NO', 130000);
INSERT INTO ZZDEPEND VALUES ('UID02802B', 'Txt_VQTDTLM_VQT_QTY', 'HIDDEN');");
            // Opening as B2 is refused with the screen caption and message.
            Assert.Contains("Quotation lines: no right to open this screen", Db.Page("ZZLiveBlock", "B2"));
            string objPage = Db.Page();
            // SECURITY_CODE adds the security column, and the custom field appears marked
            // required. The HIDDEN rule turns the quantity into a hidden input that still carries
            // 5.
            Assert.Contains("<th>Security code 1</th>", objPage);
            Assert.Contains("<th>Colour *</th>", objPage);
            Assert.NotNull(Value(objPage, "Txt_CDF_COLOR"));
            Assert.Contains("<input type=\"hidden\" name=\"Txt_VQTDTLM_VQT_QTY\" value=\"5\">", objPage);
        }

        [Fact]
        public void UserEventPassesTheLineThrough()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // USERDEF with the extra parts PRINT and A4 writes back the posted key and item and an
            // empty exception list.
            string objPage = Db.Page("ZZEventArgs", "USERDEF;PRINT;A4", "Txt_VQTDTLM_VQT_DT", "Q00010002", "Txt_VQTDTLM_ITEM_NO", "I2");
            Assert.Equal("Q00010002", Value(objPage, "Txt_VQTDTLM_VQT_DT"));
            Assert.Equal("I2", Value(objPage, "Txt_VQTDTLM_ITEM_NO"));
            Assert.Contains("<ul class=\"Exceptions\"></ul>", objPage);
        }
    }
}

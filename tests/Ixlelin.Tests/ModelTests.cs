/*
 * Runs the model UID02802BM through its jobs on new databases seeded from Db.Site and Db.Lines,
 * then checks the exception codes left on the entity and the rows in VQTDTLM. Run gives each job
 * its own writeable context, sets the live block and logon, and calls Initialize before the job
 * and Commit after it. It closes the context even when the job throws. Logon U2 has no ZZDOCSPERM
 * rows in Db.Site, so it plays the user without rights. Codes flattens an entity's exceptions into
 * Name:Logistic pairs, so "" means the job raised none.
 */
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>The model's jobs, joined as UID02802BUI.Process joins them.</summary>
    public class ModelTests
    {
        /// <summary>One request's work: a Writeable context, the model initialised, the job, Commit, Close.</summary>
        private static T Run<T>(System.Func<UID02802BM, T> job, string logon = "U1")
        {
            StreamContext objTrans = new StreamContext(ZZGeneral.DbName());
            objTrans.Writeable = true;
            try
            {
                UID02802BM objModel = new UID02802BM();
                objModel.Trans = objTrans;
                objModel.ZZLiveBlock = "B1";
                objModel.ZZLOGON_ID = logon;
                objModel.Initialize();
                T objResult = job(objModel);
                // Commit is reached only when the job returns. If the job throws, finally still
                // closes the context without a commit, and the data layer tests show that this
                // discards the writes.
                objTrans.Commit();
                return objResult;
            }
            finally
            {
                objTrans.Close();
            }
        }

        /// <summary>
        /// Every line belongs to quotation Q0001 with unit PCS, so tests vary only the item,
        /// quantity and price.
        /// </summary>
        private static UID02802BE Line(string item = "I1", decimal qty = 10, decimal price = 2)
        {
            UID02802BE objEntity = new UID02802BE();
            objEntity.VQT_NO = "Q0001";
            objEntity.ITEM_NO = item;
            objEntity.UOM_CODE = "PCS";
            objEntity.VQT_QTY = qty;
            objEntity.VQT_UNIT_PRICE = price;
            return objEntity;
        }

        private static UID02802BE Key(UID02802BE entity, string key)
        {
            entity.VQT_DT = key;
            return entity;
        }

        /// <summary>
        /// Keeps the exceptions in the order they were raised, so the assertions also check the
        /// order of the checks.
        /// </summary>
        private static string Codes(UID02802BE entity)
        {
            return string.Join(",", entity.Exceptions.Select(x => x.Name + ":" + x.Logistic));
        }

        /// <summary>
        /// Builds the XEventArgs that Retrieves reads: UDEF_CODE names the move (FIRST, NEXT,
        /// LOOKUP and so on), and Data carries the lookup fields. The entity holds the current key
        /// within Q0001.
        /// </summary>
        private UID02802BE Retrieve(string code, string key = "", string logon = "U1", Dictionary<string, string> data = null)
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = code;
            foreach (KeyValuePair<string, string> objItem in data ?? new Dictionary<string, string>()) objArgs.Data[objItem.Key] = objItem.Value;
            UID02802BE objEntity = new UID02802BE();
            objEntity.VQT_NO = "Q0001";
            objEntity.VQT_DT = key;
            return Run(m => m.Retrieves(objArgs, objEntity), logon);
        }

        [Fact]
        public void AddNewGivesTheNextKeyStampsAndConverts()
        {
            // The ZZDATAPERM row gives U1 codes HK and P1 and a right of 30 on VQTDTLM. The last
            // asserts expect these values stamped onto the saved line.
            Db.Fresh(Db.Site + "INSERT INTO ZZDATAPERM (TABLE_NAME, LOGON_ID, SECURITY_CODE1, SECURITY_CODE3, SECURITY_RIGHT) VALUES ('VQTDTLM', 'U1', 'HK', 'P1', 30);");
            UID02802BE objFirst = Run(m => m.AddNew(Line()));
            UID02802BE objBox = Line("I2", 3, 5);
            objBox.UOM_VQT = "BOX";
            objBox.UOM_XCHG = 12;
            // The second AddNew is a separate request, so its key Q00010002 and SERIAL_NO 2 follow
            // the committed first line.
            UID02802BE objSecond = Run(m => m.AddNew(objBox));

            Assert.Equal("", Codes(objFirst) + Codes(objSecond));
            Assert.Equal(new[] { "Q00010001", "Q00010002" }, new[] { objFirst.VQT_DT, objSecond.VQT_DT });
            Assert.Equal(2, objSecond.SERIAL_NO);
            Assert.Equal(1, objFirst.UOM_XCHG);
            Assert.Equal(10, objFirst.VQT_REQ_QTY);
            // The first line has no UOM_VQT and gets UOM_XCHG 1, so its required quantity is 10 ×
            // 1 = 10. The box line gives 3 × 12 = 36, and the row stored in the table agrees.
            Assert.Equal(36, objSecond.VQT_REQ_QTY);
            Assert.Equal("Verified", objFirst.DATA_STATUS_CODE);
            // The vendor, currency and item names come from the Db.Site rows for Q0001 and I1,
            // though the line set none of them.
            Assert.Equal(new[] { "V1", "Vendor One", "USD", "Bolt", "M6 bolt" }, new[] { objFirst.VEN_CODE, objFirst.VEN_NAME01, objFirst.CCY_CODE, objFirst.ITEM_NAME01, objFirst.ITEM_NAME02 });
            Assert.Equal("HK|P1|30|U1|36", Db.Scalar("SELECT ZSECURITY_CODE1 || '|' || ZSECURITY_CODE3 || '|' || ZSECURITY_RIGHT || '|' || ZADD_USER || '|' || VQT_REQ_QTY FROM VQTDTLM WHERE VQT_DT = 'Q00010002'"));
            Assert.NotEqual("", objFirst.UZADD_DATE);
        }

        [Fact]
        public void AddNewRefusesWithoutRightMissingOrUnknownData()
        {
            Db.Fresh();
            // U2 lacks ADDNEW. Only the rights code comes back, so that check stops the job before
            // any field is checked.
            Assert.Equal("UID02802B:NotAddnewRight", Codes(Run(m => m.AddNew(Line()), "U2")));
            // An empty item and zero quantity and price each count as missing, one DataMiss
            // apiece, in this order.
            Assert.Equal("ITEM_NO:DataMiss,VQT_QTY:DataMiss,VQT_UNIT_PRICE:DataMiss", Codes(Run(m => m.AddNew(Line("", 0, 0)))));
            UID02802BE objUnknown = Line("I9");
            objUnknown.VQT_NO = "Q0009";
            objUnknown.VEN_CODE = "V9";
            objUnknown.UOM_CODE = "KG";
            objUnknown.UOM_VQT = "LB";
            string objCodes = Codes(Run(m => m.AddNew(objUnknown)));
            // Every unknown reference is reported rather than only the first, with ITEM_NO
            // reported twice. The count below shows that no row is written when checks fail.
            Assert.Equal("VQT_NO:DataNotFd,VEN_CODE:DataNotFd,ITEM_NO:DataNotFd,ITEM_NO:DataNotFd,UOM_CODE:DataNotFd,UOM_VQT:DataNotFd", objCodes);
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM VQTDTLM"));
        }

        [Fact]
        public void UpdateChangesALineWithinTheDataPermission()
        {
            // U1 holds code HK with right 50. Line Q00010001 (HK, right 20) falls within that and
            // can be changed; Q00010002 (HK, right 60) does not.
            Db.Fresh(Db.Site + Db.Lines + @"UPDATE VQTDTLM SET ZSECURITY_CODE1 = 'HK', ZSECURITY_RIGHT = 20 WHERE VQT_DT = 'Q00010001';
UPDATE VQTDTLM SET ZSECURITY_CODE1 = 'HK', ZSECURITY_RIGHT = 60 WHERE VQT_DT = 'Q00010002';
INSERT INTO ZZDATAPERM (TABLE_NAME, LOGON_ID, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('VQTDTLM', 'U1', 'HK', 50);");
            UID02802BE objLine = Key(Line("I2", 4, 3), "Q00010001");
            objLine.VQT_DT_RMKS = "urgent";
            UID02802BE objResult = Run(m => m.Update(objLine));
            Assert.Equal("", Codes(objResult));
            Assert.Equal("Verified", objResult.DATA_STATUS_CODE);
            // VQT_REQ_QTY follows the new quantity 4 with no UOM_VQT, and ZCHG_USER records the
            // logon.
            Assert.Equal("I2|4|urgent|U1", Db.Scalar("SELECT ITEM_NO || '|' || VQT_REQ_QTY || '|' || VQT_DT_RMKS || '|' || ZCHG_USER FROM VQTDTLM WHERE VQT_DT = 'Q00010001'"));

            // A line outside the data permission is reported as VQT_DT:DataNotFd, the same code as
            // a missing key, not as a rights error.
            Assert.Equal("VQT_DT:DataNotFd", Codes(Run(m => m.Update(Key(Line(), "Q00010002")))));
            // Lowering the right to 10 still fails, because the line now carries code SG, which U1
            // does not hold.
            Db.Exec("UPDATE VQTDTLM SET ZSECURITY_RIGHT = 10, ZSECURITY_CODE1 = 'SG' WHERE VQT_DT = 'Q00010002'");
            Assert.Equal("VQT_DT:DataNotFd", Codes(Run(m => m.Update(Key(Line(), "Q00010002")))));
            // U2 lacks UPDATE in ZZDOCSPERM and gets the screen-level code before any line check.
            Assert.Equal("UID02802B:NotUpdateRight", Codes(Run(m => m.Update(Key(Line(), "Q00010002")), "U2")));
        }

        [Fact]
        public void DeleteRemovesTheLine()
        {
            Db.Fresh(Db.Site + Db.Lines);
            Assert.Equal("", Codes(Run(m => m.Delete(Key(Line(), "Q00010002")))));
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM VQTDTLM WHERE VQT_DT = 'Q00010002'"));
            // Deleting the same key again finds nothing; U2, lacking DELETE, gets the screen-level
            // code instead.
            Assert.Equal("VQT_DT:DataNotFd", Codes(Run(m => m.Delete(Key(Line(), "Q00010002")))));
            Assert.Equal("UID02802B:NotDeleteRight", Codes(Run(m => m.Delete(Key(Line(), "Q00010001")), "U2")));
        }

        [Fact]
        public void RetrievesMoveWithinTheQuotation()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // Moves stay within Q0001: LAST is Q00010003 though Q00020001 sorts higher, and CANCEL
            // from Q00010003 returns the first line.
            Assert.Equal("Q00010001", Retrieve("FIRST").VQT_DT);
            Assert.Equal("Q00010003", Retrieve("LAST").VQT_DT);
            Assert.Equal("Q00010003", Retrieve("NEXT", "Q00010002").VQT_DT);
            Assert.Equal("Q00010001", Retrieve("PREV", "Q00010002").VQT_DT);
            Assert.Equal("Q00010001", Retrieve("CANCEL", "Q00010003").VQT_DT);
            Assert.Equal("Q00010002", Retrieve("ACTIVETAB", "Q00010002").VQT_DT);
            UID02802BE objByKey = Retrieve("", "Q00010002");
            Assert.Equal(new object[] { "Verified", "I2", "Nut", 7m, "V1", "USD" }, new object[] { objByKey.DATA_STATUS_CODE, objByKey.ITEM_NO, objByKey.ITEM_NAME01, objByKey.VQT_QTY, objByKey.VEN_CODE, objByKey.CCY_CODE });
            // Reading Q00020001 while the entity's VQT_NO is Q0001 gives Unproven instead of
            // Verified.
            Assert.Equal("Unproven", Retrieve("", "Q00020001").DATA_STATUS_CODE);
            // Stepping past either end raises DataEOF or DataBOF on VQT_DT.
            Assert.Equal("VQT_DT:DataEOF", Codes(Retrieve("NEXT", "Q00010003")));
            Assert.Equal("VQT_DT:DataBOF", Codes(Retrieve("PREV", "Q00010001")));
            Assert.Equal("UID02802B:NotAccessRight", Codes(Retrieve("FIRST", "", "U2")));

            // This is an upsert, so it works whether or not the schema script seeded ZZOrderByAsc.
            // NO reverses the order: FIRST becomes Q00010003 and NEXT from Q00010002 goes down to
            // Q00010001.
            Db.Exec("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO') ON CONFLICT (SETTING_CODE) DO UPDATE SET SETTING_VALUE = 'NO'");
            Assert.Equal("Q00010003", Retrieve("FIRST").VQT_DT);
            Assert.Equal("Q00010001", Retrieve("NEXT", "Q00010002").VQT_DT);
            Db.Exec("DELETE FROM VQTDTLM WHERE VQT_NO = 'Q0001'");
            // With no lines left in Q0001, LAST reports DataBlank.
            Assert.Equal("VQT_DT:DataBlank", Codes(Retrieve("LAST")));
        }

        [Fact]
        public void LookupSearchesOneColumnOrAList()
        {
            Db.Fresh(Db.Site + Db.Lines);
            // A single column is searched by containment: X-3 finds CX-3, the VEN_ITEM_NO of
            // Q00010003.
            Dictionary<string, string> objOne = new Dictionary<string, string> { { "LOOKUP_DATA", "X-3" }, { "LOOKUP_COLUMN_NAME", "VEN_ITEM_NO" } };
            Assert.Equal("Q00010003", Retrieve("LOOKUP", "", "U1", objOne).VQT_DT);
            // A ';'-separated list, here with an empty first item, searches each listed column; I2
            // in ITEM_NO gives Q00010002.
            Dictionary<string, string> objList = new Dictionary<string, string> { { "LOOKUP_DATA", "I2" }, { "LOOKUP_COLUMN_NAME", ";VQTDTLM.VQT_DT;VQTDTLM.ITEM_NO" } };
            Assert.Equal("Q00010002", Retrieve("LOOKUP", "", "U1", objList).VQT_DT);
            objList["LOOKUP_DATA"] = "DX-9";
            // DX-9 is a VEN_ITEM_NO, which this list does not include, so nothing is found and the
            // entity comes back Unproven.
            Assert.Equal("Unproven", Retrieve("LOOKUP", "", "U1", objList).DATA_STATUS_CODE);
        }

        [Fact]
        public void DefaultFillsEmptyFieldsAndLooksUpNames()
        {
            // ZZDEFAULT holds defaults for four fields. Only empty fields take them: the remark
            // mine stays, the empty item becomes I2, 14 is read as the decimal LEAD_TM and YES as
            // true. The names, currency and UOM_VQT then follow from item I2 and quotation Q0001.
            Db.Fresh(Db.Site + "INSERT INTO ZZDEFAULT VALUES ('UID02802B', 'ITEM_NO', 'I2'), ('UID02802B', 'LEAD_TM', '14'), ('UID02802B', 'VQT_DT_RMKS', 'std'), ('UID02802B', 'PRIM_VQT', 'YES');");
            UID02802BE objEntity = Line("", 0, 0);
            objEntity.VQT_DT_RMKS = "mine";
            UID02802BE objResult = Run(m => m.Default(objEntity));
            Assert.Equal(new object[] { "I2", 14m, "mine", true, "USD", "V1", "Vendor One", "Nut", "M6 nut", "PCS", "PCS" },
                new object[] { objResult.ITEM_NO, objResult.LEAD_TM, objResult.VQT_DT_RMKS, objResult.PRIM_VQT, objResult.CCY_CODE, objResult.VEN_CODE, objResult.VEN_NAME01, objResult.ITEM_NAME01, objResult.ITEM_NAME02, objResult.UOM_CODE, objResult.UOM_VQT });
        }

        [Fact]
        public void VerifiesEachLineOfAList()
        {
            Db.Fresh();
            // Each line is checked on its own and results keep the input order: the first line
            // gives no codes, and the second gives only the unknown-item codes.
            List<UID02802BE> objResult = Run(m => m.Verify(new List<UID02802BE> { Line(), Line("I9") }));
            Assert.Equal(new[] { "", "ITEM_NO:DataNotFd,ITEM_NO:DataNotFd" }, objResult.Select(Codes));
        }

        [Fact]
        public void SearchFiltersCapsAndKeysTheRows()
        {
            Db.Fresh(Db.Site + Db.Lines);
            XEventArgs objArgs = new XEventArgs();
            objArgs.Top = 20;
            // T1 and V1 pair a ';'-list of columns with text to find in any of them, and T2 and V2
            // add a second filter. X- is in AX-1, BX-2, CX-3 and DX-9, but Q0001 in VQT_DT drops
            // Q00020001, leaving three rows.
            objArgs.Data["T1"] = "VQTDTLM.ITEM_NO;VQTDTLM.VEN_ITEM_NO";
            objArgs.Data["V1"] = "X-";
            objArgs.Data["T2"] = "VQTDTLM.VQT_DT";
            objArgs.Data["V2"] = "Q0001";
            Wxf objWxf = Run(m => m.Search(objArgs, new UID02802BE())).Wxf;
            Assert.Equal(3, objWxf.Rows.Count);
            Assert.Equal("VQT_DT", objWxf.Columns[0].Name);
            // PK_DATA holds each row's key as Base64 name=value text. Spliter decodes and splits
            // it, so the second row is key Q00010002.
            Spliter objSpliter = new Spliter(objWxf.Rows[1]["PK_DATA"].ToString());
            objSpliter.DecodeBase64 = true;
            objSpliter.Split();
            Assert.Equal("Q00010002", objSpliter["VQT_DT"]);

            objArgs.Top = 1;
            // The quotes are matched as literal text, so no column contains the value and no row
            // comes back.
            objArgs.Data["V1"] = "' OR 1=1 --";
            Assert.Empty(Run(m => m.Search(objArgs, new UID02802BE())).Wxf.Rows);
            // An empty V1 adds no T1 filter, so only the VQT_DT filter applies.
            objArgs.Data["V1"] = "";
            Assert.Equal(2, Run(m => m.Search(objArgs, new UID02802BE())).Wxf.Rows.Count);
            // Eleven more Q0001 lines (04 to 14) make fourteen, all within Top 30, so all fourteen
            // come back.
            for (int i = 4; i <= 14; i++) Db.Exec("INSERT INTO VQTDTLM (VQT_DT, VQT_NO) VALUES ('Q000100" + i.ToString("00") + "', 'Q0001')");
            objArgs.Top = 30;
            Assert.Equal(14, Run(m => m.Search(objArgs, new UID02802BE())).Wxf.Rows.Count);
        }

        [Fact]
        public void UserDefineReturnsTheLine()
        {
            Db.Fresh();
            UID02802BE objLine = Line();
            // UserDefine hands back the same instance it was given.
            Assert.Same(objLine, Run(m => m.UserDefine(new XEventArgs(), objLine)));
        }
    }
}

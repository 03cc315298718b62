/*
 * Tests the StreamContext data layer against a new database for each test. Each test calls
 * Db.Fresh with no extra rows, opens a context through Context, writes VQTDTLMEntity lines built
 * by Line, and reads them back by key or through CriteriaRetrieve. Writes outlive the context only
 * after Commit: RollBack, or Close without Commit, leaves VQTDTLM empty. The tests check this with
 * Db.Scalar, which opens its own SqliteConnection. Criteria columns must name VQTDTLM columns, or
 * retrieving throws ArgumentException. A value full of quotes matches nothing rather than every
 * row.
 */
using System;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>The data layer as the model uses it.</summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Each call opens a new context on the database that ZZGeneral.DbName names;
        /// RefusesAnUnknownColumn passes false because it only reads and expects every query to be
        /// refused.
        /// </summary>
        private static StreamContext Context(bool writeable = true)
        {
            StreamContext objTrans = new StreamContext(ZZGeneral.DbName());
            objTrans.Writeable = writeable;
            return objTrans;
        }

        /// <summary>
        /// VQT_NO is the first five characters of the key, so Q00010001 belongs to quotation Q0001;
        /// a key shorter than five characters makes Substring throw.
        /// </summary>
        private static VQTDTLMEntity Line(string key, string item, string venItem)
        {
            VQTDTLMEntity objLine = new VQTDTLMEntity();
            objLine.VQT_DT = key;
            objLine.VQT_NO = key.Substring(0, 5);
            objLine.ITEM_NO = item;
            objLine.VEN_ITEM_NO = venItem;
            return objLine;
        }

        /// <summary>
        /// Joins the VQT_DT of each returned entity in the order returned, so one string checks
        /// both which rows came back and their order; no rows give "".
        /// </summary>
        private static string Keys(StreamContext trans, CriteriaRetrieve criteria)
        {
            return string.Join(",", trans.RetrieveEntitys<VQTDTLMEntity>(criteria).Select(e => e.VQT_DT));
        }

        [Fact]
        public void SavesAndRetrievesByKeyAndByCriteria()
        {
            // An empty string loads only the schema script, so VQTDTLM starts empty and the final
            // count can expect zero.
            Db.Fresh("");
            StreamContext objTrans = Context();
            VQTDTLMEntity objLine = Line("Q00010001", "I1", "");
            objLine.VQT_QTY = 12.5m;
            objLine.PRIM_VQT = true;
            objLine.ZADD_DATE = new DateTime(2026, 12, 1, 8, 30, 0);
            objTrans.SaveChanges(objLine);
            Assert.True(objLine.Verified);
            objTrans.Commit();
            objTrans.Close();

            // A new context after Close shows the row was committed, not merely held by the first
            // context.
            objTrans = Context();
            VQTDTLMEntity objLoaded = new VQTDTLMEntity();
            objLoaded.VQT_DT = "Q00010001";
            objTrans.RetrieveEntity(objLoaded);
            Assert.True(objLoaded.Verified);
            // The decimal, boolean and DateTime values are compared as typed properties, so a
            // value that loses precision or type on the round trip fails here.
            Assert.Equal(new object[] { "I1", 12.5m, true, new DateTime(2026, 12, 1, 8, 30, 0) }, new object[] { objLoaded.ITEM_NO, objLoaded.VQT_QTY, objLoaded.PRIM_VQT, objLoaded.ZADD_DATE });
            // Saving a loaded entity again must update its row, since the criteria search below
            // finds Q00010001 with ITEM_NO I2.
            objLoaded.ITEM_NO = "I2";
            objTrans.SaveChanges(objLoaded);
            objTrans.Commit();

            CriteriaRetrieve objCriteria = new CriteriaRetrieve(typeof(VQTDTLMEntity));
            objCriteria.NewCondition().Equals("VQTDTLM.ITEM_NO", "I2");
            VQTDTLMEntity objFound = (VQTDTLMEntity)objTrans.RetrieveEntity(objCriteria);
            Assert.Equal("Q00010001", objFound.VQT_DT);
            Assert.True(objFound.Verified);
            // The column is unqualified here and qualified above; both are accepted. No row still
            // has ITEM_NO I1 after the change above, so RetrieveEntity by criteria returns null
            // rather than throwing.
            objCriteria.NewCondition().Equals("ITEM_NO", "I1");
            Assert.Null(objTrans.RetrieveEntity(objCriteria));

            // A key with no row leaves Verified false instead of throwing; Verified is how a hit
            // is told from a miss.
            VQTDTLMEntity objMissing = new VQTDTLMEntity();
            objMissing.VQT_DT = "Q00019999";
            objTrans.RetrieveEntity(objMissing);
            Assert.False(objMissing.Verified);
            objTrans.DeleteEntity(objFound);
            objTrans.Commit();
            objTrans.Close();
            // The count is taken outside the context after Close, so the delete must have been
            // committed.
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM VQTDTLM"));
        }

        [Fact]
        public void OrdersCapsAndOrsTheAlternatives()
        {
            Db.Fresh("");
            StreamContext objTrans = Context();
            foreach (VQTDTLMEntity objLine in new[] { Line("Q00010001", "BOLT", "A-1"), Line("Q00010002", "NUT", "B-2"), Line("Q00010003", "WASHER", "C-3"), Line("Q00020001", "BOLT", "D-4") })
            {
                // These lines are never committed. The searches run on the same context, which
                // sees its own writes, and Close discards them at the end.
                objTrans.SaveChanges(objLine);
            }
            CriteriaRetrieve objCriteria = new CriteriaRetrieve(typeof(VQTDTLMEntity));
            // "Strictly greater than Q00010001" leaves three keys. Descending order with Top 2
            // keeps the two highest: Q00020001, then Q00010003.
            objCriteria.NewCondition().GreaterThan("VQT_DT", "Q00010001");
            objCriteria.OrderBy("VQT_DT", false);
            objCriteria.Top = 2;
            Assert.Equal("Q00020001,Q00010003", Keys(objTrans, objCriteria));

            objCriteria = new CriteriaRetrieve(typeof(VQTDTLMEntity));
            // The sub-conditions are alternatives to one another and are joined to VQT_NO = Q0001.
            // OL is contained in BOLT (Q00010001) and C- in C-3 (Q00010003). The BOLT line
            // Q00020001 is dropped by its VQT_NO, and the alternative with an empty column adds
            // nothing.
            Condition objCondition = objCriteria.NewCondition();
            objCondition.Equals("VQT_NO", "Q0001");
            objCondition.NewCondition().Expression("ITEM_NO", "OL");
            objCondition.NewCondition().Expression("VQTDTLM.VEN_ITEM_NO", "C-");
            objCondition.NewCondition().Expression("", "anything");
            objCriteria.OrderBy("VQT_DT", true);
            Assert.Equal("Q00010001,Q00010003", Keys(objTrans, objCriteria));

            objCriteria = new CriteriaRetrieve(typeof(VQTDTLMEntity));
            // The quotes are matched as literal text, so no ITEM_NO contains the value and no row
            // comes back.
            objCriteria.NewCondition().Expression("ITEM_NO", "%' OR '1'='1");
            Assert.Equal("", Keys(objTrans, objCriteria));
            objTrans.Close();
        }

        [Fact]
        public void RollBackAndCloseKeepNothing()
        {
            Db.Fresh("");
            StreamContext objTrans = Context();
            objTrans.SaveChanges(Line("Q00010001", "I1", ""));
            // RollBack discards the first line, and the context stays usable for the second
            // SaveChanges.
            objTrans.RollBack();
            objTrans.SaveChanges(Line("Q00010002", "I1", ""));
            // Close without Commit discards the second line as well, so the count is zero.
            objTrans.Close();
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM VQTDTLM"));
        }

        [Fact]
        public void RefusesAnUnknownColumn()
        {
            Db.Fresh("");
            StreamContext objTrans = Context(false);
            // Three refused forms: a column VQTDTLM lacks, a column qualified by another table,
            // and an expression in place of a name. Each throws ArgumentException when retrieved
            // through a read-only context.
            foreach (string objColumn in new[] { "NO_SUCH", "PARTBLM.ITEM_NO", "ITEM_NO = ITEM_NO OR 1" })
            {
                CriteriaRetrieve objCriteria = new CriteriaRetrieve(typeof(VQTDTLMEntity));
                objCriteria.NewCondition().Equals(objColumn, "x");
                Assert.Throws<ArgumentException>(() => objTrans.RetrieveEntitys(objCriteria));
            }
        }
    }
}

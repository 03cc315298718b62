using Xunit;

namespace Ixlelin.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void OpensTheQuotation()
        {
            Db.Fresh(Db.Site + "INSERT INTO VQTDTLM (VQT_DT, VQT_NO, SERIAL_NO, ITEM_NO, UOM_CODE, VQT_QTY, VQT_UNIT_PRICE) VALUES ('Q00010001', 'Q0001', 1, 'I1', 'PCS', 5, 2.5), ('Q00010002', 'Q0001', 2, 'I2', 'PCS', 7, 1);");
            string objPage = Db.Page();
            System.Console.Error.WriteLine(objPage);
            Assert.Contains("Quantity", objPage);
        }
    }
}

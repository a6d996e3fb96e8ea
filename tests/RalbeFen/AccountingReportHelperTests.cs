using System.Linq;
using RalbeFen;
using TalleTor.LandevelEnums;
using Xunit;

namespace Tests.RalbeFen
{
    public class AccountingReportHelperTests
    {
        [Fact]
        public void StockTransfersReceivedLayoutNumbersItsColumnsAndPairsTheMasters()
        {
            var cols = new AccountingReportHelper().StockTrasfersRecieved().Element("StandardColumns").Elements("Column").ToList();
            Assert.Equal(Enumerable.Range(0, cols.Count), cols.Select(c => (int)c.Attribute("RNo")));
            string typeOf(string binding) => (string)cols.Single(c => (string)c.Attribute("Binding") == binding).Attribute("TypeId");
            Assert.Equal(((int)MstTypeId.Branch).ToString(), typeOf("Branch"));
            Assert.Equal(typeOf("Branch"), typeOf("ToBranch"));
            Assert.Equal(typeOf("FromLocation"), typeOf("ToLocation"));
            Assert.Equal(typeOf("StorageBin"), typeOf("ToStorageBin"));
        }

        [Fact]
        public void SalesMisLayoutKeepsTheOldTaxBindingsUnderGstHeadings()
        {
            var cols = new AccountingReportHelper().SalesMIS3437().Element("StandardColumns").Elements("Column").ToList();
            string headingOf(string binding) => (string)cols.Single(c => (string)c.Attribute("Binding") == binding).Attribute("ColumnName");
            Assert.Equal("CGST", headingOf("ST"));
            Assert.Equal("SGST", headingOf("VAT"));
            Assert.Equal("IGST", headingOf("CST"));
            Assert.Equal("Product", (string)cols.Single(c => (string)c.Attribute("PivotType") == "1").Attribute("Binding"));
        }
    }
}

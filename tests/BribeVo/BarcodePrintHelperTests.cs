using System.Collections.Generic;
using System.Linq;
using BribeVo.BarcodePrinting;
using PrivoLia;
using Xunit;

namespace Tests.BribeVo
{
    public class BarcodePrintHelperTests
    {
        [Fact]
        public void ARowPrintsALabelForEachOfItsBarcodesTakingTheListBeforeTheText()
        {
            var helper = new BarcodePrintHelper();

            var scanned = TransRows.Of("Barcode", "String", "B1,B2,");
            Assert.Equal(new[] { "B1", "B2", "" }, helper.GetBarcodeList(scanned).Select(x => x.Name));

            var listed = TransRows.Of("Barcode", "String", "B1", "BarcodeList", "Object", new List<CommonMstData> { new CommonMstData(9, "S-9") });
            Assert.Equal("S-9", helper.GetBarcodeList(listed).Single().Name);

            Assert.Empty(helper.GetBarcodeList(TransRows.Of("Qty", "Qty", 1m)));
        }
    }
}

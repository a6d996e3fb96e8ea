using System.Collections.Generic;
using PrivoLia;
using RalbeFen.Helpers;
using Xunit;

namespace Tests.RalbeFen
{
    public class AccountBarcodeHelperTests
    {
        [Fact]
        public void ScannedBarcodeIsSplitIntoTheLookedUpBarcodeAndItsWeight()
        {
            var config = new List<SplitableBarcodeConfigurationData>
            {
                new SplitableBarcodeConfigurationData { Sequence = 3, VariableName = "Qty", Length = 5 },
                new SplitableBarcodeConfigurationData { Sequence = 1, VariableName = "Prefix", Length = 2, ConstantValue = "21" },
                new SplitableBarcodeConfigurationData { Sequence = 2, VariableName = "Barcode", Separator = "-" },
            };
            decimal? qty;
            Assert.Equal("ABC123", new AccountBarcodeHelper().SplitBarcode(" 21ABC123-01250 ", config, out qty));
            Assert.Equal(1.25m, qty);

            Assert.Equal("ABC123", new AccountBarcodeHelper().SplitBarcode("ABC123", new List<SplitableBarcodeConfigurationData>(), out qty));
            Assert.Null(qty);
        }
    }
}

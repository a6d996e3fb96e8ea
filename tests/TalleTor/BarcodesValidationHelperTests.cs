using BarcodeTypeId = PrivoLia.BarcodeTypeId;
using TalleTor.Helpers;
using Xunit;

namespace Tests.TalleTor
{
    public class BarcodesValidationHelperTests
    {
        [Fact]
        public void BarcodeTypeGroupsHoldTheirTypesOnly()
        {
            var h = new BarcodesValidationHelper();
            long serial = (long)BarcodeTypeId.SerialNoBarcodeProduct, manual = (long)BarcodeTypeId.ManualBarcodeProduct,
                batch = (long)BarcodeTypeId.BatchBarcodeProduct, plu = (long)BarcodeTypeId.BatchBarcodeWithPLU,
                than = (long)BarcodeTypeId.ThanBarcodeProduct, stat = (long)BarcodeTypeId.StaticBarcodeProduct;

            Assert.True(h.ValidationForAllBarcodeTypes(serial) && h.ValidationForAllBarcodeTypes(manual) && h.ValidationForAllBarcodeTypes(than));
            Assert.False(h.ValidationForAllBarcodeTypes(stat));
            Assert.True(h.ValidationForBatchBarcodeTypes(batch) && h.ValidationForBatchBarcodeTypes(plu) && h.ValidationForBatchBarcodeTypes(than));
            Assert.False(h.ValidationForBatchBarcodeTypes(serial));
            Assert.False(h.ValidationForSerialAndBatchBarcodeTypes(manual));
            Assert.True(h.ValidationForBatchAndManualBarcodeTypes(manual));
            Assert.False(h.ValidationForBatchAndManualBarcodeTypes(serial));
            Assert.True(h.ValidationForSerialAndManualBarcodeTypes(serial) && h.ValidationForSerialAndManualBarcodeTypes(manual));
            Assert.False(h.ValidationForSerialAndManualBarcodeTypes(batch));
        }
    }
}

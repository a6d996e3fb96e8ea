using GarlaRex.Helpers;
using PelsaRex.Transactions;
using TalleTor.Constants;
using Xunit;

namespace Tests.PelsaRex
{
    public class DALDEFENMenuHelperTests
    {
        // The transactions ask which barcodes an entry takes before they read a row's barcodes;
        // a user transaction answers as the entry it is based on.
        [Fact]
        public void BarcodeTypeOfAnEntryComesFromItsBaseEntryWhenItHasOne()
        {
            var helper = new DALDEFENMenuHelper();
            // Sale invoices (9386) take serial numbers.
            Assert.Equal(TransBarcodeTypes.Serial_No.ToString(), helper.GetTransBarcodeTypes(new LandevelMenuItemData { MenuItemId = 9386 }));
            // Based on opening stock (9351), the same entry takes every kind.
            Assert.Equal(TransBarcodeTypes.All.ToString(), helper.GetTransBarcodeTypes(new LandevelMenuItemData { MenuItemId = 9386, BaseMenuItemId = 9351, UserTransaction = true }));
            // Card settlement (9395) takes none.
            Assert.Equal(string.Empty, helper.GetTransBarcodeTypes(new LandevelMenuItemData { MenuItemId = 9368, BaseMenuItemId = 9395, UserTransaction = true }));
        }
    }
}

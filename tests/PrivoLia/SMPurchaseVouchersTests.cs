using System.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class SMPurchaseVouchersTests
    {
        static SMPurchaseVouchersBodyData Row(SMPurchaseVouchersViewModel vm, decimal qty, decimal freeQty, string barcode, string pluCode)
        {
            return new SMPurchaseVouchersBodyData(vm)
            {
                Product = new CommonMstData { Id = 7 },
                ContraAccount = new CommonMstData { Id = 3 },
                Qty = qty,
                FreeQty = freeQty,
                Barcode = barcode,
                PLUCode = pluCode
            };
        }

        [Fact]
        public void VoucherRowsAreNumberedInGridOrderAndNeedACodeAndAQuantity()
        {
            var vm = new SMPurchaseVouchersViewModel(11, 0);
            vm._bodyDataSource.Add(Row(vm, 4, 1, "B1", string.Empty));
            vm._bodyDataSource.Add(Row(vm, 0, 2, string.Empty, "P2"));

            var rows = vm.GetProductsDataXElementRowWise(false).Elements("ProductsData").ToList();
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.Attribute("RNo").Value));
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.Attribute("FreeQty").Value));
            Assert.True(vm.DoBodyTransactionValidation());

            vm._bodyDataSource.Add(Row(vm, 3, 0, string.Empty, string.Empty));
            Assert.False(vm.DoBodyTransactionValidation());
        }
    }
}

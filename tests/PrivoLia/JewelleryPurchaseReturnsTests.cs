using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using Xunit;
using MstTypeId = global::TalleTor.LandevelEnums.MstTypeId;

namespace Tests.PrivoLia
{
    public class JewelleryPurchaseReturnsTests
    {
        static T Bare<T>() => (T)FormatterServices.GetUninitializedObject(typeof(T));

        static JewelleryOpeningStockBodyData Row(CommonMstData party, decimal net)
        {
            var row = Bare<JewelleryOpeningStockBodyData>();
            row.Party = party;
            row.Net = net;
            return row;
        }

        [Fact]
        public void ImportedReturnRaisesOnePendingOfItsRowsNetExceptAgainstCashBankOrOwnCompany()
        {
            // The import save of the jewellery purchase return builds its pending from the rows of
            // one voucher; the screen itself needs WPF, the view model's constructor the database.
            var vm = Bare<JewelleryOpeningStockViewModel>();
            vm._menuItemId = 9;
            vm._transId = 4;
            vm._pendingId = 40;
            vm._headerData = Bare<JewelleryOpeningStockHeaderData>();
            vm._headerData.Branch = new CommonMstData(2, "Main");
            var supplier = new CommonMstData(30, "Supplier") { TypeId = (int)MstTypeId.Supplier };

            XElementRows(vm.GetPendingBalanceDataXElementPurchaseReturnsForImport(new List<JewelleryOpeningStockBodyData> { Row(supplier, 1200m), Row(supplier, 300.5m) }), out var rows);

            var pending = Assert.Single(rows);
            Assert.Equal("41", pending.Attribute("PendingId").Value);
            Assert.Equal("30", pending.Attribute("PendingBaseId").Value);
            Assert.Equal("2", pending.Attribute("PendingBranchId").Value);
            Assert.Equal(1500.5m, (decimal)pending.Attribute("PendingValue"));
            Assert.Equal(((int)global::TalleTor.LandevelEnums.PendingType.PurchaseReturns).ToString(), pending.Attribute("PendingTypeId").Value);

            foreach (MstTypeId type in new[] { MstTypeId.Cash, MstTypeId.Bank, MstTypeId.OwnCompany })
            {
                var account = new CommonMstData(31, "Account") { TypeId = (int)type };
                XElementRows(vm.GetPendingBalanceDataXElementPurchaseReturnsForImport(new List<JewelleryOpeningStockBodyData> { Row(account, 100m) }), out var none);
                Assert.Empty(none);
            }
            Assert.Equal(41, vm._pendingId);
        }

        static void XElementRows(System.Xml.Linq.XElement pending, out List<System.Xml.Linq.XElement> rows)
        {
            Assert.Equal("Pending", pending.Name.LocalName);
            rows = pending.Elements("PendingData").ToList();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using PrivoLia;
using TalleTor.Constants;
using Xunit;

namespace Tests.PrivoLia
{
    public class RetailPOSTenderTests
    {
        [Fact]
        public void TenderPutsWhatCreditsLeaveOnCashThenGivesChangeOrBalance()
        {
            var tender = new RetailPOSTenderWindowData { BillValue = 1000m };

            tender.CreditVoucherAmount = 200m;
            Assert.Equal(800m, tender.Cash);
            Assert.Equal(800m, tender.TotalValue);

            tender.Cash = 900m;
            Assert.Equal(100m, tender.Refund);
            Assert.Equal(0m, tender.Balance);

            tender.Cash = 700m;
            Assert.Equal(0m, tender.Refund);
            Assert.Equal(100m, tender.Balance);

            tender.Card = 300m;
            Assert.Equal(500m, tender.Cash);
            Assert.Equal(0m, tender.Balance);
        }

        [Fact]
        public void DiscountStructureTakesTheLargestSlabInForceNotAboveTheLineQty()
        {
            // The view model's constructor reads the masters from the database; the rule needs only
            // the header, the lines and the session's discount structures.
            var vm = (AccountingPOSViewModelNew)FormatterServices.GetUninitializedObject(typeof(AccountingPOSViewModelNew));
            vm._headerData = new AccountingPOSHeaderDataNew(vm) { Date = new DateTime(2024, 6, 1), DiscStructure = new CommonMstData { Id = 5 } };
            var rateLine = new AccountingPOSBodyDataNew(vm) { Product = new CommonMstData { Id = 10 }, Qty = 7m };
            var amountLine = new AccountingPOSBodyDataNew(vm) { Product = new CommonMstData { Id = 11 }, Qty = 3m, DiscRate = 4m };
            var otherLine = new AccountingPOSBodyDataNew(vm) { Product = new CommonMstData { Id = 12 }, Qty = 3m, DiscRate = 4m };
            vm._bodyDataSource = new ObservableCollection<AccountingPOSBodyDataNew> { rateLine, amountLine, otherLine };

            bool enabled = LoginUserOptions.EnableDiscStructureInSales;
            List<DiscStructureMstData> slabs = LoginUserSession._discStructureMstDataList;
            try
            {
                LoginUserOptions.EnableDiscStructureInSales = true;
                LoginUserSession._discStructureMstDataList = new List<DiscStructureMstData>
                {
                    new DiscStructureMstData { MstId = 5, ItemId = 10, Qty = 1, DiscRate = 2m, EffectiveFrom = new DateTime(2024, 1, 1) },
                    new DiscStructureMstData { MstId = 5, ItemId = 10, Qty = 5, DiscRate = 6m, EffectiveFrom = new DateTime(2024, 1, 1) },
                    new DiscStructureMstData { MstId = 5, ItemId = 10, Qty = 10, DiscRate = 9m, EffectiveFrom = new DateTime(2024, 1, 1) },
                    new DiscStructureMstData { MstId = 5, ItemId = 10, Qty = 5, DiscRate = 8m, EffectiveFrom = new DateTime(2024, 7, 1) },
                    new DiscStructureMstData { MstId = 5, ItemId = 11, Qty = 1, DiscPerQty = 1.5m, EffectiveFrom = new DateTime(2024, 1, 1) },
                    new DiscStructureMstData { MstId = 6, ItemId = 12, Qty = 1, DiscRate = 3m, EffectiveFrom = new DateTime(2024, 1, 1) },
                };
                vm._headerData.GetDiscRateUsingDiscStructureProperties();

                Assert.Equal(6m, rateLine.DiscRate);
                Assert.Equal(0m, amountLine.DiscRate);
                Assert.Equal(4.5m, amountLine.Disc);
                Assert.Equal(4m, otherLine.DiscRate);
            }
            finally
            {
                LoginUserOptions.EnableDiscStructureInSales = enabled;
                LoginUserSession._discStructureMstDataList = slabs;
            }
        }
    }
}

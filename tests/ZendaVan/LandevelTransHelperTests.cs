using System;
using System.Collections.Generic;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using Xunit;
using ZendaVan.BriroRen.TransHelper;

namespace Tests.ZendaVan
{
    public class LandevelTransHelperTests
    {
        // A bill rounded up posts the difference as a debit, rounded down as a credit; the
        // side not used is zero, also when the same bill is rounded again the other way.
        [Fact]
        public void RoundingABillAgainKeepsOnlyOneRoundoffSide()
        {
            var header = new TransDynamicData(new Dictionary<string, object> { { "BillValue", 0m } });

            new LandevelTransHelper().CalculateRoundoff("BillValue", 99.60m, header);
            Assert.Equal(0.40m, header.GetDecimalResultOfMember("RoundoffDr"));

            new LandevelTransHelper().CalculateRoundoff("BillValue", 100.40m, header);
            Assert.Equal(100m, header.GetDecimalResultOfMember("BillValue"));
            Assert.Equal(0.40m, header.GetDecimalResultOfMember("RoundoffCr"));
            Assert.Equal(0m, header.GetDecimalResultOfMember("RoundoffDr"));
        }

        // A row takes both rates of the structure entry it falls under, zero included: in
        // quantity slabs (qty 10 -> 5%, then qty 5 -> the 0% slab) and by date (product 3 at 5%,
        // then product 4 at 0%), so an earlier rate does not stay on the row.
        [Fact]
        public void DiscountStructureRatesOfZeroReplaceEarlierRates()
        {
            var saved = LoginUserSession._discStructureMstDataList;
            try
            {
                var day = new DateTime(2024, 1, 1);
                LoginUserSession._discStructureMstDataList = new List<DiscStructureMstData>
                {
                    new DiscStructureMstData { MstId = 7, QtyBase = 1, Qty = 10, ItemId = 3, DiscRate = 5m, EffectiveFrom = day },
                    new DiscStructureMstData { MstId = 7, QtyBase = 1, Qty = 1, ItemId = 3, DiscRate = 0m, AddlDiscRate = 2m, EffectiveFrom = day },
                    new DiscStructureMstData { MstId = 8, QtyBase = 0, ItemId = 3, DiscRate = 5m, AddlDiscRate = 1m, EffectiveFrom = day },
                    new DiscStructureMstData { MstId = 8, QtyBase = 0, ItemId = 4, DiscRate = 0m, AddlDiscRate = 0m, EffectiveFrom = day },
                };
                var header = new TransDynamicData(new Dictionary<string, object> { { "DiscStructure", new CommonMstData { Id = 7 } }, { "Date", day.AddDays(1) } });
                var row = new TransDynamicData(new Dictionary<string, object> { { "Product", new CommonMstData { Id = 3 } }, { "Qty", 10m }, { "DiscRate", 0m }, { "AddlDiscRate", 0m } });

                new DiscStrutureHelper().CalucateDiscStrutrureByRowData(row, header);
                Assert.Equal(5m, row.GetDecimalResultOfMember("DiscRate"));
                row.AssignKeyValue("Qty", 5m);
                new DiscStrutureHelper().CalucateDiscStrutrureByRowData(row, header);
                Assert.Equal(0m, row.GetDecimalResultOfMember("DiscRate"));
                Assert.Equal(2m, row.GetDecimalResultOfMember("AddlDiscRate"));

                header.AssignKeyValue("DiscStructure", new CommonMstData { Id = 8 });
                new DiscStrutureHelper().CalucateDiscStrutrureByRowData(row, header);
                Assert.Equal(5m, row.GetDecimalResultOfMember("DiscRate"));
                row.AssignKeyValue("Product", new CommonMstData { Id = 4 });
                new DiscStrutureHelper().CalucateDiscStrutrureByRowData(row, header);
                Assert.Equal(0m, row.GetDecimalResultOfMember("DiscRate"));
                Assert.Equal(0m, row.GetDecimalResultOfMember("AddlDiscRate"));
            }
            finally { LoginUserSession._discStructureMstDataList = saved; }
        }
    }
}

using System.Linq;
using PrivoLia;
using PrivoLia.ProductionModels;
using Xunit;

namespace Tests.PrivoLia
{
    public class ProductionOrderTests
    {
        [Fact]
        public void OrderRowsAreSavedAndLeftPendingAgainstThePlantWithoutTheEntryLine()
        {
            var vm = new ProductionProductionViewModel(2401);
            vm._headerData.Branch = new CommonMstData { Id = 5 };
            vm._headerData.Plant = new CommonMstData { Id = 7 };
            vm._pendingId = 10;
            vm._bodyDataSource.Clear();
            vm._bodyDataSource.Add(new ProductionProductionBodyData(vm) { Qty = 4 });
            vm._bodyDataSource.Add(new ProductionProductionBodyData(vm) { Qty = 6 });
            vm._bodyDataSource.Add(new ProductionProductionBodyData(vm));

            var rows = vm.GetProductsDataXElementRowWise().Elements("ProductsData").ToList();
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.Attribute("RNo").Value));
            Assert.Equal(new[] { "4", "6" }, rows.Select(r => r.Attribute("Qty").Value));

            var pendings = vm.GetPendingBalanceDataXElement().Elements("PendingData").ToList();
            Assert.Equal(new[] { "11", "12" }, pendings.Select(p => p.Attribute("PendingId").Value));
            Assert.Equal(new[] { "4", "6" }, pendings.Select(p => p.Attribute("PendingValue").Value));
            Assert.All(pendings, p => Assert.Equal("7", p.Attribute("PendingBaseId").Value));
            Assert.All(pendings, p => Assert.Equal(((int)global::TalleTor.LandevelEnums.PendingType.GeneralProductionOrder).ToString(), p.Attribute("PendingTypeId").Value));

            Assert.True(vm.DoHeaderValidationForProductionOrder());
            vm._headerData.Executive = null;
            Assert.False(vm.DoHeaderValidationForProductionOrder());
        }
    }
}

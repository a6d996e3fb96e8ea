using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using PrivoLia.JewelleryModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class JewellerySalesInvoicesTests
    {
        // The view model's constructor loads the master lists from the database; the rows and
        // totals need only the collections.
        private static JewellerySalesInvoicesViewModel NewViewModel(params JewellerySalesInvoicesBodyData[] rows)
        {
            var vm = (JewellerySalesInvoicesViewModel)FormatterServices.GetUninitializedObject(typeof(JewellerySalesInvoicesViewModel));
            vm._footerData = new JewellerySalesInvoicesSummaryData(vm);
            vm._bodyDataSource = new ObservableCollection<JewellerySalesInvoicesBodyData>(rows);
            return vm;
        }

        private static JewellerySalesInvoicesBodyData Row(JewellerySalesInvoicesViewModel vm, long productId, string barcode, decimal qty, decimal gold = 0)
        {
            return new JewellerySalesInvoicesBodyData(vm) { Product = new CommonMstData(productId, "P" + productId), Unit = new CommonMstData(1, "Nos"), LineInfo = barcode, Qty = qty, Gold = gold };
        }

        [Fact]
        public void RowsOfOneBarcodeMergeIntoTheFirstWithTheirQuantities()
        {
            var vm = NewViewModel();
            vm._bodyDataSource.Add(Row(vm, 5, "B1", 1));
            vm._bodyDataSource.Add(Row(vm, 6, "B2", 1));
            vm._bodyDataSource.Add(Row(vm, 5, "B1", 2));
            vm._bodyDataSource.Add(Row(vm, 5, "B9", 1));

            Assert.False(vm.DoNotAllowDuplicateProductsInJewellerySales());

            Assert.Equal(new[] { "B1", "B2", "B9" }, vm._bodyDataSource.Select(x => x.LineInfo));
            Assert.Equal(3m, vm._bodyDataSource[0].Qty);
            Assert.Equal(5m, vm._footerData.Qty);
            Assert.True(vm.DoNotAllowDuplicateProductsInJewellerySales());
        }

        [Fact]
        public void ABillIsValidOnlyWithCompleteRowsAndTheEmptyLastRow()
        {
            global::TalleTor.Constants.LoginUserOptions.EnableRMA = false;
            var vm = NewViewModel();
            vm._bodyDataSource.Add(Row(vm, 5, "B1", 1, 6200m));
            vm._bodyDataSource.Add(new JewellerySalesInvoicesBodyData(vm));
            Assert.True(vm.DoBodyTransactionValidation());

            // A row without the gold rate, a typed last row, or no row at all is refused.
            vm._bodyDataSource[0].Gold = 0;
            Assert.False(vm.DoBodyTransactionValidation());
            vm._bodyDataSource[0].Gold = 6200m;
            vm._bodyDataSource[1].Qty = 1;
            Assert.False(vm.DoBodyTransactionValidation());
            Assert.False(NewViewModel(new JewellerySalesInvoicesBodyData(vm)).DoBodyTransactionValidation());
        }
    }
}

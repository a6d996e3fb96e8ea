using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.ProductionModels;
using Xunit;

namespace Tests.PrivoLia
{
    public class StockCheckAndProductionSalesTests
    {
        static PhysicalStockCheckBodyData Difference(decimal qty)
        {
            var row = (PhysicalStockCheckBodyData)FormatterServices.GetUninitializedObject(typeof(PhysicalStockCheckBodyData));
            row.Product = new CommonMstData { Id = 1 };
            row.Color = new CommonMstData();
            row.Size = new CommonMstData();
            row.Brand = new CommonMstData();
            row.Category = new CommonMstData();
            row.SubCategory = new CommonMstData();
            row.BarcodeNumber = "B1";
            row.Qty = qty;
            return row;
        }

        [Fact]
        public void StockCheckShortagesAreSoldAndExcessesReceivedWhateverTheBuildersOrder()
        {
            var vm = (PhysicalStockCheckViewModel)FormatterServices.GetUninitializedObject(typeof(PhysicalStockCheckViewModel));
            vm._headerData = (PhysicalStockCheckHeaderData)FormatterServices.GetUninitializedObject(typeof(PhysicalStockCheckHeaderData));
            vm._headerData.Location = new CommonMstData { Id = 2 };
            vm._debodyDataSource = new ObservableCollection<PhysicalStockCheckBodyData> { Difference(-3m), Difference(2m) };

            var sales = vm.GetProductsBarcodeSalesDataXElementRowWiseForPSC().Elements("PBSalesData").ToList();
            var inward = vm.GetProductsBarcodeDataXElementRowWiseForPSC().Elements("PBData").ToList();

            Assert.Equal("3", Assert.Single(sales).Attribute("Qty").Value);
            Assert.Equal("2", Assert.Single(inward).Attribute("Qty").Value);
            Assert.Equal(-1m, vm._debodyDataSource.Sum(x => x.Qty));
        }

        [Fact]
        public void EditedJobworkVouchersKeepTheirPendingRows()
        {
            var pendings = new XElement("Pendings", new XElement("PendingData", new XAttribute("PendingVNo", "JW/7"), new XAttribute("PendingId", "3")));
            var jobworkIn = (ProductionJobworkInViewModel)FormatterServices.GetUninitializedObject(typeof(ProductionJobworkInViewModel));
            jobworkIn._bodyDataSourceForInvoicePending = new ObservableCollection<ProductionJobworkInBodyData>();
            var jobwork = (ProductionJobworkViewModel)FormatterServices.GetUninitializedObject(typeof(ProductionJobworkViewModel));
            jobwork._bodyDataSourceForInvoicePending = new ObservableCollection<ProductionJobworkBodyData>();

            jobworkIn.InvoicePendingBodyFillingValues(pendings, true, 0, false);
            jobwork.InvoicePendingBodyFillingValues(pendings, true, 0, false);

            Assert.Equal(new long[] { 3, 0 }, jobworkIn._bodyDataSourceForInvoicePending.Select(x => x.PendingId));
            Assert.Equal(new long[] { 3, 0 }, jobwork._bodyDataSourceForInvoicePending.Select(x => x.PendingId));
        }

        [Fact]
        public void AProductionSaleLoadWithoutBeatsKeepsTheEntryRowAndTheRealLine()
        {
            var vm = (ProductionFENTAZASalesViewModel)FormatterServices.GetUninitializedObject(typeof(ProductionFENTAZASalesViewModel));
            vm._headerData = (ProductionFENTAZASalesHeaderData)FormatterServices.GetUninitializedObject(typeof(ProductionFENTAZASalesHeaderData));
            vm._headerData.ContraAccount = new CommonMstData();
            vm._headerData.Executive = new CommonMstData();
            vm._headerData.TaxClass = new CommonMstData();
            vm._footerData = (ProductionFENTAZASalesSummaryData)FormatterServices.GetUninitializedObject(typeof(ProductionFENTAZASalesSummaryData));
            var line = new ProductionFENTAZASalesBodyData(vm);
            vm._bodyDataSource = new ObservableCollection<ProductionFENTAZASalesBodyData> { line, new ProductionFENTAZASalesBodyData(vm) };

            vm.BodyFillingValues(new XElement("Products", new XElement("ProductsData")), null, false, default(global::TalleTor.LandevelEnums.PendingType));
            vm.BodyFillingValues(new XElement("Products"), null, false, default(global::TalleTor.LandevelEnums.PendingType));

            Assert.Equal(2, vm._bodyDataSource.Count);
            Assert.Same(line, vm._bodyDataSource[0]);
        }
    }
}

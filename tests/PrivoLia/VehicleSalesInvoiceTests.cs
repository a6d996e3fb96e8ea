using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class VehicleSalesInvoiceTests
    {
        [Fact]
        public void InclusiveVehicleLineSplitsItsTaxesAndReachesTheFooterAndTheSavedRow()
        {
            // The view model's constructor loads the master lists from the database; the line
            // and the save XML need only the header, footer and rows.
            var vm = (AutoSalesViewModel)FormatterServices.GetUninitializedObject(typeof(AutoSalesViewModel));
            vm._menuItemId = 2935;
            vm._headerData = new AutoSalesHeaderData(vm) { Inclusive = true };
            vm._footerData = new AutoSalesSummaryData(vm);
            vm._bodyDataSource = new ObservableCollection<AutoSalesBodyData>();

            var line = new AutoSalesBodyData(vm) { Qty = 1, Rate = 1000m, Gross = 1000m, GrossMinusDisc = 1000m };
            vm._bodyDataSource.Add(line);
            vm._bodyDataSource.Add(new AutoSalesBodyData(vm));
            // The grid listens to the line; only then do rate changes recompute it.
            line.PropertyChanged += delegate { };

            line.VATRate = 9m;
            line.STRate = 9m;

            // 1000 with 9% VAT and 9% ST inside: taxes of 76.27 each, and the rounding
            // difference goes into the assessable value so the line still nets 1000.
            Assert.Equal(76.27m, line.VAT);
            Assert.Equal(76.27m, line.ST);
            Assert.Equal(847.46m, line.AssVal);
            Assert.Equal(1000.00m, line.Net);
            Assert.Equal(1000.00m, vm._footerData.Net);
            Assert.Equal(152.54m, vm._footerData.VAT + vm._footerData.ST);

            // The save writes the filled line and leaves out the grid's blank last row.
            var rows = vm.GetBodyDataXElement().Elements("ProductsData").ToList();
            Assert.Single(rows);
            Assert.Equal("1", rows[0].Attribute("RNo").Value);
            Assert.Equal(1000.00m, decimal.Parse(rows[0].Attribute("Net").Value, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(76.27m, decimal.Parse(rows[0].Attribute("VAT").Value, System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void AnImportedVehicleBillPendsItsNetOnceAcrossRows()
        {
            // Two rows of one imported bill (Net 1000 and 500) for a credit customer: the party's
            // pending entries total 1500, not the total once per row.
            var vm = (ImportAutoSalesViewModel)FormatterServices.GetUninitializedObject(typeof(ImportAutoSalesViewModel));
            vm._headerData = (ImportAutoSalesHeaderData)FormatterServices.GetUninitializedObject(typeof(ImportAutoSalesHeaderData));
            vm._headerData.Branch = new PartyMstData(1, "Main");
            var party = new PartyMstData(5, "Customer");
            var rows = new List<ImportAutoSalesBodyData>();
            foreach (var net in new[] { 1000m, 500m })
            {
                var row = (ImportAutoSalesBodyData)FormatterServices.GetUninitializedObject(typeof(ImportAutoSalesBodyData));
                row.Party = party;
                row.Net = net;
                rows.Add(row);
            }
            var pending = vm.GetPendingBalanceDataXElementForImportSave(rows).Elements("PendingData");
            Assert.Equal(1500m, pending.Sum(x => decimal.Parse(x.Attribute("PendingValue").Value, CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void TwoImportRowsForOneNewCustomerCreateThatCustomerOnce()
        {
            var vm = (VehicleViewModel)FormatterServices.GetUninitializedObject(typeof(VehicleViewModel));
            vm._vehicleMstData = new VehicleMstData { MstId = 100 };
            vm._vehicleMstData.VehicleMstDataSource.Add(new VehicleMstData { Name = "KA01AB1234", Customer = "Ravi Kumar" });
            vm._vehicleMstData.VehicleMstDataSource.Add(new VehicleMstData { Name = "KA01AB5678", Customer = "Ravi Kumar " });
            var existing = new XElement("Mst", new XElement("MstData", new XAttribute("Name", string.Empty)));

            var customers = vm.GetCustomerXElement_ImportingDataGrid(existing).Elements("MstData").ToList();

            Assert.Single(customers);
            Assert.Equal("100", customers[0].Attribute("MstId").Value);
        }

        [Fact]
        public void VehicleHistoryNamesTheServiceTypeOfEachJobCard()
        {
            var vm = new global::PrivoLia.AutoModel.VehicleHistoryViewModel();
            var data = new XElement("Report", new XElement("Data", new XAttribute("Date", "01-04-2024"),
                new XAttribute("JobcardNo", "JC/1"), new XAttribute("ServiceType", "2"), new XAttribute("InvoiceNo", "SI/1"),
                new XAttribute("InvoiceDate", "02-04-2024"), new XAttribute("BillValue", "1500"), new XAttribute("VoucherType", "Service")));

            Assert.Equal("Paid", vm.GetVehicleHistoryReportDataList(data)[0].ServiceType);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.DynamicReportsModel;
using RalbeFen;
using Xunit;

namespace Tests.PrivoLia
{
    public class StockReportsTests
    {
        static XElement InOutRow(string product, int opeQty, int opeValue, int opening, int inQty, int inValue,
            int outQty, int outValue, int closQty, int closValue, int closing)
        {
            return new XElement("Data", new XAttribute("Product", product), new XAttribute("Branch", "Main"),
                new XAttribute("Location", "Store"), new XAttribute("StorageBin", "A1"),
                new XAttribute("OpeInputQty", opeQty), new XAttribute("OpeInputValue", opeValue), new XAttribute("OpeningBalance", opening),
                new XAttribute("InputQty", inQty), new XAttribute("InputValue", inValue),
                new XAttribute("OutputQty", outQty), new XAttribute("OutputValue", outValue),
                new XAttribute("TransferInQty", 0), new XAttribute("TransferInValue", 0),
                new XAttribute("ClosInputQty", closQty), new XAttribute("ClosInputValue", closValue), new XAttribute("ClosingBalance", closing));
        }

        [Fact]
        public void StockInOutRowsTakeTheirRatesFromValueOverQuantityAndAreTotalled()
        {
            var vm = new StockInOutReportViewModel();
            var data = new XElement("Report", InOutRow("Rice", 4, 100, 3, 10, 300, 5, 200, 5, -50, 8),
                                              InOutRow("Salt", 0, 0, 0, 0, 0, 2, 20, 0, 0, 0));

            var list = vm.GetReportDataList(data, null);

            Assert.Equal(new[] { 1, 2 }, list.Select(x => x.RNo));
            var rice = list[0];
            Assert.Equal(25m, rice.OpeningRate);
            Assert.Equal(75m, rice.OpeningValue);
            Assert.Equal(30m, rice.InputRate);
            Assert.Equal(40m, rice.OutputRate);
            Assert.Equal(10m, rice.ClosingRate);      // absolute value of -50 / 5
            Assert.Equal(80m, rice.ClosingValue);
            Assert.Equal(0m, list[1].OpeningRate);    // no opening quantity: no division
            Assert.Equal(0m, list[1].InputRate);

            vm.SummaryData(list);
            Assert.Equal(3m, vm._summaryData.OpeningQty);
            Assert.Equal(7m, vm._summaryData.OutputQty);
            Assert.Equal(220m, vm._summaryData.OutputValue);
            Assert.Same(vm._summaryData, vm._summaryDataSource.Single());
        }

        [Fact]
        public void StockLedgerRowsAreNumberedAndCarryARunningBalance()
        {
            XElement Row(string vn, int rec, int iss) => new XElement("Row", new XAttribute("Date", "2024-04-01"),
                new XAttribute("VS", "GR"), new XAttribute("VN", vn), new XAttribute("MenuItemId", 7), new XAttribute("VoucherNo", "GR" + vn),
                new XAttribute("Branch", "Main"), new XAttribute("Time", "10:00"), new XAttribute("BaseUnit", "Kg"),
                new XAttribute("RefBillNo", ""), new XAttribute("VoucherType", "Receipt"),
                new XAttribute("RecQty", rec), new XAttribute("RecValue", rec * 2), new XAttribute("IssQty", iss), new XAttribute("IssValue", iss * 2));
            var vm = new SMStockLedgerViewModel(0, "2024-04-01", "2024-04-30");

            var list = vm.GetReportDataList(new XElement("Report", Row("1", 10, 0), Row("2", 0, 4), Row("3", 5, 0)), null);
            vm.UpdateBalances(list);

            Assert.Equal(new[] { 1, 2, 3 }, list.Select(x => x.RNo));
            Assert.Equal(new[] { 10m, 6m, 11m }, list.Select(x => x.BalanceQty));
            Assert.Equal("GR2", list[1].VoucherNo);
        }

        [Fact]
        public void FifoValuationKeepsStockBeyondTheInwardEntriesAndInBinsWithoutInwardEntries()
        {
            var inputs = new List<StockValuationReportData>
            {
                new StockValuationReportData { Product = "Rice", StorageBin = "A1", InputQty = 20m, Price = 2m },
            };
            var balances = new List<StockValuationReportData>
            {
                new StockValuationReportData { Product = "Rice", StorageBin = "A1", Qty = 30m, Price = 2m },
                new StockValuationReportData { Product = "Rice", StorageBin = "B2", Qty = 5m, Price = 2m },
            };

            var binWise = new StockValuationFIFOHelper().GetFinalListDataByBalance(inputs, balances);

            // 20 from the inward entry, 10 more on hand in A1, and 5 in B2.
            Assert.Equal(35m, binWise.Sum(x => x.InputQty));
            Assert.Equal(5m, binWise.Where(x => x.StorageBin == "B2").Sum(x => x.InputQty));
        }
    }
}

using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.AutoModel;
using PrivoLia.TransactionsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class JobCardInvoiceTests
    {
        [Fact]
        public void LabourLinesAreTaxedTotalledAndSavedAsChargeRows()
        {
            // The view model's constructor reads the masters from the database; the labour lines
            // need only the header, the footer and the line collections.
            var vm = (AutoServiceViewModel)FormatterServices.GetUninitializedObject(typeof(AutoServiceViewModel));
            vm._headerData = new JobcardInvoiceHeaderData(vm);
            vm._footerData = new AutoServiceChargesDeductionSummaryData(vm);
            vm._footerData.PropertyChanged += delegate { };
            vm._invoiceBodyDataSource = new ObservableCollection<JobcardInvoiceBodyData>();
            vm._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            vm._labourBodyDataSource = new ObservableCollection<JobcardInvoiceNonInventoryProductsBodyData>();
            vm.AddNewRowToTheLabourDataGridWithHeaderMstValues();
            var labour = vm._labourBodyDataSource[0];
            labour.Product.BaseData.Id = 41;
            labour.LineInfo = "Wheel alignment";
            labour.STRate = 18m;
            labour.Amount = 1000m;
            vm.AddNewRowToTheLabourDataGridWithHeaderMstValues();

            // 18% service tax on 1000 is 180, so the line's net is 1180, and the footer
            // carries it into the bill value.
            Assert.Equal(180m, labour.ST);
            Assert.Equal(1180m, labour.LabourNet);
            Assert.Equal(1000m, vm._footerData.Amount);
            Assert.Equal(1180m, vm._footerData.LabourNet);
            Assert.Equal(1180m, vm._footerData.BillValue);

            // The blank entry row (no labour product) is not written.
            var rows = vm.GetChargesDataXElementRowWise().Elements("ChargesDeductionData").ToList();
            Assert.Single(rows);
            Assert.Equal("41", rows[0].Attribute("AccountId").Value);
            Assert.Equal("1000", rows[0].Attribute("Charges").Value);
            Assert.Equal("18", rows[0].Attribute("ServiceTaxRate").Value);
            Assert.Equal("1180", rows[0].Attribute("TotalCharges").Value);
            Assert.Equal("Wheel alignment", rows[0].Attribute("LineInfo").Value);
        }
    }
}

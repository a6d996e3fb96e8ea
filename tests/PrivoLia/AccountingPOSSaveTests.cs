using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using System.Collections.Generic;
using Xunit;

namespace Tests.PrivoLia
{
    public class AccountingPOSSaveTests
    {
        [Fact]
        public void TheSavedRowsCarryTheirSchemeTypeAsProjectIdAndARowWithNoSchemeSendsZero()
        {
            // The constructor loads the master lists from the database; the save's product rows
            // need only the header and the body rows.
            var vm = (AccountingPOSViewModel)FormatterServices.GetUninitializedObject(typeof(AccountingPOSViewModel));
            vm._headerData = new AccountingPOSHeaderData(vm);
            vm._bodyDataSource = new ObservableCollection<AccountingPOSBodyData>();

            // As a barcode scan adds a row: product, unit and quantity, no scheme.
            var scanned = new AccountingPOSBodyData(vm);
            scanned.Product = new CommonMstData { Id = 7 };
            scanned.Qty = 2m;
            var onScheme = new AccountingPOSBodyData(vm);
            onScheme.Product = new CommonMstData { Id = 8 };
            onScheme.Scheme = new CommonMstData { Id = 5 };
            onScheme.SchemeType = new MstType { Id = (long)global::TalleTor.LandevelEnums.SchemeType.FreeProduct };
            vm._bodyDataSource.Add(scanned);
            vm._bodyDataSource.Add(onScheme);

            var rows = vm.GetProductsDataXElementRowWise().Elements("ProductsData").ToList();

            Assert.Equal(new[] { "0", "1" }, rows.Select(x => x.Attribute("ProjectId").Value));
            Assert.Equal(new[] { "0", "5" }, rows.Select(x => x.Attribute("TransporterId").Value));
        }

        [Fact]
        public void TheImportSummaryTakesCessFromTheImportedRowsOnly()
        {
            var vm = (AccountingPOSViewModel)FormatterServices.GetUninitializedObject(typeof(AccountingPOSViewModel));
            vm._summaryData = new AccountingPOSSummaryData(vm);
            var imported = new AccountingPOSBodyData(vm) { Cess = 5m };
            var other = new AccountingPOSBodyData(vm) { Cess = 7m };
            vm._bodyDataSource = new ObservableCollection<AccountingPOSBodyData> { imported, other };

            var data = vm.GetSummaryDataXElementForImporting(new List<AccountingPOSBodyData> { imported }).Element("SummaryData");

            Assert.Equal("5", data.Attribute("EdCess").Value);
        }
    }
}

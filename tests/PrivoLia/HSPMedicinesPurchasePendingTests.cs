using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class HSPMedicinesPurchasePendingTests
    {
        static int PendingRows(int partyTypeId)
        {
            var vm = (HSPMedicinesPurchaseVouchersViewModel)FormatterServices.GetUninitializedObject(typeof(HSPMedicinesPurchaseVouchersViewModel));
            vm._headerData = (MedicinesPurchaseVouchersHeaderData)FormatterServices.GetUninitializedObject(typeof(MedicinesPurchaseVouchersHeaderData));
            vm._footerData = (MedicinesPurchaseVouchersSummaryData)FormatterServices.GetUninitializedObject(typeof(MedicinesPurchaseVouchersSummaryData));
            vm._headerData.Branch = new CommonMstData { Id = 1 };
            vm._headerData.Party = new CommonMstData { Id = 5, TypeId = partyTypeId };
            vm._footerData.Balance = 250m;
            return vm.GetPendingBalanceDataXElement().Elements("PendingData").Count();
        }

        [Fact]
        public void BankAccountPartiesGetNoPendingBalance()
        {
            // The save reads mstType1006Corporate as type 1006, which 025's dbo.MstType rows name
            // 'Bank Accounts': such a party leaves nothing pending; a supplier (1004) does.
            Assert.Equal(0, PendingRows(1006));
            Assert.Equal(1, PendingRows(1004));
        }

        [Fact]
        public void PurchaseOrderPendingRowsKeepToTheSavedBranch()
        {
            // One vendor has order lines in branches 1 and 2. Saving branch 1's order must write one
            // pending row, the one that matches its single product row.
            var vm = (PurchaseVouchersViewModel)FormatterServices.GetUninitializedObject(typeof(PurchaseVouchersViewModel));
            var vendor = new CommonMstData { Id = 7 };
            vm._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>();
            foreach (long branchId in new long[] { 1, 2 })
            {
                var line = (PurchaseVouchersBodyData)FormatterServices.GetUninitializedObject(typeof(PurchaseVouchersBodyData));
                line.Branch = new CommonMstData { Id = branchId };
                line.Vendor = vendor;
                line.Product = new CommonMstData { Id = 100 + branchId };
                line.POQty = 4m;
                vm._bodyDataSource.Add(line);
            }
            var pending = vm.GetPendingDataXElementForPOH(global::PrivoLia.PendingType.PurchaseOrder, new CommonMstData { Id = 1 }, vendor).Elements("PendingData").ToList();
            Assert.Single(pending);
            Assert.Equal(101L, (long)pending[0].Attribute("PendingItemId"));
        }

        [Fact]
        public void ImportedReturnRoundedDownLeavesThePartyAtTheRoundedTotal()
        {
            // One imported return line of 100.40 at exchange rate 2, footer round-off 0: the party
            // ends at 100.00, and 200.00 in company currency.
            var vm = (HSPMedicinesPurchaseVouchersViewModel)FormatterServices.GetUninitializedObject(typeof(HSPMedicinesPurchaseVouchersViewModel));
            vm._headerData = (MedicinesPurchaseVouchersHeaderData)FormatterServices.GetUninitializedObject(typeof(MedicinesPurchaseVouchersHeaderData));
            vm._footerData = (MedicinesPurchaseVouchersSummaryData)FormatterServices.GetUninitializedObject(typeof(MedicinesPurchaseVouchersSummaryData));
            vm._headerData.Branch = new CommonMstData { Id = 1 };
            vm._headerData.ExchangeRate = 2m;
            var line = (MedicinesPurchaseVouchersBodyData)FormatterServices.GetUninitializedObject(typeof(MedicinesPurchaseVouchersBodyData));
            line.Party = new CommonMstData { Id = 5 };
            line.ContraAccount = new CommonMstData { Id = 9 };
            line.DateAsString = "2024-01-31";
            line.LineInfo = string.Empty;
            line.AssVal = 100.40m;
            line.AssValInCC = 200.80m;
            line.Net = 100.40m;
            var ledger = vm.GetLedgerDataXElementRowWiseForPurchaseReturnsForImport(
                new List<MedicinesPurchaseVouchersBodyData> { line }, new List<ChargesDeductionData>(), new List<PaymentsData>());
            var party = ledger.Elements("LedgerData").Where(x => (long)x.Attribute("AccountId") == 5).ToList();
            Assert.Equal(100m, party.Sum(x => (decimal)x.Attribute("Debit") - (decimal)x.Attribute("Credit")));
            Assert.Equal(200m, party.Sum(x => (decimal)x.Attribute("DebitInCC") - (decimal)x.Attribute("CreditInCC")));
        }
    }
}

using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using PrivoLia.TransactionsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class RetailPurchasePendingTests
    {
        static int PendingRows(int partyTypeId)
        {
            var vm = (RetailPurchaseVouchersViewModel)FormatterServices.GetUninitializedObject(typeof(RetailPurchaseVouchersViewModel));
            vm._headerData = (RetailPurchaseVouchersHeaderData)FormatterServices.GetUninitializedObject(typeof(RetailPurchaseVouchersHeaderData));
            vm._footerData = (RetailPurchaseVouchersSummaryData)FormatterServices.GetUninitializedObject(typeof(RetailPurchaseVouchersSummaryData));
            vm._headerData.Branch = new CommonMstData { Id = 1 };
            vm._headerData.Party = new CommonMstData { Id = 5, TypeId = partyTypeId };
            vm._footerData.Balance = -250m;
            return vm.GetPendingBalanceDataXElement().Elements("PendingData").Count();
        }

        [Fact]
        public void CashAndBankAccountPartiesRaiseNoPendingBalance()
        {
            // The rule reads MstTypeId.Cash and Bank, the 'Cash Accounts' (1005) and 'Bank
            // Accounts' (1006) of 025's dbo.MstType rows; a supplier (1004) is left pending.
            Assert.Equal(0, PendingRows(1005));
            Assert.Equal(0, PendingRows(1006));
            Assert.Equal(1, PendingRows(1004));
        }
    }
}

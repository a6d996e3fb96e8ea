using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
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
    }
}

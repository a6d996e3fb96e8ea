using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using Xunit;

namespace Tests.GarlaRex
{
    public class MasterComboHelperTests
    {
        [Fact]
        public void AccountCategoryGivesTheMasterTypesToSearch()
        {
            var mch = new MasterComboHelper();
            var groups = new MstTypeGroup();
            Assert.Equal(groups.CashAccountsGroup, mch.GetTypeIdList((int)ProductMasterType.Cash));
            // Bank and OD search the same group.
            Assert.Equal(groups.BankODAssetsAccountsGroup, mch.GetTypeIdList((int)ProductMasterType.Bank));
            Assert.Equal(groups.BankODAssetsAccountsGroup, mch.GetTypeIdList((int)ProductMasterType.OD));
            // The label TypeIds of the first commit: 22 the customers group; a branch label (7)
            // is no category and is searched as a master type of its own, as 5000 is; none for 0.
            Assert.Equal(groups.CustomerAccountsWithCashBankODAccounts, mch.GetTypeIdList(22));
            Assert.Equal(new[] { 7 }, mch.GetTypeIdList(7));
            Assert.Equal(new[] { 5000 }, mch.GetTypeIdList(5000));
            Assert.Empty(mch.GetTypeIdList(0));
        }

        [Fact]
        public void PurchasePartiesFollowTheShowOnlySuppliersOption()
        {
            var mch = new MasterComboHelper();
            var groups = new MstTypeGroup();
            bool saved = LoginUserOptions.ShowOnlySuppliersInPurchase;
            try
            {
                LoginUserOptions.ShowOnlySuppliersInPurchase = true;
                Assert.Equal(groups.SupplierAccountsWithCashBankODAccounts, mch.GetTypeIdList((int)ProductMasterType.OnlyPurchaseParties));
                LoginUserOptions.ShowOnlySuppliersInPurchase = false;
                Assert.Equal(groups.PartiesGroupWithCashBankODAccounts, mch.GetTypeIdList((int)ProductMasterType.OnlyPurchaseParties));
            }
            finally
            {
                LoginUserOptions.ShowOnlySuppliersInPurchase = saved;
            }
        }
    }
}

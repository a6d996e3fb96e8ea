using System.Windows.Input;
using TalleTor.Constants;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The garment purchase receipts (material receipts) screen (FMenuTypes.PurchaseReceipts): the
    /// purchase master transaction with the layout of RGFMRDesign, whose postings go first, before any
    /// configured ones, as on the other garment screens.
    /// </summary>
    public class CYRARELMaterialReceiptsUC : CYRARELPurchaseMasterTransaction
    {
        public CYRARELMaterialReceiptsUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            var screenFunctionalityList = new RGFMRDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            _configData.screenFunctionalityList = screenFunctionalityList;

            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
    }
}

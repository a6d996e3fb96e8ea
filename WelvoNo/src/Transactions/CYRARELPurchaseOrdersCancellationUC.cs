using System.Windows.Input;
using TalleTor.Constants;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The garment purchase orders cancellation screen (FMenuTypes.PurchaseOrdersCancel): the purchase
    /// master transaction with the layout of RGFPOCDesign, whose postings go first, before any
    /// configured ones, as on the other garment screens.
    /// </summary>
    public class CYRARELPurchaseOrdersCancellationUC : CYRARELPurchaseMasterTransaction
    {
        public CYRARELPurchaseOrdersCancellationUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            var screenFunctionalityList = new RGFPOCDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            _configData.screenFunctionalityList = screenFunctionalityList;

            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
    }
}

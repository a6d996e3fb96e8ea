using System.Windows.Input;
using TalleTor.Constants;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The garment delivery returns screen (FMenuTypes.StockReceipt): the sales master transaction with
    /// the layout of RGFDLRDesign, whose postings go first, before any configured ones, as on the other
    /// garment screens.
    /// </summary>
    public class CYRARELDeliveryReturnsUC : CYRARELSalesMasterTransaction
    {
        public CYRARELDeliveryReturnsUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            var screenFunctionalityList = new RGFDLRDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            _configData.screenFunctionalityList = screenFunctionalityList;

            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
    }
}

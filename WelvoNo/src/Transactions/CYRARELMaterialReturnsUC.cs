using System.Windows.Input;
using TalleTor.Constants;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The garment stock returns (material returns) screen (FMenuTypes.StockReturns): the purchase
    /// master transaction with the layout of RGFMRTDesign, whose postings go first, before any
    /// configured ones, as on the other garment screens.
    /// </summary>
    public class CYRARELMaterialReturnsUC : CYRARELPurchaseMasterTransaction
    {
        public CYRARELMaterialReturnsUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            var screenFunctionalityList = new RGFMRTDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            _configData.screenFunctionalityList = screenFunctionalityList;

            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
    }
}

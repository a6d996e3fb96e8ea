using System.Windows.Input;
using TalleTor.Constants;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The garment delivery notes screen (FMenuTypes.DeliveryNotes): the sales master transaction with
    /// the layout of RGFDLDesign, whose postings go first, before any configured ones, as on the other
    /// garment screens.
    /// </summary>
    public class CYRARELDeliveriesUC : CYRARELSalesMasterTransaction
    {
        public CYRARELDeliveriesUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            var screenFunctionalityList = new RGFDLDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            _configData.screenFunctionalityList = screenFunctionalityList;

            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
    }
}

using System.Windows.Input;
using TalleTor.Constants;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The garment sales orders cancellation screen (FMenuTypes.SalesOrderCancel): the sales master
    /// transaction with the layout of RGFSOCDesign, whose postings go first, before any configured
    /// ones, as on the other garment screens.
    /// </summary>
    public class CYRARELSalesOrdersCancellationUC : CYRARELSalesMasterTransaction
    {
        public CYRARELSalesOrdersCancellationUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            var screenFunctionalityList = new RGFSOCDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            _configData.screenFunctionalityList = screenFunctionalityList;

            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
    }
}

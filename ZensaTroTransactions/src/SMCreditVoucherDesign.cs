/*
 * Builds the fixed screen configuration for the credit voucher sub-window. It has a header tab
 * with one voucher-number entry column. It also has an "Add Products" body tab with voucher
 * number, amount and pending-id columns, plus a Delete context-menu item. Functionality then links
 * that body tab to pending set-off handling, using the amount column as the set-off value and the
 * pending-id column as the pending reference. The window calls GetSystemDefinedColumns first and
 * passes its result to Functionality, which adds its entry only when a body tab exists.
 */
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Tool;
using TalleTor;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using GarlaRex.Rules;
using GarlaRex.Helpers;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Holds only the context-menu handler that the Delete item is bound to; a default-constructed
    /// value of this struct leaves that handler null.
    /// </summary>
    public struct SMCreditVoucherDesign
    {
        private IFContextMenu _iContextMenu;
        public SMCreditVoucherDesign(object iContextMenu)
        {
            // The as-cast yields null when the passed object does not implement IFContextMenu.
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns()
        {
            FTransFeaturesData configdata = new FTransFeaturesData(0);
            HFD hfd = new HFD(0);
            hfd.MaxHeaderHeight = 50;
            hfd.GridLength = 100;
            hfd.address = FTabs.CHTab.ToString();
            hfd.RowDefinitions = 0;
            hfd.ColumnDefinitions = 0;
            hfd.GBName = "Credit Voucher";
            // The column index comes from the current header column count, which is 0 here, so the
            // voucher-number field becomes the first header column.
            configdata.HeaderColsList.Add(new SMCVNo(configdata.HeaderColsList.Count(), hfd.address).colData);
            configdata.HfdList.Add(hfd);
            BFD bfd = new BFD(1);
            bfd.TabName = "Add Products";
            bfd.address = FTabs.SMCVTab.ToString();
            bfd.RequiredFooter = 1;
            bfd.DontRequiredDefaultRow = 1;
            int i = 0;
            // The header text "Delete" is what the window's menu-click handler compares against to
            // route row deletion, and the item's address ties it to this body tab.
            CustomMenuItem deleteRow = new CustomMenuItem(_iContextMenu, "Delete");
            deleteRow.address = bfd.address;
            bfd._menuItemsList = new CustomMenuItem[] { deleteRow };
            // Body column indices run 0, 1, 2 through the post-incremented counter.
            bfd.bodyColsList.Add(new SMCVNo(i++, bfd.address, true, false, 120).colData);
            bfd.bodyColsList.Add(new CVAmount(i++, bfd.address, true, false, 120).colData);
            bfd.bodyColsList.Add(new SMCVPendingId(i++, bfd.address, true, true, 120).colData);
            configdata.BfdList.Add(bfd);
            
            return configdata;
        }

        public List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> _screenLevelFunctionalityList = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {

            }
            if (configData.BfdList.Count > 0)//Body Tab
            {
                ScreenLevelFunctionalityData screenLevelEvent = new ScreenLevelFunctionalityData(0);
                screenLevelEvent.address = FTabs.SMCVTab.ToString();
                TransPendingsSettoffData nextActionScreenEvent = new TransPendingsSettoffData(0);
                // Both the key and the set-off value point at the amount column, while the pending
                // id comes from the pending-id column that the window fills from its Pending table
                // lookup.
                nextActionScreenEvent.Key = SMColsNames.CVAmount.ToString();
                nextActionScreenEvent.PendingSetoffValue = SMColsNames.CVAmount.ToString();
                nextActionScreenEvent.PendingId = SMColsNames.CVPendingId.ToString();
                screenLevelEvent._screenLevelPendingsSetoffList.Add(nextActionScreenEvent);

                _screenLevelFunctionalityList.Add(screenLevelEvent);
            }
            return _screenLevelFunctionalityList;
        }
    }
}

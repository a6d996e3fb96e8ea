/*
 * Builds a WPF user control for a luggage or hall menu item and places it in the main window panel
 * as a transaction screen, a report or a tools window. Each public Add method gets its control
 * from GetUCData, then passes it with the menu data to a new MenuItemUCAddedToPanel that wraps the
 * panel. The one-argument overloads look up the main window themselves and do nothing if none is
 * found. The two-argument overloads use the panel the caller supplies. No state is kept between
 * calls, so the methods can be called in any order.
 */
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Login;
using TalleTor.Constants;
using AlneVel.Luggage;
using System.Windows.Controls;

namespace AlneVel.Helpers
{
    public class OthersUCMenuHelper
    {
        #region AddScreen
        /// <summary>
        /// The main window is looked up again on every call. If the lookup returns null, the menu
        /// item is dropped silently and no control is built.
        /// </summary>
        public void AddTransactionPage(FusilMenuItemData userMenuItemData)
        {
            MainWindowPanel mainWinPanel = new MainWindowPanelHelper().GetMainWindow();
            if (mainWinPanel != null)
            {
                // GetUCData takes the id as its own argument, so here the id is read from the same
                // menu data that is passed along with it.
                AddUserScreen(GetUCData(userMenuItemData.MenuItemId, userMenuItemData), userMenuItemData, mainWinPanel);
            }
        }

        public void AddReportPage(FusilMenuItemData userMenuItemData)
        {
            MainWindowPanel mainWinPanel = new MainWindowPanelHelper().GetMainWindow();
            if (mainWinPanel != null)
            {
                AddUserReport(GetUCData(userMenuItemData.MenuItemId, userMenuItemData), userMenuItemData, mainWinPanel);
            }
        }

        public void AddToolsPage(FusilMenuItemData userMenuItemData)
        {
            MainWindowPanel mainWinPanel = new MainWindowPanelHelper().GetMainWindow();
            if (mainWinPanel != null)
            {
                AddToolsWindow(GetUCData(userMenuItemData.MenuItemId, userMenuItemData), userMenuItemData, mainWinPanel);
            }
        }

        /// <summary>
        /// These overloads do no null check of their own. The caller must supply a usable panel,
        /// since it goes straight to MenuItemUCAddedToPanel.
        /// </summary>
        public void AddTransactionPage(FusilMenuItemData userMenuItemData, MainWindowPanel mainWinPanel)
        {
            AddUserScreen(GetUCData(userMenuItemData.MenuItemId, userMenuItemData), userMenuItemData, mainWinPanel);
        }

        public void AddReportPage(FusilMenuItemData userMenuItemData, MainWindowPanel mainWinPanel)
        {
            AddUserReport(GetUCData(userMenuItemData.MenuItemId, userMenuItemData), userMenuItemData, mainWinPanel);
        }

        public void AddToolsPage(FusilMenuItemData userMenuItemData, MainWindowPanel mainWinPanel)
        {
            AddToolsWindow(GetUCData(userMenuItemData.MenuItemId, userMenuItemData), userMenuItemData, mainWinPanel);
        }
        #endregion

        #region Common
        /// <summary>
        /// Each of these three helpers builds a fresh MenuItemUCAddedToPanel around the given
        /// panel. They differ only in which of that wrapper's methods receives the control.
        /// </summary>
        private void AddUserScreen(UserControl ctrl, FusilMenuItemData fusilMenuItemData, MainWindowPanel mainWinPanel)
        {
            MenuItemUCAddedToPanel menuItem = new MenuItemUCAddedToPanel(mainWinPanel);
            menuItem.AddUserScreen(ctrl, fusilMenuItemData);

        }
        private void AddUserReport(UserControl ctrl, FusilMenuItemData fusilMenuItemData, MainWindowPanel mainWinPanel)
        {
            MenuItemUCAddedToPanel menuItem = new MenuItemUCAddedToPanel(mainWinPanel);
            menuItem.AddUserReport(ctrl, fusilMenuItemData);

        }
        private void AddToolsWindow(UserControl ctrl, FusilMenuItemData fusilMenuItemData, MainWindowPanel mainWinPanel)
        {
            MenuItemUCAddedToPanel menuItem = new MenuItemUCAddedToPanel(mainWinPanel);
            menuItem.AddToolsWindow(ctrl, fusilMenuItemData);

        }
        #endregion

        #region User Controls
        /// <summary>
        /// Returns a new control instance on every call and passes the whole menu data into its
        /// constructor. Only the id decides which control type is built. Ids with no case get an
        /// empty plain UserControl rather than null, so callers never receive null from here.
        /// </summary>
        public UserControl GetUCData(int menuItemId, FusilMenuItemData userMenuItemData)
        {
            switch (menuItemId)
            {
                #region Luggage
                case (int)FusilMenuItemIdEnum.LuggageBookingTransaction:
                    return new LuggageBookingUC(userMenuItemData);

                // The booking and delivery transaction ids both produce LuggageBookingUC. The
                // control can tell them apart only through the menu data it receives.
                case (int)FusilMenuItemIdEnum.LuggageDeliveryTransaction:
                    return new LuggageBookingUC(userMenuItemData);

                case (int)FusilMenuItemIdEnum.LuggageBookingReport:
                    return new LuggageBookingsReport(userMenuItemData);

                case (int)FusilMenuItemIdEnum.LuggageDeliveryReport:
                    return new LuggageDeliveriesReport(userMenuItemData);
                // The remaining luggage ids each map to their own report control, one type per id.
                case (int)FusilMenuItemIdEnum.LuggagePendingReport:
                    return new PendingLuggageReport(userMenuItemData);
                case (int)FusilMenuItemIdEnum.LuggageDailyCollectionReport:
                    return new LuggageDailyCollectionReport(userMenuItemData);
                case (int)FusilMenuItemIdEnum.LuggageUnsettlementReport:
                    return new LuggageUnsettlementReport(userMenuItemData);
                case (int)FusilMenuItemIdEnum.LuggageSettlementReport:
                    return new LuggageSettlementReport(userMenuItemData);
                case (int)FusilMenuItemIdEnum.LuggageUserShiftWiseCollectionReport:
                    return new UserShiftWiseLuggageBookingAndDeliveryReport(userMenuItemData);
                #endregion

                #region Hall
                // All three counting transactions (in, out, and in-and-out) share HallInAndOutUC.
                // The menu data passed in is the only thing that distinguishes them.
                case (int)FusilMenuItemIdEnum.InCountingTransaction:
                    return new HallInAndOutUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.OutCountingTransaction:
                    return new HallInAndOutUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.InOutCountingTransaction:
                    return new HallInAndOutUC(userMenuItemData);
                // This is the only tool-named id in the switch. Which panel area it lands in still
                // depends on which Add method the caller used.
                case (int)FusilMenuItemIdEnum.HallConfigurationTool:
                    return new HallConfigurationUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.InCountingReport:
                    return new HallInReportUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.OutCountingReport:
                    return new HallOutReportUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.RemainingPersonCountingReport:
                    return new RemainingPersonsReportUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.HallDailyCollectionReport:
                    return new HallDailyCollectionReportUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.HallUnSettlementReport:
                    return new HallUnSettlementReportUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.HallSettlementReport:
                    return new HallSettlementReportUC(userMenuItemData);
                case (int)FusilMenuItemIdEnum.UserShiftWiseInOutReport:
                    return new UserShiftWiseHallInAndOutReportUC(userMenuItemData);

                #endregion

                default:
                    break;
            }
            // Reached by any id not listed above. The panel then receives an empty control in
            // place of a real screen.
            return new UserControl();
        }
        #endregion
    }
}

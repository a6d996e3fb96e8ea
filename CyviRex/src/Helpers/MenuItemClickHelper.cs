/*
 * Routes a menu click to the screen or action for its id. Both public AddPage overloads lead into
 * AddPageToWindowPanel: the first finds the main window itself, and the second uses the panel the
 * caller gives it. The private method picks an effective id, preferring BaseMenuItemId over
 * MenuItemId, and switches on it. Id 96 closes the window, most other listed ids go to
 * OthersUCMenuHelper as transaction, report or tools pages, and the rest fall through to RalbeFen.
 * Nothing is kept between calls, and each branch builds a fresh helper.
 */
using AlneVel.Helpers;
using GarlaRex.Helpers;
using GarlaRex;

namespace CyviRex.Helpers
{
    /// <summary>
    /// Maps a clicked menu item to its action through a fixed id table; other ids go to
    /// RalbeFen's menu helper.
    /// </summary>
    public class MenuItemClickHelper
    {
        /// <summary>
        /// Uses the main window returned by MainWindowPanelHelper; when that is null the click is
        /// silently ignored and no page is added.
        /// </summary>
        public void AddPage(TalleTor.Constants.LandevelMenuItemData userMenuItemData)
        {
            var mainWinPanel = new MainWindowPanelHelper().GetMainWindow();
            if (mainWinPanel != null)
            {
                AddPageToWindowPanel(userMenuItemData, mainWinPanel);
            }
        }

        /// <summary>
        /// For callers that already hold the panel; there is no null check here, so the panel goes
        /// straight on.
        /// </summary>
        public void AddPage(TalleTor.Constants.LandevelMenuItemData userMenuItemData, GarlaRex.MainWindowPanel mainWinPanel)
        {
            AddPageToWindowPanel(userMenuItemData, mainWinPanel);
        }

        private void AddPageToWindowPanel(TalleTor.Constants.LandevelMenuItemData userMenuItemData, GarlaRex.MainWindowPanel mainWinPanel)
        {
            // BaseMenuItemId overrides MenuItemId only when it is positive. For example,
            // MenuItemId 12045 with BaseMenuItemId 9221 routes as a report page, while a
            // BaseMenuItemId of 0 keeps 12045. The helpers still receive the whole item data, so
            // they see both ids.
            int menuItemId_Use = userMenuItemData.MenuItemId;
            if (userMenuItemData.BaseMenuItemId > 0)
                menuItemId_Use = userMenuItemData.BaseMenuItemId;

            switch (menuItemId_Use)
            {
                // This id closes the main window instead of opening a page.
                case 96:
                    mainWinPanel.WindowCloseProcess();
                    break;

                case 9980:
                    new ZendaVan.Others.AboutUsUC();
                    break;

                // Listed 92xx ids route by kind: 9211, 9213, 9241, 9243 and 9245 open transaction
                // pages, 9248 opens a tools page, and the other listed ids open report pages.
                case 9211:
                    new OthersUCMenuHelper().AddTransactionPage(userMenuItemData, mainWinPanel);
                    break;

                case 9213:
                    new OthersUCMenuHelper().AddTransactionPage(userMenuItemData, mainWinPanel);
                    break;

                case 9221:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9223:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9224:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9226:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9228:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9229:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9231:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9241:
                    new OthersUCMenuHelper().AddTransactionPage(userMenuItemData, mainWinPanel);
                    break;

                case 9243:
                    new OthersUCMenuHelper().AddTransactionPage(userMenuItemData, mainWinPanel);
                    break;

                case 9245:
                    new OthersUCMenuHelper().AddTransactionPage(userMenuItemData, mainWinPanel);
                    break;

                // The only id in the table that opens a tools page.
                case 9248:
                    new OthersUCMenuHelper().AddToolsPage(userMenuItemData, mainWinPanel);
                    break;

                case 9251:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9253:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9255:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9257:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9259:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9261:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                case 9263:
                    new OthersUCMenuHelper().AddReportPage(userMenuItemData, mainWinPanel);
                    break;

                // Ids not listed here go to RalbeFen's menu helper, which opens the screen that
                // ViewsUCHelper maps them to; an id that it does not map opens nothing.
                default:
                    // A new RalbeFen helper is built for each click around the same panel that the
                    // listed cases use.
                    new RalbeFen.MenuItemHelper(mainWinPanel).AddPage(userMenuItemData);
                    break;
            }
        }
    }
}

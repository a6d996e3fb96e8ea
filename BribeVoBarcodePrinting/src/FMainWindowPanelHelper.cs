using GarlaRex;
using GarlaRex.ControlFactory;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVo.BarcodePrinting
{
    /// <summary>
    /// Lognestics console main windows panels control.
    /// </summary>
    public class FMainWindowPanelHelper
    {
        /// <summary>
        /// Returns the main window's content when it is a MainWindowPanel, otherwise null; callers
        /// must check for null.
        /// </summary>
        public MainWindowPanel GetMainWindow()
        {
            // Any failure while reading the current application or its main window yields null
            // instead of throwing.
            try
            {
                MainWindowPanel mw = System.Windows.Application.Current.MainWindow.Content as MainWindowPanel;

                if (mw != null)
                {
                    return mw;
                }
            }
            catch
            {
                ;
            }

            return null;
        }

        public void AssignScreenByGivenMenu(MainWindowPanel mw, int menuId)
        {
            if (mw._landevelMenuItemList != null && mw._landevelMenuItemList.Count > 0 )
            {
                // Only the first item with a matching id is clicked; duplicates are ignored and no
                // match does nothing.
                List<LandevelMenuItem> list = mw._landevelMenuItemList.Where(x => x._Data.MenuItemId == menuId).ToList<LandevelMenuItem>();

                if (list != null && list.Count > 0)
                {
                    // Raising the Click routed event runs the same handlers as a user click, so
                    // the screen opens the usual way.
                    list[0].RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                }
            }
        }

        /// <summary>
        /// Assign given screen into content panel by give screen (menu) id.
        /// </summary>
        /// <param name="menuId">Id of menu.</param>
        public void AssignScreenToContentPanel(int menuId)
        {
            MainWindowPanel mw = GetMainWindow();

            if (mw != null)
            {
                AssignScreenByGivenMenu(mw, menuId);
            }
        }

        /// <summary>
        /// Assign given screen into content panel by give screen (menu) id.
        /// </summary>
        /// <param name="menuId">Id of menu.</param>
        public void AssignScreenToContentPanel(MainWindowPanel mainWin, int menuId)
        {
            // No null check here; a null panel throws when its item list is read.
            AssignScreenByGivenMenu(mainWin, menuId);
        }

        /// <summary>
        /// Assing screen to content pane, and set minimize enable/disable.
        /// </summary>
        public void AssignScreenAndSetMinimize(int menuId)
        {
            MainWindowPanel mw = GetMainWindow();

            if (mw != null)
            {
                AssignScreenByGivenMenu(mw, menuId);

                // Minimize stays disabled after this call; nothing here enables it again.
                mw.MinimizeContainer.IsEnabled = false;
            }
        }
    }
}

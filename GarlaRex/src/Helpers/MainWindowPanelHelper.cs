/*
 * Finds a menu item in the application's MainWindowPanel by MenuItemId and fires its Click event
 * from code, so the item's own handler does the work. Every public entry point gets the panel
 * through GetMainWindow and does nothing, or returns false, when no panel is found.
 */
namespace GarlaRex.Helpers
{
    using ControlFactory;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public class MainWindowPanelHelper
    {
        public MainWindowPanelHelper()
        {
        }

        /// <summary>
        /// Returns the main window's Content as a MainWindowPanel, or null when the content is
        /// another type or reading it throws, for example when there is no current Application.
        /// </summary>
        public MainWindowPanel GetMainWindow()
        {
            try
            {
                MainWindowPanel mw = Application.Current.MainWindow.Content as MainWindowPanel;

                if(mw != null)
                {
                    return mw;
                }
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// Raises Click on the first item in _landevelMenuItemList whose MenuItemId equals menuId;
        /// no match or an empty list raises nothing. mw must not be null.
        /// </summary>
        public void AssignScreenByGivenMenu(MainWindowPanel mw, int menuId)
        {
            if (mw._landevelMenuItemList != null && mw._landevelMenuItemList.Count > 0)
            {
               var lst = mw._landevelMenuItemList.Where(x => x._Data.MenuItemId == menuId).ToList();

                if(lst != null && lst.Count > 0)
                {
                    lst[0].RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                }
            }
        }

        public void AssignScreenToContentPanel(int menuId)
        {
            MainWindowPanel mw = GetMainWindow();

            if (mw != null)
            {
                AssignScreenByGivenMenu(mw, menuId);
            }
        }

        public void AssignScreenToContentPanel(MainWindowPanel mainWin, int menuId)
        {
            AssignScreenByGivenMenu(mainWin, menuId);
        }

        public void AssignScreenAndSetMinimize(int menuId)
        {
            MainWindowPanel mw = GetMainWindow();

            if (mw != null)
            {
                AssignScreenByGivenMenu(mw, menuId);

                // This runs after the click handler has finished, because RaiseEvent calls
                // handlers synchronously.
                mw.MinimizeContainer.IsEnabled = false;
            }
        }

        public bool RaiseOtherMenuEvent(int menuId, long mstid)
        {
            MainWindowPanel mw = GetMainWindow();

            if (mw != null)
            {
                return RaiseEventForOtherMenu(mw, menuId, mstid);
            }

            return false;
        }

        private bool RaiseEventForOtherMenu(MainWindowPanel mw, int menuId, long mstid)
        {
            if (mw._OtherMenuItemList != null && mw._OtherMenuItemList.Count > 0)
            {
                var lst = mw._OtherMenuItemList.Where(x => x._Data.MenuItemId == menuId).ToList();

                if (lst != null && lst.Count > 0)
                {
                    // Tag carries mstid into the Click handler, which runs synchronously and may
                    // replace Tag with a bool. If Tag still holds mstid, say 42, then "42" fails
                    // bool.TryParse and the method returns false.
                    lst[0].Tag = mstid;

                    lst[0].RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));

                    if (lst[0].Tag != null)
                    {
                        bool isShow = false;

                        bool.TryParse(lst[0].Tag.ToString(), out isShow);

                        return isShow;
                    }
                }
            }

            return false;
        }
    }
}

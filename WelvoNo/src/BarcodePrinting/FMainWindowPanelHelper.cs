/*
 * Finds the application's MainWindowPanel and opens a screen by raising a click on the menu item
 * whose data holds a given menu id. GetMainWindow yields null on any failure, and the overloads
 * taking only a menu id skip the work in that case.
 */
namespace  WelvoNo.BarcodePrinting
{
    using GarlaRex;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public class FMainWindowPanelHelper
    {
        /// <summary>
        /// Returns null if reading the main window throws, which the catch swallows, or if its
        /// content is not a MainWindowPanel.
        /// </summary>
        public MainWindowPanel GetMainWindow()
        {
            try
            {
                var mw = Application.Current.MainWindow.Content as MainWindowPanel;
                if (mw != null)
                {
                   
                    return mw;
                }
            }
            catch
            {

            }

            return null;
        }


        /// <summary>
        /// Assigns the content area most relevant screen on basis of menu id given.
        /// </summary>
        /// <param name="menuId"></param>
        public void AssignScreenByGivenMenu(MainWindowPanel mw, int menuId)
        {
           
            // A null mw throws here. Only the first item with a matching MenuItemId is clicked,
            // and no match does nothing.
            if (mw._fusilMenuItemList != null && mw._fusilMenuItemList.Count > 0)
            {
                List<ControlFactory.FusilMenuItem> _menu = (from x in mw._fusilMenuItemList where x._Data.MenuItemId == menuId select x).ToList();
                if (_menu != null && _menu.Count > 0)
                {

                    // Raising ClickEvent runs that item's click handlers as if the user had picked
                    // it.
                    _menu[0].RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                }
            }
        }

        public void AssignScreenToContentPanel(int menuId)
        {
            var mw = GetMainWindow();
            if (mw != null)
            {
                AssignScreenByGivenMenu(mw, menuId);
            }
        }

        /// <summary>
        /// mainWin is passed on without a null check.
        /// </summary>
        public void AssignScreenToContentPanel(MainWindowPanel mainWin,int menuId)
        {
            AssignScreenByGivenMenu(mainWin, menuId);
           
        }

        public void AssignScreenAndSetMinimize(int menuId)
        {
            var mw = GetMainWindow();
            if (mw != null)
            {
                AssignScreenByGivenMenu(mw, menuId);
                // Disabled only after the screen has been assigned, and only when a main window
                // was found.
                mw.MinimizeContainer.IsEnabled = false;
            }
        }
    }
}

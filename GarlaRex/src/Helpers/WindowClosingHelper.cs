/*
 * Returns the main window to its dashboard when a screen closes. The two flag-aware variants also
 * clear a LoginUserSession flag and re-enable the menu and minimize area, depending on how the
 * screen was opened. Each method fetches the main window anew and does nothing if none is found.
 */
using DevExpress.Xpf.Core;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// A stateless struct; its Dispose has nothing to release. Passing this as the sender boxes a
    /// copy.
    /// </summary>
    public struct WindowClosingHelper:IDisposable
    {
        /// <summary>
        /// For screens opened as a parent window: it clears the layout and shows the dashboard,
        /// then hides the dashboard again if openParentWindow is set.
        /// </summary>
        public void WindowCloseForMst( EventHandler MinimizedClicked, RoutedEventArgs e)
        {
            MainWindowPanel  mWindow = new MainWindowPanelHelper().GetMainWindow();
            if (mWindow != null)
            {
                if (mWindow.LayoutRoot.Children.Count > 0) mWindow.LayoutRoot.Children.Clear();
                mWindow.DashBoardPanel.Visibility = Visibility.Visible;
                if (LoginUserSession.openParentWindow)
                {
                    mWindow.DashBoardPanel.Visibility = Visibility.Collapsed;
                    // The flag is cleared only when a callback was supplied and invoked; without a
                    // callback, openParentWindow stays true.
                    if (MinimizedClicked != null)
                    {
                        MinimizedClicked.Invoke(this, e);
                        LoginUserSession.openParentWindow = false;
                    }
                    // Menus are re-enabled only when no report-launched edit is still pending.
                    if (!LoginUserSession.editTransactionFromReport)
                    {
                        mWindow.MinimizeContainer.IsEnabled = true;
                        mWindow.MainMenu.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The mirror of WindowCloseForMst, with the roles of editTransactionFromReport and
        /// openParentWindow swapped.
        /// </summary>
        public void WindowClose(EventHandler MinimizedClicked, RoutedEventArgs e)
        {
            MainWindowPanel mWindow = new MainWindowPanelHelper().GetMainWindow();
            if (mWindow != null)
            {
                if (mWindow.LayoutRoot.Children.Count > 0) mWindow.LayoutRoot.Children.Clear();
                mWindow.DashBoardPanel.Visibility = Visibility.Visible;
                if (LoginUserSession.editTransactionFromReport)
                {
                    mWindow.DashBoardPanel.Visibility = Visibility.Collapsed;
                    if (MinimizedClicked != null)
                    {
                        MinimizedClicked.Invoke(this, e);
                        LoginUserSession.editTransactionFromReport = false;
                    }
                    if (!LoginUserSession.openParentWindow)
                    {
                        mWindow.MinimizeContainer.IsEnabled = true;
                        mWindow.MainMenu.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The plain close: it clears the layout and shows the dashboard, without touching any
        /// session flag or menu state.
        /// </summary>
        public void WindowClose()
        {
            MainWindowPanel mWindow = new MainWindowPanelHelper().GetMainWindow();
            if (mWindow != null)
            {
                if (mWindow.LayoutRoot.Children.Count > 0) mWindow.LayoutRoot.Children.Clear();
                mWindow.DashBoardPanel.Visibility = Visibility.Visible;
            }
        }
        public void Dispose()
        {
        }
    }
}

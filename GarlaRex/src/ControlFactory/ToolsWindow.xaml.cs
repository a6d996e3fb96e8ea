/*
 * Hosts a tool's content grid under a title bar and forwards the Save, Configure, Refresh and
 * Clear button clicks to the ITools instance given to the three-argument constructor. Minimize and
 * close do nothing while the session's full-screen flag is on. Escape asks for confirmation and
 * then closes. Closing removes the control from its parent panel, forces a garbage collection and
 * then runs WindowClosingHelper.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex.Helpers;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    ///Simple Example:
    /// <UserControls:ToolsWindow x:Name="ctlToolsWindow" Height="Auto" Width="100%" MinimizedClicked="ctlToolsWindow_MinimizedClicked">
    /// <UserControls:ToolsWindow.ContentPanel>
    /// <Grid>
    /// <Your_User_Control />
    /// </Grid>
    /// </UserControls:ToolsWindow.ContentPanel>
    /// </UserControls:ToolsWindow>
    /// MinimizedClicked is an EventHandler.  
    /// </summary>

    public partial class ToolsWindow : UserControl, IToolsPanel, IDisposable
    {

        #region Variables
        /// <summary>
        /// Set only by the three-argument constructor; otherwise it stays null and the tool buttons
        /// do nothing.
        /// </summary>
        ITools _iTools;        
        #endregion
        #region Constructor
        public ToolsWindow()
        {
            InitializeComponent();
        }

        public ToolsWindow(string title)
        {
            InitializeComponent();
            this.TitleLabel.Text = title;
        }

        public ToolsWindow(string title, ITools tools)
        {
            InitializeComponent();
            this.TitleLabel.Text = title;
            _iTools = tools;
            // Escape handling is wired only here, so windows built with the other constructors
            // ignore Escape.
            this.KeyDown += new KeyEventHandler(ToolsWindow_KeyDown);
            // Resets the shared refresh flag for each new tool window; btnRefresh_Click sets it
            // back to true.
            LoginUserSession.refreshClicked = false;
        }

        private void ToolsWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                MSGHelper msg = new MSGHelper();
               // Only a Yes answer closes, and the close is still skipped in full-screen mode.
               if (msg.MessageBox(MessageType.Question, "Do You want to Close this Window", "Yes", "No"))
               {
                   btnClose_Click(null, null);
               }

            }
        }

        #endregion

        #region Properties
        public TextBlock TitleLabel
        {
            get { return lbTitle; }
            set { lbTitle = value; }
        }

        public Button MinimizeButton
        {
            get { return btnMin; }
            set { btnMin = value; }
        }

        public Button HelpButton
        {
            get { return btnHelp; }
            set { btnHelp = value; }
        }

        public Panel ContentPanel
        {
            get { return _contentPanel; }
            // The setter casts to Grid, so a non-Grid panel throws InvalidCastException, while
            // null passes.
            set { _contentPanel = (Grid)value; }
        }

        public bool IsWindowMinimized { get; set; }

        #endregion

        #region EventHandlers
        public event EventHandler MinimizedClicked;
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Empty; the actual teardown is in DisposeObject.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Clears the content, then removes the control from its parent. This throws if Parent is
        /// null or not a Panel. It then forces a collection and waits for finalizers.
        /// </summary>
        public void DisposeObject()
        {
            this.ContentPanel = null;
            ((System.Windows.Controls.Panel)(this.Parent)).Children.Remove(this);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            // Raised only when there is a subscriber and full-screen mode is off.
            if (MinimizedClicked != null)
                if (!LoginUserSession._WindowFullScreenOn)
                    MinimizedClicked(this, e);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (!LoginUserSession._WindowFullScreenOn)
            {
                // Detaches the control from the visual tree before WindowClosingHelper performs
                // its close.
                this.DisposeObject();
                using (WindowClosingHelper wch = new WindowClosingHelper())
                {
                    wch.WindowClose();
                }
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_iTools != null)
                _iTools.Save();
        }

        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (_iTools != null)
                _iTools.Configure();
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_iTools != null)
            {
                // Set before Refresh so the tool can tell during the call that the refresh was
                // user-triggered.
                LoginUserSession.refreshClicked = true;
                _iTools.Refresh();
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (_iTools != null)
            {
                _iTools.Clear();
            }
        }


    }
}

using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for ReportWindow.xaml
    /// </summary>
    public partial class ReportWindow : UserControl, IReportPanel, IDisposable
    {
        IReport iReport;
        ListHelper lh;
        MSGHelper msh;


        /// <summary>
        /// Raised by the minimize button or Ctrl+I; the host decides what minimizing means.
        /// </summary>
        public event EventHandler MinimizedClicked;
        /// <summary>
        /// Constructor that takes the window Title
        /// and the Report that is to be executed
        /// </summary>
        /// <param name="title"></param>
        /// <param name="report"></param>
        public ReportWindow(string title, IReport report)
        {
            InitializeComponent();
            lh = new ListHelper();
            msh = new MSGHelper();
            TitleLabel.Text = title;
            iReport = report;
            // Each new report window starts with the session flag cleared; the Config button sets
            // it again.
            LoginUserSession.refreshClicked = false;
            this.KeyDown += new KeyEventHandler(ReportWindow_KeyDown);
            this.KeyUp += new KeyEventHandler(ReportWindow_KeyUp);
            btnPrevious.MouseEnter += btnPrevious_MouseEnter;
            btnNext.MouseEnter += btnNext_MouseEnter;
        }
        /// <summary>
        /// Set by a Ctrl key press and cleared by the next key release, so a shortcut fires only
        /// when its letter is released after Ctrl went down.
        /// </summary>
        bool IsCtrlKeyDown = false;
        private void ReportWindow_KeyUp(object sender, KeyEventArgs e)
        {

            // The handlers run on key release, not key press; each shortcut runs only while its
            // toolbar button is visible, so hiding a button also turns off its shortcut.
            if (IsCtrlKeyDown)
            {
                if (e.Key == Key.P)
                {
                    if (btnPrint.Visibility == Visibility.Visible)
                    {
                        btnPrint_Click(null, null);
                    }
                }
                else if (e.Key == Key.D)
                {
                    if (btnPrintDesign.Visibility == Visibility.Visible)
                    {
                        btnPrintDesign_Click(null, null);
                    }
                }
                else if (e.Key == Key.L)
                {
                    if (btnClear.Visibility == Visibility.Visible)
                    {
                        btnClear_Click(null, null);
                    }
                }
                else if (e.Key == Key.G)
                {


                    if (btnConfig.Visibility == Visibility.Visible)
                        btnConfig_Click(null, null);
                }
                else if (e.Key == Key.E)
                {


                    if (btnEmail.Visibility == Visibility.Visible)
                        btnEmail_Click(null, null);
                }
                else if (e.Key == Key.X)
                {


                    if (btnExport.Visibility == Visibility.Visible)
                        btnExport_Click(null, null);
                }
                else if (e.Key == Key.F1)
                {

                    if (btnHelp.Visibility == Visibility.Visible)
                        btnHelp_Click(null, null);
                }
                else if (e.Key == Key.I)
                {


                    btnMin_Click(null, null);
                }
                // Any key release after Ctrl clears the flag, including Ctrl's own release, so a
                // later plain letter does not fire.
                IsCtrlKeyDown = false;
            }

        }

        private void ReportWindow_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            else if (e.Key == Key.F2)
            {

                if (btnPrint.Visibility == Visibility.Visible)
                {
                    btnPrint_Click(null, null);
                }
            }

            else if (e.Key == Key.Escape && LoginUserSession._WindowFullScreenOn==false)
            {
                if (btnPrint.Visibility == Visibility.Visible)
                {
                    if (msh.MessageBox(MessageType.Confirmation, "Do You want to Close this Window", "Yes", "No"))
                    {
                        btnClose_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Property to retrieve or set the heading panel title
        /// </summary>
        public TextBlock TitleLabel
        {
            get
            {
                return lbTitle;
            }
            set
            {
                lbTitle = value;
            }
        }

        /// <summary>
        /// Property to retrieve or set the minimize button 
        /// on the heading panel
        /// </summary>
        public Button MinimizeButton
        {
            get
            {
                return btnMin;
            }
            set
            {
                btnMin = value;
            }
        }


        /// <summary>
        /// Property to retrieve or set the help button 
        /// on the heading panel
        /// </summary>
        public Button HelpButton
        {
            get
            {
                return btnHelp;
            }
            set
            {
                btnHelp = value;
            }
        }


        /// <summary>
        /// Property to hold the minimized state of the window
        /// </summary>
        public bool IsWindowMinimized { get; set; }


        /// <summary>
        /// Property to retrieve or set the content panel
        /// </summary>
        public Panel ContentPanel
        {
            get
            {
                return contentPanel;
            }
            set
            {
                // The cast throws for any Panel that is not a Grid; null is accepted.
                contentPanel = (Grid)value;
            }
        }


        /// <summary>
        /// Button event method, on click of Report options button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.ReportOptions();
            }
        }

        /// <summary>
        /// Button event method, on click of Print button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.PrintReport();
            }
        }

        /// <summary>
        /// Button event method, on click of Export button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.ExportReport();
            }
        }
        
        /// <summary>
        /// Button event method, on click of Refresh button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.RefreshReport();
            }
        }

        /// <summary>
        /// Button event method, on Click of Config button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                // The session flag is set before the report saves its settings, so the report code
                // can see that Config started the save.
                LoginUserSession.refreshClicked = true;
                iReport.SaveConfigSettings();
            }
        }

        /// <summary>
        /// Button event method, on click of Minimize Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            if (this.MinimizedClicked != null && LoginUserSession._WindowFullScreenOn==false)
            {
                this.MinimizedClicked(this, e);
            }
        }


        /// <summary>
        /// Button event method, on click of help button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmDAta = this.Tag as FusilMenuItemData;
                if (fmDAta != null)
                {
                    // Help needs the menu item data in Tag; without it the button does nothing.
                    new ShortCutsKeysHelper().WindowHelper(fmDAta, Convert.ToInt32(ShortCutKeys.Report));
                }
            }
        }

        /// <summary>
        /// Button event method, on click of Close button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing is ignored while full screen is on.
            if (LoginUserSession._WindowFullScreenOn == false)
            {
                DisposeObject();
                using (WindowClosingHelper wc = new WindowClosingHelper())
                {
                    wc.WindowClose();
                }
            }
        }

        /// <summary>
        /// De-allocating the managed resources explicitly
        /// </summary>
        private void DisposeObject()
        {
            // Must run before the window closes: the control takes itself out of its parent panel,
            // which must be a Panel or the cast throws.
            ContentPanel = null;
            (((System.Windows.Controls.Panel)(this.Parent))).Children.Remove(this);
            // Forces a collection and waits for finalizers so the released report content is
            // reclaimed at once.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Button event method, on click of Clear button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.ClearReport();
            }
        }

        /// <summary>
        /// Button click method, on click of PrintDesign button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
                iReport.PrintDesign();
        }

        private void btnEmail_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.EmailReport(null);
            }
        }

        /*to set next window name in Next button tool tip*/
        private void btnNext_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmDAta = this.Tag as FusilMenuItemData;
                if (fmDAta != null)
                {
                    FusilMenuItemData nextWindow = GetNextWindowFmData(fmDAta);
                    // An item with MenuItemId 0 or less means there is no next screen; the button
                    // is disabled and stays disabled on later hovers in this window.
                    if (nextWindow.MenuItemId > 0)
                    {
                        Button tb = sender as Button;
                        tb.ToolTip = nextWindow.MenuItemName;
                    }
                    else
                    {
                        Button tb = sender as Button;
                        tb.IsEnabled = false;
                    }
                }
            }
        }

        /*to set previous window name in Previous button tool tip*/
        private void btnPrevious_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmDAta = this.Tag as FusilMenuItemData;
                if (fmDAta != null)
                {
                    FusilMenuItemData previousWindow = GetPreviousWindowData(fmDAta);

                    if (previousWindow.MenuItemId > 0)
                    {
                        Button tb = sender as Button;
                        tb.ToolTip = previousWindow.MenuItemName;
                    }
                    else
                    {
                        Button tb = sender as Button;
                        tb.IsEnabled = false;
                    }
                }
            }
        }

        /*to set previous window menuitemid from existing window menuitemid*/
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmData = this.Tag as FusilMenuItemData;

                if (fmData != null)
                {
                    FusilMenuItemData previousFMData = GetPreviousWindowData(fmData);
                    // Stays on the current screen when there is no earlier visible sibling.
                    if (previousFMData.MenuItemId > 0)
                    {
                        GetNextWindow(previousFMData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the visible sibling under the same parent with the nearest lower MenuItemId, for
        /// example ids 3, 5, 8 with current 8 gives 5; if there is none, returns an empty item
        /// whose id fails the "&gt; 0" checks.
        /// </summary>
        private FusilMenuItemData GetPreviousWindowData(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<FusilMenuItemData> items = lh.GetFusilMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());

                if (items != null && items.Count > 0)
                {
                    // Hidden items, where MenuItemHide is not 0, are skipped.
                    List<FusilMenuItemData> previousData = items.Where(x => x.MenuItemId < fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderByDescending(x => x.MenuItemId).ToList<FusilMenuItemData>();

                    if (previousData != null && previousData.Count > 0)
                    {
                        return previousData[0];
                    }
                }
            }
            return new FusilMenuItemData();
        }

        /*to set next window menuitemid from existing window menuitemid*/
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmDAta = this.Tag as FusilMenuItemData;
                if (fmDAta != null)
                {
                    FusilMenuItemData nextWindow = GetNextWindowFmData(fmDAta);
                    if (nextWindow.MenuItemId > 0)
                    {
                        GetNextWindow(nextWindow);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the visible sibling with the nearest higher MenuItemId, for example ids 3, 5, 8
        /// with current 3 gives 5; if there is none, returns an empty item.
        /// </summary>
        private FusilMenuItemData GetNextWindowFmData(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<FusilMenuItemData> items = lh.GetFusilMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (items != null && items.Count > 0)
                {
                    List<FusilMenuItemData> nextData = items.Where(x => x.MenuItemId > fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderBy(x => x.MenuItemId).ToList<FusilMenuItemData>();
                    if (nextData != null && nextData.Count > 0)
                    {
                        return nextData[0];
                    }
                }
            }
            return new FusilMenuItemData();
        }

        /// <summary>
        /// Despite the name, opens whichever menu item it is given, previous or next, in the main
        /// content panel.
        /// </summary>
        private void GetNextWindow(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }

        /// <summary>
        /// Button event method, on click of the Advance print button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdvPrint_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.AdvPrintReport();
            }
        }

        /// <summary>
        /// Button event method, on click of the View button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.ViewReport();
            }
        }
    }
}

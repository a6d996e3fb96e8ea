/*
 * Hosts a report inside a panel with a toolbar and forwards each toolbar action, such as print,
 * export, e-mail, SMS, clear or saving configuration, to the IReportWithSMS object given to the
 * constructor, doing nothing when that object is null. Keyboard shortcuts reach the same click
 * handlers: Ctrl is tracked through KeyDown, and the next KeyUp runs the matching action if its
 * button is visible. Previous and Next read the LandevelMenuItemData held in Tag, find the nearest
 * visible sibling menu item by id, and ask MainWindowPanelHelper to load that screen. Closing
 * removes the control from its parent panel before WindowClosingHelper closes the window.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for ReportWithSMSWindowUC.xaml
    /// </summary>
    public partial class ReportWithSMSWindowUC : UserControl, IReportPanel, IDisposable
    {
        /// <summary>
        /// Receives every report action from the toolbar and the shortcuts; each handler checks it
        /// for null before calling it.
        /// </summary>
        private IReportWithSMS iReport;
        /// <summary>
        /// Supplies the sibling menu items that the Previous and Next lookups filter.
        /// </summary>
        private ListHelper lh;
        MSGHelper msh;
        public ReportWithSMSWindowUC(string title, IReportWithSMS report)
        {
            InitializeComponent();

            lh = new ListHelper();
            msh = new MSGHelper();
            TitleLabel.Text = title;
            iReport = report;
            // Resets the shared session flag on each new panel; btnConfig_Click is the only place
            // in this class that sets it back to true.
            LoginUserSession.refreshClicked = false;
            this.KeyDown += new System.Windows.Input.KeyEventHandler(ReportWindow_KeyDown);
            this.KeyUp += new System.Windows.Input.KeyEventHandler(ReportWindow_KeyUp);
            btnPrevious.MouseEnter += new MouseEventHandler(btnPrevious_MouseEnter);
            btnNext.MouseEnter += new MouseEventHandler(btnNext_MouseEnter);
        }


        /// <summary>
        /// Set by a Ctrl KeyDown and cleared by the next KeyUp of any key, the Ctrl key included. A
        /// shortcut such as Ctrl+P therefore fires only if P is released before Ctrl; releasing
        /// Ctrl first clears the flag with no action.
        /// </summary>
        private bool IsCtrlKeyDown = false;


        private void ReportWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Shortcuts are handled on KeyUp rather than KeyDown, so one press of the letter runs
            // its action once.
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
                    {
                        btnConfig_Click(null, null);
                    }
                }
                else if (e.Key == Key.E)
                {
                    if (btnEmail.Visibility == Visibility.Visible)
                    {
                        btnEmail_Click(null, null);
                    }
                }
                else if (e.Key == Key.X)
                {
                    if (btnExport.Visibility == Visibility.Visible)
                    {
                        btnExport_Click(null, null);
                    }
                }
                else if (e.Key == Key.M)
                {
                    if (btnSMS.Visibility == Visibility.Visible)
                    {
                        btnSMS_Click(null, null);
                    }
                }
                else if (e.Key == Key.F1)
                {
                    if (btnHelp.Visibility == Visibility.Visible)
                    {
                        btnHelp_Click(null, null);
                    }
                }
                else if (e.Key == Key.I)
                {
                    btnMin_Click(null, null);
                }
                // Reached after every key while the flag is set, including keys with no action, so
                // a new Ctrl press is needed before the next shortcut.
                IsCtrlKeyDown = false;
            }
        }

        private void ReportWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            else if (e.Key == Key.F2)
            {
                // F2 prints without Ctrl, but only while the Print button is shown, matching
                // Ctrl+P.
                if (btnPrint.Visibility == Visibility.Visible)
                {
                    btnPrint_Click(null, null);
                }
            }
            else if (e.Key == Key.Escape && !LoginUserSession._WindowFullScreenOn)
            {
                // Escape asks for confirmation only when Print is visible and full-screen mode is
                // off; otherwise it is ignored.
                if (btnPrint.Visibility == Visibility.Visible)
                {
                    if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Do You want to Close this Window", "Yes", "No"))
                    {
                        btnClose_Click(null, null);
                    }
                }
            }
        }

        public event System.EventHandler MinimizedClicked;


        #region "IReportPanel Members"
        /// <summary>
        /// The IReportPanel properties expose the named XAML elements, so setting one replaces the
        /// field that the code-behind uses.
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

        public bool IsWindowMinimized
        {
            get;
            set;
        }

        public Panel ContentPanel
        {
            get
            {
                return contentPanel;
            }

            set
            {
                // Any Panel other than a Grid makes this cast throw; null passes, which
                // DisposeObject relies on.
                contentPanel = (Grid)value;
            }
        }
        #endregion

        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.ReportOptions();
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.PrintReport();
            }
        }

        private void btnAdvPrint_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.AdvPrintReport();
            }
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.ExportReport();
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.RefreshReport();
            }
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                // The session flag is raised before the settings are saved, so it is already true
                // while SaveConfigSettings runs.
                LoginUserSession.refreshClicked = true;
                iReport.SaveConfigSettings();
            }

        }

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            if (MinimizedClicked != null && !LoginUserSession._WindowFullScreenOn)
            {
                this.MinimizedClicked(this, e);
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    ShortCutsKeysHelper sHelp = new ShortCutsKeysHelper();
                    // The menu data in Tag and the numeric value of ShortCutKeys.ReportWithSMS are
                    // passed together to show help for this kind of window.
                    sHelp.WindowHelper(fmData, Convert.ToInt32(ShortCutKeys.ReportWithSMS));
                }
            }

        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (!LoginUserSession._WindowFullScreenOn)
            {
                // The control is taken out of the visual tree before the window-closing helper
                // runs; the using block disposes that helper once WindowClose returns.
                DisposeObject();
                using (WindowClosingHelper wcHelp = new WindowClosingHelper())
                {
                    wcHelp.WindowClose();
                }
            }
        }

        private void DisposeObject()
        {
            ContentPanel = null;
            ((Panel)this.Parent).Children.Remove((UIElement)this);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void Dispose()
        {

        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.ClearReport();
            }
        }

        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null) iReport.PrintDesign();
        }

        private void btnEmail_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                // The cast gives the null argument the static type XElement for this call.
                iReport.EmailReport((XElement)null);
            }
        }

        private void btnSMS_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.SMSReport();
            }
        }
        private void btnBulkEmail_Click(object sender, RoutedEventArgs e)
        {
            if (iReport != null)
            {
                iReport.BulkEmailReport();
            }
        }

        private void btnNext_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData nfmData = GetNextWindowFmData(fmData);
                    // Only a MenuItemId above zero counts as a real neighbour; anything else
                    // disables the button.
                    if (nfmData.MenuItemId > 0)
                    {
                        Button btnNext = sender as Button;
                        btnNext.ToolTip = nfmData.MenuItemName;
                    }
                    else
                    {
                        Button btnNext = sender as Button;
                        // Nothing in this class re-enables the button, so once no next item is
                        // found it stays disabled for the life of the control.
                        btnNext.IsEnabled = false;

                    }
                }
            }
        }

        private void btnPrevious_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData pfmData = GetPreviousWindowData(fmData);
                    if (pfmData.MenuItemId > 0)
                    {
                        Button btnPrevious = sender as Button;
                        btnPrevious.ToolTip = pfmData.MenuItemName;
                    }
                    else
                    {
                        Button btnPrevious = sender as Button;
                        // As with Next, the disabled state is never reset here.
                        btnPrevious.IsEnabled = false;

                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless Tag holds a LandevelMenuItemData, and likewise for Next and Help.
        /// </summary>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData pfmData = GetPreviousWindowData(fmData);
                    if (pfmData.MenuItemId > 0)
                    {
                        // GetNextWindow opens whatever item it is given, so it serves both
                        // directions.
                        GetNextWindow(pfmData);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the highest id below the current one among siblings with the same parent whose
        /// MenuItemHide equals 0. For example, with siblings 10, 12 (hidden), 15 and 20 and current
        /// item 15, the result is 10.
        /// </summary>
        private LandevelMenuItemData GetPreviousWindowData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmList = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmList != null && fmList.Count > 0)
                {
                    // Sorting descending puts the nearest lower id first, so index 0 is the
                    // immediate predecessor.
                    List<LandevelMenuItemData> preLandevelMenuItemList = fmList.Where(x => x.MenuItemId < fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderByDescending(x => x.MenuItemId).ToList();
                    if (preLandevelMenuItemList != null && preLandevelMenuItemList.Count > 0)
                    {
                        return preLandevelMenuItemList[0];
                    }
                }
            }
            // Returned when there is no parent list or no earlier visible sibling; callers tell it
            // apart by testing MenuItemId > 0.
            return new LandevelMenuItemData();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData nfmData = GetNextWindowFmData(fmData);
                    if (nfmData.MenuItemId > 0)
                    {
                        GetNextWindow(nfmData);
                    }
                }
            }

        }

        /// <summary>
        /// Mirror of GetPreviousWindowData: the lowest visible sibling id above the current one.
        /// With siblings 10, 12 (hidden), 15 and 20 and current item 10, the result is 15.
        /// </summary>
        private LandevelMenuItemData GetNextWindowFmData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmList = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmList != null && fmList.Count > 0)
                {
                    List<LandevelMenuItemData> preLandevelMenuItemList = fmList.Where(x => x.MenuItemId > fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderBy(x => x.MenuItemId).ToList();
                    if (preLandevelMenuItemList != null && preLandevelMenuItemList.Count > 0)
                    {
                        return preLandevelMenuItemList[0];
                    }
                }
            }
            // Same empty result as the previous lookup when there is no later visible sibling.
            return new LandevelMenuItemData();
        }

        private void GetNextWindow(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                MainWindowPanelHelper mwpHeler = new MainWindowPanelHelper();
                // Only the menu item id is passed; MainWindowPanelHelper loads the screen for that
                // id into the content panel.
                mwpHeler.AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
    }
}

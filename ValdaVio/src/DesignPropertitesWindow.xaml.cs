/*
 * Edits a print design's settings in a 400 by 470 Ok/Cancel popup bound to its own
 * DesignPropertitesData copy. The constructor fills the printer, print mode and print method
 * combos, then sets defaults, and then overwrites them with the passed settings. Checkbox handlers
 * keep related options consistent: MBF locks the footer and two-copies options, and MH locks the
 * header option. Both rebuild the print mode list, because GetPrintModeList drops DraftPrint1
 * whenever MBF or MH is 1. The "apply to all users" box is shown only to admin users.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using ValdaVio.Helper;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ValdaVio
{
    /// <summary>
    /// Interaction logic for DesignPropertitesWindow.xaml
    /// </summary>
    public partial class DesignPropertitesWindow : UserControl
    {
        public PrintingCustomWindow cwin;
        public DesignPropertitesData _designPropData;
        public List<DataGridCollection> _dgCollection;
        public DesignPropertitesWindow(DesignPropertitesData data)
        {
            InitializeComponent();
            _designPropData = new DesignPropertitesData();
            _dgCollection = new List<DataGridCollection>();
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Design Propertites");
            cwin.Width = 400;
            cwin.Height = 470;
            if (UserValidationHelper.ValidationForAdminUser())
            {
                chbxApplyToAllUsers.Visibility = Visibility.Visible;
            }
            spDesignPropertites.DataContext = _designPropData;
            comboDefaultPrinter.ItemsSource = GetAvailablePrintersList();
            comboPrintMode.ItemsSource = GetPrintModeList();
            _designPropData.PrintMode = data.PrintMode;
            comboPrintMethod.ItemsSource = GetPrintMethodList();
            comboPrintMethod.SelectionChanged += comboPrintMethod_SelectionChanged;
            ApplyDefaultValues();
            ApplySavedPropertitesData(data);
            // The list is built again here because ApplySavedPropertitesData may have just set MBF
            // or MH to 1, which changes the entries that are offered.
            comboPrintMode.ItemsSource = GetPrintModeList();
            // These handlers are attached only after the defaults and the saved values have been
            // assigned above.
            EventsForDesignPropertites();
            chbxMH.Visibility = Visibility.Hidden;
        }

        void comboPrintMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // PrintMethod holds the description text of a PrintMethods value, so it is compared
            // against descriptions. The soft-copy password option stays available only for
            // SoftCopyEmail or Both. Any other method resets PwdForSC to 0 and disables the box,
            // so a stale password flag is not kept.
            if (_designPropData.PrintMethod == PrintLibHelper.GetEnumDescription(PrintMethods.SoftCopyEmail) || _designPropData.PrintMethod == PrintLibHelper.GetEnumDescription(PrintMethods.Both))
            {
                chbxPwdForSC.IsEnabled = true;
            }
            else
            {
                _designPropData.PwdForSC = 0;
                chbxPwdForSC.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns one entry for each PrintMethods value, in the order Enum.GetValues gives them,
        /// which is the order of their numeric values. Each entry is the Name of an MstType built
        /// from the value's code and description.
        /// </summary>
        private List<string> GetPrintMethodList()
        {
            List<string> list = new List<string>();
            foreach (PrintMethods printMethods in Enum.GetValues(typeof(PrintMethods)))
            {
                int printMethodCode = Convert.ToInt32(printMethods);
                PrivoLia.MstType mstType = new PrivoLia.MstType(printMethodCode, PrintLibHelper.GetEnumDescription(printMethods));
                list.Add(mstType.Name);
            }
            return list;
        }

        private void EventsForDesignPropertites()
        {
            chbxFooterShouldPrintOnEveryPage.Checked += chbxFooterShouldPrintOnEveryPage_Checked;
            chbxPrintFooterOnLastPageWhereFooterDesigned.Checked += chbxPrintFooterOnLastPageWhereFooterDesigned_Checked;
            chbxPrintTwoCopiesInTheSamePage.Checked += chbxPrintTwoCopiesInTheSamePage_Checked;
            chbxPrintTwoCopiesInTheSamePage.Unchecked += chbxPrintTwoCopiesInTheSamePage_Unchecked;
            // The rows and columns choice is shown only while the two-copies box is checked; a
            // saved checked state loaded earlier shows it too.
            spRowsAndColumns.Visibility = chbxPrintTwoCopiesInTheSamePage.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
            chbxMBF.Checked += chbxMBF_Checked;
            chbxMBF.Unchecked += chbxMBF_Unchecked;

            chbxMH.Checked += chbxMH_Checked;
            chbxMH.Unchecked += chbxMH_Unchecked;
        }

        /// <summary>
        /// Reverses chbxMH_Checked: it clears the header option and unlocks it, then rebuilds the
        /// print mode list.
        /// </summary>
        private void chbxMH_Unchecked(object sender, RoutedEventArgs e)
        {
            chbxShouldNotPrintHeaderOnEveryPage.IsChecked = false;
            chbxShouldNotPrintHeaderOnEveryPage.IsEnabled = true;
            comboPrintMode.ItemsSource = GetPrintModeList();
        }

        /// <summary>
        /// While MH is on, the option for not printing the header on every page is forced on and
        /// cannot be changed.
        /// </summary>
        private void chbxMH_Checked(object sender, RoutedEventArgs e)
        {
            chbxShouldNotPrintHeaderOnEveryPage.IsChecked = true;
            chbxShouldNotPrintHeaderOnEveryPage.IsEnabled = false;
            comboPrintMode.ItemsSource = GetPrintModeList();
        }

        /// <summary>
        /// Clears the same three options as chbxMBF_Checked but makes them editable again.
        /// </summary>
        private void chbxMBF_Unchecked(object sender, RoutedEventArgs e)
        {
            chbxPrintTwoCopiesInTheSamePage.IsChecked = false;
            chbxFooterShouldPrintOnEveryPage.IsChecked = false;
            chbxPrintFooterOnLastPageWhereFooterDesigned.IsChecked = false;
            chbxPrintTwoCopiesInTheSamePage.IsEnabled = true;
            chbxFooterShouldPrintOnEveryPage.IsEnabled = true;
            chbxPrintFooterOnLastPageWhereFooterDesigned.IsEnabled = true;
            comboPrintMode.ItemsSource = GetPrintModeList();
        }

        /// <summary>
        /// Turning MBF on clears the two-copies option and both footer options, and locks them. The
        /// print mode list is rebuilt for the current MBF and MH values.
        /// </summary>
        private void chbxMBF_Checked(object sender, RoutedEventArgs e)
        {
            chbxPrintTwoCopiesInTheSamePage.IsChecked = false;
            chbxFooterShouldPrintOnEveryPage.IsChecked = false;
            chbxPrintFooterOnLastPageWhereFooterDesigned.IsChecked = false;
            chbxPrintTwoCopiesInTheSamePage.IsEnabled = false;
            chbxFooterShouldPrintOnEveryPage.IsEnabled = false;
            chbxPrintFooterOnLastPageWhereFooterDesigned.IsEnabled = false;
            comboPrintMode.ItemsSource = GetPrintModeList();
        }

        /// <summary>
        /// This handler and the next make the two footer options mutually exclusive. Unchecking is
        /// not handled, so both may be off at once.
        /// </summary>
        private void chbxFooterShouldPrintOnEveryPage_Checked(object sender, RoutedEventArgs e)
        {
            chbxPrintFooterOnLastPageWhereFooterDesigned.IsChecked = false;
        }

        private void chbxPrintFooterOnLastPageWhereFooterDesigned_Checked(object sender, RoutedEventArgs e)
        {
            chbxFooterShouldPrintOnEveryPage.IsChecked = false;
        }

        private void chbxPrintTwoCopiesInTheSamePage_Checked(object sender, RoutedEventArgs e)
        {
            spRowsAndColumns.Visibility = Visibility.Visible;
        }

        private void chbxPrintTwoCopiesInTheSamePage_Unchecked(object sender, RoutedEventArgs e)
        {
            spRowsAndColumns.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Handles three cases. After a previous Ok (PropOkClick), the sections, the method and
        /// every other field are copied as they are. For a loaded or browsed design, the sections
        /// are reset to 1, and the method is kept only when it matches a known description;
        /// otherwise the default set by ApplyDefaultValues remains. For example, a saved method "X"
        /// that matches nothing stays at the default. In every other case, the defaults are left
        /// untouched.
        /// </summary>
        private void ApplySavedPropertitesData(DesignPropertitesData data)
        {
            if (data.PropOkClick)
            {
                _designPropData.Header = data.Header;
                _designPropData.Body = data.Body;
                _designPropData.Footer = data.Footer;
                _designPropData.PrintMethod = data.PrintMethod;
                FillDesignPropertitesData(data);
            }
            else if (!string.IsNullOrEmpty(data.LoadExistingDesign) || data.BtnBrowseClick)
            {
                _designPropData.Header = 1;
                _designPropData.Body = 1;
                _designPropData.Footer = 1;
                if (!string.IsNullOrEmpty(data.PrintMethod))
                {
                    foreach (PrintMethods printMethods in Enum.GetValues(typeof(PrintMethods)))
                    {
                        int printMethodCode = Convert.ToInt32(printMethods);
                        PrivoLia.MstType mstType = new PrivoLia.MstType(printMethodCode, PrintLibHelper.GetEnumDescription(printMethods));
                        if (data.PrintMethod.Equals(mstType.Name))
                        {
                            _designPropData.PrintMethod = mstType.Name;
                            break;
                        }
                    }
                }
                FillDesignPropertitesData(data);
            }

        }

        /// <summary>
        /// Copies every remaining field except Header, Body, Footer and PrintMethod, which the
        /// caller handles.
        /// </summary>
        private void FillDesignPropertitesData(DesignPropertitesData data)
        {
            _designPropData.Position = data.Position;
            _designPropData.FixedBody = data.FixedBody;
            _designPropData.ApplyToAllUsers = data.ApplyToAllUsers;
            _designPropData.DefaultPrinter = data.DefaultPrinter;
            _designPropData.DoNotShowPromptWhilePrinting = data.DoNotShowPromptWhilePrinting;
            _designPropData.PrintMode = data.PrintMode;
            _designPropData.NoOfCopies = data.NoOfCopies;
            _designPropData.PrintTwoCopiesInTheSamePage = data.PrintTwoCopiesInTheSamePage;
            _designPropData.ShouldNotPrintHeaderOnEveryPage = data.ShouldNotPrintHeaderOnEveryPage;
            _designPropData.FooterShouldPrintOnEveryPage = data.FooterShouldPrintOnEveryPage;
            _designPropData.PrintFooterOnLastPageWhereFooterDesigned = data.PrintFooterOnLastPageWhereFooterDesigned;
            _designPropData.Landscape = data.Landscape;
            _designPropData.ShowPrintPreview = data.ShowPrintPreview;
            _designPropData.MBF = data.MBF;
            _designPropData.MH = data.MH;
            _designPropData.PwdForSC = data.PwdForSC;
            _designPropData.VerticalPrinting = data.VerticalPrinting;
            _designPropData.HorizontalPrinting = data.HorizontalPrinting;
        }

        /// <summary>
        /// Sets defaults: one copy (stored as the string "1"), sections set to 1, LaserPrint, and
        /// the method whose numeric code is 0. If no PrintMethods member has code 0, PrintMethod is
        /// left unchanged.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _designPropData.NoOfCopies = "1";
            _designPropData.Header = 1;
            _designPropData.Body = 1;
            _designPropData.Footer = 1;
            _designPropData.PrintMode = PrintMode.LaserPrint.ToString();
            foreach (int i in Enum.GetValues(typeof(PrintMethods)))
            {
                if (i.Equals(0))
                {
                    PrivoLia.MstType mstType = new PrivoLia.MstType(i, PrintLibHelper.GetEnumDescription((PrintMethods)i));
                    _designPropData.PrintMethod = mstType.Name;
                    break;
                }
            }
        }

        /// <summary>
        /// The list begins with an empty entry ahead of the installed printer names, in the order
        /// PrinterSettings.InstalledPrinters reports them.
        /// </summary>
        private List<string> GetAvailablePrintersList()
        {
            List<string> list = new List<string>();
            list.Add(("").ToString());
            foreach (String sPrinterName in PrinterSettings.InstalledPrinters)
            {
                // Add all the available printers  
                list.Add(sPrinterName.ToString());
            }
            return list;
        }

        /// <summary>
        /// Lists every PrintMode name. When MBF or MH equals 1, DraftPrint1 is left out. For
        /// example, with MBF = 1 and MH = 0, every mode except DraftPrint1 is offered.
        /// </summary>
        public List<string> GetPrintModeList()
        {
            List<string> list = new List<string>();
            foreach (PrintMode i in Enum.GetValues(typeof(PrintMode)))
            {
                if (_designPropData.MBF == 1 || _designPropData.MH == 1)
                {
                    if (i.ToString() != PrintMode.DraftPrint1.ToString())
                        list.Add(i.ToString());
                }
                else
                {
                    list.Add(i.ToString());
                }
            }
            return list;
        }
    }
}

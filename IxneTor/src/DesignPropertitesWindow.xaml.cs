/*
 * Provides a WPF control for editing print design settings, hosted in a PrintingCustomWindow with
 * Ok and Cancel buttons. The constructor creates a new DesignPropertitesData, binds it to
 * spDesignPropertites and fills the printer, print-mode and print-method combo boxes. It then
 * writes defaults into that instance and lays the caller's saved values over them. Checkbox
 * handlers are attached only after loading, so they do not run for the loaded values. The MBF and
 * MH boxes lock or release dependent options and rebuild the print-mode list, which leaves out
 * Orientation while either flag is 1. The chosen print method decides whether the soft-copy
 * password box is usable.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio.Helper;

namespace IxneTor
{
    /// <summary>
    /// Interaction logic for DesignPropertitesWindow.xaml
    /// </summary>
    public partial class DesignPropertitesWindow : UserControl
    {
        /// <summary>
        /// Host dialog wrapping this control, sized to 400 by 470 here; it is public and is the
        /// only window this control creates.
        /// </summary>
        public PrintingCustomWindow cwin;
        /// <summary>
        /// Working copy the form edits; the data passed to the constructor is only read from, never
        /// written.
        /// </summary>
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


            // Only admin users see the apply-to-all-users box; for others it keeps its visibility
            // from the XAML.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                chbxApplyToAllUsers.Visibility = Visibility.Visible;
            }


            // The binding is set on the same instance that defaults and saved values are written
            // into afterwards.
            spDesignPropertites.DataContext = _designPropData;
            comboDefaultPrinter.ItemsSource = GetAvailablePrintersList();
            comboPrintMode.ItemsSource = GetPrintModeList();
            _designPropData.PrintMode = data.PrintMode;
            comboPrintMethod.ItemsSource = GetPrintMethodList();

            comboPrintMethod.SelectionChanged += comboPrintMethod_SelectionChanged;
            
            // Defaults go in first and saved values second, so any saved field overrides its
            // default; swapping these calls would discard the saved settings.
            ApplyDefaultValues();
            ApplySavedPropertitesData(data);
            // Rebuilt because GetPrintModeList depends on MBF and MH, which were not loaded when
            // the first list was built.
            comboPrintMode.ItemsSource = GetPrintModeList();
            EventsForDesignPropertites();

            // The MH box stays hidden, but a saved MH of 1 still removes Orientation from the
            // print-mode list.
            chbxMH.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reads PrintMethod from the bound data rather than from the event arguments; for any
        /// method other than soft-copy email or both, the password flag is also reset to 0, not
        /// just disabled.
        /// </summary>
        private void comboPrintMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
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
        /// Lists the description of each PrintMethods value in enum order, passed through a
        /// PrivoLia.MstType whose Name is kept; ApplySavedPropertitesData and ApplyDefaultValues
        /// produce the same strings, so their values match these combo items.
        /// </summary>
        private List<string> GetPrintMethodList()
        {
            var printMethods = new List<string>();

            foreach (PrintMethods printMethod in Enum.GetValues(typeof(PrintMethods)))
            {
                var value = Convert.ToInt32(printMethod);
                var method = new PrivoLia.MstType(value, PrintLibHelper.GetEnumDescription(printMethod));
                printMethods.Add(method.Name);
            }

            return printMethods;
        }

        /// <summary>
        /// Events for design propertites.
        /// </summary>
        private void EventsForDesignPropertites()
        {

            // These two footer options exclude each other: checking one unchecks the other, while
            // unchecking either leaves the other unchanged.
            chbxFooterShouldPrintOnEveryPage.Checked += chbxFooterShouldPrintOnEveryPage_Checked;
            chbxPrintFooterOnLastPageWhereFooterDesigned.Checked += chbxPrintFooterOnLastPageWhereFooterDesigned_Checked;
            chbxPrintTwoCopiesInTheSamePage.Checked += chbxPrintTwoCopiesInTheSamePage_Checked;
            chbxPrintTwoCopiesInTheSamePage.Unchecked += chbxPrintTwoCopiesInTheSamePage_Unchecked;

            // The rows-and-columns choice is shown only while the two-copies box is checked; a
            // saved checked state loaded earlier shows it too.
            spRowsAndColumns.Visibility = chbxPrintTwoCopiesInTheSamePage.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            
            // Both MBF handlers clear the two-copies and footer boxes; Checked also disables them,
            // and Unchecked enables them again.
            chbxMBF.Checked += chbxMBF_Checked;
            chbxMBF.Unchecked += chbxMBF_Unchecked;

            chbxMH.Checked += chbxMH_Checked;
            chbxMH.Unchecked += chbxMH_Unchecked;
        }

        /// <summary>
        /// Releases the header box and clears it rather than restoring its earlier state.
        /// </summary>
        private void chbxMH_Unchecked(object sender, RoutedEventArgs e)
        {
            chbxShouldNotPrintHeaderOnEveryPage.IsChecked  = false;
            chbxShouldNotPrintHeaderOnEveryPage.IsEnabled = true;
            
            comboPrintMode.ItemsSource = GetPrintModeList();
        }

        /// <summary>
        /// While MH is checked, the header box is forced on and locked.
        /// </summary>
        private void chbxMH_Checked(object sender, RoutedEventArgs e)
        {
            chbxShouldNotPrintHeaderOnEveryPage.IsChecked = true;
            chbxShouldNotPrintHeaderOnEveryPage.IsEnabled = false;
            
            comboPrintMode.ItemsSource = GetPrintModeList();
        }

        private void chbxMBF_Unchecked(object sender, RoutedEventArgs e)
        {
            // If the two-copies box was checked, clearing it fires its Unchecked handler, which
            // collapses the rows-and-columns panel.
            chbxPrintTwoCopiesInTheSamePage.IsChecked = false;
            chbxFooterShouldPrintOnEveryPage.IsChecked = false;
            chbxPrintFooterOnLastPageWhereFooterDesigned.IsChecked = false;

            chbxPrintTwoCopiesInTheSamePage.IsEnabled = true;
            chbxFooterShouldPrintOnEveryPage.IsEnabled = true;
            chbxPrintFooterOnLastPageWhereFooterDesigned.IsEnabled = true;

            comboPrintMode.ItemsSource = GetPrintModeList();
        }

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
            spRowsAndColumns.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Applies the saved propertites data.
        /// </summary>
        /// <param name="data">The data.</param>
        private void ApplySavedPropertitesData(DesignPropertitesData data)
        {
            // Three cases apply. Previously confirmed data copies header, body, footer and print
            // method as they are. Loading an existing design or browsing resets header, body and
            // footer to 1 and matches the print method against the known descriptions. Any other
            // input leaves the defaults untouched.
            if (data.PropOkClick)
            {
                _designPropData.Header = data.Header;
                _designPropData.Body = data.Body;
                _designPropData.Footer = data.Footer;
                _designPropData.PrintMethod = data.PrintMethod;

                FillDesignPropertitesData(data);
            }
            else if ((!string.IsNullOrEmpty(data.LoadExistingDesign)) || (data.BtnBrowseClick))
            {
                _designPropData.Header = 1;
                _designPropData.Body = 1;
                _designPropData.Footer = 1;
                // Example: a saved method string that equals no enum description leaves the
                // HardCopy default in place; a null or empty string skips the search.
                if (!string.IsNullOrEmpty(data.PrintMethod))
                {
                    foreach (PrintMethods printMethod in Enum.GetValues(typeof(PrintMethods)))
                    {
                        var value = Convert.ToInt32(printMethod);
                        var method = new PrivoLia.MstType(value, PrintLibHelper.GetEnumDescription(printMethod));

                        if (data.PrintMethod.Equals(method.Name))
                        {
                            _designPropData.PrintMethod = method.Name;
                            break;
                        }
                    }
                }
                FillDesignPropertitesData(data);
            }
        }

        /// <summary>
        /// Copies the fields shared by both load paths; header, body, footer and print method are
        /// handled by the caller.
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
        /// Applies the default values.
        /// </summary>
        private void ApplyDefaultValues()
        {
            
            // The copy count is kept as the string "1", not as a number.
            _designPropData.NoOfCopies = "1";
            _designPropData.Header = 1;
            _designPropData.Body = 1;
            _designPropData.Footer = 1;
            _designPropData.PrintMode = LandevelPrintMode.Auto.ToString();
            
            // Scans the enum to find HardCopy and stores its description, the same string
            // GetPrintMethodList puts in the combo.
            foreach (PrintMethods printMethod in Enum.GetValues(typeof(PrintMethods)))
            {
                var value = Convert.ToInt32(printMethod);

                if (value.Equals((int)PrintMethods.HardCopy))
                {
                    var method = new PrivoLia.MstType(value, PrintLibHelper.GetEnumDescription(printMethod));
                    _designPropData.PrintMethod = method.Name;
                    break;
                }
            }
        }
        /// <summary>
        /// Gets the available printers list.
        /// </summary>
        /// <returns></returns>
        private List<string> GetAvailablePrintersList()
        {
          
            // An empty first entry gives the combo a blank choice ahead of the installed printer
            // names, in the order the system reports them.
            var printers = new List<string>();
            printers.Add("");
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                printers.Add(printer);
            }

            return printers;
        }
        /// <summary>
        /// Gets the print mode list.
        /// </summary>
        /// <returns></returns>
        public List<string> GetPrintModeList()
        {
            var printModes = new List<string>();
            foreach (LandevelPrintMode printMode in Enum.GetValues(typeof(LandevelPrintMode)))
            {

                // Example: with MBF 1 and MH 0 every mode except Orientation is listed; with both
                // 0 all modes are listed. Other values such as 2 count as off.
                if ((_designPropData.MBF == 1) || (_designPropData.MH == 1))
                {
                    if (printMode.ToString() != LandevelPrintMode.Orientation.ToString())
                        printModes.Add(printMode.ToString());
                }
                else
                {
                    printModes.Add(printMode.ToString());
                }
            }
            return printModes;
        }
    }
}

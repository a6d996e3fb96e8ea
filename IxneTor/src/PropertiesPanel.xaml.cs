/*
 * Builds a WPF user control whose six combo boxes are filled, once its XAML is loaded, with font
 * size, font type, font style, alignment, decimal place and date format choices from one
 * CommonPrintPropertiesLists instance. It also makes the top, left, width, height, prefix and
 * suffix text boxes select their whole contents on focus. The constructor creates a
 * DesignPropertitesWindow over fresh DesignPropertitesData. Two helpers list the installed printer
 * names and the LandevelPrintMode member names.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Printing;

namespace IxneTor
{
    using System.Windows;
    using System.Windows.Controls;
    using TalleTor.Constants;
    using Views;
    using TalleTor.LandevelEnums;
    using Microsoft.Win32;
    /// <summary>
    /// Interaction logic for PropertiesPanel.xaml
    /// </summary>
    public partial class PropertiesPanel : UserControl
    {
        /// <summary>
        /// Created once per panel in the constructor; as a public field, any code holding the panel
        /// can read or replace it.
        /// </summary>
        public DesignPropertitesWindow _designPropertites;

        public PropertiesPanel()
        {
            // Must run first, because it creates the named combo boxes and text boxes the
            // following lines use; before this call those fields are null.
            InitializeComponent();
            _designPropertites = new DesignPropertitesWindow(new DesignPropertitesData());
            // One instance supplies all six item lists, so the combos are filled from the same
            // source.
            CommonPrintPropertiesLists commonPrintPropertiesLists = new CommonPrintPropertiesLists();
            comboFontSize.ItemsSource = commonPrintPropertiesLists.GetFontSizeList();
            comboFontType.ItemsSource = commonPrintPropertiesLists.GetFontTypeList();
            comboFontStyle.ItemsSource = commonPrintPropertiesLists.GetFontStyleList();
            comboAlignment.ItemsSource = commonPrintPropertiesLists.GetAlignmentList();
            comboDecimalPlaces.ItemsSource = commonPrintPropertiesLists.GetDecimalPlacesList();
            comboDateFormats.ItemsSource = commonPrintPropertiesLists.GetDateFormatsList();
            // Handlers are attached only after InitializeComponent for the same reason: the text
            // boxes do not exist before it.
            GotFocusForTextFields();
        }
        /// <summary>
        /// Each text field gets its own handler that selects all its text, so a typed value
        /// replaces the old one instead of being inserted into it.
        /// </summary>
        private void GotFocusForTextFields()
        {
            this.txtTop.GotFocus += new RoutedEventHandler(txtTop_GotFocus);
            this.txtLeft.GotFocus += new RoutedEventHandler(txtLeft_GotFocus);
            this.txtWidth.GotFocus += new RoutedEventHandler(txtWidth_GotFocus);
            this.txtHeight.GotFocus += new RoutedEventHandler(txtHeight_GotFocus);
            this.txtPrefix.GotFocus += new RoutedEventHandler(txtPrefix_GotFocus);
            this.txtSuffix.GotFocus += new RoutedEventHandler(txtSuffix_GotFocus);
        }

        void txtHeight_GotFocus(object sender, RoutedEventArgs e)
        {
            txtHeight.SelectAll();
        }

        void txtWidth_GotFocus(object sender, RoutedEventArgs e)
        {
            txtWidth.SelectAll();
        }

        void txtSuffix_GotFocus(object sender, RoutedEventArgs e)
        {
            txtSuffix.SelectAll();
        }

        void txtPrefix_GotFocus(object sender, RoutedEventArgs e)
        {
            txtPrefix.SelectAll();
        }

        void txtLeft_GotFocus(object sender, RoutedEventArgs e)
        {
            txtLeft.SelectAll();
        }

        void txtTop_GotFocus(object sender, RoutedEventArgs e)
        {
            txtTop.SelectAll();
        }
        /// <summary>
        /// Copies each name from PrinterSettings.InstalledPrinters into a new list; with no
        /// printers installed the result is an empty list, not null.
        /// </summary>
        private List<string> GetAvailablePrintersList()
        {
            List<string> availablePrinters = new List<string>();
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                availablePrinters.Add(printer);
            }
            return availablePrinters;
        }

        /// <summary>
        /// One entry per LandevelPrintMode member, using its name, in ascending value order.
        /// </summary>
        public List<string> GetPrintModeList()
        {
            List<string> PrintModeList = new List<string>();
            foreach (LandevelPrintMode FP in Enum.GetValues(typeof(LandevelPrintMode)))
            {
                PrintModeList.Add(FP.ToString());
            }
            return PrintModeList;
        }

        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {
        }

        private void comboDateFormats_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}

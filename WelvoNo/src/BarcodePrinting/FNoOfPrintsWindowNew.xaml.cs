/*
 * Builds a small input panel for barcode printing, with a print-count box that defaults to 1, a
 * panel-type combo and a checkbox for also printing manual barcodes. The constructor builds the
 * controls first and then preselects the combo from a stored company setting, so the list must
 * exist before selection runs. The public fields expose the entered count, the chosen panel type
 * and the checkbox state to whatever hosts this control. The checkbox handlers keep isChecked in
 * step with the box.
 */
using GarlaRex.ControlFactory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace WelvoNo.BarcodePrinting
{
    public class FNoOfPrintsWindowNew : UserControl
    {
        /// <summary>
        /// Reset to false by the constructor; this class never sets it to true.
        /// </summary>
        public bool NoOfPrintsClicked;
        public TextBox txtNoOfPrints;
        public StackPanel spIsManualBarcodePrint;
        public CustomComboBox comboBarcodePanel;
        /// <summary>
        /// Mirrors the manual-barcode checkbox through its Checked and Unchecked handlers and
        /// starts false, matching the unchecked box.
        /// </summary>
        public bool isChecked = false;
        /// <summary>
        /// Filled by MainGrid and also bound as the combo's ItemsSource, so SetBarcodePanelType
        /// searches the same objects the combo displays and SelectedItem can match one of them.
        /// </summary>
        private List<MstTypeAccountsData> panelTypeList = new List<MstTypeAccountsData>();

        public FNoOfPrintsWindowNew()
        {
            NoOfPrintsClicked = false;
            // MainGrid must run before SetBarcodePanelType, because it creates comboBarcodePanel
            // and fills panelTypeList, which the selection step reads.
            var mainGrid = MainGrid();
            this.AddChild(mainGrid);
            SetBarcodePanelType();
        }
        public Grid MainGrid()
        {
            StackPanel sp1 = new StackPanel();
            sp1.Margin = new Thickness(80, 20, 10, 5);
            sp1.Orientation = Orientation.Horizontal;
            CustomLabel customLabel = new CustomLabel();
            customLabel.Height = 25;
            customLabel.Width = 80;
            customLabel.Text = "No of Prints";
            txtNoOfPrints = new TextBox();
            // Defaults to one print; the GotFocus handler selects all the text so typing replaces
            // this value.
            txtNoOfPrints.Text = "1";
            txtNoOfPrints.TextAlignment = TextAlignment.Right;
            txtNoOfPrints.Height = 25;
            txtNoOfPrints.Width = 40;
            sp1.Children.Add(customLabel);
            sp1.Children.Add(txtNoOfPrints);


            StackPanel sp2 = new StackPanel();
            // All three panels go into the same grid cell with no rows defined, so these negative
            // top margins are what shift the panel-type and checkbox rows relative to the
            // print-count row.
            sp2.Margin = new Thickness(80, -40, 10, 5);
            sp2.Orientation = Orientation.Horizontal;
            CustomLabel customLabel1 = new CustomLabel();
            customLabel1.Height = 25;
            customLabel1.Width = 80;
            customLabel1.Text = "Panel Type";
            comboBarcodePanel = new CustomComboBox();
            panelTypeList = GetBarcodePanelTypeList();
            // Each item shows its Name property, while the whole MstTypeAccountsData object stays
            // the SelectedItem.
            comboBarcodePanel.DisplayMemberPath = "Name";
            comboBarcodePanel.ItemsSource = panelTypeList;
            sp2.Children.Add(customLabel1);
            sp2.Children.Add(comboBarcodePanel);
            sp2.Height = 25;

            spIsManualBarcodePrint = new StackPanel();
            spIsManualBarcodePrint.Margin = new Thickness(80, -80, 10, 5);
            spIsManualBarcodePrint.Orientation = Orientation.Horizontal;
            CheckBox chkbx_RoundToNearest10 = new CheckBox();
            chkbx_RoundToNearest10.Checked += new RoutedEventHandler(chbxIsManualBarcodePrint_Checked);
            chkbx_RoundToNearest10.Unchecked += new RoutedEventHandler(chbxIsManualBarcodePrint_Unchecked);
            chkbx_RoundToNearest10.Content = "Print Manual Barcodes Also";
            spIsManualBarcodePrint.Children.Add(chkbx_RoundToNearest10);
            spIsManualBarcodePrint.Height = 22;

            Grid grid = new Grid();
            grid.Children.Add(spIsManualBarcodePrint);
            grid.Children.Add(sp2);
            grid.Children.Add(sp1);
            txtNoOfPrints.GotFocus += new RoutedEventHandler(txtNoOfPrints_GotFocus);
            return grid;
        }
        private void SetBarcodePanelType()
        {
            var panelTypeId = GetBarcodePanelType();
            // Ids are compared as strings against the stored value, e.g. a stored "2" picks the
            // entry whose Id is 2; the default "0" matches only if an enum member has the value 0.
            var barcodePanelSelectedList = panelTypeList.Where(x => x.Id.ToString().Equals(panelTypeId)).ToList();
            if (barcodePanelSelectedList != null && barcodePanelSelectedList.Count > 0)
            {
                comboBarcodePanel.SelectedItem = barcodePanelSelectedList[0];
            }
            else
            {
                // Falls back to the first entry when the stored id is missing or matches no entry.
                comboBarcodePanel.SelectedIndex = 0;
            }
        }
        private string GetBarcodePanelType()
        {
            // Returned unchanged when the query gives an empty result or the root lacks a
            // BarcodePanelTypeId attribute.
            string barcodePanelType = "0";
            XElement xe = new XElement("GetEmailFormatData");
            string val = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.ValTrnMstWebMstRoot.ToString(), xe, TalleTor.LandevelEnums.TransType.FetchOtherCompConfigData.ToString());
            if (!string.IsNullOrEmpty(val))
            {
                // XElement.Parse throws if the returned text is not well-formed XML; nothing here
                // catches it, so the constructor would fail.
                XElement root = XElement.Parse(val);
                if (root != null)
                {
                    if (root.Attribute("BarcodePanelTypeId") != null)
                    {
                        barcodePanelType = root.Attribute("BarcodePanelTypeId").Value;
                    }
                }
            }
            return barcodePanelType;
        }
        private List<MstTypeAccountsData> GetBarcodePanelTypeList()
        {
            var panelType = new List<MstTypeAccountsData>();
            MstTypeAccountsData mstTypeAccountsData;
            // Adds one entry per enum member, in Enum.GetValues order (sorted by underlying
            // value); each Id is the member's integer value, which is what SetBarcodePanelType
            // matches the stored id against.
            foreach (PrivoLia.BarcodePanelTypeId colorPanel in Enum.GetValues(typeof(PrivoLia.BarcodePanelTypeId)))
            {
                var barcodePanelTypeId = Convert.ToInt32(colorPanel);
                mstTypeAccountsData = new MstTypeAccountsData(barcodePanelTypeId, LoginUserSession.GetEnumDescription(colorPanel));
                panelType.Add(mstTypeAccountsData);
            }
            return panelType;
        }
      
        private void chbxIsManualBarcodePrint_Unchecked(object sender, RoutedEventArgs e)
        {
            isChecked = false;
        }

        private void chbxIsManualBarcodePrint_Checked(object sender, RoutedEventArgs e)
        {
            isChecked = true;
        }

        private void txtNoOfPrints_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNoOfPrints.SelectAll();
        }

    }
}

/*
 * Builds a WPF panel in code for barcode printing that collects a copy count, a barcode panel type
 * and whether manual barcodes should be printed as well. The constructor first runs MainGrid,
 * which creates the controls and fills panelTypeList from the BarcodePanelTypeId enum, and only
 * then calls SetBarcodePanelType. This order matters because the preselection reads both
 * panelTypeList and comboBarcodePanel. SetBarcodePanelType gets a stored panel type id from the
 * database and selects the matching combo item, or the first item if none matches.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;



namespace GarlaRex.Helpers
{
    public class NoOfPrintsWindowNew : UserControl
    {
        public Boolean NoOfPrintsClicked;

        public TextBox txtNoOfPrints;
        public StackPanel spIsManualBarcodePrint;
        public CustomComboBox comboBarcodePanel;
        public Boolean isChecked = false;
        /// <summary>
        /// Holds one entry per BarcodePanelTypeId value; it serves as the combo's ItemsSource and
        /// is also the list searched when preselecting the stored panel type.
        /// </summary>
        List<MstTypeAccountsData> panelTypeList = new List<MstTypeAccountsData>();
        public NoOfPrintsWindowNew()
        {
            NoOfPrintsClicked = false;
            Grid MainGd = MainGrid();
           
            AddChild(MainGd);
            SetBarcodePanelType();
        }

        public Grid MainGrid()
        {
            StackPanel spNoOfPrint = new StackPanel();
            spNoOfPrint.Margin = new Thickness(80, 20, 10, 5);
            spNoOfPrint.Orientation = Orientation.Horizontal;

            CustomLabel lblprint = new CustomLabel();
            lblprint.Height = 25;
            lblprint.Width = 80;
            lblprint.Text = "No of Prints";

            txtNoOfPrints = new TextBox();
            txtNoOfPrints.Text = "1";
            txtNoOfPrints.TextAlignment = TextAlignment.Right;
            txtNoOfPrints.Height = 25;
            txtNoOfPrints.Width = 40;

            spNoOfPrint.Children.Add(lblprint);
            spNoOfPrint.Children.Add(txtNoOfPrints);

            StackPanel spBarCodePanelType = new StackPanel();
            // The three panels share gdMain's single cell, so this margin of -40 and the -80 on
            // the checkbox row push them upward into separate rows: checkbox, then panel type,
            // then count.
            spBarCodePanelType.Margin = new Thickness(80, -40, 10, 5);
            spBarCodePanelType.Orientation = Orientation.Horizontal;
            CustomLabel lblPanelType = new CustomLabel();
            lblPanelType.Height = 25;
            lblPanelType.Width = 80;
            lblPanelType.Text = "Panel Type";
            comboBarcodePanel = new CustomComboBox();
            panelTypeList = GetBarcodePanelTypeList();
            // The combo shows each item's Name property, while preselection matches on Id.
            comboBarcodePanel.DisplayMemberPath = "Name";
            comboBarcodePanel.ItemsSource = panelTypeList;
            spBarCodePanelType.Children.Add(lblPanelType);
            spBarCodePanelType.Children.Add(comboBarcodePanel);
            spBarCodePanelType.Height = 25;


            spIsManualBarcodePrint = new StackPanel();
            spIsManualBarcodePrint.Margin = new Thickness(80, -80, 10, 5);
            spIsManualBarcodePrint.Orientation = Orientation.Horizontal;
            CheckBox chbxIsManualBarcodePrint = new CheckBox();
            chbxIsManualBarcodePrint.Checked += chbxIsManualBarcodePrint_Checked;
            chbxIsManualBarcodePrint.Unchecked += chbxIsManualBarcodePrint_Unchecked;
            chbxIsManualBarcodePrint.Content = "Print Manual Barcodes Also";
            spIsManualBarcodePrint.Children.Add(chbxIsManualBarcodePrint);
            spIsManualBarcodePrint.Height = 22;

            Grid gdMain = new Grid();
            gdMain.Children.Add(spIsManualBarcodePrint);
            gdMain.Children.Add(spBarCodePanelType);
            gdMain.Children.Add(spNoOfPrint);
            txtNoOfPrints.GotFocus += txtNoOfPrints_GotFocus;

            return gdMain;
        }

        private List<MstTypeAccountsData> GetBarcodePanelTypeList()
        {
            List<MstTypeAccountsData> mstBarCodePanelTypeList = new List<MstTypeAccountsData>();
            // Each enum value becomes one item, with the value's integer as its Id and text from
            // LoginUserSession.GetEnumDescription. Items follow the order Enum.GetValues returns,
            // so index 0 is the fallback selection.
            foreach (BarcodePanelTypeId paneltype in Enum.GetValues(typeof(BarcodePanelTypeId)))
            {
                int paneltypeId = Convert.ToInt32(paneltype);
                MstTypeAccountsData panelTypeData = new MstTypeAccountsData(paneltypeId, LoginUserSession.GetEnumDescription(paneltype));
                mstBarCodePanelTypeList.Add(panelTypeData);
            }
            return mstBarCodePanelTypeList;
        }
        void txtNoOfPrints_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNoOfPrints.SelectAll();
        }
        string GetBarcodePanelType()
        {
            // Returned when the query gives an empty result or the result has no
            // BarcodePanelTypeId attribute.
            string panelTypeId = "0";
            XElement getemailformat = new XElement("GetEmailFormatData");
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_Get.ToString(),
                getemailformat, TransType.LoadEmailFormatData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // If a non-empty result is not well-formed XML, XElement.Parse throws; because
                // this runs from the constructor, creating the panel then fails.
                XElement xdoc = XElement.Parse(result);
                if (xdoc != null)
                {
                    if (xdoc.Attribute("BarcodePanelTypeId") != null)
                    {
                        panelTypeId = xdoc.Attribute("BarcodePanelTypeId").Value;
                    }
                }

            }
            return panelTypeId;
        }
        void SetBarcodePanelType()
        {
            string panelTypeId = GetBarcodePanelType();
            // Matches by comparing each Id's string form with the returned text. For example, "2"
            // picks the item with Id 2, and the default "0" picks an enum value of 0 if one
            // exists.
            List<MstTypeAccountsData> panelTypeSelected = panelTypeList.Where(x => x.Id.ToString().Equals(panelTypeId)).ToList();
            if (panelTypeSelected != null && panelTypeSelected.Count > 0)
            {
                comboBarcodePanel.SelectedItem = panelTypeSelected[0];
            }
            else
            {
                // When nothing matches, including a missing or unknown stored id, the first panel
                // type is selected.
                comboBarcodePanel.SelectedIndex = 0;
            }
        }
      
        private void chbxIsManualBarcodePrint_Unchecked(object sender, RoutedEventArgs e)
        {
            isChecked = false;
        }

        private void chbxIsManualBarcodePrint_Checked(object sender, RoutedEventArgs e)
        {
            isChecked = true;
        }
    }
}

/*
 * A print-options panel that collects a number of prints, a barcode panel type and a flag for also
 * printing manual barcodes. The constructor builds the controls, then preselects the panel type
 * from a database setting. The combo lists one entry per BarcodePanelTypeId enum value. Callers
 * read the results from the public fields txtNoOfPrints, comboBarcodePanel and isChecked, and
 * isChecked is kept in step with the checkbox by its event handlers.
 */
using BribeVo.BarcodePrinting;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace BribeVo.BarcodePrinting
{
    public class FNoOfPrintsWindowNew : UserControl
    {
        public bool NoOfPrintsClicked;
        public TextBox txtNoOfPrints;
        public StackPanel spIsManualBarcodePrint;
        /// <summary>
        /// Mirrors the manual-barcode checkbox; it is false until the box is first checked.
        /// </summary>
        public bool isChecked = false;
        public ComboBox comboBarcodePanel;
        /// <summary>
        /// Filled by MainGrid and then searched by SetBarcodePanelType, so it stays empty until
        /// MainGrid has run.
        /// </summary>
        private List<MstTypeAccountsData> panelTypeList = new List<MstTypeAccountsData>();

        public FNoOfPrintsWindowNew()
        {
            NoOfPrintsClicked = false;
            Grid grid = MainGrid();

            // SetBarcodePanelType must run after MainGrid, because it uses the combo and the panel
            // list that MainGrid creates.
            this.AddChild(grid);
            SetBarcodePanelType();
        }
        public Grid MainGrid()
        {
            StackPanel spNoOfPrints = new StackPanel();
            spNoOfPrints.Margin = new Thickness(80, 20, 10, 5);
            spNoOfPrints.Orientation = Orientation.Horizontal;

            TextBlock txtBlkNoOfPrints = new TextBlock();
            txtBlkNoOfPrints.Height = 25;
            txtBlkNoOfPrints.Width = 80;
            txtBlkNoOfPrints.Text = "No of Prints";
            txtNoOfPrints = new TextBox();
            // The box starts at "1" and this control does no checking of what the user types;
            // converting and validating the text is left to the caller.
            txtNoOfPrints.Text = "1";
            txtNoOfPrints.TextAlignment = TextAlignment.Right;
            txtNoOfPrints.Height = 25;
            txtNoOfPrints.Width = 40;
            spNoOfPrints.Children.Add(txtBlkNoOfPrints);
            spNoOfPrints.Children.Add(txtNoOfPrints);

            StackPanel spPanelType = new StackPanel();
            // All three panels sit in the grid's single cell, so the offset top margins (20, -40,
            // -80) are what move the rows apart vertically.
            spPanelType.Margin = new Thickness(80, -40, 10, 5);
            spPanelType.Orientation = Orientation.Horizontal;

            TextBlock txtBlkPanelType = new TextBlock();
            txtBlkPanelType.Height = 25;
            txtBlkPanelType.Width = 80;
            txtBlkPanelType.Text = "Panel Type";
            comboBarcodePanel = new ComboBox();
            panelTypeList = GetBarcodePanelTypeList();
            comboBarcodePanel.DisplayMemberPath = "Name";
            comboBarcodePanel.ItemsSource = panelTypeList;

            spPanelType.Children.Add(txtBlkPanelType);
            spPanelType.Children.Add(comboBarcodePanel);

            spPanelType.Height = 25;


            spIsManualBarcodePrint = new StackPanel();
            spIsManualBarcodePrint.Margin = new Thickness(80, -80, 10, 5);
            spIsManualBarcodePrint.Orientation = Orientation.Horizontal;
            CheckBox chbx = new CheckBox();
            chbx.Checked += new RoutedEventHandler(chbxIsManualBarcodePrint_Checked);
            chbx.Unchecked += new RoutedEventHandler(chbxIsManualBarcodePrint_Unchecked);
            chbx.Content = "Print Manual Barcodes Also";
            spIsManualBarcodePrint.Children.Add(chbx);
            spIsManualBarcodePrint.Height = 22;

            Grid grid = new Grid();
            grid.Children.Add(spIsManualBarcodePrint);
            grid.Children.Add(spPanelType);
            grid.Children.Add(spNoOfPrints);
            // Selecting all text on focus means that typing replaces the default "1" instead of
            // adding to it.
            txtNoOfPrints.GotFocus += new RoutedEventHandler(txtNoOfPrints_GotFocus);

            return grid;
        }
        private void SetBarcodePanelType()
        {
            string panelTypeId = GetBarcodePanelType();
            // The match compares text, so a stored value of "2" selects the entry whose Id is 2.
            List<MstTypeAccountsData> accountList = panelTypeList.Where(x => x.Id.ToString().Equals(panelTypeId)).ToList();
            if (accountList !=null && accountList.Count > 0)
            {
                comboBarcodePanel.SelectedItem = accountList[0];
            }
            else
            {
                // When nothing matches, including the default "0" when no enum value equals 0, the
                // first enum entry is selected.
                comboBarcodePanel.SelectedIndex = 0;
            }
        }
        private string GetBarcodePanelType()
        {
            // This value is returned when the query gives an empty result or the root element has
            // no BarcodePanelTypeId attribute.
            string barcodePanelTypeId = "0";
            DataConnHelper dataConn = new DataConnHelper();
            XElement xElem = new XElement("GetEmailFormatData");
            // Sends an empty GetEmailFormatData request element and reads the panel type from the
            // general-format settings returned.
            string result = dataConn.GetResultFromDataBase(SPName.MS_GEN_FORMAT.ToString(), xElem, TransType.MST_GEN_FORMAT.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // If the result is not well-formed XML, Parse throws, and the exception propagates
                // up through the constructor.
                XElement xRes = XElement.Parse(result);
                if (xRes != null)
                {
                    if (xRes.Attribute("BarcodePanelTypeId") != null)
                    {
                        barcodePanelTypeId = xRes.Attribute("BarcodePanelTypeId").Value;
                    }
                }
            }
            return barcodePanelTypeId;
        }
        private List<MstTypeAccountsData> GetBarcodePanelTypeList()
        {
            List<MstTypeAccountsData> panelTypeLst = new List<MstTypeAccountsData>();
            MstTypeAccountsData t;

            // Enum.GetValues returns the values sorted by their numeric value, so the combo lists
            // them in that order, each with its number as Id and its enum description as text.
            foreach (BarcodePanelTypeId level in Enum.GetValues(typeof(BarcodePanelTypeId)))
            {
                int i = Convert.ToInt32(level);
                t = new MstTypeAccountsData(i, LoginUserSession.GetEnumDescription(level));
                panelTypeLst.Add(t);
            }
            return panelTypeLst;
        }

        void chbxIsManualBarcodePrint_Unchecked(object sender, RoutedEventArgs e)
        {
            isChecked = false;
        }

        void chbxIsManualBarcodePrint_Checked(object sender, RoutedEventArgs e)
        {
            isChecked = true;
        }
        /// <summary>
        /// Keeps the count field ready for overtyping every time it takes focus.
        /// </summary>
        void txtNoOfPrints_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtNoOfPrints.SelectAll();
        }
    }
}

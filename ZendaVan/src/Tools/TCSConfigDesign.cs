/*
 * Builds in code the fixed layout of a TCS settings form. It has a toolbar header with Save, Clear
 * and Get buttons, a header with two turnover amounts and two check boxes stored in TCSHeader, and
 * one body grid of dated rates stored in TCSBody. GetSystemDefinedColumns builds a new
 * TransFeaturesData on each call. The only state is the optional IMenuItem: when one is supplied,
 * the body gets a Delete menu entry tied to it, and the parameterless constructor leaves that
 * entry out.
 */
using TalleTor.DataModel;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.Tools
{
    public  class TCSConfigDesign
    {
        /// <summary>
        /// Receives the body's Delete menu item; it stays null when the parameterless constructor
        /// is used, and then no menu item is added.
        /// </summary>
        IMenuItem _iMenuItem;

        public TCSConfigDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }

        public TCSConfigDesign() { }

        /// <summary>
        /// Each Position is computed from the list count just before its Add, so columns are
        /// numbered 1, 2, 3 in the order they are added. Inserting a new Add between two others
        /// shifts the positions of every column after it. Each column's Address is set to the
        /// address of the section that holds it.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData tfd = new TransFeaturesData(0);
       

            // H0 holds the button row, with a maximum height of 50; its buttons carry a tooltip
            // but no caption or table mapping.
            TransHeaderFeaturesData hfd0 = new TransHeaderFeaturesData(0);
            hfd0.MaxHeaderHeight = 50;
            hfd0.address = FTabs.H0.ToString();

            // Count is 0 at this point, so Save gets Position 1, then Clear gets 2 and Get gets 3.
            hfd0.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Save",

                ToolTip = "Save",
                DataType = FDataTypes.Button.ToString(),
                IsHidden = false,
                Width = 50,
                Address = hfd0.address,
                Position = hfd0.headerColsList.Count() + 1
            });
            hfd0.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Clear",

                ToolTip = "Clear",
                DataType = FDataTypes.Button.ToString(),
                IsHidden = false,
                Width = 50,
                Address = hfd0.address,
                Position = hfd0.headerColsList.Count() + 1
            });
            hfd0.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "Get",

                ToolTip = "Get",
                DataType = FDataTypes.Button.ToString(),
                IsHidden = false,
                Width = 50,
                Address = hfd0.address,
                Position = hfd0.headerColsList.Count() + 1
            });

            // H1 is the data header, laid out with one column definition; each field names its
            // TCSHeader table and column through TableName and TableColumnName.
            TransHeaderFeaturesData hfd = new TransHeaderFeaturesData(0);

            hfd.MaxHeaderHeight = 300;
            hfd.GridLength = 60;
            hfd.GBName = FTabs.Header.ToString();
            hfd.ColumnDefinitions = 1;
            hfd.address = FTabs.H1.ToString();

            // IsRequired is set only on the two turnover amounts, and the two check-box fields
            // leave it unset.
            hfd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "LastYearTurnover",
                DataType = FDataTypes.NumericUpDown.ToString(),
                Caption = "Last Year Turnover",
                Width = 120,
                IsRequired = true,
                TableName = "TCSHeader",
                TableColumnName = "LastYearTurnover",
                Position = hfd.headerColsList.Count() + 1,
                Address = hfd.address

            });

            hfd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "PartyTurnoverLimit",
                DataType = FDataTypes.NumericUpDown.ToString(),
                Caption = "Party Turnover Limit",
                Width = 120,
                IsRequired = true,
                TableName = "TCSHeader",
                TableColumnName = "PartyTurnoverLimit",
                Position = hfd.headerColsList.Count() + 1,
                Address = hfd.address
            });

            hfd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "EnableBranchWise",
                ToolTip = "Enable Branch Wise",
                Width = 130,
                DataType = FDataTypes.CheckBox.ToString(),
                Caption = "Enable Branch Wise",
                TableName = "TCSHeader",
                TableColumnName = "EnableBranchWise",
                Address = hfd.address,
                Position = hfd.headerColsList.Count() + 1
            });


            hfd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "CalcTCSOnReceipts",
                ToolTip = "Calc TCS On Receipts",
                Width = 130,
                DataType = FDataTypes.CheckBox.ToString(),
                Caption = "Calc TCS On Receipts",
                TableName = "TCSHeader",
                TableColumnName = "CalcTCSOnReceipts",
                Address = hfd.address,
                Position = hfd.headerColsList.Count() + 1
            });

            // The header sections are added in the order H0, then H1.
            tfd.TransHeaderColsList.Add(hfd0);
            tfd.TransHeaderColsList.Add(hfd);

            // B1 is the only body section, and it is shown on the tab named TCS Rates.
            TransBodyFeaturesData bfd = new TransBodyFeaturesData(0);
            bfd.TabName = "TCS Rates";
            bfd.RequiredFooter = 1;
           
            bfd.address = FTabs.B1.ToString();

            // The Delete entry is added only when an IMenuItem was given, because CustomMenuItem
            // is constructed with it.
            if (_iMenuItem != null)
            {
                bfd._menuItemsList.Add(new CustomMenuItem(_iMenuItem, LandevelMenuItemPages.Delete.ToString())
                {
                    address = bfd.address

                });
            }
            // All three body columns are required and stored in TCSBody: a start date, then two
            // decimal rates, one for parties without PAN or Aadhaar and one for parties with it.
            bfd.bodyColsList.Add(new TransColumnPropertiesData()
            {

                ColumnName = "EffectiveFrom",
                DataType = FDataTypes.DatePicker.ToString(),
                Caption = "Effective From",
                TableName = "TCSBody",
                TableColumnName = "EffectiveFrom",
                IsRequired = true,
                Width = 200,
                Position = bfd.bodyColsList.Count() + 1,
                Address = bfd.address
            });

            bfd.bodyColsList.Add(new TransColumnPropertiesData()
            {

                ColumnName = "WithoutPANorAadhaar",
                DataType = FDataTypes.Decimal.ToString(),
                Width = 150,
                IsRequired = true,
                Caption = "Without PAN/Aadhaar",
                TableName = "TCSBody",
                TableColumnName = "WithoutPANorAadhaar",
                Position = bfd.bodyColsList.Count() + 1,
                Address = bfd.address
            });

            bfd.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = "WithPANorAadhaar",
                DataType = FDataTypes.Decimal.ToString(),
                Width = 150,
                IsRequired = true,
                Caption = "With PAN/Aadhaar",
                TableName = "TCSBody",
                TableColumnName = "WithPANorAadhaar",
                Position = bfd.bodyColsList.Count() + 1,
                Address = bfd.address
            });

            // The returned layout has two header sections and one body section.
            tfd.TransBodyColsList.Add(bfd);



            return tfd;

        }


      

   

       

    }
}

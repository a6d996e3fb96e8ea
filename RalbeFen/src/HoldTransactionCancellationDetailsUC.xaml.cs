/*
 * Shows a list of hold-transaction cancellation rows in a report grid whose columns come either
 * from a saved configuration or from a built-in set of standard columns. The list constructor
 * creates a ConfigurationHelper, reads the user's required columns, builds the grid columns
 * through ApplyingConfiguration and then binds the rows as the grid's ItemsSource.
 * ApplyingConfiguration looks up the "Hold Transaction Details" configuration and merges its Body
 * children with the user's columns. When no configuration is found, it merges them with the Column
 * elements parsed from GetColumnXElementList. The boolean constructor only loads the XAML and sets
 * up neither columns nor data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using PrivoLia;
using TalleTor.Helpers;
using BrivaVio;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

namespace RalbeFen
{
    public partial class HoldTransactionCancellationDetailsUC : UserControl
    {
        #region Instance Declaration

        /// <summary>
        /// Only the list constructor assigns this helper, and ApplyingConfiguration uses it, so
        /// that method needs the list constructor to have run first.
        /// </summary>
        ConfigurationHelper ch = null;

        /// <summary>
        /// Holds the user's required columns, read from GetUserRequiredColumnsList(null). Each call
        /// to GetUserRequiredColumnsWithDefaultColumns passes this list together with either the
        /// configured columns or the standard ones.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Set to the configuration's Body element once ApplyingConfiguration finds one. It stays
        /// null when there is no configuration and the standard columns are used.
        /// </summary>
        XElement configColumnsListXEle;

        #endregion
        
        #region Constructor

        public HoldTransactionCancellationDetailsUC(List<HoldTransactionCancellationData> filterList)
        {
            InitializeComponent();

            ch = new GarlaRex.Helpers.ConfigurationHelper();
            // The required columns are read before ApplyingConfiguration because that method
            // passes userRequiredColumnsList into both of its merge calls.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(null);
            ApplyingConfiguration();
            // The rows are bound only after the columns have been added, so the grid already has
            // its column set when filterList is assigned.
            dynamicReport.dgReport.ItemsSource = filterList;
        }
        #endregion

        #region Application Configuration

        void ApplyingConfiguration()
        {
            // The configuration is looked up by the fixed window name, so only configuration
            // stored under that name affects this grid.
            XElement applyingConfigurationXEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Hold Transaction Details");
            // A missing configuration, or one with no child elements, falls through to the
            // built-in standard columns. A configuration that has children but no Body child adds
            // no columns at all.
            if (applyingConfigurationXEle != null && applyingConfigurationXEle.HasElements)
            {
                foreach (XElement XE in applyingConfigurationXEle.Elements())
                {
                    if (XE.Name.ToString().Equals("Body"))
                    {
                        // Element("Body") returns the first Body child. If there are several Body
                        // children, each match in the loop applies that same first one again.
                        XElement bodyXML = applyingConfigurationXEle.Element("Body");
                        configColumnsListXEle = bodyXML;
                        // A Body with no child elements adds no columns and does not fall back to
                        // the standard set.
                        if (bodyXML != null && bodyXML.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, bodyXML.Elements().ToList()));
                        }
                    }
                }
            }
            else
            {
                // GetColumnXElementList returns the ReportConfigurationData root. The first
                // Elements() yields StandardColumns, and the second yields its 24 Column elements,
                // which are merged with the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }
        #endregion

        #region Constructor For Configuration & Xml

        // Call For Configuration
        public HoldTransactionCancellationDetailsUC(bool forConfiguration)
        {
            // Only the XAML is loaded here. The flag is not read, and no helper, columns or rows
            // are set, so GetColumnXElementList is the member that stays usable on such an
            // instance.
            InitializeComponent();
        
        }

        // Standard Columns
        public XElement GetColumnXElementList()
        {
            // Builds 24 Column elements numbered by RNo from 1 to 24. Only Product, Unit and
            // FreeUnit get a TypeId, which is the integer value of a MstTypeId member concatenated
            // into the text. Total is 1 for Qty, QtyInBase, FreeQty, Gross, Disc, VAT, ST and CST.
            // Net has Total 0 but GroupSum and TotalSum 1. The Environment.NewLine inside the
            // markup is only whitespace between elements and does not change the parsed result.
            string xmlString =
            "<ReportConfigurationData> <StandardColumns> " + Environment.NewLine +
            "<Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.ProductId).ToString() + "'/>" +
            "<Column RNo='2' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='3' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.UnitId).ToString() + "'/>" +
            "<Column RNo='4' Binding='CF' ColumnName='CF' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

            "<Column RNo='5' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +

            "<Column RNo='6' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='7' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

            "<Column RNo='8' Binding='FreeUnit' ColumnName='Free Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.UnitId).ToString() + "'/>" +
            "<Column RNo='9' Binding='FreeCF' ColumnName='Free CF' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='10' Binding='FreeQty' ColumnName='Free Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

            "<Column RNo='11' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='12' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='13' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

            "<Column RNo='14' Binding='DiscRate' ColumnName='DiscRate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total = '0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

            "<Column RNo='15' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='16' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='17' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='18' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='19' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='20' Binding='CSTRate' ColumnName='IGST Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='21' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

            "<Column RNo='22' Binding='Net' ColumnName='Net' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

            "<Column RNo='23' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text'  Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='24' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "</StandardColumns></ReportConfigurationData>";

            // A new tree is parsed on every call, so callers can change the returned elements
            // without affecting later calls. If the markup were malformed, Parse would throw an
            // XmlException.
            return XElement.Parse(xmlString); 
        }

        #endregion


    }
}

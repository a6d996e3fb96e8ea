/*
 * Shows a bill-of-materials breakdown for one product in a dynamic report grid. The constructor
 * first sets up the grid columns by merging the user's saved column choices with a set of standard
 * columns defined inline. It then runs one database query and binds the resulting rows. The query
 * input is an XML document carrying the product, date and selected branches, sent to a stored
 * procedure as a select. The returned XML is turned into row objects by the report view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using System;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BOMDetails.xaml
    /// </summary>
    public partial class BOMDetails : UserControl
    {
        private MSGHelper msh;
        private DynamicRestaurantReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; each successful query replaces the whole list rather
        /// than appending to it.
        /// </summary>
        List<DynamicRestaurantReportData> classList;
        public bool Okclicked = false;
        List<XElement> userRequiredColumnsList;
        private XElement configColumnsListXEle;
        private List<ReportSelectionCommonMstData> _selBranchList;
        private XElement FormulaEle;
        private DataConnHelper dch;
        private ConfigurationHelper ch;

        public BOMDetails(DynamicRestaurantReportData data, List<ReportSelectionCommonMstData> selBranchList)
        {
            InitializeComponent();
            _viewModel = new DynamicRestaurantReportViewModel();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            classList = new List<DynamicRestaurantReportData>();
            _selBranchList = selBranchList;
            // Null is passed as the argument; the returned list holds the user's column choices,
            // which ApplyingConfiguration merges with the standard columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(null);
            // Runs before BOMDetailsData so the grid already has its columns when rows are bound.
            ApplyingConfiguration();
            BOMDetailsData(data);
        }

        private void ApplyingConfiguration()
        {
            // Elements().Elements() walks from the root through StandardColumns to each Column, so
            // the merge receives the seven Column elements rather than their container.
            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
        }

        public XElement GetColumnXElementList()
        {
            // Seven columns: the three text columns (Category, Ingredients, Unit) have every total
            // flag at 0 and PivotType 2, while the four Qty and Amount columns set Total, GroupSum
            // and TotalSum to 1 and use PivotType 3. Binding and ColumnName differ for two of
            // them, BOMQty/BOM Qty and Gross/Value.
            string columnResult = " <ReportConfigurationData> <StandardColumns><Column RNo='1' Binding='Category' ColumnName='Category' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Ingredients' ColumnName='Ingredients' Caption='' DataType='Text'  Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='BOMQty' ColumnName='BOM Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='5' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='6' Binding='Rate' ColumnName='Rate' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='7' Binding='Gross' ColumnName='Value' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(columnResult);
        }

        private void BOMDetailsData(DynamicRestaurantReportData data)
        {
            XElement getInputXElement = new XElement("ReportData");
            // With no selected branches the request stays a bare ReportData element, but the
            // stored procedure is still called below.
            if (_selBranchList != null && _selBranchList.Count > 0)
            {
                // Qty is fixed at 1, and FromDate is filled from the row's ToDateAsyyyyMMdd value.
                XElement getXOptionXEle = new XElement("Option", new XAttribute("FromDate", data.ToDateAsyyyyMMdd), new XAttribute("Qty", 1), new XAttribute("ProductId", data.ProductId));
                getInputXElement.Add(getXOptionXEle);
                // Adds one OptionsData element per selected branch, so two branches give two
                // sibling elements under ReportData.
                foreach (CommonMstData data1 in _selBranchList)
                {
                    XElement optionsXEle = new XElement("OptionsData", new XAttribute("BranchId", data1.Id));
                    getInputXElement.Add(optionsXEle);
                }
                // Four MenuItemData entries name the ingredients, units, BOM and BOM lines menu
                // items, each sent as the enum's integer value.
                getInputXElement.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.IngredientsMst))));
                getInputXElement.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductUnits))));
                getInputXElement.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductBOM))));
                getInputXElement.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductBOMLines))));
            }
            string result = dch.GetResultFromDataBase(SPName.BOMDetailsReportData.ToString(), getInputXElement, TransType.Select.ToString());
            // A null or empty result leaves the grid's existing ItemsSource untouched.
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXEle = XElement.Parse(result);
                List<DynamicRestaurantReportData> Getsres = _viewModel.GetReportDataList(resultXEle, FormulaEle);
                classList = Getsres;
                // Clearing ItemsSource before reassigning it makes the grid drop its old binding
                // and rebuild from the new list.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
            }
        }
    }
}

/*
 * Shows product master data in a report grid whose columns come from a fixed XML layout, with
 * per-column text filters applied on Enter. The View button fetches rows through a stored
 * procedure and stores the unfiltered result in the view model's _reportDataSource. GetFilterList
 * then narrows that result by every entry in filterDict into classList. classList is what the
 * grid, the row count, printing, export and email all use. View must run before filtering has any
 * rows, and ClearReportData replaces the view model, which drops the fetched rows.
 */
using PrivoLia.MastersModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductSearchUC.xaml
    /// </summary>
    public partial class ProductSearchUC : UserControl, IReport
    {
        #region Page level variables

        /// <summary>
        /// The menu item id is copied into _menuItemId for the print helpers, and its MenuItemName
        /// titles exported and emailed reports.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        int _menuItemId;
        XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// _reportDataSource holds the last unfiltered fetch, while _summaryData and
        /// _summaryDataSource feed the options panel, footer and empty grid; ClearReportData
        /// replaces the whole object.
        /// </summary>
        ProductsMasterReportDataViewModel _viewModel = null;
        /// <summary>
        /// Maps a column DesignName to its lowercased filter text; entries accumulate, so filters
        /// on several columns combine.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// With no filters this is the same list object as _reportDataSource, not a copy.
        /// </summary>
        List<ProductsMasterReportData> classList;
        MSGHelper msh;
        /// <summary>
        /// Grouping only runs when both lists exist and valuesList has entries.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        List<ReportConfigConditionsData> conditionsList;
        ConfigurationHelper ch;
        /// <summary>
        /// Layout captured at construction; printing compares it with a fresh parse to build the
        /// visible column list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;

        #endregion
        /// <summary>
        /// Helpers are created before ApplyingConfiguration so the columns exist before any
        /// ItemsSource is bound.
        /// </summary>
        public ProductSearchUC()
        {
            InitializeComponent();
            //Page Level Vars
            _fmData = new LandevelMenuItemData();
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductsMasterReportDataViewModel();
            classList = new List<ProductsMasterReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            //Page Level Methods
            ApplyingConfiguration();

            //Page Control Event Bindings
            spOptions.DataContext = _viewModel._summaryData;
            // Grid and footer start on the same summary source until View supplies rows.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgReport.LoadingRow += dgReport_LoadingRow;
            dynamicReport.dgReport.PreviewKeyUp += dgReport_PreviewKeyUp;
        }

        #region Grid Events
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// On Enter the column comes from the shared filter text box's Tag, if any. The search only
        /// runs while enterKeyChecked is set, and the flag is then reset so a later Enter needs it
        /// set again.
        /// </summary>
        void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew col = null;
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        col = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }

                if (DynamicReportDataGrid.enterKeyChecked == true)
                {
                    DoSearch(col);
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// With no column the filter is stored under the empty-string key. An empty value removes
        /// the entry, and removing a key that is absent changes nothing.
        /// </summary>
        void DoSearch(ReportDataGridTextColumnNew col)
        {
            string header = string.Empty;
            if (col != null)
            {
                header = col.DesignName;
            }
            string value = DynamicReportDataGrid.textBoxtest.ToLower();

            if (!string.IsNullOrEmpty(value))
            {
                //filter with key and value
                if (filterDict.ContainsKey(header))
                {
                    filterDict[header] = value;
                }
                else
                {
                    filterDict.Add(header, value);
                }
            }
            else
            {
                filterDict.Remove(header);
            }
            if (_viewModel != null)
            {
                //filter the source with dictionary values
                classList = GetFilterList();
                dynamicReport.dgReport.ItemsSource = classList;
                // The count uses classList, so it shows 0 even when a placeholder row follows.
                ch.TotalRowCountUpdation(this.dynamicReport, classList.Count);
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
        }

        #endregion

        #region Methods
        void ApplyingConfiguration()
        {
            configColumnsListXEle = GetColumnXElementList();
            dynamicReport.AddDataGridColumns((GetColumnXElementList()));
        }
        /// <summary>
        /// Each key narrows the previous pass's output. For example, filters on Brand and Category
        /// keep only rows matching both. With no keys the source list itself is returned.
        /// </summary>
        List<ProductsMasterReportData> GetFilterList()
        {
            List<ProductsMasterReportData> newData = _viewModel._reportDataSource;
            ReportFilterHelper rh = new ReportFilterHelper();
            string filter = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (var item in filterDict.Keys)
                {
                    string key = item.ToString();
                    // The whole dictionary is passed along with the current key, and the helper
                    // looks up that key's value.
                    newData = rh.GetAdvancedReportFilterList(dynamicReport.dgReport, newData, key, filterDict).Cast<ProductsMasterReportData>().ToList();
                }
            }
            return newData;
        }
        public XElement GetColumnXElementList()
        {
            // Eleven columns, RNo 0 to 10, all Text, none hidden or totalled; Binding links each
            // to a data field and ColumnName supplies the header.
            String PatientXele = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='1' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='4' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='5' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='6' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='7' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' /><Column RNo='8' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' /><Column RNo='9' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' /><Column RNo='10' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /> </StandardColumns></ReportConfigurationData>  ";

            // Each call parses again, so each caller gets its own XElement tree.
            return XElement.Parse(PatientXele);
        }

        #endregion

        #region Events
        //Clear the data
        void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            // Replacing the dictionary makes GetFilterList return the full fetched list unchanged.
            DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            classList = GetFilterList();

            if (classList.Count > 0)
            {
                dynamicReport.dgReport.ItemsSource = classList;
                dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
                ch.TotalRowCountUpdation(this.dynamicReport, classList.Count);
            }
            else
            {
                // No fetched rows to show, so the grid, footer and count are reset.
                ClearReportData();
            }
        }

        void btnView_Click(object sender, RoutedEventArgs e)
        {
            // The filter XML comes from the view model for the product master type and is sent to
            // the stored procedure.
            XElement FilterXML = _viewModel.GetReportFilterXElement((int)MstTypeId.Product);
            string FilterMessage = string.Empty;

            var resultList = dch.GetReportDataList(SPName.LandevelPr_GetProductMasterIndexReportData.ToString(), FilterXML, TransType.MstProduct.ToString(), new ProductsMasterReportData()).Cast<ProductsMasterReportData>().ToList();
            if (resultList != null && resultList.Count > 0)
            {
                // Conditions are applied before grouping, so grouping only sees rows that passed
                // them.
                if (conditionsList.Count > 0)
                {
                    resultList = gbh.GetConditionsDataList(resultList, conditionsList).Cast<ProductsMasterReportData>().ToList();
                }
                if (keysList != null && valuesList != null)
                {
                    if (valuesList.Count > 0)
                    {
                        resultList = gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, keysList, valuesList, new ProductsMasterReportData()).Cast<ProductsMasterReportData>().ToList();
                    }
                }
                // The unfiltered result is stored, and any column filters already typed are
                // applied again, so they persist across View clicks.
                _viewModel._reportDataSource = resultList;
                classList = GetFilterList();

                dynamicReport.dgReport.ItemsSource = classList;
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {
                // An empty fetch resets everything, including the previous result.
                ClearReportData();
            }

            // The count runs in both branches, and after ClearReportData it is 0 because classList
            // was emptied.
            ch.TotalRowCountUpdation(this.dynamicReport, classList.Count);

        }
        #endregion

        #region IReportProperties
        public int ReportID { get; set; }
        public int ReportOptions()
        {
            return (int)MenuCreationOptions.Reports;
        }
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Blank data instances act as the header, body and summary templates in T1 mode.
            NewPrintDesignHelper newPdh = new NewPrintDesignHelper(_menuItemId, PrintMode.T1.ToString());
            newPdh.PrintDesignProcess(new ProductsMasterReportData(), new ProductsMasterReportData(), new ProductsMasterReportData(), PrintMode.T1.ToString());
        }
        public bool PrintReport()
        {
            bool returnValue = false;
            returnValue = PrintMechanism();
            return returnValue;
        }
        /// <summary>
        /// Returns false and shows a message when no filtered rows exist; otherwise the print
        /// helper's result is returned.
        /// </summary>
        bool PrintMechanism()
        {
            bool retValue = false;
            NewPrintHelper newPh = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from comparing the layout captured at construction with a
                // fresh parse.
                List<ReportColumnsData> mcdList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                retValue = newPh.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, mcdList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return retValue;
        }

        public string ExportReport()
        {
            // Export and email use the filtered classList, so they match what the grid shows.
            return ch.ExportReportWithHeaderandSummaryForListingReport(this.dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReports(_menuItemId, dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            Helpers.ConfigHelperForTrans cfh = new Helpers.ConfigHelperForTrans();
            // Returns true whatever the layout helper does.
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            ClearReportData();
        }
        /// <summary>
        /// A new view model is created and rebound. The grid's ItemsSource is cleared before it is
        /// pointed at the new summary source.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new ProductsMasterReportDataViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            // With no filters, classList is the old _reportDataSource, so this also empties that
            // list; the old view model has already been replaced.
            classList.Clear();
            ch.TotalRowCountUpdation(this.dynamicReport, classList.Count);
        }

        void TotalRowCountUpdation()
        {
            dynamicReport.lblTotalRowsCount.Content = classList.Count;
        }

        /// <summary>
        /// The grid shows one blank row instead of none, while classList stays empty so counts and
        /// printing still see zero rows.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductsMasterReportData> NewRowdgReport = new List<ProductsMasterReportData>();
            NewRowdgReport.Add(new ProductsMasterReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = NewRowdgReport;
        }
        /// <summary>
        /// Reports success without doing any work.
        /// </summary>
        public bool AdvPrintReport()
        {
            return true;
        }
        #endregion
    }

}

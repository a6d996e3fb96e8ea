/*
 * Builds a WPF stock ledger report for inventory products, filtered by a date range, by one of
 * branch, location or storage bin, and by product. The constructor fills the check-box combos and
 * reads the saved column, formula, group-by and condition settings to build the grid columns. On
 * View, btnViewClick checks the selections and GetResultsFromDataBase sends them as XML to a
 * stored procedure. CalculationForBalanceQuantity then turns the rows into a running balance for
 * each product, before conditions, group-by and formulas are applied. The sel* lists are filled in
 * btnViewClick and read by GetResultsFromDataBase, so the query only works after that step. The
 * IReport members pass the grid, summary data and column XML to helper classes for printing,
 * export, email, pivot and chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Xml.Linq;

using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;

using RalbeFen.Reports;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using TalleTor.Helpers;

using ValdaVio;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StockLedgerWithAllProductsUC.xaml
    /// </summary>
    public partial class StockLedgerWithAllProductsUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened for; it is passed to the configuration, pivot, chart
        /// and print helpers, and its MenuItemId selects the saved settings.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ConfigurationHelper ch;
        TrailVersionHelper tvh;
        DataConnHelper dch;

        /// <summary>
        /// Holds the columns that carry a ColumnColor or RowColor element. ApplyingConfiguration
        /// replaces it with a fresh "Columns" element, and btnView_Click passes it to
        /// AssignCellStyle before each query.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// The saved StandardColumns element, or null when no configuration exists; print methods
        /// receive it alongside the default column list.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Saved FormulaColumn element. When it is non-null, each displayed row is passed through
        /// GetFormulaXeleData, and it is also handed to the print, export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle;


        /// <summary>
        /// Group-by keys and values read from GroupByData. Grouping runs only when valuesList has
        /// at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Saved filter conditions. Starts empty so the Count checks in btnViewClick are safe when
        /// no Conditions element exists.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        ReportConfigGroupByHelper gbh;

        StockLedgerViewModel _viewModel;

        /// <summary>
        /// Rows currently bound to the grid; ClearReportData empties it.
        /// </summary>
        List<StockLedgerData> classList;

        /// <summary>
        /// Columns the user chose to show; they are merged with the standard or default column list
        /// every time grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        Dictionary<string, string> filterDict;

        /// <summary>
        /// Product combo source. Index 0 is the "All" entry with Id 0, which GetResultsFromDataBase
        /// treats as "no product filter". comboParty_MouseMove may replace this reference with
        /// whatever list the sender combo holds.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxProductsList;

        /// <summary>
        /// Snapshots of the checked entries, taken in btnViewClick and then read by
        /// GetResultsFromDataBase.
        /// </summary>
        List<ReportSelectionCommonMstData> selBranchList;
        List<ReportSelectionCommonMstData> selLocationList;
        List<ReportSelectionCommonMstData> selBinList;
        List<ReportSelectionCommonMstData> selProductsList;

        ResourceDictionary MyStyle;

        ListHelper lh;

        MSGHelper msh;

        /// <summary>
        /// Order matters here: the helpers and view model must exist before the combos are filled.
        /// userRequiredColumnsList must be loaded before ApplyingConfiguration builds the columns,
        /// and this.Tag is assigned only after ApplyingConfiguration, so it holds the replaced
        /// "Columns" element rather than the initial one.
        /// </summary>
        public StockLedgerWithAllProductsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            MyStyle = new ResourceDictionary();
            // Loads the shared DevExpress cell style dictionary so the grid rows can use its
            // DataGridRowBoldStyle.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];

            _fmData = fmData;

            _menuItemId = _fmData.MenuItemId;

            ch = new ConfigurationHelper();

            tvh = new TrailVersionHelper();

            dch = new DataConnHelper();

            keysList = new List<string>();
            valuesList = new List<string>();

            gbh = new ReportConfigGroupByHelper();

            conditionsList = new List<ReportConfigConditionsData>();

            filterDict = new Dictionary<string, string>();

            _viewModel = new StockLedgerViewModel();
            classList = new List<StockLedgerData>();

            lh = new ListHelper();

            msh = new MSGHelper();

            // The options panel binds to the summary data, so the date pickers, radio flags and
            // product label edit _viewModel._summaryData directly.
            spOptions.DataContext = _viewModel._summaryData;

            // Each of the three filter combos follows the same pattern: load the master list, wrap
            // it as selectable entries, then bind the combo. ClearReportData repeats these steps
            // to reset the selections.
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            _viewModel.LocationList = new ListHelper().GetCommonMstDataList(MstTypeId.LocationMst);
            _viewModel.ComboCheckBoxLocationList = _viewModel.GetComboCheckBoxLocationList();
            comboLocation.ItemsSource = _viewModel.ComboCheckBoxLocationList;

            _viewModel.StorageBinList = new ListHelper().GetCommonMstDataList(MstTypeId.StorageBin);
            _viewModel.ComboCheckBoxStorageBinhList = _viewModel.GetComboCheckBoxStorageBinList();
            comboStorageBin.ItemsSource = _viewModel.ComboCheckBoxStorageBinhList;

            ComboCheckBoxProductsList = GetComboCheckBoxProductsList();
            comboProduct.ItemsSource = ComboCheckBoxProductsList;

            // Must run before ApplyingConfiguration, which merges these columns into the grid
            // columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            // Clears the product text when no product is set, so the combo does not keep showing
            // leftover typed text.
            comboProduct.LostFocus += comboProduct_LostFocus;

            Loaded += StockLedgerWithAllProductsUC_Loaded;

            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;

            // Negative margins pull the radio buttons and the label/combo pairs together so the
            // options fit in the fixed 40-pixel panel.
            radiobtnBranch.Margin = new Thickness(0, -10, 0, 5);
            radiobtnLocation.Margin = new Thickness(0, -10, 0, 5);
            radiobtnStorageBin.Margin = new Thickness(0, -10, 0, 0);

            lblBranch.Margin = new Thickness(-300, 0, 0, 0);
            comboBranch.Margin = new Thickness(-100, 0, 0, 0);

            lblLocation.Margin = new Thickness(-300, 0, 0, 0);
            comboLocation.Margin = new Thickness(-100, 0, 0, 0);

            lblStorageBin.Margin = new Thickness(-300, 0, 0, 0);
            comboStorageBin.Margin = new Thickness(-100, 0, 0, 0);

            spOptions.Height = 40;
        }

        public StockLedgerWithAllProductsUC()
        {
        }

        /// <summary>
        /// Focus setup is deferred to Loaded so it runs once the options panel is in the visual
        /// tree.
        /// </summary>
        private void StockLedgerWithAllProductsUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Builds the product choices with "All" (Id 0) first, followed by every product in
        /// ProductsListOnlyInventory in the order that list gives. GetResultsFromDataBase detects
        /// "All" by checking for Id 0.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductsList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            list.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in _viewModel.ProductsListOnlyInventory)
            {
                ReportSelectionCommonMstData objSelectionCommonMstData = new ReportSelectionCommonMstData(data.Id, data.Name);
                list.Add(objSelectionCommonMstData);
            }

            return list;
        }

        void comboProduct_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.Product == null)
            {
                comboProduct.Text = string.Empty;
            }
        }
        #region Applying Configuration
        /// <summary>
        /// Reads the saved report configuration and sends each known child element to its handler.
        /// StandardColumns builds the grid columns and collects the coloured columns, FormulaColumn
        /// stores the formulas, GroupByData fills the key and value lists, and Conditions fills the
        /// filter list. If there is no configuration, or it has no children, the default columns
        /// from GetColumnXElementList are used.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);


            // Replaced on every call, so colour columns from an earlier configuration read do not
            // carry over.
            colorsColumnXEle = new XElement("Columns");

            if (configDataXEle != null && configDataXEle.HasElements)
            {
                foreach (XElement configXEle in configDataXEle.Elements())
                {
                    if (configXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardXEle = configDataXEle.Element("StandardColumns");
                        configColumnsListXEle = standardXEle;

                        if (standardXEle != null && standardXEle.HasElements)
                        {
                            // Merges the user-required columns with the saved columns before the
                            // grid builds them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardXEle.Elements().ToList()));

                            foreach (XElement xEle in standardXEle.Elements())
                            {
                                // Only columns that define a column or row colour are copied, so
                                // AssignCellStyle styles just those.
                                if ((xEle.Element("ColumnColor") != null || xEle.Element("RowColor") != null) && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in column
                            // set. Elements().Elements() steps down from the root through
                            // StandardColumns to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = configDataXEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (configXEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupxele in configXEle.Elements())
                        {
                            if (groupxele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Only the first two child names are recognised; any other group
                                // child is ignored.
                                keysList = gbh.GetKeysList(groupxele);

                            }
                            else if (groupxele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupxele);
                            }
                        }
                    }
                    else if (configXEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configXEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the built-in column layout: 29 Column elements numbered RNo 0 to 28, each with a
        /// binding, caption, width and visibility. Numeric figures bind to the *Str string
        /// properties, which btnViewClick and CalculationForBalanceQuantity fill. The six received,
        /// issued, total and balance columns have Total='1'. TypeId attributes are taken from
        /// MstTypeId enum values. Each call parses a new tree, so callers can change the result
        /// without affecting each other.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = "<ReportConfigurationData> <StandardColumns>"
                                      + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />"
                                      + "<Column RNo='1' Binding='OpeningQtyStr' ColumnName='Opening Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' />"
                                      + "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                      + "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                      + "<Column RNo='7' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VouchersType).ToString() + "' />"
                                      + "<Column RNo='8' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='9' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchMst).ToString() + "' />"
                                      + "<Column RNo='10' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='11' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/>"
                                      + "<Column RNo='12' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "' />"
                                      + "<Column RNo='13' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
                                      + "<Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
                                      + "<Column RNo='15' Binding='ProductName' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId='" + Convert.ToInt32(MstTypeId.ProductMst).ToString() + "' />"
                                      + "<Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId='" + Convert.ToInt32(MstTypeId.ProductMst).ToString() + "' />"
                                      + "<Column RNo='17' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='18' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                      + "<Column RNo='19' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='20' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                      + "<Column RNo='21' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
                                      + "<Column RNo='22' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
                                      + "<Column RNo='23' Binding='ReceivedQtyStr' ColumnName='Received Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />"
                                      + "<Column RNo='24' Binding='ReceivedValueStr' ColumnName='Received Value' Caption='' DataType='Text' Width='120' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />"
                                      + "<Column RNo='25' Binding='TotalQtyStr' ColumnName='Total Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />"
                                      + "<Column RNo='26' Binding='IssuedQtyStr' ColumnName='Issued Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />"
                                      + "<Column RNo='27' Binding='IssuedValueStr' ColumnName='Issued Value' Caption='' DataType='Text' Width='120' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'  />"
                                      + "<Column RNo='28' Binding='BalanceQtyStr' ColumnName='Balance Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />"
                                      + "</StandardColumns></ReportConfigurationData> ";

            return XElement.Parse(xml);
        }
        #endregion

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is loaded, using the colour columns
            // collected by ApplyingConfiguration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            btnViewClick();
        }

        /// <summary>
        /// Runs the whole view flow. It checks that both dates are set, snapshots the checked
        /// entries in every combo, and requires at least one product plus at least one branch,
        /// location or bin entry. It then queries, formats and balances the rows, applies
        /// conditions, group-by and formulas, and binds the result. When the query returns nothing,
        /// the report is reset through ClearReportData. When a check fails, a warning names the
        /// missing input.
        /// </summary>
        private void btnViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // These snapshots must be taken before GetResultsFromDataBase, which reads them.
                selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                selLocationList = _viewModel.ComboCheckBoxLocationList.Where(x => x.Selected).ToList();
                selBinList = _viewModel.ComboCheckBoxStorageBinhList.Where(x => x.Selected).ToList();
                selProductsList = ComboCheckBoxProductsList.Where(x => x.Selected).ToList();

                if (((selBranchList != null && selBranchList.Count > 0) || (selLocationList != null && selLocationList.Count > 0) || (selBinList != null && selBinList.Count > 0)) && selProductsList != null && selProductsList.Count > 0)
                {
                    List<StockLedgerData> filterList = new List<StockLedgerData>();
                    filterList = GetResultsFromDataBase();
                    if (filterList != null && filterList.Count > 0)
                    {
                        // ToList forces the lambda to run over every row. The rows are changed in
                        // place, so the returned list itself is discarded. Values go through the
                        // currency converter; quantities are plain strings.
                        filterList.Select(x =>
                        {
                            x.OpeningQtyStr = Convert.ToString(x.OpeningQty);
                            x.ReceivedQtyStr = Convert.ToString(x.ReceivedQty);
                            x.ReceivedValueStr =  lh.ApplyCurrencyConverter( Convert.ToString(x.ReceivedValue));
                            x.IssuedQtyStr = Convert.ToString(x.IssuedQty);
                            x.IssuedValueStr = lh.ApplyCurrencyConverter(Convert.ToString(x.IssuedValue));
                            return x;
                        }).ToList();

                        // The balance pass changes the same row objects that filterList holds, so
                        // the conditions and group-by steps below see the recomputed opening and
                        // balance figures. FinalList additionally holds blank separator rows
                        // between products.
                        List<StockLedgerData> FinalList = CalculationForBalanceQuantity(filterList);

                        //If Conditions Applying Result Shows
                        if (conditionsList.Count > 0)
                        {
                            // Conditions run before grouping, so only rows that pass the
                            // conditions are grouped.
                            filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<StockLedgerData>().ToList();
                        }

                        //If GroupBy Applying Result Shows
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new StockLedgerData()).Cast<StockLedgerData>().ToList();
                        }

                        if (FormulaEle != null)
                        {
                            //To Get Formulas Calculated Data
                            filterList.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }

                        // The grid shows FinalList, the balance-calculated rows, unless conditions
                        // or group-by were applied; then the filterList results are displayed.
                        classList = (conditionsList.Count > 0 || (keysList != null && valuesList != null && valuesList.Count > 0)) ? filterList : FinalList;

                        // Setting the source to null first makes the grid rebind even when the
                        // same list instance is assigned again.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;

                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        ClearReportData();
                    }
                }
                else
                {
                    // At this point at least one product or one branch/location/bin list is empty.
                    // No product selected takes priority in the message; otherwise the missing
                    // choice is the branch, location or bin.
                    if (selProductsList.Count == 0)
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select Product.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select Branch or Location or Bin.");
                    }
                }
            }
            else
            {
                // The picker values are checked here instead of the summary strings, to tell which
                // date is missing. With only From set, the user is asked for To; otherwise only To
                // is set and the user is asked for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue == true)
                {
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Builds the procedure input as a ReportData element. It holds one Options element with
        /// the date range and current user id, one OptionsData element for each chosen branch,
        /// location or bin, and ProductsData elements when specific products were picked. Only the
        /// first radio flag equal to 1, checked in the order branch, location, storage bin, adds
        /// OptionsData rows. In each OptionsData row the two unused ids are 0.
        /// </summary>
        private List<StockLedgerData> GetResultsFromDataBase()
        {
            List<StockLedgerData> filterList = new List<StockLedgerData>();

            XElement optionsXele = new XElement("ReportData",
                                       new XElement("Options",
                                       new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                       new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                                       new XAttribute("UserId", LoginUserSession._userId)));

            if (_viewModel._summaryData.RBBranch == 1)
            {
                // Entry 0 of each combo list is treated as the "all" choice. When it is checked,
                // every id from the full master list is sent instead of the individual selections.
                if (_viewModel.ComboCheckBoxBranchList[0].Selected == true)
                {
                    foreach (CommonMstData item in _viewModel.BranchList)
                    {
                        // Only branch ids above zero are sent for "all", so any entry in
                        // BranchList with Id 0 or below is skipped. The location and bin lists are
                        // sent unfiltered.
                        if (item.Id > 0)
                        {
                            optionsXele.Add(new XElement("OptionsData",
                                            new XAttribute("BranchId", item.Id),
                                            new XAttribute("LocationId", 0),
                                            new XAttribute("BinId", 0)));
                        }
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData item in selBranchList)
                    {
                        optionsXele.Add(new XElement("OptionsData",
                                        new XAttribute("BranchId", item.Id),
                                        new XAttribute("LocationId", 0),
                                        new XAttribute("BinId", 0)));
                    }
                }
            }
            else if (_viewModel._summaryData.RBLocation == 1)
            {
                if (_viewModel.ComboCheckBoxLocationList[0].Selected == true)
                {
                    foreach (CommonMstData item in _viewModel.LocationList)
                    {
                        optionsXele.Add(new XElement("OptionsData",
                                        new XAttribute("BranchId", 0),
                                        new XAttribute("LocationId", item.Id),
                                        new XAttribute("BinId", 0)));
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData item in selLocationList)
                    {
                        optionsXele.Add(new XElement("OptionsData",
                                        new XAttribute("BranchId", 0),
                                        new XAttribute("LocationId", item.Id),
                                        new XAttribute("BinId", 0)));
                    }
                }
            }
            else if (_viewModel._summaryData.RBStorageBin == 1)
            {
                if (_viewModel.ComboCheckBoxStorageBinhList[0].Selected == true)
                {
                    foreach (CommonMstData item in _viewModel.StorageBinList)
                    {
                        optionsXele.Add(new XElement("OptionsData",
                                        new XAttribute("BranchId", 0),
                                        new XAttribute("LocationId", 0),
                                        new XAttribute("BinId", item.Id)));
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData item in selBinList)
                    {
                        optionsXele.Add(new XElement("OptionsData",
                                        new XAttribute("BranchId", 0),
                                        new XAttribute("LocationId", 0),
                                        new XAttribute("BinId", item.Id)));
                    }
                }
            }

            // When the product "All" entry (Id 0) is checked, no ProductsData is sent and the
            // GetReportForTransDateVouchersList mode is used. Otherwise each checked product id is
            // added and the GetReportForProducts mode is used. Both call the same stored
            // procedure.
            if (selProductsList.Where(x => x.Id.Equals(0)).ToList().Count > 0)
            {
                filterList = dch.GetReportDataList(SPName.StockLedgerReportProcNewOnlyInventory.ToString(), optionsXele, TransType.GetReportForTransDateVouchersList.ToString(), new StockLedgerData()).Cast<StockLedgerData>().ToList();
            }
            else
            {
                foreach (ReportSelectionCommonMstData item in selProductsList)
                {
                    optionsXele.Add(new XElement("ProductsData",
                                    new XAttribute("ProductId", item.Id)));
                }

                filterList = dch.GetReportDataList(SPName.StockLedgerReportProcNewOnlyInventory.ToString(), optionsXele, TransType.GetReportForProducts.ToString(), new StockLedgerData()).Cast<StockLedgerData>().ToList();
            }          

            return filterList;
        }

        /// <summary>
        /// Recomputes opening, total and balance quantities as a running balance for each product.
        /// Products are handled in the order they first appear, and each product's rows keep the
        /// order in which they came from the database. Only the first row of a product keeps its
        /// database opening quantity; each later row opens with the previous row's balance.
        /// Example: first row opening 10, received 5, issued 3 gives total 15 and balance 12; the
        /// next row then opens at 12, and with received 0 and issued 4 gives total 12 and balance
        /// 8. A null or empty input returns an empty list.
        /// </summary>
        private List<StockLedgerData> CalculationForBalanceQuantity(List<StockLedgerData> filterList)
        {
            List<StockLedgerData> finalList = new List<StockLedgerData>();

            if (filterList != null && filterList.Count > 0)
            {
                // Distinct keeps the order of first appearance, which fixes the product order in
                // the output.
                List<long> productList = filterList.Select(x => x.ProductId).Distinct().ToList();
                List<long> storageBinList = filterList.Select(x => x.StorageBinId).Distinct().ToList();

                if (productList != null && productList.Count > 0)
                {
                    // i counts finished products, so the blank separator row is added after every
                    // product except the last.
                    int i = 0;

                    foreach (long productId in productList)
                    {
                        i++;

                        List<StockLedgerData> productDataList = filterList.Where(x => x.ProductId.Equals(productId)).ToList();

                        decimal originalOpeningQty = 0;
                        decimal balanceQty = 0;
                        // j marks the first row of the current product; it is reset for each
                        // product so every product starts from its own database opening quantity.
                        int j = 0;
                        foreach (StockLedgerData item in productDataList)
                        {
                            j++;

                            if (j == 1)
                                originalOpeningQty = item.OpeningQty;
                            else
                                originalOpeningQty = balanceQty;

                            item.OpeningQty = originalOpeningQty;
                            item.OpeningQtyStr = Convert.ToString(item.OpeningQty);
                            item.TotalQty = originalOpeningQty + item.ReceivedQty;
                            // TotalQtyStr goes through the currency converter, while the opening
                            // and balance strings are plain conversions.
                            item.TotalQtyStr = lh.ApplyCurrencyConverter(Convert.ToString(item.TotalQty));
                            item.BalanceQty = item.TotalQty - item.IssuedQty;
                            item.BalanceQtyStr = Convert.ToString(item.BalanceQty);

                            // Carried into the next row of the same product as its opening
                            // quantity.
                            balanceQty = item.BalanceQty;

                            finalList.Add(item);
                        }

                        if (i < productList.Count)
                            finalList.Add(new StockLedgerData());
                    }
                }
            }

            return finalList;
        }

        /// <summary>
        /// Sets IsBold on every row whose VoucherNo is exactly "Total"; rows with any other voucher
        /// number are left unchanged.
        /// </summary>
        private void MakeTotalRowBold(List<StockLedgerData> dataList)
        {
            if (dataList != null && dataList.Count > 0)
            {
                string Total = "Total";
                List<StockLedgerData> Filter = dataList.Where(x => x.VoucherNo.Equals(Total)).ToList();
                if (Filter != null && Filter.Count > 0)
                {
                    foreach (StockLedgerData item in Filter)
                    {
                        item.IsBold = true;
                    }
                }
            }
        }

        #region IViews Members
        /// <summary>
        /// The local ch is a ConfigHelperForTrans and hides the ConfigurationHelper field inside
        /// this method. The layout is saved against the built-in column list from
        /// GetColumnXElementList.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper objPDHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.DefaultMode.ToString());
            objPDHelper.PrintDesignProcess(new StockLedgerData(), new StockLedgerData(), new StockLedgerData(), PrintMode.DefaultMode.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the built-in columns and the saved StandardColumns element
            // (null when none was saved), along with the formulas, summary data and options panel
            // for the report header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public void RefreshReport()
        {

        }

        public string ExportReport()
        {
            // Exports the grid as currently bound, together with the summary data source, so it
            // reflects the last View result.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public void ClearReport()
        {
            //clear report data from dataGrid and all controls
            ClearReportData();
        }

        /// <summary>
        /// Resets the report by creating a new view model and rebinding the options panel to its
        /// empty summary data. Each combo is cleared, its list is reloaded from the data sources,
        /// and it is rebound, so all selections are lost. The grid source and classList are
        /// emptied.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new StockLedgerViewModel();

            spOptions.DataContext = _viewModel._summaryData;

            // The product combo source is set to null before the list is rebuilt, so the new
            // ComboCheckBoxProductsList instance, with no selections, is bound fresh.
            comboProduct.SelectedValue = new PartyMstData();
            dynamicReport.dgReport.ItemsSource = null;
            comboProduct.Text = string.Empty;
            comboProduct.ItemsSource = null;
            ComboCheckBoxProductsList = GetComboCheckBoxProductsList();
            comboProduct.ItemsSource = ComboCheckBoxProductsList;


            comboBranch.Text = string.Empty;
            comboBranch.ItemsSource = null;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            comboLocation.Text = string.Empty;
            comboLocation.ItemsSource = null;
            _viewModel.LocationList = new ListHelper().GetCommonMstDataList(MstTypeId.LocationMst);
            _viewModel.ComboCheckBoxLocationList = _viewModel.GetComboCheckBoxLocationList();
            comboLocation.ItemsSource = _viewModel.ComboCheckBoxLocationList;

            comboStorageBin.Text = string.Empty;
            comboStorageBin.ItemsSource = null;
            _viewModel.StorageBinList = new ListHelper().GetCommonMstDataList(MstTypeId.StorageBin);
            _viewModel.ComboCheckBoxStorageBinhList = _viewModel.GetComboCheckBoxStorageBinList();
            comboStorageBin.ItemsSource = _viewModel.ComboCheckBoxStorageBinhList;

            classList.Clear();
        }

        /// <summary>
        /// Only detaches the grid source, so the grid shows no rows.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both build their columns from the built-in column list merged with
            // the user-required columns, not from the saved StandardColumns element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new StockLedgerData());
        }

        /// <summary>
        /// Each radio handler acts only when its own summary flag is 1. It shows that label and
        /// combo and collapses the other two pairs, so only the active filter type is visible.
        /// </summary>
        private void radiobtnBranch_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.RBBranch == 1)
            {
                lblBranch.Visibility = Visibility.Visible;
                comboBranch.Visibility = Visibility.Visible;
                lblLocation.Visibility = Visibility.Collapsed;
                comboLocation.Visibility = Visibility.Collapsed;
                lblStorageBin.Visibility = Visibility.Collapsed;
                comboStorageBin.Visibility = Visibility.Collapsed;
            }
        }

        private void radiobtnLocation_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.RBLocation == 1)
            {
                lblBranch.Visibility = Visibility.Collapsed;
                comboBranch.Visibility = Visibility.Collapsed;
                lblLocation.Visibility = Visibility.Visible;
                comboLocation.Visibility = Visibility.Visible;
                lblStorageBin.Visibility = Visibility.Collapsed;
                comboStorageBin.Visibility = Visibility.Collapsed;
            }
        }

        private void radiobtnStorageBin_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.RBStorageBin == 1)
            {
                lblBranch.Visibility = Visibility.Collapsed;
                comboBranch.Visibility = Visibility.Collapsed;
                lblLocation.Visibility = Visibility.Collapsed;
                comboLocation.Visibility = Visibility.Collapsed;
                lblStorageBin.Visibility = Visibility.Visible;
                comboStorageBin.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds the product label text from the checked entries in the sender combo. If "All" is
        /// among them, the text is just "All". Otherwise the names are joined with commas, each new
        /// name placed in front, so checking A, B, C in list order gives "C,B,A". When nothing is
        /// checked, or the sender is not a CustomComboWithCheckBox, the text is cleared. Any
        /// exception, such as a null Product on the summary data, is shown in an error message box.
        /// </summary>
        private void comboParty_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                CustomComboWithCheckBox objComboCheckBox = sender as CustomComboWithCheckBox;
                if (objComboCheckBox != null)
                {
                    // Replaces the field with the sender's own list, so later selection checks in
                    // btnViewClick read the same list this combo shows.
                    ComboCheckBoxProductsList = objComboCheckBox.ItemsSource as List<ReportSelectionCommonMstData>;

                    if (ComboCheckBoxProductsList != null && ComboCheckBoxProductsList.Count() > 0)
                    {
                        List<string> selectedList = new List<string>();

                        selectedList = ComboCheckBoxProductsList.Where(x => x.Selected.Equals(true)).Select(x => x.Name).ToList();
                        if (selectedList != null && selectedList.Count() > 0)
                        {
                            // Cleared first so the join loop below starts from an empty name.
                            _viewModel._summaryData.Product.Name = string.Empty;

                            if (selectedList.Contains("All"))
                            {
                                _viewModel._summaryData.Product.Name = "All";
                            }
                            else
                            {
                                foreach (string item in selectedList)
                                {
                                    if (!string.IsNullOrEmpty(_viewModel._summaryData.Product.Name))
                                        _viewModel._summaryData.Product.Name = item + "," + _viewModel._summaryData.Product.Name;
                                    else
                                        _viewModel._summaryData.Product.Name = item;
                                }
                            }

                            lblProdutName.Text = _viewModel._summaryData.Product.Name;
                        }
                        else
                        {
                            _viewModel._summaryData.Product.Name = string.Empty;

                            lblProdutName.Text = _viewModel._summaryData.Product.Name;
                        }
                    }
                    else
                    {
                        _viewModel._summaryData.Product.Name = string.Empty;

                        lblProdutName.Text = _viewModel._summaryData.Product.Name;
                    }
                }
                else
                {
                    _viewModel._summaryData.Product.Name = string.Empty;

                    lblProdutName.Text = _viewModel._summaryData.Product.Name;
                }
            }
            catch (Exception Ex)
            {
                msh.MessageBox(MessageType.Error, Ex.Message);
            }
        }
    }
}

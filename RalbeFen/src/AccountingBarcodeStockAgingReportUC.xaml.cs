/*
 * Shows a stock report of barcodes with an Age column as at a chosen date, in a DevExpress grid
 * that the user can edit and write back to the database. The constructor builds the grid columns
 * from the saved configuration or, failing that, from the built-in XML layout in
 * GetColumnXElementList, and then makes the NewSaleRate and QtyToPrint columns editable.
 * btnView_Click fetches rows from a stored procedure, then runs the view model, the conditions,
 * the grouping and the formulas over them and binds the result to classList. The update button
 * sends changed sales rates and S Disc rates to two stored procedures. Shared flags set by the key
 * handlers steer keyboard focus between the "C S R" and "New Sales Rate" columns.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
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
using ZendaVan.DataModel;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingBarcodeStockAgingReportUC.xaml
    /// </summary>
    public partial class AccountingBarcodeStockAgingReportUC : IReport, IMenuItem
    {
        #region Declarations
        /// <summary>
        /// Menu item passed to the main constructor; supplies the menu id and name for
        /// configuration, printing and export, and carries the refresh value through its Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Copied from _fmData only in the main constructor; the other constructors leave it at 0,
        /// and the print and email calls read it.
        /// </summary>
        int _menuItemId = 0;
        ConfigurationHelper ch;
        /// <summary>
        /// Starts as an empty Formula element and is replaced only by a FormulaColumn element that
        /// has children, so it is never null and the formula pass in GetReportValuesWhenViewClick
        /// always runs.
        /// </summary>
        XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; print and
        /// export helpers receive it next to the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Group-by key names read from GroupByKeys; grouping only runs when valuesList is
        /// non-empty as well.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions read from the Conditions element; applied to the rows only when the
        /// list has entries.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        PrivoLia.DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid. It is replaced on each View, cleared in place by
        /// ClearReportData and overwritten by btnBarcode_Click, and backward keyboard navigation
        /// indexes into it by RNo.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> classList;
        /// <summary>
        /// Columns the user must see, loaded once in the constructor and merged into every column
        /// list passed to the grid, pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Raw rows returned by the stored procedure, before the view model, conditions, grouping
        /// and formulas are applied.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> filterList;
        ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Set on Shift KeyDown and cleared on Shift KeyUp; while it is set, a Tab KeyUp counts as
        /// backward navigation.
        /// </summary>
        bool isShiftKeyDown = false;
        /// <summary>
        /// Marks a Shift+Tab move so View_FocusedColumnChanged steps backward; each branch that
        /// completes the backward move resets it.
        /// </summary>
        bool isTabKeyDown = false;
        /// <summary>
        /// Set when focus lands on New Sales Rate in the last row, so that the next Tab KeyUp lets
        /// the grid give up focus once.
        /// </summary>
        bool allowLeaveFocusOnTab = false;

        /// <summary>
        /// Collects the configured columns that carry ColumnColor or RowColor children; the same
        /// instance is stored in Tag and passed to the row and cell styling on View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here: the required columns must be loaded before ApplyingConfiguration
        /// merges them, the header panel must be bound before the header configuration adds fields
        /// to it, and the focus handler can only be hooked once the grid exists.
        /// </summary>
        public AccountingBarcodeStockAgingReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            gbh = new ReportConfigGroupByHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            filterDict = new Dictionary<string, string>();
            _viewModel = new PrivoLia.DynamicRetailPurchaseVouchersReportViewModel();
            classList = new List<DynamicRetailPurchaseVouchersReportData>();
            // Must come before ApplyingConfiguration, which merges this list into whichever column
            // set it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Binds the header options panel to the summary object that
            // ApplyingConfigurationForHeader then attaches header fields to.
            spOptions.DataContext = _viewModel._summaryData;
            ApplyingConfigurationForHeader();
            ApplyingConfiguration();
            // The column-changed handler drives the forward and backward focus rules for the
            // editable columns.
            dynamicReport.dgReport.View.FocusedColumnChanged += View_FocusedColumnChanged;
            // When focus leaves the Update button, it returns to the first row's New Sales Rate
            // cell.
            btnUpdate.LostFocus += btnUpdate_LostFocus;
            this.KeyDown += AccountingBarcodeStockAgingReportUC_KeyDown;
            this.KeyUp += new System.Windows.Input.KeyEventHandler(AccountingBarcodeStockAgingReportUC_KeyUp);
            // Stores the same element that ApplyingConfiguration filled with colour columns, so
            // anything reading Tag sees those columns.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Builds only the XAML: no helpers, lists or configuration are created and no key or focus
        /// handlers are attached.
        /// </summary>
        public AccountingBarcodeStockAgingReportUC(bool Configuration)
        {
            InitializeComponent();
        }
        #endregion

        #region Keyboard And Focus Events
        /// <summary>
        /// Runs on each key release. A Tab release while allowLeaveFocusOnTab is set lets the grid
        /// release focus once and then clears the flag; any other release locks Tab inside the grid
        /// again. With Shift held, a Tab release replays the column-changed handler in backward
        /// mode; without Shift, reaching New Sales Rate in the last row unlocks Tab.
        /// </summary>
        private void AccountingBarcodeStockAgingReportUC_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Tab can only leave the grid here, after View_FocusedColumnChanged has flagged
                // the last row's New Sales Rate cell; resetting the flag lets this happen just
                // once.
                if (e.Key == System.Windows.Input.Key.Tab && allowLeaveFocusOnTab)
                {
                    dynamicReport.tableView1.AllowLeaveFocusOnTab = true;
                    allowLeaveFocusOnTab = false;
                }
                else
                {
                    // Re-locks on every other key release, so a stray release cannot leave tab-out
                    // enabled.
                    dynamicReport.tableView1.AllowLeaveFocusOnTab = false;
                }

                if (isShiftKeyDown)
                {
                    if (e.Key == System.Windows.Input.Key.Tab)
                    {
                        // Marks backward navigation before the replay, because the handler reads
                        // this flag to choose the previous editable cell instead of the next.
                        isTabKeyDown = true;
                        // All arguments are null because View_FocusedColumnChanged reads only the
                        // table view passed as sender, never its event arguments.
                        FocusedColumnChangedEventArgs ev = new FocusedColumnChangedEventArgs(null, null, null);
                        View_FocusedColumnChanged(dynamicReport.tableView1, ev);
                    }
                    // Releasing either Shift key ends backward mode for later Tab presses.
                    if (e.Key == System.Windows.Input.Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift)
                    {
                        isShiftKeyDown = false;
                    }
                }
                else
                {
                    // The last-row check runs only when the focused row is an SMPrintBarcodesData;
                    // for any other row type the as-cast gives null and nothing changes.
                    SMPrintBarcodesData data = dynamicReport.tableView1.FocusedRow as SMPrintBarcodesData;
                    if (data != null)
                    {
                        // RNo is treated as 1-based: with 5 rows, RNo 5 equals classList.Count, so
                        // the last row's New Sales Rate cell unlocks Tab.
                        if (isShiftKeyDown == false && classList.Count == data.RNo && dynamicReport.tableView1.FocusedColumn.Header.ToString() == "New Sales Rate")
                        {
                            dynamicReport.tableView1.AllowLeaveFocusOnTab = true;
                            allowLeaveFocusOnTab = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the log; the user sees nothing and the key event
                // carries on.
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Watches only Shift: it records that Shift is held and locks Tab inside the grid, so
        /// Shift+Tab moves between cells instead of leaving the grid.
        /// </summary>
        private void AccountingBarcodeStockAgingReportUC_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift)
            {
                isShiftKeyDown = true;
                dynamicReport.tableView1.AllowLeaveFocusOnTab = false;

            }
        }

        /// <summary>
        /// Puts the cursor back at the top of the editable column after the Update button loses
        /// focus. With no rows, the focused row stays as it was; without a visible New Sales Rate
        /// column, only the row changes.
        /// </summary>
        private void btnUpdate_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (classList != null && classList.Count > 0)
                {
                    dynamicReport.tableView1.FocusedRow = classList[0];
                }
                // The explicit loop type casts each visible column, so a column of any other type
                // throws InvalidCastException, which is caught and logged below.
                foreach (DevExpGridTextColumn item in dynamicReport.tableView1.VisibleColumns)
                {
                    if (item != null)
                    {
                        if (item.Header != null)
                        {
                            if (item.Header.ToString() == "New Sales Rate")
                            {
                                dynamicReport.tableView1.FocusedColumn = item;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Like the bool constructor, this only loads the XAML, with no helpers or handlers set up.
        /// </summary>
        public AccountingBarcodeStockAgingReportUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Numbers row headers from 1: the row at index 0 shows "1", index 4 shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Keeps keyboard focus on the two editable columns. Moving forward, any other headed
        /// column jumps to "C S R", and "Balance Qty" jumps to "New Sales Rate", which flags the
        /// last row for tab-out. In backward mode (isTabKeyDown), the handler moves from New Sales
        /// Rate to C S R in the same row, and from other columns to New Sales Rate in the previous
        /// row. On the first row it hands focus to the header panel instead. The handler writes to
        /// dynamicReport.tableView1 but reads from the sender, so it relies on the two being the
        /// same view.
        /// </summary>
        void View_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            try
            {
                DevExpTableView tableView = sender as DevExpTableView;
                if (tableView != null)
                {
                    if (tableView.FocusedColumn != null)
                    {
                        if (tableView.FocusedColumn.Header != null)
                        {
                            if (tableView.FocusedRow != null)
                            {
                                // Outer branch: the focused column is neither editable column, so
                                // focus must be redirected.
                                if (tableView.FocusedColumn.Header.ToString() != "C S R" && tableView.FocusedColumn.Header.ToString() != "New Sales Rate")
                                {
                                    // Any column other than Balance Qty: forward moves go to C S
                                    // R, backward moves go to New Sales Rate in the previous row.
                                    if (tableView.FocusedColumn.Header.ToString() != "Balance Qty")
                                    {
                                        foreach (DevExpGridTextColumn item in tableView.VisibleColumns)
                                        {
                                            if (item != null)
                                            {
                                                if (item.Header != null)
                                                {
                                                    // The loop stops at the first visible column headed
                                                    // "C S R" in column order; if there is none, focus
                                                    // stays where it is.
                                                    if (isTabKeyDown == false)
                                                    {
                                                        if (item.Header.ToString() == "C S R")
                                                        {
                                                            dynamicReport.tableView1.FocusedColumn = item;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (item.Header.ToString() == "New Sales Rate")
                                                        {
                                                            isTabKeyDown = false;
                                                            if (classList != null && classList.Count() > 0)
                                                            {
                                                                SMPrintBarcodesData data = tableView.FocusedRow as SMPrintBarcodesData;
                                                                if (data != null)
                                                                {
                                                                    // RNo is 1-based, so RNo - 2 is the previous row's
                                                                    // list index: RNo 3 gives classList[1], the second
                                                                    // row. RNo 1 gives -1, which falls through to the
                                                                    // header panel.
                                                                    if (data.RNo - 2 >= 0)
                                                                    {
                                                                        tableView.FocusedRow = classList[data.RNo - 2];
                                                                        dynamicReport.tableView1.FocusedColumn = item;
                                                                        // Makes sure the column that just received focus can
                                                                        // keep it.
                                                                        tableView.FocusedColumn.AllowFocus = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        // Backward from the first row there is no previous
                                                                        // row, so the header options panel is passed to
                                                                        // ControlFocusApplying instead.
                                                                        ch.ControlFocusApplying(spOptions);
                                                                    }
                                                                }
                                                            }
                                                            // Stops at the first New Sales Rate column whether
                                                            // or not the row changed, and the flag has already
                                                            // been reset.
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Balance Qty branch: the usual forward step from Balance
                                        // Qty goes to New Sales Rate in the same row.
                                        foreach (DevExpGridTextColumn item in tableView.VisibleColumns)
                                        {
                                            if (item != null)
                                            {
                                                if (item.Header != null)
                                                {
                                                    if (isTabKeyDown == false)
                                                    {
                                                        if (item.Header.ToString() == "New Sales Rate")
                                                        {
                                                            dynamicReport.tableView1.FocusedColumn = item;
                                                            SMPrintBarcodesData data = tableView.FocusedRow as SMPrintBarcodesData;
                                                            if (data != null)
                                                            {
                                                                // With 5 rows, the row with RNo 5 is last, so the
                                                                // next Tab release may leave the grid.
                                                                if (classList.Count == data.RNo)
                                                                {
                                                                    allowLeaveFocusOnTab = true;
                                                                }
                                                            }
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Backward from Balance Qty, whichever of C S R or
                                                        // New Sales Rate comes first in visible column order
                                                        // wins; C S R keeps the row, while New Sales Rate
                                                        // moves up one row.
                                                        if (item.Header.ToString() == "C S R")
                                                        {
                                                            isTabKeyDown = false;
                                                            dynamicReport.tableView1.FocusedColumn = item;
                                                            break;
                                                        }
                                                        if (item.Header.ToString() == "New Sales Rate")
                                                        {
                                                            isTabKeyDown = false;
                                                            if (classList != null && classList.Count() > 0)
                                                            {
                                                                SMPrintBarcodesData data = tableView.FocusedRow as SMPrintBarcodesData;
                                                                if (data != null)
                                                                {
                                                                    if (data.RNo - 2 >= 0)
                                                                    {
                                                                        tableView.FocusedRow = classList[data.RNo - 2];
                                                                        dynamicReport.tableView1.FocusedColumn = item;
                                                                        tableView.FocusedColumn.AllowFocus = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        ch.ControlFocusApplying(spOptions);
                                                                    }
                                                                }
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Focus is already on an editable column; on a forward move it
                                    // only needs to stay focusable so the user can type.
                                    if (isTabKeyDown == false)
                                    {
                                        tableView.FocusedColumn.AllowFocus = true;
                                    }
                                    else
                                    {
                                        foreach (DevExpGridTextColumn item in tableView.VisibleColumns)
                                        {
                                            if (item != null)
                                            {
                                                if (item.Header != null)
                                                {
                                                    // Backward from New Sales Rate stays in the same row
                                                    // and goes to C S R.
                                                    if (tableView.FocusedColumn.Header.ToString() == "New Sales Rate")
                                                    {
                                                        if (item.Header.ToString() == "C S R")
                                                        {
                                                            isTabKeyDown = false;
                                                            dynamicReport.tableView1.FocusedColumn = item;
                                                            tableView.FocusedColumn.AllowFocus = true;
                                                            break;
                                                        }
                                                    }
                                                    else if (tableView.FocusedColumn.Header.ToString() == "C S R")
                                                    {
                                                        // Backward from C S R goes to New Sales Rate one row
                                                        // up: from RNo 4 that is classList[2], the row
                                                        // numbered 3.
                                                        if (item.Header.ToString() == "New Sales Rate")
                                                        {
                                                            isTabKeyDown = false;
                                                            if (classList != null && classList.Count() > 0)
                                                            {
                                                                SMPrintBarcodesData data = tableView.FocusedRow as SMPrintBarcodesData;
                                                                if (data != null)
                                                                {
                                                                    if (data.RNo - 2 >= 0)
                                                                    {
                                                                        tableView.FocusedRow = classList[data.RNo - 2];
                                                                        dynamicReport.tableView1.FocusedColumn = item;
                                                                        tableView.FocusedColumn.AllowFocus = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        ch.ControlFocusApplying(spOptions);
                                                                    }
                                                                }
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The focused column has a null header; a focused row is sent to New
                            // Sales Rate in either direction, and a forward move also applies the
                            // last-row tab-out check.
                            if (tableView.FocusedRow != null)
                            {
                                foreach (DevExpGridTextColumn item in tableView.VisibleColumns)
                                {
                                    if (item != null)
                                    {
                                        if (item.Header != null)
                                        {
                                            if (isTabKeyDown == false)
                                            {
                                                if (item.Header.ToString() == "New Sales Rate")
                                                {
                                                    dynamicReport.tableView1.FocusedColumn = item;
                                                    SMPrintBarcodesData data = tableView.FocusedRow as SMPrintBarcodesData;
                                                    if (data != null)
                                                    {
                                                        if (classList.Count == data.RNo)
                                                        {
                                                            allowLeaveFocusOnTab = true;
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Backward mode here only moves the column and
                                                // resets the flag; the row stays the same.
                                                if (item.Header.ToString() == "New Sales Rate")
                                                {
                                                    isTabKeyDown = false;
                                                    dynamicReport.tableView1.FocusedColumn = item;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the focused column has no header and no row is
                                // focused.
                                dynamicReport.tableView1.FocusedRowHandle = -999997;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while moving focus is only logged, leaving focus wherever it ended
                // up.
                ch.WriteErrorLog(ex.Message);
            }
        }
        #endregion

        #region Configuration And Column Details
        /// <summary>
        /// XElement List Of Columns Which is going to be dynamic
        /// </summary>
        /// <returns>Retutns XElement</returns>
        public XElement GetColumnXElementList()
        {
            // Built-in column layout used when no saved StandardColumns exist, and also passed to
            // print, export, pivot, chart and layout saving. Each Column entry gives the bound
            // property, display name, data type, width, hidden flag, summary flags and pivot type.
            // NewSaleRate and QtyToPrint are among them, and ApplyingConfiguration makes those two
            // editable.
            string s1 = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='4' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='6' Binding='Age' ColumnName='Age' Caption='' DataType='Int' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='7' Binding='TBrand' ColumnName='T Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='8' Binding='TCategory' ColumnName='T Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='9' Binding='TSubCategory' ColumnName='T Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='10' Binding='TType' ColumnName='T Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='11' Binding='TSubType' ColumnName='T Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='12' Binding='TStyle' ColumnName='T Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='13' Binding='TVariant' ColumnName='T Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='14' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='15' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='16' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='17' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='18' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='19' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='20' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='21' Binding='ConsignmentNo' ColumnName='ConsignmentNo' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='22' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='23' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='24' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='25' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='125' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='26' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='125' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='27' Binding='BCurrency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='28' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='29' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='30' Binding='Rate' ColumnName='Rate' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='31' Binding='MRP' ColumnName='MRP' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='32' Binding='PRate' ColumnName='PRate' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='33' Binding='RatioWithVAT' ColumnName='RatioWithVAT' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='34' Binding='RatioWithOutVAT' ColumnName='RatioWithoutVAT' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='34' Binding='SaleRate' ColumnName='S Rate' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='36' Binding='Margin' ColumnName='Margin Rate' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='37' Binding='SDiscRate' ColumnName='S Disc Rate' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='38' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='39' Binding='QtyToPrint' ColumnName='Qty to Print' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  /><Column RNo='40' Binding='NewSaleRate' ColumnName='New Sales Rate' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='41' Binding='NewSDiscRate' ColumnName='New S Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  </StandardColumns></ReportConfigurationData>  ";

            // Parsing again on every call gives each caller its own tree, so changes one caller
            // makes are not seen by the others; malformed text would throw XmlException.
            return XElement.Parse(s1);
        }

        /// <summary>
        /// Configuration Calling In This Function
        /// </summary>
        private void ApplyingConfigurationForHeader()
        {
            // Reads the custom-window configuration stored under the fixed title "Barcode Wise
            // Ageing Report". Only its Header children are used: they become header fields bound
            // to the summary data inside spOptions and also set the session's context-menu flags.
            try
            {
                XElement configEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Barcode Wise Ageing Report");
                if (configEle != null)
                {
                    foreach (XElement mainXEle in configEle.Elements())
                    {
                        if (mainXEle.Name.ToString().Equals("Header"))
                        {
                            List<XElement> columnsXEleList = mainXEle.Elements().ToList();
                            ch.GetHeaderFieldsForReports(columnsXEleList, _viewModel._summaryData, spOptions);
                            // Runs after the header fields are created, using the same element
                            // list.
                            AssingContextMenuToUser(columnsXEleList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the key handlers, a failure here is shown to the user as an error message
                // box.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Context Menu For Modify Ratios And Modify Barcode Attributes
        /// </summary>
        /// <param name="columnsXEleList"></param>
        private void AssingContextMenuToUser(List<XElement> columnsXEleList)
        {
            // Sets the session flags for the grid's context menu. The "Modify Barcode Attributes"
            // entry's IsHidden value of "1" enables attribute editing and any other value disables
            // it. If the entry or its IsHidden attribute is missing, the session value stays as it
            // was. Ratio editing is switched on in every case.
            if (columnsXEleList != null && columnsXEleList.Count > 0)
            {
                // Every header element needs a ColumnName attribute; a missing one makes .Value
                // throw, and ApplyingConfigurationForHeader shows that as an error.
                List<XElement> modifyBarcodeAttributesXEleList = columnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals("Modify Barcode Attributes")).ToList();
                List<XElement> modifyRatiosXEleList = columnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals("Modify Ratios")).ToList();

                if (modifyBarcodeAttributesXEleList != null && modifyBarcodeAttributesXEleList.Count > 0)
                {
                    if (modifyBarcodeAttributesXEleList[0].Attribute("IsHidden") != null)
                    {
                        if (modifyBarcodeAttributesXEleList[0].Attribute("IsHidden").Value == "1")
                        {
                            LoginUserSession.modifyBarcodeAttributes = true;
                        }
                        else
                            LoginUserSession.modifyBarcodeAttributes = false;
                    }
                }
            }
            // Set outside the list check, so it is true even when the header configuration is
            // empty.
            LoginUserSession.modifyRatios = true;

        }

        /// <summary>
        /// Configuration Calling In This Function
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Walks the saved report configuration for this menu item. StandardColumns builds the
            // grid columns, FormulaColumn replaces FormulaEle, GroupByData fills the key and value
            // lists, and Conditions fills the filter list. Without any configuration, the built-in
            // layout is used. Either way, the two editable columns are unlocked at the end.
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement mainXEle in configEle.Elements())
                {
                    if (mainXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the same
                        // element as mainXEle when the configuration holds only one.
                        XElement configColumnsXEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = configColumnsXEle;
                        #region Dynamic Columns
                        if (configColumnsXEle != null && configColumnsXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXEle.Elements().ToList()));
                            foreach (XElement columnDataXele in configColumnsXEle.Elements())
                            {
                                // Only columns with a colour child are kept. LINQ to XML copies an
                                // element that already has a parent when it is added elsewhere, so
                                // the configuration tree itself is not changed.
                                if ((columnDataXele.Element("ColumnColor") != null || columnDataXele.Element("RowColor") != null) && columnDataXele.HasElements)
                                {
                                    colorsColumnXEle.Add(columnDataXele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children also falls back to the
                            // built-in layout; the two Elements calls step from the root through
                            // StandardColumns down to the Column entries.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                        #endregion //Columns
                    }

                    else if (mainXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormElement = configEle.Element("FormulaColumn");
                        if (FormElement != null && FormElement.HasElements)
                        {
                            FormulaEle = FormElement;
                        }

                    }
                    else if (mainXEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other children
                        // of GroupByData are ignored.
                        foreach (XElement groubByEle in mainXEle.Elements())
                        {
                            if (groubByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groubByEle);
                            }
                            else if (groubByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groubByEle);
                            }
                        }
                    }
                    else if (mainXEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(mainXEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
            // Must run after AddDataGridColumns, because both methods only unlock columns that
            // already exist in the grid.
            EnableSalesRateToEditMode();
            EnableQtyToPrintToEditMode();
        }
        /// <summary>
        /// Unlocks every grid column bound to QtyToPrint; if the configuration dropped that column,
        /// nothing changes. Each column must be a DevExpGridTextColumn, or the loop cast throws.
        /// </summary>
        private void EnableQtyToPrintToEditMode()
        {
            foreach (DevExpGridTextColumn item in dynamicReport.dgReport.Columns)
            {
                if (item.FieldName == "QtyToPrint")
                {
                    item.ReadOnly = false;
                }
            }
        }
        /// <summary>
        /// Same pattern for NewSaleRate, the column the focus rules and the update button work
        /// with.
        /// </summary>
        private void EnableSalesRateToEditMode()
        {
            foreach (DevExpGridTextColumn item in dynamicReport.dgReport.Columns)
            {
                if (item.FieldName == "NewSaleRate")
                {
                    item.ReadOnly = false;
                }
            }
        }
        /// <summary>
        /// Hands the live grid and the built-in layout to the transaction configuration helper to
        /// store the current layout; it always reports success.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion
        public int ReportOptions()
        {
            return 1;
        }
        public int ReportID
        {
            get;
            set;
        }
        #region Report Actions
        /// <summary>
        /// This Function is Used To Print View
        /// </summary>
        public bool ViewReport()
        {
            // Always returns true; rows are loaded only through btnView_Click.
            return true;
        }
        /// <summary>
        /// This Function is Used To Print Design
        /// </summary>
        public void PrintDesign()
        {
            // Opens the print designer in Email mode with three new, empty report-data objects, so
            // no grid rows are passed to it.
            NewPrintDesignHelper npc = new NewPrintDesignHelper(_menuItemId, PrintMode.Email.ToString());
            npc.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), PrintMode.Email.ToString());
        }
        /// <summary>
        /// This Function is Used To Print
        /// </summary>
        public bool PrintReport()
        {
            // Hands both the built-in layout and the saved columns to the print helper, together
            // with the formulas, summary data and header panel, so it can work out the printed
            // columns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            // Same inputs as PrintReport except the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// This Function is Used To Refresh Report
        /// </summary>
        public void RefreshReport()
        {
        }
        /// <summary>
        /// Returns false and shows an information message when no rows are loaded. Otherwise it
        /// resolves the visible columns from the saved and built-in layouts and prints classList
        /// with the summary data as header.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> columnsXEleList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                result = nph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columnsXEleList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return result;
        }
        /// <summary>
        /// This Function is Used To Export
        /// </summary>
        public string ExportReport()
        {
            // Reads the rows from the view model's _reportDataSource rather than from classList,
            // and adds the header and summary values to the export.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// This Function is Used To Email
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            // Uses the same inputs as ExportReport plus the menu id, and returns the helper's
            // result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This Function is Used To View Data
        /// </summary>
        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Styling is applied before the rows are loaded, using the colour columns collected
            // during configuration.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Get Report Records
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Nothing happens until an as-at date is picked.
            if (dpAsAtDate.SelectedDate != null)
            {
                XElement xEle = new XElement("ReportData");
                // The date is sent in year-month-day form, which is the only filter option given
                // to the procedure.
                xEle.Add(new XElement("Options", new XAttribute("AsAt", dpAsAtDate.SelectedDate.Value.ToString("yyyy-MM-dd"))));
                // The procedure also receives the ids of four sales menu items, one MenuData
                // element each.
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_Retail))));
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_Retail_Challan))));
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_SalesOrderandRedemption))));
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_Voucher))));

                // Each returned item must be a DynamicRetailPurchaseVouchersReportData; the Cast
                // throws InvalidCastException on any other type.
                filterList = dch.GetReportDataList(SPName.RetPurchaseVouchersReportProc.ToString(), xEle, TransType.PurchaseVouchers.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                if (filterList != null)
                {
                    List<DynamicRetailPurchaseVouchersReportData> localList = _viewModel.GetReportDataListForStocksearch(filterList, FormulaEle, _fmData.MenuItemId);
                    // The trailing ToList forces the lambda to run, because Select is lazy. Each
                    // row's new S Disc rate starts equal to its current one, so the update step
                    // later sends only rows the user changed. Qty and QtyToPrint start at the
                    // balance quantity: a balance of 12 gives 12 to print.
                    if (localList != null && localList.Count() > 0)
                        localList.Select(x =>
                        {
                            x.NewSDiscRate = x.SDiscRate;
                            x.Qty = x.BalanceQty;
                            x.QtyToPrint = x.BalanceQty;
                            return x;
                        }).ToList();

                    // Conditions are applied before grouping, so grouping only sees rows that
                    // passed the filter.
                    if (conditionsList.Count > 0)
                    {
                        localList = gbh.GetConditionsDataList(localList, conditionsList).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    // Grouping needs configured values; with an empty values list the rows stay
                    // ungrouped.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        localList = gbh.GroupingTheGivenListByUsingKeysAndValues(localList, keysList, valuesList, new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Applies the formula columns to each row in place, again forced by
                        // ToList.
                        localList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = localList;
                    // Clearing the source before assigning the new list makes the grid re-read its
                    // rows.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no items source, while classList is an
                    // empty list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // With no result list at all, the whole report is reset, including the date.
                    ClearReport();
                }
            }
        }

        /// <summary>
        /// This Function is Used To Clear Data
        /// </summary>
        public void ClearReport()
        {
            // Resets the date to today, and ClearReportData replaces the view model and empties
            // the grid.
            dpAsAtDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model means a new summary object, so the header panel is rebound to it
            // right after.
            _viewModel = new PrivoLia.DynamicRetailPurchaseVouchersReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Cleared in place, so the list instance bound to the grid and the one the focus
            // handlers index stay the same.
            classList.Clear();
            dynamicReport.dgReport.ItemsSource = classList; ;
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Detaches the grid's items source and adds nothing, so the grid shows no rows.
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// This Function is Used To Show PivotGrid
        /// </summary>
        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The pivot gets the built-in columns merged with the required ones, not the saved
            // layout, together with the live grid and the formulas.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        /// <summary>
        /// This Function is Used To Open Charts
        /// </summary>
        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same inputs as the pivot plus an empty data object of the report's row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PrivoLia.DynamicRetailPurchaseVouchersReportData());
        }

        /// <summary>
        /// This Function is Used To Refresh Screen
        /// </summary>
        /// <param name="value"></param>
        private void RefreshTheCurrentScreen(bool value)
        {
            // The flag is raised only for the duration of the screen reload and lowered
            // afterwards.
            LoginUserSession.refreshClicked = true; //To Avoid Validations When New ToolBar Clicked
            MainWindowPanelHelper mwph = new MainWindowPanelHelper();
            MainWindowPanel mainwindow = mwph.GetMainWindow();
            if (mainwindow != null)
            {
                // Passes the refresh value to the reopened screen through the menu item's Tag
                // before the content panel is reassigned.
                _fmData.Tag = value;
                mwph.AssignScreenToContentPanel(mainwindow, _fmData.MenuItemId);
            }
            LoginUserSession.refreshClicked = false;
        }
        /// <summary>
        /// Copies the header sales rate into NewSaleRate for the rows the print filter returns. A
        /// header rate of 0 or below changes nothing. The grid is not rebound here, unlike the S
        /// Disc fill.
        /// </summary>
        private void btnFill_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            List<object> objectList = new List<object>();
            objectList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if (objectList != null && objectList.Count > 0)
            {
                if (_viewModel._summaryData.HeaderSalesRate > 0)
                {
                    // Each returned object must be a DynamicRetailPurchaseVouchersReportData, or
                    // the loop cast throws.
                    foreach (DynamicRetailPurchaseVouchersReportData data in objectList)
                    {
                        data.NewSaleRate = _viewModel._summaryData.HeaderSalesRate;

                    }
                }
            }
        }
        /// <summary>
        /// Copies the header S Disc rate into every visible grid row, including a rate of 0, and
        /// then rebinds the grid so the new values show.
        /// </summary>
        private void btnSDiscRateFill_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            List<object> objectList = filterRowsList();
            if (objectList != null && objectList.Count > 0)
            {
                foreach (DynamicRetailPurchaseVouchersReportData data in objectList)
                {
                    data.NewSDiscRate = _viewModel._summaryData.HeaderSDiscRate;
                }
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
            }
        }
        /// <summary>
        /// Collects the grid rows for handles 0 up to VisibleRowCount - 1 and skips handles that
        /// return no row object.
        /// </summary>
        private List<object> filterRowsList()
        {
            List<object> objList = new List<object>();
            for (int row = 0; row < dynamicReport.dgReport.VisibleRowCount; row++)
            {
                object obd = dynamicReport.dgReport.GetRow(row);
                if (obd != null)
                {
                    objList.Add(dynamicReport.dgReport.GetRow(row));
                }
            }
            return objList;
        }
        /// <summary>
        /// Requires loaded rows and a non-empty filtered selection. It sends the sales-rate and S
        /// Disc changes first, then the modified-sales-rate records. After reporting success it
        /// zeroes both header rates so the next fill starts clean.
        /// </summary>
        private void btnUpdate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (classList != null && classList.Count > 0)
            {
                List<object> selectedClassList = new List<object>();
                selectedClassList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
                if (selectedClassList != null && selectedClassList.Count > 0)
                {
                    SalesRateAndSDiscRateUpdation(selectedClassList);
                    SavingUpdateBarcodesDetails(selectedClassList);
                    msh.MessageBox(MessageType.Information, "Data Updated Sucessfully.");
                    _viewModel._summaryData.HeaderSDiscRate = 0;
                    _viewModel._summaryData.HeaderSalesRate = 0;
                }
            }
        }
        /// <summary>
        /// Builds two batches from the selected rows: new sales rates, and changed S Disc rates.
        /// Each batch goes to the same procedure under a different save mode. A failure shows an
        /// error message instead of stopping the caller.
        /// </summary>
        private void SalesRateAndSDiscRateUpdation(List<object> localList)
        {
            try
            {
                XElement nswxele = new XElement("NewSaleRate");
                XElement nswxeleSDisc = new XElement("NewSDiscRate");
                foreach (DynamicRetailPurchaseVouchersReportData p in localList)
                {
                    // A row is sent only with a positive new rate, a barcode and a product id:
                    // NewSaleRate 0 or an empty barcode skips it.
                    if (p.NewSaleRate > 0 && !string.IsNullOrEmpty(p.BarcodeNumber) && p.ProductId > 0)
                    {
                        nswxele.Add(new XElement("NewSaleRateData",
                                      new XAttribute("Barcode", p.BarcodeNumber),
                                       new XAttribute("ExchangeRate", p.ExchangeRate),
                                     new XAttribute("Product", p.ProductId),
                                    new XAttribute("SaleRate", p.NewSaleRate)
                                    ));
                    }
                    // Only rows whose S Disc rate was changed are sent, since View copied the
                    // original into NewSDiscRate; the current SalesRate goes with each of them.
                    if (p.SDiscRate != p.NewSDiscRate && !string.IsNullOrEmpty(p.BarcodeNumber) && p.ProductId > 0)
                    {
                        nswxeleSDisc.Add(new XElement("NewSDiscRateData",
                                      new XAttribute("Barcode", p.BarcodeNumber),
                                       new XAttribute("ExchangeRate", p.ExchangeRate),
                                     new XAttribute("Product", p.ProductId),
                                     new XAttribute("SDiscRate", p.NewSDiscRate),
                                     new XAttribute("SaleRate", p.SalesRate)
                                    ));
                    }
                }
                // Both procedure calls run even when their element has no children.
                var response = dch.GetResultFromDataBase(SPName.RetSalesRateUpdationProfc.ToString(),
                                         nswxele, TransType.RetailReportUpdationSaveMode.ToString());
                var response1 = dch.GetResultFromDataBase(SPName.RetSalesRateUpdationProfc.ToString(),
                                        nswxeleSDisc, TransType.RetailSDiscReportUpdationSaveMode.ToString());

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

        }
        /// <summary>
        /// Builds one modified-sales-rate record per row with a positive new sales rate, carrying
        /// the barcode, its attribute ids, MRP, rates, the user id and the current date and 24-hour
        /// time. All records go to the voucher procedure in one call.
        /// </summary>
        private void SavingUpdateBarcodesDetails(List<object> localList)
        {
            XElement modifiedSalesRateXEle = new XElement("ModifiedSalesRate");
            foreach (DynamicRetailPurchaseVouchersReportData p in localList)
            {
                if (p.NewSaleRate > 0)
                {
                    //updating barcode details[In current Stock] for modified sales rate
                    XElement xEle = new VoucherDataHelper().GetModifedSalesRateDataXElement(_fmData.MenuItemId, _fmData.MenuItemId, p.BarcodeNumber,
                      p.ProductId, p.ColorId, p.SizeId, p.BrandId, p.CategoryId, p.SubCategoryId, p.TypeId, p.SubTypeId, p.StyleId, p.VariantId
                      , p.ConsignmentNo, p.PartNo2, p.MRP, p.NewSaleRate, p.SDiscRate, p.NewExchangeRate, LoginUserSession._userId, System.DateTime.Now.ToString("yyyy-MM-dd"), string.Format("{0:HH:mm:ss}", System.DateTime.Now));
                    modifiedSalesRateXEle.Add(xEle);
                }
            }
            // Runs outside any try block, so a failure here reaches btnUpdate_Click before its
            // success message.
            string result = dch.GetResultFromDataBase(SPName.RetVoucherProc.ToString(),
                     modifiedSalesRateXEle, TransType.SalesRateModification.ToString());
        }
        /// <summary>
        /// Replaces classList with the rows the print filter returns, so later focus navigation
        /// indexes this list. It prints barcodes only when that list is non-empty, and each item
        /// must cast to the report row type.
        /// </summary>
        private void btnBarcode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            List<object> objectList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            this.classList = objectList.Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
            if (this.classList != null && this.classList.Count > 0)
            {
                PrintHelper ph = new PrintHelper();
                ph.BarcodeFileGenerationAndPrintProcessForRMAReports(null, this.classList, false);
            }
        }
        #endregion
        #region MenuItemsEvents
        /// <summary>
        /// This Function is Used To Assign Context Menu To User
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            // Dispatches the grid context menu by item name to the attribute or ratio editor, and
            // only for a CustomMenuItem with a non-null Tag; other names are ignored and the
            // method always returns 0.
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null && cmi.Tag != null)
                {
                    if (cmi.Name.Equals("ModifyAttributes"))
                        new ReportCMenuItemHelper().BarcodeAttributesMenuItem_Click(cmi, dynamicReport.dgReport);
                    else if (cmi.Name.Equals("ModifyRatios"))
                        new ReportCMenuItemHelper().ModifyRatiosMenuItem_Click(cmi, dynamicReport.dgReport);
                }
            }
            return 0;
        }
        #endregion
    }
}

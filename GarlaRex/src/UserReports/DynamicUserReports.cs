/*
 * Shows a configurable report in a DevExpress grid inside a WPF user control. A report definition
 * (reportData) drives the option controls, columns, custom totals and pivot defaults. On View,
 * either the stored query with its placeholders filled in or a stored procedure is run, running
 * totals are computed, and the rows are optionally regrouped into bands before binding. Grid
 * events refresh the custom totals for cumulative columns and build a voucher context menu. Right
 * clicks set fRtoT and fmDataForContextMenu, which the menu handlers then read. Printing, export,
 * email and SMS all work from the rows the grid currently shows, and several of them read
 * configFeaturesData, which only ReportColumnsDesignProcess assigns during construction.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using BribeVo.BarcodePrinting;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using BribeVo.BarcodePrinting;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Besides its grid and menu event handlers, the control is driven through its public members:
    /// the ReportFeatures methods, ButtonProcess and HeaderCheckBoxProcess. Everything else is
    /// private and is reached only from these or from handlers wired in the two constructors.
    /// </summary>
    public class DynamicUserReports : UserControl, IReportWithSMS, IReportBtnClick, IDisposable
    {
        #region Class Variables

        /// <summary>
        /// The report definition. It holds the column and option lists, the query text or stored
        /// procedure name, the grouping keys and the current option values in _reportOptData, which
        /// GetValueByType, printing and SMS read.
        /// </summary>
        LandevelUserReportData reportData;
        /// <summary>
        /// Builds the option controls and the View and Pivot buttons, and applies row and cell
        /// styles each time the report is viewed.
        /// </summary>
        ReportDesignerHelper _dh;
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Column configuration returned by the grid designer. PivotProcess, ViewReport and
        /// SMSProcess read it, so it must have been assigned in the constructor before those run.
        /// </summary>
        ReportFeaturesData configFeaturesData;
        LandevelUserReportsHelper _helper;
        /// <summary>
        /// Permissions of the menu item that owns the right-clicked voucher. It is replaced on each
        /// right click over a VoucherNo cell and starts as an empty object, so the menu builder can
        /// always read its flags.
        /// </summary>
        LandevelMenuItemData fmDataForContextMenu;
        /// <summary>
        /// Voucher found by the last right click on a VoucherNo cell. Each of the four voucher menu
        /// handlers passes it on unchanged.
        /// </summary>
        FReportToTransData fRtoT;
        /// <summary>
        /// Shared helper that supplies menu item data and runs the transaction actions started from
        /// the voucher menu.
        /// </summary>
        ReportListHelper _rh = new ReportListHelper();

        /// <summary>
        /// Holds the options panel (spOptions) and the report grid (dynamicReport.dgReport). Most
        /// methods below reach the grid through it.
        /// </summary>
        public GetDynamicUserReportDesign _design;
        /// <summary>
        /// Rows of the last successful View. Each run replaces the list rather than adding to it,
        /// and with advanced grouping it holds the banded rows.
        /// </summary>
        List<DynamicReportDataObject> bodyDataSource = new List<DynamicReportDataObject>();
        /// <summary>
        /// Stays null when the constructor argument does not implement IReportButtons. In that case
        /// body buttons other than BCPrint do nothing.
        /// </summary>
        IReportButtons _ireportWiseButtons;
        
        #endregion

        #region New Overrided Constructor
        /// <summary>
        /// Constructor used for menu screens. It loads the report definition by menu item id and
        /// adds both the View and Pivot buttons.
        /// </summary>
        public DynamicUserReports(LandevelMenuItemData fmData, object ireportWiseButtons)        //from ControlFactory
        {
            // The design is built first because Design() creates the grid and the options panel
            // that every later step adds controls or handlers to.
            _design = new GetDynamicUserReportDesign();

            // The as-cast gives null for any object that is not an IReportButtons, including null
            // itself, without throwing.
            _ireportWiseButtons = ireportWiseButtons as IReportButtons;

            // The returned Grid becomes the whole visible content of this control.
            Grid design = _design.Design();

            this.Content = design;

            _fmData = fmData;
            _dh = new ReportDesignerHelper();
            _helper = new LandevelUserReportsHelper();
            // An empty menu item object, so ApplyVoucherNoContextMenu can read its flags even
            // before any voucher has been looked up.
            fmDataForContextMenu = new LandevelMenuItemData();

            // Loads the definition for this menu item from the database. The menu item id is the
            // only key used.
            reportData = _helper.GetDynamicUserReportData(fmData.MenuItemId);

            // Option controls are added to spOptions here, before the buttons, so the View and
            // Pivot buttons are appended after them in the panel.
            _dh.ReportOptionsDesignProcess(reportData, _design.spOptions, this);

            CustomButton viewButton = _dh.ViewButtonAddingProcess();
            CustomButton pivotButton = _dh.PivotButtonAddingProcess();


            // The View button runs the same path as ViewReport. The Pivot button opens the pivot
            // with the rows currently in the body.
            viewButton.Click += new RoutedEventHandler(btnView_Click);
            pivotButton.Click +=new RoutedEventHandler(Pivot_Click);

            _design.spOptions.Children.Add(viewButton);
            _design.spOptions.Children.Add(pivotButton);

            // With advanced grouping, the columns are not built here; AdvGroupingHelper adds
            // banded columns at view time. In that case configFeaturesData stays unassigned,
            // because ReportColumnsDesignProcess is its only setter.
            if (reportData.reportAdvGroupKeyData == null)
                ReportColumnsDesignProcess();

            // Registers the custom totals for cumulative columns. The grid asks for their values
            // later through dgReport_CustomSummary.
            SetCustomTotals();

            // Filter changes force the custom totals to be recomputed, because those totals are
            // taken from visible rows only.
            this._design.dynamicReport.dgReport.FilterChanged += new RoutedEventHandler(dgReport_FilterChanged);
            _design.dynamicReport.dgReport.CustomSummary += new CustomSummaryEventHandler(dgReport_CustomSummary);
            // Right clicks are handled in preview, so the voucher context menu is prepared before
            // the grid opens its menu.
            _design.dynamicReport.dgReport.PreviewMouseRightButtonDown += new MouseButtonEventHandler(dgReport_PreviewMouseRightButtonDown);

            // QtyToPrint edit mode is enabled only in this menu constructor; the administrator
            // constructor leaves it off.
            _design.EnableQtyToPrintToEditMode();

            // pivotTypesList must be filled before any pivot click, because
            // GetDefaultPivotTypeById returns an empty MstType when the list is missing.
            GetPivotTypesList();
        }

        void Pivot_Click(object sender, RoutedEventArgs e)
        {
            PivotProcess();
        }

        /// <summary>
        /// Hands the body rows, the layout-saving flag, the column list and the option data to
        /// ReportPivotProcess. The column list is either the saved configuration or the report
        /// columns given default pivot areas.
        /// </summary>
        private void PivotProcess()
        {
            int saveLayout;

            // Only role 1 takes the layout-saving flag from the report configuration; every other
            // user always gets 1.
            if (LoginUserSession._userRoleId == 1)
            {
                // ApplyAll is converted to an integer and used as the saveLayout argument passed
                // to the pivot process.
                saveLayout = Convert.ToInt32(configFeaturesData.ApplyAll);
            }
            else
                saveLayout = 1;

            if (configFeaturesData.configColumnsList != null)
            {


                // The saved configuration's column list is passed as a copy made by ToList.
                new ReportPivotProcess().PivotProcess(_fmData, this._design.GetBodyDataSource(), saveLayout,

                configFeaturesData.configColumnsList.ToList(), reportData._reportOptData);
            }
            else
            {
                // Without a saved configuration, each column gets a default pivot area by name.
                // Branch and date columns get type 0, product columns get 1, Qty and Gross get 3,
                // and everything else gets 2.
                for (int i = 0; i < reportData.reportColumnsList.Count; i++)
                {
                    // Names are compared with case-sensitive Equals. For example, "BranchId" gets
                    // area 0, while "branchid" falls through to the default area 2.
                    if (reportData.reportColumnsList[i].ColumnName.Equals("Branch") || reportData.reportColumnsList[i].ColumnName.Equals("BranchId") || reportData.reportColumnsList[i].ColumnName.Equals("Date"))
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(0);
                    }
                    else if (reportData.reportColumnsList[i].ColumnName.Equals("Product") || reportData.reportColumnsList[i].ColumnName.Equals("ProductId"))
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(1);
                    }
                    else if (reportData.reportColumnsList[i].ColumnName.Equals("Qty") || reportData.reportColumnsList[i].ColumnName.Equals("Gross"))
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(3);
                    }
                    else
                    {
                        reportData.reportColumnsList[i].PivotTypeCMD = GetDefaultPivotTypeById(2);
                    }
                }


                // The default areas are written onto reportData.reportColumnsList itself, so they
                // stay on those column objects after this call.
                new ReportPivotProcess().PivotProcess(_fmData, this._design.GetBodyDataSource(), saveLayout,
                    reportData.reportColumnsList, reportData._reportOptData);
            }
        }

        /// <summary>
        /// Null until GetPivotTypesList runs. Both constructors call it last, so it is filled
        /// before any pivot click can happen.
        /// </summary>
        List<MstType> pivotTypesList;
        private List<MstType> GetPivotTypesList()
        {
            // The list is rebuilt on each call, with one entry per DXPivotType value. Each Id is
            // the enum's numeric value and each name is its description text.
            pivotTypesList = new List<MstType>();

            foreach (DXPivotType val in Enum.GetValues(typeof(DXPivotType)))
            {
                string name = LoginUserSession.GetEnumDescription(val);
                pivotTypesList.Add(new MstType(Convert.ToInt32(val), name));
            }


            return pivotTypesList;
        }

        /// <summary>
        /// Returns the first pivot type in pivotTypesList whose Id equals the given id. The list is
        /// searched in enum order.
        /// </summary>
        private MstType GetDefaultPivotTypeById(long id)
        {
            if (pivotTypesList != null && pivotTypesList.Count > 0)
            {
                var pivotTypes = pivotTypesList.Where(x => x.Id.Equals(id)).ToList();

                if (pivotTypes != null && pivotTypes.Count > 0)
                    return pivotTypes[0];
            }

            // Returned when the list is empty or the id has no matching enum value.
            return new MstType();
        }

        private void DgReport_Loaded(object sender, RoutedEventArgs e)
        {
            BestfitAllColumns(sender);
        }

        private void BestfitAllColumns(object sender)
        {
        }
        #endregion

        #region Overrided Constructor For Created By Admin

        /// <summary>
        /// Constructor for reports built by an administrator. It takes the definition as given,
        /// adds only the Pivot button, fixes the grid height at 450 and does not enable QtyToPrint
        /// editing.
        /// </summary>
        public DynamicUserReports(LandevelMenuItemData fmData, LandevelUserReportData userreportData)        //from ControlFactory
        {
            // The administrator constructor uses the same layout as the menu constructor, but the
            // definition comes from the caller instead of a menu item lookup.
            _design = new GetDynamicUserReportDesign();

            Grid design = _design.Design();

            this.Content = design;

            _fmData = fmData;
            _dh = new ReportDesignerHelper();
            _helper = new LandevelUserReportsHelper();
            fmDataForContextMenu = new LandevelMenuItemData();

            // The supplied definition is used as is. Its option values, columns and query are
            // whatever the caller built.
            reportData = userreportData;

            // Option controls are built from the supplied definition. No View button is added in
            // this constructor, so a report can only be run here through ViewReport or a "View"
            // entry handled by ButtonProcess.
            _dh.ReportOptionsDesignProcess(reportData, _design.spOptions, this);

            if (reportData.reportAdvGroupKeyData == null)
                ReportColumnsDesignProcess();

            // Only the Pivot button is created, and it is appended after the option controls.
            CustomButton pivotButton = _dh.PivotButtonAddingProcess();
            pivotButton.Click +=new RoutedEventHandler(Pivot_Click);

            _design.spOptions.Children.Add(pivotButton);
            SetCustomTotals();

            // The fixed height of 450 is set only in this constructor.
            _design.dynamicReport.dgReport.Height = 450;
            this._design.dynamicReport.dgReport.FilterChanged += new RoutedEventHandler(dgReport_FilterChanged);
            _design.dynamicReport.dgReport.CustomSummary += new CustomSummaryEventHandler(dgReport_CustomSummary);

            _design.dynamicReport.dgReport.PreviewMouseRightButtonDown += new MouseButtonEventHandler(dgReport_PreviewMouseRightButtonDown);

            GetPivotTypesList();
        }

        /// <summary>
        /// Prepares or hides the voucher context menu based on the grid's current column and
        /// current item at the time of the right click.
        /// </summary>
        private void dgReport_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right clicks from anything other than a GridControl are ignored.
            var dataGridView = sender as GridControl;

            if (dataGridView != null)
            {
                // The current column is read as a GridColumn. When it is not one, nothing in the
                // menu changes.
                var column = dataGridView.CurrentColumn as GridColumn;
                string columnActualName = string.Empty;
                if (column != null)
                {
                    // Only a System.Windows.Data.Binding on the column gives a path. Any other
                    // binding type leaves columnActualName empty, so the menu is hidden.
                    var binding = column.Binding as System.Windows.Data.Binding;

                    if (binding != null)
                    {
                        // Only binding paths with at least three dot-separated segments give a
                        // column name; the third segment is compared with "VoucherNo", and any
                        // shorter path leaves the name empty.
                        string[] strbind = binding.Path.Path.Split('.');
                        if (strbind != null && strbind.Count() > 2)
                            columnActualName = strbind[2];
                    }

                    if (columnActualName.Equals("VoucherNo"))
                    {
                        if (dataGridView.CurrentItem != null)
                        {
                            // This must run before the menu is built, because the menu builder
                            // reads the permissions that this call stores in fmDataForContextMenu.
                            SetCellContentAndfmData(dataGridView);

                            // The menu is rebuilt on every right click, so the handlers act on the
                            // voucher in the current row.
                            dataGridView.ContextMenu = this.ApplyVoucherNoContextMenu();
                            // The menu is made visible explicitly, because an earlier right click
                            // on another column may have collapsed the previous one.
                            dataGridView.ContextMenu.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (dataGridView.ContextMenu != null)
                        {
                            // On other columns the existing menu is hidden, not removed.
                            dataGridView.ContextMenu.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds a voucher by its series number through the dbo.VoucherSeriesNo function and
        /// returns its menu item, transaction id, series and number, with VSNo set to the text that
        /// was searched.
        /// </summary>
        public FReportToTransData GetVoucherDataByVSNo(string vsno)
        {
            FReportToTransData tmpData = new FReportToTransData();

            // Quotes in the voucher number are doubled; for example, O'N becomes O''N. Only the
            // first matching row is read.
            string getcommd = " select TransId, MenuItemId,VS, VN from dbo.Voucher where dbo.VoucherSeriesNo(TransId) = '" + EscapeSqlText(vsno) + "'";

            // The query runs as plain text. Reading the row depends on the MenuItemId, TransId, VS
            // and VN columns being present.
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(getcommd);

            // When no voucher matches, an empty FReportToTransData is returned, so MenuItemId
            // stays at its default.
            if (dt != null && dt.Rows.Count > 0)
            {
                // The menu item id read here is later used to load the permissions that decide
                // which voucher menu items appear.
                tmpData.MenuItemId = Convert.ToInt32(dt.Rows[0]["MenuItemId"]);
                tmpData.TransId = Convert.ToInt64(dt.Rows[0]["TransId"]);
                tmpData.VNo = Convert.ToInt32(dt.Rows[0]["VN"]);
                tmpData.VS = dt.Rows[0]["VS"].ToString();
                tmpData.VSNo = vsno;
            }

            return tmpData;
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal and returns null for null.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Reads VoucherNo from the current row's _MyDict property through reflection, then looks
        /// up that voucher and the permissions of its menu item. Rows without that property or key
        /// leave fRtoT and fmDataForContextMenu as they were.
        /// </summary>
        private void SetCellContentAndfmData(GridControl gc)
        {
            if (gc != null)
            {
                if (gc.CurrentItem != null)   //to avoid "No Data to Display" error
                {
                    // Reflection is used because the row type is only known at run time. A null
                    // result means the row has no _MyDict property.
                    PropertyInfo prop = gc.CurrentItem.GetType().GetProperty("_MyDict");

                    if (prop != null)
                    {
                        // The is-check also fails for a null value, so a row with a null
                        // dictionary is skipped.
                        if (gc.CurrentItem.GetType().GetProperty("_MyDict").GetValue(gc.CurrentItem, null) is Dictionary<string, object>)
                        {
                            Dictionary<string, object> dictAssign = (Dictionary<string, object>)gc.CurrentItem.GetType().GetProperty("_MyDict").GetValue(gc.CurrentItem, null);

                            if (dictAssign != null && dictAssign.Count() > 0)
                            {
                                // A missing or null VoucherNo entry stops the lookup, so
                                // GetValueOfDict always receives a non-null value here.
                                if (dictAssign.ContainsKey("VoucherNo") && dictAssign["VoucherNo"] != null)
                                {
                                    string vsNo = GetValueOfDict(dictAssign["VoucherNo"]);

                                    // fRtoT is replaced even when no voucher matches. In that case
                                    // it holds an empty FReportToTransData.
                                    fRtoT = GetVoucherDataByVSNo(vsNo);

                                    // The voucher's own menu item decides which context menu items
                                    // appear.
                                    fmDataForContextMenu = _rh.GetLandevelMenuItemData(fRtoT.MenuItemId);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value's ToString text for strings and other types alike. It expects a
        /// non-null argument.
        /// </summary>
        private string GetValueOfDict(object obj)
        {
            string tmpCode = string.Empty;

            Type objType = obj.GetType();

            if (objType.Name.ToString().Equals("String"))
            {
                tmpCode = obj.ToString();
                return tmpCode;
            }
            else
            {
                return obj.ToString();
            }
        }

        /// <summary>
        /// Builds a new menu on each call from fmDataForContextMenu, adding View, Print, Edit and
        /// Delete in that order, each subject to its own flag.
        /// </summary>
        private ContextMenu ApplyVoucherNoContextMenu()
        {
            ContextMenu mnu = new ContextMenu();

            mnu.Background = Brushes.LightYellow;

            // Each item is added only when its permission flag equals 1. With no permissions, the
            // menu is empty.
            if (fmDataForContextMenu.CanView.Equals(1))
            {
                // The item's Name matches its Header. Its click handler reads fRtoT at click time,
                // not at build time.
                MenuItem mi = new MenuItem();
                mi.Name = "View";
                mi.Header = "View";
                mi.Click += new RoutedEventHandler(viewMenuItem_Click);
                mnu.Items.Add(mi);
            }

            if (fmDataForContextMenu.CanReprint.Equals(1))
            {
                MenuItem mi = new MenuItem();
                mi.Name = "Print";
                mi.Header = "Print";
                mi.Click += new RoutedEventHandler(printMenuItem_Click1);
                mnu.Items.Add(mi);
            }

            if (fmDataForContextMenu.CanEdit.Equals(1))
            {
                MenuItem mi = new MenuItem();
                mi.Name = "Edit";
                mi.Header = "Edit";
                mi.Click += new RoutedEventHandler(editMenuItem_Click);
                mnu.Items.Add(mi);
            }

            if (fmDataForContextMenu.CanDelete.Equals(1))
            {
                MenuItem mi = new MenuItem();
                mi.Name = "Delete";
                mi.Header = "Delete";
                mi.Click += new RoutedEventHandler(deleteMenuItem_Click);
                mnu.Items.Add(mi);
            }

            return mnu;
        }

        /// <summary>
        /// Each voucher action passes the same fRtoT and permissions to
        /// TransactionEditProcessFromReport, differing only in the action text "Edit", "Delete",
        /// "View" or "Print".
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _rh.TransactionEditProcessFromReport(fRtoT, "Edit", fmDataForContextMenu);
        }

        private void deleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _rh.TransactionEditProcessFromReport(fRtoT, "Delete", fmDataForContextMenu);
        }

        private void viewMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _rh.TransactionEditProcessFromReport(fRtoT, "View", fmDataForContextMenu);
        }

        private void printMenuItem_Click1(object sender, RoutedEventArgs e)
        {
            _rh.TransactionEditProcessFromReport(fRtoT, "Print", fmDataForContextMenu);
        }
        #endregion

        #region Right Click Context Menu
        /// <summary>
        /// Builds a Ledger, Edit and View menu. Each item carries the party name in its Tag, which
        /// the click handlers read back.
        /// </summary>
        private ContextMenu ApplyContextMenuForLeder(string partyName)
        {
            ContextMenu mnu = new ContextMenu();
            MenuItem mi = new MenuItem();
            mi.Name = "Ledger";
            mi.Header = "Ledger";
            mi.Tag = partyName;
            mi.Click += new RoutedEventHandler(mi_Click);

            MenuItem miModify = new MenuItem { Header = "Edit" };
            miModify.Tag = partyName;
            miModify.Click += new RoutedEventHandler(miModify_Click);

            MenuItem miView = new MenuItem { Header = "View" };
            miView.Click += new RoutedEventHandler(miView_Click);
            miView.Tag = partyName;
            mnu.Items.Add(mi);
            mnu.Items.Add(miModify);
            mnu.Items.Add(miView);

            mnu.Background = Brushes.LightYellow;
            return mnu;
        }

        /// <summary>
        /// The party name is read back from the clicked item's Tag. It stays empty when the sender
        /// is not a MenuItem or the Tag is null.
        /// </summary>
        private void mi_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;

            var mi = sender as MenuItem;

            if (mi != null)
            {
                if (mi.Tag != null)
                {
                    partyName = mi.Tag.ToString();
                }
            }

            // Loads the menu data for the Ledger screen and stores the party name in its Tag, then
            // opens the screen by menu item id.
            LandevelMenuItemData fmd = _rh.GetLandevelMenuItemData(Convert.ToInt32(MenuItemId.Ledger));
            fmd.Tag = partyName;
            new MainWindowPanelHelper().AssignScreenToContentPanel(fmd.MenuItemId);
        }

        /// <summary>
        /// Reads the party name from the item's Tag, loads the account ledger menu data, and looks
        /// up the master record with that name.
        /// </summary>
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;

            var mi = sender as MenuItem;

            if (mi != null)//To Acc Ledger
            {
                if (mi.Tag != null)
                {
                    partyName = mi.Tag.ToString();
                }
            }

            LandevelMenuItemData fmd = _rh.GetLandevelMenuItemData(Convert.ToInt32(MenuItemId.LandevelUserAccLedger));
            fmd.Tag = partyName;
            CommonMstData selectedofscreen = new ListHelper().GetMasterDataFromDataBaseUsingName(partyName, 101);
        }

        /// <summary>
        /// Takes the same steps as miModify_Click: Tag to party name, account ledger menu data,
        /// then a lookup of the master by name.
        /// </summary>
        private void miView_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;

            var mi = sender as MenuItem;

            if (mi != null)
            {
                if (mi.Tag != null)
                {
                    partyName = mi.Tag.ToString();
                }
            }

            LandevelMenuItemData fmd = _rh.GetLandevelMenuItemData(Convert.ToInt32(MenuItemId.LandevelUserAccLedger));
            fmd.Tag = partyName;
            CommonMstData selectedofscreen = new ListHelper().GetMasterDataFromDataBaseUsingName(partyName, 101);
        }

        /// <summary>
        /// Builds a Stock Ledger, Edit and View menu, with the item name stored in each Tag in the
        /// same way as the ledger menu.
        /// </summary>
        private ContextMenu ApplyContextMenuForStockLeder(string partyName)
        {
            ContextMenu mnu = new ContextMenu();
            MenuItem mi = new MenuItem();
            mi.Name = "StockLedger";
            mi.Header = "Stock Ledger";
            mi.Tag = partyName;
            mi.Click += new RoutedEventHandler(stockLedgerMi_Click);

            MenuItem miEdit = new MenuItem { Header = "Edit" };
            miEdit.Tag = partyName;
            miEdit.Click += new RoutedEventHandler(miEdit_Click);

            MenuItem miView = new MenuItem { Header = "View" };
            miView.Click += new RoutedEventHandler(minuView_Click);
            miView.Tag = partyName;
            mnu.Items.Add(mi);
            mnu.Items.Add(miEdit);
            mnu.Items.Add(miView);

            mnu.Background = Brushes.LightYellow;
            return mnu;
        }

        /// <summary>
        /// Opens the Stock Ledger screen by menu item id after storing the item name in the menu
        /// data's Tag.
        /// </summary>
        private void stockLedgerMi_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;

            var mi = sender as MenuItem;

            if (mi != null)
            {
                if (mi.Tag != null)
                {
                    partyName = mi.Tag.ToString();
                }
            }

            LandevelMenuItemData fmd = _rh.GetLandevelMenuItemData(Convert.ToInt32(MenuItemId.StockLedger));
            fmd.Tag = partyName;
            new MainWindowPanelHelper().AssignScreenToContentPanel(fmd.MenuItemId);
        }

        private void miEdit_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;

            var mi = sender as MenuItem;

            if (mi != null)
            {
                if (mi.Tag != null)
                {
                    partyName = mi.Tag.ToString();
                }
            }

            // The stock item master type id, converted to an integer, is the key for the
            // permission lookup.
            LandevelMenuItemData stockItemEditManPerData = _rh.GetLandevelMenuItemData(Convert.ToInt32(MstTypeId.StockItemMasterUS));

            // Nothing happens unless the user's CanEdit flag for stock item masters equals 1.
            if (stockItemEditManPerData.CanEdit.Equals(1))
            {
                LandevelMenuItemData fmd = _rh.GetLandevelMenuItemData(Convert.ToInt32(MenuItemId.LandevelUserStockItemMaster));
                fmd.Tag = partyName;
                CommonMstData selectedofscreen = new ListHelper().GetMasterDataFromDataBaseUsingName(partyName, Convert.ToInt32(MstTypeId.StockItemMasterUS));
            }
        }

        private void minuView_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;

            var mi = sender as MenuItem;

            if (mi != null)
            {
                if (mi.Tag != null)
                {
                    partyName = mi.Tag.ToString();
                }
            }

            LandevelMenuItemData stockItemEditManPerData = _rh.GetLandevelMenuItemData(Convert.ToInt32(MstTypeId.StockItemMasterUS));

            // Here the CanView flag is checked instead of CanEdit. Otherwise the steps match
            // miEdit_Click.
            if (stockItemEditManPerData.CanView.Equals(1))
            {
                LandevelMenuItemData fmd = _rh.GetLandevelMenuItemData(Convert.ToInt32(MenuItemId.LandevelUserStockItemMaster));
                fmd.Tag = partyName;
                CommonMstData selectedofscreen = new ListHelper().GetMasterDataFromDataBaseUsingName(partyName, Convert.ToInt32(MstTypeId.StockItemMasterUS));
            }
        }
        #endregion

        #region Datagrid's Custom Total
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            // Custom totals are not recalculated by the grid on filtering, so they are refreshed
            // by hand here.
            this._design.dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Fills the total of each custom summary item whose field is a cumulative column. The
        /// value is taken from the grid's visible rows, not built up from the values the event
        /// supplies.
        /// </summary>
        private void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            // Only GridSummaryItem entries are handled. Any other summary item is left unchanged.
            var item = e.Item as GridSummaryItem;

            if (item != null)
            {
                if (reportData != null && reportData.reportColumnsList != null && reportData.reportColumnsList.Count() > 0)
                {
                    // Cumulative columns are found by comparing DataType with the name of
                    // LandevelDataTypes.Cumulative.
                    List<LandevelReportColumnsData> refDecColData = reportData.reportColumnsList.Where(x => x.DataType.Equals(LandevelDataTypes.Cumulative.ToString())).ToList();

                    if (refDecColData != null && refDecColData.Count > 0)
                    {
                        for (int i = 0; i < refDecColData.Count(); i++)
                        {
                            // Only the column whose name equals this summary item's FieldName is
                            // filled, so each item gets its own column's value.
                            if (refDecColData[i].ColumnName != item.FieldName)
                                continue;

                            CumulativeColumnData ccData;
                            CumulativeColumnHelper _cch = new CumulativeColumnHelper();
                            // The per-column settings are loaded by column name each time the
                            // event fires for that column.
                            ccData = _cch.GetCumulativeColData(refDecColData[i].ColumnName);

                            // When DontCumulative is 0, the total is the running value already
                            // stored on the last visible row. Otherwise the total is worked out
                            // from the visible rows and shown with a sign prefix and suffix.
                            if (ccData.DontCumulative == 0)
                            {
                                CumulativeSummaryValueFilling(refDecColData[i].ColumnName, e);
                            }
                            else
                            {
                                NonCumulativeSummaryValueFilling(ccData, e);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the total to the named column's value on the last visible row, taking running
        /// totals already written into the rows as the final figure.
        /// </summary>
        private void CumulativeSummaryValueFilling(string colName, CustomSummaryEventArgs e)
        {
            List<DynamicReportDataObject> dynBodyDataSource = new List<DynamicReportDataObject>();

            // VisibleRowCount and GetRow follow the current filter and sort, so the total reflects
            // only what the user sees. This is why FilterChanged forces a recalculation.
            for (int i = 0; i < this._design.dynamicReport.dgReport.VisibleRowCount; i++)
            {
                // Visible indexes are turned into row handles, then into row objects. Null rows
                // are skipped.
                DynamicReportDataObject row = (DynamicReportDataObject)this._design.dynamicReport.dgReport.GetRow(this._design.dynamicReport.dgReport.GetRowHandleByVisibleIndex(i));

                if (row != null)
                {
                    dynBodyDataSource.Add(row);
                }
            }
            
            if (dynBodyDataSource.Count > 0)
            {
                // The last visible row holds the final running value. When the rows are re-sorted
                // or filtered, a different row's value becomes the total.
                DynamicReportDataObject lastRowData = dynBodyDataSource[dynBodyDataSource.Count() - 1];

                if (lastRowData != null)
                {
                    object intVal = lastRowData.GetResultOfMember(colName);

                    // A null value leaves e.TotalValue as it was.
                    if (intVal != null)
                        e.TotalValue = intVal;
                }
            }
        }

        /// <summary>
        /// Asks CumulativeColumnHelper for a summary over the visible rows, then sets the total as
        /// text with the configured sign prefix and suffix.
        /// </summary>
        private void NonCumulativeSummaryValueFilling(CumulativeColumnData ccData, CustomSummaryEventArgs e)
        {
            List<DynamicReportDataObject> dynBodyDataSource = new List<DynamicReportDataObject>();

            for (int i = 0; i < this._design.dynamicReport.dgReport.VisibleRowCount; i++)
            {
                DynamicReportDataObject row = (DynamicReportDataObject)this._design.dynamicReport.dgReport.GetRow(this._design.dynamicReport.dgReport.GetRowHandleByVisibleIndex(i));

                if (row != null)
                {
                    dynBodyDataSource.Add(row);
                }
            }

            if (dynBodyDataSource.Count > 0)
            {
                CumulativeColumnHelper _cch = new CumulativeColumnHelper();
                // The helper receives the column settings and only the visible rows, so
                // filtered-out rows do not count.
                object intVal = _cch.GetSummaryValues(ccData, dynBodyDataSource);

                if (intVal != null)
                {
                    string strPreSuf = string.Empty;

                    decimal decVal;

                    // If the value cannot be parsed, decVal stays 0 and the total shows "0.00".
                    decimal.TryParse(intVal.ToString(), out decVal);

                    // Positive values are wrapped in the positive prefix and suffix. For example,
                    // 1250 with prefix "Cr " and an empty suffix becomes "Cr 1250.00".
                    if (decVal > 0)
                    {
                        strPreSuf = ccData.PositivePrefix + decVal.ToString("0.00") + ccData.PositiveSuffix;
                    }
                    else if (decVal < 0)
                    {
                        // Negative values are shown without the minus sign, using the negative
                        // prefix and suffix instead. For example, -12.5 with prefix "(" and suffix
                        // ")" becomes "(12.50)".
                        strPreSuf = ccData.NegativePrefix + Math.Abs(decVal).ToString("0.00") + ccData.NegativeSuffix;
                    }
                    else
                    {
                        // Zero gets no prefix or suffix and is shown as "0.00".
                        strPreSuf = decVal.ToString("0.00");
                    }

                    // The total is a string, so the footer shows the formatted text instead of a
                    // number.
                    e.TotalValue = strPreSuf;
                }
            }
        }

        /// <summary>
        /// Each constructor calls this once, after the columns have been designed. Each call adds
        /// new summary items to TotalSummary.
        /// </summary>
        private void SetCustomTotals()
        {
            if (reportData != null && reportData.reportColumnsList != null && reportData.reportColumnsList.Count() > 0)
            {
                List<LandevelReportColumnsData> refDecColData = reportData.reportColumnsList.Where(x => x.DataType.Equals(LandevelDataTypes.Cumulative.ToString())).ToList();

                if (refDecColData != null && refDecColData.Count > 0)
                {
                    for (int i = 0; i < refDecColData.Count(); i++)
                    {
                        // One Custom summary item is registered for each cumulative column. Its
                        // value is only filled in by dgReport_CustomSummary.
                        this._design.dynamicReport.dgReport.TotalSummary.Add(DevExpress.Data.SummaryItemType.Custom, refDecColData[i].ColumnName);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The only place configFeaturesData is assigned. A null or empty column list leaves it
        /// null and leaves Tag unchanged.
        /// </summary>
        private void ReportColumnsDesignProcess()
        {
            if (reportData.reportColumnsList != null && reportData.reportColumnsList.Count() > 0)
            {
                // The designer builds the grid columns from the definition and returns the
                // configuration used later for styling, pivot and SMS.
                configFeaturesData = _design.dynamicReport.AddReportDesignWithConfiguration(_fmData, reportData.reportColumnsList.ToArray(), this);

                // The colour configuration is kept in Tag for later row and cell styling.
                this.Tag = configFeaturesData.AllColorColsXEle;
            }
        }

        #region ReportFeatures

        public Int32 ReportID { get; set; }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public Int32 ReportOptions()
        { 
            return 1; 
        }

        /// <summary>
        /// Applies row and cell styles from configFeaturesData, runs the report, and returns true
        /// whatever the outcome of the run.
        /// </summary>
        public bool ViewReport()
        {
            _dh.AssignRowAndCellStyle(_design.dynamicReport, _design.dynamicReport.dgReport, configFeaturesData);

            // UseSP equal to 1 runs the stored procedure; any other value runs the query with
            // placeholders filled in.
            if (reportData.UseSP == 1)
                ViewReportProcessBySP();
            else
                ViewReportProcess();
            return true; 
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewReport();
        }

        /// <summary>
        /// Fills the query's placeholders with option values, runs it, computes running totals,
        /// optionally regroups the rows into bands, and binds the result to the grid.
        /// </summary>
        private void ViewReportProcess()
        {
            #region Replace the Options With Value

            // The working copy of the query. The definition's Query text itself is not changed.
            string str = reportData.Query;
            // Placeholders are written as @@#Name@@#. Splitting "a='@@#FromDate@@#' and
            // b=@@#BranchId@@#" gives ["a='", "FromDate", "' and b=", "BranchId", ""], so every
            // second piece is an option name.
            string[] strsub = Regex.Split(str, "@@#");
            if (strsub != null && strsub.Count() > 0)
            {
                // For example, "where b=@@#BranchId@@#" with a single-select combo whose Id is 5
                // becomes "where b=5". Trim also removes leading and trailing spaces from the
                // whole query after each replacement.
                foreach (string strin in strsub)
                {
                    // Only pieces that still appear wrapped in markers in the current text are
                    // replaced, so SQL fragments between the markers are left alone. Once a name
                    // is replaced, a repeat of that name no longer matches.
                    if (str.Contains("@@#" + strin + "@@#"))
                    {
                        string keyName = GetValueByType(strin);
                        // Values are put into the query text as they come from GetValueByType, so
                        // string options must already have their quotes doubled there.
                        str = str.Replace("@@#" + strin + "@@#", keyName).Trim();
                    }
                }
            }

            #endregion

            // The rows are mapped to the report's column definitions. A null result leaves the
            // grid bound to its previous rows.
            bodyDataSource = new GetDataBaseResultHelper().GetResultFromDBForReports(str, reportData.reportColumnsList);
            if (bodyDataSource != null)
            {
                CumulativeCalculationProcess(bodyDataSource);

                if (reportData.reportAdvGroupKeyData != null)
                {

                    // Running totals are computed on the flat rows before grouping replaces the
                    // list with banded rows.
                    bodyDataSource = new AdvGroupingHelper(reportData, bodyDataSource, _design.dynamicReport).AddGridControlBands();

                }

                // The source is cleared first, so the grid rebinds even when the same list
                // instance is assigned again.
                _design.dynamicReport.dgReport.ItemsSource = null;
                _design.dynamicReport.dgReport.ItemsSource = bodyDataSource;
            }

            // The totals are refreshed even when no new rows were bound.
            this._design.dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Reads the stored procedure's parameters, fills each from the option with the same name
        /// without '@', runs the procedure, and binds the result the same way ViewReportProcess
        /// does.
        /// </summary>
        private void ViewReportProcessBySP()
        {
            string spName = string.Empty;

            // A leading "dbo." schema is dropped before the parameter lookup. For example,
            // "dbo.rptSales" becomes "rptSales" and "DBO.x" becomes "x", while "sales.rptX" and
            // names without a dot are passed unchanged.
            string[] spSplitWithDot = reportData.SPName.Split('.');

            if (spSplitWithDot != null && spSplitWithDot.Count() > 1)
            {
                if (spSplitWithDot[0].ToLower().Equals("dbo"))
                {
                    spName = spSplitWithDot[1];
                }
                else
                    spName = reportData.SPName;
            }
            else
                spName = reportData.SPName;

            Dictionary<string, string> Params = new Dictionary<string, string>();

            // The parameter table supplies the Parameter_name and Type columns read below, one row
            // per parameter.
            DataTable spParamsTbl = new ReportListHelper().GetInputsFromSPNameQuery(spName);

            string paramValue = string.Empty;

            if (spParamsTbl != null && spParamsTbl.Rows.Count > 0)
            {
                for (int i = 0; i < spParamsTbl.Rows.Count; i++)
                {
                    string parameterName = spParamsTbl.Rows[i]["Parameter_name"].ToString();
                    string parameterDataType = spParamsTbl.Rows[i]["Type"].ToString();

                    // Rows with an empty parameter name add nothing to either the parameter
                    // dictionary or the value list.
                    if (!string.IsNullOrEmpty(parameterName))
                    {
                        
                        string str = string.Empty;

                        string parameterNameWithoutAtTheRate = string.Empty;

                        string parameterValue = string.Empty;

                        // Text, xml and datetime parameters are sent as quoted, escaped literals
                        // declared as nvarchar(max). Every other type goes in unquoted, with the
                        // type the procedure reports.
                        switch (parameterDataType.ToLower().ToString())
                        {
                            case "nvarchar":
                            case "nvarchar(250)":
                            case "nvarchar(max)":
                            case "xml":
                            case "datetime":
                            case "varchar":
                            case "char":
                            case "date":

                                // The '@' is removed so the name matches an option's column name.
                                // For example, "@BranchId" is looked up as "BranchId".
                                parameterNameWithoutAtTheRate = parameterName.Replace("@", "");

                                parameterValue = "'" + EscapeSqlText(_rh.GetValueByType(parameterNameWithoutAtTheRate, reportData)) + "'";

                                str = parameterName + " nvarchar(max)";
                                break;
                            default:

                                parameterNameWithoutAtTheRate = parameterName.Replace("@", "");

                                // Values for other types are taken from ReportListHelper as they
                                // are, without quotes or escaping.
                                parameterValue = _rh.GetValueByType(parameterNameWithoutAtTheRate, reportData);

                                str = parameterName + " " + parameterDataType;
                                break;
                        }

                        if (!(Params.ContainsKey(parameterName)))
                        {
                            Params.Add(str, parameterValue);
                        }

                        // Non-empty values are joined with " , " in parameter order, for example
                        // "'2016-01-01' , 5". A parameter whose value is empty adds nothing to
                        // this list.
                        if (!(string.IsNullOrEmpty(paramValue)))
                        {

                            if (!(string.IsNullOrEmpty(parameterValue)))
                            {
                                paramValue = paramValue + " , " + parameterValue;
                            }
                        }
                        else
                        {
                            if (!(string.IsNullOrEmpty(parameterValue)))
                            {
                                paramValue = parameterValue;
                            }
                        }
                    }
                }
            }

            // The full SPName, including any schema, is used for the call; the stripped name was
            // only used to read the parameters.
            DataTable dt = new GetDataBaseResultHelper().GetDataTableBySPName(reportData.SPName, paramValue, Params);

            if (dt != null && dt.Rows.Count > 0)
            {
                // The DataTable is turned into row objects according to the report's column
                // definitions.
                bodyDataSource = new GetDataBaseResultHelper().GetReportDataListUsingDataTable(dt, reportData.reportColumnsList);

                if (bodyDataSource != null)
                {
                    // Running totals are computed before grouping, in the same order as the query
                    // path.
                    CumulativeCalculationProcess(bodyDataSource);

                    if (reportData.reportAdvGroupKeyData != null)
                    {

                        bodyDataSource = new AdvGroupingHelper(reportData, bodyDataSource, _design.dynamicReport).AddGridControlBands();

                    }

                    // The source is set to null and then assigned again, so the grid rebinds even
                    // when the list instance is the same.
                    _design.dynamicReport.dgReport.ItemsSource = null;
                    _design.dynamicReport.dgReport.ItemsSource = bodyDataSource;
                }
            }
            else
            {
                // An empty result leaves the previous rows in the grid; only this message is
                // shown.
                new ControlFactory.CustomMessageBox(MessageType.Information, "Data not found for given options.").ShowDialog();
            }

            // The totals are refreshed in both the found and the not-found cases.
            this._design.dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Gives the rows and column definitions to CumulativeColumnHelper. Its work on the passed
        /// list is the only effect, since nothing is returned.
        /// </summary>
        private void CumulativeCalculationProcess(List<DynamicReportDataObject> bodyList)
        {
            CumulativeColumnHelper _cch = new CumulativeColumnHelper();

            _cch.ReportCumulativeProcess(bodyList, reportData.reportColumnsList);
        }

        /// <summary>
        /// Turns one option into text for the query, formatted by the DataType of the first option
        /// with that column name: dates, escaped strings, combo Ids, integers or decimals.
        /// </summary>
        private string GetValueByType(string str)
        {
            string tmpCode = string.Empty;

            // The lookup uses reportOptionsList, not the report columns, so only option controls
            // decide the format.
            List<LandevelReportColumnsData> optionsCtrlData = reportData.reportOptionsList.Where(x => x.ColumnName.Equals(str)).ToList();

            if (optionsCtrlData != null && optionsCtrlData.Count() > 0)
            {
                if (optionsCtrlData[0].DataType.Equals(LandevelDataTypes.Date.ToString()))
                {
                    // Dates go into the query as yyyy-MM-dd text.
                    tmpCode = reportData._reportOptData.GetDateTimeResultOfMember(str).ToString("yyyy-MM-dd");
                    return tmpCode;
                }
                else if (optionsCtrlData[0].DataType.Equals(LandevelDataTypes.String.ToString()))
                {
                    tmpCode = EscapeSqlText(reportData._reportOptData.GetStringResultOfMember(str));
                    return tmpCode;
                }
                else if (optionsCtrlData[0].DataType.Equals(LandevelDataTypes.Combo.ToString()))
                {
                    string strCode = string.Empty;

                    if (optionsCtrlData[0].MultiSelection == 0)
                    {
                        // Single-select combos put in the selected Id.
                        strCode = reportData._reportOptData.GetCommonMstDataResultOfMember(str).Id.ToString();
                    }
                    else if (optionsCtrlData[0].MultiSelection == 1)
                    {
                        if (optionsCtrlData[0].combocheckBoxList.Count() > 0 && optionsCtrlData[0].combocheckBoxList[0].Selected
                            && optionsCtrlData[0].combocheckBoxList[0].Name.Equals("All"))
                        {
                            // Choosing "All" as the first, selected entry puts in a sub-select
                            // instead of an Id list. It covers all ungrouped, active masters of
                            // the related types, so the query text must use the placeholder inside
                            // "in (...)".
                            strCode = "Select MstId from dbo.Mst Where TypeId in (" + new ReportListHelper().GetMstTypeIdListData(Convert.ToInt32(optionsCtrlData[0].MstType.Id)) + ") and GroupId=0 and Inactive != 1";
                        }
                        else
                        {
                            // For example, with entries 3, 7 and 12 selected, the result is
                            // "3,7,12" in list order.
                            List<ReportSelectionCommonMstData> selectedData = optionsCtrlData[0].combocheckBoxList.Where(x => x.Selected).ToList();

                            // Selected Ids are joined with commas, for example "3,7,12". An empty
                            // selection gives an empty string.
                            foreach (CommonMstData cmd in selectedData)
                            {
                                if (string.IsNullOrEmpty(strCode))
                                    strCode += cmd.Id.ToString();
                                else
                                    strCode = strCode + "," + cmd.Id.ToString();
                            }
                        }
                    }

                    // A combo with a MultiSelection value other than 0 or 1 returns an empty
                    // string.
                    return strCode;
                }
                else if (optionsCtrlData[0].DataType.Equals(LandevelDataTypes.Int.ToString()))
                {
                    tmpCode = reportData._reportOptData.GetIntResultOfMember(str).ToString();
                    return tmpCode;
                }
                else if (optionsCtrlData[0].DataType.Equals(LandevelDataTypes.Amount.ToString()) || optionsCtrlData[0].DataType.Equals(LandevelDataTypes.Rate.ToString()) || optionsCtrlData[0].DataType.Equals(LandevelDataTypes.Qty.ToString()))
                {
                    // Amount, Rate and Qty options use the decimal value's default ToString.
                    tmpCode = reportData._reportOptData.GetDecimalResultOfMember(str).ToString();
                    return tmpCode;
                }
                else if (optionsCtrlData[0].DataType.Equals("Decimal"))
                {
                    tmpCode = reportData._reportOptData.GetDecimalResultOfMember(str).ToString();
                    return tmpCode;
                }
            }
            else
            {
                // Names with no matching option column are still read as strings from the option
                // data.
                return EscapeSqlText(reportData._reportOptData.GetStringResultOfMember(str));
            }

            // An option whose DataType matches none of the branches, such as a check box, returns
            // an empty string.
            return tmpCode;
        }

        /// <summary>
        /// Opens the print designer with one sample body row and the report's option values as
        /// header data. No real report rows are used.
        /// </summary>
        public void PrintDesign()
        {
            LandevelAdvPrintHelper fdph = new LandevelAdvPrintHelper(_fmData);
            // Selects the SRDesign print mode, so the helper opens the layout designer instead of
            // printing.
            fdph.selectedPrintMode = LandevelPrintMode.SRDesign.ToString();

            Dictionary<string, object> sampleRowData = new Dictionary<string, object>();

            foreach (LandevelReportColumnsData refColData in reportData.reportColumnsList)
            {
                // The design print needs one sample row with a placeholder object per distinct
                // column name; real values do not matter.
                if (!sampleRowData.ContainsKey(refColData.ColumnName))
                    sampleRowData.Add(refColData.ColumnName, new object());
            }

            List<PrintingDataObjects> bodyDatum = new List<PrintingDataObjects>();

            bodyDatum.Add(new PrintingDataObjects() { Name = "Body1", Obj = sampleRowData });

            // Nothing opens when the report has no option data.
            if (reportData._reportOptData != null)
                fdph.PrintDesignProcess(reportData._reportOptData._MyDict, bodyDatum, new Dictionary<string, object>());
        }

        /// <summary>
        /// Prints the visible rows, with the option values as header data and totals for the Amount
        /// and Qty columns. It always returns true.
        /// </summary>
        public bool PrintReport()
        {
            AdvPrintHelper adv = new AdvPrintHelper(_fmData);
            // Rows are gathered in visible order, so the printout follows the grid's current
            // filter and sort.
            List<DynamicReportDataObject> dynBodyDataSource = new List<DynamicReportDataObject>();

            for (int i = 0; i < this._design.dynamicReport.dgReport.VisibleRowCount; i++)
            {
                DynamicReportDataObject row = (DynamicReportDataObject)this._design.dynamicReport.dgReport.GetRow(this._design.dynamicReport.dgReport.GetRowHandleByVisibleIndex(i));

                if (row != null)
                {
                    dynBodyDataSource.Add(row);
                }
            }

            // Only Amount and Qty columns are summed, and only over visible rows. For example,
            // rows with Qty 2 and 3 give dicSum["Qty"] = 5.
            List<LandevelReportColumnsData> colData = reportData.reportColumnsList.Where(x => x.DataType.Equals(LandevelDataTypes.Amount.ToString()) || x.DataType.Equals(LandevelDataTypes.Qty.ToString())).ToList();

            Dictionary<string, object> dicSum = new Dictionary<string, object>();
            if (colData.Count > 0)
            {
                foreach (LandevelReportColumnsData colDat in colData)
                {
                    // A repeated column name is summed only once.
                    if (!dicSum.ContainsKey(colDat.ColumnName))
                        dicSum.Add(colDat.ColumnName, dynBodyDataSource.Sum(x => x.GetDecimalResultOfMember(colDat.ColumnName)));
                }
            }

            // The last argument is passed as 0 to PrintProcessForAll.
            adv.PrintProcessForAll(reportData._reportOptData._MyDict, dynBodyDataSource, dicSum,0);
            
            return true;
        }

        /// <summary>
        /// Prints the visible rows with a column list. With grouping, the columns come from the
        /// grid bands; without it, the report columns plus Amount and Qty sums are used. It always
        /// returns true.
        /// </summary>
        public bool AdvPrintReport()
        {
            AdvPrintHelper adv = new AdvPrintHelper(_fmData);
            List<DynamicReportDataObject> dynBodyDataSource = new List<DynamicReportDataObject>();

            for (int i = 0; i < this._design.dynamicReport.dgReport.VisibleRowCount; i++)
            {
                DynamicReportDataObject row = (DynamicReportDataObject)this._design.dynamicReport.dgReport.GetRow(this._design.dynamicReport.dgReport.GetRowHandleByVisibleIndex(i));

                if (row != null)
                {
                    dynBodyDataSource.Add(row);
                }
            }

            List<LandevelReportColumnsData> adv_Rep_Col;
            Dictionary<string, object> dicSum;
            if (reportData.reportAdvGroupKeyData != null)
            {
                // The band-based list gives the print helper the grouped field names the grid
                // actually shows.
                adv_Rep_Col = GetAdvGroupReportColumnsList();

                // Grouped printing passes no sums, so totals come from the banded columns
                // themselves.
                adv.PrintProcessForAll(reportData._reportOptData._MyDict, dynBodyDataSource, new Dictionary<string, object>(), adv_Rep_Col, _design.dynamicReport);
            }
            else
            {
                List<LandevelReportColumnsData> colData = reportData.reportColumnsList.Where(x => x.DataType.Equals(LandevelDataTypes.Amount.ToString()) || x.DataType.Equals(LandevelDataTypes.Qty.ToString())).ToList();

                dicSum = new Dictionary<string, object>();
                if (colData.Count > 0)
                {
                    foreach (LandevelReportColumnsData colDat in colData)
                    {
                        if (!dicSum.ContainsKey(colDat.ColumnName))
                            dicSum.Add(colDat.ColumnName, dynBodyDataSource.Sum(x => x.GetDecimalResultOfMember(colDat.ColumnName)));
                    }
                }

                // Without grouping, the plain report columns and the grid are passed with the
                // sums.
                adv.PrintProcessForAll(reportData._reportOptData._MyDict, dynBodyDataSource, dicSum, reportData.reportColumnsList, _design.dynamicReport);
            }

            return true;
        }


        /// <summary>
        /// Builds a print column list from the grid's bands, keeping only band columns that match a
        /// report column, then adds total columns when grouping totals are enabled.
        /// </summary>
        private List<LandevelReportColumnsData> GetAdvGroupReportColumnsList()
        {
            List<LandevelReportColumnsData> Adv_Rep_Col = new List<LandevelReportColumnsData>();
            if (_design.dynamicReport.dgReport.Bands.Count > 0)
            {
                for (int i = 0; i < _design.dynamicReport.dgReport.Bands.Count; i++)
                {

                    // The band header's text is the prefix used in the grouped field names matched
                    // below.
                    string headerCaption = _design.dynamicReport.dgReport.Bands[i].Header.ToString();

                    for (int j = 0; j < _design.dynamicReport.dgReport.Bands[i].Columns.Count; j++)
                    {
                        // Banded columns are named band header plus column name. For example, band
                        // "North" and column "Qty" give the field name "NorthQty".
                        List<LandevelReportColumnsData> cData = reportData.reportColumnsList.Where(y => headerCaption + y.ColumnName == _design.dynamicReport.dgReport.Bands[i].Columns[j].FieldName).ToList();
                        // Band columns that match no report column are left out of the print list.
                        if (cData != null && cData.Count > 0)
                        {

                            LandevelReportColumnsData cNData = new LandevelReportColumnsData();
                            // The banded field name becomes the column name, while caption and
                            // data type are copied from the matched report column.
                            cNData.ColumnName = _design.dynamicReport.dgReport.Bands[i].Columns[j].FieldName;
                            // An empty caption falls back to the column name.
                            cNData.Caption = cData[0].Caption == string.Empty ? cData[0].ColumnName : cData[0].Caption;
                            cNData.DataType = cData[0].DataType;
                            Adv_Rep_Col.Add(cNData);
                        }

                    }

                }

                // When TotalSum is 1, a "Total"+name column is added for each grouped value column
                // that is not String, data or Date. This matches the total columns the grouping
                // adds.
                int KeyIsTotalSum = reportData.reportAdvGroupKeyData.TotalSum;

                if (KeyIsTotalSum.Equals(1))
                {
                    // Only report columns that also appear in the grouping value list are
                    // considered for total columns.
                    List<LandevelReportColumnsData> cDataq = reportData.reportColumnsList.Where(y => reportData.reportAdvGroupValueList.Any(z => z.ColumnName == y.ColumnName)).ToList();

                    foreach (LandevelReportColumnsData d in cDataq)
                    {
                        if (d.DataType != "String" && d.DataType != "data" && d.DataType != "Date")
                        {
                            LandevelReportColumnsData cndt = new LandevelReportColumnsData();

                            cndt.ColumnName = "Total" + d.ColumnName;

                            // For example, value column "Qty" with an empty caption gives column
                            // "TotalQty" captioned "Total Qty". With caption "Quantity", it gives
                            // "Total Quantity".
                            cndt.Caption = d.Caption == string.Empty ? "Total " + d.ColumnName : "Total " + d.Caption;
                            cndt.DataType = d.DataType;

                            Adv_Rep_Col.Add(cndt);
                        }
                    }
                }
            }

            return Adv_Rep_Col;
        }





        /// <summary>
        /// Exports the definition and the current grid through DynamicExportHelper and returns the
        /// string that the helper produces.
        /// </summary>
        public string ExportReport()
        {
            return new DynamicExportHelper(_fmData).ExportProcess(reportData, _design.dynamicReport.dgReport);      
        }



        /// <summary>
        /// Exports the grid, then sends the file for this menu item only when the returned path
        /// names an existing file. Otherwise it returns false. The XElement argument is not read.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            string file = new DynamicExportHelper(_fmData).ExportProcess(reportData,_design.dynamicReport.dgReport);

            if (!string.IsNullOrEmpty(file))
            {
                if (File.Exists(file))
                {
                    return _helper.SendingtheExportedFile(file, _fmData.MenuItemId);
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the report configuration for this menu item and returns true without checking any
        /// result.
        /// </summary>
        public virtual bool SaveConfigSettings()
        {
            _helper.ReportConfigurationProcess(reportData, _fmData);

            return true;
        }

        /// <summary>
        /// Refreshes through LandevelUserReportsHelper for this menu item.
        /// </summary>
        public void RefreshReport()
        {
            _helper.RefreshProcess(_fmData);
        }

        public void ClearReport()
        {
            // Clear does the same refresh as RefreshReport.
            _helper.RefreshProcess(_fmData);
        }

        public void SMSReport()
        {
            SMSProcess();
        }

        /// <summary>
        /// Sends an SMS for the visible rows. When configFeaturesData.EnableMsgBox is 1, the user
        /// first types a message; with no visible rows, only the "There is no Data." box is shown.
        /// </summary>
        private void SMSProcess()
        {
            if (this._design.dynamicReport.dgReport.VisibleRowCount > 0)
            {
                if (configFeaturesData.EnableMsgBox == 1)
                {
                    // The typed text comes back in _narrationData.Narration1 and is passed on as
                    // the message body.
                    NarrationShortCutKeyForBodyUC win = new NarrationShortCutKeyForBodyUC(string.Empty, "Message");

                    // The SMS is sent only when the message window is closed with OK.
                    if (win.win.OKClicked)
                    {
                        DoSMSProcess(win._narrationData.Narration1);
                    }
                }
                else
                    DoSMSProcess(string.Empty);

            }
            else
            {
                new ControlFactory.CustomMessageBox(MessageType.Information, "There is no Data.").ShowDialog();
            }
        }

        /// <summary>
        /// Builds the SMS values in this order: the typed message, the visible option values, then
        /// the Amount and Qty sums over the visible rows. It then sends one SMS request for those
        /// rows.
        /// </summary>
        private void DoSMSProcess(string message)
        {
            List<DynamicReportDataObject> dynBodyDataSource = new List<DynamicReportDataObject>();

            for (int i = 0; i < this._design.dynamicReport.dgReport.VisibleRowCount; i++)
            {
                DynamicReportDataObject row = (DynamicReportDataObject)this._design.dynamicReport.dgReport.GetRow(this._design.dynamicReport.dgReport.GetRowHandleByVisibleIndex(i));

                if (row != null)
                {
                    dynBodyDataSource.Add(row);
                }
            }

            // Only options whose IsHidden equals 0 are added to the SMS values.
            List<LandevelReportColumnsData> options = reportData.reportOptionsList.Where(x => x.IsHidden.Equals(0)).ToList();
            List<LandevelReportColumnsData> colData = reportData.reportColumnsList.Where(x => x.DataType.Equals(LandevelDataTypes.Amount.ToString())
                || x.DataType.Equals(LandevelDataTypes.Qty.ToString())).ToList();

            Dictionary<string, object> dicSum = new Dictionary<string, object>();

            // "MessageBox" is added first, so an option or column with that name is then skipped.
            if (!string.IsNullOrEmpty(message))
                dicSum.Add("MessageBox", message);

            if (options.Count > 0)
            {
                foreach (LandevelReportColumnsData refColData in options)
                {
                    AddDefaultValuesToDict(dicSum, refColData, reportData._reportOptData);
                }
            }

            if (colData.Count > 0)
            {
                foreach (LandevelReportColumnsData colDat in colData)
                {
                    if (!dicSum.ContainsKey(colDat.ColumnName))
                        dicSum.Add(colDat.ColumnName, dynBodyDataSource.Sum(x => x.GetDecimalResultOfMember(colDat.ColumnName)));
                }
            }

            // No SMS and no success message are produced when the visible row list is empty.
            if (dynBodyDataSource != null && dynBodyDataSource.Count > 0)
            {
                // The success message is shown without checking any result from SMSAdvHelper.
                new SMSAdvHelper().SMSProcess(_fmData, dynBodyDataSource, dicSum);
                new ControlFactory.CustomMessageBox(MessageType.Information, "SMS Sent Successfully.").ShowDialog();
            }
        }

        /// <summary>
        /// Adds one entry for the option, formatted by its DataType, and returns the same
        /// dictionary so calls can be chained.
        /// </summary>
        private Dictionary<string, object> AddDefaultValuesToDict(Dictionary<string, object> dict, LandevelReportColumnsData columnData, DynamicReportDataObject _reportOptData)
        {
            // Keys that are already present are never overwritten, so earlier entries win.
            // CheckBox options add nothing.
            if (!dict.ContainsKey(columnData.ColumnName))
            {

                switch (columnData.DataType)
                {
                    case "Int":

                        if (columnData.ColumnName != null && !string.IsNullOrEmpty(columnData.ColumnName))
                            dict.Add(columnData.ColumnName, _reportOptData.GetIntResultOfMember(columnData.ColumnName));
                        else
                            dict.Add(columnData.ColumnName, 0);
                        break;

                    case "Decimal":
                    case "Amount":
                    case "Rate":
                    case "Qty":
                        if (columnData.ColumnName != null && !string.IsNullOrEmpty(columnData.ColumnName))
                            dict.Add(columnData.ColumnName, _reportOptData.GetDecimalResultOfMember(columnData.ColumnName));
                        else
                            dict.Add(columnData.ColumnName, Decimal.Zero);
                        break;

                    case "Combo":
                    case "ComboString":
                    case "CustomCombo":

                        string strCode = string.Empty;

                        if (columnData.MultiSelection == 0)
                        {
                            // For a single-select combo, the selected master's Name is used, not
                            // its Id as in the query text.
                            strCode = reportData._reportOptData.GetCommonMstDataResultOfMember(columnData.ColumnName).Name.ToString();
                        }
                        else if (columnData.MultiSelection == 1)
                        {
                            // For a multi-select combo, the selected names are joined with commas,
                            // for example "North,South". An empty selection gives an empty string.
                            List<ReportSelectionCommonMstData> selectedData = columnData.combocheckBoxList.Where(x => x.Selected).ToList();

                            foreach (CommonMstData cmd in selectedData)
                            {
                                if (string.IsNullOrEmpty(strCode))
                                    strCode += cmd.Name;
                                else
                                    strCode = strCode + "," + cmd.Name;
                            }
                        }

                        dict.Add(columnData.ColumnName, strCode);
                        break;

                    case "Date":
                        // Dates in messages use dd-MM-yyyy, unlike the yyyy-MM-dd used in query
                        // text.
                        string tmpCode = _reportOptData.GetDateTimeResultOfMember(columnData.ColumnName).ToString("dd-MM-yyyy");

                        dict.Add(columnData.ColumnName, tmpCode);
                        break;

                    case "CheckBox":
                        break;
                    default:

                        // Any other type, such as String, is read as text from the option data.
                        if (columnData != null && !string.IsNullOrEmpty(columnData.ColumnName))
                            dict.Add(columnData.ColumnName, _reportOptData.GetStringResultOfMember(columnData.ColumnName));
                        else
                            dict.Add(columnData.ColumnName, string.Empty);
                        break;
                }
            }

            return dict;
        }

        public void BulkEmailReport()
        {
        }



        #endregion



        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion

        /// <summary>
        /// Routes a button from the options panel or a grid row by the column's TabName and
        /// ColumnName. Names that match no case do nothing.
        /// </summary>
        public virtual void ButtonProcess(object sender, RoutedEventArgs e, LandevelReportColumnsData columnData, DynamicReportDataObject rowData)
        {
          
            if (columnData != null)
            {
                // Columns whose TabName starts with "B" are row buttons in the body and act on
                // rowData. All others are header buttons.
                if (columnData.TabName.StartsWith("B"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BCPrint":
                            // In the body, BCPrint prints labels for the clicked row only. In the
                            // header, it prints every body row.
                            BCRowWisePrintProcess(rowData);
                            break;
                        default:
                            if (_ireportWiseButtons != null)
                            {
                                // Other body buttons are forwarded only for the "FI Jewellery"
                                // module; in any other module they do nothing.
                                switch (_fmData.Module)
                                {
                                    case "FI Jewellery":
                                        _ireportWiseButtons.BodyButtonClickProcess(rowData, columnData, _fmData.MenuItemId);
                                        break;
                                }
                            }
                            break;
                    }
                }
                else
                {


                    switch (columnData.ColumnName)
                    {
                        // Header "View" and "Pivot" run the same handlers as the panel's View and
                        // Pivot buttons.
                        case "View":
                            btnView_Click(sender, e);
                            break;
                        case "Pivot":
                            Pivot_Click(sender, e);
                            break;
                        case "BCPrint":
                            BCPrintProcess();
                            break;

                        case "QtyToPrintFill":
                            // Only a header QtyToPrintFill button triggers this copy, and it acts
                            // on the rowData it is given.
                            QtyToPrintFillProcessForCYRAREL(rowData);
                            break;
                    }
                }
                
            }
        }

        /// <summary>
        /// Sets Qty on every body row to the clicked row's QtyToPrint, for example 4 on all rows.
        /// It uses all body rows, not only the visible ones.
        /// </summary>
        private void QtyToPrintFillProcessForCYRAREL(DynamicReportDataObject rowData)
        {
            if (rowData != null)
            {

                // GetBodyDataSource returns the grid's body rows. An empty or null list skips the
                // copy but still refreshes the totals.
                List<DynamicReportDataObject> dynBodyDataSource = this._design.GetBodyDataSource();
                if (dynBodyDataSource != null && dynBodyDataSource.Count > 0)
                {
                    for (int i = 0; i < dynBodyDataSource.Count; i++)
                    {
                        // Copies the clicked row's QtyToPrint into Qty on every body row, then
                        // refreshes the totals.
                        dynBodyDataSource[i].AssignKeyValue("Qty", rowData.GetDecimalResultOfMember("QtyToPrint"));
                    }
                }

                this._design.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }


        /// <summary>
        /// Sends just the clicked row, with the report definition, to barcode file generation and
        /// printing. A null row does nothing.
        /// </summary>
        private void BCRowWisePrintProcess(DynamicReportDataObject rowData)
        {
            if(rowData!=null)
            {
                List<DynamicReportDataObject> dynBodyDataSource = new List<DynamicReportDataObject>();               
 
                    // Prints labels for the clicked row only.
                    dynBodyDataSource.Add(rowData);
                
                new BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(reportData, dynBodyDataSource);
            }
        }

        /// <summary>
        /// Sends all body rows to barcode printing. When there are none, the "Body Required." box
        /// is shown instead.
        /// </summary>
        private void BCPrintProcess()
        {
            List<DynamicReportDataObject> dynBodyDataSource = this._design.GetBodyDataSource();
            // Labels need at least one body row.
            if (dynBodyDataSource != null && dynBodyDataSource.Count > 0)
            {
                new BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(reportData, dynBodyDataSource);
            }
            else
                new ControlFactory.CustomMessageBox(MessageType.Information, "Body Required.").ShowDialog();
        }

        /// <summary>
        /// When a header check box changes, reloads every custom option combo (CustomReportOpt
        /// above 0) from the current report data. Only a null columnData stops it.
        /// </summary>
        public virtual void HeaderCheckBoxProcess(object sender, RoutedEventArgs e, LandevelReportColumnsData columnData, DynamicReportDataObject rowData)
        {
            if (columnData != null)
            {
                List<LandevelReportColumnsData> customReportOptionColumns = reportData.reportOptionsList.Where(x => x.CustomReportOpt > 0).ToList();
                if (customReportOptionColumns.Count > 0)
                {
                    for (int i = 0; i < customReportOptionColumns.Count; i++)
                    {
                        if (customReportOptionColumns[i].CustomReportOpt > 0)
                        {
                            // The combo lists are reloaded from the current report data whenever
                            // the header check box changes.
                            List<CommonMstData> val = new ReportListHelper().GetCustomReportOptionsComboList(customReportOptionColumns[i].CustomReportOpt, reportData);

                            // Only WPF ComboBox and DevExpress ComboBoxEdit controls are
                            // refreshed. Any other UIElement keeps its old items.
                            if (customReportOptionColumns[i].UIElement != null && customReportOptionColumns[i].UIElement is ComboBox)
                            {
                                ComboBox cmb = customReportOptionColumns[i].UIElement as ComboBox;
                                // The source is cleared first so the combo rebinds to the new
                                // list.
                                cmb.ItemsSource = null;
                                cmb.ItemsSource = val;
                            }
                            else if (customReportOptionColumns[i].UIElement != null && customReportOptionColumns[i].UIElement is DevExpress.Xpf.Editors.ComboBoxEdit)
                            {
                                DevExpress.Xpf.Editors.ComboBoxEdit cmb = customReportOptionColumns[i].UIElement as DevExpress.Xpf.Editors.ComboBoxEdit;
                                cmb.ItemsSource = null;
                                cmb.ItemsSource = val;
                            }
                        }
                    }
                }
            }
        }
    }
}

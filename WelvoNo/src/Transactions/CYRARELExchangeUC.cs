/*
 * Builds an exchange lookup window. It lays out a header and a body grid from a screen
 * configuration and finds earlier sales bills for the current branch by date range, bill number,
 * barcode, customer id, customer name or mobile number. Header buttons, and Enter in some header
 * text boxes, go through ButtonProcess and TextBoxPreviewKeyDown to lookup methods. Each lookup
 * first rebuilds the plain body, then runs a SQL query and copies the rows into the body data
 * source. Choosing a bill swaps the body for the exchange layout, fills it with that bill's items
 * and keeps its TransId in _exTransId. Every method shares _configData (header values and body
 * definitions) and mainGrid, which is replaced each time the body is rebuilt.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;

using System.Collections.Generic;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.Others;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System.Linq;
using TalleTor.Constants;
using ZendaVan.BriroRen.Tool;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Screen logic for the exchange window; it overrides the base transaction hooks for button
    /// clicks, key presses and config buttons, and implements IFSubWindowConfig so the window's
    /// layout can be reconfigured through GetConfigData.
    /// </summary>
    public class CYRARELExchangeUC : FusilBaseTrans, IFSubWindowConfig
    {
        #region Global Variables

        /// <summary>
        /// Designer that builds header and body controls into mainGrid from _configData; it is
        /// created with this instance so designed controls can call back into the overridden hooks.
        /// </summary>
        FusilTransDesigner _dh;
        /// <summary>
        /// Grid holding the designed controls; every body rebuild returns a new reference that is
        /// stored back here, so it must not be cached elsewhere.
        /// </summary>
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        public FusilTransProcess _oth;
        /// <summary>
        /// Panel produced from mainGrid that becomes the content of cwin.
        /// </summary>
        public CustomGrid mainGridPanel;
        FIDevExpHelper _dexph;
        FusilDesignerHelper _fdh;
        /// <summary>
        /// Branch the window works in; every lookup query filters on it, and BranchValidation
        /// blocks lookups while it is zero or negative.
        /// </summary>
        long _branchId;
        /// <summary>
        /// TransId of the bill whose items were last loaded into the exchange body; set only when
        /// the old-bill query returns rows.
        /// </summary>
        public long _exTransId;

        #endregion

        //Constructor
        public CYRARELExchangeUC(long branchId)
        {
            // Stored before any lookup can run because every query and BranchValidation read it.
            _branchId = branchId;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            // Starts from the default exchange column layout, which the next line overrides with
            // whatever is saved for the Exchange tab and the logged-in user's role.
            _configData = new CYRARELExchangeDesign().GetCYRARELExchangeCols();
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(TalleTor.LandevelEnums.FOtherTabs.Exchange), LoginUserSession._userRoleId, _configData);

            // The header is designed before the panel is built and the body after it, so the panel
            // wraps the grid that already holds the header controls.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGridPanel = _oth.MainGridProcess(mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Wraps the panel in the custom window with OK and Close buttons and the title
            // Exchange, passing this instance so the window can reach the screen's hooks.
            this.cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Exchange",false,this);
            // Size defaults are filled in only after configuration is applied, so a saved non-zero
            // size wins over the defaults.
            _configData= SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // Focus is set on Loaded rather than in the constructor because controls cannot take
            // focus before the window is shown.
            cwin.Loaded += Cwin_Loaded;
        }

        // Event's

        private void Cwin_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the cursor in the first focusable control defined by the current configuration.
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// A zero height or width means the configuration left the size unset; for example a saved
        /// height of 0 and width of 800 becomes 600 by 800. The same object is changed and
        /// returned.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
            {
                configdata.WindowHeight = 600.0;
            }
            if (configdata.WindowWidth == 0)
            {
                configdata.WindowWidth = 640;
            }

            return configdata;
        }
        public void Dispose()
        {
        }

        #region Events

        /// <summary>
        /// Routes grid button clicks by where the button sits: addresses starting with H are header
        /// buttons, and the Body address holds the per-row button that opens a bill for exchange. A
        /// null columnData or an unknown name does nothing, and 1 is returned in every case.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        // The three lookup buttons run only when a branch is set; otherwise
                        // BranchValidation shows its error and nothing is queried.
                        case "Get":
                            if (BranchValidation())
                                DateRangeGetProcess();
                            break;

                        case "GetBillNo":
                            if (BranchValidation())
                                BillNoGetProcess();
                            break;

                        case "GetCID":
                            if (BranchValidation())
                                CustomerIdButtonProcess();
                            break;
                        case "Clear":
                            // Clears both header and body values, then refocuses the first control
                            // so the user can start a new search at once.
                            ClearProcess();
                            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.Body.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "GetExData":
                            // rowData is the clicked row of the bill list, carrying the TransId
                            // and other columns filled by FillingBodyDataSource.
                            AssignExchangeBody(rowData);
                            break;

                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Reacts only to Enter, so ordinary typing in these fields goes through untouched. Every
        /// path returns 1.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    if (columnData.Address.StartsWith("H"))
                    {
                        switch (columnData.ColumnName)
                        {
                            case "BillNo":
                            case "Barcode":
                                if (BranchValidation())
                                {
                                    // Bill number and barcode are cleared only after the lookup,
                                    // because BillNoGetProcess reads them from the header. They
                                    // are cleared even when nothing was found, ready for the next
                                    // scan.
                                    BillNoGetProcess();
                                    _configData._headerData.AssignKeyValue(UnHoldEnum.BillNo.ToString(), string.Empty);
                                    _configData._headerData.AssignKeyValue(UnHoldEnum.Barcode.ToString(), string.Empty);
                                }
                                break;

                            case "CustomerId":
                            case "CustomerName":
                            case "MobileNo":
                                if (BranchValidation())
                                {
                                    // The three customer fields are cleared after the search for
                                    // the same reason; CustomerIdButtonProcess decides which one
                                    // to use.
                                    CustomerIdButtonProcess();
                                    _configData._headerData.AssignKeyValue(UnHoldEnum.Customerid.ToString(), string.Empty);
                                    _configData._headerData.AssignKeyValue(UnHoldEnum.CustomerName.ToString(), string.Empty);
                                    _configData._headerData.AssignKeyValue(UnHoldEnum.MobileNo.ToString(), string.Empty);
                                }
                                break;
                        }
                    }
                }
            }
            return 1;
        }



        #endregion

        #region Methods

        /// <summary>
        /// Replaces the bill list with the exchange layout and loads the chosen bill's items. The
        /// current body grid is removed and the definition list emptied, the exchange definitions
        /// are loaded and role configuration applied again, and the body is redesigned. The stored
        /// old-bill query is then run with rowData's values and its rows are filled into the ExBody
        /// grid.
        /// </summary>
        void AssignExchangeBody(FTransDynamicData rowData)
        {

            var oldbilltransid = rowData.GetStringTValue(FCols.OldBillTransId.ToString());
            BFD bdf11 = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            // The old body grid must be taken out of mainGrid before the definitions are cleared,
            // because its BFD is what points at the grid control to remove.
            mainGrid = _dexph.RemoveDevBodyGrid(bdf11.DevExpGC, mainGrid);
            // Emptied so that only the exchange definitions added next are present when the body
            // is redesigned.
            _configData.BfdList.Clear();

            string q;

            //Exchange Bfd setting

            new CYRARELExchangeDesign().GetExchangeBFD(_configData);

            // Applied again because the exchange definitions were just rebuilt from their defaults
            // and need the role's saved settings.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(TalleTor.LandevelEnums.FOtherTabs.Exchange), LoginUserSession._userRoleId, _configData);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            // The SQL text is looked up by query name and the CYRARELSales menu id, not written
            // here.
            q = new GetFusilQueiresHelper().GetLandevelQueriesData(TalleTor.LandevelEnums.CYRARELQueriesEnum.ExchangeGetByOldBillTransId.ToString(), TalleTor.LandevelEnums.MenuItemId.CYRARELSales.GetHashCode());
            // Values from the selected row are put into the query text before it runs, so the row
            // must hold whatever columns the stored query refers to.
            DataTable dt = new GetFusilQueiresHelper().ReplaceValuesAndExecuteQuery(q, rowData, null);

            if (dt != null && dt.Rows.Count > 0)
            {

                // Set only on success, so a failed lookup keeps the previous value.
                _exTransId = rowData.GetLongTValue("TransId");
                BFD bfd = _fdh.GetBFD(FTabs.ExBody.ToString(), _configData);

                // Fills the exchange body from the result rows through the barcode-adding process,
                // the same path used when items are added by barcode.
                new SIBarcodeAddingProcess().BodyFillingProcessByBarcode(dt, bfd, _configData, new CYRARELSchemesTypes(0));
                _dexph.AssignGridControlRowFocusByIndex(bfd, 0);
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Invalid voucher.").ShowDialog();
            }
        }

        /// <summary>
        /// Guards every lookup: a branch id of zero or less shows an error and returns false.
        /// </summary>
        bool BranchValidation()
        {
            if (_branchId > 0)
            {
                return true;
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Branch required.").ShowDialog();
                return false;
            }
        }


        void ClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        /// <summary>
        /// Finds unlinked sales bills for one customer, trying customer id first, then name, then
        /// mobile number, and using only the first field that holds a value. Each query keeps bills
        /// whose age in days, by DATEDIFF against today, is at most the configured exchange days.
        /// With 7 exchange days a bill from 5 days ago is listed and one from 8 days ago is not.
        /// </summary>
        void CustomerIdButtonProcess()
        {
            // Restores the plain bill-list body first, since an earlier selection may have left
            // the exchange layout in place.
            AssignDynamicBody();
            var customerid = _configData._headerData.GetIntTValue(UnHoldEnum.Customerid.ToString());
            // Customer id wins whenever it is positive, even if a name or mobile number is also
            // typed.
            if (customerid > 0)
            {
                // Columns are the voucher number, the date as dd-mm-yyyy (SQL Server style 105),
                // TransId, bill value (the amount before round-off plus the round-off), and
                // customer name and mobile with nulls turned into empty strings. These names
                // become the keys that FillingBodyDataSource copies into each body row.
                string q = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                                   " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                                    " b.TransId as TransId, " + Environment.NewLine +
                                    " s.BVBfrRoundoff + s.RoundoffAmt as BillValue, " + Environment.NewLine +
                                    " isnull(c.Name,'') as CustomerName," + Environment.NewLine +
                                    " isnull(c.MobileNo,'') as MobileNo" + Environment.NewLine +
                                    " from dbo.CYRARELSalesHeader  a " + Environment.NewLine +
                                    " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                                    " join dbo.FSecHeader s on b.TransId = s.TransId " + Environment.NewLine +
                                    " join dbo.FCustomerMst c on a.CustomerId = c.CustomerId " + Environment.NewLine +
                                    " where a.CustomerId IN(" + customerid.ToString() + ") " + Environment.NewLine +
                                    " and b.BranchId = " + _branchId.ToString() + Environment.NewLine +
                                    " and  dbo.GetTransMenuId(a.TransId) = " + TalleTor.LandevelEnums.MenuItemId.CYRARELSales.GetHashCode().ToString() + Environment.NewLine +
                                    " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)  and DATEDIFF(Day,  b.Date, GETDATE())<= " + LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "No bills found to this Id.").ShowDialog();
                }
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.CustomerName.ToString())))
            {
                // Single quotes in the name are doubled, so O'Neil goes into the query as O''Neil.
                // LIKE is used with no wildcards added, so the name must match as typed unless the
                // user types % or _ in it.
                string q = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                                   " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                                    " b.TransId as TransId, " + Environment.NewLine +
                                    " s.BVBfrRoundoff + s.RoundoffAmt as BillValue, " + Environment.NewLine +
                                    " isnull(c.Name,'') as CustomerName," + Environment.NewLine +
                                    " isnull(c.MobileNo,'') as MobileNo" + Environment.NewLine +
                                    " from dbo.CYRARELSalesHeader  a " + Environment.NewLine +
                                    " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                                    " join dbo.FSecHeader s on b.TransId = s.TransId " + Environment.NewLine +
                                    " join dbo.FCustomerMst c on a.CustomerId = c.CustomerId " + Environment.NewLine +
                                    " where c.Name like ('" + _configData._headerData.GetStringTValue(UnHoldEnum.CustomerName.ToString()).Replace("'", "''") + "') " + Environment.NewLine +
                                    " and b.BranchId = " + _branchId.ToString() + Environment.NewLine +
                                    " and dbo.GetTransMenuId(a.TransId) = " + TalleTor.LandevelEnums.MenuItemId.CYRARELSales.GetHashCode().ToString() + Environment.NewLine +
                                    " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)  and DATEDIFF(Day,  b.Date, GETDATE())<= " + LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "No bills found to this name").ShowDialog();
                }
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.MobileNo.ToString())))
            {
                // Same query as the name search, matching c.MobileNo instead of c.Name.
                string q = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                                   " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                                    " b.TransId as TransId, " + Environment.NewLine +
                                    "s.BVBfrRoundoff + s.RoundoffAmt as BillValue, " + Environment.NewLine +
                                    "  isnull(c.Name,'') as CustomerName," + Environment.NewLine +
                                    "  isnull(c.MobileNo,'') as MobileNo" + Environment.NewLine +
                                    " from dbo.CYRARELSalesHeader  a " + Environment.NewLine +
                                    " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                                    " join dbo.FSecHeader s on b.TransId = s.TransId " + Environment.NewLine +
                                    " join dbo.FCustomerMst c on a.CustomerId = c.CustomerId " + Environment.NewLine +
                                    " where c.MobileNo like ('" + _configData._headerData.GetStringTValue(UnHoldEnum.MobileNo.ToString()).Replace("'", "''") + "') " + Environment.NewLine +
                                    " and b.BranchId = " + _branchId.ToString() + Environment.NewLine +
                                    " and dbo.GetTransMenuId(a.TransId) = " + TalleTor.LandevelEnums.MenuItemId.CYRARELSales.GetHashCode().ToString() + Environment.NewLine +
                                    " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) and DATEDIFF(Day,  b.Date, GETDATE())<= " + LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "No bills found to this Mobile No.").ShowDialog();
                }
            }
            else
            {
                // Reached when the id is zero or less and both name and mobile number are empty.
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please enter customer id or customer name.").ShowDialog();
            }
        }

        /// <summary>
        /// Finds unlinked sales bills in this branch by bill number, or by barcode when the bill
        /// number is empty, within the exchange-day limit. When exactly one bill row comes back, it
        /// is opened for exchange at once; otherwise the list stays for the user to pick from.
        /// </summary>
        void BillNoGetProcess()
        {
            AssignDynamicBody();
            if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.BillNo.ToString())))
            {
                // The bill number is compared with dbo.VoucherSeriesNo(TransId), the same value
                // shown as VoucherNo, so the user types the number as displayed.
                string q = "select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                            " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                            " b.TransId as TransId, " + Environment.NewLine +
                            " c.BVBfrRoundoff + c.RoundoffAmt as BillValue, " + Environment.NewLine +
                            "  isnull(e.Name,'') as CustomerName, " + Environment.NewLine +
                            "  isnull(e.MobileNo,'') as MobileNo " + Environment.NewLine +
                            " from dbo.Voucher a" + Environment.NewLine +
                            " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                            " join dbo.FSecHeader c on b.TransId = c.TransId " + Environment.NewLine +
                            " join dbo.CYRARELSalesHeader d on a.TransId = d.TransId " + Environment.NewLine +
                            " left join dbo.FCustomerMst e on d.CustomerId = e.CustomerId " + Environment.NewLine +
                            " Where a.MenuItemId = " + MenuItemId.CYRARELSales.GetHashCode().ToString() + Environment.NewLine +
                            " and b.BranchId = " + _branchId.ToString() + Environment.NewLine +
                            " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                            " and dbo.VoucherSeriesNo(a.TransId) = '" + _configData._headerData.GetStringTValue(UnHoldEnum.BillNo.ToString()).Replace("'", "''") + "' and DATEDIFF(Day,  b.Date, GETDATE())<= " + LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                    // Reads the rows just filled into the body to see how many bills were found.
                    BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    List<FTransDynamicData> dsource = _dexph.GetBodyDataSource(bfd).ToList();
                    // With several rows nothing is opened automatically; the user picks one with
                    // the row's GetExData button.
                    if (dsource != null && dsource.Count == 1)
                    {
                        // Opening the single match replaces the bill list just shown with that
                        // bill's exchange items.
                        AssignExchangeBody(dsource[0]);

                    }
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid voucher no.").ShowDialog();
                }
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.Barcode.ToString())))
            {
                // Joins the stock ledger and barcode master to find bills containing the barcode.
                // Each ledger row holding that barcode gives a result row, so one bill can appear
                // more than once, and then the single-row automatic opening below does not happen.
                string q = "select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                            " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                            " b.TransId as TransId, " + Environment.NewLine +
                            " c.BVBfrRoundoff + c.RoundoffAmt as BillValue, " + Environment.NewLine +
                            "  isnull(e.Name,'') as CustomerName, " + Environment.NewLine +
                            "  isnull(e.MobileNo,'') as MobileNo " + Environment.NewLine +
                            " from dbo.Voucher a" + Environment.NewLine +
                            " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                            " join dbo.FSecHeader c on b.TransId = c.TransId " + Environment.NewLine +
                            " join dbo.CYRARELSalesHeader d on a.TransId = d.TransId " + Environment.NewLine +
                            " left join dbo.FCustomerMst e on d.CustomerId = e.CustomerId " + Environment.NewLine +
                            " join dbo.FStockLedger f on a.TransId = f.TransId " + Environment.NewLine +
                            " join dbo.FBarcodeMst g on f.BarcodeId = G.BarcodeId " + Environment.NewLine +
                            " Where a.MenuItemId = " + MenuItemId.CYRARELSales.GetHashCode().ToString() + Environment.NewLine +
                            " and b.BranchId = " + _branchId.ToString() + Environment.NewLine +
                            " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                            " and G.Barcode = '" + _configData._headerData.GetStringTValue(UnHoldEnum.Barcode.ToString()).Replace("'", "''") + "' and DATEDIFF(Day,  b.Date, GETDATE())<= " + LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                    BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    List<FTransDynamicData> dsource = _dexph.GetBodyDataSource(bfd).ToList();
                    if (dsource != null && dsource.Count == 1)
                    {
                        AssignExchangeBody(dsource[0]);

                    }
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Barcode.").ShowDialog();
                }
            }
            else
            {
                // Reached when both the bill number and the barcode fields are empty.
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please enter voucher no or Barcode.").ShowDialog();
            }
        }


        /// <summary>
        /// Resets the body to the plain bill-list layout. It removes the current body grid, clears
        /// all body definitions, loads the standard definitions and redesigns the body into
        /// mainGrid. Every lookup calls it first, so results always land in the list layout even
        /// after an exchange body was shown.
        /// </summary>
        void AssignDynamicBody()
        {
            BFD bdf1 = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            mainGrid = _dexph.RemoveDevBodyGrid(bdf1.DevExpGC, mainGrid);
            _configData.BfdList.Clear();
            new CYRARELExchangeDesign().GetBFD(_configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Lists unlinked sales bills of this branch dated between the header's from and to dates,
        /// oldest first. The exchange-day limit is checked beforehand by ExchangeDaysValidation
        /// rather than inside the query.
        /// </summary>
        void DateRangeGetProcess()
        {
            AssignDynamicBody();
            if (ExchangeDaysValidation())
            {
                // Dates are written as yyyy-MM-dd so the database reads them the same whatever the
                // client's culture; BETWEEN includes both ends.
                string q = "select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                                    " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                                    " b.TransId as TransId, " + Environment.NewLine +
                                    " c.BVBfrRoundoff + c.RoundoffAmt as BillValue, " + Environment.NewLine +
                                    "  isnull(e.Name,'') as CustomerName, " + Environment.NewLine +
                                    "  isnull(e.MobileNo,'') as MobileNo " + Environment.NewLine +
                                    " from dbo.Voucher a " + Environment.NewLine +
                                    " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                                    " join dbo.FSecHeader c on b.TransId = c.TransId " + Environment.NewLine +
                                    " join dbo.CYRARELSalesHeader d on a.TransId = d.TransId " + Environment.NewLine +
                                    " left join dbo.FCustomerMst e on d.CustomerId = e.CustomerId " + Environment.NewLine +
                                    " Where a.MenuItemId = " + MenuItemId.CYRARELSales.GetHashCode().ToString() + Environment.NewLine +
                                    " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) " + Environment.NewLine +
                                    " and b.BranchId = " + _branchId.ToString() + Environment.NewLine +
                                    " and b.Date between '" + _configData._headerData.GetDateTimeTValue(UnHoldEnum.Fromdate.ToString()).ToString("yyyy-MM-dd") + "' and '" + _configData._headerData.GetDateTimeTValue(UnHoldEnum.Todate.ToString()).ToString("yyyy-MM-dd") + "'  order by b.Date";
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(q);
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "No bills found in this date range.").ShowDialog();
                }
            }
        }

        /// <summary>
        /// Accepts the range only when both its length and the age of the from date are within the
        /// exchange days. With 10 exchange days, from the 1st to the 8th and today the 9th: the
        /// span is 7 and the age is 8, so it passes. A from date 12 days back fails with From Date
        /// Exceeded.
        /// </summary>
        bool ExchangeDaysValidation()
        {
            int exchangeday = LoginUserSession._getGeneralSettingsData.ExchangeDays;
            DateTime fromdate = _configData._headerData.GetDateTimeTValue(UnHoldEnum.Fromdate.ToString());
            DateTime todate = _configData._headerData.GetDateTimeTValue(UnHoldEnum.Todate.ToString());
            // Subtracts the full DateTime values, so any time part of the dates is counted too;
            // the age check below uses only the date part of fromdate.
            TimeSpan date = todate - fromdate;
            double totcount = date.TotalDays;
            if (exchangeday >= totcount && exchangeday >= (DateTime.Today - fromdate.Date).TotalDays)
                return true;
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "From Date Exceeded.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Replaces the body rows with the table's rows. Each new row starts from the body's
        /// default dictionary, so columns missing from the table keep their defaults. Every table
        /// column is then copied in by name, and focus moves to the first row. Callers pass only
        /// tables with at least one row.
        /// </summary>
        void FillingBodyDataSource(DataTable dt)
        {
            BFD bdf = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            _dexph.ClearBodyDataSource(bdf);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A fresh default dictionary per row keeps rows from sharing values.
                FTransDynamicData data = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bdf)));
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string column = dt.Columns[j].ColumnName.ToString();
                    data.AssignKeyValue(column, dt.Rows[i][column]);
                }
                _dexph.AddItemsToSource(bdf, data);
            }
            _dexph.AssignGridControlRowFocusByIndex(bdf, 0);
        }

        #endregion

        /// <summary>
        /// When the sub-window configuration is saved, closes this window and constructs a new
        /// instance for the same branch, whose constructor builds the layout again from the stored
        /// configuration.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.Exchange, _configData, this))
            {
                cwin.Close();
                new CYRARELExchangeUC(_branchId);
            }
        }

        #region 
        /// <summary>
        /// The config button starts from the default exchange columns, not from the current
        /// role-adjusted configuration.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new CYRARELExchangeDesign().GetCYRARELExchangeCols();
        }

        /// <summary>
        /// Restore gives the default columns with the 600 by 640 window size filled in, so a
        /// restored layout never has a zero-sized window.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return SetWindowHeightWidth(new CYRARELExchangeDesign().GetCYRARELExchangeCols());
        }
        #endregion

    }
}

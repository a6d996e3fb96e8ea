/*
 * Builds and runs a modal Exchange window that finds earlier sale vouchers and loads one voucher's
 * item lines for exchange. Header buttons and Enter keys go through ButtonProcess and
 * TextBoxPreviewKeyDown to a lookup by date range, by bill number or barcode, or by customer id,
 * name or mobile number. Each lookup first resets the body to the voucher-list layout, passes
 * _branchId to a query builder and fills that list. Choosing a voucher, or a lookup that yields
 * exactly one, rebuilds the body to the line layout, fills it and records the voucher's TransId in
 * _exTransId. All steps share the inherited _configData, which holds the header values and the
 * list of body grid definitions.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.Others;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Overrides the base transaction hooks for button clicks, Enter keys and the config buttons,
    /// and keeps all screen state in the inherited _configData.
    /// </summary>
    public class SMExchangeUC : ZendaVan.LandevelDesigner.LandevelBaseTrans, IFSubWindowConfig
    {
        /// <summary>
        /// Designer bound to this instance; it lays out the header once and rebuilds the body each
        /// time the body definitions are replaced.
        /// </summary>
        ZendaVan.LandevelDesigner.LandevelTransDesigner _dh;
        /// <summary>
        /// Grid that hosts the header and body controls; body grids are removed from it and added
        /// back, and each rebuild returns the grid that is stored back here.
        /// </summary>
        CustomGrid mainGrid;

        #region public variables
        /// <summary>
        /// Modal window that shows mainGridPanel; GetConfigData swaps it for the reopened window's
        /// when that window's OK is pressed.
        /// </summary>
        public FICustomWindow cwin;
        public ZendaVan.LandevelDesigner.LandevelTransProcess _oth;
        public CustomGrid mainGridPanel;
        #endregion public variables

        FIDevExpHelper _dexph;
        TalleTor.LandevelDesigner.LandevelDesignerHelper _fdh;
        /// <summary>
        /// Branch the window was opened for; zero or less blocks every lookup through
        /// BranchValidation, and the value is passed to each voucher query builder.
        /// </summary>
        long _branchId;
        #region long _exTransId;
        /// <summary>
        /// TransId of the voucher whose lines AssignExchangeBody loaded last; it keeps its earlier
        /// value, zero at first, when that lookup finds nothing.
        /// </summary>
        public long _exTransId;
        #endregion long _exTransId;

        public SMExchangeUC(long branchId)
        {
            _branchId = branchId;
            _dh = new ZendaVan.LandevelDesigner.LandevelTransDesigner(this);
            mainGrid = new CustomGrid();

            // Starts from the default column design, then applies the role-based screen
            // configuration for the SMExchange tab and the logged-in user's role.
            _configData = new SMExchangeDesign().GetSMExchangeCols();

            _configData = new ZendaVan.LandevelDesigner.FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.SMExchange), LoginUserSession._userRoleId, _configData);

            // The header is designed once here; the body is built after the panel and is rebuilt
            // later by each lookup.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            mainGridPanel = _oth.MainGridProcess(mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            // The buttons are labelled OK and Close, the title is Exchange, and the last argument
            // hands this instance to the window.
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Exchange", false, this);

            // Sizes left at zero fall back to 600 by 640, so a configuration without saved sizes
            // still opens at a usable size.
            _configData = SetWindowHeightWidth(_configData);

            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // Focus is set on Loaded, once the window's controls exist, rather than in the
            // constructor.
            cwin.Loaded += Cwin_Loaded;
        }

        private void Cwin_Loaded(object sender, RoutedEventArgs e)
        {
            ZendaVan.BriroRen.TransHelper.FControlsFocusHelper fConfigData = new ZendaVan.BriroRen.TransHelper.FControlsFocusHelper();
            fConfigData.ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Fills in only the sizes left at zero and returns the same object it changed; a saved
        /// height of 500 stays 500 while a width of 0 becomes 640.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0) configdata.WindowHeight = 600;
            if (configdata.WindowWidth == 0) configdata.WindowWidth = 640;
            return configdata;
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Routes a click by where its column sits: header columns have an Address starting with H,
        /// and the voucher list's GetExData button carries the ExBody address. Unknown names and a
        /// null column do nothing, and the result is 1 in every case.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        #region Get
                        case "Get":
                            {
                                // Each lookup needs a branch; when the check fails,
                                // BranchValidation has already shown its message.
                                if (BranchValidation()) DateRangeGetProcess();
                                break;
                            }
                        #endregion Get

                        #region GetBillNo
                        case "GetBillNo":
                            {
                                if (BranchValidation()) BillNoGetProcess();
                                break;
                            }
                        #endregion GetBillNo

                        #region GetCID
                        case "GetCID":
                            {
                                if (BranchValidation()) CustomerIdButtonProcess();
                                break;
                            }
                        #endregion GetCID

                        #region Clear
                        case "Clear":
                            {
                                // Clear needs no branch; after the header and body are emptied,
                                // focus goes back to the screen's first control, as on opening.
                                ClearProcess();

                                FControlsFocusHelper fConfigData = new FControlsFocusHelper();
                                fConfigData.ScreenOpenFirstControlGotFocus(_configData);
                                break;
                            }
                        #endregion Clear
                    }
                }

                else if (columnData.Address.Equals(FTabs.ExBody.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        #region GetExData
                        case "GetExData":
                            {
                                // The clicked voucher row supplies the values for the line query
                                // in AssignExchangeBody.
                                AssignExchangeBody(rowData);
                                break;
                            }
                            #endregion GetExData
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Acts only on Enter in a header text box: BillNo and Barcode run the bill lookup, and the
        /// three customer fields run the customer lookup. Any other key or column passes through,
        /// and 1 is always returned.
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
                            #region Barcode
                            case "BillNo":
                            case "Barcode":
                                {
                                    if (BranchValidation())
                                    {
                                        BillNoGetProcess();

                                        // Both search fields are emptied after the lookup so the
                                        // next Enter does not repeat the last bill or barcode;
                                        // they stay filled when the branch check fails.
                                        _configData._headerData.AssignKeyValue(UnHoldEnum.HdBillNo.ToString(), string.Empty);
                                        _configData._headerData.AssignKeyValue(UnHoldEnum.HdBarcode.ToString(), string.Empty);
                                    }
                                    break;
                                }
                            #endregion Barcode

                            #region MobileNo
                            case "CustomerId":
                            case "CustomerName":
                            case "MobileNo":
                                {
                                    if (BranchValidation())
                                    {
                                        CustomerIdButtonProcess();

                                        // All three customer fields are cleared together because
                                        // CustomerIdButtonProcess uses the first filled one, so a
                                        // leftover id would win over a newly typed name.
                                        _configData._headerData.AssignKeyValue(UnHoldEnum.HdCustomerId.ToString(), string.Empty);
                                        _configData._headerData.AssignKeyValue(UnHoldEnum.HdCustomerName.ToString(), string.Empty);
                                        _configData._headerData.AssignKeyValue(UnHoldEnum.HdMobileNo.ToString(), string.Empty);
                                    }
                                    break;
                                }
                                #endregion MobileNo
                        }
                    }
                }
            }
            return 1;
        }

        #region void AssignExchangeBody(FTransDynamicData rowData)
        /// <summary>
        /// Switches the body from the voucher list to the exchange line layout and fills it with
        /// the lines of the chosen voucher row.
        /// </summary>
        void AssignExchangeBody(FTransDynamicData rowData)
        {
            string extranId = rowData.GetStringTValue(FCols.ExTransId.ToString());

            // The ExBody definition is fetched before BfdList is cleared, so its grid control can
            // still be found and removed from mainGrid.
            BFD bfd_Exbody = _fdh.GetBFD(FTabs.ExBody.ToString(), _configData);

            mainGrid = _dexph.RemoveDevBodyGrid(bfd_Exbody.DevExpGC, mainGrid);
            _configData.BfdList.Clear();

            string query_extranId = null;
            DataTable dt_Ex_TransId = null;

            // The line-layout definitions are built, and the role configuration is applied again
            // before the body is redesigned.
            new SMExchangeDesign().GetExchangeBFD(_configData);

            _configData = new ZendaVan.LandevelDesigner.FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.SMExchange), LoginUserSession._userRoleId, _configData);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            query_extranId = new ZendaVan.LandevelDesigner.GetLandevelQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.GET__DATA_BASE_QUS_DETAILS__EXCHANGE__EXTRANS_ID_BY_BILLNO__EX_016.ToString(), Convert.ToInt32(MenuItemId.SMExchange));
            // The EX_016 query text takes its placeholder values from the clicked row.
            dt_Ex_TransId = new ZendaVan.LandevelDesigner.GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(query_extranId, rowData, null);

            if (dt_Ex_TransId != null && dt_Ex_TransId.Rows.Count > 0)
            {
                // Only a query that returns rows records this row's TransId; otherwise Invalid
                // voucher is shown and the rebuilt line layout stays empty.
                _exTransId = rowData.GetLongTValue("TransId");

                BFD bfd_transbody = _fdh.GetBFD(FTabs.SMTransBody.ToString(), _configData);
                BodyFillingProcessByBarcode(dt_Ex_TransId, bfd_transbody, _configData, new SMSchemesTypes(0));
                _dexph.AssignGridControlRowFocusByIndex(bfd_transbody, 0);
            }
            else new CustomMessageBox(MessageType.Info, "Invalid voucher.").ShowDialog();
        }
        #endregion void AssignExchangeBody(FTransDynamicData rowData)

        #region void BodyFillingProcessByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData, SMSchemesTypes _sms)
        /// <summary>
        /// BodyFillingProcessByBarcode
        /// </summary>
        public void BodyFillingProcessByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData, SMSchemesTypes _sms)
        {
            ///if condition will check data is exist or not
            if (dt != null && dt.Rows.Count > 0)
            {
                ///for loop will check data rows.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each data row becomes a fresh dynamic row built from the body's default
                    // dictionary, so no values carry over from one row to the next.
                    FTransDynamicData fDynamicData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));

                    // UomId, TaxPer and SaleMode start as int 0 and Discounts as a string member,
                    // so the reads further down find these keys even when the query returns no
                    // such column.
                    fDynamicData.AddMemberToDict(FCols.UomId.ToString(), FDataTypes.Int.ToString(), 0);
                    fDynamicData.AddMemberToDict(FCols.TaxPer.ToString(), FDataTypes.Int.ToString(), 0);
                    fDynamicData.AddMemberToDict(FCols.SaleMode.ToString(), FDataTypes.Int.ToString(), 0);

                    fDynamicData.AddMemberToDict(FCols.Discounts.ToString(), FDataTypes.String.ToString(), 0);

                    ///for loop will check columns count.
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        ///check columns count  
                        DataColumn dc = dt.Columns[j];
                        // When the body defines no columns, nothing from the data row is copied.
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            // A data column maps to a body column by TableColumnName, and the
                            // first match's ColumnName is the key filled; a data column Qty whose
                            // body column has TableColumnName Qty and ColumnName BQty fills BQty.
                            TransColumnPropertiesData[] cols = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                            if (cols != null && cols.Count() > 0)
                            {
                                ///here will fill dataSource
                                string str = dt.Rows[i][dc].ToString();
                                // Matched values go in as text, so a DBNull cell becomes an empty
                                // string.
                                fDynamicData.AssignKeyValue(cols[0].ColumnName, str);
                            }
                            else
                            {
                                // With item-wise rate on, an unmatched column is kept only as the
                                // item code in _ItemId: PLU when PLU serves as barcode, EAN
                                // otherwise, and Barcodes only for SaleMode 6; other unmatched
                                // columns are dropped. With it off, each unmatched column is
                                // copied raw under its own name.
                                if (LoginUserOptions.EnableItemWiseRateInSM)
                                {
                                    if (dc.ColumnName == "PLU" && LoginUserSession.IsPLUASBarcode)
                                        fDynamicData.AssignKeyValue(FCols._ItemId.ToString(), dt.Rows[i][dc]);
                                    else if (dc.ColumnName == "EAN" && !LoginUserSession.IsPLUASBarcode)
                                        fDynamicData.AssignKeyValue(FCols._ItemId.ToString(), dt.Rows[i][dc]);
                                    else if (dc.ColumnName == "Barcodes")
                                    {
                                        // SaleMode is read as it stands so far for this row, so it
                                        // is 0 unless a column earlier in the table has already
                                        // filled that key.
                                        if (fDynamicData.GetIntTValue(FCols.SaleMode.ToString()) == 6)
                                            fDynamicData.AssignKeyValue(FCols._ItemId.ToString(), dt.Rows[i][dc]);
                                    }
                                }
                                else
                                    fDynamicData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                            }
                        }
                    }

                    // The cost center comes from the header, so every line gets the same one.
                    fDynamicData.AssignKeyValue(FCols.CostCenterId.ToString(), configData._headerData.GetCMDTValue(FCols._CostCenterId.ToString()));

                    // PCost is computed only when the body defines that key, from the row's Rate
                    // and PDiscPerQty.
                    if (fDynamicData._MyDict.ContainsKey(SMColsNames.PCost.ToString()))
                        new SMTransHelper().CalculatePCost(fDynamicData, fDynamicData.GetDecimalTValue(FCols.Rate.ToString()), fDynamicData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), configData);

                    // The unit list holds a single entry that pairs the row's UomId with its
                    // _ItemId text and is stored as the row's UomList.
                    List<CommonMstData> discList = new List<CommonMstData>();
                    CommonMstData cmd = new CommonMstData();

                    cmd.Id = fDynamicData.GetIntTValue(FCols.UomId.ToString());
                    cmd.Name = fDynamicData.GetStringTValue(FCols._ItemId.ToString());

                    discList.Add(cmd);
                    fDynamicData.AddMemberToDict(FCols.UomList.ToString(), FDataTypes.CommonMasterList.ToString(), discList);

                    // The row is added to the grid's source before SMBarcodeScanCalculations runs
                    // on it with the header data.
                    _dexph.AddItemsToSource(bfd, fDynamicData);

                    new SMCalculationHelper().SMBarcodeScanCalculations(fDynamicData, configData._headerData, false, true, false, false);
                }
            }
        }
        #endregion void BodyFillingProcessByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData, SMSchemesTypes _sms)

        #region bool BranchValidation()
        /// <summary>
        /// A zero or negative branch id fails; the message is shown here, so callers only skip
        /// their lookup.
        /// </summary>
        bool BranchValidation()
        {
            if (_branchId > 0) return true;
            else
            {
                new CustomMessageBox(MessageType.Info, "Branch required.").ShowDialog();
                return false;
            }
        }
        #endregion bool BranchValidation()

        #region void ClearProcess()
        void ClearProcess()
        {
            // Header first, then body, both cleared through the designer helper on the shared
            // _configData.
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }
        #endregion void ClearProcess()

        #region void CustomerIdButtonProcess()
        /// <summary>
        /// Resets the body to the voucher list, then searches by one customer field only, in this
        /// order: an id above zero, else a non-empty name, else a non-empty mobile number. An id of
        /// 15 with a name also typed still searches by id alone. Hits fill the voucher list; no
        /// hits show a not-found message, and no filled field asks for input.
        /// </summary>
        void CustomerIdButtonProcess()
        {
            AssignDynamicBody();

            int customerId = _configData._headerData.GetIntTValue(UnHoldEnum.HdCustomerId.ToString());
            string query;
            DataTable dt;

            if (customerId > 0)
            {
                query = new SMTransQuerysHelper().GetCustomerIdBaseEXVouchersGettingQuery(_configData, _branchId);

                dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else new CustomMessageBox(MessageType.Info, "No bills found to this Id.").ShowDialog();
            }

            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.HdCustomerName.ToString())))
            {
                query = new SMTransQuerysHelper().GetCustomerNameBaseEXVouchersGettingQuery(_configData, _branchId);

                dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else new CustomMessageBox(MessageType.Info, "No bills found to this name").ShowDialog();
            }

            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.HdMobileNo.ToString())))
            {
                query = new SMTransQuerysHelper().GetCustomerMobileNoBaseEXVouchersGettingQuery(_configData, _branchId);

                dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else new CustomMessageBox(MessageType.Info, "No bills found to this Mobile No.").ShowDialog();
            }

            else
            {
                new CustomMessageBox(MessageType.Info, "Please enter customer id or customer name.").ShowDialog();
            }
        }
        #endregion void CustomerIdButtonProcess()

        #region void BillNoGetProcess()
        /// <summary>
        /// Resets the body to the voucher list, then searches by bill number, or by barcode when
        /// the bill number is empty, and fills the list with any hits.
        /// </summary>
        void BillNoGetProcess()
        {
            AssignDynamicBody();

            string query;
            DataTable dt;

            if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.HdBillNo.ToString())))
            {
                query = new SMTransQuerysHelper().GetBillNoBaseEXVouchersGettingQuery(_configData, _branchId);

                dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);

                    BFD bfd_Exbody = _fdh.GetBFD(FTabs.ExBody.ToString(), _configData);
                    List<FTransDynamicData> exFdyList = _dexph.GetBodyDataSource(bfd_Exbody).ToList();

                    // When the list holds exactly one voucher its lines load at once; with two or
                    // more the list stays, and the user picks one through GetExData.
                    if (exFdyList != null && exFdyList.Count == 1)
                    {
                        AssignExchangeBody(exFdyList[0]);
                    }
                }
                else
                    new CustomMessageBox(MessageType.Info, "Invalid voucher no.").ShowDialog();
            }

            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.HdBarcode.ToString())))
            {
                // The barcode is used only when no bill number is entered.
                query = new SMTransQuerysHelper().GetBarcodeBaseEXVouchersGettingQuery(_configData, _branchId);

                dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);

                    BFD bfd_Exbody = _fdh.GetBFD(FTabs.ExBody.ToString(), _configData);
                    List<FTransDynamicData> exFdyList = _dexph.GetBodyDataSource(bfd_Exbody).ToList();

                    if (exFdyList != null && exFdyList.Count == 1)
                    {
                        AssignExchangeBody(exFdyList[0]);
                    }
                }
                else
                    new CustomMessageBox(MessageType.Info, "Invalid Barcode.").ShowDialog();
            }

            else
                new CustomMessageBox(MessageType.Info, "Please enter voucher no or Barcode.").ShowDialog();
        }
        #endregion void BillNoGetProcess()

        #region void AssignDynamicBody()
        /// <summary>
        /// Replaces the ExBody body with the voucher-list layout from SMExchangeDesign.GetBFD: its
        /// grid is removed from mainGrid before BfdList is cleared, then the body is redesigned.
        /// Unlike AssignExchangeBody, this does not apply the role configuration again.
        /// </summary>
        void AssignDynamicBody()
        {
            BFD bfd = _fdh.GetBFD(FTabs.ExBody.ToString(), _configData);

            mainGrid = _dexph.RemoveDevBodyGrid(bfd.DevExpGC, mainGrid);
            _configData.BfdList.Clear();

            new SMExchangeDesign().GetBFD(_configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        #endregion void AssignDynamicBody()

        #region void DateRangeGetProcess()
        void DateRangeGetProcess()
        {
            // The body is reset before the date check, so a failed check still leaves an empty
            // voucher list.
            AssignDynamicBody();

            if (ExchangeDaysValidation())
            {
                string query;
                DataTable dt;

                query = new SMTransQuerysHelper().GetDateRangeBaseEXVouchersGettingQuery(_configData, _branchId);
                dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else
                {
                    new CustomMessageBox(MessageType.Info, "No bills found in this date range.").ShowDialog();
                }
            }
        }
        #endregion void DateRangeGetProcess()

        #region bool ExchangeDaysValidation()
        bool ExchangeDaysValidation()
        {
            // ExchangeDays comes from the general settings held in the login session.
            int exchangeDays = LoginUserSession._getGeneralSettingsData.ExchangeDays;
            DateTime fromDate = _configData._headerData.GetDateTimeTValue(UnHoldEnum.HdFromDate.ToString());
            DateTime toDate = _configData._headerData.GetDateTimeTValue(UnHoldEnum.HdToDate.ToString());

            // The span uses the full date and time values, while the age check below compares
            // calendar dates only.
            TimeSpan ts = toDate - fromDate;
            double daysDiff = ts.TotalDays;

            // Passes only when the span fits inside the configured exchange days and the From date
            // is no older than that. TotalDays is fractional, so with ExchangeDays = 7, a span of
            // 7.0 days passes and 7.5 days fails.
            // A To date earlier than the From date gives a negative span, which always passes.
            if (exchangeDays >= daysDiff && exchangeDays >= (DateTime.Today - _configData._headerData.GetDateTimeTValue(UnHoldEnum.FromDate.ToString()).Date).TotalDays) return true;
            else new CustomMessageBox(MessageType.Info, "From Date Exceeded.").ShowDialog();
            // Reached only after the failure message, so the caller skips its query.
            return false;
        }
        #endregion bool ExchangeDaysValidation()

        #region void FillingBodyDataSource(DataTable dt)
        /// <summary>
        /// Replaces the voucher list with one row per data row, copying every column under its own
        /// name with no mapping, unlike BodyFillingProcessByBarcode. Every caller passes only
        /// tables that have rows, so focusing index 0 lands on a row.
        /// </summary>
        void FillingBodyDataSource(DataTable dt)
        {
            BFD bfd = _fdh.GetBFD(FTabs.ExBody.ToString(), _configData);
            _dexph.ClearBodyDataSource(bfd);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row starts from the body's default dictionary, so keys the query does not
                // return keep their defaults.
                FTransDynamicData fDynamicData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));

                for (int k = 0; k < dt.Columns.Count; k++)
                {
                    string ColumnName = dt.Columns[k].ColumnName.ToString();
                    fDynamicData.AssignKeyValue(ColumnName, dt.Rows[i][ColumnName]);
                }
                _dexph.AddItemsToSource(bfd, fDynamicData);
            }
            _dexph.AssignGridControlRowFocusByIndex(bfd, 0);
        }
        #endregion void FillingBodyDataSource(DataTable dt)

        public void GetConfigData(object sender)
        {
            FConfigHelper fConfigDataHelper = new FConfigHelper();
            // When the sub-window config is saved, this window is closed and a new one is built
            // and shown for the same branch; its OK passes through this window's.
            if (fConfigDataHelper.AssignSubWindowConfiguration(FOtherTabs.SMExchange, _configData, this))
            {
                // The old window is closed first, and the new instance runs the whole constructor
                // again, including the role configuration and size defaults.
                cwin.Close();
                SMExchangeUC reopened = new SMExchangeUC(_branchId);
                // The closed window is kept so its OK handler can still be raised later.
                FICustomWindow closed = cwin;
                // On OK in the new window, its config data, _exTransId and window are copied into
                // this instance, and then the old window's OK click runs, so code that holds this
                // instance reads the new results.
                reopened.cwin._ButtonOkClickEvent += (s, args) => { _configData = reopened._configData; _exTransId = reopened._exTransId; cwin = reopened.cwin; closed.btnOkkkK_Click(s, args); };
                // Shown modally, so this call returns only after the reopened window closes.
                reopened.cwin.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the plain default column design, without the role configuration or default
        /// sizes.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData configData;
            configData = new SMExchangeDesign().GetSMExchangeCols();
            return configData;
        }

        /// <summary>
        /// Same default design as GetTransConfigBtnClick, plus the 600 by 640 fallback for sizes
        /// left at zero.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configData;
            configData = new SMExchangeDesign().GetSMExchangeCols();
            configData = SetWindowHeightWidth(configData);
            return configData;
        }
    }
}

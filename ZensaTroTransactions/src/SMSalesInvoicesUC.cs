/*
 * Drives a supermarket sales-invoice entry screen: it builds the screen from configuration, reacts
 * to header and body edits by recalculating row values and bill totals, and saves, updates, holds,
 * prints, deletes and imports invoices through batched database queries. Most handlers edit the
 * shared `_configData` (header data plus body grids), then run the same chain in this order:
 * `CalculateBVBfrRoundoff`, then `CalculateBV`, then `AssignCashCardValues`. Exchange, un-hold and
 * hold dialogs report back through OK-click handlers that read the dialog kept in a field.
 * Exchange transaction ids gathered during entry are written as linked rows on save and cleared
 * with the screen.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using ZendaVan.Others;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex;

namespace ZensaTro.Transactions
{
    public class SMSalesInvoicesUC : LandevelBaseTrans
    {
        /// <summary>
        /// Runs header and body validation; `ImportDesignProcess` replaces it.
        /// </summary>
        private LandevelTransValidationHelper _valHel;

        public CustomGrid mainGrid;//screens main grid
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Shared calculator used by every recalculation chain in this class, for single rows and
        /// for whole grids.
        /// </summary>
        private SMCalculationHelper _smCalHelper;
        public LandevelTransProcess _oth;
        private LandevelTransDesigner _dh;
        internal FTransViewModel _viewModel;

        /// <summary>
        /// Screen functionality entries passed to the save, update and delete query builders. It
        /// starts empty, gets the `SMSIDesign` entries for non-user transactions, then any entries
        /// the configuration adds.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        internal FIDevExpHelper _dexph;
        /// <summary>
        /// Passed to barcode adding on Enter in the barcode entry box.
        /// </summary>
        private SMSchemesTypes _smSchemesTypes;
        /// <summary>
        /// Refilled by `GetSchemesData` each time the header Date field loses focus.
        /// </summary>
        private List<SMSchemeData> _smSchemesList;
        /// <summary>
        /// Parsed split-barcode rules, one dictionary per element of the configuration file, passed
        /// to barcode adding and to the Add buttons.
        /// </summary>
        private List<Dictionary<string, object>> _spDictlist;

        /// <summary>
        /// Exchange transaction ids picked in the exchange dialog. Each becomes an FLinkedData
        /// insert on save, and the list is emptied by `TransClearProcess`. Picking the same
        /// exchange twice adds its id twice.
        /// </summary>
        List<long> exchangeTransIdsList = new List<long>();
        /// <summary>
        /// The configuration is built in three passes: default columns, the screen's own columns,
        /// then the saved configuration for this menu item and the user's role. Each pass takes the
        /// previous result, so later passes work on what earlier ones produced.
        /// </summary>
        public SMSalesInvoicesUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);

            _configData = new FTransFeaturesData(0);
            _configData = new SMScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);

            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            _spDictlist = new List<Dictionary<string, object>>();

            // A missing configuration file yields an empty list, so barcode splitting simply has
            // no rules.
            _spDictlist = GetSplitableBarcodeScanConfingFromFile();

            // User transactions skip the built-in `SMSIDesign` functionality and keep only what
            // the configuration supplies.
            if (!fmData.UserTransaction)
                screenFunctionalityList = new SMSIDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // The panel must exist before `Design`, because `Design` sets it as the control's
            // content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);

            Design();

            // Screen loading waits for the Loaded event, so it runs after the visual tree exists.
            this.Loaded += BaseTransaction_Loaded;

            // Turns off Tab navigation between the tab control's tabs, so Tab stays inside the
            // entry fields.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        /// <summary>
        /// Reads each child element of the split-barcode XML into a dictionary holding only the
        /// attributes that are present, so callers must check for a key before reading it. Length
        /// is stored as an int, and a non-numeric Length becomes 0. For example, an element with
        /// `Sequence="1" Length="abc"` gives `{Sequence:"1", Length:0}`.
        /// </summary>
        private List<Dictionary<string, Object>> GetSplitableBarcodeScanConfingFromFile()
        {
            List<Dictionary<string, Object>> mylist = new List<Dictionary<string, Object>>();
            XElement xml = new TrailVersionHelper().GetXElementDataByGivenTableNameInBaseDirectory("SMSplitableBarcodeConfiguration.xml");
            if (xml != null)
            {
                foreach (XElement attributes in xml.Elements())
                {

                    Dictionary<string, Object> _spdict = new Dictionary<string, Object>();
                    if (attributes.Attribute("Sequence") != null)
                        _spdict.Add("Sequence", attributes.Attribute("Sequence").Value);
                    if (attributes.Attribute("VariableName") != null)
                        _spdict.Add("VariableName", attributes.Attribute("VariableName").Value);
                    if (attributes.Attribute("Separator") != null)
                        _spdict.Add("Separator", attributes.Attribute("Separator").Value);
                    if (attributes.Attribute("Length") != null)
                    {
                        int length = 0;
                        Int32.TryParse(attributes.Attribute("Length").Value, out length);
                        _spdict.Add("Length", length);
                    }
                    if (attributes.Attribute("Constant") != null)
                        _spdict.Add("Constant", attributes.Attribute("Constant").Value);
                    mylist.Add(_spdict);
                }
            }
            return mylist;
        }

        /// <summary>
        /// Hands the edit transaction id and view flag to the shared loading process. In new-entry
        /// mode the edit id stays at whatever the configuration holds.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        /// <summary>
        /// The header is designed on the existing grid, and the body design returns the grid that
        /// replaces `mainGrid`.
        /// </summary>
        private void Design()//designing the user controll i.e. Screen with header and body
        {
            this.Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        #region window context menu_MenuItemClick
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Handles the grid context menu. Only rows with ItemCost of zero or more and no
        /// FreeProduct key can be deleted or modified, so exchange rows (negative ItemCost) and
        /// free scheme rows are locked. Delete returns the removed row after the totals are
        /// recalculated; every other path returns null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mnu = sender as CustomMenuItem;
                if (mnu != null)
                {
                    if (mnu.Header.Equals("Delete"))
                    {
                        BFD rowBFD = _fdh.GetBFD(mnu.address, _configData);
                        FTransDynamicData selRow = _dexph.GetSelectedRowWhileDelete(rowBFD);
                        if (selRow != null && selRow.GetDecimalTValue(FCols.ItemCost.ToString()) >= 0)
                        {
                            {
                                if (!selRow._MyDict.ContainsKey(SMColsNames.FreeProduct.ToString()))
                                {
                                    FTransDynamicData getRowData = _dh.RowDeleteProcess(mnu, _configData, this);
                                    
                                    // A deleted row carrying SchemeExists holds linked scheme
                                    // data, and that data is removed from the source as well so it
                                    // does not stay behind.
                                    if (getRowData._MyDict.ContainsKey(SMColsNames.SchemeExists.ToString()))
                                    {
                                        FTransDynamicData _myDictValue = getRowData.GetTValue(SMColsNames.SchemeExists.ToString()) as FTransDynamicData;
                                        _dexph.RemoveDataFromSource(rowBFD, _myDictValue, _configData._editTransDetails._EditTransId);
                                    }
                                    // The totals are recalculated after deletion, so bill value
                                    // and payment split reflect the shorter body.
                                    _smCalHelper.CalculateBVBfrRoundoff(rowBFD, _configData);
                                    _smCalHelper.CalculateBV(_configData);
                                    _smCalHelper.AssignCashCardValues(_configData);
                                    return getRowData;
                                }
                            }
                        }
                    }
                    else if (mnu.Header.Equals("Modify"))
                    {
                        BFD rowBFD = _fdh.GetBFD(mnu.address, _configData);
                        FTransDynamicData selRow = _dexph.GetSelectedRowWhileDelete(rowBFD);
                        if (selRow != null && selRow.GetDecimalTValue(FCols.ItemCost.ToString()) >= 0)
                        {
                                if (!selRow._MyDict.ContainsKey(SMColsNames.FreeProduct.ToString()))
                                {
                                    // The modified row is not returned, and no totals are
                                    // recalculated here.
                                    FTransDynamicData getRowData = _dh.RowModifyProcess(mnu, _configData, this);
                                }
                        }
                    }
                }
            }
            return null;
        }

        private void RowInsertProcess()
        {

        }
        #endregion
        #region LandevelTransMenu
        public override LandevelMenuItemData FMData { get; set; }
        #endregion
        #region LandevelTrans
        /// <summary>
        /// The checks run in a short chain: header, then body, then the invoice-specific values.
        /// The first failure stops the rest, so later checks can assume earlier ones passed.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();
            if (_valHel.HeaderValidation(_configData, _configData._headerData))//header validation
            {
                if (_valHel.BodyValidation(_configData))//body validation
                {
                    if(ValidTransactionValues())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The collection check runs first, then the bill-value check, then the branch barcode
        /// check. Each failing check shows its own message, except the barcode check, which leaves
        /// messaging to `BarcodeValidationProcess`.
        /// </summary>
        public bool ValidTransactionValues()
        {
            if (CBValidation())
            {
                if (BillValueValidation())
                {
                    // Uses the Bin selected in the header; the barcode check looks up whether that
                    // Bin's branch requires barcodes.
                    long id = _configData._headerData.GetCMDTValue(FCols.Bin.ToString()).Id;//checking whether barcode mandatory for transactions in configured branches or not.
                    SMTransHelper sTHlpr = new SMTransHelper();
                    if (sTHlpr.BarcodeValidationProcess(_configData, id))
                    {
                        return true;
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Info, "Bill Value should by greater than or equals to zero.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Info, "Collection Amount should not be less than Bill Value.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Requires a positive balance only when CashBills is ticked; otherwise it passes.
        /// </summary>
        private bool ValidateTransactionRequiredFields(FTransFeaturesData configData)
        {
                if (_configData._headerData.GetBooleanTValue(FCols.CashBills.ToString()))
                {
                    return ValidateBalanceValue(configData);
                }
                return true;
        }
        /// <summary>
        /// Strictly positive: a balance of exactly 0 returns false.
        /// </summary>
        private bool ValidateBalanceValue(FTransFeaturesData configData)
        {

            if (_configData._headerData.GetDecimalTValue(FCols.Balance.ToString()) > 0m)
                return true;
            else return false;
        }
        /// <summary>
        /// Cash bills always pass. Other bills need BillValue ≥ 0, or the RF flag set, and at least
        /// one product row. An empty body also returns false and so also shows the bill-value
        /// message in the caller. For example, BillValue -50 with RF unset fails, while BillValue
        /// -50 with RF set passes when rows exist.
        /// </summary>
        private bool BillValueValidation()
        {
            if (!_configData._headerData.GetBooleanTValue(FCols.CashBills.ToString()))
            {
                if (_configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) >= 0 || _configData._headerData.GetBooleanTValue(SMColsNames.RF.ToString()))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                    FIDevExpHelper _dh = new FIDevExpHelper();
                    if (_dh.GetRowsCountOfBody(bfd) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A positive outstanding balance is accepted only on cash bills. For example, Balance 120
        /// with CashBills unticked fails and shows the collection message, while Balance 0 always
        /// passes.
        /// </summary>
        private bool CBValidation()
        {
            if (_configData._headerData.GetDecimalTValue(FCols.Balance.ToString()) > 0m)
            {
                if (_configData._headerData.GetBooleanTValue(FCols.CashBills.ToString()))
                    return true;
                else return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the screen only after a successful save, but returns 1 either way.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }
        public bool SaveProcess()
        {
            // Commits any pending grid cell edits before validation, so the values saved are those
            // the user last typed.
            RowEditEndingProcessBeforeSave();// added to avoid formatting on view and print when you directly hit save instead of clicking on anywhere outside the body.
            if (ValidTransaction())
            {
                string result = SavingTransaction();
                // `SavingTransaction` returns null when the transaction id check fails and an
                // empty string when the database batch succeeded. A null result therefore also
                // leads to the error message.
                if (result != null && string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, this.FMData);

                    // The SMS is sent only after a successful save, so no message goes out for a
                    // rejected invoice.
                    if (_configData.SendSMS)
                        new SMSAdvHelper().SMSProcess(FMData, _configData);

                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Calls the row-edit-ending step for every body grid with null sender and args, as if each
        /// grid had ended editing.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int j = 0; j < _configData.BfdList.Count; j++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[j]);
            }
        }

        /// <summary>
        /// Builds one query batch: the common transaction queries, one FLinkedData insert per
        /// collected exchange id, then the stock update for the new transaction id. It runs as a
        /// single call, so an error returns its text and stops authorization. Authorization status,
        /// based on BillValue, is set only when the menu item has postings enabled
        /// (`WithoutPostings` is 0).
        /// </summary>
        public override string SavingTransaction()
        {
            string fTQueries = _viewModel.GetFTransCommonQuery(_configData, this.FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(fTQueries);

                if (exchangeTransIdsList.Count > 0)
                {
                    for (int i = 0; i < exchangeTransIdsList.Count; i++)
                    {
                        sb.AppendLine(PrepareFLinkedDataTableQuery(exchangeTransIdsList[i]));
                    }
                }

                sb.AppendLine(new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(_viewModel._transId));

                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    if (this.FMData.WithoutPostings == 0)
                    {
                        decimal billValue = _configData._headerData.GetDecimalTValue(FCols.BillValue.ToString());
                        TransAuthHelper obj = new TransAuthHelper();
                        obj.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, billValue);
                    }
                }
                return result;
            }
            return null;
        }
        /// <summary>
        /// Builds an insert that links the current `_viewModel._transId` to another transaction. It
        /// must run after `_transId` is set for the current save, or the link points at a stale id.
        /// </summary>
        private string PrepareFLinkedDataTableQuery(long transId)
        {
            Dictionary<string, object> myDict = new Dictionary<string, object>();
            myDict.Add("TransId", _viewModel._transId);
            myDict.Add("LinkedId", transId);
            return new PrepareQueryHelper().PrepareInsertQuery(FTables.FLinkedData.ToString(), myDict);
        }
        /// <summary>
        /// Resets header and body and forgets collected exchange ids, so the next invoice does not
        /// link to them.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
            exchangeTransIdsList.Clear();
        }
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }
        /// <summary>
        /// Returns 0 whether or not the update succeeded; the screen refreshes only on success.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Works only on a loaded transaction (edit id &gt; 0). The batch order matters: the stock
        /// ledger is backed up before the update query and the edit-mode stock update, so the
        /// backup captures the state before the edit. Any returned error text shows the generic
        /// error message and keeps the screen as is.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(new SMCurrentStockHelper().SMStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId,
                       screenFunctionalityList, FMData));
                    sb.AppendLine(new SMCurrentStockHelper().SMCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));

                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Prints from the still-loaded data before `RefreshTransaction`, so the printout matches
        /// what was just updated.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess printProcess = new LandevelTransPrintProcess();
                printProcess.PrintTransactionProcess(FMData, _configData, (int)LandevelPrintMode.Print);
                RefreshTransaction();
            }
            return 0;
        }
        public override void PrintDesignTransaction()
        {
            LandevelTransPrintProcess printProcess = new LandevelTransPrintProcess();
            printProcess.PrintDesignProcess(this, FMData, LandevelPrintMode.Designer, _configData);
        }
        /// <summary>
        /// Saves first; printing and clearing happen only when the save succeeded. Returns true in
        /// all cases.
        /// </summary>
        public override bool PrintTransaction()
        {

            if (SaveProcess())
            {
                LandevelTransPrintProcess printProcess = new LandevelTransPrintProcess();
                printProcess.PrintTransactionProcess(FMData, _configData, (int)LandevelPrintMode.Print);
                TransClearProcess();
                
            }
            return true;
        }
        /// <summary>
        /// The reprint process returns the chosen transaction id; 0 or less means nothing was
        /// picked, so nothing is printed or cleared.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long id = new TransReprintProcess().ReprintTransactionProcess(this.FMData, this._configData, this, showWindow);
            if (id > 0)
            {
                LandevelTransPrintProcess printProcess = new LandevelTransPrintProcess();
                printProcess.PrintTransactionProcess(FMData, _configData, (int)LandevelPrintMode.ReprintInfo);
                TransClearProcess();
            }
            return true;
        }
        public override int CancelTransaction()
        {

            return 1;
        }
        public override int DeleteTransaction(bool showWindow)
        {

            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete window reports the chosen id straight into `_viewModel._transId` through the
        /// out parameter. A positive id triggers deletion with FLinkedData as an extra table and
        /// the delete-mode stock query; otherwise 0 is returned.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] deleteFTables = new string[] { FTables.FLinkedData.ToString() };
            FTransDeleteHelper fDelHlpr = new FTransDeleteHelper();
            V2DeleteTransWindow win = fDelHlpr.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.Date.ToString()).ToString(),
                FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                string q = new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                return fDelHlpr.DeleteMechanism(this, deleteFTables, _configData, _viewModel._transId, win.VoucherSeries, win.VoucherNo,
                    FMData, _configData._headerData.GetStringTValue(FCols.Date.ToString()).ToString(),
                    screenFunctionalityList, q, showWindow);
            }
            else
                return 0;
        }
        /// <summary>
        /// The view process is disposed before the base view logic runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess viewProcess = new LandevelTransViewProcess(this))
            {
                long editTransId = viewProcess.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);

        }
        /// <summary>
        /// Fills the manual voucher series, number and flag on the view model through out
        /// parameters.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, _configData, this);
            return true;
        }
        /// <summary>
        /// Throws if the header Date cannot be converted to a DateTime; lock days come from the
        /// menu item, not from the transaction.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.Date.ToString()));
        }
        #endregion
        #region Control_Events
        /// <summary>
        /// Header addresses start with "H" and body addresses with "B"; both branches are empty, so
        /// date changes do nothing here.
        /// </summary>
        public override int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {

            }
            else if (columnData.Address.StartsWith("B"))//body events
            {

            }
            return 0;
        }
        /// <summary>
        /// Recalculates after a field loses focus. Header fields (address "H…") drive whole-body or
        /// header recalculations, and body fields (address "B…") recalculate the edited row and
        /// then the totals. Every path ends in the base handler, including null `columnData`.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowdata)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    // Besides recalculating all rows and totals, a Date change reloads the scheme
                    // list, since schemes are queried using the header values.
                    case "Date":
                        _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        _smSchemesList = GetSchemesData();
                        break;
                    case "PriceListId":
                        _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        break;
                    // Passes false where PriceListId passes true as the first flag, both for all
                    // rows and for the header.
                    case "TaxClassId":
                        _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        break;
                    // The only whole-body recalculation that sets the last flag to true.
                    case "DiscStructure":
                        _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, true, true, false, true);
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        break;
                    // A bill-level discount leaves row values alone and recalculates only the
                    // totals.
                    case "BillDisc":
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        break;
                    case "HProduct":
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                        break;
                    // Header quick-entry fields recalculate only the header line; body totals are
                    // untouched until the line is added.
                    case "HQty":
                    case "HRate":
                    case "HDiscRate":
                    case "HDisc":
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        break;
                    // If cash alone exceeds the bill, card and UPI are zeroed before the refund is
                    // computed. For example, BillValue 500 and CashAmt 600 set CardAmt and UPIAmt
                    // to 0, then the refund is calculated.
                    case "CashAmt":
                        if (_configData._headerData.GetDecimalTValue(FCols.CashAmt.ToString()) > _configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()))
                        {
                            _configData._headerData.AssignKeyValue(FCols.CardAmt.ToString(), 0m);
                            _configData._headerData.AssignKeyValue(FCols.UPIAmt.ToString(), 0m);
                        }
                        _smCalHelper.CalculateRefund(_configData._headerData);
                        break;
                    // UPI and card amounts rebalance cash only when positive; entering 0 leaves
                    // the other payment values unchanged.
                    case "UPI":
                        if (_configData._headerData.GetDecimalTValue(FCols.UPIAmt.ToString()) > 0)
                        {
                            CardAountLessFromCash();
                            _smCalHelper.CalculateRefund(_configData._headerData);
                        }
                        break;
                    case "CardAmt":
                        if (_configData._headerData.GetDecimalTValue(FCols.CardAmt.ToString()) > 0)
                        {
                            CardAountLessFromCash();
                            _smCalHelper.CalculateRefund(_configData._headerData);
                        }
                        break;
                    case "ProductAlias":
                        _fdh.ProductAliasProcess(_configData);
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                        break;
                    case "RoundoffTypeId":
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        break;
                    // A hand-edited pre-round-off value skips the body step and starts the chain
                    // at `CalculateBV`.
                    case "BVBfrRoundoff":
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        break;
                    case "CVAmount":
                    case "ExchangeAmt":
                        _smCalHelper.AssignCashCardValues(_configData);
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))//body events//for calculations
            {
                // The body grid is found from the field's own address, so totals follow the grid
                // being edited.
                BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                if (rowdata != null)
                {
                    switch (columnData.ColumnName)
                    {
                        // Qty and Rate are the only body fields that set the last `SMCalculations`
                        // flag to true.
                        case "Qty":
                        case "Rate":
                            _smCalHelper.SMCalculations(rowdata, _configData._headerData, false, true, false, true);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBV(_configData);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        // The GrossValue column carries the discount rate in these handlers. When
                        // it is 0, the amount discount is reset to 0 before recalculation, so no
                        // leftover amount stays.
                        case "DiscRate":
                            decimal rsp = rowdata.GetDecimalTValue(FCols.GrossValue.ToString());
                            if (rsp.Equals(0))
                                rowdata.AssignKeyValue(FCols.Disc.ToString(), 0m);
                            _smCalHelper.SMCalculations(rowdata, _configData._headerData, false, true, false, false);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBV(_configData);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        // Converts the typed discount amount back into a rate using the row's RSP
                        // and stores it in GrossValue, keeping rate and amount in step.
                        case "Disc":
                            SMTransHelper sTHlpr = new SMTransHelper();
                            decimal rspdiscrate = sTHlpr.RSPDiscRateCalculation(rowdata.GetDecimalTValue(FCols.Disc.ToString()), rowdata.GetDecimalTValue(FCols.RSP.ToString()));
                            rowdata.AssignKeyValue(FColumnNames.GrossValue.ToString(), rspdiscrate);
                            _smCalHelper.SMCalculations(rowdata, _configData._headerData, false, true, false, false);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBV(_configData);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "GMD":
                            _smCalHelper.CalculateAfterGMDValues(rowdata, _configData._headerData);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBV(_configData);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                    }
                }
            }

            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }

        /// <summary>
        /// Rebalances cash around a card or UPI entry. If the card amount exceeds what remains
        /// after exchange, CB, coupons and CV, then cash and UPI are zeroed. Otherwise, when all
        /// non-cash parts fit the bill, cash becomes the rest. For example, BillValue 1000,
        /// ExchangeAmt 100 and CardAmt 950: 1000-100=900 &lt; 950, so cash and UPI become 0. With
        /// CardAmt 400, UPIAmt 200 and ExchangeAmt 100: 700 ≤ 1000, so CashAmt = 300. When the
        /// parts exceed the bill, cash is left unchanged.
        /// </summary>
        private void CardAountLessFromCash()
        {
            if (_configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) - (_configData._headerData.GetDecimalTValue(FCols.ExchangeAmt.ToString())
                + _configData._headerData.GetDecimalTValue(FCols.CBAmount.ToString())
                + _configData._headerData.GetDecimalTValue(FCols.DiscCoupons.ToString())
                + _configData._headerData.GetDecimalTValue(SMColsNames.CVAmount.ToString())) < _configData._headerData.GetDecimalTValue(FCols.CardAmt.ToString()))
            {
                _configData._headerData.AssignKeyValue(FCols.CashAmt.ToString(), 0m);
                _configData._headerData.AssignKeyValue(FCols.UPIAmt.ToString(), 0m);
            }
            else
            {
                if (_configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) >= (_configData._headerData.GetDecimalTValue(FCols.CardAmt.ToString())
                + _configData._headerData.GetDecimalTValue(FCols.UPIAmt.ToString())
                + _configData._headerData.GetDecimalTValue(FCols.ExchangeAmt.ToString())
                + _configData._headerData.GetDecimalTValue(FCols.CBAmount.ToString())
                + _configData._headerData.GetDecimalTValue(FCols.DiscCoupons.ToString())
                + _configData._headerData.GetDecimalTValue(SMColsNames.CVAmount.ToString())))
                    _configData._headerData.AssignKeyValue(FCols.CashAmt.ToString(),
                    _configData._headerData.GetDecimalTValue(FCols.BillValue.ToString()) - (_configData._headerData.GetDecimalTValue(FCols.CardAmt.ToString())
                    + _configData._headerData.GetDecimalTValue(FCols.UPIAmt.ToString())
                    + _configData._headerData.GetDecimalTValue(FCols.ExchangeAmt.ToString()) 
                    + _configData._headerData.GetDecimalTValue(FCols.CBAmount.ToString())
                    + _configData._headerData.GetDecimalTValue(SMColsNames.CVAmount.ToString())
                    + _configData._headerData.GetDecimalTValue(FCols.DiscCoupons.ToString())));
            }
        }

        /// <summary>
        /// Only header buttons are handled, and each one dispatches on the column name. The product
        /// grid is looked up once and reused by the Add paths.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        // Totals are recalculated only when Add returned a row; OutAdd
                        // recalculates regardless.
                        case "Add":
                            FTransDynamicData tempRow = AddButtonClickProcess();
                            if (tempRow != null)
                            {
                                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _smCalHelper.CalculateBV(_configData);
                                _smCalHelper.AssignCashCardValues(_configData);
                            }
                            break;
                        case "OutAdd":
                            AddButtonClickProcess();
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBV(_configData);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "SP":
                            BtnSearchPanel();
                            break;
                        case "CD":
                            ChargesDeductionsProcess();
                            break;
                        case "BA":
                            BAButtonProcess();
                            break;
                        case "Pay":
                            PaymentsProcess();
                            break;
                        case "PC":
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData, FCols.Party.ToString());
                            break;
                        case "CS":
                            BtnCustomerSearch();
                            break;
                        case "CC":
                            BtnCustomerCreation();
                            break;
                        case "Hold":
                            HoldProcess();
                            break;
                        case "UnHold":
                            UnHoldProcess();
                            break;
                        case "Ex":
                            ExchangeProcess();
                            break;
                        case "CV":
                            CreditVoucherProcess();
                            break;
                        case "DiscPersFill":
                            DiscPercentageFillButtonProcess();
                            break;
                        case "DiscAmountFill":
                            DiscAmountFillButtonProcess();
                            break;
                    }
                }
            }

            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        /// <summary>
        /// Copies the header PerDisc into every row's GrossValue (used here as the discount rate)
        /// and recalculates each row. It then refreshes the grid summary and totals and resets
        /// PerDisc to 0, so the same fill is not applied twice. An empty body still runs the totals
        /// chain.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd);
            for (int j = 0; j < bodyDataSource.Count(); j++)
            {
                bodyDataSource[j].AssignKeyValue(FCols.GrossValue.ToString(), _configData._headerData.GetDecimalTValue(FCols.PerDisc.ToString()));
                _smCalHelper.SMCalculations(bodyDataSource[j], _configData._headerData, false, true, false, false);

            }

            FIDevExpHelper helper = new FIDevExpHelper();
            helper.UpdateBodySummaryData(bfd);
            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _smCalHelper.CalculateBV(_configData);
            _smCalHelper.AssignCashCardValues(_configData);
            _configData._headerData.AssignKeyValue(FCols.PerDisc.ToString(), 0m);
        }

        /// <summary>
        /// Spreads the header BillDisc over the rows as amounts. A single row takes it all. With
        /// several rows, each gets its share of the RSP sum: RSP 300 and 700 with BillDisc 100 give
        /// discounts of 30 and 70. Each row's rate (GrossValue) is set to 0 so the amount drives
        /// its calculation.
        /// </summary>
        private void DiscAmountFillButtonProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd);
            if (bodyDataSource != null && bodyDataSource.Count > 0)
            {
                if (bodyDataSource.Count == 1)
                {
                    bodyDataSource[0].AssignKeyValue(FCols.Disc.ToString(), _configData._headerData.GetDecimalTValue(FCols.BillDisc.ToString()));
                    bodyDataSource[0].AssignKeyValue(FCols.GrossValue.ToString(), 0m);
                    _smCalHelper.SMCalculations(bodyDataSource[0], _configData._headerData, false, true, false, false);
                }
                else {
                    //Below fix in order to resolve divided by zero error.
                    decimal totalBodyAmt = bodyDataSource.Sum(x => x.GetDecimalTValue(FCols.RSP.ToString()));
                    // If every RSP is zero, no row is changed, but the summary still refreshes and
                    // BillDisc is still reset to 0.
                    if (totalBodyAmt != decimal.Zero)
                    {
                        for (int j = 0; j < bodyDataSource.Count(); j++)
                        {
                            bodyDataSource[j].AssignKeyValue(FCols.Disc.ToString(),
                                (bodyDataSource[j].GetDecimalTValue(FCols.RSP.ToString()) / totalBodyAmt) *
                                _configData._headerData.GetDecimalTValue(FCols.BillDisc.ToString()));
                            bodyDataSource[j].AssignKeyValue(FCols.GrossValue.ToString(), 0m);
                            _smCalHelper.SMCalculations(bodyDataSource[j], _configData._headerData, false, true, false, false);
                        }
                    }
                }
                FIDevExpHelper helper = new FIDevExpHelper();
                helper.UpdateBodySummaryData(bfd);
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.AssignCashCardValues(_configData);
                _configData._headerData.AssignKeyValue(FCols.BillDisc.ToString(), 0m);
            }
        }

        /// <summary>
        /// Recalculates the totals after the credit voucher window is created and before it is
        /// disposed, so any CV amount it writes into the header is included.
        /// </summary>
        private void CreditVoucherProcess()
        {
            using (SMCreditVoucherWindow uc = new SMCreditVoucherWindow(_configData._headerData))
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.AssignCashCardValues(_configData);
            }
        }

        /// <summary>
        /// Keeps the dialog in `exuc` so the OK handler can read its grid. The handler is attached
        /// before `ShowDialog`, so it fires while the dialog is still open.
        /// </summary>
        private void ExchangeProcess()
        {
            using (SMExchangeUC uc = new SMExchangeUC(_configData._headerData.GetCMDTValue(FCols.Branch.ToString()).Id))
            {
                exuc = uc;
                uc.cwin._ButtonOkClickEvent += excwin__ButtonOkClickEvent;
                uc.cwin.ShowDialog();
            }
        }
        SMExchangeUC exuc;
        /// <summary>
        /// Copies each ticked exchange row into a new product row and negates its ItemCost to mark
        /// it as an exchange. The exchange transaction id is recorded once per OK with at least one
        /// ticked row. With nothing ticked, a message is shown and the dialog stays open.
        /// </summary>
        private void excwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (exuc != null)
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                BFD exchgBFD = _fdh.GetBFD(FTabs.SMExchange.ToString(), exuc._configData);
                List<FTransDynamicData> rows = _dexph.GetBodyDataSource(exchgBFD).ToList();
                if (rows != null && rows.Count > 0)
                {
                    List<FTransDynamicData> selectedRows =
                        rows.Where(x => x.GetBooleanTValue(UnHoldEnum.Check.ToString())).ToList();
                    if (selectedRows.Count > 0)
                    {
                        exchangeTransIdsList.Add(exuc._exTransId);
                        BFD itemsbfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                        for (int x = 0; x < selectedRows.Count; x++)
                        {
                            // Starts from the product grid's default row, so only keys the product
                            // grid knows are copied. BarcodeCategory is the only extra key that is
                            // added.
                            FTransDynamicData _MyDict = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                            for (int i = 0; i < selectedRows[x]._MyDict.Count; i++)
                            {
                                string key = selectedRows[x]._MyDict.ElementAt(i).Key;
                                if (_MyDict._MyDict.ContainsKey(key))
                                    _MyDict.AssignKeyValue(key, selectedRows[x].GetTValue(key));
                                else
                                {
                                    if (key.Equals(FCols.BarcodeCategory.ToString()))
                                    {
                                        _MyDict.AddMemberToDict(key, FDataTypes.DropDownEdit.ToString(), selectedRows[x].GetTValue(key));
                                    }
                                }
                            }
                            // The negative ItemCost is what `FillingExchangeSummery` and the
                            // context menu use to recognise exchange rows.
                            _MyDict.AssignKeyValue(FCols.ItemCost.ToString(), -_MyDict.GetDecimalTValue(FCols.ItemCost.ToString()));
                            SMCalculationHelper c = new SMCalculationHelper();
                            c.SMCalculations(_MyDict, _configData._headerData, false, true, true, false);
                            _dexph.AddItemsToSource(itemsbfd, _MyDict);

                            // Summary and totals are recomputed after each added row, so the
                            // header is current at every step of the loop.
                            FillingExchangeSummery();
                            _smCalHelper.CalculateBVBfrRoundoff(itemsbfd, _configData);
                            _smCalHelper.CalculateBV(_configData);
                            _smCalHelper.AssignCashCardValues(_configData);
                        }
                        exuc.cwin.Close();
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Info, "Please select atleaset one product.").ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Sums GrossAmt over rows with negative ItemCost and stores the absolute value as
        /// ExchangeAmt. For example, rows with GrossAmt -150 and -50 give -200, so ExchangeAmt is
        /// 200.
        /// </summary>
        private void FillingExchangeSummery()
        {
            BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDS = _dexph.GetBodyDataSource(bfd);
            decimal exchangeAmt = bodyDS.Where(x => x.GetDecimalTValue(FCols.ItemCost.ToString()) < 0)
                .Sum(x => x.GetDecimalTValue(FCols.GrossAmt.ToString()));
            _configData._headerData.AssignKeyValue(SMColsNames.ExchangeAmt.ToString(), Math.Abs(exchangeAmt));

        }
        SMUnHoldTransactionUC unholduc;
        /// <summary>
        /// Opens the held-invoice list for the header branch and the SalesInvoice menu, keeping the
        /// dialog in `unholduc` for the OK handler.
        /// </summary>
        private void UnHoldProcess()
        {
            using (SMUnHoldTransactionUC uc = new SMUnHoldTransactionUC(_configData._headerData.GetCMDTValue(FCols.Branch.ToString()).Id,
                Convert.ToInt32(MenuItemId.SalesInvoice)))
            {
                unholduc = uc;
                uc.cwin._ButtonOkClickEvent += unholdcwin__ButtonOkClickEvent;
                uc.cwin.ShowDialog();
            }
        }
        /// <summary>
        /// Exactly one ticked voucher is required; zero or several only show a message. The held
        /// transaction is loaded in Unhold mode. If its id parsed as positive, it is linked to the
        /// current transaction id and its held stock entries are updated in one batch. The batch
        /// result is not checked.
        /// </summary>
        private void unholdcwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (unholduc != null)
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), unholduc._configData);
                List<FTransDynamicData> rows = _dexph.GetBodyDataSource(bfd).ToList();
                if (rows != null && rows.Count > 0)
                {
                    List<FTransDynamicData> selectedRows = rows.Where(x => x.GetBooleanTValue(UnHoldEnum.Check.ToString())).ToList();
                    if (selectedRows.Count == 1)
                    {
                        long unholdTransId = 0;
                        string transNO = selectedRows[0].GetStringTValue(FCols.VoucherNo.ToString());
                        long.TryParse(selectedRows[0].GetStringTValue(UnHoldEnum.TransId.ToString()), out unholdTransId);
                        new LandevelTransEditProcess().TransEdit(FMData, _configData, this, unholdTransId, TypeOfInterface.Unhold.ToString());
                        if (unholdTransId > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine(PrepareFLinkedDataTableQuery(unholdTransId));
                            sb.AppendLine(new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInHoldTransDelete(unholdTransId));
                            new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                        }
                        unholdTransId = 0;
                        unholduc.cwin.Close();
                    }
                    else if (selectedRows.Count > 1)
                    {
                        new CustomMessageBox(MessageType.Info, "Please select only one voucher.").ShowDialog();
                    }
                    else if (selectedRows.Count == 0)
                    {
                        new CustomMessageBox(MessageType.Info, "Please select atleaset one voucher.").ShowDialog();
                    }
                }
            }
        }
        /// <summary>
        /// Hold state shared between `HoldProcess` and its OK handler: menu data, voucher series
        /// and number, and the dialog window.
        /// </summary>
        LandevelMenuItemData holdMenuData=null;
        string holdvs = "";
        int holdvno = 0;
        FICustomWindow holdWin;
        /// <summary>
        /// Builds menu data for SalesInvoice, takes the "POSHold" voucher series and its next
        /// number, then opens the hold dialog. The number is reread from the dialog's header after
        /// construction, so a value the dialog set there wins.
        /// </summary>
        private void HoldProcess()
        {
            if (HoldValidation())
            {
                holdMenuData = new LandevelMenuItemData();
                holdMenuData.MenuItemId = Convert.ToInt32(MenuItemId.SalesInvoice);
                holdMenuData.MenuItemName = MenuItemId.SalesInvoice.ToString();
                holdMenuData.Module = "FI Super Market";
                this.holdvs = _viewModel.vsd.GetAdvancedVoucherSeries(_viewModel.GetVoucherSeriesTextProperties(_configData, holdMenuData), "POSHold");
                this.holdvno = _viewModel.vsd.GetMaxVoucherNo(holdvs, holdMenuData.MenuItemId);

                using (SMHoldTransactionUC uc = new SMHoldTransactionUC(holdvs, holdvno))
                {
                    holdvno = uc._configData._headerData.GetIntTValue(FCols.VoucherNo.ToString());
                    holdWin = uc.cwin;
                    uc.cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent;
                    uc.cwin.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Holding is allowed only for a new invoice: not while editing (edit id ≠ 0) and not in
        /// view mode.
        /// </summary>
        private bool HoldValidation()
        {
            if (_configData._editTransDetails._EditTransId == 0)
            {
                if (!viewClicked)
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Info, "You can not hold the transaction in View mode.").ShowDialog();
                }
            }
            else
                new CustomMessageBox(MessageType.Info, "You can not hold the transaction in Edit mode.").ShowDialog();
            return false;
        }

        /// <summary>
        /// Saves the hold only if the invoice validates; a null or error result shows nothing here.
        /// The hold window closes in every case, including failed validation.
        /// </summary>
        private void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                string result = SavingHoldTransaction(holdMenuData, holdvs, holdvno);
                if (result != null && string.IsNullOrEmpty(result))
                {
                    new CustomMessageBox(MessageType.Info, "Hold Transaction saved sucessfully with VooucherNo "
                        + _viewModel.vsd.GetVoucherSeriesNoWithCharacter(holdvs, holdvno)).ShowDialog();
                    TransClearProcess();
                }
            }
            holdWin.Close();
        }
        /// <summary>
        /// Mirrors `SavingTransaction` for held invoices: null if the transaction id check fails,
        /// otherwise the database result, where empty means success. It uses the hold stock query
        /// and writes no exchange links.
        /// </summary>
        public string SavingHoldTransaction(LandevelMenuItemData holdMenuData, string vs, int vno)
        {
            string fTQueries = _viewModel.HoldTransSaveQuery(_configData, holdMenuData, vs, vno, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(fTQueries);

                sb.AppendLine(new SMCurrentStockHelper().SMCurrentStockUpdationInHoldTransQuery(_viewModel._transId));

                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                return result;
            }
            return null;
        }

        /// <summary>
        /// Header checkboxes recalculate totals or the payment split. Inclusive also recalculates
        /// the header line and every row before the totals.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBV(_configData);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        // Ticking ByCard clears ByUPI, and ticking ByUPI clears ByCash, before the
                        // payment split is recomputed.
                        case "ByCard":
                            _configData._headerData.AssignKeyValue(FCols.ByUPI.ToString(), 0);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "ByUPI":
                            _configData._headerData.AssignKeyValue(FCols.ByCash.ToString(), 0);
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "CB":
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "RF"://for refund
                            _smCalHelper.AssignCashCardValues(_configData);
                            break;
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        /// <summary>
        /// Only Enter in the BarcodeEntry field acts; empty text is ignored. After the barcode is
        /// added, the totals are recalculated and the header tab fields are cleared, ready for the
        /// next scan.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                if (columnData.ColumnName.Equals(FCols.BarcodeEntry.ToString()))
                {
                    string barcodestring = _configData._headerData.GetStringTValue(FCols.BarcodeEntry.ToString());
                    if (!string.IsNullOrEmpty(barcodestring))
                    {
                        SIBarcodeAddingProcess SIBarProcess = new SIBarcodeAddingProcess();
                        SIBarProcess.BarcodeAddingProcess(columnData, _configData, FMData.MenuItemId, CYRARELQueriesEnum.SMBarcodeData.ToString(), _smSchemesTypes, _spDictlist);
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                        _fdh.HeaderClearProcessByAddress(_configData, FTabs.Header.ToString());
                    }
                }
            }

            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        /// <summary>
        /// The search form works on the header data directly; the empty `using` body just disposes
        /// it afterwards.
        /// </summary>
        private void BtnCustomerSearch()
        {
            using (FCustomerSearch cs = new FCustomerSearch(_configData._headerData))
            {
            }
        }
        private void BtnCustomerCreation()
        {
            using (FCustomerCreation cc = new FCustomerCreation(_configData._headerData))
            {
            }
        }

        private FTransDynamicData AddButtonClickProcess()
        {
            return new SMSIAddProcess().AddButtonClickProcessForSales(_configData._headerData, _configData, _spDictlist);
        }
        private FTransDynamicData OutAddButtonClickProcess()
        {
            return new SMSIAddProcess().AddButtonClickProcessForSales(_configData._headerData, _configData, _spDictlist);
        }
        /// <summary>
        /// Requires a Bin with Id &gt; 0. After OK, only the panel's focused row is checked: its
        /// ItemCost must be positive before all picked products are added and totals recalculated.
        /// </summary>
        private void BtnSearchPanel()
        {
            CommonMstData bin = _configData._headerData.GetCMDTValue(FCols.Bin.ToString());
            if (bin.Id > 0)
            {
                using (SMSearchPanelUC cs = new SMSearchPanelUC(bin, FMData.MenuItemId, _configData._headerData.GetDateTimeTValue(FCols.Date.ToString())))
                {
                    if (cs.cwin.OKClicked)
                    {
                        BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), cs._configData);
                        FTransDynamicData lastRow = _dexph.GetFocusedRow(bfd);
                        if (lastRow != null)
                        {
                            if (lastRow.GetDecimalTValue(FCols.ItemCost.ToString()) > 0)
                            {
                                cs.AddAllProductsToBody(lastRow, _configData);
                                BFD bfd1 = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                                _smCalHelper.CalculateBVBfrRoundoff(bfd1, _configData);
                                _smCalHelper.CalculateBV(_configData);
                                _smCalHelper.AssignCashCardValues(_configData);
                            }
                            else
                            {
                                new CustomMessageBox(MessageType.Info, "Qty should be greaterthan zero.").ShowDialog();
                            }
                        }
                    }
                }
            }
            else
                new CustomMessageBox(MessageType.Info, "Please select the Bin.").ShowDialog();
        }
        /// <summary>
        /// Recalculation happens after the charges window is created and before it is disposed;
        /// `CalculateBV` runs twice in a row here.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (FChargesDeductionsUC CD = new FChargesDeductionsUC(_configData._headerData, 2, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.AssignCashCardValues(_configData);
            }
        }
        /// <summary>
        /// Same recalculation pattern as the charges window, here for the payments window using the
        /// same parameters.
        /// </summary>
        private void PaymentsProcess()
        {
            using (FInfinityPayments IP = new FInfinityPayments(_configData._headerData,2, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.AssignCashCardValues(_configData);
            }
        }
        /// <summary>
        /// Opens bill adjustments for pending advances, then recalculates totals.
        /// </summary>
        private void BAButtonProcess()
        {
            using (FBillsAdjustments billsWindow = new FBillsAdjustments(_configData._headerData, (int)PendingType.Advance))
            {
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.AssignCashCardValues(_configData);
            }
        }
        #endregion

        #region IFOtherTabs

        /// <summary>
        /// Returns a fresh column configuration each call, not the live `_configData`.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new SMScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Builds the same fresh configuration as the config button, so restore yields the
        /// defaults.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new SMScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new SMScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, (int)LandevelEnums.ColumnVisibilityMode.Add);
        }

        /// <summary>
        /// An edit is detected only when `transactionType` equals the Edit name; every other type,
        /// including Unhold, counts as not edited.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId,
            int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            bool editClicked = false;
            if (TypeOfInterface.Edit.ToString().Equals(transactionType)) editClicked = true;
            BodyRowValuesCalculationProcess(bfd, rowData, transId, tabId, editClicked, btnConfigData, transactionType);
        }
        /// <summary>
        /// Tab 0 is the product body. There, a non-empty transaction type passes false as the
        /// second flag, while a new row passes true. Charges rows recalculate their taxes, and
        /// other tabs are left unchanged.
        /// </summary>
        private void BodyRowValuesCalculationProcess(BFD bfd, FTransDynamicData rowData, long transId,
           int tabId, bool editClicked, FTransFeaturesData btnConfigData, string transactionType)
        {
            if (tabId == 0)
            {
                if (!string.IsNullOrEmpty(transactionType))
                {
                    _smCalHelper.SMCalculations(rowData, _configData._headerData, false, false, true, false);
                }
                else
                {
                    _smCalHelper.SMCalculations(rowData, _configData._headerData, false, true, true, false);
                }

                BodyValuesFillingProcess(bfd, rowData, transId, tabId, editClicked, transactionType);
            }
            else if (tabId == (int)LedgerTabIds.Charges)
            {
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }

        }

        /// <summary>
        /// Only grid "B1" is filled. The transaction barcode id is used when positive, otherwise
        /// the master BarcodeId. The barcodes are then loaded against the header Bin, and their
        /// attributes are filled from SMBarcodeDesign.
        /// </summary>
        public void BodyValuesFillingProcess(BFD bfd, FTransDynamicData rowData, long transId,
            int tabId, bool editClicked, string transactionType)
        {
            long cfgId = rowData.GetLongTValue(FCols.CfgId.ToString());
            switch (bfd.address)
            {
                case "B1":
                    int barCodeEntered = 0;
                    if (rowData.GetIntTValue(FCols.TransBarcodeId.ToString()) > 0)
                    {
                        barCodeEntered = rowData.GetIntTValue(FCols.TransBarcodeId.ToString());
                    }
                    else
                        barCodeEntered = rowData.GetIntTValue(FCols.BarcodeId.ToString());

                    new LandevelTransHelper().SetProductProperties(rowData, FCols.Product.ToString());
                    _smCalHelper.AssignSMBarcodes(transId, barCodeEntered, rowData, tabId, cfgId,
                        FCols.SMBarcodeDesign.ToString(), editClicked, _configData._headerData.GetCMDTValue(FCols.Bin.ToString()).Id, transactionType);
                    new LandevelTransViewProcess(this).FillingBarcodeAttributes(rowData, rowData.GetStringTValue(FCols.SMBarcodeDesign.ToString()));
                    break;
            }
        }

        /// <summary>
        /// For loaded transactions (non-empty type), the stored balance is recalculated instead of
        /// the totals chain, and credit voucher numbers are joined into the header. Unhold
        /// additionally zeroes every row's BarcodeId, with the balance calculated before and after.
        /// New entries run the usual totals chain.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _smCalHelper.CalculateBalanceForSIInEditMode(_configData);
                AssignCreditVoucherNo();
                if (typeOfInterface.Equals(TypeOfInterface.Unhold.ToString()))
                {
                    ObservableCollection<FTransDynamicData> bodyDS = _dexph.GetBodyDataSource(bfd);
                    if (bodyDS != null && bodyDS.Count > 0)
                    {
                        for (int i = 0; i < bodyDS.Count; i++)
                        {
                            bodyDS[i].AssignKeyValue(FCols.BarcodeId.ToString(), 0);
                        }
                    }
                }
                _smCalHelper.CalculateBalanceForSIInEditMode(_configData);
            }
            else
            {
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.AssignCashCardValues(_configData);
            }

            base.BillValueCalculation(bfd, typeOfInterface);
        }
        /// <summary>
        /// Joins the CVNo of every credit voucher row with commas, leaving no trailing comma. For
        /// example, rows A12, A15 and A20 give "A12,A15,A20". It does nothing unless the CV header
        /// value holds a configuration, and an empty CV grid leaves CVNo unchanged.
        /// </summary>
        private void AssignCreditVoucherNo()
        {
            if (_configData._headerData.GetTValue(SMColsNames.CV.ToString()) != null &&
                _configData._headerData.GetTValue(SMColsNames.CV.ToString()) is FTransFeaturesData)
            {
                FTransFeaturesData cvConfigData = (FTransFeaturesData)_configData._headerData.GetTValue(SMColsNames.CV.ToString());
                BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), cvConfigData);
                List<FTransDynamicData> rows = _dexph.GetBodyDataSource(bfd).ToList();
                if (rows.Count > 0)
                {
                    string cvNos = string.Empty;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        if (!(rows.Count > i + 1))
                            cvNos += rows[i].GetStringTValue(SMColsNames.CVNo.ToString());
                        else
                            cvNos = cvNos + rows[i].GetStringTValue(SMColsNames.CVNo.ToString()) + ",";
                    }
                    _configData._headerData.AssignKeyValue(SMColsNames.CVNo.ToString(), cvNos);
                }
            }
        }
        #endregion
        #region IFContextMenu
        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);

            return 0;
        }
        public override int BrowseAndImport(CustomWindow win)
        {
            BrowseAndImportProcess(win);
            return base.BrowseAndImport(win);
        }
        public override int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }
        /// <summary>
        /// After loading master data for the imported rows, each row's comma-separated
        /// SMBarcodeDesign becomes a BarcodeCategory list. Type D keeps the text with id 0. Type E
        /// looks each code up in FBarcodeMst and drops codes it cannot find. Every row is
        /// recalculated, and the source is then reassigned to the grid.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDataSource = new ObservableCollection<FTransDynamicData>();

            new LandevelImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);

            bodyDataSource = _dexph.GetBodyDataSource(bfd);

            for (int i = 0; i < bodyDataSource.Count(); i++)
            {

                string barCdsString = bodyDataSource[i].GetStringTValue(FCols.SMBarcodeDesign.ToString());

                if (!string.IsNullOrEmpty(barCdsString))
                {
                    string[] trBarcodeIdsString = barCdsString.Split(',');

                    if (trBarcodeIdsString != null && trBarcodeIdsString.Count() > 0)
                    {
                        // The barcode type depends only on the menu, so it is the same for every
                        // value in the row.
                        string barcodeType = new SMMenuHelper().GetTransBarcodeTypes(FMData);
                        List<CommonMstData> tempBarCodeList = new List<CommonMstData>();
                        for (int k = 0; k < trBarcodeIdsString.Count(); k++)
                        {
                            if (barcodeType.Equals(TransBarcodeTypes.D.ToString()))
                            {
                                tempBarCodeList.Add(new CommonMstData(0, trBarcodeIdsString[k]));
                            }
                            else if (barcodeType.Equals(TransBarcodeTypes.E.ToString()))
                            {
                                // Single quotes in the barcode are doubled so the value stays one
                                // SQL string literal.
                                string q = "Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + trBarcodeIdsString[k].Replace("'", "''") + "'";
                                string r = new GetDataBaseResultHelper().GetResultFromDB(q);
                                if (!string.IsNullOrEmpty(r))
                                {
                                    tempBarCodeList.Add(new CommonMstData(Convert.ToInt32(r), trBarcodeIdsString[k]));
                                }
                            }
                        }

                        bodyDataSource[i].AddMemberToDict(FCols.BarcodeCategory.ToString(), FDataTypes.DropDownEdit.ToString(), tempBarCodeList);
                    }
                }
                _smCalHelper.SMCalculations(bodyDataSource[i], _configData._headerData, false, true, true, false);
            }
            _dexph.AssignItemSourceToDataGrid(bfd, bodyDataSource);

        }

        /// <summary>
        /// Import columns are required. The configuration is rebuilt for the file's columns, and a
        /// non-empty result redesigns the screen and binds the grid to the imported DataTable. The
        /// browse window closes in every case.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess imProcess = new LandevelImportProcess();
            ImportFeaturesData fileData = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (fileData.headerList.Count() > 0)
            {
                _configData = imProcess.TransactionImportColumnsPreparation(fileData, new SMScreenConfigData().GetTransactionColumns(FMData, _configData, this), this);
                string result = imProcess.TransBrowseAndImportProcess(FMData, _configData, fileData);
                if (!string.IsNullOrEmpty(result))
                {
                    ImportDesignProcess();
                    _viewModel._ifd = fileData;
                    BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Info, "Import Columns Not found.").ShowDialog();

            win.Close();
        }
        /// <summary>
        /// Recreates helpers, view model, grid and designer, then redesigns. The new view model
        /// starts without the previous transaction id and import data, so the caller must set
        /// `_ifd` again after this.
        /// </summary>
        private void ImportDesignProcess()
        {
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }

        public override int ImportSaveTransaction()
        {
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }

        /// <summary>
        /// The passed list is not read; totals come from the grid itself.
        /// </summary>
        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            BFD bfd = _fdh.GetBFD(FTabs.ProductInformation.ToString(), _configData);
            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _smCalHelper.CalculateBV(_configData);
            _smCalHelper.AssignCashCardValues(_configData);
            return 0;
        }
        #endregion


        #region "Modify Column"

        /// <summary>
        /// The sales modify helper updates the row first, then the base processing runs.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new SMModifyHelper().ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }

        #endregion

        #region Scheme Changes

        /// <summary>
        /// Returns an empty list unless product-wise schemes are enabled. Each query row needs a
        /// SchemeType column; only NormalQtyScheme rows are parsed, and other types are skipped.
        /// </summary>
        private List<SMSchemeData> GetSchemesData()
        {
            List<SMSchemeData> myList = new List<SMSchemeData>();
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                string sb = new GetLandevelQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.SMSchemesData.ToString(), FMData.MenuItemId);
                DataTable dt = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(sb.ToString(), _configData._headerData, null);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Columns.Contains(SMColsNames.SchemeType.ToString()))
                        {
                            int schemeType = Convert.ToInt32(dt.Rows[i][SMColsNames.SchemeType.ToString()]);
                            if (schemeType.Equals(Convert.ToInt32(SchemeOffersTypes.NormalQtyScheme)))
                            {
                                SMSchemeData schemeData =
                                    GetNormalQtySchemesData(schemeType, dt.Rows[i][SMColsNames.Scheme.ToString()]);

                                myList.Add(schemeData);
                            }
                        }
                    }
                }
            }
            return myList;
        }

        /// <summary>
        /// Parses one scheme XML: the root's SchemeProType, then Branch children holding BranchId
        /// values and SchemesData children, each with one rule. Each Branch element replaces
        /// `BranchList`, so only the last one counts. A SchemesData element missing any listed
        /// attribute throws, because `Attribute` then returns null. A null scheme returns an object
        /// with an empty rule list.
        /// </summary>
        private SMSchemeData GetNormalQtySchemesData(int schemeType, Object scheme)
        {
            SMSchemeData normalSchemes = new SMSchemeData();
            normalSchemes.SchemeType = schemeType;
            normalSchemes.SchemeList = new List<SMSchemeAttributesData>();
            if (scheme != null)
            {
                XElement xEle = XElement.Parse(scheme.ToString());
                if (xEle != null && xEle.Attribute("SchemeProType") != null)
                {
                    normalSchemes.SchemeProType = Convert.ToInt32(xEle.Attribute("SchemeProType").Value);
                }
                foreach (XElement schemes in xEle.Elements())
                {
                    if (schemes.Name.ToString().Equals("Branch"))
                    {
                        normalSchemes.BranchList = new List<long>();
                        foreach (XElement branchAttributes in schemes.Elements())
                        {
                            normalSchemes.BranchList.Add(Convert.ToInt64(branchAttributes.Attribute("BranchId").Value));
                        }
                    }
                    else if (schemes.Name.ToString().Equals("SchemesData"))
                    {
                        SMSchemeAttributesData schemeData = new SMSchemeAttributesData();
                        schemeData.RNo = Convert.ToInt32(schemes.Attribute("RNo").Value);
                        schemeData.ProductId = Convert.ToInt64(schemes.Attribute("ProductId").Value);
                        schemeData.Qty = Convert.ToDecimal(schemes.Attribute("Qty").Value);
                        schemeData.SRate = Convert.ToDecimal(schemes.Attribute("SRate").Value);
                        schemeData.IsSameProduct = Convert.ToInt32(schemes.Attribute("IsSameProduct").Value);
                        schemeData.FreeProductId = Convert.ToInt64(schemes.Attribute("FreeProduct").Value);
                        schemeData.FreeQty = Convert.ToDecimal(schemes.Attribute("FreeQty").Value);
                        schemeData.IsBarcodeWise = Convert.ToInt32(schemes.Attribute("IsBarcodeWise").Value);
                        schemeData.IsFreeProductBarcodeWise = Convert.ToInt32(schemes.Attribute("IsFreeProductBarcodeWise").Value);
                        schemeData.FreeProductBarcode = schemes.Attribute("FreeProductBarcode").Value;

                        normalSchemes.SchemeList.Add(schemeData);
                    }
                }
            }
            return normalSchemes;
        }

        #endregion
    }
}

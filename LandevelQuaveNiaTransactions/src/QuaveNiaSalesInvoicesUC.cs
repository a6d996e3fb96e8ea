/*
 * Drives a sales invoice entry screen. It builds the header and body grids from screen
 * configuration, loads bill-discount schemes, and recomputes row values, bill value and cash/card
 * amounts whenever a header or body field loses focus, a checkbox or button fires, or rows are
 * added, deleted or imported. Most edits end in the same chain on the shared calculation helper:
 * CalculateBVBfrRoundoff with the current scheme list, then CalculateBV, then
 * AssignCashCardValues. Save, update, print and delete first validate the header, the body and the
 * balance, then hand SQL built by the view model or edit process to the database helper. Shared
 * state lives in _configData (header data and grid list), _viewModel (transaction id, voucher
 * number and series, import data) and schdata.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using Landevel.QuaveNia.Transactions;
using Landevel.QuaveNia;
using System.Xml.Linq;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Each event override here does its own recalculation and then returns what the base
    /// implementation returns, so the base handler still runs after the screen-specific work.
    /// </summary>
    public class QuaveNiaSalesInvoicesUC : LandevelBaseTrans
    {
        /// <summary>
        /// Validation helper used by ValidTransaction for the header and body checks;
        /// ImportDesignProcess replaces it with a new instance.
        /// </summary>
        private LandevelTransValidationHelper _valHel;

        /// <summary>
        /// Grid that the header and body are designed into; Design replaces it with the grid
        /// returned by BodyDesignProcess.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Outer panel built by MainGridProcess around mainGrid and set as the control's Content in
        /// Design.
        /// </summary>
        public CustomGrid mainGridPanel;

        /// <summary>
        /// Single calculation helper shared by every handler in this class.
        /// </summary>
        QuaveNiaCalculationHelper _quaveNiaCalHelper = new QuaveNiaCalculationHelper();

        public LandevelTransProcess _oth = new LandevelTransProcess();
        /// <summary>
        /// Designer bound to this control; used for header and body design, row deletion and ending
        /// row edits.
        /// </summary>
        LandevelTransDesigner _dh;

        /// <summary>
        /// Holds the current transaction id, voucher number and series, manual voucher values and
        /// import features. Save, print and delete read and write these fields, and
        /// TransClearProcess resets the first three.
        /// </summary>
        internal FTransViewModel _viewModel;

        /// <summary>
        /// Designer helper that finds a grid's BFD by address and clears the header and body.
        /// </summary>
        internal LandevelDesignerHelper _fdh = new LandevelDesignerHelper();

        bool isESD = false;
        /// <summary>
        /// Functionality entries passed to the save, update and delete queries. The constructor
        /// builds the list from SIDesign (non-user transactions only) plus any configured entries.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;


        /// <summary>
        /// Bill-discount SchemesData elements for the current date and branch, passed to every
        /// CalculateBVBfrRoundoff call. ApplyBillwiseScheme replaces the list rather than editing
        /// it.
        /// </summary>
        public List<XElement> schdata = new List<XElement>();
        /// <summary>
        /// Raw XML text of the last scheme query. It stays null until GetSchemesData runs, and that
        /// happens only when schemes are enabled.
        /// </summary>
        string schemeresult;




        /// <summary>
        /// The order matters here: _configData is built first, and everything after reads it. The
        /// scheme query in particular reads the header Date from it.
        /// </summary>
        public QuaveNiaSalesInvoicesUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;

            // Other objects
            _valHel = new LandevelTransValidationHelper();

            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();

            _dh = new LandevelTransDesigner(this);

            // config column objects
            // Screen Config
            _configData = new FTransFeaturesData(0);
            // Builds on the empty features object: columns come from QuaveNiaScreenConfigData,
            // then ApplyConfiguration adjusts them for this menu item and the logged-in user's
            // role.
            _configData = new QuaveNiaScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);

            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // SIDesign functionality is added only when the menu item is not a user transaction.
            // Configured functionality is appended in both cases, so the list may hold entries
            // from both sources.
            if (!fmData.UserTransaction)
                screenFunctionalityList = new SIDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                    screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            
            // MainGridProcess must run before Design, because Design assigns mainGridPanel to
            // Content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);

            Design();
            // Button state, screen loading, the ESD member dictionary and initial focus are set up
            // in the Loaded event rather than here.
            Loaded += BaseTransaction_Loaded;

            // Turns off tab navigation on the configured tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);

            // With schemes disabled, schemeresult stays null and schdata stays an empty list, so
            // calculations run with no schemes.
            if (LoginUserOptions.EnableSchemes)
            {
                GetSchemesData();
                ApplyBillwiseScheme(schemeresult);
            }

        }



        /// <summary>
        /// Loads bill-discount schemes whose date range covers the header date, newest entity
        /// first, as one XML document. It runs in the constructor and again when the Date changes,
        /// while Branch changes re-filter the same result instead of querying again.
        /// </summary>
        private void GetSchemesData()
        {
            // The header date, formatted by GetDateyyyyMMddTValue, is inserted as a quoted literal
            // and matched inclusively against FromDate and ToDate. Only bill-discount scheme rows
            // are returned. FOR XML RAW with ROOT wraps each row's Schemes fragment in a Data
            // element under one SchemeData root, which is the shape ApplyBillwiseScheme walks.
            string selectQuery = "select sa.SchemeData.query('/Schemes') " +
                " from dbo.SchemesAndOffers sa " +
                " where ('" + _configData._headerData.GetDateyyyyMMddTValue(LandevelEnums.FCols.Date.ToString()) + "') " +
                " between sa.Fromdate and sa.ToDate and sa.SchemeType = " + Convert.ToInt32(LandevelEnums.SchemeOffersTypes.BillDiscount) +
                " order by EntityId desc " +
                " for xml raw('Data'), root('SchemeData')";

            // The whole XML result comes back as a single string and is kept so later Branch
            // changes can re-filter it.
            schemeresult = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(selectQuery);

        }

        /// <summary>
        /// Called with the cached text on Branch changes and after each reload on Date changes. A
        /// null or empty string leaves schdata as a new empty list.
        /// </summary>
        public void ApplyBillwiseScheme(string schemedata)
        {
            schdata = new List<XElement>();
            if (!string.IsNullOrEmpty(schemedata))
            {
                XElement xdlcResult = XElement.Parse(schemedata);
                if (xdlcResult != null && xdlcResult.HasElements)
                {
                    // Goes four element levels down from the SchemeData root (Data, Schemes, each
                    // scheme entry, then its BranchData). It keeps each BranchData whose BranchId
                    // text equals the header branch Id as a string; for example, branch Id 12
                    // matches BranchId="12" only.
                    List<XElement> locations = xdlcResult.Elements().Elements().Elements().Elements("BranchData").Where(x => x.Attribute("BranchId") != null && x.Attribute("BranchId").Value.Equals(_configData._headerData.GetCMDTValue(FColumnNames.Branch.ToString()).Id.ToString())).ToList();
                    if (locations != null && locations.Count > 0)
                    {
                        // Only SchemesData elements of schemes with a matching branch, or for all
                        // branches (SelectAll 1), are taken. When no branch matches, schdata stays
                        // cleared.
                        List<XElement> schemelist = xdlcResult.Elements().Elements().Where(x => (string)x.Attribute("SelectAll") == "1" || locations.Any(l => l.Parent.Parent == x)).Elements("SchemesData").ToList();

                        // In the filter above, a BranchData's Parent.Parent is the Schemes element
                        // compared with x. One matching branch therefore selects every SchemesData
                        // under that Schemes element.
                        schdata = schemelist;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once the control is loaded. Buttons are disabled, then the screen loading process
        /// runs with the edit transaction id and view flag, then ESD members are assigned and focus
        /// goes to the product or alias field.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.DisableTransWindowButtons();
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
            new CheckESDStatus().AssignMembersToDict(_configData, 0);
            new QuaveNiaTransHelper().ProductOrAliasFocus(_configData);
        }

        #region Designing 
        /// <summary>
        /// Header design writes into mainGrid, then body design returns the grid that replaces it.
        /// Content points at mainGridPanel, not at mainGrid.
        /// </summary>
        private void Design()
        {
            Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        #endregion

        #region MenuItemClick

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Menu headers are compared as exact strings, so only "Delete" and "Insert" act. Any other
        /// item, a null sender or a sender that is not a CustomMenuItem returns null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                var menuItem = sender as CustomMenuItem;
                if (menuItem != null)
                {
                    if (menuItem.Header.Equals("Delete"))
                    {
                        // After the row is removed, the bill value chain runs for the grid at the
                        // menu item's address, so totals no longer include the deleted row. The
                        // deleted row is returned to the caller.
                        var deletedRow = _dh.RowDeleteProcess(menuItem, _configData, this);
                        var bfd = _fdh.GetBFD(menuItem.address, _configData);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        return deletedRow;
                    }
                    if (menuItem.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }
            return null;
        }

        private void RowInsertProcess()
        {
        }

        #endregion

        #region Validation

        /// <summary>
        /// Header, body and bill-value checks run in that order, each only if the previous one
        /// passed, so a failing header never reaches the body checks. The result is true only when
        /// all three pass.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();
            if (_valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_valHel.BodyValidation(_configData))
                {
                    if (ValidTransactionValues())
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the collection alert and returns false when BillValueValidation fails.
        /// </summary>
        public bool ValidTransactionValues()
        {
            if (BillValueValidation())
            {
                return true;
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Alert, "Collection Amount should not be less than Bill Value.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// When CB is checked, the result depends on Balance being above zero; otherwise it is
        /// true.
        /// </summary>
        private bool ValidateTransactionRequiredFields(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetBooleanTValue(QuaveNiaColNames.CB.ToString()))
                return ValidateBalanceValue(configData);
            else
                return true;
        }

        /// <summary>
        /// True only when Balance is strictly above zero; a zero or negative balance returns false.
        /// </summary>
        private bool ValidateBalanceValue(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetDecimalTValue(QuaveNiaColNames.Balance.ToString()) > 0M)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A positive Balance is allowed only with CB checked, while a zero or negative balance
        /// passes. Example: Balance 150 with CB unchecked returns false, so ValidTransactionValues
        /// shows the alert.
        /// </summary>
        private bool BillValueValidation()
        {
            if (_configData._headerData.GetDecimalTValue(QuaveNiaColNames.Balance.ToString()) > 0M)
            {
                if (_configData._headerData.GetBooleanTValue(QuaveNiaColNames.CB.ToString()))
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        #endregion
        
        #region SaveTransaction

        /// <summary>
        /// Returns 1 whether or not the save succeeded; the screen is cleared only after a
        /// successful save.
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
            // Row-edit ending runs for every grid before validation reads the values.
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction())
            {
                // An empty, non-null result counts as success. A null result (transaction id
                // rejected) or any returned message, including the ESD error text, leads to the
                // error box.
                var result = SavingTransaction();
                if (result != null && string.IsNullOrEmpty(result))
                {
                    if(result != "Error occurred in ESD")
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        // The SMS step runs only after the post-save message, and only when
                        // SendSMS is set in the configuration.
                        if (_configData.SendSMS)
                            new SMSAdvHelper().SMSProcess(FMData, _configData);
                        return true;
                    }
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }

            return false;
        }

        /// <summary>
        /// Passes a null sender and null args, so RowEditEndingProcess is called outside any grid
        /// event, once per entry in BfdList.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// The common query is built before the transaction id is checked. If CheckTransId rejects
        /// _viewModel._transId, null is returned and nothing is executed.
        /// </summary>
        public override string SavingTransaction()
        {
            string result;
            string ftransQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            if (_fdh.CheckTransId(_viewModel._transId))
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine(ftransQuery);
                // ESD signing runs before the database write. When signing fails, the query is not
                // executed and the fixed ESD error text is returned.
                if (new ESDHelper().ESDInvoiceSigningProcess(Convert.ToInt32(LandevelEnums.TransactionType.Insert), FMData, _configData, _viewModel._transId))
                {
                    result = new TalleTor.Helpers.GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                    // Authorization status is written only after a successful execution, and only
                    // when WithoutPostings is 0.
                    if (string.IsNullOrEmpty(result))
                    {
                        if (FMData.WithoutPostings == 0)
                        {
                            var authStatus = _configData._headerData.GetDecimalTValue(FColumnNames.AuthorizationStatus.ToString());
                            new TalleTor.Helpers.TransAuthHelper().SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, authStatus);
                        }
                    }

                    return result;
                }
                else
                    return "Error occurred in ESD";
            }
            else
                return null;
        }

        /// <summary>
        /// Builds one JSON object from two parts: the header values under FilledData and the Body
        /// grid rows under Body.Rows. Each part is converted with GetJObjectForESD and the two are
        /// merged. GetDictForJSON flattens every value to a string.
        /// </summary>
        private string GetJSONData(FTransFeaturesData configData)
        {
            var headerDict = GetDictForJSON(configData._headerData._MyDict);
            var headerObj = new { FilledData = headerDict };

            object hObj = new JSONHelper().GetJObjectForESD(headerObj);

            BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), configData);

            List<Dictionary<string, string>> alist = new List<Dictionary<string, string>>();
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count; i++)
            {
                var gdic = GetDictForJSON(bfd.dgBody._bodyDataSource[i]._MyDict);

                alist.Add(gdic);
            }

            var gridObj = new { Body = new { Rows = alist } };

            var bObj = new JSONHelper().GetJObjectForESD(gridObj);

            var jsonResult = new ZendaVan.BriroRen.Helpers.JSONHelper().MergeJObjects(hObj, bObj);

            return jsonResult.ToString();
            
        }

        /// <summary>
        /// Converts each value to text: master-data values become their Id, a null value or null
        /// TValue becomes an empty string, and anything else uses ToString. Keys are copied
        /// unchanged, so the output has the same keys as the input.
        /// </summary>
        private Dictionary<string, string> GetDictForJSON(Dictionary<string, FTransValuesData> fdict)
        {
            Dictionary<string, string> hDict = new Dictionary<string, string>();

            for (int i = 0; i < fdict.Count; i++)
            {
                string tValue = string.Empty;

                var kvPair = fdict.ElementAt(i);
                var hvalues = kvPair.Value;
                if (hvalues != null && hvalues.TValue != null)
                {
                    if(hvalues.TValue is CommonMstData)
                    {
                        CommonMstData data = hvalues.TValue as CommonMstData;
                        tValue = data.Id.ToString();
                    }
                    else
                    {
                        tValue = hvalues.TValue.ToString();
                    }
                }

                hDict.Add(kvPair.Key, tValue);
            }

            return hDict;
        }

        /// <summary>
        /// Resets the transaction id, voucher number and series before clearing the header and
        /// body, so nothing from the saved transaction's id or voucher carries over.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = string.Empty;
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        #endregion

        #region EditTransaction

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
          
        }
        #endregion

        #region Update

        /// <summary>
        /// Refreshes only when the update succeeded; returns 0 in every case.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
                RefreshTransaction();

            return 0;
        }

        private bool UpdateProcess()
        {
            // Runs only in edit mode, i.e. when an edit transaction id greater than zero is
            // loaded. Otherwise it returns false without validating.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query comes from the edit process, using the edit id and the same
                    // functionality list used on save. An empty database result is success.
                    var query = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    var result = new TalleTor.Helpers.GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }

            return false;
        }
        #endregion

        #region UpdatePrint

        /// <summary>
        /// Prints with mode 1 after a successful update, then refreshes. Nothing is printed when
        /// the update fails.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }

            return 0;
        }

        #endregion

        #region PrintDesign

        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, LandevelEnums.LandevelPrintMode.Design, _configData);
        }
        #endregion

        #region PrintTransaction

        /// <summary>
        /// Saves first. Printing needs a successful save and a check of the transaction id, voucher
        /// series and number. Returns true in every case, even if nothing was printed.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }

        public override bool ReprintTransaction(bool showWindow)
        {
            // The reprint process returns the chosen transaction id. A positive id prints with
            // mode 2, unlike the mode 1 used after save and update, and then clears the screen.
            long transId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);

            if (transId > 0)
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }
            return true;
        }
        #endregion

        #region Cancel

        /// <summary>
        /// Returns 1 without doing anything else.
        /// </summary>
        public override int CancelTransaction()
        {
            return 1;
        }
        #endregion

        #region Delete

        /// <summary>
        /// Returns 0 whatever the delete outcome is.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete helper fills _viewModel._transId through its out parameter. The deletion runs
        /// only when that id is positive, using the voucher series and number from the returned
        /// window and the header Date text. The receipt voucher array is passed as null.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] deleteReceiptVoucherNo = null;
            var deleteHelper = new FTransDeleteHelper();
            GarlaRex.V2DeleteTransWindow _dwin = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                return deleteHelper.DeleteMechanism(this, deleteReceiptVoucherNo, _configData,
                                    _viewModel._transId, _dwin.VoucherSeries, _dwin.VoucherNo, FMData, _configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), screenFunctionalityList, showWindow);
            }

            return 0;
        }

        #endregion

        #region ViewTransaction

        /// <summary>
        /// The view process is disposed before the base view runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (var tvp = new LandevelTransViewProcess(this))
            {
                var transId = tvp.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }

        #endregion

        #region Manual Voucher

        public override int ManualVoucherTransaction()
        {
            // Writes the manual voucher series, number and flag straight into the view model
            // through out parameters.
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        #endregion

        #region Configure

        public override bool ConfigureTransaction()
        {
            new FConfigHelper().TransConfigProcess(FMData, _configData, this);

            return true;
        }
        #endregion

        #region DateTransaction Change
        /// <summary>
        /// Lock days come from the menu item. The date is the header Date value passed through
        /// Convert.ToDateTime, which throws for text that is not a date.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(QuaveNiaColNames.Date.ToString()));
        }
        #endregion

        #region DatePickerChanged

        public override int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
            }
            else if (columnData.Address.StartsWith("B"))
            {
            }

            return 0;
        }
        #endregion

        #region KeyboardFocusEventOps

        /// <summary>
        /// Addresses starting with H are header fields and work on the Body grid; addresses
        /// starting with B are body fields and work on the grid at that address. Most cases
        /// recompute row or header values and then run the bill value chain. The base handler runs
        /// last in every case.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowdata)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                switch (columnData.ColumnName)
                {
                    // Reloads schemes only when they are enabled, but re-applies the cached result
                    // either way. All rows and the bill value are then recalculated with the
                    // resulting scheme list.
                    case "Date":
                        if (LoginUserOptions.EnableSchemes)
                            GetSchemesData();
                        ApplyBillwiseScheme(schemeresult);
                        _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                    // Only re-filters the cached scheme result; no query and no recalculation run
                    // here.
                    case "Branch":
                        ApplyBillwiseScheme(schemeresult);
                        break;
                    // Price list changes recompute every row and the header entry line with the
                    // first flag true, unlike TaxClass, which passes false there.
                    case "PriceList":
                        _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                        _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                    case "TaxClass":
                        _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                        _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                    case "DiscStructure":
                        _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, true, true, false, true);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                    // A zero rate clears BillDisc so an earlier amount does not stay in the bill
                    // value calculation.
                    case "BillDiscRate":
                        if (_configData._headerData.GetDecimalTValue(FColumnNames.BillDiscRate.ToString()) == 0)
                            _configData._headerData.AssignKeyValue(FColumnNames.BillDisc.ToString(), 0M);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                    // Derives the rate from the entered amount: body Net values are summed,
                    // adjusted by CalculateNetWithCD, then divided by BillDiscRateCalculation.
                    // Example: Nets 400 and 600 adjusted to 1000 with BillDisc 50 give
                    // BillDiscRate 5. With no body rows, netamt stays 0 and the rate becomes 0.
                    case "BillDisc":
                        decimal netamt = default(decimal);
                        if (bfd.dgBody != null && bfd.dgBody._bodyDataSource.Count > 0)
                        {
                            var tValue = bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalTValue(QuaveNiaColNames.Net.ToString()));
                            netamt = _quaveNiaCalHelper.CalculateNetWithCD(tValue, _configData);
                        }
                        var billdiscrate = BillDiscRateCalculation(rowdata.GetDecimalTValue(FColumnNames.BillDisc.ToString()), netamt);
                        rowdata.AssignKeyValue(FColumnNames.BillDiscRate.ToString(), billdiscrate);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                    // These header-line fields recompute only the header entry line, not the bill
                    // value.
                    case "HProduct":
                        _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                        break;
                    case "HQty":
                    case "HRate":
                    case "HDiscRate":
                        _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        break;
                    // Entering an amount zeroes the rate first, so the amount drives the header
                    // calculation rather than an old rate.
                    case "HDisc":
                        _configData._headerData.AssignKeyValue(FColumnNames.HDiscRate.ToString(), 0M);
                        _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        break;
                    // Payment amounts only recompute the refund.
                    case "Cash":
                    case "Card":
                    case "UPI":
                        _quaveNiaCalHelper.CalculateRefund(_configData._headerData);
                        break;
                    // The alias is resolved first, then the header line is recalculated with all
                    // three flags set.
                    case "ProductAlias":
                        _fdh.ProductAliasProcess(_configData);
                        _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                        break;
                    case "RoundoffType":
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                    // Unlike the other header cases, the chain starts at CalculateBV here;
                    // CalculateBVBfrRoundoff is not called for an edit of this column.
                    case "BVBfrRoundoff":
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))
            {
                var bfd = _fdh.GetBFD(columnData.Address, _configData);

                // Body recalculation needs the row. A null row skips it, but the base handler
                // still runs.
                if (rowdata != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                        case "Rate":
                            // Qty and Rate recompute the row with the last flag true, whereas Disc
                            // and DiscRate pass false.
                            _quaveNiaCalHelper.QuaveNiaCalculations(rowdata, _configData._headerData, false, true, false, true);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                            _quaveNiaCalHelper.CalculateBV(_configData);
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "Disc":
                        case "DiscRate":
                            // Keeps Disc and DiscRate consistent: an entered amount zeroes the
                            // rate, and a rate of zero zeroes the amount.
                            if (columnData.ColumnName == "Disc")
                            {
                                rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), 0M);
                            }
                            else if (columnData.ColumnName == "DiscRate")
                            {
                                if (rowdata.GetDecimalTValue(FColumnNames.DiscRate.ToString()).Equals(0M))
                                    rowdata.AssignKeyValue(FColumnNames.Disc.ToString(), 0M);
                            }
                            _quaveNiaCalHelper.QuaveNiaCalculations(rowdata, _configData._headerData, false, true, false, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                            _quaveNiaCalHelper.CalculateBV(_configData);
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                        // GMD has its own row step before the shared bill value chain.
                        case "GMD":
                            _quaveNiaCalHelper.CalculateAfterGMDValues(rowdata, _configData._headerData);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                            _quaveNiaCalHelper.CalculateBV(_configData);
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }

        /// <summary>
        /// Returns disc as a percentage of value, or 0 when either is not positive or disc exceeds
        /// value. Example: disc 50 and value 1000 give 5; disc 1200 and value 1000 give 0.
        /// </summary>
        private decimal BillDiscRateCalculation(decimal disc, decimal value)
        {
            if(value > Convert.ToDecimal(0.0) && disc > Convert.ToDecimal(0.0) && value >= disc)
            {
                return (disc / value) * 100;
            }

            return Convert.ToDecimal(0.0);
        }

        /// <summary>
        /// Fills CustomerTin from the registration record of the selected party, only when a party
        /// Id above zero is chosen and the header has a CustomerTin field. An empty lookup result
        /// sets it to an empty string.
        /// </summary>
        private void GetPartyTINFilling()
        {
            if(_configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Id > 0)
            {
                if (_configData._headerData._MyDict.ContainsKey(FColumnNames.CustomerTin.ToString()))
                {
                    var selectQuery = "select TIN from dbo.MstRegistrationInfo where MstId = " + _configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Id;

                    var strResult = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(selectQuery);
                    if(!string.IsNullOrEmpty(strResult))
                    {
                        _configData._headerData.AssignKeyValue(FColumnNames.CustomerTin.ToString(), strResult);
                    }
                    else
                        _configData._headerData.AssignKeyValue(FColumnNames.CustomerTin.ToString(), string.Empty);
                }
            }
        }

        #endregion

        #region ButtonProcess

        /// <summary>
        /// Header buttons are dispatched by column name, and the Body grid is fetched up front for
        /// the Add recalculation. The base handler receives the header data, not the rowData
        /// argument.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            var retData = AddButtonClickProcess();

                            // The bill value chain runs only when a row argument was supplied; the
                            // row returned by the add is not inspected here.
                            if (rowData != null)
                            {
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                                _quaveNiaCalHelper.CalculateBV(_configData);
                                _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            }
                            break;
                        case "GetProducts":
                            GetProductsButtonProcess(sender, columnData);
                            break;
                        case "DiscPersFill":
                            DiscPercentageFillButtonProcess();
                            break;
                        case "PC":
                            PartyCreationProcess();
                            break;
                        case "CS":
                            BtnCustomerSearch();
                            break;
                        case "CC":
                            BtnCustomerCreation();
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
                        case "CopyVNoFill":
                            CopyVNoFillProcess();
                            break;
                        case "MstRefresh":
                            MstRefreshProcess();
                            break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }
        #endregion
        
        #region CheckBoxProcess

        /// <summary>
        /// Inclusive recomputes the header line and all rows before the bill value chain. ByCard
        /// and ByUPI reset their amount before reassigning cash and card, and CB only reassigns.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, false, false, true, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                            _quaveNiaCalHelper.CalculateBV(_configData);
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "ByCard":
                            // Resets the card amount to integer 0 before AssignCashCardValues
                            // runs.
                            _configData._headerData.AssignKeyValue(LandevelEnums.FCols.Card.ToString(), 0);
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "ByUPI":
                            _configData._headerData.AssignKeyValue(LandevelEnums.FCols.UPI.ToString(), 0);
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "CB":
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                    }
                }
            }

            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        #endregion

        #region TextBoxPreviewKeyProcess

        /// <summary>
        /// Pressing Enter in Price, Code or GateIn adds the row as if Add were pressed; for Code,
        /// the product is filled from the code first. The bill value chain runs only when the add
        /// returned a row, and the base button handler receives that row, which may be null.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if ((columnData != null) && (columnData.ColumnName.Equals(FColumnNames.Price.ToString()) || columnData.ColumnName.Equals(FColumnNames.Code.ToString()) || columnData.ColumnName.Equals(FColumnNames.GateIn.ToString())))
                {
                    if (columnData.ColumnName.Equals(FColumnNames.Code.ToString()))
                    {
                        new QuaveNiaTransHelper().CodeProductAddingProcess(columnData, _configData);
                    }

                    var retData = AddButtonClickProcess();

                    if (retData != null)
                    {
                        var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                        _quaveNiaCalHelper.CalculateBV(_configData);
                        _quaveNiaCalHelper.AssignCashCardValues(_configData);
                    }

                   base.ButtonProcess(sender, columnData, retData);
                }
                else if(columnData.ColumnName.Equals(FColumnNames.CopyVoucherNo.ToString()))
                {
                    CopyVNoFillProcess();
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        #endregion

        #region TransactionMethods

        /// <summary>
        /// Passes the header entry line and an empty row list to AccSIAddProcess and returns
        /// whatever row it produces.
        /// </summary>
        private FTransDynamicData AddButtonClickProcess()
        {
            return new AccSIAddProcess().AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), _configData);
        }

        /// <summary>
        /// The session master list is cleared and reloaded before the transaction refresh, so the
        /// refreshed screen reads the new list.
        /// </summary>
        private void MstRefreshProcess()
        {
            LoginUserSession.LoginSessionMstList.Clear();
            new GetMstListHelper().GetLoginMstListLoading();

            RefreshTransaction();
        }

        /// <summary>
        /// The bill value chain runs after the charges and deductions object is built with the
        /// header data, and before it is disposed.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (new FChargesDeductionsUC(_configData._headerData, 2, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                _quaveNiaCalHelper.CalculateBV(_configData);
                _quaveNiaCalHelper.AssignCashCardValues(_configData);
            }
        }

        /// <summary>
        /// Default group values come from the first HProduct header column, if there is one, and
        /// seed the product picker. Rows are copied only when OK was clicked.
        /// </summary>
        private void GetProductsButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            List<TransColumnPropertiesData> getProductList = _configData.HeaderColsList.Where(x => x.ColumnName.Equals("HProduct")).ToList();

            List<ReportSelectionCommonMstData> defaultList = new List<ReportSelectionCommonMstData>();
            if(getProductList != null && getProductList.Count > 0)
            {
                defaultList = getProductList[0].DefaultGroupValuesList;
            }

            var gws = new AccERPSIGetProductsUC(_configData._headerData, defaultList);

            if (gws.cwin.OKClicked)
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), gws._configData);

                GetProductsOKClickProcess(bfd, sender, columnData);
            }
        }

        private void GetProductsOKClickProcess(BFD pbfd, object sender, TransColumnPropertiesData columnData)
        {
            // Only picker rows with Qty above zero are taken. If there are none, the current body
            // is left unchanged.
            FTransDynamicData[] getProductRows = pbfd.dgBody._bodyDataSource.Where(x => x.GetDecimalTValue(FColumnNames.Qty.ToString()) > Convert.ToDecimal(0)).ToArray();

            if (getProductRows != null && getProductRows.Count() > 0)
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                // All current body rows are removed before the picked rows are added, so products
                // already entered are replaced, not merged.
                bfd.dgBody._bodyDataSource.Clear();

                for (int i = 0; i < getProductRows.Count(); i++)
                {
                    // Each new row starts from the grid's default dictionary and gets its Product
                    // and Qty. It is then recalculated with all flags true and passed through the
                    // base button handler before being added.
                    var rowdata = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
                    rowdata.AssignKeyValue(FColumnNames.Product.ToString(), getProductRows[i].GetCMDTValue(FColumnNames.Product.ToString()));
                    rowdata.AssignKeyValue(FColumnNames.Qty.ToString(), getProductRows[i].GetDecimalTValue(FColumnNames.Qty.ToString()));

                    _quaveNiaCalHelper.QuaveNiaCalculations(rowdata, _configData._headerData, true, true, true, true);

                    base.ButtonProcess(sender, columnData, rowdata);

                    bfd.dgBody._bodyDataSource.Add(rowdata);
                }
                // Summary totals are updated once after all rows are added, then the bill value
                // chain runs.
                bfd.dgBody.UpdateSummaryData(bfd);
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                _quaveNiaCalHelper.CalculateBV(_configData);
                _quaveNiaCalHelper.AssignCashCardValues(_configData);
            }
        }

        /// <summary>
        /// The bill value chain runs after the payments object is built with the header data, and
        /// before it is disposed.
        /// </summary>
        private void PaymentsProcess()
        {
            using (new FPayments(_configData._headerData, 2, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                _quaveNiaCalHelper.CalculateBV(_configData);
                _quaveNiaCalHelper.AssignCashCardValues(_configData);
            }
        }

        /// <summary>
        /// The new account's id is read from the creation control's Tag after the dialog closes. A
        /// Tag that is not a number gives id 0.
        /// </summary>
        private void PartyCreationProcess()
        {
            var d = new AccountsCreationUC(new TalleTor.Constants.LandevelMenuItemData());
            var b = new CustomWindow(d, "Ok", "Cancel", "Customer Creation")
            {
                Height = 800,
                Width = 950
            };
            b.ShowDialog();

            if (d.Tag != null)
            {
                long entityId = 0;
                long.TryParse(d.Tag.ToString(), out entityId);

                var fvalues = _configData._headerData.GetValue(FColumnNames.Party.ToString());
                if (fvalues != null && fvalues.Element != null)
                {
                    // The party combo's items are replaced by a single entry for the new account,
                    // and the header Party value is set to that same object.
                    var cb = fvalues.Element as ComboBox;
                    if (cb != null)
                    {
                        List<CommonMstData> _comboList = new List<CommonMstData>();
                        CommonMstData cData = new CommonMstData()
                        {
                            Id = entityId,
                            Name = new GetMstListHelper().GetMstNameById(entityId.ToString())
                        };
                        _comboList.Add(cData);
                        cb.ItemsSource = _comboList;

                        _configData._headerData.AssignKeyValue(FColumnNames.Party.ToString(), cData);
                    }
                }
            }
        }

        private void BtnCustomerSearch()
        {
            // The search object works on the header data and is disposed at once; no recalculation
            // follows.
            using (new FCustomerSearch(_configData._headerData)) { }
        }

        private void BtnCustomerCreation()
        {
            // The creation object works on the header data and is disposed at once; no
            // recalculation follows.
            using(new FCustomerCreation(_configData._headerData)) { }
        }

        //filling disc percentage in all grid rows
        private void DiscPercentageFillButtonProcess()
        {
            // Copies the header DiscountPercentage into every row's DiscRate, zeroing Disc where
            // the rate is 0, and recalculates each row. Summaries and the bill value are updated
            // afterwards. Example: a header value of 10 gives each row a DiscRate of 10.
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.DiscRate.ToString(), _configData._headerData.GetDecimalTValue(FColumnNames.DiscountPercentage.ToString()));

                if(bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.DiscRate.ToString()) == 0)
                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Disc.ToString(), 0);

                _quaveNiaCalHelper.QuaveNiaCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData, false, true, false, false);
            }
            bfd.dgBody.UpdateSummaryData(bfd);
            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
            _quaveNiaCalHelper.CalculateBV(_configData);
            _quaveNiaCalHelper.AssignCashCardValues(_configData);
            // The header percentage is reset to 0 only after all rows have used it.
            _configData._headerData.AssignKeyValue(FColumnNames.DiscountPercentage.ToString(), 0M);
        }

        private void BAButtonProcess()
        {
            // Opens bill adjustments with the bill-based sales invoice pending type, then runs the
            // bill value chain before disposal.
            using (new FBillsAdjustments(_configData._headerData, Convert.ToInt32(LandevelEnums.PendingType.BillBasedSalesInvoice)))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                _quaveNiaCalHelper.CalculateBV(_configData);
                _quaveNiaCalHelper.AssignCashCardValues(_configData);
            }
        }

        private void CopyVNoFillProcess()
        {
            // Passes the CopyVoucherNo text from the header to the copy process.
            new LandevelCopyVoucherNoFillProcess().CopyVNoFillProcess(this, _configData._headerData.GetStringTValue(FColumnNames.CopyVoucherNo.ToString()), FMData, _configData);
        }

        #endregion

        #region ConfigurationProcess

        /// <summary>
        /// Configure and restore both return fresh columns from QuaveNiaScreenConfigData on a new
        /// features object. Unlike the constructor, ApplyConfiguration is not applied here.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Sub-window columns come from the other-tabs view process with mode 2.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new QuaveNiaScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 2);
        }

        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            BodyRowValuesCalculationProcess(bfd, rowData, transId, tabId, transactionType);
        }

        /// <summary>
        /// For the Body grid on tab 0, a non-empty transaction type recalculates the row with only
        /// the third flag set, otherwise with the first three set. The charges, deductions and
        /// taxes tab uses its own calculation, and other tabs are left unchanged.
        /// </summary>
        private void BodyRowValuesCalculationProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType)
        {
            if (bfd.address.Equals(FTabs.Body.ToString()) && tabId == 0)
            {
                if (!string.IsNullOrEmpty(transactionType))
                    _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, false, true, false);
                else
                    _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, true, true, true, false);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.Charges_Deductions_Taxes))
            {
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        /// <summary>
        /// A non-empty interface type selects the edit-mode balance calculation instead of the bill
        /// value chain. The base calculation runs in both cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _quaveNiaCalHelper.CalculateBalanceForSIInEditMode(_configData);
            }
            else
            {
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, schdata);
                _quaveNiaCalHelper.CalculateBV(_configData);
                _quaveNiaCalHelper.AssignCashCardValues(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }

        #endregion

        #region Ilmport

        /// <summary>
        /// Delegates import column setup for this menu item and returns 0.
        /// </summary>
        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData,_configData);
            return 0;
        }
        
        /// <summary>
        /// Runs the browse-and-import steps, which close the window passed in, before the base
        /// handler.
        /// </summary>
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
        /// Needs _viewModel._ifd from an earlier browse-and-import. Master data is mapped into
        /// every grid from it, each Body row is recalculated, and the grid is rebound to its row
        /// list instead of the DataTable view set at import.
        /// </summary>
        private void ImportCalculationProcess()
        {
            var pBfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

            LandevelImportProcess ip = new LandevelImportProcess();
            ip.GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            
            for (int i = 0; i < pBfd.dgBody._bodyDataSource.Count(); i++)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(pBfd.dgBody._bodyDataSource[i], _configData._headerData, false, true, true, false);
            }

            pBfd.dgBody.ItemsSource = pBfd.dgBody._bodyDataSource;
        }

        /// <summary>
        /// If the import definition has no header entries, an alert is shown. Otherwise the
        /// configuration is rebuilt with import columns and a file is chosen. The window is closed
        /// in every case.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess _ip = new LandevelImportProcess();

            var ifd =new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);

            if (ifd.headerList.Count() > 0)
            {
                // The screen columns are rebuilt from the current configuration and prepared for
                // the import columns; the result replaces _configData.
                _configData = _ip.TransactionImportColumnsPreparation(ifd, new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, this._configData, this), this);
                var fileName = _ip.TransBrowseAndImportProcess(FMData, _configData, ifd);

                if (!string.IsNullOrEmpty(fileName))
                {
                    // The design is rebuilt before _ifd is stored, because ImportDesignProcess
                    // creates a new view model that would not hold it. The Body grid then shows
                    // the imported DataTable.
                    ImportDesignProcess();
                    _viewModel._ifd = ifd;
                    var pBfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    pBfd.dgBody.ItemsSource = pBfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(LandevelEnums.MessageType.Alert, "Import Columns Not found.").ShowDialog();

            win.Close();
        }

        /// <summary>
        /// Recreates the validation helper, view model, grids and designer and redesigns the
        /// content from the current _configData. The Loaded handler and schemes are not set up
        /// again here.
        /// </summary>
        private void ImportDesignProcess()
        {
            // Other objects
            _valHel = new LandevelTransValidationHelper();

            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();

            _dh = new LandevelTransDesigner(this);

            mainGridPanel = _oth.MainGridProcess(mainGrid);

            Design();
        }

        /// <summary>
        /// Saves the imported data using the import features stored on the view model.
        /// </summary>
        public override int ImportSaveTransaction()
        {
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Menu item data for this screen, set in the constructor and read by the save, print,
        /// delete, configuration and import operations.
        /// </summary>
        public override LandevelMenuItemData FMData { get; set; }
        #endregion
    }
}

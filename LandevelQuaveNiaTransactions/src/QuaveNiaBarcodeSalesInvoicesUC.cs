/*
 * A WPF sales-invoice screen, built on FusilBaseTrans, where products are mostly added by scanning
 * barcodes against the stock of a chosen storage bin. The constructor builds the screen
 * configuration into _configData and lays out the grids. Focus, checkbox, key and button handlers
 * then edit the header data and body rows, and they recalculate rows and the bill value through
 * one shared QuaveNiaCalculationHelper. Save, update, delete, print and import all work on that
 * same _configData and on _viewModel, which carries the transaction id and the import settings
 * between calls. The import steps depend on order: BrowseAndImport stores the import settings that
 * ImportCalculateTransaction and ImportSaveTransaction later read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using GarlaRex.Rules;
using System.Data;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;
using GarlaRex.Masters;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Import;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{

    /// <summary>
    /// The header data and the list of body grids (BfdList) in _configData are the state every
    /// handler reads and writes; the grid for tabItem1 holds the invoice lines.
    /// </summary>
    public class QuaveNiaBarcodeSalesInvoicesUC : FusilBaseTrans
    {
        /// <summary>
        /// Runs the header and body validation in ValidTransaction; ImportDesignProcess replaces it
        /// with a new instance.
        /// </summary>
        FusilTransValidationHelper _valHel;
        /// <summary>
        /// The body grid; Design replaces it with the grid that BodyDesignProcess returns, so keep
        /// no older reference to it.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// The container that MainGridProcess returns around mainGrid; Design sets it as the
        /// control's Content.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// One instance is shared by every recalculation path, so row, header and bill-value
        /// calculations all go through the same helper.
        /// </summary>
        QuaveNiaCalculationHelper _quaveNiaCalHelper = new QuaveNiaCalculationHelper();
        public FusilTransProcess _oth = new FusilTransProcess();
        /// <summary>
        /// A designer bound to this control; it lays out header and body, deletes rows and runs the
        /// row-edit-ending logic before a save.
        /// </summary>
        FusilTransDesigner _dh;
        /// <summary>
        /// Holds _transId, which the save and delete paths read and fill, the import settings _ifd,
        /// and the manual-voucher values.
        /// </summary>
        internal FTransViewModel _viewModel;
        internal FusilDesignerHelper _fdh = new FusilDesignerHelper();
        #region main
        /// <summary>
        /// Passed unchanged to the save query, the update query and the delete mechanism.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        /// <summary>
        /// The order matters: the columns are built first, then the role-based configuration is
        /// laid over them, then the functionality list is assembled, and only after that is the
        /// grid wrapped and designed.
        /// </summary>
        public QuaveNiaBarcodeSalesInvoicesUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new FusilTransDesigner(this);
            _configData = new FTransFeaturesData();
            this._configData = new QuaveNiaScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            this._configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // For a user transaction the list starts empty, and only the entries that come from
            // the configuration are added.
            if (!fmData.UserTransaction)
                screenFunctionalityList = new SIBarcodeDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // Has to run before Design, which assigns mainGridPanel as Content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            Loaded += BaseTransaction_Loaded;
            // Turns off Tab key cycling inside the tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
        /// <summary>
        /// Runs once the control has loaded: it loads the screen for the edit id and the view flag,
        /// then puts focus on the product or alias field.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _EditTransId, viewClicked, FMData, this);
            new QuaveNiaTransHelper().ProductOrAliasFocus(_configData);
        }
        /// <summary>
        /// Header design runs before body design; mainGrid is replaced by the grid the body step
        /// returns.
        /// </summary>
        void Design()
        {
            this.Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        #endregion
        #region TransactionWindowProcesses
        /// <summary>
        /// Returns the deleted row for a Delete item, and null in every other case.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            FTransDynamicData selectedItem = MenuItemClicksProcess(sender);

            return selectedItem;
        }
        /// <summary>
        /// Acts only when the sender is a CustomMenuItem whose Header equals "Delete" or "Insert";
        /// any other sender leads to null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {

                CustomMenuItem mnuItem = sender as CustomMenuItem;

                if (mnuItem != null)
                {
                    if (mnuItem.Header.Equals("Delete"))
                    {
                        // After the row is removed, the bill value is recalculated for the grid at
                        // the menu item's address; in view mode this is skipped when that grid has
                        // no rows left.
                        FTransDynamicData selItem = _dh.RowDeleteProcess(mnuItem, _configData, this);

                        BFD bfd = _fdh.GetBFD(mnuItem.address, _configData);
                        CalculateBillValue(bfd);

                        return selItem;
                    }
                    else if (mnuItem.Header.Equals("Insert"))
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

        public override FusilMenuItemData FMData { get; set; }
        /// <summary>
        /// The checks run in order and stop at the first failure: header, then body, then the
        /// balance rule in ValidTransactionValues.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (_valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_valHel.BodyValidation(_configData))
                {
                    if (ValidTransactionValues())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Only the balance rule shows a message here; any message for a header or body failure
        /// comes from the validation helper.
        /// </summary>
        public bool ValidTransactionValues()
        {
            if (BillValueValidation())
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Collection Amount should not be less than Bill Value.").ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// When the CB flag is set, the result depends on whether Balance is positive; when CB is
        /// clear the result is true.
        /// </summary>
        private bool ValidateTransactionRequiredFields(FTransFeaturesData configData)
        {
            //Payment valiadtion
            if (_configData._headerData.GetBooleanTValue(QuaveNiaColNames.CB.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true only when the header Balance is above zero, so zero or a negative value
        /// gives false; it reads the field _configData, not the parameter.
        /// </summary>
        private bool ValidateBalanceValue(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetDecimalTValue(QuaveNiaColNames.Balance.ToString()) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// A positive Balance is allowed only when CB is checked. For example, Balance 150 with CB
        /// clear gives false, while Balance 0 or -20 gives true whatever CB holds.
        /// </summary>
        private bool BillValueValidation()
        {
            if (_configData._headerData.GetDecimalTValue(QuaveNiaColNames.Balance.ToString()) > 0)
            {
                if (_configData._headerData.GetBooleanTValue(QuaveNiaColNames.CB.ToString()))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded; the screen is refreshed only after a
        /// successful save.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                RefreshTransaction();
            }
            return 1;
        }
        /// <summary>
        /// Returns true only when validation passes and the database returns an empty string; any
        /// other outcome shows an error, except a failed validation, which shows no message here.
        /// </summary>
        public bool SaveProcess()
        {
            // The row-edit-ending logic runs on every grid first, so validation and the query see
            // the values it produces.
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction())
            {
                string saveResult = SavingTransaction();
                // Accepts only an exact empty string. A null, which SavingTransaction returns when
                // the transaction id check fails, counts as a failure.
                if (saveResult != null && String.IsNullOrEmpty(saveResult))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }
        private void RowEditEndingProcessBeforeSave()
        {
            // Sender and event args are null because no control raised these calls.
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }
        /// <summary>
        /// Builds the common insert query first and then checks the transaction id held in
        /// _viewModel. It returns null when that check fails; otherwise it returns the database
        /// result, where an empty string means success.
        /// </summary>
        public override string SavingTransaction()
        {
            string sqlCommand = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(sqlCommand);

                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                // The authorization status is written only after the query ran without error,
                // using the header Status value.
                if (String.IsNullOrEmpty(result))
                {
                    decimal status = _configData._headerData.GetDecimalTValue(FColumnNames.Status.ToString());
                    new TransAuthHelper().SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, status);
                }

                return result;

            }

            return null;
        }
        /// <summary>
        /// Builds one insert into the barcode transaction table for each row of the tabItem1 grid
        /// and returns the text without running it. RNo is fixed at 1, PRNo is the 1-based row
        /// position, InputQty is 0, OutputQty is the row Qty and TabId is 0. Rows whose process id
        /// is FromSpickList_id add nothing. An empty grid gives an empty string.
        /// </summary>
        public string BarcodeUpdationInDB(FTransFeaturesData configData, long _transId)
        {
            StringBuilder BatchEntry = new StringBuilder();
            BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.tabItem1.ToString(), configData);

            if (bfd.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    // Row positions start at 1; the third row gets PRNo 3.
                    int refRno = i + 1;
                    if (bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.Barcode_Process_Id.ToString()).Equals((int)BarCode_Process.FromSpickList_id))
                    {

                    }
                    else if (bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.Barcode_Process_Id.ToString()).Equals((int)BarCode_Process.BatchBarCode))
                    {
                        BatchEntry.Append(UpdateBatchBarcodeQtyInDataBase(bfd.dgBody._bodyDataSource[i], refRno, _transId));
                    }
                    else
                    {
                        // For rows that are not batch barcodes, the product id is written as
                        // BarcodeId. For example, the third row with product 57 and Qty 2 gives
                        // values(transId,1,3,57,0,2,0).
                        long bcode = bfd.dgBody._bodyDataSource[i].GetCMDTValue(FColumnNames.Product.ToString()).Id;
                        BatchEntry.AppendLine(@"Insert into dbo." +
                                          FTables.FBarcodeTrans.ToString() +
                                          " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" +
                                          _transId +
                                          ",1," +
                                          refRno + "," +
                                          bcode + "," +
                                          "0," +
                                          bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.Qty.ToString()) +
                                          ",0)");
                    }
                }
            }
            return BatchEntry.ToString();
        }
        /// <summary>
        /// Looks up the BarcodeId in FBarcodeMst by the row's Barcode text and returns one insert
        /// statement. When there is no match, or the result is not an integer, the insert is still
        /// built with BarcodeId 0.
        /// </summary>
        private string UpdateBatchBarcodeQtyInDataBase(FTransDynamicData rowData, int refRno, long transId)
        {

            StringBuilder sqlCommand = new StringBuilder();
            int barcodeId = 0;
            // Single quotes are doubled so the barcode stays inside the SQL literal, and a null
            // barcode is searched as an empty string.
            string Query = "Select BarcodeId from dbo.FBarcodeMst where Barcode = '" + (rowData.GetStringTValue(FColumnNames.Barcode.ToString()) ?? String.Empty).Replace("'", "''") + "'";
            string result = new GetDataBaseResultHelper().GetResultFromDB(Query);
            if (!String.IsNullOrEmpty(result))
            {
                // TryParse leaves barcodeId at 0 when the result is not a valid integer.
                int.TryParse(result, out barcodeId);

            }

            sqlCommand.AppendLine(@"Insert into dbo." +
                                FTables.FBarcodeTrans.ToString() +
                                " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" +
                                transId +
                                ",1," +
                                refRno + "," +
                                barcodeId + "," +
                                "0," +
                                rowData.GetDecimalTValue(FColumnNames.Qty.ToString()) +
                                ",0)");

            return sqlCommand.ToString();
        }
        /// <summary>
        /// Writes one insert per barcode listed in the row's Barcodes value, each with OutputQty 1
        /// and PRNo set to the parent row. For example, parent row 2 with three barcodes gives RNo
        /// 1, 2 and 3, all with PRNo 2. If Barcodes is missing or not a List&lt;CommonMstData&gt;,
        /// the result is an empty string.
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(FTransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder sqlCommand = new StringBuilder();
            List<CommonMstData> bCodeList = new List<CommonMstData>();
            if (rowData.GetTValue(FColumnNames.Barcodes.ToString()) != null)
            {
                if (rowData.GetTValue(FColumnNames.Barcodes.ToString()) is List<CommonMstData>)
                {
                    bCodeList = rowData.GetTValue(FColumnNames.Barcodes.ToString()) as List<CommonMstData>;
                }
            }

            for (int i = 0; i < bCodeList.Count(); i++)
            {
                int refRno1 = i + 1;
                sqlCommand.AppendLine(@"Insert into dbo." +
                                    FTables.FBarcodeTrans.ToString() +
                                    " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" +
                                    transId +
                                    "," +
                                    refRno1 +
                                    "," +
                                    refRno + "," +
                                    bCodeList[i].Id + "," +
                                    "0" +
                                    ",1" +
                                    ",0)");
            }

            return sqlCommand.ToString();
        }
        /// <summary>
        /// Clears the header before the body.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        /// <summary>
        /// After the base loads the transaction, Balance is recomputed as BillValue minus Payments
        /// when CB is checked. For example, 1000 - 600 = 400. When CB is clear, Balance keeps the
        /// loaded value.
        /// </summary>
        public override void EditTransaction()
        {
            base.EditTransaction();
            if (_configData._headerData.GetBooleanTValue(QuaveNiaColNames.CB.ToString()))
                _configData._headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), _configData._headerData.GetDecimalTValue(QuaveNiaColNames.BillValue.ToString()) - _configData._headerData.GetDecimalTValue(QuaveNiaColNames.Payments.ToString()));
        }
        /// <summary>
        /// Returns 0 whether or not the update succeeded; the screen is refreshed only on success.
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
        /// Does nothing and returns false when no transaction is loaded for editing (_EditTransId
        /// is 0 or less), and shows no message in that case.
        /// </summary>
        private bool UpdateProcess()
        {
            if (this._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string sqlCommand = new FusilTransEditProcess().PrepareUpdateQuery(_configData, _EditTransId, screenFunctionalityList, FMData);

                    string saveResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(sqlCommand);
                    // As with a save, an empty database result means success.
                    if (String.IsNullOrEmpty(saveResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();

                }
            }
            return false;
        }
        /// <summary>
        /// Prints in non-editable mode only after a successful update, then refreshes.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)FusilPrintMode.NonEditablePrint); RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Opens the print layout designer in editable mode using the current configuration.
        /// </summary>
        public override void PrintDesignTransaction()
        {
            new FusilTransPrintProcess().PrintDesignProcess(this, FMData, FusilPrintMode.Editable, _configData);
        }

        /// <summary>
        /// Calls SaveProcess rather than SaveTransaction, so the refresh happens only after
        /// printing. It returns true even when the save fails.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)FusilPrintMode.NonEditablePrint); RefreshTransaction();
            }
            return true;
        }
        /// <summary>
        /// A positive id from the reprint selection triggers a print, with the Reprint action type
        /// passed as the print mode, followed by a refresh. It returns true in every case.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long reprintTransId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (reprintTransId > 0)
            {
                new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)TransactionActionBtnTypes.Reprint);
                RefreshTransaction();
            }
            return true;
        }
        public override int CancelTransaction()
        {
            return 1;
        }
        /// <summary>
        /// The result of the delete process is discarded and 0 is returned.
        /// </summary>
        public override int DeleteTransaction()
        {
            DeleteTransactionProcess(screenFunctionalityList);
            return 0;
        }
        /// <summary>
        /// The delete window returns the chosen transaction id into _viewModel._transId. Only a
        /// positive id goes on to DeleteMechanism, together with the window's voucher series and
        /// number and the header Date text. Otherwise the method returns 0.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            string[] squareOffTypes = null;
            FTransDeleteHelper deleteHelper = new FTransDeleteHelper();
            V2DeleteTransWindow deleteWindow = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);
            if (_viewModel._transId > 0)
            {
                return deleteHelper.DeleteMechanism((FusilBaseTrans)this, squareOffTypes, _configData, _viewModel._transId, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), false, screenFunctionalityList);
            }
            else
                return 0;
        }
        /// <summary>
        /// The view process runs and is disposed before the base view runs. When CB is checked,
        /// Balance is set to BillValue minus Payments, as in EditTransaction.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (FusilTransViewProcess viewModel = new FusilTransViewProcess(this))
            {
                long viewTransId = viewModel.ViewTransactionProcess(FMData, _configData, this, showWindow);
                if (_configData._headerData.GetBooleanTValue(QuaveNiaColNames.CB.ToString()))
                    _configData._headerData.AssignKeyValue(QuaveNiaColNames.Balance.ToString(), _configData._headerData.GetDecimalTValue(QuaveNiaColNames.BillValue.ToString()) - _configData._headerData.GetDecimalTValue(QuaveNiaColNames.Payments.ToString()));
            }
            base.ViewTransaction(showWindow);
        }

        /// <summary>
        /// The manual voucher series, number and data are written straight into fields of
        /// _viewModel for later use.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().TransConfigProcess(FMData, _configData, this);
            return true;
        }

        #endregion
        #region Calculations

        /// <summary>
        /// lockDays comes from the menu data; the header Date object is converted with
        /// Convert.ToDateTime, which gives DateTime.MinValue for null.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(QuaveNiaColNames.Date.ToString()));
        }
        /// <summary>
        /// Returns 0 and does no recalculation; a changed Date is recalculated when its field loses
        /// focus.
        /// </summary>
        public override int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith(FCenterTabIds.H.ToString()))
            {
            }
            else if (columnData.Address.StartsWith(FCenterTabIds.B.ToString()))
            {
            }

            return 0;
        }
        /// <summary>
        /// Header fields (address starting with H) are handled by column name. For body fields
        /// (address starting with B), the edited row is recalculated, then the grid summary and the
        /// bill value. The base handler always runs last with the original arguments.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowdata)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FCenterTabIds.H.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        // A new Date recalculates every row but not the bill value, unlike
                        // PriceList, TaxClass and DiscStructure.
                        case "Date":
                            BFD bfdDate = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfdDate, _configData._headerData, true, false, false, false);
                            break;
                        case "PriceList":
                            BFD dataGrid1 = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(dataGrid1, _configData._headerData, true, false, false, false);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, false, false);
                            _quaveNiaCalHelper.CalculateBillValue(dataGrid1, _configData);
                            break;
                        case "TaxClass":
                            BFD dataGrid2 = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(dataGrid2, _configData._headerData, false, true, false, false);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _quaveNiaCalHelper.CalculateBillValue(dataGrid2, _configData);
                            break;
                        case "DiscStructure":
                            BFD dataGrid3 = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(dataGrid3, _configData._headerData, true, false, false, true);
                            _quaveNiaCalHelper.CalculateBillValue(dataGrid3, _configData);
                            break;
                        // A changed bill discount amount affects only the bill value, not any row.
                        case "BillDisc":
                            BFD dataGrid4 = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                            _quaveNiaCalHelper.CalculateBillValue(dataGrid4, _configData);
                            break;
                        // HProduct and the HQty/HRate/HDisc fields only recalculate the header
                        // entry line; body rows are not touched.
                        case "HProduct":
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                            break;
                        case "HQty":
                        case "HRate":
                        case "HDiscRate":
                        case "HDisc":
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, false, false);
                            break;
                        // Cash and Card only recompute the refund.
                        case "Cash":
                        case "Card":
                            _quaveNiaCalHelper.CalculateRefund(_configData._headerData);
                            break;
                        // The alias is resolved to a product first, so the header calculation that
                        // follows sees the product.
                        case "ProductAlias":
                            _fdh.ProductAliasProcess(_configData);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;
                        // A rate of zero also clears the BillDisc amount before the bill value is
                        // recalculated. For example, changing the rate from 5 to 0 leaves BillDisc
                        // at 0, not at the amount computed at 5%.
                        case "BillDiscRate":
                            BFD dataGrid = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                            if (_configData._headerData.GetDecimalTValue(FColumnNames.BillDiscRate.ToString()) == 0)
                                _configData._headerData.AssignKeyValue(FColumnNames.BillDisc.ToString(), 0);
                            _quaveNiaCalHelper.CalculateBillValue(dataGrid, _configData);
                            break;
                        // Goes through the local CalculateBillValue, so in view mode it is skipped
                        // when the grid is empty; the other cases call the helper directly.
                        case "RoundoffType":
                            BFD dataGridRoundoff = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                            CalculateBillValue(dataGridRoundoff);
                            break;
                        
                    }
                }
                else if (columnData.Address.StartsWith(FCenterTabIds.B.ToString()))
                {
                    // The grid is found by the column's address and the row by the sender control.
                    // When no row is found, the summary and bill value are still refreshed.
                    BFD dataGridBody = _fdh.GetBFD(columnData.Address, _configData);
                    FTransDynamicData rowData = _fdh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            // Qty/Rate and DiscRate/Disc differ only in the last flag passed to
                            // the row calculation.
                            case "Qty":
                            case "Rate":
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, false, false, true);
                                break;
                            case "DiscRate":
                            case "Disc":
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, false, false, false);
                                break;
                        }
                    }

                    dataGridBody.dgBody.UpdateSummaryData(dataGridBody);
                    _quaveNiaCalHelper.CalculateBillValue(dataGridBody, _configData);
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }
        /// <summary>
        /// For the Add button the base ButtonProcess runs twice: once with the newly built row,
        /// then again after the switch with the header data. Every other button reaches only the
        /// second call.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfdChargesDeductions = new FusilDesignerHelper().GetBFD(FTabs.tabItem2.ToString(), _configData);
                if (columnData.Address.StartsWith(FCenterTabIds.H.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            FTransDynamicData addRowData1 = AddButtonClickProcess();
                            base.ButtonProcess(sender, columnData, addRowData1);
                            break;
                        // Reloads the session's master data and refreshes the screen.
                        case "MstRefresh":
                            MstRefreshProcess();
                            break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }
        /// <summary>
        /// Inclusive recalculates the header line, every row and the bill value. ByCard and CB both
        /// only reassign the cash and card values.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FCenterTabIds.H.ToString()))
                {
                    BFD dataGrid = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, false, false);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(dataGrid, _configData._headerData, false, false, false, false);
                            CalculateBillValue(dataGrid);
                            break;
                        case "ByCard":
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
        /// <summary>
        /// Acts only on the Return key, and the base handler runs after any action here. The first
        /// branch adds a row from the header entry fields. SaleChallanNo copies from a challan.
        /// ScanCode_Barcode adds the scanned barcode.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null && (columnData.ColumnName.Equals(FColumnNames.Product_Add_New.ToString()) || columnData.ColumnName.Equals(FColumnNames.AdrressTag.ToString()) || columnData.ColumnName.Equals(FColumnNames.Asst_Stylist.ToString())))
                {
                    if (columnData.ColumnName.Equals(FColumnNames.AdrressTag.ToString()))
                    {
                        List<CommonMstData> lst = LoginUserSession.LoginSessionMstList;
                        // Finds PERSON masters whose code matches the entered tag ignoring case;
                        // the first match becomes the assistant stylist.
                        List<CommonMstData> obj = lst.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeGroups.PERSON)) && x.Code.ToLower().Equals((_configData._headerData.GetStringTValue(FColumnNames.AdrressTag.ToString())).ToLower())).ToList();
                        if (obj != null && obj.Count() > 0)
                        {
                            _configData._headerData.AssignKeyValue(FColumnNames.Asst_Stylist.ToString(), obj[0]);
                        }
                    }
                    FTransDynamicData rowdata = AddButtonClickProcess();
                    base.ButtonProcess(sender, columnData, rowdata);
                }
                else if (columnData.ColumnName.Equals(FColumnNames.SaleChallanNo.ToString()))
                {
                    CopyVNoFillProcess();
                }
                else if (columnData.ColumnName.Equals(FColumnNames.ScanCode_Barcode.ToString()))
                {
                    BarcodeAddingProcess(columnData);
                    // The scan field is cleared after processing, so the next scan starts empty.
                    rowData.AssignKeyValue(FColumnNames.ScanCode_Barcode.ToString(), String.Empty);
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        /// <summary>
        /// A sale bin id above zero and a non-empty scan code are both required; each missing one
        /// shows its own message. A scanned barcode already in the grid raises that row's Qty by
        /// one, up to the bin's stock. An unseen barcode adds rows. In both cases all rows and the
        /// bill value are then recalculated.
        /// </summary>
        private void BarcodeAddingProcess(TransColumnPropertiesData columnData)
        {
            if (_configData._headerData.GetCMDTValue(FColumnNames.SaleBin.ToString()).Id > 0)
            {
                if (!String.IsNullOrEmpty(_configData._headerData.GetStringTValue(FColumnNames.ScanCode_Barcode.ToString())))
                {
                    // Each returned row carries Qty 1 for a new line, BalQty from the bin's
                    // current stock and Rate from the sales rate. The attributes table is
                    // left-joined, so barcodes without attributes still come back with null
                    // attribute values.
                    string Query = @"select fb.ProductId  as Product,1 as Qty,fc.Qty as BalQty,br.SalesRate as Rate,ba.BrandId as Brand,
ba.CategoryId as Category,ba.SubCategoryId as SubCategory,ba.TypeId as Type,
ba.ColourId as Colour,ba.SizeId as Size,ba.PartNo2 as PartNo2,fb.Barcode as Barcodes,fb.BarcodeId as BarcodeId
from dbo.FCurrentStock fc 
join dbo.FBarcodeRates br on fc.BarcodeId = br.BarcodeId 
left join dbo.FBarcodeAttributes ba on fc.BarcodeId = ba.BarcodeId 
join dbo.FBarcodeMst fb on fc.BarcodeId = fb.BarcodeId where fb.Barcode= '" + _configData._headerData.GetStringTValue(FColumnNames.ScanCode_Barcode.ToString()).Replace("'", "''") + "'" +
"and fc.BinId = " + _configData._headerData.GetCMDTValue(FColumnNames.SaleBin.ToString()).Id;

                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(Query);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        BFD bfd = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                        // Only the first result row is compared. A body row matches when product,
                        // barcode text and every attribute are equal.
                        List<FTransDynamicData> list = bfd.dgBody._bodyDataSource.Where(x => x.GetCMDTValue(QuaveNiaColNames.Product.ToString()).Id.Equals(dt.Rows[0]["Product"])
                                                && x.GetStringTValue(QuaveNiaColNames.Barcodes.ToString()).Equals(dt.Rows[0]["Barcodes"])
                                                && x.GetCMDTValue(FColumnNames.pfc_Brand.ToString()).Id.Equals(dt.Rows[0]["Brand"])
                                                && x.GetCMDTValue(FColumnNames.pfc_Category.ToString()).Id.Equals(dt.Rows[0]["Category"])
                                                && x.GetCMDTValue(FColumnNames.pfc_SubCategory.ToString()).Id.Equals(dt.Rows[0]["SubCategory"])
                                                && x.GetCMDTValue(FColumnNames.pfc_Type.ToString()).Id.Equals(dt.Rows[0]["Type"])
                                                && x.GetCMDTValue(FColumnNames.pfc_Colour.ToString()).Id.Equals(dt.Rows[0]["Colour"])
                                                && x.GetCMDTValue(FColumnNames.pfc_Size.ToString()).Id.Equals(dt.Rows[0]["Size"])
                                                && x.GetStringTValue(FColumnNames.PartNo2.ToString()).Equals(dt.Rows[0]["PartNo2"])
                                                ).ToList();
                        if (list != null && list.Count() > 0)
                        {
                            // The increment is allowed only while Qty stays below BalQty. For
                            // example, Qty 2 with BalQty 3 becomes 3, and the next scan of that
                            // barcode shows the message instead.
                            if (list[0].GetDecimalTValue(FColumnNames.Qty.ToString()) < Convert.ToDecimal(dt.Rows[0]["BalQty"]))
                            {
                                list[0].AssignKeyValue(FColumnNames.Qty.ToString(), list[0].GetDecimalTValue(FColumnNames.Qty.ToString()) + 1);
                            }
                            else
                                new CustomMessageBox(MessageType.Information, "Already scanned or Qty exceeded.").ShowDialog();
                        }
                        else
                        {
                            // Adds one body row for each result row of the query.
                            BodyFillingProcessByBarcode(dt, bfd);
                        }

                        _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, false, true, true, false);
                        _quaveNiaCalHelper.CalculateBillValue(bfd, _configData);
                    }
                    else
                        new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.").ShowDialog();
                }
                else
                    new CustomMessageBox(MessageType.Information, "Barcode should not be empty.").ShowDialog();
            }
            else
                new CustomMessageBox(MessageType.Information, "StorageBin should not be empty.").ShowDialog();
        }
        /// <summary>
        /// Each result row becomes a body row built from the grid's default dictionary. A column
        /// that matches a body column's TableColumnName is written as text under that column's
        /// name; any other column is stored under its own name as the raw value. Nothing is copied
        /// when the grid defines no body columns.
        /// </summary>
        public void BodyFillingProcessByBarcode(DataTable dt, BFD bfd)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    FTransDynamicData bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
                    // These members are added with 0 first, so the BarcodeId and
                    // Barcode_Process_Id keys exist before the column copy and the reads below.
                    bodyData.AddMemberToDict("BarcodeId", FDataTypes.Int.ToString(), 0);
                    bodyData.AddMemberToDict(FColumnNames.Barcode_Process_Id.ToString(), FDataTypes.Int.ToString(), 0);
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            if (bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dt.Columns[c].ColumnName)).ToArray().Count() > 0)
                            {
                                string value = dt.Rows[r][dt.Columns[c]].ToString();
                                bodyData.AssignKeyValue(bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dt.Columns[c].ColumnName)).ToArray()[0].ColumnName, value);
                            }
                            else
                            {
                                bodyData.AssignKeyValue(dt.Columns[c].ColumnName, dt.Rows[r][dt.Columns[c]]);
                            }
                        }
                    }
                    // The barcode becomes a single-entry Barcodes list, the List<CommonMstData>
                    // form that UpdateSerialNoQtyInDataBase reads.
                    List<CommonMstData> bcodelist = new List<CommonMstData>();
                    CommonMstData bcode = new CommonMstData();
                    bcode.Id = bodyData.GetIntTValue("BarcodeId");
                    bcode.Name = bodyData.GetStringTValue(FColumnNames.Barcode.ToString());
                    bcodelist.Add(bcode);

                    bodyData.AddMemberToDict(FColumnNames.Barcodes.ToString(), FDataTypes.StringMultipleSelection.ToString(), bcodelist);

                    bfd.dgBody._bodyDataSource.Add(bodyData);
                }
            }
        }
        /// <summary>
        /// Builds a row from the header entry fields, passing an empty list of existing rows.
        /// </summary>
        private FTransDynamicData AddButtonClickProcess()
        {
            AccSIAddProcess lotsDesign = new AccSIAddProcess();

            return lotsDesign.AddButtonClickProcess( _configData._headerData, new List<FTransDynamicData>(), _configData);
        }
        /// <summary>
        /// The session master list is cleared before it is reloaded, then the screen is refreshed.
        /// </summary>
        private void MstRefreshProcess()
        {
            LoginUserSession.LoginSessionMstList.Clear();
            new GetMstListHelper().GetLoginMstListLoading();
            RefreshTransaction();
        }
        /// <summary>
        /// The bill value is recalculated after the window object has been built and before it is
        /// disposed.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (FChargesDeductionsUC chargsDeducWindow = new FChargesDeductionsUC(_configData._headerData, (int)LedgerTabIds.SalesInvoice))
            {
                BFD bfd = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                CalculateBillValue(bfd);
            }
        }
        /// <summary>
        /// Uses the default group values of the HProduct header column as the product filter, or an
        /// empty filter when that column is absent. The picked products are applied only when OK
        /// was clicked.
        /// </summary>
        private void GetProductsButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            List<TransColumnPropertiesData> list = _configData.HeaderColsList.Where(x => x.ColumnName.Equals("HProduct")).ToList();
            List<ReportSelectionCommonMstData> repGroupMstList = new List<ReportSelectionCommonMstData>();
            if (list != null && list.Count > 0)
            {
                repGroupMstList = list[0].DefaultGroupValuesList;
            }
            AccERPSIGetProductsUC saleGetPrds = new AccERPSIGetProductsUC(_configData._headerData, repGroupMstList);
            if (saleGetPrds.cwin.OKClicked)
            {
                BFD prdsBfd = _fdh.GetBFD(FTabs.tabItem1.ToString(), saleGetPrds._configData);
                GetProductsOKClickProcess(prdsBfd, sender, columnData);
            }
        }

        /// <summary>
        /// Only picked rows with Qty above zero count. When there are any, they replace the whole
        /// body; for example, picks with Qty 2, 0 and 1 leave two rows. When there are none, the
        /// existing body is left untouched.
        /// </summary>
        private void GetProductsOKClickProcess(BFD pbfd, object sender, TransColumnPropertiesData columnData)
        {
            FTransDynamicData[] getproducts = pbfd.dgBody._bodyDataSource.Where(x => x.GetDecimalTValue(FColumnNames.Qty.ToString()) > 0).ToArray();
            if (getproducts != null && getproducts.Count() > 0)
            {
                BFD dataGrid = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                dataGrid.dgBody._bodyDataSource.Clear();
                for (int i = 0; i < getproducts.Count(); i++)
                {
                    FTransDynamicData rowData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(dataGrid.dgBody._bodyDict));
                    rowData.AssignKeyValue(FColumnNames.Product.ToString(), getproducts[i].GetCMDTValue(FColumnNames.Product.ToString()));
                    rowData.AssignKeyValue(FColumnNames.Qty.ToString(), getproducts[i].GetDecimalTValue(FColumnNames.Qty.ToString()));
                    // Each new row is fully recalculated, with every flag set, before being added.
                    _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, true, true, true, true);
                    base.ButtonProcess(sender, columnData, rowData);
                    dataGrid.dgBody._bodyDataSource.Add(rowData);
                }
                dataGrid.dgBody.UpdateSummaryData(dataGrid);
                CalculateBillValue(dataGrid);
            }
        }
        /// <summary>
        /// Same pattern as charges and deductions: the bill value is recalculated while the
        /// payments window object exists.
        /// </summary>
        private void PaymentsProcess()
        {
            using (FPayments paymentsWindow = new FPayments(_configData._headerData, (int)LedgerTabIds.SalesInvoice))
            {
                BFD bfd = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                CalculateBillValue(bfd);
            }
        }
        /// <summary>
        /// The creation form reports the new account id through its Tag. A Tag that is not a number
        /// leaves the id at 0. On success, the ledger combo box is given a one-item list with that
        /// account, which is also assigned to the header.
        /// </summary>
        private void PartyCreationProcess()
        {
            AccountsCreationUC uc = new AccountsCreationUC(new FusilMenuItemData());
            CustomWindow cwin = new CustomWindow(uc, "Ok", "Cancel", "Customer Creation");

            // Fixed dialog size of 950 by 800.
            cwin.Height = 800;
            cwin.Width = 950;
            cwin.ShowDialog();

            if (uc.Tag != null)
            {
                long id = 0;
                long.TryParse(uc.Tag.ToString(), out id);

                FTransValuesData valData = _configData._headerData.GetValue(FColumnNames.HHLedger.ToString());
                if (valData != null && valData.Element != null)
                {
                    ComboBox cbo = valData.Element as ComboBox;
                    if (cbo != null)
                    {
                        List<CommonMstData> lstMst = new List<CommonMstData>();
                        CommonMstData mstData = new CommonMstData { Id = id, Name = new GetMstListHelper().GetMstNameById(id.ToString()) };
                        lstMst.Add(mstData);

                        cbo.ItemsSource = lstMst;
                        _configData._headerData.AssignKeyValue(FColumnNames.HHLedger.ToString(), mstData);
                    }
                }
            }
        }
        /// <summary>
        /// The search window is built with the header data and disposed; nothing else happens here.
        /// </summary>
        private void BtnCustomerSearch()
        {
            using (FCustomerSearch csWin = new FCustomerSearch(_configData._headerData))
            {

            }
        }
        private void BtnCustomerCreation()
        {
            using (FCustomerCreation ccWin = new FCustomerCreation(_configData._headerData))
            {

            }
        }
        /// <summary>
        /// Copies the header discount percentage into every row and recalculates each one, then the
        /// summary and the bill value, and finally resets the header field. For example, 10 becomes
        /// 10 on each row and then 0 in the header.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            BFD dataGrid = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
            for (int r = 0; r < dataGrid.dgBody._bodyDataSource.Count(); r++)
            {
                dataGrid.dgBody._bodyDataSource[r].AssignKeyValue(FColumnNames.DiscPercentage.ToString(), _configData._headerData.GetDecimalTValue(FColumnNames.HDiscPercentage.ToString()));
                _quaveNiaCalHelper.QuaveNiaCalculations(dataGrid.dgBody._bodyDataSource[r], _configData._headerData, false, false, false, false);
            }
            dataGrid.dgBody.UpdateSummaryData(dataGrid);

            CalculateBillValue(dataGrid);

            _configData._headerData.AssignKeyValue(FColumnNames.HDiscPercentage.ToString(), 0);
        }

        private void BAButtonProcess()
        {
            // The bills-adjustment window is built for pending receipts and disposed; nothing else
            // happens here.
            using (FBillsAdjustments baWin = new FBillsAdjustments(_configData._headerData, Convert.ToInt32(PendingType.Receipts)))
            {

            }
        }
        private void CopyVNoFillProcess()
        {
            new FusilCopyVoucherNoFillProcess().CopyVNoFillProcess(this, _configData._headerData.GetStringTValue(FColumnNames.SaleChallanNo.ToString()), FMData, _configData);
        }
        /// <summary>
        /// Goes through FillingValidation so that an empty grid in view mode is not recalculated.
        /// </summary>
        private void CalculateBillValue(BFD bfd)
        {
            if (FillingValidation(bfd))
            {
                _quaveNiaCalHelper.CalculateBillValue(bfd, _configData);
            }
        }
        /// <summary>
        /// Outside view mode the result is true. In view mode it is true only when the grid has at
        /// least one row; for example, a grid with 0 rows gives false.
        /// </summary>
        private bool FillingValidation(BFD bfd)
        {
            if (viewClicked)
            {
                if (bfd.dgBody._bodyDataSource.Count > 0)
                {
                    return true;
                }
            }
            else
                return true;
            return false;
        }

        #endregion
        #region Configurations

        /// <summary>
        /// Builds a fresh column set without the role-based layer that the constructor applies.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        /// <summary>
        /// Builds the same fresh set as the config button, so a restore returns to the screen's
        /// base columns.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        /// <summary>
        /// Builds the column set for another menu item in View mode.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new QuaveNiaScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(), this, (int)TransactionsMenuShortFormId.View);
        }

        #endregion
        #region Filling

        /// <summary>
        /// The main grid (tabItem1, tab id 0) recalculates each filled row; the charges and
        /// deductions tab recalculates its taxes; other tabs are left as filled.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            if (bfd.address.Equals(FTabs.tabItem1.ToString()) && tabId == 0)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, false, true, false);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.ChargesDeductions))
            {
                new FusilTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        /// <summary>
        /// The bill value is recalculated before the base pending-filling logic runs.
        /// </summary>
        public override void PendingsFillingCalculations(BFD bfd)
        {
            _quaveNiaCalHelper.CalculateBillValue(bfd, _configData);
            base.PendingsFillingCalculations(bfd);
        }

        #endregion
        #region Import

        public override int ImportColumns()
        {
            new FusilImportProcess().ImportColumnsProcess(FMData, _configData);
            return 0;
        }

        /// <summary>
        /// The import process closes the window before the base handler runs.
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
        /// Loads master data for every grid from the stored import settings, recalculates each
        /// main-grid row, and binds the grid back to its row list.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD dataGrid = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
            new FusilImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            for (int i = 0; i < dataGrid.dgBody._bodyDataSource.Count(); i++)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(dataGrid.dgBody._bodyDataSource[i], _configData._headerData, false, false, true, false);
            }
            dataGrid.dgBody.ItemsSource = dataGrid.dgBody._bodyDataSource;
        }
        /// <summary>
        /// Needs import header columns set up for this menu; without them an error is shown. On a
        /// non-empty import result the screen is rebuilt and the main grid is bound to the imported
        /// table's view. The window is closed in every case.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            FusilImportProcess importProcess = new FusilImportProcess();
            ImportFeaturesData ifd = new FusilImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                // The import columns are prepared from the screen columns built on top of the
                // current _configData, and the result replaces _configData.
                this._configData = importProcess.TransactionImportColumnsPreparation(ifd, new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, _configData, this), this);

                string impResult = importProcess.TransBrowseAndImportProcess(FMData, _configData, ifd);
                if (!String.IsNullOrEmpty(impResult))
                {
                    ImportDesignProcess();
                    // Must follow ImportDesignProcess, which replaces _viewModel; set earlier, the
                    // import settings would be lost.
                    _viewModel._ifd = ifd;
                    BFD bfd = _fdh.GetBFD(FTabs.tabItem1.ToString(), _configData);
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Error, "Import Columns Not found.").ShowDialog();

            win.Close();
        }

        /// <summary>
        /// Recreates the helpers, view model and grids, and redesigns the screen from the current
        /// _configData. It does not rebuild the functionality list or hook Loaded again.
        /// </summary>
        private void ImportDesignProcess()
        {
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new FusilTransDesigner(this);

            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }
        /// <summary>
        /// Saves using the import settings stored during BrowseAndImport.
        /// </summary>
        public override int ImportSaveTransaction()
        {
            FusilImportProcess importProcess = new FusilImportProcess();
            importProcess.ImportSaveProcess(this, _configData, _viewModel._ifd);

            return 0;
        }


        #endregion
    }
}

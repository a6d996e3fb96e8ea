/*
 * Drives a jewellery sales invoice screen: the constructor builds the column configuration, the
 * extra functionality list and the layout, then loads gold rates for the header date. Edits,
 * checkbox toggles, buttons, context-menu actions and barcode scans all end in the same chain on
 * _jwlCalHelper: row amounts, then CalculateBVBfrRoundoff, CalculateBV and AssignCashCardValues,
 * each step reading the result of the one before. Save, update and delete each send one SQL batch
 * that pairs the invoice change with a stock query. Save and update treat an empty result string
 * as success. _configData, goldRatesDictList and dupBarcodeTransIdList are shared by every
 * handler, and the import path rebuilds configuration and layout before recalculating each
 * imported row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using System.Windows.Input;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;

using GarlaRex;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;

using ZendaVan.LandevelDesigner;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;

using TalvaTec.Transactions.JwlOtherTabs;
using TalvaTec.Transactions.InfinityJwlHelpers;

using BribeVo;

namespace TalvaTec.Transactions
{
    /// <summary>
    /// Sales invoice screen. Item amounts, bill value and the split of the bill across cash, card,
    /// UPI, credit vouchers and other adjustments are all recalculated through _jwlCalHelper
    /// whenever an input changes.
    /// </summary>
    public class JwlSalesInvoiceUC : LandevelBaseTrans
    {
        /// <summary>
        /// Runs the header and body checks inside ValidTransaction. ImportDesignProcess replaces
        /// this instance with a new one.
        /// </summary>
        LandevelTransValidationHelper _valHel = new LandevelTransValidationHelper();

        /// <summary>
        /// mainGrid receives the header and body layout from the designer. mainGridPanel is the
        /// wrapper built from it that becomes the screen content. Both are replaced when an import
        /// rebuilds the layout.
        /// </summary>
        public CustomGrid mainGrid = new CustomGrid();
        public CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// This single instance is used by every handler that recalculates row amounts, the bill
        /// value or the payment split. ImportDesignProcess keeps it.
        /// </summary>
        public JwlCalculationHelper _jwlCalHelper = new JwlCalculationHelper();
        /// <summary>
        /// Wraps mainGrid in MainGridProcess and runs the load step from BaseTransaction_Loaded.
        /// </summary>
        public LandevelTransProcess _oth = new LandevelTransProcess();

        /// <summary>
        /// Builds the header and body and handles context-menu row delete and modify. It holds a
        /// reference to this screen.
        /// </summary>
        LandevelTransDesigner _dh;
        /// <summary>
        /// Supplies the save query and the after-save and after-update messages. Its _transId field
        /// is written by the delete window and read by SavingTransaction.
        /// </summary>
        internal FTransViewModel _viewModel;
        internal FIDevExpHelper _dexph = new FIDevExpHelper();
        Dictionary<string, string> RateConversionList = new Dictionary<string, string>();

        FTransDynamicData copyRowData = null;

        /// <summary>
        /// Starts as null. The delete handler only removes ids while the list exists, so a null
        /// list is left untouched.
        /// </summary>
        public List<long> dupBarcodeTransIdList = null;

        /// <summary>
        /// The same list is passed to the save query, the edit update query and the delete process,
        /// so changes made in the constructor affect all three.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList = null;

        // Metaltype Id and Gold Rate List Dictionary
        Dictionary<long, decimal> goldRatesDictList = null;

        /// <summary>
        /// Every step below reads FMData or _configData, so the statement order in this constructor
        /// has to stay as it is.
        /// </summary>
        public JwlSalesInvoiceUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // FMData is assigned first because the view model is created from it.
            _viewModel = new FTransViewModel(FMData);
            _dh = new LandevelTransDesigner(this);
            // Configuration is built in three passes: an empty feature set, then the transaction
            // columns, then the settings for this menu item and the logged-in user's role. Design
            // and the gold rate load both read the final result.
            _configData = new FTransFeaturesData(0);

            _configData = new JwlScreenConfigData().GetTransactionColumns(fmData, _configData, this);

            _configData = (new FApplyScreenConfigHelper()).ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);

            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // Designer-defined functionality is skipped for user transactions. Any list from the
            // configuration is added in both cases.
            if (fmData.UserTransaction == false) screenFunctionalityList = new JwlSIDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // mainGridPanel must exist before Design assigns it as the screen content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);

            Design();

            // Gold rates are loaded for the header date after the header is built.
            goldRatesDictList = _jwlCalHelper.GoldRateGettingProcessByDate(_configData, goldRatesDictList);

            // The load process is attached to the WPF Loaded event, so it runs once the control
            // has been laid out, after construction has finished.
            this.Loaded += new RoutedEventHandler(BaseTransaction_Loaded);
            // Tab key navigation does not cycle through the tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        /// <summary>
        /// Passes the edit transaction id and the viewClicked flag along with the configuration, so
        /// the load step sees whether the screen was opened for an existing transaction. It is
        /// virtual, so a derived screen can replace the load behaviour.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        /// <summary>
        /// The content is set before the header and body are built. BodyDesignProcess returns the
        /// grid that replaces mainGrid.
        /// </summary>
        void Design()
        {
            this.Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Returns the deleted row for Delete and null in every other case, including Modify.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }
        /// <summary>
        /// A null sender, or one that is not a CustomMenuItem, returns null and changes nothing.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem menuItem = sender as CustomMenuItem;
                if (menuItem != null)
                {
                    if (menuItem.Header.Equals(FMenuOptions.Delete))
                    {
                        // delRow can be null. The bill recalculation below still runs in that
                        // case, and only the barcode list step is skipped.
                        FTransDynamicData delRow = _dh.RowDeleteProcess(menuItem, _configData, this);
                        // After a row is removed, the bill value, rounding and payment split are
                        // recomputed in this order, because each step reads the result of the
                        // previous one.
                        BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBV(_configData);
                        _jwlCalHelper.AssignCashCardValues(_configData);
                        // A deleted row's barcode transaction id is dropped from
                        // dupBarcodeTransIdList, so that barcode can be entered again. A missing
                        // or unparsable id removes 0.
                        if (dupBarcodeTransIdList != null)
                        {
                            if (delRow != null)
                            {
                                object ot = delRow.GetTValue("DBTransId");
                                if (ot != null)
                                {
                                    long id = 0;
                                    // TryParse leaves id at 0 when the text is not a number.
                                    // List.Remove drops only the first match, so an id listed
                                    // twice still keeps one entry after one delete.
                                    long.TryParse(ot.ToString(), out id);
                                    dupBarcodeTransIdList.Remove(id);
                                }
                            }
                        }
                        return delRow;
                    }

                    else if (menuItem.Header.Equals(FMenuOptions.Modify))
                    {
                        // The modified row is not returned. Control falls through to return null.
                        FTransDynamicData data = _dh.RowModifyProcess(menuItem, _configData, this);
                    }

                    
                }
            }
            return null;
        }

        public override LandevelMenuItemData FMData
        {
            get;
            set;
        }

        /// <summary>
        /// The checks run in this order: base, header, body, the header CB value, and barcodes
        /// against the header bin. The first one that fails returns false. Only the CB failure
        /// shows a message here; any other message comes from the helper that failed.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                if (_valHel.HeaderValidation(_configData, _configData._headerData))
                {
                    if (_valHel.BodyValidation(_configData))
                    {
                        if (CBValidation())
                        {
                            // Barcode validation is checked against the bin selected in the
                            // header.
                            long binId = _configData._headerData.GetCMDTValue(HCols.BinCMId.ToString()).Id;

                            // A new helper is created for each validation.
                            // BarcodeValidationProcess decides the final result.
                            JwlTransHelper _jwlTransHelper = new JwlTransHelper();
                            if (_jwlTransHelper.BarcodeValidationProcess(_configData, binId))
                            {
                                return true;
                            }
                        }
                else new CustomMessageBox(MessageType.Error, "Balance amount should be grater than zero.").ShowDialog();
                        
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Reads the header CB value as a decimal. Example: 0 passes, and -0.01 fails, which makes
        /// ValidTransaction show the error box.
        /// </summary>
        private bool CBValidation()
        {
            // A balance of exactly zero passes. Only a negative balance fails.
            if (_configData._headerData.GetDecimalTValue(HCols.CB.ToString()) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the screen only when SaveProcess succeeds. A failed save leaves the entered data
        /// in place for correction.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            // Always returns 1, even when validation or saving failed.
            return 1;
        }
        /// <summary>
        /// Returns the database result text when the id check passes, or null when it fails.
        /// SaveProcess reads an empty string as success and null as failure.
        /// </summary>
        public override string SavingTransaction()
        {
            // The common query is built first. CheckTransId then inspects _viewModel._transId
            // after that call.
            string result = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // The stock update is appended to the same batch as the invoice query, so both go to
            // the database in one call. It runs only for a valid new transaction id.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder finalQuery = new StringBuilder();
                finalQuery.AppendLine(result);
                finalQuery.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQuery(_viewModel._transId));

                // The invoice query and the stock update go to the database as one text batch in a
                // single call.
                string finalResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(finalQuery.ToString());

                return finalResult;
            }
            return null;
        }
        /// <summary>
        /// Shared by SaveTransaction and PrintTransaction. It returns true only when validation
        /// passes and the batch returns an empty string. On any other result it shows an error box
        /// and returns false.
        /// </summary>
        public bool SaveProcess()
        {
            // Pending grid edits are committed first, so validation and saving see the values the
            // user typed last.
            this.RowEditEndingProcessBeforeSave();

            if (this.ValidTransaction())
            {
                string result = this.SavingTransaction();
                // Success needs an empty, non-null result. Null means SavingTransaction found no
                // valid transaction id, so nothing was executed.
                if (result != null && string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    // The SMS step runs after the save message, and only when SendSMS is set in
                    // the configuration.
                    if (_configData.SendSMS) new SMSAdvHelper().SMSProcess(FMData, _configData);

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
        /// Each grid in BfdList gets a new designer that ends its row edit, with null sender and
        /// event args.
        /// </summary>
        void RowEditEndingProcessBeforeSave()
        {
            // Every body grid is committed, not only B1.
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                new LandevelTransDesigner(this).RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// Clears the header first, then the body. It is virtual, so derived screens can change
        /// what is cleared after a save or print.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Returns 0 whether the update succeeds or not. The screen is refreshed only after a
        /// successful update.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// With no edit id greater than 0 it returns false silently, with no validation and no
        /// message.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // Order matters here. The stock ledger is backed up before the invoice rows
                    // are rewritten, and current stock is recalculated from the updated rows last.
                    StringBuilder _PrepareStockLedQuery = new StringBuilder();
                    _PrepareStockLedQuery.AppendLine(new JwlCurrentStockHelper().JwlStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    _PrepareStockLedQuery.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    _PrepareStockLedQuery.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    
                    // The three queries go to the database in one call. An empty result is
                    // success, and any other text shows the error box.
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(_PrepareStockLedQuery.ToString());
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
        /// Prints with mode 1 and refreshes only after a successful update. A failed update prints
        /// nothing.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Opens the print design in thermal mode for this menu item.
        /// </summary>
        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, LandevelPrintMode.Thermal, _configData);
        }

        /// <summary>
        /// Returns true even when the save fails. Printing and clearing happen only after a
        /// successful save.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 1);
                // The screen is cleared only after a successful save and print.
                TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Prints and clears the screen only when the reprint window returns an id greater than 0.
        /// It always returns true.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long transId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);

            if (transId > 0)
            {
                // 2 is passed as the third argument of PrintTransactionProcess here, where save
                // and update pass 1.
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }

            return true;
        }

        /// <summary>
        /// Returns 1 without doing anything.
        /// </summary>
        public override int CancelTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Returns 0 regardless of what DeleteTransactionProcess returns.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }
        /// <summary>
        /// Virtual, so derived screens can change the delete. It returns DeleteMechanism's result,
        /// or 0 when the delete window gives no transaction.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            // FCurrentStocks is the only table name passed to DeleteMechanism.
            string[] tables = { FTables.FCurrentStocks.ToString() };

            var _ftDeleteHelper = new FTransDeleteHelper();
            // The out parameter writes straight into _viewModel._transId, so the view model's id
            // is overwritten on every delete attempt, even when nothing is chosen. DVW supplies
            // the voucher series and number used below.
            V2DeleteTransWindow DVW = _ftDeleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(HCols.TransNo.ToString()), FMData, out _viewModel._transId, showWindow);
            // A transaction id of 0 from the delete window means nothing was chosen, and nothing
            // is deleted.
            if (_viewModel._transId > 0)
            {
                // The current-stock reversal query is handed to DeleteMechanism to run together
                // with the delete.
                string _UpdateCurrStkQuery = new JwlCurrentStockHelper().JwlUpdateFcurrentStockQueryInDelete(_viewModel._transId);
               
                return _ftDeleteHelper.DeleteMechanism(this, tables, _configData, _viewModel._transId, DVW.VoucherSeries, DVW.VoucherNo, FMData,
                    _configData._headerData.GetStringTValue(HCols.TransNo.ToString()), screenFunctionalityList, _UpdateCurrStkQuery, showWindow);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The id from the view process is not used here. The view process is disposed by the using
        /// block before the base view runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess view = new LandevelTransViewProcess(this))
            {
                long transId = view.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }

        /// <summary>
        /// The three out parameters fill the view model's manual voucher series, number and voucher
        /// fields. It always returns 0.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }

        /// <summary>
        /// Opens the configuration process for this menu item and always returns true.
        /// </summary>
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, _configData, this);
            return true;
        }

        /// <summary>
        /// lockDays comes from FMData. Convert.ToDateTime returns DateTime.MinValue when TransDate
        /// is null and throws when the text is not a date.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(HCols.TransDate.ToString()));
        }

        /// <summary>
        /// Both branches are empty, so this returns 0 for any address without doing anything.
        /// </summary>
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


        /// <summary>
        /// Header columns start with "H" and body columns with "B". A null columnData skips both
        /// branches. The base handler always runs last, and its result is returned.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {

                // The B1 grid is fetched once for the header cases that recompute the bill.
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        // A date change reloads gold rates for that date, re-rates every row, then
                        // recomputes the bill and the payment split.
                        goldRatesDictList = _jwlCalHelper.GoldRateGettingProcessByDate(_configData, goldRatesDictList);
                        _jwlCalHelper.GoldRateGettingProcessForSelectedMetalTypeId(_configData, goldRatesDictList);
                        _jwlCalHelper.JwlCalculationsForGoldRateAllRows(bfd, _configData._headerData, goldRatesDictList, false, false, true);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBV(_configData);
                        _jwlCalHelper.AssignCashCardValues(_configData);
                        break;
                    // Selecting a branch refills the location choices, and selecting a location
                    // refills the bins.
                    case "STToBranch":
                        _fdh.GetLocationsByBranch(columnData.ColumnName, JwlColNames.ToLocation.ToString(), _configData._headerData);
                        break;
                    case "ToLocation":
                        _fdh.GetBinsByLocation(columnData.ColumnName, JwlColNames.LinkedId.ToString(), _configData._headerData);
                        break;
                    // A price list change recomputes the header item values with both flags false,
                    // then the bill.
                    case "PriceListId":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBV(_configData);
                        _jwlCalHelper.AssignCashCardValues(_configData);
                        break;
                    case "TaxClassId":
                        // A tax class change recomputes every B1 row with the first flag true,
                        // then the bill.
                        _jwlCalHelper.JwlCalculationsForAllRows(bfd, _configData._headerData, true, false);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBV(_configData);
                        _jwlCalHelper.AssignCashCardValues(_configData);
                        break;
                    // Only a product change calls JwlHeaderCalculations with both flags true.
                    // Quantity, rate and discount edits call it with false.
                    case "HProduct":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, true, true);
                        break;
                    case "HQty":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        break;
                    case "HRate":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        break;
                    case "HDiscRate":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        break;
                    case "HDisc":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        break;
                    case "CashAmt":
                        // Cash above the bill value clears card and UPI, so the excess can only
                        // come back as refund.
                        if (_configData._headerData.GetDecimalTValue(HCols.Cash.ToString()) > _configData._headerData.GetDecimalTValue(HCols.BillValue.ToString()))
                        {
                            _configData._headerData.AssignKeyValue(HCols.ByCardValue.ToString(), 0.0M);
                            _configData._headerData.AssignKeyValue(HCols.ByUPI.ToString(), 0.00M);
                        }
                        _jwlCalHelper.CalculateRefund(_configData._headerData);
                        break;
                   
                    case "UPI":
                        // A zero UPI or card amount leaves the split as it is. Only a positive
                        // amount takes its share out of cash.
                        if (_configData._headerData.GetDecimalTValue(HCols.ByUPI.ToString()) > 0)
                        {
                            CardAountLessFromCash();
                            _jwlCalHelper.CalculateRefund(_configData._headerData);
                        }
                        break;
                    case "CardAmt":
                        if (_configData._headerData.GetDecimalTValue(HCols.ByCardValue.ToString()) > 0)
                        {
                            CardAountLessFromCash();
                            _jwlCalHelper.CalculateRefund(_configData._headerData);
                        }
                        break;
              
                    // Only the focused row's amounts are recomputed after the alias step. The bill
                    // is not recomputed here.
                    case "ProductAlias":
                        _fdh.ProductAliasProcess(_configData);
                        _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                        break;
                    case "RoundoffTypeId":
                        BFD bfdT = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                        // The bill is recomputed from the B1 grid fetched at the top of this
                        // branch.
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBV(_configData);
                        _jwlCalHelper.AssignCashCardValues(_configData);
                        break;
                    case "BVBfrRoundoff":
                        // Reruns JwlCalculations for rowData with both flags false. The bill is
                        // not recomputed afterwards.
                        _jwlCalHelper.JwlCalculations( rowData, _configData._headerData,false, false);
                        break;
                    // Changing the metal type only picks the rate from the already loaded list for
                    // the current date. It does not reload.
                    case "HMetalTypeId":
                        _jwlCalHelper.GoldRateGettingProcessForSelectedMetalTypeId(_configData, goldRatesDictList);
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))
            {
                // A body column's grid is looked up by its own address, not fixed to B1.
                BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                // A null rowData skips the recalculation, but the base handler still runs.
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        // Any of these columns changes the row amount, so the row, the bill, the
                        // rounding and the split are recomputed in that order.
                        case "Qty":
                        case "Rate":
                        case "Weight":
                        case "GivenPercentage":
                        case "WstPercentage":
                        case "WstGrams":
                        case "MakingCharges":
                        case "Carat":
                        case "StonesCharges":
                        case "TotalWeight":
                        case "TotalAmount":
                            // The same five-step order is used after stone details and
                            // pending-order stones, so a change to it here should be repeated
                            // there.
                            _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                            _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                            _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _jwlCalHelper.CalculateBV(_configData);
                            _jwlCalHelper.AssignCashCardValues(_configData);
                            break;
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        /// <summary>
        /// Called only from the UPI and card edits, and only when that amount is positive. The
        /// first check leaves UPI out of the covered parts, while the cash formula in the else
        /// branch includes it.
        /// </summary>
        private void CardAountLessFromCash()
        {
            // If what is left of the bill after gift cards, advance, refund and credit vouchers is
            // smaller than the card amount, card covers everything, so cash and UPI are cleared.
            if (_configData._headerData.GetDecimalTValue(HCols.BillValue.ToString()) - (_configData._headerData.GetDecimalTValue(HCols.GCNvalue.ToString()) + _configData._headerData.GetDecimalTValue(HCols.AdvanceUsed.ToString()) + _configData._headerData.GetDecimalTValue(HCols.Refund.ToString()) + _configData._headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString())) < _configData._headerData.GetDecimalTValue(HCols.ByCardValue.ToString()))
            {
               
                // Example: bill 10000, gift card 2000, advance 1000, credit voucher 500 and refund
                // 0 leave 6500. A card amount of 7000 is above that, so cash and UPI go to 0 and
                // the card keeps 7000.
                _configData._headerData.AssignKeyValue(HCols.Cash.ToString(), 0.0M);
                _configData._headerData.AssignKeyValue(HCols.ByUPI.ToString(), 0.00M);
            }
            else
            {
               
                // Cash absorbs whatever card, UPI and the other adjustments leave unpaid. Example:
                // bill 10000, card 3000, UPI 2000, advance 1000, credit voucher 500 gives cash
                // 3500. When those parts already exceed the bill, cash keeps its current value.
                if (_configData._headerData.GetDecimalTValue(HCols.BillValue.ToString()) >= _configData._headerData.GetDecimalTValue(HCols.ByCardValue.ToString()) + _configData._headerData.GetDecimalTValue(HCols.ByUPI.ToString()) + _configData._headerData.GetDecimalTValue(HCols.GCNvalue.ToString()) + _configData._headerData.GetDecimalTValue(HCols.AdvanceUsed.ToString()) + _configData._headerData.GetDecimalTValue(HCols.Refund.ToString()) + _configData._headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString()))
                    _configData._headerData.AssignKeyValue(HCols.Cash.ToString(), (_configData._headerData.GetDecimalTValue(HCols.BillValue.ToString()) - (_configData._headerData.GetDecimalTValue(HCols.ByCardValue.ToString()) + _configData._headerData.GetDecimalTValue(HCols.ByUPI.ToString()) + _configData._headerData.GetDecimalTValue(HCols.GCNvalue.ToString()) + _configData._headerData.GetDecimalTValue(HCols.AdvanceUsed.ToString()) + _configData._headerData.GetDecimalTValue(JwlColNames.CVAmount.ToString()) + _configData._headerData.GetDecimalTValue(HCols.Refund.ToString()))));
            }
            
        }

        /// <summary>
        /// proceed stays true except for GetPendingOrders. A null columnData still reaches the base
        /// handler, which always receives the header data rather than rowData.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            bool proceed = true;
            if (columnData != null)
            {
                // The B1 grid is fetched once and used by the stone details recalculation.
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            AddButtonClickProcess(columnData);
                            break;
                        case "CD":
                            ChargesDeductionsProcess();
                            break;
                        case "Pay":
                            PaymentsProcess();
                            break;
                        case "BA":
                            BAButtonProcess();
                            break;
                        case "PC":
                            // The party creation step is given the SManId column name.
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData, HCols.SManId.ToString());
                            break;
                        case "CC":
                            BtnCustomerCreation();
                            break;
                        case "CV":
                            CreditVoucherProcess();
                            break;
                        case "SP":
                            BtnSearchPanel();
                            break;
                        case "GetPendingOrders":
                            base.ButtonProcess(sender, columnData, _configData._headerData);
                            GettingBodyButtonSubValuesFromPendings();
                            // The base handler has already run with the header data, so the call
                            // at the end is skipped to avoid running it twice.
                            proceed = false;
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "StonesDetails":
                                // The stones dialog runs first, then the same row, bill and split
                                // recalculation as a body edit.
                                StoneDetailsButtonClickProcess(rowData);
                                _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                                _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _jwlCalHelper.CalculateBV(_configData);
                                _jwlCalHelper.AssignCashCardValues(_configData);
                                break;
                        }
                    }
                }
            }
            // Returns the base result, or 0 for GetPendingOrders.
            if (proceed)
                return base.ButtonProcess(sender, columnData, _configData._headerData);
            else return 0;
        }

        /// <summary>
        /// For each B1 row that has a StonesDetails key, the stone rows of its pending order are
        /// read from the database into fresh stone grids. The grid configuration is stored on the
        /// row, stone totals are carried into it, and the row and bill are recalculated.
        /// </summary>
        void GettingBodyButtonSubValuesFromPendings()
        {
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd);
            if (bodyDataSource != null && bodyDataSource.Count > 0)
            {
                for (int d = 0; d < bodyDataSource.Count; d++)
                {
                    if (bodyDataSource[d]._MyDict.ContainsKey(JwlColNames.StonesDetails.ToString()))
                    {
                        // The pending order id comes from the AgainestTransId master value and the
                        // row number from PendingRNo. Both identify which stone rows to read.
                        long transId = bodyDataSource[d].GetCMDTValue(BCols.AgainestTransId.ToString()).Id;
                        int RNo = bodyDataSource[d].GetIntTValue(BCols.PendingRNo.ToString());

                        // Only visible button-edit columns that open another tab receive stone
                        // details copied from the pending order.
                        var subWindowColumns = bfd.bodyColsList.Where(y => y.DataType.Equals(FDataTypes.DevExpButtonEdit.ToString()) && y.OtherTabId > 0 && !y.IsHidden).ToArray();
                        // ToArray always returns an array, so only the count can skip this block.
                        if (subWindowColumns != null && subWindowColumns.Count() > 0)
                        {
                            for (int s = 0; s < subWindowColumns.Count(); s++)
                            {
                                FTransFeaturesData other = new FTransFeaturesData(0);
                                // Each stone column gets a fresh config from
                                // GetSubWindowsConfigData. Its grids are recreated and emptied
                                // before they are filled.
                                if (this != null) other = GetSubWindowsConfigData(this, subWindowColumns[s].OtherTabId);

                                // The stone query below runs once for each grid of the sub
                                // configuration.
                                for (int b = 0; b < other.BfdList.Count(); b++)
                                {
                                    new FIDevExpHelper().RecreateDevExpBodyForButtons(other.BfdList[b], this);
                                    // The current grid is recreated and cleared before anything is
                                    // added to it.
                                    new FIDevExpHelper().ClearBodyDataSource(other.BfdList[b]);

                                    Dictionary<string, FTransValuesData> bodyDictColumns = new FIDevExpHelper().GetBodyDict(other.BfdList[b]);
                                    // If a grid dictionary has fewer than two columns, it is
                                    // filled in first, so default rows carry every column.
                                    if (bodyDictColumns.Count < 2) new LandevelTransViewProcess(this).AddColumnsToDictionary(other.BfdList[b], bodyDictColumns);

                                    // Stone rows go into the grid at the stone column's address in
                                    // the sub configuration, whichever grid index b the loop is
                                    // on.
                                    BFD subBFD = new LandevelDesignerHelper().GetBFD(subWindowColumns[s].Address, other);

                                    // RNo and transId are integers, so concatenating them cannot
                                    // break the query text. Only stone rows of that pending order
                                    // row are read.
                                    string query = @"select StoneId,Qty as StonesQty,Carat,StonesWeight,StonesAmount,StonesCharges from dbo.JwlStonesDetails where RNo = " + RNo.ToString() + " and TransId = " + transId.ToString();
                                    DataTable processedDt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                    // When no stone rows are found, the row keeps its current
                                    // value and no recalculation happens for this grid.
                                    if (processedDt != null && processedDt.Rows.Count > 0)
                                    {
                                        for (int r = 0; r < processedDt.Rows.Count; r++)
                                        {
                                            // SlNo is added as 0 on each copied stone row. The
                                            // remaining values come straight from the query
                                            // columns by name.
                                            FTransDynamicData tData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(subBFD)));
                                            tData.AddMemberToDict(BCols.SlNo.ToString(), FDataTypes.FInt.ToString(), 0);

                                            for (int c = 0; c < processedDt.Columns.Count; c++)
                                            {
                                                DataColumn cdata = processedDt.Columns[c];
                                                // Values are assigned by result column name, so
                                                // aliased names such as StonesQty must match the
                                                // stone grid's column names.
                                                tData.AssignKeyValue(cdata.ColumnName, processedDt.Rows[r][cdata]);
                                            }
                                            _dexph.AddItemsToSource(subBFD, tData);
                                        }

                                        // The whole sub configuration, with its filled grids,
                                        // becomes the value of the parent row's stone column.
                                        bodyDataSource[d].AssignKeyValue(subWindowColumns[s].ColumnName, other);

                                        if (_dexph.GetBodyDataSource(other.BfdList[b]).Count() > 0)
                                        {
                                            // When DontRequiredDefaultRow is 0, a trailing empty
                                            // row is added after the copied stones. If
                                            // row-edit-ending yields nothing, a default row is
                                            // used instead.
                                            if (other.BfdList[b].DontRequiredDefaultRow == 0)
                                            {
                                                if (this != null)
                                                {
                                                    var tRow = DataGridRowEditEnding(other.BfdList[b].dgBody, null, other.BfdList[b]);
                                                    if (tRow != null) _dexph.AddItemsToSource(other.BfdList[b], tRow);
                                                    else _dexph.AddItemsToSource(other.BfdList[b], new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bodyDictColumns)));
                                                }
                                            }
                                        }

                                        // The summary is refreshed after every row, including any
                                        // trailing row, is in the grid.
                                        _dexph.UpdateBodySummaryData(other.BfdList[b]);

                                        LandevelFormulaAndFunctionProcess _FCHelper = new LandevelFormulaAndFunctionProcess();
                                        // Stone totals are carried into the parent row first, so
                                        // that the amount and bill recalculation that follows uses
                                        // them.
                                        _FCHelper.CarryForwordTotals(other.BfdList.ToArray(), bodyDataSource[d]);

                                        _jwlCalHelper.CalculateAmounts(bodyDataSource[d], _configData._headerData);
                                        _jwlCalHelper.JwlCalculations(bodyDataSource[d], _configData._headerData, false, false);
                                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                        _jwlCalHelper.CalculateBV(_configData);
                                        _jwlCalHelper.AssignCashCardValues(_configData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The body branch fetches the grid but handles no column. The base handler always runs,
        /// and its result is returned.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            // Toggling inclusive or EGWC changes how every amount is derived. The
                            // header and all rows are recomputed before the bill.
                            _jwlCalHelper.JwlCalculations(_configData._headerData, _configData._headerData, true, true);
                            _jwlCalHelper.JwlCalculationsForAllRows(bfd, _configData._headerData, true, true);
                            _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _jwlCalHelper.CalculateBV(_configData);
                            _jwlCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "EGWC":
                            _jwlCalHelper.JwlCalculations(_configData._headerData, _configData._headerData, true, true);
                            _jwlCalHelper.JwlCalculationsForAllRows(bfd, _configData._headerData, true, true);
                            _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _jwlCalHelper.CalculateBV(_configData);
                            _jwlCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "ByCard":
                            // Toggling card or UPI resets that amount to 0 before the split is
                            // recomputed.
                            _configData._headerData.AssignKeyValue(HCols.ByCardValue.ToString(), 0);
                            // Example: ticking or unticking card sets ByCardValue to 0, and the
                            // split then reassigns the amounts from scratch.
                            _jwlCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "ByUPI":
                            _configData._headerData.AssignKeyValue(HCols.ByUPI.ToString(), 0);
                            _jwlCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "CB":
                            // CB and RF only recompute the split. Bill values are left as they
                            // are.
                            _jwlCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "RF":
                            _jwlCalHelper.AssignCashCardValues(_configData);
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                        }
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Only the Return key in the ProductBarcode column is handled. Every key, including
        /// Return, still reaches the base handler.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    if (columnData.ColumnName.Equals(BCols.ProductBarcode.ToString()))
                    {
                        // The scanned barcode adds its rows through the helper using the current
                        // gold rates. The helper is disposed after use.
                        using (JwlSIBarcodeAddingProcess end = new JwlSIBarcodeAddingProcess(this, goldRatesDictList))
                        {
                            // The menu id and the query key name are passed along, so the barcode
                            // lookup can follow this menu item's setup.
                            end.BarcodeAddingProcess(columnData, _configData,FMData.MenuItemId, CYRARELQueriesEnum.RelatedDataByCommaSeperatedString.ToString());
                        }

                        BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                        // The barcode cell is cleared after adding, so the next scan starts from
                        // an empty cell.
                        rowData.AssignKeyValue(BCols.ProductBarcode.ToString(), string.Empty);
                        // The bill is recomputed from B1 after the scanned rows have been added.
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBV(_configData);
                        _jwlCalHelper.AssignCashCardValues(_configData);
                    }
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        #region Config Data
        
        /// <summary>
        /// The config button and restore both rebuild the columns from a new empty feature set, so
        /// neither reads the current _configData.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new JwlScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new JwlScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }
        /// <summary>
        /// Returns the column setup of the other tab identified by menuItemId. The sender is not
        /// read.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new JwlScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 1);
        }

        #endregion

        #region Button Clicks

        void ChargesDeductionsProcess()
        {
            // Bill value and the payment split are recomputed after the charges dialog object is
            // created, inside its using block. The same holds for the payments, bills adjustment
            // and credit voucher handlers below.
            using (FChargesDeductionsUC cd = new FChargesDeductionsUC(_configData._headerData, (int)TransTypes.Sales, _configData._editTransDetails))
            {
                // The recalculation runs inside the using block, before the dialog object is
                // disposed.
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                // AssignCashCardValues comes last, after the bill value is final.
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.AssignCashCardValues(_configData);
            }
        }

        void PaymentsProcess()
        {
            using (FInfinityPayments cd = new FInfinityPayments(_configData._headerData, (int)TransTypes.Sales, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.AssignCashCardValues(_configData);
            }
        }

        void BAButtonProcess()
        {
            using (FBillsAdjustments BGWinObj = new FBillsAdjustments(_configData._headerData, Convert.ToInt32(PendingType.SalesAccount)))
            {
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.AssignCashCardValues(_configData);
            }
        }
        /// <summary>
        /// Opens the customer search on the header data. No recalculation follows.
        /// </summary>
        void BtnCustomerSearch()
        {
            using (FCustomerSearch customerSearch = new FCustomerSearch(_configData._headerData))
            {
            }
        }
        void BtnCustomerCreation()
        {
            // Customer creation writes into the header data only. The bill is not recomputed
            // afterwards.
            using (FCustomerCreation cSearch = new FCustomerCreation(_configData._headerData))
            {
            }
        }
        void CreditVoucherProcess()
        {
            using (JwlOGCreditVoucherWin jwlSalesVoucherWin = new JwlOGCreditVoucherWin(_configData._headerData))
            {
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.AssignCashCardValues(_configData);
            }
        }
        /// <summary>
        /// Shows an information box when the header bin id is 0 or less.
        /// </summary>
        void BtnSearchPanel()
        {
            CommonMstData _binData = _configData._headerData.GetCMDTValue(HCols.BinCMId.ToString());
            if (_binData.Id > 0)
            {
                
            }
            else
                new CustomMessageBox(MessageType.Information, "Please select the Bin.").ShowDialog();
        }

        /// <summary>
        /// Rows are added using the gold rates loaded for the current header date.
        /// </summary>
        void AddButtonClickProcess(TransColumnPropertiesData columnData)
        {
            JwlAddProcessHelper addP = new JwlAddProcessHelper(goldRatesDictList);
            addP.AddProductsButtonProcess(_configData);
        }

        /// <summary>
        /// Opens the stones control on the row. ButtonProcess recalculates after this returns.
        /// </summary>
        void StoneDetailsButtonClickProcess(FTransDynamicData rowData)
        {
            using (JwlStonesDetailsUC jwlStonesDetailsUC = new JwlStonesDetailsUC(rowData))
            {

            }
        }
        /// <summary>
        /// Opens the old gold control on the row. No recalculation happens here.
        /// </summary>
        void OldGoldButtionClickProcess(FTransDynamicData rowData)
        {
            using (JwlOldGoldUC ogw = new JwlOldGoldUC(rowData))
            {
            }
        }
        
        #endregion

        #region Body Values Filling
        /// <summary>
        /// Tab 0 with address B1 gets jewellery calculations and the barcode step. Tab 1 gets
        /// charges, deductions and taxes. Any other tab or address does nothing here.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            // Only the main tab's B1 rows get jewellery calculations. Tab 1 rows get charges,
            // deductions and taxes instead.
            if (tabId == 0 && bfd.address.Equals(FTabs.B1.ToString()))
            {
                // editClicked is true only when transactionType equals the Edit name exactly,
                // since string.Equals is case sensitive.
                bool editClicked = false;
                // Edit mode changes how barcodes are assigned to the row further down.
                if (TypeOfInterface.Edit.ToString().Equals(transactionType)) editClicked = true;
                if (!string.IsNullOrEmpty(transactionType))
                {
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, true);
                }
                else
                {
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, true);
                }
                BodyValuesFillingProcessForTransation(bfd, rowData, transId, tabId, editClicked, transactionType);
            }
            else if (tabId == 1)
            {
                LandevelTransHelper _hel = new LandevelTransHelper();
                _hel.CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        /// <summary>
        /// Only the B1 address is handled. It picks the row number, sets product properties,
        /// assigns barcodes and fills barcode properties, then recalculates the row.
        /// </summary>
        void BodyValuesFillingProcessForTransation(BFD bfd, FTransDynamicData rowData, long transId,
            int tabId, bool editClicked, string transactionType)
        {
            // comboId is read before the switch and passed to AssignJwlBarcodes.
            long comboId = rowData.GetLongTValue(BCols.ComboId.ToString());
            int currentRNo; string pdCol;
            switch (bfd.address)
            {
                case "B1":
                    currentRNo = 0;
                    pdCol = BCols.SlNo.ToString();
                    // Rows that belong to a combo use ComboRNo as the row number. Other rows use
                    // SlNo.
                    if (!string.IsNullOrEmpty(rowData.GetStringTValue(BCols.ComboId.ToString())))
                    {
                        // Example: a combo row with ComboRNo 3 and SlNo 7 gets currentRNo 3.
                        // Without a ComboId it would get 7.
                        currentRNo = rowData.GetIntTValue(BCols.ComboRNo.ToString());
                        pdCol = BCols.ComboRNo.ToString();
                    }
                    else
                        currentRNo = rowData.GetIntTValue(BCols.SlNo.ToString());

                    new LandevelTransHelper().SetProductProperties(rowData, BCols.Product.ToString());
                    // Barcodes are assigned against the bin selected in the header.
                    long bin = _configData._headerData.GetCMDTValue(HCols.BinCMId.ToString()).Id;

                    JwlTransHelper _jwlTransHelper = new JwlTransHelper();
                    _jwlTransHelper.AssignJwlBarcodes(transId, currentRNo, rowData, tabId, comboId, BCols.ProductBarcode.ToString(),
                        editClicked, bin, transactionType);

                    // The transaction date is passed as yyyy-MM-dd text, together with the header
                    // bin.
                    _jwlTransHelper.BarcodePropetiesFillingProcessInEdit(rowData.GetStringTValue(BCols.ProductBarcode.ToString()),
                        _configData._headerData.GetCMDTValue(HCols.BinCMId.ToString()).Id,
                        _configData._headerData.GetDateTimeTValue(HCols.TransDate.ToString()).ToString("yyyy-MM-dd"), rowData);

                    // The row is recalculated after barcode properties are filled, with the second
                    // flag true as in BodyValuesFilling.
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, true);
                    break;
            }
           
        }

        #endregion

        #region BodyModifyRow

        /// <summary>
        /// The sales modify helper runs before the base modify, which produces the returned row.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new JwlModifyHelper().ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }

        #endregion

        #region Bill Value Calculation

        /// <summary>
        /// The base bill calculation always runs last, whichever branch is taken.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            // When an interface type is given, only the balance is recomputed and voucher numbers
            // are collected. The full bill calculation runs only when it is null or empty.
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _jwlCalHelper.CalculateBalanceForSIInEditMode(_configData);
                AssignCreditVoucherNo();
            }
            else
            {
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.AssignCashCardValues(_configData);
            }

            base.BillValueCalculation(bfd, typeOfInterface);
        }

        /// <summary>
        /// Example with one voucher row "V1": the count check fails at d = 0, so CVNo becomes "V1"
        /// with no comma.
        /// </summary>
        void AssignCreditVoucherNo()
        {
            // The CV header value holds the credit voucher window's config. Any other type is
            // ignored.
            if (_configData._headerData.GetTValue(JwlColNames.CV.ToString()) != null && _configData._headerData.GetTValue(JwlColNames.CV.ToString()) is FTransFeaturesData)
            {
                FTransFeaturesData gCard = (FTransFeaturesData)_configData._headerData.GetTValue(JwlColNames.CV.ToString());
                // The grid is read from the credit voucher's own configuration, not from this
                // screen's configuration.
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), gCard);
                List<FTransDynamicData> dataSource = _dexph.GetBodyDataSource(bfd).ToList();
                if (dataSource.Count() > 0)
                {
                    string voucherNos = string.Empty;
                    // Voucher numbers are joined with commas and no trailing comma, for example
                    // "V1,V2,V3". An empty grid leaves CVNo unchanged.
                    for (int d = 0; d < dataSource.Count; d++)
                    {
                        if (dataSource.Count > d + 1) voucherNos += dataSource[d].GetStringTValue(JwlColNames.CVNo.ToString()) + ",";
                        else voucherNos += dataSource[d].GetStringTValue(JwlColNames.CVNo.ToString());
                    }
                    _configData._headerData.AssignKeyValue(JwlColNames.CVNo.ToString(), voucherNos);
                }
            }
        }

        #endregion

        #region Import Process

        /// <summary>
        /// Returns 0 whatever the import column process does.
        /// </summary>
        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);
            return 0;
        }
        /// <summary>
        /// The import runs before the base handler. The base result is returned.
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
        /// Reads _viewModel._ifd, which BrowseAndImportProcess sets only after a successful import.
        /// </summary>
        void ImportCalculationProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            ObservableCollection<FTransDynamicData> dataSource;

            LandevelImportProcess _impP = new LandevelImportProcess();
            _impP.GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);

            dataSource = _dexph.GetBodyDataSource(bfd);
            for (int d = 0; d < dataSource.Count(); d++)
            {
                #region GetBarcodeIds

                string barcodes = dataSource[d].GetStringTValue(BCols.ProductBarcode.ToString());
                if (!string.IsNullOrEmpty(barcodes))
                {
                    // Imported barcodes are comma separated. With the Barcode type each is kept
                    // with id 0. With the Serial type its id is looked up, and a code that is not
                    // found is left out.
                    string[] barcodeList = barcodes.Split(',');
                    if (barcodeList != null && barcodeList.Count() > 0)
                    {
                        // When the type is neither Barcode nor Serial, the list stays empty but is
                        // still stored on the row.
                        string configBarcode = new JwlMenuHelper().GetTransBarcodeTypes(FMData);
                        List<CommonMstData> barcodeIds = new List<CommonMstData>();
                        for (int a = 0; a < barcodeList.Count(); a++)
                        {
                            if (configBarcode.Equals(TransBarcodeTypes.Barcode.ToString()))
                            {
                                barcodeIds.Add(new CommonMstData(0, barcodeList[a]));
                            }
                            else if (configBarcode.Equals(TransBarcodeTypes.Serial.ToString()))
                            {
                                // Doubling single quotes keeps a barcode containing a quote inside
                                // the string literal.
                                string query = @"Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + barcodeList[a].Replace("'", "''") + "'";
                                string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                                if (!string.IsNullOrEmpty(result))
                                {
                                    // Convert.ToInt32 throws if the returned text is not a whole
                                    // number.
                                    barcodeIds.Add(new CommonMstData(Convert.ToInt32(result), barcodeList[a]));
                                }
                            }
                        }

                        // With the Serial type, codes that are not found leave a shorter list,
                        // possibly empty.
                        dataSource[d].AddMemberToDict(BCols.BarcodeIds.ToString(), FDataTypes.CommonMstDataList.ToString(), barcodeIds);
                    }
                }
                #endregion

                ///Calculations
                _jwlCalHelper.JwlCalculations(dataSource[d], _configData._headerData, true, true);

                // Each imported row is recalculated with both flags true, then every body function
                // runs with an empty type.
                this.AllBodyFunctionsCalculations(dataSource[d], bfd.bodyColsList, string.Empty);
            }

            // The grid gets the data source back only after every row has been processed.
            _dexph.AssignItemSourceToDataGrid(bfd, dataSource);
        }

        /// <summary>
        /// The import settings are read for this menu item. An empty header list shows a message
        /// and imports nothing.
        /// </summary>
        void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess _impP = new LandevelImportProcess();

            ImportFeaturesData _ifd = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (_ifd.headerList.Count() > 0)
            {
                // Column configuration is rebuilt from the screen definition before import columns
                // are merged into it.
                this._configData = _impP.TransactionImportColumnsPreparation(_ifd, new JwlScreenConfigData().GetTransactionColumns(FMData, this._configData, this), this);
                
                // Here a non-empty result means success, the opposite of save and update, where an
                // empty result means success.
                string result = _impP.TransBrowseAndImportProcess(FMData, _configData, _ifd);
                if (!string.IsNullOrEmpty(result))
                {
                    // After a successful import the designer objects and grid are rebuilt, then B1
                    // is bound to its DataTable view.
                    this.ImportDesignProcess();
                    _viewModel._ifd = _ifd;

                    BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    // B1 is bound to the default view of its DataTable, which replaces the item
                    // source the rebuilt layout gave it.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else new CustomMessageBox(MessageType.Information, "Import Columns Not found.").ShowDialog();
            // The import window is closed in every case, including when no import columns exist.
            win.Close();
        }

        /// <summary>
        /// _jwlCalHelper, _oth and goldRatesDictList are kept, so gold rates are not reloaded by
        /// the rebuild.
        /// </summary>
        void ImportDesignProcess()
        {
            // Validation helper, view model and designer are replaced, so nothing from the
            // previous layout survives the rebuild.
            this._valHel = new LandevelTransValidationHelper();
            this._viewModel = new FTransViewModel(FMData);

            this.mainGrid = new CustomGrid();
            this._dh = new LandevelTransDesigner(this);

            this.mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }

        public override int ImportSaveTransaction()
        {
            // Saves using the import settings stored by BrowseAndImportProcess. Returns 0.
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }

        #endregion

        /// <summary>
        /// Totals come from the B1 grid in _configData. The list passed in is not read.
        /// </summary>
        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _jwlCalHelper.CalculateBV(_configData);
            _jwlCalHelper.AssignCashCardValues(_configData);
            return 0;
        }
    }
}

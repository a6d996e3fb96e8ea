/*
 * Drives a sales entry screen. The constructor builds the column configuration and the layout.
 * Field focus loss, buttons, check boxes, key presses and grid menu items then recalculate rows
 * and the bill through the calculation helper. Many of these paths end with the same pair of calls
 * on body tab B1: first the bill value before roundoff, then bill value and balance, so totals
 * follow each edit. Save and update run validation and then execute a generated query, and treat
 * an empty status string as success. Import runs in steps: browsing stores import features on the
 * view model, and the later calculation and save read them back from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Sales screen built on the base transaction class. Every handler below reads and writes the
    /// inherited _configData, which holds the header data and the list of body tabs.
    /// </summary>
    public class CYRARELSalesMasterTransaction : FusilBaseTrans
    {
        #region Variables
        // Validation variable
        FusilTransValidationHelper _valHel;
        /// <summary>
        /// Grid that the designer fills with header and body controls; Design replaces it with the
        /// grid returned by the body design step.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Outer panel produced from mainGrid; Design sets it as the screen's Content.
        /// </summary>
        public CustomGrid mainGridPanel;

        //Calculations variable
        public CYRARELCalculationHelper _cyrarelCalHelper;

        //Other controls variable
        public FusilTransProcess _oth;

        //Design variable
        FusilTransDesigner _dh;

        /// <summary>
        /// Holds the transaction id, voucher number and series, the manual voucher values and the
        /// import features between calls. ImportDesignProcess replaces it with a new instance.
        /// </summary>
        internal FTransViewModel _viewModel;
        /// <summary>
        /// Reads and updates body grid data sources; used by the fill buttons, the search panel,
        /// adhoc stock and the import code.
        /// </summary>
        internal FIDevExpHelper _dexph;

        /// <summary>
        /// Transaction ids of rows with duplicate barcodes. When a row is deleted through the menu,
        /// its DBTransId is removed here; a null list skips that step.
        /// </summary>
        public List<long> dupBarcodeTransIdList;

        #endregion Variables

        #region CYRARELSalesMasterTransaction
        /// <summary>
        /// The order matters. The view model and designer need FMData. Screen columns are built
        /// before the menu and role settings are applied on top. The main panel must exist before
        /// Design places it in Content.
        /// </summary>
        public CYRARELSalesMasterTransaction(FusilMenuItemData fmData)
        : base(fmData)
        {
            FMData = fmData;

            //Variables Initialization
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();

            _dh = new FusilTransDesigner(this);

            //Get Screen config data
            _configData = new FTransFeaturesData();
            // GetTransactionColumns fills the new features object with this screen's columns.
            // ApplyConfiguration then adjusts that result for this menu item and the logged-in
            // user's role.
            _configData = new CYRARELScreenConfigData().GetTransactionColumns(fmData, this._configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);

            //Main grid creation.
            mainGridPanel = _oth.MainGridProcess(mainGrid);

            Design();
            // Screen loading waits for the Loaded event, so it runs only after the designed
            // controls have been placed on the screen.
            this.Loaded += BaseTransaction_Loaded;
        }

      

        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the current configuration, the id of the transaction being edited and the
            // view flag to the shared loading process.
            _oth.ScreenLoadingProcess(this._configData, this._configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }
        #endregion CYRARELSalesMasterTransaction

        #region Design
        /// <summary>
        /// Content is set to the panel first, then the header is laid out, then the body. The body
        /// step returns the grid that mainGrid refers to afterwards.
        /// </summary>
        private void Design()
        {
            this.Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        #endregion Design        

        #region Menu item event process

        /// <summary>
        /// The base class calls this for grid menu clicks. The result is the deleted row's details,
        /// or null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Handles grid context menu items by their header text. Delete removes the row,
        /// recalculates the bill and returns the removed row's details. Modify hands the row to the
        /// designer. Any other item, a sender that isn't a menu item, or a null sender returns
        /// null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            CustomMenuItem cmenuitem = sender as CustomMenuItem;
            if (sender != null)
            {
                if (cmenuitem != null)
                {

                    if (cmenuitem.Header.Equals("Delete"))
                    {
                        FTransDynamicData details = _dh.RowDeleteProcess(cmenuitem, _configData, this);
                        // Totals are rebuilt from body tab B1 as soon as the row is gone, in the
                        // same order used across this class: first the value before roundoff, then
                        // bill value and balance.
                        BFD bfd = _fdh.GetBFD(((FTabs)FTabs.B1).ToString(), _configData);
                        _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                        if (dupBarcodeTransIdList != null)
                        {
                            if (details != null)
                            {
                                object obj = details.GetTValue("DBTransId");
                                if (obj != null)
                                {
                                    long objId = 0;
                                    // If DBTransId does not parse, objId stays 0 and Remove looks
                                    // for a 0 entry. For example, DBTransId "42" removes 42 from
                                    // the list. List.Remove drops only the first match, so a
                                    // duplicated id leaves one copy behind.
                                    long.TryParse(obj.ToString(), out objId);
                                    dupBarcodeTransIdList.Remove(objId);
                                }
                            }
                        }

                        return details;

                    }
                    else if (cmenuitem.Header.Equals("Modify"))
                    {
                        FTransDynamicData frowdata = _dh.RowModifyProcess(cmenuitem, _configData, this);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Menu item data for this screen, set again in the constructor. Nearly every action reads
        /// it for ids, lock days and flags.
        /// </summary>
        public override FusilMenuItemData FMData { get; set; }

        #endregion


        #region Validation

        /// <summary>
        /// Header validation runs first, and body validation runs only if the header passes; the
        /// result is true only when both pass.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();

            if (_valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_valHel.BodyValidation(_configData))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion Validation

        #region SaveTransaction
        /// <summary>
        /// Refreshes the screen only after a successful save. It returns 1 whether or not the save
        /// went through.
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
        /// Pending row edits in every body tab are committed first, so validation and the query see
        /// the latest cell values. Nothing is saved unless FMData.UserTransaction is true and
        /// validation passes. An empty status from the database helper counts as success and shows
        /// the after-save message; any other text shows a generic error and returns false.
        /// </summary>
        public bool SaveProcess()
        {
            RowEditEndingProcessBeforeSave();
            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string Status = SavingTransaction();
                    if (string.IsNullOrEmpty(Status))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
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
        /// Null sender and event arguments are passed, so the designer's row-edit-ending logic runs
        /// for each body tab without a real grid event.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }



        /// <summary>
        /// Builds the combined query from the configuration and the screen features, runs it, and
        /// returns the helper's status text. SaveProcess treats an empty status as success.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder sb = new StringBuilder();

            string commonqueries = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);
            sb.AppendLine(commonqueries);

            string _oStatus = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

            return _oStatus;
        }

        /// <summary>
        /// Resets the view model's id and voucher number to 0 and the series to empty, then clears
        /// the header and body for the next entry. Print and reprint call it after printing.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = string.Empty;

            _fdh.HeaderClearProcess(this._configData);
            _fdh.BodyClearProcess(_configData);
        }

        #endregion SaveTransaction

        #region EditTransaction

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        #endregion EditTransaction

        #region Update

        /// <summary>
        /// Refreshes only after a successful update and always returns 0.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }

        private bool UpdateProcess()
        {
            // Runs only when an edit transaction id greater than zero is loaded. For example, a
            // new entry with id 0 returns false without validating. The update query is built for
            // that id, and its status is read the same way as in SavingTransaction, where empty
            // means success.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    FusilTransEditProcess _e = new FusilTransEditProcess();
                    string commonqueries = _e.FPrepareUpdateQuery(_configData, this._configData._editTransDetails._EditTransId, _configData.screenFunctionalityList, FMData);
                    string _oStatus = new GetDataBaseResultHelper().ExecuteQueryFromDB(commonqueries);
                    if (string.IsNullOrEmpty(_oStatus))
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

        #endregion Update

        #region Update And Print

        /// <summary>
        /// Prints in Print mode only if the update succeeded, then refreshes.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess _print = new FusilTransPrintProcess();
                _print.PrintTransactionProcess(FMData, _configData, (int)RePrintorPrint.Print);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion Update And Print

        #region Print

        /// <summary>
        /// Opens print design for this screen in transaction mode, using the current configuration.
        /// </summary>
        public override void PrintDesignTransaction()
        {
            FusilTransPrintProcess _print = new FusilTransPrintProcess();
            _print.PrintDesignProcess(this, FMData, FusilPrintMode.Transaction, _configData);
        }
        /// <summary>
        /// Saves first. Printing happens only if the save succeeded and the view model's id, series
        /// and voucher number pass the pre-print check; the screen is cleared after printing.
        /// Returns true in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    FusilTransPrintProcess _print = new FusilTransPrintProcess();
                    _print.PrintTransactionProcess(FMData, _configData, (int)RePrintorPrint.Print);
                    TransClearProcess();
                }

            }
            return true;
        }
        #endregion Print

        #region Reprint

        /// <summary>
        /// The reprint process picks a transaction and returns its id. Only an id above zero is
        /// printed in Reprint mode and then cleared from the screen. Returns true in every case.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long _editTransId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (_editTransId > 0)
            {
                FusilTransPrintProcess _print = new FusilTransPrintProcess();
                _print.PrintTransactionProcess(FMData, _configData, (int)RePrintorPrint.Reprint);
                TransClearProcess();
            }
            return true;
        }
        #endregion Reprint

        #region Cancel
        /// <summary>
        /// Returns 1 without touching any data.
        /// </summary>
        public override int CancelTransaction()
        {
            return 1;
        }
        #endregion Cancel

        #region Delete

        /// <summary>
        /// Returns 0 whatever the delete process returned.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete window fills _viewModel._transId through the out argument, using the header's
        /// TransDate. A positive id builds the stock update query for that transaction and passes
        /// it, together with the chosen voucher series and number, to the shared delete mechanism,
        /// whose result is returned. With no id selected it returns 0.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] _tableNames = null;
            FTransDeleteHelper _dp = new FTransDeleteHelper();
            V2DeleteTransWindow _dw = _dp.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.TransDate.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                string sequenceQuery = new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                return _dp.DeleteMechanism(this, _tableNames, _configData, _viewModel._transId, _dw.VoucherSeries, _dw.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.TransDate.ToString()).ToString(), screenFunctionalityList, sequenceQuery, showWindow);
            }
            return 0;
        }

        #endregion Delete

        #region View
        public override void ViewTransaction(bool showWindow)
        {
            // The view process is disposed at the end of the using block, before the base view
            // handling runs.
            using (FusilTransViewProcess view = new FusilTransViewProcess(this))
            {
                long _transId = view.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }
        #endregion View

        #region Others

        #region ManualVoucherTransaction
        /// <summary>
        /// The manual voucher dialog writes the series, number and manual voucher values straight
        /// into the view model through out parameters.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        #endregion ManualVoucherTransaction

        #region ConfigureTransaction
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, _configData, this);
            return true;
        }
        #endregion ConfigureTransaction

        #region GettingTransactionDate        
        /// <summary>
        /// Returns the header TransDate along with FMData.LockDays. Convert.ToDateTime turns a null
        /// value into DateTime.MinValue and throws FormatException on text it cannot parse.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.TransDate.ToString()));
        }
        #endregion GettingTransactionDate       

        #region DatePicker Selected Date Changed   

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

        #endregion DatePicker Selected Date Changed

        #region Validation
        /// <summary>
        /// Recalculates after a field loses focus. Header fields, whose address starts with H,
        /// mostly recompute every row of body tab B1 and then the bill. Body fields, whose address
        /// starts with B, recompute only the edited row and then the bill. The base handler runs
        /// afterwards in every case, including when columnData is null.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowdata)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Date":
                            // A date change recomputes every row before the totals are summed.
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;

                        // A price list change also reruns the header line calculation, with the
                        // same first three flags as the all-rows call.
                        case "PriceListId":
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;

                        case "TaxClassId":
                            // Differs from the PriceListId case only in passing false as the first
                            // flag to both calculations.
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;

                        case "DiscStructure":
                            // Discount structure is the only header case that sets the last flag
                            // of the all-rows call to true.
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, _configData._headerData, true, true, false, true);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;

                        // The header product and the header quantity, rate and discount fields
                        // recompute only the header line, not the body or the bill. A product
                        // change passes true for all three flags; the other fields set only the
                        // second flag.
                        case "HProduct":
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;

                        case "HQty":
                        case "HRate":
                        case "HDiscRate":
                        case "HDisc":
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            break;

                        case "CashAmt":
                        case "CardAmt":
                            // Cash and card amounts only recompute the refund from the header
                            // data.
                            _cyrarelCalHelper.CalculateRefund(_configData._headerData);
                            break;

                        case "ProductAlias":
                            // The alias is resolved first, so the header calculation works on the
                            // product the alias points to.
                            _fdh.ProductAliasProcess(_configData);
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;

                        case "RoundoffTypeId":
                            // A roundoff type change needs both total steps, while editing
                            // BVBfrRoundoff itself needs only the final bill value and balance.
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        
                        case "BVBfrRoundoff":
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;                        
                    }
                }

                else if (columnData != null && columnData.Address.StartsWith("B"))
                {
                    // Here the BFD is looked up by the column's own address, not fixed to B1.
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if (rowdata != null)
                        switch (columnData.ColumnName)
                        {
                            // Quantity and rate pass true as the last flag, while the discount
                            // cases pass false.
                            case "Qty":
                            case "Rate":
                                _cyrarelCalHelper.CYRARELCalculations(rowdata, _configData._headerData, false, true, false, true);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                break;

                            case "DiscRate":
                                decimal _discRate = rowdata.GetDecimalTValue(FColumnNames.DiscRate.ToString());
                                // A zero discount rate also sets Disc to zero before
                                // recalculating. For example, rate 0 with Disc 25 becomes Disc 0,
                                // so the old amount does not stay on the row.
                                if (_discRate.Equals(0))
                                {
                                    rowdata.AssignKeyValue(FColumnNames.Disc.ToString(), (decimal)0);
                                }
                                _cyrarelCalHelper.CYRARELCalculations(rowdata, _configData._headerData, false, true, false, false);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                break;


                            case "Disc":
                                CYRARELTransHelper _tr = new CYRARELTransHelper();
                                // An entered discount amount is turned into the matching rate from
                                // Disc and Rate and stored in DiscRate, so both discount fields
                                // agree before the row is recalculated.
                                decimal disc = _tr.RSPDiscRateCalculation(rowdata.GetDecimalTValue(FCols.Disc.ToString()), rowdata.GetDecimalTValue(FCols.Rate.ToString()));
                                rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), disc);
                                _cyrarelCalHelper.CYRARELCalculations(rowdata, _configData._headerData, false, true, false, false);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                break;

                            case "GMD":
                                // GMD has its own row calculation, which runs before the bill
                                // totals.
                                _cyrarelCalHelper.CalculateAfterGMDValues(rowdata, _configData._headerData);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                        }
                }
            }

            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }
        #endregion Validation


        #region Button Process

        /// <summary>
        /// Handles header buttons by column name. The B1 tab is looked up on every call, even for
        /// buttons that don't use it. The base handler always runs afterwards, with the header
        /// data.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = new FusilDesignerHelper().GetBFD((FTabs.B1).ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {

                        case "Add":
                            FTransDynamicData rowap = AddButtonClickProcess();
                            // Add and OutAdd recompute the bill even when no row came back. The
                            // header entry section at H16 is cleared only when a row was added, so
                            // rejected input stays on screen.
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            if (rowap != null)
                            {
                                new FusilDesignerHelper().HeaderClearProcessByAddress(_configData, FTabs.H16.ToString());
                            }
                            break;

                        case "OutAdd":
                            FTransDynamicData outrowap = OutAddButtonClickProcess();
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            if (outrowap != null)
                            {
                                new FusilDesignerHelper().HeaderClearProcessByAddress(_configData, FTabs.H16.ToString());
                            }
                            break;

                        case "PC":
                            // Opens party creation, bound to the PartyId header field.
                            new FusilDesignerOthersHelper().PartyCreationProcess(_configData, FCols.PartyId.ToString());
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

                        case "Pay":
                            PaymentsProcess();
                            break;

                        case "SP":
                            BtnSearchPanel();
                            break;

                        case "AS":
                            BtnAdhocStockProcess();
                            break;

                        case "DiscPersFill":
                            // DiscPersFill and DiscAmountFill apply a header discount to every
                            // body row; see the two fill methods below.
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
        #endregion Button Process


        #region CheckBox/RadioButton Process
        /// <summary>
        /// Only header check boxes are handled. Other addresses and other column names return 0
        /// without recalculating.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            // Inclusive recomputes the header line first, then all rows, then the
                            // bill; the second flag is set in both calculation calls.
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;

                        case "AmountReturn":
                            // When AmountReturn is checked, GrandTotal is set to 0 before the
                            // balance is recalculated. Unchecking it leaves GrandTotal as it was
                            // and only recalculates.
                            if (_configData._headerData.GetBooleanTValue(CYRARELColNames.AmountReturn.ToString())) _configData._headerData.AssignKeyValue(FCols.GrandTotal.ToString(), (decimal)0);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                }
            }

            return 0;
        }

        #endregion CheckBox/RadioButton Process

        #region TextBox Process

        /// <summary>
        /// Enter in the header barcode field adds the scanned item to the body. Bill value and
        /// balance are recalculated on every key press that reaches this handler, not only on
        /// Enter, and the base handler runs last.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (columnData.ColumnName.Equals(FCols.HBarcode.ToString()))
                {
                    BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                    string serialno = _configData._headerData.GetStringTValue(FCols.HBarcode.ToString());
                    // With an empty barcode, Enter does nothing beyond the shared balance update.
                    if (!string.IsNullOrEmpty(serialno))
                    {
                        SIBarcodeAddingProcess _ba = new SIBarcodeAddingProcess();
                        // The item is looked up with the Search query name and this screen's
                        // scheme types.
                        _ba.BarcodeAddingProcess(columnData, _configData, FMData.MenuItemId,CYRARELQueriesEnum.Search.ToString(),new CYRARELSchemesTypes());
                        // The barcode field is cleared so the next scan starts from an empty
                        // field.
                        rowData.AssignKeyValue(FCols.HBarcode.ToString(), string.Empty);
                        _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        // After the row is added, the bill value is recomputed and the cash and
                        // card amounts are assigned, before the balance below.
                        _cyrarelCalHelper.CalculateBV(_configData);
                        _cyrarelCalHelper.AssignCashCardValues(_configData);
                    }
                }
            }
            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        #endregion TextBox Process

        #region Others Function
        //Top Line
        private FTransDynamicData OutAddButtonClickProcess()
        {
            // OutAdd uses the overload that takes only the header data and the configuration.
            return new RGFSIAddProcess()
                .AddButtonClickProcess(_configData._headerData, _configData);
        }

        //Top Line
        private FTransDynamicData AddButtonClickProcess()
        {
            // Add passes a new empty list as the second argument, unlike OutAdd.
            return new RGFSIAddProcess()
                .AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), _configData);
        }

        private void ChargesDeductionsProcess()
        {
            // The charges and deductions control is created with the header data, the value 2 and
            // the edit details. Totals are recomputed inside the using block, before the control
            // is disposed.
            using (new FChargesDeductionsUC(_configData._headerData, 2, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        private void PaymentsProcess()
        {
            // Same pattern as ChargesDeductionsProcess, using the payments control; totals are
            // recomputed before the control is disposed.
            using (new FInfinityPayments(_configData._headerData, 2, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        /// <summary>
        /// Copies the header DiscPercAll into the DiscRate of every B1 row and recalculates each
        /// row, then refreshes the summaries and the bill value. For example, DiscPercAll 5 with
        /// three rows gives each row DiscRate 5. DiscPercAll is reset to 0 at the end, so pressing
        /// again without entering a new value writes 0 to every row.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDataSource =_dexph.GetBodyDataSource(bfd);
            for (int i = 0; i < bodyDataSource.Count(); i++)
            {
                bodyDataSource[i].AssignKeyValue(FCols.DiscRate.ToString(), _configData._headerData.GetDecimalTValue(FCols.DiscPercAll.ToString()));
                _cyrarelCalHelper.CYRARELCalculations(bodyDataSource[i], _configData._headerData, false, true, false, false);
            }
            
            // Summaries are updated once, after the loop, rather than for each row.
            new FIDevExpHelper().UpdateBodySummaryData(bfd);
            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _cyrarelCalHelper.CalculateBV(_configData);
            _configData._headerData.AssignKeyValue(FCols.DiscPercAll.ToString(), (decimal)0);
        }

        /// <summary>
        /// Copies DiscAmtAll into each row's Disc as an amount per row and sets DiscRate to zero.
        /// For example, DiscAmtAll 10 with three rows gives each row Disc 10, which is 30 in all.
        /// DiscAmtAll is reset to 0 afterwards.
        /// </summary>
        private void DiscAmountFillButtonProcess()
        {
            BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd);
            for (int i = 0; i < bodyDataSource.Count(); i++)
            {
                bodyDataSource[i].AssignKeyValue(FCols.Disc.ToString(), _configData._headerData.GetDecimalTValue(FCols.DiscAmtAll.ToString()));
                bodyDataSource[i].AssignKeyValue(FCols.DiscRate.ToString(), (decimal)0);
                _cyrarelCalHelper.CYRARELCalculations(bodyDataSource[i], _configData._headerData, false, true, false, false);
            }

            new FIDevExpHelper().UpdateBodySummaryData(bfd);
            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _cyrarelCalHelper.CalculateBV(_configData);
            _configData._headerData.AssignKeyValue(FCols.DiscAmtAll.ToString(), (decimal)0);
        }


        private void BtnCustomerSearch()
        {
            // Opens customer search bound to the header data; the empty using block only creates
            // and disposes it.
            using (new FCustomerSearch(_configData._headerData))
            {
            }
        }

        private void BtnCustomerCreation()
        {
            // Opens customer creation bound to the header data; the empty using block only creates
            // and disposes it.
            using (new FCustomerCreation(_configData._headerData))
            {
            }
        }

        /// <summary>
        /// Needs a Bin whose Id is above zero. After OK, each selected row of the search panel's B1
        /// tab with closing stock above zero is added to this screen's body, and the bill is
        /// recomputed after each one. A selected row with zero or negative stock shows a message
        /// for that row and is skipped.
        /// </summary>
        private void BtnSearchPanel()
        {
            CommonMstData _cmdata = _configData._headerData.GetCMDTValue(FCols.Bin.ToString());
            if (_cmdata.Id > 0)
            {
                using (CYRARELSearchPanelUC sp = new CYRARELSearchPanelUC(_cmdata, FMData.MenuItemId, _configData._headerData.GetDateTimeTValue(FCols.TransDate.ToString())))
                {
                    if (sp.cwin.OKClicked)
                    {
                        // This BFD comes from the search panel's own configuration, not from this
                        // screen's.
                        BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), sp._configData);
                        List<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
                        for (int i = 0; i < bodyDataSource.Count; i++)
                        {
                            bool _select = bodyDataSource[i].GetBooleanTValue(CYRARELColNames.Select.ToString());
                            if (_select)
                            {
                                if (bodyDataSource[i].GetDecimalTValue(FCols.ClosingStock.ToString()) > 0)
                                {
                                    sp.AddAllProductsToBody(bodyDataSource[i], _configData);
                                    BFD _bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                                    _cyrarelCalHelper.CalculateBVBfrRoundoff(_bfd, _configData);
                                    _cyrarelCalHelper.CalculateBV(_configData);
                                }
                                else
                                {
                                    new CustomMessageBox(MessageType.OkOnly, "Qty should be greaterthan zero.").ShowDialog();
                                }
                            }
                        }
                    }
                }
            }
            else
                new CustomMessageBox(MessageType.OkOnly, "Please select the Bin.").ShowDialog();
        }

        /// <summary>
        /// Keeps the open adhoc stock control, so the OK handler can read its header data.
        /// </summary>
        CYRARELAdhocStockUC asuc;
        /// <summary>
        /// Needs a Bin whose Id is above zero. The control is stored in asuc and the OK handler is
        /// attached before ShowDialog, so an OK click during the dialog reaches the handler.
        /// </summary>
        private void BtnAdhocStockProcess()
        {
            CommonMstData _cmdata = _configData._headerData.GetCMDTValue(FCols.Bin.ToString());
            if (_cmdata.Id > 0)
            {
                using (CYRARELAdhocStockUC ascui = new CYRARELAdhocStockUC())
                {
                    asuc = ascui;
                    ascui.cwin._ButtonOkClickEvent += ascwin__ButtonOkClickEvent;
                    ascui.cwin.ShowDialog();
                }
            }
            else
                new CustomMessageBox(MessageType.OkOnly, "Bin shoud not be empty.").ShowDialog();
        }

        /// <summary>
        /// Builds one new body row from the adhoc dialog's header values. It starts from B1's
        /// default row dictionary and copies only the keys the row already has. Category is also
        /// stored as CategoryName, and ItemBarcode as Serial. The row is then calculated and added
        /// to B1, the bill is recomputed and the dialog closes. If the dialog's header data is
        /// null, the dialog stays open.
        /// </summary>
        void ascwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (asuc != null)
            {
                BFD _bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                List<FTransDynamicData> bodyData = _dexph.GetBodyDataSource(_bfd).ToList();
                if (asuc._configData._headerData != null)
                {
                    BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
                    FTransDynamicData rowData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(_bfd)));
                    for (int i = 0; i < asuc._configData._headerData._MyDict.Count; i++)
                    {
                        string key = asuc._configData._headerData._MyDict.ElementAt(i).Key;
                        if (rowData._MyDict.ContainsKey(key))
                            rowData.AssignKeyValue(key, asuc._configData._headerData.GetTValue(key));
                        if (key.Equals(FCols.Category.ToString()))
                        {
                            rowData.AddMemberToDict(FCols.CategoryName.ToString(), FDataTypes.STR.ToString(), asuc._configData._headerData.GetTValue(key));
                        }
                        if (key.Equals(FCols.ItemBarcode.ToString()))
                        {
                            rowData.AddMemberToDict(FCols.Serial.ToString(), FDataTypes.STR.ToString(), asuc._configData._headerData.GetTValue(key));
                        }
                    }

                    // A non-empty Barcode becomes a CategoryItems list with one entry, whose Name
                    // is the barcode. For example, barcode "X1" gives one entry named "X1".
                    if (!string.IsNullOrEmpty(rowData.GetStringTValue(FCols.Barcode.ToString())))
                    {
                        List<CommonMstData> cmds = new List<CommonMstData>();
                        CommonMstData cmd = new CommonMstData();
                        cmd.Name = rowData.GetStringTValue(FCols.Barcode.ToString());
                        cmds.Add(cmd);
                        rowData.AddMemberToDict(FCols.CategoryItems.ToString(), FDataTypes.LIST.ToString(), cmds);
                    }

                    new CYRARELCalculationHelper().CYRARELCalculations(rowData, _configData._headerData, false, true, true, false);
                    _dexph.AddItemsToSource(bfd, rowData);
                    _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                    _cyrarelCalHelper.CalculateBV(_configData);
                    asuc.cwin.Close();
                }
            }
        }
        #endregion Others Function

        #endregion Others

        #region Configure - Column Names - Width

        /// <summary>
        /// Config and restore both build the columns into a new features object, so both return the
        /// same freshly built column list whatever the current settings are.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new CYRARELScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new CYRARELScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }

        /// <summary>
        /// Column data for another menu item's sub window, built in multi-column report mode.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new CYRARELScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(), this, (int)ReportColsCount.Multi);
        }
        #endregion Configure - Column Names - Width

        #region Body Fillings, Summaries and Bill Value

        /// <summary>
        /// A Delivery transaction type turns the edit flag on. Any other type, including null,
        /// leaves it false.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            bool _editClicked = false;
            if (TypeOfInterface.Delivery.ToString().Equals(transactionType))
                _editClicked = true;

            BodyRowValuesCalculationProcess(bfd, rowData, transId, tabId, _editClicked, btnConfigData, transactionType);
        }

        /// <summary>
        /// On the Transaction tab, a row with a transaction type is calculated with the second flag
        /// false, and a row without one with it true; both then go on to BodyValuesFillingProcess.
        /// The ChDedTaxes ledger tab only recalculates charges, deductions and taxes. Any other tab
        /// id does nothing.
        /// </summary>
        private void BodyRowValuesCalculationProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked, FTransFeaturesData btnConfigData, string transactionType)
        {
            if (tabId == (int)AdjustmentTabIds.Transaction)
            {
                if (!string.IsNullOrEmpty(transactionType))
                {
                    _cyrarelCalHelper.CYRARELCalculations(rowData, _configData._headerData, false, false, true, false);
                }
                else
                {
                    _cyrarelCalHelper.CYRARELCalculations(rowData, _configData._headerData, false, true, true, false);
                }
                BodyValuesFillingProcess(bfd, rowData, transId, tabId, editClicked, transactionType);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.ChDedTaxes))
            {
                FusilTransHelper _tr = new FusilTransHelper();
                _tr.CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        public void BodyValuesFillingProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked, string transactionType)
        {
            long _id = rowData.GetLongTValue(FCols.TransId.ToString());
            // Only B1 rows get product properties and barcodes; other addresses are ignored.
            switch (bfd.address)
            {
                case "B1":
                    int _batch = 0;
                    // The batch value is the row Id when that is positive, otherwise the
                    // ProductId. For example, Id 0 with ProductId 57 gives 57.
                    if (rowData.GetIntTValue(FCols.Id.ToString()) > 0)
                    {
                        _batch = rowData.GetIntTValue(FCols.Id.ToString());
                    }
                    else
                        _batch = rowData.GetIntTValue(FCols.ProductId.ToString());
                    new FusilTransHelper().SetProductProperties(rowData, FCols.CategoryName.ToString());

                    // Barcodes are assigned using the Id of the header Bin.
                    _cyrarelCalHelper.AssignCYRARELBarcodes(transId, _batch, rowData, tabId, _id, FCols.Barcode.ToString(), editClicked, _configData._headerData.GetCMDTValue(FCols.Bin.ToString()).Id, transactionType);
                    break;
            }
        }

        /// <summary>
        /// A non-empty interface type uses the edit-mode calculation; otherwise the three-step
        /// recalculation runs. The base calculation runs after either branch.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _cyrarelCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);                
            }
            else
            {
                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _cyrarelCalHelper.CalculateBV(_configData);
                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
            }

            base.BillValueCalculation(bfd, typeOfInterface);
        }
        #endregion Body Fillings, Summaries and Bill Value

        #region Import

        /// <summary>
        /// Prepares the import columns for this menu item from the current configuration.
        /// </summary>
        public override int ImportColumns()
        {
            FusilImportProcess _ip = new FusilImportProcess();
            _ip.ImportColumnsProcess(FMData, _configData);
            return 0;
        }


        /// <summary>
        /// Browse and import runs first; then the base handler's result is returned.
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
        /// Loads body master data for all tabs using the import features that
        /// BrowseAndImportProcess stored, so that step must have run first. Each B1 row's
        /// comma-separated Barcode is turned into a CategoryItems list before the row is calculated
        /// and its body functions applied. The grid is then bound again to the updated source.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD bfd = _fdh.GetBFD(((FTabs)FTabs.B1).ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyDataSource;

            FusilImportProcess _ip = new FusilImportProcess();
            _ip.GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            bodyDataSource = _dexph.GetBodyDataSource(bfd);
            for (int i = 0; i < bodyDataSource.Count(); i++)
            {
                string serial = bodyDataSource[i].GetStringTValue(FCols.Barcode.ToString());
                if (!string.IsNullOrEmpty(serial))
                {
                    // For example, "A1,B2" gives two entries. Dynamic barcodes keep Id 0 and the
                    // text. Static barcodes look up their BarcodeId and keep only the ones found,
                    // so a missing barcode is dropped. With any other barcode type the list stays
                    // empty but is still attached to the row.
                    string[] cats = serial.Split(',');
                    if (cats != null && cats.Count() > 0)
                    {
                        string barcodeType = new CYRARELMenuHelper().GetTransBarcodeTypes(FMData);
                        List<CommonMstData> cmds = new List<CommonMstData>();
                        for (int c = 0; c < cats.Count(); c++)
                        {
                            if (barcodeType.Equals(TransBarcodeTypes.Dynamic.ToString()))
                            {
                                cmds.Add(new CommonMstData(0, cats[c]));
                            }
                            else if (barcodeType.Equals(TransBarcodeTypes.Static.ToString()))
                            {
                                // Any single quote inside the barcode is doubled, so the value
                                // stays one SQL string literal.
                                string _query = @"Select BarcodeId " + @" from dbo.FBarcodeMst where barcode = '" + cats[c].Replace("'", "''") + @"'";
                                string id = new GetDataBaseResultHelper().GetResultFromDB(_query);
                                if (!string.IsNullOrEmpty(id))
                                {
                                    // Convert.ToInt32 throws if the returned text is not a whole
                                    // number.
                                    cmds.Add(new CommonMstData(Convert.ToInt32(id), cats[c]));
                                }
                            }
                        }

                        bodyDataSource[i].AddMemberToDict(FCols.CategoryItems.ToString(), FDataTypes.LIST.ToString(), cmds);
                    }
                }
                _cyrarelCalHelper.CYRARELCalculations(bodyDataSource[i], _configData._headerData, false, true, true, false);
                AllBodyFunctionsCalculations(bodyDataSource[i], bfd.bodyColsList, string.Empty);
            }

            _dexph.AssignItemSourceToDataGrid(bfd, bodyDataSource);
        }

        /// <summary>
        /// Needs import header columns for this menu item; otherwise it shows a message. It
        /// rebuilds the configuration with the import columns and imports the file. Here a
        /// non-empty status means data was read, and only then is the screen redesigned and the
        /// body grid bound to the imported table. The window is closed on every path.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            FusilImportProcess _ip = new FusilImportProcess();
            string _status;
            ImportFeaturesData ifd = new FusilImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                this._configData = _ip.TransactionImportColumnsPreparation(ifd, new CYRARELScreenConfigData().GetTransactionColumns(FMData, this._configData, this), this);
                _status = _ip.TransBrowseAndImportProcess(FMData, this._configData, ifd);
                if (!string.IsNullOrEmpty(_status))
                {
                    ImportDesignProcess();
                    // _ifd is stored after ImportDesignProcess because that call replaces
                    // _viewModel; stored earlier, it would be lost with the old instance.
                    _viewModel._ifd = ifd;

                    BFD bfd = _fdh.GetBFD(((FTabs)FTabs.B1).ToString(), _configData);
                    ((ItemsControl)bfd.dgBody).ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.OkOnly, "Import Columns Not found.").ShowDialog();

            win.Close();
        }

        /// <summary>
        /// Recreates the validation helper, view model, grid and designer, then redesigns the
        /// screen with the current configuration. The old view model's id and voucher values are
        /// dropped.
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

        public override int ImportSaveTransaction()
        {
            // Saves the imported data using the import features kept from browsing.
            new FusilImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }

        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            // Totals are recomputed from the B1 tab held in the configuration, in the usual two
            // steps.
            BFD bfd = _fdh.GetBFD((FTabs.B1).ToString(), _configData);
            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
            return 0;
        }
        #endregion Import        
    }
}

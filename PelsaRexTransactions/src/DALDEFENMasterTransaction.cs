/*
 * Runs one transaction screen: it builds its column and feature configuration, lays out the header
 * and body grids, and answers the base class's event hooks for focus loss, buttons, check boxes,
 * key presses, menus, save, edit, print, delete and import. Most handlers send the header edit or
 * body row edit to the calculation helper and then rebuild the totals with CalculateBVBfrRoundoff,
 * CalculateBV and AssignCashCardValues, in that order. Every handler works on the shared
 * _configData, on _viewModel for transaction and voucher identity, and on the _fdh and _dexph
 * helpers that find tabs and read their rows. Save and update turn the screen into one query
 * string, and an empty result from the database helper counts as success.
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
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using FBuyBack = ZendaVan.FusilDesigner.FBuyBack;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Members used here but not declared here, such as _configData, _fdh and viewClicked, come
    /// from LandevelBaseTrans. Each event override ends by calling the base handler and returns
    /// what the base handler returns.
    /// </summary>
    public class DALDEFENMasterTransaction : LandevelBaseTrans
    {
        /// <summary>
        /// Header and body validator used by ValidTransaction. ImportDesignProcess creates a new
        /// one.
        /// </summary>
        LandevelTransValidationHelper _valHel;

        /// <summary>
        /// mainGrid is the body grid the designer fills. mainGridPanel is the panel that
        /// MainGridProcess wraps around it, and Design makes that panel the control's Content.
        /// </summary>
        public CustomGrid mainGrid, mainGridPanel;
        /// <summary>
        /// Calculation helper behind nearly every handler. Its usual closing sequence is
        /// CalculateBVBfrRoundoff on a tab, then CalculateBV, then AssignCashCardValues, each on
        /// the whole _configData.
        /// </summary>
        DALDEFENCalculationHelper _daldefenCalHelper;
        /// <summary>
        /// Supplies the main grid wrapper and the screen-loading step run on Loaded.
        /// </summary>
        public LandevelTransProcess _oth;

        /// <summary>
        /// Layout designer: builds the header and body, and handles row delete, row modify and the
        /// row-edit-ending step.
        /// </summary>
        LandevelTransDesigner _dh;


        /// <summary>
        /// Holds the current transaction id, voucher number and series, manual voucher values and
        /// the import data _ifd. Delete, manual voucher and TransClearProcess write these fields
        /// directly. ImportDesignProcess replaces the whole object.
        /// </summary>
        internal FTransViewModel _viewModel;


        /// <summary>
        /// Reads and writes the row sources, summaries and column visibility of body tabs.
        /// </summary>
        public FIDevExpHelper _dexph;
        /// <summary>
        /// Order matters here. Configuration is built first, because Design reads _configData. The
        /// panel is made before Design, because Design sets Content to it. The actual loading of
        /// data waits for the Loaded event.
        /// </summary>
        public DALDEFENMasterTransaction(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            _configData = new FTransFeaturesData();

            // Seeds the screen's own column definitions into the empty features object created
            // just above.
            _configData = new DALDEFENScreenConfigData().GetTransactionColumns(fmData, this._configData, this);
            // Then applies the stored configuration for this menu item and the logged-in user's
            // role on top, so role settings override the screen defaults.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, this._configData);

            mainGridPanel = this._oth.MainGridProcess(mainGrid);

            this.Design();

            // Loading waits until the control is loaded rather than running inside the
            // constructor.
            this.Loaded += BaseTransaction_Loaded;
        }
        /// <summary>
        /// Passes the edit transaction id and viewClicked so the loading process can open an
        /// existing transaction as well as a new one. It is virtual so derived screens can change
        /// the loading.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            this._oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }
        /// <summary>
        /// Sets the content first, then builds the header, then builds the body. The body step
        /// returns the grid that replaces mainGrid.
        /// </summary>
        private void Design()
        {
            this.Content = mainGridPanel;
            this._dh.GetHeaderDesignProcess(_configData, mainGrid);
            this.mainGrid = this._dh.BodyDesignProcess(_configData, mainGrid);
        }
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }


        /// <summary>
        /// Handles only context-menu items whose Header equals "Delete" or "Modify" exactly. A
        /// delete returns the removed row. A modify, any other header, or a null or
        /// non-CustomMenuItem sender returns null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cMenu = sender as CustomMenuItem;
                if (cMenu != null)
                {
                    if (cMenu.Header.Equals("Delete"))
                    {
                        // The designer removes the row from its own tab and hands it back. Linked
                        // rows on other tabs are removed next.
                        FTransDynamicData deletedRow = _dh.RowDeleteProcess(cMenu, _configData, this);

                        RowDeleteProcess(deletedRow);
                        // Totals are recomputed on the tab named by the menu item's address, the
                        // tab the row was deleted from.
                        BFD bfd = _fdh.GetBFD(cMenu.address, _configData);
                        _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _daldefenCalHelper.CalculateBV(_configData);

                        _daldefenCalHelper.AssignCashCardValues(_configData);
                        return deletedRow;
                    }
                    else if (cMenu.Header.Equals("Modify"))
                    {
                        FTransDynamicData retData = this._dh.RowModifyProcess(cMenu, _configData, this);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes every B2 row whose SM Id equals the deleted row's SM Id, and records each one as
        /// deleted on the B2 tab before removing it. Example: if B2 holds three rows with SM Id 7
        /// and one with Id 9, and the deleted row has Id 7, three rows are recorded and removed and
        /// one row stays. A null deletedRow does nothing.
        /// </summary>
        private void RowDeleteProcess(FTransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                int intDeletedRow = deletedRow.GetIntTValue(FCols.R.ToString());

                BFD bfd = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
                ObservableCollection<FTransDynamicData> dexBodySource = _dexph.GetBodyDataSource(bfd);

                if (dexBodySource.Count() > 0)
                {
                    // The matches are copied with ToList first, so removing items from
                    // dexBodySource inside the loop does not disturb the query.
                    List<FTransDynamicData> deletedRowsList = dexBodySource.Where(x => x.GetCMDTValue(FCols.SM.ToString()).Id.Equals(deletedRow.GetCMDTValue(FCols.SM.ToString()).Id)).ToList();
                    if (deletedRowsList != null && deletedRowsList.Count() > 0)
                    {
                        for (int i = 0; i < deletedRowsList.Count(); i++)
                        {
                            new FIDevExpHelper().AddDeletedRowsListToBfd(bfd, deletedRowsList[i]);
                            dexBodySource.Remove(deletedRowsList[i]);
                        }
                    }
                }
            }
        }

        #region Save

        public override LandevelMenuItemData FMData { get; set; }
        /// <summary>
        /// Returns true only when header validation and then body validation both pass. Body
        /// validation does not run if the header fails. The call to base runs first, but its return
        /// value does not decide the result.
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
        /// <summary>
        /// Clears the screen only after a successful save. Returns 1 whether or not the save
        /// succeeded.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }
        /// <summary>
        /// Pending row edits are flushed first. Validation and saving then run only when
        /// FMData.UserTransaction is set. Returns false if the screen is not a user transaction, if
        /// validation fails, or if the save returns a non-empty string, in which case the user also
        /// sees a message.
        /// </summary>
        public bool SaveProcess()
        {

            // Runs the row-edit-ending step on every tab, so validation and the query read rows as
            // they are after a finished edit.
            RowEditEndingProcessBeforeSave();
            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string str = SavingTransaction();
                    if (string.IsNullOrEmpty(str))
                    {
                        // The success message comes from the view model and uses the current
                        // configuration and menu data.
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(MessageType.Information, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < this._configData.BfdList.Count; i++)
            {
                this._dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }


        /// <summary>
        /// Builds the whole transaction as one query from the view model and runs it. The returned
        /// string is empty on success. Callers treat any other value as failure.
        /// </summary>
        public override string SavingTransaction()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string strHeader = _viewModel.GetFTransCommonQuery(this._configData, FMData,
                this._configData.screenFunctionalityList);
            sb.AppendLine(strHeader);
            return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
        }
        /// <summary>
        /// Resets the view model's transaction id, voucher number and voucher series, then clears
        /// the header before the body. It is virtual so derived screens can clear more.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = string.Empty;
            this._fdh.HeaderClearProcess(this._configData);
            this._fdh.BodyClearProcess(this._configData);
        }
        #endregion

        #region  Edit
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }
        /// <summary>
        /// Refreshes the screen only after a successful update. Always returns 0.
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
        /// Applies only to a loaded transaction, where the edit id is greater than 0. A new
        /// transaction, with id 0, goes through SaveProcess instead. Unlike SaveProcess, this path
        /// neither flushes row edits nor checks UserTransaction before validating.
        /// </summary>
        private bool UpdateProcess()
        {

            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query is built for the edit id and the screen's functionality
                    // list. As with save, an empty result from the database helper means success.
                    string afterUpdateEditQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId,
                        _configData.screenFunctionalityList, FMData);

                    string str = new GetDataBaseResultHelper().ExecuteQueryFromDB(afterUpdateEditQuery);

                    if (string.IsNullOrEmpty(str))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(MessageType.Information, "Please check the entered values.").ShowDialog();

                }

            }

            return false;
        }
        /// <summary>
        /// Same as UpdateTransaction, but prints in mode 1 after a successful update and before the
        /// refresh, while _configData still holds the edited values.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
                fp.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion
        public override void PrintDesignTransaction()
        {
            LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
            fp.PrintDesignProcess(this, FMData, LandevelPrintMode.Printer, _configData);
        }
        /// <summary>
        /// Saves without clearing, so the printer can still read _configData. It then checks that
        /// the transaction id, series and voucher number left by the save identify a transaction,
        /// prints in mode 1, and only then clears. Always returns true.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
                    fp.PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }
        public override bool ReprintTransaction(bool showWindow)
        {

            // The reprint process chooses a transaction and returns its id. A value greater than 0
            // means a transaction was loaded into _configData.
            long iretu = new TransReprintProcess().ReprintTransactionProcess(this.FMData, this._configData, this, showWindow);

            if (iretu > 0)
            {
                LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
                // Reprints use mode 2, while first prints after save or update use mode 1.
                fp.PrintTransactionProcess(FMData, this._configData, 2);
                TransClearProcess();
            }
            return true;
        }

        public override int CancelTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Returns 0 whatever DeleteTransactionProcess reports.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }
        /// <summary>
        /// The delete helper shows its window, using the header D value as a string, and writes the
        /// chosen transaction id into _viewModel._transId. Only when that id is greater than 0 are
        /// a stock-update query and the window's voucher series and number passed to
        /// DeleteMechanism, whose result is returned. Otherwise the method returns 0.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList,
            bool showWindow)
        {
            string[] strErrList = null;

            FTransDeleteHelper trh = new FTransDeleteHelper();
            V2DeleteTransWindow deleteWin = trh.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.D.ToString()).ToString(),
                FMData, out _viewModel._transId, showWindow);


            if (_viewModel._transId > 0)
            {
                // The stock-update query is built before deletion and given to DeleteMechanism, so
                // it runs as part of the same delete.
                string posthSalesQry = new CurrentStockHelper().DALDEFENUpdateFcurrentStockQueryInDelete(_viewModel._transId);

                int delAnsId = trh.DeleteMechanism(this, strErrList, this._configData, _viewModel._transId, deleteWin.VoucherSeries,
                    deleteWin.VoucherNo, FMData, this._configData._headerData.GetStringTValue(FCols.D.ToString()).ToString(), screenFunctionalityList,
                    posthSalesQry, showWindow);

                return delAnsId;
            }
            return 0;
        }
        public override void ViewTransaction(bool showWindow)
        {
            // The view process is disposed as soon as it returns, before the base view step runs.
            using (LandevelTransViewProcess vp = new LandevelTransViewProcess(this))
            {
                long transId = vp.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }
        /// <summary>
        /// Fills the view model's manual voucher series, number and flag through out parameters.
        /// Always returns 0.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            this._fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, _configData, this);
            return true;
        }
        /// <summary>
        /// Returns the header D value converted to a DateTime, together with the menu's lock days
        /// through the out parameter.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.D.ToString()));
        }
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
        /// Header columns, whose address starts with "H", recalculate by column name. Body columns,
        /// whose address starts with "B", recalculate only when rowData is given. A null columnData
        /// skips both and goes straight to the base handler.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Date":
                            // Although the variable is named b2Bfd, the B1 tab is fetched here. A
                            // date change reruns the row calculations on every B1 row but does not
                            // rebuild the totals.
                            BFD b2Bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

                            _daldefenCalHelper.DALDEFENCalculationsForAllRows(b2Bfd, this._configData._headerData, true, true);

                            break;

                        case "PriceListId":
                            BFD b2BfdPli = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

                            // PriceListId and TaxClassId run the same chain of row, header and
                            // total steps. They differ only in the third argument, which is true
                            // here and false for TaxClassId.
                            _daldefenCalHelper.DALDEFENCalculationsForAllRows(b2BfdPli, this._configData._headerData, true, true);
                            this._daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, true, true);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(b2BfdPli, _configData);
                            _daldefenCalHelper.CalculateBV(_configData);
                            _daldefenCalHelper.AssignCashCardValues(_configData);

                            break;
                        case "TaxClassId":
                            BFD b2BfdTci = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

                            _daldefenCalHelper.DALDEFENCalculationsForAllRows(b2BfdTci, this._configData._headerData, false, true);
                            this._daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, false, true);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(b2BfdTci, _configData);
                            _daldefenCalHelper.CalculateBV(_configData);
                            _daldefenCalHelper.AssignCashCardValues(_configData);

                            break;
                        case "DiscStructure":
                            BFD b2BfdDs = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

                            _daldefenCalHelper.DALDEFENCalculationsForAllRows(b2BfdDs, this._configData._headerData, true, true);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(b2BfdDs, _configData);
                            _daldefenCalHelper.CalculateBV(_configData);
                            _daldefenCalHelper.AssignCashCardValues(_configData);

                            break;
                        case "HProduct":
                            // HProduct passes an extra true to the header calculation, as
                            // ProductAlias does below. The quantity, rate and discount columns do
                            // not.
                            this._daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;
                        case "HQty":
                        case "HRate":
                        case "HDiscRate":
                            this._daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, false, true);
                            break;
                        case "HDisc":
                            // A header HDisc entry zeroes the header DR value before
                            // recalculating. The body Disc case does the same on its row.
                            _configData._headerData.AssignKeyValue(FCols.DR.ToString(), 0.00M);
                            this._daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, false, true);
                            break;
                        case "CashAmt":
                        case "CardAmt":
                        case "UPI":
                            // Payment fields recalculate only the refund. Bill value totals are
                            // left as they are.
                            _daldefenCalHelper.CalculateRefund(_configData._headerData);
                            break;
                        case "ProductAlias":
                            // The alias is resolved into the product first, so the header
                            // calculation that follows sees the resolved product.
                            _fdh.ProductAliasProcess(_configData);
                            this._daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;
                        case "Charges":
                            // Charges update the received amount first, then run the formula
                            // calculation for this row and column.
                            _daldefenCalHelper.RecivedAmtCalucation(_configData);
                            LandevelFormulaAndFunctionProcess ffp = new LandevelFormulaAndFunctionProcess();
                            ffp.FormulaCalculation(rowData, _configData, columnData);
                            break;
                        case "RoundoffTypeId":
                            BFD b1BfdRt = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

                            _daldefenCalHelper.CalculateBVBfrRoundoff(b1BfdRt, _configData);
                            _daldefenCalHelper.CalculateBV(_configData);
                            _daldefenCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "BVBfrRoundoff":
                            // This starts at CalculateBV and skips CalculateBVBfrRoundoff, so a
                            // value typed into BVBfrRoundoff is not recomputed from the rows
                            // before use.
                            _daldefenCalHelper.CalculateBV(_configData);
                            _daldefenCalHelper.AssignCashCardValues(_configData);
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    // The tab is found from the column's own address, so totals are rebuilt for
                    // the tab where the edit happened.
                    BFD bfd = this._fdh.GetBFD(columnData.Address, this._configData);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Qty":
                            case "Rate":
                                _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, true);
                                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _daldefenCalHelper.CalculateBV(_configData);
                                _daldefenCalHelper.AssignCashCardValues(_configData);
                                break;

                            case "DiscRate":
                                // When the DR rate on the row is 0, DA is zeroed too. Example: DR
                                // 0 and DA 50 becomes DA 0 before recalculation. A non-zero DR
                                // leaves DA for the calculation to set.
                                if (rowData.GetDecimalTValue(FCols.DR.ToString()).Equals(0.00M))
                                    rowData.AssignKeyValue(FCols.DA.ToString(), 0.00M);
                                _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, true);
                                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _daldefenCalHelper.CalculateBV(_configData);
                                _daldefenCalHelper.AssignCashCardValues(_configData);
                                break;
                            case "Disc":
                                rowData.AssignKeyValue(FCols.DR.ToString(), 0.00M);
                                _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, true);
                                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _daldefenCalHelper.CalculateBV(_configData);
                                _daldefenCalHelper.AssignCashCardValues(_configData);
                                break;
                            case "GMD":
                                // GMD uses its own row calculation in place of
                                // DALDEFENCalculations, then the usual total chain.
                                _daldefenCalHelper.CalculateAfterGMDValues(rowData, _configData._headerData);
                                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _daldefenCalHelper.CalculateBV(_configData);
                                _daldefenCalHelper.AssignCashCardValues(_configData);
                                break;
                        }
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        #region Button Events
        /// <summary>
        /// Handles buttons. Despite the names, b1Bfd and cpBodyDataSource refer to B2, the
        /// inventory tab. They are gathered once and passed to the row-level DALDEFEN handlers. The base
        /// handler always runs last.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD b1Bfd = new LandevelDesignerHelper().GetBFD(FTabs.B2.ToString(), this._configData);
                // ToList copies the B2 rows into a new list, so the row handlers receive that list
                // rather than the tab's own collection.
                List<FTransDynamicData> cpBodyDataSource = this._dexph.GetBodyDataSource(b1Bfd).ToList();

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {

                        case "Add":

                            FTransDynamicData newDyn = AddButtonClickProcess();

                            // Although the variable is named bfdB2, totals after Add are rebuilt
                            // from the B1 tab.
                            BFD bfdB2 = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), this._configData);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(bfdB2, _configData);
                            _daldefenCalHelper.CalculateBV(_configData);
                            _daldefenCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "DiscPersFill":
                            DiscPercentageFillButtonProcess();
                            break;
                        case "BB":
                            BuyBackButtonProcess();
                            break;
                        case "PC":
                            new LandevelDesignerOthersHelper().PartyCreationProcess(this._configData, FCols.PN.ToString());
                            break;
                        case "CS":
                            BtnCustomerSearch();
                            break;
                        case "CC":
                            BtnCustomerCreation();
                            break;
                        case "Ex":
                            this.ExchangeProcess(rowData);
                            break;
                        case "CD":
                            ChargesDeductionsProcess();
                            break;
                        case "MstRefresh":
                            this.MstRefreshProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    BFD bfd = this._fdh.GetBFD(columnData.Address, this._configData);
                    if (rowData != null)
                    {
                        // The row position is 1-based. The third row gives 3. A row not found in
                        // the tab gives -1 + 1 = 0.
                        int rowIndex = this._dexph.GetBodyDataSource(bfd).IndexOf(rowData) + 1;
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                if (cpBodyDataSource != null)
                                {
                                    DALDEFENButtonClickProcess(rowData, cpBodyDataSource);
                                }
                                break;
                            case "DLEHA":

                                if (cpBodyDataSource != null)
                                {
                                    DLEHAButtonProcess(rowData, cpBodyDataSource, rowIndex);
                                }
                                break;
                            case "SREHA":
                                SREHAButtonProcess(rowData);
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

        #region  Header Button Events

        /// <summary>
        /// Passes the header data, an empty row list and true to the add process, and returns the
        /// row it creates.
        /// </summary>
        private FTransDynamicData AddButtonClickProcess()
        {
            EHASIAddProcess sap = new EHASIAddProcess();
            return sap.AddButtonClickProcess(this._configData._headerData,
                new List<FTransDynamicData>(), this._configData, true);
        }
        /// <summary>
        /// Copies the header HD value into DR on every B1 row. When HD is 0, it also zeroes DA.
        /// Each row is recalculated, then the summary and totals are rebuilt, and finally HD is
        /// reset to 0. Example: HD 10 gives every row DR 10, and afterwards the header shows HD 0.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            // Although the variable is named b2Bfd, this is the B1 tab.
            BFD b2Bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

            List<FTransDynamicData> bodyDataSource = this._dexph.GetBodyDataSource(b2Bfd).ToList();

            if (bodyDataSource != null)
            {
                for (int i = 0; i < bodyDataSource.Count(); i++)
                {
                    decimal discPer = _configData._headerData.GetDecimalTValue(FCols.HD.ToString());
                    bodyDataSource[i].AssignKeyValue(FCols.DR.ToString(), discPer);
                    if (discPer == 0)
                        bodyDataSource[i].AssignKeyValue(FCols.DA.ToString(), discPer);
                    _daldefenCalHelper.DALDEFENCalculations(bodyDataSource[i], _configData._headerData, false, true);

                }
            }

            // The tab summary is refreshed before the total chain runs.
            this._dexph.UpdateBodySummaryData(b2Bfd);
            _daldefenCalHelper.CalculateBVBfrRoundoff(b2Bfd, _configData);
            _daldefenCalHelper.CalculateBV(_configData);
            _daldefenCalHelper.AssignCashCardValues(_configData);
            _configData._headerData.AssignKeyValue(FCols.HD.ToString(), 0.00M);


        }
        /// <summary>
        /// Empties the session's cached master lists before reloading them, so the reload fills an
        /// empty list. The transaction is then refreshed with the new lists.
        /// </summary>
        private void MstRefreshProcess()
        {
            LoginUserSession.LoginSessionMstList.Clear();
            GetMstListHelper gml = new GetMstListHelper();
            gml.GetLoginMstListLoading();

            this.RefreshTransaction();
        }
        private void ChargesDeductionsProcess()
        {
            // The charges control is built from the header data, the value 2 and the edit details.
            // Totals are recomputed before it is disposed at the end of the using block.
            using (FChargesDeductionsUC charges = new FChargesDeductionsUC(_configData._headerData, 2, this._configData._editTransDetails))
            {
                BFD bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _daldefenCalHelper.CalculateBV(_configData);
                _daldefenCalHelper.AssignCashCardValues(_configData);
            }
        }
        private void BtnCustomerSearch()
        {
            // The search control is built with the header data and disposed immediately, so all
            // its work happens in its constructor or Dispose.
            using (FCustomerSearch cs = new FCustomerSearch(this._configData._headerData)) { }
        }
        private void BtnCustomerCreation()
        {
            using (FCustomerCreation cc = new FCustomerCreation(this._configData._headerData)) { }
        }
        private void BuyBackButtonProcess()
        {
            // Sets BB to 1 and zeroes BV on the header, then reassigns cash and card values, all
            // before the buy-back control is disposed.
            using (FBuyBack fBuyBack = new FBuyBack(this._configData._headerData))
            {
                _configData._headerData.AssignKeyValue(FCols.BB.ToString(), 1);
                _configData._headerData.AssignKeyValue(FCols.BV.ToString(), 0.00M);
                _daldefenCalHelper.AssignCashCardValues(_configData);
            }
        }
        private void ExchangeProcess(FTransDynamicData rowData)
        {
            // Sets the same BB flag as buy-back and reassigns cash and card values, but unlike
            // buy-back it leaves BV unchanged.
            using (FExchange FExchange = new FExchange(FMData, rowData))
            {
                _configData._headerData.AssignKeyValue(FCols.BB.ToString(), 1);
                _daldefenCalHelper.AssignCashCardValues(_configData);
            }

        }
        #endregion

        #region  Body Button Events

        private void DALDEFENButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource)
        {
            EHASIAddProcess sa = new EHASIAddProcess();
            sa.DALDEFENButtonClickProcess(rowData, cpBodyDataSource, this._configData);
        }
        /// <summary>
        /// Receives the 1-based row position computed in ButtonProcess, together with the B2 row
        /// list.
        /// </summary>
        private void DLEHAButtonProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, int rowindex)
        {
            EHASIAddProcess sa = new EHASIAddProcess();
            sa.DLEHAButtonClickProcess(rowData, cpBodyDataSource, rowindex, this._configData);
        }

        private void SREHAButtonProcess(FTransDynamicData rowData)
        {
            EHASIAddProcess sa = new EHASIAddProcess();
            sa.SREHAButtonClickProcess(rowData, this._configData);
        }

        #endregion
        private void GetAgainstBillData(TransColumnPropertiesData columnData, KeyEventArgs e)
        {

            if (Key.Return == e.Key)
            {

            }

        }

        #endregion
        /// <summary>
        /// The Enter check for the BAR column runs for any address, not only header columns.
        /// rowData must be non-null in that case, because its BAR value is cleared after the
        /// barcode is added.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {

            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "InvoiceNo":
                            GetAgainstBillData(columnData, e);
                            break;
                    }
                }
                if (e.Key == Key.Return)
                {
                    if (columnData.ColumnName.Equals(FCols.BAR.ToString()))
                    {
                        BFD bfdB2 = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), this._configData);

                        // The add process reads the scanned barcode through the column data and
                        // adds the matching item. Totals are then rebuilt on B1, and BAR is
                        // emptied for the next scan.
                        new EHASIAddProcess().BarcodeAddingProcess(columnData, this._configData);

                        _daldefenCalHelper.CalculateBVBfrRoundoff(bfdB2, _configData);
                        _daldefenCalHelper.CalculateBV(_configData);
                        _daldefenCalHelper.AssignCashCardValues(_configData);
                        rowData.AssignKeyValue(FCols.BAR.ToString(), string.Empty);
                    }
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        /// <summary>
        /// Header check boxes recalculate or toggle layout by name. On tabs whose address starts
        /// with "B1", only Settled reacts. The base handler always runs last.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {

            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    // Although the variable is named b2Bfd, this is the B1 tab.
                    BFD b2Bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            // Inclusive recalculates the header, then runs the row calculation on
                            // the header data itself, then on every B1 row, and finally rebuilds
                            // the totals.
                            _daldefenCalHelper.DALDEFENHeaderCalculations(this._configData._headerData, this._configData._headerData, false, true);
                            _daldefenCalHelper.DALDEFENCalculations(this._configData._headerData, this._configData._headerData, false, true);
                            _daldefenCalHelper.DALDEFENCalculationsForAllRows(b2Bfd, this._configData._headerData, false, true);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(b2Bfd, this._configData);
                            _daldefenCalHelper.CalculateBV(_configData);
                            _daldefenCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "ByCard":
                            // ByCard and CB reassign only the cash and card split. Row values and
                            // totals stay as they are.
                            _daldefenCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "IsFinance":
                            IsFinanceProcess(columnData);
                            break;
                        case "CB":
                            _daldefenCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "WOI":
                            WithoutInvertoryProcess();
                            break;
                    }

                }
                else if (columnData.Address.StartsWith("B1"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Settled":
                            _daldefenCalHelper.RecivedAmtCalucation(_configData);
                            break;
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        #region  CheckBox Events
        /// <summary>
        /// Shows or hides the header columns linked to this check box, based on the header data.
        /// </summary>
        private void IsFinanceProcess(TransColumnPropertiesData columnData)
        {
            _fdh.SetLinkedColumnsVisibility(this._configData._headerData, columnData);
        }
        /// <summary>
        /// With the WOI setting on, the B2 inventory tab is hidden and emptied. B1 rows are
        /// cleared, the DALDEFEN and barcode columns are hidden, and the totals are rebuilt from the
        /// now-empty rows. Turning WOI off only restores visibility; the cleared rows do not come
        /// back.
        /// </summary>
        private void WithoutInvertoryProcess()
        {
            if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.WOI.ToString()))
            {
                BFD bfd = this._fdh.GetBFD(FTabs.B2.ToString(), this._configData);
                // If B2 has no tab item, its rows are not cleared either.
                if (bfd.tabItem != null)
                {
                    bfd.tabItem.Visibility = Visibility.Collapsed;
                    _dexph.ClearBodyDataSource(bfd);
                }
                BFD b1Bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                // The B1 rows are cleared and the totals rebuilt only when B1 defines columns.
                if (b1Bfd.bodyColsList.Count() > 0)
                {
                    this._dexph.ClearBodyDataSource(b1Bfd);
                    this._dexph.SetVisibilityCollapseToColumns(b1Bfd, new string[] { DALDEFENColNames.DALDEFEN.ToString(),
                        FCols.BCodes.ToString() });

                    _dexph.UpdateBodySummaryData(b1Bfd);
                    _daldefenCalHelper.CalculateBVBfrRoundoff(b1Bfd, _configData);
                    _daldefenCalHelper.CalculateBV(_configData);
                    _daldefenCalHelper.AssignCashCardValues(_configData);
                }
            }
            else
            {
                BFD b2Bfd = this._fdh.GetBFD(FTabs.B2.ToString(), this._configData);
                if (b2Bfd.tabItem != null)
                {
                    b2Bfd.tabItem.Visibility = Visibility.Visible;
                }
                BFD b1Bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                this._dexph.SetVisibilityVisibleToColumns(b1Bfd, new string[] {
                    DALDEFENColNames.DALDEFEN.ToString(),FCols.BCodes.ToString() });
            }
        }
        #endregion  
        #region Button Click
        /// <summary>
        /// Outside view mode this always returns true. In view mode (viewClicked) it returns true
        /// only when the tab has at least one row.
        /// </summary>
        private bool FillingValidation(BFD bfd)
        {
            if (viewClicked)
            {
                if (this._dexph.GetRowsCountOfBody(bfd) > 0)
                {
                    return true;
                }
            }
            else
                return true;
            return false;
        }
        /// <summary>
        /// Builds fresh default columns from an empty features object. Role settings from
        /// ApplyConfiguration are not applied here.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new DALDEFENScreenConfigData().GetTransactionColumns(this.FMData, new FTransFeaturesData(), this);
        }

        /// <summary>
        /// Returns the same defaults as the configure button.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new DALDEFENScreenConfigData().GetTransactionColumns(this.FMData, new FTransFeaturesData(), this);
        }
        /// <summary>
        /// Builds configuration for another tab's menu item in view mode, passing 2.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new DALDEFENScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(), this, 2);
        }

        /// <summary>
        /// Any non-empty typeOfInterface selects the edit-mode bill and balance calculation. A null
        /// or empty value runs the full total chain followed by the bill value and balance. The
        /// base calculation runs in both cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _daldefenCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
            }
            else
            {
                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _daldefenCalHelper.CalculateBV(_configData);
                _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
            }

            base.BillValueCalculation(bfd, typeOfInterface);
        }
        /// <summary>
        /// editClicked is true only when transactionType equals the MasterTransaction name exactly,
        /// with case sensitivity. transactionType must not be null, because Equals is called on it.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId,
            string transactionType, FTransFeaturesData btnConfigData)
        {
            bool editClicked = false;
            if (transactionType.Equals(TypeOfInterface.MasterTransaction.ToString()))
                editClicked = true;

            BodyRowValuesCalculationProcess(bfd, rowData, transId, tabId, editClicked, btnConfigData);
        }
        /// <summary>
        /// The tab id selects the work. Id 0 runs the row calculation and then fills barcodes.
        /// TaxOnDiscount computes charge taxes. WithTax sets WT to Qty × Rate, for example 3 ×
        /// 250.00 = 750.00. PartyBalance runs exchange calculations on B1 or B2. Any other id does
        /// nothing.
        /// </summary>
        private void BodyRowValuesCalculationProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId,
            bool editClicked, FTransFeaturesData btnConfigData)
        {
            if (tabId == 0)
            {
                _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, false, true);
                BodyValuesFillingProcess(bfd, rowData, transId, tabId, editClicked);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.TaxOnDiscount))
            {
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
            else if (tabId == Convert.ToInt32(FOtherTabs.WithTax))
            {
                rowData.AssignKeyValue(FCols.WT.ToString(), rowData.GetDecimalTValue(FColumnNames.Qty.ToString()) * rowData.GetDecimalTValue(FColumnNames.Rate.ToString()));
            }
            else
            {
                if (bfd.address.Equals(FTabs.B1.ToString()) && tabId == Convert.ToInt32(LedgerTabIds.PartyBalance))
                {
                    // On B1 the exchange body values are calculated before the shared exchange
                    // step. On B2 only the shared step runs.
                    new DALDEFENCalculationHelper().CalculateExchangeBodyValues(rowData, _configData._headerData, false, true, true);
                    new DALDEFENCalculationHelper().GetExchangeBodyValuesCalculations(bfd, rowData, transId, tabId, editClicked, btnConfigData);
                }
                else if (bfd.address.Equals(FTabs.B2.ToString()) && tabId == Convert.ToInt32(LedgerTabIds.PartyBalance))
                {
                    new DALDEFENCalculationHelper().GetExchangeBodyValuesCalculations(bfd, rowData, transId, tabId, editClicked, btnConfigData);
                }
            }
        }
        /// <summary>
        /// Fills barcode data after a body row is loaded. B1 rows get product properties and their
        /// own barcodes. B2 rows also copy SM from their linked B1 row and add their barcodes to
        /// that B1 row's BL list. Tabs other than B1 and B2 are ignored.
        /// </summary>
        public void BodyValuesFillingProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId,
            bool editClicked)
        {
            long srId = rowData.GetLongTValue(FCols.SRId.ToString());
            switch (bfd.address)
            {
                case "B1":

                    int slNo = 0;
                    // The row's serial is PRNo when it is positive, otherwise R. Example: PRNo 0
                    // and R 4 gives 4.
                    if (rowData.GetIntTValue(FCols.PRNo.ToString()) > 0)
                    {
                        slNo = rowData.GetIntTValue(FCols.PRNo.ToString());
                    }
                    else
                        slNo = rowData.GetIntTValue(FCols.R.ToString());

                    // Product properties are set from SM before barcodes are assigned.
                    new LandevelTransHelper().SetProductProperties(rowData, FCols.SM.ToString());

                    new DALDEFENTransHelper().AssignDALDEFENBarcodes(transId, slNo, 0, rowData, tabId, srId, editClicked);

                    break;

                case "B2"://Inventory

                    BFD bfdB1 = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

                    int primarySerial = 0;
                    // The B1 column used for matching is PRNo when this row's PRNo is positive,
                    // otherwise R. In both cases the value compared is this row's PRNo.
                    string rnoName = FCols.R.ToString();
                    if (rowData.GetIntTValue(FCols.PRNo.ToString()) > 0)
                    {
                        primarySerial = rowData.GetIntTValue(FCols.PRNo.ToString());
                        rnoName = FCols.PRNo.ToString();
                    }
                    else
                        primarySerial = rowData.GetIntTValue(FCols.R.ToString());

                    int rowindex = rowData.GetIntTValue(DALDEFENColNames.PRNo.ToString());
                    new DALDEFENTransHelper().AssignDALDEFENBarcodes(transId, rowindex, primarySerial, rowData, tabId, srId, editClicked);

                    ObservableCollection<FTransDynamicData> B1DataSource = this._dexph.GetBodyDataSource(bfdB1);

                    // Only the first matching B1 row is used. With no match, the B2 row keeps its
                    // own SM and nothing is merged.
                    FTransDynamicData[] b1RowData = B1DataSource.Where(x =>
                    {
                        int id = x.GetIntTValue(rnoName);
                        return id.Equals(rowData.GetIntTValue(DALDEFENColNames.PRNo.ToString()));
                    }).ToArray();

                    if (b1RowData != null && b1RowData.Count() > 0)
                    {
                        rowData.AssignKeyValue(FCols.SM.ToString(), b1RowData[0].GetCMDTValue(FCols.SM.ToString()));
                        // The B1 row's barcodes come first, then this row's are appended, and the
                        // combined list is stored back as BL on the B1 row. Example: B1 holding a
                        // and b plus a B2 row holding c gives a, b, c.
                        List<CommonMstData> barcodeList = _dexph.GetBarcodeList(b1RowData[0]);
                        barcodeList.AddRange(_dexph.GetBarcodeList(rowData));
                        b1RowData[0].AddMemberToDict(FCols.BL.ToString(), FDataTypes.List.ToString(), barcodeList);
                        // In edit mode a separate copy of the merged list is stored as the edit
                        // value of BL, so it does not share the list object stored above.
                        if (editClicked)
                        {
                            FTransValuesData barcodeValue = b1RowData[0].GetValue(FCols.BL.ToString());
                            List<CommonMstData> editBarcodeList = new List<CommonMstData>();
                            for (int i = 0; i < barcodeList.Count(); i++)
                            {
                                editBarcodeList.Add(barcodeList[i]);
                            }
                            barcodeValue.TEditValue = editBarcodeList;
                        }
                    }

                    break;
            }
        }
        #region  Interface Impliment
        #endregion

        #endregion
        #region Menu Item Calls

        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(this.FMData, this._configData);
            return 0;
        }
        /// <summary>
        /// Runs this screen's import, which closes the window, and then the base import.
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
        /// Loads master data for every tab from the stored import data. For each B1 row, BCodes is
        /// split on commas into a barcode list. Each row is then recalculated, the rows are rebound
        /// to the grid, and the totals are rebuilt. Example: under Manual, "X1,X2" gives two
        /// entries with id 0.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);

            new LandevelImportProcess().GetBodyMstDataToSource(this._configData.BfdList.ToArray(), _viewModel._ifd);

            ObservableCollection<FTransDynamicData> bodyDataSource = this._dexph.GetBodyDataSource(bfd);

            for (int i = 0; i < bodyDataSource.Count(); i++)
            {
                string barcodes = bodyDataSource[i].GetStringTValue(FCols.BCodes.ToString());
                if (!string.IsNullOrEmpty(barcodes))
                {
                    // Split keeps empty pieces, so "X1,,X2" yields three entries, one of them
                    // empty.
                    string[] barcodeArray = barcodes.Split(new char[] { ',' });
                    if (barcodeArray != null && barcodeArray.Count() > 0)
                    {
                        // The barcode type is looked up again for each row that has barcodes.
                        // Types other than Manual and Master leave an empty list, which is still
                        // stored as BL.
                        string barcodeType = new DALDEFENMenuHelper().GetTransBarcodeTypes(FMData);
                        List<CommonMstData> barcodeList = new List<CommonMstData>();
                        for (int j = 0; j < barcodeArray.Count(); j++)
                        {
                            if (barcodeType.Equals(TransBarcodeTypes.Manual.ToString()))
                            {
                                barcodeList.Add(new CommonMstData(0, barcodeArray[j]));
                            }
                            else if (barcodeType.Equals(TransBarcodeTypes.Master.ToString()))
                            {
                                // Single quotes in the barcode are doubled so the value stays
                                // inside the SQL string literal. Example: O'K is sent as O''K.
                                string qry = "Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + barcodeArray[j].Replace("'", "''") + "'";
                                string barcodeId = new GetDataBaseResultHelper().GetResultFromDB(qry);
                                // Barcodes not found in FBarcodeMst are left out of the list.
                                if (!string.IsNullOrEmpty(barcodeId))
                                {
                                    barcodeList.Add(new CommonMstData(Convert.ToInt32(barcodeId), barcodeArray[j]));
                                }
                            }
                        }
                        bodyDataSource[i].AddMemberToDict(FCols.BL.ToString(), FDataTypes.List.ToString(), barcodeList);
                    }
                }
                _daldefenCalHelper.DALDEFENCalculations(bodyDataSource[i], this._configData._headerData, false, true, true);
            }
            // Reassigns the item source so the grid shows the recalculated rows.
            _dexph.AssignItemSourceToDataGrid(bfd, bodyDataSource);

            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _daldefenCalHelper.CalculateBV(_configData);
            _daldefenCalHelper.AssignCashCardValues(_configData);

        }
        /// <summary>
        /// Looks up import settings for this menu item. It continues only when header columns are
        /// defined, and otherwise shows a message. Here a non-empty result from the import means
        /// data was read, the opposite of the save convention. The window is closed in every case.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess ifp = new LandevelImportProcess();

            ImportFeaturesData ifd = new LandevelImportHelper().GetImportFeaturesData(this.FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                // The current configuration is rebuilt with the screen columns and then extended
                // with the import columns.
                this._configData = ifp.TransactionImportColumnsPreparation(ifd, new DALDEFENScreenConfigData().GetTransactionColumns(FMData, this._configData, this),
                        this);
                string str = ifp.TransBrowseAndImportProcess(FMData, this._configData, ifd);
                if (!string.IsNullOrEmpty(str))
                {
                    // The screen is redesigned before _ifd is stored, because ImportDesignProcess
                    // replaces _viewModel. Data stored earlier would be lost.
                    ImportDesignProcess();
                    this._viewModel._ifd = ifd;
                    BFD b2Bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                    // Binds the B1 grid to the default view of its data table.
                    b2Bfd.dgBody.ItemsSource = b2Bfd.dgBody.dt.DefaultView;

                }
            }
            else
                new CustomMessageBox(MessageType.None, "Import Columns Not found.").ShowDialog();

            win.Close();
        }

        /// <summary>
        /// Repeats the constructor's layout steps with the current _configData. It does not rebuild
        /// the configuration or subscribe to Loaded again.
        /// </summary>
        private void ImportDesignProcess()
        {
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);

            mainGridPanel = this._oth.MainGridProcess(mainGrid);

            this.Design();
        }
        public override int ImportSaveTransaction()
        {
            // Saves the imported data using the import data stored by BrowseAndImportProcess.
            new LandevelImportProcess().ImportSaveProcess(this, this._configData, this._viewModel._ifd);
            return 0;
        }
        /// <summary>
        /// Rebuilds the totals from the B1 tab in the grid. Always returns 0.
        /// </summary>
        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            BFD bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _daldefenCalHelper.CalculateBV(_configData);

            _daldefenCalHelper.AssignCashCardValues(_configData);
            return 0;
        }


        /// <summary>
        /// The modify helper processes the row first. The value returned is the base class's
        /// result.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList,
        FTransDynamicData rowData, string currentCellValue)
        {
            FTransDynamicData rData = new DALDEFENModifyHelper().
               ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, this._configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }
        #endregion
    }
}

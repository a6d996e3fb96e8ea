/*
 * Runs a sales billing screen. The constructor builds the column configuration, lays out the
 * header and body grids and defers loading to the Loaded event. The overrides then answer saves,
 * updates, prints, deletes, views, imports and field events raised through the base transaction.
 * Header events (addresses starting "H") and body events ("B") recompute row values through
 * _smCalHelper, then the bill value before roundoff, then the bill value and balance, in that
 * order. Most methods read and write the shared _configData (header data, body descriptors, edit
 * details), and import replaces it and rebuilds the layout before any import calculation runs.
 */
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
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using ZendaVan.BriroRen.Import;
using GarlaRex;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Sales billing screen built on LandevelBaseTrans. Most edits to header or body values end by
    /// recomputing the bill value before roundoff, then the bill value and balance, so the totals
    /// track every change.
    /// </summary>
    public class SMSalesMasterTransaction : LandevelBaseTrans
    {
        /// <summary>
        /// Runs header validation and then body validation for ValidTransaction.
        /// ImportDesignProcess replaces it with a fresh instance.
        /// </summary>
        LandevelTransValidationHelper _valHel;

        /// <summary>
        /// The grid the designer fills with header and body controls. Design replaces it with the
        /// grid returned by the body design step.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Element built from mainGrid by MainGridProcess. Design sets it as the screen's Content.
        /// </summary>
        public CustomGrid mainGridPanel;

        /// <summary>
        /// Performs every row and total recalculation in this class. It is not created here, so it
        /// has to be set before any field event, button, import calculation or body filling reaches
        /// it.
        /// </summary>
        public SMCalculationHelper _smCalHelper;

        /// <summary>
        /// Wraps the main grid in its panel and runs the screen loading process.
        /// ImportDesignProcess also uses it to rebuild the panel.
        /// </summary>
        public LandevelTransProcess _oth;
        /// <summary>
        /// Designer bound to this screen. It lays out the header and body, handles row delete and
        /// modify, and ends row edits. ImportDesignProcess recreates it.
        /// </summary>
        LandevelTransDesigner _dh;

        /// <summary>
        /// Builds the save query and the messages shown after save and update. It holds the delete
        /// transaction id, the manual voucher outputs and the import features data.
        /// ImportDesignProcess replaces it, which drops any values stored in it earlier.
        /// </summary>
        internal FTransViewModel _viewModel;
        /// <summary>
        /// Reads body rows from, and assigns them back to, a body descriptor's grid. Like
        /// _smCalHelper, it is not created in this class.
        /// </summary>
        internal FIDevExpHelper _dexph;

        /// <summary>
        /// When the list exists, deleting a row removes that row's DBTransId from it and clearing
        /// the screen empties it. It may be null; both uses check for that.
        /// </summary>
        public List<long> dupBarcodeTransIdList;

        /// <summary>
        /// The steps run in a fixed order. The configuration must exist before Design, because the
        /// designer reads it. mainGridPanel must exist before Design, because Design sets it as
        /// Content. The Loaded handler is attached last so that loading runs only once the layout
        /// is built.
        /// </summary>
        public SMSalesMasterTransaction(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;

            _valHel = new LandevelTransValidationHelper();

            _viewModel = new FTransViewModel(FMData);

            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);

            // Starts from empty features data, fills in the screen's transaction columns, then
            // applies the configuration for this menu item and the logged-in user's role. Each
            // step returns the object that the next step uses.
            _configData = new FTransFeaturesData();
            _configData = new SMScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId,
                LoginUserSession._userRoleId, _configData);

            // _oth is never assigned in this class; LandevelTransProcess is a stateless struct, so
            // its default value serves.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            this.Design();

            this.Loaded += new RoutedEventHandler(this.BaseTransaction_Loaded);
        }

        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands the configuration, the current edit transaction id, the base's view flag and
            // the menu data to the shared loading process, once the control has loaded.
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked,
                FMData, this);
        }

        /// <summary>
        /// Content is set to the panel first. The header and body are then designed into mainGrid,
        /// and the grid returned by the body step replaces mainGrid.
        /// </summary>
        void Design()
        {
            base.Content = mainGridPanel;

            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return this.MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Acts only on a CustomMenuItem whose header is exactly "Delete" or "Modify", compared
        /// case-sensitively. Delete returns the removed row's data. Modify, any other header and a
        /// null or non-menu sender all return null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mi = sender as CustomMenuItem;

                if (mi != null)
                {
                    if (mi.Header.Equals("Delete"))
                    {
                        FTransDynamicData rowData = _dh.RowDeleteProcess(mi, _configData, this);

                        // The totals are recomputed after the row is gone. The value before
                        // roundoff comes first because the bill value and balance are derived from
                        // it.
                        BFD bfd =
                             _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);

                        // Keeps the duplicate-barcode list in step with the body by dropping the
                        // deleted row's DBTransId, if the list, the row and that value all exist.
                        if (dupBarcodeTransIdList != null)
                        {
                            if (rowData != null)
                            {
                                object dupTransId = rowData.GetTValue("DBTransId");

                                if (dupTransId != null)
                                {
                                    long dupId = 0;
                                    // If the value is not a valid long, TryParse leaves dupId at
                                    // 0, so Remove then looks for 0. For "57" it removes the first
                                    // 57 in the list; List.Remove removes only one matching entry.
                                    long.TryParse(dupTransId.ToString(), out dupId);

                                    dupBarcodeTransIdList.Remove(dupId);
                                }
                            }
                        }

                        return rowData;
                    }
                    else if (mi.Header.Equals("Modify"))
                    {
                        FTransDynamicData rowData = _dh.RowModifyProcess(mi, _configData, this);
                    }
                }
            }

            return null;
        }

        #region IFTransaction Functions

        public override LandevelMenuItemData FMData { get; set; }

        /// <summary>
        /// Returns true only when header validation passes and then body validation passes. Body
        /// validation is not reached when the header fails.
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
        /// Refreshes the screen only after a successful save, and returns 1 in both cases.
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
        /// Pending row edits are committed first, so values still being typed reach validation and
        /// the query. Nothing is saved when FMData.UserTransaction is false. A non-empty string
        /// from SavingTransaction counts as a database error: a generic error box is shown and
        /// false is returned.
        /// </summary>
        public bool SaveProcess()
        {
            RowEditEndingProcessBeforeSave();

            if (FMData.UserTransaction)
            {
                if (this.ValidTransaction())
                {
                    string str = SavingTransaction();
                    if (string.IsNullOrEmpty(str))
                    {
                        _viewModel.GetMsgAfterSave(_configData,FMData);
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
        /// Ends row editing on every body descriptor in BfdList, not only the main body, passing
        /// null for the sender and event arguments.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// Builds the common transaction query from the configuration, the menu data and the screen
        /// functionality list, then runs it as one batch. It returns the helper's error text, where
        /// null or empty means success.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder strBuildr = new StringBuilder();

            string str =_viewModel.GetFTransCommonQuery(_configData, FMData,
                _configData.screenFunctionalityList);

            strBuildr.AppendLine(str);

            string qryError = new GetDataBaseResultHelper().ExecuteQueryFromDB(strBuildr.ToString());

            return qryError;
        }

        /// <summary>
        /// Clears the header, then the body, then the duplicate-barcode list if it exists. Print
        /// and reprint call it after printing.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _fdh.HeaderClearProcess( _configData);
            _fdh.BodyClearProcess( _configData);
            dupBarcodeTransIdList?.Clear();
        }


        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Refreshes only after a successful update, and returns LandevelGenConstants.Zero either
        /// way.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return LandevelGenConstants.Zero;
        }

        /// <summary>
        /// Runs only when an existing transaction is being edited (edit id above 0); with no edit
        /// id it returns false without validating. The update query is built for that id and run.
        /// An empty result shows the post-update message, and any other text shows the generic
        /// error box.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {

                if (ValidTransaction())
                {
                    string editQry = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData,
                        _configData._editTransDetails._EditTransId,
                        _configData.screenFunctionalityList, FMData);
                    string str = new GetDataBaseResultHelper().ExecuteQueryFromDB(editQry);
                    if (string.IsNullOrEmpty(str))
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
        /// Prints only after the update succeeds, using the same mode value 1 as PrintTransaction,
        /// and then refreshes.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData,
                       1);

                RefreshTransaction();
            }
            return LandevelGenConstants.Zero;
        }


        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, LandevelPrintMode.GP_Printer, _configData);
        }

        /// <summary>
        /// Saves, prints with mode value 1 and clears the screen rather than refreshing it. It
        /// returns true even when the save fails and nothing is printed.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(
                        FMData, _configData, 1);

                TransClearProcess();
            }

            return true;
        }

        /// <summary>
        /// The reprint lookup returns the chosen transaction id. Printing with mode value 2 and
        /// clearing the screen happen only when that id is above 0.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long transId = new TransReprintProcess().ReprintTransactionProcess(FMData,
                 _configData, this, showWindow);

            if (transId > 0)
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData,
                    2);

                this.TransClearProcess();
            }

            return true;
        }

        public override int CancelTransaction()
        {
            return 1;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);

            return 0;
        }

        /// <summary>
        /// The delete window writes the selected transaction id into _viewModel._transId through
        /// the out parameter. When that id is above 0, a stock query for the deletion is built
        /// first and passed, with the window's voucher series and number and the header TransDate,
        /// to DeleteMechanism, whose result is returned. Otherwise the method returns 0.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData>
            screenFunctionalityList, bool showWindow)
        {
            string[] whereClause = null;

            FTransDeleteHelper _fTransDltHelper = new FTransDeleteHelper();
            V2DeleteTransWindow deleteTransWin = _fTransDltHelper.DeleteTransactionProcess(_configData.
                 _headerData.GetStringTValue(FCols.TransDate.ToString()).ToString(),
                 FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                string stockQry = new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId);

                return _fTransDltHelper.DeleteMechanism(this, whereClause,
                    _configData, _viewModel._transId, deleteTransWin.VoucherSeries,
                    deleteTransWin.VoucherNo,
                    FMData, _configData._headerData.GetStringTValue(FCols.TransDate.ToString()).ToString(),
                    screenFunctionalityList, stockQry, showWindow);
            }
            else
                return 0;
        }


        /// <summary>
        /// The using block disposes the view process before the base ViewTransaction runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess _fTransViewProcess = new LandevelTransViewProcess(this))
            {
                long currId = _fTransViewProcess.ViewTransactionProcess(FMData, _configData, this,
                    showWindow);
            }

            base.ViewTransaction(showWindow);
        }


        public override int ManualVoucherTransaction()
        {
            // Stores the manual voucher series, number and voucher returned through the out
            // parameters on the view model.
            _fdh.ManualVoucherProcess(this,
                FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo,
                out _viewModel.manualVoucher);

            return 0;
        }

        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess( FMData, _configData, this);
            return true;
        }

        /// <summary>
        /// Lock days come straight from the menu data. The date is the header's TransDate converted
        /// with Convert.ToDateTime, which gives DateTime.MinValue when the value is null.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.TransDate.ToString()));
        }

        #endregion IFTransaction Functions

        #region IRowEvent Functions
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
        /// A column address starting with "H" is a header field and works on
        /// _configData._headerData. One starting with "B" is a body column and works on the given
        /// row. The base handler is always called at the end, even when columnData is null.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData,
            FTransDynamicData rowdata)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    // Header changes that touch every body row are recomputed against the main
                    // body descriptor.
                    BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        case "Date":
                            // A date change recalculates every body row, then the value before
                            // roundoff, then the bill value and balance.
                            _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);

                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "PriceListId":
                            // A price list change recalculates every body row and the header entry
                            // fields with the same first two flags, then the totals.
                            _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                            _smCalHelper.SMHeaderCalculations(_configData._headerData,
                                _configData._headerData, true, true, false);

                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "TaxClassId":
                            // Same sequence as the price list case, but the first flag is false
                            // for both the rows and the header.
                            _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                            _smCalHelper.SMHeaderCalculations(_configData._headerData,
                                _configData._headerData, false, true, false);

                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "DiscStructure":
                            // Differs from the Date case only in the last flag, which is true
                            // here.
                            _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, true, true, false, true);

                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "HProduct":
                            // Header entry fields (product, quantity, rate, discount) only
                            // recalculate the header entry values; body totals are left as they
                            // are.
                            _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;
                        case "HQty":
                        case "HRate":
                        case "HDiscRate":
                        case "HDisc":
                            _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            break;
                        case "CashAmt":
                        case "CardAmt":
                            // Cash and card amounts only recompute the refund from the header.
                            _smCalHelper.CalculateRefund(_configData._headerData);
                            break;
                        case "ProductAlias":
                            // The alias is resolved into the header before the header entry values
                            // are recalculated with all three flags true.
                            _fdh.ProductAliasProcess(_configData);
                            _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;
                        case "RoundoffTypeId":
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "BVBfrRoundoff":
                            // Only the bill value and balance are recomputed, so a value typed
                            // into BVBfrRoundoff is not overwritten here by a fresh pre-roundoff
                            // figure.
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {

                    // A body event uses the descriptor for the column's own address, so the totals
                    // are taken from the grid that raised it.
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);

                    if (rowdata != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Qty":
                            case "Rate":
                                // Quantity and rate recalculate the row with the last flag true,
                                // whereas the discount cases pass false.
                                _smCalHelper.SMCalculations(rowdata, _configData._headerData,
                                    false, true, false, true);

                                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _smCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            case "DiscRate":
                            case "Disc":
                                if (columnData.ColumnName.Equals("Disc"))
                                {
                                    SMTransHelper _fta = new SMTransHelper();

                                    // When Disc changes, a new DiscRate is derived from the row's
                                    // current DiscRate and Disc and stored back before the row is
                                    // recalculated.
                                    decimal discRate = _fta.RSPDiscRateCalculation(
                                    rowdata.GetDecimalTValue(FCols.DiscRate.ToString()),
                                                    rowdata.GetDecimalTValue(FCols.Disc.ToString()));

                                    rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), discRate);
                                }
                                else if (columnData.ColumnName.Equals("DiscRate"))
                                {
                                    // When DiscRate is zero, GMD is reset to zero as well. The
                                    // local holds the DiscRate value despite its name.
                                    decimal discAmt = rowdata.GetDecimalTValue(FColumnNames.DiscRate.ToString());

                                    if (discAmt.Equals(decimal.Zero))
                                    {
                                        rowdata.AssignKeyValue(FColumnNames.GMD.ToString(), decimal.Zero);
                                    }
                                }

                                _smCalHelper.SMCalculations(rowdata, _configData._headerData,
                                     false, true, false, false);
                                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _smCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            case "GMD":
                                // A GMD change recomputes the row's values after GMD, then the
                                // totals.
                                _smCalHelper.CalculateAfterGMDValues(rowdata, _configData._headerData);
                                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _smCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                        }
                    }
                }
            }

            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }

        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // The body descriptor comes from a new LandevelDesignerHelper here, instead of
                // _fdh as in the other handlers.
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            FTransDynamicData aRowdata = AddButtonClickProcess();

                            // The totals are recomputed whatever the add step returns. The
                            // other-tabs header area is cleared only when a row came back.
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);

                            if (aRowdata != null)
                            {
                                new LandevelDesignerHelper().HeaderClearProcessByAddress(_configData, FTabs.OtherTabs.ToString());
                            }
                            break;
                        case "OutAdd":
                            FTransDynamicData outARowdata = OutAddButtonClickProcess();

                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);

                            if (outARowdata != null)
                            {
                                new LandevelDesignerHelper().HeaderClearProcessByAddress(_configData, FTabs.OtherTabs.ToString());
                            }
                            break;
                        case "PC":
                            // Creates a party through the designer helper, passing the CM column
                            // name.
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData,
                                FCols.CM.ToString());
                            break;
                        case "CS":
                            BtnCustomerSearch();
                            break;
                        case "CC":
                            BtnCustomerCreation();
                            break;
                        case "CD":
                            this.ChargesDeductionsProcess();
                            break;
                        case "Pay":
                            this.PaymentsProcess();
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



        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        // Toggling Inclusive recalculates the header entry values first, then
                        // every body row with the same flags, then the totals.
                        case "Inclusive":
                            _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);

                            _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData,
                                false, true, false, false);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "AmountReturn":
                            // When AmountReturn is checked, BillAmount is set to zero before the
                            // bill value and balance are recomputed. When it is unchecked,
                            // BillAmount keeps its value and only the balance calculation runs.
                            if (_configData._headerData.GetBooleanTValue(SMColsNames.AmountReturn.ToString()))
                                _configData._headerData.AssignKeyValue(FCols.BillAmount.ToString(), decimal.Zero);

                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                }
            }

            return 0;
        }

        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData,
            FTransDynamicData rowData, KeyEventArgs e)
        {
            // A barcode is added only on Return in the HBarcode field with a non-empty value. The
            // row's ProductAlias is then cleared, and the pre-roundoff value, the bill value and
            // the cash and card values are recomputed.
            if (e.Key == Key.Return)
            {
                if (columnData.ColumnName.Equals(FCols.HBarcode.ToString()))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    string barString = _configData._headerData.GetStringTValue(FCols.HBarcode.ToString());

                    if (!string.IsNullOrEmpty(barString))
                    {
                        new SIBarcodeAddingProcess().BarcodeAddingProcess(columnData, _configData,
                            FMData.MenuItemId,CYRARELQueriesEnum.CYRAREL_Barcode.ToString(),
                            new SMSchemesTypes(),null);

                        rowData.AssignKeyValue(FCols.ProductAlias.ToString(), string.Empty);

                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBV(_configData);
                        _smCalHelper.AssignCashCardValues(_configData);
                    }
                }
            }

            // Runs on every key press in any text box, whether or not a barcode was added.
            _smCalHelper.CalculateBillValueAndBalance(_configData);

            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        private FTransDynamicData OutAddButtonClickProcess()
        {
            new CustomMessageBox(MessageType.Info, "Accepts only invoice(VoucherNo).").ShowDialog();

            return null;
        }

        private FTransDynamicData AddButtonClickProcess()
        {
            return null;
        }

        private void ChargesDeductionsProcess()
        {
            // The dialog is built from the header data, the value 2 and the edit details. The
            // totals are recomputed while it is still in scope, and the using block then disposes
            // it.
            using (FChargesDeductionsUC ch = new FChargesDeductionsUC(_configData._headerData,
                2, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        private void PaymentsProcess()
        {
            // Follows the same pattern as the charges dialog: it is built from the header data, 2
            // and the edit details, the totals are recomputed, and it is disposed.
            using (FInfinityPayments pay =
                new FInfinityPayments(_configData._headerData, 2,
                 _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        /// <summary>
        /// Copies the header HDiscPersent into every body row's DiscPersent and recalculates each
        /// row with all flags false. With a header value of 10 and three rows, each row gets 10.
        /// The summary row and the totals are then refreshed, and the header field is reset to zero
        /// so the next fill starts blank.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

            ObservableCollection<FTransDynamicData> rowList = _dexph.GetBodyDataSource(bfd);

            for (int i = 0; i < rowList.Count(); i++)
            {
                rowList[i].AssignKeyValue(FCols.DiscPersent.ToString(),
                    _configData._headerData.GetDecimalTValue(FCols.HDiscPersent.ToString()));

                _smCalHelper.SMCalculations(rowList[i], _configData._headerData, false, false, false, false);
            }

            FIDevExpHelper _FIDevExpHelper = new FIDevExpHelper();

            _FIDevExpHelper.UpdateBodySummaryData(bfd);

            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _smCalHelper.CalculateBV(_configData);
            _smCalHelper.CalculateBillValueAndBalance(_configData);

            // The value before roundoff, the bill value and the balance are recomputed here.
            _configData._headerData.AssignKeyValue(FCols.HDiscPersent.ToString(), decimal.Zero);
        }

        /// <summary>
        /// Copies the header HDiscAmt into every row's DiscRate and zeroes each row's DiscPersent,
        /// so a percentage filled earlier does not remain next to the amount. Each row is
        /// recalculated, the summary and totals are refreshed, and HDiscAmt is reset to zero.
        /// </summary>
        private void DiscAmountFillButtonProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

            ObservableCollection<FTransDynamicData> rowList = _dexph.GetBodyDataSource(bfd);

            for (int i = 0; i < rowList.Count(); i++)
            {
                rowList[i].AssignKeyValue(FCols.DiscRate.ToString(),
                    _configData._headerData.GetDecimalTValue(FCols.HDiscAmt.ToString()));

                rowList[i].AssignKeyValue(FCols.DiscPersent.ToString(), decimal.Zero);

                _smCalHelper.SMCalculations(rowList[i], _configData._headerData, false, false, false,false);
            }

            FIDevExpHelper _FIDevExpHelper = new FIDevExpHelper();

            _FIDevExpHelper.UpdateBodySummaryData(bfd);

            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _smCalHelper.CalculateBV(_configData);
            _smCalHelper.CalculateBillValueAndBalance(_configData);

            _configData._headerData.AssignKeyValue(FCols.HDiscAmt.ToString(), decimal.Zero);
        }

        private void BtnCustomerSearch()
        {
            using (FCustomerSearch _fcustSearch = new FCustomerSearch(_configData._headerData))
            {

            }
        }

        private void BtnCustomerCreation()
        {
            using (FCustomerCreation _fcustCreate = new FCustomerCreation(_configData._headerData))
            {

            }
        }

        #endregion IRowEvent Functions

        #region
        /// <summary>
        /// Both the configure and restore actions rebuild the screen's transaction columns from
        /// fresh features data, so they return the same result.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new SMScreenConfigData().GetTransactionColumns(
                FMData, new FTransFeaturesData(), this);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new SMScreenConfigData().GetTransactionColumns(
                FMData, new FTransFeaturesData(), this);
        }

        /// <summary>
        /// Builds the other-tabs column configuration for the given menu item id, passing the value
        /// 2.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new SMScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId,
                new FTransFeaturesData(), this, 2);
        }

        /// <summary>
        /// Edit mode is on only when transactionType equals the name of TypeOfInterface.Edit
        /// exactly.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId,
            int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            bool isEdit = false;

            if (TypeOfInterface.Edit.ToString().Equals(transactionType))
                isEdit = true;

            BodyRowValuesCalculationProcess(bfd,
                 rowData, transId, tabId, isEdit, btnConfigData, transactionType);
        }

        /// <summary>
        /// Tab id zero is the main body. Its row is recalculated with the second flag false when a
        /// transaction type is given, and true when the type is null or empty, and then barcode and
        /// product values are filled in. The expenses tab only recomputes charge and deduction
        /// taxes, and other tabs are left alone.
        /// </summary>
        private void BodyRowValuesCalculationProcess(BFD bfd,
            FTransDynamicData rowData, long transId, int tabId, bool editClicked, FTransFeaturesData btnConfigData, 
            string transactionType)
        {
            if (tabId == LandevelOtherConstants.Zero)
            {
                if (!string.IsNullOrEmpty(transactionType))
                {
                    _smCalHelper.SMCalculations(rowData, _configData._headerData, false, false, true, false);
                }
                else
                {
                    _smCalHelper.SMCalculations(rowData, _configData._headerData, false, true, true, false);
                }

                this.BodyValuesFillingProcess(bfd, rowData, transId, tabId, editClicked, transactionType);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.ExpensesTab))
            {
                LandevelTransHelper _fTransHelper = new LandevelTransHelper();
                _fTransHelper.CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        /// <summary>
        /// Acts only on the descriptor addressed "B1". The row's PriceListId is used when it is
        /// positive, otherwise its PricingGroupMId; with PriceListId 0 and PricingGroupMId 4, 4 is
        /// used. Product properties are set before the barcodes are assigned for the header
        /// customer's id.
        /// </summary>
        public void BodyValuesFillingProcess(BFD bfd,
            FTransDynamicData rowData, long transId, int tabId, bool editClicked, string transactionType)
        {
            long transDtlId = rowData.GetLongTValue(FCols.TransDetailId.ToString());

            if (bfd.address == "B1")
            {
                int priceListId = 0;

                if (rowData.GetIntTValue(FCols.PriceListId.ToString()) > 0)
                {
                    priceListId = rowData.GetIntTValue(FCols.PriceListId.ToString());
                }
                else
                    priceListId = rowData.GetIntTValue(FCols.PricingGroupMId.ToString());

                LandevelTransHelper _fTransHelper = new LandevelTransHelper();
                _fTransHelper.SetProductProperties(rowData, FCols.Product.ToString());

                this._smCalHelper.AssignSMBarcodes(transId, priceListId, rowData, tabId, transDtlId,
                     FCols.Barcode.ToString(), editClicked,
                    _configData._headerData.GetCMDTValue(FCols.Customer.ToString()).Id,
                    transactionType);
            }

        }

        /// <summary>
        /// A non-empty interface type uses the edit-mode bill calculation in place of the
        /// three-step recompute. The base calculation runs afterwards in both cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd,string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _smCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
            }
            else
            {
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);

                _smCalHelper.CalculateBV(_configData);
                _smCalHelper.CalculateBillValueAndBalance(_configData);
            }

            base.BillValueCalculation(bfd, typeOfInterface);
        }



        #endregion



        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);
            return 0;
        }

        /// <summary>
        /// Runs the local browse and import before the base handler.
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
        /// Loads body master data into every descriptor from the import features data that
        /// BrowseAndImportProcess stored, then reads the main body rows. Each row's barcode text is
        /// split on commas, so "A1,B2" gives two entries, and stored on the row as a Barcodes list.
        /// The row is then recalculated, and all rows are reassigned to the grid at the end.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

            ObservableCollection<FTransDynamicData> rowList;

            LandevelImportProcess _fip = new LandevelImportProcess();

            _fip.GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);

            rowList = _dexph.GetBodyDataSource(bfd);
            
            for (int i = 0; i < rowList.Count(); i++)
            {   
                string barcode= rowList[i].GetStringTValue(FCols.Barcode.ToString());
                if (!string.IsNullOrEmpty(barcode))
                {
                    string[] barcodesSplit = barcode.Split(',');
                    if (barcodesSplit != null && barcodesSplit.Count() > 0)
                    {
                        // The barcode type is read once for each row that has barcodes. If it is
                        // neither Actual nor System, the row gets an empty list.
                        string str = new SMMenuHelper().GetTransBarcodeTypes(FMData);

                        List<CommonMstData> valList = new List<CommonMstData>();

                        for (int j = 0; j < barcodesSplit.Count(); j++)
                        {
                            if (str.Equals(TransBarcodeTypes.Actual.ToString()))
                            {
                                // Actual barcodes are kept as typed, with id 0.
                                valList.Add(new CommonMstData(0, barcodesSplit[j]));
                            }
                            else if (str.Equals(TransBarcodeTypes.System.ToString()))
                            {
                                // System barcodes are looked up in FBarcodeMst. Single quotes are
                                // doubled so the barcode stays inside the SQL string literal, and
                                // barcodes with no match are left out of the list.
                                string selQry = @"Select BarcodeId  from dbo.FBarcodeMst where barcode = '" +
                                    barcodesSplit[j].Replace("'", "''") + "'";

                                string dbResult = new GetDataBaseResultHelper().GetResultFromDB(selQry);

                                if (!string.IsNullOrEmpty(dbResult))
                                {
                                    valList.Add(new CommonMstData(Convert.ToInt32(dbResult),barcodesSplit[j]));
                                }
                            }
                        }

                        rowList[i].AddMemberToDict(FCols.Barcodes.ToString(), FDataTypes.CL.ToString(), valList);
                    }
                }

                _smCalHelper.SMCalculations(rowList[i], _configData._headerData, false, true, true, false);
                AllBodyFunctionsCalculations(rowList[i], bfd.bodyColsList, string.Empty);
            }

            _dexph.AssignItemSourceToDataGrid(bfd,rowList);
        }

        /// <summary>
        /// Reads the import features for this menu item. With no header entries it only shows a
        /// message. Otherwise the configuration is rebuilt from the transaction columns and the
        /// import preparation, and the data is browsed in. The window is closed in every case.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess _fp=new LandevelImportProcess();
            ImportFeaturesData ifd = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);

            if (ifd.headerList.Count() > 0)
            {
                _configData = _fp.TransactionImportColumnsPreparation(ifd,
                    new SMScreenConfigData().GetTransactionColumns(FMData,
                        _configData, this), this);

                string str = _fp.TransBrowseAndImportProcess(FMData,
                    _configData, ifd);

                // Unlike the save and update paths, the layout is rebuilt here when the returned
                // string is non-empty.
                if (!string.IsNullOrEmpty(str))
                {
                    ImportDesignProcess();

                    // Stored after ImportDesignProcess because that step replaces _viewModel; set
                    // earlier, it would be lost.
                    _viewModel._ifd = ifd;

                    BFD dgBFD = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

                    // Binds the body grid to the default view of its DataTable once the layout has
                    // been rebuilt.
                    dgBFD.dgBody.ItemsSource = dgBFD.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Info, "Import Columns Not found.").ShowDialog();

            win.Close();
        }

        /// <summary>
        /// Recreates the validation helper, view model, grid, designer and panel, then runs Design
        /// again. It keeps the current _configData, so the new layout reflects the imported
        /// columns.
        /// </summary>
        void ImportDesignProcess()
        {
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();

            _dh = new LandevelTransDesigner(this);

            mainGridPanel = _oth.MainGridProcess(mainGrid);
            this.Design();
        }

        public override int ImportSaveTransaction()
        {
            // Saves the imported data using the import features data stored by
            // BrowseAndImportProcess.
            new LandevelImportProcess().ImportSaveProcess(this,_configData, _viewModel._ifd);

            return 0;
        }

        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            // Recomputes the value before roundoff from the main body, then the bill value and
            // balance.
            BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);

            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _smCalHelper.CalculateBillValueAndBalance(_configData);

            return 0;
        }
    }
}

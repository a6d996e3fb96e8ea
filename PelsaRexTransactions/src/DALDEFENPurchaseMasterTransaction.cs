/*
 * Drives a purchase-style transaction screen. The constructor builds the column configuration, the
 * designer and the grid. Later user events (menu items, focus leaving a field, buttons,
 * checkboxes, import) are routed by column address: an "H" prefix means a header field and a "B"
 * prefix a body grid cell. Edits go to _daldefenCalHelper, which recomputes row or header values
 * and then the bill totals, so most handlers end with CalculateBVBfrRoundoff followed by
 * CalculateBillValueAndBalance. Save, update, print and delete validate the shared _configData,
 * pass it to query builders and treat an empty database result as success, while import rebuilds
 * _configData, _viewModel and the grid.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TalleTor.LandevelEnums;
using static GarlaRex.Helpers.FInfinityEnums;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Overrides FusilBaseTrans hooks; each override either works on _configData directly or
    /// delegates to a helper object, many of them created for the single call.
    /// </summary>
    public class DALDEFENPurchaseMasterTransaction : FusilBaseTrans
    {
        /// <summary>
        /// Header and body validator used by ValidTransaction; ImportDesignProcess replaces it with
        /// a new instance when an import redesigns the screen.
        /// </summary>
        FusilTransValidationHelper _valHel;
        /// <summary>
        /// mainGrid receives the designed header and body; mainGridPanel is the container that
        /// _oth.MainGridProcess returns for it, and it becomes the control's content.
        /// </summary>
        public CustomGrid mainGrid, mainGridPanel;
        /// <summary>
        /// Performs row, header and bill-total calculations; nearly every edit, button and import
        /// handler below calls into it.
        /// </summary>
        private DALDEFENCalculationHelper _daldefenCalHelper;
        public FusilTransProcess _oth;
        /// <summary>
        /// Designer that builds the header and body into mainGrid and handles row delete, row
        /// modify and row edit ending.
        /// </summary>
        FusilTransDesigner _dh;
        /// <summary>
        /// Holds per-transaction state read and written across this class: trans id, voucher series
        /// and number, manual voucher values and the import features (_ifd).
        /// </summary>
        internal FTransViewModel _viewModel;
        private FIDevExpHelper _dexph;
        public DALDEFENPurchaseMasterTransaction(FusilMenuItemData fmData)
            : base(fmData)
        {
            // FMData is set first because the view model and both configuration passes below are
            // built from it.
            FMData = fmData;
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new FusilTransDesigner(this);
            // The configuration is built in two passes: the default transaction columns for this
            // menu item, then the screen configuration for the logged-in user's role applied on
            // top. Each pass returns the object that replaces _configData.
            this._configData = new FTransFeaturesData();
            this._configData = new DALDEFENScreenConfigData().GetTransactionColumns(fmData, this._configData, this);
            this._configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, this._configData);
            // MainGridProcess needs mainGrid to exist, and Design needs the panel, _dh and the
            // final _configData, so these steps must stay after the configuration passes.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // Work that needs the control to be loaded is deferred to the Loaded event.
            Loaded += BaseTransaction_Loaded;
        }
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the control is loaded; the edit trans id comes from _editTransDetails in
            // the configuration built by the constructor.
            _oth.ScreenLoadingProcess(this._configData, this._configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }
        void Design()
        {
            // Content is set to the panel before the header and body are designed; the panel was
            // built around mainGrid by MainGridProcess.
            Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(this._configData, mainGrid);
            // BodyDesignProcess returns the grid, and that result replaces mainGrid.
            mainGrid = _dh.BodyDesignProcess(this._configData, mainGrid);
        }
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem curMenu = sender as CustomMenuItem;
                if (curMenu != null)
                {
                    // Menu items are matched by their header text, so this depends on the exact
                    // captions "Delete" and "Modify".
                    if (curMenu.Header.Equals("Delete"))
                    {
                        // After the row is removed, the totals are recomputed for the tab at the
                        // menu item's address. The removed row data is returned to the caller.
                        FTransDynamicData rowData = _dh.RowDeleteProcess(curMenu, this._configData, this);
                        BFD bfd = _fdh.GetBFD(curMenu.address, this._configData);
                        _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, this._configData);
                        _daldefenCalHelper.CalculateBillValueAndBalance(this._configData);
                        return rowData;
                    }
                    else if (curMenu.Header.Equals("Modify"))
                    {
                        FTransDynamicData rowData = _dh.RowModifyProcess(curMenu, this._configData, this);
                    }
                }
            }
            // Modify, any other menu item, and a sender that is not a CustomMenuItem all end here
            // with null.
            return null;
        }
        /// <summary>
        /// Returns true only if at least one barcode entry was seen and no checked barcode failed
        /// the status check. Example with ids {0, 14}: id 0 sets status true without a lookup; for
        /// 14, a false CheckBarcodeStatus shows the sold message and returns false at once. An
        /// empty barcode list returns false.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            var status = false;
            List<CommonMstData> barcodeIds = _dexph.GetBarcodeList(rowData);
            for (var b = 0; b < barcodeIds.Count(); b++)
            {
                // Ids of zero or less skip the database status check and count as deletable.
                if (barcodeIds[b].Id > 0)
                {
                    bool usedBarcodeStatus = _fdh.CheckBarcodeStatus(barcodeIds[b].Id);
                    if (usedBarcodeStatus)
                    {
                        status = true; //continue to delete.
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Message, "Barcodes Sold. You can not delete the row.").ShowDialog();
                        return false;
                    }
                }
                else
                    status = true;
            }
            return status;
        }
        /// <summary>
        /// Overrides the base property; the constructor sets it before building anything from it.
        /// </summary>
        public override FusilMenuItemData FMData { get; set; }
        /// <summary>
        /// Base checks run first. The result then rests on header validation and body validation,
        /// and the body is validated only when the header passes.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();
            if (this._valHel.HeaderValidation(this._configData, this._configData._headerData))
            {
                if (this._valHel.BodyValidation(this._configData))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded; the form is cleared only on success.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                this.TransClearProcess();
            }
            return 1;
        }
        /// <summary>
        /// Commits pending row edits, requires FMData.UserTransaction, validates, then saves. An
        /// empty result string from SavingTransaction means success; any other text shows a warning
        /// and returns false. When UserTransaction is false nothing is validated or saved and no
        /// message is shown.
        /// </summary>
        public bool SaveProcess()
        {
            // Runs before validation so values still being edited in a grid row are part of the
            // checks and of the saved query.
            RowEditEndingProcessBeforeSave();
            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string result = SavingTransaction();

                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterSave(this._configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Warning, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Ends row editing on every body grid before saving
        /// </summary>
        void RowEditEndingProcessBeforeSave()
        {
            for (var f = 0; f < this._configData.BfdList.Count; f++)
            {
                _dh.RowEditEndingProcess(null, null, this._configData.BfdList[f]);
            }
        }

        /// <summary>
        /// Saving Trnasaction into DB
        /// Aggregate all fields into one string
        /// Save it in DB
        /// </summary>
        /// <returns></returns>
        public override string SavingTransaction()
        {
            StringBuilder builder = new StringBuilder();
            // The view model builds the whole save query from the configuration and the screen
            // functionality list; the builder holds just that one line.
            string transAlias = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);
            builder.AppendLine(transAlias);
            // Returns the database helper's result text; SaveProcess treats an empty string as
            // success.
            return new GetDataBaseResultHelper().ExecuteQueryFromDB(builder.ToString());
        }
        //Clear all transaction values
        public virtual void TransClearProcess()
        {
            // Resetting the trans id, voucher number and series stops the saved transaction's
            // identifiers from carrying over to the next entry.
            this._viewModel._transId = 0;
            this._viewModel.voucherNo = 0;
            this._viewModel._voucherSeries = string.Empty;
            _fdh.HeaderClearProcess(this._configData);
            _fdh.BodyClearProcess(this._configData);
        }
        //Edit Transaction
        public override void EditTransaction(Boolean showWindow)
        {
            base.EditTransaction(showWindow);
        }
        /// <summary>
        /// Refreshes only after a successful update and returns 0 in every case.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (this.UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }
        //Perform Transaction Updation
        private bool UpdateProcess()
        {
            // Updating needs an existing transaction: an edit trans id of 0 or less returns false
            // with no validation and no message.
            if (this._configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query is built from the configuration for that trans id; as with
                    // saving, an empty database result means success.
                    string strResult = new FusilTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this._configData.screenFunctionalityList, FMData);
                    string editResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(strResult);

                    if (string.IsNullOrEmpty(editResult))
                    {
                        _viewModel.GetMsgAfterUpdate(this._configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Warning, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        //update and print
        public override int UpdatePrintTransaction()
        {
            // Prints with mode 1, the same mode as PrintTransaction, and refreshes, but only when
            // the update succeeded.
            if (UpdateProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(FMData, this._configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Prinitng the design format
        /// </summary>
        public override void PrintDesignTransaction()
        {
            new FusilTransPrintProcess().PrintDesignProcess(this, FMData, FusilPrintMode.Design, this._configData);
        }
        /// <summary>
        /// Saves first, then prints only when the view model confirms the trans id, series and
        /// number, and clears the screen after printing. Always returns true, even when saving
        /// fails.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                    // SaveProcess does not call TransClearProcess, so _transId, _voucherSeries and
                    // voucherNo have not been reset yet when they are checked here.
                    if (this._viewModel.CheckTransIdBeforePrint(this._viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                    {
                        new FusilTransPrintProcess().PrintTransactionProcess(FMData, this._configData, 1);
                        TransClearProcess();
                    }
                
            }
            return true;
        }
        public override bool ReprintTransaction(Boolean showWindow)
        {
            // The reprint process returns the chosen voucher id. Printing with mode 2 and clearing
            // happen only when that id is positive.
            var vchId = new TransReprintProcess().ReprintTransactionProcess(FMData, this._configData, this, showWindow);
            if (vchId > 0)
            {
                new FusilTransPrintProcess().PrintTransactionProcess(FMData, this._configData, 2);
                TransClearProcess();
            }
            return true;
        }
        /// <summary>
        /// Cancelling does no local work and reports 1.
        /// </summary>
        public override int CancelTransaction()
        {
            return 1;
        }

        public override int DeleteTransaction(Boolean showWindow)
        {
            this.DeleteTransactionProcess(this._configData.screenFunctionalityList, showWindow);
            return 0;
        }
        /// <summary>
        /// The delete helper gets the header entry date and writes the selected trans id into
        /// _viewModel._transId through an out parameter. A positive id goes on to the stock update
        /// query and DeleteMechanism, whose result is returned; otherwise 0 is returned and nothing
        /// else runs.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            var bIds = (string[])null;
            var deleResult = new FTransDeleteHelper().DeleteTransactionProcess(this._configData._headerData.GetStringTValue(FCols.transEntryDate.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (this._viewModel._transId > 0)
            {
                // The current-stock query is built before the delete and passed into
                // DeleteMechanism, together with the voucher series and number from the delete
                // result.
                var UCS = new CurrentStockHelper().DALDEFENUpdateFcurrentStockQueryInDelete(this._viewModel._transId);

                return new FTransDeleteHelper().DeleteMechanism(this, bIds, this._configData, this._viewModel._transId, deleResult.VoucherSeries, deleResult.VoucherNo, FMData, this._configData._headerData.GetStringTValue(FCols.transEntryDate.ToString()).ToString(), screenFunctionalityList, UCS, showWindow);
            }
            else return 0;
        }
        public override void ViewTransaction(Boolean showWindow)
        {
                // The view process is disposed when the using block ends, before the base view
                // handling runs.
                using (var windowView = new FusilTransViewProcess(this))
                {
                    var transId = windowView.ViewTransactionProcess(FMData, this._configData, this, showWindow);
                }
            base.ViewTransaction(showWindow);
        }
        //Manual Voucher
        public override int ManualVoucherTransaction()
        {
            // Writes the manual voucher series, number and flag straight into the view model
            // through out parameters.
            this._fdh.ManualVoucherProcess(this, FMData, out this._viewModel.manualVoucherSeries, out this._viewModel.manualVoucherNo, out this._viewModel.manualVoucher);
            return 0;
        }
        /// <summary>
        /// Configures the transaction columns
        /// </summary>
        /// <returns></returns>
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, this._configData, this);
            return true;
        }
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            // Lock days come from the menu item data and the date from the header entry date
            // field; Convert.ToDateTime returns DateTime.MinValue if that value is null.
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(this._configData._headerData.GetTValue(FCols.transEntryDate.ToString()));
        }
        public override int DatePickerSelectedDateChanged(Object sender, TransColumnPropertiesData columnData)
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
        /// Recalculates after focus leaves a field. Header fields ("H" addresses) are matched by
        /// column name and usually recompute every Stock row or the header values, then the totals.
        /// Body cells ("B" addresses) recompute only the edited row and then the totals of that
        /// cell's own tab. Columns not listed only reach the base handler, which runs in every
        /// case.
        /// </summary>
        public override int LostKeyboardFocus(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if ((columnData != null) && columnData.Address.StartsWith("H"))
            {
                BFD bfd, bfdF, bfd1, bfd2, bfd3;
                switch (columnData.ColumnName)
                {

                    // A date change recomputes every Stock row but leaves the header values and
                    // bill totals as they are.
                    case "Date":
                        bfd = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                        _daldefenCalHelper.DALDEFENCalculationsForAllRows(bfd, _configData._headerData, true, true, false);
                        break;
                    // Branch and location changes reload dependent lookups in the header: a branch
                    // fills the ToLocation choices and a location fills the FromBinId choices.
                    case "STToBranch":
                        _fdh.GetLocationsByBranch(columnData.ColumnName, DALDEFENColNames.ToLocation.ToString(), _configData._headerData);
                        break;
                    case "ToLocation":
                        _fdh.GetBinsByLocation(columnData.ColumnName, FCols.FromBinId.ToString(), _configData._headerData);
                        break;
                    // A price list change recomputes every Stock row, the header values and then
                    // the totals. TaxClassId below does the same with the first flag false, and
                    // DiscStructure leaves out the header step.
                    case "PriceListId":
                        bfdF = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                        _daldefenCalHelper.DALDEFENCalculationsForAllRows(bfdF, _configData._headerData, true, true, false);
                        _daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                        _daldefenCalHelper.CalculateBVBfrRoundoff(bfdF, _configData);
                        _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    case "TaxClassId":
                        bfd1 = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                        _daldefenCalHelper.DALDEFENCalculationsForAllRows(bfd1, _configData._headerData, false, true, false);
                        _daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        _daldefenCalHelper.CalculateBVBfrRoundoff(bfd1, _configData);
                        _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    case "DiscStructure":
                        bfd2 = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                        _daldefenCalHelper.DALDEFENCalculationsForAllRows(bfd2, _configData._headerData, true, true, false);
                        _daldefenCalHelper.CalculateBVBfrRoundoff(bfd2, _configData);
                        _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    // Header product entry (HProduct and ProductAlias) passes true as the last
                    // flag, unlike the header quantity, rate and discount fields. These header
                    // cases update header values only, not the bill totals.
                    case "HProduct":
                        _daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                        break;
                    case "HQty":
                    case "HRate":
                    case "HDiscRate":
                        _daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        break;
                    // Entering a header discount amount first zeroes the discount rate, so an
                    // earlier rate is not kept alongside the entered amount.
                    case "HDisc":
                        _configData._headerData.AssignKeyValue(FCols.DiscRate.ToString(), 0M);
                        _daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        break;
                    case "Cash":
                    case "Card":
                        // Cash and card amounts only recompute the refund, not the bill value.
                        _daldefenCalHelper.CalculateRefund(_configData._headerData);
                        break;
                    // The alias is processed through _fdh before the header calculation runs on
                    // the header data.
                    case "ProductAlias":
                        _fdh.ProductAliasProcess(this._configData);
                        _daldefenCalHelper.DALDEFENHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                        break;
                    // A round-off type change runs both total steps. Editing BVBfrRoundoff itself
                    // skips recomputing it and only derives the bill value and balance from the
                    // entered figure.
                    case "RoundoffTypeId":
                        bfd3 = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                        _daldefenCalHelper.CalculateBVBfrRoundoff(bfd3, _configData);
                        _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    case "BVBfrRoundoff":
                        _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                }
            }
            else if ((columnData != null) && columnData.Address.StartsWith("B"))
            {
                // The BFD is looked up from the edited cell's own address, so the totals below are
                // computed for the tab that was edited.
                BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                        case "Rate":
                            _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, true, false);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "DiscRate":
                            // A discount rate of zero also clears the discount amount before the
                            // row is recalculated; a non-zero rate leaves Disc unchanged at this
                            // point.
                            if (rowData.GetDecimalTValue(FCols.DiscRate.ToString()).Equals(0M)) rowData.AssignKeyValue(FCols.Disc.ToString(), 0M);
                            _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, true, false);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "Disc":
                            // Entering an amount zeroes the rate. For example, rate 10 with an
                            // amount typed as 25 becomes rate 0 and amount 25 before the row is
                            // recalculated.
                            rowData.AssignKeyValue(FCols.DiscRate.ToString(), 0M);
                            _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, true, false);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "GMD":
                            // A GMD edit uses its own row calculation instead of
                            // DALDEFENCalculations, and then the same two total steps.
                            _daldefenCalHelper.CalculateAfterGMDValues(rowData, _configData._headerData);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        /// <summary>
        /// Header buttons are matched by column name. Body buttons act on the row and on a copy of
        /// the tab's body data. The base handler runs after every case.
        /// </summary>
        public override int ButtonProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // curTabBfd always points at the Stock tab, whichever header button was pressed;
                // the add buttons recompute the totals against it.
                var curTabBfd = new FusilDesignerHelper().GetBFD(FTabs.Stock.ToString(), this._configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "InAdd":
                            // The returned row is not kept; only the recomputed totals follow.
                            // InAdd uses DALDEFENInputAddProcess with the column data, and OutAdd
                            // uses EHASIAddProcess.
                            var data = AddButtonClickProcess(columnData);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(curTabBfd, _configData);
                            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "OutAdd":
                            var datat = AddButtonClickProcessForOut();
                            _daldefenCalHelper.CalculateBVBfrRoundoff(curTabBfd, _configData);
                            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "CD":
                            ChargesDeductionsProcess();
                            break;
                        case "Pay":
                            PaymentsProcess();
                            break;
                        case "MstRefresh":
                            MstRefreshProcess();
                            break;
                        case "PC":
                            //7859 - Party Creation Link
                            FusilDesignerOthersHelper _fdh = new FusilDesignerOthersHelper();
                            // The local _fdh declared just above is a new
                            // FusilDesignerOthersHelper; inside this switch block it hides the
                            // _fdh member used by the rest of the class.
                            _fdh.PartyCreationProcess(this._configData, FCols.Customer.ToString());
                            break;
                        case "CS":
                            BtnCustomerSearch();
                            break;
                        case "CC":
                            BtnCustomerCreation();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    var bfd = this._fdh.GetBFD(columnData.Address, this._configData);
                    if (rowData != null)
                    {
                        // ToList copies the tab's body source into a new list before it is handed
                        // to the out add process.
                        var cpBodyDataSource = this._dexph.GetBodyDataSource(bfd).ToList();
                        switch (columnData.ColumnName)
                        {
                            // InDALDEFEN passes the column data and the row, while OutDALDEFEN
                            // passes the row and the copied body list.
                            case "InDALDEFEN":
                                DALDEFENButtonClickProcess(rowData, cpBodyDataSource, columnData);
                                break;
                            case "OutDALDEFEN":
                                DALDEFENButtonClickProcessForOut(rowData, cpBodyDataSource);
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }
        private void BtnCustomerSearch()
        {
            // The window is created with the header data and disposed when the empty using block
            // ends; nothing else here uses it.
            using (var window = new FCustomerSearch(_configData._headerData)) { }
        }
        private void BtnCustomerCreation()
        {
            using (var window = new FCustomerCreation(_configData._headerData)) { }
        }
        /// <summary>
        /// Clears the session's cached master lists before reloading them, then refreshes the
        /// transaction so it is shown with the reloaded lists.
        /// </summary>
        void MstRefreshProcess() //6772
        {
            LoginUserSession.LoginSessionMstList.Clear();
            GetMstListHelper gmh = new GetMstListHelper();
            gmh.GetLoginMstListLoading();
            RefreshTransaction();
        }
        void ChargesDeductionsProcess()
        {
            // Totals are recomputed for the Stock tab after the window is created and before it is
            // disposed, so any change it made to the header data is counted in the bill.
            using (var window = new FChargesDeductionsUC(_configData._headerData, (int)TransMode.NewMode, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }
        void PaymentsProcess()
        {
            // Same pattern as charges and deductions: create the payments window on the header
            // data, then recompute the Stock tab totals before disposal.
            using (var window = new FInfinityPayments(_configData._headerData, (int)TransMode.NewMode, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }
        /// <summary>
        /// Each call passes a new empty list as the row list argument, together with the header
        /// data and configuration.
        /// </summary>
        private FTransDynamicData AddButtonClickProcess(TransColumnPropertiesData columnData)
        {
            DALDEFENInputAddProcess eaddp = new DALDEFENInputAddProcess();
            return eaddp.AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), columnData, _configData);
        }
        private FTransDynamicData AddButtonClickProcessForOut()
        {
            EHASIAddProcess eaddp = new EHASIAddProcess();
            return eaddp.AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), _configData, false);
        }
        /// <summary>
        /// The input add process receives the row, the column data and the configuration; the out
        /// variant below passes the copied body list instead.
        /// </summary>
        void DALDEFENButtonClickProcess(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource, TransColumnPropertiesData columnData)
        {
            DALDEFENInputAddProcess eaddp = new DALDEFENInputAddProcess();
            eaddp.DALDEFENButtonClickProcess(rowData, columnData, _configData);
        }
        private void DALDEFENButtonClickProcessForOut(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource)
        {
            EHASIAddProcess eaddp = new EHASIAddProcess();
            eaddp.DALDEFENButtonClickProcess(rowData, cpBodyDataSource, _configData);
        }
        /// <summary>
        /// CheckBoxProcess Processing of button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public override int CheckBoxProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // Only the header Inclusive checkbox triggers work: header values first, then every
            // Stock row with the same flags, then the two total steps.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            _daldefenCalHelper.DALDEFENCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _daldefenCalHelper.DALDEFENCalculationsForAllRows(bfd, _configData._headerData, false, true, false);
                            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        private void IsFinanceProcess(TransColumnPropertiesData columnData)
        {
            _fdh.SetLinkedColumnsVisibility(_configData._headerData, columnData); //#8309 isFinance processing			
        }

        /// <summary>
        /// Configling the columns fpr current tabs while calling designer
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public override FTransFeaturesData GetTransConfigBtnClick(Object sender)
        {
            // Builds the default column set into a new features object, without the role
            // configuration that the constructor applies.
            return new DALDEFENScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }

        /// <summary>
        /// Assigning default values and redesigning table on changing menu
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public override FTransFeaturesData GetTransConfigRestoreClick(Object sender)
        {
            // Identical to the config button: the defaults are built into a fresh features object.
            return new DALDEFENScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }

        /// <summary>
        /// for designing subwindows like paydebit history, csusttransactions, etc
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="menuItemId"></param>
        /// <returns></returns>
        public override FTransFeaturesData GetSubWindowsConfigData(Object sender, int menuItemId)
        {
            // Prepares the sub-window columns in design-only mode for the given menu item id.
            return new DALDEFENScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(), this, (int)SubWindowFunctionality.DesignOnly);
        }
        /// <summary>
        /// transaction bill based barcodes for stock based  and for rows, charges deductions & taxes - second parameter changes based on trans type.
        /// </summary>
        /// <param name="bfd"></param>
        /// <param name="rowData"></param>
        /// <param name="transId"></param>
        /// <param name="tabId"></param>
        /// <param name="transactionType"></param>
        /// <param name="btnConfigData"></param>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, Int64 transId, Int32 tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            // Only the Stock tab with tab id 0 fills barcodes and recalculates the row. The
            // delivery tab recalculates charges, deductions and taxes for the row, and other tabs
            // do nothing.
            if (tabId == 0 && bfd.address.Equals(FTabs.Stock.ToString()))
            {
                var editClicked = false;
                // Only the EditNormal interface type counts as an edit; every other value leaves
                // editClicked false.
                if (transactionType.Equals(TypeOfInterface.EditNormal.ToString()))
                    editClicked = true;
                else editClicked = false;
                BodyValuesFillingProcess(bfd, rowData, transId, tabId, editClicked);
                // The row is recalculated after its barcodes are assigned, with the last flag
                // true.
                _daldefenCalHelper.DALDEFENCalculations(rowData, _configData._headerData, false, false, true);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.Delivery))//delivery tab id
            {
                new FusilTransHelper().CalculateChargesDeductionsTaxes(rowData, false); //7535 - For adding charges deduction based on delivery charges - bill
            }
        }
        //For filling barcode
        void BodyValuesFillingProcess(BFD bfd, FTransDynamicData rowData, Int64 transId, Int32 tabId, bool editClicked)
        {
            long productId = rowData.GetLongTValue(FCols.ProductId.ToString());
            // Only the B1 address is handled; any other address does nothing.
            switch (bfd.address)
            {
                case "B1":
                    int stockLedgerId = 0;
                    var transIdKey = FCols.Transid.ToString();
                    // A row with a product id uses its BatchId as the stock ledger id, otherwise
                    // the row's Transid. For example, ProductId "42" with BatchId 7 gives 7.
                    if (!string.IsNullOrEmpty(rowData.GetStringTValue(FCols.ProductId.ToString())))
                    {
                        stockLedgerId = rowData.GetIntTValue(FCols.BatchId.ToString());
                        transIdKey = FCols.BatchId.ToString();
                    }
                    else
                        stockLedgerId = rowData.GetIntTValue(FCols.Transid.ToString());
                    new DALDEFENTransHelper().AssignDALDEFENBarcodes(transId, stockLedgerId, 0, rowData, tabId, productId, editClicked);
                    break;
            }
        }
        public override int ImportColumns()
        {
            new FusilImportProcess().ImportColumnsProcess(this.FMData, _configData);
            return 0;
        }
        /// <summary>
        /// Runs the local import first, then returns whatever the base handler returns.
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
        private void ImportCalculationProcess()
        {
            // Loads master data for the imported body rows into the grids first. Then each Stock
            // row's comma-separated barcode text becomes a BarcodeMst list and the row is
            // recalculated, and finally the rows are assigned back as the grid's item source.
            var bfd = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
            new FusilImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            var bodyd = _dexph.GetBodyDataSource(bfd);
            for (var b = 0; b < bodyd.Count(); b++)
            {
                var barcodesData = bodyd[b].GetStringTValue(FCols.BarcodeTxt.ToString());
                if (!string.IsNullOrEmpty(barcodesData))
                {
                    // For example, "AB1,AB2" gives two entries. Under the Barcode type each
                    // becomes id 0 with its text; under BarcodeTxt each is looked up in
                    // FBarcodeMst and added only if an id comes back. With any other type the list
                    // stays empty but is still stored on the row.
                    var barcodes = barcodesData.Split(',');
                    if (barcodes != null && barcodes.Count() > 0)
                    {
                        var barcodeType = new DALDEFENMenuHelper().GetTransBarcodeTypes(this.FMData);
                        var barcodelist = new List<CommonMstData>();
                        for (var j = 0; j < barcodes.Count(); j++)
                        {
                            if (barcodeType.Equals(TransBarcodeTypes.Barcode.ToString()))
                            {
                                barcodelist.Add(new CommonMstData(0, barcodes[j]));
                            }
                            else if (barcodeType.Equals(TransBarcodeTypes.BarcodeTxt.ToString()))
                            {
                                // Single quotes in the barcode text are doubled so the value stays
                                // inside the SQL string literal.
                                var dt = $"Select BarcodeId  from dbo.FBarcodeMst where barcode = '{barcodes[j].Replace("'", "''")}'";
                                string barcodeId = new GetDataBaseResultHelper().GetResultFromDB(dt);
                                if (!string.IsNullOrEmpty(barcodeId))
                                    barcodelist.Add(new CommonMstData(Convert.ToInt32(barcodeId), barcodes[j]));
                            }
                        }
                        bodyd[b].AddMemberToDict(FCols.BarcodeMst.ToString(), FDataTypes.CommonMstData.ToString(), barcodelist);
                    }

                }
                // Rows without barcode text are still recalculated.
                _daldefenCalHelper.DALDEFENCalculations(bodyd[b], _configData._headerData, false, true, true);
            }
            _dexph.AssignItemSourceToDataGrid(bfd, bodyd);
        }
        /// <summary>
        /// Column preparation starts from a fresh default column set merged with the import
        /// features. The screen is rebuilt only when the import returns non-empty text, and the
        /// calling window is closed on every path, including when no import columns exist.
        /// </summary>
        void BrowseAndImportProcess(CustomWindow win)
        {
            var eph = new FusilImportProcess();
            var ifd = new FusilImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                this._configData = eph.TransactionImportColumnsPreparation(ifd, new DALDEFENScreenConfigData().GetTransactionColumns(FMData, this._configData, this),
                                                            this);
                var imRes = eph.TransBrowseAndImportProcess(FMData, this._configData, ifd);
                if (!string.IsNullOrEmpty(imRes))
                {
                    // ImportDesignProcess replaces _viewModel, so _ifd must be stored after it or
                    // it would be lost.
                    ImportDesignProcess();
                    _viewModel._ifd = ifd;
                    BFD bfd = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
                    // The Stock grid is rebound to its table's default view so the imported rows
                    // appear.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Message, "Import Columns Not found.").ShowDialog();
            win.Close();
        }
        void ImportDesignProcess()
        {
            // Repeats the constructor's design steps with the current _configData, replacing the
            // validator, view model, grid and designer so the screen is redrawn from the import
            // columns.
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new FusilTransDesigner(this);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }
        public override int ImportSaveTransaction()
        {
            // Saving uses the import features that BrowseAndImportProcess stored on the view
            // model.
            new FusilImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }
        /// <summary>
        /// Totals are recomputed for the Stock tab with the same two steps used after edits, and 0
        /// is returned.
        /// </summary>
        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            var bfd = _fdh.GetBFD(FTabs.Stock.ToString(), _configData);
            _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
            return 0;
        }
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            // Any non-empty interface type selects the edit-mode calculation, while null or empty
            // recomputes the before-round-off value for bfd and then the bill. For example,
            // "EditNormal" takes the first branch and "" the second; the base calculation runs
            // afterwards either way.
            if ((typeOfInterface != null) && (!string.IsNullOrEmpty(typeOfInterface)))
            {
                _daldefenCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
            }
            else
            {
                _daldefenCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _daldefenCalHelper.CalculateBillValueAndBalance(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }
    }
}

/*
 * Runs a stock transfer screen that moves goods from the header's StorageBin to its ToStorageBin.
 * The constructor builds _configData and _viewModel, and every command, calculation and save works
 * on the header data and B1 body held there. A save checks the header, the bins, the body and the
 * scanned barcodes. It then sends one SQL batch made of the common transaction query, the from-bin
 * and to-bin FStockLedger rows, and the FCurrentStock updates for both bins. A delete reverses
 * FCurrentStock before removing the transaction's rows, and control events recalculate rates,
 * discounts, taxes and the bill value.
 */
using System;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Views.Designs;
using ZendaVan.BriroRen.Tool;
using System.Windows.Threading;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen.Views.Inventory
{
    /// <summary>
    /// Hosts the transfer screen as a WPF UserControl and answers the transaction commands and
    /// control events that arrive through its three interfaces. Per-screen state lives in
    /// _viewModel and _configData. Most members reach the grid through GetTransBodyFeaturesData
    /// with the B1 tab, so they all act on the same body rows.
    /// </summary>
    public class StockTransfersJSON : UserControl, IFusilTransaction, ITransactionControls, IMenuItem
    {
        #region Properties

        /// <summary>
        /// Built in the constructor from this control and FMData. It also carries the values that
        /// save and delete share. SavingTransaction reads _transId only after GetTransCommonQuery
        /// has run, DeleteTransactionProcess writes _transId through an out argument, and
        /// ManualVoucherProcess sets the manual voucher fields around a single save or print.
        /// </summary>
        TransDynamicViewModel _viewModel;
        /// <summary>
        /// Starts as the system-defined columns from EHASTDesign and is then replaced by the result
        /// of ApplyScreenConfiguraion. Its _headerData holds the date, both bins and the header
        /// product entry fields. Its body features hold the grid rows that the save builders walk.
        /// </summary>
        TransFeaturesData _configData;

        /// <summary>
        /// Menu item data for this screen; LockDays and LastVoucherNo are read from it, and it is
        /// passed to the print, delete, refresh, view and statement helpers.
        /// </summary>
        public FusilMenuItemData FMData { get; set; }

        # endregion

        #region Object Creation



        /// <summary>
        /// The steps run in a fixed order. The column set exists before the view model is created
        /// and configuration is applied to it. MainGridProcess runs before Design because Design
        /// puts _viewModel.mainGridPanel into Content and lays out _viewModel.mainGrid.
        /// ScreenLoadingProcess waits for the Loaded event.
        /// </summary>
        public StockTransfersJSON(FusilMenuItemData fmData)
        {
            FMData = fmData;
            _configData = new EHASTDesign(this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);

            _viewModel.MainGridProcess();
            Design();
            Loaded += StockTransferToBranchJSON_Loaded;
        }

        /// <summary>
        /// Sets no field, so FMData, _viewModel and _configData stay null, and any member that
        /// touches them throws NullReferenceException on an instance built this way.
        /// </summary>
        public StockTransfersJSON(bool forConfiguration) { }

        #endregion

        #region Form Loading and Refreshing Event(StockTransferToBranchJSON_Loaded)

        /// <summary>
        /// Form Loading Event
        /// </summary>
        private void StockTransferToBranchJSON_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF raises Loaded each time the control is attached to a loaded tree, so this
            // loading step can run more than once for one instance.
            _viewModel.ScreenLoadingProcess(_configData);
        }

        #endregion

        #region Design

        /// <summary>
        /// Screen Design
        /// </summary>
        private void Design()
        {
            // Content is set before header and body are designed, so the panel is already the
            // control's content when the design helpers fill mainGrid.
            Content = _viewModel.mainGridPanel;
            // The header design helper returns header data, and that return is written over
            // _configData._headerData; every later header read goes through the returned object.
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData,_viewModel.mainGrid,_configData._headerData);
            // BodyDesignProcess returns a grid, and that return replaces _viewModel.mainGrid.
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData,_viewModel.mainGrid);
        }
        #endregion

        #region IFusilTransaction Members

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// save transaction implementaion
        /// </summary>
        public int SaveTransaction()
        {
            // The form is cleared only when SaveProcess succeeds, so a failed check or database
            // error keeps the entries for correction. The method returns 1 in both cases.
            if (SaveProcess())
            {
                ClearProcess();
            }
            
            return 1;
            
        }

        /// <summary>
        /// update transaction implementation
        /// </summary>
        public int UpdateTransaction()
        {
            // Returns 0 and changes nothing on this screen.
            return 0;

        }

        /// <summary>
        /// edit transaction implementation
        /// </summary>
        public void EditTransaction()
        {
            // Hands the edit command to EditTransactionProcess.
            EditTransactionProcess();
        }

        /// <summary>
        /// print design transaction implementation
        /// </summary>
        public void PrintDesignTransaction()
        {
            // Opens the print template designer in FusilPrintMode.Template with the current column
            // set; nothing is saved.
            _viewModel._th.PrintDesignProcess(FMData, FusilPrintMode.Template, _configData);
        }

        /// <summary>
        /// print transaction implementation
        /// </summary>
        public bool PrintTransaction()
        {
            // Printing requires a successful save first, and the form is cleared after printing.
            // True is returned even when the save fails, so the return value does not tell the two
            // outcomes apart.
            if (SaveProcess())
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        /// <summary>
        /// reprint transaction implementation
        /// </summary>
        public bool ReprintTransaction()
        {
            // Returns true whatever ReprintTransactionProcess finds.
            ReprintTransactionProcess();
            return true;
        }

        /// <summary>
        /// configure transaction implementation
        /// </summary>
        public bool ConfigureTransaction()
        {
            // Passes FMData, the literal 1 and the current column set to the group filtering
            // configuration helper.
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        /// <summary>
        /// valid transaction implementation
        /// </summary>
        public bool ValidTransaction()
        {
            // Returns true without checks; the real checks run in Validation when a save or print
            // is attempted.
            return true;
        }

        /// <summary>
        /// refresh transaction implementation
        /// </summary>
        public void RefreshTransaction()
        {
            // Refresh goes to NewMenuCallingWhenRefreshTransaction with FMData, the same call
            // DeleteMechanism makes after a successful delete.
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }

        /// <summary>
        /// Clear transaction implementation
        /// </summary>
        public void ClearTransaction()
        {
            // Unlike ClearProcess, which empties header and body in place, this command goes
            // through NewMenuCallingWhenClearTransaction.
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }

        /// <summary>
        /// cancel transaction implementation
        /// </summary>
        public int CancelTransaction()
        {
            return 0;

        }

        /// <summary>
        /// delete transaction implementation
        /// </summary>
        public int DeleteTransaction()
        {
            // Returns 0 whether or not a transaction was deleted; the outcome is reported only
            // through the message boxes inside DeleteMechanism.
            DeleteTransactionProcess();
            return 0;
        }


        /// <summary>
        /// Generate the statement of transaction
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            // A new GenerateStatementHelper reads the report data for FMData; the return value is
            // always 0.
            GenerateStatementHelper gsh = new GenerateStatementHelper();
            gsh.GetTransactionToReportData(FMData);
            return 0;
        }

        /// <summary>
        /// view transaction implementation
        /// </summary>
        public void ViewTransaction()
        {
            // Passes FMData and the current column set to TransViewProcess.ViewTransactionProcess.
            TransViewProcess vp = new TransViewProcess();
            vp.ViewTransactionProcess(FMData,_configData);
        }

        /// <summary>
        /// manual voucher transaction implementation
        /// </summary>
        public int ManualVoucherTransaction()
        {
            // Returns 1 once the manual voucher dialog is done, whether or not anything was saved.
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// import transaction implementation
        /// </summary>
        public int ImportTransaction()
        {
            // The three import commands return 0 and do no work on this screen.
            return 0;
        }

        /// <summary>
        /// import save transaction implementation
        /// </summary>
        public int ImportSaveTransaction()
        {
            return 0;
        }

        /// <summary>
        /// import calculate transaction implementation
        /// </summary>
        public int ImportCalculateTransaction()
        {
            return 0;
        }

        /// <summary>
        /// Returns the header Date and passes FMData.LockDays out, so both come from one call.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }
        #endregion

        #region Validation

        /// <summary>
        /// Validation Checking
        /// </summary>
        private bool Validation()
        {
            // Runs four checks in order and stops at the first failure: header fields, distinct
            // bins, body rows, then barcodes against quantities. Only the bin and barcode failures
            // show a message from this method; a failed header or body check just returns false
            // here.
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (BinValidation(_configData._headerData))
                {
                    if (_viewModel._valHel.BodyValidation(_configData))
                    {
                        if (BarcodeValidation())
                        {
                            return true;
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Error, "Mismatch of Qty and Barcodes.").ShowDialog();
                        }
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Bins (FromBin and ToBin) should not be same.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Bin Validation
        /// </summary>
        private bool BinValidation(TransDynamicData headerData)
        {
            // A null header fails. Otherwise the transfer passes only when the two bin ids differ,
            // so StorageBin 7 with ToStorageBin 7 returns false and Validation shows the same-bin
            // message.
            if (headerData != null)
            {
                if (headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id == headerData.GetCommonMstDataResultOfMember(FColumnNames.ToStorageBin.ToString()).Id)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Barcode Validation
        /// </summary>
        private bool BarcodeValidation()
        {
            // Checks the B1 body only; the result of FusilBarcodeHelper.BarcodeValidationWhileSave
            // decides whether Validation shows the Qty and Barcodes mismatch message.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            FusilBarcodeHelper fbh = new FusilBarcodeHelper();
            if (fbh.BarcodeValidationWhileSave(bfd))
                return true;
            else
                return false;
        }

        #endregion

        #region Saving Transaction

        /// <summary>
        /// Saving Transaction
        /// </summary>
        private string SavingTransaction()
        {
            // Must run before _viewModel._transId is read below, because the ledger builders and
            // the stock blocks all embed that id in their SQL.
            string transSaveQuery = _viewModel.GetTransCommonQuery(_configData, FMData);

            StringBuilder sb = new StringBuilder();
            // Body features of the B1 tab, handed to the to-bin ledger builder.
            TransBodyFeaturesData transBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            sb.AppendLine(transSaveQuery);
            // Outgoing ledger rows for the from-bin go in before the incoming rows; both are plain
            // INSERT text that the stock blocks further down read back by TransId.
            sb.AppendLine(BarcodeUpdationInFromBin());
            // This builder skips the last body row unless DontRequiredDefaultRow is 1.
            // BarcodeUpdationInFromBin walks the same rows.
            string tostorageBinQueries = GetBarcodeMstAndCurrentStockQueryPreparationForToBin(transBfd, _configData._headerData, _viewModel._transId);
            sb.AppendLine(tostorageBinQueries);

            // The from-bin stock block comes after all ledger inserts because it selects the
            // transaction's FStockLedger rows; placed earlier in the batch it would find none and
            // change no stock. The bin id comes from the header StorageBin and must equal
            // DALDEFENHeader.BinId for rows to be picked up.
            sb.AppendLine(UpdateFCurrenStockForFromBin(_viewModel._transId, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id));
            // The to-bin block uses the header ToStorageBin id, which must equal
            // FLinkedData.LinkedId for the transaction's rows to be selected.
            sb.AppendLine(UpdateFCurrenStockForToBin(_viewModel._transId, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.ToStorageBin.ToString()).Id));

            // The whole batch goes to the database in one call. An empty returned string means
            // success to SaveProcess, and any other text is treated as a failure.
            string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

            return result;
        }

        /// <summary>
        /// Save Process
        /// </summary>
        private bool SaveProcess()
        {
            // Nothing is written unless Validation passes.
            if (Validation())
            {
                string result = SavingTransaction();
                if (string.IsNullOrEmpty(result))
                {
                    // On an empty result the after-save message runs first, then the optional SMS,
                    // and true lets the callers clear or print.
                    _viewModel.GetMsgAfterSave(_configData);

                    // SMS goes out only when SendSMS is set and only after a successful save.
                    if (_configData.SendSMS)
                    new SMSHelper().AdvSMSProcess(FMData, _configData);

                    return true;
                }
                // Shown when the database call returned text; SaveProcess then returns false, so
                // the form is not cleared.
                new CustomMessageBox(MessageType.Success, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// UpdateFCurrenStockForFromBin
        /// </summary>
        public string UpdateFCurrenStockForFromBin(long transId, long binId)
        {
            // Builds a T-SQL block that takes the from-bin side of transaction transId out of
            // FCurrentStock. It selects the ledger rows with OutputQty != 0 whose DALDEFENHeader.BinId
            // equals binId. It then applies them one row at a time, in EntityId order. Going one
            // row at a time means a barcode that appears twice in the transaction is inserted on
            // its first row and updated on later rows. A set-based insert would add it twice. If
            // no ledger rows match, the max row number is NULL, the while test is never true and
            // nothing changes. For an existing stock row the new quantity is Qty + InputQty -
            // OutputQty, so 5 on hand minus an output of 2 leaves 3. A barcode with no row in the
            // bin is inserted with -OutputQty, for example -1 for one serial unit. The Qty = 0
            // delete is not limited to this bin or barcode, so it removes every zero row in
            // FCurrentStock.
            string query = " BEGIN " + Environment.NewLine +
                        " select ROW_NUMBER() over(order by sl.EntityId) as TempRNo, sl.*,h.BinId into #tempInsertAllBarcodes from " + FTables.FStockLedger.ToString() + " sl " + Environment.NewLine +
                        " join dbo.DALDEFENHeader h on sl.TransId=h.TransId where sl.TransId =" + transId.ToString() + " and h.BinId = " + binId.ToString() + " and sl.OutputQty != 0" + Environment.NewLine +
                        " declare @insertRowNo int " + Environment.NewLine +
                        " set @insertRowNo = 1; " + Environment.NewLine +
                        " declare @insertMaxRowNo int " + Environment.NewLine +
                            " set @insertMaxRowNo = (select top(1) TempRNo from dbo.#tempInsertAllBarcodes order by TempRNo desc) " + Environment.NewLine +
                        " while(@insertRowNo <= @insertMaxRowNo) " + Environment.NewLine +
                        " Begin " + Environment.NewLine +
                            " select * into #tempInsertBarcodes from dbo.#tempInsertAllBarcodes where TempRNo = @insertRowNo " + Environment.NewLine +
                            " Begin " + Environment.NewLine +
                            "  Update " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                            "  Set Qty = a.Qty + i.InputQty - i.OutputQty  " + Environment.NewLine +
                            "  From " + FTables.FCurrentStock.ToString() + " a  " + Environment.NewLine +
                            "  Join #tempInsertBarcodes i ON a.BarcodeId=i.BarcodeId and a.BinId=i.BinId  " + Environment.NewLine +
                            " end " + Environment.NewLine +
                            " Begin  " + Environment.NewLine +
                            "  Insert Into " + FTables.FCurrentStock.ToString() + " (BarcodeId,Qty,BinId)  " + Environment.NewLine +
                            "  Select i.BarcodeId, " + Environment.NewLine +
                            "  case when i.InputQty > 0 then i.InputQty else (-i.OutputQty) End, " + Environment.NewLine +
                            "  i.BinId " + Environment.NewLine +
                            "  From #tempInsertBarcodes i " + Environment.NewLine +
                            "  Where i.BarcodeId Not IN (Select Distinct b.BarcodeId From " + FTables.FCurrentStock.ToString() + " b Where b.BinId = i.BinId ) " + Environment.NewLine +
                            " end " + Environment.NewLine +
                            " Begin " + Environment.NewLine +
                            "  Delete From " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                            "  Where Qty = 0 " + Environment.NewLine +
                            " end " + Environment.NewLine +
                            " DROP TABLE #tempInsertBarcodes " + Environment.NewLine +
                            " set @insertRowNo=@insertRowNo+1 " + Environment.NewLine +
                        " End " + Environment.NewLine +
                        " Drop table #tempInsertAllBarcodes " + Environment.NewLine +
                        " End";
            return query;
        }

        /// <summary>
        /// UpdateFCurrenStockForToBin
        /// </summary>
        public string UpdateFCurrenStockForToBin(long transId, long binId)
        {
            // Mirror of UpdateFCurrenStockForFromBin for the receiving bin. The bin comes from
            // FLinkedData.LinkedId instead of DALDEFENHeader.BinId, and only ledger rows with InputQty
            // != 0 are applied. For example, 2 on hand plus an input of 3 gives 5, and a barcode
            // new to the bin is inserted with its InputQty. The same one-row-per-pass loop and the
            // same table-wide Qty = 0 cleanup apply. Temp table and variable names carry a ToBin
            // suffix because this block runs in the same batch as the from-bin block.
            string query = " BEGIN " + Environment.NewLine +
                        " select ROW_NUMBER() over(order by sl.EntityId) as TempRNo, sl.*,h.LinkedId as BinId into #tempInsertAllBarcodesToBin from " + FTables.FStockLedger.ToString() + " sl " + Environment.NewLine +
                        " join dbo.FLinkedData h on sl.TransId=h.TransId where sl.TransId =" + transId.ToString() + " and h.LinkedId = " + binId.ToString() + " and sl.InputQty != 0" + Environment.NewLine +
                        " declare @insertRowNoToBin int " + Environment.NewLine +
                        " set @insertRowNoToBin = 1; " + Environment.NewLine +
                        " declare @insertMaxRowNoToBin int " + Environment.NewLine +
                            " set @insertMaxRowNoToBin = (select top(1) TempRNo from dbo.#tempInsertAllBarcodesToBin order by TempRNo desc) " + Environment.NewLine +
                        " while(@insertRowNoToBin <= @insertMaxRowNoToBin) " + Environment.NewLine +
                        " Begin " + Environment.NewLine +
                            " select * into #tempInsertBarcodesToBin from dbo.#tempInsertAllBarcodesToBin where TempRNo = @insertRowNoToBin " + Environment.NewLine +
                            " Begin " + Environment.NewLine +
                            "  Update " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                            "  Set Qty = a.Qty + i.InputQty - i.OutputQty  " + Environment.NewLine +
                            "  From " + FTables.FCurrentStock.ToString() + " a  " + Environment.NewLine +
                            "  Join #tempInsertBarcodesToBin i ON a.BarcodeId=i.BarcodeId and a.BinId=i.BinId  " + Environment.NewLine +
                            " end " + Environment.NewLine +
                            " Begin  " + Environment.NewLine +
                            "  Insert Into " + FTables.FCurrentStock.ToString() + " (BarcodeId,Qty,BinId)  " + Environment.NewLine +
                            "  Select i.BarcodeId, " + Environment.NewLine +
                            "  case when i.InputQty > 0 then i.InputQty else (-i.OutputQty) End, " + Environment.NewLine +
                            "  i.BinId " + Environment.NewLine +
                            "  From #tempInsertBarcodesToBin i " + Environment.NewLine +
                            "  Where i.BarcodeId Not IN (Select Distinct b.BarcodeId From " + FTables.FCurrentStock.ToString() + " b Where b.BinId = i.BinId ) " + Environment.NewLine +
                            " end " + Environment.NewLine +
                            " Begin " + Environment.NewLine +
                            "  Delete From " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                            "  Where Qty = 0 " + Environment.NewLine +
                            " end " + Environment.NewLine +
                            " DROP TABLE #tempInsertBarcodesToBin " + Environment.NewLine +
                            " set @insertRowNoToBin=@insertRowNoToBin+1 " + Environment.NewLine +
                        " End " + Environment.NewLine +
                        " Drop table #tempInsertAllBarcodesToBin " + Environment.NewLine +
                        " End";
            return query;
        }

        /// <summary>
        /// Barcode Updation 
        /// </summary>
        private string BarcodeUpdationInFromBin()
        {
            // Writes the outgoing ledger rows for the FromBin. Serial-number rows give one ledger
            // row per scanned barcode through UpdateSerialNoQtyInDataBase. Every other inventory row gives a
            // single row with RNo 1, the product id as BarcodeId and the body Qty as OutputQty.
            // PRNo is the 1-based body row position. It links each ledger row back to its body
            // line, so body order must not change between building this and saving.
            StringBuilder sb = new StringBuilder();
            // Reads the same B1 body as the to-bin builder, so both sides see the same rows in the
            // same order.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            if (bfd.dgBody._bodyDataSource.Count() > 0)
            {
                // The last body row is treated as the grid's blank entry row unless
                // DontRequiredDefaultRow is 1. For example, 4 rows with DontRequiredDefaultRow 0
                // give length 3, so rows 0 to 2 are written with PRNo 1 to 3.
                int length = bfd.DontRequiredDefaultRow == 1 ? bfd.dgBody._bodyDataSource.Count() : bfd.dgBody._bodyDataSource.Count() - 1;
                for (int i = 0; i < length; i++)
                {
                    int refRno = i + 1;
                    // Non-inventory rows are skipped, but refRno already comes from the loop
                    // index, so later rows keep PRNo equal to their body position; skipping the
                    // second row leaves a gap at PRNo 2.
                    if (!bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsNonInventory.ToString()).Equals(0))
                        continue;
                    // Only SerialNo rows are expanded per barcode here; every other barcode type,
                    // SplitBarcode included, takes the single-row branch below.
                    if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.SerialNo))
                    {
                        sb.Append(UpdateSerialNoQtyInDataBase(bfd.dgBody._bodyDataSource[i], refRno, _viewModel._transId));
                    }
                    else
                    {
                        long BinId = _configData._headerData.GetCommonMstDataResultOfMember("StorageBin").Id;
                        long ProductId = bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember("Product").Id;
                        
                        // No bin is set on this ledger row; UpdateFCurrenStockForFromBin attaches
                        // the bin through DALDEFENHeader.BinId when it reads the row back.
                        FStockLedgerColumns fSLData = new FStockLedgerColumns(0)
                        {
                            TransId = _viewModel._transId,
                            RNo = 1,
                            PRNo = refRno,
                            BarcodeId = ProductId,
                            OutputQty = bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember("Qty"),
                        };

                        // InsertFStockLedger returns SQL text that is only appended here; nothing
                        // runs until SavingTransaction executes the batch.
                        sb.AppendLine(new FusilBarcodeHelper().InsertFStockLedger(fSLData));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Barcode Insertion 
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(TransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            // If the row has no BarcodesList, or holds something other than a List<CommonMstData>,
            // the list stays empty and the row adds no ledger rows.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                barcodesList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }
            // One outgoing row per barcode. For three barcodes on body row 2 the rows get RNo 1, 2
            // and 3, each with PRNo 2, InputQty 0 and OutputQty 1, so the barcode count and not
            // the body Qty sets how much leaves the bin.
            for (int j = 0; j < barcodesList.Count(); j++)
            {
                int lRefRno = j + 1;

                decimal nlc = 0;

                // The Qty > 0 test keeps the AV / Qty division from throwing DivideByZeroException
                // on a zero-quantity row.
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) > 0)
                    nlc = rowData.GetDecimalResultOfMember(FColumnNames.AV.ToString()) / rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString());

                // The ids are written into the SQL text with ToString, and TabId is always 0 for
                // these rows.
                sb.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (" + FTableColumns.TransId.ToString() + "," + FTableColumns.RNo.ToString() + "," + FTableColumns.PRNo.ToString() + "," + FTableColumns.BarcodeId.ToString() + "," + FTableColumns.InputQty.ToString() + "," + FTableColumns.OutputQty.ToString() + "," + FTableColumns.TabId.ToString() + ") values(" + transId.ToString() + "," + lRefRno.ToString() + "," + refRno.ToString() + "," + barcodesList[j].Id.ToString() + ",0,1,0)");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Getting the Query for Updating the Barcode Master and Current Stock Tables
        /// </summary>
        public string GetBarcodeMstAndCurrentStockQueryPreparationForToBin(TransBodyFeaturesData bfd, TransDynamicData headerData, long transId)
        {
            StringBuilder sb = new StringBuilder();

            int barcodeMstId = new FusilBarcodeHelper().GetMaxBarcodeMstId();
            int length;

            // Uses the same blank-row rule as BarcodeUpdationInFromBin, so both builders cover the
            // same body rows and their PRNo values pair up.
            if (bfd.DontRequiredDefaultRow == 1)
                length = bfd.dgBody._bodyDataSource.Count();
            else
                length = bfd.dgBody._bodyDataSource.Count() - 1;

            for (int i = 0; i < length; i++)
            {

                int refRno = i + 1;
                // Only rows with IsNonInventory 0 give ledger rows, while refRno still follows the
                // loop index for every row.
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsNonInventory.ToString()).Equals(0))
                {
                    // SerialNo and SplitBarcode rows are both expanded here, one incoming row per
                    // barcode. The barcodes come from the comma-separated Barcodes text rather
                    // than from BarcodesList.
                    if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.SerialNo) ||
                                bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.SplitBarcode))
                    {
                        string barcodes = bfd.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());

                        // A row with empty Barcodes text adds nothing on the to-bin side.
                        if (!string.IsNullOrEmpty(barcodes))
                        {
                            // The text is split on commas only, with no trimming, so each piece
                            // must match a stored barcode exactly; GetConatinationBarodes writes
                            // the text in that comma form.
                            string[] barcdesArray = barcodes.Split(',');

                            string mainQuery = string.Empty;
                            string currentStockQuery = string.Empty;
                            string innerCurrentStockQuery = string.Empty;


                            string sDate = headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString("yyyy-MM-dd");

                            long productId = bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;
                            long binId = headerData.GetCommonMstDataResultOfMember(FColumnNames.ToStorageBin.ToString()).Id;

                            for (int j = 0; j < barcdesArray.Count(); j++)
                            {
                                // innerRefRno follows the position in the text even for barcodes
                                // that are not found, so RNo can have gaps. For "A,X,B" where only
                                // X fails BarcodeExists, the rows get RNo 1 and 3.
                                int innerRefRno = j + 1;
                                int Id = new FusilBarcodeHelper().BarcodeExists(barcdesArray[j]);

                                // A barcode that BarcodeExists does not resolve to a positive id
                                // is skipped with no message.
                                if (Id > 0)
                                {
                                    // Each found barcode enters the to-bin with InputQty 1 and the
                                    // body row position as PRNo.
                                    FStockLedgerColumns fStockLedgerColumns = new FStockLedgerColumns(0) { TransId = transId, RNo = innerRefRno, PRNo = refRno,
                                        BarcodeId = Id, InputQty = 1 };
                                    currentStockQuery += new FusilBarcodeHelper().InsertFStockLedger(fStockLedgerColumns);

                                }
                            }


                            if (!string.IsNullOrEmpty(mainQuery))
                            {
                                sb.AppendLine(mainQuery);
                            }
                            // All of this row's ledger inserts are appended as one line.
                            if (!string.IsNullOrEmpty(currentStockQuery))
                            {
                                sb.AppendLine(currentStockQuery);
                            }
                        }
                    }
                    else
                    {
                        long binId = headerData.GetCommonMstDataResultOfMember(FColumnNames.ToStorageBin.ToString()).Id;
                        long ProductId = bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;                        

                        // Non-serial rows enter the to-bin with the product id as BarcodeId and
                        // the whole body Qty as InputQty, matching the outgoing row that
                        // BarcodeUpdationInFromBin writes for the same body row.
                        FStockLedgerColumns fSLData = new FStockLedgerColumns(0)
                        {                            
                            TransId = transId,
                            RNo = 1,
                            PRNo = refRno,
                            BarcodeId = ProductId,
                            InputQty = bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()),
                        };

                        sb.AppendLine(new FusilBarcodeHelper().InsertFStockLedger(fSLData));
                    }
                }
            }

            return sb.ToString();
        }


        #endregion

        #region Clear Process

        /// <summary>
        /// Form Clear Event
        /// </summary>
        private void ClearProcess()
        {
            // The header is cleared before the body.
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }
        #endregion

        #region Edit Transaction

        /// <summary>
        /// Edit Transaction
        /// </summary>
        private void EditTransactionProcess()
        {
            // Opens NewEditTransactionWindow for FMData.
            NewEditTransactionWindow etw = new NewEditTransactionWindow(FMData);
            if (etw.cwin.OKClicked)
            {
            }
        }

        #endregion

        #region Delete Transaction

        /// <summary>
        /// Delete Transaction
        /// </summary>
        private void DeleteTransactionProcess()
        {
            // FStockLedger is passed on so the transaction's ledger rows are deleted along with
            // the configured tables.
            string[] tableNames = new string[1] { FTables.FStockLedger.ToString()};

            // The helper returns the delete window and writes the chosen transaction id into
            // _viewModel._transId. The header date is passed as text in the default DateTime
            // format.
            NewDeleteTransactionWindow ntw = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);

            // Nothing is deleted unless a positive id came back.
            if (_viewModel._transId > 0)
            {
                ConditionsCheckHelper cch = new ConditionsCheckHelper();
                // Deletion stops without a message from this method when CheckPendingsExecuted
                // returns false.
                if (cch.CheckPendingsExecuted(_viewModel._transId))
                {
                    // Passing true for isInventory makes DeleteProcess reverse the stock of both
                    // bins before the rows are removed.
                    int items = DeleteMechanism(tableNames, _configData, _viewModel._transId, ntw.VoucherSeries, ntw.VoucherNo, FMData, _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), true);

                    if (items == 1)
                    {
                    }
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Delete the Transaction
        /// </summary>
        public int DeleteMechanism(string[] tableNamesArray, TransFeaturesData configData, long transId, string voucherSeries,  int voucherNo, FusilMenuItemData fmData, string headerDate, bool isInventory)
        {
            // The table list is built in steps: configured tables, then button tables, the
            // caller's tables, the ledger table and button ledger tables.
            string[] tableNames = _viewModel._th.TablesList(configData);

            // Starts as a single empty name; the out argument replaces it, and any empty name is
            // skipped by DeleteProcess.
            string[] buttonTablesListMultiData = new string[1] { "" };
            tableNames = _viewModel._th.GetButtonsTablesList(configData, tableNames, out buttonTablesListMultiData);
            tableNames = _viewModel._th.CheckTablesAndAddToList(tableNamesArray, tableNames);

            tableNames = _viewModel._th.GetLedgerTable(configData, tableNames);
            tableNames = _viewModel._th.GetButtonLedgerTablesList(buttonTablesListMultiData, tableNames);
            // Voucher is added on every call, so the voucher row is removed in the same batch.
            tableNames = tableNames.Concat(new[] { FTables.Voucher.ToString() }).ToArray();

            int result = 0;

            // A transId of 0 or less gets the invalid voucher message and returns 0.
            if (transId > 0)
            {
                // Formats series and number for the confirmation text.
                string voucherNoString = _viewModel._th.GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);

                // Choosing No returns 0 with no further message.
                if (_viewModel._th.MessageBox(MessageType.Error, "Are you sure want to delete the transaction " + voucherNoString + " ?", "Yes", "No"))
                {
                    string deleteResult = DeleteProcess(tableNames, transId, isInventory);
                    // Success is an empty string from DeleteProcess; result then becomes 1 and the
                    // menu item is refreshed.
                    if (string.IsNullOrEmpty(deleteResult))
                    {
                        result = 1;
                        new CustomMessageBox(MessageType.Error, "Transaction Deleted Successfully.").ShowDialog();

                        // GetLastVoucherSeriesNo is called only when the deleted number equals
                        // FMData.LastVoucherNo.
                        if (fmData.LastVoucherNo == voucherNo)
                            _viewModel._th.GetLastVoucherSeriesNo(fmData);

                        _viewModel._th.NewMenuCallingWhenRefreshTransaction(fmData);
                    }
                }

                return result;
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please enter valid voucher no.").ShowDialog();
                return result;
            }
        }

        /// <summary>
        /// Delete Process
        /// </summary>
        private string DeleteProcess(string[] tableNamesList, long transId, bool isInventory)
        {
            // Builds one batch. With isInventory, FCurrentStock is reversed first, then each
            // listed table's rows for transId are deleted. The order matters: the reversal blocks
            // read FStockLedger, DALDEFENHeader and FLinkedData by TransId, and running them after
            // those rows are gone would reverse nothing. Empty table names are skipped. If the
            // batch is empty, no query is sent and an empty string is returned, which callers
            // treat as success.
            string result = string.Empty;

            StringBuilder sb = new StringBuilder();



            if (isInventory)
            {
                // Both bins are read from the stored header and linked rows for transId, not from
                // the screen, so the reversal uses the bins the transaction was saved with.
                long fromBinId = GettingFromBinIdByTransid(transId);
                long toBinId = GettingToBinIdByTransid(transId);

                sb.AppendLine(UpdateFCurrenStockForFromBinDelete(transId, fromBinId));
                sb.AppendLine(UpdateFCurrenStockForToBinDelete(transId, toBinId));

            }

            for (int i = 0; i < tableNamesList.Count(); i++)
            {
                if (!string.IsNullOrEmpty(tableNamesList[i]))
                {
                    // Each listed table loses every row with this TransId; the names go into the
                    // SQL text as given.
                    sb.AppendLine("delete from dbo." + tableNamesList[i] + " where TransId = " + transId.ToString());
                }
            }
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                return result;
            }
            else
                return result;            
        }

        /// <summary>
        /// GettingFromBinIdByTransid
        /// </summary>
        private long GettingFromBinIdByTransid(long transId)
        {
            long BinId = 0;
            string query = "select BinId from dbo.DALDEFENHeader where TransId = " + transId.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            // When GetResultFromDB returns text that does not parse as a long, TryParse leaves
            // BinId at 0.
            long.TryParse(result, out BinId);
            return BinId;
        }

        /// <summary>
        /// GettingToBinIdByTransid
        /// </summary>
        private long GettingToBinIdByTransid(long transId)
        {
            long BinId = 0;
            // The to-bin of a saved transfer is read from FLinkedData.LinkedId, the column
            // UpdateFCurrenStockForToBin joins on.
            string query = "select LinkedId as BinId from dbo.FLinkedData where TransId = " + transId.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            // Text that does not parse gives 0, as in GettingFromBinIdByTransid.
            long.TryParse(result, out BinId);
            return BinId;
        }

        /// <summary>
        /// UpdateFCurrenStockForFromBinDelete
        /// </summary>
        public string UpdateFCurrenStockForFromBinDelete(long transId, long fromBinId)
        {
            // Undoes UpdateFCurrenStockForFromBin for the same ledger rows. Qty becomes Qty -
            // InputQty + OutputQty, so a bin left with 3 after an outgoing row of 2 goes back to
            // 5. A barcode with no stock row in the bin is inserted with its OutputQty, or with
            // -InputQty when InputQty > 0. Rows left at Qty 0 are then deleted across
            // FCurrentStock.
            string query = " BEGIN " + Environment.NewLine +
                        " select ROW_NUMBER() over(order by sl.EntityId) as TempRNo, sl.*,h.BinId into #tempDeleteAllBarcodes from " + FTables.FStockLedger.ToString() + " sl " + Environment.NewLine +
                        " join dbo.DALDEFENHeader h on sl.TransId=h.TransId where sl.TransId =" + transId.ToString() + " and h.BinId = " + fromBinId.ToString() + " and sl.OutputQty != 0" + Environment.NewLine +
                        " declare @deleteRowNo int " + Environment.NewLine +
                        " set @deleteRowNo = 1; " + Environment.NewLine +
                        " declare @deleteMaxRowNo int " + Environment.NewLine +
                            " set @deleteMaxRowNo = (select top(1) TempRNo from dbo.#tempDeleteAllBarcodes order by TempRNo desc) " + Environment.NewLine +
                        " while(@deleteRowNo <= @deleteMaxRowNo) " + Environment.NewLine +
                        " Begin " + Environment.NewLine +
                        "  select * into #tempDelBarcodes from dbo.#tempDeleteAllBarcodes where TempRNo = @deleteRowNo " + Environment.NewLine +
                        "  Begin " + Environment.NewLine +
                        "  Update  " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                        "  Set Qty = a.Qty - i.InputQty + i.OutputQty " + Environment.NewLine +
                        "  From " + FTables.FCurrentStock.ToString() + " a " + Environment.NewLine +
                        "  Join #tempDelBarcodes i ON a.BarcodeId=i.BarcodeId and a.BinId=i.BinId  " + Environment.NewLine +
                        "  End  " + Environment.NewLine +
                        "  Begin  " + Environment.NewLine +
                        " Insert Into " + FTables.FCurrentStock.ToString() + " (BarcodeId,Qty,BinId)  " + Environment.NewLine +
                        "  Select i.BarcodeId,  " + Environment.NewLine +
                        "  case when i.InputQty > 0 then (-i.InputQty) else i.OutputQty End, " + Environment.NewLine +
                        "  i.BinId " + Environment.NewLine +
                        "  From #tempDelBarcodes i " + Environment.NewLine +
                        "  Where i.BarcodeId Not IN (Select b.BarcodeId From " + FTables.FCurrentStock.ToString() + " b Where b.BinId = i.BinId ) " + Environment.NewLine +
                        "  End  " + Environment.NewLine +
                        "  Begin " + Environment.NewLine +
                        "  Delete From " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                        "  Where Qty = 0 " + Environment.NewLine +
                        "  End  " + Environment.NewLine +
                        "  DROP TABLE #tempDelBarcodes " + Environment.NewLine +
                        "  set @deleteRowNo=@deleteRowNo+1 " + Environment.NewLine +
                        "  End " + Environment.NewLine +
                        " End";
            return query;
        }

        /// <summary>
        /// UpdateFCurrenStockForToBinDelete
        /// </summary>
        public string UpdateFCurrenStockForToBinDelete(long transId, long toBinId)
        {
            // Undoes UpdateFCurrenStockForToBin: a bin at 5 after an incoming 3 drops back to 2,
            // and a barcode missing from the bin is inserted with -InputQty, for example -1 for
            // one serial unit. It selects through FLinkedData.LinkedId and uses ToBin-suffixed
            // names because it runs in the same batch as the from-bin reversal.
            string query = " BEGIN " + Environment.NewLine +
                        " select ROW_NUMBER() over(order by sl.EntityId) as TempRNo, sl.*,h.LinkedId as BinId into #tempDeleteAllBarcodesToBin from " + FTables.FStockLedger.ToString() + " sl " + Environment.NewLine +
                        " join dbo.FLinkedData h on sl.TransId=h.TransId where sl.TransId =" + transId.ToString() + " and h.LinkedId = " + toBinId.ToString() + " and sl.InputQty != 0" + Environment.NewLine +
                        " declare @deleteRowNoToBin int " + Environment.NewLine +
                        " set @deleteRowNoToBin = 1; " + Environment.NewLine +
                        " declare @deleteMaxRowNoToBin int " + Environment.NewLine +
                            " set @deleteMaxRowNoToBin = (select top(1) TempRNo from dbo.#tempDeleteAllBarcodesToBin order by TempRNo desc) " + Environment.NewLine +
                        " while(@deleteRowNoToBin <= @deleteMaxRowNoToBin) " + Environment.NewLine +
                        " Begin " + Environment.NewLine +
                        "  select * into #tempDelBarcodesToBin from dbo.#tempDeleteAllBarcodesToBin where TempRNo = @deleteRowNoToBin " + Environment.NewLine +
                        "  Begin " + Environment.NewLine +
                        "  Update  " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                        "  Set Qty = a.Qty - i.InputQty + i.OutputQty " + Environment.NewLine +
                        "  From " + FTables.FCurrentStock.ToString() + " a " + Environment.NewLine +
                        "  Join #tempDelBarcodesToBin i ON a.BarcodeId=i.BarcodeId and a.BinId=i.BinId  " + Environment.NewLine +
                        "  End  " + Environment.NewLine +
                        "  Begin  " + Environment.NewLine +
                        " Insert Into " + FTables.FCurrentStock.ToString() + " (BarcodeId,Qty,BinId)  " + Environment.NewLine +
                        "  Select i.BarcodeId,  " + Environment.NewLine +
                        "  case when i.InputQty > 0 then (-i.InputQty) else i.OutputQty End, " + Environment.NewLine +
                        "  i.BinId " + Environment.NewLine +
                        "  From #tempDelBarcodesToBin i " + Environment.NewLine +
                        "  Where i.BarcodeId Not IN (Select b.BarcodeId From " + FTables.FCurrentStock.ToString() + " b Where b.BinId = i.BinId ) " + Environment.NewLine +
                        "  End  " + Environment.NewLine +
                        "  Begin " + Environment.NewLine +
                        "  Delete From " + FTables.FCurrentStock.ToString() + Environment.NewLine +
                        "  Where Qty = 0 " + Environment.NewLine +
                        "  End  " + Environment.NewLine +
                        "  DROP TABLE #tempDelBarcodesToBin " + Environment.NewLine +
                        "  set @deleteRowNoToBin=@deleteRowNoToBin+1 " + Environment.NewLine +
                        "  End " + Environment.NewLine +
                        " End";
            return query;
        }
        #endregion

        #region Print Transaction

        /// <summary>
        /// Print Mechanism
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            // Creates a NewPrintHelper for the menu item and returns true.
            NewPrintHelper ph = new NewPrintHelper(FMData.MenuItemId);
            return true;
        }
        #endregion

        #region Reprint Transaction

        /// <summary>
        /// Reprint Transaction Process
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            long lTransId;
            TransReprintProcess trp = new TransReprintProcess();
            // A positive id from TransReprintProcess leads to printing and then clearing the form;
            // any other value leaves the form as it is. The method returns true in both cases.
            lTransId = trp.ReprintTransactionProcess(FMData, _configData);
            if (lTransId > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }
        #endregion

        #region Manaul Voucher

        public void ManualVoucherProcess()
        {
            ManualVoucherJSON mvw = new ManualVoucherJSON("Manual Voucher",FMData);
            // Shows the dialog modally, so the fields below are read after it closes.
            mvw.cwin.ShowDialog();

            // Nothing changes unless Save or Print was clicked in the dialog.
            if (mvw._data.saveClicked == true || mvw._data.printClicked == true)
            {
                // The chosen series and number go onto the view model before the save or print
                // runs.
                _viewModel.manualVoucherSeries = mvw._data.VoucherSeries;
                _viewModel.manualVoucherNo = mvw._data.VoucherNo;
                _viewModel.manualVoucher = true;
                // A number of 0 or less skips both save and print. If both flags are set, save
                // wins.
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (mvw._data.saveClicked == true)
                    {
                        SaveTransaction();
                    }
                    else if (mvw._data.printClicked == true)
                    {
                        PrintTransaction();
                    }
                }
                // The number and flag are reset afterwards whether or not the save or print
                // succeeded, so the manual number applies to this one call only.
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        #endregion

        #region Dynamic Screen Controls Events and Calculation

        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            // The address prefix picks the area: H for header controls, B for body cells.
            if (columnData.Address.StartsWith("H"))//Header
            {
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                // Only the header Date triggers recalculation through
                // PurchaseDateSelectionCalculation and PurchaseHeaderProductCalculationForDate,
                // followed by the bill value. Other header dates are only stored in yyyy-MM-dd
                // form.
                switch (columnData.ColumnName)
                {
                    case "Date":
                        _viewModel._fsh.PurchaseDateSelectionCalculation(bfd, _configData._headerData);
                        _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                        CalculateBillValue(bfd);
                        break;
                }
            }
            else if (columnData.Address.StartsWith("B"))//Body
            {
                // GetRowDataByControls finds the row behind the cell control; when none is found,
                // the date is not stored.
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
                }
            }
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            ////No implementation
            return 0;
        }


        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            // Every lost-focus event goes to LastKeyBoardFocusProcess, and the return value is
            // always 0.
            LastKeyBoardFocusProcess(sender, columnData);
            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            ComboBoxLoadProcess(sender, columnData);
            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            // A null columnData does nothing.
            if (columnData != null)
            {
                // Header changes are dispatched by column name; body combo changes get no handling
                // here.
                if (columnData.Address.StartsWith("H"))//Header
                {
                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        // Branch and Location go to the from-side loading helper, ToBranch and
                        // ToLocation to a separate to-side helper, so the two bins are chosen
                        // independently.
                        case "Branch":
                        case "Location":
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;

                        case "ToBranch":
                        case "ToLocation":
                            _viewModel._th.HeaderToBranchToLocationToStorageBinLoadingProcess(columnData, _configData);
                            break;
                            
                        // PriceList and TaxClass recalculate every body row first, then the header
                        // product fields.
                        case "PriceList":
                            _viewModel._fsh.PriceListCalculation(bfd, _configData._headerData);
                            _viewModel._fsh.PriceListCalculationForHeader(_configData._headerData);
                            break;
                        case "TaxClass":
                            _viewModel._fsh.SalesTaxClassCalculation(bfd, _configData._headerData);
                            _viewModel._fsh.SalesTaxClassCalculationForHeader(_configData._headerData);
                            break;
                        // The header product fields act as an entry row. Choosing a product runs
                        // base unit, rates, gross, discount, after-discount, product taxes and tax
                        // amounts on the header data, with the header Inclusive flag.
                        case "Product":
                            _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetGrossValue(_configData._headerData);
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                    }
                    // Header function columns are recalculated after any header combo change,
                    // listed column or not.
                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))//Body
                {
                }
            }
            return 0;
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            ButtonsClickProcess(sender, columnData);
            return 0;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                // Only the Inclusive checkbox is handled. Because the flag feeds every
                // after-discount and tax step, all rows and the header are recalculated.
                switch (columnData.ColumnName)
                {
                    case "Inclusive":
                        HeaderAndBodyCalculation();
                        break;
                }
            }
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            DataGridRowEditEndingProcess(dg,e, bfd);
            return 0;
        }

        private void LastKeyBoardFocusProcess(object sender, TransColumnPropertiesData columnData)
        {
            // For header fields the chain starts at the step the edited field enters: Qty or Rate
            // at gross value, DiscRate at discount value, Disc at after-discount. Each then runs
            // on through the tax amounts.
            if (columnData.Address.StartsWith("H"))//Header
            {
                switch (columnData.ColumnName)
                {
                    case "Qty":
                    case "Rate":
                        _viewModel._fsh.GetGrossValue(_configData._headerData);
                        _viewModel._fsh.GetDiscValue(_configData._headerData);
                        _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
                        _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        break;
                    case "DiscRate":
                        _viewModel._fsh.GetDiscValue(_configData._headerData);
                        _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        break;
                    case "Disc":
                        _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        break;
                }
                // After any header edit, the header formulas run, then the formulas of every body
                // row, a blank last row included, and finally the bill value.
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    _viewModel._fsh.FormulaCalculation(bfd.dgBody._bodyDataSource[i], bfd.bodyColsList.ToArray());
                }
                CalculateBillValue(bfd);
            }
            else if (columnData.Address.StartsWith("B"))//Body
            {
                // Body edits use the tab named by the column address instead of always B1.
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        // A product change loads its base unit and then the full BodyCalculation,
                        // which also reloads product rates. Qty and Rate edits skip
                        // GetProductRates and start at gross value.
                        case "Product":
                            _viewModel._fsh.GetBaseUnitByProduct(rowData);
                            BodyCalculation(rowData);
                            break;
                        case "Qty":
                        case "Rate":
                            _viewModel._fsh.GetGrossValue(rowData);
                            _viewModel._fsh.GetDiscValue(rowData);
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                    }

                    // Formulas and function columns for the edited row run only when its row data
                    // was found.
                    _viewModel._fsh.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());
                    _viewModel._helper.FunctionCalculation(bfd.bodyColsList.ToArray(), columnData, rowData);
                }
                // Summary and bill value are refreshed even when no row was found.
                _viewModel._dh.UpdateSummaryData(bfd);
                CalculateBillValue(bfd);
            }
        }

        private void PriceListHeaderAndBodyCalculation()
        {
            // Recalculates every body row, the last one included, and refreshes the summary; the
            // bill value is not recomputed here.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                BodyCalculation(bfd.dgBody._bodyDataSource[i]);
            }
            _viewModel._dh.UpdateSummaryData(bfd);            
        }

        private void BodyCalculation(TransDynamicData rowData)
        {
            // Full per-row chain: rates, gross, discount, after-discount, product taxes and tax
            // amounts, with the header Inclusive flag passed where the step takes it.
            _viewModel._fsh.GetProductRates(rowData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(rowData);
            _viewModel._fsh.GetDiscValue(rowData);
            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
        }

        private void TaxCalculation()
        {
            // Starts later in the chain than BodyCalculation, at assessable value and net, then
            // taxes, for every body row and then the header. Summary and bill value follow.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetAssasbleValue(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember("Inclusive"));
                _viewModel._fsh.GetNetValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetSalesProductTaxes(bfd.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember("Inclusive"));
            }

            _viewModel._fsh.GetAssasbleValue(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));
            _viewModel._fsh.GetNetValue(_configData._headerData);
            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));
            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        private void HeaderAndBodyCalculation()
        {
            // Runs the full chain for every body row, then for the header entry row, then summary
            // and bill value; CheckBoxProcess calls it when Inclusive changes.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetProductRates(bfd.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetGrossValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetSalesProductTaxes(bfd.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }

            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(_configData._headerData);
            _viewModel._fsh.GetDiscValue(_configData._headerData);
            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            // BillValue comes from the sum of Net over all body rows, which CalculateRoundoff
            // receives along with the header data. For Net values 100.00 and 50.50 the sum handed
            // over is 150.50.
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), _configData._headerData);
        }

        private void ComboBoxLoadProcess(object sender, TransColumnPropertiesData columnData)
        {
            ////No Implementation
        }

        private void ButtonsClickProcess(object sender, TransColumnPropertiesData columnData)
        {
            // A null columnData does nothing.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))//Header
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            // Add uses the header data as the row to add, with an empty list as
                            // the second argument.
                            AddButtonClickProcess(_configData._headerData, new List<TransDynamicData>());
                            break;

                    }
                    
                    // Header formulas run after every header button, Add or not.
                    _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                }
                else if (columnData.Address.StartsWith("B"))//Body
                {
                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                // A body row's DALDEFEN button goes to DALDEFENButtonClickProcess,
                                // which can replace that row's Barcodes and BarcodesList.
                                DALDEFENButtonClickProcess(rowData, null);
                                break;
                        }
                    }
                }

                // Any button with a positive Button.Id also gets GetButtonDesignByButtonId, after
                // the specific handling above.
                if (columnData.Button.Id > 0)
                {
                    ButtonDesignProcess bdp = new ButtonDesignProcess();
                    bdp.GetButtonDesignByButtonId(columnData);
                }
            }
        }

        private void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            // A header row whose product Id is not above 0 gets a message and adds nothing.
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                // SerialNo products go through the barcode dialog, SplitBarcode products are
                // refused, and every other type is added as a normal product.
                switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                {
                    case (int)BarcodeTypeId.SerialNo:
                        AddSerialNoProductsProcess(rowData);
                        break;
                    case (int)BarcodeTypeId.SplitBarcode:
                        new CustomMessageBox(MessageType.Error, "Composite Products can't be added.").ShowDialog();
                        break;
                    default:
                        NormalProductsAdding(rowData);
                        break;
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }

        private void AddSerialNoProductsProcess(TransDynamicData rowData)
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // Finds body rows that already hold the same product. Only the first one's
            // BarcodesList goes to the dialog, so the dialog starts from the barcodes already
            // chosen for that product.
            List<TransDynamicData> bodyData = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList<TransDynamicData>();
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            if (bodyData != null && bodyData.Count() > 0)
            {
                if (bodyData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && bodyData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                {
                    barcodesList = bodyData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                }
            }
            // The trailing true and the Qty column name are passed to DALDEFENSalesDesign. The rows are
            // added only when the user confirms the dialog with OK.
            DALDEFENSalesDesign daldefenDesign = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodesList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);
            if (daldefenDesign.cwin.OKClicked)
            {
                // After OK the dialog's barcode list goes into the body and the header product
                // fields are cleared.
                AddAllProductsToBody(rowData, daldefenDesign.barcodesList);
                ClearProductsFieldsInHeader();
            }
        }

        private void AddAllProductsToBody(TransDynamicData rowData, List<CommonMstData> barcodeList)
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // With DoNotAppendQtyWhileScanning off, a product already in the body is merged into
            // its first row instead of getting a new one.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                List<TransDynamicData> bodyData = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList<TransDynamicData>();
                if (bodyData != null && bodyData.Count() > 0)
                {
                    // Quantities add up: an existing Qty 2 plus a new 1 gives 3.
                    bodyData[0].AssignKeyValue(FColumnNames.Qty.ToString(), bodyData[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                    // Only SerialNo and SplitBarcode rows take the new barcodes; a normal product
                    // merges its quantity only.
                    if (bodyData[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)) || bodyData[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SplitBarcode)))
                    {
                        if (bodyData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && bodyData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                        {
                            List<CommonMstData> tempBarcodesList = bodyData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                            // The new barcodes are appended to the row's own list object, and the
                            // Barcodes text is rebuilt from it, so "A,B" plus C becomes "A,B,C".
                            tempBarcodesList.AddRange(barcodeList);
                            bodyData[0].AssignKeyValue(FColumnNames.BarcodesList.ToString(), tempBarcodesList);
                            bodyData[0].AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(tempBarcodesList));
                        }
                    }
                    // The merged row is recalculated from gross value onward, then its function
                    // columns, the summary and the bill value.
                    _viewModel._fsh.GetGrossValue(bodyData[0]);
                    _viewModel._fsh.GetDiscValue(bodyData[0]);
                    _viewModel._fsh.GetAfterDiscCalculation(bodyData[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    _viewModel._fsh.GetSalesProductTaxes(bodyData[0], _configData._headerData);
                    _viewModel._fsh.GetTaxesCalculation(bodyData[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    TransactionFunctionalityHelper tfh = new TransactionFunctionalityHelper();
                    tfh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), bodyData[0]);
                    _viewModel._dh.UpdateSummaryData(bfd);
                    CalculateBillValue(bfd);

                }
                else
                {
                    // No row holds this product yet, so a new body row is added.
                    AddProductsToBody(bfd, rowData, barcodeList);
                }
            }
            else
            {
                AddProductsToBody(bfd, rowData, barcodeList);
            }
        }

        private void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData, List<CommonMstData> barcodesList)
        {
            // The new row starts from the body template dictionary, and its RefRNo is the current
            // row count plus one, so with 3 rows it gets 4.
            TransDynamicData bodyData = new TransDynamicData(bfd.dgBody._bodyDict);
            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData);
            // Barcodes text and BarcodesList are set from the same list. The from-bin builder,
            // which reads BarcodesList, and the to-bin builder, which splits the Barcodes text,
            // therefore see the same barcodes.
            bodyData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barcodesList));
            bodyData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodesList);
            TransactionFunctionalityHelper tfh = new TransactionFunctionalityHelper();
            tfh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), bodyData);
            // The row is appended after its function columns are calculated, and summary and bill
            // value follow.
            bfd.dgBody._bodyDataSource.Add(bodyData);
            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        private void NormalProductsAdding(TransDynamicData rowData)
        {           
            // A normal product gets one barcode from GetBarcodeOFNormalProduct, stored as a
            // one-item BarcodesList on the header row before the row is added.
            CommonMstData cmData = new FusilBarcodeHelper().GetBarcodeOFNormalProduct((long)rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);

            List<CommonMstData> barcodesList = new List<CommonMstData>();
            barcodesList.Add(cmData);

            rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), barcodesList);

            AddAllProductsToBody(rowData, barcodesList);
            ClearProductsFieldsInHeader();
        }

        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            // Joins each barcode's Name with commas and no trailing comma, and an empty list gives
            // an empty string. For Names A, B and C the result is "A,B,C", which the to-bin save
            // builder splits on commas again.
            string barcode = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    barcode = barcode + barcodeList[i].Name;
                }
                else
                {
                    barcode = barcode + barcodeList[i].Name + ",";
                }
            }
            return barcode;
        }

        private TransDynamicData AddProducts(TransDynamicData rowData, int refRno, TransDynamicData bodyData)
        {
            // Copies product, type, Qty, NLC, Rate, MRP and the CGST, SGST and IGST rates from the
            // header entry row, then recalculates the new row.
            bodyData.AssignKeyValue(FColumnNames.Product.ToString(), rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
            bodyData.AddMemberToDict(FColumnNames.IsSerialNoProduct.ToString(), rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()));
            bodyData.AddMemberToDict(FColumnNames.RefRNo.ToString(), refRno);
            bodyData.AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
            bodyData.AssignKeyValue(FColumnNames.NLC.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.NLC.ToString()));
            bodyData.AssignKeyValue(FColumnNames.Rate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Rate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.MRP.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.MRP.ToString()));
            bodyData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.CGSTRate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.SGSTRate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.IGSTRate.ToString()));
            _viewModel._fsh.GetGrossValue(bodyData);
            _viewModel._fsh.GetDiscValue(bodyData);
            _viewModel._fsh.GetSalesProductTaxes(bodyData, _configData._headerData);
            _viewModel._fsh.GetAfterDiscCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetTaxesCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            return bodyData;
        }

        private void ClearProductsFieldsInHeader()
        {
            // Only header groups with address H3 are cleared. Focus then returns to that group's
            // Product control when it is a ComboBox, so the next product can be chosen.
            foreach (TransHeaderFeaturesData tmp in _configData.TransHeaderColsList)
            {
                if (tmp.address.Equals(FTabs.H3.ToString()))
                {
                    _viewModel._valHel.HeaderValueClearingProcess(tmp.headerColsList, _configData._headerData);

                    TransColumnPropertiesData[] columnData = tmp.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
                    if (columnData != null && columnData.Count() > 0)
                    {
                        if (columnData[0].Element != null)
                        {
                            if (columnData[0].Element is ComboBox)
                            {
                                (columnData[0].Element as ComboBox).Focus();
                            }
                        }
                    }
                }
            }
        }

        private void DALDEFENButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            // A body row needs a product and a Qty of at least 1, so 0.5 gets the Qty message.
            // SerialNo rows open the barcode dialog, SplitBarcode rows are refused, and other
            // types get no action.
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                {
                    switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                    {
                        case (int)BarcodeTypeId.SerialNo:
                            DALDEFENBtnProductProcess(rowData);
                            break;
                        case (int)BarcodeTypeId.SplitBarcode:
                            new CustomMessageBox(MessageType.Error, "Splt barcode products not allowed.").ShowDialog();
                            break;
                    }
                }
                else
                    new CustomMessageBox(MessageType.Error, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }

        private void DALDEFENBtnProductProcess(TransDynamicData rowData)
        {
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            // The row's existing BarcodesList, if it holds a List<CommonMstData>, seeds the
            // dialog.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)            
            {         
                barcodesList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }
            DALDEFENSalesDesign daldefenDesign = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id,barcodesList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);
            if (daldefenDesign.cwin.OKClicked)
            {
                // On OK both the Barcodes text and BarcodesList are replaced from the dialog's
                // list; otherwise the row stays as it was.
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(daldefenDesign.barcodesList));
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(),daldefenDesign.barcodesList);
            }     
        }

        private void DataGridRowEditEndingProcess(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // The grid's own row-end handling runs only when AddNewRow allows it, while the
            // additional calculation runs in every case.
            if (AddNewRow(bfd))
            {
                _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            }
            _viewModel.CalculateAdditionalFunctionality(_configData);
        }

        private bool AddNewRow(TransBodyFeaturesData bfd)
        {
            // Returns false as soon as a SerialNo or SplitBarcode row fails
            // BarcodeValidationCheck. Otherwise it returns true when the body has at least one
            // row; an empty body returns false because the loop never sets result.
            bool result = false;
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.SerialNo) || bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.SplitBarcode))
                {
                    if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i]))
                    {
                        result = true;
                    }
                    else
                        return false;
                }
                else
                    result = true;
            }
            return result;
        }

        private bool BarcodeValidationCheck(TransDynamicData rowData)
        {
            // The check reads the B1 body of the row's own DALDEFEN data, not the row's
            // BarcodesList.
            if (rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) is TransFeaturesData)
            {
                TransFeaturesData daldefenData = (TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString());

                TransBodyFeaturesData bfdDALDEFEN;
                bfdDALDEFEN = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), daldefenData);

                // The number of entries in the row's DALDEFEN body must equal Qty exactly. For example,
                // Qty 3 with 2 scanned entries fails. A row without an DALDEFEN object of type
                // TransFeaturesData always fails.
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) == (decimal)bfdDALDEFEN.dgBody._bodyDataSource.Count())
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Occurs when context menu item clicked
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            // Context menu clicks go to MenuItemClickeventProcess, and the return value is always
            // 0.
            MenuItemClickeventProcess(sender);
            return 0;
        }

        /// <summary>
        /// Occurs when context menu item clicked
        /// </summary>
        private void MenuItemClickeventProcess(object sender)
        {
            // A sender that is null or not a CustomMenuItem is ignored.
            if (sender != null)
            {
                CustomMenuItem MenuItem = sender as CustomMenuItem;
                if (MenuItem != null)
                {
                    // The Header is compared with the exact strings Delete and Insert. Delete goes
                    // to RowDeleteProcess with the whole column set, and Insert goes to
                    // RowInsertProcess.
                    if (MenuItem.Header.Equals("Delete"))
                    {
                        _viewModel._dh.RowDeleteProcess(MenuItem, _configData);
                    }
                    else if (MenuItem.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }
        }

        #endregion

        #region Row InsertProcess

        private void RowInsertProcess()
        {
        }

        #endregion
    }
}

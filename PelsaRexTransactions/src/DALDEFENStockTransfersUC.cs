/*
 * Runs a stock-transfer screen that moves stock from a from-bin to a to-bin, built on the purchase
 * master transaction base. Save, print, update and print-after-update all pass the same validation
 * chain before any SQL runs: base checks first, then distinct bins, then barcodes against
 * quantities. Save and update each join helper-built queries into one text batch and send it to
 * the database in a single call; an empty result string counts as success, and other results show
 * a warning. The class also holds builders that turn grid rows into stock-ledger inserts, and
 * T-SQL scripts that apply ledger rows to per-bin current stock for a given transaction id and bin
 * id. The functionality list gathered in the constructor is shared by save, update and delete.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Views;
using TalleTor.Constants;
using System.Windows.Controls;
using STDesign = Landevel.QuaveNia.Transactions.STDesign;

namespace PelsaRex.Transactions
{
    public class DALDEFENStockTransfersUC : DALDEFENPurchaseMasterTransaction
    {
        /// <summary>
        /// Functionality entries for this screen: the design-generated list first, then any extra
        /// entries from the configuration. Passed to the common save query, the edit update query
        /// and the delete process.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;

        /// <summary>
        /// Sets FMData through the overriding property, which only forwards to the base. Then
        /// builds the functionality list. A null configuration list adds nothing, so the list then
        /// holds only the design entries.
        /// </summary>
        public DALDEFENStockTransfersUC(LandevelMenuItemData fmData):base(fmData)
        {
            FMData = fmData;

            screenFunctionalityList = new STDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
        }

        /// <summary>
        /// Base load handling runs first; only after it does the helper move focus to the product
        /// or alias entry, using the same configuration data.
        /// </summary>
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);

            DALDEFENTransHelper daldeFenTransHelper = new DALDEFENTransHelper();
            daldeFenTransHelper.ProductOrAliasFocus(_configData);
        }

        public override LandevelMenuItemData FMData { get => base.FMData;
            set { base.FMData = value;
            }
        }

        /// <summary>
        /// Two-stage check. The base switch-case validation must pass before the bin and barcode
        /// checks run, so a base failure shows none of this class's messages.
        /// </summary>
        public override bool ValidTransaction()
        {
            //Transaction switch case validation
            if (base.ValidTransaction())
            {
                //Transaction Values validation
                if (ValidTransactionValues())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Bins are checked before barcodes. Each failure shows its own critical message and
        /// returns false. A bin failure never reaches the barcode check, so at most one of these
        /// messages appears per call.
        /// </summary>
        public bool ValidTransactionValues()
        {
            if (BinValidation(_configData._headerData))
            {
                if (BarcodeValidation())
                    return true;
                else
                {
                    CustomMessageBox messageBox = new CustomMessageBox(MessageType.Critical, "Mismatch of Qty and Barcodes.");
                    messageBox.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox messageBox = new CustomMessageBox(MessageType.Critical, "Bins (FromBin and ToBin) should not be same.");
                messageBox.ShowDialog();
            }

            return false;
        }

        /// <summary>
        /// True only when the header exists and its from-bin and to-bin lookups carry different
        /// ids. For example, from-bin 3 with to-bin 7 passes, while 3 with 3 fails. A null header
        /// also fails, and the caller reports it with the same-bins message.
        /// </summary>
        private bool BinValidation(FTransDynamicData headerData)
        {
            if (headerData != null)
            {
                if (!(headerData.GetCMDTValue(FCols.frombinid.ToString()).Id == headerData.GetCMDTValue(FCols.tobinid.ToString()).Id))
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Reads the body grid of tab g01 and lets the barcode helper check its quantities against
        /// the barcodes. When this returns false, the caller shows the mismatch message.
        /// </summary>
        private bool BarcodeValidation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.g01.ToString(), _configData);
            DALDEFENBarcodeHelper daldefenBarcodeHelper = new DALDEFENBarcodeHelper();
            if (daldefenBarcodeHelper.BarcodeValidationWhileSave(bfd))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 1 in every case. A successful save shows only through the screen being cleared;
        /// a failure has already shown its own message.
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
        /// Validation runs first, then the save batch. Only an empty, non-null message counts as
        /// success. Null, which comes back when the transaction id check fails, leads to the
        /// warning, and so does any text from the database. On success the view model shows its
        /// post-save message before the caller clears the screen.
        /// </summary>
        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string validationMessage = SavingTransaction();
                if (!(validationMessage is null) && string.IsNullOrEmpty(validationMessage))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    CustomMessageBox messageBox = new CustomMessageBox(MessageType.Warning, "Please check the entered values.");
                    messageBox.ShowDialog();
                }
            }
            return false;
        }


        /// <summary>
        /// Builds the common insert query from the view model. Only if the data helper accepts the
        /// view model's transaction id does it append the current-stock update for that id and send
        /// both as one batch. That way the stock change runs in the same database call as the
        /// insert. The executor's returned text becomes the validation message; null means the id
        /// check failed and nothing ran.
        /// </summary>
        public override string SavingTransaction()
        {
            string transactionInsertQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                BFD eHAFBarcodeDT = _fdh.GetBFD(FTabs.g01.ToString(), _configData);

                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(transactionInsertQuery);

                stringBuilder.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(_viewModel._transId));

                string validationMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(stringBuilder.ToString());

                return validationMsg;

            }
            return null;
        }


        /// <summary>
        /// Builds from-bin outflow queries for every grid row, numbering rows from 1. Rows with
        /// batch flag 1 get one line per serial number. Every other row gets a single stock-ledger
        /// insert with RNo 1, PRNo equal to the row number, the product lookup id as barcode id and
        /// the row quantity as output. An empty grid yields an empty string.
        /// </summary>
        string BarcodeUpdationInFromBin()
        {
            StringBuilder stringBuilder = new StringBuilder();

            BFD bFD = _fdh.GetBFD(FTabs.g01.ToString(), _configData);

            if (bFD.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < bFD.dgBody._bodyDataSource.Count(); i++)
                {
                    int RNo = i + 1;

                    if (bFD.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.fgBatch.ToString()).Equals(1))
                    {
                        stringBuilder.Append(UpdateSerialNoQtyInDataBase(bFD.dgBody._bodyDataSource[i], RNo, _viewModel._transId));
                    }
                    else
                    {
                        long StorageBinId = _configData._headerData.GetCMDTValue("StorageBin").Id;
                        long barcodeId = bFD.dgBody._bodyDataSource[i].GetCMDTValue("Product").Id;

                        FStockLedgerColumns fStockLedgerColumns = new FStockLedgerColumns(0)
                        {
                            TransId = _viewModel._transId,
                            RNo = 1,
                            PRNo = RNo,
                            BarcodeId = barcodeId,
                            OutputQty = bFD.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.qty.ToString()),
                        };
                        stringBuilder.AppendLine(new LandevelBarcodeHelper().InsertFStockLedger(fStockLedgerColumns));
                    }

                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Emits one insert into the g03 table for each serial in the row's serial list. Each
        /// insert takes out one unit, with InputQty 0, OutputQty 1 and bin id 0. If the stored
        /// value is missing or is not a List&lt;CommonMstData&gt;, the list stays empty and the
        /// result is an empty string. Example: row 2 with three serials produces three inserts with
        /// PrRNo 1, 2 and 3, each with RefRNo 2.
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(FTransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder stringBuilder = new StringBuilder();
            List<CommonMstData> serialNoList = new List<CommonMstData>();

            if (rowData.GetTValue(FColumnNames.serialnolist.ToString()) != null && rowData.GetTValue(FColumnNames.serialnolist.ToString()) is List<CommonMstData>)
            {
                serialNoList = rowData.GetTValue(FColumnNames.serialnolist.ToString()) as List<CommonMstData>;
            }

            for (int serialNoLineNo = 0; serialNoLineNo < serialNoList.Count(); serialNoLineNo++)
            {
                int RNo = serialNoLineNo + 1;
                decimal serialNoQty = 0;

                if (rowData.GetDecimalTValue(FColumnNames.qty.ToString()) > 0)
                    serialNoQty = rowData.GetDecimalTValue(FColumnNames.totalqty.ToString()) / rowData.GetDecimalTValue(FColumnNames.qty.ToString());

                // Table and column names come from enum member names and the numbers go in through
                // ToString, so the statement text follows those enum names exactly.
                stringBuilder.AppendLine("Insert into dbo."+FTables.g03.ToString()+" (" + FTableColumns.TransId.ToString()+"," + FTableColumns.PrRNo.ToString() + "," + FTableColumns.RefRNo.ToString() + "," + FTableColumns.Serialid.ToString() + "," + FTableColumns.InputQty.ToString() + "," + FTableColumns.OutputQty.ToString() + "," + FTableColumns.BinId.ToString() + ") values("+transId.ToString()+","+RNo.ToString()+","+ refRno.ToString() + ","+ serialNoList[serialNoLineNo].Id.ToString() + ",0,1,0)");
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds to-bin inflow ledger inserts for the grid. When DontRequiredDefaultRow is not 1,
        /// the last grid row is left out: with 5 rows, only indexes 0 to 3 are read. Only rows
        /// whose cfgId is 0 produce queries. PRNo is the row's 1-based position.
        /// </summary>
        public string GetBarcodeMstAndCurrentStockQueryPreparationForToBin(BFD bfd, FTransDynamicData headerData, long transId)
        {
            StringBuilder stringBuilder = new StringBuilder();

            int maxBarcodeMstId = new LandevelBarcodeHelper().GetMaxBarcodeMstId();
            int bodyCunt = 0;
            if (bfd.DontRequiredDefaultRow == 1)
                bodyCunt = bfd.dgBody._bodyDataSource.Count();
            else
                bodyCunt = bfd.dgBody._bodyDataSource.Count() - 1;

            for (int barcodeLineNo = 0; barcodeLineNo < bodyCunt; barcodeLineNo++)
            {
                int PRNo = barcodeLineNo + 1;

                if (bfd.dgBody._bodyDataSource[barcodeLineNo].GetIntTValue(FColumnNames.cfgId.ToString()).Equals(0))
                {
                    // Batch flags 1 and 4 are treated as serial-tracked. The comma-separated
                    // serial text is split, and each piece is looked up as a barcode exactly as it
                    // stands, without trimming. Each serial found adds one ledger line with
                    // InputQty 1. A serial whose barcode id is not above 0 is skipped, and an
                    // empty serial text adds nothing.
                    if (bfd.dgBody._bodyDataSource[barcodeLineNo].GetIntTValue(FColumnNames.fgBatch.ToString()).Equals(1) || bfd.dgBody._bodyDataSource[barcodeLineNo].GetIntTValue(FColumnNames.fgBatch.ToString()).Equals(4))
                    {
                        string serialNos = bfd.dgBody._bodyDataSource[barcodeLineNo].GetStringTValue(FColumnNames.serialnos.ToString());

                        if (!string.IsNullOrEmpty(serialNos))
                        {
                            string[] serialNoArray = serialNos.Split(',');
                            string currentStockQuery = string.Empty;
                            string stockLedgerQuery = string.Empty;

                            string date = headerData.GetDateTimeTValue(FColumnNames.transdt.ToString()).ToString("yyyy-MM-dd");
                            long productId = bfd.dgBody._bodyDataSource[barcodeLineNo].GetCMDTValue(FColumnNames.prodid.ToString()).Id;
                            long binId = headerData.GetCMDTValue(FColumnNames.tobinid.ToString()).Id;

                            for (int serialNoLineNo = 0; serialNoLineNo < serialNoArray.Count(); serialNoLineNo++)
                            {
                                // RNo follows the position in the split list, not the count of
                                // found serials. If serials "A,B,C" resolve only for A and C, the
                                // lines get RNo 1 and 3.
                                int RNo = serialNoLineNo + 1;

                                int barcodeId = new LandevelBarcodeHelper().BarcodeExists(serialNoArray[serialNoLineNo]);

                                if (barcodeId > 0)
                                {
                                    FStockLedgerColumns fStockLedgerColumns = new FStockLedgerColumns(0)
                                    {
                                        TransId = transId,
                                        RNo = RNo,
                                        PRNo = PRNo,
                                        BarcodeId = barcodeId,
                                        InputQty = 1,
                                    };
                                    stockLedgerQuery += new LandevelBarcodeHelper().InsertFStockLedger(fStockLedgerColumns);
                                }
                            }
                            if (!string.IsNullOrEmpty(currentStockQuery))
                            {
                                stringBuilder.AppendLine(currentStockQuery);
                            }
                            if (!string.IsNullOrEmpty(stockLedgerQuery))
                            {
                                stringBuilder.AppendLine(stockLedgerQuery);
                            }
                        }
                    }
                    else
                    {
                        // Any other batch flag gets one ledger line with RNo 1. It uses the
                        // product lookup id as the barcode id and the row quantity as the input.
                        long storageBinId = headerData.GetCMDTValue(FColumnNames.tobinid.ToString()).Id;
                        long productId = bfd.dgBody._bodyDataSource[barcodeLineNo].GetCMDTValue(FColumnNames.prodid.ToString()).Id;

                        FStockLedgerColumns fStockLedgerColumns = new FStockLedgerColumns(0)
                        {
                            TransId = transId,
                            RNo = 1,
                            PRNo = PRNo,
                            BarcodeId = productId,
                            InputQty = bfd.dgBody._bodyDataSource[barcodeLineNo].GetDecimalTValue(FColumnNames.qty.ToString()),
                        };
                        stringBuilder.AppendLine(new LandevelBarcodeHelper().InsertFStockLedger(fStockLedgerColumns));
                    }

                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns a T-SQL block that applies one transaction's outgoing ledger rows to current
        /// stock. It takes the g03 rows whose header bin equals binId and whose OutputQty is not
        /// zero, numbers them by EntityId and handles them one per loop pass. Within a pass, the
        /// update runs before the insert so a freshly inserted row is not adjusted twice. One row
        /// per pass lets repeated rows for the same barcode each apply. With no matching rows the
        /// max row number is NULL and the loop body never runs.
        /// </summary>
        public string UpdateFCurrenStockForFromBin(long transId, long binId)
        {
            // For each row, the existing stock for the same barcode and bin changes by InputQty
            // minus OutputQty. If the bin has no row for that barcode, one is inserted with
            // InputQty when positive, otherwise with the negated OutputQty. Then every g02 row
            // with Qty 0, in any bin, is deleted. Examples: stock 5 with OutputQty 2 becomes 3; a
            // missing stock row with OutputQty 2 inserts -2; stock 2 with OutputQty 2 is removed.
            string updateFCurrenStockForFromBinQuery =
                      $" BEGIN " + Environment.NewLine +

                      $" select ROW_NUMBER() over(order by sl.EntityId) as TempRNo, sl.*,h.BinId into #tempInsertAllBarcodes from " + FTables.g03.ToString() + " sl " + Environment.NewLine +
                      $" join dbo.DALDEFENHeader h on sl.TransId=h.TransId where sl.TransId ={transId} and h.BinId = {binId} and sl.OutputQty != 0" + Environment.NewLine +

                      $" declare @insertRowNo int " + Environment.NewLine +
                      $" set @insertRowNo = 1; " + Environment.NewLine +
                      $" declare @insertMaxRowNo int " + Environment.NewLine +
                      $" set @insertMaxRowNo = (select top(1) TempRNo from dbo.#tempInsertAllBarcodes order by TempRNo desc) " + Environment.NewLine +

                      $" while(@insertRowNo <= @insertMaxRowNo) " + Environment.NewLine +
                      $" Begin " + Environment.NewLine +
                      $" select * into #tempInsertBarcodes from dbo.#tempInsertAllBarcodes where TempRNo = @insertRowNo " + Environment.NewLine +
                      $" Begin " + Environment.NewLine +
                      $"  Update " + FTables.g02.ToString() + Environment.NewLine +
                      $"  Set Qty = a.Qty + i.InputQty - i.OutputQty  " + Environment.NewLine +
                      $"  From " + FTables.g02.ToString() + " a  " + Environment.NewLine +
                      $"  Join #tempInsertBarcodes i ON a.BarcodeId=i.BarcodeId and a.BinId=i.BinId  " + Environment.NewLine +
                      $" end " + Environment.NewLine +

                      $" Begin  " + Environment.NewLine +
                      $"  Insert Into " + FTables.g02.ToString() + " (BarcodeId,Qty,BinId)  " + Environment.NewLine +
                      $"  Select i.BarcodeId, " + Environment.NewLine +
                      $"  case when i.InputQty > 0 then i.InputQty else (-i.OutputQty) End, " + Environment.NewLine +
                      $"  i.BinId " + Environment.NewLine +
                      $"  From #tempInsertBarcodes i " + Environment.NewLine +
                      $"  Where i.BarcodeId Not IN (Select Distinct b.BarcodeId From " + FTables.g02.ToString() + " b Where b.BinId = i.BinId ) " + Environment.NewLine +
                      $" end " + Environment.NewLine +

                      $" Begin " + Environment.NewLine +
                      $"  Delete From " + FTables.g02.ToString() + Environment.NewLine +
                      $"  Where Qty = 0 " + Environment.NewLine +
                      $" end " + Environment.NewLine +
                      $" DROP TABLE #tempInsertBarcodes " + Environment.NewLine +
                      $" set @insertRowNo=@insertRowNo+1 " + Environment.NewLine +
                      $" End " + Environment.NewLine +

                      $" Drop table #tempInsertAllBarcodes " + Environment.NewLine +
                      $" End";
            return updateFCurrenStockForFromBinQuery;
        }

        /// <summary>
        /// Mirror of the from-bin script for incoming stock. Rows come from g03 joined to
        /// FLinkedData, where LinkedId must equal binId and becomes the row's BinId, and only rows
        /// with non-zero InputQty are taken. Its temp tables and variables carry a ToBin suffix, so
        /// both scripts can be joined into one batch without declaring the same variable twice.
        /// </summary>
        public string UpdateFCurrenStockForToBin(long transId, long binId)
        {
            // Same per-row steps as the from-bin script. For example, InputQty 4 for a barcode
            // absent from the bin inserts 4, and existing stock 6 with InputQty 4 becomes 10.
            string updateFCurrenStockForToBinQuery =
                   $" BEGIN " + Environment.NewLine +

                   $" select ROW_NUMBER() over(order by sl.EntityId) as TempRNo, sl.*,h.LinkedId as BinId into #tempInsertAllBarcodesToBin from " + FTables.g03.ToString() + " sl " + Environment.NewLine +
                   $" join dbo.FLinkedData h on sl.TransId=h.TransId where sl.TransId ={transId} and h.LinkedId = {binId} and sl.InputQty != 0" + Environment.NewLine +

                   $" declare @insertRowNoToBin int " + Environment.NewLine +
                   $" set @insertRowNoToBin = 1; " + Environment.NewLine +
                   $" declare @insertMaxRowNoToBin int " + Environment.NewLine +
                   $" set @insertMaxRowNoToBin = (select top(1) TempRNo from dbo.#tempInsertAllBarcodesToBin order by TempRNo desc) " + Environment.NewLine +

                   $" while(@insertRowNoToBin <= @insertMaxRowNoToBin) " + Environment.NewLine +
                   $" Begin " + Environment.NewLine +
                   $" select * into #tempInsertBarcodesToBin from dbo.#tempInsertAllBarcodesToBin where TempRNo = @insertRowNoToBin " + Environment.NewLine +
                   $" Begin " + Environment.NewLine +
                   $"  Update " + FTables.g02.ToString() + Environment.NewLine +
                   $"  Set Qty = a.Qty + i.InputQty - i.OutputQty  " + Environment.NewLine +
                   $"  From " + FTables.g02.ToString() + " a  " + Environment.NewLine +
                   $"  Join #tempInsertBarcodesToBin i ON a.BarcodeId=i.BarcodeId and a.BinId=i.BinId  " + Environment.NewLine +
                   $" end " + Environment.NewLine +

                   $" Begin  " + Environment.NewLine +
                   $"  Insert Into " + FTables.g02.ToString() + " (BarcodeId,Qty,BinId)  " + Environment.NewLine +
                   $"  Select i.BarcodeId, " + Environment.NewLine +
                   $"  case when i.InputQty > 0 then i.InputQty else (-i.OutputQty) End, " + Environment.NewLine +
                   $"  i.BinId " + Environment.NewLine +
                   $"  From #tempInsertBarcodesToBin i " + Environment.NewLine +
                   $"  Where i.BarcodeId Not IN (Select Distinct b.BarcodeId From " + FTables.g02.ToString() + " b Where b.BinId = i.BinId ) " + Environment.NewLine +
                   $" end " + Environment.NewLine +

                   $" Begin " + Environment.NewLine +
                   $"  Delete From " + FTables.g02.ToString() + Environment.NewLine +
                   $"  Where Qty = 0 " + Environment.NewLine +
                   $" end " + Environment.NewLine +
                   $" DROP TABLE #tempInsertBarcodesToBin " + Environment.NewLine +
                   $" set @insertRowNoToBin=@insertRowNoToBin+1 " + Environment.NewLine +
                   $" End " + Environment.NewLine +

                   $" Drop table #tempInsertAllBarcodesToBin " + Environment.NewLine +
                   $" End";
            return updateFCurrenStockForToBinQuery;
        }

        /// <summary>
        /// Prints only after a successful save, passing 1 as the print process's third argument,
        /// then clears the screen. Returns true whether or not the save succeeded.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                LandevelTransPrintProcess printTransaction = new LandevelTransPrintProcess();
                printTransaction.PrintTransactionProcess(FMData, _configData, 1);
                TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Returns 0 in every case. After a successful update the screen is refreshed instead of
        /// cleared.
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
        /// Requires an edit transaction id above 0 and a passing validation. The batch first backs
        /// up the stock ledger for the edited transaction, then applies the update query, then runs
        /// the edit-time current-stock update. All three go in one call. Here both null and empty
        /// results count as success, unlike the save path, where null fails.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    stringBuilder.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    stringBuilder.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string validationMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(stringBuilder.ToString());

                    if (string.IsNullOrEmpty(validationMsg))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        CustomMessageBox messageBox = new CustomMessageBox(MessageType.Warning, "Please check the entered values.");
                        messageBox.ShowDialog();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same update path as UpdateTransaction, with printing between the successful update and
        /// the refresh. Always returns 0.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess updatePrintTransaction = new LandevelTransPrintProcess();
                updatePrintTransaction.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Passes this screen's functionality list and the showWindow flag to the base delete
        /// process. Always returns 0.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            base.DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The purchase modify helper works on the row first, given this screen and its
        /// configuration. Only then does the base row processing run on the same row object, and
        /// the base result is returned.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            DALDEFENModifyHelper daldeFenModifyHelper = new DALDEFENModifyHelper();
            daldeFenModifyHelper.ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);

            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }
    }
}

/*
 * Drives a transaction entry screen built on DALDEFENMasterTransaction. The constructor gathers a
 * screen functionality list, and the save, print and update overrides all pass through shared
 * validation before any database work. Validation checks that finance or credit bills carry a
 * positive balance, and that each serial or composite body row has as many barcodes as its
 * quantity requires. Saving and updating both rewrite the composite body's parent row numbers
 * first. They then join the transaction query with stock queries into one text batch run in a
 * single database call. State is shared through the inherited _configData, _viewModel and _fdh,
 * and the private builders at the end turn body barcode lists into insert statements keyed by
 * parent row and, for composites, component row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using SRDesign = Landevel.QuaveNia.Transactions.SRDesign;



namespace PelsaRex.Transactions
{
    public  class DALDEFENSalesReturnsUC: DALDEFENMasterTransaction
    {
        /// <summary>
        /// Functionality entries handed to the common save query, the edit update query and the
        /// delete process; built once per instance.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;

        /// <summary>
        /// _configData is read right after the base constructor returns. The SRDesign entries come
        /// first and any configured entries are appended after them, so a null configured list
        /// leaves only the SRDesign entries.
        /// </summary>
        public DALDEFENSalesReturnsUC(LandevelMenuItemData fmData):base(fmData) 
        {
            FMData = fmData;
            screenFunctionalityList = new SRDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
        }

        /// <summary>
        /// Runs the base load first, then asks the helper to set focus on the product or alias
        /// input using _configData.
        /// </summary>
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
           new DALDEFENTransHelper().ProductOrAliasFocus(_configData);
        }
      

        /// <summary>
        /// Passes straight through to the base property; the constructor assigns it again after the
        /// base has already received the same value.
        /// </summary>
        public override LandevelMenuItemData FMData
        {
            get
            {
                return base.FMData;
            }
            set
            {
                base.FMData = value;
            }
        }
        /// <summary>
        /// Base validation runs first and short-circuits, so the balance and barcode checks, with
        /// their warning boxes, run only for entries the base accepts.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                if (ValidTransactionValues())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The balance check comes before the barcode check. Each failure shows its own warning and
        /// returns false, so at most one warning appears per call.
        /// </summary>
        public bool ValidTransactionValues()
        {
            if (ValidateTransactionRequiredFields(_configData))
            {
                if (BarcodeValidation())
                {
                    return true;
                }
                new CustomMessageBox(LandevelEnums.MessageType.Warn, "Mismatch of Qty and Barcodes.").ShowDialog();
            }
            else
                new CustomMessageBox(LandevelEnums.MessageType.Warn, "There is no Balance for Financing/Credit Bill.").ShowDialog();
            return false;

        }
        /// <summary>
        /// Both flags are read from the header of the shared _configData. A header with IsFinance
        /// or IsCredit set must have POBAL above zero; for example, IsCredit true with POBAL 0
        /// fails, while both flags false passes without looking at the balance.
        /// </summary>
        private bool ValidateTransactionRequiredFields(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.IsFinance.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            else if (_configData._headerData.GetBooleanTValue(TalleTor.LandevelEnums.FCols.IsCredit.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            return true;
        }

        /// <summary>
        /// Strictly greater than zero: a POBAL of 0 or a negative balance fails.
        /// </summary>
        private bool ValidateBalanceValue(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.POBAL.ToString()) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the header WOI flag is set, the barcode checks are skipped entirely; otherwise the
        /// Advanced tab's body is validated row by row.
        /// </summary>
        private bool BarcodeValidation()
        {
            if (!_configData._headerData.GetBooleanTValue(DALDEFENColNames.WOI.ToString()))
            {
                var bfd = _fdh.GetBFD(FTabs.Advanced.ToString(), _configData);
                if (BarcodeValidationWhileSave(bfd))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rows are dispatched on PIMT. A value of 1 requires the SerialNo count to equal QTY, 4
        /// requires the composite list to hold twice QTY, and any other value passes. The first
        /// failing row returns false at once. The result starts false and turns true only when a
        /// row is visited, so a body with zero rows fails and triggers the quantity mismatch
        /// warning.
        /// </summary>
        public bool BarcodeValidationWhileSave(BFD bfd)
        {
            Boolean retrunValue = false;
            int dataRowCount = _fdh.GetRowsCountOfBody(bfd);
            List<FTransDynamicData> dataRow = _dexph.GetBodyDataSource(bfd).ToList();
            for (int i = 0; i < dataRowCount; i++)
            {
                if (dataRow[i].GetIntTValue(TalleTor.LandevelEnums.FCols.PIMT.ToString()).Equals(1))
                {
                    if (BarcodeValidationCheck(dataRow[i]))
                    {
                        retrunValue = true;
                    }
                    else
                        return false;
                }
                else if (dataRow[i].GetIntTValue(TalleTor.LandevelEnums.FCols.PIMT.ToString()).Equals(4))
                {
                    if (BarcodeValidationCheckForComposite(dataRow[i]))
                    {
                        retrunValue = true;
                    }
                    else
                        return false;
                }
                else
                    retrunValue = true;
            }

            return retrunValue;
        }

        /// <summary>
        /// SerialNo is read as one comma-separated string, and its piece count is compared with
        /// QTY; for example, "A,B,C" with QTY 3 passes but fails with QTY 2. Split keeps empty
        /// pieces, so "A,B," counts as 3. A null or empty value fails.
        /// </summary>
        private bool BarcodeValidationCheck(FTransDynamicData rowData)
        {
            if (!String.IsNullOrEmpty(Convert.ToString(rowData.GetTValue(TalleTor.LandevelEnums.FCols.SerialNo.ToString()))))
            {
                string[] str = Convert.ToString(rowData.GetTValue(TalleTor.LandevelEnums.FCols.SerialNo.ToString())).Split(',');
                if (str != null && str.Count() > 0)
                {
                    if ((decimal)(str.Count()) == rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.QTY.ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The value must actually be a List&lt;CommonMstData&gt;; anything else fails. Its count
        /// must be exactly twice QTY, so QTY 3 needs 6 entries and 5 or 7 entries fail.
        /// </summary>
        private bool BarcodeValidationCheckForComposite(FTransDynamicData rowData)
        {
            if (rowData.GetTValue(TalleTor.LandevelEnums.FCols.CompositeSerialNo.ToString()) != null && rowData.GetTValue(TalleTor.LandevelEnums.FCols.CompositeSerialNo.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> cmd = rowData.GetTValue(TalleTor.LandevelEnums.FCols.CompositeSerialNo.ToString()) as List<CommonMstData>;

                if (cmd != null)
                {
                    if ((decimal)(cmd.Count()) == (rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.QTY.ToString()) * 2))
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not the save succeeded; the screen is cleared only on success, so
        /// the entries stay on screen for correction after a failure.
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
        /// Validation runs before the composite body's parent row numbers are rewritten against the
        /// RETQTY column, and that rewrite replaces _configData before the query is built from it.
        /// Success needs an empty, non-null result. Both null, which SavingTransaction returns when
        /// the transaction id check fails, and any non-empty database message show the same prompt.
        /// </summary>
        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                _configData=new DALDEFENTransHelper().UpdatePRNoInCompositesBody(_configData, TalleTor.LandevelEnums.FCols.RETQTY.ToString());
                var msg = SavingTransaction();
                if (msg != null && String.IsNullOrEmpty(msg))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Please check the entered values.").ShowDialog();
            }
            return false;
            
        }

        /// <summary>
        /// The transaction query and the stock update query for the same _transId are joined into
        /// one batch and sent in a single call. If CheckTransId rejects the id, nothing is executed
        /// and null is returned.
        /// </summary>
        public override string SavingTransaction()
        {
            var query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder currentStockQry = new StringBuilder();
                currentStockQry.AppendLine(query);
                currentStockQry.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(currentStockQry.ToString());
            }
            return null;

        }

        
        /// <summary>
        /// Printing needs a successful save and a confirmed transaction id, voucher series and
        /// number. The print runs with 1 as its last argument, and the screen is cleared
        /// afterwards. Returns true in every case, even when nothing was saved or printed.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess ftpp = new LandevelTransPrintProcess();
                    ftpp.PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }
        /// <summary>
        /// Refreshes only after a successful update; returns 0 in every case.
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
        /// Runs only when an edit transaction id above zero is loaded, then validates. The batch
        /// order is fixed: the stock ledger for the edited id is backed up before the update query,
        /// and the edit stock recalculation comes last, all in one database call. Here an empty or
        /// null result counts as success, whereas the save path treats null as failure.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    _configData = new DALDEFENTransHelper().UpdatePRNoInCompositesBody(_configData, TalleTor.LandevelEnums.FCols.RETQTY.ToString());
                    StringBuilder currentStockQry = new StringBuilder();
                    currentStockQry.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));

                    currentStockQry.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    currentStockQry.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(currentStockQry.ToString());
                    if (String.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(LandevelEnums.MessageType.Information, "Please check the entered values.").ShowDialog();
                }
            }
            return false;

        }
        /// <summary>
        /// Prints with the same arguments as PrintTransaction but refreshes instead of clearing,
        /// and does not recheck the transaction id before printing.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess ftpp = new LandevelTransPrintProcess();
                ftpp.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// The delete process receives the functionality list and the showWindow flag; its return
        /// value leads to no extra step, and 0 is returned either way.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
                
            }
            return 0;
            
        }
        /// <summary>
        /// Only header columns, whose Address starts with "H", that are named "BA" get extra
        /// handling here. Every call, handled or not, is then passed to the base so its own button
        /// logic still runs, and a null columnData goes straight to the base.
        /// </summary>
        public override int ButtonProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {

            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BA":
                            {
                                BAButtonProcess();
                                break;
                            }
                    }
                }
            }

            return base.ButtonProcess(sender, columnData, rowData);
        }
        /// <summary>
        /// The adjustments object is built from the header data and the SR pending type cast to
        /// int, then disposed as soon as the using block ends; whatever it does happens in its
        /// constructor and disposal.
        /// </summary>
        private void BAButtonProcess()
        {
            using (FBillsAdjustments fBA = new FBillsAdjustments(_configData._headerData,Convert.ToInt32((int)TalleTor.LandevelEnums.PendingType.SR)))
            {

            }
        }

        /// <summary>
        /// Each row of the Advanced tab body becomes insert text keyed by its 1-based position rno.
        /// ProductTypeId 1 expands the row's serial list, 4 expands its composite rows, and other
        /// types get a single insert using the product's Id as BarcodeId. An empty body returns an
        /// empty string.
        /// </summary>
        private string BarcodeUpdationInDB()
        {
            StringBuilder str = new StringBuilder();
            var bfd = _fdh.GetBFD(FTabs.Advanced.ToString(), _configData);

            if (bfd.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    int rno = i + 1;
                    if (bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.ProductTypeId.ToString()).Equals(1))
                    {
                        str.Append(UpdateSerialNoQtyInDataBase(bfd.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                    }
                    else if (bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.ProductTypeId.ToString()).Equals(4))
                    {
                        str.Append(UpdateCompositeQtyInDataBase(bfd.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                    }
                    else
                    {
                        long barcodeId = bfd.dgBody._bodyDataSource[i].GetCMDTValue(FColumnNames.ProductName.ToString()).Id;
                        // For these rows RNo is fixed at 1, PRNo carries the body position and
                        // InputQty is the row's Qty; for example, the third row with Qty 5 inserts
                        // RNo 1, PRNo 3, InputQty 5.
                        str.AppendLine("Insert into dbo." + FTables.FTransBarcodeData.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + _viewModel._transId + ",1," + rno + "," + barcodeId + "," + (bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.Qty.ToString())).ToString() + ",0,0)");
                    }
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Writes one insert per barcode in the row's Barcode list, each with InputQty 1, RNo
        /// counting from 1 and PRNo set to the parent body position. A row whose Barcode value is
        /// not a List&lt;CommonMstData&gt; yields an empty string.
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(FTransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder currentStockQry = new StringBuilder();

            List<CommonMstData> serialNo = new List<CommonMstData>();

            if (rowData.GetTValue(FColumnNames.Barcode.ToString()) != null && rowData.GetTValue(FColumnNames.Barcode.ToString()) is List<CommonMstData>)
            {
                serialNo = rowData.GetTValue(FColumnNames.Barcode.ToString()) as List<CommonMstData>;
            }
            for (int i = 0; i < serialNo.Count(); i++)
            {
                int rNo = i + 1;
                currentStockQry.AppendLine("Insert into dbo." + FTables.FTransBarcodeData.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId + "," + rNo + "," + refRno + "," + serialNo[i].Id + ",1,0,0)");
            }
            return currentStockQry.ToString();
        }
        /// <summary>
        /// Scans the AdvancedComposite body for rows whose PRNo equals the parent position and
        /// numbers the matches 1, 2, and so on as CRNo, in scan order. For example, for rno 2,
        /// matching rows at indexes 0 and 3 get CRNo 1 and 2. AppendLine also adds a line break
        /// when a matched row produces no inserts.
        /// </summary>
        private string UpdateCompositeQtyInDataBase(FTransDynamicData transDynamicData, int rno, long transId)
        {
            StringBuilder str = new StringBuilder();
            var compBfd = _fdh.GetBFD(FTabs.AdvancedComposite.ToString(), _configData);
            int crNo = 0;

            for (int i = 0; i < compBfd.dgBody._bodyDataSource.Count(); i++)
            {

                if (compBfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.PRNo.ToString()).Equals(rno))
                {
                    crNo++;
                    str.AppendLine(UpdateCompositeBarcodeDataRowWiseInDataBase(compBfd.dgBody._bodyDataSource[i], rno, crNo, transId));
                }
            }
            return str.ToString();
        }
        /// <summary>
        /// Works like the serial builder but also writes CRNo, so barcodes from different component
        /// rows under one parent row stay distinct. RNo restarts at 1 for each component row, and
        /// an empty or non-list Barcode value yields an empty string.
        /// </summary>
        private string UpdateCompositeBarcodeDataRowWiseInDataBase(FTransDynamicData rowData, int refRno, int cRNo, long transId)
        {
            StringBuilder barcodeAdhocQry = new StringBuilder();

            if (rowData.GetTValue(FColumnNames.Barcode.ToString()) != null && rowData.GetTValue(FColumnNames.Barcode.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> serialNo = rowData.GetTValue(FColumnNames.Barcode.ToString()) as List<CommonMstData>;
                if (serialNo != null && serialNo.Count > 0)
                {
                    for (int i = 0; i < serialNo.Count(); i++)
                    {
                        int rNo = i + 1;
                        barcodeAdhocQry.AppendLine("Insert into dbo." + FTables.FTransBarcodeData.ToString() + " (TransId,RNo,PRNo,CRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId + "," + rNo + "," + refRno + "," + cRNo + "," + serialNo[i].Id + ",1,0,0)");
                    }
                }
            }
            return barcodeAdhocQry.ToString();
        }
    }

}

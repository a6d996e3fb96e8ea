/*
 * A stock-transfer-to-branch transaction screen that plugs into the shared purchase transaction
 * base and adds its own checks, save, update, print and row handling. Both save and update first
 * pass the base validation and then a barcode check that compares barcodes against quantities.
 * Saving joins the common transaction query and a current-stock update into one text and runs it
 * in a single database call. Editing removes the old stock entries, applies the update query and
 * then adds the stock back, also in one call. The functionality list built in the constructor,
 * `_configData`, `_viewModel._transId` and `FMData` are shared by all these paths.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using ZendaVan.BriroRen.Views;
using TalleTor.LandevelEnums;
using STTBDesign = Landevel.QuaveNia.Transactions.STTBDesign;

namespace PelsaRex.Transactions
{
    public partial class DALDEFENStockTransferToBranchUC : DALDEFENPurchaseMasterTransaction
    {
        /// <summary>
        /// Built once in the constructor and passed on to the common save query, the edit update
        /// query and the delete process.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public DALDEFENStockTransferToBranchUC(FusilMenuItemData fmData) : base(fmData)
        {
            // Assigned through the overriding property, which only forwards to the base property.
            FMData = fmData;
            STTBDesign sttbd = new STTBDesign(this);
            // Design-defined functionality comes first; entries from the configuration are
            // appended after it, and only when that list is not null.
            screenFunctionalityList = sttbd.Functionality(_configData);
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
            
            DALDEFENTransHelper _etHelper = new DALDEFENTransHelper();
            
            // After the base load work finishes, the helper moves focus to the product or alias
            // entry using the current configuration.
            _etHelper.ProductOrAliasFocus(_configData);
        }
        /// <summary>
        /// Pure pass-through to the base property with no extra behaviour.
        /// </summary>
        public override FusilMenuItemData FMData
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
        public override bool ValidTransaction()
        {
            // The `&&`-style nesting means the barcode check, and its message box, run only when
            // the base validation has already passed.
            if(base.ValidTransaction())
            {
                if(ValidTransactionValues())
                {
                    return true;
                }
            }
            return false;
        }
        public bool ValidTransactionValues()
        {
            // On failure an information dialog is shown before false is returned, so callers do
            // not show their own message for this case.
            if (BarcodeValidation())
                return true;
            else
            {
                
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Mismatch of Qty and Barcodes.");
                cmb.ShowDialog();
                return false;
            }
        }
        private bool BarcodeValidation()
        {
            // The barcode grid is found by the TRefDetailsBarcode tab name, and the helper's
            // save-time check alone decides the result.
            BFD _bfd = _fdh.GetBFD(FTabs.TRefDetailsBarcode.ToString(), _configData);
            DALDEFENBarcodeHelper ebh = new DALDEFENBarcodeHelper();
            if (ebh.BarcodeValidationWhileSave(_bfd))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded; the form is cleared only after a successful
        /// save.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }
        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string resultId = SavingTransaction();
                // Only a non-null, empty result counts as success. Example: "" shows the
                // after-save message and returns true, while null (transaction id rejected) or any
                // non-empty text shows the error dialog and returns false.
                if (resultId != null && string.IsNullOrEmpty(resultId))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                    cmb.ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// The common query is placed first so the stock update that follows runs in the same
        /// batch, after the transaction rows it depends on.
        /// </summary>
        public override string SavingTransaction()
        {
            //Save Transaction Common Query for Stock Transfer Transaction created in STT Transaction

            string transCommonQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            // When the transaction id fails this check, null is returned without any database
            // call, which SaveProcess treats as a failure.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                BFD _bfd = _fdh.GetBFD(FTabs.TRefDetailsBarcode.ToString(), _configData);
                //Update Stock Ledgers and Stock Balance
                StringBuilder stkLedgerStockBalQuery = new StringBuilder();
                stkLedgerStockBalQuery.AppendLine(transCommonQuery);
                CurrentStockHelper _csh = new CurrentStockHelper();
                // The stock ledger and balance update is keyed on the same `_transId` used by the
                // common query.
                stkLedgerStockBalQuery.AppendLine(_csh.EHAFCurrentStockUpdationQuery(_viewModel._transId));

                return new GetDataBaseResultHelper().ExecuteQueryFromDB(stkLedgerStockBalQuery.ToString());
            }
            else
                return null;
        }
        /// <summary>
        /// Builds insert text for each barcode row. Rows whose `cSerialNo` is 1 get serial-number
        /// inserts; other rows get a stock ledger insert with RNo 1 and PRNo set to the row's
        /// 1-based position.
        /// </summary>
        private string BarcodeUpdationInDB()
        {
            StringBuilder sbrBarcodeUpdationQuery = new StringBuilder();
            BFD _bfd = _fdh.GetBFD(FTabs.TRefDetailsBarcode.ToString(), _configData);
            if (_bfd.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < _bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    // Converts the zero-based loop index into a 1-based row reference, so the
                    // third grid row gives 3.
                    int ref_rno = i + 1;
                    if (_bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.cSerialNo.ToString()).Equals(1))
                    {
                        sbrBarcodeUpdationQuery.Append(UpdateSerialNoQtyInDataBase(_bfd.dgBody._bodyDataSource[i], ref_rno, _viewModel._transId));
                    }
                    else
                    {
                        long binId = _configData._headerData.GetCMDTValue(FColumnNames.cBranchId.ToString()).Id;
                        long barcodeId = _bfd.dgBody._bodyDataSource[i].GetCMDTValue(FColumnNames.cCategoryList.ToString()).Id;
                        FStockLedgerColumns stockLedgerLevelData = new FStockLedgerColumns(0)
                        {
                            TransId = _viewModel._transId,                            
                            RNo = 1,
                            PRNo = ref_rno,
                            BarcodeId = barcodeId,
                            OutputQty = Convert.ToDecimal(_bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.cQty.ToString()))
                        };
                        sbrBarcodeUpdationQuery.AppendLine(new FusilBarcodeHelper().InsertFStockLedger(stockLedgerLevelData));
                    }
                }
            }
            return sbrBarcodeUpdationQuery.ToString();
        }
        
        private string UpdateSerialNoQtyInDataBase(FTransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder sbrSerialNoQtyQuery = new StringBuilder();
            List<CommonMstData> serialNoList = new List<CommonMstData>();
            // The serial list is read only when the stored value really is a
            // `List<CommonMstData>`; otherwise it stays empty and no inserts are produced.
            if (rowData.GetTValue(FColumnNames.cSerialNumberIdList.ToString()) != null && rowData.GetTValue(FColumnNames.cSerialNumberIdList.ToString()) is List<CommonMstData>)
            {
                serialNoList = rowData.GetTValue(FColumnNames.cSerialNumberIdList.ToString()) as List<CommonMstData>;
            }
            for (int i = 0; i < serialNoList.Count(); i++)
            {
                int sub_ref_rno = 0;
                // Each serial gets its own 1-based sub number; for example, two serials on row 3
                // give two inserts with sub numbers 1 and 2 and reference 3.
                sub_ref_rno = i + 1;
                decimal weightQty = 0;
                if (rowData.GetDecimalTValue(FColumnNames.cQty.ToString()) > 0)
                    weightQty = rowData.GetDecimalTValue(FColumnNames.cWeight.ToString()) / rowData.GetDecimalTValue(FColumnNames.cQty.ToString());
                
                // The statement is built by joining the enum names of the table and columns with
                // the numeric values.
                sbrSerialNoQtyQuery.AppendLine("Insert into dbo." + FTables.TTransSubTableForSerialNo.ToString() + " (" + FTableColumns.cRNo.ToString() + "," + FTableColumns.cRefRNo.ToString() +
                "," + FTableColumns.cSerialNumberId.ToString() + "," + FTableColumns.cSerialQty.ToString() + "," + FTableColumns.cRefTableId.ToString() + "," + FTableColumns.cBarcodeId.ToString() +
                "," + FTableColumns.cSerialIdAliasId.ToString() + ") values(" + transId + "," + sub_ref_rno + "," + refRno + "," + serialNoList[i].Id + ",0,1,0)");
            }
            return sbrSerialNoQtyQuery.ToString();
        }
        //"Print Functionality

        public override bool PrintTransaction()
        {
            // Printing happens only after a successful save, and the form is then cleared; true is
            // returned either way.
            if (SaveProcess())
            {
                FusilTransPrintProcess ebh = new FusilTransPrintProcess();
                ebh.PrintTransactionProcess(this.FMData, _configData,1);
                TransClearProcess();
            }
            return true;
        }
        //"Update Functionality
        public override int UpdateTransaction()
        {
            // Refreshes only after a successful update; 0 is returned in every case.
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        private bool UpdateProcess()
        {
            // Only an existing transaction being edited (id above 0) can be updated; otherwise
            // nothing runs and false is returned.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sbrUpdate = new StringBuilder();
                    //Stock ledger balance subtraction for edit
                    CurrentStockHelper _csh = new CurrentStockHelper();
                    // The order matters: the old stock effect is backed up and subtracted first,
                    // then the row update is applied, and finally the stock is added back. All
                    // three parts are sent as one batch.
                    sbrUpdate.AppendLine(_csh.DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    //Write Update Query
                    FusilTransEditProcess fep = new FusilTransEditProcess();
                    sbrUpdate.AppendLine(fep.FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    //Stock ledger balance and stock balance addition                   
                    sbrUpdate.AppendLine(_csh.DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string msgStr = new GetDataBaseResultHelper().ExecuteQueryFromDB(sbrUpdate.ToString());
                    // An empty or null message from the database call means success; any text
                    // leads to the error dialog.
                    if (string.IsNullOrEmpty(msgStr))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                        cmb.ShowDialog();
                    }
                    
                }
            }
            return false;
        }
        public override int UpdatePrintTransaction()
        {
            // Printing reuses the same update path and prints only when that update succeeded,
            // then refreshes the screen.
            if (UpdateProcess())
            {
                FusilTransPrintProcess ebh = new FusilTransPrintProcess();
                ebh.PrintTransactionProcess(this.FMData, _configData,1);
                RefreshTransaction();
            }
            return 0;
        }
        //"Delete Functionality
        public override int DeleteTransaction(bool showWindow)
        {
            // The delete process receives the same functionality list that was used for save and
            // update.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
            }
            return 0;
        }
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            DALDEFENModifyHelper _emh = new DALDEFENModifyHelper();
            // The helper receives the columns, the row, the cell text, this control and the
            // configuration. The same `rowData` instance is then handed to the base.
            _emh.ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);

            // The DALDEFEN purchase row rules are applied to the row before the base row
            // processing runs.
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }       
    }
}

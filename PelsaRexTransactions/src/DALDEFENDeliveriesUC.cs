/*
 * Validates, saves, updates, prints and deletes one kind of delivery transaction, with extra
 * checks that each body row's entered barcodes or composite selections match its quantity. The
 * constructor builds the screen functionality list that later feeds the save, update and delete
 * queries. Save and update both run validation, then build one SQL batch that also updates current
 * stock, and execute it in a single call. An empty result string from that call counts as success
 * and triggers the after-save or after-update message and a form clear or refresh. The private
 * query builders turn barcode and composite grid rows into insert statements keyed by transaction
 * id and row numbers.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace PelsaRex.Transactions
{
   public class DALDEFENDeliveriesUC : DALDEFENMasterTransaction
   {
      /// <summary>
      /// Built once in the constructor and passed to the save, update and delete query builders, so
      /// it must hold the design's entries plus any configured ones.
      /// </summary>
      private List<ScreenLevelFunctionalityData> screenFunctionalityList;
      public DALDEFENDeliveriesUC(FusilMenuItemData fmData) :
          base(fmData)
      {
         FMData = fmData;
         // The design-derived list comes first; configured entries are appended only when the
         // config list is not null.
         screenFunctionalityList = new DLDesign(this).Functionality(_configData);
         if (_configData.screenFunctionalityList != null)
            screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
      }

      public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
      {
         // The base load runs first so the form is set up before focus moves to the product or
         // alias field.
         base.BaseTransaction_Loaded(sender, e);
         new DALDEFENTransHelper().ProductOrAliasFocus(_configData);
      }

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
         // Short-circuits, so the barcode check and its message box run only after the base
         // validation passes.
         if (base.ValidTransaction())
         {
            if (ValidTransactionValues())
            {
               return true;
            }
         }

         return false;
      }

      public bool ValidTransactionValues()
      {
         if (BarcodeValidation())
         {
            return true;
         }
         else
         {
            new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Mismatch of Qty and Barcodes.").ShowDialog();
            return false;
         }
      }

      private bool BarcodeValidation()
      {
         // A true WOI header flag skips the barcode check entirely and the transaction passes.
         if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.WOI.ToString()) == false)
         {
            BFD dynamicData = _fdh.GetBFD(FTabs.BarcodeTransBody.ToString(), _configData);
            if (BarcodeValidationWhileSave(dynamicData))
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

      public bool BarcodeValidationWhileSave(BFD bfd)
      {
         bool retVal = false;
         // Walks the grid by the helper's row count while reading rows from the data source list.
         // A row with SIC 1 goes to the plain check, SIC 4 to the composite check, and any other
         // value passes.
         int rowsCount = _fdh.GetRowsCountOfBody(bfd);
         List<FTransDynamicData> ftd = _dexph.GetBodyDataSource(bfd).ToList();
         // The first failing row returns false at once. With zero rows the loop never runs and the
         // result stays false.
         for (int i = 0; i < rowsCount; i++)
         {
            if (ftd[i].GetIntTValue(FCols.SIC.ToString()).Equals(1))
            {
               if (BarcodeValidationCheck(ftd[i]))
               {
                  retVal = true;
               }
               else
                  return false;
            }
            else if (ftd[i].GetIntTValue(FCols.SIC.ToString()).Equals(4))
            {
               if (BarcodeValidationCheckForComposite(ftd[i]))
               {
                  retVal = true;
               }
               else
                  return false;
            }
            else
               retVal = true;
         }
         return retVal;        
      }

      private bool BarcodeValidationCheck(FTransDynamicData rowData)
      {
         // The SS cell holds a comma-separated list, and its entry count must equal the row's
         // TQty. For example "A,B,C" with TQty 3 passes, while TQty 2 fails.
         if (!string.IsNullOrEmpty(rowData.GetTValue(FCols.SS.ToString()).ToString()))
         {
            string[] _data = rowData.GetTValue(FCols.SS.ToString()).ToString().Split(',');
            if (_data != null && _data.Count() > 0)
            {
               if (_data.Count() == rowData.GetDecimalTValue(FCols.TQty.ToString()))
               {
                  return true;
               }
            }
         }

         return false;
      }

      private bool BarcodeValidationCheckForComposite(FTransDynamicData rowData)
      {
         // CW must hold a List<CommonMstData>; any other value or null fails the row.
         if (rowData.GetTValue(FCols.CW.ToString()) != null && rowData.GetTValue(FCols.CW.ToString()) is List<CommonMstData>)
         {
            List<CommonMstData> _compositeSelection = (rowData.GetTValue(FCols.CW.ToString()) as List<CommonMstData>);
            if (_compositeSelection != null)
            {
               // Two selections are required per unit of quantity. For example TQty 2 needs
               // exactly 4 entries in CW.
               if (_compositeSelection.Count() == rowData.GetDecimalTValue(FCols.TQty.ToString()) * 2)
               {
                  return true;
               }
            }
         }

         return false;
      }

      public override int SaveTransaction()
      {
         // The form is cleared only after a successful save, so a failed save leaves the user's
         // entries in place.
         if (SaveProcess())
         {
            TransClearProcess();
         }

         // Returns 1 whether or not the save succeeded.
         return 1;
      }

      private bool SaveProcess()
      {
         if (ValidTransaction())
         {
            string _result;
            // Runs before the save query is built, and the reassigned config is what the query
            // builder reads.
            _configData = new DALDEFENTransHelper().UpdatePRNoInCompositesBody(_configData, FCols.PRNo.ToString());
            _result = SavingTransaction();
            // Only an empty string is success. A null result, which SavingTransaction returns when
            // the trans id check fails, falls through to the warning.
            if (_result != null && string.IsNullOrEmpty(_result))
            {
               _viewModel.GetMsgAfterSave(_configData, FMData);
               return true;
            }
            else
               new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please check the entered values.").ShowDialog();
         }

         return false;
      }

      public override string SavingTransaction()
      {
         string _finalQuery = string.Empty;
         // The common insert query is built from the config, menu data and functionality list
         // before the trans id is checked.
         _finalQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
         // When the check fails nothing is executed and null is returned.
         if (_fdh.CheckTransId(_viewModel._transId))
         {
            StringBuilder sb = new StringBuilder();
            // The stock update follows the transaction query in the same batch, so both go to the
            // database in one call.
            sb.AppendLine(_finalQuery);
            //Current Stock Updation
            sb.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(_viewModel._transId));

            return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
         }

         return null;
      }


      public override bool PrintTransaction()
      {
         // Printing needs a successful save followed by the trans id check. If the save succeeds
         // but that check fails, nothing is printed and the form is not cleared.
         if (SaveProcess())
         {
            {
               if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
               {
                  FusilTransPrintProcess _printProcess;
                  _printProcess = new FusilTransPrintProcess();
                  _printProcess.PrintTransactionProcess(FMData, _configData, 1);
                  TransClearProcess();
               }
            }
         }

         // Returns true whatever happened above.
         return true;
      }

      public override int UpdateTransaction()
      {
         if (UpdateProcess())
         {
            RefreshTransaction();
         }
         // Returns 0 whether or not the update succeeded; the form refreshes only on success.
         return 0;
      }

      private bool UpdateProcess()
      {
         // Only a positive edit trans id means an existing transaction is loaded for editing.
         // Otherwise nothing runs and false is returned.
         if (_configData._editTransDetails._EditTransId > 0)
         {
            if (ValidTransaction())
            {
               StringBuilder sb = new StringBuilder();
               _configData = new DALDEFENTransHelper().UpdatePRNoInCompositesBody(_configData, FCols.PRNo.ToString());
               // The stock ledger backup comes first in the batch, so it runs before the update
               // query changes the rows. The edit-time stock update comes last.
               sb.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
               sb.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
               sb.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
               string _result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
               // Unlike the save path, a null result here also counts as success, because only
               // IsNullOrEmpty is tested.
               if (string.IsNullOrEmpty(_result))
               {
                  _viewModel.GetMsgAfterUpdate(_configData, FMData);
                  return true;
               }
               else
                  new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please check the entered values.").ShowDialog();
            }
         }

         return false;
      }

      public override int UpdatePrintTransaction()
      {
         if (UpdateProcess())
         {
            FusilTransPrintProcess _printProcess;
            _printProcess = new FusilTransPrintProcess();
            // Prints straight after a successful update, with no trans id check like the one in
            // PrintTransaction, then refreshes.
            _printProcess.PrintTransactionProcess(FMData, _configData, 1);
            // Print Code
            RefreshTransaction();
         }

         return 0;
      }

      public override int DeleteTransaction(bool showWindow)
      {
         // The base process receives the functionality list. Its result is not acted on and 0 is
         // always returned.
         if (base.DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
         {

         }

         return 0;
      }

      private string GetCompositeProductsBodyQuery(long transId)
      {
         StringBuilder sb = new StringBuilder();
         BFD _bfdBody = _fdh.GetBFD(FTabs.CompositeBody.ToString(), _configData);

         // Collects the distinct PID values of the composite body so rows can be grouped by
         // product.
         List<CommonMstData> _compositeData = _bfdBody.dgBody._bodyDataSource.Select(x => x.GetCMDTValue(FColumnNames.PID.ToString())).Distinct().ToList();
         if (_compositeData != null && _compositeData.Count > 0)
         {
            for (int i = 0; i < _compositeData.Count(); i++)
            {
               // RNo restarts at 1 for each PID. For example rows with PIDs A, B, A give A's rows
               // RNo 1 and 2 and B's row RNo 1.
               int _rno = 0;
               for (int j = 0; j < _bfdBody.dgBody._bodyDataSource.Count(); j++)
               {
                  if (_bfdBody.dgBody._bodyDataSource[j].GetCMDTValue(FColumnNames.PID.ToString()).Id.Equals(_compositeData[i].Id))
                  {
                     _rno = _rno + 1;
                     // Values are written straight into the statement text: PRNo and TQty from the
                     // row, and the Id of its CPID value.
                     sb.AppendLine(" Insert into dbo." + FTables.TransComposites.ToString() +
                        " (TransId,RNo,PRNo,CompositeProductId,Qty) values  ( " + transId + " , " + _rno + "," + _bfdBody.dgBody._bodyDataSource[j].GetIntTValue(FColumnNames.PRNo.ToString())
                        + "," + _bfdBody.dgBody._bodyDataSource[j].GetCMDTValue(FColumnNames.CPID.ToString()).Id + "," + _bfdBody.dgBody._bodyDataSource[j].GetDecimalTValue(FColumnNames.TQty.ToString()) + ")");
                  }
               }
            }
         }
         return sb.ToString();
      }

      private string BarcodeUpdationInDB()
      {
         StringBuilder sb = new StringBuilder();
         BFD barcodeDynamicData = _fdh.GetBFD(FTabs.BarcodeTransBody.ToString(), _configData);
         if (barcodeDynamicData.dgBody._bodyDataSource.Count() > 0)
         {
            for (int i = 0; i < barcodeDynamicData.dgBody._bodyDataSource.Count(); i++)
            {
               // The 1-based grid position becomes the parent row number (PRNo) for everything
               // inserted for this row.
               int _rno = i + 1;
               if (barcodeDynamicData.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.SIC.ToString()).Equals(1))
               {
                  sb.Append(UpdateSerialNoQtyInDataBase(barcodeDynamicData.dgBody._bodyDataSource[i], _rno, _viewModel._transId));
               }
               else if (barcodeDynamicData.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.SIC.ToString()).Equals(4))
               {
                  sb.Append(UpdateCompositeQtyInDataBase(barcodeDynamicData.dgBody._bodyDataSource[i], _rno, _viewModel._transId));
               }
               else
               {
                  // For rows that are neither SIC 1 nor SIC 4, one statement is written with RNo
                  // fixed at 1, the product id as BarcodeId, and TQty as OutputQty.
                  long _pId = barcodeDynamicData.dgBody._bodyDataSource[i].GetCMDTValue(FColumnNames.PID.ToString()).Id;
                  sb.AppendLine("Insert into dbo." + FTables.TransFTBC.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + _viewModel._transId + ",1," + _rno + "," + _pId + ",0," + barcodeDynamicData.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.TQty.ToString()) + ",0)");
               }
            }
         }
         return sb.ToString();
      }

      private string UpdateCompositeQtyInDataBase(FTransDynamicData transDynamicData, int rno, long transId)
      {
         StringBuilder sb = new StringBuilder();

         BFD _bfd = _fdh.GetBFD(FTabs.CompositeBody.ToString(), _configData);
         // cRNo counts only the composite rows whose PRNo matches this barcode row, so the first
         // match gets 1, the next 2, and so on.
         int cRNo = 0;
         for (int i = 0; i < _bfd.dgBody._bodyDataSource.Count(); i++)
         {
            if (_bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.PRNo.ToString()).Equals(rno))
            {
               cRNo = cRNo + 1;
               // Uses the view model's trans id when building each row's inserts.
               sb.AppendLine(UpdateCompositeBarcodeDataRowWiseInDataBase(_bfd.dgBody._bodyDataSource[i], rno, cRNo, _viewModel._transId));
            }
         }
         return sb.ToString();
      }

      private string UpdateCompositeBarcodeDataRowWiseInDataBase(FTransDynamicData rowData, int refRno, int cRNo, long transId)
      {
         StringBuilder sb = new StringBuilder();

         if (rowData.GetTValue(FColumnNames.CW.ToString()) != null && rowData.GetTValue(FColumnNames.CW.ToString()) is List<CommonMstData>)
         {
            List<CommonMstData> _selData = (rowData.GetTValue(FColumnNames.CW.ToString()) as List<CommonMstData>);
            // Writes one statement per selected entry, each with OutputQty 1 and RNo running 1 to
            // N within this composite row. An empty or non-list CW writes nothing.
            if (_selData != null && _selData.Count > 0)
            {
               for (int i = 0; i < _selData.Count; i++)
               {
                  int RNo = i + 1;
                  sb.AppendLine("Insert into dbo." + FTables.TransFTBC.ToString() + " (TransId,RNo,PRNo,CRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId + "," + RNo + "," + refRno + "," + cRNo + "," + _selData[i].Id + ",0,1,0)");
               }
            }
         }
         return sb.ToString();
      }

      private string UpdateSerialNoQtyInDataBase(FTransDynamicData rowData, int refRno, long transId)
      {
         StringBuilder sb = new StringBuilder();
         // Starts as an empty list, so a null or non-list CW produces no statements rather than
         // failing.
         List<CommonMstData> _selData = new List<CommonMstData>();
         if (rowData.GetTValue(FColumnNames.CW.ToString()) != null && rowData.GetTValue(FColumnNames.CW.ToString()) is List<CommonMstData>)
         {
            _selData = (rowData.GetTValue(FColumnNames.CW.ToString()) as List<CommonMstData>);
         }
         for (int i = 0; i < _selData.Count(); i++)
         {
            int RNo = i + 1;
            // One statement per selection, each with OutputQty 1, RNo running 1 to N, and PRNo set
            // to the referring barcode row.
            sb.AppendLine("Insert into dbo." + FTables.TransFTBC.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId + "," + RNo + "," + refRno + "," + _selData[i].Id + ",0,1,0)");
         }
         return sb.ToString();
      }
   }
}

/*
 * Runs save, print, update and delete for the opening-stock screen on top of the purchase master
 * transaction base. The constructor builds the screen functionality list from the design object
 * and the config. Save and update each validate through the base rules plus a barcode check, then
 * send one SQL batch that writes the transaction and adjusts current stock. Delete looks up the
 * voucher first, then refuses if any barcode posted by that transaction already shows output in
 * the stock ledger. Print and update-print reuse the save and update paths and print only after
 * those succeed.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;
using OSDesign = Landevel.QuaveNia.Transactions.OSDesign;

namespace PelsaRex.Transactions
{
  public class DALDEFENOpeningStockUC : DALDEFENPurchaseMasterTransaction
  {
    #region Defining local Variables

    /// <summary>
    /// Functionality entries handed to the query builders for save, update and delete. The
    /// constructor fills this list once.
    /// </summary>
    List<ScreenLevelFunctionalityData> screenFunctionalityList = null;

    #endregion Defining local Variables

    #region Loaded and View All

    public DALDEFENOpeningStockUC(FusilMenuItemData fmData)
      : base(fmData)
    {
      FMData = fmData;
      // The design object's entries come first and any config entries are appended after them, so
      // duplicates are kept.
      screenFunctionalityList = new OSDesign(this).Functionality(_configData);
      if (_configData.screenFunctionalityList != null)
        screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
    }

    public override void BaseTransaction_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      base.BaseTransaction_Loaded(sender, e);
      // After the base load, focus goes to the header PCMD combo, or falls back to PRCMD when that
      // is not possible.
      new DALDEFENTransHelper().ProductOrAliasFocus(_configData);
    }

    #endregion Loaded and View All

    #region All Variables

    # region FusilMenuItemData

    public override FusilMenuItemData FMData
    {
      get { return base.FMData; }
      set { base.FMData = value; }
    }

    #endregion FusilMenuItemData

    #endregion All Variables

    #region Special Validation message displaying    

    #region Validate Transaction

    /// <summary>
    /// Base validation runs first and the barcode check runs only if it passes, so a base failure
    /// never shows the barcode message.
    /// </summary>
    public override Boolean ValidTransaction()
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
    /// Shows the info box itself on failure, so callers only act on the returned flag.
    /// </summary>
    public bool ValidTransactionValues()
    {
      if (BarcodeValidation())
      {
        return true;
      }
      else
      {
        new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Mismatch of Qty and Barcodes.").ShowDialog();
        return false;
      }
    }

    #endregion Validate Transaction

    /// <summary>
    /// Reads the body grid of the Properties tab and lets the barcode helper compare entered
    /// quantities against barcodes.
    /// </summary>
    bool BarcodeValidation()
    {
      GarlaRex.Rules.BFD bodyDesign = _fdh.GetBFD(FTabs.Properties.ToString(), _configData);
      var daldefenBarcodeRes = new DALDEFENBarcodeHelper().BarcodeValidationWhileSave(bodyDesign);
      if (daldefenBarcodeRes)
        return true;
      else
        return false;
    }    
        
    #endregion Special Validation message displaying

    #region Save Transaction

    # region Save

    /// <summary>
    /// Returns 1 whether or not the save succeeded. The form is cleared only after a successful
    /// save.
    /// </summary>
    public override Int32 SaveTransaction()
    {
      if (SaveProcess())
      {
        base.TransClearProcess();
      }
      return 1;
    }

    private Boolean SaveProcess()
    {
      if (ValidTransaction())
      {
        String transResult = SavingTransaction();
        // SavingTransaction returns null when the transaction id check fails, and the database
        // helper's result otherwise. Only an empty string counts as success, so both null and any
        // returned text show the error box.
        if (transResult != null && String.IsNullOrEmpty(transResult))
        {
          _viewModel.GetMsgAfterSave(_configData, FMData);
          return true;
        }
        else
          new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
      }
      return false;
    }

    # endregion Save

    # region SavingTransaction

    public override string SavingTransaction()
    {
      // The transaction query is built first and _viewModel._transId is checked afterwards, so the
      // query is discarded when the check fails.
      string sqlFTrans = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
      if (_fdh.CheckTransId(_viewModel._transId))
      {
        System.Text.StringBuilder stk = new System.Text.StringBuilder();
        stk.AppendLine(sqlFTrans);
        // The transaction write and the stock update go to the database in a single batch and a
        // single call.
        stk.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(_viewModel._transId));
        return new GetDataBaseResultHelper().ExecuteQueryFromDB(stk.ToString());
      }
      else
        return null;
    }


    #endregion SavingTransaction

    #endregion Save Transaction

    #region Print Transaction

    /// <summary>
    /// Returns true even when saving fails. Printing and clearing happen only after a successful
    /// save.
    /// </summary>
    public override Boolean PrintTransaction()
    {
      if (SaveProcess())
      {
        new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
        base.TransClearProcess();
      }
      return true;
    }

    #endregion Print Transaction

    #region Update Transaction

    /// <summary>
    /// Returns 0 in every case. The screen is refreshed only when the update succeeded.
    /// </summary>
    public override Int32 UpdateTransaction()
    {
      if (UpdateProcess())
      {
        base.RefreshTransaction();
      }
      return 0;
    }

    #region Update Process

    private Boolean UpdateProcess()
    {

      // An edit id of 0 or less means no transaction is loaded for editing, so nothing is
      // validated or sent.
      if (_configData._editTransDetails._EditTransId > 0)
      {
        if (ValidTransaction())
        {
          System.Text.StringBuilder stk = new System.Text.StringBuilder();
          // The batch order matters: back up the ledger rows for the edited id, apply the update
          // query, then recompute current stock.
          stk.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
          stk.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
          stk.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
          string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(stk.ToString());
          // Here a null result also counts as success, unlike save, where null means the id check
          // failed.
          if (string.IsNullOrEmpty(result))
          {
            _viewModel.GetMsgAfterUpdate(_configData, FMData);
            return true;
          }
          else
            new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
        }
      }
      return false;
    }

    #endregion Update Process

    #endregion Update Transaction

    #region Update and Print Transaction

    public override Int32 UpdatePrintTransaction()
    {
      if (UpdateProcess())
      {
        new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
        base.RefreshTransaction();
      }
      return 0;
    }

    #endregion Update and Print Transaction

    #region Delete Transaction

    public override Int32 DeleteTransaction(Boolean showWindow)
    {
      DeleteTransactionProcess(screenFunctionalityList, showWindow);
      return 0;
    }

    /// <summary>
    /// The parameter shadows the field of the same name; DeleteTransaction passes the field.
    /// </summary>
    public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
    {
      string[] ComputeDeleteColumns = null;
      FTransDeleteHelper deleteHelper = new FTransDeleteHelper();
      // Fills _viewModel._transId through the out argument. A value of 0 or less skips all checks,
      // and 0 is returned as for Escape.
      GarlaRex.V2DeleteTransWindow deleteWin = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);//Get transctionId & vochrno

      if (_viewModel._transId > 0)
      {
        if (DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
        {
          // The stock reversal query is built here and handed to DeleteMechanism, which performs
          // the delete. Its return value becomes this method's result.
          string stk=new CurrentStockHelper().DALDEFENUpdateFcurrentStockQueryInDelete(_viewModel._transId);
          return deleteHelper.DeleteMechanism(this, ComputeDeleteColumns, _configData, _viewModel._transId, deleteWin.VoucherSeries, deleteWin.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherNo.ToString()).ToString(), screenFunctionalityList,stk, showWindow);
        }
        else
          new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Barcodes executed. you can not delete the transaction.").ShowDialog();
      }
      return 0;//return for Escape
    }

    /// <summary>
    /// Returns true when deletion is allowed. The query puts each barcode this transaction posted
    /// into a temp table, then selects 1 if any ledger row, from any transaction, has OutputQty
    /// above 0 for one of them. Example: transaction 42 posted barcodes A and B, and a later row
    /// issues 3 of B, so the query gives 1 and this returns false.
    /// </summary>
    private Boolean DeleteTransactionValidationForInputBarcodes(Int64 transId)
    {
      string query = " select BarcodeId as Barcode, SUM(InputQty) as InputQty, SUM(OutputQty) as OutputQty " + Environment.NewLine +
      " into #temp From dbo.FStockLedger where TransId =" + transId + " group by BarcodeId " + Environment.NewLine +
      " if exists(select BarcodeId from dbo.FStockLedger where OutputQty > 0 " + Environment.NewLine +
      " and BarcodeId in (Select Barcode from dbo.#temp)) " + Environment.NewLine +
      " select 1 else select 0 drop table #temp ";

      string result = new GetDataBaseResultHelper().GetResultFromDB(query);
      // Any result other than the text "1" allows deletion.
      if (result.Equals("1"))
        return false;
      else
        return true;
    }


    #endregion Delete Transaction

    #region ModifyRowProcess

    /// <summary>
    /// The purchase modify helper adjusts the row first, then the base processing runs on the same
    /// rowData.
    /// </summary>
    public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
    {
      new DALDEFENModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);
      return base.ModifyRowProcess(colsList, rowData, currentCellValue);
    }
    #endregion ModifyRowProcess

  }
}

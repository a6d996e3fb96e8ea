/*
 * Runs save, print, update and delete for the shortages screen, following the same flow as the
 * opening-stock screen. The constructor merges design and config functionality into one list. Save
 * and update validate through the base rules plus a barcode quantity check before sending one SQL
 * batch that also adjusts stock. Delete goes straight to the base delete process, so no ledger
 * check of consumed barcodes runs on this screen.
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
using System.Windows.Controls;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;

namespace PelsaRex.Transactions
{
  public class DALDEFENShortagesUC : DALDEFENPurchaseMasterTransaction
  {
    #region Defining local Variables

    /// <summary>
    /// Functionality entries used by the save, update and delete query builders. The constructor
    /// fills this list once.
    /// </summary>
    List<ScreenLevelFunctionalityData> screenFunctionalityList = null;

    #endregion Defining local Variables

    #region Loaded and View All

    public DALDEFENShortagesUC(FusilMenuItemData fmData)
      : base(fmData)
    {
      FMData = fmData;
      // The entries from SHDesign come first and any config entries are appended, with duplicates
      // kept.
      screenFunctionalityList = new SHDesign(this).Functionality(_configData);
      if (_configData.screenFunctionalityList != null)
        screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
    }

    public override void BaseTransaction_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      base.BaseTransaction_Loaded(sender, e);
      // Focuses the PCMD header combo when it is visible, otherwise the PRCMD combo.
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
    /// The barcode check runs only after base validation passes, so at most one of the two failure
    /// messages appears.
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

    /// <summary>
    /// Compares quantities against barcodes in the Properties tab body. A false result makes
    /// ValidTransactionValues show the mismatch box.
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

    #endregion Validate Transaction

    #endregion Special Validation message displaying


    #region Save Transaction

    # region Save

    /// <summary>
    /// Always returns 1. The screen is cleared only when the save succeeded.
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
        // Null comes back when the transaction id check fails; any non-empty text is a database
        // result. Both show the error box, and only an empty string passes.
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
      // The query is built before _viewModel._transId is checked, and the whole batch is skipped
      // when the check fails.
      string sqlFTrans = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
      if (_fdh.CheckTransId(_viewModel._transId))
      {
        System.Text.StringBuilder stk = new System.Text.StringBuilder();
        stk.AppendLine(sqlFTrans);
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
    /// Returns true regardless of the outcome. Printing and clearing follow only a successful save.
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
    /// Returns 0 in every case. The screen refreshes only after a successful update.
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

      // A zero or negative edit id means nothing is open for editing, so validation is skipped.
      if (_configData._editTransDetails._EditTransId > 0)
      {
        if (ValidTransaction())
        {
          System.Text.StringBuilder stk = new System.Text.StringBuilder();
          // The ledger is backed up before the update and stock is recomputed after it, all in one
          // batch.
          stk.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
          stk.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
          stk.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
          string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(stk.ToString());
          // A null or empty result is success here, unlike SaveProcess, where null is treated as
          // an error.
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
      // Calls the base class's process with this screen's functionality list, and its result is
      // ignored.
      base.DeleteTransactionProcess(screenFunctionalityList, showWindow);
      return 0;
    }

    #endregion Delete Transaction

    #region ModifyRowProcess

    /// <summary>
    /// Purchase row modification runs before the base handling, on the same row object.
    /// </summary>
    public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
    {
      new DALDEFENModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);
      return base.ModifyRowProcess(colsList, rowData, currentCellValue);
    }
    #endregion ModifyRowProcess
  }
}

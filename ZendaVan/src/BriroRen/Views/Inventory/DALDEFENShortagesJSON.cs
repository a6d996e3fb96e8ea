/*
 * A WPF screen that records stock going out. A product typed into the header is added as a row in
 * the B1 body grid, and each row is later written to the stock ledger as output quantity.
 * Serial-number products get their barcodes through a DALDEFENSalesDesign dialog, and the number
 * of barcodes must match the row's Qty before a row edit or a save is accepted. Editing header or
 * body values reruns the gross, discount, tax and formula steps on the shared `_viewModel`
 * helpers, then refreshes the summary and the rounded BillValue. All state lives in `_viewModel`
 * and `_configData`: header values sit in `_configData._headerData` and body rows sit in the B1
 * `_bodyDataSource`. The constructor must finish building both before Design and the Loaded
 * handler run.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Views.Designs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ZendaVan.BriroRen.Views.Inventory {
  /// <summary>
  /// The host drives this control through the transaction, controls and menu-item interfaces: it
  /// calls the Save, Print and Edit members for toolbar actions, and the column event members for
  /// grid and header controls.
  /// </summary>
  public class DALDEFENShortagesJSON : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem {

    #region Global Variables
    /// <summary>
    /// Created in the constructor with this control and the menu data. It owns the main grid and
    /// panel, the helper objects (`_dh`, `_th`, `_fsh`, `_valHel`, `_helper`), the transaction id
    /// and the manual voucher fields.
    /// </summary>
    TransDynamicViewModel _viewModel;
    /// <summary>
    /// Starts as the design's system-defined columns and is then replaced by the configured result.
    /// It carries the header column lists, `_headerData` and the SendSMS flag used after saving.
    /// </summary>
    TransFeaturesData _configData;
    #endregion

    #region Constructor
    /// <summary>
    /// The order matters. The column set from the design is the input to ApplyScreenConfiguraion,
    /// and Design reads the grid that MainGridProcess builds, so the view model must exist and
    /// process its grid before Design runs.
    /// </summary>
    public DALDEFENShortagesJSON(LandevelMenuItemData fmData) {
      FMData = fmData;
      _configData = new EHASHDesign(this).GetSystemDefinedColumns();

      _viewModel = new TransDynamicViewModel(this, FMData);
      // The configured result replaces the earlier column set, so every later use of `_configData`
      // sees the applied screen configuration.
      _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
      _viewModel.MainGridProcess();

      Design();
      // ScreenLoadingProcess is deferred to Loaded so that it runs after Design has filled the
      // header data and the control is in the visual tree.
      Loaded += StockTransferToBranchJSON_Loaded;
    }

    /// <summary>
    /// Leaves FMData, `_viewModel` and `_configData` unset, so members that use them need an
    /// instance built by the other constructor.
    /// </summary>
    public DALDEFENShortagesJSON(bool forConfiguration) {
    }
    #endregion

    #region  Loading method

    /// <summary>
    /// Here we can call some other methods which is not called in constructor or initialize methods
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void StockTransferToBranchJSON_Loaded(object sender, System.Windows.RoutedEventArgs e) {
      // Receives the `_configData` whose `_headerData` was filled by Design during construction.
      _viewModel.ScreenLoadingProcess(_configData);
      
    }

    /// <summary>
    /// Do the UI designing for Controls 
    /// </summary>
    void Design() {
      // Each design step returns its result and the code stores it back: the header step updates
      // `_configData._headerData` and the body step replaces `_viewModel.mainGrid`, so later
      // lookups see the designed controls.
      Content = _viewModel.mainGridPanel;
      _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
      _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
    }
    #endregion

    #region Interface Overloads

    public LandevelMenuItemData FMData { get; set; }
    public int TransID { get; set; }
    public string TransName { get; set; }

    /// <summary>
    /// Clears the screen only when SaveProcess succeeds. It returns 1 whether or not the save went
    /// through.
    /// </summary>
    public int SaveTransaction() {
      if (SaveProcess()) {
        ClearProcess();
      }
      return 1;
    }

    public int UpdateTransaction() {

      return 0;
    }
    public void EditTransaction() {
      EditTransactionProcess();
    }
    /// <summary>
    /// Opens the print design with portrait mode for this menu and configuration.
    /// </summary>
    public void PrintDesignTransaction() {
      _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.Portrait, _configData);
    }

    /// <summary>
    /// Prints only after a successful save, then clears the screen. It returns true in every case,
    /// so callers cannot tell whether anything was printed.
    /// </summary>
    public bool PrintTransaction() {
      if (SaveProcess()) {
        _viewModel._th.PrintTransactionProcess(FMData, _configData);
        ClearProcess();
      }
      return true;
    }

    /// <summary>
    /// The reprint path and its clearing step are in ReprintTransactionProcess. This method returns
    /// true in every case.
    /// </summary>
    public bool ReprintTransaction() {
      ReprintTransactionProcess();
      return true;
    }

    /// <summary>
    /// Hands the menu data, the value 1 and the current configuration to the transaction helper for
    /// group-filter configuration.
    /// </summary>
    public bool ConfigureTransaction() {
      _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
      return true;
    }
    public bool ValidTransaction() {
      return true;
    }

    /// <summary>
    /// Refresh and clear are delegated to the transaction helper with the menu data. They do not
    /// call ClearProcess on this screen's fields.
    /// </summary>
    public void RefreshTransaction() {
      _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
    }
    public void ClearTransaction() {
      _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
    }
    public int CancelTransaction() {
      return 0;
    }
    public int DeleteTransaction() {
      DeleteTransactionProcess();
      return 0;
    }

    /// <summary>
    /// Builds report data for this menu's transactions through a new helper. The result is not used
    /// here, and the method returns 0.
    /// </summary>
    public int GenerateStatementOfTransaction() {
      GenerateStatementHelper gsh = new GenerateStatementHelper();
      gsh.GetTransactionToReportData(FMData);
      return 0;
    }
    /// <summary>
    /// Opens a view of saved transactions for this menu using the current configuration.
    /// </summary>
    public void ViewTransaction() {
      TransHelper.TransViewProcess tvp = new TransHelper.TransViewProcess();
      tvp.ViewTransactionProcess(FMData, _configData);
    }
    /// <summary>
    /// Runs the manual voucher dialog flow, which may save or print. It returns 1 regardless of
    /// what the user chose.
    /// </summary>
    public int ManualVoucherTransaction() {
     
      ManualVoucherProcess();
      return 1;
    }
    public int ImportTransaction() {

      return 0;
    }
    public int ImportSaveTransaction() {

      return 0;
    }
    public int ImportCalculateTransaction() {

      return 0;
    }
    #endregion

    #region Menu Item Overloads

    /// <summary>
    /// lockDays comes from the menu data. The returned date is the header's Date member.
    /// </summary>
    public DateTime GettingTransactionDate(out int lockDays) {
      lockDays = FMData.LockDays;
      return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
    }
    #endregion

    #region Validation Process

    /// <summary>
    /// Validate all screen controls
    /// </summary>
    /// <returns></returns>
    bool Validation() {
      // Checks run in order and stop at the first failure: header, then body, then barcode counts.
      // Only the barcode failure shows its message box here.
      if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData)) {
        if (_viewModel._valHel.BodyValidation(_configData)) {
          if (BarcodeValidation()) {
            return true;
          } else {
            CustomMessageBox cmb = new CustomMessageBox(MessageType._Error, "Mismatch of Qty and Barcodes.");
            cmb.ShowDialog();
          }
        }
      }
      return false;
    }

    bool BarcodeValidation() {
      // Delegates to the barcode helper using the B1 body grid, checking quantities against the
      // barcodes before saving.
      TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
      LandevelBarcodeHelper fbh = new LandevelBarcodeHelper();
      if (fbh.BarcodeValidationWhileSave(bfd)) {
        return true;
      }
      return false;
    }

    #endregion

    #region Saving Process

    /// <summary>
    /// call save query
    /// </summary>
    /// <returns></returns>
    string SavingTransaction() {
      // The common transaction query and the stock-ledger statements are joined with line breaks
      // into one text and run as a single batch. The returned string is an error message, and
      // SaveProcess treats null or empty as success.
      string query = _viewModel.GetTransCommonQuery(_configData, FMData);

      StringBuilder sb = new StringBuilder();
      sb.AppendLine(query);
      // The ledger statements are built at this point from `_viewModel._transId` and the current
      // body rows.
      sb.AppendLine(BarcodeUpdationInDB());

      return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
    }

    /// <summary>
    /// Check vaidation and check saving process
    /// </summary>
    /// <returns></returns>
    bool SaveProcess() {
      // If validation fails, nothing is sent to the database and false is returned. After a
      // successful run, the view model shows its post-save message, and an SMS is sent only when
      // the configuration enables it.
      if (Validation()) {
        string errMsg = SavingTransaction();
        if (string.IsNullOrEmpty(errMsg)) {
          _viewModel.GetMsgAfterSave(_configData);
          if (_configData.SendSMS)
            new SMSHelper().AdvSMSProcess(FMData, _configData);
          return true;
        } else {
          // Any non-empty error text leads to this generic message. The database error itself is
          // not shown.
          CustomMessageBox cmb = new CustomMessageBox(MessageType._Information, "Please check the entered values.");
          cmb.ShowDialog();
        }
      }
      return false;
    }

    /// <summary>
    /// Updating barcode information in barcode database
    /// </summary>
    /// <returns></returns>
    string BarcodeUpdationInDB() {
      // Builds one ledger statement block per body row. refRno is the row's 1-based position. Rows
      // with IsSerialNoProduct 1 get one insert per barcode; other rows get a single FStockLedger
      // entry. With an empty body this returns an empty string, so the batch holds only the common
      // query.
      StringBuilder sb = new StringBuilder();
      TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
      if (bfd.dgBody._bodyDataSource.Count() > 0) {

        for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++) {
          int refRno = i + 1;
          if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1)) {
            sb.Append(UpdateSerialNoQtyInDataBase(bfd.dgBody._bodyDataSource[i], refRno, _viewModel._transId));
          } else {
            long storageBinId = _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id;
            // For non-serial rows the BarcodeId written is the Id of the row's Product member. The
            // entry uses RNo 1, PRNo as the row position, and the row's Qty as output. Example: a
            // normal second row with Qty 5 gives RNo 1, PRNo 2, OutputQty 5.
            long barcodeId = bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;
            FStockLedgerColumns fslc = new FStockLedgerColumns(0) {
              TransId = _viewModel._transId, RNo = 1, PRNo = refRno, BarcodeId = barcodeId, OutputQty = bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()),

            };
            sb.AppendLine(new LandevelBarcodeHelper().InsertFStockLedger(fslc));


          }
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Writes one FStockLedger insert per barcode stored in the row's BarcodesList. If the member
    /// is missing or is not a List&lt;CommonMstData&gt;, the list stays empty and an empty string
    /// is returned.
    /// </summary>
    string UpdateSerialNoQtyInDataBase(TransDynamicData rowData, int refRno, long transId) {
      StringBuilder scb = new StringBuilder();
      List<CommonMstData> barcodes = new List<CommonMstData>();
      if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
        if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>) {
          barcodes = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
        }
      for (int j = 0; j < barcodes.Count(); j++) {
        int bRefRno = 0;
        bRefRno = j + 1;

        Decimal nlc = Decimal.Zero;
        if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) > Decimal.Zero)
          nlc = rowData.GetDecimalResultOfMember(FColumnNames.AV.ToString()) / rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString());

        // Each insert records a single unit going out (InputQty 0, OutputQty 1, TabId 0). RNo is
        // the 1-based barcode index and PRNo the row position. Example: barcodes A and B on row 2
        // give (RNo 1, PRNo 2) and (RNo 2, PRNo 2).
        scb.AppendLine(
          "Insert into dbo." + FTables.FStockLedger.ToString() +
          " (" + FTableColumns.TransId.ToString() + "," +
          FTableColumns.RNo.ToString() + "," +
          FTableColumns.PRNo.ToString() + "," +
          FTableColumns.BarcodeId.ToString() + "," +
          FTableColumns.InputQty.ToString() + "," +
          FTableColumns.OutputQty.ToString() + "," +
          FTableColumns.TabId.ToString() + ")" +
           " values(" +
          transId + "," +
          bRefRno + "," +
          refRno + "," +
          barcodes[j].Id + "," +
          "0" + "," + //InputQty
          "1" + "," + //outputQty
          "0" + ")"
          );
      }
      return scb.ToString();
    }
    #endregion

    #region Transaction Process

    /// <summary>
    /// Clear data in wholesreen
    /// </summary>
    void ClearProcess() {
      // Clears header values first and then all body rows of the configuration.
      _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
      _viewModel._dh.BodyClearProcess(_configData);
    }

    /// <summary>
    /// Editing saved transactions
    /// </summary>
    void EditTransactionProcess() {
      NewEditTransactionWindow netw = new NewEditTransactionWindow(FMData);
      if (netw.cwin.OKClicked) {
      }
    }

    /// <summary>
    /// Deleting the saved transaction
    /// </summary>
    void DeleteTransactionProcess() {
    }

    /// <summary>
    /// Print configuration and print mechanism
    /// </summary>
    /// <param name="printVariation"></param>
    /// <returns></returns>
    bool PrintMechanism(int printVariation) {

      NewPrintHelper nph = new NewPrintHelper(FMData.MenuItemId);
      return true;
    }

    /// <summary>
    /// print mechanism
    /// </summary>
    /// <returns></returns>
    bool ReprintTransactionProcess() {
      // Prints and clears only when the reprint lookup returns an id greater than 0. It returns
      // true either way.
      long transactionID = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData);
      if (transactionID > 0) {
        _viewModel._th.PrintTransactionProcess(FMData, _configData);
        ClearProcess();
      }
      return true;
    }
    #endregion

    #region Manual Voucher Process

    /// <summary>
    /// manual voucher
    /// </summary>
    public void ManualVoucherProcess() {
      // The dialog is modal. After save or print is clicked, the chosen series and number are set
      // on the view model before SaveTransaction or PrintTransaction runs, and only when the
      // number is positive.
      ManualVoucherJSON mv = new ManualVoucherJSON("Manual Voucher", FMData);
      mv.cwin.ShowDialog();
      if (mv._data.saveClicked || mv._data.printClicked) {
        _viewModel.manualVoucherSeries = mv._data.VoucherSeries;
        _viewModel.manualVoucherNo = mv._data.VoucherNo;
        _viewModel.manualVoucher = true;
        if (_viewModel.manualVoucherNo > 0) {
          if (mv._data.saveClicked) {
            SaveTransaction();
          } else if (mv._data.printClicked) {
            PrintTransaction();
          }
        }
        // Resets the number and the flag so later saves are not treated as manual vouchers.
        // manualVoucherSeries keeps its last value.
        _viewModel.manualVoucherNo = 0;
        _viewModel.manualVoucher = false;
      }
    }
    #endregion

    #region DataGrid columns Events

    /// <summary>
    /// Header addresses start with H and body addresses with B. In both cases the selected date is
    /// stored in yyyymmdd form on the header data or on the row that owns the picker. Only the
    /// header Date column reruns the date-based calculations and BillValue.
    /// </summary>
    public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData) {
      if (columnData.Address.StartsWith(FTabs.H.ToString())) {
        _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
        TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

        switch (columnData.ColumnName) {
          case "Date": {
              _viewModel._fsh.PurchaseDateSelectionCalculation(fetchBfd, _configData._headerData);
              _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
              CalculateBillValue(fetchBfd);
              break;
            }
        }
      } else if (columnData.Address.StartsWith(FTabs.B.ToString())) {
        // The row is found from the picker control. A null row means nothing is stored.
        TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
        if (rowData != null) {
          _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
        }
      }

      return 0;
    }

    public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e) {
      return 0;
    }
    public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData) {
      LastKeyBoardFocusProcess(sender, columnData);
      return 0;
    }
    public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData) {
      ComboBoxLoadProcess(sender, columnData);
      return 0;
    }
    /// <summary>
    /// Only header combo boxes act. Branch and Location go to the transaction helper. PriceList and
    /// TaxClass recalculate across the B1 rows. Product loads the base unit and rates onto the
    /// header entry row, which is passed as both row and header. FunctionCalculation then runs for
    /// every header column change.
    /// </summary>
    public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData) {
      if (columnData != null) {
        if (columnData.Address.StartsWith(FTabs.H.ToString())) {
          TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
          switch (columnData.ColumnName) {
            case "Branch":
            case "Location": {
                _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                break;
              }
            case "PriceList": {
                _viewModel._fsh.PriceListCalculation(fetchBfd, _configData._headerData);
                break;
              }
            case "TaxClass": {
                _viewModel._fsh.SalesTaxClassCalculation(fetchBfd, _configData._headerData);
                break;
              }
            case "Product": {
                _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
                break;
              }

          }
          _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
        } else if (columnData.Address.Equals(FTabs.B1.ToString())) {
        }
      }
      return 0;
    }

    public int ButtonProcess(object sender, TransColumnPropertiesData columnData) {
      ButtonsClickProcess(sender, columnData);
      return 0;
    }

    /// <summary>
    /// Toggling Inclusive reprices every body row and the header, because the after-discount and
    /// tax steps take the Inclusive flag as input.
    /// </summary>
    public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData) {
      if (columnData != null) {
        switch (columnData.ColumnName) {
          case "Inclusive": {
              HeaderAndBodyCalculation();
              break;
            }
        }
      }
      return 0;
    }

    public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd) {
      DataGridRowEditEndingProcess(dg, e, bfd);
      return 0;
    }
    #endregion

    #region DataGrid Calculation events

    /// <summary>
    /// Take cell values & do the calculation process
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="columnData"></param>
    void LastKeyBoardFocusProcess(object sender, TransColumnPropertiesData columnData) {
      // For header edits each case starts the chain where the edited value enters. Qty and Rate
      // rerun from gross value. DiscRate starts at the discount value. Disc starts at the
      // after-discount step, so gross and discount value are not rerun. Header formulas, then
      // every body row's formulas, then BillValue follow for any header column.
      if (columnData.Address.StartsWith(FTabs.H.ToString())) {
        switch (columnData.ColumnName) {
          case "Qty":
          case "Rate": {
              _viewModel._fsh.GetGrossValue(_configData._headerData);
              _viewModel._fsh.GetDiscValue(_configData._headerData);
              _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
              _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
              _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
              break;
            }
          case "DiscRate": {
              _viewModel._fsh.GetDiscValue(_configData._headerData);
              _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
              _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
              break;
            }
          case "Disc": {
              _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
              _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
              break;
            }
        }
        _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
        TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

        for (int i = 0; i < fetchBfd.dgBody._bodyDataSource.Count(); i++) {
          _viewModel._fsh.FormulaCalculation(fetchBfd.dgBody._bodyDataSource[i], fetchBfd.bodyColsList.ToArray());
        }

        CalculateBillValue(fetchBfd);
      } else if (columnData.Address.StartsWith(FTabs.B.ToString())) {
        // Body features are looked up by the edited column's own address, not by the fixed B1 tab.
        TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);
        TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
        if (rowData != null) {
          switch (columnData.ColumnName) {
            // A new product first gets its base unit, then BodyCalculation fetches rates before
            // recomputing the values.
            case "Product": {
                _viewModel._fsh.GetBaseUnitByProduct(rowData);
                BodyCalculation(rowData);
                break;
              }
            case "Qty":
            case "Rate": {
                _viewModel._fsh.GetGrossValue(rowData);
                _viewModel._fsh.GetDiscValue(rowData);
                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                break;
              }
          }
          // Formulas and functions run for any edited body column, not only the cases above, as
          // long as the row was found.
          _viewModel._fsh.FormulaCalculation(rowData, fetchBfd.bodyColsList.ToArray());
          _viewModel._helper.FunctionCalculation(fetchBfd.bodyColsList.ToArray(), columnData, rowData);
        }
        // Summary and BillValue are refreshed even when no row matched the sender.
        _viewModel._dh.UpdateSummaryData(fetchBfd);
        CalculateBillValue(fetchBfd);
      }
    }

    void PriceListHeaderAndBodyCalculation() {
      TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
      for (int i = 0; i < fetchBfd.dgBody._bodyDataSource.Count(); i++) {
        BodyCalculation(fetchBfd.dgBody._bodyDataSource[i]);
      }
      _viewModel._dh.UpdateSummaryData(fetchBfd);
    }

    /// <summary>
    /// Runs the full pricing chain for one row: rates, gross, discount value, after-discount with
    /// the header Inclusive flag, product taxes, then taxes.
    /// </summary>
    void BodyCalculation(TransDynamicData rowData) {
      _viewModel._fsh.GetProductRates(rowData, _configData._headerData);
      _viewModel._fsh.GetGrossValue(rowData);
      _viewModel._fsh.GetDiscValue(rowData);
      _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
      _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
      _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
    }

    void TaxCalculation() {
      TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
      for (int i = 0; i < fetchBfd.dgBody._bodyDataSource.Count(); i++) {
        _viewModel._fsh.GetAssasbleValue(fetchBfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember("Inclusive"));
        _viewModel._fsh.GetNetValue(fetchBfd.dgBody._bodyDataSource[i]);
        _viewModel._fsh.GetSalesProductTaxes(fetchBfd.dgBody._bodyDataSource[i], _configData._headerData);
        _viewModel._fsh.GetTaxesCalculation(fetchBfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember("Inclusive"));
      }
      _viewModel._fsh.GetAssasbleValue(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));
      _viewModel._fsh.GetNetValue(_configData._headerData);
      _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
      _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));
      _viewModel._dh.UpdateSummaryData(fetchBfd);
      CalculateBillValue(fetchBfd);
    }

    /// <summary>
    /// Reprices every body row and then the header entry row with the same chain, and refreshes the
    /// summary and BillValue once at the end.
    /// </summary>
    void HeaderAndBodyCalculation() {
      TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
      for (int i = 0; i < fetchBfd.dgBody._bodyDataSource.Count(); i++) {
        _viewModel._fsh.GetProductRates(fetchBfd.dgBody._bodyDataSource[i], _configData._headerData);
        _viewModel._fsh.GetGrossValue(fetchBfd.dgBody._bodyDataSource[i]);
        _viewModel._fsh.GetDiscValue(fetchBfd.dgBody._bodyDataSource[i]);
        _viewModel._fsh.GetAfterDiscCalculation(fetchBfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
        _viewModel._fsh.GetSalesProductTaxes(fetchBfd.dgBody._bodyDataSource[i], _configData._headerData);
        _viewModel._fsh.GetTaxesCalculation(fetchBfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
      }
      _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
      _viewModel._fsh.GetGrossValue(_configData._headerData);
      _viewModel._fsh.GetDiscValue(_configData._headerData);
      _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
      _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
      _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
      _viewModel._dh.UpdateSummaryData(fetchBfd);
      CalculateBillValue(fetchBfd);
    }

    /// <summary>
    /// Calculation of BillValue property
    /// </summary>
    /// <param name="bfd"></param>
    void CalculateBillValue(TransBodyFeaturesData bfd) {
      // Sums the Net member of every row in the given body and passes the total to the round-off
      // helper, which sets the header's BillValue. Example: nets 100.40 and 50.25 pass 150.65. An
      // empty body passes 0.
      _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), _configData._headerData);
    }
    #endregion

    #region DataGrid EventProcess

    void ComboBoxLoadProcess(object sender, TransColumnPropertiesData columnData) {
    }

    /// <summary>
    /// The header Add button uses the header data itself as the entry row, so header formulas are
    /// rerun afterwards. The body DALDEFEN button acts on the row holding the button. After either,
    /// a button with a positive Id also has its design loaded.
    /// </summary>
    void ButtonsClickProcess(object sender, TransColumnPropertiesData columnData) {
      if (columnData != null) {
        if (columnData.Address.StartsWith(FTabs.H.ToString())) {
          switch (columnData.ColumnName) {
            case "Add": {
                AddButtonClickProcess(_configData._headerData, new List<TransDynamicData>());
                break;
              }
          }
          _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
        } else if (columnData.Address.StartsWith(FTabs.B.ToString())) {
          TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

          if (rowData != null) {
            switch (columnData.ColumnName) {
              case "DALDEFEN": {
                  DALDEFENButtonClickProcess(rowData, null);
                  break;
                }
            }
          }
        }

        if (columnData.Button.Id > 0) {
          ButtonDesignProcess bdp = new ButtonDesignProcess();
          bdp.GetButtonDesignByButtonId(columnData);
        }
      }
    }

    /// <summary>
    /// Product Id must be positive. IsSerialNoProduct 1 opens the barcode dialog, 4 is rejected as
    /// a composite product, and any other value is added as a normal product.
    /// </summary>
    void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource) {
      if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0) {
        switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString())) {
          case 1:
            AddSerialNoProductsProcess(rowData); break;
          case 4: {
              CustomMessageBox cmb = new CustomMessageBox(MessageType._Error, "Composite Products can't be added.");
              cmb.ShowDialog();
              break;
            }
          default:
            NormalProductsAdding(rowData); break;
        }
      } else {
        CustomMessageBox cmb = new CustomMessageBox(MessageType._Error, "Product Should not be empty.");
        cmb.ShowDialog();
      }
    }

    /// <summary>
    /// If the body already has a row for this product, the first such row's BarcodesList is passed
    /// to the dialog as the current selection. The dialog also receives the header storage bin Id
    /// and the Qty column name. Nothing is added unless OK is clicked.
    /// </summary>
    void AddSerialNoProductsProcess(TransDynamicData rowData) {
      TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
      List<TransDynamicData> obj = fetchBfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
      List<CommonMstData> barcodesList = new List<CommonMstData>();
      if (obj != null && obj.Count() > 0) {
        if (obj[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
          if (obj[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>) {
            barcodesList = obj[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
          }
      }
      DALDEFENSalesDesign daldefenMS = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodesList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);
      if (daldefenMS.cwin.OKClicked) {
        AddAllProductsToBody(rowData, daldefenMS.barcodesList);
        ClearProductsFieldsInHeader();
      }
    }

    /// <summary>
    /// Unless DoNotAppendQtyWhileScanning is set, an existing row with the same product absorbs the
    /// new quantity instead of a new row being added. Example: a row with Qty 2 and barcodes A,B,
    /// plus Qty 1 with barcode C, becomes Qty 3 with Barcodes "A,B,C". That row is then repriced.
    /// </summary>
    void AddAllProductsToBody(TransDynamicData rowData, List<CommonMstData> barcodeList) {
      TransBodyFeaturesData fetchBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
      if (!LoginUserOptions.DoNotAppendQtyWhileScanning) {
        List<TransDynamicData> list = fetchBfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
        if (list != null && list.Count() > 0) {
          list[0].AssignKeyValue(FColumnNames.Qty.ToString(), list[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
          // Barcodes are appended only for IMEI and ComponentBarcode types, and only when the
          // existing row holds a List<CommonMstData>. Other types have just the quantity merged.
          if (list[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.IMEI))
            || list[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.ComponentBarcode))) {
            if (list[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
              if (list[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>) {
                List<CommonMstData> barList = list[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                barList.AddRange(barcodeList);
                list[0].AssignKeyValue(FColumnNames.BarcodesList.ToString(), barList);
                list[0].AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barList));
              }
          }
          _viewModel._fsh.GetGrossValue(list[0]);
          _viewModel._fsh.GetDiscValue(list[0]);
          _viewModel._fsh.GetAfterDiscCalculation(list[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
          _viewModel._fsh.GetSalesProductTaxes(list[0], _configData._headerData);
          _viewModel._fsh.GetTaxesCalculation(list[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
          _viewModel._dh.UpdateSummaryData(fetchBfd);
          CalculateBillValue(fetchBfd);
        } else AddProductsToBody(fetchBfd, rowData, barcodeList);
      } else AddProductsToBody(fetchBfd, rowData, barcodeList);
    }

    /// <summary>
    /// Builds a new row from the body's column dictionary. RefRNo is the current row count plus
    /// one, so the first row gets 1. The summary and BillValue are refreshed after the row is
    /// added.
    /// </summary>
    void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData, List<CommonMstData> barcodesList) {
      TransDynamicData cpBodyDataSourceRowData = new TransDynamicData(bfd.dgBody._bodyDict);
      cpBodyDataSourceRowData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, cpBodyDataSourceRowData);
      cpBodyDataSourceRowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barcodesList));
      // The barcodes list goes onto the row as an object member. Save and the DALDEFEN dialog read it
      // back from there, and they only accept a List<CommonMstData>.
      cpBodyDataSourceRowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodesList);
      bfd.dgBody._bodyDataSource.Add(cpBodyDataSourceRowData);
      _viewModel._dh.UpdateSummaryData(bfd);
      CalculateBillValue(bfd);
    }

    /// <summary>
    /// A normal product gets its single barcode from the barcode helper. A one-item list is stored
    /// on the entry row and then takes the same add-or-merge path as serial products, after which
    /// the header product fields are cleared.
    /// </summary>
    void NormalProductsAdding(TransDynamicData rowData) {
      CommonMstData barcodeOfNormalProduct = new LandevelBarcodeHelper().GetBarcodeOFNormalProduct(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);
      List<CommonMstData> list = new List<CommonMstData>();
      list.Add(barcodeOfNormalProduct);
      rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), list);
      AddAllProductsToBody(rowData, list);
      ClearProductsFieldsInHeader();
    }

    /// <summary>
    /// Joins the barcode names with commas and no trailing comma. Example: names A, B, C give
    /// "A,B,C". An empty list gives an empty string.
    /// </summary>
    string GetConatinationBarodes(List<CommonMstData> barcodeList) {
      string barcodes = string.Empty;

      for (int i = 0; i < barcodeList.Count(); i++) {
        if (i == barcodeList.Count() - 1) {
          barcodes = barcodes + barcodeList[i].Name;
        } else {
          barcodes = barcodes + barcodeList[i].Name + ",";
        }
      }
      return barcodes;
    }

    /// <summary>
    /// Copies product, serial type, refRno, Qty, NLC, Rate, MRP and the three GST rates from the
    /// entry row onto the new body row. It then computes gross, discount, purchase product taxes,
    /// after-discount and taxes on it, and returns the same object it received.
    /// </summary>
    TransDynamicData AddProducts(TransDynamicData rowData, int refRno, TransDynamicData bodyData) {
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
      _viewModel._fsh.GetPurchaseProductTaxes(bodyData, _configData._headerData);
      _viewModel._fsh.GetAfterDiscCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
      _viewModel._fsh.GetTaxesCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
      return bodyData;
    }

    /// <summary>
    /// Here One By one we are going to add body(Products) each & every time we are going to clear Products Fields in Header
    /// </summary>
    void ClearProductsFieldsInHeader() {
      // Only the columns of the H3 header tab are cleared. Focus then moves to the Product combo
      // box so the next product can be entered right away.
      foreach (TransHeaderFeaturesData ele in _configData.TransHeaderColsList) {
        if (ele.address.Equals(FTabs.H3.ToString())) {
          _viewModel._valHel.HeaderValueClearingProcess(ele.headerColsList, _configData._headerData);
          TransColumnPropertiesData[] columnData = ele.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
          if (columnData != null && columnData.Count() > 0) {
            if (columnData[0].Element != null) {
              if (columnData[0].Element is ComboBox) {
                ((ComboBox)columnData[0].Element).Focus();
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Product Id must be positive and Qty at least 1. Type 1 opens the barcode dialog and type 4
    /// is rejected; other types do nothing.
    /// </summary>
    void DALDEFENButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource) {
      if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0) {
        if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= Decimal.One) {
          switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString())) {
            case 1:
              DALDEFENBtnProductProcess(rowData); break;
            case 4: {
                CustomMessageBox cmb = new CustomMessageBox(MessageType._Error, "Splt barcode products not allowed.");
                cmb.ShowDialog();
                break;
              }
          }
        } else {
          CustomMessageBox cmb = new CustomMessageBox(MessageType._Error, "Qty should not be less than One.");
          cmb.ShowDialog();
        }
      } else {
        CustomMessageBox cmb = new CustomMessageBox(MessageType._Error, "Product Should not be empty.");
        cmb.ShowDialog();
      }
    }

    /// <summary>
    /// Passes the row's current BarcodesList to the dialog as the existing selection. On OK, both
    /// the comma-joined Barcodes text and the list are replaced with the dialog's result.
    /// </summary>
    void DALDEFENBtnProductProcess(TransDynamicData rowData) {
      List<CommonMstData> barcodesList = new List<CommonMstData>();
      if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
        if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>) {
          barcodesList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
        }
      DALDEFENSalesDesign daldefenMS = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodesList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);
      if (daldefenMS.cwin.OKClicked) {
        rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(daldefenMS.barcodesList));
        rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), daldefenMS.barcodesList);
      }
    }

    /// <summary>
    /// The standard row-ending step runs only when every serial row passes its barcode count check.
    /// CalculateAdditionalFunctionality runs in both cases.
    /// </summary>
    void DataGridRowEditEndingProcess(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd) {
      if (AddNewRow(bfd)) {
        _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
      }
      _viewModel.CalculateAdditionalFunctionality(_configData);
    }

    /// <summary>
    /// Returns false at the first serial row (type 1 or 4) whose barcode count check fails.
    /// Otherwise it returns true as long as the body has at least one row, and false when it is
    /// empty. Example: a normal row plus a serial row with Qty 2 and 2 detail entries gives true.
    /// </summary>
    bool AddNewRow(TransBodyFeaturesData bfd) {
      bool readyToAdd = false;
      for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++) {
        if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) ||
          bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4)) {
          if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i])) {
            readyToAdd = true;
          } else
            return false;
        } else
          readyToAdd = true;
      }
      return readyToAdd;
    }

    /// <summary>
    /// The count comes from the B1 tab inside the row's own DALDEFEN configuration, not from the
    /// screen's configuration.
    /// </summary>
    bool BarcodeValidationCheck(TransDynamicData rowData) {
      if (rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) != null) {
        if (rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) is TransFeaturesData) {
          TransFeaturesData tfd = (TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString());
          TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), tfd);
          // A serial-number row is valid only when its Qty equals the number of rows in its DALDEFEN
          // detail grid. Example: Qty 3 needs exactly 3 entries. A missing DALDEFEN object, or one of
          // another type, fails the check.
          if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) == bfd.dgBody._bodyDataSource.Count()) {
            return true;
          }
          return false;
        }
      }
      return false;
    }

    #endregion

    #region Menu Item Click Event

    public int MenuItemClickEvent(object sender) {
      MenuItemClickeventProcess(sender);
      return 0;
    }

    /// <summary>
    /// Only CustomMenuItem senders are handled, and the item is chosen by its Header text. "Delete"
    /// removes the row through the view model, using the menu item and the configuration.
    /// </summary>
    void MenuItemClickeventProcess(object sender) {
      if (sender != null) {
        CustomMenuItem cmi = sender as CustomMenuItem;
        if (cmi != null) {
          if (cmi.Header.Equals("Delete")) {
            _viewModel._dh.RowDeleteProcess(cmi, _configData);
          } else if (cmi.Header.Equals("Insert")) {
            RowInsertProcess();
          }
        }
      }
    }

    void RowInsertProcess() {
    }
    #endregion
  }
}

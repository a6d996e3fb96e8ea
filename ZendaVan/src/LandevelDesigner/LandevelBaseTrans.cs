using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Base of the transaction screens: the transaction window, the import buttons, the entry
    /// controls, the configure buttons and the grid's context menu reach a screen through these
    /// hooks. Each hook does nothing or returns a plain success value, so a screen only overrides
    /// what it handles. The Fusil screens use it under the name FusilBaseTrans.
    /// </summary>
    public class LandevelBaseTrans : UserControl, IFTransaction, IFImport, IFControls, IFConfig, IFViewFilling, IFContextMenu, IFCustomPendingSetoff, IDisposable
    {
        public FTransFeaturesData _configData;
        public LandevelDesignerHelper _fdh = new LandevelDesignerHelper();
        /// <summary>
        /// Set when the screen is opened to view a voucher rather than to edit it.
        /// </summary>
        public bool viewClicked;

        /// <summary>
        /// The id of the voucher the screen edits, 0 for a new one.
        /// </summary>
        public long _EditTransId
        {
            get { return _configData._editTransDetails != null ? _configData._editTransDetails._EditTransId : 0; }
        }

        public LandevelBaseTrans(LandevelMenuItemData fmData)
        {
            FMData = fmData;
        }

        /// <summary>
        /// The sub-windows of a screen are built without menu item data.
        /// </summary>
        public LandevelBaseTrans()
        {
        }

        public virtual LandevelMenuItemData FMData { get; set; }

        #region IFTransaction
        public virtual bool ValidTransaction() { return true; }
        public virtual int SaveTransaction() { return 1; }
        public virtual string SavingTransaction() { return string.Empty; }
        public virtual int UpdateTransaction() { return 1; }
        public virtual int UpdatePrintTransaction() { return 1; }
        public virtual void EditTransaction(bool showWindow) { }
        public virtual void EditTransaction() { }
        public virtual bool ValidateEditTranaction(long editTransId) { return true; }
        public virtual void PrintDesignTransaction() { }
        public virtual bool PrintTransaction() { return true; }
        public virtual bool ReprintTransaction(bool showWindow) { return true; }
        public virtual bool ConfigureTransaction() { return true; }
        public virtual void RefreshTransaction() { }
        public virtual void ClearTransaction() { }
        public virtual int CancelTransaction() { return 1; }
        public virtual int DeleteTransaction(bool showWindow) { return 1; }
        public virtual int DeleteTransaction() { return 1; }
        public virtual int GenerateStatementOfTransaction() { return 1; }
        public virtual void ViewTransaction(bool showWindow) { }
        public virtual int ManualVoucherTransaction() { return 1; }
        public virtual DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = 0;
            return DateTime.Now;
        }
        #endregion

        #region IFImport
        public virtual int ImportTransaction() { return 1; }
        public virtual int ImportColumns() { return 1; }
        public virtual int GSF() { return 1; }
        public virtual int BrowseAndImport(CustomWindow win) { return 1; }
        public virtual int ImportCalculateTransaction() { return 1; }
        public virtual int ImportSaveTransaction() { return 1; }
        public virtual int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource) { return 1; }
        #endregion

        #region IFControls
        public virtual int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData) { return 1; }
        public virtual int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e) { return 1; }
        public virtual int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData) { return 1; }
        public virtual int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData) { return 1; }
        public virtual int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData) { return 1; }
        public virtual int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData) { return 1; }
        public virtual int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData) { return 1; }
        // The row comes back as it was given: the grid keeps its own values.
        public virtual FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd) { return null; }
        public virtual FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue) { return rowData; }
        public virtual int ForLocalSelfEventsProcess(object sender, object colData) { return 1; }
        public virtual void BillValueCalculation(BFD bfd, string typeOfInterface) { }
        #endregion

        #region IFConfig, IFViewFilling, IFContextMenu, IFCustomPendingSetoff
        public virtual FTransFeaturesData GetTransConfigBtnClick(object sender) { return _configData; }
        public virtual FTransFeaturesData GetTransConfigRestoreClick(object sender) { return _configData; }
        public virtual FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId) { return _configData; }
        public virtual void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData) { }
        public virtual FTransDynamicData MenuItemClick(object sender) { return null; }
        public virtual bool RowDeleteValidations(FTransDynamicData rowData) { return true; }
        public virtual void PendingsFillingCalculations(BFD bfd) { }
        #endregion

        #region Functions and formulas
        /// <summary>
        /// The column functions of one body row, then its formulas, against the screen's header.
        /// </summary>
        public virtual void AllBodyFunctionsCalculations(FTransDynamicData rowData, List<TransColumnPropertiesData> colsList, string typeOfInterface)
        {
            LandevelFormulaAndFunctionProcess ffp = new LandevelFormulaAndFunctionProcess();
            ffp.LandevelAllFunctionCalculation(rowData, colsList, _configData._headerData, typeOfInterface, _configData.IsEdit_View_Reprint);
            ffp.AllFormulaColsCalculation(rowData, _configData._headerData, colsList);
        }

        /// <summary>
        /// The functions of every header column, then the header formulas.
        /// </summary>
        public virtual void AllHeaderFunctionsCalculations(FTransFeaturesData configData)
        {
            LandevelFormulaAndFunctionProcess ffp = new LandevelFormulaAndFunctionProcess();
            ffp.TransHeaderFunctionsLoadingProcess(configData);
            ffp.AllFormulaColsCalculation(configData._headerData, configData._headerData, configData.HeaderColsList);
        }

        /// <summary>
        /// Once the body rows are filled, their totals go to the header and the header is
        /// calculated again.
        /// </summary>
        public virtual void FormulaAndFunctionCalculationAfterBody(FTransFeaturesData configData)
        {
            new LandevelFormulaAndFunctionProcess().CarryForwardAllBodyTotalsToHeader(configData);
            AllHeaderFunctionsCalculations(configData);
        }
        #endregion

        /// <summary>
        /// The screens and sub-windows are opened in using blocks; a screen holds nothing to release.
        /// </summary>
        public void Dispose() { }
    }
}

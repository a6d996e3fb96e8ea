/*
 * A WPF user control that hosts a finance receipts transaction screen. The constructor gets the
 * column layout from EHAFRDesign, hands it to a TransDynamicViewModel to apply the screen
 * configuration, and has the view model build its main grid. Design then uses that grid as the
 * control's content and fills in the header and body. Once the control is Loaded, the view model
 * runs its screen loading step with the configured data. Context-menu clicks reach the control
 * through MenuItemClickEvent and are dispatched by header text.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Views.Designs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.BriroRen.Views.Finance
{
    public class FinanceReceiptsUC : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem
    {
      
        TransDynamicViewModel _viewModel;
        /// <summary>
        /// Replaced twice during construction: first by the view model's configured copy, then by
        /// Design, which writes back the header data.
        /// </summary>
        TransFeaturesData _configData;

        public FinanceReceiptsUC(LandevelMenuItemData fmData)
        {
            FMData = fmData;

            // Steps run in a fixed order: the raw layout must exist before ApplyScreenConfiguraion
            // can return the configured version kept in _configData, and MainGridProcess must run
            // before Design reads mainGridPanel and mainGrid.
            _configData = new EHAFRDesign(this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            _viewModel.MainGridProcess();

            Design();

            Loaded += FinanceReceiptsUC_Loaded;
        }
        /// <summary>
        /// Leaves FMData, _viewModel and _configData unset; none of the setup runs and no Loaded
        /// handler is attached.
        /// </summary>
        public FinanceReceiptsUC(bool forConfiguration)
        {
        }

        public LandevelMenuItemData FMData { get; set; }
        /// <summary>
        /// Runs after construction, so it receives the configuration that Design has already
        /// updated.
        /// </summary>
        private void FinanceReceiptsUC_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }
        /// <summary>
        /// The header design result replaces _configData._headerData, and mainGrid is replaced by
        /// the body design result, so the header is laid out first and the body is added to the
        /// grid it returns.
        /// </summary>
        private void Design()
        {
            Content = _viewModel.mainGridPanel;

            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            return 1;
        }

        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {

        }

        public void PrintDesignTransaction()
        {

        }
        public bool PrintTransaction()
        {
            return false;
        }
        public bool ReprintTransaction()
        {
            return false;
        }
        public bool ConfigureTransaction()
        {
            return false;
        }

        public bool ValidTransaction()
        {
            return false;
        }

        public void RefreshTransaction()
        {

        }

        public void ClearTransaction()
        {
        }
        public int CancelTransaction()
        {
            return 0;
        }
        public int DeleteTransaction()
        {
            return 0;
        }

        public int GenerateStatementOfTransaction()
        {
            return 0;
        }

        public void ViewTransaction()
        {

        }
        public int ManualVoucherTransaction()
        {
            return 0;
        }

        /// <summary>
        /// Returns the lock days from the menu data and the value of the Date column from the
        /// header data that Design filled in.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        public int ImportTransaction()
        {
            return 0;
        }
        public int ImportSaveTransaction()
        {
            return 0;
        }
        public int ImportCalculateTransaction()
        {
            return 0;
        }
        #region ITransactionControls
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }


        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }

        public int MenuItemClickEvent(object sender)
        {
            MenuItemClickeventProcess(sender);
            return 0;
        }
        /// <summary>
        /// A null sender or one that is not a CustomMenuItem is ignored; "Delete" calls the row
        /// delete step with the current configuration, "Insert" goes to RowInsertProcess, and any
        /// other header does nothing.
        /// </summary>
        private void MenuItemClickeventProcess(object sender)
        {
            if(sender!=null)
            {
                var i = sender as CustomMenuItem;
                if(i!=null)
                {
                    if (i.Header.Equals("Delete"))
                        _viewModel._dh.RowDeleteProcess(i, _configData);
                    else if (i.Header.Equals("Insert"))                   
                        RowInsertProcess(); 
                }
            }
        }
        private void RowInsertProcess()
        {

        }
        #endregion
    }
}

/*
 * Runs a modal Payments dialog for one transaction row. It builds the payment grid from the
 * built-in payment columns for sales or purchase, then applies role-specific JSON configuration.
 * If the row already holds a previous payments configuration under Pay, its grid rows are copied
 * in. On OK, the whole configuration object is stored back under Pay and totals are carried to the
 * row. The constructor blocks in ShowDialog until the window closes.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace ZendaVan.BriroRen.Views
{
    public class PaymentsUI : IMenuItem, ITransactionControls, IDisposable
    {
        private DesignerHelper _dh;
        private GarlaRex.ControlFactory.CustomGrid mainGrid;
        public GarlaRex.Helpers.TransFeaturesData _configData = default;
        public CustomWindow cwin;
        private TransDynamicData _rowData = null;
        private int _salesOrPurchase = 0;
        public PaymentsUI(TransDynamicData rowData,int salesOrPurchase)
        {
            _salesOrPurchase = salesOrPurchase;
            _rowData = rowData;
            _dh = new DesignerHelper((ITransactionControls)this);
            mainGrid = new GarlaRex.ControlFactory.CustomGrid();
            _configData = new SystemDefinedColumns().GetPaymentsColumns(_salesOrPurchase);
            // The role configuration is applied to the built-in columns before any controls are
            // designed, so both the grid layout and the reloaded data follow the adjusted column
            // set.
            _configData = new TransConfigJSONHelper((ITransactionControls)this).ApplyConfiguration(Convert.ToInt32(TalleTor.LandevelEnums.FOtherTabs.Payments), TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Pay holds the TransFeaturesData that an earlier OK on this row saved. Any other kind
            // of value is ignored, and the dialog then starts empty.
            if (rowData.GetObjectResultOfMember(FColumnNames.Pay.ToString())!=null&& rowData.GetObjectResultOfMember(FColumnNames.Pay.ToString()) is GarlaRex.Helpers.TransFeaturesData)
            {
                GetExistingData((GarlaRex.Helpers.TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.Pay.ToString()));
            }
            cwin = new CustomWindow((System.Windows.Controls.Grid)mainGrid, "OK", "Close", "Payments", false);
            cwin.Height = 500;
            cwin.Width = 900;
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }
       
        /// <summary>
        /// Header and body validation run only when the grid has more than one row; with one row or
        /// none the data is accepted as it is. On either path the configuration is stored under
        /// Pay, which the constructor reads back when the dialog is reopened.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (transBodyData.dgBody._bodyDataSource.Count() > 1)
            {
                TransBasicValidations transBasicValidations = new TransBasicValidations();
                if (transBasicValidations.HeaderValidation(_configData, _configData._headerData))
                {
                    transBasicValidations = new TransBasicValidations();
                    if (transBasicValidations.BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;
                        _rowData.AssignKeyValue(FColumnNames.Pay.ToString(), _configData);
                        OtherFunHelper ofHelper = new OtherFunHelper();
                        // Copies totals from the body columns onto the row, so the row's amounts
                        // match what was confirmed here.
                        ofHelper.CarryForwordTotals(_configData.TransBodyColsList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }
            else
            {
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(FColumnNames.Pay.ToString(), _configData);
                OtherFunHelper ofHelper = new OtherFunHelper();
                ofHelper.CarryForwordTotals(_configData.TransBodyColsList.ToArray(), _rowData);
                cwin.Close();
            }
        }
        /// <summary>
        /// Matches each saved body tab to the new configuration by address. The rows go into a new
        /// ObservableCollection, so the grid gets its own list holding the same row objects, and
        /// the summary is recalculated from them. Tabs with no rows are skipped.
        /// </summary>
        private void GetExistingData(GarlaRex.Helpers.TransFeaturesData existConfigData)
        {
            if (existConfigData.TransBodyColsList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.TransBodyColsList.Count(); i++)
                {
                    if (existConfigData.TransBodyColsList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(existConfigData.TransBodyColsList[i].address, _configData);
                        transBodyData.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<TransDynamicData>(existConfigData.TransBodyColsList[i].dgBody._bodyDataSource);
                        transBodyData.dgBody.ItemsSource = transBodyData.dgBody._bodyDataSource;
                        _dh.UpdateSummaryData(transBodyData);
                    }
                }
            }
        }
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        _dh.RowDeleteProcess(item, _configData);
                    }
                }
            }
            return 0;
        }
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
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
        /// <summary>
        /// Unlike the other handlers here, row edits are passed to the designer helper so that
        /// shared row-end handling runs.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, GarlaRex.Helpers.TransBodyFeaturesData bfd)
        {
            _dh.RowEditEndingProcess(dg, e, bfd);
            return 0;
        }
        
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }
        public void Dispose()
        {
            
        }
    }
}

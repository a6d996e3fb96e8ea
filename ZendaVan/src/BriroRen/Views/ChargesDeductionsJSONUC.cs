/*
 * Shows a modal charges-and-deductions grid for one transaction row and saves the result back onto
 * that row. The columns come from system definitions for the transaction type and are then
 * adjusted by the configuration for the CD tab and the user's role. Rows saved earlier under the
 * CD key are copied in before display. The constructor does all of this, including ShowDialog, so
 * constructing the object blocks until the window closes. While the user edits, LostKeyboardFocus
 * keeps charges and deductions from both being positive on one line and recalculates taxes,
 * formulas and the summary. OK validates, stores the configuration on the row and carries the
 * totals forward.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// IMenuItem handles the row Delete menu; ITransactionControls receives the grid's control
    /// events.
    /// </summary>
    public class ChargesDeductionsJSONUC : IMenuItem, ITransactionControls, IDisposable
    {
        private DesignerHelper _dh;
        private CustomGrid mainGrid;
        /// <summary>
        /// The object stored on the parent row under the CD key when OK is accepted.
        /// </summary>
        public TransFeaturesData _configData;
        /// <summary>
        /// OKClicked is set true only on the OK paths in btnOk_Click, before the window closes.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// The parent transaction row. It receives the CD data and the carried totals, and its
        /// Inclusive flag and values feed the tax calculation.
        /// </summary>
        private TransDynamicData _rowData;
        private LandevelTransHelper _fsh;

        #region Transaction variable Declarations / Initialization


        private int _transactionType = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// default Constructor
        /// </summary>
        /// <param name="rowData"></param>
        public ChargesDeductionsJSONUC(TransDynamicData rowData, Int32 transactionType)
        {
            // The order matters: the column set is chosen by transaction type and then configured,
            // and only then is the body built. Saved rows are loaded after the build because
            // GetExistingData looks up the bodies that were built.
            _transactionType = transactionType;
            _rowData = rowData;
            _dh = new DesignerHelper(this);
            _fsh = new LandevelTransHelper();
            mainGrid = new CustomGrid();
            _configData = new SystemDefinedColumns().GetChargesDeductionCols(transactionType);
            _configData = new TransConfigJSONHelper(this).ApplyConfiguration((Int32)FOtherTabs.CD, LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            // Rows are prefilled only when the CD member exists and is a TransFeaturesData;
            // anything else leaves the fresh grid.
            if (rowData.GetObjectResultOfMember(ButtonNamesEnums.CD.ToString()) != null)
            {
                if (rowData.GetObjectResultOfMember(ButtonNamesEnums.CD.ToString()) is TransFeaturesData)
                    GetExistingData((TransFeaturesData)rowData.GetObjectResultOfMember(ButtonNamesEnums.CD.ToString()));
            }

            // The OK handler is attached before ShowDialog, because ShowDialog blocks until the
            // window closes.
            cwin = new CustomWindow(mainGrid, "OK", "Close", "Charges Deductions", false) { Height = 500, Width = 900 };
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();

        }

        /// <summary>
        /// When the main body has more than one row, both header and body validation must pass; if
        /// either fails, the window stays open. With zero or one row, the data is accepted without
        /// validation. Both accepted paths store _configData under CD, carry the body totals to
        /// _rowData and close.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            TransBodyFeaturesData mainbData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (mainbData.dgBody._bodyDataSource.Count() > 1)
            {
                if (new TransBasicValidations().HeaderValidation(_configData, _configData._headerData))
                {
                    if (new TransBasicValidations().BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;
                        _rowData.AssignKeyValue(ButtonNamesEnums.CD.ToString(), _configData);
                        OtherFunHelper oh = new OtherFunHelper();
                        oh.CarryForwordTotals(_configData.TransBodyColsList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }
            else
            {
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(ButtonNamesEnums.CD.ToString(), _configData);
                OtherFunHelper oh = new OtherFunHelper();
                oh.CarryForwordTotals(_configData.TransBodyColsList.ToArray(), _rowData);
                cwin.Close();
            }
        }
        /// <summary>
        /// Retriving existing data before binding process
        /// </summary>
        /// <param name="existConfigData"></param>
        private void GetExistingData(TransFeaturesData existConfigData)
        {
            // Bodies saved with no rows keep the freshly built grids. For every other body, the
            // body with the same address in the current configuration takes over the saved rows.
            if (existConfigData.TransBodyColsList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.TransBodyColsList.Count(); i++)
                {
                    if (existConfigData.TransBodyColsList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        TransBodyFeaturesData bData = _dh.GetTransBodyFeaturesData(existConfigData.TransBodyColsList[i].address, _configData);
                        // The rows are copied into new row objects so that edits reach the saved
                        // data only when OK stores this configuration.
                        bData.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<TransDynamicData>(existConfigData.TransBodyColsList[i].dgBody._bodyDataSource.Select(x => new TransDynamicData(x._MyDict)));
                        // ItemsSource is pointed at the new collection so the grid shows the
                        // copied rows, and the summary is recalculated from them.
                        bData.dgBody.ItemsSource = bData.dgBody._bodyDataSource;
                        _dh.UpdateSummaryData(bData);
                    }
                }
            }
        }
        #endregion

        #region IMenuItem Regions
        /// <summary>
        /// Method will perform the required process when ever Menu item being clicked by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int MenuItemClickEvent(object sender)
        {
            // Acts only on a CustomMenuItem whose Header equals the Delete name; any other sender
            // is ignored, and 0 is returned in all cases.
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null)
                {
                    if (cmi.Header.Equals(ButtonNamesEnums.Delete.ToString()))
                    {
                        _dh.RowDeleteProcess(cmi, _configData);
                    }
                }
            }
            return 0;
        }
        #endregion
        #region ITransactionControls Regions
        /// <summary>
        /// Method will perform when ever user clicked on Miidle header,Body DatePicker Selected Date Changed even happened
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Using this method we can perform operations as client required while lostkeyboard focus in Middle header, Body 
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            // Acts only for body columns. The row is taken from the sending control. Leaving
            // CDCharges with Charges 50 and Deductions 20 sets Deductions to 0, and leaving
            // CDDeductions clears Charges in the same way, so at most one stays positive. Taxes
            // are then fetched and calculated against the parent row's Inclusive flag, formulas
            // are recalculated, and finally the summary.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(TabNames.B.ToString()))
                {
                    // Switch all the columns, which are required to refresh TaxProcess.
                    TransBodyFeaturesData mainbData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    TransDynamicData rowDatas = _dh.GetRowDataByControls(sender);
                    if (rowDatas != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "CDCharges":
                                if (rowDatas.GetDecimalResultOfMember(FColumnNames.CDDeductions.ToString()) > 0 && rowDatas.GetDecimalResultOfMember(FColumnNames.CDCharges.ToString()) > 0)
                                    rowDatas.AssignKeyValue(FColumnNames.CDDeductions.ToString(), 0m);
                                break;
                            case "CDDeductions":
                                if (rowDatas.GetDecimalResultOfMember(FColumnNames.CDCharges.ToString()) > 0 && rowDatas.GetDecimalResultOfMember(FColumnNames.CDDeductions.ToString()) > 0)
                                    rowDatas.AssignKeyValue(FColumnNames.CDCharges.ToString(), 0m);
                                break;
                        }
                        // Taxes are calculated before the formula pass, so the formula pass runs
                        // on the row after its taxes are updated.
                        _fsh.GetAccountTaxes(rowDatas, _rowData, 1);
                        _fsh.CalculateTaxes(rowDatas, _rowData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _fsh.FormulaCalculation(rowDatas, mainbData.bodyColsList.ToArray());
                    }
                    // The summary is refreshed even when no row was found for the sender.
                    _dh.UpdateSummaryData(mainbData);
                }
            }
            return 0;
        }
        private void GetTotalCharges(TransDynamicData rowData)
        {

        }
        /// <summary>
        /// When ever combo loaded the method will called and the process will perform as per client requirement
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Methos will called when ever combo selection change event happen
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// When ever button clicked event happen the method will perform
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Using this method we can perform operations as client required
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // Passes the row-edit end to DesignerHelper with the grid and its body tab.
            _dh.RowEditEndingProcess(dg, e, bfd);
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }
        #endregion

        public void Dispose()
        {

        }

    }
}

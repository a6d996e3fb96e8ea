/*
 * Shows a modal buy-back editor for one transaction row and stores what the user enters back on
 * that row. The constructor builds the column configuration from system defaults plus role-based
 * settings, lays out a grid from it, reloads any buy-back data already on the row, then blocks in
 * ShowDialog. The OK handler validates the data, writes the configuration onto the row under the
 * BB key and carries totals forward. _configData is the one object the grid edits and the row
 * stores. Of the control callbacks, only lost focus, the delete menu and row edit ending do any
 * work.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using TalleTor;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Constants = TalleTor.Constants;

namespace ZendaVan.BriroRen
{
    public class BuyBack : IMenuItem, ITransactionControls, IDisposable
    {
        private DesignerHelper _dh;
        private CustomGrid mainGrid;
        public TransFeaturesData _configData;
        public CustomWindow cwin;
        private TransDynamicData _rowData;

        public BuyBack(TransDynamicData rowData)
        {
            _dh = new DesignerHelper(this);
            mainGrid = new CustomGrid();
            _rowData = rowData;

            _configData = new SystemDefinedColumns(this).GetBuyBackCols();
            // Role settings are applied on top of the system columns, so this must follow the
            // previous line; the role id comes from the current login session.
            _configData = new TransConfigJSONHelper(this).ApplyConfiguration(Convert.ToInt32(FOtherTabs.BuyBack), Constants.LoginUserSession._userRoleId, _configData);

            // The grid is rebuilt from the final configuration, so column layout reflects role
            // settings.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Earlier data is reloaded only when the BB member holds a TransFeaturesData; null or
            // any other type leaves the dialog empty.
            if (rowData.GetObjectResultOfMember(FColumnNames.BB.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BB.ToString()) is TransFeaturesData)
            {
                GetExistingData((TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.BB.ToString()));
            }
            cwin = new CustomWindow(mainGrid, "OK", "Close", "Buy Back", false);
            cwin.Height = 350;
            cwin.Width = 950;
            // The handler must be attached before ShowDialog, which blocks until the window
            // closes, so the constructor returns only after the user finishes.
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            TransBodyFeaturesData body = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // With more than one row in body B1, header and then body validation must both pass or
            // the window stays open unsaved; with one or zero rows (the else branch) the data is
            // saved without validation.
            if (body.dgBody._bodyDataSource.Count()>1)
            {
                TransBasicValidations v = new TransBasicValidations();
                if (v.HeaderValidation(_configData, _configData._headerData))
                {
                    v = new TransBasicValidations();
                    if (v.BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;
                        // The stored value is this same _configData instance, which a later dialog
                        // reads back through GetExistingData.
                        _rowData.AssignKeyValue(FColumnNames.BB.ToString(), _configData);
                        OtherFunHelper oh = new OtherFunHelper();
                        oh.CarryForwordTotals(_configData.TransBodyColsList.ToArray(),_rowData); 
                        cwin.Close();
                    }
                }
            }
            else{
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(FColumnNames.BB.ToString(), _configData);
                OtherFunHelper oh = new OtherFunHelper();
                oh.CarryForwordTotals(_configData.TransBodyColsList.ToArray(), _rowData); 
                cwin.Close();
            }
        }

        private void GetExistingData(TransFeaturesData existConfigData)
        {
            // For each stored body with rows, the matching body in the fresh configuration is
            // found by address, given a copy of the rows, rebound and re-summarised; empty stored
            // bodies are skipped.
            if (existConfigData.TransBodyColsList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.TransBodyColsList.Count(); i++)
                {
                    if (existConfigData.TransBodyColsList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        TransBodyFeaturesData body = _dh.GetTransBodyFeaturesData(existConfigData.TransBodyColsList[i].address, _configData);
                        // A new collection is built, so adding or removing rows here does not
                        // change the stored list itself.
                        body.dgBody._bodyDataSource = new ObservableCollection<TransDynamicData>(existConfigData.TransBodyColsList[i].dgBody._bodyDataSource);
                        body.dgBody.ItemsSource = body.dgBody._bodyDataSource;
                        _dh.UpdateSummaryData(body);
                    }
                }
            }
        }

        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null)
                {
                    // Only a menu item whose header equals "Delete" acts; other items still return
                    // success.
                    if (cmi.Header.Equals("Delete"))
                    {
                        _dh.RowDeleteProcess(cmi,_configData);
                    }
                }
            }
            return (int)ReturnCodes.Success;
        }

        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return (int)ReturnCodes.Success;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return (int)ReturnCodes.Success;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            // Only body columns, whose addresses start with "B", trigger formula recalculation; if
            // no row is found for the control, nothing is recalculated.
            if (columnData.Address.StartsWith("B"))
            {
                TransBodyFeaturesData body = _dh.GetTransBodyFeaturesData(columnData.Address, _configData);
                TransDynamicData drow = _dh.GetRowDataByControls(sender);
                if (drow != null)
                {
                   LandevelTransHelper th = new LandevelTransHelper();
                    th.FormulaCalculation(drow, body.bodyColsList.ToArray());
                }
            }
            return (int)ReturnCodes.Success;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return (int)ReturnCodes.Success;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return (int)ReturnCodes.Success;
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            return (int)ReturnCodes.Success;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return (int)ReturnCodes.Success;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // Row edit completion is handled entirely by the designer helper with this dialog's
            // body data.
            _dh.RowEditEndingProcess(dg, e, bfd);
            return (int)ReturnCodes.Success;
        }

        public void Dispose()
        {

        }
    }
}

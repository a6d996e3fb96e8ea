/*
 * Handles mouse, key, text-input, load and context-menu events for the body grid of the sales
 * order screen and for the not-mapped lists on the import tab. Body row edits work on the list
 * that GetTransactionList returns: the grid's ItemsSource is set to null, the list is changed in
 * place, and the same list is then bound again. IntC is shared by the row-adding handlers, and
 * each new blank row gets the next TId from it. The product, product-alias, sales-account and unit
 * combo boxes get their query parameters from GetUpdatedProcParameter. They store those parameters
 * in Tag and fill their items from stored procedures, using the current transaction's Property1
 * where a handler needs it.
 */
#region NameSpaces
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Office.Interop.Excel;
using System.Collections.ObjectModel;
#endregion
using System.Dynamic;
using Newtonsoft.Json;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesOrdersUC.xaml
    /// </summary>
    public partial class SalesOrdersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Clears any cell-level selection and then adds the grid's current item as a selected
        /// item, so a click selects the whole row. Nothing is added when the current item is not a
        /// SalesInvoicesBodyData.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CustomDataGrid myDataGrid = ((ucBottom.gridReport).DataGrid as CustomDataGrid);
            if (myDataGrid != null)
            {
                myDataGrid.SelectedCells.Clear();
                var myDataRecord = myDataGrid.CurrentItem as SalesInvoicesBodyData;
                if (myDataRecord != null)
                {
                    myDataGrid.SelectedItems.Add(myDataRecord);
                }
            }
        }
        #region Context Menu
        /// <summary>
        /// On the first tab, the row selected in the report grid is used first, and the current
        /// body row is used only when the report grid has no selection.
        /// GetTransactionForDeleteOption fills _singleTransaction and may return a window, which is
        /// shown modally only when one was produced. The second tab deletes from the import lists
        /// instead.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (tabCustomControl.SelectedIndex == 0)
            {
                CustomWindow cRdcWindow = null;
                if (ucBottom.gridReport.DataGrid.SelectedItem != null)
                {
                    GetTransactionForDeleteOption(ucBottom.gridReport.DataGrid.SelectedItem as SalesInvoicesBodyData, out _singleTransaction, out cRdcWindow);
                }
                else
                {
                    GetTransactionForDeleteOption(gridBody.CurrentItem as SalesInvoicesBodyData, out _singleTransaction, out cRdcWindow);
                }
                if (cRdcWindow != null)
                {
                    cRdcWindow.ShowDialog();
                }
            }
            else if (tabCustomControl.SelectedIndex == 1)
            {
                if (rdcImportData.gridReport.dataGrid.SelectedItem != null)
                {
                    var NotMappedList = (rdcImportData.gridReport.dataGrid.SelectedItem as SalesOrdersNotMappedList);
                    // The grid is detached before the list is changed in place and then rebound,
                    // so it redraws from the edited list.
                    rdcImportData.gridReport.dataGrid.ItemsSource = null;
                    // Only unmapped rows are removed: those whose product Id is 0 and whose
                    // description equals the selected not-mapped text.
                    GetTransactionList().RemoveAll(x => x.Product.Id == 0 & x.Product.Description == NotMappedList.NotMappedItem);
                    rdcImportData.gridReport.dataGrid.ItemsSource = GetTransactionList();
                    ObservableCollection<SalesOrdersNotMappedList> TempList = new ObservableCollection<SalesOrdersNotMappedList>();
                    // Rebuilds the not-mapped list without the selected entry. Every entry with
                    // the same NotMappedItem text is dropped, so duplicates go too.
                    foreach (SalesOrdersNotMappedList item in rdcImportData.gridReport.NotDesiredQualityGrids.Columns.GridReport.dataGrid.ItemsSource)
                    {
                        if (item.NotMappedItem != NotMappedList.NotMappedItem)
                        {
                            TempList.Add(item);
                        }
                    }
                    rdcImportData.gridReport.NotDesiredQualityGrids.Columns.GridReport.dataGrid.ItemsSource = TempList;
                    // After either delete on the import tab, the enclosing window is closed with
                    // DialogResult false.
                    ucEmbeddedImportGrid.FindParent<CustomWindow>().DialogResult = false;
                    ucEmbeddedImportGrid.FindParent<CustomWindow>().Close();
                }
                else if (rdcImportData.gridReport.NotDesiredQualityGrids.Columns.GridReport.dataGrid.SelectedItem != null)
                {
                    var NotMappedList = (rdcImportData.gridReport.NotDesiredQualityGrids.Columns.GridReport.dataGrid.SelectedItem as SalesOrdersNotMappedList);
                    // The source is captured before ItemsSource is cleared on the next line,
                    // because the loop below reads from it.
                    var NotMappedSource = rdcImportData.gridReport.NotDesiredQualityGrids.Columns.GridReport.dataGrid.ItemsSource;
                    rdcImportData.gridReport.NotDesiredQualityGrids.Columns.GridReport.dataGrid.ItemsSource = null;
                    ObservableCollection<SalesOrdersNotMappedList> TempList = new ObservableCollection<SalesOrdersNotMappedList>();
                    foreach (SalesOrdersNotMappedList item in NotMappedSource)
                    {
                        if (item.NotMappedItem != NotMappedList.NotMappedItem)
                        {
                            TempList.Add(item);
                        }
                    }
                    rdcImportData.gridReport.NotDesiredQualityGrids.Columns.GridReport.dataGrid.ItemsSource = TempList;
                    ucEmbeddedImportGrid.FindParent<CustomWindow>().DialogResult = false;
                    ucEmbeddedImportGrid.FindParent<CustomWindow>().Close();
                }
            }

        }
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            // The current row is read before the source is reset, so it can still be reselected
            // afterwards.
            var currentRow = gridBody.CurrentItem;
            var myGrid = (gridBody as CustomDataGrid);
            if (myGrid != null)
            {
                myGrid.ItemsSource = null;
                var myList = GetTransactionList();
                var currentTran = (currentRow as SalesInvoicesBodyData);
                // IntC is incremented first so that the new row gets an unused TId. IndexOf
                // returns -1 when there is no current row, so the new row goes in at index 0. For
                // example, a current row at index 3 puts the new row at index 4.
                IntC++;
                myList.Insert(myList.IndexOf(currentTran) + 1, new SalesInvoicesBodyData { TId = IntC });
                myGrid.ItemsSource = myList;
                // Resetting ItemsSource regenerates the row containers, so the cached quantity
                // text box would point to a discarded cell.
                CurrentQtyTextBox = null;
                gridBody.SelectedItem = currentRow;
            }
        }
        private void miDeleteInValidRows_Click(object sender, RoutedEventArgs e)
        {
            var myGrid = (gridBody as CustomDataGrid);
            if (myGrid != null)
            {
                myGrid.ItemsSource = null;
                var myList = GetTransactionList();
                // Drops every row with no valid product (Id 0 or below) or with a quantity of 0 or
                // below. It then always appends one blank row with a fresh TId, so the grid keeps
                // a row for entry even when every row was removed.
                myList.RemoveAll(x => x.Product.Id <= 0 || x.Qty <= 0);
                myList.Add(new SalesInvoicesBodyData { TId = ++IntC });
                myGrid.ItemsSource = myList;
                CurrentQtyTextBox = null;
            }
        }
        #endregion
        #region Product
        #region Page Load
        //Seting ComboBox for Product
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            // When the combo box loads, the item query is filtered by the transaction's Property1
            // as UnitId, and IncludeReportHeader is applied. The combo box named "combo" in the
            // same cell is handed to the loader, and the control shows ProductAlias. Nothing
            // happens when GetUpdatedProcParameter returns null.
            ComboBox myComboBox = sender as ComboBox;
            CustomProcedureParameter procParameter = myComboBox.GetUpdatedProcParameter();
            if (procParameter != null)
            {
                SalesInvoice _singleTransaction1 = GetTransaction();
                procParameter.Add("UnitId", _singleTransaction1.Property1);
                myComboBox.Tag = procParameter;
                procParameter.IncludeReportHeader();
                var product = myComboBox.FindParent<DataGridCell>().FindChild<ComboBox>("combo");
                myComboBox.LoadBySqlOrSpNameComboMultipleField(product, "spGetProductMultipleField", procParameter, _tranInfo.CmbResizeInAccount);
                var myTemplate = (DataTemplate)new CustomDataTemplate(new List<string> { "stkInt", _tranTypeProd }, new List<string> { null, null }).StockAlias;
                myComboBox.SetField(FieldName: "ProductAlias", myTemplateColumnWidth: 250, myTemplate: myTemplate);
            }
        }
        #endregion
        #region Text Changing
        //TextInput Event for Product
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox myComboBox = sender as ComboBox;
            CustomProcedureParameter procParameter = myComboBox.GetUpdatedProcParameter();
            if (procParameter != null)
            {
                // While the user types, UnitId is sent as 0 rather than Property1, and
                // IncludeReportHeader is not applied. The displayed field switches to StockAlias.
                procParameter.Add("UnitId", 0);
                myComboBox.Tag = procParameter;
                var product = myComboBox.FindParent<DataGridCell>().FindChild<ComboBox>("combo");
                myComboBox.HandleTextInputBySqlOrSpNameComboMultipleField(product, "spGetProductMultipleField", procParameter, _tranInfo.CmbResizeInAccount);
                var myTemplate = (DataTemplate)new CustomDataTemplate(new List<string> { "stkInt" }, new List<string> { null }).StockName;
                myComboBox.SetField(FieldName: "StockAlias", myTemplateColumnWidth: 250, myTemplate: myTemplate);
            }
        }
        //TextInput Event for AccountAlias
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox myComboBox = sender as ComboBox;
            CustomProcedureParameter procParameter = myComboBox.GetUpdatedProcParameter();
            if (procParameter != null)
            {
                // This alias combo uses the same procedure and UnitId 0 as the product combo, but
                // it displays ProductAlias while the user types.
                procParameter.Add("UnitId", 0);
                myComboBox.Tag = procParameter;
                var Account = myComboBox.FindParent<DataGridCell>().FindChild<ComboBox>("combo");
                myComboBox.HandleTextInputBySqlOrSpNameComboMultipleField(Account, "spGetProductMultipleField", procParameter, _tranInfo.CmbResizeInAccount);
                var myTemplate = (DataTemplate)new CustomDataTemplate(new List<string> { "stkInt" }, new List<string> { null }).StockAlias;
                myComboBox.SetField(FieldName: "ProductAlias", myTemplateColumnWidth: 250, myTemplate: myTemplate);
            }
        }
        #endregion
        #region Selection Changing
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox myComboBox = sender as ComboBox;
            CustomProcedureParameter procParameter = myComboBox.GetUpdatedProcParameter();
            if (procParameter != null)
            {
                // Mirrors comboProduct_Loaded: it filters by Property1 and includes the report
                // header, but it shows StockAlias with the StockName template.
                SalesInvoice _singleTransaction1 = GetTransaction();
                procParameter.Add("UnitId", _singleTransaction1.Property1);
                myComboBox.Tag = procParameter;
                procParameter.IncludeReportHeader();
                var product = myComboBox.FindParent<DataGridCell>().FindChild<ComboBox>("combo");
                myComboBox.LoadBySqlOrSpNameComboMultipleField(product, "spGetProductMultipleField", procParameter, _tranInfo.CmbResizeInAccount);
                var myTemplate = (DataTemplate)new CustomDataTemplate(new List<string> { "stkInt" }, new List<string> { null }).StockName;
                myComboBox.SetField(FieldName: "StockAlias", myTemplateColumnWidth: 250, myTemplate: myTemplate);
            }
        }
        #endregion
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Navigation on Enter happens here on key-up, because comboProduct_KeyDown marks the
            // Enter key-down as handled. The grid's current item is stepped back and edit mode is
            // restarted, the drop-down is closed, and focus moves to the quantity text box.
            if (e.Key == Key.Enter)
            {
                gridBody.MoveCurrentToPrevious();
                gridBody.BeginEdit();
                CurrentProductComboBox.IsDropDownOpen = false;
                HandleMoveToNextCell(e, gridBody, null, CurrentQtyTextBox);
            }
        }
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                return;
            }
        }
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Up key is taken over to move focus back to the delivery date picker instead of
            // changing the combo selection.
            if (e.Key == Key.Up)
            {
                gridBody.MoveCurrentToPrevious();
                gridBody.BeginEdit();
                HandleMoveToPreviousCell(e, gridBody, null, dpDeliveryDate);
            }
        }
        #region Account Sales
        #region Page Load
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox myComboBox = sender as ComboBox;
            CustomProcedureParameter procParameter = myComboBox.GetUpdatedProcParameter();
            if (procParameter != null)
            {
                SalesInvoice _singleTransaction1 = GetTransaction();
                // When Property1 equals BDTaka, TaxTemplate gets the default tax template and
                // TaxTemplateIntl gets VatRetailTemplate. Otherwise the two values are swapped.
                bool checkBDTaka = _singleTransaction1.Property1 == BDTaka;
                procParameter.Add("TaxTemplate", checkBDTaka ? _tranInfo.DefaultTaxTemplate : VatRetailTemplate);
                procParameter.Add("TaxTemplateIntl", !checkBDTaka ? _tranInfo.DefaultTaxTemplate : VatRetailTemplate);
                // The account type comes from GetSalesAccountConfig. The text-input handler below
                // sends the same four parameters, so typed searches match the loaded list.
                procParameter.Add("Type", GetSalesAccountConfig());
                procParameter.Add("Multiplier", -1);
                myComboBox.Tag = procParameter;
                procParameter.IncludeReportHeader();
                myComboBox.LoadBySqlOrSpNameMultipleField("spGetAllAccountInMultipleField", procParameter, _tranInfo.CmbResizeInAccount);
                CustomDataTemplate.AccountField.FieldSetting(myComboBox);
            }
        }
        #endregion
        #region Text Changing
        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox myComboBox = sender as ComboBox;
            CustomProcedureParameter procParameter = myComboBox.GetUpdatedProcParameter();
            if (procParameter != null)
            {
                SalesInvoice _singleTransaction1 = GetTransaction();
                bool checkBDTaka = _singleTransaction1.Property1 == BDTaka;
                procParameter.Add("TaxTemplate", checkBDTaka ? _tranInfo.DefaultTaxTemplate : VatRetailTemplate);
                procParameter.Add("TaxTemplateIntl", !checkBDTaka ? _tranInfo.DefaultTaxTemplate : VatRetailTemplate);
                procParameter.Add("Type", GetSalesAccountConfig());
                procParameter.Add("Multiplier", -1);
                myComboBox.Tag = procParameter;
                // Unlike the Loaded handler, this one does not apply IncludeReportHeader before
                // querying.
                myComboBox.HandleTextInputBySqlOrSpNameMultipleField("spGetAllAccountInMultipleField", procParameter, _tranInfo.CmbResizeInAccount);
                CustomDataTemplate.AccountField.FieldSetting(myComboBox);
            }
        }
        #endregion
        #endregion
        #region Unit
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox myComboBox = sender as ComboBox;
            CustomProcedureParameter procParameter = myComboBox.GetUpdatedProcParameter();
            if (procParameter != null)
            {
                // The unit list is loaded with the parameters unchanged, and unit names are shown
                // at a narrower width of 80.
                myComboBox.LoadBySqlOrSpName("spGetUnitCmb", procParameter);
                var myTemplate = (DataTemplate)new CustomDataTemplate(null, null).UnitName;
                myComboBox.SetField(FieldName: "UnitName", myTemplateColumnWidth: 80, myTemplate: myTemplate);
            }

        }
        #endregion
        #endregion
    }
}

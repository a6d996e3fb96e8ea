/*
 * Lets a user pick a module, sub-module and transaction, then a dependency column, and stores that
 * pairing as a row in the LandevelAssignDependencyColumns table. Selections are read from the
 * shared _headerData object, which is the header panel's DataContext, and each combo's selection
 * reloads the list of the next combo down the chain. Save first checks both fields, then queries
 * for an existing pairing, and only then builds and runs an insert. Get opens a report window; a
 * returned row fills EntityId and Column and swaps the Save button for Update, which rewrites the
 * row with that EntityId, and Clear swaps the buttons back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using System.Linq;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for LandevelAssignDependencyColumnUC.xaml
    /// </summary>
    public partial class LandevelAssignDependencyColumnUC : UserControl
    {
        #region Variables

        /// <summary>
        /// Holds the current Module, SubModule, Transaction, Column and EntityId; because the
        /// header panel is bound to it, setting these members to null is how the form is reset.
        /// </summary>
        private UserAssigningColumnsData _headerData;

        private List<MstType> modulesList = null;

        private List<MstType> subModuleslist = null;

        private UserTransHelper _th = null;

        /// <summary>
        /// Transactions offered in the transaction combo, reloaded whenever the sub-module changes.
        /// </summary>
        private List<LandevelMenuItemData> ColumnNameList = null;       

        /// <summary>
        /// Dependency column choices, loaded once in the constructor; Get looks up the report row's
        /// DependingColumn name in this list.
        /// </summary>
        private List<FToolMstData> pendingTypesList = null;

        #endregion

        #region Contructor
        /// <summary>
        /// Initializes a new instance of the LandevelAssignDependencyColumnUC class.
        /// </summary>
        public LandevelAssignDependencyColumnUC()
        {
            InitializeComponent();
            _headerData = new UserAssigningColumnsData();
            _th = new UserTransHelper();
            wpheader.DataContext = _headerData;
            // The column list is fetched for the DependencyColumns master type, with the enum
            // converted to its integer id.
            pendingTypesList = _th.GetFToolMstList(Convert.ToInt32(FToolMstTypes.DependencyColumns));
            comboColumn.ItemsSource = pendingTypesList;            
            modulesList = _th.GetModulesList();  
            comboModule.ItemsSource = modulesList;
        }
        #endregion

        #region Save

        /// <summary>
        /// Saves only when both fields are set and the pairing is not already stored; a duplicate
        /// shows an error and moves focus back to the column combo.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                if (DependencyColumnValidation())
                {
                    SavingProcess();
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Depending column alrady exists. Please select another depending column.").ShowDialog();
                    comboColumn.Focus();
                }
            }
        }        

        /// <summary>
        /// Treats an empty result string from ExecuteQueryFromDB as success; on success only the
        /// column is cleared, so the same transaction stays selected and can be given another
        /// column.
        /// </summary>
        private void SavingProcess()
        {
            string query = AssignDependencyColumnQueryProcess();
            string executeResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
            if (string.IsNullOrEmpty(executeResult))
            {
                new CustomMessageBox(MessageType.Error, "Assign dependency column saved successfully.").ShowDialog();
                Clear();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please check details.").ShowDialog();
            }
        }

        private string AssignDependencyColumnQueryProcess()
        {
            PrepareQueryHelper query;
            Dictionary<string, object> valuesDictionary = new Dictionary<string, object>();
            // Only these two values are written; EntityId is not supplied by the insert.
            valuesDictionary.Add("MenuItemId", _headerData.Transaction.MenuItemId);
            valuesDictionary.Add("ColumnId", _headerData.Column.Id);            
            return query.PrepareInsertQuery(Helpers.FTables.LandevelAssignDependencyColumns.ToString(), valuesDictionary);
        }

        /// <summary>
        /// Checks the transaction first and then the column, reporting only the first one missing;
        /// an Id or MenuItemId of 0 counts as not selected.
        /// </summary>
        private bool FieldsValidation()
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                if (_headerData.Column != null && _headerData.Column.Id > 0)
                {
                    return true;
                }
                else
                    new CustomMessageBox(MessageType.Error, "Please Select  Column.").ShowDialog();
            }
            else
                new CustomMessageBox(MessageType.Error, "Please Select Transaction.").ShowDialog();
            return false;
        }

        private bool DependencyColumnValidation()
        {
            // The query returns 1 when a row with this MenuItemId and ColumnId exists and 0
            // otherwise; MenuItemId is compared as a quoted string, while ColumnId is compared as
            // a number.
            string query = "if exists (Select * from dbo." + FTables.LandevelAssignDependencyColumns.ToString() + " Where MenuItemId='" + _headerData.Transaction.MenuItemId.ToString() +
                                "'  and ColumnId = " + _headerData.Column.Id.ToString() + ") select 1 else select 0";
            string queryResult = new GetDataBaseResultHelper().GetResultFromDB(query);
            // Saving is allowed only on a result of exactly "0" or on a null or empty result; "1"
            // or any other text blocks it. For example, MenuItemId 12 with ColumnId 5 already
            // stored yields "1", so the method returns false.
            if (!string.IsNullOrEmpty(queryResult))
            {
                if (queryResult.Equals("0")) return true;
            }
            else
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Clear

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Resets the whole selection chain first, then the shared Clear resets the column and
            // the buttons.
            _headerData.Module = null;
            _headerData.SubModule = null;
            _headerData.Transaction = null; 
            Clear();
        }

        private void Clear()
        {
            _headerData.Column = null;
            // Re-enables the transaction combo and shows Save in place of Update, leaving the edit
            // mode that Get sets up.
            comboTransactions.IsEnabled = true;
            btnSave.Visibility = Visibility.Visible;
            btnUpdate.Visibility = Visibility.Collapsed;            
        }
        #endregion

        #region Get

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            // Get needs a transaction because the report is built for that transaction's
            // MenuItemId.
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                GetLandevelDependencyColumnViewData();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please Select Transaction.").ShowDialog();
                comboTransactions.Focus();
            }
        }

        #region GetOperation

        private void GetLandevelDependencyColumnViewData()
        {
            LandevelAssignDependencyColumnReportUC report = new LandevelAssignDependencyColumnReportUC(_headerData.Transaction.MenuItemId);
            CustomWindow cwSearch = new CustomWindow(report, "", "Close", "Dependency Column's Report");
            cwSearch.Width = 600;
            cwSearch.Height = 400;
            report.cwin = cwSearch;
            cwSearch.ShowDialog();
            // After the modal window closes, a non-null rowData supplies the EntityId that Update
            // targets, and its DependingColumn text is matched against pendingTypesList by exact
            // Name.
            if (report.rowData != null)
            {
                if (report.rowData["EntityId"] != null)
                    _headerData.EntityId = Convert.ToInt32(report.rowData["EntityId"]);                
                var data = pendingTypesList.Where(x => x.Name.Equals(report.rowData["DependingColumn"].ToString())).ToList();
                // If no name matches, Column keeps its previous value, but the form still switches
                // to update mode.
                if (data != null && data.Count() > 0)
                {
                    _headerData.Column = data[0];
                }

                btnSave.Visibility = Visibility.Collapsed;
                btnUpdate.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #endregion

        #region SelectionChange

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A module with Id above zero loads its sub-modules plus an extra "Other Tabs" entry
            // with Id 0; otherwise the sub-module and its list are cleared.
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _th.GetSubModulesList(_headerData.Module);
                MstType otherTabsSubModule = new MstType(0, "Other Tabs");
                subModuleslist.Add(otherTabsSubModule);
                comboSubModule.ItemsSource = subModuleslist;
            }
            else
            {
                _headerData.SubModule = null;
                comboSubModule.ItemsSource = null;
            }
        }

        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Id 0 is the "Other Tabs" entry added above, which takes its transactions from
            // GetOtherTabsList instead of the sub-module's menu items; a null sub-module clears
            // the transaction and its list.
            if (_headerData.SubModule != null && _headerData.SubModule.Id > 0)
            {
                ColumnNameList = _th.GetMenuItemNameList(_headerData.SubModule.Id);
                comboTransactions.ItemsSource = ColumnNameList;
            }
            else if (_headerData.SubModule != null && _headerData.SubModule.Id == 0)
            {
                ColumnNameList = new GetMstListHelper().GetOtherTabsList();
                comboTransactions.ItemsSource = ColumnNameList;
            }
            else
            {
                _headerData.Transaction = null;
                comboTransactions.ItemsSource = null;
            }
        }

        private void comboTransactions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #endregion

        #region Update

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Update reuses the field check but skips the duplicate check that Save runs.
            if (FieldsValidation())
            {
                UpdateProcess();
            }
        }

        private void UpdateProcess()
        {
            PrepareQueryHelper query;
            Dictionary<string, object> valuesDictionary = new Dictionary<string, object>();
            valuesDictionary.Add("MenuItemId", _headerData.Transaction.MenuItemId);
            valuesDictionary.Add("ColumnId", _headerData.Column.Id);
            // The row to rewrite is chosen by the EntityId taken from the report row in Get; it
            // stays 0 unless Get has set it.
            string whereCondition = " Where EntityId = " + _headerData.EntityId.ToString();
            string executionQuery = query.PrepareUpdateQuery(Helpers.FTables.LandevelAssignDependencyColumns.ToString(), valuesDictionary, whereCondition);
            string executeResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(executionQuery);
            // An empty result again means success, and Clear then puts the form back into Save
            // mode.
            if (string.IsNullOrEmpty(executeResult))
            {
                new CustomMessageBox(MessageType.Error, "Assign Dependency Column Updated Successfully.").ShowDialog();
                Clear();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please Check Details.").ShowDialog();
            }
        }
        #endregion

    }
}

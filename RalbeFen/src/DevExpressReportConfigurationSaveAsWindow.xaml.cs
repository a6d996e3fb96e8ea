/*
 * Lets a user choose group-by key and value columns from a report's column list and build a list
 * of filter conditions. The constructor turns each passed column into one row of the group-by
 * grid, fills the condition grid's column and criteria drop-downs, and wraps itself in a
 * CustomWindow with OK and Cancel buttons. The condition grid gains a blank row each time an edit
 * ends while its last row has column, criteria and value filled. When OK is clicked, the columns
 * of rows whose Key or Values is 1 are gathered into keysList and valuesList.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    public partial class DevExpressReportConfigurationSaveAsWindow
    {
        #region Variable
        public CustomWindow cwin;
        private ReportConfigGroupByValuesData _data;
        private List<ReportConfigGroupByValuesData> _dataSource;
        public ObservableCollection<ReportConfigConditionsData> _conditionsDataSource;
        public List<string> checkedList;
        /// <summary>
        /// Filled by btnOk_Click with the BindingMember of each group-by row whose Key is 1;
        /// valuesList likewise for Values equal to 1.
        /// </summary>
        public List<string> keysList;
        public List<string> valuesList;
        #endregion

        #region Variable Object
        private MSGHelper msh = new MSGHelper();
        #endregion

        #region Constructor
        public DevExpressReportConfigurationSaveAsWindow(LandevelMenuItemData report, ObservableCollection<DevExpReportConfigurationData> columnsList)
        {
            InitializeComponent();
            _data = new ReportConfigGroupByValuesData();
            keysList = new List<string>();
            valuesList = new List<string>();
            _dataSource = new List<ReportConfigGroupByValuesData>();
            _conditionsDataSource = new ObservableCollection<ReportConfigConditionsData>();
            // Seeds one empty condition row so the user has a row to edit; CanAddNewRow reads the
            // last item and needs at least one.
            _conditionsDataSource.Add(new ReportConfigConditionsData());
            txtPosition.Text = report.MenuItemName;
            // One group-by row per passed column, in the same order; this replaces the empty list
            // created above.
            _dataSource = GetGroupByValuesData(columnsList);
            dgBody.ItemsSource = _dataSource;
            dgConditionBody.ItemsSource = _conditionsDataSource;
            // The condition column drop-down offers every passed column's BindingMember.
            dgcomboBindingName.ItemsSource = GetConditiosDataList(columnsList);
            dgcomboCriteria.ItemsSource = GetCriteriaList();

            dgBody.LoadingRow += dgBody_LoadingRow;
            dgConditionBody.LoadingRow += dgConditionBody_LoadingRow;
            dgConditionBody.RowEditEnding += dgConditionBody_RowEditEnding;
            checkedList = new List<string>();
            // The window hosts this control, and its OK click is routed to btnOk_Click.
            cwin = new CustomWindow(this, "OK", "Cancel", "New Report Generation") { Width = 650, Height = 600 };
            cwin.btnOk.Click += btnOk_Click;
           
        }
        #endregion

        #region Events
        private void dgConditionBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Only the last row decides, whichever row was edited: with rows [complete, blank],
            // finishing an edit adds nothing because the last row is blank.
            if (CanAddNewRow())
            {
                _conditionsDataSource.Add(new ReportConfigConditionsData());
            }
        }

        private bool CanAddNewRow()
        {
            // All three of BindingMember, Criteria and Value must be non-empty strings for a new
            // row to be added.
            var record = _conditionsDataSource[_conditionsDataSource.Count - 1];
            if (!string.IsNullOrEmpty(record.BindingMember) && !string.IsNullOrEmpty(record.Criteria) && !string.IsNullOrEmpty(record.Value))
            {
                return true;
            }
            else
                return false;
        }

        private void dgConditionBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
           // Collects nothing unless the hosting window reports that OK was clicked.
           if (cwin.OKClicked)
            {
                foreach (var d in _dataSource)
                {
                    // Key and Values are checked separately, so one column can end up in both
                    // lists.
                    if (d.Key == 1)
                    {
                        keysList.Add(d.BindingMember);
                    }
                    if (d.Values == 1)
                    {
                        valuesList.Add(d.BindingMember);
                    }
                }
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The criteria are fixed text, offered in the drop-down in this order.
        /// </summary>
        private List<string> GetCriteriaList()
        {
            var list = new List<string>();
            list.Add("Contains");
            list.Add("Starts with");
            list.Add("Ends with");
            list.Add("Greater than");
            list.Add("Smaller than");
            list.Add("Equals to");
            list.Add("Not equals to");
            list.Add("Between");
            list.Add("Not between");
            list.Add("Doesn't contains");
            return list;
        }
        private List<ReportConfigGroupByValuesData> GetGroupByValuesData(ObservableCollection<DevExpReportConfigurationData> columnsList)
        {
            List<ReportConfigGroupByValuesData> list = new List<ReportConfigGroupByValuesData>();
            foreach (var c in columnsList)
            {
                ReportConfigGroupByValuesData data = new ReportConfigGroupByValuesData();
                data.ColumnName = c.ColumnName;
                data.BindingMember = c.BindingMember;
                // The comparison is exact and case-sensitive: only DataType "Rate", "Amount" or
                // "Qty" marks a column numeric.
                if (c.DataType.Equals("Rate") || c.DataType.Equals("Amount") || c.DataType.Equals("Qty"))
                {
                    data.isNumericColumn = true;
                }
                list.Add(data);
            }
            return list;
        }
        private List<string> GetConditiosDataList(ObservableCollection<DevExpReportConfigurationData> columnsList)
        {
            List<string> list = new List<string>();
            foreach (var c in columnsList)
            {
                list.Add(c.BindingMember);
            }
            return list;
        }

        #endregion

        #region DataGrid Events
        /// <summary>
        /// Disables a row's Values checkbox unless its column is numeric, so only Rate, Amount or
        /// Qty columns can be picked as values.
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chbxValues = (sender as CheckBox);
            ReportConfigGroupByValuesData data = chbxValues.DataContext as ReportConfigGroupByValuesData;
            if (data != null)
            {
                if (!data.isNumericColumn)
                {
                    (sender as CheckBox).IsEnabled = false;
                }
            }
        }

        #region Delete Row
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // Removes the condition row under the current cell, but only after the user answers
            // Yes.
            if (dgConditionBody.CurrentCell != null && _conditionsDataSource.Count > 0)
            {
                ReportConfigConditionsData selectedCondition = (dgConditionBody.CurrentCell.Item as ReportConfigConditionsData);
                if (msh.MessageBox(MessageType.YesNo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _conditionsDataSource.Remove(selectedCondition);
                    // Renumbers the headers of the rows that remain after the removal.
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgConditionBody, _conditionsDataSource.Count);
                    msh.MessageBox(MessageType.OK, "Row deleted successfully.");
                }
            }
            // Runs whether or not a row was deleted.
            dgConditionBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        #endregion
        #endregion
    }
}

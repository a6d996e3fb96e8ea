/*
 * Builds a dialog for setting up a new report from a set of column descriptions. One grid lists
 * each column so it can be flagged as a key or a value, and a second grid holds filter conditions,
 * each made of a column binding member, a criterion and a value. The constructor fills both grids,
 * wires the row-numbering and row-edit handlers, and hosts the control in a CustomWindow whose OK
 * button triggers collection. The condition grid starts with one blank row and gains another only
 * after its last row has all three parts filled. When OK is confirmed, the binding members of
 * flagged columns are appended to the public keysList and valuesList.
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
    public partial class ReportConfigurationSaveAsWindow : UserControl
    {
        /// <summary>
        /// Window hosting this control; its btnOk click is handled here, and its OKClicked flag
        /// decides whether the lists are filled.
        /// </summary>
        public CustomWindow cwin;
        ReportConfigGroupByValuesData _data = new ReportConfigGroupByValuesData();
        /// <summary>
        /// Filled by btnOk_Click with the BindingMember of each column whose Key equals 1;
        /// valuesList is filled the same way for columns whose Values equals 1.
        /// </summary>
        public List<string> keysList = new List<string>();
        public List<string> valuesList = new List<string>();
        MSGHelper msh = new MSGHelper();
        List<ReportConfigGroupByValuesData> _dataSource = new List<ReportConfigGroupByValuesData>();
        /// <summary>
        /// Rows of the condition grid; the constructor seeds it with one empty entry, so
        /// CanAddNewRow has a last row to inspect.
        /// </summary>
        public ObservableCollection<ReportConfigConditionsData> _conditionsDataSource = new ObservableCollection<ReportConfigConditionsData>();
        public List<string> checkedList;

        public ReportConfigurationSaveAsWindow(LandevelMenuItemData report,
                                          ObservableCollection<ReportConfigurationData> columnsList)
        {
            InitializeComponent();
            _conditionsDataSource.Add(new ReportConfigConditionsData());
            txtPosition.Text = report.MenuItemName;

            // Group-by rows are built once from columnsList, and btnOk_Click reads this same list
            // back, so flags set in the grid reach keysList and valuesList through these objects.
            _dataSource = GetGroupByValuesData(columnsList);
            dgBody.ItemsSource = _dataSource;
            dgConditionBody.ItemsSource = _conditionsDataSource;

            // Condition column choices are the binding members, in the same order as columnsList.
            dgcomboBindingName.ItemsSource = GetConditiosDataList(columnsList);
            dgcomboCriteria.ItemsSource = GetCriteriaList();
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgConditionBody.LoadingRow += dgConditionBody_LoadingRow;
            dgConditionBody.RowEditEnding += dgConditionBody_RowEditEnding;
            checkedList = new List<string>();
            cwin = new CustomWindow(this, "OK", "Cancel", "New Report Generation");
            cwin.Width = 650;
            cwin.Height = 600;
            cwin.btnOk.Click += btnOk_Click;
        }

        /// <summary>
        /// When a condition row edit ends, appends one blank row only if the last row is complete,
        /// so the grid grows one row at a time; the check looks at the last row, whichever row was
        /// edited.
        /// </summary>
        private void dgConditionBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                _conditionsDataSource.Add(new ReportConfigConditionsData());
            }
        }

        /// <summary>
        /// True only when BindingMember, Criteria and Value of the last condition row are all
        /// non-null and non-empty; for example, a row with a criterion but an empty Value yields
        /// false.
        /// </summary>
        private bool CanAddNewRow()
        {
            ReportConfigConditionsData lastraw = _conditionsDataSource[_conditionsDataSource.Count - 1];
            if (!string.IsNullOrEmpty(lastraw.BindingMember) && !string.IsNullOrEmpty(lastraw.Criteria) && !string.IsNullOrEmpty(lastraw.Value))
            {
                return true;
            }
            else
                return false;
        }

        private void dgConditionBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions, so the row at index 0 gets "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The lists are filled only when the window reports OK; each call appends, and a
            // column can land in both lists if both flags are 1.
            if (cwin.OKClicked)
            {
                foreach (var item in _dataSource)
                {
                    if (item.Key == 1)
                    {
                        keysList.Add(item.BindingMember);
                    }
                    if (item.Values == 1)
                    {
                        valuesList.Add(item.BindingMember);
                    }
                }
            }


        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }

        private List<string> GetCriteriaList()
        {
            List<string> _criteriaList = new List<string>();
            _criteriaList.Add("Contains");
            _criteriaList.Add("Starts with");
            _criteriaList.Add("Ends with");
            _criteriaList.Add("Greater than");
            _criteriaList.Add("Smaller than");
            _criteriaList.Add("Equals to");
            _criteriaList.Add("Not equals to");
            _criteriaList.Add("Between");
            _criteriaList.Add("Not between");
            _criteriaList.Add("Doesn't contains");

            return _criteriaList;
        }

        private List<ReportConfigGroupByValuesData> GetGroupByValuesData(ObservableCollection<ReportConfigurationData> columnsList)
        {
            List<ReportConfigGroupByValuesData> temporaryList = new List<ReportConfigGroupByValuesData>();
            foreach (ReportConfigurationData item in columnsList)
            {
                ReportConfigGroupByValuesData _model = new ReportConfigGroupByValuesData();
                _model.ColumnName = item.ColumnName;
                _model.BindingMember = item.BindingMember;
                // Only the data types Rate, Amount and Qty mark a column as numeric; any other
                // value leaves isNumericColumn at its default.
                if (item.DataType.Equals("Rate") || item.DataType.Equals("Amount") || item.DataType.Equals("Qty"))
                {
                    _model.isNumericColumn = true;
                }
                temporaryList.Add(_model);
            }
            return temporaryList;
        }

        private List<string> GetConditiosDataList(ObservableCollection<ReportConfigurationData> columnsList)
        {
            List<string> conditionDataList = new List<string>();
            foreach (ReportConfigurationData item in columnsList)
            {
                conditionDataList.Add(item.BindingMember);

            }
            return conditionDataList;
        }

        /// <summary>
        /// Disables the Values checkbox in each row whose column is not numeric, so only Rate,
        /// Amount or Qty columns can be chosen as values; a DataContext of another type is left
        /// alone.
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            ReportConfigGroupByValuesData _data = box.DataContext as ReportConfigGroupByValuesData;
            if (_data != null)
            {
                if (!_data.isNumericColumn)
                {
                    (sender as CheckBox).IsEnabled = false;

                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the item under the condition grid's current cell and
        /// renumbers the row headers using the remaining count.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_conditionsDataSource.Count > 0)
            {
                ReportConfigConditionsData _Data = dgConditionBody.CurrentCell.Item as ReportConfigConditionsData;
                if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                {
                    _conditionsDataSource.Remove(_Data);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion((DataGrid)dgConditionBody, _conditionsDataSource.Count);
                    msh.MessageBox(MessageType.Message, "Row deleted successfully.");
                }

            }
            // Runs whether or not a row was deleted, restoring cell-or-row-header selection on the
            // condition grid.
            dgConditionBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
    }
}

/*
 * Shows monthly incentive task rows in an editable grid bound to an observable collection, and
 * keeps a blank entry row at its end when built with a designation and branch. Picking a task type
 * in a row's combo box calls GetTaskRange, which builds an XML request, passes it with an SPName
 * value to GetResultFromDataBase and fills the row from the XML reply. AcheivedEnableProcess then
 * enables that row's achieved cell only for task type id 10. VerifyTheTaskTypeData sets error
 * labels and tooltips on rows and reports whether any remain. Deletion, row numbering and the task
 * type combo's key handling keep the entry row and headers consistent.
 */
using PrivoLia.PMSModel;
using GarlaRex;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DetailsWindow.xaml
    /// </summary>
    public partial class DetailsWindow : UserControl
    {
        //TaskType error count
        private int taskTypeerrorcount = 0;
        /// <summary>
        /// Set from the details task master type in both constructors, stamped onto incoming rows
        /// and sent as the MenuItemId attribute by GetTaskRange.
        /// </summary>
        int masterTypeId;
        /// <summary>
        /// Built with _menuItemId and _transId, both still 0 at that point, and supplies
        /// TaskTypeList to the combo boxes.
        /// </summary>
        MonthlyIncentivesViewModel _viewModel;
        private int _menuItemId = 0;
        /// <summary>
        /// Designation and branch stay 0 when the one-argument constructor is used, and are then
        /// given to new blank rows and sent as 0 in GetTaskRange.
        /// </summary>
        private long _designationId;
        private long _branchId;
        /// <summary>
        /// dch runs the range requests in GetTaskRange; msh shows the delete confirmation and
        /// result messages.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();
        ConfigurationHelper ch = new ConfigurationHelper();
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Created only by the three-argument constructor.
        /// </summary>
        public MonthlyIncentivesDetailsData _detailsData = null;
        /// <summary>
        /// Items source of the grid; because it is observable, Add and Remove show up in the grid
        /// at once.
        /// </summary>
        public ObservableCollection<MonthlyIncentivesDetailsData> _detailsDataSource = null;
        private int _transId = 0;
        /// <summary>
        /// Copies designation, branch and master type onto each supplied row, then appends one
        /// blank row built from designation and branch, so two input rows give a grid of three.
        /// RowEditEnding keeps adding entry rows after edits, and Loaded sets the achieved cells
        /// once row containers exist.
        /// </summary>
        public DetailsWindow(List<MonthlyIncentivesDetailsData> detailsList, long designationId, long branchId)
        {
            InitializeComponent();
            _viewModel = new MonthlyIncentivesViewModel(_menuItemId, _transId);
            _detailsData = new MonthlyIncentivesDetailsData();
            _detailsDataSource = new ObservableCollection<MonthlyIncentivesDetailsData>();
            masterTypeId = Convert.ToInt32(MstTypeId.PMS_Monthly_Incentive_Details_Task_Master);
            _designationId = designationId;
            _branchId = branchId;
            if (detailsList != null && detailsList.Count > 0)
            {
                foreach (MonthlyIncentivesDetailsData Data in detailsList)
                {
                    Data._designationId = designationId;
                    Data._branchId = branchId;
                    Data.masterTypeId = masterTypeId;
                    _detailsDataSource.Add(Data);
                }
            }
            // Added even when rows were supplied; this spare row is the one VerifyTheTaskTypeData
            // exempts and deletion replaces.
            _detailsDataSource.Add(new MonthlyIncentivesDetailsData(_designationId, _branchId));
            dgBody.ItemsSource = _detailsDataSource;
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            // Cells can only be reached after the grid has generated row containers, so the
            // achieved-cell pass waits for Loaded.
            this.Loaded += DetailsWindow_Loaded;
        }
        /// <summary>
        /// Visits every row, the blank entry row included, and enables or disables its achieved
        /// cell by task type.
        /// </summary>
        private void DetailsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (MonthlyIncentivesDetailsData data in _detailsDataSource)
            {
                AcheivedEnableProcess(data);
            }    
        }
        /// <summary>
        /// Shows the rows as given without stamping designation, branch or master type on them. A
        /// blank row is added only when the list is null or empty, and with no RowEditEnding or
        /// Loaded handler no entry rows are appended after edits and achieved cells are not set at
        /// load.
        /// </summary>
        public DetailsWindow(List<MonthlyIncentivesDetailsData> detailsList)
        {
            InitializeComponent();
            _viewModel = new MonthlyIncentivesViewModel(_menuItemId, _transId);
            _detailsDataSource = new ObservableCollection<MonthlyIncentivesDetailsData>();
            masterTypeId = Convert.ToInt32(MstTypeId.PMS_Monthly_Incentive_Details_Task_Master);
            if (detailsList != null && detailsList.Count > 0)
            {
                foreach (MonthlyIncentivesDetailsData Data in detailsList)
                {
                    _detailsDataSource.Add(Data);
                }
            }
            else
                _detailsDataSource.Add(new MonthlyIncentivesDetailsData());
            dgBody.ItemsSource = _detailsDataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
        }
        /// <summary>
        /// Numbers rows from 1, so the row at index 0 gets header "1". It runs as each row
        /// container is prepared, which is why deleting a middle row needs DataGridHelper to
        /// renumber the rest.
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Runs when any row edit is committed or cancelled; a blank row is appended only when
        /// every row, the current last row included, is complete.
        /// </summary>
        void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                _detailsDataSource.Add(new MonthlyIncentivesDetailsData(_designationId, _branchId));
            }
        }
        /// <summary>
        /// Returns true only when every row has a task type name and a TaskRange above zero; the
        /// first incomplete row returns false at once, and an empty collection returns false
        /// because isRowComplete starts false. Example: rows A(name, 5) and a blank row give false
        /// at the blank; rows A(name, 5) and B(name, 2) give true.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool isRowComplete = false;
            foreach (MonthlyIncentivesDetailsData taskTypeData in _detailsDataSource)
            {
                if (!string.IsNullOrEmpty(taskTypeData.TaskType.Name) && taskTypeData.TaskRange > 0)
                {
                    isRowComplete = true;
                }
                else
                {
                    return false;
                }
            }
            return isRowComplete;
        }
        /// <summary>
        /// Verifies the task type data.
        /// </summary>
        /// <returns></returns>
        public bool VerifyTheTaskTypeData()
        {
            // Reset on every run because the result is read only from this tally.
            taskTypeerrorcount = 0;
            bool iserror = false;
            int loopcount = 0;
            foreach (MonthlyIncentivesDetailsData taskTypeData in _detailsDataSource)
            {
                // All rows sharing this row's type id, in collection order and including the row
                // itself; blank rows all share id 0.
                var duplicate = _detailsDataSource.Where(x => x.TaskType.Id.Equals(taskTypeData.TaskType.Id)).ToList();
                if (taskTypeData.TaskType.Id > 0 && taskTypeData.TaskRange > 0 && duplicate.Count <= 1)
                {
                    // iserror is overwritten on every pass, so it reflects only the last row
                    // checked. The return value is taken from taskTypeerrorcount, which is
                    // rebuilt from the "*" markers.
                    iserror = false;
                    taskTypeData.ErrorLabel = "";
                    taskTypeData.ToolTip = "";
                }
                else if (!(taskTypeData.TaskType.Id > 0))
                {
                    iserror = true;
                    taskTypeData.ErrorLabel = "*";
                    taskTypeData.ToolTip = "TaskType Should not be Empty";
                }
                else if (duplicate.Count > 1)
                {
                    // index becomes this row's 1-based position among rows with the same type id;
                    // only positions above 1 are marked, so the first occurrence is not marked by
                    // this branch.
                    int index = 0;
                    int i = 0;
                    foreach (MonthlyIncentivesDetailsData tt in duplicate)
                    {
                        i++;
                        if (tt == taskTypeData)
                        {
                            index = i;
                        }
                    }
                    if (index > 1)
                    {
                        iserror = true;
                        taskTypeData.ErrorLabel = "*";
                        taskTypeData.ToolTip = "There is Same TaskType";
                    }
                }
                else
                {
                    // Reached when the type id is set and unique but TaskRange is zero or less.
                    iserror = true;
                    taskTypeData.ErrorLabel = "*";
                    taskTypeData.ToolTip = "TaskRange Should be greater than zero";
                }
                // loopcount reaches the collection size on the last pass, when taskTypeData is
                // itself the last row.
                loopcount++;
                if (loopcount == _detailsDataSource.Count)
                {
                    var currentTaskTypeData = _detailsDataSource[_detailsDataSource.Count - 1];
                    // A last row with no task type name is the spare entry row, so its markers are
                    // cleared and it does not count as an error; a named last row keeps its
                    // markers.
                    if (string.IsNullOrEmpty(currentTaskTypeData.TaskType.Name))
                    {
                        currentTaskTypeData.ErrorLabel = "";
                        currentTaskTypeData.ToolTip = "";
                    }
                }
                // Counted after the last-row clearing, so the exempt entry row never adds to the
                // tally.
                if (taskTypeData.ErrorLabel == "*")
                {
                    taskTypeerrorcount++;
                }
            }
            return taskTypeerrorcount > 0;
        }

        /// <summary>
        /// Runs when a task type combo in a cell is loaded: it takes focus and narrows its items. A
        /// row with type id 0 gets the full TaskTypeList as fallback and any other row an empty
        /// list; GetMastersListInMasterLoadedEventForAllTypes then shows only the row's current
        /// type when it has a name.
        /// </summary>
        private void comboTaskType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            if (cbo != null)
            {
                cbo.Focus();
                MonthlyIncentivesDetailsData data = cbo.DataContext as MonthlyIncentivesDetailsData;
                if (data != null)
                {
                    List<MstType> filteredObjList = new List<MstType>();
                    if (data.TaskType.Id == 0)
                    {
                        filteredObjList = _viewModel.TaskTypeList;
                    }
                    GetMastersListInMasterLoadedEventForAllTypes(cbo, data.TaskType, _viewModel.TaskTypeList, filteredObjList);
                }
                cbo.KeyUp += new KeyEventHandler(comboTaskType_KeyUp);
            }
        }

        private void comboTaskType_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Takes the row from the grid's current cell, not from the combo box, so it depends on the
        /// edited cell being current. Ranges are reloaded first, then the achieved cell is set for
        /// the new type.
        /// </summary>
        private void comboTaskType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MonthlyIncentivesDetailsData rowData = (dgBody.CurrentCell.Item as MonthlyIncentivesDetailsData);
            if (rowData != null && rowData.TaskType != null)
            {
                GetTaskRange(rowData);
                AcheivedEnableProcess(rowData);
            }
        }

        /// <summary>
        /// Finds the row container and its achieved-column cell, and enables the cell only when the
        /// type id is 10. If row virtualization has not created the container, layout is forced and
        /// the row scrolled into view before a second lookup; the cells presenter gets the same
        /// retry. If a lookup still fails, the cell is left as it was.
        /// </summary>
        public void AcheivedEnableProcess(MonthlyIncentivesDetailsData data)
        {
            int rowIndex = _detailsDataSource.IndexOf(data);
            DataGridRow dgrRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            if (dgrRow == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[rowIndex]);
                dgrRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }
            if (dgrRow != null)
            {
                DataGridCellsPresenter dgCellsPresenter = GetVisualChild<DataGridCellsPresenter>(dgrRow);
                if (dgCellsPresenter == null)
                {
                    dgBody.ScrollIntoView(dgBody.Items[rowIndex], dgBody.Columns[0]);
                    dgCellsPresenter = GetVisualChild<DataGridCellsPresenter>(dgrRow);
                }
                if (dgCellsPresenter != null)
                {
                    // Current position of dgtcAchieved among the columns, used as the cell index
                    // inside the row's presenter, so it follows any column reordering.
                    int ss = dgBody.Columns.IndexOf(dgtcAchieved);
                    DataGridCell cell = (DataGridCell)dgCellsPresenter.ItemContainerGenerator.ContainerFromIndex(ss);
                    if (cell != null)
                    {
                        if (data.TaskType.Id == 10)
                            cell.IsEnabled = true;
                        else
                            cell.IsEnabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first search: each child is tested and, if not a T, searched recursively before
        /// its next sibling, so the first match in that order is returned, or null when the subtree
        /// has none.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Builds the Details container for sales-based requests: one SalesData element each for
        /// non-promotional and promotional sales and one SalesReturnData element each for their
        /// returns, each tagged with its menu item id. GetTaskRange appends its DetailsData element
        /// after these four.
        /// </summary>
        public XElement DataXElement()
        {
            int nonPromotionalSalesMenuItemId = Convert.ToInt32(MenuItemId.Non_Promotional_Sales);
            int promotionalSalesMenuItemId = Convert.ToInt32(MenuItemId.Promotional_Sales);
            int nonPromotionalSalesReturnMenuItemId = Convert.ToInt32(MenuItemId.Non_Promotional_Sales_Return);
            int promotionalSalesReturnMenuItemId = Convert.ToInt32(MenuItemId.Promotional_Sales_Return);
            XElement xDetails = new XElement("Details");
            XElement xNPSalesData = new XElement("SalesData", new XAttribute("MenuItemId", nonPromotionalSalesMenuItemId));
            XElement xPSalesData = new XElement("SalesData", new XAttribute("MenuItemId", promotionalSalesMenuItemId));
            XElement xNPSalesRetData = new XElement("SalesReturnData", new XAttribute("MenuItemId", nonPromotionalSalesReturnMenuItemId));
            XElement xPSalesRetData = new XElement("SalesReturnData", new XAttribute("MenuItemId", promotionalSalesReturnMenuItemId));
            xDetails.Add(xNPSalesData);
            xDetails.Add(xPSalesData);
            xDetails.Add(xNPSalesRetData);
            xDetails.Add(xPSalesRetData);
            return xDetails;
        }
        /// <summary>
        /// Same shape with two CustomersData elements, non-promotional then promotional, used for
        /// task type id 3.
        /// </summary>
        public XElement NoOfCustomersDataXElement()
        {
            int nonPromotionalSalesMenuItemId = Convert.ToInt32(MenuItemId.Non_Promotional_Sales);
            int promotionalSalesMenuItemId = Convert.ToInt32(MenuItemId.Promotional_Sales);
            XElement xDetails = new XElement("Details");
            XElement xNPSalesData = new XElement("CustomersData", new XAttribute("MenuItemId", nonPromotionalSalesMenuItemId));
            XElement xPSalesData = new XElement("CustomersData", new XAttribute("MenuItemId", promotionalSalesMenuItemId));
            xDetails.Add(xNPSalesData);
            xDetails.Add(xPSalesData);
            return xDetails;
        }

        /// <summary>
        /// A single ShopPerformanceData element tagged with the site visit menu item id, used for
        /// task type ids 7 to 9.
        /// </summary>
        public XElement ShopPerformanceDataXElement()
        {
            XElement xDetails = new XElement("Details");
            XElement xShopData = new XElement("ShopPerformanceData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Site_Visit_Master)));
            xDetails.Add(xShopData);
            return xDetails;
        }

        /// <summary>
        /// Chooses the container, SPName and TransType by task type id, appends the shared
        /// DetailsData element last and calls GetResultFromDataBase. Ids 1, 2, 3 and 10 use
        /// PMS_GetTaskRanges; 4, 5 and 6 use PMS_GetTaskRangesPerUnitPrice; 7, 8 and 9 use
        /// PMS_GetShopTasksRanges. Id 0 clears the row, and any other id sends nothing. Example: id
        /// 3 sends two CustomersData elements and DetailsData under Sales_No_Of_Customers.
        /// </summary>
        public void GetTaskRange(MonthlyIncentivesDetailsData rowData)
        {
            string responseData = string.Empty;
            // The MenuItemId attribute here carries masterTypeId, and designation and branch are 0
            // when the one-argument constructor built the window.
            XElement xctcDetailsData = new XElement("DetailsData",
                new XAttribute("DesignationId", _designationId),
                new XAttribute("TaskTypeId", rowData.TaskType.Id),
                new XAttribute("MenuItemId", masterTypeId),
                new XAttribute("BranchId", _branchId));
            if (rowData.TaskType.Id == 1)
            {
                XElement xSalesDatasMenuItems = DataXElement();
                xSalesDatasMenuItems.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetTaskRanges.ToString(), xSalesDatasMenuItems, TransType.Sales_Value.ToString());
            }
            else if (rowData.TaskType.Id == 2)
            {
                XElement xSalesDatasMenuItems = DataXElement();
                xSalesDatasMenuItems.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetTaskRanges.ToString(), xSalesDatasMenuItems, TransType.Sales_Qty.ToString());
            }
            else if (rowData.TaskType.Id == 3)
            {
                XElement xNoOfCustomersData = NoOfCustomersDataXElement();
                xNoOfCustomersData.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetTaskRanges.ToString(), xNoOfCustomersData, TransType.Sales_No_Of_Customers.ToString());
            }
            else if (rowData.TaskType.Id == 4)
            {
                XElement xSalesDatasMenuItems = DataXElement();
                xSalesDatasMenuItems.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetTaskRangesPerUnitPrice.ToString(), xSalesDatasMenuItems, TransType.Sales_Per_Unit_Price.ToString());
            }
            else if (rowData.TaskType.Id == 5)
            {
                // Id 5 sends only the bills adjustment element and DetailsData, without the sales
                // elements.
                XElement xctcDetail = new XElement("Details");
                XElement xSADatasMenuItems = new XElement("BillsAdjustmentData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SA_BillsAdjustment)));

                xctcDetail.Add(xSADatasMenuItems);
                xctcDetail.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetTaskRangesPerUnitPrice.ToString(), xctcDetail, TransType.SA_BillsAdjustment_Value.ToString());
            }
            else if (rowData.TaskType.Id == 6)
            {
                // Id 6 sends the four sales elements, then a bills adjustment element, then
                // DetailsData.
                XElement xSalesDatasMenuItems = DataXElement();
                XElement xSADatasMenuItems = new XElement("BillsAdjustmentData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SA_BillsAdjustment)));
                xSalesDatasMenuItems.Add(xSADatasMenuItems);
                xSalesDatasMenuItems.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetTaskRangesPerUnitPrice.ToString(), xSalesDatasMenuItems, TransType.SA_BillsAdjustment_Qty.ToString());
            }
            else if (rowData.TaskType.Id == 7)
            {
                XElement xShopDatasMenuItems = ShopPerformanceDataXElement();
                xShopDatasMenuItems.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetShopTasksRanges.ToString(), xShopDatasMenuItems, TransType.Shop_DW_Attendance_Percentage.ToString());
            }
            else if (rowData.TaskType.Id == 8)
            {
                XElement xShopDatasMenuItems = ShopPerformanceDataXElement();
                xShopDatasMenuItems.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetShopTasksRanges.ToString(), xShopDatasMenuItems, TransType.Shop_Reading_Score_Percentage.ToString());
            }
            else if (rowData.TaskType.Id == 9)
            {
                XElement xShopDatasMenuItems = ShopPerformanceDataXElement();
                xShopDatasMenuItems.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetShopTasksRanges.ToString(), xShopDatasMenuItems, TransType.Shop_Tasks.ToString());
            }
            else if (rowData.TaskType.Id == 10)
            {
                // Id 10 sends DetailsData alone, with no menu item elements.
                XElement Details = new XElement("Details");
                Details.Add(xctcDetailsData);
                responseData = dch.GetResultFromDataBase(SPName.PMS_GetTaskRanges.ToString(), Details, TransType.Incentives.ToString());
            }
            else if (rowData.TaskType.Id == 0)
            {
                // responseData stays empty here, so nothing is parsed after clearing.
                rowData.ClearRowData();
            }
            // An empty reply leaves the row's ranges as they were; a reply that is not well-formed
            // XML makes XElement.Parse throw.
            if (!string.IsNullOrEmpty(responseData))
            {
                XElement xResponseElement = XElement.Parse(responseData);
                rowData.TaskRangeFilling(xResponseElement);
            }
        }
        /// <summary>
        /// Scrolls the outer ScrollViewer rather than the grid. Rolling the wheel away from the
        /// user gives a positive Delta, for example 120, so the offset drops by 120 and the view
        /// moves up. Focus then goes back to the grid.
        /// </summary>
        private void dgBody_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgBody.ScrollToVerticalOffset(svdgBody.VerticalOffset - e.Delta);
            dgBody.Focus();
        }
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteTasksDataGridRowData();
        }

        /// <summary>
        /// Clicking a row number switches to full-row selection and selects the row of the current
        /// cell.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as MonthlyIncentivesDetailsData);
        }

        /// <summary>
        /// Selects the current row, asks for confirmation and removes it. Deleting the last row
        /// replaces it with a fresh blank one, and deleting another row renumbers the headers. If
        /// the row now at the end is complete, a blank row is appended so an entry row remains. The
        /// selection unit is set back to cell-or-row-header whether or not a row was deleted.
        /// </summary>
        private void DeleteTasksDataGridRowData()
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as MonthlyIncentivesDetailsData);
            if (_detailsDataSource.Count > 0)
            {
                MonthlyIncentivesDetailsData rowData = (dgBody.CurrentCell.Item as MonthlyIncentivesDetailsData);
                // The confirm message returns true only for Yes; on No nothing is removed.
                if (msh.MessageBox(MessageType.Confirm_message, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // When the last row, the spare input row, is deleted, a fresh blank one
                    // replaces it so the grid keeps an entry row. That replacement row carries the
                    // window's designation and branch.
                    MonthlyIncentivesDetailsData lastRow = _detailsDataSource[_detailsDataSource.Count - 1];
                    if (rowData == lastRow)
                    {
                        _detailsDataSource.Remove(rowData);
                        _detailsDataSource.Add(new MonthlyIncentivesDetailsData(_designationId, _branchId));
                    }
                    else
                    {
                        _detailsDataSource.Remove(rowData);
                        // Headers are set only as rows load, so rows below the removed one need
                        // renumbering.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _detailsDataSource.Count);
                    }
                    CanAddNewRow();
                    // Example: with A, B and a blank row, deleting the blank replaces it, the last
                    // row is blank again and nothing more is added; a last row with a type id and
                    // a positive range gets a blank row after it.
                    MonthlyIncentivesDetailsData rowItem = _detailsDataSource[_detailsDataSource.Count - 1];
                    if (rowItem.TaskType.Id > 0 && rowItem.TaskRange > 0)
                    {
                        _detailsDataSource.Add(new MonthlyIncentivesDetailsData(_designationId, _branchId));
                    }
                    msh.MessageBox(MessageType.Confirm_message, "Row deleted successfully");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBody.Focus();
        }
        /// <summary>
        /// Narrows a combo box to the item already chosen. It handles a
        /// List&lt;MonthlyIncentivesDetailsData&gt; or a List&lt;MstType&gt;; from
        /// comboTaskType_Loaded, objList is a List&lt;MstType&gt;, so the second branch runs. A
        /// named item gets a window of at most 50 items starting at that item, with the first
        /// selected. An unnamed item gets the fallback list unless
        /// LoginUserOptions.GetProductsOnDemand is set.
        /// </summary>
        public void GetMastersListInMasterLoadedEventForAllTypes(ComboBox cb, object obj, IEnumerable<object> objList, IEnumerable<object> comboBoxesItemsSourcesObjList)
        {
            int selectedIndex = 0;
            List<MonthlyIncentivesDetailsData> revisedProdlist = objList as List<MonthlyIncentivesDetailsData>;
            if (revisedProdlist != null)
            {
                MonthlyIncentivesDetailsData itemData = obj as MonthlyIncentivesDetailsData;
                if (!string.IsNullOrEmpty(itemData.TaskType.Name))
                {
                    List<MonthlyIncentivesDetailsData> matchedItemsData = revisedProdlist.Where(x => x.TaskType.Id.Equals(itemData.TaskType.Id)).ToList();
                    // When the item is missing it is appended to the list passed in, which changes
                    // that list itself; when present, a new one-item list is used.
                    if (matchedItemsData != null && matchedItemsData.Count == 0)
                    {
                        revisedProdlist.Add(itemData);
                    }
                    else
                    {
                        revisedProdlist = new List<MonthlyIncentivesDetailsData>();
                        revisedProdlist.Add(itemData);
                    }
                    List<MonthlyIncentivesDetailsData> matchedProdData = revisedProdlist.Where(x => x.TaskType.Id.Equals(itemData.TaskType.Id)).ToList();
                    if (matchedProdData != null && matchedProdData.Count > 0)
                    {
                        selectedIndex = revisedProdlist.IndexOf(matchedProdData[0]);
                    }
                    int length = 1;
                    int count = revisedProdlist.Count;
                    // Window size: 120 items with the match at index 30 leaves 90, so 50 are
                    // shown; with the match at index 100, 20 are shown.
                    if ((count - selectedIndex) > 50)
                        length = 50;
                    else
                        length = (count - selectedIndex);
                    cb.ItemsSource = revisedProdlist.GetRange(selectedIndex, length);
                    if (cb.HasItems)
                    {
                        cb.SelectedIndex = 0;
                    }
                }
                else
                {
                    if (!LoginUserOptions.GetProductsOnDemand)
                    {
                        objList = comboBoxesItemsSourcesObjList;
                        cb.ItemsSource = objList;
                    }
                }
            }
            else
            {
                List<MstType> revisedMstTypelist = objList as List<MstType>;
                if (revisedMstTypelist != null)
                {
                    MstType mstTypeData = obj as MstType;
                    if (mstTypeData != null && !string.IsNullOrEmpty(mstTypeData.Name))
                    {
                        List<MstType> matchedItemsData = revisedMstTypelist.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        // Appending to revisedMstTypelist changes the caller's TaskTypeList
                        // itself; otherwise a new one-item list holding just this type is used.
                        if (matchedItemsData != null && matchedItemsData.Count == 0)
                        {
                            revisedMstTypelist.Add(mstTypeData);
                        }
                        else
                        {
                            revisedMstTypelist = new List<MstType>();
                            revisedMstTypelist.Add(mstTypeData);
                        }
                        List<MstType> matchedProdData = revisedMstTypelist.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (matchedProdData != null && matchedProdData.Count > 0)
                        {
                            selectedIndex = revisedMstTypelist.IndexOf(matchedProdData[0]);
                        }
                        int length = 1;
                        int count = revisedMstTypelist.Count;
                        // In both cases above the match is the list's last item, so count minus
                        // selectedIndex is 1 and one item is shown. Example: ten types without id
                        // 4 puts id 4 at index 10, count 11, length 1.
                        if ((count - selectedIndex) > 50)
                            length = 50;
                        else
                            length = (count - selectedIndex);
                        cb.ItemsSource = revisedMstTypelist.GetRange(selectedIndex, length);
                        if (cb.HasItems)
                        {
                            cb.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // Reassigning objList changes only the local parameter. The combo shows
                        // the fallback list, which is the full TaskTypeList for a row with type id
                        // 0 and empty otherwise.
                        if (!LoginUserOptions.GetProductsOnDemand)
                        {
                            objList = comboBoxesItemsSourcesObjList;
                            cb.ItemsSource = objList;
                        }
                    }
                }
            }
        }

        private void comboTaskType_KeyDown(object sender, KeyEventArgs e)
        {
            int tabIndex = (sender as ComboBox).TabIndex;
        }

        /// <summary>
        /// Gives the combo the full task type list to restore when its key edit runs.
        /// </summary>
        private void comboTaskType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboMastersPreviewKeyDownForAuto(sender as ComboBox, e, _viewModel.TaskTypeList);
        }
        /// <summary>
        /// Acts only when the key's Key enum value is 2. It edits the text box itself and sets
        /// e.Handled so the combo does not also process the key. Any exception is swallowed; if one
        /// occurs before e.Handled is set, the key goes on to default handling.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAuto(ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList)
        {
            try
            {
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox txt = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string searchString = txt.Text;
                    int charat = txt.SelectionStart;
                    if (txt != null)
                    {
                        // With a selection, everything from the caret on is dropped: "Sales" with
                        // the caret at 3 becomes "Sal", and a caret at 0 gives an empty string.
                        if (!string.IsNullOrEmpty(txt.SelectedText))
                        {
                            if (charat > 0)
                            {
                                searchString = (searchString.Remove(charat)).ToString();
                            }
                            else
                                searchString = string.Empty;
                        }
                        else
                        {
                            // With no selection, the character before the caret is dropped.
                            searchString = charat > 0 ? searchString.Remove(charat - 1, 1) : searchString;
                        }

                        // When objList is a MstType list, the items are reset to the full
                        // TaskTypeList.
                        List<MstType> revisedMstTypelist = objList as List<MstType>;
                        if (revisedMstTypelist != null)
                        {
                            List<MstType> newTypeList = new List<MstType>();
                            newTypeList = _viewModel.TaskTypeList;
                            revisedMstTypelist = newTypeList;
                            senderCB.ItemsSource = revisedMstTypelist;
                        }
                        // Selecting index 0 can overwrite the text box, so the computed text is
                        // written back after it and the caret is put at charat plus one.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            txt.Text = searchString;
                            txt.SelectAll();
                            txt.Select(charat + 1, txt.Text.Length);
                            txt.SelectionStart = charat + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = searchString;
                            txt.SelectionStart = charat + 1;
                            e.Handled = true;
                        }
                        // Opened so the reset list is visible while typing continues.
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch
            {
            }
        }
    }

}

/*
 * Shows pending vouchers in a data grid inside a CustomWindow with Ok and Cancel buttons, and
 * hands the rows the user ticks back through SelectedVouchersList. The caller's collection becomes
 * both the grid's ItemsSource and the list that every selection method reads, so Select flags live
 * on the shared data items. On the work order screen, rows form a tree through
 * ParentPlanningTransId. The select cells of a root row and all its descendants are disabled at
 * construction, and ticking or unticking a row copies that value down to every descendant. Ok
 * gathers ticked rows and closes the window only when at least one is ticked.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Windows.Media;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
#endregion

namespace RalbeFen
{

    /// <summary>
    /// Interaction logic for ProductionFENTAZAPendingWindow
    /// </summary>

    public partial class ProductionFENTAZAPendingWindow : System.Windows.Controls.UserControl
    {
        #region Declarations
        public ProductionFENTAZAPendingData _pendingData;
        /// <summary>
        /// Holds the caller's instance, not a copy, so Select changes made in the grid are visible
        /// to the caller without reading SelectedVouchersList.
        /// </summary>
        public ObservableCollection<ProductionFENTAZAPendingData> pendingsVoucherDataSource;
        /// <summary>
        /// Hosts this control. Both button handlers close it, and only Ok fills
        /// SelectedVouchersList first.
        /// </summary>
        public CustomWindow cwin;
        private ListHelper lh = new ListHelper();
        private ConfigurationHelper ch = new ConfigurationHelper();
        private TrailVersionHelper tvh = new TrailVersionHelper();
        private DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();

        /// <summary>
        /// Stays the empty list made in the constructor unless Ok succeeds, so after Cancel the
        /// caller gets an empty list rather than null.
        /// </summary>
        public List<ProductionFENTAZAPendingData> SelectedVouchersList { get; private set; }
        #endregion

        public ProductionFENTAZAPendingWindow(ObservableCollection<ProductionFENTAZAPendingData> _pendingDataSource, string pendingType)
        {

            InitializeComponent();

            _pendingData = new ProductionFENTAZAPendingData();
            pendingsVoucherDataSource = new ObservableCollection<ProductionFENTAZAPendingData>();

            pendingsVoucherDataSource = _pendingDataSource;
            // Binding the caller's collection is what lets DisableCheckBoxColumns map a data item
            // to a row by its index in pendingsVoucherDataSource.
            dgBody.ItemsSource = _pendingDataSource;
            dgBody.LoadingRow += dgBody_LoadingRow;

            SelectedVouchersList = new List<ProductionFENTAZAPendingData>();
            // pendingType is passed to CustomWindow with the button captions.
            cwin = new CustomWindow(this, "Ok", "Cancel", pendingType);
            cwin.Height = 350;
            cwin.Width = 700;
            cwin.btnOk.Click += new System.Windows.RoutedEventHandler(btnOk_Click);

            cwin.btnCancel.Click += new System.Windows.RoutedEventHandler(btnCancel_Click);
            // Must follow the ItemsSource assignment, because disabling looks up row containers
            // that exist only once the grid has items.
            SetChildPlanningVNoToReadOnly(pendingsVoucherDataSource);
        }



        #region Methods
        /// <summary>
        /// Only the first item's CurrentScreenMenuItemId decides the screen for the whole list.
        /// Example: A (Parent 5, SalesOrder 5, Planning 10), B (Parent 10, Planning 11), C (Parent
        /// 11). A counts as a root, so A, then B, then C are disabled.
        /// </summary>
        private void SetChildPlanningVNoToReadOnly(ObservableCollection<ProductionFENTAZAPendingData> pendingsVoucherDataSource)
        {
            if (pendingsVoucherDataSource != null && pendingsVoucherDataSource.Count > 0)
            {
                if (pendingsVoucherDataSource[0].CurrentScreenMenuItemId == Convert.ToInt32(MenuItemId.ProductionFENTAZAWorkOrder))
                {
                    // A root row is one whose ParentPlanningTransId equals its own
                    // SalesOrderTransId.
                    List<ProductionFENTAZAPendingData> parentOrders = pendingsVoucherDataSource.Where(x => x.ParentPlanningTransId.Equals(x.SalesOrderTransId)).ToList();
                    if (parentOrders != null && parentOrders.Count > 0)
                    {
                        foreach (ProductionFENTAZAPendingData pendingVoucher in parentOrders)
                        {
                            DisableCheckBoxColumns(pendingVoucher);
                            CheckAllChildWorkOrders(pendingVoucher.PlanningTransId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks depth first through every row whose parent is planningTransId and recurses on each
        /// child's PlanningTransId. The parent links must not form a cycle, since each match
        /// recurses again.
        /// </summary>
        private void CheckAllChildWorkOrders(long planningTransId)
        {
            int k = 0, isEs = 0;
            k = 0;
            do
            {
                List<ProductionFENTAZAPendingData> childOrders = pendingsVoucherDataSource.Where(x => x.ParentPlanningTransId.Equals(planningTransId)).ToList();
                if (childOrders != null && childOrders.Count > 0)
                {
                    foreach (ProductionFENTAZAPendingData pendingVoucher in childOrders)
                    {
                        DisableCheckBoxColumns(pendingVoucher);
                        CheckAllChildWorkOrders(pendingVoucher.PlanningTransId);
                    }
                }
                isEs++;
            } while (isEs == 0);
        }


        private void DisableCheckBoxColumns(ProductionFENTAZAPendingData pData)
        {
            // The position in the bound collection equals the row index in the grid, because the
            // grid shows this same collection unsorted.
            int row = pendingsVoucherDataSource.IndexOf(pData);
            // Retrieves a row from a DataGrid using an index
            DataGridRow dataGridRow = dgBody.ItemContainerGenerator.ContainerFromIndex(row) as DataGridRow;
            // With row virtualization, an off-screen row has no container yet, so layout is forced
            // and the row scrolled into view before retrying.
            if (dataGridRow == null)
            {
                dgBody.UpdateLayout();
                this.dgBody.ScrollIntoView(dgBody.Items[row]);
                dataGridRow = dgBody.ItemContainerGenerator.ContainerFromIndex(row) as DataGridRow;
            }

            if (dataGridRow != null)
            {
                // Retrieve the DataGridCellsPresenter (1st level child)
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(row, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
                }

                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // Only the select checkbox column is disabled. Its index is looked up at
                        // run time, so reordering columns in XAML still works.
                        List<int> WorkOrderItem_DisableCellsIndexes = new List<int>();
                       
                            WorkOrderItem_DisableCellsIndexes.Add(dgBody.Columns.IndexOf(dgckbSelect));
                        int i = 0;
                        foreach (int dataGridCellColNo in WorkOrderItem_DisableCellsIndexes)
                        {
                            i++;
                            DataGridCell plinSizeCell = presenter.ItemContainerGenerator.ContainerFromIndex(dataGridCellColNo) as DataGridCell;
                            if (plinSizeCell != null)
                            {
                                // A disabled cell blocks the user's click, but
                                // SelectCheckBoxAutomatically can still change the item's Select
                                // flag from code.
                                plinSizeCell.IsEnabled = false;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Searches depth first in visual-tree order and returns the first element of type T, or
        /// null if none is found under parent.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            Int32 numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (Int32 i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // A child that is not T is searched recursively before its later siblings.
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.cwin.Close();
        }

        //Serial no. for all rows
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero based, so the first row's header reads "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Closing only after a non-empty selection keeps SelectedVouchersList unchanged if the
        /// user leaves with nothing ticked.
        /// </summary>
        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            List<ProductionFENTAZAPendingData> selectedVoucherList = GetSelectedVouchersList();
            if (selectedVoucherList.Count > 0)
            {
                SelectedVouchersList = selectedVoucherList;
                this.cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select atleast one Voucher No.");
            }
        }

        /// <summary>
        /// Keeps the grid's row order, since it walks the bound collection from start to end.
        /// </summary>
        private List<ProductionFENTAZAPendingData> GetSelectedVouchersList()
        {
            List<ProductionFENTAZAPendingData> selectedList = new List<ProductionFENTAZAPendingData>();
            foreach (ProductionFENTAZAPendingData item in pendingsVoucherDataSource)
            {
                if (item.Select)
                {
                    selectedList.Add(item);
                }
            }
            return selectedList;
        }

        private void chbxSelect_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                ProductionFENTAZAPendingData pendingData = (sender as CheckBox).DataContext as ProductionFENTAZAPendingData;

                // No action is taken for planning-screen rows.
                if (pendingData != null && pendingData.CurrentScreenMenuItemId == Convert.ToInt32(MenuItemId.ProductionFENTAZAPlanning))
                {
                }

                // On the work order screen, ticking a row ticks all of its descendants through the
                // parent link.
                if (pendingData != null && pendingData.CurrentScreenMenuItemId == Convert.ToInt32(MenuItemId.ProductionFENTAZAWorkOrder))
                {
                    long planningTransId = pendingData.PlanningTransId;
                    SelectCheckBoxAutomatically(planningTransId,true);
                }
            }
        }

        /// <summary>
        /// Sets Select to ischeked on every descendant of planningTransId, recursing through each
        /// child's PlanningTransId. Example: ticking A with Planning 10 sets B (Parent 10), then C
        /// (Parent 11).
        /// </summary>
        private void SelectCheckBoxAutomatically(long planningTransId,bool ischeked)
        {
            int k = 0, isEs = 0;
            k = 0;
            do
            {
                List<ProductionFENTAZAPendingData> childOrders = pendingsVoucherDataSource.Where(x => x.ParentPlanningTransId.Equals(planningTransId)).ToList();
                if (childOrders != null && childOrders.Count > 0)
                {
                    foreach (ProductionFENTAZAPendingData pendingVoucher in childOrders)
                    {
                        if (ischeked == true)
                            pendingVoucher.Select = true;
                        else
                            pendingVoucher.Select = false;
                        SelectCheckBoxAutomatically(pendingVoucher.PlanningTransId, ischeked);
                    }
                }
                isEs++;
            } while (isEs == 0);
        }


        private void chbxSelect_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                ProductionFENTAZAPendingData pendingData = (sender as CheckBox).DataContext as ProductionFENTAZAPendingData;
                if (pendingData != null && pendingData.CurrentScreenMenuItemId == Convert.ToInt32(MenuItemId.ProductionFENTAZAWorkOrder))
                {
                    long planningTransId = pendingData.PlanningTransId;
                    // Unticking clears Select on all descendants, mirroring chbxSelect_Checked.
                    // Planning-screen rows are left alone.
                    SelectCheckBoxAutomatically(planningTransId, false);
                }
            }
        }

        private void chbxSelect_Loaded(object sender, RoutedEventArgs e)
        {
            // Every checkbox takes focus as it loads, so focus ends on whichever one loads last.
            if (sender is CheckBox)
                (sender as CheckBox).Focus();
        }
        #endregion
    }
}

/*
 * Builds a two-row WPF layout whose top row holds a group box with a scrollable wrap panel for
 * option controls, and whose bottom row holds a report grid. Design must run first, because it
 * creates dynamicReport and spOptions, which every other method uses. The other methods then work
 * on the grid: they collect its visible data rows, refresh its totals, make the "Qty" column
 * editable, and show a context menu when the user right-clicks a chosen column.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;

namespace GarlaRex.UserReports
{
    public class GetDynamicUserReportDesign
    {
        #region Properties

        /// <summary>
        /// Stays null until Design runs, so calls to the other methods before that will fail.
        /// </summary>
        public DevExpReportGridControl dynamicReport;

        /// <summary>
        /// Design creates it empty, and callers add their option controls to it.
        /// </summary>
        public WrapPanel spOptions;

        private CustomContextMenu _contextMenu;
        /// <summary>
        /// The field name compared with the first dot-separated part of the clicked column's field
        /// name.
        /// </summary>
        private string _bindingMem;
        #endregion Properties

        #region Constructors

        public GetDynamicUserReportDesign()
        {
        }

        #endregion Constructors

        #region Implementations

        public Grid Design()
        {
            Grid mainGrid = new Grid();
            KeyboardNavigation.SetTabNavigation(mainGrid, KeyboardNavigationMode.Cycle);

            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());

            // Row 0 sizes itself to the options box, and row 1, the only star row, takes the rest
            // of the height.
            mainGrid.RowDefinitions[0].Height = new System.Windows.GridLength(20, System.Windows.GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new System.Windows.GridLength(80, System.Windows.GridUnitType.Star);

            CustomGroupBox gpBox = new CustomGroupBox();

            CustomScrollViewer svOptions = new CustomScrollViewer();
            svOptions.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            svOptions.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            // Caps the options area at 300 units, and taller content scrolls vertically.
            svOptions.MaxHeight = 300;
            svOptions.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            svOptions.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            CustomGrid g = new CustomGrid();
            spOptions = new WrapPanel();
            spOptions.Margin = new System.Windows.Thickness(10);
            g.Children.Add(spOptions);

            svOptions.Content = g;
            gpBox.Content = svOptions;

            gpBox.SetValue(Grid.RowProperty, 0);

            dynamicReport = new DevExpReportGridControl();
            dynamicReport.SetValue(Grid.RowProperty, 1);

            mainGrid.Children.Add(gpBox);
            mainGrid.Children.Add(dynamicReport);

            return mainGrid;
        }

        public List<DynamicReportDataObject> GetBodyDataSource()
        {
            List<DynamicReportDataObject> dataList = new List<DynamicReportDataObject>();

            // Walks rows in on-screen order, so the list follows the grid's current sorting and
            // grouping and holds only rows the grid counts as visible.
            for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dynamicReport.dgReport.GetRowHandleByVisibleIndex(i);
                if (dynamicReport.dgReport.IsGroupRowHandle(rowHandle))
                    continue;
                // The cast assumes every data row is a DynamicReportDataObject.
                DynamicReportDataObject data = (DynamicReportDataObject)dynamicReport.dgReport.GetRow(rowHandle);
                if (data != null)
                {
                    dataList.Add(data);
                }
            }

            return dataList;
        }

        public void UpdateSummary()
        {
            // Recomputes the grid's total summaries, for example after row values change.
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        public void AddContextMenuToGrid(CustomContextMenu contextMenu, string bindingMem)
        {
            _contextMenu = contextMenu;
            _bindingMem = bindingMem;

            dynamicReport.dgReport.PreviewMouseRightButtonDown += new MouseButtonEventHandler(dgReport_PreviewMouseRightButtonDown);
        }

        void dgReport_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var gridContorl = sender as DevExpress.Xpf.Grid.GridControl;
            if (gridContorl != null)
            {
                var tableView = gridContorl.View as DevExpress.Xpf.Grid.TableView;

                var col = gridContorl.CurrentColumn as DevExpress.Xpf.Grid.GridColumn;
                if (col != null)
                {
                    string fieldName = string.Empty;
                    // Example: "Product.Name" gives "Product", while "Qty" has no dot and is used
                    // whole.
                    string[] splittedStrings = col.FieldName.Split('.');
                    if (splittedStrings != null && splittedStrings.Count() > 1)
                        fieldName = splittedStrings[0];
                    else
                        fieldName = col.FieldName;

                    if (fieldName.Equals(_bindingMem))
                    {
                        if (gridContorl.CurrentItem != null)
                        {
                            // The Tag carries the clicked row, so menu commands can tell which
                            // item they act on.
                            gridContorl.ContextMenu = _contextMenu;
                            gridContorl.ContextMenu.Tag = gridContorl.CurrentItem;
                            gridContorl.ContextMenu.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    else
                    {
                        // On other columns the menu stays attached to the grid and is only
                        // collapsed, so it must be made visible again here.
                        if (gridContorl.ContextMenu != null)
                            gridContorl.ContextMenu.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
        }

        public void EnableQtyToPrintToEditMode()
        {
            // Each column is cast to DevExpGridTextColumn, and only the exact field name "Qty" is
            // unlocked.
            foreach (DevExpGridTextColumn column in this.dynamicReport.dgReport.Columns)
            {
                if (column.FieldName == "Qty")
                {
                    column.ReadOnly = false;
                }                
            }
        }
        #endregion Implementations
    }
}

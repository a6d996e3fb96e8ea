/*
 * Builds and wires a DevExpress grid for one body section (a BFD) of a transaction form, then
 * handles its editing and keyboard behaviour. DevExpressDataGridDesignProcess builds the view
 * model and hidden-column values, adds an optional default row, configures the table view, adds
 * Sum totals, and places the grid into a tab or the main layout. It also hooks the handlers, which
 * write edited cells into the row's FTransDynamicData, run row-add calculations and focus for new
 * rows, and steer Tab and arrow keys across editable columns. The handlers also do delete, copy,
 * paste and modify on keys. The handlers read configDataForFocus, _bfd, copyRowData and the
 * Shift/Ctrl flags, so the design process must run before any of them fire.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Data;
using System.Collections.Specialized;
using TalleTor.LandevelDesigner;

namespace GarlaRex.Helpers
{
    public class FIAdvGridControl
    {
        /// <summary>
        /// Used by most handlers to forward button, checkbox, focus-loss and generic key
        /// processing. It is replaced by the IFControls passed to DevExpressDataGridDesignProcess.
        /// </summary>
        public IFControls _ifctrls;
        /// <summary>
        /// Set on each design-process call, so every grid wired through this instance reads the
        /// most recent call's configuration. It supplies the BFD list, the header columns for focus
        /// and the edit details.
        /// </summary>
        FTransFeaturesData configDataForFocus;
        /// <summary>
        /// Row picked by Ctrl+C. It holds a reference to the grid's row object, not a copy, and is
        /// used by a later Ctrl+V.
        /// </summary>
        FTransDynamicData copyRowData;
        /// <summary>
        /// BFD from the most recent design-process call. The delete, paste and modify shortcuts use
        /// it.
        /// </summary>
        BFD _bfd;
        /// <summary>
        /// Modifier state kept by degc_KeyDown/degc_KeyUp, because PreviewKeyDown handling checks
        /// it for Shift+Tab and Ctrl shortcuts. It changes only when the key events reach this
        /// grid.
        /// </summary>
        bool shiftClicked = false;
        bool ctrlClicked = false;
        public FIAdvGridControl(IFControls ifcontrols)
        {
            _ifctrls = ifcontrols;
        }

        /// <summary>
        /// Does nothing unless bfd.DevExpGC is a TransDevExpGridControl. Key handlers are attached
        /// before the view model exists because the returned grid is the same instance that
        /// GetDevExpTransGridControl fills in.
        /// </summary>
        public void DevExpressDataGridDesignProcess(BFD bfd, CustomGrid mainGrid, FTransFeaturesData configData, IFControls ifControls)
        {
            if (bfd.DevExpGC is TransDevExpGridControl)
            {
                configDataForFocus = configData;
                _ifctrls = ifControls;
                _bfd = bfd;
                TransDevExpGridControl devexpgc = bfd.DevExpGC as TransDevExpGridControl;
                devexpgc.PreviewKeyDown += TransDevExpGridControl_PreviewKeyDown;
                devexpgc.Loaded += degc_Loaded;

                devexpgc.KeyDown += degc_KeyDown;
                devexpgc.KeyUp += degc_KeyUp;

                // Must run before the default row and the bindings below, because it fills
                // _bodyDict with hidden-column values and creates _viewModel from the visible
                // columns.
                devexpgc = GetDevExpTransGridControl(bfd, devexpgc, ifControls);
                // A value of 0 means one row of default values is added. This happens before
                // Source_CollectionChanged is subscribed, so this starting row does not trigger
                // row-add calculations or focus.
                if (bfd.DontRequiredDefaultRow == 0)
                {
                    FV2DesignerHelper helper = new FV2DesignerHelper();
                    FTransDynamicData data = new FTransDynamicData(helper.GetDefaultDictionary(devexpgc._bodyDict));
                    devexpgc._viewModel.Source.Add(data);
                }
                // A value of 0 falls back to a 220 minimum height. The maximum is fixed at 450
                // whatever the BFD asks for.
                if (bfd.MinDevExpGridHeight == 0) devexpgc.MinHeight = 220;
                else devexpgc.MinHeight = bfd.MinDevExpGridHeight;
                devexpgc.MaxHeight = 450;

                devexpgc.HorizontalAlignment = HorizontalAlignment.Stretch;
                devexpgc.VerticalAlignment = VerticalAlignment.Stretch;

                // Columns come from ColumnsSource below. This selector from the resource
                // dictionary picks each generated column's template.
                ResourceDictionary columnResource = new ResourceDictionary();
                columnResource.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/FIAdvGridTemplates.xaml",
                                   UriKind.RelativeOrAbsolute);
                devexpgc.ColumnGeneratorTemplateSelector = (System.Windows.Controls.DataTemplateSelector)columnResource["ColumnTemplateSelector"];

                // The path "Source" resolves against the DataContext set just after, so the items
                // follow _viewModel.Source in both directions.
                Binding myBinding = new Binding("Source");
                myBinding.Mode = BindingMode.TwoWay;
                myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                devexpgc.SetBinding(GarlaRex.ControlFactory.GridBindingHelper.ItemsSourceProperty, myBinding);
                devexpgc.DataContext = devexpgc._viewModel;
                devexpgc.ColumnsSource = devexpgc._viewModel.Columns;
                // Sorting is off and the auto-filter row and total summary are shown. Editors open
                // on mouse down.
                var tableView1 = new DevExpTableView { Name = "tableView1" };
                tableView1.AllowPerPixelScrolling = true;
                tableView1.ShowTotalSummary = true;
                tableView1.AllowChangeColumnParent = true;
                tableView1.ShowGroupedColumns = true;
                tableView1.GroupSummaryDisplayMode = GroupSummaryDisplayMode.AlignByColumns;
                tableView1.ShowAutoFilterRow = true;
                tableView1.ShowGroupPanel = false;
                tableView1.AllowEditing = true;
                tableView1.AllowSorting = false;

                tableView1.EditorShowMode = DevExpress.Xpf.Core.EditorShowMode.MouseDown;

                tableView1.AllowHorizontalScrollingVirtualization = false;
                tableView1.UseLightweightTemplates = UseLightweightTemplates.None;
                // Losing keyboard focus in a column is routed to tableView1_HiddenEditor, which
                // reports changed values to _ifctrls.
                tableView1.GridColumnLostKeyBoardFocusEvent += tableView1_HiddenEditor;

                tableView1.CellValueChanging += tableView1_CellValueChanging;
                tableView1.ShowFilterPopup += tableView1_ShowFilterPopup;
                tableView1.ShownEditor += TableView1_ShownEditor;
                devexpgc.View = tableView1;
                ResourceDictionary RowTemplateStyleResource = new ResourceDictionary();
                RowTemplateStyleResource.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/FIGridControlStyles.xaml", UriKind.RelativeOrAbsolute);
                // The row template and the row and cell styles come from a second resource
                // dictionary. These keys must exist there or the casts fail.
                tableView1.DataRowTemplate = (DataTemplate)RowTemplateStyleResource["GridControlFocusedRowStyle"];
                tableView1.RowStyle = (Style)RowTemplateStyleResource["GridControlRowStyle"];
                tableView1.CellStyle = (Style)RowTemplateStyleResource["GridControlCellStyle"];

                // Subscribed after the default row, so only rows added later go through row-add
                // calculations and receive focus.
                devexpgc._viewModel.Source.CollectionChanged += Source_CollectionChanged;
                // Tag carries the BFD so code that holds only the grid can reach its section
                // definition.
                devexpgc.Tag = bfd;
                TotalSummary(devexpgc);
                devexpgc._viewModel._ParentGC = devexpgc;
                // With more than one BFD, each grid goes into its own tab named from the BFD
                // address. A single grid is placed directly in row 2 of mainGrid.
                if (configData.BfdList.Count() > 1)
                {
                    bfd.tabItem.Name = bfd.address + "Tab";
                    bfd.tabItem.Content = devexpgc;
                    bfd.tabItem.Header = bfd.TabName;
                    configData.tabControl.Items.Add(bfd.tabItem);
                }
                else
                {
                    devexpgc.SetValue(Grid.RowProperty, 2);
                    mainGrid.Children.Add(devexpgc);
                }
            }
        }

        /// <summary>
        /// After an editor opens in a text-like column, it selects the editor's whole text. The
        /// selection happens only if the TextEdit has SelectAllOnGotFocus set.
        /// </summary>
        private void TableView1_ShownEditor(object sender, EditorEventArgs e)
        {
            TableView tv = sender as TableView;
            if (tv != null)
            {
                GridControl gc = tv.Parent as GridControl;
                if (gc != null)
                {
                    if (gc.CurrentColumn != null && gc.CurrentColumn.Tag != null)
                    {
                        var tag = gc.CurrentColumn.Tag as TransColumnPropertiesData;
                        if (tag != null)
                        {
                            if (tag.DataType.Equals(FDataTypes.Amount.ToString()) || tag.DataType.Equals(FDataTypes.Text.ToString()) || tag.DataType.Equals(FDataTypes.Qty.ToString())
                                || tag.DataType.Equals(FDataTypes.BarcodeText.ToString()) || tag.DataType.Equals(FDataTypes.Custom.ToString())
                                || tag.DataType.Equals(FDataTypes.ComboText.ToString()) || tag.DataType.Equals(FDataTypes.Listbox.ToString()) || tag.DataType.Equals(FDataTypes.Hyperlink.ToString()))
                            {
                                // Queued on the dispatcher at Input priority, so SelectAll runs
                                // after the current editor-shown processing instead of inside it.
                                gc.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (e.Editor is TextEdit && (e.Editor as TextEdit).SelectAllOnGotFocus)
                                        (e.Editor as TextEdit).SelectAll();
                                }), System.Windows.Threading.DispatcherPriority.Input);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For Listbox columns, it rewrites the filter popup's item captions. Each caption is
        /// mapped from the stored id to the name in the column's ComboBoxEdit source.
        /// </summary>
        private void tableView1_ShowFilterPopup(object sender, FilterPopupEventArgs e)
        {
            if (e.Column != null && e.Column.Tag != null)
            {
                if (e.Column.Tag is TransColumnPropertiesData)
                {
                    var tag = e.Column.Tag as TransColumnPropertiesData;
                    if (tag.DataType.Equals(FDataTypes.Listbox.ToString()))
                    {
                        if (tag.Element != null)
                        {
                            var listbox = tag.Element as ComboBoxEdit;
                            if (listbox != null)
                            {
                                List<CommonMstData> data = new List<CommonMstData>();
                                if (listbox != null)
                                {
                                    if (listbox.ItemsSource != null)
                                        data = listbox.ItemsSource as List<CommonMstData>;
                                }
                                // Each popup item's EditValue is matched as a string against
                                // CommonMstData.Id. For example, EditValue 12 with an entry {Id
                                // 12, Name "North"} shows "North".
                                var items = e.ComboBoxEdit.ItemsSource as System.Collections.Generic.IList<object>;
                                for (int i = 0; i < items.Count; i++)
                                {
                                    if (items[i] is CustomComboBoxItem)
                                    {
                                        string displayval = (items[i] as CustomComboBoxItem).EditValue.ToString();
                                        var collection = data.Where(x => x.Id.ToString().Equals(displayval)).ToList();
                                        if (collection != null && collection.Count > 0)
                                        {
                                            (items[i] as CustomComboBoxItem).DisplayValue = collection[0].Name;
                                        }
                                        else
                                        {
                                            // An unmatched "0" is shown blank. Other unmatched
                                            // values keep their existing caption.
                                            if (displayval.Equals("0"))
                                                (items[i] as CustomComboBoxItem).DisplayValue = string.Empty;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes totals once the grid is loaded, so the Sum items added by TotalSummary
        /// reflect the rows present at that point.
        /// </summary>
        void degc_Loaded(object sender, RoutedEventArgs e)
        {
            TransDevExpGridControl gc = sender as TransDevExpGridControl;
            if (gc != null)
            {
                gc.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Reacts only to changes that report a non-negative NewStartingIndex, such as adds.
        /// Removes and resets report -1 and are ignored.
        /// </summary>
        void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableCollection<FTransDynamicData> coll = sender as ObservableCollection<FTransDynamicData>;
            if (coll != null && coll.Count > 0)
            {
                if (e.NewStartingIndex >= 0 && coll.Count > e.NewStartingIndex)
                {
                    if (configDataForFocus.BfdList != null && configDataForFocus.BfdList.Count > 0)
                    {
                        // Finds which BFD's grid owns this collection by testing whether its
                        // Source contains the collection's first row. The loop stops at the first
                        // match.
                        for (int i = 0; i < configDataForFocus.BfdList.Count(); i++)
                        {
                            TransDevExpGridControl grid = configDataForFocus.BfdList[i].DevExpGC as TransDevExpGridControl;
                            if (grid != null)
                            {
                                if (grid._viewModel.Source.Count > 0)
                                {
                                    if (grid._viewModel.Source.Contains(coll[0]))
                                    {
                                        FIDevExpHelper desHelp = new FIDevExpHelper();
                                        // Row-add calculations run for the owning BFD's address on
                                        // the new row, and then that row becomes the focused row.
                                        desHelp.RowAddFunctionsCalculations(configDataForFocus.BfdList[i].address, coll[e.NewStartingIndex], configDataForFocus);
                                        TableView tableview = grid.View as TableView;
                                        if (tableview != null)
                                        {
                                            tableview.FocusedRow = coll[e.NewStartingIndex];
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies an edited cell value into the current row's FTransDynamicData as the value
        /// changes, instead of waiting for the edit to be committed.
        /// </summary>
        private void tableView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableView view = sender as TableView;
            if (view != null)
            {
                if (e.OldValue != e.Cell.Value)
                {
                    object val = e.Cell.Value;
                    TransDevExpGridControl grid = view.Parent as TransDevExpGridControl;
                    if (grid != null)
                    {
                        if (grid.CurrentItem != null)
                        {
                            var tag = e.Column.Tag as TransColumnPropertiesData;
                            FTransDynamicData expd = grid.CurrentItem as FTransDynamicData;
                            if (expd != null)
                            {
                                // Only the part before the first '.' of FieldName is the
                                // dictionary key. For example, "Qty.Value" stores into "Qty".
                                string[] strcolnums = e.Column.FieldName.Split('.');
                                if (strcolnums.Count() > 0)
                                {
                                    var colValues = expd.GetValue(strcolnums[0]);
                                    // The stored value is linked to the column's editor element
                                    // before the new value is written, so later processing of that
                                    // value can reach the editor.
                                    if (colValues != null)
                                        colValues.Element = tag.Element;
                                    expd.WithoutOldTValueAssignKeyValue(strcolnums[0], val);
                                }
                                // Checkbox columns additionally run CheckBoxProcess on every
                                // change of value.
                                if (tag != null && tag.DataType.Equals("CheckBox"))
                                {
                                    if (_ifctrls != null)
                                    {
                                        _ifctrls.CheckBoxProcess(sender, tag, expd);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a Sum total for each column whose DataType is "Qty" or "Amount". The display format
        /// uses the session's decimal places. For example, amount decimal places of 2 gives "N2",
        /// which shows 1234.5 as 1,234.50.
        /// </summary>
        public void TotalSummary(TransDevExpGridControl gc)
        {
            for (int i = 0; i < gc.Columns.Count; i++)
            {
                if (gc.Columns[i].Tag != null)
                {
                    var tag = gc.Columns[i].Tag as TransColumnPropertiesData;
                    if (tag != null)
                    {
                        if (tag.DataType.Equals("Qty") || tag.DataType.Equals("Amount"))
                        {
                            var td = new DevExpGridSummaryItem();
                            td.SummaryType = SummaryItemType.Sum;
                            td.FieldName = tag.ColumnName;
                            td.ShowInColumn = tag.ColumnName;
                            if (tag.DataType == "Amount")
                            {
                                td.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                            }
                            else if (tag.DataType == "Qty")
                            {
                                td.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                            }
                            gc.TotalSummary.Add(td);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the Shift or Ctrl flag when either side's key is released.
        /// </summary>
        private void degc_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                shiftClicked = false;
            }
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                ctrlClicked = false;
            }
        }

        /// <summary>
        /// Sets the Shift or Ctrl flag on press. These are separate ifs, but a single key event can
        /// match only one of them.
        /// </summary>
        private void degc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                shiftClicked = true;
            }
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                ctrlClicked = true;
            }
        }

        /// <summary>
        /// Adds the BFD's context menu items to the grid's body menu, stores hidden-column values
        /// and creates the view model from the loaded, visible columns ordered by Position. Any
        /// exception is caught and the grid is returned as it stands at that point.
        /// </summary>
        public TransDevExpGridControl GetDevExpTransGridControl(BFD bfd, TransDevExpGridControl tdevExpGC, IFControls ifControls)
        {
            TransColumnPropertiesData[] colParams;
            try
            {
                if (bfd._menuItemsList != null && bfd._menuItemsList.Count() > 0)
                {
                    foreach (CustomMenuItem mainIt in bfd._menuItemsList)
                    {
                        tdevExpGC.bodyContextMenu.Items.Add(mainIt);
                    }
                }
                InvisibleColumnsAddingToDictionary(bfd.bodyColsList.ToArray(), tdevExpGC._bodyDict);
                colParams = bfd.bodyColsList.Where(x => x.Unload == false).Where(x => x.IsHidden == false).OrderBy(x => x.Position).ToArray();
                // With no loaded visible columns, _viewModel is left as it was and not replaced.
                if (colParams != null && colParams.Count() > 0)
                {
                    tdevExpGC._viewModel = new FIAdvGridControlViewModel(colParams.ToList(), tdevExpGC._bodyDict, _ifctrls);
                }
            }
            catch { }
            return tdevExpGC;
        }

        /// <summary>
        /// Creates a value entry for every hidden column, whether loaded or not, keyed by
        /// ColumnName. When names repeat, the first entry in Position order is kept.
        /// </summary>
        private void InvisibleColumnsAddingToDictionary(TransColumnPropertiesData[] columnsList, Dictionary<string, FTransValuesData> dict)
        {
            TransColumnPropertiesData[] colParams = columnsList.Where(x => x.IsHidden == true).OrderBy(x => x.Position).ToArray();
            if (colParams != null && colParams.Count() > 0)
            {
                for (int k = 0; k < colParams.Count(); k++)
                {
                    FTransValuesData tvalData;
                    FIDevExpHelper desHelp = new FIDevExpHelper();
                    tvalData = desHelp.GetFTValuesData(colParams[k], null, _ifctrls);
                    if (!dict.ContainsKey(colParams[k].ColumnName))
                    {
                        dict.Add(colParams[k].ColumnName, tvalData);
                    }
                }
            }
        }

        #region TransDevExpGridControl Process...

        private void TransDevExpGridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeydownProcess(sender, e);
        }

        /// <summary>
        /// Decides per key before the grid's own handling. Setting e.Handled stops the default
        /// behaviour for navigation that is done here.
        /// </summary>
        private void PreviewKeydownProcess(object sender, KeyEventArgs e)
        {
            TransDevExpGridControl grid = sender as TransDevExpGridControl;
            if (grid != null)
            {
                TableView view = grid.View as TableView;
                if (view != null)
                {
                    // Tab and Shift+Tab are handled entirely by TabClickFocusToNextControl,
                    // including leaving the grid.
                    if (e.Key == Key.Tab)
                    {
                        TabClickFocusToNextControl(grid, view, e);
                    }
                    else if (e.Key == Key.Left)
                    {
                        if (grid.CurrentColumn != null && grid.CurrentColumn.VisibleIndex > 0)
                        {
                            GridColumn column = null;
                            // With a current row, read-only columns are skipped. Without one, the
                            // adjacent column is taken whatever its ReadOnly flag.
                            if (grid.CurrentItem != null)
                                column = GetLeftClickEditableColumns(view, grid.CurrentColumn.VisibleIndex);
                            else
                                column = GetLeftClickEditableColumnsForSP(view, grid.CurrentColumn.VisibleIndex);
                            if (column != null)
                            {
                                grid.CurrentColumn = column as GridColumn;
                            }
                            else
                            {
                                // When no editable column lies to the left, focus wraps to the
                                // previous row's right-most editable column. Starting from
                                // VisibleColumns.Count makes the search begin at the last column.
                                if (grid._viewModel != null && grid._viewModel.Source != null && grid._viewModel.Source.Count > 0)
                                {
                                    int nextIndex = grid._viewModel.Source.IndexOf(grid.CurrentItem as FTransDynamicData);
                                    if (nextIndex > 0)
                                    {
                                        grid.CurrentItem = grid._viewModel.Source[nextIndex - 1];
                                        grid.CurrentColumn = null;
                                        GridColumn col = GetLeftClickEditableColumns(view, view.VisibleColumns.Count);
                                        grid.CurrentColumn = col;
                                    }
                                }
                            }
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Right)
                    {
                        // Right arrow moves only within the row and never wraps to the next row.
                        // The key is marked handled even when no editable column is found.
                        if (grid.CurrentColumn != null && grid.CurrentColumn.VisibleIndex < view.VisibleColumns.Count - 1)
                        {
                            GridColumn column = null;
                            if (grid.CurrentItem != null)
                                column = GetRightClickEditableColumns(view, grid.CurrentColumn.VisibleIndex);
                            else
                                column = GetRightClickEditableColumnsForSP(view, grid.CurrentColumn.VisibleIndex);
                            if (column != null)
                            {
                                grid.CurrentColumn = column as GridColumn;
                            }
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Return || e.Key == Key.Space)
                    {
                        // Return and Space act on the current cell. A column with a CellTemplate
                        // that yields a Button triggers ButtonProcess, and a template-less
                        // CheckBox column triggers CheckBoxProcess.
                        if (grid.CurrentColumn != null)
                        {
                            if (grid.CurrentColumn.CellTemplate != null)
                            {
                                // LoadContent builds a new instance of the template's root
                                // element. ButtonProcess therefore gets that fresh control, not
                                // the button shown in the cell.
                                var ctrl = grid.CurrentColumn.CellTemplate.LoadContent() as UIElement;
                                if(ctrl != null)
                                {
                                    FTransDynamicData expd = grid.CurrentItem as FTransDynamicData;
                                    if (grid.CurrentColumn.Tag != null)
                                    {
                                        var tag = grid.CurrentColumn.Tag as TransColumnPropertiesData;
                                        if (tag != null)
                                        {
                                            if (ctrl is System.Windows.Controls.Button)
                                            {
                                                if (_ifctrls != null)
                                                {
                                                    _ifctrls.ButtonProcess(ctrl, tag, expd);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                TransColumnPropertiesData tag = grid.CurrentColumn.Tag as TransColumnPropertiesData;
                                if (tag != null && tag.DataType.Equals("CheckBox"))
                                {
                                    if (_ifctrls != null)
                                    {
                                        FTransDynamicData expd = grid.CurrentItem as FTransDynamicData;
                                        if (expd != null)
                                        {
                                            _ifctrls.CheckBoxProcess(sender, tag, expd);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else if ((e.Key == Key.Up || e.Key == Key.Down))
                    {

                    }
                    else if (e.Key == Key.Delete)
                    {
                        // Deletes the current row only when the focus is on the sequence-number
                        // column and the body context menu has items. A null current column throws
                        // inside the try and is caught, so nothing is deleted.
                        try
                        {
                            if (grid.CurrentColumn.FieldName.Equals(FCols.FUSeqNo.ToString()))
                            {
                                if (_ifctrls != null)
                                {
                                    if (grid.bodyContextMenu != null && grid.bodyContextMenu.Items.Count > 0)
                                    {
                                        FIDevExpHelper desHelp = new FIDevExpHelper();
                                        desHelp.DeleteRowInDevExpGrid(_bfd, this._ifctrls, configDataForFocus._editTransDetails._EditTransId, configDataForFocus._editTransDetails.EditCatogery);
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                    else if (ctrlClicked)
                    {
                        if (e.Key == Key.C)
                        {
                            if (grid.CurrentItem != null)
                            {
                                if (_bfd.EnableCopyPasteRows == true)
                                {
                                    copyRowData = grid.CurrentItem as FTransDynamicData;
                                }
                            }
                        }
                        else if (e.Key == Key.V)
                        {
                            if (_bfd.EnableCopyPasteRows == true)
                            {
                                if (copyRowData != null)
                                {
                                    // Pasting also needs at least one row already in Source and
                                    // copy/paste enabled on _bfd.
                                    if (grid._viewModel != null && grid._viewModel.Source != null && grid._viewModel.Source.Count > 0)
                                    {
                                        FIDevExpHelper desHelp = new FIDevExpHelper();
                                        desHelp.PasteCopyRowInGridControl(grid, _bfd, copyRowData, _ifctrls);
                                    }
                                }
                            }
                        }
                        else if (e.Key == Key.K)
                        {
                            try
                            {
                                if (_ifctrls != null)
                                {
                                    if (grid._viewModel != null && grid._viewModel.Source != null && grid._viewModel.Source.Count > 0)
                                    {
                                        FIDevExpHelper desHelp = new FIDevExpHelper();
                                        desHelp.RowModifyProcessInDevExpGrid(_bfd, this._ifctrls);
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                    else
                    {
                        // Any other key goes to the shared FIControlEvents key handling with the
                        // grid as sender.
                        if (_ifctrls != null)
                        {
                            FIControlEvents helper = new FIControlEvents(_ifctrls);
                            helper.txt_PreviewKeyDown(grid, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves Tab focus. With a current row, it moves between editable cells, Shift+Tab wraps to
        /// the previous row and Tab past the last cell leaves the grid. Without a current row, it
        /// moves between adjacent columns and then on into the first row.
        /// </summary>
        private void TabClickFocusToNextControl(TransDevExpGridControl grid, TableView view, KeyEventArgs e)
        {
            GridColumn column = null;
            if (grid.CurrentItem != null)
            {
                if (shiftClicked)
                {
                    if (grid.CurrentColumn != null && grid.CurrentColumn.VisibleIndex > 0)
                    {
                        column = GetLeftClickEditableColumns(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column as GridColumn;
                        }
                        else
                        {
                            // Shift+Tab from the first editable cell moves to the previous row's
                            // last editable column. On the first row, nothing moves but the key is
                            // still marked handled.
                            if (grid._viewModel != null && grid._viewModel.Source != null && grid._viewModel.Source.Count > 0)
                            {
                                int nextIndex = grid._viewModel.Source.IndexOf(grid.CurrentItem as FTransDynamicData);
                                if (nextIndex > 0)
                                {
                                    grid.CurrentItem = grid._viewModel.Source[nextIndex - 1];
                                    grid.CurrentColumn = null;
                                    if (shiftClicked)
                                    {
                                        GridColumn col = GetLeftClickEditableColumns(view, view.VisibleColumns.Count);
                                        grid.CurrentColumn = col;
                                    }
                                }
                            }
                        }
                        e.Handled = true;
                    }
                }
                else
                {
                    // Tab before the last visible column moves right, skipping read-only columns.
                    if (grid.CurrentColumn.VisibleIndex < view.VisibleColumns.Count - 1)
                    {
                        column = GetRightClickEditableColumns(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column as GridColumn;
                        }
                        e.Handled = true;
                    }
                    else
                    {
                        // Focus leaves the grid only from the last column of the last visible row.
                        // For example, with 3 rows and 6 columns, this needs FocusedRowHandle 2
                        // and column index 5, and focus then goes to the first header control. In
                        // other cases e.Handled stays false and the grid's default Tab applies.
                        if (grid.VisibleRowCount == view.FocusedRowHandle + 1 && view.VisibleColumns.Count == grid.CurrentColumn.VisibleIndex + 1)
                        {
                            if (configDataForFocus.HeaderColsList != null)
                            {
                                FV2DesignerHelper helper = new FV2DesignerHelper();
                                helper.FirstControlFocus(configDataForFocus.HeaderColsList.ToArray());
                                view.FocusedRow = null;
                            }
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {
                // With no current row, Shift+Tab takes the adjacent left column without checking
                // ReadOnly.
                if (shiftClicked)
                {
                    if (grid.CurrentColumn.VisibleIndex > 0)
                    {
                        column = GetLeftClickEditableColumnsForSP(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column as GridColumn;
                        }
                        e.Handled = true;
                    }
                }
                else
                {
                    if (grid.CurrentColumn.VisibleIndex < view.VisibleColumns.Count - 1)
                    {
                        column = GetRightClickEditableColumnsForSP(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column as GridColumn;
                            // After moving right, this fixed row handle is focused and the editor
                            // is opened on it.
                            view.FocusedRowHandle = -999997;
                            view.ShowEditor();
                        }
                        e.Handled = true;
                    }
                    else
                    {
                        // Tab from the last column with no current row jumps to the first row.
                        // Passing -1 makes the search start at visible column 0 and take the first
                        // editable column.
                        if (grid._viewModel != null && grid._viewModel.Source != null && grid._viewModel.Source.Count > 0)
                        {
                            grid.CurrentItem = grid._viewModel.Source[0];
                            grid.CurrentColumn = null;
                            GridColumn col = GetRightClickEditableColumns(view, -1);
                            if (col != null)
                            {
                                grid.CurrentColumn = col;
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches leftwards from visibleIndex - 1 through each column until one is not read-only,
        /// and returns null if none is. For example, from index 3 with column 2 read-only and
        /// column 1 editable, it returns column 1.
        /// </summary>
        GridColumn GetLeftClickEditableColumns(TableView view, int visibleIndex)
        {
            if (visibleIndex - 1 >= 0)
            {
                GridColumn data = view.VisibleColumns[visibleIndex - 1];
                if (data.ReadOnly == false)
                    return data;
                else
                    return GetLeftClickEditableColumns(view, visibleIndex = visibleIndex - 1);
            }
            return null;
        }

        /// <summary>
        /// Searches rightwards from visibleIndex + 1 through each column until one is not
        /// read-only. The lower bound of -1 allows a search that starts at column 0, and it returns
        /// null past the last column.
        /// </summary>
        GridColumn GetRightClickEditableColumns(TableView view, int visibleIndex)
        {
            if (visibleIndex >= -1 && view.VisibleColumns.Count > visibleIndex + 1)
            {
                GridColumn data = view.VisibleColumns[visibleIndex + 1];
                if (data.ReadOnly == false)
                    return data;
                else
                    return GetRightClickEditableColumns(view, visibleIndex = visibleIndex + 1);
            }
            return null;
        }

        /// <summary>
        /// Returns only the immediate left neighbour, without a ReadOnly check. It returns null at
        /// index 0.
        /// </summary>
        GridColumn GetLeftClickEditableColumnsForSP(TableView view, int visibleIndex)
        {
            if (visibleIndex - 1 >= 0)
            {
                return view.VisibleColumns[visibleIndex - 1];
            }
            return null;
        }

        /// <summary>
        /// Returns only the immediate right neighbour, without a ReadOnly check. It returns null
        /// for the last column or a negative index.
        /// </summary>
        GridColumn GetRightClickEditableColumnsForSP(TableView view, int visibleIndex)
        {
            if (visibleIndex >= 0 && view.VisibleColumns.Count > visibleIndex + 1)
            {
                return view.VisibleColumns[visibleIndex + 1];
            }
            return null;
        }
        #endregion

        #region tableView1_HiddenEditor

        /// <summary>
        /// When a column loses keyboard focus on a current row, it compares the cell with its old
        /// value. LostKeyboardFocus is raised on _ifctrls only when CheckColumnValueWithOldValue
        /// returns true.
        /// </summary>
        public void tableView1_HiddenEditor(object sender, EditorEventArgs e)
        {
            TableView gc = sender as TableView;
            if (_ifctrls != null)
            {
                TransDevExpGridControl tableview1 = gc.Parent as TransDevExpGridControl;
                if (tableview1 != null)
                {
                    if (tableview1.CurrentItem != null)
                    {
                        if (e.Column.Tag != null)
                        {
                            TransColumnPropertiesData c1 = e.Column.Tag as TransColumnPropertiesData;
                            if (c1 != null)
                            {
                                FTransDynamicData data = tableview1.CurrentItem as FTransDynamicData;
                                if (data != null)
                                {
                                    FIControlEvents helper = new FIControlEvents();
                                    if (helper.CheckColumnValueWithOldValue(c1, data))
                                    {
                                        _ifctrls.LostKeyboardFocus(gc.Parent, c1, data);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}

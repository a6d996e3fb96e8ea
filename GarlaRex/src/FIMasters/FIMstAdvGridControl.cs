/*
 * Sets up a DevExpress grid for one body section of a master form and then handles that grid's
 * keyboard, editing, filter and row events. DevExpressDataGridDesignProcess first stores the
 * features data, the section and the controls interface in fields, and wires the handlers. It then
 * builds the view model's columns and hidden values, adds an optional blank row, applies
 * templates, binding and a table view, and registers sum summaries. Last, it places the grid in a
 * tab or in the main layout grid. The handlers read those fields, so the setup must run before any
 * event fires, and each new setup call overwrites them. Along with the shift/ctrl flags and the
 * copied row, they drive column navigation, row-add calculations and callbacks into IFMstControls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using System.Windows.Data;
using System.Collections.Specialized;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using TalleTor.Constants;
using System.Windows.Controls.Primitives;

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// Holds setup state per instance, so every grid processed by one instance shares the same
    /// stored section, features data, modifier flags and copied row.
    /// </summary>
    public class FIMstAdvGridControl
    {
        /// <summary>
        /// Callback interface used by every handler; the constructor sets it and
        /// DevExpressDataGridDesignProcess replaces it, and handlers check it for null before
        /// calling it.
        /// </summary>
        public IFMstControls _ifctrls;

        public FIMstAdvGridControl(IFMstControls ifcontrols)
        {
            _ifctrls = ifcontrols;
        }

        /// <summary>
        /// For processing the DevExpress GridControl. To add columns, collections etc
        /// </summary>
        /// <param name="bfd"></param>
        /// <param name="mainGrid"></param>
        /// <param name="configData"></param>
        /// <param name="ifControls"></param>
        public void DevExpressDataGridDesignProcess(MstBFD bfd, CustomGrid mainGrid, FMstFeaturesData configData, IFMstControls ifControls)
        {
            // Only an FMstDevExpGridControl is processed; for any other grid type the method
            // returns without storing state or wiring events.
            if (bfd.DevExpGC is FMstDevExpGridControl)
            {
                // These fields must be set first, because the later steps (the view model in
                // GetDevExpTransGridControl and all handlers) read them rather than the
                // parameters.
                configDataForFocus = configData;
                _ifctrls = ifControls;
                _bfd = bfd;
                FMstDevExpGridControl degc = bfd.DevExpGC as FMstDevExpGridControl;

                // Handlers are added on every call, so processing the same grid twice attaches
                // them twice.
                degc.PreviewKeyDown += new KeyEventHandler(FMstDevExpGridControl_PreviewKeyDown);

                degc.Loaded += new RoutedEventHandler(degc_Loaded);
                degc.KeyDown += new KeyEventHandler(degc_KeyDown);
                degc.KeyUp += new KeyEventHandler(degc_KeyUp);

                // Builds _viewModel and the hidden-column dictionary and returns the same grid
                // instance; if there are no visible columns or an exception occurs, the previous
                // _viewModel is kept.
                degc = GetDevExpTransGridControl(bfd, degc, ifControls);

                // A zero flag adds one blank row built from _bodyDict defaults; this happens
                // before Source_CollectionChanged is subscribed, so this row gets no row-add
                // calculations or automatic focus.
                if (bfd.DontRequiredDefaultRow == 0)
                {
                    degc._viewModel.Source.Add(new FMstDynamicData(new FV2DesignerHelper().GetDefaultDictionary(degc._bodyDict)));
                }

                // A zero minimum means "not configured" and falls back to 220; for example
                // MinDevExpGridHeight 300 gives MinHeight 300, while MaxHeight is fixed at 450.
                if (bfd.MinDevExpGridHeight == 0)
                    degc.MinHeight = 220;
                else
                    degc.MinHeight = bfd.MinDevExpGridHeight;

                degc.MaxHeight = 450;

                degc.HorizontalAlignment = HorizontalAlignment.Stretch;
                degc.VerticalAlignment = VerticalAlignment.Stretch;

                //for template select
                ResourceDictionary resources = new ResourceDictionary();
                // Column templates come from a named resource in the GarlaRex assembly; the
                // selector picks a template for each entry of ColumnsSource.
                resources.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/FIAdvGridTemplates.xaml", UriKind.RelativeOrAbsolute);
                degc.ColumnGeneratorTemplateSelector = (DataTemplateSelector)resources["ColumnTemplateSelector"];

                //for bind data
                Binding b1 = new Binding("Source");
                // The binding path "Source" resolves against the DataContext set two lines later,
                // so ItemsSource follows the view model's Source collection through
                // GridBindingHelper's attached property.
                b1.Mode = BindingMode.TwoWay;
                b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                degc.SetBinding(GridBindingHelper.ItemsSourceProperty, b1);
                degc.DataContext = degc._viewModel;
                // Columns are generated from the view model's Columns list instead of being
                // declared, so column order and type come from the ordered list built in
                // GetDevExpTransGridControl.
                degc.ColumnsSource = degc._viewModel.Columns;

                #region View

                // One new table view is created per grid; the settings below hide the group panel,
                // show an auto-filter row and totals, disable sorting, and open editors on mouse
                // down.
                DevExpTableView tableView1 = new DevExpTableView();

                tableView1.Name = "tableView1";

                tableView1.AllowPerPixelScrolling = true;
                tableView1.ShowTotalSummary = true;
                tableView1.AllowChangeColumnParent = true;
                tableView1.ShowGroupedColumns = true;
                tableView1.GroupSummaryDisplayMode = DevExpress.Xpf.Grid.GroupSummaryDisplayMode.AlignByColumns;
                tableView1.ShowAutoFilterRow = true;
                tableView1.ShowGroupPanel = false;
                tableView1.AllowEditing = true;
                tableView1.AllowSorting = false;
                tableView1.EditorShowMode = DevExpress.Xpf.Core.EditorShowMode.MouseDown;
                // Horizontal virtualization is turned off, so cells for all columns are created
                // instead of only the ones scrolled into view.
                tableView1.AllowHorizontalScrollingVirtualization = false;
                tableView1.UseLightweightTemplates = DevExpress.Xpf.Grid.UseLightweightTemplates.None;

                // Editor focus loss, cell edits, filter popups and editor display are all routed
                // to this instance, which is why the handlers rely on the fields stored at the
                // start.
                tableView1.GridColumnLostKeyBoardFocusEvent += new DevExpTableView.GridColumnEditorEventHandler(tableView1_HiddenEditor);
                tableView1.CellValueChanging += new CellValueChangedEventHandler(tableView1_CellValueChanging);
                tableView1.ShowFilterPopup += new FilterPopupEventHandler(tableView1_ShowFilterPopup);

                tableView1.ShownEditor += TableView1_ShownEditor;

                degc.View = tableView1;

                // Row and cell appearance come from a second resource dictionary; the keys used
                // below must exist in that file.
                ResourceDictionary resources1 = new ResourceDictionary();
                resources1.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/FIGridControlStyles.xaml", UriKind.RelativeOrAbsolute);

                tableView1.DataRowTemplate = (DataTemplate)resources1["GridControlFocusedRowStyle"];
                tableView1.RowStyle = (Style)resources1["GridControlRowStyle"];
                tableView1.CellStyle = (Style)resources1["GridControlCellStyle"];


                // Subscribed only after the default row is added; from here on, each insert into
                // Source triggers row-add calculations and moves focus to the new row.
                degc._viewModel.Source.CollectionChanged += new NotifyCollectionChangedEventHandler(Source_CollectionChanged);

                #endregion

                // The grid's Tag keeps its section so other code can find the section from the
                // grid.
                degc.Tag = bfd;

                // Adds sum summaries for the Qty and Amount columns currently in gc.Columns.
                TotalSummary(degc);

                // Back-reference from the view model to the grid that displays it.
                degc._viewModel._ParentGC = degc;

                // With more than one section, each grid goes into its own tab named from the
                // address, e.g. address "Body1" gives tab name "Body1Tab"; a single grid goes into
                // row 2 of mainGrid.
                if (configData.BfdList.Count() > 1)
                {
                    bfd.tabItem.Name = (bfd.address + "Tab");
                    bfd.tabItem.Content = degc;
                    bfd.tabItem.Header = bfd.TabName;

                    configData.tabControl.Items.Add(bfd.tabItem);
                }
                else
                {
                    degc.SetValue(Grid.RowProperty, 2);
                    mainGrid.Children.Add(degc);
                }
            }
        }

        /// <summary>
        /// For drop-down, check box, boolean, date and time columns, schedules text selection after
        /// the editor appears; the grid is found through the view's Parent.
        /// </summary>
        private void TableView1_ShownEditor(object sender, EditorEventArgs e)
        {
            TableView view = sender as TableView;
            if (view != null)
            {
                GridControl grid = view.Parent as GridControl;
                if (grid != null)
                {
                    if (grid.CurrentColumn != null && grid.CurrentColumn.Tag != null)
                    {
                        FMstColumnPropertiesData cg = grid.CurrentColumn.Tag as FMstColumnPropertiesData;
                        if (cg != null)
                        {
                            // Control type
                            if (cg.DataType.Equals(FDataTypes.DropDown.ToString()) || cg.DataType.Equals(FDataTypes.RoundCrtl.ToString()) ||
                                                                        cg.DataType.Equals(FDataTypes.ColCheckBox.ToString()) || cg.DataType.Equals(FDataTypes.Date.ToString()) ||
                                                                        cg.DataType.Equals(FDataTypes.Boolean.ToString()) || cg.DataType.Equals(FDataTypes.DateTime.ToString()) ||
                                                                        cg.DataType.Equals(FDataTypes.Time.ToString()) || cg.DataType.Equals(FDataTypes.CheckBox.ToString()))
                            {
                                // The call is queued at Input priority, so it runs after the
                                // editor has finished showing; it selects the text only when the
                                // editor is a TextEdit whose SelectAllOnGotFocus is set.
                                grid.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    if ((e.Editor as TextEdit) != null && (e.Editor as TextEdit).SelectAllOnGotFocus)
                                        (e.Editor as TextEdit).SelectAll();
                                }), DispatcherPriority.Input);
                            }
                        }
                    }
                }
            }
        }

        // Change the filter popup values for ComboBox column
        private void tableView1_ShowFilterPopup(object sender, FilterPopupEventArgs e)
        {
            // Only drop-down columns whose Element is a ComboBoxEdit are changed; for other
            // columns the popup keeps its default entries.
            if (e.Column != null && e.Column.Tag != null && e.Column.Tag is FMstColumnPropertiesData)
            {
                FMstColumnPropertiesData cg = e.Column.Tag as FMstColumnPropertiesData;
                if (cg.DataType.Equals(FDataTypes.DropDown.ToString()))
                {
                    if (cg.Element != null)
                    {
                        ComboBoxEdit comboBoxEdit1 = cg.Element as ComboBoxEdit;
                        if (comboBoxEdit1 != null)
                        {
                            // The editor's own items (CommonMstData with Id and Name) are the
                            // lookup table used to turn stored ids into readable names.
                            List<CommonMstData> itemsSource = new List<CommonMstData>();
                            if (comboBoxEdit1 != null)
                            {
                                if (comboBoxEdit1.ItemsSource != null)
                                    itemsSource = comboBoxEdit1.ItemsSource as List<CommonMstData>;
                            }

                            // Each filter entry holds a raw stored id as its EditValue; only
                            // CustomComboBoxItem entries are rewritten.
                            IList<object> items = e.ComboBoxEdit.ItemsSource as IList<object>;
                            for (int i = 0; i < items.Count; i++)
                            {
                                if (items[i] is DevExpress.Xpf.Grid.CustomComboBoxItem)
                                {
                                    var id = (items[i] as DevExpress.Xpf.Grid.CustomComboBoxItem).EditValue;

                                    string displayval = id.ToString();
                                    // Matching compares the id's string form with each Id's string
                                    // form and takes the first match, e.g. EditValue 5 and an item
                                    // with Id 5 and Name "North" shows "North".
                                    List<CommonMstData> filteredNames = itemsSource.Where(x => x.Id.ToString().Equals(displayval)).ToList();
                                    if (filteredNames != null && filteredNames.Count > 0)
                                    {
                                        (items[i] as DevExpress.Xpf.Grid.CustomComboBoxItem).DisplayValue = filteredNames[0].Name;
                                    }
                                    else
                                    {
                                        // An unmatched id of "0" is shown blank; any other
                                        // unmatched id keeps its default display text.
                                        if (displayval.Equals("0"))
                                            (items[i] as DevExpress.Xpf.Grid.CustomComboBoxItem).DisplayValue = string.Empty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loaded event for dev express GridControl
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void degc_Loaded(object sender, RoutedEventArgs e)
        {
            // Recalculates the footer totals once the grid is loaded, so the sums reflect rows
            // added before loading.
            FMstDevExpGridControl gc = sender as FMstDevExpGridControl;
            if (gc != null)
            {
                gc.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// The features data from the last setup call; it lists every section, so one handler can
        /// search all section grids, and it also holds header controls and edit-transaction
        /// details.
        /// </summary>
        FMstFeaturesData configDataForFocus;

        /// <summary>
        /// For set the EditTransId, add new row totalsummary update and row focus by new added row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only events with a valid NewStartingIndex pass, so removals and resets (index -1)
            // are ignored; the item at that index is treated as the new row.
            ObservableCollection<FMstDynamicData> source = sender as ObservableCollection<FMstDynamicData>;
            if (source != null && source.Count > 0 && e.NewStartingIndex >= 0 && source.Count > e.NewStartingIndex)
            {
                // The grid that owns this collection is found by checking which section's grid
                // contains the collection's first item.
                if (configDataForFocus.BfdList != null && configDataForFocus.BfdList.Count > 0)
                {
                    for (int i = 0; i < configDataForFocus.BfdList.Count(); i++)
                    {
                        FMstDevExpGridControl gc = configDataForFocus.BfdList[i].DevExpGC as FMstDevExpGridControl;

                        if (gc != null)
                        {
                            if (gc._viewModel.Source.Count > 0)
                            {
                                // The first matching section wins, e.g. an add at index 3 of a
                                // four-row source in the second section runs calculations on
                                // source[3] using that section's address.
                                if (gc._viewModel.Source.Contains(source[0]))
                                {
                                    //Add FunctionCalculations totalsummery row update filed 
                                    new FIMstDevExpHelper().RowAddFunctionsCalculations(configDataForFocus.BfdList[i].address, source[e.NewStartingIndex], configDataForFocus);
                                    // After the calculations, the new row becomes the focused row,
                                    // and the method returns so that no other section is
                                    // processed.
                                    TableView view = gc.View as TableView;
                                    if (view != null)
                                    {
                                        view.FocusedRow = source[e.NewStartingIndex];
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each edited value into the row's data object while the edit is still in progress,
        /// and forwards check box changes to the controls interface.
        /// </summary>
        private void tableView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableView view = sender as TableView;
            if (view != null)
            {
                // The new value is taken from the cell, not from the event's NewValue.
                if (e.OldValue != e.Cell.Value)
                {
                    object value = e.Cell.Value;

                    FMstDevExpGridControl grid = view.Parent as FMstDevExpGridControl;
                    if (grid != null)
                    {
                        if (grid.CurrentItem != null)
                        {
                            FMstColumnPropertiesData cg = e.Column.Tag as FMstColumnPropertiesData;

                            FMstDynamicData ds = grid.CurrentItem as FMstDynamicData;
                            if (ds != null)
                            {
                                // The dictionary key is the text before the first dot of the field
                                // name, e.g. "Qty.Value" gives "Qty"; Split always yields at least
                                // one part, so a name without a dot is used whole.
                                string[] columnFieldNameSplit = e.Column.FieldName.Split('.');
                                if (columnFieldNameSplit.Count() > 0)
                                {
                                    // The column's Element is attached to the stored value before
                                    // the new value is assigned.
                                    FMstValuesData val = ds.GetValue(columnFieldNameSplit[0]);
                                    if (val != null)
                                        val.Element = cg.Element;

                                    // Stores the new cell value under the column key through
                                    // WithoutOldTValueAssignKeyValue.
                                    ds.WithoutOldTValueAssignKeyValue(columnFieldNameSplit[0], value);
                                }

                                // Check box columns also get CheckBoxProcess, with the table view
                                // as sender.
                                if (cg != null && cg.DataType.Equals("CheckBox"))
                                {
                                    if (_ifctrls != null)
                                    {
                                        _ifctrls.CheckBoxProcess(sender, cg, ds);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a Sum summary, shown under its own column, for each column whose properties data
        /// type is Qty or Amount; other columns and columns without FMstColumnPropertiesData are
        /// skipped.
        /// </summary>
        public void TotalSummary(FMstDevExpGridControl gc)
        {
            for (int i = 0; i < gc.Columns.Count; i++)
            {
                if (gc.Columns[i].Tag != null)
                {
                    FMstColumnPropertiesData cg = gc.Columns[i].Tag as FMstColumnPropertiesData;
                    if (cg != null)
                    {
                        // The format is "N" followed by the session's decimal places, e.g. 2
                        // amount decimals gives "N2", so 1234.5 is shown as 1,234.50 in a culture
                        // that uses commas; check box columns get no summary.
                        if (cg.DataType.Equals("Qty") || cg.DataType.Equals("Amount"))
                        {
                            DevExpGridSummaryItem ti = new DevExpGridSummaryItem();
                            ti.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                            ti.FieldName = cg.ColumnName;
                            ti.ShowInColumn = cg.ColumnName;
                            if (cg.DataType == "Amount")
                            {
                                ti.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces;
                            }
                            else if (cg.DataType == "Qty")
                            {
                                ti.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces;
                            }

                            gc.TotalSummary.Add(ti);
                        }
                        else if (cg.DataType.Equals("CheckBox"))
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Modifier state is tracked from the grid's own KeyDown and KeyUp, so these flags reflect
        /// only presses that reached this grid, and all grids handled by this instance share them.
        /// </summary>
        private bool shiftClicked = false;
        private bool ctrlClicked = false;

        /// <summary>
        /// Releasing either Shift or either Ctrl key clears the matching flag.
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
        /// Because PreviewKeyDown runs for the next key only after the modifier's KeyDown has set
        /// the flag, Shift+Tab and Ctrl+C/V/K are detected in PreviewKeydownProcess.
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

        #region public FMstDevExpGridControl GetDevExpTransGridControl(MstBFD bfd, FMstDevExpGridControl tdevExpGC, IFMstControls ifControls)
        /// <summary>
        /// For get FIMstTransGridControl
        /// </summary>
        /// <param name="bfd"></param>
        /// <param name="tdevExpGC"></param>
        /// <param name="ifControls"></param>
        /// <returns></returns>
        public FMstDevExpGridControl GetDevExpTransGridControl(MstBFD bfd, FMstDevExpGridControl tdevExpGC, IFMstControls ifControls)
        {
            // Any exception here is swallowed and the grid is returned as it is, possibly with
            // menu items or hidden values only partly added.
            try
            {
                //Context menu add
                if (bfd._menuItemsList != null && bfd._menuItemsList.Count() > 0)
                {
                    foreach (CustomMenuItem item in bfd._menuItemsList)
                    {
                        tdevExpGC.bodyContextMenu.Items.Add(item);
                    }
                }

                // Hidden columns go into the row template dictionary without becoming grid
                // columns; this filter checks only IsHidden, so hidden columns marked Unload are
                // included too.
                InvisibleColumnsAddingToDictionary(bfd.bodyColsList.ToArray(), tdevExpGC._bodyDict);

                // This var for store ordered column list
                FMstColumnPropertiesData[] columnsList = bfd.bodyColsList.Where(x => !x.Unload && !x.IsHidden).OrderBy(x => x.Position).ToArray();

                // Visible columns are those neither unloaded nor hidden, ordered by Position; a
                // new view model is made only when at least one exists.
                if (columnsList != null && columnsList.Count() > 0)
                {
                    // The view model gets _ifctrls from the field, which
                    // DevExpressDataGridDesignProcess has already set to its ifControls argument.
                    tdevExpGC._viewModel = new FIMstAdvGridControlViewModel(columnsList.ToList(), tdevExpGC._bodyDict, _ifctrls);
                }
            }
            catch
            {
            }
            // The same instance that was passed in is returned, so callers may ignore the return
            // value.
            return tdevExpGC;
        }
        #endregion

        /// <summary>
        /// Hidden columns add to dictionary
        /// </summary>
        /// <param name="columnsList"></param>
        /// <param name="dict"></param>
        private void InvisibleColumnsAddingToDictionary(FMstColumnPropertiesData[] columnsList, Dictionary<string, FMstValuesData> dict)
        {
            // Builds one value per hidden column, in Position order, and adds it under the column
            // name.
            FMstColumnPropertiesData[] senderColumns = columnsList.Where(x => x.IsHidden).OrderBy(x => x.Position).ToArray();
            if (senderColumns != null && senderColumns.Count() > 0)
            {
                for (int i = 0; i < senderColumns.Count(); i++)
                {
                    FMstValuesData val = new FIMstDevExpHelper().GetFTValuesData(senderColumns[i], null, _ifctrls);
                    // For duplicate column names, the first entry wins; existing keys are never
                    // overwritten, although a value is still built for each skipped duplicate.
                    if (!dict.ContainsKey(senderColumns[i].ColumnName))
                    {
                        dict.Add(senderColumns[i].ColumnName, val);
                    }
                }
            }
        }

        /// <summary>
        /// The section from the last setup call; the Delete, copy and paste actions use it.
        /// </summary>
        MstBFD _bfd;
        /// <summary>
        /// PreviewKeyDown for any key 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FMstDevExpGridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // All preview key handling is in PreviewKeydownProcess.
            PreviewKeydownProcess(sender, e);
        }

        /// <summary>
        /// For DevExpGridControl PreviewKeyDown event process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewKeydownProcess(object sender, KeyEventArgs e)
        {
            // Handles keys in this order: Tab, Left, Right, Return or Space, Up or Down, Delete,
            // the Ctrl shortcuts, then everything else. Only the first matching branch runs, so
            // Ctrl+Tab is treated as Tab.
            FMstDevExpGridControl gc = sender as FMstDevExpGridControl;
            if (gc != null)
            {
                TableView view = gc.View as TableView;
                if (view != null)
                {
                    // Tab navigation is fully delegated, including Shift+Tab and leaving the grid
                    // for the header controls.
                    if (e.Key == Key.Tab)
                    {
                        TabClickFocusToNextControl(gc, view, e);
                    }
                    else if (e.Key == Key.Left)
                    {
                        // At the first visible column Left is not handled here, so the grid's
                        // default behaviour applies.
                        if (gc.CurrentColumn != null && gc.CurrentColumn.VisibleIndex > 0)
                        {
                            GridColumn column = null;
                            // With a current row, Left skips read-only columns; without one, it
                            // moves to the adjacent column whether read-only or not.
                            if (gc.CurrentItem != null)
                                column = GetLeftClickEditableColumns(view, gc.CurrentColumn.VisibleIndex);
                            else
                                column = GetLeftClickEditableColumnsForSP(view, gc.CurrentColumn.VisibleIndex);

                            if (column != null)
                            {
                                gc.CurrentColumn = column;
                            }
                            else
                            {
                                // When no editable column is to the left, focus wraps to the
                                // previous row's last editable column, e.g. row index 2 becomes
                                // row index 1, and the search starts from VisibleColumns.Count; on
                                // the first row nothing moves.
                                if (gc._viewModel != null && gc._viewModel.Source != null && gc._viewModel.Source.Count > 0)
                                {
                                    int focusedPos = gc._viewModel.Source.IndexOf(gc.CurrentItem as FMstDynamicData);
                                    if (focusedPos > 0)
                                    {
                                        gc.CurrentItem = gc._viewModel.Source[focusedPos - 1];
                                        gc.CurrentColumn = null;
                                        // Passing the column count makes the left search begin at
                                        // the last visible column.
                                        GridColumn column1 = GetLeftClickEditableColumns(view, view.VisibleColumns.Count);
                                        gc.CurrentColumn = column1;
                                    }
                                }
                            }
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Right)
                    {
                        // Right never wraps to the next row; at the last visible column the key is
                        // left to the grid.
                        if (gc.CurrentColumn != null && gc.CurrentColumn.VisibleIndex < view.VisibleColumns.Count - 1)
                        {
                            DevExpress.Xpf.Grid.GridColumn column = null;

                            if (gc.CurrentItem != null)
                                column = GetRightClickEditableColumns(view, gc.CurrentColumn.VisibleIndex);
                            else
                                column = GetRightClickEditableColumnsForSP(view, gc.CurrentColumn.VisibleIndex);

                            if (column != null)
                            {
                                gc.CurrentColumn = column;
                            }
                            // The key is marked handled even when no editable column was found, so
                            // focus stays put.
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Return || e.Key == Key.Space)
                    {
                        // Return and Space are not marked handled, so the grid's own handling
                        // still runs afterwards.
                        if (gc.CurrentColumn != null)
                        {
                            if (gc.CurrentColumn.CellTemplate != null)
                            {
                                // LoadContent creates a new element from the template, so
                                // ButtonProcess receives that new Button rather than the one on
                                // screen, and only Button roots trigger it.
                                UIElement cell = gc.CurrentColumn.CellTemplate.LoadContent() as UIElement;
                                if (cell != null)
                                {
                                    FMstDynamicData ds = gc.CurrentItem as FMstDynamicData;
                                    if (gc.CurrentColumn.Tag != null)
                                    {
                                        FMstColumnPropertiesData cg = gc.CurrentColumn.Tag as FMstColumnPropertiesData;
                                        if (cg != null)
                                        {
                                            if (cell is System.Windows.Controls.Button)
                                            {
                                                if (_ifctrls != null)
                                                {
                                                    _ifctrls.ButtonProcess(cell, cg, ds);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Columns without a cell template act only when their data type is
                                // CheckBox and there is a current row.
                                FMstColumnPropertiesData cg = gc.CurrentColumn.Tag as FMstColumnPropertiesData;
                                if (cg != null)
                                {
                                    if (cg.DataType.Equals("CheckBox"))
                                    {
                                        if (_ifctrls != null)
                                        { 
                                            FMstDynamicData ds = gc.CurrentItem as FMstDynamicData;
                                            if (ds != null)
                                            {
                                                _ifctrls.CheckBoxProcess(sender, cg, ds);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (e.Key == Key.Up || e.Key == Key.Down)
                    {

                    }
                    else if (e.Key == Key.Delete)
                    {
                        try
                        {
                            // Delete removes a row only from the AccTransEntries column and only
                            // when the grid has context menu items; any exception in this branch
                            // is swallowed.
                            if (gc.CurrentColumn.FieldName.Equals(FCols.AccTransEntries.ToString()))
                            {
                                if (_ifctrls != null)
                                {
                                    if (gc.bodyContextMenu != null && gc.bodyContextMenu.Items.Count > 0)
                                    {
                                        new FIMstDevExpHelper().DeleteRowInDevExpGrid(_bfd, _ifctrls, configDataForFocus._editTransDetails._EditTransId, configDataForFocus._editTransDetails.EditCatogery);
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
                        // Ctrl+C, Ctrl+V and Ctrl+K act only when the section allows it or the
                        // grid has rows; other keys pressed with Ctrl are neither handled nor
                        // forwarded.
                        if (e.Key == Key.C)
                        {
                            if (gc.CurrentItem != null)
                            {
                                if (_bfd.EnableCopyPasteRows)
                                {
                                    // Stores a reference to the current row object, which stays
                                    // until the next Ctrl+C and is shared by all grids handled by
                                    // this instance.
                                    copyRowData = gc.CurrentItem as FMstDynamicData;
                                }
                            }
                        }
                        else if (e.Key == Key.V)
                        {
                            // Paste needs copy-paste enabled on the section, a copied row, and at
                            // least one existing row in the grid.
                            if (_bfd.EnableCopyPasteRows)
                            {
                                if (copyRowData != null)
                                {
                                    if (gc._viewModel != null && gc._viewModel.Source != null && gc._viewModel.Source.Count > 0)
                                    {
                                        new FIMstDevExpHelper().PasteCopyRowInGridControl(gc, _bfd, copyRowData, this._ifctrls);
                                    }
                                }
                            }
                        }
                        else if (e.Key == Key.K)
                        {
                            // Ctrl+K runs the row modify process for the section; exceptions from
                            // it are swallowed.
                            try
                            {
                                if (_ifctrls != null)
                                {
                                    if (gc._viewModel != null && gc._viewModel.Source != null && gc._viewModel.Source.Count > 0)
                                    {
                                        new FIMstDevExpHelper().RowModifyProcessInDevExpGrid(_bfd, _ifctrls);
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
                        // Reached only for keys that matched no earlier branch. Up and Down stop
                        // in their empty branch and Ctrl combinations stop in the Ctrl branch, so
                        // neither goes to txt_PreviewKeyDown.
                        if (_ifctrls != null)
                        {
                            FIMstControlEvents mstcObj = new FIMstControlEvents(_ifctrls);
                            mstcObj.txt_PreviewKeyDown(gc, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For tab key PreviewKeyDown for DevExpGridControl TableView.
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="view"></param>
        /// <param name="e"></param>
        private void TabClickFocusToNextControl(FMstDevExpGridControl grid, TableView view, KeyEventArgs e)
        {
            // Navigation depends on whether there is a current row. With one, moves skip read-only
            // columns and may wrap between rows. Without one, moves go to adjacent columns.
            if (grid.CurrentItem != null)
            {
                // Shift+Tab at the first visible column is not handled, so default Tab behaviour
                // applies there.
                if (shiftClicked)
                {
                    if (grid.CurrentColumn != null && grid.CurrentColumn.VisibleIndex > 0)
                    {
                        GridColumn column = GetLeftClickEditableColumns(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column;
                        }
                        else
                        {
                            if (grid._viewModel != null && grid._viewModel.Source != null && grid._viewModel.Source.Count > 0)
                            {
                                int focusedPos = grid._viewModel.Source.IndexOf(grid.CurrentItem as FMstDynamicData);
                                if (focusedPos > 0)
                                {
                                    grid.CurrentItem = grid._viewModel.Source[focusedPos - 1];
                                    grid.CurrentColumn = null;
                                    if (shiftClicked)
                                    {
                                        GridColumn column1 = GetLeftClickEditableColumns(view, view.VisibleColumns.Count);
                                        grid.CurrentColumn = column1;
                                    }
                                }
                            }
                        }
                        e.Handled = true;
                    }
                }
                else
                {
                    // Plain Tab moves to the next editable column to the right and is always
                    // marked handled, even if no editable column remains.
                    if (grid.CurrentColumn.VisibleIndex < view.VisibleColumns.Count - 1)
                    {
                        DevExpress.Xpf.Grid.GridColumn column = GetRightClickEditableColumns(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column;
                        }
                        e.Handled = true;
                    }
                    else
                    {
                        // At the last visible column of the last row, e.g. handle 4 with 5 visible
                        // rows, focus goes to the first header control and the row focus is
                        // cleared; on any other row the key is left to the grid.
                        if (grid.VisibleRowCount == view.FocusedRowHandle + 1 && view.VisibleColumns.Count == grid.CurrentColumn.VisibleIndex + 1)
                        {
                            if (configDataForFocus.HeaderColsList != null)
                            {
                                FV2DesignerHelper obj1 = new FV2DesignerHelper();
                                obj1.FirstControlFocus(configDataForFocus.HeaderColsList.ToArray());
                                view.FocusedRow = null;
                            }
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {
                // Without a current row, Shift+Tab moves to the previous visible column, read-only
                // or not.
                if (shiftClicked)
                {
                    if (grid.CurrentColumn.VisibleIndex > 0)
                    {
                        GridColumn column = GetLeftClickEditableColumnsForSP(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column;
                        }
                        e.Handled = true;
                    }
                }
                else
                {
                    // Plain Tab moves to the next visible column, sets the focused row handle to
                    // the value shown, and opens its editor at once.
                    if (grid.CurrentColumn.VisibleIndex < view.VisibleColumns.Count - 1)
                    {
                        DevExpress.Xpf.Grid.GridColumn column = GetRightClickEditableColumnsForSP(view, grid.CurrentColumn.VisibleIndex);
                        if (column != null)
                        {
                            grid.CurrentColumn = column;
                            view.FocusedRowHandle = -999997;
                            view.ShowEditor();
                        }
                        e.Handled = true;
                    }
                    else
                    {
                        // At the last column with no current row, focus jumps to the first data
                        // row and its first editable column, and the key is handled only if such a
                        // column exists.
                        if (grid._viewModel != null && grid._viewModel.Source != null && grid._viewModel.Source.Count > 0)
                        {
                            grid.CurrentItem = grid._viewModel.Source[0];
                            grid.CurrentColumn = null;
                            // An index of -1 makes the right search begin at visible column 0.
                            GridColumn column = GetRightClickEditableColumns(view, -1);
                            if (column != null)
                            {
                                grid.CurrentColumn = column;
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nearest editable visible column to the left of the given index.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="visibleIndex"></param>
        /// <returns></returns>
        private GridColumn GetLeftClickEditableColumns(TableView view, int visibleIndex)
        {
            // Walks left recursively, skipping read-only columns; e.g. from index 3 with column 2
            // read-only and column 1 editable it returns column 1, and it returns null when every
            // column to the left is read-only.
            if (visibleIndex - 1 < 0)
                return null;

            GridColumn column = view.VisibleColumns[visibleIndex - 1];
            if (column.ReadOnly)
                return GetLeftClickEditableColumns(view, visibleIndex - 1);
            return column;
        }

        /// <summary>
        /// Nearest editable visible column to the right of the given index.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="visibleIndex"></param>
        /// <returns></returns>
        private GridColumn GetRightClickEditableColumns(TableView view, int visibleIndex)
        {
            // Walks right recursively, skipping read-only columns; -1 is accepted so that the
            // search can start at column 0, and null means no editable column remains.
            if (visibleIndex < -1 || view.VisibleColumns.Count <= visibleIndex + 1)
                return null;

            GridColumn column = view.VisibleColumns[visibleIndex + 1];
            if (column.ReadOnly)
                return GetRightClickEditableColumns(view, visibleIndex + 1);
            return column;
        }

        /// <summary>
        /// Visible column to the left of the given index.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="visibleIndex"></param>
        /// <returns></returns>
        private GridColumn GetLeftClickEditableColumnsForSP(TableView view, int visibleIndex)
        {
            // Returns the adjacent column to the left without checking ReadOnly, or null at index
            // 0.
            if (visibleIndex - 1 < 0)
                return null;

            return view.VisibleColumns[visibleIndex - 1];
        }

        /// <summary>
        /// Visible column to the right of the given index.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="visibleIndex"></param>
        /// <returns></returns>
        private GridColumn GetRightClickEditableColumnsForSP(TableView view, int visibleIndex)
        {
            // Returns the adjacent column to the right without checking ReadOnly; unlike the
            // editable variant it rejects -1, and it returns null at the last column.
            if (visibleIndex < 0 || view.VisibleColumns.Count <= visibleIndex + 1)
                return null;

            return view.VisibleColumns[visibleIndex + 1];
        }

        /// <summary>
        /// Row picked by Ctrl+C and used by Ctrl+V; it holds the row object itself.
        /// </summary>
        FMstDynamicData copyRowData;

        /// <summary>
        /// GridColumn EditorKeyBoardFocusLost event process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tableView1_HiddenEditor(object sender, EditorEventArgs e)
        {
            // Runs when a column editor loses keyboard focus and calls LostKeyboardFocus for the
            // current row and column, passing the grid as sender.
            TableView view = sender as TableView;
            if (_ifctrls != null)
            {
                FMstDevExpGridControl grid = view.Parent as FMstDevExpGridControl;
                if (grid != null)
                {
                    if (grid.CurrentItem != null)
                    {
                        if (e.Column.Tag != null)
                        {
                            FMstColumnPropertiesData cg = e.Column.Tag as FMstColumnPropertiesData;
                            if (cg != null)
                            {
                                FMstDynamicData ds = grid.CurrentItem as FMstDynamicData;
                                if (ds != null)
                                {
                                    FIControlEvents dbeObj = new FIControlEvents();
                                    // The callback runs only when CheckColumnValueWithOldValue
                                    // returns true for this column and row.
                                    if (dbeObj.CheckColumnValueWithOldValue(cg, ds))
                                    {
                                        _ifctrls.LostKeyboardFocus(view.Parent, cg, ds);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

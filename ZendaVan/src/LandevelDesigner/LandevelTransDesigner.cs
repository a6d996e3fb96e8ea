using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Builds a transaction screen from its column designs (FTransFeaturesData: the header groups
    /// in HfdList and HeaderColsList, the body grids in BfdList) and runs the grid's row steps. The
    /// controls and grids hand their events to the screen through IFControls and IFContextMenu.
    /// The Fusil screens use it under the name FusilTransDesigner.
    /// </summary>
    public class LandevelTransDesigner
    {
        private object _baseTrans;
        private IFControls _ifControls;
        private FIDevExpHelper _devExpHelper;

        public LandevelTransDesigner(object baseTrans)
        {
            _baseTrans = baseTrans;
            _ifControls = baseTrans as IFControls;
            _devExpHelper = new FIDevExpHelper();
        }

        #region Header
        /// <summary>
        /// The first header group goes in row 0 of the main grid, the others side by side in row
        /// 1. Every header column, hidden ones too, gets its value in the header data, which is the
        /// controls' data context.
        /// </summary>
        public FTransDynamicData GetHeaderDesignProcess(FTransFeaturesData configData, CustomGrid mainGrid)
        {
            FTransDynamicData headerData = configData._headerData ?? new FTransDynamicData(new Dictionary<string, FTransValuesData>());
            if (configData.HeaderColsList == null || configData.HfdList == null)
                return headerData;
            for (int i = 0; i < configData.HeaderColsList.Count; i++)
            {
                TransColumnPropertiesData colData = configData.HeaderColsList[i];
                if (!headerData._MyDict.ContainsKey(colData.ColumnName))
                    headerData._MyDict.Add(colData.ColumnName, _devExpHelper.GetFTValuesData(colData, null, _ifControls));
            }
            WrapPanel otherGroups = new WrapPanel();
            for (int i = 0; i < configData.HfdList.Count; i++)
            {
                HFD hfd = configData.HfdList[i];
                CustomGroupBox groupBox = GetHeaderGroupDesign(hfd, configData.HeaderColsList, headerData);
                if (i == 0)
                {
                    groupBox.SetValue(Grid.RowProperty, 0);
                    mainGrid.Children.Add(groupBox);
                }
                else
                    otherGroups.Children.Add(groupBox);
            }
            otherGroups.SetValue(Grid.RowProperty, 1);
            mainGrid.Children.Add(otherGroups);
            configData._headerData = headerData;
            return headerData;
        }

        private CustomGroupBox GetHeaderGroupDesign(HFD hfd, List<TransColumnPropertiesData> headerColsList, FTransDynamicData headerData)
        {
            CustomGroupBox groupBox = new CustomGroupBox();
            groupBox.Header = hfd.GBName;
            if (hfd.MaxHeaderHeight > 0) groupBox.MaxHeight = hfd.MaxHeaderHeight;
            WrapPanel wp = new WrapPanel();
            TransColumnPropertiesData[] cols = headerColsList.Where(x => x.Address == hfd.address && !x.IsHidden && !x.Unload)
                .OrderBy(x => x.Position).ToArray();
            for (int i = 0; i < cols.Length; i++)
            {
                wp.Children.Add(GetHeaderColumnDesign(cols[i]));
            }
            ScrollViewer sv = new ScrollViewer();
            if (!string.IsNullOrEmpty(hfd.HorizontalScrollBarVisibility))
                sv.HorizontalScrollBarVisibility = (ScrollBarVisibility)Enum.Parse(typeof(ScrollBarVisibility), hfd.HorizontalScrollBarVisibility);
            if (!string.IsNullOrEmpty(hfd.VerticalScrollBarVisibility))
                sv.VerticalScrollBarVisibility = (ScrollBarVisibility)Enum.Parse(typeof(ScrollBarVisibility), hfd.VerticalScrollBarVisibility);
            sv.Content = wp;
            groupBox.Content = sv;
            groupBox.DataContext = headerData;
            return groupBox;
        }

        /// <summary>
        /// A caption and the control that the column's data type asks for, bound to the header
        /// value of the column's name. The control is kept on the column (Element) and the column
        /// on the control (Tag), where the control events look for it.
        /// </summary>
        private StackPanel GetHeaderColumnDesign(TransColumnPropertiesData colData)
        {
            FIControlEvents events = new FIControlEvents(_ifControls);
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            sp.Margin = new Thickness(3);
            if (!colData.DoestRequiredLable && colData.DataType != FDataTypes.Button.ToString())
                sp.Children.Add(new TextBlock() { Text = colData.Caption });
            FrameworkElement element;
            if (colData.DataType == FDataTypes.Date.ToString())
            {
                DatePicker dp = new DatePicker();
                dp.SetBinding(DatePicker.SelectedDateProperty, new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay });
                dp.SelectedDateChanged += (s, e) => { if (_ifControls != null) _ifControls.DatePickerSelectedDateChanged(s, colData); };
                element = dp;
            }
            else if (colData.DataType == FDataTypes.Button.ToString())
            {
                Button btn = new Button() { Content = colData.Caption };
                btn.Click += events.btn_Click;
                element = btn;
            }
            else if (colData.DataType == FDataTypes.CheckBox.ToString())
            {
                CheckBox cb = new CheckBox() { Content = colData.Caption };
                cb.SetBinding(CheckBox.IsCheckedProperty, new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay });
                cb.Click += events.cb_Click;
                element = cb;
            }
            else if (colData.DataType == FDataTypes.Combo.ToString() || colData.DataType == FDataTypes.CustomCombo.ToString()
                || colData.DataType == FDataTypes.ComboString.ToString())
            {
                ComboBox combo = new ComboBox();
                combo.DisplayMemberPath = string.IsNullOrEmpty(colData.DisplayMemberPath) ? "Name" : colData.DisplayMemberPath;
                combo.SetBinding(ComboBox.SelectedItemProperty, new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay });
                combo.Loaded += events.combo_Loaded;
                combo.SelectionChanged += (s, e) => { if (_ifControls != null) _ifControls.ComboBoxSelectionChangedProcess(s, colData, combo.DataContext as FTransDynamicData); };
                combo.PreviewKeyDown += events.txt_PreviewKeyDown;
                element = combo;
            }
            else if (colData.DataType == FDataTypes.Label.ToString())
            {
                TextBlock tb = new TextBlock();
                tb.SetBinding(TextBlock.TextProperty, new Binding(colData.ColumnName));
                element = tb;
            }
            else
            {
                TextBox txt = new TextBox();
                txt.IsReadOnly = colData.IsReadOnly;
                txt.SetBinding(TextBox.TextProperty, new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay });
                txt.PreviewKeyDown += events.txt_PreviewKeyDown;
                txt.LostKeyboardFocus += (s, e) => { if (_ifControls != null) _ifControls.LostKeyboardFocus(s, colData, txt.DataContext as FTransDynamicData); };
                element = txt;
            }
            element.Tag = colData;
            element.Name = colData.ColumnName;
            if (colData.Width > 0) element.Width = colData.Width;
            if (colData.Height > 0) element.Height = colData.Height;
            if (!string.IsNullOrEmpty(colData.ToolTip)) element.ToolTip = colData.ToolTip;
            colData.Element = element;
            colData.ParentElement = sp;
            sp.Children.Add(element);
            return sp;
        }

        /// <summary>
        /// The control built for the named column, or null.
        /// </summary>
        public object GetControlByColumnName(TransColumnPropertiesData[] colsList, string columnName)
        {
            return colsList?.FirstOrDefault(y => y.ColumnName.Equals(columnName))?.Element;
        }
        #endregion

        #region Body
        /// <summary>
        /// One grid per body design: the advanced grid where the design asks for it, else an entry
        /// grid with its columns, its default row and its context menu. A single grid goes in row
        /// 2 of the main grid; several go on the tabs of the screen's tab control there.
        /// </summary>
        public CustomGrid BodyDesignProcess(FTransFeaturesData configData, CustomGrid mainGrid)
        {
            if (configData.BfdList == null || configData.BfdList.Count == 0)
                return mainGrid;
            for (int i = 0; i < configData.BfdList.Count; i++)
            {
                BFD bfd = configData.BfdList[i];
                if (bfd.IsHeaderDesign || (!bfd.DevExpGrid && bfd.dgBody == null))
                    continue;
                if (bfd.DevExpGrid)
                {
                    new FIAdvGridControl(_ifControls).DevExpressDataGridDesignProcess(bfd, mainGrid, configData, _ifControls);
                    continue;
                }
                FTransEntryDataGrid dg = GetEntryBodyDataGrid(bfd);
                if (configData.BfdList.Count > 1)
                {
                    bfd.tabItem.Name = bfd.address + "Tab";
                    bfd.tabItem.Content = dg;
                    bfd.tabItem.Header = bfd.TabName;
                    configData.tabControl.Items.Add(bfd.tabItem);
                }
                else
                {
                    dg.SetValue(Grid.RowProperty, 2);
                    mainGrid.Children.Add(dg);
                }
            }
            if (configData.BfdList.Count > 1)
            {
                configData.tabControl.SetValue(Grid.RowProperty, 2);
                mainGrid.Children.Add(configData.tabControl);
            }
            return mainGrid;
        }

        private FTransEntryDataGrid GetEntryBodyDataGrid(BFD bfd)
        {
            FTransEntryDataGrid dg = bfd.dgBody;
            dg.Name = bfd.address;
            TransColumnPropertiesData[] cols = bfd.bodyColsList.Where(x => !x.Unload).OrderBy(x => x.Position).ToArray();
            for (int i = 0; i < cols.Length; i++)
            {
                if (!dg._bodyDict.ContainsKey(cols[i].ColumnName))
                    dg._bodyDict.Add(cols[i].ColumnName, _devExpHelper.GetFTValuesData(cols[i], null, _ifControls));
                if (cols[i].IsHidden)
                    continue;
                DataGridColumn column;
                if (cols[i].DataType == FDataTypes.CheckBox.ToString())
                    column = new DataGridCheckBoxColumn() { Binding = new Binding(cols[i].ColumnName) { Mode = BindingMode.TwoWay } };
                else
                    column = new DataGridTextColumn() { Binding = new Binding(cols[i].ColumnName) { Mode = BindingMode.TwoWay } };
                column.Header = cols[i].Caption;
                column.IsReadOnly = cols[i].IsReadOnly;
                if (cols[i].Width > 0) column.Width = cols[i].Width;
                cols[i].Element = column;
                dg.Columns.Add(column);
            }
            if (bfd._menuItemsList != null)
            {
                foreach (CustomMenuItem item in bfd._menuItemsList)
                    dg.bodyContextMenu.Items.Add(item);
            }
            if (bfd.DontRequiredDefaultRow == 0)
                dg._bodyDataSource.Add(new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(dg._bodyDict)));
            dg.ItemsSource = dg._bodyDataSource;
            dg.Tag = bfd;
            dg.RowEditEnding += dgBody_RowEditEnding;
            return dg;
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            FTransEntryDataGrid dg = sender as FTransEntryDataGrid;
            if (dg != null && dg.Tag is BFD && _ifControls != null)
                _ifControls.DataGridRowEditEnding(dg, e, (BFD)dg.Tag);
        }

        /// <summary>
        /// Ends the edit of a body row: when the last row was edited a new default row follows it,
        /// and the totals are brought up to date. With no grid event (before saving) only the
        /// totals are. Returns the edited row, or null.
        /// </summary>
        public FTransDynamicData RowEditEndingProcess(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            FTransDynamicData rowData = e != null ? e.Row.Item as FTransDynamicData : null;
            if (bfd.DevExpGrid)
            {
                _devExpHelper.UpdateBodySummaryData(bfd);
                return rowData;
            }
            if (bfd.dgBody == null)
                return rowData;
            ObservableCollection<FTransDynamicData> source = bfd.dgBody._bodyDataSource;
            if (rowData != null && bfd.DontRequiredDefaultRow == 0 && source.IndexOf(rowData) == source.Count - 1)
            {
                source.Add(new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict)));
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg ?? bfd.dgBody, e);
            }
            bfd.dgBody.UpdateSummaryData(bfd);
            return rowData;
        }

        public int GetRowsCountOfBody(BFD bfd)
        {
            return _devExpHelper.GetRowsCountOfBody(bfd);
        }
        #endregion

        #region Context menu rows
        public FTransDynamicData RowDeleteProcess(CustomMenuItem mi, FTransFeaturesData configData)
        {
            return RowDeleteProcess(mi, configData, _baseTrans);
        }

        /// <summary>
        /// Deletes the selected row of the grid the menu item belongs to, once the screen's
        /// RowDeleteValidations and the user agree. A row of a voucher being edited is kept in
        /// the grid's deleted rows. Returns the deleted row, or null.
        /// </summary>
        public FTransDynamicData RowDeleteProcess(CustomMenuItem mi, FTransFeaturesData configData, object baseTrans)
        {
            return RowDeleteProcessForSubWindows(mi, configData, baseTrans, configData._editTransDetails);
        }

        public FTransDynamicData RowDeleteProcessForSubWindows(CustomMenuItem mi, FTransFeaturesData configData, object baseTrans, EditTransDetails editTransDetails)
        {
            long editTransId = editTransDetails != null ? editTransDetails._EditTransId : 0;
            string editCategory = editTransDetails != null ? editTransDetails.EditCatogery : string.Empty;
            BFD bfd = _devExpHelper.GetBFD(mi.address, configData);
            if (bfd.DevExpGrid)
                return _devExpHelper.DeleteRowInDevExpGrid(bfd, baseTrans, editTransId, editCategory);
            if (bfd.dgBody == null || !(bfd.dgBody.SelectedItem is FTransDynamicData))
                return null;
            FTransDynamicData rowData = bfd.dgBody.SelectedItem as FTransDynamicData;
            if (bfd.DontRequiredDefaultRow == 0 && bfd.dgBody._bodyDataSource.Count <= 1)
                return null;
            if (!_devExpHelper.ValidationCheckAtEditmodetoDeleterow(rowData, editCategory))
            {
                new CustomMessageBox(MessageType.Message, "Given row pendings executed. you can not delete row.").ShowDialog();
                return null;
            }
            IFContextMenu ifContext = baseTrans as IFContextMenu;
            if (ifContext != null && !ifContext.RowDeleteValidations(rowData))
                return null;
            CustomMessageBox cb = new CustomMessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No");
            cb.ShowDialog();
            if (!cb.OKClicked)
                return null;
            bfd.dgBody._bodyDataSource.Remove(rowData);
            if (editTransId > 0 && rowData.GetIntTValue(FCols.RNo.ToString()) > 0)
                bfd.dgBody.deletedRowsList.Add(rowData);
            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(bfd.dgBody, bfd.dgBody._bodyDataSource.Count);
            bfd.dgBody.UpdateSummaryData(bfd);
            return rowData;
        }

        /// <summary>
        /// Hands the selected row to the screen's ModifyRowProcess and returns what it gives back.
        /// </summary>
        public FTransDynamicData RowModifyProcess(CustomMenuItem mi, FTransFeaturesData configData, object baseTrans)
        {
            BFD bfd = _devExpHelper.GetBFD(mi.address, configData);
            if (bfd.DevExpGrid)
                return _devExpHelper.RowModifyProcessInDevExpGrid(bfd, baseTrans);
            IFControls ifControls = baseTrans as IFControls;
            FTransDynamicData rowData = bfd.dgBody != null ? bfd.dgBody.SelectedItem as FTransDynamicData : null;
            if (ifControls == null || rowData == null)
                return null;
            return ifControls.ModifyRowProcess(bfd.bodyColsList, rowData, string.Empty);
        }

        public FTransDynamicData RowCopyProcess(CustomMenuItem mi, FTransFeaturesData configData)
        {
            BFD bfd = _devExpHelper.GetBFD(mi.address, configData);
            if (bfd.DevExpGrid)
                return _devExpHelper.CopyRowDevExpGrid(mi, bfd);
            return bfd.dgBody != null ? bfd.dgBody.SelectedItem as FTransDynamicData : null;
        }

        /// <summary>
        /// Adds a copy of the copied row's values to the grid the menu item belongs to.
        /// </summary>
        public void RowPasteProcess(CustomMenuItem mi, FTransFeaturesData configData, FTransDynamicData copyRowData, IFControls ifControls)
        {
            if (copyRowData == null)
                return;
            BFD bfd = _devExpHelper.GetBFD(mi.address, configData);
            if (bfd.DevExpGrid)
            {
                _devExpHelper.PasteCopiedRowDevExpGrid(bfd, copyRowData, ifControls);
                return;
            }
            if (bfd.dgBody == null)
                return;
            // A fresh default row takes the copied values; its row number stays new.
            FTransDynamicData newRow = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
            foreach (KeyValuePair<string, FTransValuesData> kv in copyRowData._MyDict)
            {
                if (kv.Key != FCols.RNo.ToString() && kv.Key != FCols.PendingId.ToString())
                    newRow.AssignKeyValue(kv.Key, kv.Value.TValue);
            }
            int last = bfd.dgBody._bodyDataSource.Count;
            bfd.dgBody._bodyDataSource.Insert(bfd.DontRequiredDefaultRow == 0 && last > 0 ? last - 1 : last, newRow);
            bfd.dgBody.UpdateSummaryData(bfd);
        }
        #endregion
    }
}

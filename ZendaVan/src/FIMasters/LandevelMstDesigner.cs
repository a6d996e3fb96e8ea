using GarlaRex.ControlFactory;
using GarlaRex.FIMasters;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZendaVan.FIMasters
{
    /// <summary>
    /// Builds a master screen from its column designs (FMstFeaturesData: the header groups in
    /// HfdList and HeaderColsList, the body grids in BfdList), as LandevelTransDesigner builds a
    /// transaction screen; the controls hand their events to the screen through IFMstControls.
    /// Written from its caller, MstBaseUC.
    /// </summary>
    public class LandevelMstDesigner
    {
        public LandevelMstDesignerHelper _fdh;
        private IFMstControls _ifControls;
        private FIMstDevExpHelper _devExpHelper;

        public LandevelMstDesigner(object baseMst)
        {
            _ifControls = baseMst as IFMstControls;
            _fdh = new LandevelMstDesignerHelper();
            _devExpHelper = new FIMstDevExpHelper();
        }

        /// <summary>
        /// The first header group goes in row 0 of the main grid, the others side by side in row
        /// 1; every header column gets its value in the header data, the controls' data context.
        /// </summary>
        public FMstDynamicData GetHeaderDesignProcess(FMstFeaturesData configData, CustomGrid mainGrid)
        {
            FMstDynamicData headerData = configData._headerData;
            foreach (FMstColumnPropertiesData colData in configData.HeaderColsList)
            {
                if (!headerData._MyDict.ContainsKey(colData.ColumnName))
                    headerData._MyDict.Add(colData.ColumnName, _devExpHelper.GetFTValuesData(colData, null, _ifControls));
            }
            WrapPanel otherGroups = new WrapPanel();
            for (int i = 0; i < configData.HfdList.Count; i++)
            {
                MstHFD hfd = configData.HfdList[i];
                CustomGroupBox groupBox = new CustomGroupBox();
                groupBox.Header = hfd.GBName;
                if (hfd.MaxHeaderHeight > 0) groupBox.MaxHeight = hfd.MaxHeaderHeight;
                WrapPanel wp = new WrapPanel() { Orientation = hfd.WPOrientation };
                foreach (FMstColumnPropertiesData colData in configData.HeaderColsList.Where(x => x.Address == hfd.address && !x.IsHidden).OrderBy(x => x.Position))
                    wp.Children.Add(GetHeaderColumnDesign(colData));
                groupBox.Content = new ScrollViewer() { Content = wp };
                groupBox.DataContext = headerData;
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
            return headerData;
        }

        /// <summary>
        /// A caption and the control that the column's data type asks for, bound to the header
        /// value of the column's name; the control is kept on the column (Element).
        /// </summary>
        private StackPanel GetHeaderColumnDesign(FMstColumnPropertiesData colData)
        {
            StackPanel sp = new StackPanel() { Orientation = Orientation.Vertical, Margin = new Thickness(3) };
            if (!colData.DoestRequiredLable)
                sp.Children.Add(new TextBlock() { Text = colData.Caption });
            FrameworkElement element;
            if (colData.DataType == FDataTypes.Combo.ToString() || colData.DataType == FDataTypes.CustomCombo.ToString())
            {
                ComboBox combo = new ComboBox() { DisplayMemberPath = "Name" };
                combo.SetBinding(ComboBox.SelectedItemProperty, new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay });
                combo.Loaded += (s, e) => { if (_ifControls != null) _ifControls.ComboBoxLoadedProcess(s, colData, combo.DataContext as FMstDynamicData); };
                combo.SelectionChanged += (s, e) => { if (_ifControls != null) _ifControls.ComboBoxSelectionChangedProcess(s, colData, combo.DataContext as FMstDynamicData); };
                element = combo;
            }
            else if (colData.DataType == FDataTypes.CheckBox.ToString())
            {
                CheckBox cb = new CheckBox();
                cb.SetBinding(CheckBox.IsCheckedProperty, new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay });
                cb.Click += (s, e) => { if (_ifControls != null) _ifControls.CheckBoxProcess(s, colData, cb.DataContext as FMstDynamicData); };
                element = cb;
            }
            else
            {
                TextBox txt = new TextBox() { IsReadOnly = colData.IsReadOnly };
                txt.SetBinding(TextBox.TextProperty, new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay });
                txt.PreviewKeyDown += (s, e) => { if (_ifControls != null) _ifControls.TextBoxPreviewKeyDown(s, colData, txt.DataContext as FMstDynamicData, e); };
                txt.LostKeyboardFocus += (s, e) => { if (_ifControls != null) _ifControls.LostKeyboardFocus(s, colData, txt.DataContext as FMstDynamicData); };
                element = txt;
            }
            element.Tag = colData;
            if (colData.Width > 0) element.Width = colData.Width;
            colData.Element = element;
            sp.Children.Add(element);
            return sp;
        }

        /// <summary>
        /// One entry grid per body design, with its columns and its default row: a single grid
        /// goes in row 2 of the main grid, several on the tabs of the screen's tab control there.
        /// </summary>
        public CustomGrid BodyDesignProcess(FMstFeaturesData configData, CustomGrid mainGrid)
        {
            List<MstBFD> bfdList = configData.BfdList.Where(x => x.dgBody != null).ToList();
            foreach (MstBFD bfd in bfdList)
            {
                FMstEntryDataGrid dg = bfd.dgBody;
                foreach (FMstColumnPropertiesData colData in bfd.bodyColsList.OrderBy(x => x.Position))
                {
                    if (!dg._bodyDict.ContainsKey(colData.ColumnName))
                        dg._bodyDict.Add(colData.ColumnName, _devExpHelper.GetFTValuesData(colData, null, _ifControls));
                    if (!colData.IsHidden)
                        dg.Columns.Add(new DataGridTextColumn() { Header = colData.Caption, IsReadOnly = colData.IsReadOnly, Binding = new Binding(colData.ColumnName) { Mode = BindingMode.TwoWay } });
                }
                if (bfd.DontRequiredDefaultRow == 0)
                    dg._bodyDataSource.Add(new FMstDynamicData(new FV2DesignerHelper().GetDefaultDictionary(dg._bodyDict)));
                dg.ItemsSource = dg._bodyDataSource;
                if (bfdList.Count > 1)
                {
                    bfd.tabItem.Header = bfd.TabName;
                    bfd.tabItem.Content = dg;
                    configData.tabControl.Items.Add(bfd.tabItem);
                }
                else
                {
                    dg.SetValue(Grid.RowProperty, 2);
                    mainGrid.Children.Add(dg);
                }
            }
            if (bfdList.Count > 1)
            {
                configData.tabControl.SetValue(Grid.RowProperty, 2);
                mainGrid.Children.Add(configData.tabControl);
            }
            return mainGrid;
        }
    }
}

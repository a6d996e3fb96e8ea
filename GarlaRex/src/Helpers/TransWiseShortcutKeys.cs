/*
 * Holds two independent helpers. TransWiseShortcutKeys maps a few menu item ids to extra
 * screen-specific shortcut lists for the help window. ShowInactiveMastersWindow builds a dialog
 * listing inactive master records read from XML, with a checkbox column to pick which ones to
 * activate. Its constructor turns each child element into a row, binds the rows to a data grid and
 * wraps the grid in a CustomWindow with Ok and Cancel buttons, but does not show it. On Ok, the
 * checked rows are copied into BaseMstTreeViewItemList and inactiveClicked is set.
 */
using GarlaRex.ControlFactory;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    public class TransWiseShortcutKeys
    {
        /// <summary>
        /// Keys are the labels and values are the key text shown by the help window.
        /// </summary>
        Dictionary<string, string> shortCuts2131 = new Dictionary<string, string>() {
        {"Party Selection", "ALT + P"},
        {"Narraton1 ", "ALT + N"},
        {"CV", "ALT + C"},
        {"CB", "ALT + V"},
        {"BYCARD", "ALT + B"},
        {"EXCHANGE", "ALT + E"},
        {"CS", "ALT + F3"},
        {"LCI", "ALT + I"},
        {"LR", "Ctrl + R"},
        {"GV", "ALT + G"},
        {"BH", "Ctrl + H"},
        {"LCARDNo", "ALT + L"},
        {"MOBILE NO", "Ctrl + M"},
        {"CASH ", "ALT + D"}
    };

        /// <summary>
        /// Same contents as shortCuts2090, but kept as a separate instance.
        /// </summary>
        Dictionary<string, string> shortCuts2041 = new Dictionary<string, string>() {
        {"Copy Row", "Ctrl + C"},
        {"Paste Row ", "Ctrl + V"}
        };

        Dictionary<string, string> shortCuts2090 = new Dictionary<string, string>() {
                {"Copy Row", "Ctrl + C"},
        {"Paste Row ", "Ctrl + V"}
        };

        public TransWiseShortcutKeys()
        {

        }

        /// <summary>
        /// Returns the stored dictionary itself, not a copy, and returns null for any id other than
        /// 2041, 2090 or 2131, so callers must check for null.
        /// </summary>
        public Dictionary<string, string> ScreenWiseShortcutKeysList(int menuItemId)
        {
            switch (menuItemId)
            {
                case 2041:
                    return shortCuts2041;
                case 2090:
                    return shortCuts2090;
                case 2131:
                    return shortCuts2131;
            }
            return null;
        }
    }

    /// <summary>
    /// Derives from Window but puts its content into the separate CustomWindow held in cwin.
    /// </summary>
    public class ShowInactiveMastersWindow : Window
    {
        /// <summary>
        /// Set to true only when Ok finds at least one checked row; nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool inactiveClicked = false;
        public CustomWindow cwin;
        /// <summary>
        /// Replaced with a fresh list on each Ok click, so repeated clicks do not pile up
        /// duplicates.
        /// </summary>
        public List<ControlFactory.BaseMstTreeViewItem> BaseMstTreeViewItemList = new List<ControlFactory.BaseMstTreeViewItem>();
        System.Collections.ObjectModel.ObservableCollection<InactiveMstData> dataSource = new System.Collections.ObjectModel.ObservableCollection<InactiveMstData>();
        ResourceDictionary MyStyle = new ResourceDictionary();
        MSGHelper msh = new MSGHelper();

        /// <summary>
        /// MainGrid fills dataSource before the window exists; only the Ok button gets a handler
        /// here.
        /// </summary>
        public ShowInactiveMastersWindow(System.Xml.Linq.XElement inactiveMstXElement, int mstTypeId)
        {
            Grid mainGrid = MainGrid(inactiveMstXElement, mstTypeId);

            cwin = new CustomWindow(mainGrid, "Ok", "Cancel", "Inactive Masters");
            cwin.Height = 350;
            cwin.Width = 430;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        /// <summary>
        /// When no row is checked, it shows a critical message and returns with the list left
        /// empty.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            bool isChecked = false;
            BaseMstTreeViewItemList = new List<ControlFactory.BaseMstTreeViewItem>();
            foreach (InactiveMstData mst in dataSource)
            {
                if (mst.Activate)
                {
                    isChecked = true;
                    BaseMstTreeViewItemList.Add(mst.InactiveBaseMst);
                    inactiveClicked = true;
                }
            }
            if (!isChecked)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, "Please Select Master.");
                return;
            }
        }
        
        /// <summary>
        /// Loads the row header style from a resource dictionary by pack URI and turns off adding,
        /// deleting, reordering, resizing and sorting. It then adds a read-only name column and a
        /// checkbox column.
        /// </summary>
        public Grid MainGrid(System.Xml.Linq.XElement inactiveMstXElement, int mstTypeId)
        {
            ControlFactory.EntryDataGrid grid = new ControlFactory.EntryDataGrid();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            grid.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            grid.AutoGenerateColumns = false;
            grid.CanUserAddRows = false;
            grid.CanUserDeleteRows = false;
            grid.CanUserReorderColumns = false;
            grid.CanUserResizeColumns = false;
            grid.CanUserResizeRows = false;
            grid.CanUserSortColumns = false;
            grid.SelectionUnit = DataGridSelectionUnit.Cell;

            grid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);
            ControlFactory.EntryDataGridReadOnlyTextColumn dataColumn = new ControlFactory.EntryDataGridReadOnlyTextColumn();
            dataColumn.Header = "Inactive Master";
            dataColumn.Width = 200;
            dataColumn.IsReadOnly = true;
            // Reads the name through the nested BaseData object of each row's tree view item.
            System.Windows.Data.Binding dataColumnBinding = new System.Windows.Data.Binding("InactiveBaseMst.BaseData.Name");
            dataColumnBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            dataColumnBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            dataColumn.Binding = dataColumnBinding;

            DataGridTemplateColumn selectColumn = new DataGridTemplateColumn();
            selectColumn.Header = "Active";
            selectColumn.Width = 100;

            // The display template and the editing template each get their own checkbox, both
            // bound two-way to Activate and updated on every change. Only the editing checkbox
            // gets the Loaded handler.
            FrameworkElementFactory fefData = GetFrameWorkFactory();
            System.Windows.Data.Binding bindSelect = new System.Windows.Data.Binding("Activate");
            bindSelect.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindSelect.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            DataTemplate dataTemplateBody = new DataTemplate();
            dataTemplateBody.VisualTree = fefData;
            selectColumn.CellTemplate = dataTemplateBody;

            FrameworkElementFactory selectFactory = GetFrameWorkFactory();
            DataTemplate dataTemplateHead = new DataTemplate();
            dataTemplateHead.VisualTree = selectFactory;
            selectColumn.CellEditingTemplate = dataTemplateHead;

            selectFactory.SetBinding(CheckBox.IsCheckedProperty, bindSelect);
            selectFactory.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            selectFactory.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            selectFactory.AddHandler(CheckBox.LoadedEvent, new RoutedEventHandler(selectCol_Loaded));

            fefData.SetBinding(CheckBox.IsCheckedProperty, bindSelect);
            fefData.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            fefData.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);

            grid.Columns.Add(dataColumn);
            grid.Columns.Add(selectColumn);
            // Rows are added before ItemsSource is set, and later changes still show because the
            // source is an ObservableCollection.
            BindingInactiveBaseMstDataToDataGrid(inactiveMstXElement, mstTypeId);
            grid.ItemsSource = dataSource;
            Grid mainGrid = new Grid();
            mainGrid.Children.Add(grid);

            return mainGrid;
        }

        /// <summary>
        /// Runs when the editing checkbox is created. It takes focus and, if the mouse is over it,
        /// flips its value, so the click that opened edit mode also toggles the check.
        /// </summary>
        void selectCol_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            chkBox.Focus();
            if (chkBox.IsMouseOver && chkBox.IsChecked != true)
            {
                chkBox.IsChecked = true;
            }
            else if (chkBox.IsMouseOver && chkBox.IsChecked == true)
            {
                chkBox.IsChecked = false;
            }
        }

        private FrameworkElementFactory GetFrameWorkFactory()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }

        void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Each direct child element becomes one row, with Activate left at its default.
        /// </summary>
        void BindingInactiveBaseMstDataToDataGrid(System.Xml.Linq.XElement dataXElement, int mstTypeId)
        {
            foreach (System.Xml.Linq.XElement ele in dataXElement.Elements())
            {
                InactiveMstData InactiveActivedata = new InactiveMstData();
                InactiveActivedata.InactiveBaseMst = GetBaseMstTreeViewItem(ele, mstTypeId);
                dataSource.Add(InactiveActivedata);
            }
        }

        /// <summary>
        /// MstId, Name, ParentId, Code, Description and Inactive must be present, and the numeric
        /// ones must convert, or the call throws. GroupId and RoleId are set only when present. For
        /// example, an element with MstId="5", ParentId="1" and Inactive="1" and no GroupId gives
        /// id 5, TypeId from mstTypeId and GroupId untouched.
        /// </summary>
        public ControlFactory.BaseMstTreeViewItem GetBaseMstTreeViewItem(System.Xml.Linq.XElement mstXEle, int mstTypeId)
        {
            ControlFactory.BaseMstTreeViewItem baseMstTreeViewItem = new ControlFactory.BaseMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            baseMstTreeViewItem.BaseData.TypeId = mstTypeId;
            baseMstTreeViewItem.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            baseMstTreeViewItem.BaseData.Code = mstXEle.Attribute("Code").Value;
            baseMstTreeViewItem.BaseData.Description = mstXEle.Attribute("Description").Value;
            baseMstTreeViewItem.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);

            if (mstXEle.Attribute("GroupId") != null)
            {
                baseMstTreeViewItem.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            }

            if (mstXEle.Attribute("RoleId") != null)
                baseMstTreeViewItem.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            return baseMstTreeViewItem;
        }
    }
}

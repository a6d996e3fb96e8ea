/*
 * Shows pending production vouchers in a checkbox grid inside a CustomWindow and collects the rows
 * the user ticks. The constructor builds every column in code and binds the grid directly to the
 * caller's collection. The Select flag that each checkbox writes therefore lands on the same items
 * that the check handlers and the selection scan read. Ticking a box runs selectCol_Checked, which
 * at approval levels 1 and 2 clears Select on every other item so that only one row stays ticked.
 * Pressing Ok gathers the ticked items into SelectedVouchersList and closes, or shows a message
 * when none are ticked.
 */
using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using GarlaRex.ControlFactory;
using Constants = TalleTor.Constants;

namespace RalbeFen
{
    public class NewProductionFENTAZAPendingsWindow : Window
    {
        /// <summary>
        /// Loaded from CustomStyle.xaml in the constructor; only its RowHeaderStylePendingWindow
        /// entry is read here.
        /// </summary>
        ResourceDictionary MyStyle = new ResourceDictionary();
        /// <summary>
        /// The same collection instance the grid shows, so Select changes made through the
        /// checkboxes are visible here without copying.
        /// </summary>
        private ObservableCollection<NewProductionFENTAZAPendingsData> _pendingVouchersDataSource;
        private MSGHelper msh = default(MSGHelper);

        #region "Public Elements"
        /// <summary>
        /// Starts as an empty list and is replaced only when Ok is pressed with at least one item
        /// ticked, so after a cancel callers see an empty list rather than null.
        /// </summary>
        public List<NewProductionFENTAZAPendingsData> SelectedVouchersList { get; private set; }

        /// <summary>
        /// Kept as public fields so code outside the constructor can reach these two columns after
        /// the grid is built.
        /// </summary>
        public EntryDataGridTextColumn voucherNoCol;
        public EntryDataGridTextColumn svoucherNoCol;
        public CustomWindow cwin;

        #endregion

        #region "Constructor"
        /// <summary>
        /// The grid, its columns and their bindings are all built before the grid is wrapped in
        /// cwin, and the Ok button is wired last because it exists only once cwin is created.
        /// </summary>
        public NewProductionFENTAZAPendingsWindow(ObservableCollection<NewProductionFENTAZAPendingsData> NewProductionFENTAZAPendingsDataSource, string pendingType)
        {

            _pendingVouchersDataSource = NewProductionFENTAZAPendingsDataSource;
            SelectedVouchersList = new List<NewProductionFENTAZAPendingsData>();
            // A pack URI into the LandevelResourcesLib assembly; the row header style lookup just
            // below depends on this load succeeding.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);

            EntryDataGrid dg = new EntryDataGrid();
            dg.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            // Cell selection lets a single cell, such as the checkbox cell, enter edit mode
            // without selecting the whole row.
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            // Wired before ItemsSource is set, so every generated row gets its number header.
            dg.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);

            // The Select column is the only one not marked read-only, so it is the only cell the
            // user can edit.
            DataGridTemplateColumn selectCol = new DataGridTemplateColumn();
            selectCol.Header = "Select";
            selectCol.Width = new DataGridLength(50);
            // Each DataTemplate gets its own factory from GetFrameWorkFactory, one for display and
            // one for editing, and both receive the same Select binding below.
            System.Windows.FrameworkElementFactory cbFactory = GetFrameWorkFactory();
            Binding cbBinding = new Binding("Select");
            cbBinding.Mode = BindingMode.TwoWay;
            cbBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            DataTemplate cellTemplate = new DataTemplate();
            cellTemplate.VisualTree = cbFactory;
            selectCol.CellTemplate = cellTemplate;

            System.Windows.FrameworkElementFactory cbFactoryEditingTemplate = GetFrameWorkFactory();
            DataTemplate template = new DataTemplate();
            template.VisualTree = cbFactoryEditingTemplate;
            selectCol.CellEditingTemplate = template;

            cbFactoryEditingTemplate.SetBinding(ToggleButton.IsCheckedProperty, cbBinding);
            cbFactoryEditingTemplate.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            cbFactoryEditingTemplate.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            // Only the editing checkbox gets the Loaded handler. It flips the box when the cell
            // enters edit mode under the mouse, so the click that opens edit mode also toggles the
            // tick.
            cbFactoryEditingTemplate.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(selectCol_Checked));
            cbFactoryEditingTemplate.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(selectCol_Loaded));

            cbFactory.SetBinding(ToggleButton.IsCheckedProperty, cbBinding);
            cbFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            cbFactory.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            // The display checkbox also reports Checked, so the clearing logic runs whichever
            // template the tick came through.
            cbFactory.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(selectCol_Checked));

            voucherNoCol = new EntryDataGridTextColumn();
            voucherNoCol.Header = "Pending VNo";
            voucherNoCol.Width = new DataGridLength(100);
            // Read-only, so the user cannot edit voucher numbers even though the binding is
            // TwoWay.
            voucherNoCol.IsReadOnly = true;
            Binding bindingProductCode = new Binding("PendingVNo");
            bindingProductCode.Mode = BindingMode.TwoWay;
            bindingProductCode.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            voucherNoCol.Binding = bindingProductCode;


            EntryDataGridTextColumn pendingVNoDate = new EntryDataGridTextColumn();
            pendingVNoDate.Header = "P VNo Date";
            pendingVNoDate.Width = new DataGridLength(90);
            pendingVNoDate.IsReadOnly = true;
            Binding vNoDate = new Binding("PendingVNoDate");
            vNoDate.Mode = BindingMode.TwoWay;
            vNoDate.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            pendingVNoDate.Binding = vNoDate;

            EntryDataGridTextColumn refBillNo = new EntryDataGridTextColumn();
            refBillNo.Header = "Ref Bill No";
            refBillNo.Width = new DataGridLength(125);
            refBillNo.IsReadOnly = true;
            Binding refBillNoBinding = new Binding("RefBillNo");
            refBillNoBinding.Mode = BindingMode.TwoWay;
            refBillNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillNo.Binding = refBillNoBinding;
            // The reference bill columns are bound and added but collapsed, so they take no space
            // unless something outside the constructor makes them visible.
            refBillNo.Visibility = Visibility.Collapsed;

            EntryDataGridTextColumn refBillDate = new EntryDataGridTextColumn();
            refBillDate.Header = "Ref Bill Date";
            refBillDate.Width = new DataGridLength(90);
            refBillDate.IsReadOnly = true;
            Binding refBillDateBinding = new Binding("RefBillDate");
            refBillDateBinding.Mode = BindingMode.TwoWay;
            refBillDateBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillDate.Binding = refBillDateBinding;
            refBillDate.Visibility = Visibility.Collapsed;

            svoucherNoCol = new EntryDataGridTextColumn();
            svoucherNoCol.Header = "SO VNo";
            svoucherNoCol.Width = new DataGridLength(90);
            svoucherNoCol.IsReadOnly = true;
            Binding bindingProductAlias = new Binding("SOVNo");
            bindingProductAlias.Mode = BindingMode.TwoWay;
            bindingProductAlias.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            svoucherNoCol.Binding = bindingProductAlias;

            EntryDataGridTextColumn productName = new EntryDataGridTextColumn();
            productName.Header = "Product";
            productName.Width = new DataGridLength(150);
            productName.IsReadOnly = true;
            Binding bindingProdcuct = new Binding("Product");
            bindingProdcuct.Mode = BindingMode.TwoWay;
            bindingProdcuct.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            productName.Binding = bindingProdcuct;

            EntryDataGridTextColumn productColor = new EntryDataGridTextColumn();
            productColor.Header = "Color";
            productColor.Width = new DataGridLength(110);
            productColor.IsReadOnly = true;
            Binding bindingProductcolor = new Binding("Color");
            bindingProductcolor.Mode = BindingMode.TwoWay;
            bindingProductcolor.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            productColor.Binding = bindingProductcolor;


            EntryDataGridAmountColumn PRaisedQty = new EntryDataGridAmountColumn();
            PRaisedQty.Header = "P Raised Qty";
            PRaisedQty.Width = new DataGridLength(85);
            PRaisedQty.IsReadOnly = true;
            Binding bindingPRaisedQty = new Binding("PRaisedQty");
            bindingPRaisedQty.Mode = BindingMode.TwoWay;
            bindingPRaisedQty.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            PRaisedQty.Binding = bindingPRaisedQty;
            // Both quantity columns pass their values through ControlFactory.QtyConverter for
            // display.
            bindingPRaisedQty.Converter = new ControlFactory.QtyConverter();

            EntryDataGridAmountColumn BalQty = new EntryDataGridAmountColumn();
            BalQty.Header = "Bal Qty";
            BalQty.Width = new DataGridLength(85);
            BalQty.IsReadOnly = true;
            Binding bindingBalQty = new Binding("BalQty");
            bindingBalQty.Mode = BindingMode.TwoWay;
            bindingBalQty.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BalQty.Binding = bindingBalQty;
            bindingBalQty.Converter = new ControlFactory.QtyConverter();

            // Columns are added in display order, and reordering is disabled above, so this is the
            // order the user sees.
            dg.Columns.Add(selectCol);
            dg.Columns.Add(voucherNoCol);
            dg.Columns.Add(pendingVNoDate);
            dg.Columns.Add(refBillNo);
            dg.Columns.Add(refBillDate);
            dg.Columns.Add(svoucherNoCol);
            dg.Columns.Add(productName);
            dg.Columns.Add(productColor);
            dg.Columns.Add(PRaisedQty);
            dg.Columns.Add(BalQty);

            // ItemsSource and DataContext point at the same collection the constructor stored,
            // which ties grid edits to _pendingVouchersDataSource.
            dg.DataContext = NewProductionFENTAZAPendingsDataSource;
            dg.ItemsSource = NewProductionFENTAZAPendingsDataSource;

            Grid grid = new Grid();
            grid.Children.Add(dg);

            // The grid is hosted in cwin, sized 880 by 350; only its Ok button is hooked up here.
            cwin = new CustomWindow(grid, "Ok", "Cancel", pendingType);
            cwin.Height = 350;
            cwin.Width = 880;

            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
           
        }
        #endregion

        #region "Functions"

        /// <summary>
        /// Uses the same toggle as selectCol_Loaded. A box under the mouse is inverted, so an
        /// unchecked one becomes checked, while a box that loads without the mouse over it keeps
        /// its bound value.
        /// </summary>
        private void selectCol_LoadedForSingleRowSelection(object sender, RoutedEventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            ch.Focus();
            if (ch.IsMouseOver && ch.IsChecked != true)
            {
                ch.IsChecked = true;
            }
            else if (ch.IsMouseOver && ch.IsChecked == true)
            {
                ch.IsChecked = false;
            }
        }

        /// <summary>
        /// Unlike selectCol_Checked, this clears the other items' Select at every approval level
        /// once the sender's item is selected, so at most one row stays ticked.
        /// </summary>
        private void selectCol_CheckedForSingleRowSelection(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                NewProductionFENTAZAPendingsData prev = cb.DataContext as NewProductionFENTAZAPendingsData;
                if (prev != null)
                {
                    if (prev.Select)
                    {
                        if (Constants.LoginUserSession._approval == 1 || Constants.LoginUserSession._approval == 2)
                        {
                            // Every item except the ticked one, compared with Equals, has its
                            // Select set to false.
                            List<NewProductionFENTAZAPendingsData> tmpPurchaseOrders = _pendingVouchersDataSource.Where(x => !x.Equals(prev)).ToList();
                            if (tmpPurchaseOrders != null && tmpPurchaseOrders.Count > 0)
                            {
                                foreach (NewProductionFENTAZAPendingsData data in tmpPurchaseOrders)
                                {
                                    data.Select = false;
                                }
                            }
                        }
                        else
                        {
                            List<NewProductionFENTAZAPendingsData> tmpPurchaseOrders = _pendingVouchersDataSource.Where(x => !x.Equals(prev)).ToList();
                            if (tmpPurchaseOrders != null && tmpPurchaseOrders.Count > 0)
                            {
                                foreach (NewProductionFENTAZAPendingsData data in tmpPurchaseOrders)
                                {
                                    data.Select = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Focus is taken first so the checkbox in the editing cell receives input. The IsMouseOver
        /// test separates a mouse click from edit mode entered by keyboard: only under the mouse is
        /// the value inverted, so a clicked unchecked box becomes checked and then raises Checked
        /// into selectCol_Checked.
        /// </summary>
        private void selectCol_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            ch.Focus();
            if (ch.IsMouseOver && ch.IsChecked != true)
            {
                ch.IsChecked = true;
            }
            else if (ch.IsMouseOver && ch.IsChecked == true)
            {
                ch.IsChecked = false;
            }
        }
        /// <summary>
        /// Creates a fresh CheckBox factory on each call, so the display and editing templates
        /// never share one factory.
        /// </summary>
        private FrameworkElementFactory GetFrameWorkFactory()
        {
            System.Windows.FrameworkElementFactory comboFactory = new System.Windows.FrameworkElementFactory(typeof(CheckBox));
            return comboFactory;
        }

        /// <summary>
        /// Runs when a box becomes checked. The sender's DataContext is the row item, and a failed
        /// cast ends the handler quietly. The prev.Select test skips clearing unless the bound flag
        /// already reads true.
        /// </summary>
        private void selectCol_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                NewProductionFENTAZAPendingsData prev = cb.DataContext as NewProductionFENTAZAPendingsData;
                if (prev != null)
                {
                    if (prev.Select)
                    {
                        // Single selection applies only at approval levels 1 and 2. At any other
                        // level the handler leaves other rows alone, so several items may be
                        // ticked and returned together.
                        if (Constants.LoginUserSession._approval == 1 || Constants.LoginUserSession._approval == 2)
                        {
                            List<NewProductionFENTAZAPendingsData> tmpPurchaseOrders = _pendingVouchersDataSource.Where(x => !x.Equals(prev)).ToList();
                            if (tmpPurchaseOrders != null && tmpPurchaseOrders.Count > 0)
                            {
                                foreach (NewProductionFENTAZAPendingsData data in tmpPurchaseOrders)
                                {
                                    data.Select = false;
                                }
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// GetIndex is zero-based, so the first row shows 1; the header is set each time a row is
        /// loaded, including reused rows.
        /// </summary>
        void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // used to display row number in row header
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    
        /// <summary>
        /// Closes this window without touching SelectedVouchersList, which therefore stays as it
        /// was.
        /// </summary>
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Validates before closing. With two of five items ticked, those two are stored and the
        /// window closes; with none ticked, a message is shown and the window stays open.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
           
            List<NewProductionFENTAZAPendingsData> selectedList = GetSelectedVouchersList();

            if (selectedList.Count > 0)
            {
                SelectedVouchersList = selectedList;
                Close();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select atleast one Voucher No.");
            }
        }
      
        /// <summary>
        /// Scans the shared collection in its own order and returns a new list of the items whose
        /// Select is true; an empty source or no ticks gives an empty list. The local list shadows
        /// the SelectedVouchersList property, which only btnOk_Click assigns.
        /// </summary>
        List<NewProductionFENTAZAPendingsData> GetSelectedVouchersList()
        {
            List<NewProductionFENTAZAPendingsData> SelectedVouchersList = new List<NewProductionFENTAZAPendingsData>();
            foreach (NewProductionFENTAZAPendingsData data in _pendingVouchersDataSource)
            {
                if (data.Select)
                {
                    SelectedVouchersList.Add(data);
                }
            }
            return SelectedVouchersList;
        }

        #endregion
    }
}

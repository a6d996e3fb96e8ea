/*
 * Shows a caller-supplied collection of sanctioned-work headers in a grid with a check box per
 * row, and on OK returns the checked rows through SelectedVouchersList. The constructor builds
 * every column in code and hosts the grid in a CustomWindow, whose OK button is wired to
 * btnOk_Click. The check box is bound two-way to each item's Select flag. When a row is checked,
 * the Select flag on every other row is cleared, so at most one row stays selected. The OK handler
 * collects the rows whose Select is true and refuses to close when there are none.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public class BudgetPendingsWindow : Window
    {
        /// <summary>
        /// Holds the same collection reference the caller passed in, so the Select flags changed
        /// here are set on the caller's own items.
        /// </summary>
        private ObservableCollection<SanctionedWorksHeaderData> _pendingVouchersDataSource;
        private ResourceDictionary MyStyle = new ResourceDictionary();
        private MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Starts as an empty list and is replaced only when OK is pressed with at least one row
        /// checked, so a caller reading it after a cancel gets an empty list.
        /// </summary>
        public List<SanctionedWorksHeaderData> SelectedVouchersList { get; private set; }
        /// <summary>
        /// The window actually hosting the grid and the OK and Cancel buttons; the caller works
        /// with this instance rather than with BudgetPendingsWindow's own content.
        /// </summary>
        public CustomWindow cwin;

        public BudgetPendingsWindow(ObservableCollection<SanctionedWorksHeaderData> SanctionedWorksHeaderDataSource, string pendingType)
        {
            _pendingVouchersDataSource = SanctionedWorksHeaderDataSource;
            SelectedVouchersList = new List<SanctionedWorksHeaderData>();
            // Loads a shared style dictionary from another assembly through a pack URI, so the
            // style key looked up below must exist in that file.
            MyStyle.Source = new System.Uri("pack://application:,,,/FusilResourcesLib;component/Resources/CustomStyle.xaml", System.UriKind.RelativeOrAbsolute);
            EntryDataGrid pendingListGrid = new EntryDataGrid();

            pendingListGrid.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            pendingListGrid.AutoGenerateColumns = false;
            pendingListGrid.CanUserAddRows = false;
            pendingListGrid.CanUserDeleteRows = false;
            pendingListGrid.CanUserReorderColumns = false;
            pendingListGrid.CanUserResizeColumns = false;
            pendingListGrid.CanUserResizeRows = false;
            pendingListGrid.CanUserSortColumns = false;
            // Cell selection lets a single click land on the check box cell instead of selecting
            // the whole row.
            pendingListGrid.SelectionUnit = DataGridSelectionUnit.Cell;
            // Numbers each row header as it is generated; see dg_LoadingRow.
            pendingListGrid.LoadingRow += dg_LoadingRow;

            DataGridTemplateColumn selectCol = new DataGridTemplateColumn();

            selectCol.Header = "Select";
            selectCol.Width = 50;

            FrameworkElementFactory factory_grid = GetFrameWorkFactory();
            // This one binding object is shared by the display and editing templates, so both show
            // and write the same Select flag, updating the item as soon as the box changes.
            Binding binding_grid = new Binding("Select");
            binding_grid.Mode = BindingMode.TwoWay;
            binding_grid.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;


            DataTemplate itemTemplate_grid = new DataTemplate();
            itemTemplate_grid.VisualTree = factory_grid;
            selectCol.CellTemplate = itemTemplate_grid;

            // The editing template gets its own check box factory, because it also needs a Loaded
            // handler that the display template does not have.
            FrameworkElementFactory factory = GetFrameWorkFactory();

            DataTemplate itemTemplate = new DataTemplate();
            itemTemplate.VisualTree = factory;
            selectCol.CellEditingTemplate = itemTemplate;
            factory.SetBinding(CheckBox.IsCheckedProperty, binding_grid);
            factory.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factory.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            factory.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(selectCol_CheckedForSingleRowSelection));
            // The editing check box is created when the cell enters edit mode; its Loaded handler
            // flips the box if the pointer is over it, so the click that started editing also
            // toggles the value.
            factory.AddHandler(CheckBox.LoadedEvent, new RoutedEventHandler(selectCol_LoadedForSingleRowSelection));

            factory_grid.SetBinding(CheckBox.IsCheckedProperty, binding_grid);
            factory_grid.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factory_grid.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            factory_grid.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(selectCol_CheckedForSingleRowSelection));

            EntryDataGridTextColumn pageNoCol = new EntryDataGridTextColumn();
            pageNoCol.Header = "Page No";
            pageNoCol.Width = 125;
            pageNoCol.IsReadOnly = true;
            // The column headed "Page No" is bound to the Broker property of each item.
            Binding binding_pageNocol = new Binding("Broker");
            binding_pageNocol.Mode = BindingMode.TwoWay;
            binding_pageNocol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            pageNoCol.Binding = binding_pageNocol;

            EntryDataGridTextColumn WaybillCol = new EntryDataGridTextColumn();
            WaybillCol.Header = "Waybill";
            WaybillCol.Width = 125;
            WaybillCol.IsReadOnly = true;
            Binding binding_WaybillCol = new Binding("Waybill");
            binding_WaybillCol.Mode = BindingMode.TwoWay;
            binding_WaybillCol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            WaybillCol.Binding = binding_WaybillCol;

            EntryDataGridTextColumn BillNoCol = new EntryDataGridTextColumn();
            BillNoCol.Header = "Sanctioned No";
            BillNoCol.Width = 125;
            BillNoCol.IsReadOnly = true;
            Binding binding_BillNoCol = new Binding("RefBillNo");
            binding_BillNoCol.Mode = BindingMode.TwoWay;
            binding_BillNoCol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BillNoCol.Binding = binding_BillNoCol;

            EntryDataGridTextColumn refBillDateCol = new EntryDataGridTextColumn();
            refBillDateCol.Header = "Sanctioned Date";
            refBillDateCol.Width = 120;
            refBillDateCol.IsReadOnly = true;
            // Binds to a preformatted date string property instead of a date, and uses the
            // column's default binding mode.
            Binding binding_refBillDateCol = new Binding("RefBillDateAsddMMyyyy");
            binding_refBillDateCol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillDateCol.Binding = binding_refBillDateCol;

            EntryDataGridAmountColumn BillAmtCol = new EntryDataGridAmountColumn();
            BillAmtCol.Header = "Sanctioned Amount";
            BillAmtCol.Width = 150;
            BillAmtCol.IsReadOnly = true;
            Binding binding_BillAmtCol = new Binding("SanctionedAmount");
            binding_BillAmtCol.Mode = BindingMode.TwoWay;
            binding_BillAmtCol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BillAmtCol.Binding = binding_BillAmtCol;

            EntryDataGridAmountColumn paidAmountCol = new EntryDataGridAmountColumn();
            paidAmountCol.Header = "Paid Amount";
            paidAmountCol.Width = 120;
            paidAmountCol.IsReadOnly = true;
            Binding binding_PaidAmtCol = new Binding("PendingSetoffAmount");
            binding_PaidAmtCol.Mode = BindingMode.TwoWay;
            binding_PaidAmtCol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            paidAmountCol.Binding = binding_PaidAmtCol;

            EntryDataGridAmountColumn balanceAmountCol = new EntryDataGridAmountColumn();
            balanceAmountCol.Header = "Balance";
            balanceAmountCol.Width = 120;
            balanceAmountCol.IsReadOnly = true;
            Binding binding_balanceAmountCol = new Binding("Balance");
            binding_balanceAmountCol.Mode = BindingMode.TwoWay;
            binding_balanceAmountCol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            balanceAmountCol.Binding = binding_balanceAmountCol;

            #region AddColumns
            pendingListGrid.Columns.Add(selectCol); 
            pendingListGrid.Columns.Add(pageNoCol);
            pendingListGrid.Columns.Add(WaybillCol);
            pendingListGrid.Columns.Add(BillNoCol);
            pendingListGrid.Columns.Add(refBillDateCol);
            pendingListGrid.Columns.Add(BillAmtCol);
            pendingListGrid.Columns.Add(paidAmountCol);
            pendingListGrid.Columns.Add(balanceAmountCol);
            // The collection serves as both DataContext and ItemsSource, so each row's DataContext
            // is one SanctionedWorksHeaderData, which the check box handlers cast back from.
            pendingListGrid.DataContext = SanctionedWorksHeaderDataSource;

            pendingListGrid.ItemsSource = SanctionedWorksHeaderDataSource;

            #endregion
            Grid virtualGrid = new Grid();
            virtualGrid.Children.Add(pendingListGrid);
            // pendingType is passed to CustomWindow along with the button captions; the grid is
            // wrapped in a Grid before being handed over.
            cwin = new CustomWindow(virtualGrid, "Ok", "Cancel", pendingType);
            cwin.Height = 350;
            cwin.Width = 1075;
            // Only OK is wired here; any Cancel handling is left to CustomWindow.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        #region Methods

        /// <summary>
        /// Focuses the newly loaded editing check box. Toggling happens only while the mouse is
        /// over it. For example, an unchecked box becomes checked, and a checked box becomes
        /// unchecked. A box loaded by keyboard editing keeps its state.
        /// </summary>
        private void selectCol_LoadedForSingleRowSelection(object sender, RoutedEventArgs e)
        {
            CheckBox selectCol = sender as CheckBox;
            selectCol.Focus();
            if (selectCol.IsMouseOver && selectCol.IsChecked != true)
            {
                selectCol.IsChecked = true;
            }
            else if (selectCol.IsMouseOver && selectCol.IsChecked == true)
            {
                selectCol.IsChecked = false;
            }
        }

        /// <summary>
        /// Enforces single selection. When a row's Select becomes true, Select is set to false on
        /// every other item in the collection, compared with Equals. Unchecking does nothing. For
        /// example, with rows A, B and C where A is checked, checking C clears A and B.
        /// </summary>
        private void selectCol_CheckedForSingleRowSelection(object sender, RoutedEventArgs e)
        {
            CheckBox selectCol = sender as CheckBox;
            if(selectCol != null)
            {
                SanctionedWorksHeaderData item = selectCol.DataContext as SanctionedWorksHeaderData;
                if(item != null)
                {
                    if(item.Select)
                    {
                        // Both branches clear the other rows identically, so the result does not
                        // depend on the _approval value.
                        if(TalleTor.Constants.LoginUserSession._approval == 1 || TalleTor.Constants.LoginUserSession._approval == 2)
                        {
                            // Materialising with ToList before the loop means the collection is
                            // not enumerated while its items are being modified.
                            List<SanctionedWorksHeaderData> _lstpendingVouchersData = _pendingVouchersDataSource.Where(x => !x.Equals(item)).ToList();
                            if (_lstpendingVouchersData != null && _lstpendingVouchersData.Count>0)
                            {
                                foreach(SanctionedWorksHeaderData _item in _lstpendingVouchersData)
                                {
                                    _item.Select = false;
                                }
                            }
                        }
                        else
                        {
                            List<SanctionedWorksHeaderData> _lstpendingVouchersData = _pendingVouchersDataSource.Where(x => !x.Equals(item)).ToList();
                            if (_lstpendingVouchersData != null && _lstpendingVouchersData.Count > 0)
                            {
                                foreach (SanctionedWorksHeaderData _item in _lstpendingVouchersData)
                                {
                                    _item.Select = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pointer-over toggle as selectCol_LoadedForSingleRowSelection, but this handler is
        /// not attached to any template in the constructor.
        /// </summary>
        private void selectCol_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox selectCol = sender as CheckBox;
            selectCol.Focus();
            if (selectCol.IsMouseOver && selectCol.IsChecked != true)
            {
                selectCol.IsChecked = true;
            }
            else if (selectCol.IsMouseOver && selectCol.IsChecked == true)
            {
                selectCol.IsChecked = false;
            }
        }

        /// <summary>
        /// Each call returns a new CheckBox factory, so the display and editing templates do not
        /// share a visual tree definition.
        /// </summary>
        private FrameworkElementFactory GetFrameWorkFactory()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }

        /// <summary>
        /// Clears the other rows only when _approval is 1 or 2, unlike
        /// selectCol_CheckedForSingleRowSelection, which does so for every value; the constructor
        /// attaches the other handler.
        /// </summary>
        private void selectCol_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox selectCol = sender as CheckBox;
            if (selectCol != null)
            {
                SanctionedWorksHeaderData item = selectCol.DataContext as SanctionedWorksHeaderData;
                if (item != null)
                {
                    if (item.Select)
                    {
                        if (TalleTor.Constants.LoginUserSession._approval == 1 || TalleTor.Constants.LoginUserSession._approval == 2)
                        {
                            List<SanctionedWorksHeaderData> _lstpendingVouchersData = _pendingVouchersDataSource.Where(x => !x.Equals(item)).ToList();
                            if (_lstpendingVouchersData != null && _lstpendingVouchersData.Count > 0)
                            {
                                foreach (SanctionedWorksHeaderData _item in _lstpendingVouchersData)
                                {
                                    _item.Select = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 0 shows "1" and index 4 shows "5"; rows
            // are renumbered as they are regenerated during scrolling.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The local list shadows the property; the property is assigned only after the count
            // check, so a failed attempt leaves its previous value.
            List<SanctionedWorksHeaderData> SelectedVouchersList = GetSelectedVouchersList();
            if (SelectedVouchersList.Count > 0)
            {
                this.SelectedVouchersList = SelectedVouchersList;
                // Closes this window object; the grid itself is shown in cwin.
                Close();
            }
            else
            {
                // With no row checked, an error message is shown and the window stays open so the
                // user can choose a row.
                msh.MessageBox(MessageType.ERROR, "Please select atleast one Voucher No.");
            }
        }

        /// <summary>
        /// Walks the source collection in its own order and keeps every item whose Select is true;
        /// an empty collection or no checked row gives an empty list.
        /// </summary>
        private List<SanctionedWorksHeaderData> GetSelectedVouchersList()
        {
            List<SanctionedWorksHeaderData> SelectedVouchersList = new List<SanctionedWorksHeaderData>();
            foreach (SanctionedWorksHeaderData singledata in _pendingVouchersDataSource)
            {
                if (singledata.Select)
                {
                    SelectedVouchersList.Add(singledata);
                }
            }
            return SelectedVouchersList;
        }
        #endregion
    }
}

/*
 * Builds a selection dialog for pending vouchers: a data grid of header records with a checkbox
 * column, placed inside a CustomWindow that has Ok and Cancel buttons and is titled with the
 * pending type. Two parallel constructors serve two record types. Each has its own source field,
 * checked handler, Ok handler, collector and result property, and both share the style dictionary,
 * the row-number handler and the checkbox factory. Checking a row clears Select on every other row
 * of the same source. Ok gathers the rows whose Select is true, and only when there is at least
 * one does it publish them to the matching result property and close; otherwise it shows a
 * warning.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The grid is never set as this Window's own Content; it lives inside cwin, so the dialog's
    /// size, title and Ok button all belong to cwin.
    /// </summary>
    public class PendingWindowForJobcardBooking:Window
    {
        #region Variable

        /// <summary>
        /// Source for the AutoServiceHeaderData constructor; the checked handler and the collector
        /// of that path read it, and it stays null when the other constructor is used.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AutoServiceHeaderData> _pendingVouchersDataSource;
        /// <summary>
        /// Source for the JobcardInvoiceHeaderData constructor, used only by the handlers whose
        /// names end in 1.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<JobcardInvoiceHeaderData> _pendingVouchersDataSource1;
        /// <summary>
        /// Public so callers can adjust the voucher number column after construction; each
        /// constructor replaces it with its own instance.
        /// </summary>
        public EntryDataGridTextColumn voucherNoCol;
        /// <summary>
        /// Host window built by the constructor around the grid; its Ok button is wired to the Ok
        /// handler that matches the constructor used.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Set to an empty list by the first constructor and replaced only when Ok finds at least
        /// one selected row, so an empty list afterwards means nothing was confirmed.
        /// </summary>
        public List<AutoServiceHeaderData> SelectedVouchersList { get; private set; }
        /// <summary>
        /// Loaded from a pack URI in each constructor before the grid is styled, because the row
        /// header style is looked up in it by key.
        /// </summary>
        private ResourceDictionary MyStyle = new ResourceDictionary();
        /// <summary>
        /// Used only to show the warning when Ok is pressed with no row selected.
        /// </summary>
        private MSGHelper msh = default(MSGHelper);

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the grid for AutoServiceHeaderData rows: a checkbox column bound to Select, then
        /// eight read-only text columns, all bound to item properties by name.
        /// </summary>
        public PendingWindowForJobcardBooking(System.Collections.ObjectModel.ObservableCollection<AutoServiceHeaderData> pendingsDataSource, string pendingType)
        {
            _pendingVouchersDataSource = pendingsDataSource;
            SelectedVouchersList = new List<AutoServiceHeaderData>();

            // The dictionary must be loaded before the indexer below; otherwise the row header
            // style key is looked up in an empty dictionary.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);

            // Define a DataGrid
            EntryDataGrid grid = new EntryDataGrid();
            // Combined with dg_LoadingRow, this gives each row a numbered header.
            grid.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            grid.AutoGenerateColumns = false;
            grid.CanUserAddRows = false;
            grid.CanUserDeleteRows = false;
            grid.CanUserReorderColumns = false;
            grid.CanUserResizeColumns = false;
            grid.CanUserResizeRows = false;
            grid.CanUserSortColumns = false;
            // With cell selection, clicking the checkbox cell can put that cell into edit mode,
            // which is why the column gets a separate editing template below.
            grid.SelectionUnit = DataGridSelectionUnit.Cell;
            grid.LoadingRow += dg_LoadingRow;

            DataGridTemplateColumn selectCol = new DataGridTemplateColumn();
            selectCol.Header = "Select";
            selectCol.Width = 50;

            // Each template needs its own factory, so GetFrameWorkFactory is called once per
            // template, but both factories share this one binding to Select.
            FrameworkElementFactory factory = GetFrameWorkFactory();
            Binding binding = new Binding("Select");
            // TwoWay with PropertyChanged writes a click straight back to the item's Select, so
            // the checked handler and the collector see the new value without a commit.
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            DataTemplate celltemplate = new DataTemplate();
            celltemplate.VisualTree = factory;
            selectCol.CellTemplate = celltemplate;
            factory.SetBinding(CheckBox.IsCheckedProperty, binding);
            factory.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factory.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            // Every display checkbox that becomes checked runs selectCol_Checked, which clears
            // Select on the other rows.
            factory.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(this.selectCol_Checked));

            FrameworkElementFactory factory1 = GetFrameWorkFactory();
            DataTemplate celltemplate1 = new DataTemplate();
            celltemplate1.VisualTree = factory1;
            // The editing template creates a new checkbox when the cell enters edit mode; the
            // Loaded handler below makes that checkbox honour the click that opened it.
            selectCol.CellEditingTemplate = celltemplate1;
            factory1.SetBinding(CheckBox.IsCheckedProperty, binding);
            factory1.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factory1.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            factory1.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(selectCol_Checked));
            // Loaded fires each time the editing checkbox is created, that is, each time the cell
            // enters edit mode.
            factory1.AddHandler(CheckBox.LoadedEvent, new RoutedEventHandler(selectCol_Loaded));

            voucherNoCol = new EntryDataGridTextColumn();
            voucherNoCol.Header = "Voucher No";
            voucherNoCol.Width = 125;
            voucherNoCol.IsReadOnly = true;
            Binding binding1 = new Binding("VoucherSeriesNo");
            binding1.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding1.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            voucherNoCol.Binding = binding1;

            EntryDataGridTextColumn dateCol = new EntryDataGridTextColumn();
            dateCol.Header = "Date";
            dateCol.Width = 90;
            dateCol.IsReadOnly = true;
            Binding binding2 = new Binding("Pdate");
            binding2.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding2.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            dateCol.Binding = binding2;

            EntryDataGridTextColumn vehicleName = new EntryDataGridTextColumn();
            vehicleName.Header = "Vehicle";
            vehicleName.Width = 125;
            vehicleName.IsReadOnly = true;
            // Nested path: the column shows Name of the item's Vehicle object; the second
            // constructor binds Vehicle.BaseData.Name instead.
            Binding binding3 = new Binding("Vehicle.Name");
            binding3.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding3.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            vehicleName.Binding = binding3;

            EntryDataGridTextColumn appointmentDateCol = new EntryDataGridTextColumn();
            appointmentDateCol.Header = "Appointment Date";
            appointmentDateCol.Width = 150;
            appointmentDateCol.IsReadOnly = true;
            Binding binding4 = new Binding("AppointmentDate");
            binding4.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding4.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            appointmentDateCol.Binding = binding4;

            EntryDataGridTextColumn appointmentTimeCol = new EntryDataGridTextColumn();
            appointmentTimeCol.Header = "Appointment Time";
            appointmentTimeCol.Width = 100;
            appointmentTimeCol.IsReadOnly = true;
            Binding binding5 = new Binding("AppointmentTime");
            binding5.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding5.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            appointmentTimeCol.Binding = binding5;

            EntryDataGridTextColumn couponNoCol = new EntryDataGridTextColumn();
            couponNoCol.Header = "Coupon No";
            couponNoCol.Width = 90;
            couponNoCol.IsReadOnly = true;
            Binding binding6 = new Binding("CouponNo");
            binding6.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding6.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            couponNoCol.Binding = binding6;

            EntryDataGridTextColumn refBillNoCol = new EntryDataGridTextColumn();
            refBillNoCol.Header = "Ref Bill No";
            refBillNoCol.Width = 125;
            refBillNoCol.IsReadOnly = true;
            Binding binding7 = new Binding("RefBillNo");
            binding7.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding7.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            refBillNoCol.Binding = binding7;

            EntryDataGridTextColumn refBillDateCol = new EntryDataGridTextColumn();
            refBillDateCol.Header = "Ref Bill Date";
            refBillDateCol.Width = 90;
            refBillDateCol.IsReadOnly = true;
            Binding binding8 = new Binding("RefBillDate");
            binding8.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding8.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            refBillDateCol.Binding = binding8;

           

            // Column order here is the display order, with the checkbox first; reordering is
            // disabled above.
            grid.Columns.Add(selectCol);
            grid.Columns.Add(voucherNoCol);
            grid.Columns.Add(dateCol);
            grid.Columns.Add(vehicleName);
            grid.Columns.Add(appointmentDateCol);
            grid.Columns.Add(appointmentTimeCol);
            grid.Columns.Add(couponNoCol);
            grid.Columns.Add(refBillNoCol);
            grid.Columns.Add(refBillDateCol);

           

            // Both are set to the same collection; since it is an ObservableCollection, items
            // added or removed by the caller appear in the grid.
            grid.DataContext = pendingsDataSource;
            grid.ItemsSource = pendingsDataSource;

            Grid mainGrid = new Grid();
            mainGrid.Children.Add(grid);

            // The pending type is passed as the last argument next to the button captions; the
            // height and width set after it fix the dialog at 350 by 1050.
            cwin = new CustomWindow(mainGrid, "Ok", "Cancel", pendingType);
            cwin.Height = 350;
            cwin.Width = 1050;
            // Only Ok is wired here; the Cancel button is handled entirely by CustomWindow.
            cwin.btnOk.Click += btnOk_Click;
        }

        /// <summary>
        /// Focuses the editing checkbox and, if the mouse is over it, flips its value. Example: a
        /// click on an unchecked cell opens the editor, this handler finds IsChecked false and sets
        /// it to true, so a single click toggles the box. A null IsChecked is treated like false.
        /// </summary>
        private void selectCol_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            chk.Focus();
            // The IsMouseOver test keeps keyboard-started edits from changing the value; only a
            // mouse click toggles.
            if (chk.IsMouseOver && chk.IsChecked != true)
            {
                chk.IsChecked = true;
            }

            else if (chk.IsMouseOver && chk.IsChecked == true)
            {
                chk.IsChecked = false;
            }

        }

        /// <summary>
        /// Returns a new CheckBox factory on every call, because a factory can serve as the visual
        /// tree of only one template.
        /// </summary>
        private FrameworkElementFactory GetFrameWorkFactory()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }

        /// <summary>
        /// Gives single-choice behaviour: when a row's checkbox is checked and its item reads
        /// Select true, every other item in the source has Select set to false. Unchecking raises
        /// no Checked event, so nothing happens then.
        /// </summary>
        private void selectCol_Checked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;

            if (checkbox != null)
            {
                var vou = checkbox.DataContext as AutoServiceHeaderData;
                if (vou != null)
                {
                    // Reads the item's flag rather than the checkbox state, so nothing is cleared
                    // unless Select is already true when the event runs.
                    if (vou.Select)
                    {
                        // Items are compared with Equals, so any item that Equals treats as equal
                        // to vou keeps its flag; the other rows' checkboxes update only if the
                        // item type reports the change through its bound property.
                        List<AutoServiceHeaderData> checkedVouchers = _pendingVouchersDataSource.Where(x => !x.Equals(vou)).ToList();
                        if (checkedVouchers != null && checkedVouchers.Count > 0)
                        {
                            foreach (AutoServiceHeaderData cust in checkedVouchers)
                            {
                                cust.Select = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the checked rows; if at least one exists it publishes them and calls Close on
        /// this instance, otherwise it warns and leaves SelectedVouchersList unchanged.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            List<AutoServiceHeaderData> selectedVouchers = GetSelectedVouchersList();
            // Zero selected rows is the only case rejected; a caller-set Select on several items
            // would publish all of them.
            if (selectedVouchers.Count > 0)
            {
                SelectedVouchersList = selectedVouchers;
                Close();
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please select atleast one Voucher No.");
            }
        }

        /// <summary>
        /// Scans the source in order and returns every item whose Select is true, as a new list
        /// that is never null and is empty when nothing is checked.
        /// </summary>
        private List<AutoServiceHeaderData> GetSelectedVouchersList()
        {
            List<AutoServiceHeaderData> selectedCustomersList = new List<AutoServiceHeaderData>();
            foreach (var item in _pendingVouchersDataSource)
            {
                if (item.Select == true)
                {
                    selectedCustomersList.Add(item);
                }
            }
            return selectedCustomersList;

        }
        #endregion
      

        /// <summary>
        /// Sets each row's header to its one-based position, for example index 0 shows "1".
        /// LoadingRow fires again when a row container is reused, so the number follows the row's
        /// current index.
        /// </summary>
        private void dg_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Calls Close on this instance without touching either result property, so they keep the
        /// values set by the constructor.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Same layout as the first constructor for JobcardInvoiceHeaderData rows, with
        /// differences: no editing template or Loaded handler on the checkbox column, the vehicle
        /// column goes through BaseData, and Ok is wired to btnOk_Click1. SelectedVouchersList is
        /// not assigned on this path.
        /// </summary>
        public PendingWindowForJobcardBooking(System.Collections.ObjectModel.ObservableCollection<JobcardInvoiceHeaderData> pendingsDataSource, string pendingType)
        {
            _pendingVouchersDataSource1 = pendingsDataSource;
            // Starts empty so that a caller reading it before Ok is confirmed gets an empty list
            // rather than null.
            SelectedVouchersList1 = new List<JobcardInvoiceHeaderData>();

            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);

            // Define a DataGrid
            EntryDataGrid grid = new EntryDataGrid();
            grid.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            grid.AutoGenerateColumns = false;
            grid.CanUserAddRows = false;
            grid.CanUserDeleteRows = false;
            grid.CanUserReorderColumns = false;
            grid.CanUserResizeColumns = false;
            grid.CanUserResizeRows = false;
            grid.CanUserSortColumns = false;
            grid.SelectionUnit = DataGridSelectionUnit.Cell;
            grid.LoadingRow += dg_LoadingRow;

            DataGridTemplateColumn selectCol = new DataGridTemplateColumn();
            selectCol.Header = "Select";
            selectCol.Width = 50;

            FrameworkElementFactory factory = GetFrameWorkFactory();
            Binding binding = new Binding("Select");
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            DataTemplate celltemplate = new DataTemplate();
            celltemplate.VisualTree = factory;
            selectCol.CellTemplate = celltemplate;
            factory.SetBinding(CheckBox.IsCheckedProperty, binding);
            factory.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            factory.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            // Uses the handler whose name ends in 1, because the first handler only reacts to
            // AutoServiceHeaderData items and would ignore these rows.
            factory.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(this.selectCol_Checked1));

            voucherNoCol = new EntryDataGridTextColumn();
            voucherNoCol.Header = "Voucher No";
            voucherNoCol.Width = 125;
            voucherNoCol.IsReadOnly = true;
            Binding binding1 = new Binding("VoucherSeriesNo");
            binding1.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding1.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            voucherNoCol.Binding = binding1;

            EntryDataGridTextColumn dateCol = new EntryDataGridTextColumn();
            dateCol.Header = "Date";
            dateCol.Width = 90;
            dateCol.IsReadOnly = true;
            Binding binding2 = new Binding("Pdate");
            binding2.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding2.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            dateCol.Binding = binding2;

            EntryDataGridTextColumn vehicleName = new EntryDataGridTextColumn();
            vehicleName.Header = "Vehicle";
            vehicleName.Width = 125;
            vehicleName.IsReadOnly = true;
            // Two-level path from the item's Vehicle through BaseData to Name.
            Binding binding3 = new Binding("Vehicle.BaseData.Name");
            binding3.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding3.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            vehicleName.Binding = binding3;

            EntryDataGridTextColumn appointmentDateCol = new EntryDataGridTextColumn();
            appointmentDateCol.Header = "Appointment Date";
            appointmentDateCol.Width = 150;
            appointmentDateCol.IsReadOnly = true;
            Binding binding4 = new Binding("AppointmentDate");
            binding4.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding4.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            appointmentDateCol.Binding = binding4;

            EntryDataGridTextColumn appointmentTimeCol = new EntryDataGridTextColumn();
            appointmentTimeCol.Header = "Appointment Time";
            appointmentTimeCol.Width = 100;
            appointmentTimeCol.IsReadOnly = true;
            Binding binding5 = new Binding("AppointmentTime");
            binding5.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding5.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            appointmentTimeCol.Binding = binding5;

            EntryDataGridTextColumn couponNoCol = new EntryDataGridTextColumn();
            couponNoCol.Header = "Coupon No";
            couponNoCol.Width = 90;
            couponNoCol.IsReadOnly = true;
            Binding binding6 = new Binding("CouponNo");
            binding6.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding6.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            couponNoCol.Binding = binding6;

            EntryDataGridTextColumn refBillNoCol = new EntryDataGridTextColumn();
            refBillNoCol.Header = "Ref Bill No";
            refBillNoCol.Width = 125;
            refBillNoCol.IsReadOnly = true;
            Binding binding7 = new Binding("RefBillNo");
            binding7.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding7.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            refBillNoCol.Binding = binding7;

            EntryDataGridTextColumn refBillDateCol = new EntryDataGridTextColumn();
            refBillDateCol.Header = "Ref Bill Date";
            refBillDateCol.Width = 90;
            refBillDateCol.IsReadOnly = true;
            Binding binding8 = new Binding("RefBillDate");
            binding8.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding8.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            refBillDateCol.Binding = binding8;

            grid.Columns.Add(selectCol);
            grid.Columns.Add(voucherNoCol);
            grid.Columns.Add(dateCol);
            grid.Columns.Add(vehicleName);
            grid.Columns.Add(appointmentDateCol);
            grid.Columns.Add(appointmentTimeCol);
            grid.Columns.Add(couponNoCol);
            grid.Columns.Add(refBillNoCol);
            grid.Columns.Add(refBillDateCol);

            grid.DataContext = pendingsDataSource;
            grid.ItemsSource = pendingsDataSource;

            Grid mainGrid = new Grid();
            mainGrid.Children.Add(grid);

            cwin = new CustomWindow(mainGrid, "Ok", "Cancel", pendingType);
            cwin.Height = 350;
            cwin.Width = 1050;
            // Routes Ok to the handler that reads _pendingVouchersDataSource1.
            cwin.btnOk.Click += btnOk_Click1;
        }

        /// <summary>
        /// Same single-choice rule as selectCol_Checked, applied to JobcardInvoiceHeaderData items
        /// in the second source.
        /// </summary>
        private void selectCol_Checked1(object sender, RoutedEventArgs e)
        {
            
                var checkbox = sender as CheckBox;

                if (checkbox != null)
                {
                    var vou = checkbox.DataContext as JobcardInvoiceHeaderData;
                    if (vou != null)
                    {
                        if (vou.Select)
                        {
                            // As in the first handler, Equals decides which rows are skipped;
                            // every other row has Select set to false.
                            List<JobcardInvoiceHeaderData> checkedVouchers = _pendingVouchersDataSource1.Where(x => !x.Equals(vou)).ToList();
                            if (checkedVouchers != null && checkedVouchers.Count > 0)
                            {
                                foreach (JobcardInvoiceHeaderData cust in checkedVouchers)
                                {
                                    cust.Select = false;
                                }
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Same contract as btnOk_Click, but it publishes to SelectedVouchersList1.
        /// </summary>
        private void btnOk_Click1(object sender, RoutedEventArgs e)
        {
            List<JobcardInvoiceHeaderData> selectedVouchers = GetSelectedVouchersList1();
            if (selectedVouchers.Count > 0)
            {
                // Replaced only when at least one row is selected, so the empty list from the
                // constructor remains when Ok is refused.
                SelectedVouchersList1 = selectedVouchers;
                Close();
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please select atleast one Voucher No.");

            }
        }

        /// <summary>
        /// Returns the items of the second source whose Select is true, in source order, as a new
        /// list that is empty when none is checked.
        /// </summary>
        private List<JobcardInvoiceHeaderData> GetSelectedVouchersList1()
        {
            List<JobcardInvoiceHeaderData> selectedCustomersList = new List<JobcardInvoiceHeaderData>();
            foreach (var item in _pendingVouchersDataSource1)
            {
                if (item.Select == true)
                {
                    selectedCustomersList.Add(item);
                }
            }
            return selectedCustomersList;

        }

        /// <summary>
        /// Result of the JobcardInvoiceHeaderData path; it stays unassigned when the first
        /// constructor is used.
        /// </summary>
        public List<JobcardInvoiceHeaderData> SelectedVouchersList1 { get; private set; }
    }
}

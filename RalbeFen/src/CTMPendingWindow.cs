/*
 * Shows a list of pending gate-pass vouchers in a read-only grid with a checkbox column, and lets
 * the user pick some and confirm with Ok. The grid is bound straight to the collection passed to
 * the constructor, so ticking a checkbox writes the item's Select flag through a two-way binding.
 * The Ok handler then reads those flags back from the same collection into SelectedVouchersList
 * and closes. A caller reads SelectedVouchersList after the window closes; it stays empty unless
 * Ok was clicked with at least one row selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GarlaRex;
using TalleTor.Constants;
using TalleTor.DataModel;
using PrivoLia;

namespace RalbeFen
{
    public class CTMPendingWindow : Window
    {
        /// <summary>
        /// The same collection instance is the grid's ItemsSource, so Select flags set through the
        /// checkboxes can be read back from here by GetSelectedVouchersList and selectCol_Checked.
        /// </summary>
        private ObservableCollection<GatePassHeaderData> _pendingVouchersDataSource;

        /// <summary>
        /// Starts as an empty list and is replaced only by a successful Ok click, so an empty list
        /// after closing means no selection was confirmed.
        /// </summary>
        public List<GatePassHeaderData> SelectedVouchersList {get; private set; }
        
        public ControlFactory.EntryDataGridTextColumn voucherNoCol;
        /// <summary>
        /// Hosts the grid together with the Ok and Cancel buttons; its Ok button is wired to
        /// btnOk_Click at the end of the constructor.
        /// </summary>
        public ControlFactory.CustomWindow cwin;
        
        /// <summary>
        /// Filled from a pack URI in the constructor; the row header style is then looked up in it
        /// by key.
        /// </summary>
        private ResourceDictionary MyStyle = new ResourceDictionary();
        private MSGHelper msh = new MSGHelper();
        
        /// <summary>
        /// pendingType is not used by the grid itself and is passed through unchanged as the last
        /// argument to CustomWindow.
        /// </summary>
        public CTMPendingWindow(ObservableCollection<GatePassHeaderData> pendingsDataSource, string pendingType)
        {
            _pendingVouchersDataSource = pendingsDataSource;
            SelectedVouchersList = new List<GatePassHeaderData>() ;

            // Source has to be set before the key lookup below, because indexing an unloaded
            // dictionary finds no style.
            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            ControlFactory.EntryDataGrid dg = new ControlFactory.EntryDataGrid();
            dg.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            // Restrict user actions on the DataGrid:
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            dg.SelectionUnit = DataGridSelectionUnit.Cell;

            dg.LoadingRow += dg_LoadingRow; // Event defined to assign row index as row header

            #region Select Column
            DataGridTemplateColumn selectCol = new DataGridTemplateColumn();
            selectCol.Header = "Select";
            selectCol.Width = 50;
            // The display and editing templates each need their own factory, because only the
            // editing checkbox gets the Loaded handler that toggles it on entry.
            FrameworkElementFactory checkBoxDisplay = GetFrameWorkFactory();
            Binding myBinding1 = new Binding("Select");
            myBinding1.Mode = BindingMode.TwoWay;
            // PropertyChanged pushes the tick into the item's Select at once, so
            // selectCol_Checked, which reads chkdata.Select in the Checked event, already sees the
            // new value.
            myBinding1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            //declare a template
            DataTemplate template1 = new DataTemplate();
            //initialize the template factory
            template1.VisualTree = checkBoxDisplay;
            selectCol.CellTemplate = template1;

            FrameworkElementFactory checkBoxEdit = GetFrameWorkFactory();
            DataTemplate template2 = new DataTemplate();
            template2.VisualTree = checkBoxEdit;
            selectCol.CellEditingTemplate = template2;

            /* For Assigning Properties to The CheckBox in Edit Mode */
            checkBoxEdit.SetBinding(CheckBox.IsCheckedProperty, myBinding1);
            checkBoxEdit.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            checkBoxEdit.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            checkBoxEdit.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(selectCol_Checked));
            // Loaded fires when the cell switches to its editing template, which lets
            // selectCol_Loaded react to the click that opened the editor.
            checkBoxEdit.AddHandler(CheckBox.LoadedEvent, new RoutedEventHandler(selectCol_Loaded));

            /* For Assigning Properties to The CheckBox in Display Mode */
            checkBoxDisplay.SetBinding(CheckBox.IsCheckedProperty, myBinding1);
            checkBoxDisplay.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            checkBoxDisplay.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            checkBoxDisplay.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(selectCol_Checked));
            #endregion

            voucherNoCol = new ControlFactory.EntryDataGridTextColumn();
            voucherNoCol.Header = "Voucher No";
            voucherNoCol.Width = 125;
            voucherNoCol.IsReadOnly = true;
            Binding voucherNo = new Binding("VoucherSeries");
            voucherNo.Mode = BindingMode.TwoWay;
            voucherNo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            voucherNoCol.Binding = voucherNo;

            ControlFactory.EntryDataGridTextColumn voucherDateCol = new ControlFactory.EntryDataGridTextColumn();
            voucherDateCol.Header = "Date";
            voucherDateCol.Width = 90;
            voucherDateCol.IsReadOnly = true;
            // No Mode is set here, so this column uses the binding's default mode, unlike the
            // two-way text columns.
            Binding voucherDate = new Binding("DateAsddMMyyyy");
            voucherDate.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            voucherDateCol.Binding = voucherDate;

            ControlFactory.EntryDataGridTextColumn toPartyCol = new ControlFactory.EntryDataGridTextColumn();
            toPartyCol.Header = "To Party";
            toPartyCol.Width = 125;
            toPartyCol.IsReadOnly = true;
            Binding toParty = new Binding("ToParty.Name");
            toParty.Mode = BindingMode.TwoWay;
            toParty.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            toPartyCol.Binding = toParty;

            ControlFactory.EntryDataGridTextColumn TransporterCol = new ControlFactory.EntryDataGridTextColumn();
            TransporterCol.Header = "Transporter";
            TransporterCol.Width = 125;
            TransporterCol.IsReadOnly = true;
            Binding transporter = new Binding("Transporter.Name");
            transporter.Mode = BindingMode.TwoWay;
            transporter.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            TransporterCol.Binding = transporter;

            ControlFactory.EntryDataGridTextColumn refBillNoCol = new ControlFactory.EntryDataGridTextColumn();
            refBillNoCol.Header = "Ref Bill No";
            refBillNoCol.Width = 125;
            refBillNoCol.IsReadOnly = true;
            Binding refBillNo = new Binding("RefBillNo");
            refBillNo.Mode = BindingMode.TwoWay;
            refBillNo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillNoCol.Binding = refBillNo;

            ControlFactory.EntryDataGridTextColumn refBillDateCol = new ControlFactory.EntryDataGridTextColumn();
            refBillDateCol.Header = "Ref Bill Date";
            refBillDateCol.Width = 90;
            refBillDateCol.IsReadOnly = true;
            Binding refBillDate = new Binding("RefBillDateAsddMMyyyy");
            refBillDate.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillDateCol.Binding = refBillDate;

            dg.Columns.Add(selectCol);
            dg.Columns.Add(voucherNoCol);
            dg.Columns.Add(voucherDateCol);
            dg.Columns.Add(toPartyCol);
            dg.Columns.Add(TransporterCol);
            dg.Columns.Add(refBillNoCol);
            dg.Columns.Add(refBillDateCol);
            // DataContext and ItemsSource both point to the constructor argument rather than a
            // copy, which is what lets selections flow back to the caller's objects.
            dg.DataContext = pendingsDataSource;
            dg.ItemsSource = pendingsDataSource;

            //attach them
            Grid g1 = new Grid();
            g1.Children.Add(dg);

            // The grid is wrapped in a plain Grid before being handed to CustomWindow along with
            // the button captions and pendingType.
            cwin = new ControlFactory.CustomWindow(g1, "Ok", "Cancel", pendingType);
            cwin.Height = 350;
            cwin.Width = 850;
            // Only the Ok button is subscribed here.
            cwin.btnOk.Click += btnOk_Click;
        }

        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1"; LoadingRow runs again whenever a
            // row is loaded, so the header is recomputed for that row.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private FrameworkElementFactory GetFrameWorkFactory()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }

        /// <summary>
        /// Focuses the newly loaded editing checkbox and, if the pointer is over it, flips its
        /// state so the click that entered edit mode also toggles the box. Example: clicking an
        /// unticked row loads the editor under the mouse, IsChecked becomes true, and the binding
        /// sets Select to true.
        /// </summary>
        private void selectCol_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            chk.Focus();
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
        /// Acts only when a box becomes ticked and its DataContext is a PendingsData whose Select
        /// is true. For users whose approval level is Operator or Reviewer it clears Select on
        /// every other item, so those roles end up with one selection. Example: with three rows, an
        /// operator ticking row 2 sets Select to false on rows 1 and 3. Other roles can keep
        /// several rows ticked.
        /// </summary>
        private void selectCol_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk != null)
            {
                PendingsData chkdata = chk.DataContext as PendingsData;
                if (chkdata != null)
                {
                    if (chkdata.Select)
                    {
                        if (LoginUserSession._approval == (int)FusilEnums.UserApproval.Operator || LoginUserSession._approval == (int)FusilEnums.UserApproval.Reviewer)
                        {
                            // ToList takes a snapshot of the other items before their Select flags
                            // are changed in the loop.
                            var chkVouchers = _pendingVouchersDataSource.Where(x => !x.Equals(chkdata)).ToList();
                            if (chkVouchers != null)
                            {
                                if (chkVouchers.Count > 0)
                                {
                                    foreach (var p in chkVouchers)
                                    {
                                        p.Select = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            List<GatePassHeaderData> dt = GetSelectedVouchersList();
            // With nothing selected the window stays open with an information message, and
            // SelectedVouchersList keeps its previous value.
            if (dt.Count > 0)
            {
                SelectedVouchersList = dt;
                this.Close();
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select atleast one Voucher No.");
            }
        }

        /// <summary>
        /// Walks the bound collection in its own order, so the result follows grid order rather
        /// than the order in which boxes were ticked.
        /// </summary>
        private List<GatePassHeaderData> GetSelectedVouchersList()
        {
            List<GatePassHeaderData> vouchersList = new List<GatePassHeaderData>() ;
            foreach (var item in _pendingVouchersDataSource)
            {
                if (item.Select)
                {
                        vouchersList.Add(item);
                    
                }
            }
            return vouchersList;
        }

        /// <summary>
        /// Closes without touching SelectedVouchersList, so the caller sees no confirmed selection.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

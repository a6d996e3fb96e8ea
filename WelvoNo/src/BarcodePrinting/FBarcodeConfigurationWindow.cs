/*
 * Builds a barcode-type picker: a grid with a Select checkbox column and read-only Name and Qty
 * Mode columns, shown inside a ControlFactory.CustomWindow titled with the configuration type. The
 * caller shows cwin and afterwards reads SelectedBarcodeConfigurationList. Checkbox edits write
 * straight into the passed items through two-way binding, and on OK the handler scans those same
 * items for Select. If at least one is ticked the list is replaced and the window closes; if none
 * is ticked a message is shown and the window stays open.
 */
namespace WelvoNo.BarcodePrinting
{
    using GarlaRex;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;


   public class  FBarcodeConfigurationWindow
    {
       /// <summary>
       /// Held by reference, not copied; GetSelectedBarcodeList reads Select from these same
       /// objects that the checkbox column writes.
       /// </summary>
       ObservableCollection<FBarcodeConfigurationData> _barcodeConfigurationDataSource;
       public ControlFactory.EntryDataGridTextColumn barcodeNameCol;
       public ControlFactory.CustomWindow cwin;
       /// <summary>
       /// Starts empty and is replaced only by an OK click with at least one row ticked, so a
       /// cancelled dialog leaves it empty.
       /// </summary>
       public List<FBarcodeConfigurationData> SelectedBarcodeConfigurationList { get; private set; }

        ResourceDictionary MyStyle = new ResourceDictionary();
        MSGHelper msh = new MSGHelper();

        public FBarcodeConfigurationWindow(ObservableCollection<FBarcodeConfigurationData> barcodeConfigurationDataSource,
            string barcodeConfigurationType)
        {
            _barcodeConfigurationDataSource = barcodeConfigurationDataSource;
            SelectedBarcodeConfigurationList = new List<FBarcodeConfigurationData>();

            // This class loads CustomStyle.xaml for the row-header style, a different dictionary
            // from the popup's MyStyles.xaml.
            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);

            ControlFactory.EntryDataGrid BarDataGrid = new ControlFactory.EntryDataGrid();
            BarDataGrid.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            BarDataGrid.AutoGenerateColumns = false;

            BarDataGrid.CanUserAddRows = false;
            BarDataGrid.CanUserDeleteRows = false;
            BarDataGrid.CanUserReorderColumns = false;
            BarDataGrid.CanUserResizeColumns = false;
            BarDataGrid.CanUserResizeRows = false;
            BarDataGrid.CanUserSortColumns = false;
            BarDataGrid.SelectionUnit = DataGridSelectionUnit.Cell;

            // Numbers each row as it is loaded.
            BarDataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);
            ControlFactory.EntryDataGridCheckBoxColumn barSelectCol = new ControlFactory.EntryDataGridCheckBoxColumn();
            barSelectCol.Header = "Select";
            barSelectCol.Width = 80;

            Binding barSelectBinding = new Binding(@"Select");
            barSelectBinding.Mode = BindingMode.TwoWay;
            // PropertyChanged pushes a tick into Select as soon as it changes rather than when the
            // cell loses focus, so an OK click right after ticking sees it.
            barSelectBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            barSelectCol.Binding = barSelectBinding;

            barcodeNameCol = new ControlFactory.EntryDataGridTextColumn();
            barcodeNameCol.Header = "Name";
            barcodeNameCol.Width = 160;
            // Read-only, so the two-way binding on this column never writes Name back.
            barcodeNameCol.IsReadOnly = true;

            Binding barcodeNameBinding = new Binding("Name");
            barcodeNameBinding.Mode = BindingMode.TwoWay;
            barcodeNameBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            barcodeNameCol.Binding = barcodeNameBinding;

            ControlFactory.EntryDataGridTextColumn barQtyCol = new ControlFactory.EntryDataGridTextColumn();
            barQtyCol.Header = "Qty Mode";
            barQtyCol.Width = 160;
            barQtyCol.IsReadOnly = true;

            Binding barQtyBinding = new Binding(@"QtyMode");
            barQtyBinding.Mode = BindingMode.TwoWay;
            barQtyBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            barQtyCol.Binding = barQtyBinding;

            BarDataGrid.Columns.Add(barSelectCol);
            BarDataGrid.Columns.Add(barcodeNameCol);
            BarDataGrid.Columns.Add(barQtyCol);

            // The same collection serves as both DataContext and ItemsSource, so rows and the OK
            // scan see the same objects.
            BarDataGrid.DataContext = barcodeConfigurationDataSource;
            BarDataGrid.ItemsSource = barcodeConfigurationDataSource;

            Grid barcodeTypesGrid = new Grid();
            barcodeTypesGrid.Children.Add(BarDataGrid);

            cwin = new ControlFactory.CustomWindow(barcodeTypesGrid, "Ok", "Cancel",barcodeConfigurationType);
            cwin.Height = 400;
            cwin.Width = 820;

            // This handler runs on cwin's OK button and decides whether the dialog closes.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {

            // GetIndex is zero-based, so the first row shows "1", the fifth "5"; rows that are
            // loaded again get their header recomputed.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// With nothing ticked, the earlier list is kept and only the message is shown.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            List<FBarcodeConfigurationData> selectedBarcodeConfigurationDataSource = GetSelectedBarcodeList();

            if (selectedBarcodeConfigurationDataSource.Count > 0)
            {
                SelectedBarcodeConfigurationList = selectedBarcodeConfigurationDataSource;
                cwin.Close();
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select atleast one Barcode Type.");
            }

        }

        /// <summary>
        /// Returns a new list in collection order holding every item whose Select is true; it is
        /// empty when nothing is ticked or the collection is empty.
        /// </summary>
        private List<FBarcodeConfigurationData> GetSelectedBarcodeList()
        {
            List<FBarcodeConfigurationData> selectedSKURowsList = new List<FBarcodeConfigurationData>();

            foreach (FBarcodeConfigurationData item in _barcodeConfigurationDataSource)
            {
                if (item.Select)
                {
                    selectedSKURowsList.Add(item);
                }
            }

            return selectedSKURowsList;
        }
    }
}

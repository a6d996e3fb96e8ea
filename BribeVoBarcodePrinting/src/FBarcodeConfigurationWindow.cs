/*
 * Shows a selectable list of barcode configurations and keeps the ones the user ticks. The
 * constructor builds a read-only grid over the caller's collection, with a checkbox column for the
 * Select flag, and hosts it in a BarcodeCustomWindow. Pressing Ok gathers every item whose Select
 * flag is set. If at least one is set, they are stored in SelectedBarcodeConfigurationList and the
 * window closes. If none is set, a message is shown and the window stays open.
 */
using BribeVo.BarcodePrinting;
using TalleTor;
using TalleTor.Helpers;
using WelvoNo.BarcodePrinting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BribeVo.BarcodePrinting {
    public class FBarcodeConfigurationWindow {
        /// <summary>
        /// Starts as an empty list from the constructor and is replaced only when Ok finds at least
        /// one ticked row, so callers see an empty list unless a selection was confirmed.
        /// </summary>
        public List<FBarcodeConfigurationData> SelectedBarcodeConfigurationList { get; private set; }
        ObservableCollection<FBarcodeConfigurationData> _barcodeConfigurationDataSource;
        ResourceDictionary MyStyle = new ResourceDictionary();
        /// <summary>
        /// Public so the caller can reach and show the hosting window; the Ok handler closes it
        /// after a valid selection.
        /// </summary>
        public BarcodeCustomWindow cwin;
        public DataGridTextColumn barcodeNameCol;


        public FBarcodeConfigurationWindow(ObservableCollection<FBarcodeConfigurationData> barcodeConfigurationDataSource, string barcodeConfigurationType)
        {
            _barcodeConfigurationDataSource = barcodeConfigurationDataSource;
            SelectedBarcodeConfigurationList = new List<FBarcodeConfigurationData>();
            // The dictionary loads from another assembly's pack URI and must be in place before
            // the row header style is read from it below.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute); ;

            DataGrid dg = new DataGrid();
            dg.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            // Each row is numbered through this handler as it loads, because the grid has no row
            // numbers of its own.
            dg.LoadingRow += dg_LoadingRow;
            DataGridCheckBoxColumn colSelect = new DataGridCheckBoxColumn();
            colSelect.Header = "Select";
            colSelect.Width = 80;
            // With a two-way binding updated on every property change, ticking a box writes
            // straight into the item's Select property, which is what GetSelectedBarcodeList reads
            // when Ok is pressed.
            Binding abortedColSelectedBinding = new Binding("Select");
            abortedColSelectedBinding.Mode = BindingMode.TwoWay;
            abortedColSelectedBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            colSelect.Binding = abortedColSelectedBinding;
            barcodeNameCol = new DataGridTextColumn();
            barcodeNameCol.Header = "Name";
            barcodeNameCol.Width = 160;
            // Because the column is read-only, its two-way binding never writes Name back from the
            // grid; the same holds for the Qty Mode column.
            barcodeNameCol.IsReadOnly = true;
            Binding abortedbarcodeNameBinding = new Binding("Name");
            abortedbarcodeNameBinding.Mode = BindingMode.TwoWay;
            abortedbarcodeNameBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            barcodeNameCol.Binding = abortedbarcodeNameBinding;
            DataGridTextColumn colQuantityType = new DataGridTextColumn();
            colQuantityType.Header = "Qty Mode";
            colQuantityType.Width = 160;
            colQuantityType.IsReadOnly = true;
            Binding colSelectedQuantityBinding = new Binding("QtyMode");
            colSelectedQuantityBinding.Mode = BindingMode.TwoWay;
            colSelectedQuantityBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            colQuantityType.Binding = colSelectedQuantityBinding;
            dg.Columns.Add(colSelect);
            dg.Columns.Add(barcodeNameCol);
            dg.Columns.Add(colQuantityType);
            dg.DataContext = barcodeConfigurationDataSource;
            // The grid is bound to the caller's own collection, so ticks land on the caller's
            // items rather than on a copy of the list.
            dg.ItemsSource = barcodeConfigurationDataSource;

            Grid abortedlistGrid = new Grid();
            abortedlistGrid.Children.Add(dg);
            // The grid goes into a wrapper Grid, which is passed with the button captions and the
            // configuration type string to the custom window.
            cwin = new BarcodeCustomWindow(abortedlistGrid, "Ok", "Cancel", barcodeConfigurationType);
            cwin.Height = 400;
            cwin.Width = 820;
            // Only Ok is handled here; Cancel is left entirely to BarcodeCustomWindow.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header reads "1" and the tenth row's
            // reads "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            List<FBarcodeConfigurationData> barcodeConfigurationData = GetSelectedBarcodeList();
            // With no ticked rows, the stored list is left as it was and the window stays open
            // until the user ticks a row or cancels.
            if (barcodeConfigurationData.Count > 0)
            {
                SelectedBarcodeConfigurationList = barcodeConfigurationData;
                cwin.Close();
            }
            else
            {
                MessageBox.Show("Please select atleast one Barcode Type.");
            }
        }

        private List<FBarcodeConfigurationData> GetSelectedBarcodeList()
        {
            List<FBarcodeConfigurationData> selectedBarcodeData = new List<FBarcodeConfigurationData>();
            // The loop walks the collection in grid order, so the result keeps that order; an
            // empty collection gives an empty list, which triggers the warning in the Ok handler.
            foreach (FBarcodeConfigurationData barcodeConfigData in _barcodeConfigurationDataSource)
            {
                if (barcodeConfigData.Select)
                {
                    selectedBarcodeData.Add(barcodeConfigData);
                }
            }
            return selectedBarcodeData;
        }

    }
}

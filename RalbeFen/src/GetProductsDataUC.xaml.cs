/*
 * Shows products in a body grid with a one-row footer that holds totals. The constructor binds
 * both grids to lists, then loads product master records, wraps each in a GetProductsData row,
 * rebinds the body grid and sets the footer quantity to the sum of the body quantities.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GetProductsDataUC.xaml
    /// </summary>
    public partial class GetProductsDataUC : UserControl
    {
        private GetProductsData _data;
        public List<GetProductsData> _dataSource;
        private List<GetProductsData> _ftrDataSource;

        public GetProductsDataUC()
        {
            InitializeComponent();

            _data = new GetProductsData(); _dataSource = new List<GetProductsData>(); _ftrDataSource = new List<GetProductsData>();
            // The footer list holds only _data, so the total that SummaryData writes into it
            // appears as the footer's single row.
            _ftrDataSource.Add(_data);

            dgBody.ItemsSource = _dataSource; dgFooter.ItemsSource = _ftrDataSource;

            dgBody.RowEditEnding += new System.EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.LoadingRow += new System.EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            GetProductsAssigntoDataGrid();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        private void dgBody_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Row headers are one-based: index 0 shows "1" and index 4 shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void GetProductsAssigntoDataGrid()
        {
            ListHelper _listHlpr = new ListHelper();
            GetProductsData _GetProductsData;
            List<CommonMstData> _ProductsList = new List<CommonMstData>();

            _ProductsList = _listHlpr.GetTop50MastersFromDataBase(MstTypeId.ProductsList_1119, MasterType.ProductMaster);
            // Each call appends to _dataSource without clearing it, so calling this twice lists
            // the products twice.
            foreach (CommonMstData _Products in _ProductsList)
            {
                _GetProductsData = new GetProductsData();
                _GetProductsData.Product = _Products;
                _dataSource.Add(_GetProductsData);
            }
            // A List raises no change notifications, so the grid is set to null first to force it
            // to rebind and show the added rows.
            dgBody.ItemsSource = null; dgBody.ItemsSource = _dataSource;
            
            SummaryData();
            dgFooter.ItemsSource = _ftrDataSource;
        }

        private void SummaryData()
        {
            // Sums Qty over all body rows, so rows of 2 and 3 give 5, and no rows give 0.
            _data.Qty = _dataSource.Sum(x => x.Qty);
        }

    }
}

/*
 * A WPF user control that lists room receipt rows in a body grid with numbered row headers, under
 * a one-row footer grid that holds their summed Amount. The constructor binds both grids to
 * observable collections and puts the single footer object in the footer collection. It then
 * copies the passed list into the body and computes the total once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomReceiptsDetailsUC.xaml
    /// </summary>
    public partial class RoomReceiptsDetailsUC : System.Windows.Controls.UserControl
    {
       #region ****  Class Variables  ****
        
        /// <summary>
        /// Bound to dgBody, so rows added here appear in the body grid.
        /// </summary>
        public ObservableCollection<RoomReceiptsDetailsBodyData> _roomreceiptsbodyDataSource;
        /// <summary>
        /// The only footer row; just its Amount is set, and only while filling.
        /// </summary>
        public RoomReceiptsDetailsBodyData _footerData;
        public ObservableCollection<RoomReceiptsDetailsBodyData> _footerDataSource;
        #endregion

        public RoomReceiptsDetailsUC(List<RoomReceiptsDetailsBodyData> list)
        {
            InitializeComponent();
            _roomreceiptsbodyDataSource = new ObservableCollection<RoomReceiptsDetailsBodyData>();
            _footerData = new RoomReceiptsDetailsBodyData();
            _footerDataSource = new ObservableCollection<RoomReceiptsDetailsBodyData>();
                     
            dgBody.ItemsSource = _roomreceiptsbodyDataSource;
            dgFooter.ItemsSource = _footerDataSource;
            _footerDataSource.Add(_footerData);
            RoomReceiptsFillingProcess(list);
            dgBody.LoadingRow += dgBody_LoadingRow;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
              // GetIndex is zero-based, so the first row gets the header "1".
              e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region ****  Room Receipts Details Filling Process  ****
        private void RoomReceiptsFillingProcess(List<RoomReceiptsDetailsBodyData> list)
        {

            // A null or empty list leaves the body empty and the footer Amount at its default.
            if (list != null && list.Count > 0)
            {

                foreach (RoomReceiptsDetailsBodyData _roomreceiptsbodyListData in list)
                {
                    _roomreceiptsbodyDataSource.Add(_roomreceiptsbodyListData);


                }


            }
            if (_roomreceiptsbodyDataSource != null && _roomreceiptsbodyDataSource.Count > 0)
            {
                // For example, rows with amounts 100 and 250 give a footer Amount of 350.
                _footerData.Amount = _roomreceiptsbodyDataSource.Sum(x => x.Amount);
            }
        }
        #endregion
    }
}

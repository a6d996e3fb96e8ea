using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia.JewelleryModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Jewellery
{
    /// <summary>
    /// The stones of a jewellery row: the window edits a copy of the given stones, so the caller
    /// takes them back from _viewModel after OK (and Validation).
    /// </summary>
    public partial class StoneDeatilsWindowUC : UserControl
    {
        public StoneDetailsViewModel _viewModel;
        public CustomWindow cwin;

        public StoneDeatilsWindowUC(IEnumerable<StoneDeatilsData> stones)
        {
            InitializeComponent();
            _viewModel = new StoneDetailsViewModel();
            // Stones are product masters (a row's Stone is read back as an Item).
            _viewModel.StonesList = new TalleTor.Helpers.ListHelper().GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.ProductsList_1119, TalleTor.LandevelEnums.MasterType.ProductMaster);
            dgtcStone.ItemsSource = _viewModel.StonesList;
            if (stones != null && stones.Any())
            {
                _viewModel._stonesDataSource.Clear();
                foreach (StoneDeatilsData data in stones)
                {
                    StoneDeatilsData row = new StoneDeatilsData(_viewModel);
                    row.Stone = data.Stone;
                    row.StoneCF = data.StoneCF;
                    row.StoneCarat = data.StoneCarat;
                    row.StoneWeight = data.StoneWeight;
                    row.StoneCharge = data.StoneCharge;
                    row.TotalValue = data.TotalValue;
                    _viewModel._stonesDataSource.Add(row);
                }
                _viewModel.RowAddingProcess();
            }
            _viewModel.UpdateFooterData();
            dgtmpStone.ItemsSource = _viewModel._stonesDataSource;
            dgFooter.ItemsSource = _viewModel._stonesFooterDataSource;

            cwin = new CustomWindow(this, "Ok", "Close", "Stone Details");
            cwin.Width = 700;
            cwin.Height = 400;
            cwin.btnOk.Click += BtnOk_Click;
        }

        /// <summary>
        /// A row with a stone needs a weight; blank rows are dropped.
        /// </summary>
        public bool Validation()
        {
            if (_viewModel._stonesDataSource.Any(x => x.Stone != null && x.Stone.Id > 0 && x.StoneWeight <= 0))
            {
                new MSGHelper().MessageBox(MessageType.Warning, "Enter the weight of each stone.");
                return false;
            }
            foreach (StoneDeatilsData blank in _viewModel._stonesDataSource.Where(x => x.Stone == null || x.Stone.Id == 0).ToList())
            {
                _viewModel._stonesDataSource.Remove(blank);
            }
            return true;
        }

        private void dgtmpStone_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            _viewModel.RowAddingProcess();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;
            cwin.Close();
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// The retail point of sale's tender window, opened after the cash window: the coupons taken
    /// for the bill (coupon, qty, denomination, the coupon account it is posted to), as
    /// CouponsWindowUC takes them for the point of sale. The coupon accounts are those under the
    /// groups configured on the screen's coupon account field (all coupon accounts when none is
    /// configured). OK or Print puts the rows into the bill's coupons and its coupons amount; the
    /// window is shown in the constructor, so callers read _cwin.OKClicked and _printClicked after it.
    /// </summary>
    public partial class SMPOSTenderWindowUC : UserControl
    {
        public CustomWindow _cwin;
        public bool _printClicked = false;
        private AccountingPOSViewModelNew _viewModel;
        private List<CouponsBodyData> _couponsDataSource;
        private MSGHelper msh = new MSGHelper();

        public SMPOSTenderWindowUC(AccountingPOSViewModelNew viewModel, List<long> groupIdList)
        {
            InitializeComponent();
            _viewModel = viewModel;
            ListHelper lh = new ListHelper();
            dgtcCoupons.ItemsSource = lh.GetTop50MastersFromDataBase(MstTypeId.Coupons, MasterType.Masters);
            dgtcCouponAccount.ItemsSource = groupIdList != null && groupIdList.Count > 0 ? lh.GetTop50CommonMastersFromDataBaseBasedonParentId(groupIdList) : viewModel.CouponsAccountList;
            _couponsDataSource = viewModel._couponsDataSource.Select(x => new CouponsBodyData { Coupons = x.Coupons, Qty = x.Qty, Denomination = x.Denomination, Total = x.Total, Narration = x.Narration, CouponAccount = x.CouponAccount }).ToList();
            dgBody.ItemsSource = _couponsDataSource;
            dgBody.RowEditEnding += (s, e) => { CouponsBodyData row = e.Row.Item as CouponsBodyData; if (row != null) row.Total = row.Qty * row.Denomination; };
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Tender");
            _cwin.btnPrint.Style = (Style)_cwin.MyStyle["btnStyle"];
            _cwin.btnPrint.Visibility = Visibility.Visible;
            _cwin.btnPrint.Click += (s, e) => Accept(true);
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += (s, e) => Accept(false);
            _cwin.ShowDialog();
        }

        /// <summary>Every row with a quantity needs its coupon and coupon account.</summary>
        private void Accept(bool print)
        {
            dgBody.CommitEdit(DataGridEditingUnit.Row, true);
            _couponsDataSource.RemoveAll(x => x.Qty == 0 && x.Coupons == null);
            foreach (CouponsBodyData row in _couponsDataSource)
            {
                row.Total = row.Qty * row.Denomination;
                if (row.Coupons == null || row.Coupons.Id <= 0 || row.CouponAccount == null || row.CouponAccount.Id <= 0)
                {
                    msh.MessageBox(MessageType.Warning, "Please select the coupon and coupon account of every row.");
                    return;
                }
            }
            _viewModel._couponsDataSource = _couponsDataSource;
            _viewModel.UpdateCouponsData();
            _printClicked = print;
            _cwin.OKClicked = true;
            _cwin.Close();
        }
    }
}

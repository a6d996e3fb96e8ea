using System.Collections.Generic;
using System.Linq;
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
    /// The point of sale's coupons window: one row for each kind of coupon taken (coupon, qty,
    /// denomination, the account it is posted to). The rows are a copy of the bill's coupons; the
    /// caller wires OK, checks the total against the bill and takes _couponsDataSource after
    /// Validation. The coupon accounts are the masters of the given types.
    /// </summary>
    public partial class CouponsWindowUC : UserControl
    {
        public CustomWindow win;
        public List<CouponsBodyData> _couponsDataSource;
        MSGHelper msh = new MSGHelper();

        public CouponsWindowUC(List<CouponsBodyData> coupons, List<int> accountMstTypes, List<long> configuredGroups)
        {
            InitializeComponent();
            ListHelper lh = new ListHelper();
            dgtcCoupons.ItemsSource = lh.GetTop50MastersFromDataBase(MstTypeId.Coupons, MasterType.Masters);
            dgtcCouponAccount.ItemsSource = lh.GetTop50MastersFromDataBase(accountMstTypes, MasterType.Masters);
            _couponsDataSource = coupons.Select(x => new CouponsBodyData { Coupons = x.Coupons, Qty = x.Qty, Denomination = x.Denomination, Total = x.Total, Narration = x.Narration, CouponAccount = x.CouponAccount }).ToList();
            dgBody.ItemsSource = _couponsDataSource;
            dgBody.RowEditEnding += (s, e) => { CouponsBodyData row = e.Row.Item as CouponsBodyData; if (row != null) row.Total = row.Qty * row.Denomination; };
            win = new CustomWindow(this, "OK", "Cancel", "Coupons", true);
        }

        /// <summary>
        /// Every row with a quantity needs its coupon and coupon account. The rows come back
        /// ending in one blank row, as the bill's coupon lists do: their saves skip the last row.
        /// </summary>
        public bool Validation()
        {
            _couponsDataSource.RemoveAll(x => x.Qty == 0 && (x.Coupons == null || x.Coupons.Id <= 0));
            foreach (CouponsBodyData row in _couponsDataSource)
            {
                row.Total = row.Qty * row.Denomination;
                if (row.Coupons == null || row.Coupons.Id <= 0 || row.CouponAccount == null || row.CouponAccount.Id <= 0)
                {
                    msh.MessageBox(MessageType.Warning, "Please select the coupon and coupon account of every row.");
                    return false;
                }
            }
            _couponsDataSource.Add(new CouponsBodyData());
            return true;
        }
    }
}

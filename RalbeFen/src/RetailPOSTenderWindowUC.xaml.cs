using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The retail point of sale's tender window: the bill's tenders in a RetailPOSTenderWindowData
    /// (which works out the cash left due, the balance and the refund as card and cash are
    /// typed), the coupons taken through the coupons window (coupon accounts under the groups
    /// configured on the screen), the card number, customer and mobile. OK or Print hands the
    /// tenders back to the bill's summary and header; the window is shown in the constructor, so
    /// callers read _cwin.OKClicked and _printClicked after it.
    /// </summary>
    public partial class RetailPOSTenderWindowUC : UserControl
    {
        public CustomWindow _cwin;
        public bool _printClicked = false;
        private RetailPOSViewModel _viewModel;
        private List<long> _couponsIdsList;
        private List<CouponsBodyData> _couponsDataSource;
        private RetailPOSTenderWindowData _data = new RetailPOSTenderWindowData();

        public RetailPOSTenderWindowUC(RetailPOSViewModel viewModel, List<long> couponsIdsList, bool editMode)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _couponsIdsList = couponsIdsList;
            _couponsDataSource = viewModel._couponsDataSource;
            RetailPOSSummaryData s = viewModel._summaryData;
            _data.BillValue = s.BillValue;
            _data.TotalQty = s.Qty;
            _data.Gross = s.Gross;
            _data.ItemsDisc = s.Disc;
            _data.Charges = s.Charges;
            _data.Deductions = s.Deductions;
            _data.Net = s.Net;
            _data.Roundoff = s.Roundoff;
            _data.BillDiscRate = s.BillDiscRate;
            _data.BillDisc = s.BillDisc;
            _data.CreditVoucherNo = s.CreditVoucherNo;
            _data.CreditVoucherAmount = s.CreditVoucherAmount;
            _data.ExchangeAmount = s.ExchangeAmount;
            _data.RedimValue = s.RedimValue;
            _data.GiftVoucherAmount = s.GiftVoucherAmount;
            _data.CouponsAmount = s.CouponsAmount;
            _data.Card = s.Card;
            _data.Cash = s.Cash;
            _data.CardNo = viewModel._headerData.CardNo;
            _data.Customer = viewModel._headerData.Customer;
            _data.MobileNo = viewModel._headerData.MobileNo;
            wpHeader.DataContext = _data;
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Tender");
            _cwin.btnPrint.Style = (Style)_cwin.MyStyle["btnStyle"];
            _cwin.btnPrint.Visibility = Visibility.Visible;
            _cwin.btnPrint.Click += (o, e) => Accept(true);
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += (o, e) => Accept(false);
            txtCash.Focus();
            _cwin.ShowDialog();
        }

        private void btnCoupons_Click(object sender, RoutedEventArgs e)
        {
            CouponsWindowUC coupons = new CouponsWindowUC(_couponsDataSource, new List<int> { (int)TalleTor.LandevelEnums.MstTypeId.CustomComboCouponAccount }, _couponsIdsList);
            coupons.win.isOkClickEventDisabled = true;
            coupons.win.btnOk.Click += (o, a) =>
            {
                if (coupons.Validation())
                {
                    coupons.win.OKClicked = true;
                    coupons.win.Close();
                }
            };
            coupons.win.ShowDialog();
            if (coupons.win.OKClicked)
            {
                _couponsDataSource = coupons._couponsDataSource;
                _data.CouponsAmount = _couponsDataSource.Sum(x => x.Total);
            }
        }

        private void Accept(bool print)
        {
            RetailPOSSummaryData s = _viewModel._summaryData;
            _viewModel._couponsDataSource = _couponsDataSource;
            s.CouponsAmount = _data.CouponsAmount;
            s.Card = _data.Card;
            s.Cash = _data.Cash;
            s.Refund = _data.Refund;
            _viewModel._headerData.CardNo = _data.CardNo;
            _viewModel._headerData.Customer = _data.Customer;
            _viewModel._headerData.MobileNo = _data.MobileNo;
            _printClicked = print;
            _cwin.OKClicked = true;
            _cwin.Close();
        }
    }
}

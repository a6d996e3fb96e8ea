using System;
using System.Collections.ObjectModel;
using System.Globalization;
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
    /// The gift vouchers sold with a point-of-sale bill: one row for each voucher (kind, number,
    /// value, validity in days). Each is issued on the bill date and expires after its validity.
    /// The rows are a copy of the bill's; the caller takes _bodyDataSource when OK closes it.
    /// </summary>
    public partial class AccGiftVouchersUC : UserControl
    {
        public CustomWindow _cwin;
        public ObservableCollection<GiftVouchersIssueHeaderData> _bodyDataSource;
        DateTime _issuedDate;
        MSGHelper msh = new MSGHelper();

        public AccGiftVouchersUC(ObservableCollection<GiftVouchersIssueHeaderData> giftVouchers, string dateAsyyyyMMdd)
        {
            InitializeComponent();
            _issuedDate = DateTime.ParseExact(dateAsyyyyMMdd, "yyyyMMdd", CultureInfo.InvariantCulture);
            dgtcGiftVoucher.ItemsSource = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.GiftVoucher, MasterType.Masters);
            _bodyDataSource = new ObservableCollection<GiftVouchersIssueHeaderData>(giftVouchers);
            dgBody.ItemsSource = _bodyDataSource;
            _cwin = new CustomWindow(this, "OK", "Cancel", "Gift Vouchers", true);
            _cwin.Width = 800;
            _cwin.Height = 400;
            _cwin.btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            foreach (GiftVouchersIssueHeaderData row in _bodyDataSource.Where(x => string.IsNullOrEmpty(x.GiftVoucherNo) && x.GiftVoucher == null).ToList())
                _bodyDataSource.Remove(row);
            foreach (GiftVouchersIssueHeaderData row in _bodyDataSource)
            {
                if (row.GiftVoucher == null || string.IsNullOrEmpty(row.GiftVoucherNo) || row.VoucherValue <= 0)
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the gift voucher, its number and value in every row.");
                    return;
                }
                if (_bodyDataSource.Count(x => x.GiftVoucherNo == row.GiftVoucherNo) > 1)
                {
                    msh.MessageBox(MessageType.Warning, "Gift voucher no " + row.GiftVoucherNo + " is entered twice.");
                    return;
                }
                row.IssuedDate = _issuedDate;
                row.ExpiryDate = _issuedDate.AddDays(row.Validity);
            }
            _cwin.OKClicked = true;
            _cwin.Close();
        }
    }
}

namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using PrivoLia.TransactionsModel;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
    using TalleTor.LandevelEnums;
    using DataConnHelper = TalleTor.Helpers.DataConnHelper;
    using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// The point of sale's credit vouchers window: each credit voucher number entered is looked
    /// up with its pending balance and consumed in full (the amount to consume can be lowered on
    /// the row); the caller takes _bodyDataSource when the window closes with OK. The look-up goes
    /// through the point of sale's FGSP_ACC_POS under
    /// GetAccountingCreditVouchersDataByPendingTypeId, with the caller's pending type or menu item.
    /// </summary>
    public partial class AccCreditVouchersNewUC : UserControl
    {
        public CustomWindow _cwin;
        public ObservableCollection<AccountingCreditVoucherData> _bodyDataSource;
        long _pendingTypeId;
        MSGHelper msh = new MSGHelper();

        public AccCreditVouchersNewUC(long pendingTypeId, bool editMode, ObservableCollection<AccountingCreditVoucherData> creditVouchers)
        {
            InitializeComponent();
            _pendingTypeId = pendingTypeId;
            // The bill's vouchers (in edit mode, the saved ones) are shown again as a copy, so
            // Cancel leaves the bill's list as it was.
            _bodyDataSource = new ObservableCollection<AccountingCreditVoucherData>(creditVouchers ?? new ObservableCollection<AccountingCreditVoucherData>());
            dgBody.ItemsSource = _bodyDataSource;
            _cwin = new CustomWindow(this, "OK", "Cancel", "Credit Vouchers", true);
            _cwin.Width = 650;
            _cwin.Height = 400;
            _cwin.btnOk.Click += btnOk_Click;
        }

        decimal _billValue;
        int _allowPartialConsumption;

        /// <summary>
        /// The point of sale's form: with partial consumption allowed (1), a voucher added consumes
        /// only what the bill value leaves after the vouchers already listed. The customer's mobile
        /// number and the OTP option stay with the caller, which asks the OTP before saving.
        /// </summary>
        public AccCreditVouchersNewUC(long pendingTypeId, bool editMode, ObservableCollection<AccountingCreditVoucherData> creditVouchers, decimal billValue, int allowCVPartialConsumption, string mobileNo, int ovcvc)
            : this(pendingTypeId, editMode, creditVouchers)
        {
            _billValue = billValue;
            _allowPartialConsumption = allowCVPartialConsumption;
        }

        private void txtCreditVoucher_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter || string.IsNullOrWhiteSpace(txtCreditVoucher.Text))
                return;
            string voucher = txtCreditVoucher.Text.Trim();
            if (_bodyDataSource.Any(x => string.Equals(x.CreditVoucher, voucher, StringComparison.OrdinalIgnoreCase)))
            {
                msh.MessageBox(MessageType.Warning, "Credit voucher already added.");
                return;
            }
            XElement input = new XElement("CreditVoucherData", new XAttribute("PendingTypeId", _pendingTypeId), new XAttribute("CreditVoucher", voucher));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), input, TransType.GetAccountingCreditVouchersDataByPendingTypeId.ToString());
            bool found = false;
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement row in XElement.Parse(result).Elements())
                {
                    AccountingCreditVoucherData data = new AccountingCreditVoucherData();
                    data.PendingId = Convert.ToInt64(Value(row, "PendingId"));
                    data.CreditVoucher = row.Attribute("CreditVoucher") != null ? row.Attribute("CreditVoucher").Value : voucher;
                    data.CreditVoucherAmount = Convert.ToDecimal(Value(row, "CreditVoucherAmount"));
                    data.PendingSetOffValue = Convert.ToDecimal(Value(row, "PendingSetOffValue"));
                    data.PendingBalance = Convert.ToDecimal(Value(row, "PendingBalance"));
                    if (data.PendingBalance > 0)
                    {
                        data.CurrentConsuming = data.PendingBalance;
                        if (_allowPartialConsumption == 1)
                            data.CurrentConsuming = Math.Min(data.PendingBalance, Math.Max(0, _billValue - _bodyDataSource.Sum(x => x.CurrentConsuming)));
                        data.RemBalance = data.PendingBalance - data.CurrentConsuming;
                        _bodyDataSource.Add(data);
                        found = true;
                    }
                }
            }
            if (!found)
            {
                msh.MessageBox(MessageType.Warning, "There is no balance on the credit voucher " + voucher + ".");
            }
            txtCreditVoucher.Text = string.Empty;
        }

        private static string Value(XElement row, string name)
        {
            return row.Attribute(name) != null ? row.Attribute(name).Value : "0";
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            AccountingCreditVoucherData data = dgBody.SelectedItem as AccountingCreditVoucherData;
            if (data != null)
                _bodyDataSource.Remove(data);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            foreach (AccountingCreditVoucherData data in _bodyDataSource)
            {
                if (data.CurrentConsuming < 0 || data.CurrentConsuming > data.PendingBalance)
                {
                    msh.MessageBox(MessageType.Warning, "Consuming should not exceed the balance of " + data.CreditVoucher + ".");
                    return;
                }
                data.RemBalance = data.PendingBalance - data.CurrentConsuming;
            }
            _cwin.OKClicked = true;
            _cwin.Close();
        }
    }
}

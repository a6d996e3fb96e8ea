using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The credit voucher that a supermarket point-of-sale bill consumes: the voucher number entered
    /// is looked up with its pending balance (as the point of sale's credit vouchers window does,
    /// under the given menu item), and the amount taken may not pass it. The bill's voucher is shown
    /// again; the window is shown by the constructor and the caller takes _headerData after OK.
    /// </summary>
    public partial class SMCreditVoucherWindowUC : UserControl
    {
        public CustomWindow _cwin;
        public CreditVoucherData _headerData = new CreditVoucherData();
        int _menuItemId;
        MSGHelper msh = new MSGHelper();

        public SMCreditVoucherWindowUC(int menuItemId, string pendingId, string creditVoucherNo, decimal creditVoucherAmount, bool editMode)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            long id;
            long.TryParse(pendingId, out id);
            _headerData.PendingId = id;
            _headerData.CreditVoucher = creditVoucherNo;
            _headerData.CreditVoucherAmount = creditVoucherAmount;
            _headerData.PendingBalance = creditVoucherAmount;
            DataContext = _headerData;
            _cwin = new CustomWindow(this, "OK", "Cancel", "Credit Voucher", true);
            _cwin.Width = 340;
            _cwin.Height = 200;
            _cwin.btnOk.Click += btnOk_Click;
            _cwin.Loaded += (s, e) => txtCreditVoucher.Focus();
            _cwin.ShowDialog();
        }

        private void txtCreditVoucher_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter || string.IsNullOrWhiteSpace(txtCreditVoucher.Text))
                return;
            XElement input = new XElement("CreditVoucherData", new XAttribute("PendingTypeId", _menuItemId), new XAttribute("CreditVoucher", txtCreditVoucher.Text.Trim()));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), input, TransType.GetAccountingCreditVouchersDataByPendingTypeId.ToString());
            XElement row = string.IsNullOrEmpty(result) ? null : XElement.Parse(result).Elements().FirstOrDefault(x => x.Attribute("PendingId") != null && x.Attribute("PendingBalance") != null);
            if (row == null || Convert.ToDecimal(row.Attribute("PendingBalance").Value) <= 0)
            {
                msh.MessageBox(MessageType.Warning, "There is no balance on the credit voucher " + txtCreditVoucher.Text.Trim() + ".");
                return;
            }
            _headerData.PendingId = Convert.ToInt64(row.Attribute("PendingId").Value);
            _headerData.PendingBalance = Convert.ToDecimal(row.Attribute("PendingBalance").Value);
            _headerData.CreditVoucherAmount = _headerData.PendingBalance;
            txtAmount.Focus();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_headerData.CreditVoucherAmount < 0 || _headerData.CreditVoucherAmount > _headerData.PendingBalance)
            {
                msh.MessageBox(MessageType.Warning, "Amount should not exceed the balance of the credit voucher.");
                return;
            }
            _cwin.OKClicked = true;
            _cwin.Close();
        }

        /// <summary>The credit voucher taken: its number, pending id, balance and the amount consumed.</summary>
        public class CreditVoucherData : INotifyPropertyChanged
        {
            string creditVoucher;
            decimal creditVoucherAmount, pendingBalance;
            public event PropertyChangedEventHandler PropertyChanged;
            public long PendingId { get; set; }
            public string CreditVoucher { get { return creditVoucher; } set { creditVoucher = value; Changed("CreditVoucher"); } }
            public decimal CreditVoucherAmount { get { return creditVoucherAmount; } set { creditVoucherAmount = value; Changed("CreditVoucherAmount"); } }
            public decimal PendingBalance { get { return pendingBalance; } set { pendingBalance = value; Changed("PendingBalance"); } }
            void Changed(string name) { if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name)); }
        }
    }
}

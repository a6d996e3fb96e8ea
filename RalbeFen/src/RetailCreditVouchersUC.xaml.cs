namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using PrivoLia.TransactionsModel;
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
    using TalleTor.LandevelEnums;
    using DataConnHelper = TalleTor.Helpers.DataConnHelper;
    using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// The retail sales invoice's credit voucher window: one credit voucher, looked up as the
    /// point of sale's credit vouchers window looks it up (with the caller's menu item), whose
    /// pending balance is consumed; the caller takes _headerData when the window closes with OK.
    /// </summary>
    public partial class RetailCreditVouchersUC : UserControl
    {
        public CustomWindow _cwin;
        public AccountingCreditVoucherData _headerData = new AccountingCreditVoucherData();
        int _menuItemId;
        MSGHelper msh = new MSGHelper();

        public RetailCreditVouchersUC(int menuItemId, string pendingId, string creditVoucherNo, decimal creditVoucherAmount, bool editMode)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            long id;
            long.TryParse(pendingId, out id);
            _headerData.PendingId = id;
            _headerData.CreditVoucher = creditVoucherNo;
            _headerData.CreditVoucherAmount = creditVoucherAmount;
            wpHeader.DataContext = _headerData;
            _cwin = new CustomWindow(this, "OK", "Cancel", "Credit Voucher");
            _cwin.Width = 400;
            _cwin.Height = 200;
        }

        private void txtCreditVoucher_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter || string.IsNullOrWhiteSpace(txtCreditVoucher.Text))
                return;
            string voucher = txtCreditVoucher.Text.Trim();
            XElement input = new XElement("CreditVoucherData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("CreditVoucher", voucher));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), input, TransType.GetAccountingCreditVouchersDataByPendingTypeId.ToString());
            _headerData.PendingId = 0;
            _headerData.CreditVoucher = voucher;
            _headerData.CreditVoucherAmount = 0m;
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement row in XElement.Parse(result).Elements())
                {
                    decimal balance = row.Attribute("PendingBalance") != null ? Convert.ToDecimal(row.Attribute("PendingBalance").Value) : 0m;
                    if (balance > 0 && row.Attribute("PendingId") != null)
                    {
                        _headerData.PendingId = Convert.ToInt64(row.Attribute("PendingId").Value);
                        _headerData.CreditVoucherAmount = balance;
                        break;
                    }
                }
            }
            if (_headerData.CreditVoucherAmount <= 0)
                msh.MessageBox(MessageType.Warning, "There is no balance on the credit voucher " + voucher + ".");
        }
    }
}

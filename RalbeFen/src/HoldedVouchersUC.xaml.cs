using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// The hold dialog of the point-of-sale screens: it proposes the sale's series plus "Hold" and
    /// the next number of that series, and on OK (a series, a number above zero that the series
    /// does not hold yet) hands them back with saveClicked set; the screen then saves the hold.
    /// </summary>
    public partial class HoldedVouchersUC : UserControl
    {
        public CustomWindow cwin;
        public HoldedTransactionsData _data;
        int _menuItemId;
        MSGHelper msh = new MSGHelper();

        public HoldedVouchersUC(string title, int menuItemId, string vs, int vno, object viewModel)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            _data = new HoldedTransactionsData();
            if (title == "Hold Voucher")
            {
                _data.VoucherSeries = vs + "Hold";
                FusilMenuItemData ci = new FusilMenuItemData();
                ci.MenuItemId = _menuItemId;
                ci.LastVoucherSeries = _data.VoucherSeries;
                new VoucherHelper().GetLastVNoByGivenVoucherSeriesNoAndMenuItemId(ci);
                _data.VoucherNo = ci.LastVoucherNo + 1;
            }
            wpHeader.DataContext = _data;
            cwin = new CustomWindow(this, "Ok", "Cancel", title, true);
            cwin.Height = 210;
            cwin.Width = 415;
            txtVoucherNo.Focus();
            cwin.btnOk.Click += btnOk_Click;
            cwin.btnCancel.Click += btnCancel_Click;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _data.saveClicked = false;
            cwin.Close();
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_data.VoucherSeries))
                msh.MessageBox(MessageType.Stop, "Please enter Voucher Series.");
            else if (_data.VoucherNo <= 0)
                msh.MessageBox(MessageType.Stop, "Please enter Valid Voucher No.");
            else
            {
                XElement xElem = new XElement("Voucher",
                    new XAttribute("VN", _data.VoucherNo),
                    new XAttribute("VS", _data.VoucherSeries),
                    new XAttribute("MenuItemId", _menuItemId));
                string a = new DataConnHelper().GetResultFromDataBase(SPName.USP_VoucherNoAndSeriesValidationCheckXML.ToString(), xElem, TransType.dcTOCC.ToString());
                if (!string.IsNullOrEmpty(a))
                    msh.MessageBox(MessageType.Stop, "This Voucher No already Exists.");
                else
                {
                    _data.saveClicked = true;
                    cwin.Close();
                }
            }
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// The copy-vouchers window of the sales screens: each voucher typed as series and number
    /// (Enter) is looked up among the menu item's vouchers and listed with its transaction id and
    /// date; the caller reads the list after OK. The view is built in code.
    /// </summary>
    public class MultipleCopyVouchersWindowUC : UserControl
    {
        public TextBox txtCopyVoucher = new TextBox();
        public CustomWindow _cwin;
        public ObservableCollection<MultipleCopyVNoBodyData> _bodyDataSource;
        int _menuItemId;

        public MultipleCopyVouchersWindowUC(int menuItemId, bool editMode, ObservableCollection<MultipleCopyVNoBodyData> copyVNoDataSource)
        {
            _menuItemId = menuItemId;
            // Editing keeps the vouchers copied before; a new entry starts the list again.
            _bodyDataSource = editMode && copyVNoDataSource != null ? new ObservableCollection<MultipleCopyVNoBodyData>(copyVNoDataSource) : new ObservableCollection<MultipleCopyVNoBodyData>();
            DataGrid dgVouchers = new DataGrid { ItemsSource = _bodyDataSource, IsReadOnly = true };
            StackPanel panel = new StackPanel();
            panel.Children.Add(txtCopyVoucher);
            panel.Children.Add(dgVouchers);
            Content = panel;
            txtCopyVoucher.KeyDown += txtCopyVoucher_KeyDown;
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Copy Vouchers");
        }

        private void txtCopyVoucher_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return || string.IsNullOrWhiteSpace(txtCopyVoucher.Text))
                return;
            string[] vsvn = new VoucherSeriesNoDisplayHelper().GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVoucher.Text.Trim());
            int vn;
            string result = vsvn.Length > 1 && int.TryParse(vsvn[1], out vn) ? new ConfigurationHelper().GetCopyVNoData(_menuItemId, vsvn[0], vn) : string.Empty;
            XElement header = string.IsNullOrEmpty(result) ? null : XElement.Parse(result).DescendantsAndSelf().FirstOrDefault(x => x.Attribute("TransId") != null);
            if (header == null)
            {
                new MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter valid Voucher No.");
                return;
            }
            long transId = Convert.ToInt64(header.Attribute("TransId").Value);
            if (!_bodyDataSource.Any(x => x.TransId == transId))
            {
                MultipleCopyVNoBodyData data = new MultipleCopyVNoBodyData { CopyVoucher = txtCopyVoucher.Text.Trim(), TransId = transId };
                if (header.Attribute("Date") != null)
                    data.VoucherDate = Convert.ToDateTime(header.Attribute("Date").Value);
                _bodyDataSource.Add(data);
            }
            txtCopyVoucher.Clear();
        }
    }
}

using System;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The quick buttons a transaction screen puts in its view: the manual voucher button raises
    /// SetManualVoucherNO, which the view wires to the screen's ManualVoucherTransaction.
    /// </summary>
    public class DashBoardQuickButtons : StackPanel
    {
        public event Func<int> SetManualVoucherNO;

        public DashBoardQuickButtons()
        {
            Orientation = Orientation.Horizontal;
            Button btnManualVoucher = new Button { Content = "Manual Voucher" };
            btnManualVoucher.Click += (s, e) => { if (SetManualVoucherNO != null) SetManualVoucherNO(); };
            Children.Add(btnManualVoucher);
        }
    }
}

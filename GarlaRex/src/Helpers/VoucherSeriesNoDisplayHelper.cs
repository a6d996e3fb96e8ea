using System.Windows.Controls;
using GarlaRex.Helpers;

namespace GarlaRex
{
    /// <summary>
    /// A voucher number as the screens show it: the series and the number joined by a space
    /// ("INV 25"), and back.
    /// </summary>
    public class VoucherSeriesNoDisplayHelper
    {
        public string GetVoucherSeriesNoWithCharacter(string voucherSeries, long voucherNo)
        {
            if (string.IsNullOrEmpty(voucherSeries))
                return voucherNo.ToString();
            return voucherSeries + " " + voucherNo;
        }

        /// <summary>
        /// { series, number }; a text without a space is a number without series.
        /// </summary>
        public string[] GetVoucherSeriesAndVoucherNoBySpliting(string voucherSeriesNo)
        {
            string text = (voucherSeriesNo ?? string.Empty).Trim();
            int space = text.LastIndexOf(' ');
            if (space < 0)
                return new string[] { string.Empty, text };
            return new string[] { text.Substring(0, space).Trim(), text.Substring(space + 1) };
        }

        /// <summary>
        /// Shows the voucher in the main window's status line: 0 the last saved one, 1 the one
        /// being edited, 2 the one being viewed.
        /// </summary>
        public void VoucherSeriesDisplay(string voucherSeriesNo, int mode = 0)
        {
            MainWindowPanel mainWindow = new MainWindowPanelHelper().GetMainWindow();
            if (mainWindow == null)
                return;
            string caption = mode == 1 ? "Editing Voucher No : " : mode == 2 ? "Viewing Voucher No : " : "Last Voucher No : ";
            mainWindow.AlertPanel.Children.Clear();
            mainWindow.AlertPanel.Children.Add(new TextBlock { Text = caption + voucherSeriesNo });
        }
    }
}

/*
 * Builds a voucher series string by plain concatenation of vs, vsByMode and mode as text, with no
 * separator: "A", "B", 2 gives "AB2".
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows;

namespace PrivoLia
{
    public class RetailSynchronizationHelper
    {
        public RetailSynchronizationHelper()
        {
        }

      

        public string GetVoucherSeries(string vs, string vsByMode, int mode)
        {
            string _voucherSeries = string.Empty;

            _voucherSeries = vs + vsByMode + mode.ToString();
            return _voucherSeries;
        }

    }
}

using System.Xml.Linq;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The supermarket point-of-sale screens' look-ups: the last bill saved under a menu item (one
    /// element for it, with its VoucherNo, BillValue, Qty and Refund), which the screens show above
    /// the new bill. Its procedure is the point of sale's FGSP_ACC_POS under
    /// GetLastBillDetailsofSMPOS; null when there is no bill.
    /// </summary>
    public class SuperMarketHelper
    {
        public XElement GetLastBillDetailsFromSummaryTableXElement(int menuItemId)
        {
            string result = new DataConnHelper().GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), new XElement("Data", new XAttribute("MenuItemId", menuItemId)), TransType.GetLastBillDetailsofSMPOS.ToString());
            return string.IsNullOrEmpty(result) ? null : XElement.Parse(result);
        }
    }
}

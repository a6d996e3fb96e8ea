using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace TalleTor.Helpers
{
    /// <summary>
    /// Reads the products of pending documents (orders, requests, production orders) from the
    /// database: the pending documents go to the given procedure under the given trans type, and
    /// the product rows come back as XML.
    /// </summary>
    public class PendingsHelper
    {
        /// <summary>
        /// The product rows of the pending documents, or null when the procedure returns nothing.
        /// </summary>
        public XElement GetProductsXElementByGivenPendingsXElement(XElement pendingsXElement, SPName spName, TransType transType)
        {
            string result = new DataConnHelper().GetResultFromDataBase(spName.ToString(), pendingsXElement, transType.ToString());
            return string.IsNullOrEmpty(result) ? null : XElement.Parse(result);
        }

        /// <summary>
        /// The party's pending vouchers of the given menu item and of the menu items based on it
        /// (sales orders, deliveries), as the sales invoice reads its pendings: MasterData under
        /// PendingPOVouchers, one row per voucher.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PrivoLia.TransactionsModel.PendingsData> GetPendingsDataForDeliveries(long partyId, long branchId, int menuItemId, long currencyId, string date)
        {
            var pendings = new System.Collections.ObjectModel.ObservableCollection<PrivoLia.TransactionsModel.PendingsData>();
            XElement input = new XElement("PendingsData", new XAttribute("AccountId", partyId), new XAttribute("BranchId", branchId),
                new XAttribute("CurrencyId", currencyId), new XAttribute("Date", date), new XElement("Data", new XAttribute("MenuItemId", menuItemId)));
            foreach (var item in TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList)
            {
                if (item.BaseMenuItemId == menuItemId)
                    input.Add(new XElement("Data", new XAttribute("MenuItemId", item.MenuItemId)));
            }
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MasterData.ToString(), input, TransType.PendingPOVouchers.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement row in XElement.Parse(result).Elements())
                {
                    var data = new PrivoLia.TransactionsModel.PendingsData();
                    if (row.Attribute("VoucherNo") != null) data.VoucherNo = row.Attribute("VoucherNo").Value;
                    if (row.Attribute("Date") != null) data.Date = row.Attribute("Date").Value;
                    if (row.Attribute("RefBillNo") != null) data.RefBillNo = row.Attribute("RefBillNo").Value;
                    if (row.Attribute("RefBillDate") != null) data.RefBillDate = row.Attribute("RefBillDate").Value;
                    pendings.Add(data);
                }
            }
            return pendings;
        }

        /// <summary>
        /// The vouchers held by the logged-in user for the branch, currency, date and menu item
        /// (as the SM hold window asks for them), one row per voucher.
        /// </summary>
        public ObservableCollection<PrivoLia.HoldedTransactionsData> GetHoldingTransactionsDataCollection(long branchId, int menuItemId, long currencyId, string dateAsString)
        {
            return GetHoldingTransactions(branchId, menuItemId, currencyId, dateAsString, null);
        }

        /// <summary>
        /// The held vouchers of the hospital pharmacy sale (its point-of-sale menu item).
        /// </summary>
        public ObservableCollection<PrivoLia.HoldedTransactionsData> GetHoldingTransactionsDataCollectionForHSMGNT(long branchId, int menuItemId, long currencyId, string dateAsString)
        {
            return GetHoldingTransactions(branchId, menuItemId, currencyId, dateAsString, (int)MenuItemId.HospitalPharmacyPOS);
        }

        private ObservableCollection<PrivoLia.HoldedTransactionsData> GetHoldingTransactions(long branchId, int menuItemId, long currencyId, string dateAsString, int? posMenuItemId)
        {
            ObservableCollection<PrivoLia.HoldedTransactionsData> dataCollection = new ObservableCollection<PrivoLia.HoldedTransactionsData>();
            XElement pendings = new XElement("PendingsData",
                new XAttribute("BranchId", branchId),
                new XAttribute("CurrencyId", currencyId),
                new XAttribute("Date", dateAsString),
                new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId));
            if (posMenuItemId != null)
                pendings.Add(new XAttribute("POSMenuItemId", posMenuItemId));
            pendings.Add(new XElement("Data", new XAttribute("MenuItemId", menuItemId)));

            string result = new DataConnHelper().GetResultFromDataBase(SPName.FC_GetPendingReceipts.ToString(), pendings, SPName.FC_GetPendingReceipts.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement ele in XElement.Parse(result).Elements())
                {
                    PrivoLia.HoldedTransactionsData data = new PrivoLia.HoldedTransactionsData();
                    if (ele.Attribute("VoucherNo") != null)
                        data.Voucher = ele.Attribute("VoucherNo").Value;
                    if (ele.Attribute("Date") != null)
                        data.VoucherDate = ele.Attribute("Date").Value;
                    dataCollection.Add(data);
                }
            }
            return dataCollection;
        }
    }
}

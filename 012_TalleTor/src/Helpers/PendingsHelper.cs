using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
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
        /// The pending enquiries and quotations of the production purchase screens for the given
        /// party (0: all), branch, currency and date, as rows of the pendings window.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollectionForProductionPurchaseQuaotation(long partyId, long branchId, int menuItemId, long currencyId, string dateAsString)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            XElement inputXEle = new XElement("PendingsData",
                new XAttribute("AccountId", partyId), new XAttribute("BranchId", branchId),
                new XAttribute("CurrencyId", currencyId), new XAttribute("Date", dateAsString),
                new XElement("Data", new XAttribute("MenuItemId", menuItemId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.ProductionMaster.ToString(), inputXEle, TransType.GetPendingVouchersData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement pendingItem in XElement.Parse(result).Elements())
                {
                    PendingsData pendingsData = new PendingsData();
                    if (pendingItem.Attribute("VoucherNo") != null) pendingsData.VoucherNo = pendingItem.Attribute("VoucherNo").Value;
                    if (pendingItem.Attribute("Date") != null) pendingsData.Date = pendingItem.Attribute("Date").Value;
                    if (pendingItem.Attribute("RefBillNo") != null) pendingsData.RefBillNo = pendingItem.Attribute("RefBillNo").Value;
                    if (pendingItem.Attribute("RefBillDate") != null) pendingsData.RefBillDate = pendingItem.Attribute("RefBillDate").Value;
                    pendingsCollection.Add(pendingsData);
                }
            }
            return pendingsCollection;
        }

        /// <summary>
        /// The product rows of the selected pending vouchers of a production purchase screen, or
        /// null when the procedure returns nothing.
        /// </summary>
        public XElement GetProductionPurchasePendingDataBySelectedVoucherNos(List<string> selectedPendingVouchers, int menuItemId, PrivoLia.PendingType pendingType)
        {
            XElement inputXEle = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId), new XAttribute("PendingTypeId", System.Convert.ToInt32(pendingType)));
            foreach (string voucherNo in selectedPendingVouchers)
                inputXEle.Add(new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo)));
            return GetProductsXElementByGivenPendingsXElement(inputXEle, SPName.ProductionMaster, TransType.GetProductionPurchasePendingDataByVoucherNos);
        }

        /// <summary>
        /// The pending purchase requisitions of a branch in a currency, as rows of the pendings
        /// window.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollectionForPRQC(long branchId, long currencyId, int menuItemId)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            XElement inputXEle = new XElement("PendingsData", new XAttribute("BranchId", branchId), new XAttribute("CurrencyId", currencyId),
                new XElement("Data", new XAttribute("MenuItemId", menuItemId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MasterData.ToString(), inputXEle, TransType.GetPendingsDataByVoucherNosForPRQCByBranchAndCurrencyId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement pendingItem in XElement.Parse(result).Elements())
                {
                    PendingsData pendingsData = new PendingsData();
                    if (pendingItem.Attribute("VoucherNo") != null) pendingsData.VoucherNo = pendingItem.Attribute("VoucherNo").Value;
                    if (pendingItem.Attribute("Date") != null) pendingsData.Date = pendingItem.Attribute("Date").Value;
                    if (pendingItem.Attribute("RefBillNo") != null) pendingsData.RefBillNo = pendingItem.Attribute("RefBillNo").Value;
                    if (pendingItem.Attribute("RefBillDate") != null) pendingsData.RefBillDate = pendingItem.Attribute("RefBillDate").Value;
                    pendingsCollection.Add(pendingsData);
                }
            }
            return pendingsCollection;
        }

        /// <summary>
        /// The product rows of the selected pending vouchers, read as the purchase order screens
        /// read them, or null when the procedure returns nothing.
        /// </summary>
        public XElement GetInventoryPendingDataBySelectedVoucherNos(List<string> selectedPendingVouchers, int menuItemId)
        {
            XElement inputXEle = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
            foreach (string voucherNo in selectedPendingVouchers)
                inputXEle.Add(new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.ERP_SP_GetPartyInventoryOrPendingBasedOnSelectedVoucherNoFromPartyInventoryPendingHeader.ToString(), inputXEle, PrivoLia.TransType.TransactionEntryCall.ToString());
            return string.IsNullOrEmpty(result) ? null : XElement.Parse(result);
        }
    }
}

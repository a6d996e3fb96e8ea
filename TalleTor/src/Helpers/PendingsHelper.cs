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
        /// <summary>
        /// The party's pending vouchers of a menu item (and of the menu items based on it) for a
        /// branch, currency and date, as rows of the pendings window; read as the production sales
        /// invoice's own copy of this method reads them (MasterData, PendingPOVouchers).
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollection(long partyId, long branchId, int menuItemId, long currencyId, string dateAsString)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            XElement inputXEle = new XElement("PendingsData",
                new XAttribute("AccountId", partyId), new XAttribute("BranchId", branchId),
                new XAttribute("CurrencyId", currencyId), new XAttribute("Date", dateAsString),
                new XElement("Data", new XAttribute("MenuItemId", menuItemId)));
            foreach (TalleTor.Constants.LandevelMenuItemData item in TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList)
                if (item.BaseMenuItemId == menuItemId)
                    inputXEle.Add(new XElement("Data", new XAttribute("MenuItemId", item.MenuItemId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MasterData.ToString(), inputXEle, TransType.PendingPOVouchers.ToString());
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
        /// The party's pending voucher of a menu item whose number is the one typed (case
        /// insensitive), among those GetPendingsDataCollection reads for the branch, currency and
        /// date; an empty collection when none matches.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataForDeliveriesByVoucherNo(long partyId, long branchId, int menuItemId, long currencyId, string dateAsString, string voucherNo)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            foreach (PendingsData data in GetPendingsDataCollection(partyId, branchId, menuItemId, currencyId, dateAsString))
                if (string.Equals(data.VoucherNo, voucherNo, System.StringComparison.OrdinalIgnoreCase))
                    pendingsCollection.Add(data);
            return pendingsCollection;
        }

        /// <summary>
        /// The party's pending vouchers that the purchase voucher draws on (orders, material
        /// receipts): read as GetPendingsDataCollection reads them, with no other filter for
        /// authorized ones.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollectionForAuthorization(long partyId, long branchId, int menuItemId, long currencyId, string dateAsString)
        {
            return GetPendingsDataCollection(partyId, branchId, menuItemId, currencyId, dateAsString);
        }

        /// <summary>
        /// The branch's pending DMS invoices of a pending type (no party or currency), read as
        /// GetPendingsDataCollection reads pendings, each with its transaction.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataForDMSInvoices(long branchId, int menuItemId, string dateAsString, long pendingTypeId)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            XElement inputXEle = new XElement("PendingsData", new XAttribute("BranchId", branchId), new XAttribute("Date", dateAsString),
                new XAttribute("PendingTypeId", pendingTypeId), new XElement("Data", new XAttribute("MenuItemId", menuItemId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MasterData.ToString(), inputXEle, TransType.PendingPOVouchers.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement pendingItem in XElement.Parse(result).Elements())
                {
                    PendingsData pendingsData = new PendingsData();
                    if (pendingItem.Attribute("TransId") != null) pendingsData.TransId = System.Convert.ToInt64(pendingItem.Attribute("TransId").Value);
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
        /// The pending purchase requisitions of a branch for a party in a currency, as rows of the
        /// pendings window (the advance purchase order's pendings).
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollectionForPRQC(long branchId, long partyId, long currencyId, int menuItemId)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            XElement inputXEle = new XElement("PendingsData", new XAttribute("BranchId", branchId), new XAttribute("PartyId", partyId), new XAttribute("CurrencyId", currencyId),
                new XElement("Data", new XAttribute("MenuItemId", menuItemId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MasterData.ToString(), inputXEle, TransType.GetPendingsDataByVoucherNosForPRQCByBranchAndPartyId.ToString());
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
        /// The pending requests a sales screen draws on (the medicine sale's patient requests), as
        /// XML rows: the filter element goes to the pendings query GetPendingsDataCollection runs.
        /// </summary>
        public string GetPendingRequestsoucherData(XElement inputXEle)
        {
            return new DataConnHelper().GetResultFromDataBase(SPName.MasterData.ToString(), inputXEle, TransType.PendingPOVouchers.ToString());
        }

        /// <summary>
        /// The pending route orders of the party-wise invoice for the branch, executive, bin and
        /// location that the caller's input carries, read as GetPendingsDataCollection reads
        /// pendings (MasterData, PendingPOVouchers), each row with its transaction.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollectionForSalesInvoiceMultiple(XElement inputXEle)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MasterData.ToString(), inputXEle, TransType.PendingPOVouchers.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement pendingItem in XElement.Parse(result).Elements())
                {
                    PendingsData pendingsData = new PendingsData();
                    if (pendingItem.Attribute("TransId") != null) pendingsData.TransId = System.Convert.ToInt64(pendingItem.Attribute("TransId").Value);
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
        /// The product rows of the selected pending vouchers of a menu item, read as the point of
        /// sale's pendings window reads them (FuncPendingsSelPendingDataByMenuItemId), or null.
        /// </summary>
        public XElement GetSelectedVoucherNosDataXElementAdvanced(List<string> selectedPendingVouchers, int menuItemId)
        {
            XElement inputXEle = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
            foreach (string voucherNo in selectedPendingVouchers)
                inputXEle.Add(new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo)));
            return GetProductsXElementByGivenPendingsXElement(inputXEle, SPName.FuncPendingsSelPendingDataByMenuItemId, TransType.Sales);
        }
    }
}

/*
 * Builds purchase history rows from XML and keeps a one-row summary whose Gross is the total of
 * the list. The constructor puts the same _data object into _summaryDataSource, so SummaryData
 * changes what that summary list shows. GetPurchaseHistoryDataList returns a new list and does not
 * store it, so callers must fill _purchaseHistoryDataList before calling SummaryData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public class PurchaseHistoryViewModel
    {
        public PurchaseHistoryData _data;
        public PurchaseHistoryHeaderData _headerData;
        public List<PurchaseHistoryData> _purchaseHistoryDataList;

        public List<PurchaseHistoryData> _summaryDataSource;
        public PurchaseHistoryViewModel()
        {
            _data = new PurchaseHistoryData();
            _headerData = new PurchaseHistoryHeaderData();
            _purchaseHistoryDataList = new List<PurchaseHistoryData>();
            _summaryDataSource = new List<PurchaseHistoryData>();
            _summaryDataSource.Add(_data);
        }

        public List<PurchaseHistoryData> GetPurchaseHistoryDataList(XElement dataXElement)
        {
            List<PurchaseHistoryData> listData = new List<PurchaseHistoryData>();
            // Each direct child element becomes one row, in document order, with no filtering.
            foreach (var item in dataXElement.Elements())
            {
                 var data = GetPurchaseHistoryData(item);
                listData.Add(data);
            }
            return listData;
        }

        private PurchaseHistoryData GetPurchaseHistoryData(XElement xele)
        {
            PurchaseHistoryData data = new PurchaseHistoryData();
            // A missing attribute makes Attribute return null, so reading Value throws.
            data.Date = xele.Attribute("Date").Value;
            data.VoucherNo = xele.Attribute("VoucherNo").Value;
            data.Party = xele.Attribute("Party").Value;
            // Convert.ToDecimal parses with the current culture and throws on non-numeric text.
            data.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
            data.Gross = Convert.ToDecimal(xele.Attribute("Gross").Value);

            return data;
        }

        public void SummaryData()
        {
            // An empty list gives 0; Gross values of 100.50 and 20 give 120.50.
            _data.Gross = _purchaseHistoryDataList.Sum(x => x.Gross);
        }
    }
}

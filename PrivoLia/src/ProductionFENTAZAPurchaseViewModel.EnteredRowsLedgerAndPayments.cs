using PrivoLia.TransactionsModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The sections of a voucher entered on the production purchase voucher (PFWR) screen that no
    /// piece held, written from the screen's calls: the ledger, stock and body tax accounts are
    /// those of the import save for one group, the entered rows (those with a product) taking
    /// the header's date and party as imported rows carry their own; payments and bills
    /// adjustment are written as the production sales view model writes them. The header holds
    /// no division, so payments carry division 0.
    /// </summary>
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        List<ProductionFENTAZAPurchaseBodyData> GetEnteredRowsWithHeaderDateAndParty()
        {
            List<ProductionFENTAZAPurchaseBodyData> rows = _bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList();
            rows.ForEach(x => { x.Date = _headerData.Date; x.Party = _headerData.Party; });
            return rows;
        }

        public XElement GetLedgerDataXElementRowWise()
        {
            return GetLedgerDataXElementRowWiseForImportSave(GetEnteredRowsWithHeaderDateAndParty(), _chargesDeductionDataSource.Where(x => x.Account.Id > 0).ToList(), _paymentsDataSource.Where(x => x.Account.Id > 0).ToList());
        }

        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            return GetStockLedgerDataXElementRowWiseForInputForImportSave(GetEnteredRowsWithHeaderDateAndParty());
        }

        public XElement GetBodyTaxAccountsDataXElement()
        {
            return GetBodyTaxAccountsDataXElementForImportSave(GetEnteredRowsWithHeaderDateAndParty());
        }

        public XElement GetSummaryDataXElementForPurchaseVoucherMultiple(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            return GetSummaryDataXElementForImportSave(filterList);
        }

        public XElement GetPaymentsDataXElement()
        {
            return GetPaymentsDataXElement(_paymentsDataSource.Where(x => x.Account.Id > 0), _headerData.Party.Id);
        }

        /// <summary>
        /// The payments of one imported bill (matched by its bill number), against its party.
        /// </summary>
        public XElement GetPaymentsDataXElementForPurchaseVoucherImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            return GetPaymentsDataXElement(_paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0), filterList[0].Party.Id);
        }

        XElement GetPaymentsDataXElement(IEnumerable<PaymentsData> payments, long partyId)
        {
            XElement xEleAccounts = new XElement("Accounts");
            int rNo = 0;
            foreach (PaymentsData paymentsData in payments)
            {
                rNo += 1;
                xEleAccounts.Add(vdh.GetAccountsDataXElement(_menuItemId, _transId, rNo, partyId, paymentsData.Account.Id, paymentsData.Amount, 0, 0, 0, 0, paymentsData.Amount,
                    paymentsData.Executive.Id, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, paymentsData.LineInfo, string.Empty, 0, paymentsData.InstrumentType, paymentsData.InstrumentNo,
                    paymentsData.InstrumentDate, paymentsData.InstrumentDetails, 0, 0, paymentsData.AmountInCC));
            }
            return xEleAccounts;
        }

        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement xEleAccounts = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (BillsAdjustmentsData billsAdjustmentsData in _billsAdjustmentsDataSource.Where(x => x.Adjustments > 0))
            {
                rNo += 1;
                xEleAccounts.Add(new XElement("BillsAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", billsAdjustmentsData.Adjustments),
                    new XAttribute("PendingId", billsAdjustmentsData.PendingId),
                    new XAttribute("Date", billsAdjustmentsData.Date),
                    new XAttribute("VoucherNo", billsAdjustmentsData.VoucherNo),
                    new XAttribute("AgainstTransId", billsAdjustmentsData.AgainstTransId),
                    new XAttribute("PendingRaised", billsAdjustmentsData.PendingRaised),
                    new XAttribute("Balance", billsAdjustmentsData.Balance),
                    new XAttribute("AmountAdjust", billsAdjustmentsData.Adjustments),
                    new XAttribute("TabId", 0)));
            }
            return xEleAccounts;
        }
    }
}

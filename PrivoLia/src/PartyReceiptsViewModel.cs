using PrivoLia.TransactionsModel;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The party receipt voucher: its header, the receipt lines (one PaymentsData per account
    /// received into), the footer totals and the party's receivables and payables that the
    /// receipt is adjusted against, each with a summary row.
    /// </summary>
    public class PartyReceiptsViewModel
    {
        public PartyReceiptsHeaderData _headerData;
        public ObservableCollection<PaymentsData> _bodyDataSource = new ObservableCollection<PaymentsData>();
        public PartyReceiptsSummaryData _footerData = new PartyReceiptsSummaryData();
        public ObservableCollection<ReceivablePayablesData> _receivablesDataSource = new ObservableCollection<ReceivablePayablesData>();
        public ObservableCollection<ReceivablePayablesData> _payablesDataSource = new ObservableCollection<ReceivablePayablesData>();
        public ReceivablePayablesData _receivablesSummaryData;
        public ReceivablePayablesData _payablesSummaryData;
        public List<CommonMstData> ExecutiveList;

        public PartyReceiptsViewModel()
        {
            ExecutiveList = new TalleTor.Helpers.ListHelper().GetCommonMstDataList(MstTypeId.Executive);
            _receivablesSummaryData = new ReceivablePayablesData(null);
            _payablesSummaryData = new ReceivablePayablesData(null);
            _headerData = new PartyReceiptsHeaderData(this);
        }

        public void UpdateFooterData()
        {
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
            _footerData.AmountInCC = _bodyDataSource.Sum(x => x.AmountInCC);
            _footerData.Charges = _bodyDataSource.Sum(x => x.Charges);
        }

        public void UpdateReceivablesSummaryData()
        {
            _receivablesSummaryData.AmountAdjust = _receivablesDataSource.Sum(x => x.AmountAdjust);
            _receivablesSummaryData.PendingBalance = _receivablesDataSource.Sum(x => x.PendingBalance);
        }

        public void UpdatePayablesSummaryData()
        {
            _payablesSummaryData.AmountAdjust = _payablesDataSource.Sum(x => x.AmountAdjust);
            _payablesSummaryData.PendingBalance = _payablesDataSource.Sum(x => x.PendingBalance);
        }
    }
}

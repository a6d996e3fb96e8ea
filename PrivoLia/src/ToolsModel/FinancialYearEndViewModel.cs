using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.ToolsModel
{
    /// <summary>
    /// The financial year end voucher: its header, the account lines and the totals of the lines.
    /// </summary>
    public class FinancialYearEndViewModel
    {
        public FinancialYearEndHeaderData _headerData;
        public ObservableCollection<FinancialYearEndBodyData> _bodyDataSource;
        public FinancialYearEndFooterData _footerData;
        public int _menuItemId;

        public FinancialYearEndViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _bodyDataSource = new ObservableCollection<FinancialYearEndBodyData>();
            _footerData = new FinancialYearEndFooterData(this);
            _headerData = new FinancialYearEndHeaderData(this);
            _bodyDataSource.Add(new FinancialYearEndBodyData(this));
        }

        /// <summary>
        /// Totals the lines' amounts, debits and credits, in the voucher's currency and in the
        /// company's.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
            _footerData.AmountInCC = _bodyDataSource.Sum(x => x.AmountInCC);
            _footerData.Debit = _bodyDataSource.Sum(x => x.Debit);
            _footerData.Credit = _bodyDataSource.Sum(x => x.Credit);
            _footerData.DebitInCC = _bodyDataSource.Sum(x => x.DebitInCC);
            _footerData.CreditInCC = _bodyDataSource.Sum(x => x.CreditInCC);
            _footerData.AssValInCC = _bodyDataSource.Sum(x => x.AssValInCC);
        }
    }
}

using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// The service tax payment voucher: its header, body rows and footer totals, with the members
    /// its header and body rows call.
    /// </summary>
    public class ServiceTaxPaymentsViewModel
    {
        public ServiceTaxPaymentsHeaderData _headerData;
        public ObservableCollection<ServiceTaxPaymentsBodyData> _bodyDataSource;
        public ServiceTaxPaymentsSummaryData _footerData;
        public int _menuItemId;

        public ServiceTaxPaymentsViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new ServiceTaxPaymentsHeaderData(this);
            _bodyDataSource = new ObservableCollection<ServiceTaxPaymentsBodyData>();
            _bodyDataSource.Add(new ServiceTaxPaymentsBodyData(this));
            _footerData = new ServiceTaxPaymentsSummaryData();
        }

        public void UpdateFooterData()
        {
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.AV = _bodyDataSource.Sum(x => x.AV);
            _footerData.ServiceTax = _bodyDataSource.Sum(x => x.ServiceTax);
            _footerData.SBC = _bodyDataSource.Sum(x => x.SBC);
            _footerData.Interest = _bodyDataSource.Sum(x => x.Interest);
            _footerData.Penalty = _bodyDataSource.Sum(x => x.Penalty);
            _footerData.Total = _bodyDataSource.Sum(x => x.Total);
        }
    }
}

using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The commission voucher: its header, its rows and the footer totals of the rows.
    /// </summary>
    public class ComissionViewModel
    {
        public ComissionHeaderData _headerData;
        public ObservableCollection<ComissionBodyData> _bodyDataSource;
        public decimal TotalNetWeight;
        public decimal TotalAmount;
        public decimal TotalComission;
        public decimal TotalAmountPayable;

        public ComissionViewModel()
        {
            _headerData = new ComissionHeaderData(this);
            _bodyDataSource = new ObservableCollection<ComissionBodyData>();
        }

        /// <summary>
        /// Totals the rows' net weight, amount, commission and amount payable.
        /// </summary>
        public void UpdateFooterData()
        {
            TotalNetWeight = _bodyDataSource.Sum(x => x.NetWeight);
            TotalAmount = _bodyDataSource.Sum(x => x.TotalAmount);
            TotalComission = _bodyDataSource.Sum(x => x.Comission);
            TotalAmountPayable = _bodyDataSource.Sum(x => x.AmountPayable);
        }
    }
}

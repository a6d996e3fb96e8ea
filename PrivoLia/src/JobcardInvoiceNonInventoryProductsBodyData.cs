using System.ComponentModel;
using PrivoLia.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// A labour line of the job card invoice: a non-inventory product (the labour), its amount
    /// from the header's price list, and the service tax with its education cesses from the
    /// header's tax class. LabourNet is the amount with those taxes.
    /// </summary>
    public class JobcardInvoiceNonInventoryProductsBodyData : INotifyPropertyChanged
    {
        private AutoServiceViewModel _viewModel;
        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();
        private ItemMstData product = new ItemMstData();
        private decimal amount, stRate, st, edCessRate, edCess, shEdCessRate, shEdCess, labourNet;

        public JobcardInvoiceNonInventoryProductsBodyData(AutoServiceViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public ItemMstData Product
        {
            get { return product; }
            set { product = value ?? new ItemMstData(); FirePropertyChanged("Product"); }
        }
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanged("STRate"); } }
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal EdCessRate { get { return edCessRate; } set { edCessRate = value; FirePropertyChanged("EdCessRate"); } }
        public decimal EdCess { get { return edCess; } set { edCess = value; FirePropertyChanged("EdCess"); } }
        public decimal SHEdCessRate { get { return shEdCessRate; } set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); } }
        public decimal SHEdCess { get { return shEdCess; } set { shEdCess = value; FirePropertyChanged("SHEdCess"); } }
        public decimal LabourNet { get { return labourNet; } set { labourNet = value; FirePropertyChanged("LabourNet"); } }
        public string LineInfo { get; set; }

        /// <summary>
        /// The labour's rate of the header's price list, on the header date (0 without one).
        /// </summary>
        public void SetAmountByChangeOfProduct()
        {
            ItemRatesData rate = BodyRatesHelper.GetPriceListRate(_mph, Product.BaseData.Id, Product.BaseUnit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
            Amount = rate != null ? rate.Rate : decimal.Zero;
        }

        /// <summary>
        /// The service tax and cess rates of the labour for the header's tax class.
        /// </summary>
        public void SetTaxRates()
        {
            BodyTaxRates rates = BodyRatesHelper.GetTaxRates(_mph, Product.BaseData, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, Amount, 1);
            STRate = rates.STRate;
            EdCessRate = rates.EdCessRate;
            SHEdCessRate = rates.SHEdCessRate;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A new product takes its amount and tax rates; the service tax is on the amount and the
        /// cesses on the service tax; the invoice's footer follows every figure.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            if (_viewModel == null)
                return;
            if (propertyName == "Product" && Product.BaseData.Id > 0)
            {
                SetAmountByChangeOfProduct();
                SetTaxRates();
            }
            else if (propertyName == "Amount" || propertyName == "STRate")
                ST = amount * stRate / 100;
            else if (propertyName == "ST" || propertyName == "EdCessRate" || propertyName == "SHEdCessRate")
            {
                EdCess = st * edCessRate / 100;
                SHEdCess = st * shEdCessRate / 100;
                LabourNet = amount + st + edCess + shEdCess;
                _viewModel.UpdateSummaryDataForJI();
            }
        }
    }
}

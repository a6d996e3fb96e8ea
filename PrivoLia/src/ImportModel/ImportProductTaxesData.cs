using System;
using System.ComponentModel;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// Row of the product import's taxes grid (a product by name, the date from which its tax
    /// class takes the tax rate), written from the import screen, which reads it from the sheet's
    /// "Product", "Effective From", "Tax Class" and "Tax Rate" columns and marks invalid rows.
    /// </summary>
    public class ImportProductTaxesData : INotifyPropertyChanged
    {
        private string product = string.Empty;
        private DateTime effectiveFrom = DateTime.Today;
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData taxRate = new CommonMstData();
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        public string Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public DateTime EffectiveFrom { get { return effectiveFrom; } set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); } }
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value ?? new CommonMstData(); FirePropertyChanged("TaxClass"); } }
        public CommonMstData TaxRate { get { return taxRate; } set { taxRate = value ?? new CommonMstData(); FirePropertyChanged("TaxRate"); } }
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

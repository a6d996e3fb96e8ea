using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One product row of the product taxes update: its tax class and rate, the new ones and the check result.
    /// </summary>
    public class UpdateProductTaxesData : INotifyPropertyChanged
    {
        private CommonMstData _item = new CommonMstData();
        private DateTime _effectiveFrom = DateTime.Now;
        private CommonMstData _newTaxClass = new CommonMstData();
        private CommonMstData _newTaxRate = new CommonMstData();
        private CommonMstData _taxClass = new CommonMstData();
        private CommonMstData _taxRate = new CommonMstData();
        private string _product = string.Empty;
        private string _errorLabel = string.Empty;
        private string _toolTip = string.Empty;

        public CommonMstData Item { get { return _item; } set { _item = value; FirePropertyChanged("Item"); } }
        public DateTime EffectiveFrom { get { return _effectiveFrom; } set { _effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); } }
        public CommonMstData NewTaxClass { get { return _newTaxClass; } set { _newTaxClass = value; FirePropertyChanged("NewTaxClass"); } }
        public CommonMstData NewTaxRate { get { return _newTaxRate; } set { _newTaxRate = value; FirePropertyChanged("NewTaxRate"); } }
        public CommonMstData TaxClass { get { return _taxClass; } set { _taxClass = value; FirePropertyChanged("TaxClass"); } }
        public CommonMstData TaxRate { get { return _taxRate; } set { _taxRate = value; FirePropertyChanged("TaxRate"); } }
        public string Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public string ErrorLabel { get { return _errorLabel; } set { _errorLabel = value; FirePropertyChanged("ErrorLabel"); } }
        public string ToolTip { get { return _toolTip; } set { _toolTip = value; FirePropertyChanged("ToolTip"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

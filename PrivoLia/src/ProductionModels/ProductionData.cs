using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// One row of the production entry grid: the product group, product and grade picked, with
    /// quantity, rate and line information.
    /// </summary>
    public class ProductionData : INotifyPropertyChanged
    {
        private MstType productsGroupMstType = new MstType();
        private CommonMstData product = new CommonMstData();
        private CommonMstData grade = new CommonMstData();
        private decimal qty;
        private decimal rate;
        private string lineInfo = string.Empty;

        public MstType ProductsGroupMstType { get { return productsGroupMstType; } set { productsGroupMstType = value; FirePropertyChanged("ProductsGroupMstType"); } }
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public CommonMstData Grade { get { return grade; } set { grade = value; FirePropertyChanged("Grade"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

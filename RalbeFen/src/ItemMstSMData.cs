using System.ComponentModel;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// One row of the item rates import and of the EAN/PLU generation import: the product, its
    /// codes and rates, and the row's error mark.
    /// </summary>
    public class ItemMstSMData : INotifyPropertyChanged
    {
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private CommonMstData product = new CommonMstData();
        private CommonMstData baseData = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private MstType groupData = new MstType();
        private string name = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private string eAN = string.Empty;
        private string pLU = string.Empty;
        private string originalEAN = string.Empty;
        private string originalPLU = string.Empty;
        private decimal mRP = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal sellingPrice = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private decimal purchaseRate = decimal.Zero;
        private decimal qty = decimal.Zero;

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
        }

        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        public string EAN
        {
            get { return eAN; }
            set { eAN = value; FirePropertyChanged("EAN"); }
        }

        public string PLU
        {
            get { return pLU; }
            set { pLU = value; FirePropertyChanged("PLU"); }
        }

        public string OriginalEAN
        {
            get { return originalEAN; }
            set { originalEAN = value; FirePropertyChanged("OriginalEAN"); }
        }

        public string OriginalPLU
        {
            get { return originalPLU; }
            set { originalPLU = value; FirePropertyChanged("OriginalPLU"); }
        }

        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; FirePropertyChanged("MRP"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal SellingPrice
        {
            get { return sellingPrice; }
            set { sellingPrice = value; FirePropertyChanged("SellingPrice"); }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        public decimal PurchaseRate
        {
            get { return purchaseRate; }
            set { purchaseRate = value; FirePropertyChanged("PurchaseRate"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

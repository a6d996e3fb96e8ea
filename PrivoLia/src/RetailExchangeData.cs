namespace PrivoLia
{
    /// <summary>
    /// An exchanged line of a retail sales invoice: the exchange line of AccountingExchangeData
    /// (its amounts follow qty, rate, discount, tax rates and the inclusive flag), with the item
    /// master record as its product, since the retail bills read the product's BaseData and
    /// BaseUnit.
    /// </summary>
    public class RetailExchangeData : AccountingExchangeData
    {
        private ItemMstData product = new ItemMstData();

        public new ItemMstData Product
        {
            get { return product; }
            set
            {
                product = value ?? new ItemMstData();
                FirePropertyChanged("Product");
            }
        }
    }
}

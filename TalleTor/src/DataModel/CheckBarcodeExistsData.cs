/*
 * Carries a barcode, a product string and two decimal quantities as one mutable object. Each
 * property passes values straight to and from its private field with no checks.
 */
namespace TalleTor.DataModel
{
  public class CheckBarcodeExistsData
    {
        private string barcode = string.Empty;
        /// <summary>
        /// Both quantities start at 0 and accept any decimal, including negative values.
        /// </summary>
        private decimal qty = 0;
        private decimal availQty = 0;
        private string product = string.Empty;

        
        public string Product
        {
            get { return product; }
            set { product = value; }
        }
        public decimal AvailQty
        {
            get { return availQty; }
            set { availQty = value; }
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }
    }
}

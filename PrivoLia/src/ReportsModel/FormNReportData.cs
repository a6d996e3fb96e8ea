/*
 * Holds one row of a Form N stock report plus its filter values (date range, month, year and
 * product) as a bindable object. Each setter except RNo stores its value and unconditionally
 * raises PropertyChanged through FireProperyChanged. That helper also restores an empty
 * CommonMstData when Month, Year or Products is set to null, but only while a handler is attached,
 * because it exits early when the event has none. Two read-only properties render the date range
 * as text and are never raised when the dates change.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    public class FormNReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// This event has no default handler, so it stays null until a listener subscribes; until
        /// then FireProperyChanged does nothing at all, including its null replacement.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies first, then checks the name: for Month, Year or Products, a null value is
        /// swapped for a new CommonMstData through the setter. That setter re-enters here and
        /// raises the same name again, now with the non-null object. Names are matched with ordinal
        /// string equality, so they must match exactly, as each setter's literal does.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this,
                            new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Month"))
                    {
                        if (Month == null)
                        {
                            Month = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Year"))
                    {
                        if (Year == null)
                        {
                            Year = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Products"))
                    {
                        if (Products == null)
                        {
                            Products = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The selector fields start as empty CommonMstData objects, so bindings and readers find
        /// an object before any selection is made.
        /// </summary>
        private CommonMstData month=new CommonMstData ();
        private CommonMstData year=new CommonMstData ();

        private string particular= string.Empty;
        /// <summary>
        /// Opening, input, output and closing quantities are stored exactly as given; no member
        /// here derives ClosingBalance from the others, so any relation between them is set by
        /// whoever fills the row.
        /// </summary>
        private decimal openingBalanceQty = 0;
        private decimal inputQty = 0;
        private decimal outputQty = 0;
        private decimal closingBalance = 0;

        /// <summary>
        /// Both filter dates take the clock time at construction, through separate reads.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private CommonMstData products= new CommonMstData();
        private decimal balanceQty = 0;
        private string vno = string.Empty;
        /// <summary>
        /// Date, BillDate and ExpiryDate are text, held as supplied with no parsing.
        /// </summary>
        private string date=string.Empty;
        private string batchNo=string.Empty ;
        private string billDate = string.Empty;
        private decimal total = 0;
        private string productBrand = string.Empty;
        private string remarks = string.Empty;
        private string supplier = string.Empty;
        private string narration1 = string.Empty;
        private string narration2 = string.Empty;
        private string expiryDate = string.Empty;
        private string purchaseDetails = string.Empty;
        private string salesDetails=string.Empty;

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;

                FireProperyChanged("ProductBrand");
            }
        }

        public string Supplier
        {
            get { return supplier; }
            set
            {
                supplier = value;

                FireProperyChanged("Supplier");
            }
        }

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;

                FireProperyChanged("Narration1");
            }
        }

        public string Narration2
        {
            get { return narration2; }
            set
            {
                narration2 = value;

                FireProperyChanged("Narration2");
            }
        }

        public string ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;

                FireProperyChanged("ExpiryDate");
            }
        }

        public string PurchaseDetails
        {
            get { return purchaseDetails; }
            set
            {
                purchaseDetails = value;

                FireProperyChanged("PurchaseDetails");
            }
        }

        public string SalesDetails
        {
            get { return salesDetails; }
            set
            {
                salesDetails = value;

                FireProperyChanged("SalesDetails");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;

                FireProperyChanged("Remarks");
            }
        }

        public string BatchNo
        {
            get { return batchNo; }
            set
            {
                batchNo = value;

                FireProperyChanged("BatchNo");
            }
        }

        public string BillDate
        {
            get { return billDate; }
            set
            {
                billDate = value;

                FireProperyChanged("BillDate");
            }
        }

        public decimal Total
        {
            get { return total; }
            set
            {
                total = value;

                FireProperyChanged("Total");
            }
        }

        public string Date
        {
            get { return date; }
            set
            {
                date = value;

                FireProperyChanged("Date");
            }
        }

        /// <summary>
        /// RNo is an auto-property and raises no notification, so a bound view will not refresh
        /// when it changes after binding.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        public string Vno
        {
            get { return vno; }
            set
            {
                vno = value;

                FireProperyChanged("Vno");
            }
        }

        public decimal BalanceQty
        {
            get { return balanceQty; }
            set
            {
                balanceQty = value;

                FireProperyChanged("BalanceQty");
            }
        }


        public CommonMstData Products
        {
            get { return products; }
            set
            {
                products = value;

                FireProperyChanged("Products");
            }
        }


        /// <summary>
        /// Formats FromDate on each read with the custom pattern yyyy-MM-dd: a four-digit year,
        /// then a zero-padded two-digit month and day, so month 3, day 7 give "-03-07" after the
        /// year. Setting FromDate raises only "FromDate", so listeners of this property get no
        /// notice.
        /// </summary>
        public string FromDateAsyyyyMMdd { 
            get {
                return this.FromDate.ToString("yyyy-MM-dd");
            } 
        }
        
        /// <summary>
        /// Uses the same pattern for ToDate, and likewise has no notification of its own.
        /// </summary>
        public string ToDateAsyyyyMMdd { 
            get {
                return this.ToDate.ToString("yyyy-MM-dd");
            } 
        }
        
        /// <summary>
        /// ToDate and FromDate are not checked against each other; a FromDate later than ToDate is
        /// stored as given.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;

                FireProperyChanged("ToDate");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;

                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Assigning null here becomes an empty CommonMstData only when a handler is attached,
        /// because of FireProperyChanged's early exit; the same holds for Year and Products.
        /// </summary>
        public CommonMstData Month
        {
            get { return month; }
            set
            {
                month = value;

                FireProperyChanged("Month");
            }
        }

        public CommonMstData Year
        {
            get { return year; }
            set
            {
                year = value;

                FireProperyChanged("Year");
            }
        }

        public string Particular
        {
            get { return particular; }
            set
            {
                particular = value;

                FireProperyChanged("Particular");
            }
        }

        public decimal OpeningBalanceQty
        {
            get { return openingBalanceQty; }
            set
            {
                openingBalanceQty = value;

                FireProperyChanged("OpeningBalanceQty");
            }
        }

        public decimal InputQty
        {
            get { return inputQty; }
            set
            {
                inputQty = value;

                FireProperyChanged("InputQty");
            }
        }

        public decimal OutputQty
        {
            get { return outputQty; }
            set
            {
                outputQty = value;

                FireProperyChanged("OutputQty");
            }
        }

        public decimal ClosingBalance
        {
            get { return closingBalance; }
            set
            {
                closingBalance = value;

                FireProperyChanged("ClosingBalance");
            }
        }
    }
}

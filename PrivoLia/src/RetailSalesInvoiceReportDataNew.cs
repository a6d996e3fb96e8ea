/*
 * Holds one bindable row or filter set for a retail sales invoice report: a date range, three
 * grouping flags, three formula strings, and decimal totals split by payment type, sales figures
 * and quantities. Each setter stores its value and then calls FireProperyChanged with the
 * property's name, so bound views refresh; Branch and ProductHSN store their values without
 * raising an event. No value is computed from another here, so callers set every total themselves.
 * The date range is also exposed as yyyy-MM-dd strings built on each read.
 */
using System;
using System.ComponentModel;
using BrivaVio;
using TalleTor;

namespace PrivoLia
{
    public class RetailSalesInvoiceReportDataNew : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as empty strings rather than null, and decimal fields start at zero,
        /// so a fresh instance binds and displays without null checks.
        /// </summary>
        private string branch = string.Empty;

        private decimal billValue = 0.00m;

        private decimal cash = 0.00m;

        private decimal card = 0.00m;

        private decimal refund = 0.00m;

        private decimal creditVoucher = 0.00m;

        private decimal exchange = 0.00m;

        private decimal loyality = 0.00m;

        private decimal salesRate = 0.00m;

        private decimal net = 0.00m;
        private decimal salesQty = 0.00m;
        private decimal netQty = 0.00m;

        private decimal qty = 0.00m;

        private string productGroup = string.Empty;

        private string product = string.Empty;

        private decimal gross = 0.00m;

        private decimal discount = 0.00m;

        private bool branchWiseChecked = false;

        private bool productWiseChecked = false;

        private bool groupWiseChecked = false;
        private string formula1 = string.Empty;
        private string formula3 = string.Empty;
        private string formula2 = string.Empty;

        private string productHSN = string.Empty;
        /// <summary>
        /// Both dates default to the current local date and time at construction, including the
        /// time of day, so a new instance spans a zero-length range until the caller sets FromDate
        /// and ToDate.
        /// </summary>
        private DateTime fromDate=DateTime.Now;
        private DateTime toDate=DateTime.Now;

        public DateTime FromDate { get => fromDate; set { fromDate = value; FireProperyChanged("FromDate"); } }
        /// <summary>
        /// These strings are rebuilt from FromDate and ToDate on every read. Setting a date raises
        /// an event only for FromDate or ToDate, not for these names, so a binding to them picks up
        /// the new text only when it reads again.
        /// </summary>
        public string FromDateAsyyyyMMdd { get {return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
        public DateTime ToDate { get => toDate; set { toDate = value; FireProperyChanged("ToDate"); } }
        /// <summary>
        /// Unlike most properties here, ProductHSN and Branch raise no PropertyChanged event when
        /// set.
        /// </summary>
        public string ProductHSN { get => productHSN; set => productHSN = value; }
        public string Branch { get => branch; set => branch = value; }

        public decimal BillValue { get => billValue; set { billValue = value; FireProperyChanged("BillValue"); } }
        public decimal Cash { get => cash; set { cash = value; FireProperyChanged("Cash"); } }
        public decimal Card { get => card; set { card = value; FireProperyChanged("Card"); } }
        public decimal Refund { get => refund; set { refund = value; FireProperyChanged("Refund"); } }
        public decimal CreditVoucher { get => creditVoucher; set { creditVoucher = value; FireProperyChanged("CreditVoucher"); } }
        public decimal Exchange { get => exchange; set { exchange = value; FireProperyChanged("Exchange"); } }
        public decimal Loyality { get => loyality; set { loyality = value; FireProperyChanged("Loyality"); } }
        public decimal Discount { get => discount; set { discount = value; FireProperyChanged("Discount"); } }

        public decimal Net { get => net; set { net = value; FireProperyChanged("Net"); } }

        public decimal SalesQty { get => salesQty; set { salesQty = value; FireProperyChanged("SalesQty"); } }
        public decimal NetQty { get => netQty; set { netQty = value; FireProperyChanged("NetQty"); } }


        public string ProductGroup { get => productGroup; set { productGroup = value; FireProperyChanged("ProductGroup"); } }
        public string Product { get => product; set { product = value; FireProperyChanged("Product"); } }

        public decimal Gross { get => gross; set { gross = value; FireProperyChanged("Gross"); } }
        public decimal Qty { get => qty; set { qty = value; FireProperyChanged("Qty"); } }

        /// <summary>
        /// The three grouping flags are independent and nothing in this class keeps them mutually
        /// exclusive, so any combination can be true at once.
        /// </summary>
        public bool BranchWiseChecked { get => branchWiseChecked; set { branchWiseChecked = value; FireProperyChanged("BranchWiseChecked"); } }
        public bool GroupWiseChecked { get => groupWiseChecked; set { groupWiseChecked = value; FireProperyChanged("GroupWiseChecked"); } }
        public bool ProductWiseChecked { get => productWiseChecked; set { productWiseChecked = value; FireProperyChanged("ProductWiseChecked"); } }

        public decimal SalesRate { get => salesRate; set { salesRate = value; FireProperyChanged("SalesRate"); } }
        public string Formula1 { get => formula1; set { formula1 = value; FireProperyChanged("Formula1"); } }
        public string Formula2 { get => formula2; set { formula2 = value; FireProperyChanged("Formula2"); } }
        public string Formula3 { get => formula3; set { formula3 = value; FireProperyChanged("Formula3"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is subscribed and the name is not null or
        /// empty. Callers pass the property name as a string literal, so renaming a property also
        /// means updating its literal, or listeners receive the old name.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Holds one row of a hotel day-end closing report: a transaction type with bill count, gross,
 * discount, net, taxes, charges and payment split. Some amounts are kept both as a decimal and as
 * separate display text. Every setter only stores its value, except IsBold, FromDate and ToDate,
 * which also raise PropertyChanged. The label strings start with fixed English captions that
 * callers may replace per row. Nothing here totals or checks the figures: Net is not derived from
 * Gross and Disc, and the text fields never follow their numbers.
 */
using System.ComponentModel;
using System;
using System.ComponentModel.Design;
using BrivaVio;

namespace PrivoLia
{
    public class DayEndClosingReportDataForHotel : INotifyPropertyChanged
    {
        string transactionType = string.Empty;
        int billsCount = 0;
        /// <summary>
        /// Text forms such as this one are independent of the matching number: setting BillsCount
        /// to 3 leaves BillsCountAsString empty until it is set too.
        /// </summary>
        string billsCountAsString = string.Empty;
        decimal gross = 0;
        string grossAsString = string.Empty;
        decimal disc = 0;
        string discAsString = string.Empty;
        decimal net = 0;
        string netAsString = string.Empty;
        decimal serviceTax = 0;
        decimal vat = 0;
        decimal billValue = 0;
        decimal cash = 0;
        decimal card = 0;
        /// <summary>
        /// Both ends of the range default to the time of construction.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        bool isBold = false;
        decimal edCess = 0;
        decimal serviceCharges = 0;
        /// <summary>
        /// Type is a decimal while TType is an int; they are separate fields and neither is set
        /// from the other.
        /// </summary>
        decimal type = 0;
        int tType = 0;
        decimal roundOff = 0;
        decimal assVal = 0;
        /// <summary>
        /// Kept apart from Cash and Card; nothing in this class adds any of them into BillValue.
        /// </summary>
        decimal creditSales = 0;
        /// <summary>
        /// Caption defaults shown until a caller sets other text; GrossSales starts as "Net Sales",
        /// so that property's name and its default caption differ.
        /// </summary>
        string salesBeforeDisc = "Sales Before Discount";
        string grossSales = "Net Sales";
        string transactionNetSales = "Transaction Net Sales";
        string vatOnSales = "VAT On Sales";
        string indirectIncomes = "Indirect Incomes";
        string creditSalesAsString = "Credit Sales";
        
        public string TransactionNetSales { get { return transactionNetSales; } set { transactionNetSales = value; } }
        public string GrossSales { get { return grossSales; } set { grossSales = value; } }
        public string VatOnSales { get { return vatOnSales; } set { vatOnSales = value; } }
        public string IndirectIncomes { get { return indirectIncomes; } set { indirectIncomes = value; } }
        public string CreditSalesAsString { get { return creditSalesAsString; } set { creditSalesAsString = value; } }
        public string SalesBeforeDisc { get { return salesBeforeDisc; } set { salesBeforeDisc = value; } }
        public decimal CreditSales { get { return creditSales; } set { creditSales = value; } }
        public decimal AssVal { get { return assVal; } set { assVal = value; } }
        public decimal RoundOff { get { return roundOff; } set { roundOff = value; } }
        public int TType { get { return tType; } set { tType = value; } }
        public decimal Type { get { return type; } set { type = value; } }
        public decimal ServiceCharges { get { return serviceCharges; } set { serviceCharges = value; } }
        public decimal EdCess { get { return edCess; } set { edCess = value; } }
        public bool IsBold { get { return isBold; } set { isBold = value; FireProperyChanged("IsBold"); } }
        /// <summary>
        /// Built from the field on every read, so it tracks FromDate, yet listeners only get the
        /// FromDate event, not one under this name.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return fromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return toDate.ToString("yyyy-MM-dd"); } }
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FireProperyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FireProperyChanged("ToDate"); } }
        public string TransactionType { get { return transactionType; } set { transactionType = value; } }
        public int BillsCount { get { return billsCount; } set { billsCount = value; } }
        public string BillsCountAsString
        {
            get
            {
                return billsCountAsString;
            }
            set
            {
                billsCountAsString = value;
            }
        }
        public decimal Gross { get { return gross; } set { gross = value; } }
        public string GrossAsString
        {
            get
            {
                return grossAsString;
            }
            set
            {
                grossAsString = value;
            }
        }
        public decimal Disc { get { return disc; } set { disc = value; } }
        public string DiscAsString
        {
            get
            {
                return discAsString;
            }
            set
            {
                discAsString = value;
            }
        }
        public decimal Net { get { return net; } set { net = value; } }
        public string NetAsString
        {
            get
            {
                return netAsString;
            }
            set
            {
                netAsString = value;
            }
        }
        public decimal ServiceTax { get { return serviceTax; } set { serviceTax = value; } }
        public decimal VAT { get { return vat; } set { vat = value; } }
        public decimal BillValue { get { return billValue; } set { billValue = value; } }
        public decimal Cash { get { return cash; } set { cash = value; } }
        public decimal Card { get { return card; } set { card = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this object as sender, but returns early when no handler is
        /// attached or the name is null or empty.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName))
                    return;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

/*
 * Holds one item row for barcode printing: product codes and descriptive text, decimal price,
 * discount and stock figures, and two dates with fixed-pattern string forms. Every value is a
 * plain field-backed property. Only Qty, SDiscRate, the three narrations, Date and RefBillDate
 * raise PropertyChanged, so WPF bindings update for those alone. The date strings are computed
 * from the stored dates on each read and have no change notice of their own.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.XPath;
using System.ComponentModel;

namespace PrivoLia
{
    public class SMPrintBarcodesData : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// String fields start as empty strings rather than null.
        /// </summary>
        private string code = string.Empty;
        private string name = string.Empty;
        private string groupData = string.Empty;
        private string baseUnit = string.Empty;
        private string description = string.Empty;
        private string serialNoType = string.Empty;
        private string category = string.Empty;
        private string deptCode = string.Empty;
        private string subCategory = string.Empty;
        private string purchaseAccount = string.Empty;
        private string brand = string.Empty;
        private string salesAccount = string.Empty;
        private string size = string.Empty;
        private string color = string.Empty;
        private string ean = string.Empty;
        private string pluCode = string.Empty;
        /// <summary>
        /// Numeric fields start at zero, so an unset price or quantity reads as 0 and looks the
        /// same as a real zero.
        /// </summary>
        private decimal basicCost = 0;
        private decimal costPrice = 0;
        private decimal perOnCP = 0;
        private decimal mrp = 0;
        private decimal disc = 0;
        private decimal sellingPrice = 0;
        private decimal wholeSalePrice = 0;
        private decimal extraPrice = 0;
        private decimal disc1Per = 0;
        private decimal disc2Per = 0;
        private decimal marPer = 0;
        private decimal threshold = 0;
        /// <summary>
        /// DateTime.Now is read as each object is built, so an instance holds the local time of its
        /// own creation until set, and the three date fields can differ by a few ticks.
        /// </summary>
        private DateTime effectiveFrom = DateTime.Now;
        private decimal mbq = 0;
        private decimal maxBqty = 0;
        private decimal qoh = 0;
        private decimal plushade = 0;
        private decimal rackNo = 0;
        private decimal packOrsize = 0;
        private decimal cf = 0;
        private string measure = string.Empty;
        private decimal qty = 0;
        private decimal balanceQty = 0;
        private decimal sdiscRate = 0;
        private string eanCode = string.Empty;
        private string narration = string.Empty;
        private string narration2 = string.Empty;
        private string narration3 = string.Empty;
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// The only int field, exposed through RNo; with no access modifier it is private.
        /// </summary>
        int rvdRNo = 0;
        #endregion

        #region Public Properties

        /// <summary>
        /// These setters only store the value and raise nothing, so a bound view keeps the old
        /// value if one of these changes after binding.
        /// </summary>
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }
        public string GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
            }
        }
        public string BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
            }
        }
        public string SerialNoType
        {
            get { return serialNoType; }
            set
            {
                serialNoType = value;
            }
        }
        public string Category
        {
            get { return category; }
            set
            {
                category = value;
            }
        }
        public string DeptCode
        {
            get { return deptCode; }
            set
            {
                deptCode = value;
            }
        }
        public string SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
            }
        }
        public string PurchaseAccount
        {
            get { return purchaseAccount; }
            set
            {
                purchaseAccount = value;
            }
        }
        public string Brand
        {
            get { return brand; }
            set
            {
                brand = value;
            }
        }
        public string SalesAccount
        {
            get { return salesAccount; }
            set
            {
                salesAccount = value;
            }
        }
        public string Size
        {
            get { return size; }
            set
            {
                size = value;
            }
        }
        /// <summary>
        /// Color is free text here; nothing in this class checks or converts it.
        /// </summary>
        public string Color
        {
            get { return color; }
            set
            {
                color = value;
            }
        }
        /// <summary>
        /// EAN and EANCode are separate fields, and setting one leaves the other unchanged.
        /// </summary>
        public string EAN
        {
            get { return ean; }
            set
            {
                ean = value;
            }
        }
        public string PLUCode
        {
            get { return pluCode; }
            set
            {
                pluCode = value;
            }
        }
        public decimal BasicCost
        {
            get { return basicCost; }
            set
            {
                basicCost = value;
            }
        }
        public decimal CostPrice
        {
            get { return costPrice; }
            set
            {
                costPrice = value;
            }
        }
        public decimal PerOnCP
        {
            get { return perOnCP; }
            set
            {
                perOnCP = value;
            }
        }
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
            }
        }
        public decimal SellingPrice
        {
            get { return sellingPrice; }
            set
            {
                sellingPrice = value;
            }
        }
        public decimal WholeSalePrice
        {
            get { return wholeSalePrice; }
            set
            {
                wholeSalePrice = value;
            }
        }
        public decimal ExtraPrice
        {
            get { return extraPrice; }
            set
            {
                extraPrice = value;
            }
        }
        public decimal Disc1Per
        {
            get { return disc1Per; }
            set
            {
                disc1Per = value;
            }
        }
        public decimal Disc2Per
        {
            get { return disc2Per; }
            set
            {
                disc2Per = value;
            }
        }
        public decimal MarPer
        {
            get { return marPer; }
            set
            {
                marPer = value;
            }
        }
        public decimal Threshold
        {
            get { return threshold; }
            set
            {
                threshold = value;
            }
        }
        public decimal MBQ
        {
            get { return mbq; }
            set
            {
                mbq = value;
            }
        }
        public decimal MaxBQty
        {
            get { return maxBqty; }
            set
            {
                maxBqty = value;
            }
        }
        public decimal QOH
        {
            get { return qoh; }
            set
            {
                qoh = value;
            }
        }
        public decimal PluShade
        {
            get { return plushade; }
            set
            {
                plushade = value;
            }
        }
        public decimal RackNo
        {
            get { return rackNo; }
            set
            {
                rackNo = value;
            }
        }
        public decimal PackOrSize
        {
            get { return packOrsize; }
            set
            {
                packOrsize = value;
            }
        }
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
            }
        }
        /// <summary>
        /// EffectiveFrom has no string forms, unlike Date and RefBillDate.
        /// </summary>
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
            }
        }
        public string Measure
        {
            get { return measure; }
            set
            {
                measure = value;
            }
        }
        /// <summary>
        /// Qty raises PropertyChanged; BalanceQty below does not and is not computed from Qty.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
        }
        public decimal BalanceQty
        {
            get { return balanceQty; }
            set
            {
                balanceQty = value;
            }
        }
        /// <summary>
        /// SDiscRate notifies, while Disc, Disc1Per and Disc2Per do not; none of them is computed
        /// from another.
        /// </summary>
        public decimal SDiscRate
        {
            get { return sdiscRate; }
            set
            {
                sdiscRate = value;
                FireProperyChanged("SDiscRate");
            }
        }
        public string EANCode
        {
            get { return eanCode; }
            set
            {
                eanCode = value;
            }
        }
        /// <summary>
        /// Each narration notifies under its own name only.
        /// </summary>
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FireProperyChanged("Narration");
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
        public string Narration3
        {
            get { return narration3; }
            set
            {
                narration3 = value;
                FireProperyChanged("Narration3");
            }
        }
        /// <summary>
        /// Changing Date announces only "Date", so bindings to the DateAs properties below are not
        /// told and keep their old text until read again.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FireProperyChanged("Date");
            }
        }
        /// <summary>
        /// In a custom format the dash is a literal, so the separator stays the same under any
        /// culture: four-digit year, then two-digit month and day.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Uses the same pattern as DateAsyyyyMMdd, so both return the same text.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Behaves like Date: it notifies under its own name, and its string forms below use the
        /// same three patterns.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FireProperyChanged("RefBillDate");
            }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }
        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Returns the same text as RefBillDateAsyyyyMMdd.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Reads and writes rvdRNo, and setting it raises no notice.
        /// </summary>
        public int RNo
        {
            get { return rvdRNo; }
            set
            {
                rvdRNo = value;
            }
        }
        #endregion
        /// <summary>
        /// All defaults come from the field initialisers above.
        /// </summary>
        public SMPrintBarcodesData()
        {
        }

        /// <summary>
        /// Null until a handler subscribes, which FireProperyChanged checks before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is not empty. The names
        /// passed are literals and must match the property names exactly for bindings to refresh.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

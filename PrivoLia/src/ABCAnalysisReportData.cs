/*
 * Holds report parameters and one row of per-product results as a bindable object. The parameters
 * are a date range, an as-at date, the QtyBased and ValueBased ints, the three range values, a
 * branch and three formula strings. The results are sold quantity and value, share, cumulative
 * percentage, category and stock levels. Every setter except ProductHSN stores its value and then
 * calls FirePropertyChanged with the property's name, which raises PropertyChanged and then
 * applies follow-up rules for Branch and the ranges. Those rules run only while a handler is
 * attached, because FirePropertyChanged returns at once when PropertyChanged is null; without a
 * listener the ranges are not capped and Branch may stay null.
 */
using TalleTor;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ABCAnalysisReportData:INotifyPropertyChanged
    {
        
        /// <summary>
        /// Both dates, like asAsDate below, default to the clock time at which the instance is
        /// created, not to midnight.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        private int qtyBased = 0;
        public int QtyBased
        {
            get { return qtyBased; }
            set
            {
                qtyBased = value;
                FirePropertyChanged("QtyBased");
            }
        }

        private int valueBased = 0;
        public int ValueBased
        {
            get { return valueBased; }
            set
            {
                valueBased = value;
                FirePropertyChanged("ValueBased");
            }
        }

        /// <summary>
        /// RangeA, RangeB and RangeC are checked together in FirePropertyChanged: whichever one was
        /// just set is put back to 0 if the three then add up to more than 100.
        /// </summary>
        decimal rangeA = 0;
        public decimal RangeA
        {

            get { return rangeA; }
            set
            {
                rangeA = value;
                FirePropertyChanged("RangeA");
            }
        }
        decimal rangeB = 0;
        public decimal RangeB
        {
            get { return rangeB; }
            set
            {
                rangeB = value;
                FirePropertyChanged("RangeB");
            }
        }
        decimal rangeC = 0;
        public decimal RangeC
        {
            get { return rangeC; }
            set
            {
                rangeC = value;
                FirePropertyChanged("RangeC");
            } 
        }

        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        decimal soldQty = 0;
        public decimal SoldQty
        {
            get { return soldQty; }
            set
            {
                soldQty=value;
                FirePropertyChanged("SoldQty");
            }
        }

        decimal cumulativePercentage = 0;
        public decimal CumulativePercentage
        {
            get { return cumulativePercentage; }
            set
            {
                cumulativePercentage = value;
                FirePropertyChanged("CumulativePercentage");
            }
        }

        decimal share = 0;
        public decimal Share
        {
            get { return share; }
            set
            {
                share = value;
                FirePropertyChanged("Share");
            }
        }

        private string category = string.Empty;
        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        /// <summary>
        /// Starts as a new CommonMstData so bindings to its members have an object from the first
        /// read; a null assigned later is replaced as described in FirePropertyChanged.
        /// </summary>
        private PrivoLia.CommonMstData branch = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Backs AsAtDate; the field and property names differ, so search for asAsDate when tracing
        /// where this value is stored or formatted.
        /// </summary>
        private DateTime asAsDate = DateTime.Now;
            public DateTime AsAtDate
            {
                get { return asAsDate; }
                set
                {
                    asAsDate = value;
                    FirePropertyChanged("AsAtDate");
                }
            }

            /// <summary>
            /// These three getters format their backing fields as four-digit year, two-digit month
            /// and two-digit day joined by hyphens. They raise no change event of their own, so a
            /// listener that shows them must re-read them when FromDate, AsAtDate or ToDate is
            /// reported as changed.
            /// </summary>
            public string FromDateAsyyyyMMdd
            {
                get { return fromDate.ToString("yyyy-MM-dd"); }
            }
            public string AsAtDateAsyyyyMMdd
            {
                get { return asAsDate.ToString("yyyy-MM-dd"); }
            }
            public string ToDateAsyyyyMMdd
            {
                get { return toDate.ToString("yyyy-MM-dd"); }
            }

        private string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }
        private string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set 
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }
        decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        decimal net = 0;
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }
        decimal soldValue = 0;
        public decimal SoldValue
        {
            get { return soldValue; }
            set
            {
                soldValue = value;
                FirePropertyChanged("SoldValue");
            }
        }
        decimal maxLevel = 0;
        public decimal MaxLevel
        {
            get { return maxLevel; }
            set
            {
                maxLevel = value;
                FirePropertyChanged("MaxLevel");
            }
        }
        decimal minLevel = 0;
        public decimal MinLevel
        {
            get { return minLevel; }
            set
            {
                minLevel = value;
                FirePropertyChanged("MinLevel");
            }
        }
        decimal peak = 0;
        public decimal Peak
        {
            get { return peak; }
            set
            {
                peak = value;
                FirePropertyChanged("Peak");
            }
        }
        decimal low = 0;
        public decimal Low 
        {
            get { return low; }
            set
            {
                low = value;
                FirePropertyChanged("Low");
            }
        }

        /// <summary>
        /// ProductHSN is the only property here whose setter raises no PropertyChanged, so bound
        /// views see a new value only when they read it again.
        /// </summary>
        string productHSN = string.Empty;
        public string ProductHSN
        {
            get { return productHSN; }
            set
            {
                productHSN = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name and then applies follow-up rules; it does
        /// nothing when no handler is attached or the name is null or empty. It is public, so other
        /// code can use it to announce a change, which also triggers the Branch and range rules
        /// below.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning null to Branch first notifies listeners with the null in place,
                    // then sets a new CommonMstData through the setter, which raises a second
                    // Branch notification.
                    if (propertyName.Equals("Branch"))
                    {
                        if (null == Branch)
                            Branch = new PrivoLia.CommonMstData();
                    }
                    else if (propertyName.Equals("RangeA"))
                    {
                        // Example: with RangeB 30 and RangeC 20, setting RangeA to 60 gives 110,
                        // so RangeA is set back to 0; that assignment re-enters this method, where
                        // the sum is now 50 and nothing more happens. Listeners see RangeA change
                        // twice, first to 60 and then to 0.
                        if ((RangeA + RangeB + RangeC) > 100)
                        {
                            RangeA = 0;

                        }
                    }
                    else if (propertyName.Equals("RangeB"))
                    {
                        // Same rule for RangeB: only the value just set is reset, never the other
                        // two.
                        if ((RangeA + RangeB + RangeC) > 100)
                        {
                            RangeB = 0;

                        }
                    }
                    else if (propertyName.Equals("RangeC"))
                    {
                        if ((RangeA + RangeB + RangeC) > 100)
                        {
                            RangeC = 0;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves every field at its initializer: zeros, empty strings, the creation time for the
        /// three dates and a new Branch object.
        /// </summary>
        public ABCAnalysisReportData()
        { }
    }
}

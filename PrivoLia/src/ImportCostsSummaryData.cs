/*
 * Holds one record of an import-costs summary: a date range, a currency and exchange rate, where
 * the item is and what it is, quantities and rates, VAT ratios, a sales rate and five formula
 * strings. Only the setters for Formula1 to Formula5, SalesRateInCC, Currency, ExchangeRate and
 * SalesRate call FirePropertyChanged. The other setters only store the value, so bound listeners
 * are not told when those change. FirePropertyChanged also puts a new CommonMstData back in place
 * when Currency is set to null. The two yyyy-MM-dd properties derive text from the stored dates.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ImportCostsSummaryData : INotifyPropertyChanged
    {
        #region"Fields"
        /// <summary>
        /// Both dates start at the moment the instance is built, time of day included, so a fresh
        /// object has a zero-length range until FromDate and ToDate are set.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// Starts as an empty CommonMstData, so Currency is never null on a fresh instance.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        decimal exchangeRate = 0;
        string branch = string.Empty;
        string branchZone = string.Empty;
        string location = string.Empty;
        string bin = string.Empty;
        string barcode = string.Empty;
        string product = string.Empty;
        string color = string.Empty;
        string size = string.Empty;
        string brand = string.Empty;
        string category = string.Empty;
        decimal qty = 0;
        decimal rate = 0;
        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;
        decimal pRate = 0;
        decimal ratioWithVAT = 0;
        decimal ratioWithoutVAT = 0;
        decimal salesRate = 0;

        decimal profitPercentage = 0;
        decimal salesRateInCC = 0;

        string productHSN = string.Empty;

        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        #endregion

        #region"Properties Of INotify"
        /// <summary>
        /// The empty delegate means the event always has at least one target, so raising it never
        /// fails for lack of subscribers, and the null check in FirePropertyChanged passes even
        /// with no listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region "Public Properties"
        /// <summary>
        /// Like Branch, Location and the item descriptors below, this setter raises no
        /// PropertyChanged, so a bound view will not refresh if it changes after binding.
        /// </summary>
        public string BranchZone
        {
            get
            {
                return branchZone;
            }

            set
            {
                branchZone = value;
            }
        }

        /// <summary>
        /// Each Formula setter notifies with a string literal that must match the property name
        /// exactly. Renaming the property without changing the literal would leave listeners
        /// watching a name that is never raised.
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }

            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }

        public string Formula2
        {
            get
            {
                return formula2;
            }

            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }

        public string Formula3
        {
            get
            {
                return formula3;
            }

            set
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }

        public string Formula4
        {
            get
            {
                return formula4;
            }

            set
            {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }

        public string Formula5
        {
            get
            {
                return formula5;
            }

            set
            {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }

        public string ProductHSN
        {
            get
            {
                return productHSN;
            }

            set
            {
                productHSN = value;
            }
        }

        public decimal ProfitPercentage
        {
            get
            {
                return profitPercentage;
            }

            set
            {
                profitPercentage = value;
            }
        }

        /// <summary>
        /// Stored as given and notified. No conversion from SalesRate through ExchangeRate happens
        /// here.
        /// </summary>
        public decimal SalesRateInCC
        {
            get
            {
                return salesRateInCC;
            }

            set
            {
                salesRateInCC = value;
                FirePropertyChanged("SalesRateInCC");
            }
        }

        /// <summary>
        /// Formats FromDate as a four-digit year, two-digit month and two-digit day joined by
        /// hyphens, dropping the time part. It is read-only and raises no notification of its own,
        /// so a binding to it does not update when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Derived from ToDate in the same way as FromDateAsyyyyMMdd, with the same lack of change
        /// notification.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }

            set
            {
                fromDate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return toDate;
            }

            set
            {
                toDate = value;
            }
        }

        /// <summary>
        /// Setting this to null fires "Currency", and then FirePropertyChanged assigns a new
        /// CommonMstData through this same setter. That fires "Currency" a second time, so
        /// listeners see two notifications, and during the first one they read a null Currency.
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }

            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        /// <summary>
        /// Defaults to 0 and is not checked here. Any code dividing by it must handle zero itself.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }

            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        public string Branch
        {
            get
            {
                return branch;
            }

            set
            {
                branch = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        public string Bin
        {
            get
            {
                return bin;
            }

            set
            {
                bin = value;
            }
        }

        public string Barcode
        {
            get
            {
                return barcode;
            }

            set
            {
                barcode = value;
            }
        }

        public string Product
        {
            get
            {
                return product;
            }

            set
            {
                product = value;
            }
        }

        public string Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }

        public string Size
        {
            get
            {
                return size;
            }

            set
            {
                size = value;
            }
        }

        public string Brand
        {
            get
            {
                return brand;
            }

            set
            {
                brand = value;
            }
        }

        public string Category
        {
            get
            {
                return category;
            }

            set
            {
                category = value;
            }
        }

        public decimal Qty
        {
            get
            {
                return qty;
            }

            set
            {
                qty = value;
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }

            set
            {
                rate = value;
            }
        }

        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }

            set
            {
                consignmentNo = value;
            }
        }

        public string PartNo2
        {
            get
            {
                return partNo2;
            }

            set
            {
                partNo2 = value;
            }
        }

        public decimal PRate
        {
            get
            {
                return pRate;
            }

            set
            {
                pRate = value;
            }
        }

        /// <summary>
        /// RatioWithVAT and RatioWithoutVAT are independent stored values. Nothing in this class
        /// computes one from the other or from the rates.
        /// </summary>
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }

            set
            {
                ratioWithVAT = value;
            }
        }

        public decimal RatioWithoutVAT
        {
            get
            {
                return ratioWithoutVAT;
            }

            set
            {
                ratioWithoutVAT = value;
            }
        }

        /// <summary>
        /// Unlike Rate and PRate, this setter notifies, so views bound to SalesRate update on
        /// change.
        /// </summary>
        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }

            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }
        #endregion

        #region "Public Method"
        /// <summary>
        /// Does nothing when the name is null or empty. Otherwise it raises PropertyChanged first
        /// and only then repairs a null Currency, so handlers always run before the replacement.
        /// This is a public method, so outside code can raise a notification for any name,
        /// including names of properties that never notify on their own.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // String.Equals here is ordinal and case-sensitive, so only the exact text
                    // "Currency" triggers the null repair.
                    if (propertyName.Equals("Currency"))
                    {
                        // The new instance is assigned through the Currency setter, which
                        // re-enters this method once more. The recursion stops there because
                        // Currency is no longer null on that second pass.
                        if (Currency == null)
                            Currency = new CommonMstData();
                    }
                }
            }
        }

        #endregion
    }
}

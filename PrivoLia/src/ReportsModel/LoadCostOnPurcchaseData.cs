/*
 * Carries one row of cost figures as a bindable object. It holds the voucher and product,
 * quantity, rate and gross, tax amounts, charges, deductions and other costs, allocated shares of
 * each, a total value and a landed cost per unit, plus a date range, currency and exchange rate.
 * Each figure is stored exactly as assigned; no setter computes TotalValue, LandedCostPerUnit or
 * any allocated share. Setters that call FirePropertyChanged raise PropertyChanged when a handler
 * is attached and the others assign silently. Unlike LedgerReportData, the notifier here has no
 * special case for any property name.
 */
namespace PrivoLia.ReportsModel
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Because setters do not compare old and new values, assigning an unchanged value still raises
    /// the event for every notifying property.
    /// </summary>
    public class LoadCostOnPurcchaseData : INotifyPropertyChanged
    {
        /// <summary>
        /// There are five formula strings here against three in LedgerReportData. They are stored
        /// and notified only, never evaluated.
        /// </summary>
        public string Formula1
        {
            get
            {
                return this.formula1;
            }
            set
            {
                this.formula1 = value;
                this.FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get
            {
                return this.formula2;
            }
            set
            {
                this.formula2 = value;
                this.FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get
            {
                return this.formula3;
            }
            set
            {
                this.formula3 = value;
                this.FirePropertyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get
            {
                return this.formula4;
            }
            set
            {
                this.formula4 = value;
                this.FirePropertyChanged("Formula4");
            }
        }
        public string Formula5
        {
            get
            {
                return this.formula5;
            }
            set
            {
                this.formula5 = value;
                this.FirePropertyChanged("Formula5");
            }
        }
        /// <summary>
        /// ProductHSN and UserName assign without notification, so bindings show the value present
        /// when they first read the object.
        /// </summary>
        public string ProductHSN
        {
            get
            {
                return this.productHSN;
            }
            set
            {
                this.productHSN = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }
        /// <summary>
        /// TransQty is independent of Qty; setting one leaves the other as it was.
        /// </summary>
        public decimal TransQty
        {
            get
            {
                return transQty;
            }
            set
            {
                transQty = value;
                this.FirePropertyChanged("TransQty");
            }
        }
        /// <summary>
        /// Time and MenuItemId assign silently here, whereas MenuItemId raises an event in
        /// LedgerReportData.
        /// </summary>
        public string Time
        {
            get
            {
                return this.time;
            }
            set
            {
                this.time = value;

            }
        }
        public int MenuItemId
        {
            get
            {
                return this.menuItemId;
            }
            set
            {
                this.menuItemId = value;

            }
        }
        /// <summary>
        /// Reads through the FromDate property and pads the month and day, so month 3 and day 5 end
        /// in "-03-05". No event is raised under this name, so bindings to it do not refresh when
        /// FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return this.FromDate.ToString("yyyy-MM-dd"); ;
            }

        }

        public string ToDateAsyyyyMMdd
        {
            get
            {
                return this.ToDate.ToString("yyyy-MM-dd"); ;
            }

        }
        /// <summary>
        /// Both range ends start at the construction instant, time of day included.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return this.toDate;
            }
            set
            {
                this.toDate = value;
                this.FirePropertyChanged("ToDate");
            }
        }
        public DateTime FromDate
        {
            get
            {
                return this.fromDate;
            }
            set
            {
                this.fromDate = value;
                this.FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// RNo is an auto-property defaulting to 0 with no notification.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// LandedCostPerUnit is neither computed nor notified. TotalValue 1000 and Qty 10 leave it
        /// at 0 until a caller assigns 100.
        /// </summary>
        public decimal LandedCostPerUnit
        {
            get
            {
                return this.landedCostPerUnit;
            }
            set
            {
                this.landedCostPerUnit = value;
            }
        }
        /// <summary>
        /// TotalValue is not the sum of Gross and the allocated amounts; it holds exactly what the
        /// caller assigns.
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                return this.totalValue;
            }
            set
            {
                this.totalValue = value;
                this.FirePropertyChanged("TotalValue");
            }
        }
        /// <summary>
        /// The four Allocated… amounts are set directly and are never split out of OtherCosts,
        /// Deductions, Charges or the taxes by this class.
        /// </summary>
        public decimal AllocatedOtherCost
        {
            get
            {
                return this.allocatedOtherCost;
            }
            set
            {
                this.allocatedOtherCost = value;
                this.FirePropertyChanged("AllocatedOtherCost");
            }
        }
        public decimal AllocatedDeduction
        {
            get
            {
                return this.allocatedDeduction;
            }
            set
            {
                this.allocatedDeduction = value;
                this.FirePropertyChanged("AllocatedDeduction");
            }
        }
        public decimal AllocatedCharges
        {
            get
            {
                return this.allocatedCharges;
            }
            set
            {
                this.allocatedCharges = value;
                this.FirePropertyChanged("AllocatedCharges");
            }
        }
        public decimal AllocatedTaxes
        {
            get
            {
                return this.allocatedTaxes;
            }
            set
            {
                this.allocatedTaxes = value;
                this.FirePropertyChanged("AllocatedTaxes");
            }
        }
        /// <summary>
        /// ExchangeRate is a string here, while it is a decimal in LedgerReportData. Copying
        /// between the classes needs an explicit conversion, and nothing here checks that the text
        /// is numeric.
        /// </summary>
        public string ExchangeRate
        {
            get
            {
                return this.exchangeRate;
            }
            set
            {
                this.exchangeRate = value;

            }
        }
        public string ExchangeRateType
        {
            get
            {
                return this.exchangeRateType;
            }
            set
            {
                this.exchangeRateType = value;

            }
        }
        /// <summary>
        /// CurencyName and ExchangeRateType are plain strings without notification.
        /// </summary>
        public string CurencyName
        {
            get
            {
                return this.curencyName;
            }
            set
            {
                this.curencyName = value;

            }
        }
        /// <summary>
        /// OtherCosts, Deductions and Charges are totals held apart from their allocated
        /// counterparts, and changing them does not reallocate anything.
        /// </summary>
        public decimal OtherCosts
        {
            get
            {
                return this.otherCosts;
            }
            set
            {
                this.otherCosts = value;
                this.FirePropertyChanged("OtherCosts");
            }
        }
        public decimal Deductions
        {
            get
            {
                return this.deductions;
            }
            set
            {
                this.deductions = value;
                this.FirePropertyChanged("Deductions");
            }
        }

        public decimal Charges
        {
            get
            {
                return this.charges;
            }
            set
            {
                this.charges = value;
                this.FirePropertyChanged("Charges");
            }
        }
        /// <summary>
        /// Net, like Gross, is stored rather than derived from the amounts beside it.
        /// </summary>
        public decimal Net
        {
            get
            {
                return this.net;
            }
            set
            {
                this.net = value;
                this.FirePropertyChanged("Net");
            }
        }
        /// <summary>
        /// AssVal, VAT, ST, CST and GMD are independent decimals that each raise their own event.
        /// No tax is calculated from AssVal or Gross.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return this.assVal;
            }
            set
            {
                this.assVal = value;
                this.FirePropertyChanged("AssVal");
            }
        }

        public decimal VAT
        {
            get
            {
                return this.vAT;
            }
            set
            {
                this.vAT = value;
                this.FirePropertyChanged("VAT");
            }
        }

        public decimal ST
        {
            get
            {
                return this.sT;
            }
            set
            {
                this.sT = value;
                this.FirePropertyChanged("ST");
            }
        }

        public decimal CST
        {
            get
            {
                return this.cST;
            }
            set
            {
                this.cST = value;
                this.FirePropertyChanged("CST");
            }
        }

        public decimal GMD
        {
            get
            {
                return this.gMD;
            }
            set
            {
                this.gMD = value;
                this.FirePropertyChanged("GMD");
            }
        }
        /// <summary>
        /// Gross is not Qty times Rate. Qty 4 and Rate 25 leave Gross at 0 until 100 is assigned.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return this.gross;
            }
            set
            {
                this.gross = value;
                this.FirePropertyChanged("Gross");
            }
        }
        /// <summary>
        /// Rate assigns silently, so a bound view does not see later changes even though Qty and
        /// Gross notify.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
            }
        }
        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// Product, VoucherNo and Date are plain strings without notification; Date is not parsed
        /// into a DateTime.
        /// </summary>
        public string Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
            }
        }
        public string VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
            }
        }
        public string Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }


        /// <summary>
        /// VN and VS raise PropertyChanged here, unlike the same-named silent properties in
        /// LedgerReportData.
        /// </summary>
        public string VN
        {
            get
            {
                return this.vN;
            }
            set
            {
                this.vN = value;
                this.FirePropertyChanged("VN");
            }
        }
        public string VS
        {
            get
            {
                return this.vS;
            }
            set
            {
                this.vS = value;
                this.FirePropertyChanged("VS");
            }
        }
        /// <summary>
        /// The date field is text and unrelated to fromDate and toDate below. Strings start empty
        /// and numbers start at zero.
        /// </summary>
        string date = string.Empty;
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string voucherNo = string.Empty;
        string product = string.Empty;
        decimal qty = 0;
        decimal rate = 0;
        decimal gross = 0;
        decimal gMD = 0;
        decimal vAT = 0;
        decimal sT = 0;
        decimal cST = 0;
        decimal assVal = 0;
        decimal net = 0;
        decimal charges = 0;
        decimal deductions = 0;
        decimal otherCosts = 0;
        string curencyName = string.Empty;
        string exchangeRateType = string.Empty;
        /// <summary>
        /// The exchange rate starts as an empty string, not "0", so code that parses it must handle
        /// the empty case.
        /// </summary>
        string exchangeRate = string.Empty;
        decimal allocatedTaxes = 0;
        decimal allocatedCharges = 0;
        decimal allocatedDeduction = 0;
        decimal allocatedOtherCost = 0;
        decimal totalValue = 0;
        decimal landedCostPerUnit = 0;
        string vN = string.Empty;
        string vS = string.Empty;
        int menuItemId = 0;
        string time = string.Empty;
        decimal transQty = 0;
        string userName = string.Empty;
        string productHSN = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        /// <summary>
        /// A single event carries every notification raised by the setters above.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is neither null nor
        /// empty; otherwise it does nothing. No property receives follow-up handling after the
        /// event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}

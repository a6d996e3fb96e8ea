/*
 * Holds one barcode line of a purchase voucher as a bindable object. Every setter goes through
 * FirePropertyChanges, which raises PropertyChanged and then runs a chain of recalculations.
 * Quantity and basic cost produce Gross, and Gross with the cash-discount percentage produces
 * CashDisc. Those feed the assessable value in CPValue, and a change there reloads tax rates and
 * recomputes the tax amounts, Net and CPPerQty. The owning view model's header supplies the
 * inclusive flag, the voucher date and the tax class, while MasterPropertiesHelper and the session
 * tax-rate list supply the rates. Month and Year set the expiry date, and the three description
 * fields clear one another.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace PrivoLia
{
    /// <summary>
    /// Every setter stores its field with no equality check and then calls FirePropertyChanges.
    /// Assigning the same value again therefore still raises the event and reruns any dependent
    /// calculation. Assignments made inside a handler branch nest, so one outside assignment can
    /// ripple through several branches before it returns.
    /// </summary>
    public class SMPurchaseVouchersBarcodePropertiesData : System.ComponentModel.INotifyPropertyChanged
    {
        private string barcode = string.Empty;
        private string pluCode = string.Empty;
        private string enCode = string.Empty;
        private decimal basicCost = 0;
        private decimal costPrice = 0;
        private decimal mrp = 0;
        private decimal salesDiscount = 0;
        private decimal salesPrice = 0;
        private decimal wsPrice = 0;
        private decimal qty = 0;
        private decimal freeQty = 0;
        private decimal cpValue = 0;
        private decimal disc1Percentage = 0;
        private decimal disc2Percentage = 0;
        private decimal cdPercentage = 0;
        private decimal cashDisc = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private string remarks = string.Empty;
        private decimal skuQOH = 0;
        private decimal pluQty = 0;
        /// <summary>
        /// 1800-01-01 is the starting value. SetExpiryDateByMonthAndYear also writes it back
        /// whenever the month or year id is not positive.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");

        private decimal disc1 = 0;
        private decimal disc2 = 0;
        private decimal gross = 0;
        private decimal net = 0;
        /// <summary>
        /// Product, Unit, Month, Year and CShortDesc start as empty CommonMstData instances. The
        /// Product, Month, Year and CShortDesc branches put a new instance back when null is
        /// assigned, so reading their Id does not meet null through those paths.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData unit = new CommonMstData();

        private int isSerialNoProduct = 0;
        private bool btnNewClicked = false;
        // ShortDesc
        private string skuCode = string.Empty;
        private string shortDesc = string.Empty;
        private CommonMstData cShortDesc = new CommonMstData();
        private string longDesc = string.Empty;
        private CommonMstData month = new CommonMstData();
        private CommonMstData year = new CommonMstData();

        private decimal availQty = 0;
        /// <summary>
        /// Read for its _headerData: the Inclusive flag in the CPValue branch and
        /// GetAssessableValue, and the Date and TaxClass in SetTaxRates. The header must exist
        /// before cost or quantity changes reach those paths.
        /// </summary>
        SMPurchaseVouchersViewModel _viewModel;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal calCPVal = 0;
        private decimal cpPerQty = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Set from the matched session rate row in SetProductTaxes and reset to 0 only when no
        /// session rate matches. Every other path leaves it as it was.
        /// </summary>
        public int taxTypeId = 0;
        private string hSN = string.Empty;
        private decimal diff = 0;
        private decimal marginPercentage = 0;
        /// <summary>
        /// Created in the constructor and used only by SetTaxRates to fetch tax rows by product or
        /// parent id.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Any set reprices SalesPrice through SetSalesRateBasedOnBasicCost, which ignores margins
        /// at or below 0.01.
        /// </summary>
        public decimal MarginPercentage
        {
            get
            {
                return marginPercentage;
            }
            set
            {
                marginPercentage = value;
                FirePropertyChanges("MarginPercentage");
            }
        }

        /// <summary>
        /// Written only by the CPValue branch when the header is inclusive. It then equals Gross
        /// minus Disc1, Disc2, CashDisc and all four tax amounts, rounded to 2 places.
        /// </summary>
        public decimal Diff
        {
            get
            {
                return diff;
            }
            set
            {
                diff = value;
                FirePropertyChanges("Diff");
            }
        }

        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }

        public decimal CessRate
        {
            get
            {
                return cessRate;
            }
            set
            {
                cessRate = value;
                FirePropertyChanges("CessRate");
            }
        }

        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                FirePropertyChanges("Cess");
            }
        }

        /// <summary>
        /// Net divided by Qty, recomputed in each tax branch. It is set to 0 when Qty is 0 or less,
        /// which avoids a division by zero.
        /// </summary>
        public decimal CPPerQty
        {
            get
            {
                return cpPerQty;
            }
            set
            {
                cpPerQty = value;
                FirePropertyChanges("CPPerQty");
            }
        }

        public decimal CalCPVal
        {
            get
            {
                return calCPVal;
            }
            set
            {
                calCPVal = value;
                FirePropertyChanges("CalCPVal");
            }
        }

        public string SKUCode
        {
            get
            {
                return skuCode;
            }
            set
            {
                skuCode = value;
                FirePropertyChanges("SKUCode");
            }
        }
        public string ShortDesc
        {
            get
            {
                return shortDesc;
            }
            set
            {
                shortDesc = value;
                FirePropertyChanges("ShortDesc");
            }
        }
        public CommonMstData CShortDesc
        {
            get
            {
                return cShortDesc;
            }
            set
            {
                cShortDesc = value;
                FirePropertyChanges("CShortDesc");
            }
        }

        public string LongDesc
        {
            get
            {
                return longDesc;
            }
            set
            {
                longDesc = value;
                FirePropertyChanges("LongDesc");
            }
        }

        public bool BtnNewClicked
        {
            get
            {
                return btnNewClicked;
            }
            set
            {
                btnNewClicked = value;
                FirePropertyChanges("BtnNewClicked");
            }
        }

        public int IsSerialNoProduct
        {
            get
            {
                return isSerialNoProduct;
            }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanges("IsSerialNoProduct");
            }
        }

        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
            }
        }

        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }
            set
            {
                cstRate = value;
                FirePropertyChanges("CSTRate");
            }
        }

        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }

        /// <summary>
        /// Recomputed by each tax branch as CPValue plus tax amounts. The VATRate, CSTRate and
        /// STRate branches sum VAT, CST and ST only, while the CessRate and CPValue branches add
        /// Cess as well.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }

        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public decimal Disc1
        {
            get
            {
                return disc1;
            }
            set
            {
                disc1 = value;
                FirePropertyChanges("Disc1");
            }
        }

        public decimal Disc2
        {
            get
            {
                return disc2;
            }
            set
            {
                disc2 = value;
                FirePropertyChanges("Disc2");
            }
        }

        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                FirePropertyChanges("ExpiryDate");
            }
        }

        /// <summary>
        /// Read-only text form of ExpiryDate. No notification is raised under this name when
        /// ExpiryDate changes, so listeners are not told of it.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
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
                FirePropertyChanges("Barcode");
            }
        }

        public string PLUCode
        {
            get
            {
                return pluCode;
            }
            set
            {
                pluCode = value;
                FirePropertyChanges("PLUCode");
            }
        }

        public string ENCode
        {
            get
            {
                return enCode;
            }
            set
            {
                enCode = value;
                FirePropertyChanges("ENCode");
            }
        }

        /// <summary>
        /// Setting it recomputes CostPrice and Gross and then reprices SalesPrice. The Gross change
        /// carries on into the cash discount and the assessable value before SalesPrice is set.
        /// </summary>
        public decimal BasicCost
        {
            get
            {
                return basicCost;
            }
            set
            {
                basicCost = value;
                FirePropertyChanges("BasicCost");
            }
        }

        public decimal CostPrice
        {
            get
            {
                return costPrice;
            }
            set
            {
                costPrice = value;
                FirePropertyChanges("CostPrice");
            }
        }

        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }

        public decimal SalesDiscount
        {
            get
            {
                return salesDiscount;
            }
            set
            {
                salesDiscount = value;
                FirePropertyChanges("SalesDiscount");
            }
        }

        public decimal SalesPrice
        {
            get
            {
                return salesPrice;
            }
            set
            {
                salesPrice = value;
                FirePropertyChanges("SalesPrice");
            }
        }

        public decimal WSPrice
        {
            get
            {
                return wsPrice;
            }
            set
            {
                wsPrice = value;
                FirePropertyChanges("WSPrice");
            }
        }

        /// <summary>
        /// Setting it recomputes Gross as Qty times BasicCost, which starts the same chain as any
        /// Gross change. For example, Qty 10 at BasicCost 100 gives Gross 1000.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;
                FirePropertyChanges("FreeQty");
            }
        }

        /// <summary>
        /// The assessable value, stored rounded to 2 places by CalculationOfAssVal. Setting it
        /// reloads the tax rates and recomputes every tax amount, Net, Diff and CPPerQty.
        /// </summary>
        public decimal CPValue
        {
            get
            {
                return cpValue;
            }
            set
            {
                cpValue = value;
                FirePropertyChanges("CPValue");
            }
        }

        public decimal Disc1Percentage
        {
            get
            {
                return disc1Percentage;
            }
            set
            {
                disc1Percentage = value;
                FirePropertyChanges("Disc1Percentage");
            }
        }

        public decimal Disc2Percentage
        {
            get
            {
                return disc2Percentage;
            }
            set
            {
                disc2Percentage = value;
                FirePropertyChanges("Disc2Percentage");
            }
        }

        public decimal CDPercentage
        {
            get
            {
                return cdPercentage;
            }
            set
            {
                cdPercentage = value;
                FirePropertyChanges("CDPercentage");
            }
        }

        public decimal CashDisc
        {
            get
            {
                return cashDisc;
            }
            set
            {
                cashDisc = value;
                FirePropertyChanges("CashDisc");
            }
        }

        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanges("VATRate");
            }
        }

        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public decimal SKUQOH
        {
            get
            {
                return skuQOH;
            }
            set
            {
                skuQOH = value;
                FirePropertyChanges("SKUQOH");
            }
        }

        public decimal PLUQty
        {
            get
            {
                return pluQty;
            }
            set
            {
                pluQty = value;
                FirePropertyChanges("PLUQty");
            }
        }
      

        public CommonMstData Month
        {
            get
            {
                return month;
            }

            set
            {
                month = value;
                FirePropertyChanges("Month");
            }
        }

        public CommonMstData Year
        {
            get
            {
                return year;
            }

            set
            {
                year = value;
                FirePropertyChanges("Year");
            }
        }

        public decimal AvailQty
        {
            get
            {
                return availQty;
            }

            set
            {
                availQty = value;
                FirePropertyChanges("AvailQty");
            }
        }

        public decimal STRate
        {
            get
            {
                return stRate;
            }

            set
            {
                stRate = value;
                FirePropertyChanges("STRate");
            }
        }

        public decimal ST
        {
            get
            {
                return st;
            }

            set
            {
                st = value;

                FirePropertyChanges("ST");
            }
        }

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanges passes and
        /// raising works even with no subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Keeps the view model for its header data and creates the helper used for tax lookups.
        /// Nothing is calculated here, so fields keep their initial zero and empty values until
        /// set.
        /// </summary>
        public SMPurchaseVouchersBarcodePropertiesData(SMPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged, applies the Product null check, then runs at most one branch of
        /// the chain chosen by the property name. A branch that assigns another property re-enters
        /// this method for that name before carrying on. Null or empty names are ignored entirely.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told before dependent values are recomputed. A listener
                    // reading Gross during a Qty notification therefore still sees the old gross.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // A null Product is replaced only after listeners were told, so they may
                    // briefly see null. The replacement raises its own notification.
                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }

                    if (propertyName == "BasicCost")
                    {
                        // Cost price is basic cost less the cash-discount percentage: BasicCost
                        // 100 with CDPercentage 2 gives 98.
                        CostPrice = basicCost - (basicCost * CDPercentage / 100);
                        // Assigning Gross re-enters this method, which recomputes CashDisc and the
                        // assessable value before SetSalesRateBasedOnBasicCost runs.
                        Gross = qty * basicCost;

                        SetSalesRateBasedOnBasicCost();
                    }
                    else if (propertyName == "Gross")
                    {
                        // Gross 1000 at 2 percent gives CashDisc 20. This assignment runs the
                        // CashDisc branch, which back-derives the percentage (100 * 20 / 1000 =
                        // 2), refreshes CostPrice and computes the assessable value once.
                        // CalculationOfAssVal below then computes it again.
                        CashDisc = gross * CDPercentage / 100;
                        CalculationOfAssVal();
                    }
                    else if (propertyName == "Qty")
                    {
                        Gross = qty * basicCost;
                    }
                    else if (propertyName == "CDPercentage")
                    {
                        // The flag keeps CDPercentage and CashDisc from re-triggering each other.
                        // Here the CashDisc assignment finds the flag set and skips its own
                        // branch, and the flag is cleared once both values and the assessable
                        // value are updated.
                        if (!hitCashDisc)
                        {
                            hitCashDisc = true;

                            CostPrice = basicCost - (basicCost * CDPercentage / 100);
                            CashDisc = gross * CDPercentage / 100;
                            CalculationOfAssVal();

                            hitCashDisc = false;
                        }
                    }
                    else if (propertyName == "CashDisc")
                    {
                        if (!hitCashDisc)
                        {
                            hitCashDisc = true;
                            // With Gross at 0 the existing percentage is kept instead of dividing
                            // by zero. Otherwise CashDisc 50 on Gross 2000 gives 2.5, and that
                            // assignment skips the CDPercentage branch because the flag is set.
                            if (gross > 0)
                                CDPercentage = 100 * cashDisc / gross;
                            CostPrice = basicCost - (basicCost * CDPercentage / 100);

                            CalculationOfAssVal();

                            hitCashDisc = false;
                        }
                    }
                    else if (propertyName == "VATRate")
                    {
                        // Each rate branch turns its rate into an amount on CPValue, so CPValue
                        // 1000 at VATRate 5 gives VAT 50. It then rebuilds Net and CPPerQty from
                        // the amounts currently held.
                        VAT = cpValue * vatRate / 100;
                        Net = cpValue + vat + cst + st;

                        if (qty > 0)
                            CPPerQty = net / qty;
                        else
                            CPPerQty = decimal.Zero;
                    }
                    else if (propertyName == "CSTRate")
                    {
                        CST = cpValue * cstRate / 100;
                        Net = cpValue + vat + cst + st;

                        if (qty > 0)
                            CPPerQty = net / qty;
                        else
                            CPPerQty = decimal.Zero;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        ST = cpValue * stRate / 100;
                        Net = cpValue + vat + cst + st;

                        if (qty > 0)
                            CPPerQty = net / qty;
                        else
                            CPPerQty = decimal.Zero;
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        // Computed like the other amounts, but this is the only rate branch whose
                        // Net includes Cess.
                        Cess = cpValue * cessRate / 100;                        
                        Net = cpValue + vat + cst + st + cess;
                        if (qty > 0)
                            CPPerQty = net / qty;
                        else
                            CPPerQty = decimal.Zero;
                    }
                    else if (propertyName == "CPValue")
                    {
                        // Rates are refreshed first, and each rate set inside SetTaxRates fires
                        // its own branch. The amounts are then computed again here from the final
                        // rates, so Net reflects all four together.
                        SetTaxRates();

                        VAT = cpValue * vatRate / 100;
                        CST = cpValue * cstRate / 100;
                        ST = cpValue * stRate / 100;
                        Cess = cpValue * cessRate / 100;
                        Net = cpValue + vat + cst + st + cess;

                        // In inclusive mode the assessable value was backed out of gross, and Net
                        // is rounded to a whole number with Math.Round's default banker's
                        // rounding. Example: Gross 1180, no discounts, VATRate 9 and STRate 9 give
                        // CPValue 1000, VAT 90, ST 90 and Net 1180.
                        if (_viewModel._headerData.Inclusive)
                        {
                            decimal DiffVal = gross - disc1 - disc2 - cashDisc - (cpValue + st + vat + cst + cess);
                            Diff = Math.Round((cpValue + DiffVal), 2);
                            Net = Math.Round(cpValue + vat + cst + st + cess);
                        }

                        if (qty > 0)
                            CPPerQty = net / qty;
                        else
                            CPPerQty = decimal.Zero;
                    }
                    else if (propertyName.Equals("SKUCode"))
                    {
                        // A non-empty SKUCode, ShortDesc or LongDesc empties the other two.
                        // Clearing a field re-enters this method, but the empty value makes that
                        // nested branch do nothing.
                        if (!String.IsNullOrEmpty(SKUCode))
                        {
                            if (!String.IsNullOrEmpty(ShortDesc))
                            {
                                ShortDesc = string.Empty;
                            }
                            if (!String.IsNullOrEmpty(LongDesc))
                            {
                                LongDesc = string.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("ShortDesc"))
                    {
                        if (!String.IsNullOrEmpty(ShortDesc))
                        {
                            if (!String.IsNullOrEmpty(LongDesc))
                            {
                                LongDesc = string.Empty;
                            }
                            if (!String.IsNullOrEmpty(SKUCode))
                            {
                                SKUCode = string.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("LongDesc"))
                    {
                        if (!String.IsNullOrEmpty(LongDesc))
                        {
                            if (!String.IsNullOrEmpty(SKUCode))
                            {
                                SKUCode = string.Empty;
                            }
                            if (!String.IsNullOrEmpty(ShortDesc))
                            {
                                ShortDesc = string.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("Month"))
                    {
                        // Replacing null re-enters this method for Month, which runs
                        // SetExpiryDateByMonthAndYear before the call below runs it again. The
                        // Year branch works the same way.
                        if (Month == null)
                        {
                            Month = new CommonMstData();
                        }
                        SetExpiryDateByMonthAndYear();
                    }
                    else if (propertyName.Equals("Year"))
                    {
                        if (Year == null)
                        {
                            Year = new CommonMstData();
                        }
                        SetExpiryDateByMonthAndYear();
                    }
                    else if (propertyName == "CShortDesc")
                    {
                        if (CShortDesc == null)
                            CShortDesc = new CommonMstData();
                    }
                    else if (propertyName == "MarginPercentage")
                    {
                        SetSalesRateBasedOnBasicCost();
                    }
                }
            }
        }

        /// <summary>
        /// Prices SalesPrice as basic cost plus the margin percentage, rounded to a whole number
        /// with halves away from zero. BasicCost 85 at 12.5 percent gives 95.625, stored as 96.
        /// Margins at or below 0.01, negative ones included, leave SalesPrice untouched.
        /// </summary>
        private void SetSalesRateBasedOnBasicCost()
        {
            // Set SalesPrice against Basic Cost
            string tempMarginPer = "0.01";
            decimal lowestMarginPer = Convert.ToDecimal(tempMarginPer);
            if (marginPercentage > lowestMarginPer)
            {
                SalesPrice = decimal.Round(basicCost + ((basicCost * MarginPercentage) / 100), 0, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Sets ExpiryDate to the last day of the chosen month, using Month.Id as the month number
        /// and Year.Id as the year.
        /// </summary>
        public void SetExpiryDateByMonthAndYear()
        {
            if (Month.Id > 0 && Year.Id > 0)
            {
                Int32 nbrofdays = 0;
                string dateStr = string.Empty;

                Int32 year = Convert.ToInt32(Year.Id);
                Int32 month = Convert.ToInt32(Month.Id);

                // DaysInMonth throws ArgumentOutOfRangeException for a month id above 12 or a year
                // outside 1 to 9999, so both ids must be real month and year numbers.
                nbrofdays = System.DateTime.DaysInMonth(year, month);
                // The date is built from the year, month and day numbers, so the current culture
                // does not matter. Example: month 2 in a leap year gives day 29.
                dateStr = nbrofdays.ToString() + "-" + month.ToString() + "-" + year.ToString();

                ExpiryDate = new DateTime(year, month, nbrofdays);
            }
            else
                ExpiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        }

        /// <summary>
        /// Returns the value taxes are charged on. Inclusive: discounted gross with tax taken out,
        /// e.g. 1180 * 100 / (100 + 9 + 9) = 1000. Exclusive: gross less Disc1, Disc2 and CashDisc.
        /// It uses the rates held at call time, because the CPValue branch reloads rates only after
        /// this value is stored.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return ((gross - disc1 - disc2 - cashDisc) * 100) / (100 + vatRate + cstRate + stRate + cessRate);
            }
            else
                return gross - disc1 - disc2 - cashDisc;
        }

        /// <summary>
        /// Looks up tax rows by Product.Id first. When none are found and the session option
        /// CalculateProductGroupWiseTaxes is set, it tries Product.ParentId. With no positive tax
        /// class on the header, or no rows found, all four rates become 0, and each assignment
        /// fires its own branch on the current CPValue.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime hdrDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    this.SetProductTaxes(hdrDate, taxClass, taxesDataSource);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);

                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            this.SetProductTaxes(hdrDate, taxClass, taxesDataSource);
                        }
                        else
                        {
                            this.VATRate = 0;
                            this.CSTRate = 0;
                            this.STRate = 0;
                            this.CessRate = 0;
                        }
                    }
                    else
                    {
                        this.VATRate = 0;
                        this.CSTRate = 0;
                        this.STRate = 0;
                        this.CessRate = 0;
                    }
                }
            }
            else
            {
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.CessRate = 0;
            }
        }

        /// <summary>
        /// Takes the latest tax row effective on or before the header date for the header's tax
        /// class and looks its rate id up in the session list. When IsGSTTaxTypeId is true, VAT and
        /// ST rates come from GSTHelper. When IsIGSTTaxType is true, only the CST rate does. Both
        /// take cess from EdCessRate, and any other type copies VAT, CST and ST with cess at 0.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Sorting descending puts the most recent effective date first, so taxList[0] is the
            // row in force. Rows dated after the voucher, or for another tax class, are dropped,
            // and ties on EffectiveFrom keep their source order.
            var x1 = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            var taxList = x1.ToList();
            
            // With no applicable row, or an empty session rate list, all four rates are zeroed but
            // taxTypeId keeps its value.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // The rate details come from the session list, matched by the id on the chosen
                // row. With no match, the VAT, CST, ST and cess rates are zeroed and taxTypeId is
                // reset.
                List<TalleTor.DataModel.TaxRatesData> taxRates = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (taxRates.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRatesData = taxRates[0];

                    taxTypeId = taxRatesData.TaxTypeId;
                    TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                    if (gstHelper.IsGSTTaxTypeId(taxRatesData))
                    {
                        decimal stTax = 0;
                        // The helper's return value becomes VATRate and its out value becomes
                        // STRate. CPValue and Qty are passed as they stand before this method
                        // changes any rate.
                        this.VATRate = gstHelper.SetProductGSTTaxes(taxRatesData, this.cpValue, this.qty, out stTax);
                        this.STRate = stTax;
                        this.CSTRate = 0;
                        this.CessRate = taxRatesData.EdCessRate;
                    }
                    else if (gstHelper.IsIGSTTaxType(taxRatesData))
                    {
                        this.CSTRate = gstHelper.SetProductIGSTTaxes(taxRatesData, this.cpValue, this.qty);
                        this.VATRate = 0;
                        this.STRate = 0;
                        this.CessRate = taxRatesData.EdCessRate;
                    }
                    else
                    {
                        this.VATRate = taxRatesData.VATRate;
                        this.CSTRate = taxRatesData.CSTRate;
                        this.STRate = taxRatesData.STRate;
                        this.CessRate = 0;
                    }
                }
                else
                {
                    this.VATRate = 0;
                    this.CSTRate = 0;
                    this.STRate = 0;
                    this.CessRate = 0;
                    taxTypeId = 0;
                }
            }
            else
            {
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.CessRate = 0;
            }
        }

        /// <summary>
        /// Set while the CDPercentage or CashDisc branch runs, so the mirror assignment inside it
        /// does not start the other branch.
        /// </summary>
        bool hitCashDisc = false;
        /// <summary>
        /// Stores the assessable value rounded to 2 places with banker's rounding, and the CPValue
        /// assignment then reloads taxes and recomputes Net, Diff and CPPerQty. Called from the
        /// Gross, CDPercentage and CashDisc branches.
        /// </summary>
        public void CalculationOfAssVal()
        {
            decimal assValue = GetAssessableValue();
            CPValue = Math.Round(assValue, 2);
        }
    }
}

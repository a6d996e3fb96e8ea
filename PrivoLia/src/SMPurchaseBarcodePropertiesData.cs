/*
 * Holds one barcode line of a purchase entry for data binding and keeps its amounts consistent as
 * fields change. Every property setter stores its value and calls FirePropertyChanges, which
 * raises PropertyChanged and then recomputes dependent fields by setting other properties, so one
 * edit can cascade: BasicCost or Qty gives Gross, Gross gives CashDisc and the assessable value
 * CPValue, and CPValue reloads tax rates and gives the tax amounts and Net. The owning view
 * model's header data (Inclusive flag, Date, TaxClass) is read during this cascade. All of this
 * recalculation runs only while something is subscribed to PropertyChanged. Month and Year drive
 * ExpiryDate, and SKUCode, ShortDesc and LongDesc clear one another.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class SMPurchaseBarcodePropertiesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Source of _headerData, whose Inclusive, Date and TaxClass are read whenever Gross,
        /// CashDisc, CDPercentage or CPValue change, so it must be set before those properties are
        /// touched with a subscriber attached.
        /// </summary>
        private SMPurchaseViewModel _viewModel;

        /// <summary>
        /// Used by SetTaxRates to load tax rows for the product or its parent group.
        /// </summary>
        private MasterPropertiesHelper _mph;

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
        /// Same value SetExpiryDateByMonthAndYear falls back to when month or year has no positive
        /// Id.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");

        private decimal disc1 = 0;

        private decimal disc2 = 0;

        private decimal gross = 0;

        private decimal net = 0;

        private CommonMstData product = new CommonMstData();

        private CommonMstData unit = new CommonMstData();

        private int isSerialNoProduct = 0;

        private bool btnNewClicked = false;

        private string skuCode = string.Empty;

        private string shortDesc = string.Empty;

        private string longDesc = string.Empty;

        private CommonMstData month = new CommonMstData();

        private CommonMstData year = new CommonMstData();

        private CommonMstData cShortDesc = new CommonMstData();

        private decimal stRate = 0;

        private decimal st = 0;

        private decimal cessRate = 0;

        private decimal cess = 0;

        /// <summary>
        /// Written by SetProductTaxes from the matched tax-rate entry; it is reset to 0 only when
        /// no session rate matches the product's tax row.
        /// </summary>
        public int taxTypeId = 0;

        private string hSN = string.Empty;

        /// <summary>
        /// Set only in the CPValue branch when the header is tax-inclusive.
        /// </summary>
        private decimal diff = 0;

        /// <summary>
        /// Re-entry guard shared by the CDPercentage and CashDisc branches, which set each other;
        /// while it is true, the other branch does nothing.
        /// </summary>
        private bool hitCashDisc = false;

        public decimal Diff
        {
            get { return diff; }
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

        public CommonMstData CShortDesc
        {
            get { return cShortDesc; }
            set
            {
                cShortDesc = value;
                FirePropertyChanges("CShortDesc");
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
        /// <summary>
        /// Setting this to null is undone by FirePropertyChanges, which puts a new CommonMstData in
        /// its place, so Product.Id and Product.ParentId can be read in SetTaxRates.
        /// </summary>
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

        /// <summary>
        /// Setting this recomputes CashDisc from CDPercentage and then the assessable value.
        /// </summary>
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
        /// Read-only and raises no change notification of its own, so a binding to it is not told
        /// when ExpiryDate changes.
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
        /// Setting this recomputes Gross as Qty times BasicCost, which starts the rest of the
        /// cascade.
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
        /// Assessable value, normally written only by CalculationOfAssVal; setting it reloads tax
        /// rates and recomputes every tax amount and Net.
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
        /// The helper is created per instance; the view model is kept for its header data.
        /// </summary>
        public SMPurchaseBarcodePropertiesData(SMPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;

            _mph = new MasterPropertiesHelper();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the notification first and only then recalculates; each property set inside a
        /// branch calls back into this method, so branches nest. Setters do not compare old and new
        /// values, so setting an equal value still fires and recalculates.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // Assigning the replacement re-enters this method with Product now non-null, which
                // ends the recursion.
                if (propertyName == "Product")
                {
                    if (Product == null)
                    {
                        Product = new CommonMstData();
                    }
                }

                // CostPrice is the basic cost less the cash-discount percentage, e.g. BasicCost
                // 200 with CDPercentage 5 gives 190. Setting Gross then runs the Gross branch
                // below.
                if (propertyName == "BasicCost")
                {
                    CostPrice = basicCost - ((basicCost * cdPercentage) / 100);
                    Gross = qty * basicCost;
                }
                else if (propertyName == "Gross")
                {
                    // Setting CashDisc enters the CashDisc branch, which derives CDPercentage back
                    // from it (same value while gross is positive) and already recalculates the
                    // assessable value; the call here repeats it. Example: Gross 1000 at 5% gives
                    // CashDisc 50.
                    CashDisc = ((gross * cdPercentage) / 100);
                    CalculationOfAssVal();
                }
                else if (propertyName == "Qty")
                {
                    Gross = qty * basicCost;
                }
                else if (propertyName == "Disc1Percentage" || propertyName == "Disc2Percentage")
                {

                }
                else if (propertyName == "CDPercentage")
                {
                    // Without the guard, setting CashDisc here would run the CashDisc branch,
                    // which sets CDPercentage again and loops back here.
                    if (!hitCashDisc)
                    {
                        hitCashDisc = true;
                        CostPrice = basicCost - ((basicCost * cdPercentage) / 100);
                        CashDisc = ((gross * cdPercentage) / 100);
                        CalculationOfAssVal();
                        hitCashDisc = false;
                    }
                }
                else if (propertyName == "CashDisc")
                {
                    if (!hitCashDisc)
                    {
                        hitCashDisc = true;
                        // With zero Gross the percentage is left as it was. Example: CashDisc 40
                        // on Gross 800 gives CDPercentage 5.
                        if (gross > 0) CDPercentage = (100 * cashDisc) / gross;
                        CostPrice = basicCost - ((basicCost * cdPercentage) / 100);
                        CalculationOfAssVal();
                        hitCashDisc = false;
                    }
                }
                else if (propertyName == "VATRate")
                {
                    // SetTaxRates in the CPValue branch sets these rates, so this branch and the
                    // three after it also run during that path; the CPValue branch then recomputes
                    // all tax amounts and Net itself, overwriting the Net written here.
                    VAT = ((cpValue * vatRate) / 100);
                    Net = (cpValue + vat + cst);
                }
                else if (propertyName == "CSTRate")
                {
                    CST = ((cpValue * cstRate) / 100);
                    Net = (cpValue + vat + cst);
                }
                else if (propertyName == "STRate")
                {
                    ST = ((cpValue * stRate) / 100);
                    Net = (cpValue + vat + cst + st);
                }
                else if (propertyName == "CessRate")
                {
                    Cess = ((cpValue * cessRate) / 100);
                    Net = (cpValue + vat + cst + Cess);
                }
                else if (propertyName == "CPValue")
                {
                    // Rates are reloaded first so the amounts below use the rates for the current
                    // product, tax class and header date. Example, exclusive: CPValue 950 with
                    // VATRate 5 and other rates 0 gives VAT 47.5 and Net 997.5.
                    SetTaxRates();

                    VAT = ((cpValue * vatRate) / 100);
                    CST = ((cpValue * cstRate) / 100);
                    ST = ((cpValue * stRate) / 100);
                    Cess = ((cpValue * cessRate) / 100);
                    Net = (cpValue + st + vat + cst + Cess);

                    // For tax-inclusive entry, Diff works out to gross less discounts less all tax
                    // amounts, and Net is rounded to a whole unit with Math.Round's default
                    // to-even rounding. Example: Gross 1050, no discounts, VAT 5% gives CPValue
                    // 1000, VAT 50, Diff 1000 and Net 1050.
                    if (_viewModel._headerData.Inclusive)
                    {
                        var before = gross - disc1 - disc2 - cashDisc - (cpValue + st + vat + cst + cess);

                        Diff = Math.Round((cpValue + before), 2);

                        Net = Math.Round((cpValue + vat + cst + st + cess));
                    }
                }
                else if (propertyName.Equals("SKUCode"))
                {
                    // The three lookup fields are kept so that at most one holds text; clearing
                    // another field re-enters this method with an empty value, which does nothing
                    // further.
                    if (!string.IsNullOrEmpty(SKUCode))
                    {
                        if (!string.IsNullOrEmpty(ShortDesc))
                        {
                            ShortDesc = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(LongDesc))
                        {
                            LongDesc = string.Empty;
                        }
                    }
                }
                else if (propertyName.Equals("ShortDesc"))
                {
                    if (!string.IsNullOrEmpty(ShortDesc))
                    {
                        if (!string.IsNullOrEmpty(LongDesc))
                        {
                            LongDesc = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(SKUCode))
                        {
                            SKUCode = string.Empty;
                        }
                    }
                }
                else if (propertyName.Equals("LongDesc"))
                {
                    if (!string.IsNullOrEmpty(LongDesc))
                    {
                        if (!string.IsNullOrEmpty(SKUCode))
                        {
                            SKUCode = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(ShortDesc))
                        {
                            ShortDesc = string.Empty;
                        }
                    }
                }
                else if (propertyName.Equals("Month"))
                {
                    // Assigning the replacement re-enters this branch, so the expiry date is
                    // recalculated once from the nested call and once here.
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
            }
        }


        /// <summary>
        /// Month.Id is taken as the month number and Year.Id as the year; Month and Year must not
        /// be null here, and a month outside 1 to 12 or an invalid year makes DateTime.DaysInMonth
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public void SetExpiryDateByMonthAndYear()
        {
            if (Month.Id > 0 && Year.Id > 0)
            {
                int number_Of_Days_In_Month = 0;

                string fullExpDate = string.Empty;

                int expYear = Convert.ToInt32(Year.Id);

                int expMonth = Convert.ToInt32(Month.Id);

                number_Of_Days_In_Month = DateTime.DaysInMonth(expYear, expMonth);

                // The expiry is the last day of the chosen month. The date is built from its
                // year, month and day numbers, so it does not depend on the current culture.
                // Example: month 2 in a leap year gives day 29.
                fullExpDate = number_Of_Days_In_Month + "-" + expMonth + "-" + expYear;

                ExpiryDate = new DateTime(expYear, expMonth, number_Of_Days_In_Month);
            }
            else
                ExpiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        }

        /// <summary>
        /// Chooses the tax rates for Product under the header's tax class and date. Rows are looked
        /// up by Product.Id; when none exist and the group-wise option is on, Product.ParentId is
        /// tried. Every path that finds nothing sets VATRate, CSTRate and CessRate to 0, and each
        /// of those setters recomputes its amount from the current CPValue. STRate is not changed
        /// here.
        /// </summary>
        public void SetTaxRates()
        {

            DateTime headerDate = _viewModel._headerData.Date;

            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            // A tax class Id of zero or less means no class is chosen, so all three rates are
            // cleared.
            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesDataSource);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);

                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource);
                        }
                        else
                        {
                            VATRate = 0;
                            CSTRate = 0;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        CessRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Takes the rows for the header's tax class that are already effective on the header date,
        /// newest first, so taxList[0] is the latest applicable row. Example: rows effective on two
        /// earlier dates, the later one wins; a row effective after the header date is ignored.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var orderedTaxesDataSource = from itd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                         where itd.EffectiveFrom <= headerDate &&
                                     itd.TaxClass.Id.Equals(taxClass.Id)
                                         select itd;

            List<ItemTaxesData> taxList = orderedTaxesDataSource.ToList();

            if (taxList != null && taxList.Count > 0)
            {
                // The row only names a rate entry; its rates come from the session's rate list,
                // matched by Id, first match used.
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    var salesTaxes = from st in LoginUserSession._taxRatesDataList
                                     where st.BaseData.Id.Equals(taxList[0].TaxRates.Id)
                                     select st;

                    List<TalleTor.DataModel.TaxRatesData> salesTaxList = salesTaxes.ToList();

                    if (salesTaxList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData salesTaxesData = salesTaxList[0];

                        taxTypeId = salesTaxesData.TaxTypeId;

                        TalleTor.Helpers.GSTHelper _gh = new TalleTor.Helpers.GSTHelper();

                        // GST: the helper's return value, computed from CPValue and Qty, goes into
                        // VATRate and CST is cleared. IGST: the helper's value goes into CSTRate
                        // and VAT is cleared. Both take the cess rate from EdCessRate; any other
                        // type uses the entry's VAT and CST rates with no cess.
                        if (_gh.IsGSTTaxTypeId(salesTaxesData))
                        {
                            decimal cessTaxRate = 0;
                            VATRate = _gh.SetProductGSTTaxes(salesTaxesData, cpValue, qty, out cessTaxRate);
                            CSTRate = 0;
                            CessRate = salesTaxesData.EdCessRate;
                        }
                        else if (_gh.IsIGSTTaxType(salesTaxesData))
                        {
                            CSTRate = _gh.SetProductIGSTTaxes(salesTaxesData, cpValue, qty);
                            VATRate = 0;
                            CessRate = salesTaxesData.EdCessRate;
                        }
                        else
                        {
                            VATRate = salesTaxesData.VATRate;
                            CSTRate = salesTaxesData.CSTRate;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        CessRate = 0;
                        taxTypeId = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    CessRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Exclusive entry: gross less the two discounts and the cash discount. Inclusive entry:
        /// that amount has the tax taken out by scaling with 100 over 100 plus the sum of all four
        /// rates, e.g. 1050 with rates totalling 5 gives 1000. The rates used are those held at
        /// this moment, because SetTaxRates runs only afterwards, from the CPValue branch.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (((gross - disc1 - disc2 - cashDisc) * 100) / (100 + vatRate + cstRate + stRate + cessRate));
            }
            else
                return gross - disc1 - disc2 - cashDisc;
        }
        /// <summary>
        /// Rounds the assessable value to two decimals (Math.Round's default to-even rounding)
        /// before storing it. Setting CPValue then reloads the tax rates and recomputes the tax
        /// amounts and Net.
        /// </summary>
        public void CalculationOfAssVal()
        {
            decimal assVal = this.GetAssessableValue();
            this.CPValue = Math.Round(assVal, 2);
        }
    }
}

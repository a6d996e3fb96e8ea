/*
 * Holds one line of a sales exchange as a bindable row: the product and its lookup attributes, the
 * unit and conversion factor, quantities, rate, discount, taxes and net totals. Each property
 * setter stores its value and calls FirePropertyChanged. That method raises PropertyChanged and
 * then recomputes the values that depend on the named property by assigning them through their own
 * setters, so one edit can set off a chain of updates. For example, setting ConversionQty updates
 * Qty, then Gross and Disc, then GrossMinusDisc and CalcAssVal, then the tax amounts, AssVal, Net
 * and FinalNet. The calculations read the private fields directly, so the order of assignments
 * inside each branch decides which values are already current.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPMedicinesSalesExchangeBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Used only by the Unit branch, to look up the product's base unit and alternative units
        /// when choosing CF.
        /// </summary>
        MasterPropertiesHelper _mph = null;
        /// <summary>
        /// Starts with an empty handler, so the event is non-null unless a subscriber assigns null,
        /// and raising it needs no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public HSPMedicinesSalesExchangeBodyData()
        {
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged first, then runs the recalculation tied to the property name.
        /// Names with no branch, such as Gross, CF, GMD or IssuedQty, only raise the event. Each
        /// assignment inside a branch goes through a setter that calls this method again, so the
        /// recursion runs until it reaches names with no branch. Setters never compare old and new
        /// values, so assigning the same value still re-runs the whole chain.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are notified before the dependent values are updated, so while
                    // this notification runs they see the new value beside the old dependents.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Product")
                    {
                        // Setting any CommonMstData property to null is undone by an empty
                        // instance. Subscribers get one event for the null and a second one for
                        // the replacement. The second call sees a non-null value and stops there.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Executive))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Color))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Size))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Unit))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // Both lookups are keyed on Product.Id. So Product should be set before
                        // Unit, or CF is chosen against the wrong item.
                        MstBaseUnitData bsuData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        List<ItemAlternativeUnitsData> altlist = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        // The base unit gives CF 1. Otherwise CF becomes the conversion factor of
                        // the first alternative unit with the same Id. If neither matches, CF
                        // keeps its previous value.
                        if (bsuData.BaseUnit.Id == Unit.Id)
                        {
                            this.CF = 1;
                        }
                        else
                        {
                            foreach (ItemAlternativeUnitsData d in altlist)
                            {
                                if (d.AlternativeUnit.Id == Unit.Id)
                                {
                                    this.CF = d.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    else if (propertyName == nameof(Brand))
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Category))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }

                    }
                    else if (propertyName == nameof(SubCategory))
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Type))
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(SubType))
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Style))
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Variant))
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals(nameof(ConversionQty)))
                    {
                        // The entered quantity may not exceed what is still open. With IssuedQty
                        // 10 and ReturnedQty 3, entering 8 resets ConversionQty to 0. That nested
                        // set runs this branch again with 0, which passes the check.
                        if (ConversionQty > (IssuedQty - ReturnedQty))
                        {
                            ConversionQty = 0;
                        }
                        // Qty is the entered quantity times the conversion factor: CF 10 and
                        // ConversionQty 4 give Qty 40. Setting Qty re-prices the line through the
                        // Qty branch.
                        Qty = CF * ConversionQty;
                        // ConversionRate is the price per entered unit. Setting it runs the
                        // ConversionRate branch, which writes Rate back as ConversionRate / CF and
                        // re-runs the Gross and Disc step.
                        ConversionRate = this.CF * this.Rate;
                        // Re-applies the bill-level percentage to the Net produced by the steps
                        // above. Net 200 with BillDiscAfterNetPerQty 5 gives BillDiscAfterNet 10.
                        BillDiscAfterNet = net * BillDiscAfterNetPerQty / 100;
                    }
                    else if (propertyName.Equals(nameof(Qty)) || propertyName.Equals(nameof(Rate)))
                    {
                        // Gross must be assigned before Disc, because the Disc branch reads the
                        // gross field to compute GrossMinusDisc.
                        Gross = qty * rate;
                        // Prorates the original discount over the quantity taken: OriginalDisc 30,
                        // IssuedQty 10 and ConversionQty 4 give Disc 12. With IssuedQty 0 the
                        // division is skipped and Disc is left unchanged.
                        if (this.IssuedQty > 0)
                            Disc = originalDisc * this.ConversionQty / this.IssuedQty;
                    }
                    else if (propertyName.Equals(nameof(ConversionRate)))
                    {
                        // Turns a per-converted-unit price back into a base rate: ConversionRate
                        // 50 with CF 10 gives Rate 5. When CF is 0 or less, Rate is not touched.
                        if (this.CF > 0)
                            this.Rate = this.ConversionRate / this.CF;
                    }
                    else if (propertyName.Equals(nameof(DiscRate)))
                    {
                        // A percentage discount on the current gross, rounded to 2 places: gross
                        // 250 at DiscRate 10 gives Disc 25. A zero rate clears Disc. This
                        // overwrites any discount set directly or prorated earlier.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round(gross * discRate / 100, 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals(nameof(Disc)))//Discount
                    {
                        // GrossMinusDisc must be set before CalcAssVal. The inclusive branch under
                        // CalcAssVal reads grossMinusDisc to find the rounding balance.
                        GrossMinusDisc = gross - disc;
                        decimal CalcAsval = GetAssessableValue();
                        this.CalcAssVal = Math.Round(CalcAsval, 2);
                    }
                    else if (propertyName.Equals(nameof(VATRate)))
                    {
                        // Any tax rate change recomputes the assessable value. Because setters
                        // always fire, this re-runs the tax amounts even when the rounded value is
                        // unchanged.
                        decimal CalcAsval = GetAssessableValue();
                        this.CalcAssVal = Math.Round(CalcAsval, 2);
                    }
                    else if (propertyName.Equals(nameof(CSTRate)))
                    {
                        decimal CalcAsval = GetAssessableValue();
                        this.CalcAssVal = Math.Round(CalcAsval, 2);
                    }
                    else if (propertyName.Equals(nameof(STRate)))
                    {
                        decimal CalcAsval = GetAssessableValue();
                        this.CalcAssVal = Math.Round(CalcAsval, 2);
                    }
                    else if (propertyName.Equals(nameof(EdCessRate)))
                    {
                        decimal CalcAsval = GetAssessableValue();
                        this.CalcAssVal = Math.Round(CalcAsval, 2);
                    }
                    else if (propertyName.Equals(nameof(SHEdCessRate)))
                    {
                        decimal CalcAsval = GetAssessableValue();
                        this.CalcAssVal = Math.Round(CalcAsval, 2);
                    }
                    else if (propertyName.Equals(nameof(CessRate)))
                    {
                        decimal CalcAsval = GetAssessableValue();
                        this.CalcAssVal = Math.Round(CalcAsval, 2);
                    }
                    else if (propertyName.Equals(nameof(CalcAssVal)))
                    {
                        // The tax amounts use the unrounded assessable value from
                        // GetAssessableValue, not the rounded CalcAssVal that triggered this
                        // branch.
                        decimal CalcAsval = GetAssessableValue();
                        this.VAT = Math.Round(CalcAsval * vatRate / 100, 2);
                        this.CST = Math.Round(CalcAsval * cstRate / 100, 2);
                        this.ST = Math.Round(CalcAsval * stRate / 100, 2);
                        // EdCess and SHEdCess are percentages of the ST amount, not of the
                        // assessable value. So ST must be assigned just above them.
                        this.EdCess = Math.Round(((st * edCessRate / 100)), 2);
                        this.SHEdCess = Math.Round(((st * shEdCessRate / 100)), 2);
                        this.Cess = Math.Round(CalcAsval * cessRate / 100, 2);
                        // Inclusive is compared with 1 only; any other value takes the exclusive
                        // path.
                        if (this.Inclusive == 1)
                        {
                            // In inclusive mode the taxes are already inside grossMinusDisc. bal
                            // is the rounding remainder, and adding it to AssVal makes AssVal plus
                            // all taxes equal GrossMinusDisc. For example, with 112 at VAT 12 and
                            // no other taxes, the assessable value is 100, VAT is 12, bal is 0 and
                            // Net is 112.
                            decimal bal = grossMinusDisc - (CalcAsval + st + edCess + shEdCess + vat + cst + cess);
                            this.AssVal = Math.Round(CalcAsval + bal, 2);
                            this.Net = Math.Round(assVal + st + edCess + shEdCess + vat + cst + cess, 2);
                            FinalNet = net - billDiscAfterNet;
                        }
                        else
                        {
                            // In exclusive mode the assessable value is gross minus discount, and
                            // the taxes are added on top to form Net.
                            this.AssVal = Math.Round(CalcAsval, 2);
                            this.Net = Math.Round(CalcAsval + st + edCess + shEdCess + vat + cst + cess, 2);
                            FinalNet = net - billDiscAfterNet;
                        }
                    }
                    else if (propertyName == "BillDiscAfterNetPerQty")
                    {
                        // BillDiscAfterNetPerQty is applied as a percentage of Net. Setting
                        // BillDiscAfterNet then refreshes FinalNet through the next branch.
                        BillDiscAfterNet = net * BillDiscAfterNetPerQty / 100;
                    }
                    else if (propertyName == "BillDiscAfterNet")
                    {
                        // FinalNet is Net minus the bill-level discount. The CalcAssVal branch
                        // also sets it after Net changes.
                        FinalNet = net - billDiscAfterNet;
                    }
                    else if(propertyName.Equals(nameof(Rack)))
                    {
                        // Rack is compared with Equals on nameof, unlike the other lookup
                        // properties, but it gets the same null replacement.
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                }
            }
        }

        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        private string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode"); }
        }

        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        private decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }

        /// <summary>
        /// The factor from the chosen unit to the base unit. It is set by the Unit branch and used
        /// by the ConversionQty and ConversionRate branches. Changing CF alone recomputes nothing.
        /// </summary>
        private decimal cf = 0;
        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        private CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        private CommonMstData size = new CommonMstData();
        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        private decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        private decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        private decimal discRate = 0;
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        private decimal disc = 0;
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        private decimal gmd = 0;
        public decimal GMD
        {
            get { return gmd; }
            set { gmd = value; FirePropertyChanged("GMD"); }
        }

        private decimal assVal = 0;
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        private decimal vatRate = 0;
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }

        private decimal vat = 0;
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        private decimal cstRate = 0;
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }

        private decimal cst = 0;
        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }

        private decimal net = 0;
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        private decimal stRate = 0;
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        private decimal st = 0;
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        private decimal edCessRate = 0;
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }

        private decimal edCess = 0;
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        private decimal shEdCessRate = 0;
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }

        private decimal shEdCess = 0;
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        private decimal incRate = 0;
        public decimal IncRate
        {
            get { return incRate; }
            set { incRate = value; FirePropertyChanged("IncRate"); }
        }

        /// <summary>
        /// Plain fields with no change notification. Assigning them does not trigger any
        /// recalculation.
        /// </summary>
        public int VATAccountId = 0;
        public int CSTAccountId = 0;
        public int STAccountId = 0;
        public int EdCessAccountId = 0;
        public int SHEdCessAccountId = 0;
        private string billDate = string.Empty;
        public string BillDate
        {
            get { return billDate; }
            set { billDate = value; FirePropertyChanged("BillDate"); }
        }

        private string billNo = string.Empty;
        public string BillNo
        {
            get { return billNo; }
            set { billNo = value; FirePropertyChanged("BillNo"); }
        }

        private CommonMstData brand = new CommonMstData();
        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        private CommonMstData category = new CommonMstData();
        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        private CommonMstData subCategory = new CommonMstData();
        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        private CommonMstData type = new CommonMstData();
        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }

        private CommonMstData subType = new CommonMstData();
        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }

        private CommonMstData style = new CommonMstData();
        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }

        private CommonMstData variant = new CommonMstData();
        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }

        private decimal purchaseRate = 0;
        public decimal PurchaseRate
        {
            get { return purchaseRate; }
            set { purchaseRate = value; FirePropertyChanged("PurchaseRate"); }
        }

        private decimal margin = 0;
        public decimal Margin
        {
            get { return margin; }
            set { margin = value; FirePropertyChanged("Margin"); }
        }

        private long transId = 0;
        public long TransId
        {
            get { return transId; }
            set { transId = value; FirePropertyChanged("TransId"); }
        }

        /// <summary>
        /// The upper bound, together with ReturnedQty, for ConversionQty. It is also the divisor
        /// that prorates OriginalDisc in the Qty and Rate branch.
        /// </summary>
        private decimal issuedQty = 0;
        public decimal IssuedQty
        {
            get { return issuedQty; }
            set { issuedQty = value; FirePropertyChanged("IssuedQty"); }
        }

        private decimal returnedQty = 0;
        public decimal ReturnedQty
        {
            get { return returnedQty; }
            set { returnedQty = value; FirePropertyChanged("ReturnedQty"); }
        }

        /// <summary>
        /// A value of 1 makes Gross minus Disc tax-inclusive, so GetAssessableValue backs the taxes
        /// out of it. Changing this alone recalculates nothing until a rate, Disc or CalcAssVal is
        /// set again.
        /// </summary>
        private int inclusive = 0;
        public int Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }

        /// <summary>
        /// The discount for the full IssuedQty. The Qty and Rate branch scales it to the quantity
        /// actually taken.
        /// </summary>
        private decimal originalDisc = 0;
        public decimal OriginalDisc
        {
            get { return originalDisc; }
            set { originalDisc = value; FirePropertyChanged("OriginalDisc"); }
        }

        private int select = 0;
        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        private string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        private decimal pRate = 0;
        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }

        private decimal ratioWithVAT = 0;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); }
        }

        private decimal ratioWithoutVAT = 0;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; FirePropertyChanged("RatioWithoutVAT"); }
        }

        private decimal sRate = 0;
        public decimal SRate
        {
            get { return sRate; }
            set { sRate = value; FirePropertyChanged("SRate"); }
        }

        private long currencyId = 0;
        public long CurrencyId
        {
            get { return currencyId; }
            set { currencyId = value; FirePropertyChanged("CurrencyId"); }
        }

        private decimal exchangeRate = 0;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        /// <summary>
        /// Starts at LoginUserSession._defaultDate instead of DateTime's default value.
        /// </summary>
        DateTime expiryDate = LoginUserSession._defaultDate;
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        /// <summary>
        /// Yields the same yyyy-MM-dd text as ExpiryDateAsyyyyMMdd.
        /// </summary>
        public string ExpiryDateAsString
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }

        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        private decimal mrp = 0;
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }

        private decimal previousQty = 0;
        public decimal PreviousQty
        {
            get { return previousQty; }
            set { previousQty = value; FirePropertyChanged("PreviousQty"); }
        }

        /// <summary>
        /// Derived by the ConversionQty and BillDiscAfterNetPerQty branches. A direct assignment
        /// also updates FinalNet.
        /// </summary>
        private decimal billDiscAfterNet = 0;
        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set { billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet"); }
        }

        private decimal finalNet = 0;
        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FirePropertyChanged("FinalNet"); }
        }

        /// <summary>
        /// A percentage of Net, even though the name mentions quantity.
        /// </summary>
        private decimal billDiscAfterNetPerQty = 0;
        public decimal BillDiscAfterNetPerQty
        {
            get { return billDiscAfterNetPerQty; }
            set { billDiscAfterNetPerQty = value; FirePropertyChanged("BillDiscAfterNetPerQty"); }
        }

        private decimal marginPercentage = 0;
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanged("MarginPercentage"); }
        }

        private decimal saleDiscPercentage = 0;
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set { saleDiscPercentage = value; FirePropertyChanged("SaleDiscPercentage"); }
        }

        CommonMstData rack = new CommonMstData();
        public CommonMstData Rack
        {
            get { return rack; }
            set { rack = value; FirePropertyChanged("Rack"); }
        }

        int uPLUG = 0;
        public int UPLUG
        {
            get { return uPLUG; }
            set { uPLUG = value; FirePropertyChanged("UPLUG"); }
        }

        decimal cessRate = 0;
        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }

        decimal cess = 0;
        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        /// <summary>
        /// Public fields with no notification; calcAssVal is the backing field for CalcAssVal.
        /// </summary>
        public int taxTypeId = 0;
        decimal calcAssVal = 0;
        /// <summary>
        /// The quantity as entered in the chosen unit; Qty holds it multiplied by CF.
        /// </summary>
        decimal conversionQty = 0;
        public decimal ConversionQty
        {
            get { return conversionQty; }
            set { conversionQty = value; FirePropertyChanged("ConversionQty"); }
        }

        decimal conversionRate = 0;
        public decimal ConversionRate
        {
            get { return conversionRate; }
            set { conversionRate = value; FirePropertyChanged("ConversionRate"); }
        }

        /// <summary>
        /// Backing fields for the properties below; only grossMinusDisc is written by the
        /// recalculation code.
        /// </summary>
        decimal qtyInBase = 0;
        decimal grossMinusDisc = 0;
        decimal mrpMinusRate = 0;
        decimal mrpAmountMinusGross = 0;

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); }
        }

        /// <summary>
        /// Setting this, whether from the Disc or tax rate branches or directly, recomputes every
        /// tax amount, AssVal, Net and FinalNet.
        /// </summary>
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set { calcAssVal = value; FirePropertyChanged("CalcAssVal"); }
        }

        /// <summary>
        /// A plain auto-property; unlike the others, assigning it raises no PropertyChanged.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Returns the value before taxes, with no rounding; callers round it. If Inclusive is 1,
        /// it divides the tax-inclusive amount by the combined tax rate, where EdCess and SHEdCess
        /// count as percentages of the ST rate. With ST rate 10, EdCess rate 2, SHEdCess rate 1 and
        /// no other taxes, the divisor is 100 + 10 + 0.3, and 110.3 comes back as 100.
        /// </summary>
        private decimal GetAssessableValue()
        {
            // In inclusive mode the divisor is at least 100 when all rates are zero or more.
            // Negative rates could bring it to zero, which would throw on division.
            if (this.Inclusive == 1)
                return (this.gross - this.disc) * 100 / (100
                    + (this.stRate)
                    + (this.stRate * (this.edCessRate + this.shEdCessRate) / 100)
                    + (this.vatRate) + this.cstRate + this.cessRate);
            else
                return this.gross - this.disc;
        }
    }
}

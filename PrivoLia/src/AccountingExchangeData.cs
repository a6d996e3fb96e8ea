/*
 * Holds one bill or voucher line (product attributes, quantities, rates, discount and taxes) as a
 * bindable object that raises a change notification from its property setters. The notification
 * routine also does the arithmetic. A change to quantity, rate, discount or any tax rate assigns
 * further properties, and each of those assignments re-enters the same routine, so one edit flows
 * through Gross, Disc, CalcAssVal, the tax amounts, AssVal, Net and FinalNet. GetAssessableValue
 * computes the taxable base, either adding taxes on top or backing them out of the price depending
 * on Inclusive. Reference-data properties holding CommonMstData are given a fresh instance
 * whenever one of them is set to null.
 */
using System;
using System.ComponentModel;

using TalleTor.Constants;
using TalleTor;

namespace PrivoLia
{
    /// <summary>
    /// The constructor is empty, so a new line starts from the field initialisers below: zero
    /// amounts, empty strings and empty CommonMstData objects.
    /// </summary>
    public class AccountingExchangeData : INotifyPropertyChanged
    {
        #region Properties
        private string voucherNo = string.Empty;
        private string barcode = string.Empty;
        /// <summary>
        /// Reference-data fields start as empty CommonMstData instances rather than null, so
        /// reading their members never meets null before a value is chosen.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = 0;
        private CommonMstData unit = new CommonMstData();
        private decimal cf = 0;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();

        /// <summary>
        /// Qty and Rate feed Gross (qty * rate), which with Disc gives the base for every tax
        /// amount below.
        /// </summary>
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal gmd = 0;
        /// <summary>
        /// Written by the CalcAssVal step; in inclusive mode it also takes up rounding leftovers so
        /// that AssVal plus taxes matches GrossMinusDisc.
        /// </summary>
        private decimal assVal = 0;

        private decimal vatRate = 0;
        private decimal vat = 0;

        private decimal cstRate = 0;
        private decimal cst = 0;

        private decimal net = 0;

        /// <summary>
        /// The ST amount is itself the base for EdCess and SHEdCess, unlike VAT, CST and Cess,
        /// which are taken on the assessable value.
        /// </summary>
        private decimal stRate = 0;
        private decimal st = 0;

        private decimal edCessRate = 0;
        private decimal edCess = 0;

        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;

        private decimal incRate = 0;

        /// <summary>
        /// Public fields rather than properties, so assigning them raises no change notification
        /// and starts no recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;

        private string billDate = string.Empty;
        private string billNo = string.Empty;

        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();

        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private string styleNo = string.Empty;

        private decimal purchaseRate = 0;
        private decimal margin = 0;

        private long transId = 0;
        /// <summary>
        /// Together these cap Qty: a quantity above IssuedQty minus ReturnedQty is reset to 0.
        /// IssuedQty also prorates OriginalDisc.
        /// </summary>
        private decimal issuedQty = 0;
        private decimal returnedQty = 0;

        /// <summary>
        /// Only the value 1 switches to tax-inclusive pricing; any other value, including the
        /// default 0, adds taxes on top.
        /// </summary>
        private int inclusive = 0;
        /// <summary>
        /// The discount for the full IssuedQty; Disc is scaled from it in proportion to Qty.
        /// </summary>
        private decimal originalDisc = 0;

        private int select = 0;

        private string refBillNo = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;

        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal sRate = 0;

        private long currencyId = 0;
        private decimal exchangeRate = 0;

        private DateTime expiryDate = LoginUserSession._defaultDate;

        private decimal mrp = 0;
        private decimal previousQty = 0;

        /// <summary>
        /// BillDiscAfterNet is qty * BillDiscAfterNetPerQty and is taken off Net to give FinalNet.
        /// </summary>
        private decimal billDiscAfterNet = 0;
        private decimal finalNet = 0;
        private decimal billDiscAfterNetPerQty = 0;
        private decimal marginPercentage = 0;
        private decimal saleDiscPercentage = 0;

        private CommonMstData rack = new CommonMstData();
        private int uPLUG = 0;

        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Public field, so changes to it raise no notification.
        /// </summary>
        public int taxTypeId = 0;

        /// <summary>
        /// Rounded taxable base. Assigning it, even with an unchanged value, runs the step that
        /// recomputes every tax amount, AssVal, Net and FinalNet.
        /// </summary>
        private decimal calcAssVal = 0;

        private string customer = string.Empty;
        private string mobileNo = string.Empty;
        private decimal billValue = 0;
        private decimal qtyInBase = 0;
        /// <summary>
        /// Updated only when Disc is assigned. The inclusive branch reads it as the total that
        /// AssVal plus taxes must reach.
        /// </summary>
        private decimal grossMinusDisc = 0;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;
        /// <summary>
        /// Both dates take the clock time at construction, not midnight.
        /// </summary>
        private DateTime fromdate = DateTime.Now;
        private DateTime todate = DateTime.Now;
        #endregion

        #region Getter Setter
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }

        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }

        public decimal CalcAssVal
        {
            get
            {
                return calcAssVal;
            }
            set
            {
                calcAssVal = value;
                FirePropertyChanged("CalcAssVal");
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
                FirePropertyChanged("CessRate");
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
                FirePropertyChanged("Cess");
            }
        }
        

        public int UPLUG
        {
            get
            {
                return uPLUG;
            }
            set
            {
                uPLUG = value;
                FirePropertyChanged("UPLUG");
            }
        }

        public CommonMstData Rack
        {
            get
            {
                return rack;
            }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
            }
        }

        public decimal MarginPercentage
        {
            get
            {
                return marginPercentage;
            }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }

        public decimal SaleDiscPercentage
        {
            get
            {
                return saleDiscPercentage;
            }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged("SaleDiscPercentage");
            }
        }

        public decimal FinalNet
        {
            get
            {
                return finalNet;
            }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }

        public decimal BillDiscAfterNet
        {
            get
            {
                return billDiscAfterNet;
            }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        public decimal BillDiscAfterNetPerQty
        {
            get
            {
                return billDiscAfterNetPerQty;
            }
            set
            {
                billDiscAfterNetPerQty = value;
                FirePropertyChanged("BillDiscAfterNetPerQty");
            }
        }

        public decimal PreviousQty
        {
            get
            {
                return previousQty;
            }
            set
            {
                previousQty = value;
                FirePropertyChanged("PreviousQty");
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
                FirePropertyChanged("MRP");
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
                FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// The hyphens are literal characters in a custom format string, so they stay hyphens in
        /// every culture. The result is the same as ExpiryDateAsyyyyMMdd.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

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

        public long CurrencyId
        {
            get
            {
                return currencyId;
            }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }

        public decimal SRate
        {
            get
            {
                return sRate;
            }
            set
            {
                sRate = value;
                FirePropertyChanged("SRate");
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
                FirePropertyChanged("RatioWithoutVAT");
            }
        }

        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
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
                FirePropertyChanged("PRate");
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
                FirePropertyChanged("ConsignmentNo");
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
                FirePropertyChanged("PartNo2");
            }
        }

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        /// <summary>
        /// Stored as an int and not read by any calculation here.
        /// </summary>
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public decimal OriginalDisc
        {
            get { return originalDisc; }
            set
            {
                originalDisc = value;
                FirePropertyChanged("OriginalDisc");
            }
        }

        /// <summary>
        /// Assigning Inclusive does not recompute anything by itself; amounts change only when a
        /// quantity, rate, discount or tax rate is next assigned.
        /// </summary>
        public int Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        public decimal IssuedQty
        {
            get
            {
                return issuedQty;
            }
            set
            {
                issuedQty = value;
                FirePropertyChanged("IssuedQty");
            }
        }

        public decimal ReturnedQty
        {
            get
            {
                return returnedQty;
            }
            set
            {
                returnedQty = value;
                FirePropertyChanged("ReturnedQty");
            }
        }

        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        public CommonMstData SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        public CommonMstData Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public CommonMstData SubType
        {
            get
            {
                return subType;
            }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        public CommonMstData Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        public CommonMstData Variant
        {
            get
            {
                return variant;
            }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }


        public string StyleNo
        {
            get
            {
                return styleNo;
            }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        public decimal PurchaseRate
        {
            get
            {
                return purchaseRate;
            }
            set
            {
                purchaseRate = value;
                FirePropertyChanged("PurchaseRate");
            }
        }

        public decimal Margin
        {
            get
            {
                return margin;
            }
            set
            {
                margin = value;
                FirePropertyChanged("Margin");
            }
        }

        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }



        public string BillNo
        {
            get
            {
                return billNo;
            }
            set
            {
                billNo = value;
                FirePropertyChanged("BillNo");
            }
        }


        public string BillDate
        {
            get
            {
                return billDate;
            }
            set
            {
                billDate = value;
                FirePropertyChanged("BillDate");
            }
        }

        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        public decimal IncRate
        {
            get
            {
                return incRate;
            }
            set
            {
                incRate = value;
                FirePropertyChanged("IncRate");
            }
        }

        /// <summary>
        /// Auto-property, the only settable property that raises no notification.
        /// </summary>
        public int RNo { get; set; }

        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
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
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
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

                FirePropertyChanged("Barcode");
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

                FirePropertyChanged("Product");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;

                FirePropertyChanged("Description");
            }
        }

        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;

                FirePropertyChanged("Balance");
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

                FirePropertyChanged("Unit");
            }
        }

        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;

                FirePropertyChanged("CF");
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;

                FirePropertyChanged("Executive");
            }
        }

        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;

                FirePropertyChanged("Color");
            }
        }

        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;

                FirePropertyChanged("Size");
            }
        }

        /// <summary>
        /// Assigning here fires the Qty case, which may reset the value to 0 at once through this
        /// same setter.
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

                FirePropertyChanged("Qty");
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

                FirePropertyChanged("Rate");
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

                FirePropertyChanged("Gross");
            }
        }

        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;

                FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;

                FirePropertyChanged("Disc");
            }
        }

        public decimal GMD
        {
            get
            {
                return gmd;
            }
            set
            {
                gmd = value;

                FirePropertyChanged("GMD");
            }
        }

        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;

                FirePropertyChanged("AssVal");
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

                FirePropertyChanged("VATRate");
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

                FirePropertyChanged("VAT");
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

                FirePropertyChanged("CSTRate");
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

                FirePropertyChanged("CST");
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

                FirePropertyChanged("Net");
            }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }


        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromdate;
            }
            set
            {
                fromdate = value;
                FirePropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get
            {
                return todate;
            }
            set
            {
                todate = value;
                FirePropertyChanged("ToDate");
            }
        }

        #endregion

        /// <summary>
        /// The empty delegate initializer keeps PropertyChanged non-null, so the recalculation
        /// below runs even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged =
        delegate
        {

        };
        public AccountingExchangeData()
        { }

        /// <summary>
        /// Raises PropertyChanged and then applies the rule for that property name. Dependent
        /// values are assigned through their properties, so each one re-enters this method,
        /// notifies listeners and fires its own rule. One Qty edit therefore nests calls for Gross,
        /// possibly Disc, GrossMinusDisc, CalcAssVal, the tax amounts, AssVal, Net,
        /// BillDiscAfterNet and FinalNet.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                // A null or empty name notifies nobody and recalculates nothing.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told before dependents are recomputed, so a handler reading
                    // other properties at this point still sees their old values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Holds the unrounded taxable base from GetAssessableValue for the branches
                    // that need it.
                    decimal i = 0;

                    #region If an item is suddenly made null(ex : Unit of Measurement), because of some strange fix, bcz of this it fails.
                    // By the time this runs, the setter has already stored and announced null, so
                    // listeners see null once before the replacement instance is announced.
                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    
                    
                    
                    else if (propertyName == "Category")
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Type")
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    #endregion

                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Example: IssuedQty 10 and ReturnedQty 3 allow at most 7, so entering 8
                        // resets Qty to 0. With both at their default 0, any positive quantity is
                        // reset to 0. The check also runs on Rate changes.
                        if (qty > (issuedQty - returnedQty))
                        {
                            // The reset re-enters this method with "Qty", which runs this whole
                            // branch with qty 0 before the outer call continues with qty already
                            // 0.
                            Qty = 0;
                        }

                        // Not rounded here; Gross carries the full decimal product of qty and
                        // rate.
                        Gross = qty * rate;

                        // The guard avoids division by zero. When IssuedQty is 0, Disc keeps its
                        // value and is not recomputed from DiscRate either.
                        if (issuedQty > 0)
                            Disc = originalDisc * qty / issuedQty;

                        // Keeps the bill-level discount in step with quantity; assigning it fires
                        // the rule that refreshes FinalNet.
                        BillDiscAfterNet = qty * billDiscAfterNetPerQty;
                    }

                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Uses the current Gross, so Disc follows DiscRate only when DiscRate is
                        // assigned. Example: Gross 333 at 10% gives Disc 33.30. A later change to
                        // Qty or Rate does not reapply the percentage.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round(gross * discRate / 100, 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // Stored before the base is recomputed because the inclusive branch of the
                        // CalcAssVal rule reads grossMinusDisc.
                        GrossMinusDisc = gross - disc;

                        i = GetAssessableValue();
                        // Assigning the rounded base triggers the CalcAssVal rule, which does the
                        // actual tax work.
                        CalcAssVal = Math.Round(i , 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // A rate change alters the inclusive base through the divisor. In
                        // exclusive mode the base stays the same, but assigning CalcAssVal still
                        // recomputes the taxes at the new rate.
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i , 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i , 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i , 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i , 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i , 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i , 2);
                    }

                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Works from the unrounded base rather than the rounded CalcAssVal, so
                        // taxes are rounded once each, from full precision.
                        i = GetAssessableValue();

                        // Each tax amount is rounded to 2 places as it is stored. Example: base
                        // 900 at VATRate 5 gives VAT 45.00.
                        VAT = Math.Round(i * vatRate / 100, 2);
                        CST = Math.Round(i * cstRate / 100, 2);
                        ST = Math.Round(i * stRate / 100, 2);
                        // Taken on the rounded ST just stored, so ST must be assigned before these
                        // two lines.
                        EdCess = Math.Round((st * edCessRate / 100), 2);
                        SHEdCess = Math.Round((st * shEdCessRate / 100), 2);

                        Cess = Math.Round((i * cessRate / 100), 2);

                        // Inclusive example: GrossMinusDisc 100 at VATRate 18 gives a base of
                        // 84.7457… and VAT 15.25. remDisc is 100 − 99.9957… = 0.0042…, so AssVal
                        // rounds to 84.75 and Net to 100.00, matching the price entered.
                        if (Inclusive == 1)
                        {
                            // The leftover between the tax-inclusive amount and base plus rounded
                            // taxes is folded into AssVal, so AssVal plus taxes adds back to
                            // GrossMinusDisc.
                            decimal remDisc = grossMinusDisc - (i + st + edCess + shEdCess + vat + cst + cess);
                            AssVal = Math.Round(i + remDisc, 2);
                            Net = Math.Round(assVal + st + edCess + shEdCess + vat + cst + cess, 2);
                            // FinalNet uses the stored bill-level discount, so BillDiscAfterNet
                            // must already be current when Net changes.
                            FinalNet = net - billDiscAfterNet;
                        }
                        else
                        {
                            // Exclusive example: Gross 1000, Disc 100, VATRate 5 gives AssVal 900,
                            // VAT 45 and Net 945.
                            AssVal = Math.Round(i, 2);
                            Net = Math.Round(i + st + edCess + shEdCess + vat + cst + cess, 2);
                            FinalNet = net - billDiscAfterNet;
                        }
                    }

                    else if (propertyName == "BillDiscAfterNetPerQty")
                    {
                        // Assigning BillDiscAfterNet fires the next rule, so FinalNet follows a
                        // per-unit change too.
                        BillDiscAfterNet = qty * billDiscAfterNetPerQty;
                    }

                    else if (propertyName == "BillDiscAfterNet")
                    {
                        // No rounding here; both Net and BillDiscAfterNet are already decimals at
                        // their stored precision.
                        FinalNet = net - billDiscAfterNet;
                    }

                    else if (propertyName.Equals("Rack"))
                    {
                        // Same null guard as the reference-data properties above.
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the unrounded taxable base. Exclusive mode is simply Gross minus Disc. Inclusive
        /// mode divides that amount by 100 plus the sum of tax rates, with EdCess and SHEdCess
        /// weighted by STRate because they are charged on ST. Example: STRate 10, EdCessRate 2,
        /// SHEdCessRate 1 give a divisor of 110.3, so 1103 inclusive yields a base of 1000, with ST
        /// 100, EdCess 2 and SHEdCess 1. When every rate is 0, both modes give Gross minus Disc.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (Inclusive == 1)
                return (((gross - disc) * 100) / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate));
            else
                return gross - disc;
        }
    }
}

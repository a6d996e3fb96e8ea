/*
 * Holds one line of a voucher-style document and keeps its money columns consistent by recomputing
 * dependent values inside its own property-change handler. Setting Product fills in several
 * values: description, HSN and stock balance; the dated rate and discount; the tax rates; and the
 * attribute names. It does this using the date, price list, tax class, branch and location read
 * from the view model's header. Setting Qty, Rate, DiscRate, Disc, GrossMinusDisc or any tax rate
 * starts a chain of setters that ends in AssVal, whose handler derives the four tax amounts and
 * Net. Each setter notifies listeners first and then runs its cascade, so bound views see
 * intermediate values while the chain settles.
 */
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Every property setter stores the value and calls FirePropertyChanged even when the value is
    /// unchanged, so reassigning the same value still reruns the dependent calculations.
    /// </summary>
    public class AutoPDIBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Source of header data (date, price list, tax class, branch, location) for the lookup
        /// methods; the parameterless constructor leaves it null.
        /// </summary>
        private AutoPDIViewModel _viewModel = null;

        private CommonMstData complaint = new CommonMstData();
        private ItemMstData product = new ItemMstData();
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData issueType = new CommonMstData();

        private string description = string.Empty;

        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;

        /// <summary>
        /// Amount chain: Gross = Qty × Rate, Disc and GrossMinusDisc come from DiscRate, AssVal
        /// from the discounted gross and the tax rates, then VAT, ST, CST and Cess from AssVal, and
        /// Net from their sum.
        /// </summary>
        private decimal qty = 0;
        private decimal issuedQty = 0;
        private decimal returnedQty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private decimal balance = 0;
        private string lineInfo = string.Empty;

        private bool send = false;
        private bool received = false;

        private string jobcardNo = string.Empty;
        private CommonMstData chassisNo = new CommonMstData();
        private long jobCardTransId = 0;
        private decimal claimQty = 0;

        private decimal stRate = 0;
        private decimal st = 0;
        private decimal cst = 0;
        private decimal cstRate = 0;

        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Public field rather than a property, so SetTaxRates writes it without raising
        /// PropertyChanged and bound views are not told when the tax type changes.
        /// </summary>
        public int taxTypeId = 0;
        private string hSN = string.Empty;


        /// <summary>
        /// Ledger ids the tax amounts post to, chosen in SetTaxRates; they keep their previous
        /// values whenever SetTaxRates takes a branch that only zeroes the rates.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long CessAccountId = 0;

        public string HSN
        {
            get { return hSN; }
            set { hSN = value; FirePropertyChanged("HSN"); }
        }

        public decimal CessRate
        {
            get { return this.cessRate; }
            set { this.cessRate = value; FirePropertyChanged("CessRate"); }
        }
        public decimal Cess
        {
            get { return this.cess; }
            set { this.cess = value; FirePropertyChanged("Cess"); }
        }

        public decimal STRate
        {
            get { return this.stRate; }
            set { this.stRate = value; FirePropertyChanged("STRate"); }
        }
        public decimal ST
        {
            get { return this.st; }
            set { this.st = value; FirePropertyChanged("ST"); }
        }

        public decimal CSTRate
        {
            get { return this.cstRate; }
            set { this.cstRate = value; FirePropertyChanged("CSTRate"); }
        }
        public decimal CST
        {
            get { return this.cst; }
            set { this.cst = value; FirePropertyChanged("CST"); }
        }

        public CommonMstData Complaint
        {
            get { return this.complaint; }
            set { this.complaint = value; FirePropertyChanged("Complaint"); }
        }

        public PartyMstData ContraAccount
        {
            get { return this.contraAccount; }
            set { this.contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        public ItemMstData Product
        {
            get { return product; }
            set { this.product = value; FirePropertyChanged("Product"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public CommonMstData IssueType
        {
            get { return issueType; }
            set { issueType = value; FirePropertyChanged("IssueType"); }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; FirePropertyChanged("Description"); }
        }


        public string ProductGroup
        {
            get { return this.productGroup; }
            set { this.productGroup = value; FirePropertyChanged("ProductGroup"); }
        }
        public string ProductBrand
        {
            get { return this.productBrand; }
            set { this.productBrand = value; FirePropertyChanged("ProductBrand"); }
        }
        public string ProductCategory
        {
            get { return this.productCategory; }
            set { this.productCategory = value; FirePropertyChanged("ProductCategory"); }
        }
        public string ProductSubCategroy
        {
            get { return this.productSubCategory; }
            set { this.productSubCategory = value; FirePropertyChanged("ProductSubCategroy"); }
        }
        public string ProductType
        {
            get { return this.productType; }
            set { this.productType = value; FirePropertyChanged("ProductType"); }
        }
        public string ProductSubType
        {
            get { return this.productSubType; }
            set { this.productSubType = value; FirePropertyChanged("ProductSubType"); }
        }
        public string ProductStyle
        {
            get { return this.productStyle; }
            set { this.productStyle = value; FirePropertyChanged("ProductStyle"); }
        }
        public string ProductVariant
        {
            get { return this.productVariant; }
            set { this.productVariant = value; FirePropertyChanged("ProductVariant"); }
        }


        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal IssuedQty
        {
            get { return issuedQty; }
            set { this.issuedQty = value; FirePropertyChanged("IssuedQty"); }
        }

        public decimal ReturnedQty
        {
            get { return returnedQty; }
            set { this.returnedQty = value; FirePropertyChanged("ReturnedQty"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { this.rate = value; FirePropertyChanged("Rate"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { this.gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set { this.discRate = value; FirePropertyChanged("DiscRate"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { this.disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { this.assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { this.grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set { this.vatRate = value; FirePropertyChanged("VATRate"); }
        }
        public decimal VAT
        {
            get { return vat; }
            set { this.vat = value; FirePropertyChanged("VAT"); }
        }

        public decimal Net
        {
            get { return net; }
            set { this.net = value; FirePropertyChanged("Net"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { this.balance = value; FirePropertyChanged("Balance"); }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { this.lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public bool Send
        {
            get { return send; }
            set { this.send = value; FirePropertyChanged("Send"); }
        }

        public bool Received
        {
            get { return received; }
            set { this.received = value; FirePropertyChanged("Received"); }
        }

        public string JobcardNo
        {
            get { return jobcardNo; }
            set { this.jobcardNo = value; FirePropertyChanged("JobcardNo"); }
        }

        public CommonMstData ChassisNo
        {
            get { return chassisNo; }
            set { this.chassisNo = value; FirePropertyChanged("ChassisNo"); }
        }

        public long JobcardTransId
        {
            get { return jobCardTransId; }
            set { this.jobCardTransId = value; FirePropertyChanged("JobcardTransId"); }
        }

        public decimal ClaimQty
        {
            get { return claimQty; }
            set { this.claimQty = value; FirePropertyChanged("ClaimQty"); }
        }



        /// <summary>
        /// Starting with an empty delegate keeps PropertyChanged non-null: outside code can add and
        /// remove handlers but cannot remove this anonymous one, so the cascade below runs even
        /// with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                // Listeners hear the new value before dependent fields are recomputed; each
                // recomputed field then raises its own notification.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // Local working value; the rounded result is pushed through the AssVal property so
                // that its own cascade runs.
                decimal assVal = 0;

                if (propertyName == "Complaint")
                {
                    // A null assignment is replaced by a fresh instance; that assignment re-enters
                    // this method, so listeners get two notifications, the second carrying the
                    // non-null object. The other null checks below work the same way.
                    if (this.Complaint == null)
                        this.Complaint = new CommonMstData();
                }
                else if (propertyName == "Product")
                {
                    // The replacement re-enters with a non-null Product, so the else path then
                    // runs UpdateValuesByProductChange against the fresh empty ItemMstData.
                    if (this.Product == null)
                        this.Product = new ItemMstData();
                    else
                        this.UpdateValuesByProductChange();
                }
                else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                {
                    // Qty and Rate both feed Gross, so either one restarts the full chain down to
                    // Net.
                    this.UpdateQtyRateChange();
                }
                else if (propertyName.Equals("IssueType"))
                {
                    if (this.IssueType == null)
                        this.IssueType = new CommonMstData();
                }
                else if (propertyName.Equals("DiscRate"))
                {
                    // Disc is rounded to two places, e.g. gross 333.33 at 10 percent gives 33.333,
                    // stored as 33.33; a zero rate clears it. The Disc assignment then runs the
                    // Disc branch.
                    if (this.DiscRate != 0)
                    {
                        this.Disc = decimal.Round(this.gross * this.discRate / 100, 2);
                    }
                    else
                    {
                        this.Disc = 0;
                    }
                }
                else if (propertyName.Equals("Disc"))
                {
                    // Uses the unrounded percentage rather than the rounded Disc field, so it can
                    // differ from Gross − Disc in the third decimal (333.33 at 10 percent gives
                    // 299.997, not 300.00). Its setter runs SetTaxRates before AssVal below is
                    // updated.
                    this.GrossMinusDisc = this.gross - (this.gross * this.discRate / 100);

                    assVal = this.GetAssessableValue();

                    this.AssVal = decimal.Round(assVal, 2);
                }
                else if (propertyName.Equals("VATRate"))
                {
                    // A tax rate change alters the divisor of the tax-inclusive assessable value,
                    // so AssVal is recomputed and its handler refreshes the tax amounts and Net;
                    // the ST, CST and Cess rate branches do the same.
                    assVal = this.GetAssessableValue();

                    this.AssVal = decimal.Round(assVal, 2);
                }
                else if (propertyName.Equals("STRate"))
                {
                    assVal = this.GetAssessableValue();

                    this.AssVal = decimal.Round(assVal, 2);
                }
                else if (propertyName.Equals("CSTRate"))
                {
                    assVal = this.GetAssessableValue();

                    this.AssVal = decimal.Round(assVal, 2);
                }
                else if (propertyName.Equals("CessRate"))
                {
                    assVal = this.GetAssessableValue();

                    this.AssVal = decimal.Round(assVal, 2);
                }
                else if (propertyName.Equals("GrossMinusDisc"))
                {
                    // The discounted amount is passed to the GST helper when rates are resolved,
                    // so the rates are looked up again whenever it changes.
                    this.SetTaxRates();
                }
                else if (propertyName.Equals("AssVal"))
                {
                    // Every AssVal assignment, including one with an unchanged value, recomputes
                    // the tax amounts and Net.
                    this.UpdateAssValChange();
                }
                else if (propertyName == "ContraAccount")
                {
                    if (this.ContraAccount == null)
                        this.ContraAccount = new PartyMstData();
                }
                else if (propertyName == "ChassisNo")
                {
                    if (this.ChassisNo == null)
                        this.ChassisNo = new CommonMstData();
                }
            }
        }


        #region CTOR

        /// <summary>
        /// Leaves _viewModel null. Changes whose cascade reaches the rate or tax lookup (Product,
        /// Qty, Rate, DiscRate, Disc) need the view-model constructor, because those lookups read
        /// the header through _viewModel.
        /// </summary>
        public AutoPDIBodyData()
        {

        }
        public AutoPDIBodyData(AutoPDIViewModel viewModel)
        {
            this._viewModel = viewModel;
        }

        #endregion



        #region Product, Qty, Rate, Tax Related EVENTS

        /// <summary>
        /// Order matters here. Balance needs the header's branch and location, and the rate lookup
        /// sets Rate and DiscRate, each restarting the amount chain. SetTaxRates then runs against
        /// the grossMinusDisc those produced.
        /// </summary>
        public void UpdateValuesByProductChange()
        {
            //SET: DESCRIPTION
            this.Description = this.product.BaseData.Description;

            this.HSN = this.product.HSN;

            // Branch and location come from the header at the moment the product is chosen; a
            // later branch or location change does not refresh Balance.
            this.Balance = this.GetBalanceByBranchAndLocation(this._viewModel._headerData.Branch.BaseData.Id, this._viewModel._headerData.Location.Id);

            //SET: RATE, DISCRATE
            this.SetRateMRPAndDiscRateByChangeOfProductOrUnit();

            //SET TAX DETAILS
            this.SetTaxRates();


            //SET:PRODUCT ATTRIBUTES
            this.SetProductAttributes(this.product);
        }

        /// <summary>
        /// ProductGroup is read from the Product field, while the other names come from the
        /// argument; the two agree when called from UpdateValuesByProductChange, which passes the
        /// same object.
        /// </summary>
        public void SetProductAttributes(ItemMstData productMst)
        {
            //SET:PRODUCT ATTRIBUTES
            this.ProductGroup = this.product.BaseData.Group.Name;
            this.ProductBrand = productMst.AttributesData.Brand.Name;
            this.ProductCategory = productMst.AttributesData.Category.Name;
            this.ProductSubCategroy = productMst.AttributesData.SubCategory.Name;
            this.ProductType = productMst.AttributesData.Type.Name;
            this.ProductSubType = productMst.AttributesData.SubType.Name;
            this.ProductStyle = productMst.AttributesData.Style.Name;
            this.ProductVariant = productMst.AttributesData.Variant.Name;
        }

        /// <summary>
        /// Returns the Balance of the first BalanceData entry matching both ids, or 0 when
        /// BalanceData is null, empty or has no match; later duplicates for the same branch and
        /// location are ignored.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId)
        {
            if (this.Product.BalanceData != null && this.Product.BalanceData.Count > 0)
            {
                var balanceList = this.Product.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)).ToList();

                if (balanceList != null && balanceList.Count > 0)
                    return balanceList[0].Balance;
            }

            return 0;
        }

        /// <summary>
        /// Picks the newest rate whose EffectiveFrom is on or before the voucher date, for the
        /// header's price list and the product's base unit. With entries effective from day 1 at
        /// 100 and day 20 at 110, a voucher on day 15 gets 100 and one on day 25 gets 110. No
        /// match, or no rates at all, sets both Rate and DiscRate to 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            System.DateTime voucherDate = this._viewModel._headerData.Date;
            long priceListId = this._viewModel._headerData.PriceList.Id;

            //GET: RATES FOR CURRENT PRODUCT AS PER VOUCHER DATE, UNIT, PRICELIST
            if (this.Product.RatesDataSource.Count > 0)
            {
                // Where keeps the descending order, so the first surviving entry is the latest
                // applicable one; entries with equal EffectiveFrom keep their source order because
                // the sort is stable.
                var ratesList = this.Product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                                                        .Where(rd => rd.EffectiveFrom <= voucherDate)
                                                        .Where(rd => rd.PriceList.Id.Equals(priceListId))
                                                        .Where(rd => rd.Unit.Id.Equals(this.Product.BaseUnit.Id));

                var ratesList2 = ratesList.ToList();
                if (ratesList2.Count > 0)
                {
                    // Rate is set before DiscRate, so the Rate cascade first runs with the old
                    // discount rate, and the DiscRate assignment then recomputes Disc and
                    // everything after it.
                    this.Rate = ratesList2[0].Rate;
                    this.DiscRate = ratesList2[0].DiscRate;
                }
                else
                {
                    this.Rate = 0;
                    this.DiscRate = 0;
                }
            }
            else
            {
                this.Rate = 0;
                this.DiscRate = 0;
            }
        }

        /// <summary>
        /// Finds the product's latest tax entry for the header's tax class effective on or before
        /// the voucher date, looks up its master in LoginUserSession._taxRatesDataList, and sets
        /// the four rates from it. Each rate assignment recomputes AssVal, so the line passes
        /// through intermediate totals until the last rate is set.
        /// </summary>
        public void SetTaxRates()
        {
            System.DateTime voucherDate = this._viewModel._headerData.Date;
            CommonMstData taxClassCategory = this._viewModel._headerData.TaxClass;

            //GET: TAX RATES FOR CURRENT PRODUCT AS PER VOUCHER DATE, TAXCLASS, 
            if (this.Product.TaxesDataSource.Count > 0)
            {
                var taxList = this.Product.TaxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                                        .Where(vd => vd.EffectiveFrom <= voucherDate)
                                                        .Where(vd => vd.TaxClass.Id.Equals(taxClassCategory.Id));

                var taxList2 = taxList.ToList();

                if (taxList2 != null && taxList2.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // Matches the chosen entry's TaxRates.Id against each master's BaseData.Id and
                    // uses the first match.
                    var taxRatesMasterList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList2[0].TaxRates.Id)).ToList();

                    if (taxRatesMasterList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData taxRates = taxRatesMasterList[0];
                        this.taxTypeId = taxRates.TaxTypeId;

                        TalleTor.Helpers.GSTHelper clsGSTHlpr = new TalleTor.Helpers.GSTHelper();
                        // Three rate layouts. GST fills VATRate and STRate from the helper, which
                        // receives the discounted gross and quantity, and adds the cess rate. IGST
                        // puts the helper's single rate in CSTRate plus cess. Any other type
                        // copies the master's VAT, ST and CST rates with no cess.
                        if (clsGSTHlpr.IsGSTTaxTypeId(taxRates))
                        {
                            decimal stRate = 0;
                            this.VATRate = clsGSTHlpr.SetProductGSTTaxes(taxRates, this.grossMinusDisc, this.qty, out stRate);
                            this.STRate = stRate;
                            this.CSTRate = 0;
                            this.CessRate = taxRates.EdCessRate;
                        }
                        else if (clsGSTHlpr.IsIGSTTaxType(taxRates))
                        {
                            this.CSTRate = clsGSTHlpr.SetProductIGSTTaxes(taxRates, this.grossMinusDisc, this.qty);
                            this.VATRate = 0;
                            this.STRate = 0;
                            this.CessRate = taxRates.EdCessRate;
                        }
                        else
                        {
                            this.VATRate = taxRates.VATRate;
                            this.STRate = taxRates.STRate;
                            this.CSTRate = taxRates.CSTRate;
                            this.CessRate = 0;
                        }

                        // DoesNotPostToSalesAccount selects the master's dedicated sales-side tax
                        // accounts; otherwise all four tax amounts post to the line's contra
                        // account id.
                        if (taxRates.DoesNotPostToSalesAccount)
                        {
                            this.VATAccountId = taxRates.VATAccountIdForSales;
                            this.CSTAccountId = taxRates.CSTAccountIdForSales;
                            this.STAccountId = taxRates.ServiceTaxAccountIdForSales;
                            this.CessAccountId = taxRates.EdCessAccountIdForSales;
                        }
                        else
                        {
                            this.VATAccountId = this.contraAccount.BaseData.Id;
                            this.CSTAccountId = this.contraAccount.BaseData.Id;
                            this.STAccountId = this.contraAccount.BaseData.Id;
                            this.CessAccountId = this.contraAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        // A tax entry whose master is missing from the session list zeroes the
                        // rates and the tax type but leaves the account ids as they were.
                        this.VATRate = 0;
                        this.STRate = 0;
                        this.CSTRate = 0;
                        this.CessRate = 0;
                        this.taxTypeId = 0;
                    }
                }
                else
                {
                    // Reached when no tax entry applies or the session list is empty: the rates
                    // drop to 0 while taxTypeId and the account ids keep their previous values.
                    this.VATRate = 0;
                    this.STRate = 0;
                    this.CSTRate = 0;
                    this.CessRate = 0;
                }
            }
            else
            {
                // A product with no tax entries at all gets the same zero rates.
                this.VATRate = 0;
                this.STRate = 0;
                this.CSTRate = 0;
                this.CessRate = 0;
            }
        }

        /// <summary>
        /// Gross is assigned first, then Disc, whose handler already sets GrossMinusDisc and
        /// AssVal, and then GrossMinusDisc and AssVal again. For example, qty 2, rate 150 and disc
        /// rate 10 give Gross 300, Disc 30 and GrossMinusDisc 270.
        /// </summary>
        public void UpdateQtyRateChange()
        {
            decimal assVal = 0;

            //UPDATE: GROSS, DISC, GROSSMINUSDISC [WHEN QTY OR RATE IS CHANGED]
            this.Gross = this.GetGross();
            this.Disc = decimal.Round(this.gross * this.discRate / 100, 2);
            this.GrossMinusDisc = this.gross - (this.gross * this.discRate / 100);

            assVal = this.GetAssessableValue();

            this.AssVal = decimal.Round(assVal, 2);
        }

        #endregion

        #region GET GROSS/NET AMOUNTS

        /// <summary>
        /// Unrounded product of quantity and rate; Gross stores it as is, e.g. 1.5 × 33.33 =
        /// 49.995.
        /// </summary>
        public decimal GetGross()
        {
            return this.qty * this.rate;
        }

        /// <summary>
        /// In tax-inclusive mode the discounted gross already contains tax, which is divided back
        /// out: 270 × 100 / (100 + 9 + 9) = 228.8135… with VAT and ST rates of 9. In exclusive mode
        /// it is simply Gross − Disc, 270 for the same line. The result is not rounded here.
        /// </summary>
        public decimal GetAssessableValue()
        {
            if (LoginUserOptions.InclusiveInSales)
            {
                // Inclusive mode uses the unrounded discount derived from discRate, while
                // exclusive mode below uses the rounded Disc field.
                return ((this.gross - (this.gross * this.discRate / 100)) * 100) / (100 + this.vatRate + this.stRate + this.cstRate + this.cessRate);
            }
            else
                return this.gross - this.disc;
        }

        /// <summary>
        /// Recomputes the assessable value instead of reading the rounded AssVal field, so the
        /// taxes use the unrounded figure. Continuing the inclusive example, VAT and ST are
        /// 228.8135 × 9 / 100 = 20.59 each. Net then adds these already-rounded tax fields to the
        /// unrounded base and rounds once: 228.8135 + 41.18 gives 269.99. The exclusive example
        /// gives 24.30 each and a Net of 318.60.
        /// </summary>
        public void UpdateAssValChange()
        {
            decimal assVal2 = this.GetAssessableValue();

            //COMPUTE VAT, ST, CST, CESS : 
            this.VAT = decimal.Round((assVal2 * this.vatRate / 100), 2);
            this.ST = decimal.Round((assVal2 * this.stRate / 100), 2);
            this.CST = decimal.Round((assVal2 * this.cstRate / 100), 2);
            this.Cess = decimal.Round((assVal2 * this.cessRate / 100), 2);

            //UPDATE: NET
            this.Net = decimal.Round((assVal2 + this.vat + this.st + this.cst + this.cess), 2);
        }

        #endregion

    }
}

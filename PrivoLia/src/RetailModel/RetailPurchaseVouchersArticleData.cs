/*
 * Holds one article line of a retail purchase voucher and keeps its amounts in step. Every
 * property setter stores its value and calls FirePropertyChanged, which raises PropertyChanged and
 * then, by property name, recomputes dependent values through further setters, so one edit
 * cascades through several steps. Choosing an Article or Product pulls in the description, HSN,
 * unit and tax rates. Qty, Rate, Disc and the tax rates flow into gross, discount and assessable
 * value, and end in CalcAssVal, whose step computes the tax amounts and Net and asks the owning
 * view model to refresh its summary. The view model's header data (date, price list, tax class,
 * inclusive flag) and login options decide which rate entries and formulas apply.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
namespace PrivoLia.RetailModel
{
    /// <summary>
    /// One instance per voucher line. Because it implements INotifyPropertyChanged, a bound grid
    /// sees each recomputed value as its setter runs, not only the value the user edited.
    /// </summary>
    public class RetailPurchaseVouchersArticleData: System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Reference-type members start as empty objects. FirePropertyChanged also replaces a null
        /// assigned to Executive, Color, Size or the product attribute properties with a new empty
        /// object, so reads of their members after a property set find an object.
        /// </summary>
        CommonMstData executive = new CommonMstData();
        ItemMstData article = new ItemMstData();
         /// <summary>
         /// When Article is set, Product receives the same ItemMstData reference, and the
         /// Product-driven lookups read from it.
         /// </summary>
         ItemMstData product = new ItemMstData();

        string barcode = string.Empty;
        string productGroup = string.Empty;
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();

        CommonMstData productBrand = new CommonMstData();
        CommonMstData productCategory = new CommonMstData();
        CommonMstData productSubCategory = new CommonMstData();
        CommonMstData productType = new CommonMstData();
        CommonMstData productSubType = new CommonMstData();
        CommonMstData productStyle = new CommonMstData();
        CommonMstData productVariant = new CommonMstData();
        string description = string.Empty;
        decimal balance = 0;
        /// <summary>
        /// A new line starts at quantity one while rate and cf start at zero. Gross stays zero
        /// until a rate is loaded, and QtyInBase stays zero until CF is set.
        /// </summary>
        decimal qty = 1;
        decimal rate = 0;
        decimal gross = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal gmd = 0;
        /// <summary>
        /// assVal is the assessable value that the CalcAssVal step settles on. In inclusive mode it
        /// also absorbs the rounding residual, so it can differ from calcAssVal by a few
        /// thousandths before rounding.
        /// </summary>
        decimal assVal = 0;
        decimal vatRate = 0;
        decimal vat = 0;
        decimal cstRate = 0;
        decimal cst = 0;
        decimal net = 0;

        decimal incRate = 0;

        /// <summary>
        /// styleNo, buyQty, getQty and percentage are public fields. Writing them directly skips
        /// FirePropertyChanged: no event is raised and the Percentage cap is not applied. Only the
        /// property setters do both.
        /// </summary>
        public string styleNo = string.Empty;
        public int buyQty = 0;
        public int getQty = 0;
        public decimal percentage = 0;

        decimal salesRate = 0;
        decimal sDiscRate = 0;

        decimal margin = 0;

        string invNo = string.Empty;

        decimal lBTRate = 0;
        string hSN = string.Empty;
        decimal cessRate = 0;
        decimal cess = 0;
        /// <summary>
        /// Set by SetProductTaxes from the matched tax rate record. It is reset to zero only when
        /// no record in the session list matches; the other zero-rate paths leave it unchanged.
        /// </summary>
        public int taxTypeId = 0;
        /// <summary>
        /// Assigning CalcAssVal triggers the tax step. That step rebuilds the assessable value from
        /// gross and disc rather than reading this field, so the stored number is a rounded copy.
        /// </summary>
        decimal calcAssVal = 0;
        decimal lBT = 0;
        /// <summary>
        /// Owning view model. Its _headerData supplies the voucher date, price list, tax class and
        /// inclusive flag, and UpdateSummaryData is called on it after each tax step.
        /// </summary>
        RetailPurchaseVouchersABViewModel _viewModel;
        decimal availableQty = 0;
        /// <summary>
        /// Created in the constructor. It fetches base unit data (for HSN) and tax entries by item
        /// id.
        /// </summary>
        private MasterPropertiesHelper _mph;
        decimal mrp = 0;
        decimal mrpMinusRate = 0;
        decimal mrpAmountMinusGross = 0;

        string imagePath = string.Empty;
        byte[] image;
        CommonMstData unit = new CommonMstData();
        /// <summary>
        /// Conversion factor from the line's unit to the base unit. QtyInBase is qty times cf, so 2
        /// units with cf 12 give 24.
        /// </summary>
        decimal cf = 0;
        decimal qtyInBase = 0;
        decimal grossMinusDisc = 0;
        decimal mrpAmount = 0;

        /// <summary>
        /// st holds the ST amount. EdCess and SHEdCess are taken as percentages of this amount, not
        /// of the assessable value.
        /// </summary>
        decimal st = 0;
        decimal edCessRate = 0;
        decimal edCess = 0;
        decimal shEdCessRate = 0;
        decimal shEdCess = 0;
        decimal stRate = 0;

        /// <summary>
        /// Changing the cess rate reruns the tax step through CalcAssVal. The inclusive divisor in
        /// GetAssessableValue includes cessRate, so in inclusive mode it also changes the
        /// assessable value.
        /// </summary>
        public decimal CessRate
        {
            get
            {
                return this.cessRate;
            }
            set
            {
                this.cessRate = value;
                this.FirePropertyChanged("CessRate");
            }
        }

        /// <summary>
        /// Written by the tax step as the assessable value times cessRate over 100, rounded to two
        /// places. "Cess" has no branch of its own, so a hand-set value is replaced at the next tax
        /// step.
        /// </summary>
        public decimal Cess
        {
            get
            {
                return this.cess;
            }
            set
            {
                this.cess = value;
                this.FirePropertyChanged("Cess");
            }
        }

        /// <summary>
        /// Filled from the base unit data looked up by Product.Id when Product is set.
        /// </summary>
        public string HSN
        {
            get
            {
                return this.hSN;
            }
            set
            {
                this.hSN = value;
                this.FirePropertyChanged("HSN");
            }
        }

        public byte[] Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                this.FirePropertyChanged("Image");
            }
        }

        public decimal LBTRate
        {
            get
            {
                return this.lBTRate;
            }
            set
            {
                this.lBTRate = value;
                this.FirePropertyChanged("LBTRate");
            }
        }

        public decimal LBT
        {
            get
            {
                return this.lBT;
            }
            set
            {
                this.lBT = value;
                this.FirePropertyChanged("LBT");
            }
        }

        public string InvNo
        {
            get
            {
                return this.invNo;
            }
            set
            {
                this.invNo = value;
                this.FirePropertyChanged("InvNo");
            }
        }

        public decimal Margin
        {
            get
            {
                return this.margin;
            }
            set
            {
                this.margin = value;
                this.FirePropertyChanged("Margin");
            }
        }

        public int BuyQty
        {
            get
            {
                return this.buyQty;
            }
            set
            {
                this.buyQty = value;
                this.FirePropertyChanged("BuyQty");
            }
        }

        public int GetQty
        {
            get
            {
                return this.getQty;
            }
            set
            {
                this.getQty = value;
                this.FirePropertyChanged("GetQty");
            }
        }

        /// <summary>
        /// FirePropertyChanged resets values above 100 to 0; negative values are kept.
        /// </summary>
        public decimal Percentage
        {
            get
            {
                return this.percentage;
            }
            set
            {
                this.percentage = value;
                this.FirePropertyChanged("Percentage");
            }
        }

        public string StyleNo
        {
            get
            {
                return this.styleNo;
            }
            set
            {
                this.styleNo = value;
                this.FirePropertyChanged("StyleNo");
            }
        }

        /// <summary>
        /// Written by SetIncRate after each Qty or Rate change. It holds a per-unit rate net of
        /// taxes when InclusiveInSales is on, and otherwise a copy of Rate.
        /// </summary>
        public decimal IncRate
        {
            get
            {
                return this.incRate;
            }
            set
            {
                this.incRate = value;
                this.FirePropertyChanged("IncRate");
            }
        }

        /// <summary>
        /// Setting Article clears Barcode when the article has an Id above zero. It then forwards
        /// the same object to Product, which drives the detail and tax lookups.
        /// </summary>
        public ItemMstData Article
        {
            get
            {
                return this.article;
            }
            set
            {
                this.article = value;
                this.FirePropertyChanged("Article");
            }
        }

        /// <summary>
        /// Setting Product, directly or through Article, loads image path, description, HSN and
        /// unit, and re-selects tax rates. MRP, Rate and DiscRate are loaded separately by
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit.
        /// </summary>
        public ItemMstData Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
                this.FirePropertyChanged("Product");
            }
        }

        public string Barcode
        {
            get
            {
                return this.barcode;
            }
            set
            {
                this.barcode = value;
                this.FirePropertyChanged("Barcode");
            }
        }

        public string ProductGroup
        {
            get
            {
                return this.productGroup;
            }
            set
            {
                this.productGroup = value;
                this.FirePropertyChanged("ProductGroup");
            }
        }

        public CommonMstData ProductBrand
        {
            get
            {
                return this.productBrand;
            }
            set
            {
                this.productBrand = value;
                this.FirePropertyChanged("ProductBrand");
            }
        }

        public CommonMstData ProductCategory
        {
            get
            {
                return this.productCategory;
            }
            set
            {
                this.productCategory = value;
                this.FirePropertyChanged("ProductCategory");
            }
        }

        public CommonMstData ProductSubCategory
        {
            get
            {
                return this.productSubCategory;
            }
            set
            {
                this.productSubCategory = value;
                this.FirePropertyChanged("ProductSubCategory");
            }
        }

        public CommonMstData ProductType
        {
            get
            {
                return this.productType;
            }
            set
            {
                this.productType = value;
                this.FirePropertyChanged("ProductType");
            }
        }

        public CommonMstData ProductSubType
        {
            get
            {
                return this.productSubType;
            }
            set
            {
                this.productSubType = value;
                this.FirePropertyChanged("ProductSubType");
            }
        }

        public CommonMstData ProductStyle
        {
            get
            {
                return this.productStyle;
            }
            set
            {
                this.productStyle = value;
                this.FirePropertyChanged("ProductStyle");
            }
        }

        public CommonMstData ProductVariant
        {
            get
            {
                return this.productVariant;
            }
            set
            {
                this.productVariant = value;
                this.FirePropertyChanged("ProductVariant");
            }
        }



        public decimal Balance
        {
            get
            {
                return this.balance;
            }
            set
            {
                this.balance = value;
                this.FirePropertyChanged("Balance");
            }
        }


        public CommonMstData Executive
        {
            get
            {
                return this.executive;
            }
            set
            {
                this.executive = value;
                this.FirePropertyChanged("Executive");
            }
        }

        public CommonMstData Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
                this.FirePropertyChanged("Color");
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
                this.FirePropertyChanged("Description");
            }
        }

        public CommonMstData Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
                this.FirePropertyChanged("Size");
            }
        }

        public decimal AvailableQty
        {
            get
            {
                return this.availableQty;
            }
            set
            {
                this.availableQty = value;
                this.FirePropertyChanged("AvailableQty");
            }
        }


        /// <summary>
        /// Changing Qty reruns the whole line calculation: base quantity, gross, discount,
        /// assessable value, IncRate and the MRP figures.
        /// </summary>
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
        /// Handled the same way as Qty, since gross is a quantity times this rate.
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
                this.FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Changing MRP refreshes only MRPMinusRate, MRPAmount and MRPAmountMinusGross; gross and
        /// taxes are left alone.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return this.mrp;
            }
            set
            {
                this.mrp = value;
                this.FirePropertyChanged("MRP");
            }
        }

        /// <summary>
        /// Written by the Qty and Rate branches through GetGross. "Gross" has no branch of its own,
        /// so setting it alone does not recompute the discount or taxes.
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
        /// A percentage of gross. Its branch turns it into the Disc amount, so gross 120 at 10
        /// gives Disc 12.00.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return this.discRate;
            }
            set
            {
                this.discRate = value;
                this.FirePropertyChanged("DiscRate");
            }
        }

        /// <summary>
        /// Disc can come from DiscRate or be typed directly. Either way its branch rebuilds
        /// GrossMinusDisc and CalcAssVal.
        /// </summary>
        public decimal Disc
        {
            get
            {
                return this.disc;
            }
            set
            {
                this.disc = value;
                this.FirePropertyChanged("Disc");
            }
        }

        public decimal GMD
        {
            get
            {
                return this.gmd;
            }
            set
            {
                this.gmd = value;
                this.FirePropertyChanged("GMD");
            }
        }

        /// <summary>
        /// Written by the tax step. In inclusive mode Net is built from this value rather than from
        /// the raw assessable value.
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

        public decimal VATRate
        {
            get
            {
                return this.vatRate;
            }
            set
            {
                this.vatRate = value;
                this.FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get
            {
                return this.vat;
            }
            set
            {
                this.vat = value;
                this.FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get
            {
                return this.cstRate;
            }
            set
            {
                this.cstRate = value;
                this.FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get
            {
                return this.cst;
            }
            set
            {
                this.cst = value;
                this.FirePropertyChanged("CST");
            }
        }

        /// <summary>
        /// Line total: assessable value plus ST, EdCess, SHEdCess, VAT, CST and Cess, rounded to
        /// two places.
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
        /// MRP total minus gross for the line. With qty 2, MRP 8 and rate 5 this is 16 - 10 = 6.
        /// </summary>
        public decimal MRPAmountMinusGross
        {
            get
            {
                return this.mrpAmountMinusGross;
            }
            set
            {
                this.mrpAmountMinusGross = value;
                this.FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        /// <summary>
        /// Per-unit difference, so MRP 8 and rate 5 give 3.
        /// </summary>
        public decimal MRPMinusRate
        {
            get
            {
                return this.mrpMinusRate;
            }
            set
            {
                this.mrpMinusRate = value;
                this.FirePropertyChanged("MRPMinusRate");
            }
        }

        public string ImagePath
        {
            get
            {
                return this.imagePath;
            }
            set
            {
                this.imagePath = value;
                this.FirePropertyChanged("ImagePath");
            }
        }

        /// <summary>
        /// No branch handles Unit, so changing it does not reload rates. Reloading for a new unit
        /// needs SetRateMRPAndDiscRateByChangeOfProductOrUnit, which filters rate entries by this
        /// unit.
        /// </summary>
        public CommonMstData Unit
        {
            get
            {
                return this.unit;
            }

            set
            {
                this.unit = value;
                this.FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Changing CF updates QtyInBase only; Gross is recomputed at the next Qty or Rate change.
        /// </summary>
        public decimal CF
        {
            get
            {
                return this.cf;
            }

            set
            {
                this.cf = value;
                this.FirePropertyChanged("CF");
            }
        }

        /// <summary>
        /// Used for gross only when LoginUserOptions.CalculateRateOnBaseQtyInSales is on.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return this.qtyInBase;
            }

            set
            {
                this.qtyInBase = value;
                this.FirePropertyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// Setting it re-selects tax rates, because the GST and IGST helpers take this amount and
        /// qty as inputs.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return this.grossMinusDisc;
            }

            set
            {
                this.grossMinusDisc = value;
                this.FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal MRPAmount
        {
            get
            {
                return this.mrpAmount;
            }

            set
            {
                this.mrpAmount = value;
                this.FirePropertyChanged("MRPAmount");
            }
        }

        public decimal ST
        {
            get
            {
                return this.st;
            }

            set
            {
                this.st = value;
                this.FirePropertyChanged("ST");
            }
        }

        /// <summary>
        /// Applied to the ST amount. In the inclusive divisor it adds stRate × EdCessRate / 100, so
        /// ST 10 and EdCessRate 2 add 0.2.
        /// </summary>
        public decimal EdCessRate
        {
            get
            {
                return this.edCessRate;
            }

            set
            {
                this.edCessRate = value;
                this.FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get
            {
                return this.edCess;
            }

            set
            {
                this.edCess = value;
                this.FirePropertyChanged("EdCess");
            }
        }

        /// <summary>
        /// Works like EdCessRate: a percentage of the ST amount, also folded into the inclusive
        /// divisor through stRate.
        /// </summary>
        public decimal SHEdCessRate
        {
            get
            {
                return this.shEdCessRate;
            }

            set
            {
                this.shEdCessRate = value;
                this.FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get
            {
                return this.shEdCess;
            }

            set
            {
                this.shEdCess = value;
                this.FirePropertyChanged("SHEdCess");
            }
        }

        /// <summary>
        /// SetProductTaxes sets this from the GST helper's out value in the GST case, and to zero
        /// for every other tax type.
        /// </summary>
        public decimal STRate
        {
            get
            {
                return this.stRate;
            }

            set
            {
                this.stRate = value;
                this.FirePropertyChanged("STRate");
            }
        }

        public decimal SalesRate
        {
            get
            {
                return this.salesRate;
            }

            set
            {
                this.salesRate = value;
                this.FirePropertyChanged("SalesRate");
            }
        }

        public decimal SDiscRate
        {
            get
            {
                return this.sDiscRate;
            }

            set
            {
                this.sDiscRate = value;
                this.FirePropertyChanged("SDiscRate");
            }
        }

        /// <summary>
        /// Any assignment, even of the same value, runs the tax step and then UpdateSummaryData on
        /// the view model.
        /// </summary>
        public decimal CalcAssVal
        {
            get
            {
                return this.calcAssVal;
            }

            set
            {
                this.calcAssVal = value;
                this.FirePropertyChanged("CalcAssVal");
            }
        }

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanged passes even with
        /// no subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };


        /// <summary>
        /// The view model must be supplied. GetAssessableValue, SetTaxRates, the rate loader and
        /// the tax step all read _viewModel._headerData.
        /// </summary>
        public RetailPurchaseVouchersArticleData(RetailPurchaseVouchersABViewModel viewModel)
        {
            this._viewModel = viewModel;
            this.size = new CommonMstData();
            this.executive = new CommonMstData();
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged, then recomputes whatever depends on the named property. The
        /// else-if chain runs at most one branch per call, but the setters inside it call back into
        /// this method, so one edit runs a chain of branches. Names with no branch, such as Gross,
        /// Net, QtyInBase or Unit, only raise the event. A null or empty name does nothing at all.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before dependent values are recomputed, so a listener
                    // sees the new value while the derived ones still hold their previous values.
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    decimal assessableValue = 0;


                    if (propertyName.Equals("Article"))
                    {
                        // A null Article is replaced by an empty item. That assignment re-enters
                        // this branch, so Barcode and Product are handled there as well as after
                        // it returns.
                        if (this.Article == null)
                        {
                            this.Article = new ItemMstData();
                        }

                        // An article with a positive Id clears the barcode; an empty item with Id
                        // 0 leaves it as is.
                        if (this.Article.BaseData.Id > 0)
                            this.Barcode = string.Empty;

                        // Product and Article now refer to the same ItemMstData, and the Product
                        // branch runs for it.
                        this.Product = this.article;
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        // A null Product becomes an empty item, and that assignment re-enters this
                        // branch with the new item.
                        if (this.Product == null)
                        {
                            this.Product = new ItemMstData();
                        }
                        if (this.Product != null)
                        {
                            this.ImagePath = this.product.ImagePath;
                            this.Description = this.product.BaseData.Description;
                            // HSN comes from a separate lookup by Product.Id, not from the item
                            // object itself.
                            MstBaseUnitData mstBaseData = _mph.GetMstBaseUnitDataByGivenId(this.Product.Id);
                            this.HSN = mstBaseData.HSN;

                            // A sales unit with a positive Id takes precedence over the item's
                            // base unit.
                            if (this.Product.PreferencesData.SalesUnit.Id > 0)
                            {
                                this.Unit = this.product.PreferencesData.SalesUnit;
                            }
                            else
                            {
                                this.Unit = this.product.BaseUnit;
                            }
                            // Tax rates depend on the product's tax entries, so they are
                            // re-selected for the new product. Each rate setter then reruns the
                            // assessable value and tax amounts.
                            this.SetTaxRates();
                        }
                        else
                        {
                            this.Unit = new CommonMstData();
                            this.CF = 0;
                            this.Qty = 0;
                            this.MRP = 0;
                            this.Rate = 0;
                            this.DiscRate = 0;
                            this.Disc = 0;
                            this.VATRate = 0;
                        }
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only the base quantity follows a new conversion factor here.
                        this.QtyInBase = this.qty * this.cf;
                    }
                    else if (propertyName.Equals("Qty"))
                    {
                        // QtyInBase is updated before GetGross because gross may be computed from
                        // it.
                        this.QtyInBase = this.qty * this.cf;
                        this.Gross = this.GetGross();
                        // Setting Disc runs the Disc branch, which already sets GrossMinusDisc and
                        // CalcAssVal; through GrossMinusDisc it also re-selects tax rates. The
                        // next two lines then set both again from the unrounded discount. For
                        // example, gross 120 at 10 gives Disc 12.00 and GrossMinusDisc 108.
                        this.Disc = Math.Round(this.gross * this.discRate / 100, 2);
                        this.GrossMinusDisc = this.gross - (this.gross * this.discRate / 100);
                        assessableValue = GetAssessableValue();
                        // A rounded copy. Setting it runs the tax step, which recomputes the
                        // assessable value unrounded.
                        this.CalcAssVal = Math.Round(assessableValue, 2);

                        // SetIncRate reads Gross, which is current by this point.
                        this.SetIncRate();
                        // The MRP figures use the new qty and rate: MRP 8, rate 5 and qty 2 give
                        // MRPMinusRate 3, MRPAmount 16 and MRPAmountMinusGross 6.
                        this.MRPMinusRate = this.mrp - this.rate;
                        this.MRPAmount = this.qty * this.mrp;
                        this.MRPAmountMinusGross = this.MRPAmount - this.Gross;
                    }
                    else if (propertyName.Equals("Rate"))
                    {
                        // Same sequence as for Qty, since either one changes gross.
                        this.QtyInBase = this.qty * this.cf;
                        this.Gross = this.GetGross();
                        this.Disc = Math.Round(this.gross * this.discRate / 100, 2);
                        this.GrossMinusDisc = this.gross - (this.gross * this.discRate / 100);
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);

                        this.SetIncRate();
                        this.MRPMinusRate = this.mrp - this.rate;
                        this.MRPAmount = this.qty * this.mrp;
                        this.MRPAmountMinusGross = this.MRPAmount - this.Gross;
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // Gross is not recomputed here, so MRPAmountMinusGross uses the current
                        // gross.
                        this.MRPMinusRate = this.mrp - this.rate;
                        this.MRPAmount = this.qty * this.mrp;
                        this.MRPAmountMinusGross = this.MRPAmount - this.Gross;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate clears Disc to 0, so a hand-typed discount amount is lost
                        // when DiscRate is set to 0.
                        if (this.DiscRate != 0)
                        {
                            this.Disc = Math.Round(this.gross * this.discRate / 100, 2);
                        }
                        else
                        {
                            this.Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // GrossMinusDisc and the assessable value both subtract the Disc amount
                        // itself, so a Disc typed without a rate changes both.
                        this.GrossMinusDisc = this.gross - this.disc;
                        // The assessable value is recomputed from gross and the new disc, and
                        // setting CalcAssVal then runs the tax step.
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Each tax rate change reruns the tax step through CalcAssVal. In
                        // inclusive mode the rate also changes the divisor in GetAssessableValue.
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        // EdCessRate and SHEdCessRate enter both the inclusive divisor and the
                        // EdCess and SHEdCess amounts.
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        assessableValue = GetAssessableValue();
                        this.CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // The stored calcAssVal is not read. The value is rebuilt from gross and
                        // disc, so the tax amounts use the unrounded figure.
                        assessableValue = GetAssessableValue();
                        // Each tax is a percentage of the unrounded assessable value, rounded to
                        // two places; 84.7457… at 18% gives VAT 15.25.
                        this.VAT = Math.Round(((assessableValue * this.vatRate) / 100), 2);
                        this.CST = Math.Round(((assessableValue * this.cstRate) / 100), 2);
                        this.ST = Math.Round(((assessableValue * this.stRate) / 100), 2);
                        this.Cess = Math.Round(((assessableValue * this.cessRate) / 100), 2);
                        // EdCess and SHEdCess read the field st, which the ST setter just above
                        // has updated, so ST must be set before them.
                        this.EdCess = Math.Round(((this.st * this.edCessRate) / 100), 2);
                        this.SHEdCess = Math.Round(((this.st * this.shEdCessRate) / 100), 2);
                        this.Net = Math.Round(assessableValue + this.st + this.edCess + this.shEdCess + this.vat + this.cst + this.cess, 2);
                        // In inclusive mode the gross minus discount already contains the taxes,
                        // so the rounding difference between it and assessable value plus taxes is
                        // added to AssVal. Gross 100 at 18% VAT gives assessable 84.7457…, VAT
                        // 15.25, difference 0.0042…, AssVal 84.75 and Net 100.00.
                        if (this._viewModel._headerData.Inclusive)
                        {
                            decimal incVAT = this.grossMinusDisc - (assessableValue + this.st + this.edCess + this.shEdCess + this.vat + this.cst + this.cess);
                            this.AssVal = Math.Round((assessableValue + incVAT), 2);
                            this.Net = Math.Round(this.assVal + this.st + this.edCess + this.shEdCess + this.vat + this.cst + this.cess, 2);
                        }
                        else
                        {
                            // In exclusive mode AssVal is the rounded gross minus discount and the
                            // taxes go on top: 108 at 18% VAT gives VAT 19.44 and Net 127.44.
                            this.AssVal = Math.Round(assessableValue, 2);
                            this.Net = Math.Round(assessableValue + this.st + this.edCess + this.shEdCess + this.vat + this.cst + this.cess, 2);
                        }
                        if (this._viewModel != null)
                        {
                            // The summary is refreshed after every tax step, so one edit that
                            // cascades through several rate setters refreshes it several times.
                            _viewModel.UpdateSummaryData();
                        }

                    }
                    else if (propertyName == "Executive")
                    {
                        // The replacement re-enters this method once. The new object is not null,
                        // so the recursion stops there; the same holds for the attribute branches
                        // below.
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Size")
                    {
                        if (this.Size == null)
                        {
                            this.Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductBrand")
                    {
                        if (this.ProductBrand == null)
                        {
                            this.ProductBrand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductCategory")
                    {
                        if (this.ProductCategory == null)
                        {
                            this.ProductCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductSubCategory")
                    {
                        if (this.ProductSubCategory == null)
                        {
                            this.ProductSubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductType")
                    {
                        if (this.ProductType == null)
                        {
                            this.ProductType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductSubType")
                    {
                        if (this.ProductSubType == null)
                        {
                            this.ProductSubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductStyle")
                    {
                        if (this.ProductStyle == null)
                        {
                            this.ProductStyle = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductVariant")
                    {
                        if (this.ProductVariant == null)
                        {
                            this.ProductVariant = new CommonMstData();
                        }
                    }
                    else if(propertyName == "Percentage")
                    {
                        // Only values above 100 are reset. The reset to 0 re-enters this branch
                        // and passes the check.
                        if(percentage > 100)
                        {
                            this.Percentage = 0;
                        }
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // SetProductGSTTaxes and SetProductIGSTTaxes take grossMinusDisc and qty
                        // as inputs, so rates are re-selected whenever this amount is set. Each
                        // rate setter then reruns the tax step.
                        this.SetTaxRates();
                    }
                }
            }
        }

        /// <summary>
        /// When LoginUserOptions.InclusiveInSales is on, this backs the taxes out of gross and
        /// divides by qty to get a per-unit rate: gross 236, qty 2 and only VAT 18 give 236 × 100 /
        /// 118 / 2 = 100. With the option on and qty 0 or less, IncRate keeps its previous value
        /// and no division takes place. With the option off it copies Rate.
        /// </summary>
        public void SetIncRate()
        {
            if (LoginUserOptions.InclusiveInSales)
            {
                if (this.Qty > 0)
                {
                    // The divisor is 100 plus stRate, plus the ST-based cesses expressed on the
                    // base (stRate × (EdCessRate + SHEdCessRate) / 100), plus the VAT and CST
                    // rates. It has no cessRate term, while GetAssessableValue's divisor does.
                    this.IncRate = ((this.Gross * 100) / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + this.vatRate + this.cstRate)) / Qty;
                       
                }
            }
            else
            {
                this.IncRate = this.Rate;
            }
        }

        /// <summary>
        /// In exclusive mode this returns gross minus the Disc amount. In inclusive mode, set by
        /// the header flag, it divides that amount by 1 plus the total tax percentage over 100. The
        /// ST-based cesses count as stRate × (EdCessRate + SHEdCessRate) / 100, so gross 118, disc
        /// 0 and VAT 18 alone give 11800 / 118 = 100. With non-negative rates the divisor is at
        /// least 100.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (this._viewModel._headerData.Inclusive)
            {
                return ((this.gross - this.disc) * 100) / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + this.vatRate + this.cstRate + this.cessRate);
            }
            else
                return this.gross - this.disc;
        }

        /// <summary>
        /// Gross is rate times the base-unit quantity when
        /// LoginUserOptions.CalculateRateOnBaseQtyInSales is set, otherwise rate times the entered
        /// quantity. So qty 2, cf 12 and rate 5 give 120 or 10.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return (this.qtyInBase * this.rate);
            }
            else
                return (this.qty * this.rate);
        }

        private void SetProductAttributes(ItemMstData productMst)
        {
            this.ProductGroup = productMst.BaseData.Group.Name;
            this.ProductBrand = productMst.AttributesData.Brand;
            this.ProductCategory = productMst.AttributesData.Category;
            this.ProductSubCategory = productMst.AttributesData.SubCategory;
            this.ProductType = productMst.AttributesData.Type;
            this.ProductSubType = productMst.AttributesData.SubType;
            this.ProductStyle = productMst.AttributesData.Style;
            this.ProductVariant = productMst.AttributesData.Variant;
        }

        /// <summary>
        /// Loads MRP, Rate and DiscRate for the current product and unit. It uses the latest rate
        /// entry, in the header's price list, that is effective on or before the voucher date. With
        /// no rates, or no matching entry, all three become 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = this._viewModel._headerData.Date;
            Int64 headerPriceListId = this._viewModel._headerData.PriceList.Id;

            if (this.Product.RatesDataSource.Count > 0)
            {
                // OrderByDescending is stable and Where keeps order, so the first element has the
                // latest effective date. Among entries with the same date, the one earlier in
                // RatesDataSource wins. Entries dated after the header date are filtered out.
                var rateData = from rd in product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                               .Where(rd => rd.EffectiveFrom <= headerDate)
                               .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                               .Where(rd => rd.Unit.Id.Equals(this.unit.Id)) select rd;

                List<ItemRatesData> rateDataList = rateData.ToList();

                if (rateDataList.Count > 0)
                {
                    // MRP is set before Rate, and Rate's branch recomputes gross and the MRP
                    // figures. DiscRate comes last, so its discount is taken from the new gross.
                    this.MRP = rateDataList[0].MRP;
                    this.Rate = rateDataList[0].Rate;
                    this.DiscRate = rateDataList[0].DiscRate;
                }
                else
                {
                    // Each zero goes through its setter, so the line recalculates to zero gross,
                    // discount and taxes.
                    this.MRP = 0;
                    this.Rate = 0;
                    this.DiscRate = 0;
                }
            }
            else
            {
                this.MRP = 0;
                this.Rate = 0;
                this.DiscRate = 0;
            }
        }
        /// <summary>
        /// Chooses the tax rates for the product under the header's tax class. A class Id of 0 or
        /// less gives zero rates. Otherwise the product's own tax entries are used; when it has
        /// none and LoginUserOptions.CalculateProductGroupWiseTaxes is on, the entries stored under
        /// its ParentId are tried. Every path without entries sets the VAT, CST, ST and cess rates
        /// to 0, leaving EdCessRate and SHEdCessRate as they were.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = this._viewModel._headerData.Date;
            CommonMstData headerTaxClass = this._viewModel._headerData.TaxClass;
            if (headerTaxClass.Id > 0)
            {
                List<ItemTaxesData> productTaxesDataSource = this._mph.GetMstTaxesDataByGivenId(this.Product.Id);
                // A null or empty list counts as having no entries.
                if (productTaxesDataSource != null && productTaxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, headerTaxClass, productTaxesDataSource);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Falls back to the entries stored under the product's ParentId.
                        productTaxesDataSource = this._mph.GetMstTaxesDataByGivenId(this.Product.ParentId);
                        if (productTaxesDataSource != null && productTaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, headerTaxClass, productTaxesDataSource);
                        }
                        else
                        {
                            // Each of these setters reruns the tax step, so four recalculations
                            // follow.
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
        /// Takes the latest entry of the given tax class that is effective on or before the header
        /// date. It then finds that entry's tax rate record in LoginUserSession._taxRatesDataList
        /// by BaseData.Id. The record's tax type selects one of three rate layouts. If there is no
        /// entry, the session list is empty, or no record matches, all four rates become 0.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var taxData = from vd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                          .Where(vd => vd.EffectiveFrom <= headerDate)
                          .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id))
                          select vd;

            List<ItemTaxesData> taxList = taxData.ToList();

            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Matched by the entry's TaxRates.Id; the first match is used.
                List<TalleTor.DataModel.TaxRatesData> taxRatesData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                if (taxRatesData.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData rate = taxRatesData[0];
                    // Recorded on the public taxTypeId field whenever a record matches.
                    this.taxTypeId = rate.TaxTypeId;

                    TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                    // The rates are set one at a time and each setter reruns the tax step. The
                    // intermediate results therefore mix old and new rates, and the values agree
                    // only after the last of the four is set.
                    if (gstHelper.IsGSTTaxTypeId(rate))
                    {
                        // This local stRate hides the field of the same name; the field changes
                        // only through the STRate setter below.
                        decimal stRate;
                        // In the GST case the helper's return value goes to VATRate and its out
                        // value to STRate; it receives grossMinusDisc and qty as passed. CSTRate
                        // becomes 0, and CessRate takes the record's EdCessRate.
                        this.VATRate = gstHelper.SetProductGSTTaxes(rate, this.grossMinusDisc, this.qty, out stRate);
                        this.STRate = stRate;
                        this.CSTRate = 0;
                        this.CessRate = rate.EdCessRate;
                    }
                    else if (gstHelper.IsIGSTTaxType(rate))
                    {
                        // In the IGST case the helper's result goes to CSTRate. VAT and ST rates
                        // become 0, and CessRate again takes the record's EdCessRate.
                        this.CSTRate = gstHelper.SetProductIGSTTaxes(rate, this.grossMinusDisc, this.qty);
                        this.VATRate = 0;
                        this.STRate = 0;
                        this.CessRate = rate.EdCessRate;
                    }
                    else
                    {
                        // Any other tax type copies the VAT and CST rates straight from the record
                        // and sets the ST and cess rates to 0.
                        this.VATRate = rate.VATRate;
                        this.CSTRate = rate.CSTRate;
                        this.STRate = 0;
                        this.CessRate = 0;
                    }

                }
                else
                {
                    // No matching record: the rates and taxTypeId all go to 0.
                    this.VATRate = 0;
                    this.CSTRate = 0;
                    this.STRate = 0;
                    this.CessRate = 0;
                    this.taxTypeId = 0;
                }
            }
            else
            {
                // No effective entry for the tax class, or an empty session list: the rates go to
                // 0 while taxTypeId keeps its value.
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.CessRate = 0;
            }
        }
    }
}

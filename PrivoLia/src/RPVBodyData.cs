/*
 * Holds one line of a retail purchase voucher and keeps its derived amounts in step while the line
 * is edited. Each property setter stores its value and calls FirePropertyChanged. That method
 * raises PropertyChanged and then, keyed on the property name, assigns dependent properties whose
 * own setters continue the chain: product to unit, conversion factor, rates and taxes; quantity or
 * rate to gross, discount and assessable value; assessable value to the tax amounts and net. This
 * recalculation only runs while at least one handler is attached to PropertyChanged. Rates and
 * taxes are picked from the product's dated rate and tax lists using the date, price list and tax
 * class in the owning view model's header data, and the header's Inclusive flag decides whether
 * rates already contain tax.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// Retail Purchase Voucher Body View Data
    /// </summary>
    public class RPVBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Record Number
        /// </summary>
        public int RNo
        {
            get { return this.rno; }
            // Unlike the other setters, this one does not call FirePropertyChanged, so no
            // PropertyChanged event is raised when the record number changes.
            set
            {
                this.rno = value;
            }
        }
        /// <summary>
        /// Product
        /// </summary>
        public ItemMstData Product
        {
            get
            {
                return this.product;
            }
            // While a handler is attached, assigning null does not leave Product null: the Product
            // branch of FirePropertyChanged substitutes an empty ItemMstData, which re-enters this
            // setter and runs the whole product chain for it.
            set
            {
                this.product = value;
                this.FirePropertyChanged("Product");
            }
        }
        /// <summary>
        /// Sizes and Qty Details
        /// </summary>
        public List<PPrSizesData> pprSizesData;
        /// <summary>
        /// Size CommonMstData
        /// </summary>
        public CommonMstData SizeCommonMstData
        {
            get
            {
                return this.sizeCommonMstData;
            }
            // A null value is replaced with an empty CommonMstData by FirePropertyChanged, in the
            // same way as Brand, Category and Color.
            set
            {
                this.sizeCommonMstData = value;
                this.FirePropertyChanged("SizeCommonMstData");
            }
        }
        /// <summary>
        /// Qty
        /// </summary>
        public Decimal Qty
        {
            get { return this.qty; }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// Unit
        /// </summary>
        public CommonMstData Unit
        {
            get { return this.unit; }
            // Setting the unit recomputes CF and reloads Rate, MRP and DiscRate for that unit, and
            // it reads Product's base and alternative units, so Product should be set first.
            set
            {
                this.unit = value;
                this.FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Unit Conversion Factor
        /// </summary>
        public Decimal CF
        {
            get { return this.cf; }
            // A change here only recomputes QtyInBase; Gross is Qty times Rate and does not use
            // CF.
            set
            {
                this.cf = value;
                this.FirePropertyChanged("CF");
            }
        }/// <summary>
        /// Qty In Base Unit
        /// </summary>
        public Decimal QtyInBase
        {
            get { return this.qtyInBase; }
            // Kept as Qty times CF by the CF and Qty/Rate branches; writing it directly triggers
            // no further recalculation.
            set
            {
                this.qtyInBase = value;
                this.FirePropertyChanged("QtyInBase");
            }
        }
        /// <summary>
        /// Brand
        /// </summary>
        public CommonMstData Brand
        {
            get
            { return brand; }
            set
            {
                this.brand = value;
                this.FirePropertyChanged("Brand");
            }
        }
        /// <summary>
        /// Category
        /// </summary>
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                this.category = value;
                this.FirePropertyChanged("Category");
            }
        }
        /// <summary>
        /// Size Range
        /// </summary>
        public SizeSetMstDataNew SizeSetNew
        {
            get { return sizeSetNew; }
            set
            {
                // Unlike Brand or Color, a null size set is stored as is, because
                // FirePropertyChanged has no SizeSetNew branch.
                this.sizeSetNew = value;
                this.FirePropertyChanged("SizeSetNew");
            }
        }
        /// <summary>
        /// BaseSize
        /// </summary>
        public SizeSetSizesData BaseSize
        {
            get
            {
                return baseSize;
            }
            set
            {
                this.baseSize = value;
                this.FirePropertyChanged("BaseSize");
            }
        }

        /// <summary>
        /// IncrementBy
        /// </summary>
        public Decimal IncrementBy
        {
            get { return this.incrementBy; }
            // IncrementBy and DecrementBy only notify; no calculation in this class reads them.
            set
            {
                this.incrementBy = value;
                this.FirePropertyChanged("IncrementBy");
            }
        }
        /// <summary>
        /// DecrementBy
        /// </summary>
        public Decimal DecrementBy
        {
            get { return this.decrementBy; }
            set
            {
                this.decrementBy = value;
                this.FirePropertyChanged("DecrementBy");
            }
        }
        /// <summary>
        /// Rate
        /// </summary>
        public Decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                // While a handler is attached, each write, even of an unchanged rate, reruns the
                // Qty/Rate chain through Gross, Disc and AssVal down to the taxes and Net.
                this.rate = value;
                this.FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Margin
        /// </summary>
        public Decimal Margin
        {
            get { return this.margin; }
            // Setting Margin sets SalesRate to PurchaseRate plus Margin percent of it; example:
            // PurchaseRate 200 and Margin 25 give 200 × 25 / 100 + 200 = 250. Changing
            // PurchaseRate alone does not recompute SalesRate.
            set
            {
                this.margin = value;
                this.FirePropertyChanged("Margin");
            }
        }

        /// <summary>
        /// Sales Rate
        /// </summary>
        public Decimal SalesRate
        {
            get { return this.salesRate; }
            set
            {
                this.salesRate = value;
                this.FirePropertyChanged("SalesRate");
            }
        }
        
        /// <summary>
        /// Gross = qty * rate
        /// </summary>
        public Decimal Gross
        {
            get
            {
                return this.gross;
            }
            // Normally written by the Qty/Rate branch as Qty × Rate, unrounded; writing Gross
            // directly triggers nothing, since FirePropertyChanged has no Gross branch.
            set
            {
                this.gross = value;
                this.FirePropertyChanged("Gross");
            }
        }
       
        /// <summary>
        /// Information String
        /// </summary>
        public string LineInfo
        {
            get
            {
                return this.lineInfo;
            }
            set
            {
                this.lineInfo = value;
                this.FirePropertyChanged("LineInfo");
            }
        }
        public CommonMstData Color
        {
            // A null colour is replaced with an empty CommonMstData by FirePropertyChanged.
            get { return color; }
            set
            {
                this.color = value;
                this.FirePropertyChanged("Color");
            }
        }
        /// <summary>
        /// ImagePath
        /// </summary>
        public string ImagePath
        {
            get { return this.imagePath; }
            set
            {
                this.imagePath = value;
                this.FirePropertyChanged("ImagePath");
            }
        }
        /// <summary>
        /// DiscRate
        /// </summary>
        public Decimal DiscRate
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
        /// Disc
        /// </summary>
        public Decimal Disc
        {
            get
            {
                return this.disc;
            }
            // Setting Disc refreshes GrossMinusDisc and AssVal, and through AssVal every tax
            // amount and Net.
            set
            {
                this.disc = value;
                this.FirePropertyChanged("Disc");
            }
        }
        /// <summary>
        /// Assessable Value
        /// </summary>
        public Decimal AssVal
        {
            get
            {
                return this.assVal;
            }
            // Each write, even of an unchanged value, recalculates the tax amounts and Net from an
            // unrounded assessable value recomputed by GetAssessableValue, not from the rounded
            // value stored here.
            set
            {
                this.assVal = value;
                this.FirePropertyChanged("AssVal");
            }
        }
        /// <summary>
        /// Gross Value - Discount
        /// </summary>
        public Decimal GrossMinusDisc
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
        /// <summary>
        /// VATRate 
        /// </summary>
        public Decimal VATRate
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
        /// <summary>
        /// VAT - Calculated From FirePropertyChanged Method
        /// </summary>
        public Decimal VAT
        {
            get
            {
                return this.vat;
            }
            // Written by the AssVal branch; setting VAT directly has no follow-on effect, so Net
            // only picks up a changed VAT on the next AssVal write.
            set
            {
                this.vat = value;
                this.FirePropertyChanged("VAT");
            }
        }
        /// <summary>
        /// Net
        /// </summary>
        public Decimal Net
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
        /// CST Rate
        /// </summary>
        public Decimal CSTRate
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
        /// <summary>
        /// CST Amount
        /// </summary>
        public Decimal CST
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
        /// ST rate
        /// </summary>
        public Decimal STRate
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
        /// <summary>
        /// ST Amount
        /// </summary>
        public Decimal ST
        {
            get
            {
                return this.st;
            }
            // ST, EdCess and SHEdCess each recompute TotalST when set, so after the AssVal branch
            // writes all three in turn, TotalST matches their sum.
            set
            {
                this.st = value;
                this.FirePropertyChanged("ST");
            }
        }
        /// <summary>
        /// Ed Cess Rate
        /// </summary>
        public Decimal EdCessRate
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
        /// <summary>
        /// Ed Cess Amount
        /// </summary>
        public Decimal EdCess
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
        /// SHEd Cess Rate
        /// </summary>
        public Decimal SHEdCessRate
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
        /// <summary>
        /// SHEd Cess Amount
        /// </summary>
        public Decimal SHEdCess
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
        /// Total Service Tax
        /// </summary>
        public Decimal TotalST
        {
            get
            {
                return this.totalST;
            }
            set
            {
                this.totalST = value;
                this.FirePropertyChanged("TotalST");
            }
        }
        /// <summary>
        /// Contra Account
        /// </summary>
        public PartyMstData ContraAccount
        {
            get
            {
                return this.contraAccount;
            }
            // While a handler is attached, each assignment reruns SetTaxRates, because the tax
            // account ids set there are taken from this account when the tax rate posts to
            // purchase accounts.
            set
            {
                this.contraAccount = value;
                this.FirePropertyChanged("ContraAccount");

            }
        }
        /// <summary>
        /// MRP
        /// </summary>
        public Decimal MRP
        {
            get
            {
                return this.mrp;
            }
            set
            {
                this.mrp = value;
                FirePropertyChanged("MRP");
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
        /// <summary>
        /// Constructor Method
        /// </summary>
        /// <param name="viewModel"></param>
        public RPVBodyData(RetailPurchaseVouchersMBViewModel viewModel)
        {
            // The view model supplies the header data and contra account list that the rate, tax
            // and account lookups read; those methods dereference it, so a null view model makes
            // them throw NullReferenceException.
            this._viewModel = viewModel;
            // The size rows list starts empty rather than null.
            this.pprSizesData = new List<PPrSizesData>();
        }

        /// <summary>
        /// Property Change Event Handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fire Property Changed
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached the method does nothing more, so setters on a line that is
            // not bound yet only store their value and no dependent amount is recalculated.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event for the changed property is raised before the dependents below are
                    // updated; each dependent raises its own event when its setter runs.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Holds the unrounded assessable value for branches that must use it before it
                    // is rounded into AssVal.
                    decimal assVal = 0;

                    //Product Changed
                    if (propertyName.Equals("Product"))
                    {
                        // The nested assignment of an empty product runs this whole branch for it
                        // first, and then the outer call continues with that empty product.
                        if (this.Product == null)
                        {
                            this.Product = new ItemMstData();
                        }
                        if (this.Product != null)
                        {
                            // The line's contra account is taken from the product's preferred
                            // sales account only when this option is on.
                            if (LoginUserOptions.EnableProductWiseSalesAccounts)
                            {
                                SetSalesAccountWhenProductChanged();
                            }
                            this.ImagePath = this.product.ImagePath;
                            this.Description = this.product.BaseData.Description;
                            // The product name is copied into LineInfo only when the option is on;
                            // otherwise LineInfo keeps its previous text.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = this.product.BaseData.Name;
                            }
                            // The product's sales unit is preferred when it has a positive id,
                            // otherwise the base unit; the Unit setter then sets CF and loads
                            // rates for that unit.
                            if (this.Product.PreferencesData.SalesUnit.Id > 0)
                            {
                                this.Unit = this.product.PreferencesData.SalesUnit;

                            }
                            else
                            {
                                this.Unit = this.product.BaseUnit;

                            }
                            // Rates are loaded again after Unit is set, so the lookup filters on
                            // the unit just chosen; tax rates come last, and each of their setters
                            // recomputes the assessable value.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            SetTaxRates();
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
                    else if (propertyName == "Margin")
                    {
                        // Sales Rate = Previous Purchase Rate + Margin %
                        SalesRate = (purchaseRate * margin) / 100 + purchaseRate;
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        // Brand, Category and the other descriptive masters in the branches below
                        // are not left null: a null assignment is replaced with an empty
                        // CommonMstData, which re-enters the setter once more.
                        if (this.Brand == null)
                        {
                            this.Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (this.Category == null)
                        {
                            this.Category = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (this.SubCategory == null)
                        {
                            this.SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (this.Type == null)
                        {
                            this.Type = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (this.SubType == null)
                        {
                            this.SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (this.Style == null)
                        {
                            this.Style = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (this.Variant == null)
                        {
                            this.Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SizeCommonMstData"))
                    {
                        if (this.SizeCommonMstData == null)
                        {
                            this.SizeCommonMstData = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("ContraAccount"))
                    {
                        // A null account becomes an empty PartyMstData; tax rates are then
                        // reloaded so the tax account ids follow the new account.
                        if (this.ContraAccount == null)
                        {
                            this.ContraAccount = new PartyMstData();
                        }
                        if (this.ContraAccount != null)
                        {
                                SetTaxRates();
                        }
                    }

                    else if (propertyName.Equals("Unit"))
                    {
                        // A null unit becomes an empty CommonMstData; the nested assignment runs
                        // this branch first, and the outer call then runs it again.
                        if (this.Unit == null)
                        {
                            this.Unit = new CommonMstData();
                        }
                        // The base unit has a conversion factor of 1.
                        if (this.Product.BaseUnit.Id == this.Unit.Id)
                        {
                            this.CF = 1;
                        }
                        else
                        {
                            // The first alternative unit with a matching id supplies the factor;
                            // example: a unit listed with factor 12 sets CF 12, so Qty 3 gives
                            // QtyInBase 36. If no alternative unit matches, CF keeps its previous
                            // value.
                            foreach (ItemAlternativeUnitsData rc in this.product.AlternativeUnitsDataSource)
                            {
                                if (rc.AlternativeUnit.Id == this.Unit.Id)
                                {
                                    CF = rc.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        // Rate, MRP and DiscRate are reloaded because the product's rates are
                        // listed per unit.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        this.QtyInBase = this.qty * this.cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // A quantity or rate change rebuilds the chain QtyInBase, Gross, Disc,
                        // GrossMinusDisc and AssVal. Example with Qty 4, Rate 12.5 and DiscRate 10
                        // on an exclusive voucher: Gross 50, Disc 5, GrossMinusDisc 45, AssVal 45.
                        this.QtyInBase = this.qty * this.cf;
                        Gross = GetGross();
                        // Setting Disc also runs the Disc branch, which sets GrossMinusDisc and
                        // AssVal; the next lines set them again from the same formulas.
                        Disc = Math.Round(((this.gross * this.discRate) / 100), 2);
                        GrossMinusDisc = this.gross - ((this.gross * this.discRate) / 100);
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate clears Disc; otherwise Disc is Gross × DiscRate / 100
                        // rounded to two places, e.g. Gross 1000 at 7.5 gives 75. The Disc setter
                        // then refreshes GrossMinusDisc and AssVal.
                        if (this.DiscRate != 0)
                        {
                            Disc = Math.Round(((this.gross * this.discRate) / 100), 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // GrossMinusDisc is derived from Gross and DiscRate, while on an exclusive
                        // voucher GetAssessableValue subtracts the rounded Disc.
                        GrossMinusDisc = this.gross - ((this.gross * this.discRate) / 100);
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // A tax rate change recomputes AssVal because, on an inclusive voucher,
                        // the rates form the divisor that strips tax out of the gross; writing
                        // AssVal then recalculates every tax amount.
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Taxes are charged on the unrounded assessable value. Example with
                        // assessable value 1000, VATRate 0, STRate 10, EdCessRate 2 and
                        // SHEdCessRate 1: ST 100, EdCess 2 and SHEdCess 1.
                        assVal = GetAssessableValue();
                        this.VAT = Math.Round((assVal * this.vatRate) / 100, 2);
                        this.CST = Math.Round((assVal * this.cstRate) / 100, 2);
                        this.ST = Math.Round((assVal * this.stRate) / 100, 2);
                        // Both cesses are percentages of ST, not of the assessable value, so ST
                        // must be written before them.
                        this.EdCess = Math.Round((this.st * this.edCessRate) / 100, 2);
                        this.SHEdCess = Math.Round((this.st * this.shEdCessRate) / 100, 2);

                        // Net adds the unrounded assessable value to the rounded tax amounts and
                        // rounds the total; in the example above, 1000 + 100 + 2 + 1 = 1103.
                        Net =Math.Round(assVal + this.st + this.edCess + this.shEdCess + this.vat + this.cst,2);
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // Recomputed on each of the three writes, so it ends matching all three
                        // once the AssVal branch has written them.
                        this.TotalST = this.st + this.edCess + this.shEdCess;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the taxable base of the line. Exclusive vouchers use Gross minus Disc. Inclusive
        /// vouchers treat the discounted gross as already holding every tax and divide it back out,
        /// with the cesses entering the divisor as a share of the ST rate.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if(this._viewModel._headerData.Inclusive)
            {
                // Example: Gross 1180, no discount, VATRate 18 and no other tax gives 1180 × 100 /
                // 118 = 1000; with STRate 10, EdCessRate 2 and SHEdCessRate 1 the divisor is 100 +
                // 10 + 0.3 = 110.3, so a Gross of 1103 gives 1000.
                return (Gross - ((Gross * DiscRate) / 100)) * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate);
            }
            return Gross - Disc;
        }



        /// <summary>
        /// Set Sales Account When Product Changed
        /// </summary>
        public void SetSalesAccountWhenProductChanged()
        {

            // Looks up the product's preferred sales account by id in the view model's contra
            // account list.
            List<PartyMstData> result = this._viewModel.ContraAccountList.Where(x => x.BaseData.Id.Equals(product.PreferencesData.SalesAccount.BaseData.Id)).ToList();
            if (result != null && result.Count > 0)
            {
                // Every match carries the sales account's id, so each loop pass takes the same
                // branch and the last assignment stands.
                foreach (PartyMstData p in result)
                {
                    // A positive id marks a real account, and the line takes the first match.
                    if (p.BaseData.Id > 0)
                    {
                        this.ContraAccount = result[0];
                    }
                    else
                    {
                        // Without a usable product account, the header's contra account is used
                        // when its id is positive; otherwise the line gets an empty account.
                        if (this._viewModel._headerData.ContraAccount.BaseData.Id > 0)
                        {
                            this.ContraAccount = this._viewModel._headerData.ContraAccount;
                        }
                        else
                        {
                            // Assigning null first runs the ContraAccount branch, which already
                            // substitutes an empty account and reloads taxes; the next line then
                            // assigns another empty account.
                            this.ContraAccount = null;
                            this.ContraAccount = new PartyMstData();
                        }
                    }
                }
            }
            else
            {
                // No match in the list: the line falls back to the header account in the same way.
                if (this._viewModel._headerData.ContraAccount.BaseData.Id > 0)
                {
                    this.ContraAccount = this._viewModel._headerData.ContraAccount;
                }
                else
                {
                    this.ContraAccount = null;
                    this.ContraAccount = new PartyMstData();
                }
            }
        }
        /// <summary>
        /// Sets only Rate, always from entries for the product's base unit rather than the line's
        /// current unit, and leaves MRP and DiscRate unchanged; writing Rate reruns the Qty/Rate
        /// chain.
        /// </summary>
        public void SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct()
        {
            DateTime headerDate = this._viewModel._headerData.Date;
            long headerPriceListId = this._viewModel._headerData.PriceList.Id;
            if (this.Product.RatesDataSource.Count > 0)
            {
                // Sorting newest first before filtering makes the first surviving entry the latest
                // rate effective on or before the header date for the header's price list; of two
                // earlier entries, the later one wins.
                var ratesList = from rd in this.Product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                                where rd.EffectiveFrom <= headerDate
                                where rd.PriceList.Id.Equals(headerPriceListId)
                                where rd.Unit.Id.Equals(this.Product.BaseUnit.Id)
                                select rd;
                var resultBase = ratesList.ToList();
                if (resultBase.Count > 0)
                {
                    this.Rate = resultBase[0].Rate;
                }
                else
                {
                    // No entry for this date, price list and base unit, so the rate falls to zero.
                    this.Rate = 0;
                }
            }
            else
            {
                this.Rate = 0;
            }
        }
        /// <summary>
        /// Unrounded; rounding happens only in Disc, AssVal and the tax amounts.
        /// </summary>
        private decimal GetGross()
        {
            return (this.qty * this.rate);
        }

        /// <summary>
        /// Same dated lookup as the method above but for the line's current unit, also setting MRP
        /// and DiscRate.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = this._viewModel._headerData.Date;
            long headerPriceListId = this._viewModel._headerData.PriceList.Id;
            {
                if (this.Product.RatesDataSource.Count > 0)
                {
                    var ratesList = from rd in this.Product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                                    where rd.EffectiveFrom <= headerDate
                                    where rd.PriceList.Id.Equals(headerPriceListId)
                                    where rd.Unit.Id.Equals(this.unit.Id)
                                    select rd;
                    var resultBase = ratesList.ToList();
                    if (resultBase.Count > 0)
                    {
                        this.MRP = resultBase[0].MRP;
                        // Rate is written before DiscRate, so the Qty/Rate chain first runs with
                        // the old discount rate, and the DiscRate branch then recomputes Disc and
                        // everything after it.
                        this.Rate = resultBase[0].Rate;
                        this.DiscRate = resultBase[0].DiscRate;
                    }
                    else
                    {
                        // No rate for this unit, date and price list: the line is priced at zero.
                        this.Rate = 0;
                        this.MRP = 0;
                        this.DiscRate = 0;
                    }
                }
                else
                {
                    this.Rate = 0;
                    this.MRP = 0;
                    this.DiscRate = 0;
                }
            }
        }

        /// <summary>
        /// Set Tax Rates
        /// </summary>
        public void SetTaxRates()
        {
            // The product's own tax list is used when it has entries; otherwise, only when
            // group-wise taxes are enabled, the list of the product group found through the
            // product's ParentId.
            DateTime headerDate = this._viewModel._headerData.Date;
            CommonMstData headerTaxClass = _viewModel._headerData.TaxClass;
            if (Product.TaxesDataSource.Count > 0)
            {
                SetProductTaxes(headerDate, headerTaxClass, Product.TaxesDataSource);
               
            }
            else
            {
                if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                {
                    // This Product is Not Having Taxes Available But Product Group has
                    ItemMstData parentProduct = new TalleTor.Helpers.ListHelper().GetProductMstItemMstDataById(Product.BaseData.ParentId);

                    // A group counts only when the lookup returns one with a positive id.
                    if (parentProduct != null && parentProduct.BaseData.Id > 0 )
                    {
                        if (parentProduct.TaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, headerTaxClass, parentProduct.TaxesDataSource);
                        }
                        else
                        {
                            // No applicable tax list: all five rates are cleared, while the tax
                            // account ids keep whatever values they had.
                            this.VATRate = 0;
                            this.CSTRate = 0;
                            this.STRate = 0;
                            this.EdCessRate = 0;
                            this.SHEdCessRate = 0;
                        }
                    }
                    else // Not Having Product Group
                    {
                        this.VATRate = 0;
                        this.CSTRate = 0;
                        this.STRate = 0;
                        this.EdCessRate = 0;
                        this.SHEdCessRate = 0;
                    }
                }
                else
                {
                    this.VATRate = 0;
                    this.CSTRate = 0;
                    this.STRate = 0;
                    this.EdCessRate = 0;
                    this.SHEdCessRate = 0;
                }
            }
        }
        /// <summary>
        /// Set ProductTaxes
        /// </summary>
        /// <param name="headerDate"></param>
        /// <param name="headerTaxClass"></param>
        /// <param name="taxesDataSource"></param>
        private void SetProductTaxes(DateTime headerDate, CommonMstData headerTaxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Set Tax Rates
            var Taxes = (from vd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                         where vd.EffectiveFrom <= headerDate
                         where vd.TaxClass.Id.Equals(headerTaxClass.Id)
                         select vd);
            // Newest first, so taxList[0] is the latest tax entry effective on or before the
            // header date for the header's tax class.
            var taxList = Taxes.ToList();
            // The entry refers to a tax rate record by id; the rates come from the session-wide
            // tax rate list, and an empty session list clears all five rates.
            if (taxList != null && taxList.Count > 0 && TalleTor.Constants.LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Find Vat Rates
                var TaxRateInfo = from x in TalleTor.Constants.LoginUserSession._taxRatesDataList
                                  where x.BaseData.Id.Equals(taxList[0].TaxRates.Id)
                                  select x;
                List<TalleTor.DataModel.TaxRatesData> taxRateList = TaxRateInfo.ToList();
                if (taxRateList.Count > 0)
                {
                    // The first record with that id supplies all five rates; each rate setter
                    // recomputes AssVal, so the tax amounts are recalculated five times and end
                    // matching the full new set.
                    TalleTor.DataModel.TaxRatesData detailBaseData = taxRateList[0];

                    this.VATRate = detailBaseData.VATRate;
                    this.CSTRate = detailBaseData.CSTRate;
                    this.STRate = detailBaseData.STRate;
                    this.EdCessRate = detailBaseData.EdCessRate;
                    this.SHEdCessRate = detailBaseData.SHEdCessRate;

                    // When the rate record is flagged not to post to the purchase account, each
                    // tax uses the sales account id stored on the record; otherwise every tax
                    // account id is the line's contra account.
                    if (detailBaseData.DoesNotPostToPurchaseAccount)
                    {
                        // Service Tax Account //
                        this.STAccountId = detailBaseData.ServiceTaxAccountIdForSales;
                        // End Service Tax Account //

                        // Ed Cess Account //
                        this.EdCessAccountId = detailBaseData.EdCessAccountIdForSales;
                        // End Ed Cess Account //

                        // SHEd Cess Account //
                        this.SHEdCessAccountId = detailBaseData.SHEdCessAccountIdForSales;
                        // End SHEd Cess Account //

                        // VAT Account //

                        this.VATAccountId = detailBaseData.VATAccountIdForSales;

                        // End VAT Account //

                        // CST Account //

                        this.CSTAccountId = detailBaseData.CSTAccountIdForSales;

                        // End CST Account //
                    }
                    else ////// Post To Purchase accounts /////////
                    {

                        // Service Tax Account //
                        this.STAccountId = contraAccount.BaseData.Id;
                        // End Service Tax Account //

                        // Ed Cess Account //
                        this.EdCessAccountId = contraAccount.BaseData.Id;
                        // End Ed Cess Account //

                        // SHEd Cess Account //
                        this.SHEdCessAccountId = contraAccount.BaseData.Id;
                        // End SHEd Cess Account //

                        // VAT Account //

                        this.VATAccountId = contraAccount.BaseData.Id;

                        // End VAT Account //

                        // CST Account //

                        this.CSTAccountId = contraAccount.BaseData.Id;

                        // End CST Account //
                    }
                }
                else
                {
                    // A tax entry whose rate record is absent from the session list clears the
                    // rates and leaves the account ids unchanged.
                    this.VATRate = 0;
                    this.CSTRate = 0;
                    this.STRate = 0;
                    this.EdCessRate = 0;
                    this.SHEdCessRate = 0;
                }
            }
            else
            {
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.EdCessRate = 0;
                this.SHEdCessRate = 0;
            }
        }
        #region Field(s)
        /// <summary>
        /// RPVBodyData
        /// </summary>
        private int rno = 1;
        /// <summary>
        /// Reference fields start as empty instances rather than null, the same values the handlers
        /// substitute when null is assigned.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private SizeSetMstDataNew sizeSetNew = new SizeSetMstDataNew();
        private SizeSetSizesData baseSize = new SizeSetSizesData();
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData sizeCommonMstData = new CommonMstData();
        public ObservableCollection<SupplierBarcodeData> SBDataList = new ObservableCollection<SupplierBarcodeData>();
        public ObservableCollection<RPVDetailsDataForSuppliersBarcode> detailsData;
        /// <summary>
        /// Set once in the constructor; supplies the header date, price list, tax class, Inclusive
        /// flag, header contra account and the contra account list.
        /// </summary>
        private RetailPurchaseVouchersMBViewModel _viewModel;
        /// <summary>
        /// Starts at 1, like the record number.
        /// </summary>
        private int uniqueKey = 1;

        #region SupplierBarCode Purchase Field(s)
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal margin = 0;
        private decimal salesRate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private string lineInfo = string.Empty;
        private CommonMstData color = new CommonMstData();
        private string imagePath = string.Empty;
        private decimal incrementBy = 0;
        private decimal decrementBy = 0;
        private decimal mrp = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;
        private decimal totalST = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        #endregion SupplierBarCode Purchase Field(s)


        // Tax Account Id's

        public long VATAccountId = 0;
        /// <summary>
        /// Together with VATAccountId, these account ids are written only by SetProductTaxes when a
        /// rate record is found, and are not reset when the rates are cleared.
        /// </summary>
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        #endregion Field(s)

        #region Barcode Filed(s)
        /// <summary>
        /// Only stored and notified; no branch of FirePropertyChanged reacts to Barcode.
        /// </summary>
        private string barcode = string.Empty;
        // Reference Index No
        private int referenceRNo = 0;
        #endregion Barcode Filed(s)

        #region CF Filed(s)
        /// <summary>
        /// These masters start as empty instances, and null assignments to them are replaced with
        /// empty ones by FirePropertyChanged.
        /// </summary>
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private string styleNo = string.Empty;
        #endregion CF Filed(s)

        #region HistorySetting Field(s)
        /// <summary>
        /// Base for the SalesRate derived when Margin is set.
        /// </summary>
        private decimal purchaseRate = 0;
        #endregion HistorySetting Field(s)
        /// <summary>
        /// Description
        /// </summary>
        private string description = string.Empty;
        /// <summary>
        /// Unit-Conversion-Factor
        /// </summary>
        private decimal cf = 0;
        /// <summary>
        /// Quantity in the product's base unit, kept as Qty × CF.
        /// </summary>
        private decimal qtyInBase = 0;

        public int UniqueKey
        {
            get { return this.uniqueKey; }
            set
            {
                this.uniqueKey = value;
                // UniqueKey has no branch of its own, so changing it only raises the event.
                this.FirePropertyChanged("UniqueKey");
            }
        }

        #region Barcode Properties
        /// <summary>
        /// Sub-Category
        /// </summary>
        public CommonMstData SubCategory
        {
            get
            {
                return this.subCategory;
            }
            set
            {
                this.subCategory = value;
                // A null value is swapped for an empty CommonMstData by the SubCategory branch.
                this.FirePropertyChanged("SubCategory");
            }
        }
        /// <summary>
        /// Type
        /// </summary>
        public CommonMstData Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                this.FirePropertyChanged("Type");
            }
        }
        /// <summary>
        /// Sub-Type
        /// </summary>
        public CommonMstData SubType
        {
            get
            {
                return this.subType;
            }
            set
            {
                this.subType = value;
                this.FirePropertyChanged("SubType");
            }
        }
        /// <summary>
        /// Style
        /// </summary>
        public CommonMstData Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
                this.FirePropertyChanged("Style");
            }
        }
        /// <summary>
        /// Variant
        /// </summary>
        public CommonMstData Variant
        {
            get
            {
                return this.variant;
            }
            set
            {
                this.variant = value;
                this.FirePropertyChanged("Variant");
            }
        }
        /// <summary>
        /// Reference Record No
        /// </summary>
        public int ReferenceRNo
        {
            get { return this.referenceRNo; }
            set
            {
                this.referenceRNo = value;
                // Only raises the event; no calculation here reads the reference record number.
                this.FirePropertyChanged("ReferenceRNo");
            }
        }
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode
        {
            get { return this.barcode; }
            set
            {
                this.barcode = value;
                this.FirePropertyChanged("Barcode");
            }
        }
        #endregion Barcode Properties

        #region HistorySetting Properties
        /// <summary>
        /// Purchase-Rate
        /// </summary>
        public decimal PurchaseRate
        {
            get
            {
                return purchaseRate;
            }
            set
            {
                purchaseRate = value;
                // Has no branch of its own, so SalesRate is not recomputed until Margin is set
                // again.
                FirePropertyChanged("PurchaseRate");
            }
        }
        #endregion HistorySetting Properties

        #region CFFields
        /// <summary>
        /// Style-No
        /// </summary>
        public String StyleNo
        {
            get
            {
                return styleNo;
            }
            set
            {
                // Only raises the event; unlike the master properties, a null string is stored as
                // is.
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }
        #endregion CFFields

    }
}

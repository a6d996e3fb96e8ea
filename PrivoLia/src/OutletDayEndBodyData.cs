/*
 * Keeps one line of stock and sales figures: a product with its unit, stock movements, rate,
 * discount and taxes, plus the amounts derived from them. Every notifying setter goes through
 * FirePropertyChanged, which raises PropertyChanged and then sets the dependent properties for the
 * name that changed, so one edit cascades. A new product sets the unit, and the unit sets CF. CF
 * reruns the Rate step, and amount changes end in CalcAssVal, whose handler computes the taxes,
 * Net and the ExchangeRate-scaled amounts and then calls the view model's UpdateSummaryData.
 * Product data comes from MasterPropertiesHelper and the session's tax-rate list, while the owning
 * view model supplies the header date, tax class, price list, exchange rate and the footer's
 * Inclusive flag.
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
    /// <summary>
    /// Setters raise the notification and rerun the recalculation even when the assigned value
    /// equals the old one.
    /// </summary>
    public class OutletDayEndBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model; its _headerData and _footerData are read in most recalculations, so
        /// both must be populated before any property here is assigned.
        /// </summary>
        public OutletDayEndViewModel _viewModel;
        /// <summary>
        /// Looks up the product's preferences, base unit, alternative units, taxes and rates, each
        /// by a product id.
        /// </summary>
        MasterPropertiesHelper _mph;
        private ListHelper lh;

        private CommonMstData product = new CommonMstData();
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private CommonMstData unit = new CommonMstData();
        /// <summary>
        /// Conversion factor from the selected unit to the base unit: 1 for the base unit itself,
        /// otherwise the matching alternative unit's ConversionFactor.
        /// </summary>
        private decimal cf = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        /// <summary>
        /// Posting accounts per tax, filled by SetProductTaxes; as plain fields they raise no
        /// change notification.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long CessAccountId = 0;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string lineInfo = string.Empty;
        private decimal grossMinusDisc = 0;
        private decimal qtyInBase = 0;
        private decimal finalNet = 0;
        private decimal finalNetInCC = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private decimal calcAssVal = 0;
        private decimal openingBalance = 0;
        /// <summary>
        /// Stock figures from which CalculationForBalance derives BalanceQty.
        /// </summary>
        private decimal stockIn = 0;
        private decimal stockOut = 0;
        private decimal wastageQty = 0;
        private decimal internalConsumption = 0;
        private decimal minRate = 0;
        private decimal maxRate = 0;
        private decimal nLC = 0;
        private decimal mrp = 0;
        private decimal balanceQty = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Tax type of the rate last matched in SetProductTaxes.
        /// </summary>
        public int taxTypeId = 0;
        private string hSN = string.Empty;
        private decimal grossInCC = 0;
        private decimal discInCC = 0;
        private decimal vatInCC = 0;
        private decimal cstInCC = 0;
        private decimal netInCC = 0;
        private decimal gmdInCC = 0;
        private decimal assValInCC = 0;
        private string description = string.Empty;
        private decimal mrpAmount = 0;
        /// <summary>
        /// Used as the account for every taxed component when the matched tax rate does not post to
        /// its own accounts.
        /// </summary>
        private CommonMstData salesAccount = new CommonMstData();

        public string HSN
        {
            get { return hSN; }
            set { hSN = value; FirePropertyChanged("HSN"); }
        }

        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }

        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        public decimal BalanceQty
        {
            get { return balanceQty; }
            set { balanceQty = value; FirePropertyChanged("BalanceQty"); }
        }

        public int RNo { get; set; }

        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }

        public decimal MinRate
        {
            get { return minRate; }
            set { minRate = value; FirePropertyChanged("MinRate"); }
        }

        public decimal MaxRate
        {
            get { return maxRate; }
            set { maxRate = value; FirePropertyChanged("MaxRate"); }
        }

        public decimal NLC
        {
            get { return nLC; }
            set { nLC = value; FirePropertyChanged("NLC"); }
        }

        public decimal OpeningBalance
        {
            get { return openingBalance; }
            set { openingBalance = value; FirePropertyChanged("OpeningBalance"); }
        }

        public decimal StockIn
        {
            get { return stockIn; }
            set { stockIn = value; FirePropertyChanged("StockIn"); }
        }

        public decimal StockOut
        {
            get { return stockOut; }
            set { stockOut = value; FirePropertyChanged("StockOut"); }
        }

        public decimal WastageQty
        {
            get { return wastageQty; }
            set { wastageQty = value; FirePropertyChanged("WastageQty"); }
        }

        public decimal InternalConsumption
        {
            get { return internalConsumption; }
            set { internalConsumption = value; FirePropertyChanged("InternalConsumption"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        /// <summary>
        /// Assessable value rounded to two places; assigning it is what triggers the tax and Net
        /// calculation, which itself works from the unrounded value.
        /// </summary>
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set { calcAssVal = value; FirePropertyChanged("CalcAssVal"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public decimal FinalNetInCC
        {
            get { return finalNetInCC; }
            set { finalNetInCC = value; FirePropertyChanged("FinalNetInCC"); }
        }

        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FirePropertyChanged("FinalNet"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }

        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; FirePropertyChanged("Narration4"); }
        }

        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; FirePropertyChanged("Narration5"); }
        }
        private int pendingTypeId;

        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set { pendingTypeId = value; FirePropertyChanged("PendingTypeId"); }
        }

        private long pendingId;
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }



        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }

        public decimal CF
        {

            get { return cf; }

            set { cf = value; FirePropertyChanged("CF"); }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanged("ProductBrand"); }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanged("ProductCategory"); }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); }
        }

        public string ProductType
        {
            get { return productType; }
            set { productType = value; FirePropertyChanged("ProductType"); }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; FirePropertyChanged("ProductSubType"); }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; FirePropertyChanged("ProductStyle"); }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; FirePropertyChanged("ProductVariant"); }
        }

        public decimal Rate
        {

            get { return rate; }

            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal DiscRate
        {

            get { return discRate; }

            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal VATRate
        {

            get { return vatRate; }

            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }

        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        public decimal CSTRate
        {

            get { return cstRate; }

            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }

        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }

        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        /// <summary>
        /// Stock out in base units, StockOut * CF; 2 of a unit with CF 12 gives 24.
        /// </summary>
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


        /// <summary>
        /// Each ...InCC amount is its counterpart multiplied by the header's ExchangeRate,
        /// refreshed only in the handler branches that assign it.
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC"); }
        }

        public decimal CSTInCC
        {
            get { return cstInCC; }
            set { cstInCC = value; FirePropertyChanged("CSTInCC"); }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }

        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set { gmdInCC = value; FirePropertyChanged("GMDInCC"); }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set { mrpAmount = value; FirePropertyChanged("MRPAmount"); }
        }

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value; FirePropertyChanged("SalesAccount"); }
        }

        /// <summary>
        /// Starts with an empty handler, so raising the event works with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The view model must not be null, since the handlers use it without checks.
        /// </summary>
        public OutletDayEndBodyData(OutletDayEndViewModel viewModel)
        {
            this._viewModel = viewModel;
            this._mph = new MasterPropertiesHelper();
            this.lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged and then recalculates what depends on the named property.
        /// Dependents are assigned through their own setters, so this method re-enters itself and a
        /// single edit can run several branches in turn. Listeners get the notification for the
        /// changed property before its dependents are updated. A null or empty name raises nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Holds the unrounded assessable value inside whichever branch needs it.
                    var decimalVal = 0.00m;

                    #region Mst

                    #region ProductChanged
                    // A new product picks its unit, rates and taxes. Assigning Unit runs the Unit
                    // branch, which sets CF and through it recalculates the amounts; that has to
                    // happen before the rate lookup, which filters on the current unit.
                    if (propertyName.Equals("Product"))
                    {
                        // Replacing a null product goes through the setter, which re-enters this
                        // method and runs this branch for the empty object before the current call
                        // continues with it.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            ItemPreferencesData ipd = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            Description = product.Description;

                            #region Basic_Details
                            MstBaseUnitData mbud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            HSN = mbud.HSN;

                            // The preferred sales unit is used when its Id is positive, otherwise
                            // the base unit; either assignment runs the Unit branch.
                            if (ipd.SalesUnit.Id > 0)
                            {
                                Unit = ipd.SalesUnit;
                            }
                            else
                            {
                                Unit = mbud.BaseUnit;
                            }
                            #endregion

                            // Rates come before taxes; SetTaxRates then assigns each tax rate, and
                            // every rate change recomputes CalcAssVal and the taxes.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            StockOut = 0;
                            OpeningBalance = 0;
                            StockIn = 0;
                            WastageQty = 0;
                            InternalConsumption = 0;
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }
                    }
                    #endregion

                    #region UnitChanged
                    else if (propertyName.Equals("Unit"))
                    {
                        // Replacing a null unit re-enters this method, so this branch first runs
                        // once for the empty unit.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        MstBaseUnitData mbud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        List<ItemAlternativeUnitsData> _mstAlternativeUnitsDataPreFilled = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        // The base unit gets CF 1; an alternative unit takes the first listed
                        // entry with the same unit id. If nothing matches, CF is not assigned and
                        // keeps its earlier value, so QtyInBase and the amounts are not
                        // recalculated.
                        if (mbud.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            foreach (ItemAlternativeUnitsData iaud in _mstAlternativeUnitsDataPreFilled)
                            {
                                if (iaud.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = iaud.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion

                    #region CF/StockOut/Rate-Changed
                    else if (propertyName.Equals("CF"))
                    {
                        // A new factor updates the base quantity and reruns the rate calculation
                        // so that the amounts follow it.
                        QtyInBase = StockOut * CF;
                        FirePropertyChanged("Rate");
                    }
                    else if (propertyName.Equals("StockOut") || propertyName.Equals("Rate"))
                    {

                        // Full amount chain for a quantity or rate change. With
                        // CalculateRateOnBaseQtyInSales off: StockOut 10, CF 1 and Rate 50 give
                        // QtyInBase 10 and Gross 500; DiscRate 10 makes Disc 50.00 and
                        // GrossMinusDisc 450. Setting Disc and GrossMinusDisc each runs its own
                        // branch, so taxes and Net are recomputed along the way.
                        QtyInBase = StockOut * CF;
                        // QtyInBase is updated first because GetGross may multiply by it.
                        Gross = GetGross();

                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        // A positive DiscRate recomputes the discount from the new Gross;
                        // otherwise Disc keeps whatever was entered and GrossMinusDisc below uses
                        // it as is.
                        if (DiscRate > 0)
                            Disc = Math.Round((Gross * DiscRate / 100), 2);

                        // Setting GrossMinusDisc runs SetTaxRates, because the GST helpers are
                        // given the current grossMinusDisc and stockOut.
                        GrossMinusDisc = Gross - Disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;

                        decimalVal = GetAssessableValue();
                        // Assigned even if the Disc branch already set it, so the CalcAssVal
                        // branch runs once more with the final rates and amounts.
                        CalcAssVal = Math.Round(decimalVal, 2);
                        MRPAmount = StockOut * MRP;

                        // The balance follows StockOut; a Rate change reaches this call too and
                        // recomputes the same quantities.
                        CalculationForBalance();
                    }
                    #endregion

                    else if (propertyName.Equals("MRP"))
                    {
                        // MRPAmount follows both StockOut and MRP; the StockOut branch sets it as
                        // well.
                        MRPAmount = StockOut * MRP;
                    }

                    #region DiscRateChanged
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // The discount is a percentage of Gross rounded to two places: Gross
                        // 333.33 at 7.5 gives 24.99975, stored as 25.00. A zero rate clears the
                        // discount.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round((Gross * DiscRate / 100), 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    #endregion

                    #region DiscChanged
                    else if (propertyName.Equals("Disc"))
                    {
                        // GrossMinusDisc and the assessable value follow Disc here; setting
                        // GrossMinusDisc also runs SetTaxRates.
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;

                        GrossMinusDisc = Gross - Disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;

                        decimalVal = GetAssessableValue();
                        CalcAssVal = Math.Round(decimalVal, 2);

                        // A discount above Gross is reset after the amounts were computed with it;
                        // the reset re-enters this branch and recomputes them with zero. Gross 100
                        // and Disc 120 first give GrossMinusDisc -20, then 100.
                        if (Disc > Gross) Disc = 0;
                    }
                    #endregion

                    #region VATRateChanged
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Any tax-rate change recomputes the assessable value, since in inclusive
                        // mode the rates are in its divisor; the CalcAssVal branch then recomputes
                        // the taxes.
                        decimalVal = GetAssessableValue();
                        CalcAssVal = Math.Round(decimalVal, 2);
                    }
                    #endregion

                    #region CSTRateChanged
                    else if (propertyName.Equals("CSTRate"))
                    {
                        decimalVal = GetAssessableValue();
                        CalcAssVal = Math.Round(decimalVal, 2);
                    }
                    #endregion

                    #region STRateChanged
                    else if (propertyName.Equals("STRate"))
                    {
                        decimalVal = GetAssessableValue();
                        CalcAssVal = Math.Round(decimalVal, 2);
                    }
                    #endregion

                    #region CessRateChanged
                    else if (propertyName.Equals("CessRate"))
                    {
                        decimalVal = GetAssessableValue();
                        CalcAssVal = Math.Round(decimalVal, 2);
                    }
                    #endregion

                    #region CalcAssValCangedAndUpdatingAssessableValue
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Taxes use the unrounded assessable value and are each rounded to two
                        // places. In inclusive mode othChrg is GrossMinusDisc minus that value and
                        // the taxes, so AssVal ends as GrossMinusDisc less the rounded taxes and
                        // Net returns to GrossMinusDisc. GrossMinusDisc 100 with only VATRate 5:
                        // assessable 95.238095..., VAT 4.76, AssVal 95.24, Net 100.00.
                        decimalVal = GetAssessableValue();
                        VAT = Math.Round(decimalVal * VATRate / 100, 2);
                        CST = Math.Round(decimalVal * CSTRate / 100, 2);
                        ST = Math.Round(decimalVal * STRate / 100, 2);
                        Cess = Math.Round(decimalVal * CessRate / 100, 2);

                        if (_viewModel._footerData.Inclusive)
                        {
                            decimal othChrg = GrossMinusDisc - (decimalVal + ST + VAT + CST + Cess);
                            AssVal = Math.Round((decimalVal + othChrg), 2);
                            Net = Math.Round((AssVal + ST + VAT + CST + Cess), 2);
                        }
                        else
                        {
                            // Exclusive mode adds the taxes on top: assessable 450 with VATRate 5
                            // gives VAT 22.50 and Net 472.50.
                            AssVal = Math.Round(decimalVal, 2);
                            Net = Math.Round((decimalVal + ST + VAT + CST + Cess), 2);
                        }
                        
                        // Converted amounts read the fields just assigned, so they match this
                        // pass.
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                        VATInCC = vat * _viewModel._headerData.ExchangeRate;
                        CSTInCC = cst * _viewModel._headerData.ExchangeRate;
                        NetInCC = net * _viewModel._headerData.ExchangeRate;

                        // The view model's summary is refreshed after every recalculation of this
                        // line's taxes and Net.
                        _viewModel.UpdateSummaryData();
                    }
                    #endregion

                    #region VATSummaryUpdate
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Tax rates are looked up again whenever the discounted amount changes,
                        // since the GST helpers receive it.
                        SetTaxRates();
                    }
                    #endregion

                    else if (propertyName.Equals("OpeningBalance") || propertyName.Equals("StockIn") || propertyName.Equals("WastageQty") || propertyName.Equals("InternalConsumption"))
                    {
                        // Any change to the other stock figures recomputes the balance.
                        CalculationForBalance();
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Balance = opening + in - (out + wastage + internal consumption), computed only when the
        /// header's IsCBAF is 1; otherwise BalanceQty keeps its value. Opening 20, in 5, out 10,
        /// wastage 1, internal 2 give 12.
        /// </summary>
        void CalculationForBalance()
        {
            if (_viewModel._headerData.IsCBAF == 1)
                BalanceQty = OpeningBalance + StockIn - (StockOut + WastageQty + InternalConsumption);
        }

        /// <summary>
        /// Calculates the assessable value.
        /// </summary>
        /// <returns>Decimal value of the assessable value</returns>
        private decimal GetAssessableValue()
        {
            // With the footer's Inclusive flag, or else the user option InclusiveInSales, Gross -
            // Disc is taken to include VAT, CST and Cess and they are divided back out; STRate is
            // not in the divisor. 472.50 with VATRate 5 gives 472.50 * 100 / 105 = 450. When only
            // InclusiveInSales holds, the CalcAssVal branch still takes its exclusive path and
            // adds the taxes to this reduced value.
            if (_viewModel._footerData.Inclusive)
            {
                return ((Gross - Disc) * 100) / (100 + VATRate + CSTRate + CessRate);
            }
            else if (TalleTor.Constants.LoginUserOptions.InclusiveInSales)
            {
                return ((Gross - Disc) * 100) / (100 + VATRate + CSTRate + CessRate);
            }
            return (Gross - Disc);
        }

        /// <summary>
        /// Calculating Gross
        /// </summary>
        /// <returns>decimal</returns>
        private decimal GetGross()
        {
            // With CalculateRateOnBaseQtyInSales the rate is per base unit, otherwise per entered
            // unit: StockOut 2 at CF 12 and Rate 5 gives 120 or 10.
            if (TalleTor.Constants.LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return QtyInBase * Rate;
            }
            return StockOut * Rate;
        }

        /// <summary>
        /// Needs a header tax class with a positive Id. The product's own tax entries are tried
        /// first; if it has none and CalculateProductGroupWiseTaxes is set, those of
        /// Product.ParentId are used. Every path that finds nothing sets all four rates to 0, and
        /// each rate assignment triggers a recalculation of the assessable value and taxes.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;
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
                            STRate = 0;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        CessRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Entries effective after the header date or for another tax class are dropped;
            // sorting by EffectiveFrom descending makes the first remaining entry the latest one
            // in force.
            var items = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = items.ToList();

            // The chosen entry's TaxRates id is matched in the session's tax-rate list; an empty
            // list is handled as if no entry were found.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                var datas = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (datas.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData trd = datas[0];

                    taxTypeId = trd.TaxTypeId;

                    TalleTor.Helpers.GSTHelper _gp = new TalleTor.Helpers.GSTHelper();

                    // GST types get VATRate and, through the out parameter, STRate from the
                    // helper, which is given the line's grossMinusDisc and stockOut; IGST types
                    // get CSTRate from it. Both take Cess from EdCessRate, while other types copy
                    // the VAT, CST and ST rates and get no cess.
                    if (_gp.IsGSTTaxTypeId(trd))
                    {
                        decimal _stRate;
                        VATRate = _gp.SetProductGSTTaxes(trd, grossMinusDisc, stockOut, out _stRate);
                        STRate = _stRate;
                        CSTRate = 0;
                        CessRate = trd.EdCessRate;
                    }
                    else if (_gp.IsIGSTTaxType(trd))
                    {
                        CSTRate = _gp.SetProductIGSTTaxes(trd, grossMinusDisc, stockOut);
                        VATRate = 0;
                        STRate = 0;
                        CessRate = trd.EdCessRate;
                    }
                    else
                    {
                        VATRate = trd.VATRate;
                        CSTRate = trd.CSTRate;
                        STRate = trd.STRate;
                        CessRate = 0;
                    }

                    // When the rate posts separately, each tax takes its sales account from the
                    // rate; otherwise each tax with a positive rate posts to SalesAccount, and a
                    // tax with a zero rate keeps its earlier account id.
                    if (trd.DoesNotPostToSalesAccount)
                    {
                        STAccountId = trd.ServiceTaxAccountIdForSales;
                        VATAccountId = trd.VATAccountIdForSales;
                        CSTAccountId = trd.CSTAccountIdForSales;
                        CessAccountId = trd.EdCessAccountIdForSales;
                    }
                    else
                    {
                        if (STRate > 0)
                            STAccountId = salesAccount.Id;

                        if (VATRate > 0)
                            VATAccountId = salesAccount.Id;

                        if (CSTRate > 0)
                            CSTAccountId = salesAccount.Id;

                        if (CessRate > 0)
                            CessAccountId = salesAccount.Id;
                    }

                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    CessRate = 0;
                    taxTypeId = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Runs only when the view model allows it for this product; otherwise rates, MRP and
        /// DiscRate keep their values. It needs a header price list with a positive Id and a rate
        /// entry for that list and the line's current unit, so Unit must be set first. Anything
        /// missing sets all six values to 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id))
            {
                DateTime headerDate = _viewModel._headerData.Date;
                long headerPriceListId = _viewModel._headerData.PriceList.Id;

                if (headerPriceListId > 0)
                {
                    List<ItemRatesData> ratesDataSource = _mph.GetMstRatesDataByGivenId(product.Id);
                    if (ratesDataSource.Count > 0)
                    {
                        // Keeps the latest entry effective on or before the header date for the
                        // header price list and the current unit.
                        var items = ratesDataSource.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                        List<ItemRatesData> rateList = items.ToList();

                        if (rateList.Count > 0)
                        {
                            // Setting Rate reruns the amount chain; DiscRate, set last, then
                            // recomputes the discount from the new Gross.
                            MRP = rateList[0].MRP;
                            MinRate = rateList[0].MinRate;
                            Rate = rateList[0].Rate;
                            MaxRate = rateList[0].MaxRate;
                            NLC = rateList[0].NLC;
                            DiscRate = rateList[0].DiscRate;
                        }
                        else
                        {
                            MRP = 0;
                            MinRate = 0;
                            Rate = 0;
                            MaxRate = 0;
                            NLC = 0;
                            DiscRate = 0;
                        }
                    }
                    else
                    {
                        MRP = 0;
                        MinRate = 0;
                        Rate = 0;
                        MaxRate = 0;
                        NLC = 0;
                        DiscRate = 0;
                    }
                }
                else
                {
                    MRP = 0;
                    MinRate = 0;
                    Rate = 0;
                    MaxRate = 0;
                    NLC = 0;
                    DiscRate = 0;
                }
            }
        }
    }
}

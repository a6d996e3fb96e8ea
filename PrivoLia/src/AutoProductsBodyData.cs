/*
 * Holds one editable product row of a sales document and keeps its amounts consistent. Every
 * setter goes through FirePropertyChanged, which notifies bindings and, for input properties,
 * recalculates dependent ones, so one assignment can cascade through several setters. Choosing a
 * product loads the dated rate and discount rate for the header's price list and the dated tax
 * rates for the header's tax class. Quantity and rate produce gross and discount; the discount and
 * tax rates produce the assessable value; that value yields the tax amounts, AssVal and Net, and
 * then the view model refreshes the grid footer. The header's Inclusive flag decides whether taxes
 * are added on top of the discounted gross or backed out of it.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class AutoProductsBodyData : INotifyPropertyChanged
    {
        #region Declarations

        /// <summary>
        /// Supplies the header settings (date, price list, tax class, inclusive flag, contra
        /// account), the footer's bill discount rate and the footer refresh; the cascades use it
        /// without null checks.
        /// </summary>
        private AutoSalesViewModel _viewModel;

        /// <summary>
        /// Starts as an empty ItemMstData rather than null, and the Product branch of
        /// FirePropertyChanged replaces an assigned null with an empty one as well.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal calcAssVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private string description = "";
        private decimal balance = 0;
        private string productGroup = "";
        private string productBrand = "";
        private string productCategory = "";
        private string productSubCategory = "";
        private string productType = "";
        private string productSubType = "";
        private string productStyle = "";
        private string productVariant = "";
        private string narration = "";
        private string code = "";
        private decimal stRate = 0;
        private decimal st = 0;
        private string hSN = "";
        private decimal cessRate = 0;
        private decimal cess = 0;
        private decimal assVal = 0;
        private decimal unitWeight = 0;
        public ObservableCollection<ChassisData> ChassisDataSource = new ObservableCollection<ChassisData>();
        private decimal grossMinusDisc;
        /// <summary>
        /// Ledger account ids for each tax slot, filled by SetTaxRates and SetProductTaxes; they
        /// are plain fields and raise no change notification.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long CessAccountId = 0;
        private bool isDiscHit = false;
        /// <summary>
        /// Re-entrancy flag for DiscData: while it is true, a Disc change does not recompute the
        /// row, so deriving DiscRate from Disc and Disc from DiscRate stops after one round.
        /// </summary>
        private bool isDiscRateHit = false;

        /// <summary>
        /// The empty-delegate initializer keeps the event non-null, so the null check in
        /// FirePropertyChanged passes and the recalculation cascade runs even when no binding has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        #region Properties
        /// <summary>
        /// Final taxable value of the row, written by the CalcAssVal branch; assigning it directly
        /// only notifies, because FirePropertyChanged has no branch for it.
        /// </summary>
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

        /// <summary>
        /// Like VATRate, CSTRate and STRate, a change here recomputes CalcAssVal, whose branch then
        /// recomputes every tax amount and Net.
        /// </summary>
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

        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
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

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        public decimal UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
            }
        }

        /// <summary>
        /// Setting this re-selects tax rates through SetTaxRates, because the GST helpers are given
        /// grossMinusDisc and qty.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        /// <summary>
        /// Qty and Rate both recompute Gross as qty × rate, reapply a positive DiscRate, and update
        /// GrossMinusDisc and CalcAssVal. Setters fire on every assignment, even of an unchanged
        /// value, so each one reruns its cascade.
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

        /// <summary>
        /// Assigning a product loads its dated rate and discount rate, re-selects tax rates and
        /// copies its HSN; a null is replaced with an empty ItemMstData, which runs the Product
        /// branch a second time.
        /// </summary>
        public ItemMstData Product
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

        public string Narration
        {
            get
            {
                return narration;
            }

            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }

        /// <summary>
        /// Auto-property with no change notification, so bindings are not told when it changes.
        /// </summary>
        public int RNo
        {
            get;
            set;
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

        public string ProductGroup
        {
            get
            {
                return productGroup;
            }

            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public string ProductBrand
        {
            get
            {
                return productBrand;
            }

            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get
            {
                return productCategory;
            }

            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get
            {
                return productSubCategory;
            }

            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get
            {
                return productType;
            }

            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public string ProductSubType
        {
            get
            {
                return productSubType;
            }

            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get
            {
                return productStyle;
            }

            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get
            {
                return productVariant;
            }

            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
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

        /// <summary>
        /// Computed by the Qty/Rate branch; assigning Gross directly only notifies and recalculates
        /// nothing.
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

        /// <summary>
        /// A discount amount entered here is turned back into DiscRate by DiscData, unless the
        /// change came from DiscData itself.
        /// </summary>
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

        /// <summary>
        /// Rounded assessable value; its setter is the step that computes the VAT, CST, ST and Cess
        /// amounts, AssVal and Net, and then refreshes the footer.
        /// </summary>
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

        #endregion

        /// <summary>
        /// Only stores the view model; nothing is computed until a property is assigned.
        /// </summary>
        public AutoProductsBodyData(AutoSalesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #region Functions

        #region Common

        /// <summary>
        /// Raises PropertyChanged first, then runs the branch for that property name; a null or
        /// empty name does nothing. Each branch assigns other properties through their setters, so
        /// calls nest: a Qty change sets Gross, possibly Disc (which runs DiscData and then the
        /// DiscRate branch), GrossMinusDisc (which reruns SetTaxRates, whose rate setters recompute
        /// CalcAssVal) and finally CalcAssVal itself. Taxes and Net may therefore be computed
        /// several times for one edit.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    decimal _caValue = 0;
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning a fresh ItemMstData re-enters this method for Product, so the
                        // lookups below run inside that call and again after it returns.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                        // Rate and DiscRate are set before the taxes, so their cascades first run
                        // on the old tax rates; SetTaxRates then recomputes CalcAssVal with the
                        // new ones. HSN is copied after both lookups.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        SetTaxRates();
                        HSN = product.HSN;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        Gross = GetGross();
                        // Only a positive DiscRate rescales the discount to the new gross; with
                        // DiscRate zero the existing Disc amount is kept. Example: gross 1000 and
                        // DiscRate 10 give Disc 100.
                        if (DiscRate > 0)
                        {
                            Disc = (gross * discRate) / 100;
                        }
                        GrossMinusDisc = gross - disc;
                        _caValue = GetAssessableValue();
                        CalcAssVal = Math.Round(_caValue, 2);
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A non-zero rate sets Disc rounded to two places, and the Disc branch
                        // converts it back through DiscData, so DiscRate can be rewritten to match
                        // the rounded amount. Example: gross 1000 and DiscRate 7.5 give Disc 75.00
                        // and DiscRate stays 7.5.
                        if (DiscRate != 0)
                        {
                            isDiscHit = true;
                            Disc = Math.Round((gross * discRate) / 100, 2);
                            GrossMinusDisc = gross - disc;
                        }
                        else
                        {
                            // A zero rate clears the discount only when one is set; that clearing
                            // recomputes GrossMinusDisc and CalcAssVal through the Disc branch.
                            if (Disc != 0)
                                Disc = 0;
                        }
                        isDiscHit = true;
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // Skipped while DiscData is converting between Disc and DiscRate, which
                        // stops the Disc, DiscRate, Disc loop after one pass.
                        if (!isDiscRateHit)
                        {
                            GrossMinusDisc = gross - disc;
                            _caValue = GetAssessableValue();
                            CalcAssVal = Math.Round(_caValue, 2);
                            DiscData();
                        }
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Any tax-rate change alters the inclusive back-calculation, so it is
                        // pushed into CalcAssVal, whose branch recomputes the tax amounts.
                        _caValue = GetAssessableValue();
                        CalcAssVal = Math.Round(_caValue, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        _caValue = GetAssessableValue();
                        CalcAssVal = Math.Round(_caValue, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        _caValue = GetAssessableValue();
                        CalcAssVal = Math.Round(_caValue, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        _caValue = GetAssessableValue();
                        CalcAssVal = Math.Round(_caValue, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Tax rates are re-selected because the GST helpers receive grossMinusDisc
                        // and qty.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Amounts use the unrounded assessable value, not the rounded CalcAssVal.
                        // Exclusive example: gross 1000 and Disc 100 give 900; VAT 9% and ST 9%
                        // give 81 each, so AssVal is 900 and Net is 1062.
                        _caValue = GetAssessableValue();
                        VAT = Math.Round((_caValue * vatRate) / 100, 2);
                        CST = Math.Round((_caValue * cstRate) / 100, 2);
                        ST = Math.Round((_caValue * stRate) / 100, 2);
                        Cess = Math.Round((_caValue * cessRate) / 100, 2);
                        if (_viewModel._headerData.Inclusive)
                        {
                            // In inclusive mode AssVal becomes GrossMinusDisc minus the rounded
                            // taxes, so Net comes back to GrossMinusDisc and any rounding
                            // difference lands in AssVal. Example: GrossMinusDisc 1180 with
                            // VATRate 9 and STRate 9 gives assessable 1000, taxes of 90 each,
                            // back-calculation 0, AssVal 1000 and Net 1180.
                            decimal _backCalvalue = GrossMinusDisc - (_caValue + vat + cst + st + cess);
                            AssVal = Math.Round(_caValue + _backCalvalue, 2);
                            Net = Math.Round(assVal + vat + cst + st + cess, 2);
                        }
                        else
                        {
                            AssVal = Math.Round(_caValue, 2);
                            Net = Math.Round(_caValue + vat + cst + st + cess, 2);
                        }
                        // Called on every recalculation of this row, so the footer totals follow
                        // each step of the cascade.
                        _viewModel.UpdateFooterDataForProductsGrid();
                    }
                }
            }
        }

        /// <summary>
        /// Picks the rate row for the header's price list with the latest EffectiveFrom not after
        /// the header date. Rate is set first, then DiscRate; the final DiscRate is the footer's
        /// bill discount rate when row-wise bill discount is enabled for the user, otherwise the
        /// row's own. With no rows or no match, Rate and DiscRate keep their previous values.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (Product.RatesDataSource.Count > 0)
            {
                var ratesDataList = Product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId));
                List<ItemRatesData> rates = ratesDataList.ToList();
                if (rates.Count > 0)
                {
                    Rate = rates[0].Rate;
                    // Each DiscRate assignment runs the DiscRate cascade, including this first one
                    // even when the option below replaces the value.
                    DiscRate = rates[0].DiscRate;
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = rates[0].DiscRate;
                    }
                }
            }
        }

        /// <summary>
        /// A product with no tax rows gets zero rates and account ids.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;
            if (Product.TaxesDataSource.Count > 0)
            {
                SetProductTaxes(headerDate, taxClass, Product.TaxesDataSource);
            }
            else
            {
                VATAccountId = 0;
                CSTAccountId = 0;
                STAccountId = 0;
                CessAccountId = 0;
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Takes the product's latest tax row effective by the header date for the header's tax
        /// class, then finds its tax-rate record in the session list by BaseData.Id. GST-type
        /// records fill VATRate and STRate from the helper plus cess, IGST-type records fill
        /// CSTRate plus cess, and other records copy the VAT, CST and ST rates with cess zero. When
        /// no row or record matches, all four rates become zero and the account ids keep their
        /// earlier values.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            IEnumerable<ItemTaxesData> _taxesDataSource = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate)
                                                                                .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> _productDataList = _taxesDataSource.ToList();
            if (_productDataList != null && _productDataList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                var list = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(_productDataList[0].TaxRates.Id));
                List<TalleTor.DataModel.TaxRatesData> _taxesRatesDataList = list.ToList();
                if (_taxesRatesDataList.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData _taxRatesData = _taxesRatesDataList[0];
                    TalleTor.Helpers.GSTHelper _gstTaxTypeHelper = new TalleTor.Helpers.GSTHelper();
                    if (_gstTaxTypeHelper.IsGSTTaxTypeId(_taxRatesData))
                    {
                        decimal _stRateTemp = 0;
                        // The helper returns the VAT-slot rate and passes the ST-slot rate through
                        // the out parameter; it is given grossMinusDisc and qty as inputs.
                        VATRate = _gstTaxTypeHelper.SetProductGSTTaxes(_taxRatesData, grossMinusDisc, qty, out _stRateTemp);
                        STRate = _stRateTemp;
                        CSTRate = 0;
                        CessRate = _taxRatesData.EdCessRate;
                    }
                    else if (_gstTaxTypeHelper.IsIGSTTaxType(_taxRatesData))
                    {
                        CSTRate = _gstTaxTypeHelper.SetProductIGSTTaxes(_taxRatesData, grossMinusDisc, qty);
                        VATRate = 0;
                        STRate = 0;
                        CessRate = _taxRatesData.EdCessRate;
                    }
                    else
                    {
                        VATRate = _taxRatesData.VATRate;
                        CSTRate = _taxRatesData.CSTRate;
                        STRate = _taxRatesData.STRate;
                        CessRate = 0;
                    }
                    // Records flagged DoesNotPostToSalesAccount supply their own sales-side
                    // account for each tax; otherwise each tax with a positive rate posts to the
                    // header's contra account, and a tax with a zero rate keeps its previous
                    // account id.
                    if (_taxRatesData.DoesNotPostToSalesAccount)
                    {
                        VATAccountId = _taxRatesData.VATAccountIdForSales;
                        CSTAccountId = _taxRatesData.CSTAccountIdForSales;
                        STAccountId = _taxRatesData.ServiceTaxAccountIdForSales;
                        CessAccountId = _taxRatesData.EdCessAccountIdForSales;
                    }
                    else
                    {
                        if (VATRate > 0)
                            VATAccountId = _viewModel._headerData.ContraAccount.BaseData.Id;
                        if (CSTRate > 0)
                            CSTAccountId = _viewModel._headerData.ContraAccount.BaseData.Id;
                        if (STRate > 0)
                            STAccountId = _viewModel._headerData.ContraAccount.BaseData.Id;
                        if (CessRate > 0)
                            CessAccountId = _viewModel._headerData.ContraAccount.BaseData.Id;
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
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Inclusive mode backs the taxes out of the discounted gross, using discRate rather than
        /// the Disc amount: gross 1180, DiscRate 0 and rates summing to 18 give 1180 × 100 / 118 =
        /// 1000. Exclusive mode returns gross minus Disc.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return ((gross - ((gross * discRate) / 100)) * 100) / (100 + vatRate + cstRate + stRate + cessRate);
            }
            else
                return gross - disc;
        }

        /// <summary>
        /// Derives DiscRate from a typed Disc amount: Disc 50 on gross 1000 gives DiscRate 5, whose
        /// cascade recomputes Disc as 50.00 while the flag blocks another pass. A zero or negative
        /// amount, or a gross that is not positive, resets Disc to 0, and DiscRate is zeroed only
        /// when gross is positive, so a rate set before any quantity is entered is kept.
        /// </summary>
        public void DiscData()
        {
            if (!isDiscRateHit)
            {
                isDiscRateHit = true;
                if (disc > 0 && gross > 0)
                {
                    DiscRate = (disc / gross) * 100;
                }
                else
                {
                    Disc = 0;
                    if (gross > 0)
                        DiscRate = 0;
                }
                // Cleared again so that the next edit of Disc is processed.
                isDiscRateHit = false;
            }
        }

        /// <summary>
        /// Unrounded product of quantity and rate; zero or negative inputs pass straight through.
        /// </summary>
        private decimal GetGross()
        {
            return qty * rate;
        }
        #endregion

        #endregion
    }
}

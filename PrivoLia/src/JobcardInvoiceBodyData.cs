/*
 * Holds one line of a jobcard invoice and keeps its amounts consistent as values are set. Every
 * notifying setter stores its value and calls FirePropertyChanged, which raises PropertyChanged
 * and then, keyed on the property name, recomputes dependent values through further setters, so
 * one assignment can cascade. On a product change, master data (unit, rate, discount rate, tax
 * rates, accounts, attributes) feeds Gross and Disc, then GrossMinusDisc, tax rates, CalcAssVal
 * and finally tax amounts and Net. The labour-charge (LC) fields run a parallel chain ending in
 * LCNet. The header data and lists of the owning view model and the LoginUserOptions flags steer
 * every step, and an issue type named "Warranty" zeroes the amounts.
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
    /// Most calculation paths read _viewModel._headerData without a null check, so the instance
    /// needs a non-null view model with header data before any product, quantity, rate or tax
    /// property is set.
    /// </summary>
    public class JobcardInvoiceBodyData : INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Supplies the header (Inclusive flag, date, price list, tax class, branch, location,
        /// storage bin, executives, contra account), the product, alias, issue-type and
        /// contra-account lists, and UpdateSummaryDataForJI, which recalculations call to refresh
        /// invoice totals.
        /// </summary>
        private AutoServiceViewModel _viewModel;
        /// <summary>
        /// Master-data lookups keyed by product Id: base unit and HSN, photo path, stock balances,
        /// rates, taxes, attributes and preferences.
        /// </summary>
        private MasterPropertiesHelper _mph = null;
        /// <summary>
        /// Converts between a product and its alias record and resolves a looked-up record to the
        /// matching instance in a view-model list.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Backing fields. Calculation methods sometimes write a backing field directly (discRate,
        /// lcDisc) so that the FirePropertyChanged branch for that property is not re-entered.
        /// </summary>
        private decimal issuedQty = 0;
        private decimal alreadyRetutnedQty = 0;
        private decimal returnedQty = 0;
        private decimal claimQty = 0;
        private decimal pendingQty = 0;
        private decimal balQty = 0;
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal inclRate = 0;
        private decimal gross = 0;
        private decimal inclGross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal inclDisc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private string lineInfo = string.Empty;
        private string narration = string.Empty;
        private string jobcardNo = string.Empty;
        private long jobcardTransId = 0;
        private string vehicle = string.Empty;
        private int send = 0;
        private int received = 0;

        private CommonMstData product = new CommonMstData();
        private string code = string.Empty;
        private string description = string.Empty;
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = String.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string imagePath = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData claim = new CommonMstData();
        private CommonMstData issueType = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private string barcode = string.Empty;
        private decimal balance = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;
        private int pendingTypeId = 0;
        private int jiRno = 0;
        private long jitransId = 0;
        private decimal totalST = 0;
        private decimal labourChargesRate = 0;
        private decimal lcGross = 0;
        private decimal totalNet = 0;
        private decimal editedQty = 0;
        private decimal lcSTRate = 0;
        private decimal lcST = 0;
        private decimal lcAssVal = 0;
        private decimal lcNet = 0;
        private decimal inclLCGross = 0;
        private decimal inclLCRate = 0;
        private decimal lcDiscRate = 0;
        private decimal lcDisc = 0;
        private decimal inclLCDisc = 0;
        private CommonMstData unit = new CommonMstData();
        private decimal maxDiscRate = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal lcCSTRate = 0;
        private decimal lcCST = 0;
        private decimal lcVATRate = 0;
        private decimal lcVAT = 0;
        /// <summary>
        /// Tax posting account for the CST amount, filled by SetTaxRates together with the other
        /// account ids below.
        /// </summary>
        public long CSTAccountId = 0;
        private decimal lcGrossMinusDisc = 0;
        private decimal calcAssVal = 0;
        private decimal lcCalcAssVal = 0;

        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Tax type of the tax-rate record matched in SetTaxRates; it is reset to 0 only when the
        /// record's id is missing from the session's tax-rate list.
        /// </summary>
        public int taxTypeId = 0;
        private decimal lcCessRate = 0;
        private decimal lcCess = 0;
        public long CessAccountId = 0;
        private string hSN = string.Empty;


        /// <summary>
        /// Re-entrancy guards for the Product/ProductAlias sync: each is true while its own branch
        /// is writing the other property, so the other branch does not write back and loop.
        /// </summary>
        private bool isProductAlias = false;
        private bool isProduct = false;
        private CommonMstData productAlias = new CommonMstData();

        /// <summary>
        /// Ledger ids the tax amounts post to; SetTaxRates sets them either from the tax-rate
        /// record's sales accounts or all to the line's contra account.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;

        /// <summary>
        /// Initialised with an empty delegate so the event can be raised directly, as UpdateLCGross
        /// does, even when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Backing fields for the selection and reference properties at the end of the class; the
        /// PendingType and PendingId setters raise no notification.
        /// </summary>
        private bool select = false;
        private int sequence = 0;
        private string voucherNo = string.Empty;
        private string date = string.Empty;
        private string customer = string.Empty;
        private string customerGroup = string.Empty;
        private int pendingType = 0;
        private long pendingId = 0;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        public bool isChecked = false;

        #endregion Members
        #region Constructors

        /// <summary>
        /// Each line gets its own helper instances; the view model is only stored, and the line
        /// does nothing until a property is set.
        /// </summary>
        public JobcardInvoiceBodyData(AutoServiceViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Raises PropertyChanged first and then runs the recalculation for the named property; a
        /// null or empty name does nothing. The branches set further properties whose setters call
        /// back into this method, so the work runs depth-first, and changing the order of
        /// assignments inside a branch changes which values the nested steps see.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Scratch value for the unrounded assessable value that CalcAssVal receives
                    // after rounding to two places.
                    decimal cvalue = 0;

                    // A null product becomes an empty CommonMstData; that assignment re-enters
                    // this method through the setter before the outer call carries on with the
                    // steps below.
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null) { Product = new CommonMstData(); }
                        if (Product != null)
                        {

                            // The contra account is chosen before the amounts are rebuilt because
                            // SetTaxRates, reached from UpdateValuesByProductChange, may copy
                            // contraAccount.Id into every tax account id.
                            if (LoginUserOptions.EnableProductWiseSalesAccounts)
                            {
                                SetSalesAccountWhenProductChanged();
                            }
                            UpdateValuesByProductChange();
                            GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                        }
                        // Skipped while the ProductAlias branch is driving this change
                        // (isProductAlias), so the alias is not rewritten from the product it just
                        // produced.
                        if (LoginUserOptions.EnableMasterAlias && !isProductAlias)
                        {
                            isProduct = true;
                            CommonMstData igData = lh.GetMasterAliasDataFromDataBaseUsingMstId(product.Id.ToString());
                            // A found alias is swapped for the equal entry in the view model's
                            // alias list so a bound selector sees one of its own items; otherwise
                            // null is assigned, which the ProductAlias branch turns into an empty
                            // object without touching Product while isProduct is set.
                            if (igData != null && igData.Id > 0)
                                ProductAlias = lh.ValidateWithGivenIdAndList(igData, _viewModel.ProductAliasList);
                            else
                                ProductAlias = null;
                            isProduct = false;
                        }
                    }
                    else if (propertyName.Equals("ProductAlias"))
                    {
                        // Same null-to-empty rule as Product; the alias then drives Product only
                        // when the master-alias option is on and the change did not start from
                        // Product.
                        if (ProductAlias == null) { ProductAlias = new CommonMstData(); }
                        if (LoginUserOptions.EnableMasterAlias && !isProduct)
                        {
                            isProductAlias = true;
                            // An alias with Id 0 clears Product to null, which the Product branch
                            // replaces with an empty object and recalculates as an empty line.
                            if (ProductAlias.Id > 0)
                            {
                                // This local shadows the product field; it holds the raw database
                                // record before it is matched against the view model's product
                                // list.
                                CommonMstData product = lh.GetMasterDataFromDataBaseUsingMstId(ProductAlias.Id.ToString());
                                Product = lh.ValidateWithGivenIdAndList(product, _viewModel.ProductList);
                            }
                            else
                                Product = null;
                            isProductAlias = false;
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        UpdateQtyRateChange();
                        if (propertyName.Equals("Qty"))
                            UpdateLCGross();
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // With the max-discount option the rate is kept only when it is non-zero,
                        // a maximum is known, a price list is selected and the rate does not
                        // exceed the maximum. Example: gross 1000, DiscRate 5, MaxDiscRate 10
                        // gives Disc 50.00; DiscRate 12 gives discRate 0 and Disc 0.
                        if (LoginUserOptions.EnableMaxDiscinJI)
                        {
                            if (DiscRate != decimal.Zero && MaxDiscRate != decimal.Zero && _viewModel._headerData.PriceList.Id > 0 && DiscRate <= MaxDiscRate)
                            {
                                // Assigning Disc runs the "Disc" branch below, which recomputes
                                // GrossMinusDisc and the assessable value.
                                Disc = Math.Round(gross * discRate / 100, 2);
                            }
                            else
                            {
                                // Written to the backing field so the "DiscRate" branch is not
                                // entered again; bound views are not notified of this reset.
                                discRate = 0;
                                Disc = decimal.Zero;
                            }
                        }
                        else
                        {
                            if (DiscRate != decimal.Zero)
                            {
                                Disc = Math.Round(gross * discRate / 100, 2);
                            }
                            else
                            {
                                Disc = decimal.Zero;
                            }
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // The IssueType name comparison is exact and case-sensitive. For
                        // "Warranty" the item amounts are zeroed and the summary refreshed
                        // immediately, while the tax amounts are left to the CalcAssVal branch.
                        if (this.IssueType.Name.Equals("Warranty"))
                        {
                            Gross = decimal.Zero;
                            GrossMinusDisc = decimal.Zero;
                            CalcAssVal = decimal.Zero;
                            Net = decimal.Zero;
                            _viewModel.UpdateSummaryDataForJI();
                        }
                        else
                        {
                            // Derived from discRate rather than from the Disc amount, and left
                            // unrounded: gross 361.50 at 10 % gives 325.35. Setting it runs
                            // SetTaxRates before the assessable value is recomputed below.
                            GrossMinusDisc = gross - gross * discRate / 100;
                            SetInclFields();
                            cvalue = GetAssessableValue();
                            CalcAssVal = Math.Round(cvalue, 2);
                        }
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // A change to any item tax rate changes the inclusive divisor in
                        // GetAssessableValue; setting CalcAssVal then runs UpdateAssValChange.
                        cvalue = GetAssessableValue();
                        CalcAssVal = Math.Round(cvalue, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        cvalue = GetAssessableValue();
                        CalcAssVal = Math.Round(cvalue, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // The GST helper takes the discounted amount and qty as inputs, so the tax
                        // rates are derived again whenever that amount changes.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        cvalue = GetAssessableValue();
                        CalcAssVal = Math.Round(cvalue, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        cvalue = GetAssessableValue();
                        CalcAssVal = Math.Round(cvalue, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        cvalue = GetAssessableValue();
                        CalcAssVal = Math.Round(cvalue, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        cvalue = GetAssessableValue();
                        CalcAssVal = Math.Round(cvalue, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // The rounded assessable value is the trigger for computing the tax
                        // amounts, Net and TotalNet in UpdateAssValChange.
                        UpdateAssValChange();
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // Kept non-null because SetTaxRates reads contraAccount.Id when tax is
                        // posted to the line's own account.
                        if (ContraAccount == null) { ContraAccount = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("IssueType"))
                    {
                        // A null issue type becomes an empty object so the many IssueType.Name
                        // checks have an object to read. Switching to or from "Warranty" rebuilds
                        // both the item amounts (AssignNetValue) and the labour amounts
                        // (UpdateLCGross).
                        if (IssueType == null) { IssueType = new CommonMstData(); }
                        if (IssueType != null)
                        {
                            AssignNetValue();
                            UpdateLCGross();
                        }
                    }
                    else if (propertyName.Equals("Claim"))
                    {
                        if (Claim == null) { Claim = new CommonMstData(); }

                    }
                    else if (propertyName.Equals("Send"))
                    {

                    }
                    else if (propertyName.Equals("LabourChargesRate"))
                    {
                        UpdateLCGross();
                    }
                    else if (propertyName.Equals("LCDiscRate"))
                    {
                        // Only a positive rate produces a discount: lcGross 400 at 10 % gives
                        // LCDisc 40.00. The LCDisc setter then runs UpdateLCGross.
                        if (LCDiscRate > 0) LCDisc = Math.Round(lcGross * lcDiscRate / 100, 2); else LCDisc = decimal.Zero;
                    }
                    else if (propertyName.Equals("LCDisc"))
                    {
                        UpdateLCGross();
                    }
                    else if (propertyName.Equals("LCCalcAssVal"))
                    {
                        // The labour assessable value is the trigger for the labour tax amounts,
                        // LCNet and TotalNet.
                        UpdateLCNet();
                    }
                    else if (propertyName.Equals("LCSTRate") || propertyName.Equals("LCCSTRate") || propertyName.Equals("LCVATRate") || propertyName.Equals("LCCessRate"))
                    {
                        // Any labour tax-rate change alters the divisor in GetLCAssVal; the
                        // recomputed value then runs UpdateLCNet through the LCCalcAssVal branch.
                        LCCalcAssVal = GetLCAssVal();
                    }
                    else if (propertyName.Equals("LCGrossMinusDisc"))
                    {
                        // Rederives both item and labour tax rates, since SetTaxRates sets both
                        // sets in one pass.
                        SetTaxRates();
                    }
                }
            }
        }
        /// <summary>
        /// Labour charges apply only when the product-wise LC option is on and the issue type is
        /// not "Warranty"; otherwise the three labour amounts are zero. Example: qty 2, labour rate
        /// 250, LC discount 10 % gives LCGross 500, lcDisc 50.00, LCGrossMinusDisc 450. The
        /// inclusive display fields are refreshed in every case.
        /// </summary>
        public void UpdateLCGross()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                LCGross = decimal.Zero;
                LCGrossMinusDisc = decimal.Zero;
                LCCalcAssVal = decimal.Zero;
            }
            else
            {
                if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                {
                    LCGross = qty * labourChargesRate;
                    if (lcDiscRate > 0)
                    {
                        // Written to the backing field and announced with a direct event call
                        // instead of the LCDisc setter, whose branch would call this method again.
                        lcDisc = Math.Round(lcGross * lcDiscRate / 100, 2);
                        PropertyChanged(this, new PropertyChangedEventArgs("LCDisc"));
                    }
                    // Setting LCGrossMinusDisc runs SetTaxRates, and the LCCalcAssVal assignment
                    // that follows runs UpdateLCNet, so the labour taxes use the fresh rates.
                    LCGrossMinusDisc = lcGross - lcGross * lcDiscRate / 100;
                    LCCalcAssVal = GetLCAssVal();
                }
                else
                {
                    LCGross = decimal.Zero;
                    LCGrossMinusDisc = decimal.Zero;
                    LCCalcAssVal = decimal.Zero;
                }
            }
            // Runs after every branch so the display values follow even zeroed labour amounts.
            SetLCInclFields();
        }
        /// <summary>
        /// Computes labour taxes from the unrounded labour assessable value and folds them into
        /// LCNet, TotalST and TotalNet. Exclusive example: value 450 with LCSTRate 9 and LCVATRate
        /// 9 gives LCST 40.50, LCVAT 40.50 and LCNet 531.00. Under "Warranty" all labour taxes and
        /// TotalST are zero and TotalNet equals Net.
        /// </summary>
        public void UpdateLCNet()
        {
            SetLCInclFields();
            if (IssueType.Name.Equals("Warranty"))
            {
                LCST = decimal.Zero;
                LCVAT = decimal.Zero;
                LCCST = decimal.Zero;
                LCCess = decimal.Zero;
                LCNet = decimal.Zero;
                TotalST = decimal.Zero;
                TotalNet = Net + LCNet;
            }
            else
            {
                if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                {
                    decimal cAssValue = GetLCAssVal();

                    LCST = Math.Round(lcSTRate * cAssValue / 100, 2);
                    LCVAT = Math.Round(lcVATRate * cAssValue / 100, 2);
                    LCCST = Math.Round(lcCSTRate * cAssValue / 100, 2);
                    LCCess = Math.Round(lcCessRate * cAssValue / 100, 2);
                    // TotalST adds the item ST with its two cesses to the labour ST; the branch
                    // without LC leaves out the labour part.
                    TotalST = st + shEdCess + edCess + lcST;

                    if (_viewModel._headerData.Inclusive)
                    {
                        // Inclusive pricing: the rounding gap between the discounted labour amount
                        // and its rounded parts is added back to LCAssVal. Example: 500 less 50 at
                        // 9 % + 9 % gives 381.3559…, LCST 34.32 and LCVAT 34.32, a gap of 0.0041,
                        // LCAssVal 381.36 and LCNet exactly 450.00.
                        decimal discount = lcGross - lcDisc - (cAssValue + lcST + lcVAT + lcCST + lcCess);
                        LCAssVal = Math.Round(cAssValue + discount, 2);
                        LCNet = lcAssVal + lcST + lcVAT + lcCST + lcCess;
                    }
                    else
                    {
                        LCAssVal = Math.Round(cAssValue, 2);
                        // Exclusive pricing adds the taxes on top of the discounted labour amount;
                        // LCNet is not rounded beyond its rounded tax parts.
                        LCNet = cAssValue + lcST + lcVAT + lcCST + lcCess;
                    }
                    TotalNet = Net + LCNet;
                }
                else
                {
                    LCST = decimal.Zero;
                    LCVAT = decimal.Zero;
                    LCCST = decimal.Zero;
                    LCCess = decimal.Zero;
                    TotalST = st + shEdCess + edCess;
                    LCNet = decimal.Zero;
                    TotalNet = Net + LCNet;
                }
            }

            if (_viewModel != null)
            {
                _viewModel.UpdateSummaryDataForJI();
            }
        }
        /// <summary>
        /// Returns the labour amount before tax, unrounded. With inclusive pricing the tax is taken
        /// out of (lcGross − lcDisc): 450 × 100 / 118 = 381.3559… for 18 % in total. Otherwise the
        /// discounted amount is returned as is.
        /// </summary>
        private decimal GetLCAssVal()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (lcGross - lcDisc) * 100 / (100 + lcSTRate + lcVATRate + lcCSTRate + lcCessRate);
            }
            else
                return lcGross - lcDisc;
        }
        /// <summary>
        /// For "Warranty" every item amount and the discount are zeroed. Otherwise Gross = qty ×
        /// rate and Disc = gross × discRate / 100, rounded: 3 × 120.50 = 361.50 and 10 % gives
        /// 36.15. Setting Disc already runs its own branch. The assignments below then set
        /// GrossMinusDisc (running SetTaxRates) and CalcAssVal (running UpdateAssValChange) once
        /// more, so the final amounts use the tax rates as they stand after this call.
        /// </summary>
        public void UpdateQtyRateChange()
        {
            decimal cvalue = 0;
            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = decimal.Zero;
                GrossMinusDisc = decimal.Zero;
                CalcAssVal = decimal.Zero;
                SetInclFields();
                Net = decimal.Zero;
                Disc = decimal.Zero;
                _viewModel.UpdateSummaryDataForJI();
            }
            else
            {
                Gross = GetGross();
                Disc = Math.Round(gross * discRate / 100, 2);

                GrossMinusDisc = gross - gross * discRate / 100;
                cvalue = GetAssessableValue();
                CalcAssVal = Math.Round(cvalue, 2);
                SetInclFields();
                _viewModel.UpdateSummaryDataForJI();
            }
        }
        /// <summary>
        /// Tax amounts are computed on the unrounded assessable value. ST, VAT, CST and Cess are
        /// percentages of it, while EdCess and SHEdCess are percentages of the rounded ST. Example,
        /// exclusive: 1000 at ST 12 %, EdCess 2 %, SHEdCess 1 % gives ST 120, EdCess 2.40, SHEdCess
        /// 1.20 and Net 1123.60.
        /// </summary>
        public void UpdateAssValChange()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                SetInclFields();
                VAT = decimal.Zero;
                ST = decimal.Zero;
                EdCess = decimal.Zero;
                SHEdCess = decimal.Zero;
                CST = decimal.Zero;
                Net = decimal.Zero;
                Cess = decimal.Zero;
                TotalNet = Net + LCNet;
            }
            else
            {
                // Recomputed from gross and disc instead of reading the rounded CalcAssVal, so
                // taxes are based on the full-precision figure.
                decimal cAssValue = GetAssessableValue();
                SetInclFields();
                ST = Math.Round(cAssValue * stRate / 100, 2);

                // Uses the backing st just set above, so ST must be assigned before the cesses.
                EdCess = Math.Round(st * edCessRate / 100, 2);
                SHEdCess = Math.Round(st * shEdCessRate / 100, 2);

                VAT = Math.Round(cAssValue * vatRate / 100, 2);
                CST = Math.Round(cAssValue * cstRate / 100, 2);
                Cess = Math.Round(cAssValue * cessRate / 100, 2);

                if (_viewModel._headerData.Inclusive)
                {
                    // Inclusive pricing: the rounding gap is pushed into AssVal so Net equals
                    // grossMinusDisc. Example: 1000 at 9 % + 9 % gives 847.4576…, ST 76.27 and VAT
                    // 76.27, a gap of 0.0024, AssVal 847.46 and Net 1000.00.
                    decimal discount = grossMinusDisc - (cAssValue + st + edCess + shEdCess + vat + cst + cess);
                    AssVal = Math.Round(cAssValue + discount, 2);
                    Net = Math.Round(assVal + st + edCess + shEdCess + vat + cst + cess, 2);
                }
                else
                {
                    AssVal = Math.Round(cAssValue, 2);
                    Net = Math.Round(cAssValue + st + edCess + shEdCess + vat + cst + cess, 2);
                }
                // Uses the labour ST as last computed by UpdateLCNet, so labour amounts calculated
                // later are not reflected here until this method runs again.
                TotalST = ST + SHEdCess + EdCess + lcST;
                TotalNet = Net + LCNet;
            }

            if (_viewModel != null)
            {
                _viewModel.UpdateSummaryDataForJI();
            }
        }

        /// <summary>
        /// Unrounded; any rounding happens in the discount and tax steps that use it.
        /// </summary>
        public decimal GetGross()
        {
            return qty * rate;
        }
        /// <summary>
        /// With inclusive pricing the tax is taken out of (gross − disc). The divisor is 100 plus
        /// every item rate, with the two cesses entering as a percentage of the ST rate. Example:
        /// ST 12, EdCess 2, SHEdCess 1 gives 100 + 12 + 0.36 = 112.36, so 1123.60 becomes 1000.
        /// With all rates zero the value equals gross − disc. The result is unrounded.
        /// </summary>
        public decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (gross - disc) * 100 / (100 + stRate + stRate * (edCessRate + shEdCessRate) / 100 + vatRate + cstRate + cessRate);
            }
            else
                return gross - disc;
        }
        /// <summary>
        /// Under "Warranty" only some amounts are zeroed directly; setting Disc also runs the Disc
        /// branch, which zeroes GrossMinusDisc, CalcAssVal and Net and refreshes the summary.
        /// Otherwise the full quantity/rate recalculation runs.
        /// </summary>
        public void AssignNetValue()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = decimal.Zero;
                Net = decimal.Zero;
                VAT = decimal.Zero;
                ST = decimal.Zero;
                CST = decimal.Zero;
                Disc = decimal.Zero;
            }
            else
            {
                UpdateQtyRateChange();
            }
        }
        /// <summary>
        /// Fills the tax-exclusive display values. Inclusive and qty &gt; 0: InclGross = gross ×
        /// 100 / divisor, InclRate = InclGross / qty and InclDisc is disc scaled by the same ratio.
        /// Example: gross 1123.60, disc 112.36, divisor 112.36 and qty 4 give 1000, 250 and 100.
        /// Inclusive with qty 0 or less leaves them as they were; exclusive copies gross, rate and
        /// disc.
        /// </summary>
        public void SetInclFields()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                // Under "Warranty" the rate shown is derived from the previous InclGross before it
                // is zeroed below, or the plain rate when prices are exclusive.
                if (_viewModel._headerData.Inclusive)
                {
                    if (qty > 0)
                    {
                        if (qty > 0)
                        {
                            InclRate = inclGross / qty;
                        }
                        else
                        {
                            InclRate = rate;
                        }
                    }
                }
                else
                {
                    InclRate = rate;
                }
                InclGross = decimal.Zero;
                InclDisc = decimal.Zero;
            }
            else
            {
                if (_viewModel._headerData.Inclusive)
                {
                    if (qty > 0)
                    {
                        InclGross = gross * 100 / (100 + stRate + stRate * (edCessRate + shEdCessRate) / 100 + vatRate + cstRate + cessRate);
                        if (qty > 0)
                        {
                            InclRate = inclGross / qty;
                        }
                        else
                        {
                            InclRate = rate;
                        }
                        InclDisc = inclGross - calcAssVal;
                        // The discount is scaled by InclGross / gross; a zero gross falls back to
                        // the raw discount so nothing is divided by zero.
                        if (gross > 0)
                        {
                            InclDisc = inclGross * disc / gross;
                        }
                        else
                        {
                            InclDisc = disc;
                        }
                    }
                }
                else
                {
                    InclGross = gross;
                    InclRate = rate;
                    InclDisc = disc;
                }
            }
        }

        /// <summary>
        /// Labour-charge counterpart of SetInclFields. The divisor is 100 plus the four labour
        /// rates, with no cess-on-ST term, and the per-unit value still divides by the item qty.
        /// </summary>
        public void SetLCInclFields()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                if (_viewModel._headerData.Inclusive)
                {
                    if (qty > 0)
                    {
                        if (qty > 0)
                        {
                            InclLCRate = inclLCGross / qty;
                        }
                        else
                        {
                            InclLCRate = labourChargesRate;
                        }
                    }
                }
                else
                {
                    InclLCRate = labourChargesRate;
                }
                InclLCGross = decimal.Zero;
                InclLCDisc = decimal.Zero;
            }
            else
            {
                if (_viewModel._headerData.Inclusive)
                {
                    if (qty > 0)
                    {
                        InclLCGross = lcGross * 100 / (100 + lcSTRate + lcVATRate + lcCSTRate + lcCessRate);
                        if (qty > 0)
                        {
                            InclLCRate = InclLCGross / qty;
                        }
                        else
                        {
                            InclLCRate = labourChargesRate;
                        }
                        InclLCDisc = inclLCGross - lcCalcAssVal;
                        // Scales the labour discount by InclLCGross / lcGross; a zero labour gross
                        // falls back to lcDisc so nothing is divided by zero.
                        if (lcGross > 0)
                        {
                            InclLCDisc = inclLCGross * lcDisc / lcGross;
                        }
                        else
                        {
                            InclLCDisc = lcDisc;
                        }
                    }
                }
                else
                {
                    InclLCRate = labourChargesRate;
                    InclLCGross = lcGross;
                    InclLCDisc = lcDisc;
                }
            }
        }
        /// <summary>
        /// The order matters. Unit is set before the rate lookup because rates are filtered by
        /// Unit.Id. Rate and DiscRate are set before SetTaxRates so the GST helper sees the new
        /// discounted amount. Choosing the "Paid" issue type then rebuilds the item and labour
        /// amounts through the IssueType branch.
        /// </summary>
        public void UpdateValuesByProductChange()
        {
            Code = product.Code;
            Description = product.Description;
            ProductGroup = product.Group.Name;

            MstBaseUnitData baseData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
            Unit = baseData.BaseUnit;
            HSN = baseData.HSN;

            // Stock balance for the header's branch, location and storage bin; it is zero unless
            // all four ids are positive and a matching record exists.
            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, product);

            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
            SetTaxRates();

            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
            {
                UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange();
            }
            else
            {
                // Without category-wise revenue management every line takes the header's
                // executive.
                Executive = _viewModel._headerData.Executive;
            }
            // The first issue type named exactly "Paid" is selected; without one the current issue
            // type stays.
            List<CommonMstData> itList = _viewModel.IssueTypeList.Where(x => x.Name.Equals("Paid")).ToList();
            if (itList != null && itList.Count > 0)
            {
                IssueType = itList[0];
            }
            SetProductAttributes();
        }
        /// <summary>
        /// Returns the Balance of the first balance record that matches branch, location and
        /// storage bin, for example the bin-2 record when storageBinId is 2. A zero id, no records
        /// or no match all give 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> balanceList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balanceList != null && balanceList.Count > 0)
                {
                    List<ItemBalanceData> selectedList = balanceList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (selectedList != null && selectedList.Count > 0)
                    {
                        return selectedList[0].Balance;
                    }
                }
                else
                    return decimal.Zero;
            }
            return decimal.Zero;
        }
        /// <summary>
        /// Picks the executive whose ParentId equals the product's attribute category, checking
        /// ServiceExecutive1 through ServiceExecutive5 in order and skipping entries with Id 0.
        /// Example: category 7, executive 1 under category 3 and executive 2 under 7 gives
        /// executive 2. With no match the header's ServiceExecutive is used; with no attribute
        /// record Executive is left unchanged.
        /// </summary>
        public void UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange()
        {
            ItemAttributesData costCatData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            if (costCatData != null)
            {
                long cachedCatId = costCatData.Category.Id;
                CommonMstData givenExec = new CommonMstData();
                if (_viewModel._headerData.ServiceExecutive1.ParentId == cachedCatId && _viewModel._headerData.ServiceExecutive1.Id > 0)
                {
                    givenExec = _viewModel._headerData.ServiceExecutive1;
                }
                else if (_viewModel._headerData.ServiceExecutive2.ParentId == cachedCatId && _viewModel._headerData.ServiceExecutive2.Id > 0)
                {
                    givenExec = _viewModel._headerData.ServiceExecutive2;
                }
                else if (_viewModel._headerData.ServiceExecutive3.ParentId == cachedCatId && _viewModel._headerData.ServiceExecutive3.Id > 0)
                {
                    givenExec = _viewModel._headerData.ServiceExecutive3;
                }
                else if (_viewModel._headerData.ServiceExecutive4.ParentId == cachedCatId && _viewModel._headerData.ServiceExecutive4.Id > 0)
                {
                    givenExec = _viewModel._headerData.ServiceExecutive4;
                }
                else if (_viewModel._headerData.ServiceExecutive5.ParentId == cachedCatId && _viewModel._headerData.ServiceExecutive5.Id > 0)
                {
                    givenExec = _viewModel._headerData.ServiceExecutive5;
                }
                else
                {
                    givenExec = _viewModel._headerData.ServiceExecutive;
                }
                Executive = givenExec;
            }
        }
        /// <summary>
        /// Chooses the product's tax record for the header's tax class that is most recently
        /// effective on or before the header date, and resolves it against the session's tax-rate
        /// list. Each rate is set through its setter, so every assignment recalculates the
        /// assessable value. Labour rates are set only with the product-wise LC option. The GST
        /// helper splits GST between VATRate and the out STRate, and IGST goes to CSTRate; both
        /// take Cess from the record's EdCessRate.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;
            List<ItemTaxesData> taxesList = _mph.GetMstTaxesDataByGivenId(Product.Id);
            if (taxesList != null && taxesList.Count > 0)
            {
                // Sorted newest first before filtering, so element 0 is the latest applicable
                // record. With records effective from T1 and a later T2, a header date after T2
                // picks T2 and one between them picks T1.
                IEnumerable<ItemTaxesData> enit = taxesList.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
                List<ItemTaxesData> taxList = enit.ToList();
                if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TalleTor.DataModel.TaxRatesData> taxRatesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (taxRatesList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData taxRate = taxRatesList[0];
                        taxTypeId = taxRate.TaxTypeId;

                        TalleTor.Helpers.GSTHelper gsth = new TalleTor.Helpers.GSTHelper();
                        if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                        {
                            if (gsth.IsGSTTaxTypeId(taxRate))
                            {
                                // Local out target that shadows the stRate field; it is copied
                                // into the setter on the next line.
                                decimal stRate = 0;
                                LCVATRate = gsth.SetProductGSTTaxes(taxRate, lcGross - lcDisc, qty, out stRate);
                                LCSTRate = stRate;
                                LCCSTRate = decimal.Zero;
                                LCCessRate = taxRate.EdCessRate;
                            }
                            else if (gsth.IsIGSTTaxType(taxRate))
                            {
                                LCCSTRate = gsth.SetProductIGSTTaxes(taxRate, lcGross - lcDisc, qty);
                                LCVATRate = decimal.Zero;
                                LCSTRate = decimal.Zero;
                                LCCessRate = taxRate.EdCessRate;
                            }
                            else
                            {
                                LCSTRate = taxRate.STRate;
                                LCCessRate = decimal.Zero;
                            }
                        }
                        // Item rates are derived from grossMinusDisc and qty, so GrossMinusDisc
                        // must be current before this call, as UpdateValuesByProductChange
                        // arranges.
                        if (gsth.IsGSTTaxTypeId(taxRate))
                        {
                            decimal stRate = 0;
                            VATRate = gsth.SetProductGSTTaxes(taxRate, grossMinusDisc, qty, out stRate);
                            STRate = stRate;
                            CSTRate = decimal.Zero;
                            CessRate = taxRate.EdCessRate;
                        }
                        else if (gsth.IsIGSTTaxType(taxRate))
                        {
                            CSTRate = gsth.SetProductIGSTTaxes(taxRate, grossMinusDisc, qty);
                            VATRate = decimal.Zero;
                            STRate = decimal.Zero;
                            CessRate = taxRate.EdCessRate;
                        }
                        else
                        {
                            VATRate = taxRate.VATRate;
                            STRate = taxRate.STRate;
                            EdCessRate = taxRate.EdCessRate;
                            SHEdCessRate = taxRate.SHEdCessRate;
                            CessRate = decimal.Zero;

                        }
                        // When the tax rate posts to its own ledgers the sales-side account ids
                        // are used, with cess sharing the EdCess account. Otherwise all six tax
                        // accounts take the line's contra account id.
                        if (taxRate.DoesNotPostToSalesAccount)
                        {
                            STAccountId = taxRate.ServiceTaxAccountIdForSales;
                            EdCessAccountId = taxRate.EdCessAccountIdForSales;
                            SHEdCessAccountId = taxRate.SHEdCessAccountIdForSales;
                            VATAccountId = taxRate.VATAccountIdForSales;
                            CSTAccountId = taxRate.CSTAccountIdForSales;
                            CessAccountId = taxRate.EdCessAccountIdForSales;
                        }
                        else
                        {
                            STAccountId = contraAccount.Id;
                            EdCessAccountId = contraAccount.Id;
                            SHEdCessAccountId = contraAccount.Id;
                            VATAccountId = contraAccount.Id;
                            CSTAccountId = contraAccount.Id;
                            CessAccountId = contraAccount.Id;
                        }
                    }
                    else
                    {
                        // The record names a tax rate that is not in the session list: every rate
                        // and taxTypeId are zeroed.
                        STRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                        VATRate = decimal.Zero;
                        LCSTRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        LCVATRate = decimal.Zero;
                        LCCSTRate = decimal.Zero;
                        CessRate = decimal.Zero;
                        LCCessRate = decimal.Zero;
                        taxTypeId = 0;
                    }
                }
                else
                {
                    // No record fits the date and tax class, or the session list is empty: every
                    // rate is zeroed but taxTypeId keeps its previous value.
                    STRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                    VATRate = decimal.Zero;
                    LCSTRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    LCVATRate = decimal.Zero;
                    LCCSTRate = decimal.Zero;
                    CessRate = decimal.Zero;
                    LCCessRate = decimal.Zero;
                }
            }
            else
            {
                // The product has no tax records at all.
                STRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
                VATRate = decimal.Zero;
                LCSTRate = decimal.Zero;
                CSTRate = decimal.Zero;
                LCVATRate = decimal.Zero;
                LCCSTRate = decimal.Zero;
                CessRate = decimal.Zero;
                LCCessRate = decimal.Zero;
            }
        }
        /// <summary>
        /// Reads the newest rate effective on or before the header date for the header's price list
        /// and the line's Unit. Setting Rate and DiscRate triggers their recalculation branches.
        /// DiscRate is assigned before MaxDiscRate, so the max-discount check in the DiscRate
        /// branch uses whatever MaxDiscRate held at that moment. With the
        /// DoNotFetchRatesFromProductMst option the list stays empty and every value becomes zero.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            List<ItemRatesData> rateList = new List<ItemRatesData>();
            if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                rateList = _mph.GetMstRatesDataByGivenId(Product.Id);

            if (rateList != null && rateList.Count > 0)
            {
                IEnumerable<ItemRatesData> enir = rateList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(Unit.Id));
                List<ItemRatesData> ratesList = enir.ToList();
                if (ratesList.Count > 0)
                {
                    Rate = ratesList[0].Rate;
                    DiscRate = ratesList[0].DiscRate;
                    // MaxDiscRate and LabourChargesRate are taken from the record only when their
                    // options are on; otherwise they keep their previous values.
                    if (LoginUserOptions.EnableMaxDiscinJI)
                    {
                        MaxDiscRate = ratesList[0].MaxRate;
                    }
                    if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                    {
                        LabourChargesRate = ratesList[0].NLC;
                    }
                }
                else
                {
                    // No matching rate: all four values are zeroed, and setting LabourChargesRate
                    // also rebuilds the labour amounts.
                    Rate = decimal.Zero;
                    DiscRate = decimal.Zero;
                    LabourChargesRate = decimal.Zero;
                    MaxDiscRate = decimal.Zero;
                }
            }
            else
            {
                Rate = decimal.Zero;
                DiscRate = decimal.Zero;
                LabourChargesRate = decimal.Zero;
                MaxDiscRate = decimal.Zero;
            }
        }
        /// <summary>
        /// Sets the contra account from the product's preferred sales account when the view model
        /// lists it with a positive Id. Otherwise it falls back to the header's contra account, or
        /// to an empty object when that has Id 0. If the product has no preference record,
        /// ContraAccount is left unchanged.
        /// </summary>
        public void SetSalesAccountWhenProductChanged()
        {
            ItemPreferencesData prefData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
            if (prefData != null)
            {
                List<CommonMstData> caList = _viewModel.ContraAccountList.Where(x => x.Id.Equals(prefData.SalesAccount.BaseData.Id)).ToList();
                if (caList != null && caList.Count > 0)
                {
                    foreach (CommonMstData cms in caList)
                    {
                        if (cms.Id > 0)
                        {
                            ContraAccount = caList[0];
                        }
                        else
                        {
                            if (_viewModel._headerData.ContraAccount.Id > 0)
                            {
                                ContraAccount = _viewModel._headerData.ContraAccount;
                            }
                            else
                            {
                                ContraAccount = null;
                                ContraAccount = new CommonMstData();
                            }
                        }
                    }
                }
                else
                {
                    if (_viewModel._headerData.ContraAccount.Id > 0)
                    {
                        ContraAccount = _viewModel._headerData.ContraAccount;
                    }
                    else
                    {
                        ContraAccount = null;
                        ContraAccount = new CommonMstData();
                    }
                }
            }
        }
        /// <summary>
        /// Copies the product group and the attribute names (brand, category, type, sub-type,
        /// style, variant) onto the line; ProductSubCategroy is not set here. The executive is then
        /// chosen again by the same rule as in UpdateValuesByProductChange.
        /// </summary>
        public void SetProductAttributes()
        {
            ItemAttributesData attData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = attData.Brand.Name;
            ProductCategory = attData.Category.Name;
            ProductType = attData.Type.Name;
            ProductSubType = attData.SubType.Name;
            ProductStyle = attData.Style.Name;
            ProductVariant = attData.Variant.Name;
            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
            {
                UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange();
            }
            else
            {
                Executive = _viewModel._headerData.Executive;
            }
        }
        #endregion Public Methods
        /// <summary>
        /// Like the other notifying setters, this one has no equality check, so assigning the same
        /// value still runs the full recalculation for the property. Here that means the
        /// alias-to-product sync.
        /// </summary>
        public CommonMstData ProductAlias
        {
            get { return productAlias; }
            set
            {
                productAlias = value;
                FirePropertyChanged("ProductAlias");
            }
        }
        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }
        public decimal LCCessRate
        {
            get { return lcCessRate; }
            set
            {
                lcCessRate = value;
                FirePropertyChanged("LCCessRate");
            }
        }
        public decimal LCCess
        {
            get { return lcCess; }
            set
            {
                lcCess = value;
                FirePropertyChanged("LCCess");
            }
        }
        public decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate");
            }
        }
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }
        /// <summary>
        /// Setting this runs UpdateLCNet, which recomputes the labour taxes, LCNet and TotalNet.
        /// </summary>
        public decimal LCCalcAssVal
        {
            get { return lcCalcAssVal; }
            set
            {
                lcCalcAssVal = value;
                FirePropertyChanged("LCCalcAssVal");
            }
        }
        /// <summary>
        /// Setting this runs UpdateAssValChange; the value itself is the rounded assessable value,
        /// while the taxes use the unrounded one.
        /// </summary>
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set
            {
                calcAssVal = value;
                FirePropertyChanged("CalcAssVal");
            }
        }
        /// <summary>
        /// Setting this runs SetTaxRates for both item and labour rates.
        /// </summary>
        public decimal LCGrossMinusDisc
        {
            get { return lcGrossMinusDisc; }
            set
            {
                lcGrossMinusDisc = value;
                FirePropertyChanged("LCGrossMinusDisc");
            }
        }
        public decimal LCVAT
        {
            get { return lcVAT; }
            set
            {
                lcVAT = value;
                FirePropertyChanged("LCVAT");
            }
        }
        public decimal LCVATRate
        {
            get { return lcVATRate; }
            set
            {
                lcVATRate = value;
                FirePropertyChanged("LCVATRate");
            }
        }
        public decimal LCCST
        {
            get { return lcCST; }
            set
            {
                lcCST = value;
                FirePropertyChanged("LCCST");
            }
        }
        public decimal LCCSTRate
        {
            get { return lcCSTRate; }
            set
            {
                lcCSTRate = value;
                FirePropertyChanged("LCCSTRate");
            }
        }
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }
        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }
        /// <summary>
        /// Read only by the DiscRate branch when the max-discount option is on; changing it does
        /// not recheck a discount that was already applied.
        /// </summary>
        public decimal MaxDiscRate
        {
            get
            {
                return maxDiscRate;
            }

            set
            {
                maxDiscRate = value;
                FirePropertyChanged("MaxDiscRate");
            }
        }
        /// <summary>
        /// No branch reacts to "Unit", so changing it alone does not refetch rates;
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit filters rates by it when it runs.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }
        public decimal InclLCDisc
        {
            get { return inclLCDisc; }
            set
            {
                inclLCDisc = value;
                FirePropertyChanged("InclLCDisc");
            }
        }
        /// <summary>
        /// Setting this runs UpdateLCGross, which recomputes the labour discount from LCDiscRate
        /// when that rate is positive.
        /// </summary>
        public decimal LCDisc
        {
            get { return lcDisc; }
            set
            {
                lcDisc = value;
                FirePropertyChanged("LCDisc");
            }
        }
        /// <summary>
        /// A positive value recomputes LCDisc from LCGross; zero or a negative value clears it.
        /// </summary>
        public decimal LCDiscRate
        {
            get { return lcDiscRate; }
            set
            {
                lcDiscRate = value;
                FirePropertyChanged("LCDiscRate");
            }
        }
        public decimal InclLCRate
        {
            get { return inclLCRate; }
            set
            {
                inclLCRate = value;
                FirePropertyChanged("InclLCRate");
            }
        }
        public decimal InclLCGross
        {
            get { return inclLCGross; }
            set
            {
                inclLCGross = value;
                FirePropertyChanged("InclLCGross");
            }
        }
        public decimal LCAssVal
        {
            get { return lcAssVal; }
            set
            {
                lcAssVal = value;
                FirePropertyChanged("LCAssVal");
            }
        }


        public decimal LCNet
        {
            get { return lcNet; }
            set
            {
                lcNet = value;
                FirePropertyChanged("LCNet");
            }
        }
        public decimal LCSTRate
        {
            get { return lcSTRate; }
            set
            {
                lcSTRate = value;
                FirePropertyChanged("LCSTRate");
            }
        }

        public decimal LCST
        {
            get { return lcST; }
            set
            {
                lcST = value;
                FirePropertyChanged("LCST");
            }
        }

        /// <summary>
        /// No recalculation is tied to this value.
        /// </summary>
        public decimal EditedQty
        {
            get { return editedQty; }
            set
            {
                editedQty = value;
                FirePropertyChanged("EditedQty");
            }
        }
        /// <summary>
        /// Always assigned as Net + LCNet by the update methods.
        /// </summary>
        public decimal TotalNet
        {
            get { return totalNet; }
            set
            {
                totalNet = value;
                FirePropertyChanged("TotalNet");
            }
        }
        /// <summary>
        /// Setting this rebuilds the labour amounts through UpdateLCGross.
        /// </summary>
        public decimal LabourChargesRate
        {
            get
            {
                return labourChargesRate;
            }

            set
            {
                labourChargesRate = value;
                FirePropertyChanged("LabourChargesRate");
            }
        }
        public decimal LCGross
        {
            get { return lcGross; }
            set
            {
                lcGross = value;
                FirePropertyChanged("LCGross");
            }
        }
        /// <summary>
        /// Plain property; it raises no change notification.
        /// </summary>
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
            }
        }

        public decimal TotalST
        {
            get { return totalST; }
            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
            }
        }

        /// <summary>
        /// Plain property; it raises no change notification.
        /// </summary>
        public decimal BalQty
        {
            get { return balQty; }
            set
            {
                balQty = value;
            }
        }

        public long JitransId
        {
            get { return jitransId; }
            set
            {
                jitransId = value;
                FirePropertyChanged("JitransId");
            }
        }

        public int JiRno
        {
            get { return jiRno; }
            set
            {
                jiRno = value;
                FirePropertyChanged("JiRno");
            }
        }

        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }
        /// <summary>
        /// Auto-property with no notification and no use in the calculations.
        /// </summary>
        public int RNo { get; set; }
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        /// <summary>
        /// Every calculation path compares its Name with "Warranty" using exact, case-sensitive
        /// matching; setting it runs AssignNetValue and UpdateLCGross.
        /// </summary>
        public CommonMstData IssueType
        {
            get { return issueType; }
            set
            {
                issueType = value;
                FirePropertyChanged("IssueType");
            }
        }

        public CommonMstData Claim
        {
            get { return claim; }
            set
            {
                claim = value;
                FirePropertyChanged("Claim");
            }
        }
        /// <summary>
        /// Setting this runs the whole product-change chain: sales account, unit, rates, taxes,
        /// executive, issue type, attributes and the alias sync.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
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
        /// <summary>
        /// Backing field productSubCategory; none of the methods shown assign it.
        /// </summary>
        public string ProductSubCategroy
        {
            get
            {
                return productSubCategory;
            }

            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategroy");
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
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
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
        public decimal AlreadyReturnedQty
        {
            get
            {
                return alreadyRetutnedQty;
            }

            set
            {
                alreadyRetutnedQty = value;
                FirePropertyChanged("AlreadyReturnedQty");
            }
        }
        public decimal ClaimQty
        {
            get
            {
                return claimQty;
            }

            set
            {
                claimQty = value;
                FirePropertyChanged("ClaimQty");
            }
        }
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }

            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        /// <summary>
        /// Setting this recomputes item and labour gross, discount, taxes and Net.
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
        /// Setting this recomputes item gross, discount, taxes and Net, but not the labour amounts.
        /// </summary>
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
        public decimal InclRate
        {
            get
            {
                return inclRate;
            }

            set
            {
                inclRate = value;
                FirePropertyChanged("InclRate");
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
        public decimal InclGross
        {
            get
            {
                return inclGross;
            }

            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }

        /// <summary>
        /// Setting this recomputes Disc, subject to the maximum-discount rule when that option is
        /// on.
        /// </summary>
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
        /// Setting this recomputes GrossMinusDisc from DiscRate and then the assessable value, or
        /// zeroes the line under "Warranty".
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
        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }

            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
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
        /// <summary>
        /// Setting this runs SetTaxRates, since the GST helper takes this amount as an input.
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
        /// Setting this, or any other item tax rate, recomputes CalcAssVal and so the tax amounts.
        /// </summary>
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
        /// <summary>
        /// Item total including taxes; TotalNet adds LCNet to it.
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
                FirePropertyChanged("Net");
            }
        }
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }

            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public string JobcardNo
        {
            get
            {
                return jobcardNo;
            }

            set
            {
                jobcardNo = value;
                FirePropertyChanged("JobcardNo");
            }
        }
        public string Vehicle
        {
            get
            {
                return vehicle;
            }

            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }

        /// <summary>
        /// The "Send" branch in FirePropertyChanged performs no recalculation.
        /// </summary>
        public int Send
        {
            get
            {
                return send;
            }

            set
            {
                send = value;
                FirePropertyChanged("Send");
            }
        }

        public int Received
        {
            get
            {
                return received;
            }

            set
            {
                received = value;
                FirePropertyChanged("Received");
            }
        }
        /// <summary>
        /// A null value becomes an empty object in FirePropertyChanged; its Id is copied into the
        /// tax account ids when the tax rate posts to the sales account.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        /// <summary>
        /// Plain property; it raises no change notification.
        /// </summary>
        public long JobcardTransId
        {
            get
            {
                return jobcardTransId;
            }

            set
            {
                jobcardTransId = value;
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

        /// <summary>
        /// Plain property; it raises no change notification.
        /// </summary>
        public int PendingType
        {
            get
            {
                return pendingType;
            }

            set
            {
                pendingType = value;
            }
        }

        /// <summary>
        /// Plain property; it raises no change notification.
        /// </summary>
        public long PendingId
        {
            get
            {
                return pendingId;
            }

            set
            {
                pendingId = value;
            }
        }

        public bool Select
        {
            get
            {
                return select;
            }

            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public int Sequence
        {
            get
            {
                return sequence;
            }

            set
            {
                sequence = value;
                FirePropertyChanged("Sequence");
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

        /// <summary>
        /// Display text only; tax and rate lookups use the header's DateTime, not this value.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public string Customer
        {
            get
            {
                return customer;
            }

            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }

        public string CustomerGroup
        {
            get
            {
                return customerGroup;
            }

            set
            {
                customerGroup = value;
                FirePropertyChanged("CustomerGroup");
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
        /// Display text for the referenced bill; no calculation reads it.
        /// </summary>
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }

            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
    }
}

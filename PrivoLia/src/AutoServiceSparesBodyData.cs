/*
 * Holds one body line of a spares issue document and keeps its amounts consistent as its fields
 * change. Each notifying setter calls FirePropertyChanged, which raises PropertyChanged and then
 * picks a recalculation by property name, so one assignment can set off a chain. Choosing a
 * product loads its unit, balance, rate, taxes and attributes; Qty or Rate rebuild gross, discount
 * and assessable value; a tax rate rebuilds AssVal; and AssVal rebuilds the tax amounts and Net.
 * The owning SparesIssueViewModel supplies header settings (inclusive pricing, date, price list,
 * tax class, branch, location, storage bin) and lookup lists, and is asked to refresh its summary
 * after recalculation. Lines whose IssueType is named "Warranty" have their amounts zeroed instead
 * of computed.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Setters do not compare against the old value, so assigning the same value again still
    /// re-runs the whole dependent recalculation chain.
    /// </summary>
    public class AutoServiceSparesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The issue and return quantities here are stored and notified, but no calculation in this
        /// class reads them; only qty and rate feed the amounts.
        /// </summary>
        decimal issuedQty = 0;
        decimal alreadyRetutnedQty = 0;
        decimal returnedQty = 0;
        decimal claimQty = 0;
        decimal pendingQty = 0;
        decimal balQty = 0;
        decimal qty = 0;
        /// <summary>
        /// Per-unit price as entered; with inclusive header pricing it already contains tax, and
        /// inclRate holds the value with VAT backed out.
        /// </summary>
        decimal rate = 0;
        decimal inclRate = 0;
        decimal gross = 0;
        decimal inclGross = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal inclDisc = 0;
        /// <summary>
        /// Gross less the percentage discount, taken from discRate and gross directly rather than
        /// from the rounded disc field.
        /// </summary>
        decimal grossMinusDisc = 0;
        /// <summary>
        /// Taxable base: gross minus disc, with every tax rate backed out when the header uses
        /// inclusive pricing.
        /// </summary>
        decimal assVal = 0;
        decimal vatRate = 0;
        decimal vat = 0;
        decimal net = 0;
        string lineInfo = String.Empty;
        string narration = String.Empty;
        CommonMstData product = new CommonMstData();
        CommonMstData unit = new CommonMstData();
        string code = String.Empty;
        string description = String.Empty;
        string productGroup = String.Empty;
        string productBrand = String.Empty;
        string productCategory = String.Empty;
        string productSubCategory = String.Empty;
        string productType = String.Empty;
        string productSubType = String.Empty;
        string productStyle = String.Empty;
        string productVariant = String.Empty;
        string imagePath = String.Empty;
        CommonMstData executive = new CommonMstData();
        CommonMstData claim = new CommonMstData();
        CommonMstData issueType = new CommonMstData();
        string barcode = String.Empty;
        decimal balance = 0;
        decimal stRate = 0;
        decimal st = 0;
        int pendingTypeId = 0;
        decimal editedQty = 0;
        decimal pendingBalanceQty = 0;
        string pendingVNo = String.Empty;
        decimal cstRate = 0;
        decimal cst = 0;
        decimal cessRate = 0;
        decimal cess = 0;
        /// <summary>
        /// Set from the matched tax rate record in SetProductTaxes; it goes back to 0 only when the
        /// session holds no rate record for the chosen tax row, and otherwise keeps its earlier
        /// value.
        /// </summary>
        public int taxTypeId = 0;
        String hSN = String.Empty;
        /// <summary>
        /// Re-entrancy flags raised while Product and ProductAlias are being synchronised, so that
        /// setting one from the other does not bounce back and reset the first.
        /// </summary>
        bool isProductAlias = false;
        bool isProduct = false;
        CommonMstData productAlias = new CommonMstData();
        /// <summary>
        /// Posting account ids copied from the tax rate record only when that record has
        /// DoesNotPostToSalesAccount set; otherwise they keep earlier values, starting at 0.
        /// </summary>
        public long VATAccountId = 0;
        public long CessAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;


        /// <summary>
        /// Alternative master entry kept in step with Product when
        /// LoginUserOptions.EnableMasterAlias is on; a null assignment is replaced with an empty
        /// record by FirePropertyChanged.
        /// </summary>
        public CommonMstData ProductAlias
        {
            get
            {
                return productAlias;
            }
            set
            {
                productAlias = value;
                FirePropertyChanged("ProductAlias");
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

        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }

        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        public decimal EditedQty
        {
            get
            {
                return editedQty;
            }
            set
            {
                editedQty = value;
                FirePropertyChanged("EditedQty");
            }
        }

        /// <summary>
        /// Narration, BalQty, PendingType and PendingId store their value without raising
        /// PropertyChanged, so bound views are not told when they change.
        /// </summary>
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
            }
        }

        public decimal BalQty
        {
            get
            {
                return balQty;
            }
            set
            {
                balQty = value;
            }
        }

        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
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

        public String ProductGroup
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

        public String ProductBrand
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

        public String ProductCategory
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

        public String ProductSubCategory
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

        public String ProductType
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

        public String ProductSubType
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

        public String ProductStyle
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

        public String ProductVariant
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

        /// <summary>
        /// Auto-property with no change notification.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        public String Code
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

        public String Description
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

        public String ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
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

        public CommonMstData IssueType
        {
            get
            {
                return issueType;
            }
            set
            {
                issueType = value;
                FirePropertyChanged("IssueType");
            }
        }

        public CommonMstData Claim
        {
            get
            {
                return claim;
            }
            set
            {
                claim = value;
                FirePropertyChanged("Claim");
            }
        }

        /// <summary>
        /// Assigning a product reloads code, unit, balance, price, taxes and attributes, and can
        /// also reselect the alias.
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
                FirePropertyChanged("Product");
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
        /// Setting Qty or Rate runs UpdateQtyRateChange, which rebuilds gross, discount, assessable
        /// value and the incl fields.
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
        /// A new percentage recomputes Disc from the current Gross, and that in turn rebuilds
        /// GrossMinusDisc and AssVal.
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

        /// <summary>
        /// Assigning AssVal runs UpdateAssValChange, which derives the tax amounts and Net.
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
        /// Backed by a field declared in the list-view region below.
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

        #region SAVE DATA AND LIST VIEW

        /// <summary>
        /// Fields for the saved-document list view; none of them take part in the line
        /// calculations.
        /// </summary>
        bool select = false;
        int sequence = 0;
        String voucherNo = String.Empty;
        string date = String.Empty;
        string customer = String.Empty;
        string customerGroup = String.Empty;
        public bool isChecked = false;
        int pendingType = 0;
        long pendingId = 0;
        string refBillNo = String.Empty;
        string refBillDate = String.Empty;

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

        public String VoucherNo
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

        public String Date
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

        public String Customer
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

        public String CustomerGroup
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

        public String RefBillNo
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

        public String RefBillDate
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
        #endregion

        /// <summary>
        /// Starts with an empty handler, so the event is not null even before any view subscribes
        /// and the recalculation in FirePropertyChanged still runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private SparesIssueViewModel _viewModel;
        private MasterPropertiesHelper _mph;
        private ListHelper lh;

        //Public Constructor
        public AutoServiceSparesBodyData(SparesIssueViewModel viewModel)
        {
            // Stored without a null check; the recalculation methods read its _headerData, lists
            // and UpdateSummaryData directly.
            _viewModel = viewModel;
            // Helpers used for master lookups: unit, photo, balance, rates, taxes, attributes and
            // alias data.
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        //Fire off PropertyChanged event
        public void FirePropertyChanged(String propertyName)
        {
            // Subscribers are told first, then the name selects which dependent values to
            // recompute. Each recomputation assigns through properties, so this method re-enters
            // itself recursively until the chain settles.
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                //Fire off PropertyChanged event
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                decimal assessableValue = 0;

                // A null product is swapped for an empty record, which re-enters this method for
                // that record before the reload below runs.
                if (propertyName.Equals("Product"))
                {
                    if (Product == null)
                    {
                        Product = new CommonMstData();
                    }
                    if (Product != null)
                    {
                        UpdateValuesByProductChange();
                    }

                    // With aliasing on and the change not coming from the alias side, the alias of
                    // the chosen master is looked up and matched against the view model's alias
                    // list, or cleared. isProduct stops the resulting ProductAlias change from
                    // setting Product back.
                    if (LoginUserOptions.EnableMasterAlias && !isProductAlias)
                    {
                        isProduct = true;

                        CommonMstData givenProduct = lh.GetMasterAliasDataFromDataBaseUsingMstId(product.Id.ToString());

                        if (givenProduct != null && givenProduct.Id > 0)
                            ProductAlias = lh.ValidateWithGivenIdAndList(givenProduct, _viewModel.ProductAliasList);
                        else
                            ProductAlias = null;

                        isProduct = false;
                    }
                }
                else if (propertyName.Equals("ProductAlias"))
                {
                    // A null alias becomes an empty record so later reads of ProductAlias.Id do
                    // not fail.
                    if (ProductAlias == null)
                    {
                        ProductAlias = new CommonMstData();
                    }

                    // Mirror of the product branch: the alias's master is looked up and matched
                    // against ProductList, and an alias without an id clears Product, which the
                    // Product branch then turns into an empty record.
                    if (LoginUserOptions.EnableMasterAlias && !isProduct)
                    {
                        isProductAlias = true;
                        if (ProductAlias.Id > 0)
                        {
                            CommonMstData masterAlias = lh.GetMasterDataFromDataBaseUsingMstId(ProductAlias.Id.ToString());
                            Product = lh.ValidateWithGivenIdAndList(masterAlias, _viewModel.ProductList);
                        }
                        else
                            Product = null;

                        isProductAlias = false;
                    }
                }
                else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                {
                    UpdateQtyRateChange();
                }
                else if (propertyName.Equals("Unit"))
                {
                    // Keeps Unit non-null, since the rate lookup reads unit.Id.
                    if (Unit == null)
                    {
                        Unit = new CommonMstData();
                    }
                }
                else if (propertyName.Equals("DiscRate"))
                {
                    // Example: Gross 250 and DiscRate 10 give Disc 25.00. A zero rate sets Disc to
                    // 0, and that assignment still runs the Disc branch.
                    if (DiscRate != 0)
                    {
                        Disc = Math.Round((Gross * discRate / 100), 2);
                    }
                    else
                    {
                        Disc = 0;
                    }
                }
                else if (propertyName.Equals("Disc"))
                {
                    // For a Warranty line a discount change zeroes gross, discounted value, base
                    // and net and refreshes the summary instead of recomputing.
                    if (IssueType.Name.Equals("Warranty"))
                    {
                        Gross = 0;
                        GrossMinusDisc = 0;
                        AssVal = 0;
                        Net = 0;
                        _viewModel.UpdateSummaryData();
                    }
                    else
                    {
                        // With Gross 333.33 and DiscRate 10 this gives 299.997 while Disc holds
                        // 33.33. The assignment first runs SetTaxRates through the GrossMinusDisc
                        // branch; the incl fields and AssVal are refreshed afterwards.
                        GrossMinusDisc = gross - ((gross * discRate) / 100);
                        SetInclFields();
                        assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                    }
                }
                else if (propertyName.Equals("VATRate"))
                {
                    // A rate change re-derives the base because with inclusive pricing the divisor
                    // contains every rate; the AssVal assignment then recalculates the tax amounts
                    // and Net.
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("GrossMinusDisc"))
                {
                    // Tax rates are refreshed whenever the discounted value changes, because
                    // SetProductTaxes passes grossMinusDisc to the GST helpers.
                    SetTaxRates();
                }
                else if (propertyName.Equals("STRate"))
                {
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("EdCessRate"))
                {
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("SHEdCessRate"))
                {
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("CessRate"))
                {
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("AssVal"))
                {
                    UpdateAssValChange();
                }
                else if (propertyName.Equals("IssueType"))
                {
                    // A null issue type becomes an empty record, then AssignNetValue either zeroes
                    // a Warranty line or recalculates it.
                    if (IssueType == null)
                    {
                        IssueType = new CommonMstData();
                    }
                    if (IssueType != null)
                    {
                        AssignNetValue();
                    }
                }
                else if (propertyName.Equals("Claim"))
                {
                    // Keeps Claim non-null for bindings that read its members.
                    if (Claim == null)
                    {
                        Claim = new CommonMstData();
                    }
                }
                else if (propertyName.Equals("Send"))
                {
                }
                else if (propertyName.Equals("LabourChargesRate"))
                {
                    UpdateAssValChange();
                }
            }
        }

        /// <summary>
        /// Turns the assessable value into tax amounts and Net, then asks the view model to refresh
        /// its totals.
        /// </summary>
        public void UpdateAssValChange()
        {
            // For Warranty only Net and VAT are cleared here; ST, CST and Cess keep whatever they
            // held.
            if (IssueType.Name.Equals("Warranty"))
            {
                Net = 0;
                VAT = 0;
            }
            else
            {
                // The base is recomputed from gross and disc rather than read from the rounded
                // AssVal, and each tax is rounded to two places.
                var assVal = GetAssessableValue();
                VAT = Math.Round(assVal * vatRate / 100, 2);
                CST = Math.Round(assVal * cstRate / 100, 2);
                ST = Math.Round(assVal * stRate / 100, 2);
                Cess = Math.Round(assVal * cessRate / 100, 2);
                if (_viewModel._headerData.Inclusive)
                {
                    // diff is the rounding gap between the tax-inclusive amount and base plus
                    // rounded taxes; folding it into the base makes Net equal GrossMinusDisc.
                    // Example: GrossMinusDisc 100, VAT 5 and ST 5 give base 90.909, VAT 4.55 and
                    // ST 4.55; diff is -0.009, the adjusted base 90.90 and Net 100.00.
                    var diff = grossMinusDisc - (assVal + st + vat + cst + cess);
                    var diff1 = Math.Round(assVal + diff, 2);
                    Net = Math.Round(diff1 + st + vat + cst + cess, 2);
                }
                else
                {
                    // Exclusive pricing adds the taxes on top: base 1000 with VAT 9 and ST 9
                    // percent gives 1000 + 90 + 90 = 1180.
                    var diff = Math.Round(assVal, 2);
                    Net = Math.Round(diff + st + vat + cst + cess, 2);
                }
            }

            // The summary refresh runs for Warranty lines too.
            if (_viewModel != null)
            {
                _viewModel.UpdateSummaryData();
            }
        }

        /// <summary>
        /// Full recalculation of the line from quantity, rate and discount percentage.
        /// </summary>
        public void UpdateQtyRateChange()
        {
            decimal assessableValue = 0m;

            // Warranty lines carry no charge, so every amount is zeroed before the summary
            // refresh.
            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = 0;
                GrossMinusDisc = 0;
                AssVal = 0;
                Net = 0;
                _viewModel.UpdateSummaryData();
            }
            else
            {
                // Gross must be set before Disc, because the Disc branch computes GrossMinusDisc
                // and AssVal from gross. Example: Qty 4, Rate 250 and DiscRate 5 give Gross 1000,
                // Disc 50, GrossMinusDisc 950 and, with exclusive pricing, AssVal 950. The
                // repeated assignments below re-run SetTaxRates and UpdateAssValChange with final
                // values.
                Gross = GetGross();
                Disc = Math.Round((gross * discRate) / 100, 2);
                GrossMinusDisc = gross - ((gross * discRate) / 100);
                assessableValue = GetAssessableValue();
                AssVal = Math.Round(assessableValue, 2);
                SetInclFields();
                _viewModel.UpdateSummaryData();
            }
        }

        public decimal GetGross()
        {
            // Plain product with no rounding, e.g. 2.5 × 40.10 = 100.25; rounding happens only in
            // the derived amounts.
            return qty * rate;
        }
        /// <summary>
        /// Returns an unrounded base. Inclusive example: Gross 1180, Disc 0, VAT 9, ST 9, CST 0 and
        /// Cess 0 give 1180 × 100 / 118 = 1000; exclusive pricing simply returns gross minus disc.
        /// </summary>
        public decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (((gross - disc) * 100) / (100 + vatRate + stRate + cstRate + cessRate));
            }
            else
                return gross - disc;
        }

        /// <summary>
        /// Runs on an IssueType change. For Warranty, setting Disc to 0 goes through the Disc
        /// branch, which also zeroes GrossMinusDisc and AssVal and refreshes the summary; any other
        /// type runs the full quantity and rate recalculation.
        /// </summary>
        public void AssignNetValue()
        {

            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = 0;
                Net = 0;
                VAT = 0;
                Disc = 0;
            }
            else
            {
                UpdateQtyRateChange();
            }

        }

        /// <summary>
        /// Produces VAT-exclusive counterparts of gross, rate and discount; only vatRate is backed
        /// out. Example: Gross 1180, Qty 2, VATRate 18 and Disc 118 give InclGross 1000, InclRate
        /// 500 and InclDisc 100.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // With inclusive pricing and a zero or negative qty, the incl fields keep their
                // earlier values.
                if (qty > 0)
                {
                    InclGross = gross * 100 / (100 + vatRate);
                    if (qty > 0)
                    {
                        InclRate = inclGross / qty;
                    }
                    else
                    {
                        InclRate = rate;
                    }
                    InclDisc = inclGross - assVal;
                    if (gross > 0)
                    {
                        // Scales the discount by the same ratio that took gross to inclGross; a
                        // zero gross falls back to the raw discount.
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
                // With exclusive pricing the incl fields simply mirror the entered values.
                InclGross = gross;
                InclRate = rate;
                InclDisc = disc;
            }
        }

        /// <summary>
        /// Order matters: Unit is set before the rate lookup, which filters by unit. The Paid
        /// IssueType is assigned last, and its change runs AssignNetValue and so the full
        /// recalculation.
        /// </summary>
        public void UpdateValuesByProductChange()
        {
            Code = product.Code;
            Description = product.Description;
            ProductGroup = product.Group.Name;

            // The base unit record supplies both Unit and HSN.
            MstBaseUnitData lsttempitems = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
            Unit = lsttempitems.BaseUnit;
            HSN = lsttempitems.HSN;
            // Stock on hand for the header's branch, location and storage bin.
            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
            SetTaxRates();
            SetProductAttributes();
            // Takes the first entry named Paid; if the list has none, IssueType stays as it was.
            List<CommonMstData> issuedTypeList = _viewModel.IssueTypeList.Where(x => x.Name.Equals("Paid")).ToList();
            if (issuedTypeList != null && issuedTypeList.Count > 0)
            {
                IssueType = issuedTypeList[0];
            }
        }

        /// <summary>
        /// Returns the stored balance of the first row matching branch, location and storage bin.
        /// Any id of 0 or less, no balance rows, or no matching row give 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> lstitems = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (lstitems != null && lstitems.Count > 0)
                {
                    List<ItemBalanceData> lstBalanceItems = lstitems.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (lstBalanceItems != null && lstBalanceItems.Count > 0)
                    {
                        return lstBalanceItems[0].Balance;
                    }
                }
                else
                    return 0;
            }

            return 0;
        }

        /// <summary>
        /// Keeps the header's service executive only when its GroupId equals the given id, which
        /// SetProductAttributes passes as the sub-category id; otherwise the line gets an empty
        /// executive.
        /// </summary>
        public void UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange(long procuctCategoryId)
        {
            if (_viewModel._headerData.ServiceExecutive.GroupId == procuctCategoryId)
            {
                Executive = _viewModel._headerData.ServiceExecutive;
            }
            else
            {
                Executive = new CommonMstData();
            }
        }

        /// <summary>
        /// Needs a price list on the header; otherwise Rate and DiscRate are cleared. With
        /// LoginUserOptions.DoNotFetchRatesFromProductMst on, the list stays empty, so both are
        /// cleared as well.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> rateDetails = new List<ItemRatesData>();


                if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                    rateDetails = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (rateDetails.Count > 0)
                {
                    // Rows are sorted newest first and kept only if effective on or before the
                    // header date, for the header's price list and the line's current unit, so the
                    // first row is the latest applicable one. Rows effective from an earlier and a
                    // later date, with the header date between them, yield the earlier row.
                    IEnumerable<ItemRatesData> rateDetailsQuery = rateDetails.OrderByDescending(rd => rd.EffectiveFrom)
                        .Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                        .Where(rd => rd.Unit.Id.Equals(unit.Id));

                    List<ItemRatesData> rateList = rateDetailsQuery.ToList();

                    if (rateList.Count > 0)
                    {
                        // Assigning Rate recalculates the line through UpdateQtyRateChange, and
                        // DiscRate recomputes Disc.
                        Rate = rateList[0].Rate;
                        DiscRate = rateList[0].DiscRate;
                    }
                    else
                    {
                        Rate = 0;
                        DiscRate = 0;
                    }
                }
                else
                {
                    Rate = 0;
                    DiscRate = 0;
                }
            }
            else
            {
                Rate = 0;
                DiscRate = 0;
            }
        }
        /// <summary>
        /// Uses the product's own tax rows, or its ParentId's rows when
        /// LoginUserOptions.CalculateProductGroupWiseTaxes is on and the product has none. With no
        /// tax class, or no rows, all four rates are zeroed. Each rate assignment re-derives
        /// AssVal, and so the tax amounts and Net.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> taxesData = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (taxesData != null && taxesData.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesData);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesData = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (taxesData != null && taxesData.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesData);
                        }
                        else
                        {
                            VATRate = 0;
                            STRate = 0;
                            CSTRate = 0;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        STRate = 0;
                        CSTRate = 0;
                        CessRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0;
                STRate = 0;
                CSTRate = 0;
                CessRate = 0;
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Keeps the latest row effective on or before the header date for the header's tax
            // class.
            IEnumerable<ItemTaxesData> taxesDataQuery = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                .Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            List<ItemTaxesData> taxList = taxesDataQuery.ToList();
            if (taxList != null && taxList.Count > 0)
            {
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // The tax row only names a rate record; its percentages and posting accounts
                    // come from the session's loaded rate list.
                    List<TalleTor.DataModel.TaxRatesData> taxesRateList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (taxesRateList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData objTaxRatesData= taxesRateList[0];

                        taxTypeId = objTaxRatesData.TaxTypeId;

                        TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();

                        // Two-part tax: the helper returns the VAT part and hands back the ST part
                        // through the out parameter. The local STRate shadows the property, hence
                        // this.STRate. CST is cleared and cess comes from the record's EdCessRate.
                        if (gstHelper.IsGSTTaxTypeId(objTaxRatesData))
                        {
                            decimal STRate = 0m;
                            VATRate = gstHelper.SetProductGSTTaxes(objTaxRatesData, grossMinusDisc, qty, out STRate);
                            this.STRate = STRate;
                            this.CSTRate = 0;
                            this.CessRate = taxesRateList[0].EdCessRate;
                        }
                        else if (gstHelper.IsIGSTTaxType(objTaxRatesData))
                        {
                            // Single integrated tax: the helper's rate goes to CSTRate, VAT and ST
                            // are cleared, and cess again comes from EdCessRate.
                            CSTRate = gstHelper.SetProductIGSTTaxes(objTaxRatesData, grossMinusDisc, qty);
                            VATRate = 0;
                            STRate = 0;
                            this.CessRate = taxesRateList[0].EdCessRate;
                        }
                        else
                        {
                            // Other tax types take the record's VAT, ST and CST rates directly and
                            // carry no cess.
                            VATRate = taxesRateList[0].VATRate;
                            STRate = taxesRateList[0].STRate;
                            CSTRate = taxesRateList[0].CSTRate;
                            CessRate = 0;
                        }

                        // The sales-side account ids are copied only for records flagged this way;
                        // CessAccountId takes the EdCess sales account.
                        if (objTaxRatesData.DoesNotPostToSalesAccount)
                        {
                            STAccountId = objTaxRatesData.ServiceTaxAccountIdForSales;
                            EdCessAccountId = objTaxRatesData.EdCessAccountIdForSales;
                            SHEdCessAccountId = objTaxRatesData.SHEdCessAccountIdForSales;
                            VATAccountId = objTaxRatesData.VATAccountIdForSales;
                            CessAccountId = objTaxRatesData.EdCessAccountIdForSales;
                        }

                    }
                    else
                    {
                        // A tax row whose rate record is not in the session list zeroes the rates
                        // and the tax type.
                        VATRate = 0;
                        STRate = 0;
                        CSTRate = 0;
                        CessRate = 0;

                        taxTypeId = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                    STRate = 0;
                    CSTRate = 0;
                    CessRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                STRate = 0;
                CSTRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Copies the product group and attribute names onto the line, then picks the executive: by
        /// sub-category when LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement is on,
        /// otherwise the header's executive.
        /// </summary>
        public void SetProductAttributes()
        {
            ItemAttributesData itemAttributes = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = itemAttributes.Brand.Name;
            ProductCategory = itemAttributes.Category.Name;
            ProductSubCategory = itemAttributes.SubCategory.Name;
            ProductType = itemAttributes.Type.Name;
            ProductSubType = itemAttributes.SubType.Name;
            ProductStyle = itemAttributes.Style.Name;
            ProductVariant = itemAttributes.Variant.Name;
            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
            {
                UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange(itemAttributes.SubCategory.Id);
            }
            else
            {
                Executive = _viewModel._headerData.Executive;
            }
        }
    }
}

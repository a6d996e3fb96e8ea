/*
 * Holds one editable line of a point-of-sale sales voucher and keeps its amounts consistent by
 * reacting to its own change notifications. Every setter calls FirePropertyChanged, which raises
 * PropertyChanged and then recomputes dependent values according to the property name. A new
 * Product loads master data, a Unit yields CF, Qty or Rate yields Gross, Disc and GrossMinusDisc,
 * and CalcAssVal yields taxes, AssVal and Net before the owning view model refreshes its totals.
 * The chain reads shared state from that view model: the header's date, price list, tax class and
 * exchange rate, the summary's Inclusive flag, and the list of all lines that footer totals are
 * summed from.
 */
using System.ComponentModel;
using TalleTor.Helpers;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each instance is bound to one view model passed to the constructor, and it reaches back into
    /// that view model both to read header settings and to push totals into the summary.
    /// </summary>
    public class AccountingPOSAdvancedBodyData : INotifyPropertyChanged
    {
        #region Start Declarations

        /// <summary>
        /// Starting the event with an empty handler keeps it non-null, so the null check in
        /// FirePropertyChanged passes and the recalculation cascade runs even before any binding
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate
        {

        };
        /// <summary>
        /// The owning view model. Recalculation reads its _headerData, _summaryData and
        /// _bodyDataSource, so those must already exist before any property on this line is set.
        /// </summary>
        private AccountingPOSAdvancedViewModel _viewModel;
        DateTime refBillDate = DateTime.Now;
        string refBillNo = string.Empty;
        string remarks = string.Empty;

        CommonMstData voucherType = new CommonMstData();

        CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Amount deducted from this line after Net. Setting BillDiscAfterNet derives FinalNet as
        /// Net minus this value and refreshes both footer totals.
        /// </summary>
        decimal billDiscAfterNet = decimal.Zero;
        decimal finalNet = decimal.Zero;
        bool discapply = false;
        /// <summary>
        /// The service-tax rate, together with the VAT, CST and cess rates, forms the divisor that
        /// GetAssessableValue uses when prices include tax.
        /// </summary>
        decimal stRate = decimal.Zero;
        decimal st = decimal.Zero;
        decimal calcAssVal = decimal.Zero;
        decimal cessRate = decimal.Zero;
        decimal cess = decimal.Zero;
        /// <summary>
        /// Copied from the selected tax-rate record in SetProductTaxes, and reset to 0 there when
        /// the tax class points at a rate that is not in the session list.
        /// </summary>
        public int taxTypeId = 0;
        /// <summary>
        /// Master-data helper used for product preferences, units, photos, price rows, tax rows,
        /// attributes and stock balances.
        /// </summary>
        private MasterPropertiesHelper _mph = null;
        private ListHelper lh = null;

        string productGroup = string.Empty;
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        string productSubCategory = string.Empty;
        string productColor = string.Empty;
        string productSize = string.Empty;
        string productStyle = string.Empty;
        string productVariant = string.Empty;


        bool applyNormalSchemes = false;
        bool applyDiscSchemes = false;
        bool applyComboSchemes = false;

        bool isComboSchemeApplied = false;
        decimal amountSaved = decimal.Zero;
        long againstRNo = 0;


        /// <summary>
        /// InvQty and ReturnQty cap the quantity when the header marks the voucher as raised
        /// against an invoice. Qty may not exceed InvQty minus ReturnQty.
        /// </summary>
        decimal invQty = decimal.Zero;
        decimal returnQty = decimal.Zero;
        int noOfItems = 0;
        decimal originalMRP = 0;
        string skuCode = string.Empty;
        CommonMstData product = new CommonMstData();
        string imagePath = string.Empty;
        CommonMstData salesAccount = new CommonMstData();
        string description = string.Empty;
        CommonMstData unit = new CommonMstData();
        CommonMstData party = new CommonMstData();
        /// <summary>
        /// Conversion factor from the chosen unit to the product's base unit. It is set to 1 for
        /// the base unit and to the master conversion factor for an alternative unit.
        /// </summary>
        decimal cf = 0;
        /// <summary>
        /// Starts at 1, so a newly added line already counts one unit when the product's rate
        /// arrives and Gross becomes the rate itself.
        /// </summary>
        decimal qty = 1;
        decimal mrp = 0;
        decimal mrpAmount = 0;
        decimal rate = 0;
        /// <summary>
        /// Gross, Disc, AssVal, the tax amounts and Net are all derived by the cascade in
        /// FirePropertyChanged. Set Qty, Rate, DiscRate or a tax rate to change them, not the
        /// results.
        /// </summary>
        decimal gross = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal assVal = 0;
        decimal vatRate = 0;
        decimal vat = 0;
        decimal cstRate = 0;
        decimal cst = 0;
        decimal net = 0;
        /// <summary>
        /// Posting accounts for each tax, filled by SetProductTaxes: either the tax record's
        /// dedicated sales accounts, or the line's sales account for each rate above zero.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long CessAccountId = 0;

        string expiryDateString = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        string email = string.Empty;
        string customer = string.Empty;
        string mobileNo = string.Empty;
        /// <summary>
        /// Stock on hand used by the negative-stock check in the Qty/Rate branch. A value of zero
        /// or below turns that check off.
        /// </summary>
        decimal availableQty = decimal.Zero;
        string narration1 = string.Empty;
        string lineInfo = string.Empty;
        decimal salesRate = decimal.Zero;
        decimal salesDiscount = decimal.Zero;
        decimal grossMinusDisc = decimal.Zero;
        /// <summary>
        /// Quantity expressed in base units (Qty × CF). Gross is built from it when rates apply to
        /// the base quantity.
        /// </summary>
        decimal qtyInBase = decimal.Zero;
        bool isNonInventory = false;
        /// <summary>
        /// Compared against the Serial barcode type to decide whether the line counts as a single
        /// item in NoOfItems.
        /// </summary>
        long isSerialNoProduct = 0;
        DateTime date = DateTime.Now;
        /// <summary>
        /// Starts from the session's default date rather than today, unlike the voucher and
        /// reference dates above.
        /// </summary>
        DateTime expiryDate = TalleTor.Constants.LoginUserSession._defaultDate;
        string eanCode = string.Empty;
        decimal temporaryDiscRate = 0;
        bool freeQtyGiven = false;
        decimal tempFreeQty = 0;
        decimal pendingRaisedQty = 0;
        string pluCode = string.Empty;
        bool iscomboapplied = false;
        decimal comboQty = 0;
        int pendingTypeId = 0;
        bool isncapplied = false;
        decimal ncQty = 0;
        long pendingId = 0;
        decimal sDiscRate = decimal.Zero;
        decimal disc1Percentage = decimal.Zero;
        decimal disc2Percentage = decimal.Zero;
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData variant = new CommonMstData();
        CommonMstData brand = new CommonMstData();
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        string partNo2 = string.Empty;
        string consignmentNo = string.Empty; 
        decimal pRate = decimal.Zero;
        decimal marginPercentage = decimal.Zero;
        string hSN = string.Empty;
        /// <summary>
        /// Copies of the line amounts in the company currency. Gross, Disc and GrossMinusDisc are
        /// multiplied by the header exchange rate, so gross 200 at a rate of 0.5 gives GrossInCC
        /// 100.
        /// </summary>
        decimal grossInCC = decimal.Zero;
        decimal discInCC = decimal.Zero;
        decimal vatInCC = decimal.Zero;
        decimal cstInCC = decimal.Zero;
        decimal netInCC = decimal.Zero;
        decimal gmdInCC = decimal.Zero;
        decimal assValInCC = decimal.Zero;

        #endregion End Declarations

        #region Properties

        public decimal OriginalMRP
        {
            get { return originalMRP; }
            set
            {
                originalMRP = value;
                FirePropertyChanged("OriginalMRP");
            }
        }

        public int NoOfItems
        {
            get { return noOfItems; }
            set
            {
                noOfItems = value;
                FirePropertyChanged("NoOfItems");
            }
        }

        /// <summary>
        /// Changing ReturnQty alone does not re-check Qty. The invoice cap is applied at the next
        /// Qty or Rate change.
        /// </summary>
        public decimal ReturnQty
        {
            get { return returnQty; }
            set
            {
                returnQty = value;
                FirePropertyChanged("ReturnQty");
            }
        }

        /// <summary>
        /// Only a value above zero turns on the invoice-quantity cap in the Qty/Rate branch, and
        /// only when the header flag AgainstInvNo equals 1.
        /// </summary>
        public decimal InvQty
        {
            get { return invQty; }
            set
            {
                invQty = value;
                FirePropertyChanged("InvQty");
            }
        }

        public long AgainstRNo
        {
            get { return againstRNo; }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }

        /// <summary>
        /// Written by AmountSavedCalculation and summed over all lines into the summary whenever
        /// MRP changes.
        /// </summary>
        public decimal AmountSaved
        {
            get { return amountSaved; }
            set
            {
                amountSaved = value;
                FirePropertyChanged("AmountSaved");
            }
        }

        public bool IsComboSchemeApplied
        {
            get { return isComboSchemeApplied; }
            set
            {
                isComboSchemeApplied = value;
                FirePropertyChanged("IsComboSchemeApplied");
            }
        }

        public bool ApplyComboSchemes
        {
            get { return applyComboSchemes; }
            set
            {
                applyComboSchemes = value;
                FirePropertyChanged("ApplyComboSchemes");
            }
        }

        public bool ApplyDiscSchemes
        {
            get { return applyDiscSchemes; }
            set
            {
                applyDiscSchemes = value;
                FirePropertyChanged("ApplyDiscSchemes");
            }
        }

        public bool ApplyNormalSchemes
        {
            get { return applyNormalSchemes; }
            set
            {
                applyNormalSchemes = value;
                FirePropertyChanged("ApplyNormalSchemes");
            }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        public string ProductColor
        {
            get { return productColor; }
            set
            {
                productColor = value;
                FirePropertyChanged("ProductColor");
            }
        }

        public string ProductSize
        {
            get { return productSize; }
            set
            {
                productSize = value;
                FirePropertyChanged("ProductSize");
            }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }

        /// <summary>
        /// Setting this reruns the assessable-value step, because in inclusive pricing every rate
        /// changes the divisor and therefore the whole tax split.
        /// </summary>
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
        /// Kept rounded to two places. Setting it triggers tax, AssVal and Net computation, but
        /// that branch recomputes the unrounded value instead of reading this one.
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
        /// Filled by SetProductTaxes, from the GST helper's out value for GST tax types. It is zero
        /// for IGST and for other tax types.
        /// </summary>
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

        public bool DiscApply
        {
            get { return discapply; }
            set
            {
                discapply = value;
                FirePropertyChanged("DiscApply");
            }
        }

        /// <summary>
        /// In this class FinalNet is written only by the BillDiscAfterNet branch, as Net minus the
        /// bill discount.
        /// </summary>
        public decimal FinalNet
        {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }

        /// <summary>
        /// Setting this derives FinalNet and re-sums BillDiscAfterNet and FinalNet across every
        /// line into the summary footer.
        /// </summary>
        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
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

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        /// <summary>
        /// Same yyyy-MM-dd text as RefBillDateAsyyyyMMdd. The format strings use literal hyphens,
        /// so the output does not depend on the culture's date separator.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }

        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Filled from the product's base-unit master record whenever Product changes.
        /// </summary>
        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }

        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set
            {
                sDiscRate = value;
                FirePropertyChanged("SDiscRate");
            }
        }

        public bool IsNCApplied
        {
            get { return isncapplied; }
            set
            {
                isncapplied = value;
                FirePropertyChanged("IsNCApplied");
            }
        }

        public decimal NCQty
        {
            get { return ncQty; }
            set
            {
                ncQty = value;
                FirePropertyChanged("NCQty");
            }
        }

        public bool Iscomboapplied
        {
            get { return iscomboapplied; }
            set
            {
                iscomboapplied = value;
                FirePropertyChanged("Iscomboapplied");
            }
        }

        public decimal ComboQty
        {
            get { return comboQty; }
            set
            {
                comboQty = value;
                FirePropertyChanged("ComboQty");
            }
        }

        public decimal TempFreeQty
        {
            get { return tempFreeQty; }
            set
            {
                tempFreeQty = value;
                FirePropertyChanged("TempFreeQty");
            }
        }

        public decimal TemporaryDiscRate
        {
            get { return temporaryDiscRate; }
            set
            {
                temporaryDiscRate = value;
                FirePropertyChanged("TemporaryDiscRate");
            }
        }

        public bool FreeQtyGiven
        {
            get { return freeQtyGiven; }
            set
            {
                freeQtyGiven = value;
                FirePropertyChanged("FreeQtyGiven");
            }
        }

        public string EANCode
        {
            get { return eanCode; }
            set
            {
                eanCode = value;
                FirePropertyChanged("EANCode");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

        /// <summary>
        /// The expiry date as year, month and day with hyphens. The barcode balance lookup uses the
        /// same format.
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

        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");
            }
        }

        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string Address3
        {
            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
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

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        /// <summary>
        /// Set from the base-unit master on each product change and not used by any calculation in
        /// this class.
        /// </summary>
        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set
            {
                isNonInventory = value;
                FirePropertyChanged("IsNonInventory");
            }
        }

        /// <summary>
        /// A long rather than a bool: the Qty/Rate branch compares the master value with the Serial
        /// barcode type id to set NoOfItems.
        /// </summary>
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }

        public decimal SalesDiscount
        {
            get { return salesDiscount; }
            set
            {
                salesDiscount = value;
                FirePropertyChanged("SalesDiscount");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal AvailableQty
        {
            get { return availableQty; }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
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

        /// <summary>
        /// Unlike every other property here, RNo raises no change notification, so setting it
        /// starts no recalculation and updates no binding.
        /// </summary>
        public int RNo { get; set; }

        public string SKUCode
        {
            get { return skuCode; }
            set
            {
                skuCode = value;
                FirePropertyChanged("SKUCode");
            }
        }

        /// <summary>
        /// Setting Product starts the widest cascade. It loads description, HSN, image and unit,
        /// then prices, tax rates and attributes, and every one of those setters triggers its own
        /// recalculation.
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

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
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

        /// <summary>
        /// Setting Unit looks up the conversion factor against the current Product, so Product must
        /// be set first.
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

        /// <summary>
        /// Setting CF updates QtyInBase and, when rates apply to the base quantity, reruns the Rate
        /// calculation.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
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

        /// <summary>
        /// Setting Qty runs the stock and invoice caps, then recomputes gross, discount, assessable
        /// value, MRP amount, amount saved and NoOfItems.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanged("PendingRaisedQty");
            }
        }

        /// <summary>
        /// Setting MRP recomputes MRPAmount and AmountSaved and re-sums AmountSaved over all lines
        /// into the summary.
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        /// <summary>
        /// Shares the Qty branch, so a new rate also re-applies the quantity caps before the
        /// amounts are recalculated.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Gross has no branch of its own, so assigning it directly does not recompute Disc or any
        /// later value.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        /// <summary>
        /// Setting a non-zero rate recomputes Disc as a percentage of Gross. Zero clears Disc.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        /// <summary>
        /// Setting Disc recomputes GrossMinusDisc and the assessable value, and resets Disc to zero
        /// when it exceeds Gross.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// Set by SetProductTaxes. Setting it reruns the assessable-value step and therefore taxes
        /// and Net.
        /// </summary>
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        /// <summary>
        /// Carries the IGST rate for IGST tax types, because SetProductTaxes stores the IGST result
        /// here.
        /// </summary>
        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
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

        /// <summary>
        /// Written only in the CalcAssVal branch, as AssVal plus VAT, CST, ST and cess, rounded to
        /// two places.
        /// </summary>
        public decimal Net
        {
            get { return net; }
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

        /// <summary>
        /// Setting this re-reads tax rates, because the GST helper receives the line value and
        /// quantity, and then recalculates AmountSaved.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        public decimal CSTInCC
        {
            get { return cstInCC; }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        public string PLUCode
        {
            get { return pluCode; }
            set
            {
                pluCode = value;
                FirePropertyChanged("PLUCode");
            }
        }

        public decimal Disc1Percentage
        {
            get { return disc1Percentage; }
            set
            {
                disc1Percentage = value;
                FirePropertyChanged("Disc1Percentage");
            }
        }

        public decimal Disc2Percentage
        {
            get { return disc2Percentage; }
            set
            {
                disc2Percentage = value;
                FirePropertyChanged("Disc2Percentage");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }

        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }

        #endregion Properties

        /// <summary>
        /// Creates its own master-data and list helpers. No recalculation runs here; the cascade
        /// starts with the first property set after construction.
        /// </summary>
        public AccountingPOSAdvancedBodyData(AccountingPOSAdvancedViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Each setter that runs inside a branch calls this method again, so one change cascades
        /// depth-first. When a nested call returns, the outer branch continues with the field
        /// values the nested calls left behind.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name neither notifies listeners nor starts any recalculation.
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Holds the unrounded assessable value between GetAssessableValue and the
                    // rounding or tax steps that use it.
                    decimal y = 0;
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            // Assigning the replacement re-enters this method with Product and
                            // runs the load for the empty record, after which this outer call
                            // continues with that same record.
                            Product = new CommonMstData();
                        }
                        if (Product != null)
                        {
                            // The preferences record supplies the sales unit; the base-unit record
                            // supplies HSN, base unit and inventory flags.
                            var _preferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            Description = product.Description;
                            var _baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            HSN = _baseUnitData.HSN;
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            // The image path is also copied to the view model's header data.
                            _viewModel._headerData.ImagePath = ImagePath;
                            // A sales-unit preference with an Id above zero wins; otherwise the
                            // base unit is used. Either assignment fires the Unit branch, which
                            // sets CF.
                            if (_preferencesData.SalesUnit.Id > 0)
                            {
                                Unit = _preferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = _baseUnitData.BaseUnit;
                            }

                            #region Set Non InventoryProduct
                            IsNonInventory = Convert.ToBoolean(_baseUnitData.IsNonInventory);
                            #endregion

                            IsSerialNoProduct = _baseUnitData.IsSerialNoProduct;

                            // Runs after Unit is set because the price-row lookup filters on the
                            // current unit's Id.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            // Called directly as well, so tax rates load even when the view model
                            // declines to reset prices and the Rate cascade that would call
                            // SetTaxRates never runs.
                            SetTaxRates();

                            // Runs last. It reads Color and Size from this line itself rather than
                            // from the attribute master.
                            SetProductAttributes();
                        }
                        else
                        {
                            #region POSDelReqOnly
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                            #endregion

                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // Reads Product.Id, so Product must be non-null here. Setting Product to
                        // null is turned into an empty record, which keeps this normally true.
                        var _baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        var _alternateUnitsDataList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        // Example: choosing the base unit gives CF 1. Choosing an alternative unit
                        // whose conversion factor is 12 gives CF 12. A unit found in neither list
                        // leaves CF unchanged and fires nothing.
                        if (_baseUnitData.BaseUnit.Id.Equals(Unit.Id))
                        {
                            CF = 1;
                        }
                        else
                        {
                            foreach (var _alternativeUnitsData in _alternateUnitsDataList)
                            {
                                if (_alternativeUnitsData.AlternativeUnit.Id.Equals(Unit.Id))
                                {
                                    CF = _alternativeUnitsData.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Example: Qty 3 with CF 12 gives QtyInBase 36. With rates on the base
                        // quantity, the rate calculation is rerun so that Gross follows it.
                        QtyInBase = qty * cf;
                        if (LoginUserOptions.CalculateRateOnBaseQtyInSales) FirePropertyChanged("Rate");
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // With the negative-stock option on and AvailableQty 5, entering Qty 7
                        // resets Qty to 0. When AvailableQty is zero or below, the check is
                        // skipped.
                        if (LoginUserOptions.DoNotAllowNegativeStock && AvailableQty > decimal.Zero)
                        {
                            // Setting Qty to 0 re-enters this branch and recalculates everything
                            // from zero. This call then resumes and recomputes again with the
                            // zeroed qty field.
                            if (availableQty < qty) { Qty = 0; }
                        }

                        if (InvQty > 0 && _viewModel._headerData.AgainstInvNo == 1)
                        {
                            decimal qtyToCheck = 0;
                            // Example: InvQty 10 with ReturnQty 4 leaves 6 returnable units, so
                            // Qty 8 is reset to 0 while Qty 6 is accepted.
                            qtyToCheck = invQty - ReturnQty;

                            if (qtyToCheck < qty) { Qty = 0; }
                        }

                        // QtyInBase must be current before GetGross, which multiplies it by the
                        // rate when rates apply to the base quantity.
                        QtyInBase = qty * cf;
                        Gross = GetGross();
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        // Recomputed from DiscRate on every Qty or Rate change, so a discount
                        // amount typed in directly is replaced. Gross 500 at 10% gives 50.00.
                        Disc = Math.Round(gross * discRate / 100, 2);
                        // Reads the Disc property rather than the field's prior value, because the
                        // Disc branch may already have reset an amount larger than Gross to zero.
                        GrossMinusDisc = gross - Disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        // In exclusive mode this is simply gross minus discount. In inclusive mode
                        // the tax share is stripped out first.
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                        // MRPAmount is the quantity at maximum retail price, for example 3 × 120 =
                        // 360. Its own branch pushes the total over all lines to the summary.
                        MRPAmount = qty * mrp;
                        #region AmountSavedCalculation
                        AmountSavedCalculation();
                        #endregion

                        // Looked up again here because the serial flag on this line may not match
                        // the master when Qty changes before a product is loaded.
                        var _baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        // A serial-numbered product counts as one item whenever its quantity is
                        // positive, whatever the quantity.
                        if (_baseUnitData != null && _baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Serial)) && Qty > 0)
                        {
                            NoOfItems = 1;
                        }
                        else
                        {
                            // Convert.ToInt32 on a decimal rounds half to even, so Qty 2.5 gives 2
                            // items and 3.5 gives 4.
                            NoOfItems = Convert.ToInt32(Qty);
                        }
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        MRPAmount = qty * mrp;

                        #region AmountSavedCalculation
                        AmountSavedCalculation();
                        #endregion

                        // Sums AmountSaved over every line in the view model's list, this one
                        // included, into the summary.
                        _viewModel._summaryData.AmountSaved = _viewModel._bodyDataSource.Sum(x => x.AmountSaved);
                    }
                    else if (propertyName.Equals("MRPAmount"))
                    {
                        // Re-totals MRPAmount over all lines whenever any line's MRPAmount
                        // changes.
                        _viewModel._summaryData.MRPAmount = _viewModel._bodyDataSource.Sum(x => x.MRPAmount);
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate clears the discount without touching Gross. Otherwise the
                        // amount is Gross × rate / 100, rounded to two places.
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
                        // DiscInCC, GrossMinusDisc and the assessable value are computed before
                        // the limit check, so an excessive discount briefly flows through the
                        // chain.
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                        GrossMinusDisc = gross - disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                        // Example: Gross 100 with Disc 120 resets Disc to 0. That re-enters this
                        // branch and recomputes GrossMinusDisc as 100.
                        if (disc > Gross)
                            Disc = 0;

                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Tax-rate changes only need the assessable value redone. Setting
                        // CalcAssVal then recomputes every tax amount and Net.
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        #region AmountSavedCalculation
                        // Tax rates are re-read on each value change because the GST and IGST
                        // helpers take GrossMinusDisc and Qty as inputs.
                        SetTaxRates();
                        AmountSavedCalculation();
                        #endregion
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Recomputes the unrounded value rather than reading calcAssVal, so each
                        // tax is taken from full precision before its own rounding.
                        y = GetAssessableValue();
                        VAT = Math.Round(y * vatRate / 100, 2);
                        CST = Math.Round(y * cstRate / 100, 2);
                        ST = Math.Round(y * stRate / 100, 2);
                        Cess = Math.Round(y * cessRate/ 100, 2);
                        // Inclusive example: gross 100, VAT 9%, ST 9%. y is 84.7458 and each tax
                        // is 7.63. The sum exceeds 100 by 0.0058, so AssVal becomes 84.74 and Net
                        // comes to exactly 100.00, even though CalcAssVal shows 84.75.
                        if (_viewModel._summaryData.Inclusive)
                        {
                            decimal tax = grossMinusDisc - (y + st + vat + cst + cess);
                            AssVal = Math.Round(y + tax, 2);
                            Net = Math.Round(assVal + vat + cst + st + cess, 2);
                        }
                        else
                        {
                            // Exclusive example: y 1000 with VAT 9% and ST 9% gives taxes of 90
                            // each, AssVal 1000 and Net 1180.
                            AssVal = Math.Round(y, 2);
                            Net = Math.Round(y + vat + cst + st + cess, 2);
                        }

                        AssValInCC = assVal * 1;
                        VATInCC = vat * 1;
                        CSTInCC = cst * 1;
                        NetInCC = net * 1;
                        // Runs every time CalcAssVal is set, so one edit that touches several
                        // rates refreshes the summary several times.
                        _viewModel.UpdateSummaryData();
                    }
                    else if (propertyName.Equals("SalesAccount"))
                    {
                        // A null account is replaced with an empty record; the replacement
                        // re-enters this branch and re-reads tax rates.
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                        if (SalesAccount != null)
                        {
                            // Re-reading tax rates also reassigns the tax posting accounts, which
                            // may point at this sales account.
                            SetTaxRates();
                        }

                    }
                    else if (propertyName.Equals("AddlDisc"))
                    {
                        GrossMinusDisc = gross - disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        y = GetAssessableValue();
                        CalcAssVal = Math.Round(y, 2);
                    }
                    else if (propertyName == "BillDiscAfterNet")
                    {
                        // Example: Net 1180 with a bill discount of 80 gives FinalNet 1100.
                        FinalNet = net - billDiscAfterNet;
                        // Both footer totals are re-summed over every line in the view model's
                        // list whenever any line's bill discount changes.
                        _viewModel._summaryData.BillDiscAfterNet = _viewModel._bodyDataSource.Sum(x => x.BillDiscAfterNet); //tot billDiscAmt in footer
                        _viewModel._summaryData.FinalNet = _viewModel._bodyDataSource.Sum(x => x.FinalNet); //tot net in footer 
                    }
                    else if (propertyName.Equals("VoucherType"))
                    {
                        // Setting one of these master references to null re-enters this method
                        // once with an empty record, so bindings and readers never see null.
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // The attribute references below follow the same rule: a null is swapped
                        // for an empty record, and the swap fires the branch once more with the
                        // non-null value.
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                }
            }
        }

        #region GetAssessableValue
        /// <summary>
        /// Inclusive mode divides tax out of the discounted gross, for example (1180 − 0) × 100 /
        /// (100 + 9 + 0 + 9 + 0) = 1000. Exclusive mode returns gross minus discount unchanged.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._summaryData.Inclusive)
            {
                return (gross - disc) * 100 / (100 + vatRate + cstRate + stRate + cessRate);
            }
            else
                return (gross - disc);
        }
        #endregion

        #region GetGross
        /// <summary>
        /// With rates on the base quantity, Qty 3 in a unit with CF 12 at rate 2 gives 36 × 2 = 72.
        /// Otherwise the same line gives 3 × 2 = 6.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }
            else
                return qty * rate;
        }
        #endregion

        #region SetRateMRPAndDiscRateByChangeOfProductOrUnit
        /// <summary>
        /// Loads MRP, rate and discount rate from the product's price rows. It does nothing when
        /// the view model declines the reset for this product, so existing prices stay in place.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id))
            {
                DateTime headerDate = _viewModel._headerData.Date;
                long headerPriceListId = _viewModel._headerData.PriceList.Id;

                // Without a header price list, all three values are zeroed rather than left from
                // the previous product.
                if (headerPriceListId > 0)
                {
                    List<PrivoLia.ItemRatesData> _productRatesData = new List<PrivoLia.ItemRatesData>();
                    _productRatesData = _mph.GetMstRatesDataByGivenId(Product.Id);

                    if (_productRatesData.Count > 0)
                    {
                        // Keeps rows effective on or before the header date for the header price
                        // list and the line's current unit, newest first. With rows from the 1st
                        // and the 10th and a header date of the 5th, the 1st wins.
                        var _mstRatesData = _productRatesData.OrderByDescending(rd => rd.EffectiveFrom)
                                                        .Where(rd => rd.EffectiveFrom <= headerDate)
                                                        .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                                                        .Where(rd => rd.Unit.Id.Equals(unit.Id));
                        var _mstRateDataList = _mstRatesData.ToList();
                        if (_mstRateDataList.Count > 0)
                        {
                            // Assigned in this order: MRP refreshes MRP totals, Rate runs the full
                            // recalculation with the old discount rate, and DiscRate then
                            // recomputes Disc.
                            MRP = _mstRateDataList[0].MRP;
                            Rate = _mstRateDataList[0].Rate;
                            DiscRate = _mstRateDataList[0].DiscRate;
                        }
                        else
                        {
                            // No row matches the date, price list and unit, so the line is priced
                            // at zero.
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                        }
                    }
                    else
                    {
                        MRP = 0;
                        Rate = 0;
                        DiscRate = 0;
                    }
                }
                else
                {
                    MRP = 0;
                    Rate = 0;
                    DiscRate = 0;
                }
            }
        }
        #endregion
        #region SetTaxRates
        /// <summary>
        /// Resolves the line's tax rates from the header tax class. Without a tax class, or without
        /// tax rows for the product or its group, all four rates become zero.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;


            if (taxClass.Id > 0)
            {
                // Tax rows are looked up for the product first.
                List<PrivoLia.ItemTaxesData> _productTaxesData = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (_productTaxesData != null && _productTaxesData.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, _productTaxesData);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // The group fallback looks up tax rows by the product's ParentId, and only
                        // when the group-wise taxes option is on.
                        _productTaxesData = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (_productTaxesData != null && _productTaxesData.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, _productTaxesData);
                        }
                        else
                        {
                            // Zeroing the rates here leaves taxTypeId and the tax account ids as
                            // they were.
                            VATRate = Decimal.Zero;
                            CSTRate = Decimal.Zero;
                            STRate = Decimal.Zero;
                            CessRate = Decimal.Zero;
                        }
                    }
                    else
                    {
                        VATRate = Decimal.Zero;
                        CSTRate = Decimal.Zero;
                        STRate = Decimal.Zero;
                        CessRate = Decimal.Zero;
                    }
                }
            }
            else
            {
                VATRate = Decimal.Zero;
                CSTRate = Decimal.Zero;
                STRate = Decimal.Zero;
                CessRate = Decimal.Zero;
            }
        }

        /// <summary>
        /// Picks the newest tax row for the tax class on or before the header date and maps its
        /// tax-rate record to rates and posting accounts. Each rate assignment reruns the tax
        /// cascade.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<PrivoLia.ItemTaxesData> taxesDataSource)
        {
            // Ordering newest first before filtering means taxList[0] is the latest row already in
            // effect on the header date.
            var _taxData = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                          .Where(vd => vd.EffectiveFrom <= headerDate)
                                          .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            var taxList = _taxData.ToList();
            // The rate details come from the tax-rate list cached in the login session. When that
            // list is empty, all rates become zero.
            if (taxList != null && taxList.Count > 0 && TalleTor.Constants.LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Matches the session list by BaseData.Id against the tax row's TaxRates.Id and
                // takes the first match.
                var _taxRateData = TalleTor.Constants.LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (_taxRateData.Count > 0)
                {
                    var _selectedProductTaxRatesData = _taxRateData[0];
                    taxTypeId = _selectedProductTaxRatesData.TaxTypeId;
                    TalleTor.Helpers.GSTHelper gh = new TalleTor.Helpers.GSTHelper();
                    // For a GST tax type the helper returns the VAT-slot rate and reports the
                    // ST-slot rate through its out argument. CST is zero and cess comes from the
                    // record's EdCessRate.
                    if (gh.IsGSTTaxTypeId(_selectedProductTaxRatesData))
                    {
                        decimal stRate_;
                        stRate_ = 0;
                        VATRate = gh.SetProductGSTTaxes(_selectedProductTaxRatesData, grossMinusDisc, qty,out stRate_);
                        STRate = stRate_;
                        CSTRate = 0;
                        CessRate = _selectedProductTaxRatesData.EdCessRate;
                    }
                    else if (gh.IsIGSTTaxType(_selectedProductTaxRatesData))
                    {
                        // For an IGST tax type the single rate goes into the CST slot, with VAT
                        // and ST at zero and cess again from EdCessRate.
                        CSTRate = gh.SetProductIGSTTaxes(_selectedProductTaxRatesData, grossMinusDisc, qty);
                        VATRate = 0;
                        STRate = 0;
                        CessRate = _selectedProductTaxRatesData.EdCessRate;
                    }
                    else
                    {
                        // Any other tax type uses the record's VAT and CST rates directly and
                        // carries no ST or cess.
                        VATRate = _selectedProductTaxRatesData.VATRate;
                        CSTRate = _selectedProductTaxRatesData.CSTRate;
                        STRate = 0;
                        CessRate = 0;
                    }
                    // When the record keeps taxes out of the sales account, each tax posts to its
                    // own sales-side account. Cess reuses the EdCess account.
                    if (_selectedProductTaxRatesData.DoesNotPostToSalesAccount)
                    {
                        STAccountId = _selectedProductTaxRatesData.ServiceTaxAccountIdForSales;
                        EdCessAccountId = _selectedProductTaxRatesData.EdCessAccountIdForSales;
                        SHEdCessAccountId = _selectedProductTaxRatesData.SHEdCessAccountIdForSales;
                        VATAccountId = _selectedProductTaxRatesData.VATAccountIdForSales;
                        CSTAccountId = _selectedProductTaxRatesData.CSTAccountIdForSales;
                        CessAccountId = _selectedProductTaxRatesData.EdCessAccountIdForSales;
                    }
                    else
                    {
                        // Otherwise each tax with a rate above zero posts to the line's sales
                        // account. A tax at zero keeps whatever account id it already had.
                        if (VATRate > 0) VATAccountId = salesAccount.Id;
                        if (CSTRate > 0) CSTAccountId = salesAccount.Id;
                        if (STRate > 0) STAccountId = salesAccount.Id;
                        if (CessRate > 0) CessAccountId = salesAccount.Id;
                    }
                }
                else
                {
                    // The tax row points at a rate missing from the session list, so the rates and
                    // the tax type are both cleared.
                    VATRate = Decimal.Zero;
                    CSTRate = Decimal.Zero;
                    STRate = Decimal.Zero;
                    CessRate = Decimal.Zero;
                    taxTypeId = 0;
                }
            }
            else
            {
                VATRate = Decimal.Zero;
                CSTRate = Decimal.Zero;
                STRate = Decimal.Zero;
                CessRate = Decimal.Zero;

            }
        }
        #endregion
        #region SetSalesAccountWhenProductChanged
        /// <summary>
        /// Sets the line's sales account when the product changes. In practice it copies the
        /// header's sales account when that exists with an Id above zero, and otherwise sets an
        /// empty record.
        /// </summary>
        public void SetSalesAccountWhenProductChanged(PrivoLia.ItemPreferencesData preferencesData)
        {
            var salesAccountList = new List<CommonMstData>();
            if (salesAccountList != null && salesAccountList.Count > 0)
            {
                foreach (var _accountData in salesAccountList)
                {
                    if (_accountData.Id > 0)
                    {
                        SalesAccount = salesAccountList[0];
                    }
                    else
                    {
                        if (_viewModel._headerData.SalesAccount.Id > 0)
                        {
                            SalesAccount = _viewModel._headerData.SalesAccount;
                        }
                        else
                        {
                            SalesAccount = null;
                            SalesAccount = new CommonMstData();
                        }
                    }
                }
            }
            else
            {
                // The header account must be non-null with a positive Id to be copied; each
                // assignment fires the SalesAccount branch and re-reads tax rates.
                if (_viewModel._headerData.SalesAccount != null && _viewModel._headerData.SalesAccount.Id > 0)
                {
                    SalesAccount = _viewModel._headerData.SalesAccount;
                }
                else
                {
                    // Assigning null first fires the branch, which swaps in an empty record and
                    // re-reads taxes. The following assignment then does the same again.
                    SalesAccount = null;
                    SalesAccount = new CommonMstData();
                }
            }
        }
        #endregion
        #region GetBarcodeProductBalanceByBranchAndLocation
        /// <summary>
        /// Asks the master helper for the stock of the exact barcode variant, identified by
        /// product, storage bin, SKU, EAN, MRP, sales rate, expiry date (yyyy-MM-dd) and special
        /// discount rate.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            return _mph.GetBarcodeProductMstBalanceDataByGivenIdInSM(givenProduct.Id, storageBinId, SKUCode, EANCode, MRP, SalesRate, ExpiryDate.ToString("yyyy-MM-dd"), SDiscRate);
        }
        #endregion

        #region GetBalanceByBranchAndLocation
        /// <summary>
        /// Returns 0 unless the product, storage bin, branch and location ids are all above zero
        /// and a balance row matches all three places.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var _productBalance = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (_productBalance != null && _productBalance.Count > 0)
                {
                    // When several rows match the same branch, location and bin, the first one's
                    // balance is returned.
                    var _data = _productBalance.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (_data != null && _data.Count > 0)
                    {
                        return _data[0].Balance;
                    }
                }
                else
                    return 0;
            }
            return 0;
        }
        #endregion

        #region SetProductAttributes
        /// <summary>
        /// Fills the display attribute names. The group comes from the product record, color and
        /// size from this line, and the rest from the attribute master.
        /// </summary>
        private void SetProductAttributes()
        {
            var _itemAttributeData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = _itemAttributeData.Brand.Name;
            ProductCategory = _itemAttributeData.Category.Name;
            ProductSubCategory = _itemAttributeData.SubCategory.Name;
            ProductColor = Color.Name;
            ProductSize = Size.Name;
            ProductStyle = _itemAttributeData.Style.Name;
            ProductVariant = _itemAttributeData.Variant.Name;
        }
        #endregion

        #region AmountSavedCalculation
        /// <summary>
        /// Example: Qty 2 at MRP 120 with Net 200 saves 40. When MRP is zero, the previous
        /// AmountSaved is kept unchanged.
        /// </summary>
        private void AmountSavedCalculation()
        {
            if (MRP > 0)
            {
                AmountSaved = qty * mrp - net;
            }
        }
        #endregion

    }
}

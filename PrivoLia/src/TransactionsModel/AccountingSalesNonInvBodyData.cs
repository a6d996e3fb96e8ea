/*
 * Keeps one editable line of a non-inventory sales voucher in step with itself as its values are
 * assigned. Each public setter stores the value and calls FirePropertyChanged. That method raises
 * PropertyChanged and then picks a branch by property name. The branch may look up item master
 * data through MasterPropertiesHelper, reassign other properties, call SetTaxRates or ask the
 * owning view model to refresh the footer. Those nested assignments re-enter the same dispatcher,
 * so one edit can run several branches in a fixed order. Shared state comes from the view model's
 * header (date, tax class, contra account, menu id) and from LoginUserOptions and
 * LoginUserSession, which choose the gross formula, the group-wise tax fallback, the LineInfo copy
 * and the tax-rate records. The header must be filled before an item, quantity, rate or discount
 * is assigned, because those branches read it.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using TalleTor.LandevelEnums;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// One line of a non-inventory sales voucher. Assigning item, unit, quantity, rate, discount or
    /// tax values cascades through FirePropertyChanged into unit conversion, gross, assessable
    /// value, tax rates, tax accounts and the voucher footer totals.
    /// </summary>
    public class AccountingSalesNonInvBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The only route from a line to the voucher header and to UpdateFooterData. The Product
        /// branch touches it only when the LineInfo copy option is on, because the &amp;&amp; stops
        /// before the menu-id check when the option is off.
        /// </summary>
        AccountingSalesNonInvViewModel _viewModel;
        ListHelper lh;
        /// <summary>
        /// Created in the constructor. Every master lookup goes through it, keyed on Product.Id
        /// (base unit, preferences, photo, attributes, alternative units, taxes) or on
        /// Product.ParentId for the group-wise tax fallback. The returned objects are dereferenced
        /// at once, for example BaseUnit.Id, SalesUnit.Id and Group.Name. Each lookup therefore has
        /// to return a filled object, even for the empty item whose Id is 0.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Reference-typed masters start as empty CommonMstData objects rather than null. The
        /// dispatcher turns a null assignment into a fresh empty object only for Party, Color,
        /// Size, VoucherType, ContraAccount, Unit, FreeUnit, Product, Executive, Reason, Agent,
        /// Transporter, CostCentre and Division. Type, SubType, Style, Variant, Brand, Category,
        /// SubCategory, ProductAlias and FreeUnit's siblings without a branch keep a null if they
        /// are given one.
        /// </summary>
        CommonMstData party = new CommonMstData();
        string refBillNo = string.Empty;
        /// <summary>
        /// Dates initialised with DateTime.Now take the local clock at the moment the line is
        /// built, including the time of day. The yyyy-MM-dd string getters drop that time part.
        /// </summary>
        DateTime refBillDate = DateTime.Now;

        int sequence = 0;

        decimal unitWeight = 0;
        /// <summary>
        /// Nothing in this class multiplies unitWeight by a quantity, so totalWeight changes only
        /// through its own setter and stays 0 until something assigns it.
        /// </summary>
        decimal totalWeight = 0;

        int select = 0;
        DateTime date = DateTime.Now;

        DateTime dueDate = DateTime.Now;

        CommonMstData voucherType = new CommonMstData();

        string lrNo = string.Empty;
        DateTime lrDate = DateTime.Now;

        string broker = string.Empty;

        string waybill = string.Empty;

        string vehicle = string.Empty;

        string driver = string.Empty;

        string remarks = string.Empty;

        string narration1 = string.Empty;

        string narration4 = string.Empty;

        string narration5 = string.Empty;

        int add = 0;

        decimal sRate = 0;

        decimal availableQty = 0;

        /// <summary>
        /// QtyIssued starts at 1, while the other quantities start at 0.
        /// </summary>
        decimal qtyIssued = 1;
        CommonMstData productAlias = new CommonMstData();
        bool onMRP = false;
        long currencyId = 0;

        decimal exchangeRate = 0;
        /// <summary>
        /// Starts at the session's default date, while the other dates start at DateTime.Now.
        /// </summary>
        DateTime expiryDate = LoginUserSession._defaultDate;
        decimal pavpQty = 0;
        decimal assValPerQty = 0;
        decimal pendingRaisedQty = 0;
        long isSerialNoProduct = 0;
        decimal grossPlusTaxes = 0;

        decimal billDisc = 0;
        string errorLabel = string.Empty;
        string toolTip = string.Empty;
        decimal marginPercentage = 0;
        decimal saleDiscPercentage = 0;
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData variant = new CommonMstData();
        string variable1 = string.Empty;
        string variable2 = string.Empty;
        string variable3 = string.Empty;
        string variable4 = string.Empty;
        string variable5 = string.Empty;
        string hSN = string.Empty;
        decimal roundOff = 0;
        string expiryDateString = string.Empty;
        /// <summary>
        /// Starts at 0 and stays 0 until a Unit assignment matches the item's base unit or one of
        /// its alternative units. A failed match leaves the old factor in place, so CF can carry
        /// over from a previous item or unit.
        /// </summary>
        decimal cf = 0;
        long againstRNo = 0;
        decimal invQty = 0;
        decimal returnQty = 0;
        /// <summary>
        /// Backs Qty. GetGross reads it when the base-quantity option is off. It is also passed to
        /// the GST helper, which gets whatever value is current, including a quantity left from a
        /// previous item when the Product branch runs SetTaxRates.
        /// </summary>
        decimal qty = 0;
        decimal qtyInBase = 0;
        CommonMstData freeUnit = new CommonMstData();
        decimal freeCF = 0;
        decimal freeQty = 0;
        decimal rate = 0;
        decimal inclRate = 0;
        /// <summary>
        /// Only the Qty and Rate branch assigns this, through the Gross setter. GetAssessableValue
        /// and the Disc branch read the field directly, so they work with the gross from the last
        /// quantity or rate change.
        /// </summary>
        decimal gross = 0;
        decimal inclGross = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal inclDisc = 0;
        /// <summary>
        /// Has no property and raises no event. Only the Disc branch writes it, as an unchanged
        /// copy of disc, and only GetAssessableValue reads it. With disc 10 and gross 120, a later
        /// VAT assignment sets AssVal to 110.
        /// </summary>
        decimal totalDisc = 0;
        /// <summary>
        /// Backs GrossMinusDisc. The Disc branch and the Qty and Rate branch both set it to gross
        /// minus disc, for example 120 - 10 = 110. The GST helper receives it when the tax rate is
        /// worked out.
        /// </summary>
        decimal grossMinusDisc = 0;
        /// <summary>
        /// Assigned in two places with different formulas. The Qty and Rate branch stores rounded
        /// gross, while the VAT branch stores rounded gross less totalDisc, so the value depends on
        /// which of the two ran last.
        /// </summary>
        decimal assVal = 0;
        /// <summary>
        /// STRate and VATRate are filled by SetProductTaxes and keep their old values when a lookup
        /// finds nothing, so they can carry over from a previous item. No branch turns a rate into
        /// the ST or VAT amount.
        /// </summary>
        decimal stRate = 0;
        decimal st = 0;
        decimal vatRate = 0;
        decimal labourCharges = 0;
        decimal vat = 0;
        decimal cstRate = 0;
        decimal cst = 0;
        decimal net = 0;
        CommonMstData product = new CommonMstData();
        string imagePath = string.Empty;
        string code = string.Empty;
        string description = string.Empty;

        bool isNonInventory = false;
        decimal balance = 0;
        decimal resQty = 0;
        string productGroup = string.Empty;
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        string productSubCategory = string.Empty;
        string productType = string.Empty;
        string productSubType = string.Empty;
        string productStyle = string.Empty;
        string productVariant = string.Empty;
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();
        /// <summary>
        /// Starts as an empty object. While Product is also empty, a Unit assignment compares it
        /// with the empty item's base unit. The base-unit replacement is skipped because Product.Id
        /// is 0.
        /// </summary>
        CommonMstData unit = new CommonMstData();
        /// <summary>
        /// SetProductTaxes reads this field directly when it picks tax account ids. The contra
        /// account has to be settled before SetTaxRates runs for its Id to be used.
        /// </summary>
        CommonMstData contraAccount = new CommonMstData();
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData division = new CommonMstData();
        CommonMstData costCentre = new CommonMstData();
        string lineInfo = string.Empty;
        CommonMstData reason = new CommonMstData();
        /// <summary>
        /// Plain public fields with no change notification. SetProductTaxes writes VATAccountId and
        /// STAccountId, and bindings are not told when they change.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long BEDAccountId = 0;
        int isUnique = 0;
        /// <summary>
        /// Adding or removing items changes the collection in place and raises only the
        /// collection's own change events. PropertyChanged fires for RMADataSource only when the
        /// setter replaces the whole collection.
        /// </summary>
        ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();
        CommonMstData brand = new CommonMstData();
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();

        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;        

        /// <summary>
        /// RNo has no change notification.
        /// </summary>
        public int RNo { get; set; }

        decimal pRate = 0;
        decimal ratioWithVAT = 0;
        decimal ratioWithoutVAT = 0;
        decimal salesRate = 0;
        string prevPerc = string.Empty;
        decimal newExchangeRate = 0;
        decimal acceptedQty = 0;
        decimal rejectedQty = 0;

        /// <summary>
        /// Of the InCC fields, only discInCC, vatInCC and netInCC are assigned in this class, each
        /// as a copy of its base value. grossInCC, gmdInCC and assValInCC change only through their
        /// setters.
        /// </summary>
        decimal grossInCC = 0;
        decimal discInCC = 0;
        decimal vatInCC = 0;
        decimal cstInCC = 0;
        decimal netInCC = 0;
        decimal gmdInCC = 0;
        decimal assValInCC = 0;

        /// <summary>
        /// This block and the address, contact, tax-number and login fields below are only stored
        /// and announced. No branch of FirePropertyChanged handles any of their names, so assigning
        /// them starts no recalculation.
        /// </summary>
        long mstId = 0;
        MstType customerGroup = new MstType();
        bool isMasterCreate = false;
        string mstName = string.Empty;
        int typeId = 0;
        string typeName = string.Empty;
        long parentId = 0;
        string mobileNo = string.Empty;
        string mstCode = string.Empty;
        string mstDescription = string.Empty;
        int inactive = 0;
        MstType group = new MstType();
        int groupId = 0;
        int roleId = 0;

        string voucherSeriesText = string.Empty;
        string mstAddress1 = string.Empty;
        string mstAddress2 = string.Empty;
        string mstAddress3 = string.Empty;
        string mstCity = string.Empty;
        string mstState = string.Empty;
        string mstCountry = string.Empty;
        string mstPin = string.Empty;
        string mstMobileNo = string.Empty;
        string mstAltMobileNo = string.Empty;
        string mstOfficeNo = string.Empty;
        string mstResidenceNo = string.Empty;
        string mstContactPerson = string.Empty;
        string mstEmail = string.Empty;
        string mstAltEmail = string.Empty;
        string mstSecAddress1 = string.Empty;
        string mstSecAddress2 = string.Empty;
        string mstSecAddress3 = string.Empty;
        string mstSecCity = string.Empty;
        string mstSecState = string.Empty;
        string mstSecCountry = string.Empty;
        string mstSecPin = string.Empty;
        string mstSecMobileNo = string.Empty;
        string mstSecAltMobileNo = string.Empty;
        string mstSecOfficeNo = string.Empty;
        string mstSecResidenceNo = string.Empty;
        string mstSecContactPerson = string.Empty;
        string mstSecEmail = string.Empty;
        string mstSecAltEmail = string.Empty;
        int mstDueDays = 0;
        decimal mstCreditLimit = 0;
        int mstLeadDays = 0;
        string mstPan = string.Empty;
        string mstTin = string.Empty;
        string mstGst = string.Empty;
        string mstCst = string.Empty;
        string mstLicenceNo = string.Empty;
        string mstCeNo = string.Empty;
        string mstCeDivision = string.Empty;
        string mstLoginName = string.Empty;
        string mstLoginPassword = string.Empty;

        /// <summary>
        /// Filled from the base-unit record whenever an item is assigned. A hand-entered HSN is
        /// overwritten by the next item assignment, including a reassignment of the same item.
        /// </summary>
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

        /// <summary>
        /// Each assignment reruns SetTaxRates, even when the value is unchanged.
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
        public string Variable1
        {
            get
            {
                return variable1;
            }
            set
            {
                variable1 = value;
                FirePropertyChanged("Variable1");
            }
        }
        public string Variable2
        {
            get
            {
                return variable2;
            }
            set
            {
                variable2 = value;
                FirePropertyChanged("Variable2");
            }
        }
        public string Variable3
        {
            get
            {
                return variable3;
            }
            set
            {
                variable3 = value;
                FirePropertyChanged("Variable3");
            }
        }
        public string Variable4
        {
            get
            {
                return variable4;
            }
            set
            {
                variable4 = value;
                FirePropertyChanged("Variable4");
            }
        }
        public string Variable5
        {
            get
            {
                return variable5;
            }
            set
            {
                variable5 = value;
                FirePropertyChanged("Variable5");
            }
        }


        /// <summary>
        /// The announced name is "Roundoff" with a lower-case o, and the dispatcher compares
        /// against that exact text. The string must stay identical for a change to reach the footer
        /// refresh.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return roundOff;
            }
            set
            {
                roundOff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        /// <summary>
        /// These CommonMstData attributes are separate from the ProductType, ProductSubType,
        /// ProductStyle and ProductVariant strings that SetProductAttributes fills. Assigning an
        /// item does not set them.
        /// </summary>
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
        /// <summary>
        /// MarginPercentage and SaleDiscPercentage are only stored. Disc is not derived from either
        /// of them.
        /// </summary>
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
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        /// <summary>
        /// Not subtracted anywhere in this class. GrossMinusDisc and the assessable value use only
        /// the line discount.
        /// </summary>
        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }
        public decimal GrossPlusTaxes
        {
            get
            {
                return grossPlusTaxes;
            }
            set
            {
                grossPlusTaxes = value;
                FirePropertyChanged("GrossPlusTaxes");
            }
        }
        /// <summary>
        /// A long copied from the base-unit record when an item is assigned. No branch acts on it.
        /// </summary>
        public long IsSerialNoProduct
        {
            get
            {
                return isSerialNoProduct;
            }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }
        public decimal PendingRaisedQty
        {
            get
            {
                return pendingRaisedQty;
            }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanged("PendingRaisedQty");
            }
        }
        public decimal PAVPQty
        {
            get
            {
                return pavpQty;
            }
            set
            {
                pavpQty = value;
                FirePropertyChanged("PAVPQty");
            }
        }
        public decimal AssValPerQty
        {
            get
            {
                return assValPerQty;
            }
            set
            {
                assValPerQty = value;
                FirePropertyChanged("AssValPerQty");
            }
        }
        /// <summary>
        /// Only "ExpiryDate" is announced, so bindings to the formatted ExpiryDateAs strings are
        /// not told when the date changes. They read the field afresh on each get.
        /// </summary>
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
        /// The custom format uses literal hyphens, so the separator does not follow the current
        /// culture. ExpiryDateAsString and ExpiryDateAsyyyyMMdd return identical text.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day and month are zero-padded to two digits, so the text is always ten characters in
        /// day-month-year order.
        /// </summary>
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month first, then day, then year, also zero-padded and joined with hyphens.
        /// </summary>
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
        /// <summary>
        /// Separate stored text with no link to expiryDate. Neither setter updates the other.
        /// </summary>
        public string ExpiryDateString
        {
            get
            {
                return expiryDateString;
            }
            set
            {

                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");
            }
        }
        /// <summary>
        /// Assigning Rate runs the same recalculation as Qty.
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
        /// <summary>
        /// ExchangeRate, NewExchangeRate and CurrencyId are only stored and announced. No
        /// calculation in this class reads them.
        /// </summary>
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
        public bool OnMRP
        {
            get
            {
                return onMRP;
            }
            set
            {

                onMRP = value;
                FirePropertyChanged("OnMRP");
            }
        }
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
        /// <summary>
        /// Has no branch and does not enter GetGross, so changing it leaves Gross, AssVal and the
        /// tax values as they are.
        /// </summary>
        public decimal QtyIssued
        {
            get
            {
                return qtyIssued;
            }
            set
            {
                qtyIssued = value;
                FirePropertyChanged("QtyIssued");
            }
        }
        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }
        /// <summary>
        /// SRate, SalesRate and PRate are separate from Rate. Only Rate assignments recompute
        /// gross.
        /// </summary>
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
        public int Add
        {
            get
            {
                return add;
            }
            set
            {
                add = value;
                FirePropertyChanged("Add");
            }
        }
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }
        public string Narration4
        {
            get
            {
                return narration4;
            }
            set
            {
                narration4 = value;
                FirePropertyChanged("Narration4");
            }
        }
        public string Narration5
        {
            get
            {
                return narration5;
            }
            set
            {
                narration5 = value;
                FirePropertyChanged("Narration5");
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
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

        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }

        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }

        /// <summary>
        /// As with RefBillDate, the string form below uses yyyy-MM-dd, is built on each read and
        /// has no notification of its own.
        /// </summary>
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }

        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        /// <summary>
        /// The line's own Date is not the one SetTaxRates uses. Tax entries are chosen by the
        /// header date, so changing this value does not change the rates.
        /// </summary>
        public DateTime Date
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

        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Not computed from Date or from any due-day count here. MstDueDays and dueDate are
        /// independent fields.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }

        public string DueDateAsyyyyMMdd
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }
        public string DueDateAsddMMyyyy
        {
            get
            {
                return dueDate.ToString("dd-MM-yyyy");
            }
        }
        public string DueDateAsMMddyyyy
        {
            get
            {
                return dueDate.ToString("MM-dd-yyyy");
            }
        }
        public int Select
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

        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;
                FirePropertyChanged("TotalWeight");
            }
        }

        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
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

        public DateTime RefBillDate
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

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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

        public string PrevPerc
        {
            get
            {
                return prevPerc;
            }
            set
            {
                prevPerc = value;
                FirePropertyChanged("PrevPerc");
            }
        }

        public decimal NewExchangeRate
        {
            get
            {
                return newExchangeRate;
            }
            set
            {
                newExchangeRate = value;
                FirePropertyChanged("NewExchangeRate");
            }
        }

        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }
        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }
        }
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }

        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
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

        /// <summary>
        /// RatioWithVAT and RatioWithoutVAT are stored only. No branch in this class multiplies by
        /// them.
        /// </summary>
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

        public int IsUnique
        {
            get
            {
                return isUnique;
            }
            set
            {
                isUnique = value;
                FirePropertyChanged("IsUnique");
            }
        }

        public ObservableCollection<RMAData> RMADataSource
        {
            get
            {
                return rmaDataSource;
            }
            set
            {
                rmaDataSource = value;
                FirePropertyChanged("RMADataSource");
            }
        }

        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }
        public decimal DiscInCC
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }
        public decimal VATInCC
        {
            get
            {
                return vatInCC;
            }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }
        public decimal CSTInCC
        {
            get
            {
                return cstInCC;
            }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }
        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }
        public decimal GMDInCC
        {
            get
            {
                return gmdInCC;
            }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        /// <summary>
        /// Assigning an item loads its code, description, HSN, image, weight, flags, attribute
        /// names, default units and tax rates. A null item is replaced with an empty one.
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
        /// <summary>
        /// Replaced with the photo lookup's result on every item assignment, whatever was set
        /// before.
        /// </summary>
        public string ImagePath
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
        public CommonMstData Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }
        /// <summary>
        /// Code and Description are copied from the assigned item object, not from the master
        /// lookups, so they show whatever that object carried when it was assigned.
        /// </summary>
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
        /// <summary>
        /// Set from the base-unit record through Convert.ToBoolean whenever an item is assigned. No
        /// branch in this class acts on it.
        /// </summary>
        public bool IsNonInventory
        {
            get
            {
                return isNonInventory;
            }
            set
            {
                isNonInventory = value;
                FirePropertyChanged("IsNonInventory");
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
        public decimal ResQty
        {
            get
            {
                return resQty;
            }
            set
            {

                resQty = value;
                FirePropertyChanged("ResQty");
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
        /// <summary>
        /// An empty contra account falls back to the header's contra account.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        /// <summary>
        /// Assigning a unit sets CF, and may swap the unit for the item's base unit when the item
        /// does not list it.
        /// </summary>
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

        /// <summary>
        /// Conversion factor for Unit, set by the Unit branch: 1 for the base unit, or the
        /// alternative unit's factor.
        /// </summary>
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

        public long AgainstRNo
        {
            get
            {
                return againstRNo;
            }
            set
            {

                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }
        /// <summary>
        /// InvQty and ReturnQty are stored only. Neither limits Qty nor enters the gross.
        /// </summary>
        public decimal InvQty
        {
            get
            {
                return invQty;
            }
            set
            {

                invQty = value;
                FirePropertyChanged("InvQty");
            }
        }
        public decimal ReturnQty
        {
            get
            {
                return returnQty;
            }
            set
            {

                returnQty = value;
                FirePropertyChanged("ReturnQty");
            }
        }
        /// <summary>
        /// Assigning Qty recomputes Gross, GrossMinusDisc, AssVal, the tax rates and the footer
        /// totals.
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
        /// RejectedQty and AcceptedQty are independent of each other and of Qty, and neither feeds
        /// the gross.
        /// </summary>
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {

                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }

        public decimal AcceptedQty
        {
            get
            {
                return acceptedQty;
            }
            set
            {

                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }

        /// <summary>
        /// Used for gross only when the base-quantity option is on; assigning it triggers no
        /// recalculation.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {

                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// Given the same unit as Unit when an item is assigned. For a unit the item lists, FreeCF
        /// therefore starts equal to CF.
        /// </summary>
        public CommonMstData FreeUnit
        {
            get
            {
                return freeUnit;
            }
            set
            {
                freeUnit = value;
                FirePropertyChanged("FreeUnit");
            }
        }
        public decimal FreeCF
        {
            get
            {
                return freeCF;
            }
            set
            {

                freeCF = value;
                FirePropertyChanged("FreeCF");
            }
        }

        /// <summary>
        /// Not added to qty or qtyInBase, so free quantity carries no gross, assessable value or
        /// tax.
        /// </summary>
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {

                freeQty = value;
                FirePropertyChanged("FreeQty");
            }
        }


        /// <summary>
        /// InclRate, InclGross and InclDisc are stored only. Rate, Gross and Disc are the values
        /// that feed the calculation.
        /// </summary>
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

        /// <summary>
        /// Setting Gross directly only announces it. GrossMinusDisc and AssVal follow a gross
        /// change only when Qty or Rate is assigned.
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
        /// No branch turns DiscRate into Disc. The discount amount itself must be assigned to Disc
        /// for GrossMinusDisc, the tax rates and the footer to move.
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
        /// Assigning Disc refreshes DiscInCC, GrossMinusDisc, the tax rates and the footer.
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
        /// Written by SetProductTaxes. Assigning it starts no recalculation, so the VAT amount
        /// stays as last assigned until VAT itself is set.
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

        public decimal LabourCharges
        {
            get
            {
                return labourCharges;
            }
            set
            {

                labourCharges = value;
                FirePropertyChanged("LabourCharges");
            }
        }

        /// <summary>
        /// Assigning VAT resets AssVal to gross less totalDisc and refreshes the footer.
        /// </summary>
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
        /// CSTRate and CST are stored only. SetProductTaxes does not touch them, and CSTAccountId
        /// is not chosen here.
        /// </summary>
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

        /// <summary>
        /// Unlike VAT, an ST assignment refreshes only the footer and leaves AssVal as it is.
        /// </summary>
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
        public bool IsMasterCreate
        {
            get
            {
                return isMasterCreate;
            }
            set
            {
                isMasterCreate = value;
                FirePropertyChanged("IsMasterCreate");
            }
        }
        public MstType CustomerGroup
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

        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        public string MstName
        {
            get
            {
                return mstName;
            }
            set
            {
                mstName = value;
                FirePropertyChanged("MstName");
            }
        }
        public int TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
                FirePropertyChanged("TypeId");
            }
        }
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                typeName = value;
                FirePropertyChanged("TypeName");
            }
        }
        public long ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
                FirePropertyChanged("ParentId");
            }
        }
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string MstCode
        {
            get
            {
                return mstCode;
            }
            set
            {
                mstCode = value;
                FirePropertyChanged("MstCode");
            }
        }
        public string MstDescription
        {
            get
            {
                return mstDescription;
            }
            set
            {
                mstDescription = value;
                FirePropertyChanged("MstDescription");
            }
        }
        public int Inactive
        {
            get
            {
                return inactive;
            }
            set
            {
                inactive = value;
                FirePropertyChanged("Inactive");
            }
        }
        public MstType Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }
        public int GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
                FirePropertyChanged("GroupId");
            }
        }
        public int RoleId
        {
            get
            {
                return roleId;
            }
            set
            {
                roleId = value;
                FirePropertyChanged("RoleId");
            }
        }
        public string VoucherSeriesText
        {
            get
            {
                return voucherSeriesText;
            }
            set
            {
                voucherSeriesText = value;
                FirePropertyChanged("VoucherSeriesText");
            }
        }
        public string MstAddress1
        {
            get
            {
                return mstAddress1;
            }
            set
            {
                mstAddress1 = value;
                FirePropertyChanged("MstAddress1");
            }
        }
        public string MstAddress2
        {
            get
            {
                return mstAddress2;
            }
            set
            {
                mstAddress2 = value;
                FirePropertyChanged("MstAddress2");
            }
        }
        public string MstAddress3
        {
            get
            {
                return mstAddress3;
            }
            set
            {
                mstAddress3 = value;
                FirePropertyChanged("MstAddress3");
            }
        }
        public string MstCity
        {
            get
            {
                return mstCity;
            }
            set
            {
                mstCity = value;
                FirePropertyChanged("MstCity");
            }
        }
        public string MstState
        {
            get
            {
                return mstState;
            }
            set
            {
                mstState = value;
                FirePropertyChanged("MstState");
            }
        }
        public string MstCountry
        {
            get
            {
                return mstCountry;
            }
            set
            {
                mstCountry = value;
                FirePropertyChanged("MstCountry");
            }
        }
        public string MstPin
        {
            get
            {
                return mstPin;
            }
            set
            {
                mstPin = value;
                FirePropertyChanged("MstPin");
            }
        }
        public string MstMobileNo
        {
            get
            {
                return mstMobileNo;
            }
            set
            {
                mstMobileNo = value;
                FirePropertyChanged("MstMobileNo");
            }
        }
        public string MstAltMobileNo
        {
            get
            {
                return mstAltMobileNo;
            }
            set
            {
                mstAltMobileNo = value;
                FirePropertyChanged("MstAltMobileNo");
            }
        }
        public string MstOfficeNo
        {
            get
            {
                return mstOfficeNo;
            }
            set
            {
                mstOfficeNo = value;
                FirePropertyChanged("MstOfficeNo");
            }
        }
        public string MstResidenceNo
        {
            get
            {
                return mstResidenceNo;
            }
            set
            {
                mstResidenceNo = value;
                FirePropertyChanged("MstResidenceNo");
            }
        }
        public string MstContactPerson
        {
            get
            {
                return mstContactPerson;
            }
            set
            {
                mstContactPerson = value;
                FirePropertyChanged("MstContactPerson");
            }
        }
        public string MstEmail
        {
            get
            {
                return mstEmail;
            }
            set
            {
                mstEmail = value;
                FirePropertyChanged("MstEmail");
            }
        }
        public string MstAltEmail
        {
            get
            {
                return mstAltEmail;
            }
            set
            {
                mstAltEmail = value;
                FirePropertyChanged("MstAltEmail");
            }
        }
        public string MstSecAddress1
        {
            get
            {
                return mstSecAddress1;
            }
            set
            {
                mstSecAddress1 = value;
                FirePropertyChanged("MstSecAddress1");
            }
        }
        public string MstSecAddress2
        {
            get
            {
                return mstSecAddress2;
            }
            set
            {
                mstSecAddress2 = value;
                FirePropertyChanged("MstSecAddress2");
            }
        }
        public string MstSecAddress3
        {
            get
            {
                return mstSecAddress3;
            }
            set
            {
                mstSecAddress3 = value;
                FirePropertyChanged("MstSecAddress3");
            }
        }
        public string MstSecCity
        {
            get
            {
                return mstSecCity;
            }
            set
            {
                mstSecCity = value;
                FirePropertyChanged("MstSecCity");
            }
        }
        public string MstSecState
        {
            get
            {
                return mstSecState;
            }
            set
            {
                mstSecState = value;
                FirePropertyChanged("MstSecState");
            }
        }
        public string MstSecCountry
        {
            get
            {
                return mstSecCountry;
            }
            set
            {
                mstSecCountry = value;
                FirePropertyChanged("MstSecCountry");
            }
        }
        public string MstSecPin
        {
            get
            {
                return mstSecPin;
            }
            set
            {
                mstSecPin = value;
                FirePropertyChanged("MstSecPin");
            }
        }
        public string MstSecMobileNo
        {
            get
            {
                return mstSecMobileNo;
            }
            set
            {
                mstSecMobileNo = value;
                FirePropertyChanged("MstSecMobileNo");
            }
        }
        public string MstSecAltMobileNo
        {
            get
            {
                return mstSecAltMobileNo;
            }
            set
            {
                mstSecAltMobileNo = value;
                FirePropertyChanged("MstSecAltMobileNo");
            }
        }
        public string MstSecOfficeNo
        {
            get
            {
                return mstSecOfficeNo;
            }
            set
            {
                mstSecOfficeNo = value;
                FirePropertyChanged("MstSecOfficeNo");
            }
        }
        public string MstSecResidenceNo
        {
            get
            {
                return mstSecResidenceNo;
            }
            set
            {
                mstSecResidenceNo = value;
                FirePropertyChanged("MstSecResidenceNo");
            }
        }
        public string MstSecContactPerson
        {
            get
            {
                return mstSecContactPerson;
            }
            set
            {
                mstSecContactPerson = value;
                FirePropertyChanged("MstSecContactPerson");
            }
        }
        public string MstSecEmail
        {
            get
            {
                return mstSecEmail;
            }
            set
            {
                mstSecEmail = value;
                FirePropertyChanged("MstSecEmail");
            }
        }
        public string MstSecAltEmail
        {
            get
            {
                return mstSecAltEmail;
            }
            set
            {
                mstSecAltEmail = value;
                FirePropertyChanged("MstSecAltEmail");
            }
        }
        public int MstDueDays
        {
            get
            {
                return mstDueDays;
            }
            set
            {
                mstDueDays = value;
                FirePropertyChanged("MstDueDays");
            }
        }
        public decimal MstCreditLimit
        {
            get
            {
                return mstCreditLimit;
            }
            set
            {
                mstCreditLimit = value;
                FirePropertyChanged("MstCreditLimit");
            }
        }
        public int MstLeadDays
        {
            get
            {
                return mstLeadDays;
            }
            set
            {
                mstLeadDays = value;
                FirePropertyChanged("MstLeadDays");
            }
        }
        public string MstPan
        {
            get
            {
                return mstPan;
            }
            set
            {
                mstPan = value;
                FirePropertyChanged("MstPan");
            }
        }
        public string MstTin
        {
            get
            {
                return mstTin;
            }
            set
            {
                mstTin = value;
                FirePropertyChanged("MstTin");
            }
        }
        public string MstGst
        {
            get
            {
                return mstGst;
            }
            set
            {
                mstGst = value;
                FirePropertyChanged("MstGst");
            }
        }
        public string MstCst
        {
            get
            {
                return mstCst;
            }
            set
            {
                mstCst = value;
                FirePropertyChanged("MstCst");
            }
        }
        public string MstLicenceNo
        {
            get
            {
                return mstLicenceNo;
            }
            set
            {
                mstLicenceNo = value;
                FirePropertyChanged("MstLicenceNo");
            }
        }
        public string MstCeNo
        {
            get
            {
                return mstCeNo;
            }
            set
            {
                mstCeNo = value;
                FirePropertyChanged("MstCeNo");
            }
        }
        public string MstCeDivision
        {
            get
            {
                return mstCeDivision;
            }
            set
            {
                mstCeDivision = value;
                FirePropertyChanged("MstCeDivision");
            }
        }
        public string MstLoginName
        {
            get
            {
                return mstLoginName;
            }
            set
            {
                mstLoginName = value;
                FirePropertyChanged("MstLoginName");
            }
        }
        public string MstLoginPassword
        {
            get
            {
                return mstLoginPassword;
            }
            set
            {
                mstLoginPassword = value;
                FirePropertyChanged("MstLoginPassword");
            }
        }

        /// <summary>
        /// The event starts with an empty handler, so it is non-null and the recalculation below
        /// runs even when no view is bound to the line.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The view model supplies header data (date, tax class, contra account), the menu id and
        /// the footer totals. Most recalculation branches dereference it, so it must not be null.
        /// </summary>
        public AccountingSalesNonInvBodyData(AccountingSalesNonInvViewModel viewModel)
        {
            // Kept for the lifetime of the line. Nothing in this class reassigns it later.
            _viewModel = viewModel;
            // Each line builds its own helper. The other fields keep their initialisers, so a new
            // line starts with qty 0, qtyIssued 1, CF 0 and empty master objects.
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged, then runs the recalculation tied to the property name. Setters
        /// never compare old and new values, so every assignment fires this and reruns its branch,
        /// even one that repeats the same value. Assignments made inside a branch re-enter this
        /// method before the branch continues.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name skips both the event and every branch, so calling this with
                // "" does nothing at all.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run before the branch below. They see the new value while dependent
                    // fields such as Gross, AssVal and the tax rates still hold the old ones. The
                    // branch's own assignments raise further events afterwards.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Scratch value for the Qty, Rate, VAT and AssVal branches. It is declared
                    // afresh on each call, so nothing carries between calls.
                    decimal value = 0;
                    // Branches are picked by exact, case-sensitive string comparison, and only the
                    // first match runs. A setter's notification string must match its branch text
                    // exactly, or its recalculation is silently skipped.
                    if (propertyName.Equals("Product"))
                    {
                        // A null item is replaced by assigning the property. That assignment
                        // re-enters this method and runs the whole load for the empty item. The
                        // outer call then continues below and loads the same empty item a second
                        // time.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                        if (Product != null)
                        {
                            // Master lookups are keyed on Product.Id, while Code and Description
                            // are copied from the item object itself. HSN, weight and the
                            // non-inventory and serial flags come from the base-unit record.
                            // TotalWeight is not recomputed here.
                            MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // SalesUnit from these preferences is read below without a null check.
                            // The lookup must return preferences with a SalesUnit object even for
                            // an item that has no preferred unit.
                            ItemPreferencesData mstItemPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // The product field and the Product property refer to the same object
                            // here, so the code and description come from the item that was just
                            // assigned.
                            this.Code = product.Code;
                            this.Description = product.Description;
                            this.HSN = mstBaseUnitData.HSN;
                            this.ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            this.UnitWeight = mstBaseUnitData.Weight;
                            this.IsNonInventory = Convert.ToBoolean(mstBaseUnitData.IsNonInventory);
                            this.IsSerialNoProduct = mstBaseUnitData.IsSerialNoProduct;
                            // Runs before the unit assignments, so the attribute text is in place
                            // by the time the Unit and FreeUnit branches fire.
                            SetProductAttributes();
                            // The item name is copied into LineInfo only when the user option is
                            // on and the current menu is the sales-invoice clone. Otherwise
                            // LineInfo keeps its earlier text, including text entered for a
                            // previous item.
                            if(TalleTor.Constants.LoginUserOptions.CopyProductNameToLineInfoInSales && this._viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.SalesInvoiceClone)))
                            {
                                this.LineInfo = product.Name;
                            }
                            // The item's preferred sales unit wins when its Id is above zero;
                            // otherwise the base unit is used. Each assignment re-enters the Unit
                            // or FreeUnit branch, which sets CF or FreeCF before SetTaxRates runs.
                            if (mstItemPreferencesData.SalesUnit.Id > 0)
                            {
                                // Example: with SalesUnit Id 7 listed as an alternative with
                                // factor 12, CF and FreeCF both become 12. With SalesUnit Id 0,
                                // the base unit is used below and both become 1.
                                Unit = mstItemPreferencesData.SalesUnit;
                                FreeUnit = mstItemPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = mstBaseUnitData.BaseUnit;
                                FreeUnit = mstBaseUnitData.BaseUnit;
                            }
                            // Assigning an item does not reset Qty, Rate or Disc. Gross and AssVal
                            // keep the previous figures until one of those is assigned, and under
                            // GST this call works from the previous grossMinusDisc and qty.
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        // Null references are replaced with an empty CommonMstData so later code
                        // and bindings can read Id and Name. The replacement re-enters this method
                        // once and then finds a non-null value.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                        #region Usage of HeaderData's ContraAccount
                        if (ContraAccount != null)
                        {
                            // A line whose contra account is empty (Id 0) inherits the header's
                            // contra account when the header has one. The reassignment re-enters
                            // this branch, but the Id is then above zero, so it stops there. When
                            // the header's account is also empty, the line stays empty.
                            if (ContraAccount.Id == 0)
                            {
                                // A null header contra account is treated like an empty one and
                                // leaves the line's account empty.
                                if (this._viewModel._headerData.ContraAccount != null)
                                {
                                    if (this._viewModel._headerData.ContraAccount.Id > 0)
                                    {
                                        // The line then holds the same object as the header rather
                                        // than a copy. Changes made to that object through either
                                        // side show on both.
                                        this.ContraAccount = this._viewModel._headerData.ContraAccount;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // Replacing null re-enters this branch with the empty unit, which runs the
                        // lookups once. The outer call then repeats them for the same empty unit.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // The Unit branch reads the base-unit and alternative-unit data for
                        // Product.Id even when Product is the empty item.
                        MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Read before the Id checks below. For the empty item these are the
                        // lookups for Id 0, whose results must still carry a BaseUnit object.
                        List<ItemAlternativeUnitsData> alternativeUnitsDataList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        // CF is 1 for the item's base unit. Otherwise it is the ConversionFactor
                        // of the first alternative unit with the same Id, e.g. 12 for an
                        // alternative unit listed with factor 12. When no unit matches, CF keeps
                        // its earlier value.
                        if (mstBaseUnitData.BaseUnit.Id == Unit.Id)
                        {
                            // CF has no branch, so this only raises the event. Nothing recomputes
                            // gross from CF.
                            CF = 1;
                        }
                        else
                        {
                            // Only the first alternative with a matching Id is used. A later entry
                            // with the same Id and another factor is ignored.
                            foreach (ItemAlternativeUnitsData auData in alternativeUnitsDataList)
                            {
                                if (auData.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = auData.ConversionFactor;
                                    break;
                                }
                            }
                        }
                        // A unit that is neither the base unit nor one of the item's alternatives
                        // is replaced by the base unit. That assignment re-enters this branch and
                        // sets CF to 1. The Id checks leave an empty item or an empty unit as it
                        // is.
                        if (Product.Id > 0)
                        {
                            if (Unit.Id > 0)
                            {
                                // Filters the same list again by the current Unit.Id. An empty
                                // result means the unit is not one of this item's alternatives.
                                List<ItemAlternativeUnitsData> alternativeUnitsDataList1 = alternativeUnitsDataList.Where(x => x.AlternativeUnit.Id.Equals(Unit.Id)).ToList();
                                if (alternativeUnitsDataList1 != null)
                                {
                                    if (alternativeUnitsDataList1.Count == 0)
                                    {
                                        if (!(Unit.Id == mstBaseUnitData.BaseUnit.Id))
                                        {
                                            // Trace: base unit Id 5, alternatives {Id 7, factor
                                            // 12}, unit 9 assigned. The loop finds nothing and CF
                                            // is unchanged, then Unit becomes 5. The nested call
                                            // sets CF to 1, and because 5 is the base Id it goes
                                            // no further.
                                            Unit = mstBaseUnitData.BaseUnit;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("FreeUnit"))
                    {
                        if (FreeUnit == null)
                        {
                            FreeUnit = new CommonMstData();
                        }
                        // Also keyed on Product.Id, so a FreeUnit assigned before any item is
                        // compared with the empty item's units.
                        MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        List<ItemAlternativeUnitsData> alternativeUnitsDataList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        // Same lookup as for Unit, giving FreeCF for the free-quantity unit.
                        // Unlike Unit, a free unit that matches nothing is not reset to the base
                        // unit, and FreeCF keeps its earlier value.
                        if (mstBaseUnitData.BaseUnit.Id == FreeUnit.Id)
                        {
                            // FreeCF has no branch, so this only raises the event. FreeQty is not
                            // multiplied by it anywhere in this class.
                            FreeCF = 1;
                        }
                        else
                        {
                            foreach (ItemAlternativeUnitsData auData in alternativeUnitsDataList)
                            {
                                if (auData.AlternativeUnit.Id == FreeUnit.Id)
                                {
                                    FreeCF = auData.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("LabourCharges"))
                    {
                        // Labour charges, service tax and round-off affect only the voucher
                        // totals. These branches just refresh the footer and do not feed back into
                        // this line's gross or tax.
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ST"))
                    {
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // DiscInCC, VATInCC and NetInCC are copied unchanged from their base
                        // values. Nothing in this class scales them by ExchangeRate or
                        // NewExchangeRate.
                        this.DiscInCC = this.disc * 1;
                        // Only this branch keeps totalDisc in step with disc. A Disc assignment
                        // has to come before a VAT assignment for AssVal to include the discount.
                        this.totalDisc = this.disc;
                        // Subtracts the current gross field. A discount entered before any Qty or
                        // Rate change uses the gross from the last such change. The GrossMinusDisc
                        // assignment then reruns SetTaxRates.
                        GrossMinusDisc = gross - disc;
                        // Runs after GrossMinusDisc has triggered SetTaxRates, so the footer sees
                        // rates worked out for the discounted value.
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Gross is set before GrossMinusDisc so the difference uses the new gross.
                        // Setting GrossMinusDisc re-enters FirePropertyChanged and runs
                        // SetTaxRates, so a change of quantity or rate also re-derives the tax
                        // rate and the tax accounts.
                        Gross = GetGross();
                        // Example: qty 3, rate 40 and disc 10 give Gross 120 and GrossMinusDisc
                        // 110, and AssVal below becomes 120. With the base-quantity option on,
                        // qtyInBase replaces qty in that product.
                        this.GrossMinusDisc = this.gross - this.disc;                        
                        value = gross;
                        // AssVal here is gross with no discount deducted. It is rounded with
                        // Math.Round's default midpoint-to-even rule, so 2.5 × 10.01 = 25.025
                        // gives 25.02, not 25.03. The VAT branch later replaces it with gross less
                        // totalDisc.
                        this.AssVal = Math.Round(value, 2);
                        // Runs last, after Gross, GrossMinusDisc, the tax rates and AssVal have
                        // all been updated for this change.
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("VAT"))
                    {                        
                        // Each assignment of VAT replaces the assessable value with gross less
                        // totalDisc, rounded to two places. Unlike the Qty and Rate branch, this
                        // deducts a discount.
                        value = GetAssessableValue();
                        // Continuing the example, gross 120 with totalDisc 10 gives AssVal 110
                        // here. The AssVal assignment re-enters this method, but that branch
                        // changes no field.
                        this.AssVal = Math.Round(value, 2);
                        // VATInCC has no branch of its own, so this copy does not loop back into
                        // the VAT branch.
                        this.VATInCC = this.vat * 1;
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Any assignment to GrossMinusDisc reruns the tax lookup, because the GST
                        // path derives its rate from grossMinusDisc and qty. Discount, quantity
                        // and rate changes all reach the tax rates through this branch.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("AssVal"))
                    {                        
                        value = GetAssessableValue();
                    }
                    else if (propertyName.Equals("Net"))
                    {
                        // Net is not computed in this class. Whatever assigns it triggers the copy
                        // to NetInCC and a footer refresh.
                        this.NetInCC = this.net * 1;
                        // NetInCC has no branch, so this copy does not loop back into Net.
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Roundoff"))
                    {
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        // Executive, Reason, Agent, Transporter, CostCentre and Division get the
                        // same null-to-empty replacement, each re-entering this method once with
                        // the new object.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if(Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called only from the Product branch, after the base-unit fields and before the units.
        /// Each assignment here only announces its name, because none of these properties has a
        /// branch.
        /// </summary>
        void SetProductAttributes()
        {
            // Reads product.Group and each attribute object directly. A null group or attribute
            // object throws here, so the lookup must return filled objects.
            ItemAttributesData mstItemAttributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            // The group name comes from the item object that was assigned. The other seven names
            // come from the attribute lookup for Product.Id.
            this.ProductGroup = product.Group.Name;
            this.ProductBrand = mstItemAttributesData.Brand.Name;
            this.ProductCategory = mstItemAttributesData.Category.Name;
            this.ProductSubCategory = mstItemAttributesData.SubCategory.Name;
            this.ProductType = mstItemAttributesData.Type.Name;
            this.ProductSubType = mstItemAttributesData.SubType.Name;
            this.ProductStyle = mstItemAttributesData.Style.Name;
            this.ProductVariant = mstItemAttributesData.Variant.Name;
        }

        /// <summary>
        /// Line value before discount. The multiplier is qtyInBase or qty, depending on the user
        /// option.
        /// </summary>
        private decimal GetGross()
        {
            if(LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                // With the base-quantity option on, the rate applies to qtyInBase instead of qty.
                // With qty 2, qtyInBase 24 and rate 5, gross is 120 instead of 10. QtyInBase is
                // not derived here, and assigning it does not recompute gross; only Qty or Rate
                // assignments do.
                return this.qtyInBase * this.rate;
            }                
            else return this.qty * this.rate;
        }

        /// <summary>
        /// Gross less totalDisc, unrounded; the caller rounds it to two places.
        /// </summary>
        private decimal GetAssessableValue()
        {
            // Uses the gross and totalDisc fields as they stand at the call, with no rounding or
            // clamping. A discount larger than gross gives a negative value, for example 50 - 60 =
            // -10.
            return this.gross - this.totalDisc;
        }

        /// <summary>
        /// Sets the line's tax rates and posting accounts from the header's tax class and date.
        /// Nothing happens when the header has no tax class (Id 0). The item's own taxes are used
        /// first, and the parent's taxes only when the item has none and group-wise taxes are
        /// switched on. When neither gives entries, rates and accounts keep their earlier values.
        /// </summary>
        public void SetTaxRates()
        {
            // Header date and tax class are read on every call. taxClass is dereferenced without a
            // null check, so the header must hold an object even when no tax class is chosen.
            DateTime headerDate = this._viewModel._headerData.Date;
            CommonMstData taxClass = this._viewModel._headerData.TaxClass;
            // A tax class Id of 0 skips everything, leaving STRate, VATRate and the account ids as
            // they were.
            if (taxClass.Id > 0)
            {
                //Logic to get Base Class Taxes
                List<ItemTaxesData> itemTaxesDataSource = _mph.GetMstTaxesDataByGivenId((long)Product.Id);
                // A null list and an empty list both fall through to the group-wise branch.
                if(itemTaxesDataSource != null && itemTaxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, itemTaxesDataSource);
                }
                else
                {
                    // The option is read on each call, so switching it changes the next lookup
                    // without reassigning anything on the line.
                    if(LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Product.ParentId is the key for the group-wise fallback lookup.
                        itemTaxesDataSource = _mph.GetMstTaxesDataByGivenId((long)Product.ParentId);
                        if (itemTaxesDataSource != null && itemTaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, itemTaxesDataSource);
                        }
                        else
                        {

                        }
                    }
                    else
                    {

                    }
                }
            }            
        }

        /// <summary>
        /// Picks the entry in force for the header's tax class on the header date. It then copies
        /// that entry's ST and VAT rates, or the GST rate, and chooses the accounts those taxes
        /// post to. Nothing changes unless the session's tax-rate list is loaded and a matching
        /// record exists.
        /// </summary>
        void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Sorting newest first and keeping only entries dated on or before the header date
            // makes index 0 the one in force. With entries effective from day 10 and day 20, a
            // voucher dated day 15 uses the day-10 entry, and a voucher dated day 5 finds none.
            IEnumerable<ItemTaxesData> tmpTaxList = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            // Materialised once, so Count and taxList[0] read the same filtered sequence.
            List<ItemTaxesData> taxList = tmpTaxList.ToList();
            // _taxRatesDataList is read without a null check, so the session list has to exist
            // even when it is empty. An empty list, or no entry in force on the header date,
            // leaves the line untouched.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // The chosen entry's TaxRates Id selects the record from the session list, and the
                // first match is used. With no match, the line's rates and accounts are left as
                // they were.
                List<TalleTor.DataModel.TaxRatesData> trdTmpList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (trdTmpList.Count > 0)
                {
                    // Further records in the session list with the same Id are ignored after the
                    // first.
                    TalleTor.DataModel.TaxRatesData entTaxRates = trdTmpList[0];
                    // A new helper is created on each call. It decides whether the record is a GST
                    // type and, for GST, returns the rate that is stored as VATRate.
                    TalleTor.Helpers.GSTHelper gHelper = new TalleTor.Helpers.GSTHelper();
                    // Outside GST, only positive rates are taken, so a zero in the rate record
                    // does not overwrite the line's current STRate or VATRate. Under GST, the
                    // helper's return value is stored as VATRate. The helper receives the
                    // discounted gross and the quantity.
                    if (!gHelper.IsGSTTaxTypeId(entTaxRates))
                    {
                        // Trace: STRate 2 is left from an earlier item, and the record holds
                        // STRate 0 and VATRate 5. STRate stays 2 and VATRate becomes 5.
                        if (entTaxRates.STRate > 0) this.STRate = entTaxRates.STRate;
                        if (entTaxRates.VATRate > 0) this.VATRate = entTaxRates.VATRate;
                    }
                    else
                        this.VATRate = gHelper.SetProductGSTTaxes(entTaxRates, this.grossMinusDisc, this.qty);

                    // When the rate record does not post to the sales account, the record's own
                    // sales tax accounts are used. Otherwise the line's contra account carries the
                    // tax, but only for rates above zero. The contra account read is the one
                    // current at this call, and a later ContraAccount change does not rerun this.
                    if (entTaxRates.DoesNotPostToSalesAccount)
                    {
                        // These copy the record's ids even when they are 0, replacing any earlier
                        // account ids on the line.
                        this.STAccountId = entTaxRates.ServiceTaxAccountIdForSales;
                        this.VATAccountId = entTaxRates.VATAccountIdForSales;
                    }
                    else
                    {
                        // These read STRate and VATRate as just assigned, so this block must stay
                        // after the rate assignment above.
                        if (STRate > 0) this.STAccountId = this.contraAccount.Id;
                        // Continuing the trace, STRate 2 and VATRate 5 are both above zero, so
                        // both account ids become the contra account's Id. A rate of 0 leaves its
                        // account id as it was.
                        if (VATRate > 0) this.VATAccountId = this.contraAccount.Id;
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }
    }    
}

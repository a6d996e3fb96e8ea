/*
 * A mutable row object that holds dates, strings, decimals, two ints and two PartyMstData
 * references, and implements INotifyPropertyChanged so that views bound to it can refresh. Each
 * notifying setter stores its value in the backing field and then passes its own property name to
 * FireProperyChanged. That helper raises PropertyChanged and, for HBranch alone, replaces a null
 * value with a new PartyMstData by going back through the HBranch setter. All state lives in the
 * backing fields under Private members, which start as empty strings, zeros, new PartyMstData
 * objects or the construction time. No call order is required, but the HBranch null replacement
 * only happens while a handler is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.RetailModel
{
    /// <summary>
    /// Only setters that call FireProperyChanged notify. PartyGST, ProductHSN, UserName, Time,
    /// Rate, DiscRate, VATRate, CST, CSTRate, STRate, the account and customer strings, and the
    /// auto-property RNo change silently, so a bound view shows their new values only when it
    /// re-reads the object. No property computes its value from another except the three yyyy-MM-dd
    /// strings.
    /// </summary>
    public class RetailSalesInvoicesReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Central notifier for every notifying setter. It runs after the field has been assigned,
        /// so handlers that read the property during the event see the new value, with the HBranch
        /// exception described below.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no handler attached, nothing is raised and the HBranch null replacement below
            // is skipped. A null assigned to HBranch before any view subscribes therefore stays
            // null.
            if (PropertyChanged != null)
            {
                // A null or empty name, which by the INotifyPropertyChanged convention would mean
                // every property changed, is dropped here, so this helper cannot raise a
                // refresh-all notification.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before the HBranch check, so a handler reacting to an HBranch
                    // assignment of null sees null during this first event.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The comparison is an exact ordinal string match on the name, so only the
                    // literal "HBranch" passed by its setter triggers the replacement.
                    if (propertyName == "HBranch")
                    {
                        // Reads through the property getter. After the nested assignment below,
                        // this check is false on re-entry, which ends the recursion after one
                        // extra pass.
                        if (HBranch == null)
                        {                            
                            // Goes through the HBranch setter, which calls this method again. For
                            // example, assigning null with one handler attached gives two events:
                            // the first with HBranch null, then a second once the new PartyMstData
                            // is in place. The inner check then finds a non-null value and
                            // returns.
                            HBranch = new PartyMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every assignment raises FromDate, even when the value is unchanged. No ordering is
        /// enforced, so a ToDate earlier than FromDate is accepted as is.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }

            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Computed on each read from FromDate. The time of day is dropped and the result is a
        /// four-digit year, two-digit month and two-digit day separated by dashes, so these strings
        /// sort chronologically as plain text. It has no notification of its own: raising FromDate
        /// does not refresh a binding to this string.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Derived from ToDate in the same way as FromDateAsyyyyMMdd, and likewise never announced
        /// by its own name when ToDate changes.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Defaults to the moment the object was constructed, like FromDate, so an unset range
        /// covers a zero-length span at that instant.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }

            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        /// <summary>
        /// Stores the value without raising PropertyChanged, unlike PartyState just below.
        /// </summary>
        public string PartyGST
        {
            get
            {
                return partyGST;
            }

            set
            {
                partyGST = value;
            }
        }

        /// <summary>
        /// Held independently of Party. Setting it does not touch the PartyMstData object, and
        /// replacing Party does not update it.
        /// </summary>
        public string PartyState
        {
            get
            {
                return partyState;
            }

            set
            {
                partyState = value;
                FireProperyChanged("PartyState");
            }
        }

        /// <summary>
        /// Plain storage with no notification. The value is kept as given, with no format check.
        /// </summary>
        public string ProductHSN
        {
            get
            {
                return productHSN;
            }

            set
            {
                productHSN = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }

            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Stored as entered. No setter here recalculates Net, FinalNet or any other total when
        /// this changes.
        /// </summary>
        public decimal BillDiscAfterNet
        {
            get
            {
                return billDiscAfterNet;
            }

            set
            {
                billDiscAfterNet = value;
                FireProperyChanged("BillDiscAfterNet");
            }
        }

        /// <summary>
        /// Defaults to 0. Any int is accepted, including negatives.
        /// </summary>
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }

            set
            {
                menuItemId = value;
                FireProperyChanged("MenuItemId");
            }
        }

        /// <summary>
        /// Notifies on change. The string is only stored; nothing in this class interprets the
        /// structure it names.
        /// </summary>
        public string DiscStructure
        {
            get
            {
                return discStructure;
            }

            set
            {
                discStructure = value;
                FireProperyChanged("DiscStructure");
            }
        }

        public string Scheme
        {
            get
            {
                return scheme;
            }

            set
            {
                scheme = value;
                FireProperyChanged("Scheme");
            }
        }

        /// <summary>
        /// Kept as a string, separate from HDate and the other DateTime fields, and never parsed
        /// here.
        /// </summary>
        public string Time
        {
            get
            {
                return time;
            }

            set
            {
                time = value;
            }
        }

        public string ExecutiveCode
        {
            get
            {
                return executiveCode;
            }

            set
            {
                executiveCode = value;
            }
        }

        public string ExecutiveDesc
        {
            get
            {
                return executivedesc;
            }

            set
            {
                executivedesc = value;
            }
        }

        /// <summary>
        /// Independent of AvailablePoints and Points. No setter keeps these loyalty figures
        /// consistent with each other.
        /// </summary>
        public decimal AvlPointsToRedim
        {
            get
            {
                return avlPointsToRedim;
            }

            set
            {
                avlPointsToRedim = value;
            }
        }

        /// <summary>
        /// Stored without notification and not derived from Net or FinalNet.
        /// </summary>
        public decimal InvoiceValue
        {
            get
            {
                return invoiceValue;
            }

            set
            {
                invoiceValue = value;
            }
        }

        public decimal Points
        {
            get
            {
                return points;
            }

            set
            {
                points = value;
            }
        }

        public decimal AvailablePoints
        {
            get
            {
                return availablePoints;
            }

            set
            {
                availablePoints = value;
            }
        }

        public string LCardNo
        {
            get
            {
                return lCardNo;
            }

            set
            {
                lCardNo = value;
            }
        }

        /// <summary>
        /// Notifies on change. No limit ties it to AvailablePoints or AvlPointsToRedim.
        /// </summary>
        public decimal RedimValue
        {
            get
            {
                return redimValue;
            }

            set
            {
                redimValue = value;
                FireProperyChanged("RedimValue");
            }
        }

        /// <summary>
        /// Notifies on change. Stored separately from LCardNo, which does not notify.
        /// </summary>
        public string LoyalityAccount
        {
            get
            {
                return loyalityAccount;
            }

            set
            {
                loyalityAccount = value;
                FireProperyChanged("LoyalityAccount");
            }
        }

        /// <summary>
        /// Starts at the local date and time of construction, time of day included, because its
        /// field initialiser reads DateTime.Now per instance.
        /// </summary>
        public DateTime HDate
        {
            get
            {
                return hDate;
            }

            set
            {
                hDate = value;
                FireProperyChanged("HDate");
            }
        }

        /// <summary>
        /// Same yyyy-MM-dd projection as the range strings, here of HDate. Raising HDate does not
        /// refresh bindings to this string.
        /// </summary>
        public string HDateAsyyyyMMdd
        {
            get
            {
                return HDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// An int rather than a bool, so values other than 0 and 1 are accepted and stored
        /// unchanged.
        /// </summary>
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FireProperyChanged("Select");
            }
        }

        public string BranchZone
        {
            get
            {
                return branchZone;
            }

            set
            {
                branchZone = value;
                FireProperyChanged("BranchZone");
            }
        }

        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
                FireProperyChanged("Location");
            }
        }

        public string StorageBin
        {
            get
            {
                return storageBin;
            }

            set
            {
                storageBin = value;
                FireProperyChanged("StorageBin");
            }
        }

        public string Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
                FireProperyChanged("Unit");
            }
        }

        /// <summary>
        /// Notifies on change. Held as text, so any numeric use requires parsing by the caller.
        /// </summary>
        public string CF
        {
            get
            {
                return cF;
            }

            set
            {
                cF = value;
                FireProperyChanged("CF");
            }
        }

        public string Account
        {
            get
            {
                return account;
            }

            set
            {
                account = value;
                FireProperyChanged("Account");
            }
        }

        /// <summary>
        /// Stored as given. It is not derived from Qty or from the CF string.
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
                FireProperyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// A string, unlike FromDate and ToDate, so no date validation or formatting happens on
        /// assignment.
        /// </summary>
        public string DueDate
        {
            get
            {
                return dueDate;
            }

            set
            {
                dueDate = value;
                FireProperyChanged("DueDate");
            }
        }

        /// <summary>
        /// Cash, Card and FinalNet are independent fields. Nothing checks that the payments add up
        /// to FinalNet.
        /// </summary>
        public decimal Cash
        {
            get
            {
                return cash;
            }

            set
            {
                cash = value;
                FireProperyChanged("Cash");
            }
        }

        public decimal Card
        {
            get
            {
                return card;
            }

            set
            {
                card = value;
                FireProperyChanged("Card");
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
                FireProperyChanged("FinalNet");
            }
        }

        /// <summary>
        /// Notifies on change. Separate from Qty; no setter nets the two together.
        /// </summary>
        public decimal ExchangeQty
        {
            get
            {
                return exchangeQty;
            }

            set
            {
                exchangeQty = value;
                FireProperyChanged("ExchangeQty");
            }
        }

        /// <summary>
        /// Auto-property with no backing field in the Private members region. It defaults to 0 and
        /// never raises PropertyChanged.
        /// </summary>
        public int RNo { get; set; }
        public string SevaCode
        {
            get
            {
                return sevaCode;
            }

            set
            {
                sevaCode = value;
            }
        }

        public string SevaDescription
        {
            get
            {
                return sevaDescription;
            }

            set
            {
                sevaDescription = value;
            }
        }        

        public string Address1
        {
            get
            {
                return address1;
            }

            set
            {
                address1 = value;
            }
        }

        public string SevaAddress1
        {
            get
            {
                return sevaAddress1;
            }

            set
            {
                sevaAddress1 = value;
            }
        }

        public string SevaAddress2
        {
            get
            {
                return sevaAddress2;
            }

            set
            {
                sevaAddress2 = value;
            }
        }

        /// <summary>
        /// A free-form string, kept apart from HDate. Setting either one leaves the other
        /// unchanged.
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
            }
        }

        public string Branch
        {
            get
            {
                return branch;
            }

            set
            {
                branch = value;
            }
        }

        /// <summary>
        /// Starts as a fresh PartyMstData per instance. Unlike HBranch, assigning null here is
        /// kept, because FireProperyChanged only special-cases "HBranch".
        /// </summary>
        public PartyMstData Party
        {
            get
            {
                return party;
            }

            set
            {
                party = value;
                FireProperyChanged("Party");
            }
        }

        public string SalesAccount
        {
            get
            {
                return salesAccount;
            }

            set
            {
                salesAccount = value;
            }
        }

        public string VATAccount
        {
            get
            {
                return vatAccount;
            }

            set
            {
                vatAccount = value;
            }
        }

        public string CSTAccount
        {
            get
            {
                return cstAccount;
            }

            set
            {
                cstAccount = value;
            }
        }

        public string RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }

            set
            {
                roundoffAccount = value;
            }
        }

        public string CashAccount
        {
            get
            {
                return cashAccount;
            }

            set
            {
                cashAccount = value;
            }
        }

        public string CardAccount
        {
            get
            {
                return cardAccount;
            }

            set
            {
                cardAccount = value;
            }
        }

        /// <summary>
        /// Stored without notification. A price list is only recorded here and plays no part in
        /// Rate.
        /// </summary>
        public string PriceList
        {
            get
            {
                return priceList;
            }

            set
            {
                priceList = value;
            }
        }

        public string TaxClass
        {
            get
            {
                return taxClass;
            }

            set
            {
                taxClass = value;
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
            }
        }

        public string Email
        {
            get
            {
                return email;
            }

            set
            {
                email = value;
            }
        }

        public string DOB
        {
            get
            {
                return dob;
            }

            set
            {
                dob = value;
            }
        }

        public string MarriageAnniversary
        {
            get
            {
                return marriageAnniversary;
            }

            set
            {
                marriageAnniversary = value;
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
            }
        }

        public string InstNo
        {
            get
            {
                return instNo;
            }

            set
            {
                instNo = value;
            }
        }

        public string InstDetails
        {
            get
            {
                return instDetails;
            }

            set
            {
                instDetails = value;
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
            }
        }

        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }

            set
            {
                refBillDate = value;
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
            }
        }

        public string Product
        {
            get
            {
                return product;
            }

            set
            {
                product = value;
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
            }
        }        

        public string Executive
        {
            get
            {
                return executive;
            }

            set
            {
                executive = value;
            }
        }

        public string Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }

        public string Size
        {
            get
            {
                return size;
            }

            set
            {
                size = value;
            }
        }

        /// <summary>
        /// Notifies on change. Setting Qty and Rate does not recompute Gross, Disc, AssVal or Net;
        /// callers assign those themselves.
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
                FireProperyChanged("Qty");
            }
        }

        /// <summary>
        /// Silent setter: a view bound to Rate will not see programmatic changes until it reads the
        /// value again.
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
            }
        }

        /// <summary>
        /// Notifies on change and is stored as given, not as Qty multiplied by Rate.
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
                FireProperyChanged("Gross");
            }
        }

        /// <summary>
        /// Silent setter. DiscRate is not applied to Gross to produce Disc.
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
            }
        }

        /// <summary>
        /// Notifies on change. No relation to DiscRate is enforced.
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
                FireProperyChanged("Disc");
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
                FireProperyChanged("GMD");
            }
        }

        /// <summary>
        /// Notifies on change. Not computed from Gross minus Disc.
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
                FireProperyChanged("AssVal");
            }
        }

        /// <summary>
        /// Silent setter, and not used to derive VAT.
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
                FireProperyChanged("VAT");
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
            }
        }

        /// <summary>
        /// Both CST and CSTRate store without notification, unlike VAT.
        /// </summary>
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
            }
        }

        /// <summary>
        /// Notifies on change. Net is not the sum of AssVal and the tax fields unless the caller
        /// assigns it that way.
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
                FireProperyChanged("Net");
            }
        }

        /// <summary>
        /// Notifies on change and is kept as text, so leading zeros survive.
        /// </summary>
        public string BarcodeNumber
        {
            get
            {
                return barcodeNumber;
            }
            set
            {
                barcodeNumber = value;
                FireProperyChanged("BarcodeNumber");
            }
        }

        public string Brand
        {
            get
            {
                return brand;
            }

            set
            {
                brand = value;
                FireProperyChanged("Brand");
            }
        }

        public string Category
        {
            get
            {
                return category;
            }

            set
            {
                category = value;
                FireProperyChanged("Category");
            }
        }

        public string SubCategory
        {
            get
            {
                return subCategory;
            }

            set
            {
                subCategory = value;
                FireProperyChanged("SubCategory");
            }
        }

        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
                FireProperyChanged("Type");
            }
        }

        public string SubType
        {
            get
            {
                return subType;
            }

            set
            {
                subType = value;
                FireProperyChanged("SubType");
            }
        }

        public string Style
        {
            get
            {
                return style;
            }

            set
            {
                style = value;
                FireProperyChanged("Style");
            }
        }

        public string Variant
        {
            get
            {
                return variant;
            }

            set
            {
                variant = value;
                FireProperyChanged("Variant");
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
                FireProperyChanged("StyleNo");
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
                FireProperyChanged("ProductGroup");
            }
        }              

        /// <summary>
        /// Formula1 to Formula3 are opaque strings. This class stores them and raises their names,
        /// but never evaluates them.
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }

            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }

        public string Formula2
        {
            get
            {
                return formula2;
            }

            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }

        public string Formula3
        {
            get
            {
                return formula3;
            }

            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }

        public decimal ExchangeAmount
        {
            get
            {
                return exchangeAmount;
            }

            set
            {
                exchangeAmount = value;
                FireProperyChanged("ExchangeAmount");
            }
        }

        /// <summary>
        /// Default is a fresh PartyMstData. Assigning null with a handler attached raises HBranch
        /// twice and leaves a new empty PartyMstData in place. Without a handler, null is kept.
        /// </summary>
        public PartyMstData HBranch
        {
            get
            {
                return hBranch;
            }

            set
            {
                hBranch = value;
                FireProperyChanged("HBranch");
            }
        }

        /// <summary>
        /// Notifies on change, while STRate below does not. Neither is computed from the other.
        /// </summary>
        public decimal ST
        {
            get
            {
                return sT;
            }

            set
            {
                sT = value;
                FireProperyChanged("ST");
            }
        }

        public decimal STRate
        {
            get
            {
                return sTRate;
            }

            set
            {
                sTRate = value;
            }
        }

        #region Private members

        /// <summary>
        /// Field initialisers run once per constructed instance, so each row stamps its own
        /// construction time.
        /// </summary>
        private DateTime hDate = DateTime.Now;
        /// <summary>
        /// String fields start empty rather than null, so reads return empty text until a caller
        /// assigns null explicitly.
        /// </summary>
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        /// <summary>
        /// A separate PartyMstData per row, so two rows never share one party object unless a
        /// caller assigns the same reference to both.
        /// </summary>
        private PartyMstData party = new PartyMstData();
        private string salesAccount = string.Empty;
        private string vatAccount = string.Empty;
        private string cstAccount = string.Empty;
        private string roundoffAccount = string.Empty;
        private string cashAccount = string.Empty;
        private string cardAccount = string.Empty;
        private string priceList = string.Empty;
        private string taxClass = string.Empty;
        private string customer = string.Empty;
        private string mobileNo = string.Empty;
        private string email = string.Empty;
        private string dob = string.Empty;
        private string billNo = string.Empty;
        private string instNo = string.Empty;
        private string instDetails = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string remarks = string.Empty;
        private string address1 = string.Empty;
        private string marriageAnniversary = string.Empty;
        private string product = string.Empty;
        private string description = string.Empty;        
        private string executive = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        /// <summary>
        /// Numeric fields start at zero. A freshly constructed row therefore reports zero amounts,
        /// quantities and taxes.
        /// </summary>
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal gmd = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private string sevaCode = string.Empty;
        private string sevaDescription = string.Empty;
        private string sevaAddress1 = string.Empty;
        private string sevaAddress2 = string.Empty;
        private string barcodeNumber = string.Empty;
        private string brand = string.Empty;
        private string category = string.Empty;
        private string subCategory = string.Empty;
        private string type = string.Empty;
        private string subType = string.Empty;
        private string style = string.Empty;
        private string variant = string.Empty;
        private string styleNo = string.Empty;
        private string productGroup = string.Empty;
        private string lineInfo = string.Empty;        
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        /// <summary>
        /// Non-null at construction, so the null replacement in FireProperyChanged only comes into
        /// play after an explicit null assignment.
        /// </summary>
        private PartyMstData hBranch = new PartyMstData();
        private decimal exchangeAmount = 0;
        private decimal exchangeQty = 0;
        private decimal finalNet = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private string dueDate = string.Empty;
        private decimal qtyInBase = 0;
        private string account = string.Empty;
        private string unit = string.Empty;
        private string branchZone = string.Empty;
        private string location = string.Empty;
        private int select = 0;
        private string loyalityAccount = string.Empty;
        private decimal redimValue = 0;
        private string lCardNo = string.Empty;
        private decimal invoiceValue = 0;
        private decimal points = 0;
        private decimal availablePoints = 0;
        private decimal avlPointsToRedim = 0;
        private string executiveCode = string.Empty;
        private string executivedesc = string.Empty;
        private string time = string.Empty;
        private string discStructure = string.Empty;
        private int menuItemId = 0;
        private decimal billDiscAfterNet = 0;
        private string userName = string.Empty;
        private string productHSN = string.Empty;
        private decimal sTRate = 0;
        private decimal sT=0;
        private string partyGST = string.Empty;
        private string partyState = string.Empty;
        /// <summary>
        /// fromDate and toDate read DateTime.Now separately, so they may differ by a few ticks on
        /// the same instance.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string scheme = string.Empty;
        private string storageBin = string.Empty;
        private string cF = string.Empty;
        

        #endregion  

        /// <summary>
        /// Null until a handler subscribes, which is why FireProperyChanged checks it before
        /// raising. Handlers run synchronously on the thread that calls the setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

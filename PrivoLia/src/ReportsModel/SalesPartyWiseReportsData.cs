/*
 * Holds one report row as a flat set of settable properties: quantities, amounts and tax figures,
 * their "InCC" and "Ex" counterparts, party and product text, voucher text and a few dates. It
 * implements INotifyPropertyChanged so bound views can follow edits. Values flow one way: a caller
 * fills the properties and a view or exporter reads them back. No property computes a value from
 * another, apart from three getters that format a DateTime as "yyyy-MM-dd" text. Only some setters
 * raise PropertyChanged, and each one that does routes through FireProperyChanged.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// The only state is the private fields below, each holding one property's value. Totals,
    /// balances and currency figures are never reconciled against each other here, so whoever fills
    /// a row must set every related figure themselves.
    /// </summary>
    public class SalesPartyWiseReportsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date-like values kept as strings (date, dueDate, refBillDate, lRDate) are never parsed
        /// or checked here, so each keeps whatever text format its writer used.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// fromDate, toDate and ddate each call DateTime.Now during construction. They carry the
        /// local time of day rather than midnight, and because the calls are separate they can
        /// differ by a few ticks.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string voucherNo = string.Empty;
        private string currency = string.Empty;
        private string branch = string.Empty;
        private string account = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Numeric fields are decimal and start at zero, so amounts and rates keep exact decimal
        /// digits instead of binary floating-point approximations.
        /// </summary>
        private decimal qty = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal vATRate = 0;
        private decimal vAT = 0;
        private decimal net = 0;
        private string dueDate = string.Empty;
        private string taxClass = string.Empty;
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private decimal qtyInBase = 0;
        private decimal cSTRate = 0;
        private decimal cST = 0;
        private decimal mRP = 0;
        private decimal rate = 0;
        private decimal diff = 0;
        private decimal mRPAmt = 0;
        private decimal diffAmt = 0;
        private string groupName = string.Empty;
        private string product = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string tBrand = string.Empty;
        private string tCategory = string.Empty;
        private string tSubCategory = string.Empty;
        private string tType = string.Empty;
        private string tSubType = string.Empty;
        private string tStyle = string.Empty;
        private string tVariant = string.Empty;
        private string executive = string.Empty;
        private string lineInfo = string.Empty;
        private string branchZone = string.Empty;
        private string location = string.Empty;
        private string contraAccount = string.Empty;
        private string unit = string.Empty;
        private string division = string.Empty;
        /// <summary>
        /// party starts as a fresh CommonMstData, so Party is non-null on a new row. The Party
        /// setter still accepts null afterwards.
        /// </summary>
        private PrivoLia.CommonMstData party = new PrivoLia.CommonMstData();
        private DateTime ddate = DateTime.Now;
        /// <summary>
        /// cF starts at 0.0m, a decimal zero with one digit of scale. It compares equal to 0, but
        /// its default ToString gives "0.0" rather than "0".
        /// </summary>
        private decimal cF = 0.0m;
        private string priceList = string.Empty;
        private decimal total = 0;
        /// <summary>
        /// The "InCC" amounts are stored on their own. Nothing here derives them from the base
        /// amounts and exchangeRate, so setting one side leaves the other untouched.
        /// </summary>
        private decimal grossInCC = 0;
        private decimal discInCC = 0;
        private decimal assVal = 0;
        private decimal assValInCC = 0;
        private decimal vatInCC = 0;
        private decimal netInCC = 0;
        private decimal cstInCC = 0;
        private decimal exchangeRate = 0;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string vS =string.Empty;
        private string vN  = string.Empty;
        
        private int menuItemId = 0;
        private string month = string.Empty;
        private string time = string.Empty;

        /// <summary>
        /// id and parentId are exposed as ID and ParentID. Notifications use those property
        /// spellings, not the field names.
        /// </summary>
        private long id = 0;
        private long parentId = 0;
        /// <summary>
        /// isBold is text rather than a bool, and the IsBold setter accepts any string without
        /// checking it.
        /// </summary>
        private string isBold = string.Empty;
        private decimal grossMinusDisc = 0;

        private string lRNo= string.Empty;
        private string lRDate = string.Empty;
        private decimal roundoff = 0;
        private decimal billValue = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private decimal creditVoucher = 0;
        private decimal redimValue = 0;
        /// <summary>
        /// The "ex"-prefixed amounts form a second set beside qty, gross, disc, vAT, cST and net.
        /// Each one is written independently, and none is summed into or subtracted from its
        /// counterpart.
        /// </summary>
        private decimal exQty = 0;
        private decimal exQtyInBase = 0;
        private decimal exGross = 0;
        private decimal exDisc = 0;
        private decimal exGmd = 0;
        private decimal exAssVal = 0;
        private decimal exVat = 0;
        private decimal exCst = 0;
        private decimal exNet = 0;
        private decimal billDisc = 0;
        private decimal finalNet = 0;
        private decimal exBillDisc = 0;
        private decimal exFinalNet = 0;

        private string narration1 = string.Empty;
        private string userName = string.Empty;
        private string style = string.Empty;
        private string variant = string.Empty;
        private string partNo2= string.Empty;
        private string color= string.Empty;
        private string size= string.Empty;
        private string rack= string.Empty;
        private decimal stRate = 0;
        private string partyGST= string.Empty;
        private string productHSN = string.Empty;
        private string agent = string.Empty;
        private string partyState = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// isEx is an int with no range check, so any integer can be stored.
        /// </summary>
        private int isEx = 0;
        private string productDescription=string.Empty;
        private string customer=string.Empty;
        private string productType= string.Empty;
        private string productGroup = string.Empty;
        private decimal loyalityRedumption = 0;
        private string barcode= string.Empty;
        private string brand= string.Empty;
        private string subCategory= string.Empty;
        private string productSubType= string.Empty;
        private string styleNo= string.Empty;
        /// <summary>
        /// These movement quantities and balanceQty are all stored separately. A balance is not
        /// recomputed when one of the movements changes.
        /// </summary>
        private decimal purchaseQty = 0;
        private decimal purchaseReturnQty = 0;
        private decimal salesQty = 0;
        private decimal salesReturnQty = 0;
        private decimal posQty = 0;
        private decimal posRetQty = 0;
        private decimal deliveryQty = 0;
        private decimal deliveryReturnQty = 0;
        private decimal balanceQty = 0;
        private string partyCode= string.Empty;
        private string partyDescription= string.Empty;
        private string partyGroup= string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyMobile= string.Empty;
        private string partyEmail= string.Empty;
        private string partyPAN= string.Empty;
        private string partyTIN= string.Empty;
        private string consignmentNo = string.Empty;
        private decimal pRate = 0;
        private decimal salesRate = 0; 

        /// <summary>
        /// Notification strings for these transfer fields repeat the property names exactly as
        /// spelled. Renaming a property without updating its string would raise events for a name
        /// that no binding matches.
        /// </summary>
        private decimal transferIn = 0;
        private decimal transferOut = 0;
        private decimal branchTrasnferOut = 0;
        private decimal recivedTrasnferIn = 0;

        /// <summary>
        /// partyGSTNo is a separate field from partyGST, and nothing here copies one into the
        /// other.
        /// </summary>
        private string partyGSTNo=string.Empty;

        private decimal posExchQty = 0;
        private decimal storesPurchaseReturnQty = 0;


        private decimal purchaseValue = 0;
        private decimal purchaseReturnValue = 0;
        private decimal posValue = 0;
        private decimal posRetValue = 0;
        private decimal salesValue = 0;
        private decimal salesRetValue = 0;
        private decimal purchaseBalValue = 0;
        private decimal salesBalValue = 0;
        private string vehicle = string.Empty;

        private decimal sT = 0;
        private decimal sTInCC = 0;
        private decimal exST = 0;
        private string storageBins = string.Empty;


        /// <summary>
        /// The constructor body is empty. Every default comes from the field initializers above,
        /// which run before this body.
        /// </summary>
        public SalesPartyWiseReportsData()
        {

        }

        /// <summary>
        /// The event stays null until a handler is attached, which is why FireProperyChanged checks
        /// it first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this row as sender and the given property name. The
        /// notifying setters call it right after storing their new value, with no comparison to the
        /// old one, so assigning an equal value still raises the event.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers nothing is raised, so setting properties on a row that is not
            // bound costs only the assignment.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped. This helper therefore never sends the
                // empty-name signal that INotifyPropertyChanged listeners treat as "all properties
                // changed".
                if (!string.IsNullOrEmpty(propertyName))
                {
                   PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The Party check runs after the handlers have been invoked. If a handler has
                    // left Party null, the row ends up holding a new CommonMstData instead.
                    if (propertyName == "Party")
                    {
                        // Assigning Party goes through its setter, which raises no event, so this
                        // repair cannot re-enter FireProperyChanged.
                        if (Party == null)
                            Party = new PrivoLia.CommonMstData();
                    }
                    
                }

            }
        }

        /// <summary>
        /// Vehicle notifies under its own name. Setting it to the same text still raises the event.
        /// </summary>
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FireProperyChanged("Vehicle"); }
        }

        /// <summary>
        /// The balance values are not computed. For example, with SalesValue 100 and SalesRetValue
        /// 20, SalesBalValue stays at whatever was last assigned rather than becoming 80.
        /// </summary>
        public decimal SalesBalValue
        {
            get { return salesBalValue; }
            set { salesBalValue = value; FireProperyChanged("SalesBalValue"); }
        }

        public decimal PurchaseBalValue
        {
            get { return purchaseBalValue; }
            set { purchaseBalValue = value; FireProperyChanged("PurchaseBalValue"); }
        }

        public decimal SalesRetValue
        {
            get { return salesRetValue; }
            set { salesRetValue = value; FireProperyChanged("SalesRetValue"); }
        }

        public decimal SalesValue
        {
            get { return salesValue; }
            set { salesValue = value; FireProperyChanged("SalesValue"); }
        }
        public decimal PosRetValue
        {
            get { return posRetValue; }
            set { posRetValue = value; FireProperyChanged("PosRetValue"); }
        }

        public decimal PosValue
        {
            get {return posValue ; }
            set { posValue = value; FireProperyChanged("PosValue"); }
        }

        public decimal PurchaseReturnValue
        {
            get { return purchaseReturnValue; }
            set { purchaseReturnValue = value; FireProperyChanged("PurchaseReturnValue"); }
        }
        public decimal PurchaseValue
        {
            get { return purchaseValue; }
            set { purchaseValue = value; FireProperyChanged("PurchaseValue"); }
        }

        /// <summary>
        /// Both stored quantities notify on set, and neither takes part in BalanceQty.
        /// </summary>
        public decimal StoresPurchaseReturnQty
        {
            get {return storesPurchaseReturnQty;}
            set { storesPurchaseReturnQty = value; FireProperyChanged("StoresPurchaseReturnQty"); }
        }

        public decimal PosExchQty
        {
            get { return posExchQty; }
            set { posExchQty = value; FireProperyChanged("PosExchQty"); }
        }

        /// <summary>
        /// PartyGSTNo raises no PropertyChanged, so a bound view is not told when it changes.
        /// </summary>
        public string PartyGSTNo
        {
            get { return partyGSTNo; }set { partyGSTNo = value; }
        }

        /// <summary>
        /// Each transfer property notifies under a name matching its own spelling, including
        /// "BranchTrasnferOut" and "RecivedTrasnferIn".
        /// </summary>
        public decimal TransferOut
        {
            get { return transferOut; }
            set { transferOut = value; FireProperyChanged("TransferOut"); }
        }

        public decimal TransferIn
        {
            get { return transferIn; }
            set { transferIn = value; FireProperyChanged("TransferIn"); }
        }

        public decimal BranchTrasnferOut
        {
            get { return branchTrasnferOut; }
            set { branchTrasnferOut = value; FireProperyChanged("BranchTrasnferOut"); }
        }

        public decimal RecivedTrasnferIn
        {
            get { return recivedTrasnferIn; }
            set { recivedTrasnferIn = value; FireProperyChanged("RecivedTrasnferIn"); }
        }

        /// <summary>
        /// SalesRate and PRate do not notify. Changes to them after binding reach no listener.
        /// </summary>
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; }
        }
        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; }
        }

        /// <summary>
        /// These party detail strings sit beside the Party object with no link between them.
        /// Setting PartyCode or PartyDescription does not touch Party, and none of these setters
        /// raises PropertyChanged.
        /// </summary>
        public string PartyCode
        {
            get { return partyCode; }
            set {  partyCode = value; }
        }
        public string PartyDescription
        {
            get { return partyDescription; }
            set { partyDescription = value; }
        }
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; }
        }
        public string PartyAddress1
        {
            get { return partyAddress1 ; }
            set {partyAddress1 = value ; }
        }

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; }
        }

       public string PartyMobile
        {
            get { return partyMobile; }
            set { partyMobile = value; }
        }

        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; }
        }

        public string PartyPAN
        {
            get { return partyPAN; }
            set { partyPAN = value; }
        }

        public string PartyTIN
        {
            get { return partyTIN; }
            set { partyTIN = value; }
        }
        /// <summary>
        /// BalanceQty is an independent value. With PurchaseQty 10 and SalesQty 4 it still reports
        /// whatever was assigned, not 6.
        /// </summary>
        public decimal BalanceQty
        {
            get { return balanceQty; }
            set { balanceQty = value; FireProperyChanged("BalanceQty"); }
        }

        /// <summary>
        /// The delivery, POS, sales and purchase quantities each notify on their own name, and none
        /// feeds another.
        /// </summary>
        public decimal DeliveryReturnQty
        {
            get { return  deliveryReturnQty ; }
            set {  deliveryReturnQty = value; FireProperyChanged("DeliveryReturnQty"); }
        }

        public decimal DeliveryQty
        {
            get { return deliveryQty; }
            set { deliveryQty = value; FireProperyChanged("DeliveryQty"); }
        }

        public decimal PosRetQty
        {
            get { return posRetQty; }
            set { posRetQty = value; FireProperyChanged("PosRetQty"); }
        }

        public decimal PosQty
        {
            get { return posQty;}
            set {posQty = value; FireProperyChanged("PosQty"); }
        }

        public decimal SalesReturnQty
        {
            get { return salesReturnQty; }
            set { salesReturnQty = value; FireProperyChanged("SalesReturnQty"); }
        }

        public decimal SalesQty
        {
            get { return salesQty ; }
            set {  salesQty = value; FireProperyChanged("SalesQty");}
        }

        public decimal PurchaseReturnQty
        {
            get {return purchaseReturnQty;}
            set {purchaseReturnQty = value; FireProperyChanged("PurchaseReturnQty"); }
        }

        public decimal PurchaseQty
        {
            get { return purchaseQty ; }
            set { purchaseQty = value; FireProperyChanged("PurchaseQty"); }
        }

        /// <summary>
        /// StyleNo, ProductSubType, SubCategory and Brand raise no event, while Barcode below does,
        /// so only some product text refreshes in a bound view.
        /// </summary>
        public string StyleNo
        {
            get {return styleNo;}
            set {styleNo = value; }
        }

        public string ProductSubType
        {
            get { return productSubType;}
            set {productSubType = value; }
        }
        public string SubCategory
        {
            get { return subCategory ; }
            set {  subCategory = value; }
        }

        public string Brand
        {
            get { return brand;}
            set {brand = value; }
        }

        public string Barcode
        {
            get { return barcode ; }
            set {barcode = value; FireProperyChanged("Barcode"); }
        }

        /// <summary>
        /// LoyalityRedumption notifies under that exact spelling.
        /// </summary>
        public decimal LoyalityRedumption
        {
            get { return loyalityRedumption;}
            set {loyalityRedumption = value; FireProperyChanged("LoyalityRedumption"); }
        }

        /// <summary>
        /// ProductGroup and ProductType notify on set, unlike the other product classification
        /// strings further down.
        /// </summary>
        public string ProductGroup
        {
            get {return productGroup;}
            set {productGroup = value; FireProperyChanged("ProductGroup");}
        }

        public string ProductType
        {
            get {return productType;}
            set {productType = value; FireProperyChanged("ProductType"); }
        }

        public string Customer
        {
            get { return customer;}
            set {customer = value; FireProperyChanged("Customer"); }
        }

        public string ProductDescription
        {
            get { return productDescription;}
            set {productDescription = value; FireProperyChanged("ProductDescription");}
        }

        /// <summary>
        /// IsEx stores any integer and notifies. No value is rejected or normalized.
        /// </summary>
        public int IsEx
        {
            get { return isEx;}
            set {isEx = value; FireProperyChanged("IsEx"); }
        }

        public string Description
        {
            get { return description ; }
            set {  description = value; FireProperyChanged("Description"); }
        }

        /// <summary>
        /// PartyState notifies, unlike most other party fields.
        /// </summary>
        public string PartyState
        {
            get { return partyState; }
            set {  partyState = value; FireProperyChanged("PartyState");}
        }

        /// <summary>
        /// Agent, ProductHSN, PartyGST, STRate, UserName and Narration1 raise no PropertyChanged.
        /// </summary>
        public string Agent
        {
            get { return agent;}
            set {agent = value; }
        }
        public string ProductHSN
        {
            get {return productHSN;}
            set {productHSN = value; }
        }

        public string PartyGST
        {
            get {return partyGST;}
            set {partyGST = value; }
        }

        public decimal STRate
        {
            get {return stRate;}
            set {stRate = value; }
        }

        public string UserName
        {
            get {return userName;}
            set {userName = value; }
        }

        public string Narration1
        {
            get { return narration1;}
            set {narration1 = value; }
        }

        /// <summary>
        /// IsBold notifies on every set, but it stores text, so readers must agree among themselves
        /// on the values they use.
        /// </summary>
        public string IsBold
        {
            get {return isBold;}
            set { isBold = value; FireProperyChanged("IsBold"); }
        }

        /// <summary>
        /// ID and ParentID each notify under their property name. Both are plain longs with no
        /// check on sign or on how they relate to each other.
        /// </summary>
        public long ID
        {
            get { return id;}
            set {id = value; FireProperyChanged("ID"); }
        }
  
        public long ParentID
        {
            get {return parentId;}
            set {parentId = value; FireProperyChanged("ParentID"); }
        }


        /// <summary>
        /// AssVal and AssValInCC are independent, and setting one does not rescale the other.
        /// </summary>
        public decimal AssVal
        {
            get {return assVal ; }
            set {assVal = value; FireProperyChanged("AssVal"); }
        }

        public decimal AssValInCC
        {
            get { return assValInCC;}
            set {assValInCC = value; FireProperyChanged("AssValInCC"); }
        }

        /// <summary>
        /// Time and Month are free text with no notification and no format enforced here.
        /// </summary>
        public string Time
        {
            get { return time;}
            set {time = value; }
        }

        public string Month
        {
            get {return month;}
            set {month = value; }
        }

        /// <summary>
        /// MenuItemId notifies and defaults to 0 when never set.
        /// </summary>
        public int MenuItemId
        {
            get { return menuItemId;}
            set {menuItemId = value; FireProperyChanged("MenuItemId"); }
        }
        /// <summary>
        /// VS and VN notify under their own names and store any string.
        /// </summary>
        public string VS
        {
            get { return vS;}
            set {vS = value; FireProperyChanged("VS");}
        }

        public string VN
        {
            get { return vN;}
            set {vN = value; FireProperyChanged("VN"); }
        }

        /// <summary>
        /// The Formula properties only store text. Nothing in this class evaluates, parses or
        /// checks them.
        /// </summary>
        public string Formula1
        {
            get { return formula1;}
            set {formula1 = value; FireProperyChanged("Formula1"); }
        }

        public string Formula2
        {
            get {return formula2;}
            set {formula2 = value; FireProperyChanged("Formula2"); }
        }

        public string Formula3
        {
            get {return formula3;}
            set {formula3 = value; FireProperyChanged("Formula3"); }
        }

        public string Formula4
        {
            get {return formula4;}
            set {formula4 = value; FireProperyChanged("Formula4");}
        }

        public string Formula5
        {
            get {return formula5;}
            set {formula5 = value; FireProperyChanged("Formula5");}
        }

        /// <summary>
        /// CSTInCC is stored as given and is not derived from CST and ExchangeRate.
        /// </summary>
        public decimal CSTInCC
        {
            get {return cstInCC ; }
            set {cstInCC = value; FireProperyChanged("CSTInCC"); }
        }

        /// <summary>
        /// Changing ExchangeRate recalculates nothing. With Gross 100 and ExchangeRate 2, GrossInCC
        /// keeps its old value until it is assigned separately.
        /// </summary>
        public decimal ExchangeRate
        {
            get {return exchangeRate ; }
            set {exchangeRate = value; FireProperyChanged("ExchangeRate"); }
        }

        /// <summary>
        /// GrossInCC, DiscInCC, VATInCC and NetInCC each notify on their own, and none is kept in
        /// step with the base amounts.
        /// </summary>
        public decimal GrossInCC
        {
            get {return grossInCC ; }
            set {grossInCC = value;FireProperyChanged("GrossInCC");  }
        }

        public decimal DiscInCC
        {
            get {return discInCC ; }
            set {discInCC = value; FireProperyChanged("DiscInCC"); }
        }

        public decimal VATInCC
        {
            get {return vatInCC ; }
            set {vatInCC = value; FireProperyChanged("VATInCC"); }
        }

        public decimal NetInCC
        {
            get {return netInCC ; }
            set {netInCC = value; FireProperyChanged("NetInCC"); }
        }

        /// <summary>
        /// Total is a stored figure and is not a sum of any other property.
        /// </summary>
        public decimal Total
        {
            get {return total ; }
            set {total = value; FireProperyChanged("Total"); }
        }

        /// <summary>
        /// PriceList raises no event on change.
        /// </summary>
        public string PriceList
        {
            get {return priceList ; }
            set {priceList = value; }
        }

        /// <summary>
        /// CF raises no event, and it reads back as the 0.0m it was initialized with until it is
        /// set.
        /// </summary>
        public decimal CF
        {
            get {return cF ; }
            set {cF = value; }
        }

        /// <summary>
        /// DDate raises no event, and neither is DDateAsyyyyMMdd announced when it changes.
        /// </summary>
        public DateTime DDate
        {
            get {return ddate ; }
            set {ddate = value; }
        }

        /// <summary>
        /// The custom format uses the current culture's calendar, with literal hyphens and
        /// zero-padded month and day. For example, month 3 and day 5 appear as "-03-05".
        /// </summary>
        public string DDateAsyyyyMMdd
        {
            get { return ddate.ToString("yyyy-MM-dd");}
        }

        /// <summary>
        /// Party accepts null. FireProperyChanged only replaces a null Party when it is called with
        /// the name "Party".
        /// </summary>
        public PrivoLia.CommonMstData Party
        {
            get {return party ; }
            set {party = value; }
        }
        /// <summary>
        /// Division, Unit, ContraAccount, Location, BranchZone, LineInfo and Executive are plain
        /// stored text with no notification.
        /// </summary>
        public string Division
        {
            get {return division ; }
            set {division = value; }
        }

        public string Unit
        {
            get {return unit ; }
            set {unit = value; }
        }

        public string ContraAccount
        {
            get {return contraAccount ; }
            set {contraAccount = value;}
        }

        public string Location
        {
            get {return location ; }
            set {location = value; }
        }
        public string BranchZone
        {
            get {return branchZone ; }
            set {branchZone = value; }
        }

        public string LineInfo
        {
            get {return lineInfo ; }
            set {lineInfo = value; }
        }

        public string Executive
        {
            get {return executive ; }
            set {executive = value; }
        }

        /// <summary>
        /// The Product classification strings here do not notify, while ProductGroup and
        /// ProductType above do.
        /// </summary>
        public string ProductCategory
        {
            get {return productCategory ; }
            set {productCategory = value; }
        }

        public string ProductSubCategory
        {
            get {return productSubCategory ; }
            set {productSubCategory = value; }
        }

        public string ProductStyle
        {
            get {return productStyle ; }
            set {productStyle = value; }
        }

        public string ProductVariant
        {
            get {return productVariant ; }
            set {productVariant = value; }
        }

        public string ProductBrand
        {
            get {return productBrand ; }
            set {productBrand = value; }
        }

        /// <summary>
        /// TBrand through TVariant are plain stored strings that raise no event.
        /// </summary>
        public string TBrand
        {
            get {return tBrand ; }
            set {tBrand = value; }
        }

        public string TCategory
        {
            get {return tCategory ; }
            set {tCategory = value; }
        }

        public string TSubCategory
        {
            get {return tSubCategory ; }
            set {tSubCategory = value; }
        }

        public string TType
        {
            get {return tType ; }
            set {tType = value; }
        }

        public string TSubType
        {
            get {return tSubType ; }
            set {tSubType = value; }
        }

        public string TStyle
        {
            get {return tStyle ; }
            set {tStyle = value; }
        }

        public string TVariant
        {
            get {return tVariant ; }
            set {tVariant = value; }
        }

        /// <summary>
        /// The date is read through the FromDate property and formatted on every read, so it
        /// reflects the latest FromDate. A binding to this string, however, gets no event when
        /// FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get {return FromDate.ToString("yyyy-MM-dd") ;   }
        }

        /// <summary>
        /// Formatted on each read from ToDate, with the same yyyy-MM-dd pattern and current-culture
        /// calendar as the FromDate counterpart.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get {return ToDate.ToString("yyyy-MM-dd") ;   }
        }

        /// <summary>
        /// ToDate raises "ToDate" only, and "ToDateAsyyyyMMdd" is never announced.
        /// </summary>
        public DateTime ToDate
        {
            get {return toDate ; }
            set {toDate = value; FireProperyChanged("ToDate");}
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }
        /// <summary>
        /// RNo is an auto-property that defaults to 0 and raises no event.
        /// </summary>
        public int RNo
        {
            get;set;
        }
        /// <summary>
        /// QtyInBase is stored separately from Qty. No unit conversion ties the two together here.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set{ 
                qtyInBase = value;
                FireProperyChanged("QtyInBase");
            } 
        }
        public string Product
        {
            get { return product; }
            set { product = value; }
        }
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }
        /// <summary>
        /// MRP, Rate, Diff, MRPAmt and DiffAmt are independent. For example, MRP 120 and Rate 100
        /// do not make Diff 20 unless it is set.
        /// </summary>
        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; FireProperyChanged("MRP"); }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FireProperyChanged("Rate"); }
        }
        public decimal Diff
        {
            get { return diff; }
            set { diff = value; FireProperyChanged("Diff"); }
        }
        public decimal MRPAmt
        {
            get { return mRPAmt; }
            set { mRPAmt = value; FireProperyChanged("MRPAmt"); }
        }
        public decimal DiffAmt
        {
            get { return diffAmt; }
            set { diffAmt = value; FireProperyChanged("DiffAmt"); }
        }
        /// <summary>
        /// CST, ExST, ST and STInCC each notify under their own name and hold whatever amount is
        /// assigned.
        /// </summary>
        public decimal CST
        {
            get { return cST; }
            set { cST = value; FireProperyChanged("CST"); }
        }
        public decimal ExST
        {
            get { return exST; }
            set { exST = value; FireProperyChanged("ExST"); }
        }
        public decimal ST
        {
            get { return sT; }
            set { sT = value; FireProperyChanged("ST"); }
        }
        public decimal STInCC
        {
            get { return sTInCC; }
            set { sTInCC = value; FireProperyChanged("STInCC"); }
        }
        /// <summary>
        /// The rates CSTRate, VATRate and DiscRate do not notify, while their matching amounts do.
        /// A bound view therefore sees amount changes but not rate changes.
        /// </summary>
        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        /// <summary>
        /// VoucherType, TaxClass and DueDate are unvalidated text with no notification.
        /// </summary>
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
        /// <summary>
        /// Net is not derived from Gross, Disc and VAT, so each must be assigned by the caller.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set { net = value; FireProperyChanged("Net"); }
        }
        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FireProperyChanged("VAT"); }
        }
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FireProperyChanged("Disc"); }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }
        /// <summary>
        /// Gross notifies on set and triggers no recalculation of Disc, Net or GrossMinusDisc.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FireProperyChanged("Gross"); }
        }
        /// <summary>
        /// Qty notifies on set and is independent of QtyInBase and ExQty.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FireProperyChanged("Qty"); }
        }
        /// <summary>
        /// Remarks, Account, Branch, VoucherNo, Currency and Date are plain stored text with no
        /// change notification.
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        /// <summary>
        /// GrossMinusDisc is stored, not computed. With Gross 500 and Disc 50 it stays at its last
        /// assigned value rather than becoming 450.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FireProperyChanged("GrossMinusDisc"); }
        }
        /// <summary>
        /// LRNo and LRDate keep the text they are given, with no parsing and no notification.
        /// </summary>
        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; }
        }
        public string LRDate
        {
            get { return lRDate; }
            set { lRDate = value; }
        }
        /// <summary>
        /// Roundoff notifies and is not applied to BillValue or FinalNet here.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FireProperyChanged("Roundoff"); }
        }
        /// <summary>
        /// BillValue and the payment figures (Cash, Card, Refund, CreditVoucher, RedimValue) are
        /// not checked against each other, so their sum need not equal the bill.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FireProperyChanged("BillValue"); }
        }
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FireProperyChanged("Cash"); }
        }
        public decimal Card
        {
            get { return card; }
            set { card = value; FireProperyChanged("Card"); }
        }
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FireProperyChanged("Refund"); }
        }
        public decimal CreditVoucher
        {
            get { return creditVoucher; }
            set { creditVoucher = value; FireProperyChanged("CreditVoucher"); }
        }
        public decimal RedimValue
        {
            get { return redimValue; }
            set { redimValue = value; FireProperyChanged("RedimValue"); }
        }
        /// <summary>
        /// Each Ex amount notifies under its property name and stands apart from the matching
        /// non-Ex amount.
        /// </summary>
        public decimal ExQty
        {
            get { return exQty; }
            set { exQty = value; FireProperyChanged("ExQty"); }
        }
        public decimal ExQtyInBase
        {
            get { return exQtyInBase; }
            set { exQtyInBase = value; FireProperyChanged("ExQtyInBase"); }
        }
        public decimal ExGross
        {
            get { return exGross; }
            set { exGross = value; FireProperyChanged("ExGross"); }
        }
        public decimal ExDisc
        {
            get { return exDisc; }
            set { exDisc = value; FireProperyChanged("ExDisc"); }
        }
        /// <summary>
        /// The backing field is exGmd, but the event name is "ExGMD" to match the property.
        /// Bindings key on the property name.
        /// </summary>
        public decimal ExGMD
        {
            get { return exGmd; }
            set { exGmd = value; FireProperyChanged("ExGMD"); }
        }
        public decimal ExAssVal
        {
            get { return exAssVal; }
            set { exAssVal = value; FireProperyChanged("ExAssVal"); }
        }
        public decimal ExVAT
        {
            get { return exVat; }
            set { exVat = value; FireProperyChanged("ExVAT"); }
        }
        public decimal ExCST
        {
            get { return exCst; }
            set { exCst = value; FireProperyChanged("ExCST"); }
        }
        public decimal ExNet
        {
            get { return exNet; }
            set { exNet = value; FireProperyChanged("ExNet"); }
        }
        /// <summary>
        /// BillDisc is stored separately, and FinalNet is not recomputed when it changes.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FireProperyChanged("BillDisc"); }
        }
        /// <summary>
        /// FinalNet and ExFinalNet hold assigned values only. No arithmetic links them to Net,
        /// BillDisc or Roundoff.
        /// </summary>
        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FireProperyChanged("FinalNet"); }
        }
        public decimal ExBillDisc
        {
            get { return exBillDisc; }
            set { exBillDisc = value; FireProperyChanged("ExBillDisc"); }
        }
        public decimal ExFinalNet
        {
            get { return exFinalNet; }
            set { exFinalNet = value; FireProperyChanged("ExFinalNet"); }
        }
        /// <summary>
        /// Style, Variant and PartNo2 notify on set, while Color, Size, Rack and StorageBins below
        /// raise no event.
        /// </summary>
        public string Style
        {
            get { return style; }
            set { style = value; FireProperyChanged("Style"); }
        }
        public string Variant
        {
            get { return variant; }
            set { variant = value; FireProperyChanged("Variant"); }
        }
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FireProperyChanged("PartNo2"); }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        public string Rack
        {
            get { return rack; }
            set { rack = value; }
        }

        /// <summary>
        /// StorageBins holds a single string, and this class gives its content no structure.
        /// </summary>
        public string StorageBins
        {
            get { return storageBins;}
            set { storageBins = value; }
        }
    }
}

/*
 * Keeps a gate pass header in private fields behind public properties. Every setter except
 * VoucherSeriesNo ends in one notification method, and the date strings are computed on each read.
 * Control runs from the setter to FirePropertyChanges and then to a branch chosen by the property
 * name. Those branches call setters again, so one assignment can fan out into dozens of further
 * notifications. Party details come from MasterPropertiesHelper in three lookups per selection,
 * and an integer code from 1 to 4 chooses which field group receives them. Line items are reached
 * only through the view model reference, which is read when a notification is handled.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Header of a gate pass, bound to the WPF view through INotifyPropertyChanged. Besides holding
    /// values, several setters have side effects, all handled in FirePropertyChanges. Choosing a
    /// party fills in its address and registration fields. Tax, account and UOM changes push
    /// updates into the view model's line items. TotalRH and QtyMoved derive QtyReceived.
    /// </summary>
    public class GatePassHeaderData : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Stored and notified as given. Nothing in this class reads it or derives a value from it.
        /// </summary>
        string lastVNo = string.Empty;
        /// <summary>
        /// Initialised to the local clock at construction, time of day included. Code that compares
        /// only the day should use Date.Date.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Reference-type members start as empty objects rather than null, so bindings to
        /// sub-properties such as Branch.Name resolve from the first render. FirePropertyChanges
        /// keeps that true after later assignments.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// The chosen source party. Its Id, not its name, decides whether the FromParty... strings
        /// that follow are reloaded. Those strings keep their last loaded values when FromParty is
        /// later cleared to an empty object.
        /// </summary>
        CommonMstData fromParty = new CommonMstData();
        /// <summary>
        /// Filled from FromParty.Name on selection but also writable through its own property.
        /// After a direct assignment it can differ from FromParty.Name until a party is chosen
        /// again.
        /// </summary>
        string fromPartyName = string.Empty;
        /// <summary>
        /// This field and the thirteen after it, through fromPartyAltEmail, receive the primary
        /// address under party code 1.
        /// </summary>
        string fromPartyAddress1 = string.Empty;
        string fromPartyAddress2 = string.Empty;
        string fromPartyAddress3 = string.Empty;
        string fromPartyCity = string.Empty;
        string fromPartyState = string.Empty;
        string fromPartyCountry = string.Empty;
        string fromPartyPIN = string.Empty;
        string fromPartyMobileNo = string.Empty;
        string fromPartyAltMobileNo = string.Empty;
        string fromPartyOfficeNo = string.Empty;
        string fromPartyResidenceNo = string.Empty;
        string fromPartyContactPerson = string.Empty;
        string fromPartyEmail = string.Empty;
        string fromPartyAltEmail = string.Empty;
        /// <summary>
        /// The Sec... fields, through fromPartySecAltEmail, are the same fourteen slots filled from
        /// the delivery address lookup instead of the primary one.
        /// </summary>
        string fromPartySecAddress1 = string.Empty;
        string fromPartySecAddress2 = string.Empty;
        string fromPartySecAddress3 = string.Empty;
        string fromPartySecCity = string.Empty;
        string fromPartySecState = string.Empty;
        string fromPartySecCountry = string.Empty;
        string fromPartySecPIN = string.Empty;
        string fromPartySecMobileNo = string.Empty;
        string fromPartySecAltMobileNo = string.Empty;
        string fromPartySecOfficeNo = string.Empty;
        string fromPartySecResidenceNo = string.Empty;
        string fromPartySecContactPerson = string.Empty;
        string fromPartySecEmail = string.Empty;
        string fromPartySecAltEmail = string.Empty;
        /// <summary>
        /// The seven registration fields from here to fromPartyCEDivision come from the
        /// registration lookup for code 1.
        /// </summary>
        string fromPartyPAN = string.Empty;
        string fromPartyTIN = string.Empty;
        string fromPartyGST = string.Empty;
        string fromPartyCST = string.Empty;
        string fromPartyLicenceNo = string.Empty;
        string fromPartyCENo = string.Empty;
        string fromPartyCEDivision = string.Empty;
        /// <summary>
        /// Taken from FromParty.Group.Name at selection time, not from any of the three lookups.
        /// </summary>
        string fromPartyGroup = string.Empty;
        /// <summary>
        /// Counterpart of fromParty. The fields that follow mirror the FromParty groups one for one
        /// and are filled under party code 2.
        /// </summary>
        CommonMstData toParty = new CommonMstData();
        string toPartyName = string.Empty;
        string toPartyAddress1 = string.Empty;
        string toPartyAddress2 = string.Empty;
        string toPartyAddress3 = string.Empty;
        string toPartyCity = string.Empty;
        string toPartyState = string.Empty;
        string toPartyCountry = string.Empty;
        string toPartyPIN = string.Empty;
        string toPartyMobileNo = string.Empty;
        string toPartyAltMobileNo = string.Empty;
        string toPartyOfficeNo = string.Empty;
        string toPartyResidenceNo = string.Empty;
        string toPartyContactPerson = string.Empty;
        string toPartyEmail = string.Empty;
        string toPartyAltEmail = string.Empty;
        /// <summary>
        /// Delivery address slots for code 2, written by SetPartyDeliveryAddressData.
        /// </summary>
        string toPartySecAddress1 = string.Empty;
        string toPartySecAddress2 = string.Empty;
        string toPartySecAddress3 = string.Empty;
        string toPartySecCity = string.Empty;
        string toPartySecState = string.Empty;
        string toPartySecCountry = string.Empty;
        string toPartySecPIN = string.Empty;
        string toPartySecMobileNo = string.Empty;
        string toPartySecAltMobileNo = string.Empty;
        string toPartySecOfficeNo = string.Empty;
        string toPartySecResidenceNo = string.Empty;
        string toPartySecContactPerson = string.Empty;
        string toPartySecEmail = string.Empty;
        string toPartySecAltEmail = string.Empty;
        /// <summary>
        /// Registration slots for code 2, written by SetPartyRegistrationInfoData.
        /// </summary>
        string toPartyPAN = string.Empty;
        string toPartyTIN = string.Empty;
        string toPartyGST = string.Empty;
        string toPartyCST = string.Empty;
        string toPartyLicenceNo = string.Empty;
        string toPartyCENo = string.Empty;
        string toPartyCEDivision = string.Empty;
        /// <summary>
        /// Copied from ToParty.Group.Name when a ToParty with a positive Id is chosen.
        /// </summary>
        string toPartyGroup = string.Empty;
        /// <summary>
        /// Transporter selection. Its Id drives loading under party code 3 into the fields that
        /// follow, which have the same layout as the party groups.
        /// </summary>
        CommonMstData transporter = new CommonMstData();
        string transporterName = string.Empty;
        string transporterAddress1 = string.Empty;
        string transporterAddress2 = string.Empty;
        string transporterAddress3 = string.Empty;
        string transporterCity = string.Empty;
        string transporterState = string.Empty;
        string transporterCountry = string.Empty;
        string transporterPIN = string.Empty;
        string transporterMobileNo = string.Empty;
        string transporterAltMobileNo = string.Empty;
        string transporterOfficeNo = string.Empty;
        string transporterResidenceNo = string.Empty;
        string transporterContactPerson = string.Empty;
        string transporterEmail = string.Empty;
        string transporterAltEmail = string.Empty;
        /// <summary>
        /// Delivery address slots for code 3.
        /// </summary>
        string transporterSecAddress1 = string.Empty;
        string transporterSecAddress2 = string.Empty;
        string transporterSecAddress3 = string.Empty;
        string transporterSecCity = string.Empty;
        string transporterSecState = string.Empty;
        string transporterSecCountry = string.Empty;
        string transporterSecPIN = string.Empty;
        string transporterSecMobileNo = string.Empty;
        string transporterSecAltMobileNo = string.Empty;
        string transporterSecOfficeNo = string.Empty;
        string transporterSecResidenceNo = string.Empty;
        string transporterSecContactPerson = string.Empty;
        string transporterSecEmail = string.Empty;
        string transporterSecAltEmail = string.Empty;
        /// <summary>
        /// Registration slots for code 3, licence and CE fields included.
        /// </summary>
        string transporterPAN = string.Empty;
        string transporterTIN = string.Empty;
        string transporterGST = string.Empty;
        string transporterCST = string.Empty;
        string transporterLicenceNo = string.Empty;
        string transporterCENo = string.Empty;
        string transporterCEDivision = string.Empty;
        /// <summary>
        /// Copied from Transporter.Group.Name on selection, like the other group fields.
        /// </summary>
        string transporterGroup = string.Empty;
        /// <summary>
        /// A plain reference bill number. Setting it causes no follow-up work.
        /// </summary>
        string refBillNo = string.Empty;
        /// <summary>
        /// Defaults to construction time, like date. An unset reference bill date is therefore not
        /// distinguishable from one entered as today.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Free text with no branch in FirePropertyChanges, so a null assigned here stays null.
        /// </summary>
        string remarks = string.Empty;
        string voucherSeries = string.Empty;
        /// <summary>
        /// Starts at 0. This class never assigns a number itself, so any numbering comes from
        /// callers.
        /// </summary>
        int voucherNo = 0;
        /// <summary>
        /// An int rather than a bool, starting at 0. This class gives its values no meaning of its
        /// own.
        /// </summary>
        int manualVoucher = 0;
        string vehicle = string.Empty;
        string driver = string.Empty;
        bool select = false;
        /// <summary>
        /// Month is the only string whose null FirePropertyChanges replaces, and it is replaced
        /// with an empty string.
        /// </summary>
        string month = string.Empty;
        /// <summary>
        /// Starts at 0 and is not tied to date. Changing Date does not update it.
        /// </summary>
        int year = 0;
        /// <summary>
        /// FirePropertyChanges only keeps this non-null. Choosing a product triggers no lookup and
        /// no line update at header level.
        /// </summary>
        CommonMstData product = new CommonMstData();
        /// <summary>
        /// Like product, only kept non-null. No agent details are loaded.
        /// </summary>
        CommonMstData agent = new CommonMstData();
        string broker = string.Empty;
        string waybill = string.Empty;
        /// <summary>
        /// Typed PartyMstData, unlike the CommonMstData accounts below. Any change makes every
        /// existing line recompute its tax rates.
        /// </summary>
        PartyMstData incomeAccount = new PartyMstData();
        /// <summary>
        /// Also PartyMstData, but only null replacement follows a change. No lines are touched.
        /// </summary>
        PartyMstData cashAccount = new PartyMstData();
        /// <summary>
        /// Changing this refreshes line tax rates, the same as incomeAccount.
        /// </summary>
        CommonMstData contraAccount = new CommonMstData();
        /// <summary>
        /// Only null replacement follows a change. Line rates are left as they are.
        /// </summary>
        CommonMstData expensesAccount = new CommonMstData();
        /// <summary>
        /// Shares party code 4, and with it the Company... fields, with supplier.
        /// </summary>
        CommonMstData companyAccount = new CommonMstData();
        /// <summary>
        /// The company fields up to companyGroup have the same layout as each party group: fourteen
        /// primary, fourteen delivery and seven registration slots.
        /// </summary>
        string companyName = string.Empty;
        string companyAddress1 = string.Empty;
        string companyAddress2 = string.Empty;
        string companyAddress3 = string.Empty;
        string companyCity = string.Empty;
        string companyState = string.Empty;
        string companyCountry = string.Empty;
        string companyPIN = string.Empty;
        string companyMobileNo = string.Empty;
        string companyAltMobileNo = string.Empty;
        string companyOfficeNo = string.Empty;
        string companyResidenceNo = string.Empty;
        string companyContactPerson = string.Empty;
        string companyEmail = string.Empty;
        string companyAltEmail = string.Empty;
        /// <summary>
        /// Delivery address slots for code 4.
        /// </summary>
        string companySecAddress1 = string.Empty;
        string companySecAddress2 = string.Empty;
        string companySecAddress3 = string.Empty;
        string companySecCity = string.Empty;
        string companySecState = string.Empty;
        string companySecCountry = string.Empty;
        string companySecPIN = string.Empty;
        string companySecMobileNo = string.Empty;
        string companySecAltMobileNo = string.Empty;
        string companySecOfficeNo = string.Empty;
        string companySecResidenceNo = string.Empty;
        string companySecContactPerson = string.Empty;
        string companySecEmail = string.Empty;
        string companySecAltEmail = string.Empty;
        /// <summary>
        /// Registration slots for code 4.
        /// </summary>
        string companyPAN = string.Empty;
        string companyTIN = string.Empty;
        string companyGST = string.Empty;
        string companyCST = string.Empty;
        string companyLicenceNo = string.Empty;
        string companyCENo = string.Empty;
        string companyCEDivision = string.Empty;
        /// <summary>
        /// Copied from the Group.Name of whichever of CompanyAccount or Supplier was last chosen
        /// with a positive Id.
        /// </summary>
        string companyGroup = string.Empty;
        /// <summary>
        /// Loads into the Company... fields. This class has no supplier-specific address fields.
        /// </summary>
        CommonMstData supplier = new CommonMstData();
        /// <summary>
        /// Location and storageBin get no follow-up work beyond null replacement.
        /// </summary>
        CommonMstData location = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// TotalRH and qtyMoved are the inputs, and qtyReceived is derived from them in
        /// FirePropertyChanges. A value written straight into qtyReceived is replaced the next time
        /// either input changes.
        /// </summary>
        decimal totalRH = 0;
        /// <summary>
        /// The second input to the QtyReceived sum, next to totalRH.
        /// </summary>
        decimal qtyMoved = 0;
        /// <summary>
        /// Holds the last computed sum. It starts at 0, which matches the result of the rule for
        /// two zero inputs.
        /// </summary>
        decimal qtyReceived = 0;
        /// <summary>
        /// currency and currencyForConfiguration are separate references, and each is null-replaced
        /// on its own. Setting one never changes the other.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        CommonMstData currencyForConfiguration = new CommonMstData();
        /// <summary>
        /// Every TaxClass assignment refreshes every line's tax rates, even one that repeats the
        /// current object, because the setters never compare old and new values.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Toggling this refreshes line tax rates only when at least one line exists.
        /// </summary>
        bool inclusive = false;
        /// <summary>
        /// Zero means no UOM is set at header level. In that case the lines re-evaluate their own
        /// unit instead of taking a header value; see the "UOM" branch.
        /// </summary>
        decimal uom = 0;
        /// <summary>
        /// Independent of uom. Only the exact name "UOM" reaches the line update, so this value
        /// never reaches the lines through this class.
        /// </summary>
        decimal uomForConfiguration = 0;
        /// <summary>
        /// unit and unitForConfiguration are only null-replaced. The header unit is separate from
        /// the per-line "Unit" notification raised in the UOM branch.
        /// </summary>
        CommonMstData unit = new CommonMstData();
        CommonMstData unitForConfiguration = new CommonMstData();
        #endregion

        /// <summary>
        /// Every setter below assigns first and then raises the notification. Handlers and the side
        /// effects in FirePropertyChanges therefore always read the new value through the getter.
        /// </summary>
        public CommonMstData UnitForConfiguration { get { return unitForConfiguration; } set { unitForConfiguration = value; FirePropertyChanges("UnitForConfiguration"); } }
        /// <summary>
        /// Assigning null raises "Unit" twice, first with null and then with the new empty object.
        /// </summary>
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanges("Unit"); } }
        /// <summary>
        /// Only stores and notifies. Compare UOM, whose name triggers the line update.
        /// </summary>
        public decimal UOMForConfiguration { get { return uomForConfiguration; } set { uomForConfiguration = value; FirePropertyChanges("UOMForConfiguration"); } }
        /// <summary>
        /// Each assignment walks the line list. Setting UOM again to the same positive value
        /// therefore rewrites CF on every line that has a product.
        /// </summary>
        public decimal UOM { get { return uom; } set { uom = value; FirePropertyChanges("UOM"); } }
        /// <summary>
        /// The line refresh in the Inclusive branch runs after this value is stored, so it happens
        /// with the new flag already in place.
        /// </summary>
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanges("Inclusive"); } }
        /// <summary>
        /// A null becomes an empty CommonMstData, and the lines then refresh twice: once inside the
        /// nested call for the replacement, and once when the outer call continues past its null
        /// check.
        /// </summary>
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value; FirePropertyChanges("TaxClass"); } }
        /// <summary>
        /// Only the null guard applies. Neither Currency nor any line is touched.
        /// </summary>
        public CommonMstData CurrencyForConfiguration { get { return currencyForConfiguration; } set { currencyForConfiguration = value; FirePropertyChanges("CurrencyForConfiguration"); } }
        /// <summary>
        /// Only null replacement follows. No line and no rate is touched.
        /// </summary>
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanges("Currency"); } }
        /// <summary>
        /// Setting this only raises its own notification. "QtyReceived" is not one of the names
        /// that trigger a recompute, so assigning it from the recompute branch does not loop.
        /// </summary>
        public decimal QtyReceived { get { return qtyReceived; } set { qtyReceived = value; FirePropertyChanges("QtyReceived"); } }
        /// <summary>
        /// Setting QtyMoved raises "QtyMoved" and then "QtyReceived". With TotalRH at 10, a
        /// QtyMoved of 4 leaves QtyReceived at 14, and lowering QtyMoved back to 0 leaves it at 10.
        /// </summary>
        public decimal QtyMoved { get { return qtyMoved; } set { qtyMoved = value; FirePropertyChanges("QtyMoved"); } }
        /// <summary>
        /// Works like QtyMoved. Setting TotalRH to 0 while QtyMoved is 0 drives QtyReceived to 0,
        /// even if it was set by hand before.
        /// </summary>
        public decimal TotalRH { get { return totalRH; } set { totalRH = value; FirePropertyChanges("TotalRH"); } }
        /// <summary>
        /// StorageBin, Location and Supplier sit next to the quantity properties, but of the three
        /// only Supplier triggers a lookup.
        /// </summary>
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value; FirePropertyChanges("StorageBin"); } }
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanges("Location"); } }
        /// <summary>
        /// A supplier with a positive Id writes the same Company... fields as CompanyAccount, under
        /// code 4.
        /// </summary>
        public CommonMstData Supplier { get { return supplier; } set { supplier = value; FirePropertyChanges("Supplier"); } }

        /// <summary>
        /// Starts with an empty handler, and this class never assigns the event again. An outside
        /// subscriber can only add or remove its own handlers, so invoking it needs no subscriber
        /// to be present.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Used only by the three Set...Data methods to load a party's addresses and registration
        /// details by id.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// Owner of the line items. The tax, account and UOM branches of FirePropertyChanges read
        /// _viewModel._bodyDataSource through this reference.
        /// </summary>
        GatePassViewModel _viewModel;
        /// <summary>
        /// Use this constructor whenever the header will see TaxClass, Inclusive, UOM,
        /// IncomeAccount or ContraAccount assignments, since those branches go through _viewModel.
        /// </summary>
        public GatePassHeaderData(GatePassViewModel viewModel)
        {
            // The reference is read each time a tax, account or UOM branch runs. Lines added to
            // the view model after construction are therefore included.
            _viewModel = viewModel;
            // Each header owns its own helper instance, which the three loaders share.
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Leaves _viewModel null. Only the setters whose branches do not read _viewModel can run
        /// against an instance built this way.
        /// </summary>
        public GatePassHeaderData()
        {
            // Creates the helper the same way as the other constructor. Party, transporter and
            // company lookups never touch _viewModel, so they still run here.
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Only stored and notified. No branch handles this name.
        /// </summary>
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanges("LastVNo"); } }
        /// <summary>
        /// Only "Date" is raised. Month, Year and the date strings below get no notification from
        /// this setter.
        /// </summary>
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }
        /// <summary>
        /// The three DateAs... strings use fixed patterns with a literal hyphen, so the separator
        /// does not follow the culture. The calendar still comes from the current culture. For the
        /// fifth day of the third month, yyyy-MM-dd gives the four-digit year then "-03-05", and
        /// dd-MM-yyyy gives "05-03-" then the year. Changing Date raises only "Date", so bindings
        /// to these read-only strings refresh only when the view re-reads them.
        /// </summary>
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        /// <summary>
        /// Month first: for the fifth day of the third month, the text starts with "03-05-" and
        /// ends with the four-digit year.
        /// </summary>
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// Branch has no lookup of its own. Only null replacement follows.
        /// </summary>
        public CommonMstData Branch { get { return branch; } set { branch = value; FirePropertyChanges("Branch"); } }
        /// <summary>
        /// Choosing a party with a positive Id raises 38 notifications in all: FromParty itself,
        /// name and group, fourteen primary address fields, fourteen delivery fields and seven
        /// registration fields.
        /// </summary>
        public CommonMstData FromParty { get { return fromParty; } set { fromParty = value; FirePropertyChanges("FromParty"); } }
        /// <summary>
        /// Setting the name or any address field directly has no follow-up, because
        /// FirePropertyChanges has no branch for these names.
        /// </summary>
        public string FromPartyName { get { return fromPartyName; } set { fromPartyName = value; FirePropertyChanges("FromPartyName"); } }
        public string FromPartyAddress1 { get { return fromPartyAddress1; } set { fromPartyAddress1 = value; FirePropertyChanges("FromPartyAddress1"); } }
        public string FromPartyAddress2 { get { return fromPartyAddress2; } set { fromPartyAddress2 = value; FirePropertyChanges("FromPartyAddress2"); } }
        public string FromPartyAddress3 { get { return fromPartyAddress3; } set { fromPartyAddress3 = value; FirePropertyChanges("FromPartyAddress3"); } }
        public string FromPartyCity { get { return fromPartyCity; } set { fromPartyCity = value; FirePropertyChanges("FromPartyCity"); } }
        public string FromPartyState { get { return fromPartyState; } set { fromPartyState = value; FirePropertyChanges("FromPartyState"); } }
        public string FromPartyCountry { get { return fromPartyCountry; } set { fromPartyCountry = value; FirePropertyChanges("FromPartyCountry"); } }
        public string FromPartyMobileNo { get { return fromPartyMobileNo; } set { fromPartyMobileNo = value; FirePropertyChanges("FromPartyMobileNo"); } }
        public string FromPartyAltMobileNo { get { return fromPartyAltMobileNo; } set { fromPartyAltMobileNo = value; FirePropertyChanges("FromPartyAltMobileNo"); } }
        public string FromPartyPIN { get { return fromPartyPIN; } set { fromPartyPIN = value; FirePropertyChanges("FromPartyPIN"); } }
        public string FromPartyOfficeNo { get { return fromPartyOfficeNo; } set { fromPartyOfficeNo = value; FirePropertyChanges("FromPartyOfficeNo"); } }
        public string FromPartyResidenceNo { get { return fromPartyResidenceNo; } set { fromPartyResidenceNo = value; FirePropertyChanges("FromPartyResidenceNo"); } }
        public string FromPartyContactPerson { get { return fromPartyContactPerson; } set { fromPartyContactPerson = value; FirePropertyChanges("FromPartyContactPerson"); } }
        public string FromPartyEmail { get { return fromPartyEmail; } set { fromPartyEmail = value; FirePropertyChanges("FromPartyEmail"); } }
        public string FromPartyAltEmail { get { return fromPartyAltEmail; } set { fromPartyAltEmail = value; FirePropertyChanges("FromPartyAltEmail"); } }
        public string FromPartySecAddress1 { get { return fromPartySecAddress1; } set { fromPartySecAddress1 = value; FirePropertyChanges("FromPartySecAddress1"); } }
        public string FromPartySecAddress2 { get { return fromPartySecAddress2; } set { fromPartySecAddress2 = value; FirePropertyChanges("FromPartySecAddress2"); } }
        public string FromPartySecAddress3 { get { return fromPartySecAddress3; } set { fromPartySecAddress3 = value; FirePropertyChanges("FromPartySecAddress3"); } }
        public string FromPartySecCity { get { return fromPartySecCity; } set { fromPartySecCity = value; FirePropertyChanges("FromPartySecCity"); } }
        public string FromPartySecState { get { return fromPartySecState; } set { fromPartySecState = value; FirePropertyChanges("FromPartySecState"); } }
        public string FromPartySecCountry { get { return fromPartySecCountry; } set { fromPartySecCountry = value; FirePropertyChanges("FromPartySecCountry"); } }
        public string FromPartySecMobileNo { get { return fromPartySecMobileNo; } set { fromPartySecMobileNo = value; FirePropertyChanges("FromPartySecMobileNo"); } }
        public string FromPartySecAltMobileNo { get { return fromPartySecAltMobileNo; } set { fromPartySecAltMobileNo = value; FirePropertyChanges("FromPartySecAltMobileNo"); } }
        public string FromPartySecPIN { get { return fromPartySecPIN; } set { fromPartySecPIN = value; FirePropertyChanges("FromPartySecPIN"); } }
        public string FromPartySecOfficeNo { get { return fromPartySecOfficeNo; } set { fromPartySecOfficeNo = value; FirePropertyChanges("FromPartySecOfficeNo"); } }
        public string FromPartySecResidenceNo { get { return fromPartySecResidenceNo; } set { fromPartySecResidenceNo = value; FirePropertyChanges("FromPartySecResidenceNo"); } }
        public string FromPartySecContactPerson { get { return fromPartySecContactPerson; } set { fromPartySecContactPerson = value; FirePropertyChanges("FromPartySecContactPerson"); } }
        public string FromPartySecEmail { get { return fromPartySecEmail; } set { fromPartySecEmail = value; FirePropertyChanges("FromPartySecEmail"); } }
        public string FromPartySecAltEmail { get { return fromPartySecAltEmail; } set { fromPartySecAltEmail = value; FirePropertyChanges("FromPartySecAltEmail"); } }
        /// <summary>
        /// Registration strings can be edited after loading. A later FromParty assignment with a
        /// positive Id overwrites them.
        /// </summary>
        public string FromPartyPAN { get { return fromPartyPAN; } set { fromPartyPAN = value; FirePropertyChanges("FromPartyPAN"); } }
        public string FromPartyTIN { get { return fromPartyTIN; } set { fromPartyTIN = value; FirePropertyChanges("FromPartyTIN"); } }
        public string FromPartyGST { get { return fromPartyGST; } set { fromPartyGST = value; FirePropertyChanges("FromPartyGST"); } }
        public string FromPartyCST { get { return fromPartyCST; } set { fromPartyCST = value; FirePropertyChanges("FromPartyCST"); } }
        public string FromPartyLicenceNo { get { return fromPartyLicenceNo; } set { fromPartyLicenceNo = value; FirePropertyChanges("FromPartyLicenceNo"); } }
        public string FromPartyCENo { get { return fromPartyCENo; } set { fromPartyCENo = value; FirePropertyChanges("FromPartyCENo"); } }
        public string FromPartyCEDivision { get { return fromPartyCEDivision; } set { fromPartyCEDivision = value; FirePropertyChanges("FromPartyCEDivision"); } }
        /// <summary>
        /// Overwritten from FromParty.Group.Name each time a party with a positive Id is chosen.
        /// </summary>
        public string FromPartyGroup { get { return fromPartyGroup; } set { fromPartyGroup = value; FirePropertyChanges("FromPartyGroup"); } }
        /// <summary>
        /// Assigning the same party again repeats all three lookups, because the setter does not
        /// compare the new value with the old one.
        /// </summary>
        public CommonMstData ToParty { get { return toParty; } set { toParty = value; FirePropertyChanges("ToParty"); } }
        /// <summary>
        /// Written by the ToParty branch from ToParty.Name. A direct assignment is overwritten by
        /// the next selection.
        /// </summary>
        public string ToPartyName { get { return toPartyName; } set { toPartyName = value; FirePropertyChanges("ToPartyName"); } }
        public string ToPartyAddress1 { get { return toPartyAddress1; } set { toPartyAddress1 = value; FirePropertyChanges("ToPartyAddress1"); } }
        public string ToPartyAddress2 { get { return toPartyAddress2; } set { toPartyAddress2 = value; FirePropertyChanges("ToPartyAddress2"); } }
        public string ToPartyAddress3 { get { return toPartyAddress3; } set { toPartyAddress3 = value; FirePropertyChanges("ToPartyAddress3"); } }
        public string ToPartyCity { get { return toPartyCity; } set { toPartyCity = value; FirePropertyChanges("ToPartyCity"); } }
        public string ToPartyState { get { return toPartyState; } set { toPartyState = value; FirePropertyChanges("ToPartyState"); } }
        public string ToPartyCountry { get { return toPartyCountry; } set { toPartyCountry = value; FirePropertyChanges("ToPartyCountry"); } }
        public string ToPartyMobileNo { get { return toPartyMobileNo; } set { toPartyMobileNo = value; FirePropertyChanges("ToPartyMobileNo"); } }
        public string ToPartyAltMobileNo { get { return toPartyAltMobileNo; } set { toPartyAltMobileNo = value; FirePropertyChanges("ToPartyAltMobileNo"); } }
        public string ToPartyPIN { get { return toPartyPIN; } set { toPartyPIN = value; FirePropertyChanges("ToPartyPIN"); } }
        public string ToPartyOfficeNo { get { return toPartyOfficeNo; } set { toPartyOfficeNo = value; FirePropertyChanges("ToPartyOfficeNo"); } }
        public string ToPartyResidenceNo { get { return toPartyResidenceNo; } set { toPartyResidenceNo = value; FirePropertyChanges("ToPartyResidenceNo"); } }
        public string ToPartyContactPerson { get { return toPartyContactPerson; } set { toPartyContactPerson = value; FirePropertyChanges("ToPartyContactPerson"); } }
        public string ToPartyEmail { get { return toPartyEmail; } set { toPartyEmail = value; FirePropertyChanges("ToPartyEmail"); } }
        public string ToPartyAltEmail { get { return toPartyAltEmail; } set { toPartyAltEmail = value; FirePropertyChanges("ToPartyAltEmail"); } }
        public string ToPartySecAddress1 { get { return toPartySecAddress1; } set { toPartySecAddress1 = value; FirePropertyChanges("ToPartySecAddress1"); } }
        public string ToPartySecAddress2 { get { return toPartySecAddress2; } set { toPartySecAddress2 = value; FirePropertyChanges("ToPartySecAddress2"); } }
        public string ToPartySecAddress3 { get { return toPartySecAddress3; } set { toPartySecAddress3 = value; FirePropertyChanges("ToPartySecAddress3"); } }
        public string ToPartySecCity { get { return toPartySecCity; } set { toPartySecCity = value; FirePropertyChanges("ToPartySecCity"); } }
        public string ToPartySecState { get { return toPartySecState; } set { toPartySecState = value; FirePropertyChanges("ToPartySecState"); } }
        public string ToPartySecCountry { get { return toPartySecCountry; } set { toPartySecCountry = value; FirePropertyChanges("ToPartySecCountry"); } }
        public string ToPartySecMobileNo { get { return toPartySecMobileNo; } set { toPartySecMobileNo = value; FirePropertyChanges("ToPartySecMobileNo"); } }
        public string ToPartySecAltMobileNo { get { return toPartySecAltMobileNo; } set { toPartySecAltMobileNo = value; FirePropertyChanges("ToPartySecAltMobileNo"); } }
        public string ToPartySecPIN { get { return toPartySecPIN; } set { toPartySecPIN = value; FirePropertyChanges("ToPartySecPIN"); } }
        public string ToPartySecOfficeNo { get { return toPartySecOfficeNo; } set { toPartySecOfficeNo = value; FirePropertyChanges("ToPartySecOfficeNo"); } }
        public string ToPartySecResidenceNo { get { return toPartySecResidenceNo; } set { toPartySecResidenceNo = value; FirePropertyChanges("ToPartySecResidenceNo"); } }
        public string ToPartySecContactPerson { get { return toPartySecContactPerson; } set { toPartySecContactPerson = value; FirePropertyChanges("ToPartySecContactPerson"); } }
        public string ToPartySecEmail { get { return toPartySecEmail; } set { toPartySecEmail = value; FirePropertyChanges("ToPartySecEmail"); } }
        public string ToPartySecAltEmail { get { return toPartySecAltEmail; } set { toPartySecAltEmail = value; FirePropertyChanges("ToPartySecAltEmail"); } }
        public string ToPartyPAN { get { return toPartyPAN; } set { toPartyPAN = value; FirePropertyChanges("ToPartyPAN"); } }
        public string ToPartyTIN { get { return toPartyTIN; } set { toPartyTIN = value; FirePropertyChanges("ToPartyTIN"); } }
        public string ToPartyGST { get { return toPartyGST; } set { toPartyGST = value; FirePropertyChanges("ToPartyGST"); } }
        public string ToPartyCST { get { return toPartyCST; } set { toPartyCST = value; FirePropertyChanges("ToPartyCST"); } }
        public string ToPartyLicenceNo { get { return toPartyLicenceNo; } set { toPartyLicenceNo = value; FirePropertyChanges("ToPartyLicenceNo"); } }
        public string ToPartyCENo { get { return toPartyCENo; } set { toPartyCENo = value; FirePropertyChanges("ToPartyCENo"); } }
        public string ToPartyCEDivision { get { return toPartyCEDivision; } set { toPartyCEDivision = value; FirePropertyChanges("ToPartyCEDivision"); } }
        public string ToPartyGroup { get { return toPartyGroup; } set { toPartyGroup = value; FirePropertyChanges("ToPartyGroup"); } }
        /// <summary>
        /// When a transporter with a positive Id is chosen, this fans out into 38 notifications,
        /// the same as FromParty.
        /// </summary>
        public CommonMstData Transporter { get { return transporter; } set { transporter = value; FirePropertyChanges("Transporter"); } }
        public string TransporterName { get { return transporterName; } set { transporterName = value; FirePropertyChanges("TransporterName"); } }
        public string TransporterAddress1 { get { return transporterAddress1; } set { transporterAddress1 = value; FirePropertyChanges("TransporterAddress1"); } }
        public string TransporterAddress2 { get { return transporterAddress2; } set { transporterAddress2 = value; FirePropertyChanges("TransporterAddress2"); } }
        public string TransporterAddress3 { get { return transporterAddress3; } set { transporterAddress3 = value; FirePropertyChanges("TransporterAddress3"); } }
        public string TransporterCity { get { return transporterCity; } set { transporterCity = value; FirePropertyChanges("TransporterCity"); } }
        public string TransporterState { get { return transporterState; } set { transporterState = value; FirePropertyChanges("TransporterState"); } }
        public string TransporterCountry { get { return transporterCountry; } set { transporterCountry = value; FirePropertyChanges("TransporterCountry"); } }
        public string TransporterMobileNo { get { return transporterMobileNo; } set { transporterMobileNo = value; FirePropertyChanges("TransporterMobileNo"); } }
        public string TransporterAltMobileNo { get { return transporterAltMobileNo; } set { transporterAltMobileNo = value; FirePropertyChanges("TransporterAltMobileNo"); } }
        public string TransporterPIN { get { return transporterPIN; } set { transporterPIN = value; FirePropertyChanges("TransporterPIN"); } }
        public string TransporterOfficeNo { get { return transporterOfficeNo; } set { transporterOfficeNo = value; FirePropertyChanges("TransporterOfficeNo"); } }
        public string TransporterResidenceNo { get { return transporterResidenceNo; } set { transporterResidenceNo = value; FirePropertyChanges("TransporterResidenceNo"); } }
        public string TransporterContactPerson { get { return transporterContactPerson; } set { transporterContactPerson = value; FirePropertyChanges("TransporterContactPerson"); } }
        public string TransporterEmail { get { return transporterEmail; } set { transporterEmail = value; FirePropertyChanges("TransporterEmail"); } }
        public string TransporterAltEmail { get { return transporterAltEmail; } set { transporterAltEmail = value; FirePropertyChanges("TransporterAltEmail"); } }
        public string TransporterSecAddress1 { get { return transporterSecAddress1; } set { transporterSecAddress1 = value; FirePropertyChanges("TransporterSecAddress1"); } }
        public string TransporterSecAddress2 { get { return transporterSecAddress2; } set { transporterSecAddress2 = value; FirePropertyChanges("TransporterSecAddress2"); } }
        public string TransporterSecAddress3 { get { return transporterSecAddress3; } set { transporterSecAddress3 = value; FirePropertyChanges("TransporterSecAddress3"); } }
        public string TransporterSecCity { get { return transporterSecCity; } set { transporterSecCity = value; FirePropertyChanges("TransporterSecCity"); } }
        public string TransporterSecState { get { return transporterSecState; } set { transporterSecState = value; FirePropertyChanges("TransporterSecState"); } }
        public string TransporterSecCountry { get { return transporterSecCountry; } set { transporterSecCountry = value; FirePropertyChanges("TransporterSecCountry"); } }
        public string TransporterSecMobileNo { get { return transporterSecMobileNo; } set { transporterSecMobileNo = value; FirePropertyChanges("TransporterSecMobileNo"); } }
        public string TransporterSecAltMobileNo { get { return transporterSecAltMobileNo; } set { transporterSecAltMobileNo = value; FirePropertyChanges("TransporterSecAltMobileNo"); } }
        public string TransporterSecPIN { get { return transporterSecPIN; } set { transporterSecPIN = value; FirePropertyChanges("TransporterSecPIN"); } }
        public string TransporterSecOfficeNo { get { return transporterSecOfficeNo; } set { transporterSecOfficeNo = value; FirePropertyChanges("TransporterSecOfficeNo"); } }
        public string TransporterSecResidenceNo { get { return transporterSecResidenceNo; } set { transporterSecResidenceNo = value; FirePropertyChanges("TransporterSecResidenceNo"); } }
        public string TransporterSecContactPerson { get { return transporterSecContactPerson; } set { transporterSecContactPerson = value; FirePropertyChanges("TransporterSecContactPerson"); } }
        public string TransporterSecEmail { get { return transporterSecEmail; } set { transporterSecEmail = value; FirePropertyChanges("TransporterSecEmail"); } }
        public string TransporterSecAltEmail { get { return transporterSecAltEmail; } set { transporterSecAltEmail = value; FirePropertyChanges("TransporterSecAltEmail"); } }
        /// <summary>
        /// Registration values loaded under code 3 land in these transporter fields.
        /// </summary>
        public string TransporterPAN { get { return transporterPAN; } set { transporterPAN = value; FirePropertyChanges("TransporterPAN"); } }
        public string TransporterTIN { get { return transporterTIN; } set { transporterTIN = value; FirePropertyChanges("TransporterTIN"); } }
        public string TransporterGST { get { return transporterGST; } set { transporterGST = value; FirePropertyChanges("TransporterGST"); } }
        public string TransporterCST { get { return transporterCST; } set { transporterCST = value; FirePropertyChanges("TransporterCST"); } }
        public string TransporterLicenceNo { get { return transporterLicenceNo; } set { transporterLicenceNo = value; FirePropertyChanges("TransporterLicenceNo"); } }
        public string TransporterCENo { get { return transporterCENo; } set { transporterCENo = value; FirePropertyChanges("TransporterCENo"); } }
        public string TransporterCEDivision { get { return transporterCEDivision; } set { transporterCEDivision = value; FirePropertyChanges("TransporterCEDivision"); } }
        public string TransporterGroup { get { return transporterGroup; } set { transporterGroup = value; FirePropertyChanges("TransporterGroup"); } }
        /// <summary>
        /// No branch handles this name, so nothing follows the notification.
        /// </summary>
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanges("RefBillNo"); } }
        /// <summary>
        /// Raises only "RefBillDate". The two string forms derived from it are not notified.
        /// </summary>
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanges("RefBillDate"); } }
        /// <summary>
        /// Same fixed pattern as DateAsyyyyMMdd, applied to RefBillDate. It gets no notification of
        /// its own either.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Uses the same dd-MM-yyyy pattern as DateAsddMMyyyy, but reads refBillDate, so it changes
        /// only when RefBillDate does.
        /// </summary>
        public string RefBillDateAsddMMyyyy { get { return refBillDate.ToString("dd-MM-yyyy"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); } }
        /// <summary>
        /// A plain int with no range check. Zero and negative values are stored as given.
        /// </summary>
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanges("VoucherNo"); } }
        /// <summary>
        /// Unlike its neighbours, this is an auto-property that raises no change notification. A
        /// value set in code is not pushed to bound controls until they re-read it.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); } }

        /// <summary>
        /// Vehicle and Driver are plain strings with no follow-up work, so a null stays null.
        /// </summary>
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanges("Vehicle"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanges("Driver"); } }
        public bool Select { get { return select; } set { select = value; FirePropertyChanges("Select"); } }
        /// <summary>
        /// A string, not a number, so any text is accepted. Only null is replaced.
        /// </summary>
        public string Month { get { return month; } set { month = value; FirePropertyChanges("Month"); } }
        /// <summary>
        /// Stored without validation. Its starting value is 0.
        /// </summary>
        public int Year { get { return year; } set { year = value; FirePropertyChanges("Year"); } }
        /// <summary>
        /// Assigning Product only guards against null.
        /// </summary>
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanges("Product"); } }
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanges("Agent"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanges("Broker"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanges("Waybill"); } }
        /// <summary>
        /// IncomeAccount and CashAccount use PartyMstData, while the remaining accounts use
        /// CommonMstData.
        /// </summary>
        public PartyMstData IncomeAccount { get { return incomeAccount; } set { incomeAccount = value; FirePropertyChanges("IncomeAccount"); } }
        public PartyMstData CashAccount { get { return cashAccount; } set { cashAccount = value; FirePropertyChanges("CashAccount"); } }
        /// <summary>
        /// Triggers the same line tax refresh as IncomeAccount.
        /// </summary>
        public CommonMstData ContraAccount { get { return contraAccount; } set { contraAccount = value; FirePropertyChanges("ContraAccount"); } }
        public CommonMstData ExpensesAccount { get { return expensesAccount; } set { expensesAccount = value; FirePropertyChanges("ExpensesAccount"); } }
        /// <summary>
        /// A CompanyAccount with a positive Id fills the Company... fields under party code 4.
        /// </summary>
        public CommonMstData CompanyAccount { get { return companyAccount; } set { companyAccount = value; FirePropertyChanges("CompanyAccount"); } }
        /// <summary>
        /// Also written when a Supplier with a positive Id is chosen.
        /// </summary>
        public string CompanyName { get { return companyName; } set { companyName = value; FirePropertyChanges("CompanyName"); } }
        public string CompanyAddress1 { get { return companyAddress1; } set { companyAddress1 = value; FirePropertyChanges("CompanyAddress1"); } }
        public string CompanyAddress2 { get { return companyAddress2; } set { companyAddress2 = value; FirePropertyChanges("CompanyAddress2"); } }
        public string CompanyAddress3 { get { return companyAddress3; } set { companyAddress3 = value; FirePropertyChanges("CompanyAddress3"); } }
        public string CompanyCity { get { return companyCity; } set { companyCity = value; FirePropertyChanges("CompanyCity"); } }
        public string CompanyState { get { return companyState; } set { companyState = value; FirePropertyChanges("CompanyState"); } }
        public string CompanyCountry { get { return companyCountry; } set { companyCountry = value; FirePropertyChanges("CompanyCountry"); } }
        public string CompanyMobileNo { get { return companyMobileNo; } set { companyMobileNo = value; FirePropertyChanges("CompanyMobileNo"); } }
        public string CompanyAltMobileNo { get { return companyAltMobileNo; } set { companyAltMobileNo = value; FirePropertyChanges("CompanyAltMobileNo"); } }
        public string CompanyPIN { get { return companyPIN; } set { companyPIN = value; FirePropertyChanges("CompanyPIN"); } }
        public string CompanyOfficeNo { get { return companyOfficeNo; } set { companyOfficeNo = value; FirePropertyChanges("CompanyOfficeNo"); } }
        public string CompanyResidenceNo { get { return companyResidenceNo; } set { companyResidenceNo = value; FirePropertyChanges("CompanyResidenceNo"); } }
        public string CompanyContactPerson { get { return companyContactPerson; } set { companyContactPerson = value; FirePropertyChanges("CompanyContactPerson"); } }
        public string CompanyEmail { get { return companyEmail; } set { companyEmail = value; FirePropertyChanges("CompanyEmail"); } }
        public string CompanyAltEmail { get { return companyAltEmail; } set { companyAltEmail = value; FirePropertyChanges("CompanyAltEmail"); } }
        /// <summary>
        /// Delivery address values from code 4 lookups land in these CompanySec... fields.
        /// </summary>
        public string CompanySecAddress1 { get { return companySecAddress1; } set { companySecAddress1 = value; FirePropertyChanges("CompanySecAddress1"); } }
        public string CompanySecAddress2 { get { return companySecAddress2; } set { companySecAddress2 = value; FirePropertyChanges("CompanySecAddress2"); } }
        public string CompanySecAddress3 { get { return companySecAddress3; } set { companySecAddress3 = value; FirePropertyChanges("CompanySecAddress3"); } }
        public string CompanySecCity { get { return companySecCity; } set { companySecCity = value; FirePropertyChanges("CompanySecCity"); } }
        public string CompanySecState { get { return companySecState; } set { companySecState = value; FirePropertyChanges("CompanySecState"); } }
        public string CompanySecCountry { get { return companySecCountry; } set { companySecCountry = value; FirePropertyChanges("CompanySecCountry"); } }
        public string CompanySecMobileNo { get { return companySecMobileNo; } set { companySecMobileNo = value; FirePropertyChanges("CompanySecMobileNo"); } }
        public string CompanySecAltMobileNo { get { return companySecAltMobileNo; } set { companySecAltMobileNo = value; FirePropertyChanges("CompanySecAltMobileNo"); } }
        public string CompanySecPIN { get { return companySecPIN; } set { companySecPIN = value; FirePropertyChanges("CompanySecPIN"); } }
        public string CompanySecOfficeNo { get { return companySecOfficeNo; } set { companySecOfficeNo = value; FirePropertyChanges("CompanySecOfficeNo"); } }
        public string CompanySecResidenceNo { get { return companySecResidenceNo; } set { companySecResidenceNo = value; FirePropertyChanges("CompanySecResidenceNo"); } }
        public string CompanySecContactPerson { get { return companySecContactPerson; } set { companySecContactPerson = value; FirePropertyChanges("CompanySecContactPerson"); } }
        public string CompanySecEmail { get { return companySecEmail; } set { companySecEmail = value; FirePropertyChanges("CompanySecEmail"); } }
        public string CompanySecAltEmail { get { return companySecAltEmail; } set { companySecAltEmail = value; FirePropertyChanges("CompanySecAltEmail"); } }
        /// <summary>
        /// Filled by SetPartyRegistrationInfoData with code 4.
        /// </summary>
        public string CompanyPAN { get { return companyPAN; } set { companyPAN = value; FirePropertyChanges("CompanyPAN"); } }
        public string CompanyTIN { get { return companyTIN; } set { companyTIN = value; FirePropertyChanges("CompanyTIN"); } }
        public string CompanyGST { get { return companyGST; } set { companyGST = value; FirePropertyChanges("CompanyGST"); } }
        public string CompanyCST { get { return companyCST; } set { companyCST = value; FirePropertyChanges("CompanyCST"); } }
        public string CompanyLicenceNo { get { return companyLicenceNo; } set { companyLicenceNo = value; FirePropertyChanges("CompanyLicenceNo"); } }
        public string CompanyCENo { get { return companyCENo; } set { companyCENo = value; FirePropertyChanges("CompanyCENo"); } }
        public string CompanyCEDivision { get { return companyCEDivision; } set { companyCEDivision = value; FirePropertyChanges("CompanyCEDivision"); } }
        public string CompanyGroup { get { return companyGroup; } set { companyGroup = value; FirePropertyChanges("CompanyGroup"); } }

        /// <summary>
        /// Central hook for every notifying setter. It raises PropertyChanged, then runs
        /// per-property follow-up work. That work does three things: it replaces a null reference
        /// with an empty object, it copies details of a chosen party, and it pushes header changes
        /// into the line items. The replacement goes back through the setter, so this method
        /// re-enters itself once for the same name. On that second pass the value is no longer
        /// null, so the recursion stops there.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no follow-up work.
                if (!string.IsNullOrEmpty(propertyName))
                {

                    // Raised before the follow-up work. A handler can therefore briefly observe a
                    // null reference, or a party whose address fields still hold the previous
                    // party's values. It then receives further notifications as those fields are
                    // replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Names are compared exactly and case-sensitively, and at most one branch runs
                    // per call. Names without a branch, such as every address and registration
                    // field, stop after the event.
                    if (propertyName == "Branch")
                    {
                        // A null Branch becomes an empty CommonMstData. The nested setter call
                        // raises "Branch" a second time with the replacement.
                        if (Branch == null)
                        {
                            // The nested assignment finishes its own pass before this outer pass
                            // ends. That pass finds a non-null value and returns.
                            Branch = new CommonMstData();
                        }                     
                    }
                    else if (propertyName == "FromParty")
                    {
                        // When FromParty was null, the nested call for the replacement runs the Id
                        // test on the empty object and fills nothing.
                        if (FromParty == null)
                        {
                            // After the replacement, the outer call goes on to the same Id test,
                            // which fails again for the empty object.
                            FromParty = new CommonMstData();
                        }
                        // Id > 0 marks a party actually chosen from the master. The empty
                        // placeholder created above fails this test, so clearing the party leaves
                        // the previously filled name, address and registration fields in place.
                        if (FromParty != null && FromParty.Id > 0)
                        {
                            // The name is copied before the lookups, so its notification comes
                            // before the address notifications.
                            FromPartyName = FromParty.Name;
                            // Group is dereferenced directly. A chosen party must carry a non-null
                            // Group, or this throws NullReferenceException before any address is
                            // loaded.
                            FromPartyGroup = FromParty.Group.Name;
                            // Party code 1 routes the loaded values into the FromParty... fields.
                            // Name and group are set first, then primary address, delivery address
                            // and registration info. Each is a separate lookup by the same id, and
                            // every field assigned raises its own notification.
                            SetPartyAddressData(1, FromParty.Id);
                            // Each loader assigns fields one after another. An exception in a
                            // later lookup leaves the fields set by earlier loaders already
                            // changed.
                            SetPartyDeliveryAddressData(1, FromParty.Id);
                            // Registration data is loaded last, and nothing else in this branch
                            // depends on it.
                            SetPartyRegistrationInfoData(1, FromParty.Id);
                        }
                    }
                    else if (propertyName == "ToParty")
                    {
                        // ToParty gets the same null replacement as FromParty before its Id test.
                        if (ToParty == null)
                        {
                            ToParty = new CommonMstData();
                        }
                        // Same rule as for FromParty. Code 2 fills the ToParty... fields, and an
                        // Id of 0 or less leaves them untouched.
                        if (ToParty != null && ToParty.Id > 0)
                        {
                            // For example, a ToParty with Id 12 sends 12 to all three lookups, and
                            // each lookup writes into its ToParty... group.
                            ToPartyName = ToParty.Name;
                            ToPartyGroup = ToParty.Group.Name;
                            SetPartyAddressData(2, ToParty.Id);
                            SetPartyDeliveryAddressData(2, ToParty.Id);
                            SetPartyRegistrationInfoData(2, ToParty.Id);
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            // Transporter follows the FromParty pattern, using code 3.
                            Transporter = new CommonMstData();
                        }
                        // Code 3 fills the Transporter... fields when a transporter with a
                        // positive Id is chosen.
                        if (Transporter != null && Transporter.Id > 0)
                        {
                            TransporterName = Transporter.Name;
                            // Group comes from the transporter object itself, not from a lookup.
                            TransporterGroup = Transporter.Group.Name;
                            SetPartyAddressData(3, Transporter.Id);
                            SetPartyDeliveryAddressData(3, Transporter.Id);
                            SetPartyRegistrationInfoData(3, Transporter.Id);
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        // Product only needs a non-null object. No details are loaded for it.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Month")
                    {
                        // Month is a string, so the replacement for null is an empty string rather
                        // than an object. The nested call sees a non-null value and stops.
                        if (Month == null)
                        {
                            // Replaces null with an empty string, so a binding never receives a
                            // null month after the nested call.
                            Month = string.Empty;
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            // When a null IncomeAccount is replaced here, the nested call already
                            // refreshes the lines, so each line runs SetTaxRates twice for that
                            // one assignment.
                            IncomeAccount = new PartyMstData();
                        }
                        // An account change can alter the tax that applies. Each existing line
                        // recomputes its rates, and an empty or missing line list is skipped.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Select is lazy, so ToList is what actually runs SetTaxRates on every
                            // line. Without it the lambda would never execute. The resulting list
                            // itself is discarded.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                // Called once per line in list order, after the new account value
                                // is stored in this header.
                                x.SetTaxRates();
                                // Returning the same element makes the projection an identity.
                                // Only the side effect matters.
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            // CashAccount changes stop after this replacement. Tax rates are not
                            // recomputed.
                            CashAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            // Like Product, Agent only needs a non-null object.
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            // As with IncomeAccount, a null replacement here leads to two
                            // refreshes, one nested and one in the outer call.
                            ContraAccount = new CommonMstData();
                        }
                        // Same recomputation as for IncomeAccount: every line's tax rates are
                        // refreshed when the contra account changes.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // The same loop as in the IncomeAccount branch.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "ExpensesAccount")
                    {
                        if (ExpensesAccount == null)
                        {
                            // ExpensesAccount stops after null replacement. Unlike IncomeAccount
                            // and ContraAccount, it leaves line rates as they are.
                            ExpensesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CompanyAccount")
                    {
                        if (CompanyAccount == null)
                        {
                            CompanyAccount = new CommonMstData();
                        }
                        // A company account with a positive Id loads its details under party code
                        // 4. Code 4 writes the Company... address and registration fields.
                        if (CompanyAccount != null && CompanyAccount.Id > 0)
                        {
                            // The company name and group come from the account object itself. The
                            // remaining Company fields come from lookups by its Id.
                            CompanyName = CompanyAccount.Name;
                            CompanyGroup = CompanyAccount.Group.Name;
                            SetPartyAddressData(4, CompanyAccount.Id);
                            SetPartyDeliveryAddressData(4, CompanyAccount.Id);
                            SetPartyRegistrationInfoData(4, CompanyAccount.Id);
                        }
                    }
                    else if (propertyName == "Supplier")
                    {
                        if (Supplier == null)
                        {
                            Supplier = new CommonMstData();
                        }
                        // A supplier is stored under the Company... fields. It uses the same party
                        // code 4 as CompanyAccount, so whichever of the two is set last determines
                        // those fields.
                        if (Supplier != null && Supplier.Id > 0)
                        {
                            // These assignments overwrite any values an earlier CompanyAccount
                            // selection loaded.
                            CompanyName = Supplier.Name;
                            CompanyGroup = Supplier.Group.Name;
                            // Supplier.Id is passed, so the address loaded is the supplier's and
                            // not the company account's.
                            SetPartyAddressData(4, Supplier.Id);
                            SetPartyDeliveryAddressData(4, Supplier.Id);
                            SetPartyRegistrationInfoData(4, Supplier.Id);
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            // Location has no lookup. Only the null guard applies.
                            Location = new CommonMstData();
                        }

                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            // StorageBin, likewise, only gets the null guard.
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TotalRH" || propertyName == "QtyMoved")
                    {
                        // Received quantity is the sum of the two inputs whenever either is
                        // positive, and zero when both are zero or negative. For example, TotalRH
                        // 12.5 and QtyMoved 7.5 give 20. TotalRH 5 and QtyMoved -2 give 3. TotalRH
                        // -5 and QtyMoved 0 give 0.
                        if (TotalRH > 0 || QtyMoved > 0)
                            QtyReceived = TotalRH + QtyMoved;
                        else QtyReceived = 0;
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            // Currency only needs a non-null object, and no line is refreshed.
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CurrencyForConfiguration")
                    {
                        if (CurrencyForConfiguration == null)
                        {
                            // CurrencyForConfiguration gets only the null guard and does not
                            // change Currency.
                            CurrencyForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // After the null replacement, TaxClass is never null here. Unlike the
                        // account branches, this one does not test Count, but an empty list simply
                        // runs the lambda zero times.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // A bool cannot be null, so there is no replacement step. Switching
                        // between inclusive and exclusive tax makes every line recompute its
                        // rates.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // True and false lead to the same refresh. This branch does not read
                            // the new Inclusive value itself.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "UOM")
                    {
                        // Both loops below need at least one line. With none, changing UOM does
                        // nothing beyond the notification.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // A positive header UOM overrides the CF of every line that has a
                            // product. Zero or a negative value hands control back to the lines:
                            // each one re-raises its own "Unit" notification, so it recalculates
                            // from its own unit.
                            if (UOM > 0)
                                _viewModel._bodyDataSource.Select(x =>
                                {                                  
                                        // Lines whose product Id is 0 or less are skipped. Each
                                        // line's Product must be non-null for this test to run.
                                        if (x.Product.Id > 0)
                                        {
                                            // The field uom is read rather than the property, and
                                            // both hold the value just assigned. A header UOM of
                                            // 2.5 sets CF to 2.5 on each line whose product Id is
                                            // positive.
                                            x.CF = uom;
                                        }
                                                                   
                                    return x;
                                }).ToList();
                            else _viewModel._bodyDataSource.Select(x =>
                            {
                                // Same product test as in the override branch. Lines without a
                                // chosen product are left alone when the header UOM is cleared.
                                if (x.Product.Id > 0)
                                {
                                    // No CF is written in this branch. Any change to a line's CF
                                    // comes from how that line handles its own notification.
                                    x.FirePropertyChanged("Unit");
                                }
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            // The header Unit only gets the null guard and is not passed on to the
                            // lines.
                            Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "UnitForConfiguration")
                    {
                        if (UnitForConfiguration == null)
                        {
                            // UnitForConfiguration likewise stops after the null guard.
                            UnitForConfiguration = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads the primary address of the account with partyId into one of four field groups.
        /// Code 1 is FromParty, 2 is ToParty, 3 is Transporter and 4 is Company. Any other code
        /// still performs the lookup but assigns nothing.
        /// </summary>
        void SetPartyAddressData(int party, long partyId)
        {
            // The result is dereferenced without a check, so a null return from the helper throws
            // NullReferenceException here. Null strings inside the result are copied as they are.
            AccountAddressData adData = _mph.GetMstAddressDataByGivenId(partyId);
            // Each assignment below goes through a public setter and raises its own notification.
            // FirePropertyChanges has no branch for these names, so nothing cascades further.
            if (party == 1)
            {
                FromPartyAddress1 = adData.Address1;
                FromPartyAddress2 = adData.Address2;
                FromPartyAddress3 = adData.Address3;
                FromPartyCity = adData.City;
                FromPartyState = adData.State;
                FromPartyCountry = adData.Country;
                FromPartyMobileNo = adData.MobileNo;
                FromPartyAltMobileNo = adData.AltMobileNo;
                FromPartyPIN = adData.PIN;
                FromPartyOfficeNo = adData.OfficeNo;
                FromPartyResidenceNo = adData.ResidenceNo;
                FromPartyContactPerson = adData.ContactPerson;
                FromPartyEmail = adData.Email;
                FromPartyAltEmail = adData.AltEmail;
            }
            else if (party == 2)
            {
                // Code 2 writes the same fourteen values into the ToParty... primary group.
                ToPartyAddress1 = adData.Address1;
                ToPartyAddress2 = adData.Address2;
                ToPartyAddress3 = adData.Address3;
                ToPartyCity = adData.City;
                ToPartyState = adData.State;
                ToPartyCountry = adData.Country;
                ToPartyMobileNo = adData.MobileNo;
                ToPartyAltMobileNo = adData.AltMobileNo;
                ToPartyPIN = adData.PIN;
                ToPartyOfficeNo = adData.OfficeNo;
                ToPartyResidenceNo = adData.ResidenceNo;
                ToPartyContactPerson = adData.ContactPerson;
                ToPartyEmail = adData.Email;
                ToPartyAltEmail = adData.AltEmail;
            }
            else if (party == 3)
            {
                // Code 3 writes the same fourteen values into the Transporter... primary group.
                TransporterAddress1 = adData.Address1;
                TransporterAddress2 = adData.Address2;
                TransporterAddress3 = adData.Address3;
                TransporterCity = adData.City;
                TransporterState = adData.State;
                TransporterCountry = adData.Country;
                TransporterMobileNo = adData.MobileNo;
                TransporterAltMobileNo = adData.AltMobileNo;
                TransporterPIN = adData.PIN;
                TransporterOfficeNo = adData.OfficeNo;
                TransporterResidenceNo = adData.ResidenceNo;
                TransporterContactPerson = adData.ContactPerson;
                TransporterEmail = adData.Email;
                TransporterAltEmail = adData.AltEmail;
            }
            else if (party == 4)
            {
                // Code 4 writes into the Company... primary group, which CompanyAccount and
                // Supplier selections share.
                CompanyAddress1 = adData.Address1;
                CompanyAddress2 = adData.Address2;
                CompanyAddress3 = adData.Address3;
                CompanyCity = adData.City;
                CompanyState = adData.State;
                CompanyCountry = adData.Country;
                CompanyMobileNo = adData.MobileNo;
                CompanyAltMobileNo = adData.AltMobileNo;
                CompanyPIN = adData.PIN;
                CompanyOfficeNo = adData.OfficeNo;
                CompanyResidenceNo = adData.ResidenceNo;
                CompanyContactPerson = adData.ContactPerson;
                CompanyEmail = adData.Email;
                CompanyAltEmail = adData.AltEmail;
            }

        }
        /// <summary>
        /// Same party codes as SetPartyAddressData. This one fills the Sec... field group from the
        /// delivery address rather than the primary one.
        /// </summary>
        void SetPartyDeliveryAddressData(int party, long partyId)
        {
            // Dereferenced directly, like the primary address lookup. A null result throws before
            // any Sec... field changes.
            AccountAddressData adData = _mph.GetMstDeliveryAddressDataByGivenId(partyId);
            // The codes match those in SetPartyAddressData, so each code selects the Sec... group
            // of the same party.
            if (party == 1)
            {
                // The source field names are the same as in the primary lookup. Only the helper
                // method and the target Sec... names differ.
                FromPartySecAddress1 = adData.Address1;
                FromPartySecAddress2 = adData.Address2;
                FromPartySecAddress3 = adData.Address3;
                FromPartySecCity = adData.City;
                FromPartySecState = adData.State;
                FromPartySecCountry = adData.Country;
                FromPartySecMobileNo = adData.MobileNo;
                FromPartySecAltMobileNo = adData.AltMobileNo;
                FromPartySecPIN = adData.PIN;
                FromPartySecOfficeNo = adData.OfficeNo;
                FromPartySecResidenceNo = adData.ResidenceNo;
                FromPartySecContactPerson = adData.ContactPerson;
                FromPartySecEmail = adData.Email;
                FromPartySecAltEmail = adData.AltEmail;
            }
            else if (party == 2)
            {
                // Code 2 fills the ToPartySec... slots.
                ToPartySecAddress1 = adData.Address1;
                ToPartySecAddress2 = adData.Address2;
                ToPartySecAddress3 = adData.Address3;
                ToPartySecCity = adData.City;
                ToPartySecState = adData.State;
                ToPartySecCountry = adData.Country;
                ToPartySecMobileNo = adData.MobileNo;
                ToPartySecAltMobileNo = adData.AltMobileNo;
                ToPartySecPIN = adData.PIN;
                ToPartySecOfficeNo = adData.OfficeNo;
                ToPartySecResidenceNo = adData.ResidenceNo;
                ToPartySecContactPerson = adData.ContactPerson;
                ToPartySecEmail = adData.Email;
                ToPartySecAltEmail = adData.AltEmail;
            }
            else if (party == 3)
            {
                // Code 3 fills the TransporterSec... slots.
                TransporterSecAddress1 = adData.Address1;
                TransporterSecAddress2 = adData.Address2;
                TransporterSecAddress3 = adData.Address3;
                TransporterSecCity = adData.City;
                TransporterSecState = adData.State;
                TransporterSecCountry = adData.Country;
                TransporterSecMobileNo = adData.MobileNo;
                TransporterSecAltMobileNo = adData.AltMobileNo;
                TransporterSecPIN = adData.PIN;
                TransporterSecOfficeNo = adData.OfficeNo;
                TransporterSecResidenceNo = adData.ResidenceNo;
                TransporterSecContactPerson = adData.ContactPerson;
                TransporterSecEmail = adData.Email;
                TransporterSecAltEmail = adData.AltEmail;
            }
            else if (party == 4)
            {
                // Code 4 fills the CompanySec... slots. A Supplier selection overwrites what a
                // CompanyAccount selection put here, and a CompanyAccount selection overwrites a
                // Supplier's.
                CompanySecAddress1 = adData.Address1;
                CompanySecAddress2 = adData.Address2;
                CompanySecAddress3 = adData.Address3;
                CompanySecCity = adData.City;
                CompanySecState = adData.State;
                CompanySecCountry = adData.Country;
                CompanySecMobileNo = adData.MobileNo;
                CompanySecAltMobileNo = adData.AltMobileNo;
                CompanySecPIN = adData.PIN;
                CompanySecOfficeNo = adData.OfficeNo;
                CompanySecResidenceNo = adData.ResidenceNo;
                CompanySecContactPerson = adData.ContactPerson;
                CompanySecEmail = adData.Email;
                CompanySecAltEmail = adData.AltEmail;
            }

        }
        /// <summary>
        /// Copies PAN, TIN, GST, CST, licence and the two CE fields for the same four party codes.
        /// Name and group are set by the caller, not here.
        /// </summary>
        void SetPartyRegistrationInfoData(int party, long partyId)
        {
            // The result is dereferenced without a check, so a null return throws
            // NullReferenceException before any registration field is assigned.
            AccountRegistrationInfoData adData = _mph.GetMstRegistrationInfoDataByGivenId(partyId);
            // Fields are assigned in the order PAN, TIN, GST, CST, licence, CE number, CE
            // division, and each raises a notification.
            if (party == 1)
            {
                FromPartyPAN = adData.PAN;
                FromPartyTIN = adData.TIN;
                FromPartyGST = adData.GST;
                FromPartyCST = adData.CST;
                FromPartyLicenceNo = adData.LicenceNo;
                FromPartyCENo = adData.CENo;
                FromPartyCEDivision = adData.CEDivision;
            }
            else if (party == 2)
            {
                // Code 2 fills the ToParty registration slots.
                ToPartyPAN = adData.PAN;
                ToPartyTIN = adData.TIN;
                ToPartyGST = adData.GST;
                ToPartyCST = adData.CST;
                ToPartyLicenceNo = adData.LicenceNo;
                ToPartyCENo = adData.CENo;
                ToPartyCEDivision = adData.CEDivision;
            }
            else if (party == 3)
            {
                // Code 3 fills the Transporter registration slots.
                TransporterPAN = adData.PAN;
                TransporterTIN = adData.TIN;
                TransporterGST = adData.GST;
                TransporterCST = adData.CST;
                TransporterLicenceNo = adData.LicenceNo;
                TransporterCENo = adData.CENo;
                TransporterCEDivision = adData.CEDivision;
            }
            else if (party == 4)
            {
                // Code 4 fills the Company registration slots, whether the id came from
                // CompanyAccount or from Supplier.
                CompanyPAN = adData.PAN;
                CompanyTIN = adData.TIN;
                CompanyGST = adData.GST;
                CompanyCST = adData.CST;
                CompanyLicenceNo = adData.LicenceNo;
                CompanyCENo = adData.CENo;
                CompanyCEDivision = adData.CEDivision;
            }
        }
    }
}

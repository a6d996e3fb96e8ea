/*
 * Bindable holder for a broad mix of settings values: ledger and roundoff account choices, payroll
 * percentages and contributions, amount and value ranges, counts, texts, colors, number-series
 * details, and branch and weekday selections. Each notifying setter writes its private field and
 * then calls FirePropertyChanges with the property's name. That method raises PropertyChanged and,
 * if handlers are attached, replaces a null in any of eighteen reference-typed settings with a new
 * empty object through the same setter. The selection lists at the end are plain auto-properties
 * that raise nothing; among that group, only SelectedBranches and SelectedDays notify.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
    public class GeneralSettingsRoundoffSettingsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Account and master-data fields start as new empty objects, so a freshly built instance
        /// has no null among them even when no handler is attached to repair nulls later.
        /// </summary>
        private PartyMstData salesRoundoffAccount = new PartyMstData();
        private CommonMstData preferedNIProduct = new CommonMstData();
        private PartyMstData purchaseRoundoffAccount = new PartyMstData();
        /// <summary>
        /// These switches are kept as int rather than bool and start at 0; the setters accept any
        /// int without checking it.
        /// </summary>
        private int doNotPostToSaleAccount = 0;
        private int doNotPostToPurchaseAccount = 0;
        /// <summary>
        /// One of the few non-zero defaults: ExchangeDays starts at 30, RoomCheckOutIndicationMins
        /// at 60 and Status at 1. A new instance carries these values until they are overwritten.
        /// </summary>
        private int exchangeDays = 30;
        private bool isAllBranches = false;
        private PartyMstData pdcAccount = new PartyMstData();
        private PartyMstData chitFundsAccount = new PartyMstData();
        private int printOriginalCopyByReprintForAdministrator = 0;
        private int noOfCopiesShouldBeReadOnly = 0;
        private int roomCheckOutIndicationMins = 60;
        /// <summary>
        /// PersonalLedgerAccount and PLAccount start non-null, but they are not in the
        /// null-replacement chain of FirePropertyChanges, so assigning null to either leaves it
        /// null.
        /// </summary>
        private PartyMstData personalLedgerAccount = new PartyMstData();
        private PartyMstData plAccount = new PartyMstData();
        private int noofDaystoSaveandEdit = 0;
        private CommonMstData payComponent = new CommonMstData();
        private CommonMstData payePayComponent = new CommonMstData();
        private CommonMstData pfPayComponent = new CommonMstData();
        /// <summary>
        /// Decimal settings all start at 0. No setter enforces a range, so a FromAmount above
        /// ToAmount, a FromValue above ToValue, or a negative percentage is stored exactly as
        /// given.
        /// </summary>
        private decimal maxValue = 0;
        private decimal napsaPercentage = 0;
        private decimal fromAmount = 0;
        private decimal toAmount = 0;
        private decimal taxRate = 0;
        private int requiredRoundOffForNAPSA = 0;
        private int requiredRoundOffForPAYE = 0;
        private decimal tempEmpPAYEPer = 0;
        private int persons = 0;
        private int beds = 0;
        private decimal charges = 0;
        private decimal bedCharges = 0;
        private string currencyNote = string.Empty;
        private decimal amount = 0;
        private string softCopyFormat = string.Empty;
        private CommonMstData barcodePanelType = new CommonMstData();
        private CommonMstData discRate = new CommonMstData();
        private CommonMstData disc1Per = new CommonMstData();
        private CommonMstData disc2Per = new CommonMstData();
        private string key = string.Empty;
        /// <summary>
        /// Backs the Value property. Inside a property setter the word value names the incoming
        /// argument, and this field is what Value reads and writes.
        /// </summary>
        private string value1 = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private string dayEnd = string.Empty;
        private int status = 1;
        private CommonMstData subject1 = new CommonMstData();
        private CommonMstData subject2 = new CommonMstData();
        /// <summary>
        /// The {0:HH:mm} specifier has no effect on a string argument, because string does not
        /// implement IFormattable, so both fields simply start as the text "00:00". They remain
        /// strings, and their setters store any text without parsing it as a time.
        /// </summary>
        private string fromTime = string.Format("{0:HH:mm}", "00:00");
        private string toTime = string.Format("{0:HH:mm}", "00:00");
        private decimal baseValue = 0;
        /// <summary>
        /// Three decimals in one declaration, each starting at 0; they back PFPercentage,
        /// EmployerContribution and EmployeeContribution.
        /// </summary>
        private decimal pfPercentage = 0,employerContribution = 0,employeeContribution = 0;
        private CommonMstData esiPayComponent = new CommonMstData();
        private decimal esiMaxValue = 0;
        private decimal esiPercentage = 0;
        private decimal esiEmployerContribution = 0;
        private decimal esiEmployeeContribution = 0;
        private string ctc = string.Empty;
        private decimal fromValue = 0;
        private decimal toValue = 0;
        private decimal pt = 0;
        private string caption = string.Empty;
        private string displayName = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private int baseDays = 0;
        private int calOnBaseDays = 0;
        private string type = string.Empty;
        private string color = string.Empty;
        private string displayColor = string.Empty;
        private string hColor = string.Empty;
        private string series = string.Empty;
        private int startingNo = 0;
        private bool isBranch = false;
        private string seperator = string.Empty;
        private bool isEmpCodeAutoGeneration=false;
        private CommonMstData pPGFCakeOrders = new CommonMstData();
        #region Properties

        /// <summary>
        /// With a handler attached, assigning null here is undone by the last branch of
        /// FirePropertyChanges, which installs a new CommonMstData.
        /// </summary>
        public CommonMstData PPGFCakeOrders { get { return pPGFCakeOrders; } set { pPGFCakeOrders = value; FirePropertyChanges("PPGFCakeOrders"); } }
        public bool IsEmpCodeAutoGeneration { get { return isEmpCodeAutoGeneration; } set { isEmpCodeAutoGeneration = value; FirePropertyChanges("IsEmpCodeAutoGeneration"); } }
        /// <summary>
        /// This is the only setter that normalises its own input: a null becomes string.Empty
        /// before it is stored. This happens whether or not any handler is attached, so Seperator
        /// never reads back null.
        /// </summary>
        public string Seperator { get { return seperator; } set { seperator = value == null ? string.Empty : value; FirePropertyChanges("Seperator"); } }
        public bool IsBranch { get { return isBranch; } set { isBranch = value; FirePropertyChanges("IsBranch"); } }
        /// <summary>
        /// StartingNo accepts any int, including zero and negatives; nothing here ties it to Series
        /// or Seperator.
        /// </summary>
        public int StartingNo { get { return startingNo; } set { startingNo = value; FirePropertyChanges("StartingNo"); } }
        public string Series { get { return series; } set { series = value; FirePropertyChanges("Series"); } }
        public string HColor { get { return hColor; } set { hColor = value; FirePropertyChanges("HColor"); } }
        public string Type { get { return type; } set { type = value; FirePropertyChanges("Type"); } }
        public string Color { get { return color; } set { color = value; FirePropertyChanges("Color"); } }
        public string DisplayColor { get { return displayColor; } set { displayColor = value; FirePropertyChanges("DisplayColor"); } }
        public int BaseDays { get { return baseDays; } set { baseDays = value; FirePropertyChanges("baseDays"); } }
        public int CalOnBaseDays { get { return calOnBaseDays; } set { calOnBaseDays = value; FirePropertyChanges("CalOnBaseDays"); } }
        public CommonMstData CostCentre { get { return costCentre; } set { costCentre = value; FirePropertyChanges("CostCentre"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanges("Currency"); } }
        public string DisplayName { get { return displayName; } set { displayName = value; FirePropertyChanges("DisplayName"); } }
        public string Caption { get { return caption; } set { caption = value; FirePropertyChanges("Caption"); } }
        public decimal PT { get { return pt; } set { pt = value; FirePropertyChanges("PT"); } }
        public decimal ToValue { get { return toValue; } set { toValue = value; FirePropertyChanges("ToValue"); } }
        public decimal FromValue { get { return fromValue; } set { fromValue = value; FirePropertyChanges("FromValue"); } }
        /// <summary>
        /// CTC is stored as text, not as a decimal like the neighbouring payroll amounts, so no
        /// numeric check or conversion happens when it is set.
        /// </summary>
        public string CTC { get { return ctc; } set { ctc = value; FirePropertyChanges("CTC"); } }
        public decimal ESIEmployeeContribution { get { return esiEmployeeContribution; } set { esiEmployeeContribution = value; FirePropertyChanges("ESIEmployeeContribution"); } }
        public decimal ESIEmployerContribution { get { return esiEmployerContribution; } set { esiEmployerContribution = value; FirePropertyChanges("ESIEmployerContribution"); } }
        public decimal ESIPercentage { get { return esiPercentage; } set { esiPercentage = value; FirePropertyChanges("ESIPercentage"); } }
        public decimal ESIMaxValue { get { return esiMaxValue; } set { esiMaxValue = value; FirePropertyChanges("ESIMaxValue"); } }
        /// <summary>
        /// ESIPayComponent is one of the eighteen properties that FirePropertyChanges re-fills with
        /// a new CommonMstData when null is assigned while a handler is attached.
        /// </summary>
        public CommonMstData ESIPayComponent { get { return esiPayComponent; } set { esiPayComponent = value; FirePropertyChanges("ESIPayComponent"); } }
        public decimal EmployeeContribution { get { return employeeContribution; } set { employeeContribution = value; FirePropertyChanges("EmployeeContribution"); } }
        public decimal EmployerContribution { get { return employerContribution; } set { employerContribution = value; FirePropertyChanges("EmployerContribution"); } }
        public decimal PFPercentage { get { return pfPercentage; } set { pfPercentage = value; FirePropertyChanges("PFPercentage"); } }
        public decimal BaseValue { get { return baseValue; } set { baseValue = value; FirePropertyChanges("BaseValue"); } }
        public string FromTime { get { return fromTime; } set { fromTime = value; FirePropertyChanges("FromTime"); } }
        public string ToTime { get { return toTime; } set { toTime = value; FirePropertyChanges("ToTime"); } }
        public CommonMstData Subject1 { get { return subject1; } set { subject1 = value; FirePropertyChanges("Subject1"); } }
        public CommonMstData Subject2 { get { return subject2; } set { subject2 = value; FirePropertyChanges("Subject2"); } }
        public CommonMstData BarcodePanelType { get { return barcodePanelType; } set { barcodePanelType = value; FirePropertyChanges("BarcodePanelType"); } }
        public string SoftCopyFormat { get { return softCopyFormat; } set { softCopyFormat = value; FirePropertyChanges("SoftCopyFormat"); } }
        /// <summary>
        /// These round-off settings are ints, not bools, and start at 0; interpreting them is left
        /// to whoever reads them.
        /// </summary>
        public int RequiredRoundOffForNAPSA { get { return requiredRoundOffForNAPSA; } set { requiredRoundOffForNAPSA = value; FirePropertyChanges("RequiredRoundOffForNAPSA"); } }
        public int RequiredRoundOffForPAYE { get { return requiredRoundOffForPAYE; } set { requiredRoundOffForPAYE = value; FirePropertyChanges("RequiredRoundOffForPAYE"); } }
        public decimal TempEmpPAYEPer { get { return tempEmpPAYEPer; } set { tempEmpPAYEPer = value; FirePropertyChanges("TempEmpPAYEPer"); } }
        public decimal FromAmount { get { return fromAmount; } set { fromAmount = value; FirePropertyChanges("FromAmount"); } }
        public decimal ToAmount { get { return toAmount; } set { toAmount = value; FirePropertyChanges("ToAmount"); } }
        public decimal TaxRate { get { return taxRate; } set { taxRate = value; FirePropertyChanges("TaxRate"); } }
        public decimal NAPSAPercentage { get { return napsaPercentage; } set { napsaPercentage = value; FirePropertyChanges("NAPSAPercentage"); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; FirePropertyChanges("MaxValue"); } }
        public CommonMstData PreferedNIProduct { get { return preferedNIProduct; } set { preferedNIProduct = value; FirePropertyChanges("PreferedNIProduct"); } }
        public CommonMstData PayComponent { get { return payComponent; } set { payComponent = value; FirePropertyChanges("PayComponent"); } }
        public CommonMstData PAYEPayComponent { get { return payePayComponent; } set { payePayComponent = value; FirePropertyChanges("PAYEPayComponent"); } }
        public CommonMstData PFPayComponent { get { return pfPayComponent; } set { pfPayComponent = value; FirePropertyChanges("PFPayComponent"); } }
        public int NoofDaystoSaveandEdit { get { return noofDaystoSaveandEdit; } set { noofDaystoSaveandEdit = value; FirePropertyChanges("NoofDaystoSaveandEdit"); } }
        /// <summary>
        /// Unlike the roundoff, PDC and chit-funds accounts, this account and PLAccount get no null
        /// replacement after notification.
        /// </summary>
        public PartyMstData PersonalLedgerAccount { get { return personalLedgerAccount; } set { personalLedgerAccount = value; FirePropertyChanges("PersonalLedgerAccount"); } }
        public PartyMstData PLAccount { get { return plAccount; } set { plAccount = value; FirePropertyChanges("PLAccount"); } }
        public int RoomCheckOutIndicationMins { get { return roomCheckOutIndicationMins; } set { roomCheckOutIndicationMins = value; FirePropertyChanges("RoomCheckOutIndicationMins"); } }
        public int Persons { get { return persons; } set { persons = value; FirePropertyChanges("Persons"); } }
        public int Beds { get { return beds; } set { beds = value; FirePropertyChanges("Beds"); } }
        public int Status { get { return status; } set { status = value; FirePropertyChanges("Status"); } }
        public decimal Charges { get { return charges; } set { charges = value; FirePropertyChanges("Charges"); } }
        public decimal BedCharges { get { return bedCharges; } set { bedCharges = value; FirePropertyChanges("BedCharges"); } }
        public int PrintOriginalCopyByReprintForAdministrator { get { return printOriginalCopyByReprintForAdministrator; } set { printOriginalCopyByReprintForAdministrator = value; FirePropertyChanges("PrintOriginalCopyByReprintForAdministrator"); } }
        public int NoOfCopiesShouldBeReadOnly { get { return noOfCopiesShouldBeReadOnly; } set { noOfCopiesShouldBeReadOnly = value; FirePropertyChanges("NoOfCopiesShouldBeReadOnly"); } }
        public PartyMstData PDCAccount { get { return pdcAccount; } set { pdcAccount = value; FirePropertyChanges("PDCAccount"); } }
        public PartyMstData ChitFundsAccount { get { return chitFundsAccount; } set { chitFundsAccount = value; FirePropertyChanges("ChitFundsAccount"); } }
        public int ExchangeDays { get { return exchangeDays; } set { exchangeDays = value; FirePropertyChanges("ExchangeDays"); } }
        public bool ISAllBranches { get { return isAllBranches; } set { isAllBranches = value; FirePropertyChanges("ISAllBranches"); } }
        public PartyMstData SalesRoundoffAccount { get { return salesRoundoffAccount; } set { salesRoundoffAccount = value; FirePropertyChanges("SalesRoundoffAccount"); } }
        public PartyMstData PurchaseRoundoffAccount { get { return purchaseRoundoffAccount; } set { purchaseRoundoffAccount = value; FirePropertyChanges("PurchaseRoundoffAccount"); } }
        public int DoNotPostToSaleAccount { get { return doNotPostToSaleAccount; } set { doNotPostToSaleAccount = value; FirePropertyChanges("DoNotPostToSaleAccount"); } }
        public int DoNotPostToPurchaseAccount { get { return doNotPostToPurchaseAccount; } set { doNotPostToPurchaseAccount = value; FirePropertyChanges("DoNotPostToPurchaseAccount"); } }
        public string CurrencyNote { get { return currencyNote; } set { currencyNote = value; FirePropertyChanges("CurrencyNote"); } }
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanges("Amount"); } }
        public CommonMstData DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanges("DiscRate"); } }
        public CommonMstData Disc1Per { get { return disc1Per; } set { disc1Per = value; FirePropertyChanges("Disc1Per"); } }
        public CommonMstData Disc2Per { get { return disc2Per; } set { disc2Per = value; FirePropertyChanges("Disc2Per"); } }
        public string Key { get { return key; } set { key = value; FirePropertyChanges("Key"); } }
        /// <summary>
        /// Reads and writes value1, and raises the notification under the name "Value", matching
        /// the property rather than the field.
        /// </summary>
        public string Value { get { return value1; } set { value1 = value; FirePropertyChanges("Value"); } }
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanges("ErrorLabel"); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanges("ToolTip"); } }
        public string DayEnd { get { return dayEnd; } set { dayEnd = value; FirePropertyChanges("DayEnd"); } }

        #endregion Properties

        /// <summary>
        /// Raised once per notifying assignment. For the eighteen repaired properties it is raised
        /// a second time when a null is replaced.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing unless PropertyChanged has handlers and the name is non-empty. After
        /// raising the event, it checks whether the named property is one of eighteen account or
        /// master-data settings currently holding null, and if so assigns a new empty object
        /// through the property. Tracing Currency = null with one handler: the setter stores null,
        /// an event fires, the Currency branch sees null and assigns a new CommonMstData, the
        /// setter re-enters this method, a second event fires, and the check now finds a non-null
        /// value and stops. Two events result.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run before the null check, so a listener reading the property
                    // during this call still sees the null that was just assigned.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Names are compared with string.Equals, which is ordinal and case-sensitive,
                    // so only the exact property name reaches a branch, and at most one branch
                    // runs per call.
                    if (propertyName.Equals("SalesRoundoffAccount"))
                    {
                        if (SalesRoundoffAccount == null)
                        {
                            // Assigning through the property, not the field, re-enters this method
                            // with the same name. That pass raises the second notification, finds
                            // the new object non-null and returns, so the recursion is only one
                            // level deep.
                            this.SalesRoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("PreferedNIProduct"))
                    {
                        if (PreferedNIProduct == null)
                        {
                            // PreferedNIProduct keeps its spelling; the text tested above must
                            // match the string its setter passes, or this repair never runs.
                            this.PreferedNIProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency == null)
                        {
                            // Currency gets the same repair as the account settings, although its
                            // field sits among the display and cost-centre settings.
                            this.Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PurchaseRoundoffAccount"))
                    {
                        if (PurchaseRoundoffAccount == null)
                        {
                            this.PurchaseRoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("PDCAccount"))
                    {
                        if (PDCAccount == null)
                        {
                            // PDCAccount and ChitFundsAccount are repaired here, while
                            // PersonalLedgerAccount and PLAccount fall through every branch.
                            this.PDCAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("ChitFundsAccount"))
                    {
                        if (ChitFundsAccount == null)
                        {
                            this.ChitFundsAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("PayComponent"))
                    {
                        if (PayComponent == null)
                        {
                            // The pay-component group, PayComponent, PAYEPayComponent,
                            // PFPayComponent and ESIPayComponent, is handled by four consecutive
                            // branches, each installing its own new CommonMstData.
                            this.PayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PAYEPayComponent"))
                    {
                        if (PAYEPayComponent == null)
                        {
                            this.PAYEPayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PFPayComponent"))
                    {
                        if (PFPayComponent == null)
                        {
                            this.PFPayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ESIPayComponent"))
                    {
                        if (ESIPayComponent == null)
                        {
                            this.ESIPayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("BarcodePanelType"))
                    {
                        if (BarcodePanelType == null)
                        {
                            // BarcodePanelType and the three discount settings that follow are
                            // also refilled with new CommonMstData objects rather than left null.
                            this.BarcodePanelType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        if (DiscRate == null)
                        {
                            this.DiscRate = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Disc1Per"))
                    {
                        if (Disc1Per == null)
                        {
                            this.Disc1Per = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Disc2Per"))
                    {
                        if (Disc2Per == null)
                        {
                            this.Disc2Per = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Subject1"))
                    {
                        if (Subject1 == null)
                        {
                            // Subject1 and Subject2 are repaired independently; setting one to
                            // null never touches the other.
                            this.Subject1 = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Subject2"))
                    {
                        if (Subject2 == null)
                        {
                            this.Subject2 = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        // The braces are omitted here, but the behaviour matches the other
                        // branches: the new object is assigned only when the current value is
                        // null.
                        if (CostCentre == null)
                            this.CostCentre = new CommonMstData();
                    }
                    else if (propertyName.Equals("PPGFCakeOrders"))
                    {
                        // PPGFCakeOrders is the last name tested. Any property not matched by this
                        // point, including every string, int, decimal and bool setting, is left
                        // exactly as assigned.
                        if (PPGFCakeOrders == null)
                            this.PPGFCakeOrders = new CommonMstData();
                    }
                }
            }
        }

        /// <summary>
        /// A retail settings row's branches and weekdays: the names shown (comma separated), the
        /// ticked items, and every item offered in the row's combo (GeneralSettingsUC fills them).
        /// </summary>
        private string selectedBranches = string.Empty, selectedDays = string.Empty;
        /// <summary>
        /// Notifies like the other settings but has no null guard, so with a handler attached a
        /// null assignment is kept.
        /// </summary>
        public string SelectedBranches { get { return selectedBranches; } set { selectedBranches = value; FirePropertyChanges("SelectedBranches"); } }
        /// <summary>
        /// Each instance starts with its own empty list. Replacing the list or adding and removing
        /// items raises no PropertyChanged, so a consumer must re-read it to see changes. The
        /// setter also accepts null.
        /// </summary>
        public List<ReportSelectionCommonMstData> SelectedBranchList { get; set; } = new List<ReportSelectionCommonMstData>();
        /// <summary>
        /// Like SelectedBranchList, this is a non-notifying auto-property that starts empty and can
        /// be replaced wholesale or set to null.
        /// </summary>
        public List<ReportSelectionCommonMstData> TotalBrachList { get; set; } = new List<ReportSelectionCommonMstData>();
        /// <summary>
        /// Notifies under "SelectedDays"; it is stored independently of SelectedDaysList, so
        /// keeping the text and the list consistent is up to the caller.
        /// </summary>
        public string SelectedDays { get { return selectedDays; } set { selectedDays = value; FirePropertyChanges("SelectedDays"); } }
        /// <summary>
        /// A non-notifying, initially empty list; edits to it are invisible to PropertyChanged
        /// listeners.
        /// </summary>
        public List<ReportSelectionCommonMstData> SelectedDaysList { get; set; } = new List<ReportSelectionCommonMstData>();
        /// <summary>
        /// Starts as an empty list per instance and raises no notification when replaced or
        /// modified.
        /// </summary>
        public List<ReportSelectionCommonMstData> TotalDaysList { get; set; } = new List<ReportSelectionCommonMstData>();
    }
}

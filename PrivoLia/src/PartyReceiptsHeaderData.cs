/*
 * Holds the header of a party receipt voucher as a bindable object: each property setter stores
 * its backing field and calls FirePropertyChanges, which raises PropertyChanged and then, for some
 * property names, runs follow-up work. Assigning Branch or Party copies that master's address and
 * registration data into flat Branch* and Party* strings, and Party also fills credit terms and
 * can pick the matching executive from the owning view model. Changing Currency or
 * ExchangeRateType looks up a rate through ListHelper, and a new ExchangeRate is pushed into every
 * body row before the footer is recomputed. All of this follow-up runs only while something is
 * subscribed to PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TalleTor.Helpers;
using TalleTor.Constants;

namespace PrivoLia
{
    public class PartyReceiptsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor and used for the server date and for every exchange-rate
        /// lookup.
        /// </summary>
        ListHelper lh = null;
        /// <summary>
        /// Owning view model, needed by the Party cascade (ExecutiveList, when party-wise
        /// executives are on) and the ExchangeRate cascade (body rows and footer); it is not
        /// checked for null, so those cascades need a non-null view model.
        /// </summary>
        PartyReceiptsViewModel _viewModel;

        /// <summary>
        /// Every setter in this class assigns without comparing to the old value, so reassigning
        /// the same value still raises PropertyChanged and reruns any cascade in
        /// FirePropertyChanges; for Party or Branch that means recopying all address fields.
        /// </summary>
        public CommonMstData LoyalityAccount { get { return loyalityAccount; } set { loyalityAccount = value; FirePropertyChanges("LoyalityAccount"); } }

        public string Address3 { get { return address3; } set { address3 = value; FirePropertyChanges("Address3"); } }
        public string Address1 { get { return address1; } set { address1 = value; FirePropertyChanges("Address1"); } }
        public string Address2 { get { return address2; } set { address2 = value; FirePropertyChanges("Address2"); } }


        public string CardNo { get { return cardNo; } set { cardNo = value; FirePropertyChanges("CardNo"); } }
        public string Customer { get { return customer; } set { customer = value; FirePropertyChanges("Customer"); } }
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanges("MobileNo"); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanges("Email"); } }



        /// <summary>
        /// Plain stored values with no cascade; nothing here reads or derives them.
        /// </summary>
        public int MultiBr { get { return multiBr; } set { multiBr = value; FirePropertyChanges("MultiBr"); } }
        public PartyMstData IBAccount { get { return iBAccount; } set { iBAccount = value; FirePropertyChanges("IBAccount"); } }
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanges("TransactedUser"); } }
        public CommonMstData Division { get { return division; } set { division = value; FirePropertyChanges("Division"); } }
        public int Import { get { return import; } set { import = value; FirePropertyChanges("Import"); } }
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanges("LastVNo"); } }
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); } }

        /// <summary>
        /// Party credit figures, filled by the Party cascade from the party's preferences;
        /// PartyBalance is reset to zero only when Party is assigned null.
        /// </summary>
        public string PartyGroup { get { return partyGroup; } set { partyGroup = value; FirePropertyChanges("PartyGroup"); } }
        public decimal PartyCreditLimit { get { return partyCreditLimit; } set { partyCreditLimit = value; FirePropertyChanges("PartyCreditLimit"); } }
        public int PartyCreditDays { get { return partyCreditDays; } set { partyCreditDays = value; FirePropertyChanges("PartyCreditDays"); } }
        public int PartyLeadDays { get { return partyLeadDays; } set { partyLeadDays = value; FirePropertyChanges("PartyLeadDays"); } }
        public decimal PartyBalance { get { return partyBalance; } set { partyBalance = value; FirePropertyChanges("PartyBalance"); } }
        public decimal PartyTurnover { get { return partyTurnover; } set { partyTurnover = value; FirePropertyChanges("PartyTurnover"); } }
        /// <summary>
        /// Starts at one; setting zero is turned back into one, and any positive value is copied
        /// onto every body row, which then recompute Amount before the footer is refreshed.
        /// </summary>
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); } }
        /// <summary>
        /// Assigning null to TCSAccount, RoundoffAccount, Currency or ExchangeRateType is replaced
        /// by an empty instance in FirePropertyChanges, so readers see a non-null object once the
        /// change handling has finished.
        /// </summary>
        public CommonMstData TCSAccount { get { return tCSAccount; } set { tCSAccount = value; FirePropertyChanges("TCSAccount"); } }
        public PartyMstData RoundoffAccount { get { return roundoffAccount; } set { roundoffAccount = value; FirePropertyChanges("RoundoffAccount"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanges("Currency"); } }
        public CommonMstData ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value; FirePropertyChanges("ExchangeRateType"); } }


        /// <summary>
        /// Free-text transport and reference fields with no cascade.
        /// </summary>
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanges("Broker"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanges("Waybill"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanges("Vehicle"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanges("Driver"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanges("Description"); } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanges("RefBillNo"); } }


        /// <summary>
        /// Assigning Branch (or null, which becomes an empty PartyMstData) copies its address and
        /// registration data into the BranchAddress1 to BranchCEDivision strings below.
        /// </summary>
        public PartyMstData Branch { get { return branch; } set { branch = value; FirePropertyChanges("Branch"); } }
        /// <summary>
        /// Flat copies taken when Branch is assigned; editing one does not write back into Branch,
        /// and later edits to Branch's nested data are not picked up until Branch is assigned
        /// again.
        /// </summary>
        public string BranchAddress1 { get { return branchAddress1; } set { branchAddress1 = value; FirePropertyChanges("BranchAddress1"); } }
        public string BranchAddress2 { get { return branchAddress2; } set { branchAddress2 = value; FirePropertyChanges("BranchAddress2"); } }
        public string BranchAddress3 { get { return branchAddress3; } set { branchAddress3 = value; FirePropertyChanges("BranchAddress3"); } }
        public string BranchCity { get { return branchCity; } set { branchCity = value; FirePropertyChanges("BranchCity"); } }
        public string BranchState { get { return branchState; } set { branchState = value; FirePropertyChanges("BranchState"); } }
        public string BranchCountry { get { return branchCountry; } set { branchCountry = value; FirePropertyChanges("BranchCountry"); } }
        public string BranchMobileNo { get { return branchMobileNo; } set { branchMobileNo = value; FirePropertyChanges("BranchMobileNo"); } }
        public string BranchAltMobileNo { get { return branchAltMobileNo; } set { branchAltMobileNo = value; FirePropertyChanges("BranchAltMobileNo"); } }
        public string BranchPIN { get { return branchPIN; } set { branchPIN = value; FirePropertyChanges("BranchPIN"); } }
        public string BranchOfficeNo { get { return branchOfficeNo; } set { branchOfficeNo = value; FirePropertyChanges("BranchOfficeNo"); } }
        public string BranchResidenceNo { get { return branchResidenceNo; } set { branchResidenceNo = value; FirePropertyChanges("BranchResidenceNo"); } }
        public string BranchContactPerson { get { return branchContactPerson; } set { branchContactPerson = value; FirePropertyChanges("BranchContactPerson"); } }
        public string BranchEmail { get { return branchEmail; } set { branchEmail = value; FirePropertyChanges("BranchEmail"); } }
        public string BranchAltEmail { get { return branchAltEmail; } set { branchAltEmail = value; FirePropertyChanges("BranchAltEmail"); } }
        public string BranchPAN { get { return branchPAN; } set { branchPAN = value; FirePropertyChanges("BranchPAN"); } }
        public string BranchTIN { get { return branchTIN; } set { branchTIN = value; FirePropertyChanges("BranchTIN"); } }
        public string BranchGST { get { return branchGST; } set { branchGST = value; FirePropertyChanges("BranchGST"); } }
        public string BranchCST { get { return branchCST; } set { branchCST = value; FirePropertyChanges("BranchCST"); } }
        public string BranchLicenceNo { get { return branchLicenceNo; } set { branchLicenceNo = value; FirePropertyChanges("BranchLicenceNo"); } }
        public string BranchCENo { get { return branchCENo; } set { branchCENo = value; FirePropertyChanges("BranchCENo"); } }
        public string BranchCEDivision { get { return branchCEDivision; } set { branchCEDivision = value; FirePropertyChanges("BranchCEDivision"); } }


        /// <summary>
        /// Flat copies of the selected party's name, main address and registration data, refreshed
        /// each time Party is assigned; they are not written back to Party.
        /// </summary>
        public string PartyName { get { return partyName; } set { partyName = value; FirePropertyChanges("PartyName"); } }
        public string PartyAddress1 { get { return partyAddress1; } set { partyAddress1 = value; FirePropertyChanges("PartyAddress1"); } }
        public string PartyAddress2 { get { return partyAddress2; } set { partyAddress2 = value; FirePropertyChanges("PartyAddress2"); } }
        public string PartyAddress3 { get { return partyAddress3; } set { partyAddress3 = value; FirePropertyChanges("PartyAddress3"); } }
        public string PartyCity { get { return partyCity; } set { partyCity = value; FirePropertyChanges("PartyCity"); } }
        public string PartyState { get { return partyState; } set { partyState = value; FirePropertyChanges("PartyState"); } }
        public string PartyCountry { get { return partyCountry; } set { partyCountry = value; FirePropertyChanges("PartyCountry"); } }
        public string PartyMobileNo { get { return partyMobileNo; } set { partyMobileNo = value; FirePropertyChanges("PartyMobileNo"); } }
        public string PartyAltMobileNo { get { return partyAltMobileNo; } set { partyAltMobileNo = value; FirePropertyChanges("PartyAltMobileNo"); } }
        public string PartyPIN { get { return partyPIN; } set { partyPIN = value; FirePropertyChanges("PartyPIN"); } }
        public string PartyOfficeNo { get { return partyOfficeNo; } set { partyOfficeNo = value; FirePropertyChanges("PartyOfficeNo"); } }
        public string PartyResidenceNo { get { return partyResidenceNo; } set { partyResidenceNo = value; FirePropertyChanges("PartyResidenceNo"); } }
        public string PartyContactPerson { get { return partyContactPerson; } set { partyContactPerson = value; FirePropertyChanges("PartyContactPerson"); } }
        public string PartyEmail { get { return partyEmail; } set { partyEmail = value; FirePropertyChanges("PartyEmail"); } }
        public string PartyAltEmail { get { return partyAltEmail; } set { partyAltEmail = value; FirePropertyChanges("PartyAltEmail"); } }
        /// <summary>
        /// The PartySec* group is filled from the party's DeliveryAddressData, not its main
        /// AddressData.
        /// </summary>
        public string PartySecAddress1 { get { return partySecAddress1; } set { partySecAddress1 = value; FirePropertyChanges("PartySecAddress1"); } }
        public string PartySecAddress2 { get { return partySecAddress2; } set { partySecAddress2 = value; FirePropertyChanges("PartySecAddress2"); } }
        public string PartySecAddress3 { get { return partySecAddress3; } set { partySecAddress3 = value; FirePropertyChanges("PartySecAddress3"); } }
        public string PartySecCity { get { return partySecCity; } set { partySecCity = value; FirePropertyChanges("PartySecCity"); } }
        public string PartySecState { get { return partySecState; } set { partySecState = value; FirePropertyChanges("PartySecState"); } }
        public string PartySecCountry { get { return partySecCountry; } set { partySecCountry = value; FirePropertyChanges("PartySecCountry"); } }
        public string PartySecMobileNo { get { return partySecMobileNo; } set { partySecMobileNo = value; FirePropertyChanges("PartySecMobileNo"); } }
        public string PartySecAltMobileNo { get { return partySecAltMobileNo; } set { partySecAltMobileNo = value; FirePropertyChanges("PartySecAltMobileNo"); } }
        public string PartySecPIN { get { return partySecPIN; } set { partySecPIN = value; FirePropertyChanges("PartySecPIN"); } }
        public string PartySecOfficeNo { get { return partySecOfficeNo; } set { partySecOfficeNo = value; FirePropertyChanges("PartySecOfficeNo"); } }
        public string PartySecResidenceNo { get { return partySecResidenceNo; } set { partySecResidenceNo = value; FirePropertyChanges("PartySecResidenceNo"); } }
        public string PartySecContactPerson { get { return partySecContactPerson; } set { partySecContactPerson = value; FirePropertyChanges("PartySecContactPerson"); } }
        public string PartySecEmail { get { return partySecEmail; } set { partySecEmail = value; FirePropertyChanges("PartySecEmail"); } }
        public string PartySecAltEmail { get { return partySecAltEmail; } set { partySecAltEmail = value; FirePropertyChanges("PartySecAltEmail"); } }
        public string PartyPAN { get { return partyPAN; } set { partyPAN = value; FirePropertyChanges("PartyPAN"); } }
        public string PartyTIN { get { return partyTIN; } set { partyTIN = value; FirePropertyChanges("PartyTIN"); } }
        public string PartyGST { get { return partyGST; } set { partyGST = value; FirePropertyChanges("PartyGST"); } }
        public string PartyCST { get { return partyCST; } set { partyCST = value; FirePropertyChanges("PartyCST"); } }
        public string PartyLicenceNo { get { return partyLicenceNo; } set { partyLicenceNo = value; FirePropertyChanges("PartyLicenceNo"); } }
        public string PartyCENo { get { return partyCENo; } set { partyCENo = value; FirePropertyChanges("PartyCENo"); } }
        public string PartyCEDivision { get { return partyCEDivision; } set { partyCEDivision = value; FirePropertyChanges("PartyCEDivision"); } }


        /// <summary>
        /// Setting RefBillDate raises only "RefBillDate"; the formatted getters below raise no
        /// notification of their own.
        /// </summary>
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanges("RefBillDate"); } }
        /// <summary>
        /// RefBillDateAsString and RefBillDateAsyyyyMMdd use the same year-month-day pattern and
        /// return identical text; the other two put day or month first, all with dashes.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsddMMyyyy { get { return refBillDate.ToString("dd-MM-yyyy"); } }
        public string RefBillDateAsMMddyyyy { get { return refBillDate.ToString("MM-dd-yyyy"); } }
        public string RefBillDateAsyyyyMMdd { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are stored separately; VoucherSeriesNo is
        /// not built from the other two.
        /// </summary>
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); } }
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanges("VoucherNo"); } }
        public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; FirePropertyChanges("VoucherSeriesNo"); } }
        /// <summary>
        /// Changing Date does not refresh ExchangeRate; a rate is only looked up again when
        /// Currency or ExchangeRateType is set.
        /// </summary>
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }
        /// <summary>
        /// Same four formats as the RefBillDate getters, computed from date on each read, with no
        /// change notification when Date changes.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Assigning Party runs the largest cascade in FirePropertyChanges: null becomes an empty
        /// PartyMstData, credit terms and Description are copied, the executive may be reselected,
        /// and all Party* address strings are refilled.
        /// </summary>
        public PartyMstData Party { get { return party; } set { party = value; FirePropertyChanges("Party"); } }
        /// <summary>
        /// Null is replaced by an empty CommonMstData, which also happens when the Party cascade
        /// finds no matching executive.
        /// </summary>
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanges("Executive"); } }
        public CommonMstData CostCentre { get { return costCentre; } set { costCentre = value; FirePropertyChanges("CostCentre"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }
        /// <summary>
        /// Plain flag with no cascade.
        /// </summary>
        public bool CalculateTDS { get { return calculateTDS; } set { calculateTDS = value; FirePropertyChanges("CalculateTDS"); } }



        /// <summary>
        /// Overwritten in the constructor with the server date, so DateTime.Now only lasts until
        /// construction finishes.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as fresh instances so that the cascades and SetBranch/SetParty
        /// methods have an object to read from even before anything is assigned.
        /// </summary>
        PartyMstData branch = new PartyMstData();
        string branchAddress1 = string.Empty;
        string branchAddress2 = string.Empty;
        string branchAddress3 = string.Empty;
        string branchCity = string.Empty;
        string branchState = string.Empty;
        string branchCountry = string.Empty;
        string branchPIN = string.Empty;
        string branchMobileNo = string.Empty;
        string branchAltMobileNo = string.Empty;
        string branchOfficeNo = string.Empty;
        string branchResidenceNo = string.Empty;
        string branchContactPerson = string.Empty;
        string branchEmail = string.Empty;
        string branchAltEmail = string.Empty;
        string branchPAN = string.Empty;
        string branchTIN = string.Empty;
        string branchGST = string.Empty;
        string branchCST = string.Empty;
        string branchLicenceNo = string.Empty;
        string branchCENo = string.Empty;
        string branchCEDivision = string.Empty;

        PartyMstData party = new PartyMstData();
        string partyName = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyAddress3 = string.Empty;
        string partyCity = string.Empty;
        string partyState = string.Empty;
        string partyCountry = string.Empty;
        string partyPIN = string.Empty;
        string partyMobileNo = string.Empty;
        string partyAltMobileNo = string.Empty;
        string partyOfficeNo = string.Empty;
        string partyResidenceNo = string.Empty;
        string partyContactPerson = string.Empty;
        string partyEmail = string.Empty;
        string partyAltEmail = string.Empty;
        string partySecAddress1 = string.Empty;
        string partySecAddress2 = string.Empty;
        string partySecAddress3 = string.Empty;
        string partySecCity = string.Empty;
        string partySecState = string.Empty;
        string partySecCountry = string.Empty;
        string partySecPIN = string.Empty;
        string partySecMobileNo = string.Empty;
        string partySecAltMobileNo = string.Empty;
        string partySecOfficeNo = string.Empty;
        string partySecResidenceNo = string.Empty;
        string partySecContactPerson = string.Empty;
        string partySecEmail = string.Empty;
        string partySecAltEmail = string.Empty;
        string partyPAN = string.Empty;
        string partyTIN = string.Empty;
        string partyGST = string.Empty;
        string partyCST = string.Empty;
        string partyLicenceNo = string.Empty;
        string partyCENo = string.Empty;
        string partyCEDivision = string.Empty;

        /// <summary>
        /// Field initialisers write the backing fields directly, so none of these defaults raise
        /// PropertyChanged or run a cascade.
        /// </summary>
        CommonMstData tCSAccount = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        string remarks = string.Empty;
        string description = string.Empty;
        string refBillNo = string.Empty;
        DateTime refBillDate = DateTime.Now;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        bool calculateTDS = false;

        CommonMstData currency = new CommonMstData();
        CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// A neutral rate of one matches what the ExchangeRate handler substitutes for zero.
        /// </summary>
        decimal exchangeRate = decimal.One;
        string partyGroup = string.Empty;
        decimal partyCreditLimit = decimal.Zero;
        int partyCreditDays = 0;
        int partyLeadDays = 0;
        decimal partyBalance = decimal.Zero;
        decimal partyTurnover = decimal.Zero;
        int manualVoucher = 0;
        int import = 0;
        string lastVNo = string.Empty;
        CommonMstData division = new CommonMstData();
        string transactedUser = string.Empty;
        PartyMstData iBAccount = new PartyMstData();
        int multiBr = 0;

        string email = string.Empty;
        string mobileNo = string.Empty;
        string customer = string.Empty;
        string cardNo = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        CommonMstData loyalityAccount = new CommonMstData();
        PartyMstData roundoffAccount = new PartyMstData();
        string voucherSeries=string.Empty;
        int voucherNo = 0;
        string voucherSeriesNo = string.Empty;
        CommonMstData costCentre = new CommonMstData();
        
        /// <summary>
        /// Sets date through the field rather than the Date property, so construction raises no
        /// notification and triggers no rate lookup.
        /// </summary>
        public PartyReceiptsHeaderData(PartyReceiptsViewModel viewModel)
        {
            lh = new ListHelper();
            this._viewModel = viewModel;
            this.date = lh.GetServerDate();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name, then runs the cascade for that name; setters
        /// called inside a cascade re-enter this method, so cascades nest (for example Currency,
        /// then ExchangeRate, then the body rows).
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber the whole method is skipped, including the cascades: a Party or
            // Currency set before the view binds leaves the Party* strings and ExchangeRate
            // untouched.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no cascade.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the cascade runs, so at this point they still
                    // see the old derived values such as the Branch* and Party* strings.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Replacing null re-enters this method for "Branch", which already copies
                        // the empty branch's data; the call below then copies the same object a
                        // second time.
                        if(this.Branch == null)
                        {
                            this.Branch = new PartyMstData();
                        }
                        SetBranchAddressAndRegistrationInfo(branch);
                    }

                    else if (propertyName == "Party")
                    {
                        // Null is replaced with an empty PartyMstData; that assignment re-enters
                        // the Party cascade for the new object before the lines below read from
                        // it.
                        if (this.Party == null)
                        {
                            this.Party = new PartyMstData();
                            this.Description = party.BaseData.Description;
                            this.PartyGroup = party.BaseData.Group.Name;
                            this.PartyCreditLimit = party.PreferencesData.CreditLimit;
                            this.PartyCreditDays = party.PreferencesData.DueDays;
                            this.PartyLeadDays = party.PreferencesData.LeadDays;
                            // Only this null path zeroes PartyBalance; assigning a real party
                            // leaves the balance as it was.
                            this.PartyBalance = decimal.Zero;
                        }

                        if (this.Party != null)
                        {
                            // Parties with Id zero or less keep the previous Description, credit
                            // limit, due days, lead days and group, unless the null path above has
                            // just set them.
                            if(this.Party.BaseData.Id > 0)
                            {
                                this.Description = party.BaseData.Description;
                                this.PartyCreditLimit = party.PreferencesData.CreditLimit;
                                this.PartyCreditDays = party.PreferencesData.DueDays;
                                this.PartyLeadDays = party.PreferencesData.LeadDays;
                                this.PartyGroup = party.BaseData.Group.Name;
                            }
                            
                        }

                        // When party-wise executives are disabled, Executive is left as it was.
                        if (LoginUserOptions.EnablePartyWiseExecutives == true)
                        {
                            // Picks the view-model executive whose Id equals the party's preferred
                            // executive Id; with duplicates the first in list order wins.
                            List<CommonMstData> list = _viewModel.ExecutiveList.Where(x => x.Id.Equals(party.PreferencesData.Executive.Id)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                this.Executive = list[0];
                            }
                            else
                            {
                                // Setting null re-enters the Executive handler, which swaps it for
                                // an empty CommonMstData, so Executive ends up empty rather than
                                // null.
                                this.Executive = null;
                            }
                        }
                        // Runs last, after credit terms and executive, so every Party* string
                        // reflects the party held in the field at this point.
                        SetPartyAddressAndRegistrationInfo(party);

                    }

                    else if (propertyName == "Executive")
                    {
                        // Executive, CostCentre, IBAccount and Division all get the same
                        // treatment: null is replaced with an empty instance, which re-enters this
                        // method once more for that name.
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CostCentre")
                    {
                        if (this.CostCentre == null)
                        {
                            this.CostCentre = new CommonMstData();
                        }
                    }



                    else if (propertyName == "IBAccount")
                    {
                        if (this.IBAccount == null)
                        {
                            this.IBAccount = new PartyMstData();
                        }
                    }

                    else if (propertyName == "Currency")
                    {
                        if (this.Currency == null)
                        {
                            this.Currency = new CommonMstData();
                        }
                        // Uses the current ExchangeRateType and Date; assigning ExchangeRate
                        // re-enters this method and pushes the rate into the body rows. When
                        // Currency was null, the nested call above has already done one lookup, so
                        // the rate is fetched twice.
                        this.ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }

                    else if (propertyName == "ExchangeRateType")
                    {
                        if (this.ExchangeRateType == null)
                        {
                            this.ExchangeRateType = new CommonMstData();
                        }
                        // Mirrors the Currency case, so either selection changing triggers a fresh
                        // lookup with the other one's current Id.
                        this.ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }

                    else if (propertyName == "Division")
                    {
                        if (this.Division == null)
                        {
                            this.Division = new CommonMstData();
                        }
                    }

                    else if (propertyName == "ExchangeRate")
                    {
                        // A zero rate, for example when the lookup finds none, becomes one; that
                        // assignment re-enters this handler and propagates one to the rows, and
                        // the check below then propagates it again.
                        if (this.ExchangeRate == 0.0m)
                        {
                            this.ExchangeRate = decimal.One;
                        }

                        // A negative rate is neither replaced nor propagated, so body rows keep
                        // their previous rate.
                        if(ExchangeRate > 0)
                        {
                            // Select only runs its lambda when enumerated, so ToList is what
                            // forces each row's ExchangeRate to be set; the result list itself is
                            // discarded.
                            _viewModel._bodyDataSource.Select(x => { x.ExchangeRate = ExchangeRate; return x; }).ToList();
                            // Done as a second pass so every row already holds the new rate before
                            // any Amount notification goes out.
                            _viewModel._bodyDataSource.Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList();
                            // Called last, after all rows carry the new rate and have signalled
                            // their Amount change, so footer totals come from updated rows. With a
                            // rate of 82.5 each row gets 82.5, raises Amount, and the footer is
                            // recomputed once.
                            _viewModel.UpdateFooterData();
                        }
                    }

                    else if (propertyName == "RoundoffAccount")
                    {
                        if(this.RoundoffAccount == null)
                        {
                            this.RoundoffAccount = new PartyMstData();
                        }
                    }

                    else if (propertyName == "TCSAccount")
                    {
                        if (this.TCSAccount == null)
                        {
                            this.TCSAccount = new CommonMstData();
                        }
                    }
                }
            }
        }

         /// <summary>
         /// Copies 21 values from the branch master: 14 from AddressData and 7 from
         /// RegistrationInfoData. Each assignment goes through a setter, so every Branch* property
         /// raises its own notification.
         /// </summary>
         private void SetBranchAddressAndRegistrationInfo(PartyMstData branchMst)
        {
            this.BranchAddress1 = branchMst.AddressData.Address1;
            this.BranchAddress2 = branchMst.AddressData.Address2;
            this.BranchAddress3 = branchMst.AddressData.Address3;
            this.BranchCity = branchMst.AddressData.City;
            this.BranchState = branchMst.AddressData.State;
            this.BranchCountry = branchMst.AddressData.Country;
            this.BranchMobileNo = branchMst.AddressData.MobileNo;
            this.BranchAltMobileNo = branchMst.AddressData.AltMobileNo;
            this.BranchPIN = branchMst.AddressData.PIN;
            this.BranchOfficeNo = branchMst.AddressData.OfficeNo;
            this.BranchResidenceNo = branchMst.AddressData.ResidenceNo;
            this.BranchContactPerson = branchMst.AddressData.ContactPerson;
            this.BranchEmail = branchMst.AddressData.Email;
            this.BranchAltEmail = branchMst.AddressData.AltEmail;

            // Registration numbers come from RegistrationInfoData, separate from the address block
            // above.
            this.BranchPAN = branchMst.RegistrationInfoData.PAN;
            this.BranchTIN = branchMst.RegistrationInfoData.TIN;
            this.BranchGST = branchMst.RegistrationInfoData.GST;
            this.BranchCST = branchMst.RegistrationInfoData.CST;
            this.BranchLicenceNo = branchMst.RegistrationInfoData.LicenceNo;
            this.BranchCENo = branchMst.RegistrationInfoData.CENo;
            this.BranchCEDivision = branchMst.RegistrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies 36 values from the party master: the name, 14 main address fields, 14 delivery
        /// address fields into the PartySec* properties, and 7 registration fields, each raising
        /// its own notification.
        /// </summary>
        private void SetPartyAddressAndRegistrationInfo(PartyMstData partyMst)
        {
            this.PartyName = partyMst.BaseData.Name;
            this.PartyAddress1 = partyMst.AddressData.Address1;
            this.PartyAddress2 = partyMst.AddressData.Address2;
            this.PartyAddress3 = partyMst.AddressData.Address3;
            this.PartyCity = partyMst.AddressData.City;
            this.PartyState = partyMst.AddressData.State;
            this.PartyCountry = partyMst.AddressData.Country;
            this.PartyMobileNo = partyMst.AddressData.MobileNo;
            this.PartyAltMobileNo = partyMst.AddressData.AltMobileNo;
            this.PartyPIN = partyMst.AddressData.PIN;
            this.PartyOfficeNo = partyMst.AddressData.OfficeNo;
            this.PartyResidenceNo = partyMst.AddressData.ResidenceNo;
            this.PartyContactPerson = partyMst.AddressData.ContactPerson;
            this.PartyEmail = partyMst.AddressData.Email;
            this.PartyAltEmail = partyMst.AddressData.AltEmail;

            // DeliveryAddressData fills the PartySec* set; main and delivery addresses stay
            // independent, even when the master holds the same text in both.
            this.PartySecAddress1 = partyMst.DeliveryAddressData.Address1;
            this.PartySecAddress2 = partyMst.DeliveryAddressData.Address2;
            this.PartySecAddress3 = partyMst.DeliveryAddressData.Address3;
            this.PartySecCity = partyMst.DeliveryAddressData.City;
            this.PartySecState = partyMst.DeliveryAddressData.State;
            this.PartySecCountry = partyMst.DeliveryAddressData.Country;
            this.PartySecMobileNo = partyMst.DeliveryAddressData.MobileNo;
            this.PartySecAltMobileNo = partyMst.DeliveryAddressData.AltMobileNo;
            this.PartySecPIN = partyMst.DeliveryAddressData.PIN;
            this.PartySecOfficeNo = partyMst.DeliveryAddressData.OfficeNo;
            this.PartySecResidenceNo = partyMst.DeliveryAddressData.ResidenceNo;
            this.PartySecContactPerson = partyMst.DeliveryAddressData.ContactPerson;
            this.PartySecEmail = partyMst.DeliveryAddressData.Email;
            this.PartySecAltEmail = partyMst.DeliveryAddressData.AltEmail;

            // Registration values overwrite whatever the previous party left, including with empty
            // or null text from the new master.
            this.PartyPAN = partyMst.RegistrationInfoData.PAN;
            this.PartyTIN = partyMst.RegistrationInfoData.TIN;
            this.PartyGST = partyMst.RegistrationInfoData.GST;
            this.PartyCST = partyMst.RegistrationInfoData.CST;
            this.PartyLicenceNo = partyMst.RegistrationInfoData.LicenceNo;
            this.PartyCENo = partyMst.RegistrationInfoData.CENo;
            this.PartyCEDivision = partyMst.RegistrationInfoData.CEDivision;
        }
    }
}

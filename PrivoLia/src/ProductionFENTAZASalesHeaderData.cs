/*
 * Holds the header fields of one sales voucher for data binding and, on each change, pushes the
 * results into the owning view model's body lines, charges and deductions, payments and footer.
 * Every notifying setter stores its backing field and calls FirePropertyChanges, which raises
 * PropertyChanged and then runs a reaction chosen by property name. Reactions include reloading
 * branch or party details by Id, deriving the due date, exchange rate, tax, price-list rates and
 * discounts, or replacing a null reference with a new CommonMstData. Because reactions assign
 * other properties through their setters, one change can cascade and can re-enter the same
 * reaction. The two discount-structure methods match tiers from the session's discount list
 * against each body line's product, quantity and the header date.
 */
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each notifying setter runs its reaction synchronously through the single PropertyChanged
    /// event declared with the methods, so a setter returns only after its whole cascade has
    /// finished.
    /// </summary>
    public class ProductionFENTAZASalesHeaderData : INotifyPropertyChanged
    {
        #region Class Members
        ListHelper lh;
        /// <summary>
        /// Owning view model. The reactions read and rewrite its body lines (_bodyDataSource),
        /// charges and deductions, payments, footer and pick lists, so it must be supplied before
        /// any property that has a reaction is assigned.
        /// </summary>
        private ProductionFENTAZASalesViewModel _viewModel;
        /// <summary>
        /// Created in the constructor and used for lookups by Id: branch and party addresses,
        /// delivery address, registration and bank data, account preferences, account balance, and
        /// product preferences for product-wise sales accounts.
        /// </summary>
        MasterPropertiesHelper _mph;
        #endregion
        #region Custom Properties
        /// <summary>
        /// Every property with a backing field follows this pattern: store the value, then call
        /// FirePropertyChanges with the property's own name. There is no equality check, so
        /// assigning the same value again still raises PropertyChanged and reruns that property's
        /// reaction, for example reloading all branch details.
        /// </summary>
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanges("TransactedUser"); } }
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanges("MobileNo"); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanges("Email"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanges("DiscRate"); } }
        public decimal AddlDiscRate { get { return addlDiscRate; } set { addlDiscRate = value; FirePropertyChanges("AddlDiscRate"); } }
        public CommonMstData CostCentre { get { return costCentre; } set { costCentre = value; FirePropertyChanges("CostCentre"); } }
        /// <summary>
        /// Assigning a non-null structure runs both discount methods over the body lines. A null
        /// structure is only replaced by a new object.
        /// </summary>
        public CommonMstData DiscStructure { get { return discStructure; } set { discStructure = value; FirePropertyChanges("DiscStructure"); } }
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanges("Product"); } }
        public string SerialNo { get { return serialNo; } set { serialNo = value; FirePropertyChanges("SerialNo"); } }
        public string PendingOrderVNo { get { return pendingOrderVNo; } set { pendingOrderVNo = value; FirePropertyChanges("PendingOrderVNo"); } }
        public string PendingOrderDate { get { return pendingOrderDate; } set { pendingOrderDate = value; FirePropertyChanges("PendingOrderDate"); } }
        public string PendingVNo { get { return pendingVNo; } set { pendingVNo = value; FirePropertyChanges("PendingVNo"); } }
        public string PendingDate { get { return pendingDate; } set { pendingDate = value; FirePropertyChanges("PendingDate"); } }
        public string BranchAccountNo1 { get { return branchAccountNo1; } set { branchAccountNo1 = value; FirePropertyChanges("BranchAccountNo1"); } }
        public string BranchBankName1 { get { return branchBankName1; } set { branchBankName1 = value; FirePropertyChanges("BranchBankName1"); } }
        public string BranchDetails1 { get { return branchDetails1; } set { branchDetails1 = value; FirePropertyChanges("BranchDetails1"); } }
        public string BranchAccountNo2 { get { return branchAccountNo2; } set { branchAccountNo2 = value; FirePropertyChanges("BranchAccountNo2"); } }
        public string BranchBankName2 { get { return branchBankName2; } set { branchBankName2 = value; FirePropertyChanges("BranchBankName2"); } }
        public string BranchDetails2 { get { return branchDetails2; } set { branchDetails2 = value; FirePropertyChanges("BranchDetails2"); } }
        public string BranchAccountNo3 { get { return branchAccountNo3; } set { branchAccountNo3 = value; FirePropertyChanges("BranchAccountNo3"); } }
        public string BranchBankName3 { get { return branchBankName3; } set { branchBankName3 = value; FirePropertyChanges("BranchBankName3"); } }
        public string BranchDetails3 { get { return branchDetails3; } set { branchDetails3 = value; FirePropertyChanges("BranchDetails3"); } }
        public int DeliveriesMultiple { get { return deliveriesMultiple; } set { deliveriesMultiple = value; FirePropertyChanges("DeliveriesMultiple"); } }
        public int Import { get { return import; } set { import = value; FirePropertyChanges("Import"); } }
        public string MrVNo { get { return mrVNo; } set { mrVNo = value; FirePropertyChanges("MrVNo"); } }
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); } }
        public string PartyGroup { get { return partyGroup; } set { partyGroup = value; FirePropertyChanges("PartyGroup"); } }
        public decimal PartyCreditLimit { get { return partyCreditLimit; } set { partyCreditLimit = value; FirePropertyChanges("PartyCreditLimit"); } }
        public int PartyCreditDays { get { return partyCreditDays; } set { partyCreditDays = value; FirePropertyChanges("PartyCreditDays"); } }
        public int PartyLeadDays { get { return partyLeadDays; } set { partyLeadDays = value; FirePropertyChanges("PartyLeadDays"); } }
        public decimal PartyBalance { get { return partyBalance; } set { partyBalance = value; FirePropertyChanges("PartyBalance"); } }
        /// <summary>
        /// Its reaction turns zero into one and, for positive values, re-announces amounts on
        /// lines, charges and payments, then rebuilds the footer and summary.
        /// </summary>
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); } }
        /// <summary>
        /// Assigning Currency recomputes ExchangeRate and then loads CurrencySymbol and
        /// CurrencyCountry.
        /// </summary>
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanges("Currency"); } }
        public string CurrencySymbol { get { return currencySymbol; } set { currencySymbol = value; FirePropertyChanges("CurrencySymbol"); } }
        public string CurrencyCountry { get { return currencyCountry; } set { currencyCountry = value; FirePropertyChanges("CurrencyCountry"); } }
        public CommonMstData ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value; FirePropertyChanges("ExchangeRateType"); } }
        public CommonMstData Transporter { get { return transporter; } set { transporter = value; FirePropertyChanges("Transporter"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanges("Broker"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanges("Waybill"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanges("Vehicle"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanges("Driver"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanges("Description"); } }
        public string ContraAccountDescription { get { return contraAccountDescription; } set { contraAccountDescription = value; FirePropertyChanges("ContraAccountDescription"); } }
        public decimal ContraAccountBalance { get { return contraAccountBalance; } set { contraAccountBalance = value; FirePropertyChanges("ContraAccountBalance"); } }
        public decimal ContraAccountCreditLimit { get { return contraAccountCreditLimit; } set { contraAccountCreditLimit = value; FirePropertyChanges("ContraAccountCreditLimit"); } }
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); } }
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanges("VoucherNo"); } }
        /// <summary>
        /// Plain auto-property. Unlike its neighbours, it raises no PropertyChanged and has no
        /// reaction, so bound views are not told when it changes.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Changing Inclusive reruns SetTaxRates and SetInclFields on every body line, but only
        /// when the body list has rows.
        /// </summary>
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanges("Inclusive"); } }
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanges("LastVNo"); } }
        /// <summary>
        /// Assigning Date triggers price-list and tax recomputation on body lines, a new exchange
        /// rate, and a date update on charges and deductions. DueDate is not recomputed here; it is
        /// derived from Date only when Party is assigned.
        /// </summary>
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }
        public string InvRefBillDate { get { return invRefBillDate; } set { invRefBillDate = value; FirePropertyChanges("InvRefBillDate"); } }
        public string InvDate { get { return invDate; } set { invDate = value; FirePropertyChanges("InvDate"); } }
        /// <summary>
        /// These strings are computed on each read from the date field. They have no setter and
        /// raise no notification of their own. DateAsString gives the same yyyy-MM-dd text as
        /// DateAsyyyyMMdd.
        /// </summary>
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Set by the Party reaction to Date plus the party's DueDays, or to Date itself when
        /// DueDays is not positive.
        /// </summary>
        public DateTime DueDate { get { return dueDate; } set { dueDate = value; FirePropertyChanges("DueDate"); } }
        public string DueDateAsyyyyMMdd { get { return dueDate.ToString("yyyy-MM-dd"); } }
        public string DueDateAsddMMyyyy { get { return dueDate.ToString("dd-MM-yyyy"); } }
        public string DueDateAsMMddyyyy { get { return dueDate.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// Assigning Branch reloads every Branch address, registration and bank property by
        /// Branch.Id. Branch.Id also decides whether a Location can be kept.
        /// </summary>
        public CommonMstData Branch { get { return branch; } set { branch = value; FirePropertyChanges("Branch"); } }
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
        /// A Location with a positive Id is cleared again while Branch.Id is 0.
        /// </summary>
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanges("Location"); } }
        /// <summary>
        /// Assigning StorageBin refreshes the stock Balance of body lines for the current branch,
        /// location and bin. Changing Branch or Location alone does not refresh it.
        /// </summary>
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value; FirePropertyChanges("StorageBin"); } }
        public CommonMstData RejectedBin { get { return rejectedBin; } set { rejectedBin = value; FirePropertyChanges("RejectedBin"); } }
        public CommonMstData TransitBin { get { return transitBin; } set { transitBin = value; FirePropertyChanges("TransitBin"); } }
        public CommonMstData DamagedBin { get { return damagedBin; } set { damagedBin = value; FirePropertyChanges("DamagedBin"); } }
        public CommonMstData ReturnBin { get { return returnBin; } set { returnBin = value; FirePropertyChanges("ReturnBin"); } }
        public CommonMstData PartyGroupData { get { return partyGroupData; } set { partyGroupData = value; FirePropertyChanges("PartyGroupData"); } }
        public CommonMstData PartyAlias { get { return partyAlias; } set { partyAlias = value; FirePropertyChanges("PartyAlias"); } }
        /// <summary>
        /// Assigning Party fills the credit, balance, due date, address, delivery address and
        /// registration properties. Depending on login options, it also fills the price list,
        /// discount structure, executive, agent, transporter and currency.
        /// </summary>
        public CommonMstData Party { get { return party; } set { party = value; FirePropertyChanges("Party"); } }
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
        /// Assigning ContraAccount pushes a sales account to each body line and loads that
        /// account's credit limit into ContraAccountCreditLimit.
        /// </summary>
        public CommonMstData ContraAccount { get { return contraAccount; } set { contraAccount = value; FirePropertyChanges("ContraAccount"); } }
        public CommonMstData STAccount { get { return stAccount; } set { stAccount = value; FirePropertyChanges("STAccount"); } }
        public CommonMstData VATAccount { get { return vatAccount; } set { vatAccount = value; FirePropertyChanges("VATAccount"); } }
        public CommonMstData CSTAccount { get { return cstAccount; } set { cstAccount = value; FirePropertyChanges("CSTAccount"); } }
        public CommonMstData RoundoffAccount { get { return roundoffAccount; } set { roundoffAccount = value; FirePropertyChanges("RoundoffAccount"); } }
        /// <summary>
        /// Assigning TaxClass reruns tax setup on the body lines. It also copies the class onto
        /// every charge or deduction row before the summary is rebuilt.
        /// </summary>
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value; FirePropertyChanges("TaxClass"); } }
        public CommonMstData TaxType { get { return taxType; } set { taxType = value; FirePropertyChanges("TaxType"); } }
        /// <summary>
        /// Assigning PriceList reruns SetRateMRPAndDiscRateByChangeOfProductOrUnit on every body
        /// line. A null value is first replaced by a new CommonMstData.
        /// </summary>
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanges("PriceList"); } }
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanges("Agent"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value; FirePropertyChanges("VoucherType"); } }
        /// <summary>
        /// Assigning Executive copies it to every body line when its Id is positive, and clears the
        /// line executives otherwise.
        /// </summary>
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanges("Executive"); } }
        public CommonMstData Division { get { return division; } set { division = value; FirePropertyChanges("Division"); } }
        /// <summary>
        /// Gate for GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice: while this is false,
        /// that method does nothing.
        /// </summary>
        public bool AgainstInvNo { get { return againstInvNo; } set { againstInvNo = value; FirePropertyChanges("AgainstInvNo"); } }
        public string InvNo { get { return invNo; } set { invNo = value; FirePropertyChanges("InvNo"); } }
        public string CopyVNo { get { return copyVNo; } set { copyVNo = value; FirePropertyChanges("CopyVNo"); } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanges("RefBillNo"); } }
        public string InvRefBillNo { get { return invRefBillNo; } set { invRefBillNo = value; FirePropertyChanges("InvRefBillNo"); } }
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanges("RefBillDate"); } }
        /// <summary>
        /// Formatted on each read from the refBillDate field, with no separate change notification;
        /// LRDateAsString works the same way.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string LRNo { get { return lrNo; } set { lrNo = value; FirePropertyChanges("LRNo"); } }
        public DateTime LRDate { get { return lrDate; } set { lrDate = value; FirePropertyChanges("LRDate"); } }
        public string LRDateAsString { get { return lrDate.ToString("yyyy-MM-dd"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }
        #endregion
        #region Backing Fields
        /// <summary>
        /// Field initializers assign the backing fields directly. They set defaults without calling
        /// FirePropertyChanges, so no reaction runs during construction.
        /// </summary>
        private bool inclusive = false;
        private string lastVNo = string.Empty;
        /// <summary>
        /// Date, DueDate, RefBillDate and LRDate all start at the local time of construction,
        /// including the time of day.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private string invDate = string.Empty;
        private string invRefBillDate = string.Empty;
        private string invRefBillNo = string.Empty;
        /// <summary>
        /// Reference fields start as new CommonMstData objects. Reactions that read members such as
        /// Branch.Id, Location.Id or Currency.Id therefore find an object before the user has
        /// picked anything.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData partyGroupData = new CommonMstData();
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchAddress3 = string.Empty;
        private string branchCity = string.Empty;
        private string branchState = string.Empty;
        private string branchCountry = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchAltMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchAltEmail = string.Empty;
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;
        private string branchAccountNo1 = string.Empty;
        private string branchBankName1 = string.Empty;
        private string branchDetails1 = string.Empty;
        private string branchAccountNo2 = string.Empty;
        private string branchBankName2 = string.Empty;
        private string branchDetails2 = string.Empty;
        private string branchAccountNo3 = string.Empty;
        private string branchBankName3 = string.Empty;
        private string branchDetails3 = string.Empty;
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData rejectedBin = new CommonMstData();
        private CommonMstData partyAlias = new CommonMstData();
        private CommonMstData party = new CommonMstData();
        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyState = string.Empty;
        private string partyCountry = string.Empty;
        private string partyPIN = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyAltMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyAltEmail = string.Empty;
        private string partySecAddress1 = string.Empty;
        private string partySecAddress2 = string.Empty;
        private string partySecAddress3 = string.Empty;
        private string partySecCity = string.Empty;
        private string partySecState = string.Empty;
        private string partySecCountry = string.Empty;
        private string partySecPIN = string.Empty;
        private string partySecMobileNo = string.Empty;
        private string partySecAltMobileNo = string.Empty;
        private string partySecOfficeNo = string.Empty;
        private string partySecResidenceNo = string.Empty;
        private string partySecContactPerson = string.Empty;
        private string partySecEmail = string.Empty;
        private string partySecAltEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;
        private string partyGroup = string.Empty;
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData stAccount = new CommonMstData();
        private CommonMstData vatAccount = new CommonMstData();
        private CommonMstData cstAccount = new CommonMstData();
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData taxType = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private bool againstInvNo = false;
        private string invNo = string.Empty;
        private string copyVNo = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string description = string.Empty;
        private string contraAccountDescription = string.Empty;
        private decimal contraAccountBalance = decimal.Zero;
        private decimal contraAccountCreditLimit = decimal.Zero;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private decimal partyCreditLimit = decimal.Zero;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = decimal.Zero;
        private CommonMstData currency = new CommonMstData();
        private string currencySymbol = string.Empty;
        private string currencyCountry = string.Empty;
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at one, the same value the ExchangeRate reaction substitutes for zero.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData damagedBin = new CommonMstData();
        private CommonMstData returnBin = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private int manualVoucher = 0;
        private string mrVNo = string.Empty;
        private int import = 0;
        private int deliveriesMultiple = 0;
        private string pendingOrderVNo = string.Empty;
        private string pendingOrderDate = string.Empty;
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private string serialNo = string.Empty;
        private CommonMstData discStructure = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private decimal addlDiscRate = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private string email = string.Empty;
        private string mobileNo = string.Empty;
        private string transactedUser = string.Empty;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        #endregion
        #region Methods
        /// <summary>
        /// Initialized with an empty handler, so raising the event needs no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Central change hub called by every notifying setter. It raises PropertyChanged, then
        /// runs the reaction for that name; a name with no branch below is only announced. When a
        /// reaction finds its own property null, it assigns a new CommonMstData. That assignment
        /// re-enters this method for the same name, so the rest of the reaction runs on the
        /// replacement twice: once in the nested call and again when the outer call continues.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no reaction.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the reaction runs. A handler sees the new
                    // value, but not the values the reaction is about to derive from it.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        // Null is replaced with a new CommonMstData. That assignment re-enters for
                        // Branch, so the lookups below run in the nested call and again when this
                        // call continues.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        // Address, registration and bank data are fetched by Branch.Id and copied
                        // into the Branch* properties. Each copy raises its own PropertyChanged.
                        AccountAddressData branchAddressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData branchRegInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData branchBankAccountNoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);
                        SetBranchAddressData(branchAddressData);
                        SetBranchRegistrationInfoData(branchRegInfoData);
                        SetBranchBankInfoData(branchBankAccountNoData);
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                        // A location is kept only once a branch is chosen. With Branch.Id 0, any
                        // Location with a positive Id is cleared.
                        if (Branch.Id.Equals(0))
                        {
                            if (Location.Id > 0)
                            {
                                // Clearing to null re-enters this method, which replaces Location
                                // with a new CommonMstData.
                                Location = null;
                            }
                        }

                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PartyAlias")
                    {
                        if (PartyAlias == null)
                        {
                            PartyAlias = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                        // Preferences are read by Party.Id after any null replacement, so they
                        // match the party object now held.
                        AccountPreferencesData _accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                        if (party != null)
                        {
                            // Description, credit limit, due days, lead days, group name and
                            // balance are copied from the party and its preferences.
                            // GetPartyWiseCurrencies may then change Currency, which in turn
                            // recomputes ExchangeRate.
                            Description = party.Description;
                            PartyCreditLimit = _accountPreferencesdata.CreditLimit;
                            PartyCreditDays = _accountPreferencesdata.DueDays;
                            PartyLeadDays = _accountPreferencesdata.LeadDays;
                            PartyGroup = party.Group.Name;
                            PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                            GetPartyWiseCurrencies(_accountPreferencesdata);
                        }
                        // Example: with DueDays 30, DueDate becomes Date plus 30 days; with
                        // DueDays 0 or negative, it equals Date. The date backing field is used,
                        // so the time of day carries over.
                        if (_accountPreferencesdata.DueDays > 0)
                        {
                            DueDate = date.AddDays(_accountPreferencesdata.DueDays);
                        }
                        else
                        {
                            DueDate = date;
                        }
                        // Each party-wise option works the same way. The preferred Id is looked up
                        // in the matching view-model pick list and the first match is assigned;
                        // with no match, the property is set to null.
                        if (LoginUserOptions.EnablePartyWisePriceListInSales)
                        {
                            List<CommonMstData> dt = _viewModel.PriceListList.Where(x => x.Id.Equals(_accountPreferencesdata.PriceList.Id)).ToList();
                            if (dt != null && dt.Count > 0)
                            {
                                PriceList = dt[0];
                            }
                            else
                            {
                                // Null re-enters for PriceList, which replaces it with a new
                                // CommonMstData and then reprices every body line.
                                PriceList = null;
                            }
                        }
                        if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                        {
                            List<CommonMstData> dt = _viewModel.DiscStructureList.Where(x => x.Id.Equals(_accountPreferencesdata.DiscStructure.Id)).ToList();
                            if (dt != null && dt.Count > 0)
                            {
                                // Assigning a found structure runs both discount methods over the
                                // body lines through the DiscStructure reaction.
                                DiscStructure = dt[0];
                            }
                            else
                            {
                                // In the nested call, null is replaced by a new CommonMstData.
                                // That path skips the discount methods, so existing line discounts
                                // stay as they are.
                                DiscStructure = null;
                            }
                        }
                        if (LoginUserOptions.EnablePartyWiseExecutivesInSales)
                        {
                            List<CommonMstData> dt = _viewModel.ExecutiveList.Where(x => x.Id.Equals(_accountPreferencesdata.Executive.Id)).ToList();
                            if (dt != null && dt.Count > 0)
                            {
                                Executive = dt[0];
                            }
                            else
                            {
                                // In the nested call, null becomes a new CommonMstData. The
                                // Executive reaction then sets or clears Executive on each body
                                // line based on that object's Id.
                                Executive = null;
                            }
                        }
                        if (LoginUserOptions.EnablePartyWiseAgentsInSales)
                        {
                            List<CommonMstData> dt = _viewModel.AgentList.Where(x => x.Id.Equals(_accountPreferencesdata.Agent.Id)).ToList();
                            
                            if (dt != null && dt.Count > 0)
                            {
                                Agent = dt[0];
                            }
                            else
                            {
                                Agent = null;
                            }
                        }
                        if (LoginUserOptions.EnablePartyWiseTransportersInSales)
                        {
                            List<CommonMstData> dt = _viewModel.TransporterList.Where(x => x.Id.Equals(_accountPreferencesdata.Transporter.Id)).ToList();
                            if (dt != null && dt.Count > 0)
                            {
                                Transporter = dt[0];
                            }
                            else
                            {
                                Transporter = null;
                            }
                        }
                        // Addresses are loaded last, after the options above. They fill the Party*
                        // fields, the PartySec* fields from the delivery address, and the party's
                        // registration numbers.
                        AccountAddressData partyAddressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        AccountAddressData partyDelAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        AccountRegistrationInfoData partyRegInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);
                        SetPartyAddressData(partyAddressData);
                        SetPartyDeliveryAddressData(partyDelAddressData);
                        SetPartyRegistrationInfoData(partyRegInfoData);
                    }
                    else if (propertyName == "PartyGroupData")
                    {
                        if (PartyGroupData == null)
                        {
                            PartyGroupData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // A null ContraAccount is replaced by a new object. Re-entry handles the
                        // body lines for that object, and the description copy here runs after the
                        // nested call returns.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                            ContraAccountDescription = contraAccount.Description;
                        }
                        // Lines are touched only when the body has rows. _bodyDataSource is read
                        // here without a null check, so it must already exist.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if(ContraAccount != null)
                            {
                                ContraAccountDescription = contraAccount.Description;
                                // With product-wise sales accounts enabled, each line takes its
                                // sales account from its own product's preferences and the header
                                // ContraAccount is not copied. Otherwise every line receives the
                                // header ContraAccount object itself.
                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    // Select is lazy. The trailing ToList forces the lambda to run
                                    // for every line; without it no line would be updated. Every
                                    // list update in this class uses the same pattern.
                                    _viewModel._bodyDataSource.Select(x =>
                                    {
                                        // Product-wise sales accounts are looked up from each
                                        // line's own product.
                                        x.SetSalesAccountWhenProductChanged(_mph.GetMstPreferencesDataByGivenId(x.Product.Id));
                                        return x;
                                    }).ToList();
                                }
                                else
                                {
                                    _viewModel._bodyDataSource.Select(x =>
                                    {
                                        x.ContraAccount = contraAccount;
                                        return x;
                                    }).ToList();
                                }
                            }                            
                        }
                        
                        // Runs whether or not the body has rows: the credit limit comes from the
                        // preferences of the current ContraAccount.Id.
                        AccountPreferencesData _accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(ContraAccount.Id);
                        ContraAccountCreditLimit = _accountPreferencesdata.CreditLimit;
                    }
                    else if (propertyName == "STAccount")
                    {
                        if (STAccount == null)
                        {
                            STAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null)
                        {
                            TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DamagedBin")
                    {
                        if (DamagedBin == null)
                        {
                            DamagedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ReturnBin")
                    {
                        if (ReturnBin == null)
                        {
                            ReturnBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DiscStructure")
                    {
                        // A null structure is replaced without recomputing discounts. Any assigned
                        // structure, including one with Id 0, runs the general method and then the
                        // against-invoice method, so the second can overwrite lines the first has
                        // set.
                        if (DiscStructure == null)
                        {
                            DiscStructure = new CommonMstData();                            
                        }
                        else
                        {
                            GetDiscRateUsingDiscStructureProperties();
                            GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxType")
                    {
                        if (TaxType == null)
                        {
                            TaxType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // A bin is kept only when a location is chosen. With Location.Id 0, any
                        // StorageBin with a positive Id is cleared, which re-enters and replaces
                        // it with a new object.
                        if (Location.Id.Equals(0))
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                        // Balances are refreshed using the branch and location backing fields.
                        // SetBodyProductBalanceByChangeOfBranchOrLocation does nothing unless both
                        // Ids are positive.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);

                    }
                    else if (propertyName == "RejectedBin")
                    {
                        if (RejectedBin == null)
                        {
                            RejectedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // On each line, SetTaxRates runs before SetInclFields, the same order the
                        // Date and Inclusive reactions use.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                        // Each charge or deduction row gets the header TaxClass object. The
                        // summary is rebuilt only after all rows are updated.
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                x.TaxClass = TaxClass;
                                return x;
                            }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Lines are repriced only when a price list with Id above 0 is set. Tax is
                        // redone only when a tax class with Id above 0 is set.
                        if (PriceList != null && PriceList.Id > 0)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    return x;
                                }).ToList();
                            }
                        }
                        if (TaxClass != null && TaxClass.Id > 0)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetTaxRates();
                                    x.SetInclFields();
                                    return x;
                                }).ToList();
                            }
                        }
                        // ExchangeRate is recomputed from Currency.Id, ExchangeRateType.Id and the
                        // new Date. Its own reaction then re-announces line rates, charges and
                        // payments and refreshes the footer and summary, all before the charges
                        // receive the new Date below.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                // Each charge or deduction row takes the header Date, and the
                                // summary is rebuilt once afterwards.
                                x.Date = Date;
                                return x;
                            }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        if (PriceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    return x;
                                }).ToList();
                            }
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // The rate is recomputed before GetCurrencyProperties, so the ExchangeRate
                        // reaction has already refreshed amounts when the symbol and country
                        // change.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        GetCurrencyProperties();
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                        // Same lookup as in the Date and Currency reactions, now keyed by the new
                        // rate type.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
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
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                        // Executive is pushed to body lines only when it has a positive Id; any
                        // other value clears Executive on every line. _bodyDataSource is read here
                        // without a null check.
                        if (Executive.Id > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.Executive = Executive;
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.Executive = null;
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A zero rate is turned into one. That assignment re-enters, so the
                        // refresh below runs in the nested call and again in this call. Example:
                        // setting 0 leaves ExchangeRate at 1, with line, charge and payment
                        // amounts refreshed twice.
                        if (ExchangeRate == decimal.Zero)
                        {
                            ExchangeRate = decimal.One;
                        }
                        // Negative rates are kept but trigger no refresh.
                        if (ExchangeRate > decimal.Zero)
                        {
                            // Only lines with a product and a positive Qty re-announce Rate, so
                            // whatever reacts to Rate on those lines runs again under the new
                            // exchange rate.
                            _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Rate");
                                return y;
                            }).ToList();
                            // Every charge or deduction row first receives the new rate. Only then
                            // are Charges and Deductions re-announced on rows with positive
                            // amounts, so their reactions see the updated rate.
                            _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                x.ExchangeRate = ExchangeRate;
                                return x;
                            }).ToList();
                            _viewModel._chargesDeductionDataSource.Where(x => x.Charges > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Charges");
                                return y;
                            }).ToList();
                            _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Deductions");
                                return y;
                            }).ToList();
                            // Payment rows with a positive Amount re-announce Amount. The payment,
                            // body and charge lists are all read without null checks, so they must
                            // exist.
                            _viewModel._paymentsDataSource.Where(x => x.Amount > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Amount");
                                return y;
                            }).ToList();
                            // The footer and charge summary are rebuilt last, after every row has
                            // been refreshed.
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                }
            }
        }

        public decimal GetContraAccountBalance()
        {
            return decimal.Zero;
        }

        /// <summary>
        /// Applies the selected discount structure to the body lines. The structure's entries are
        /// taken from the session list by MstId, and the first entry's QtyBase decides the mode for
        /// all of them. For each line with a product and a positive Qty, it keeps entries for the
        /// line's product or its parent that take effect on or before the header Date. The first
        /// surviving entry sets the line's discount.
        /// </summary>
        public void GetDiscRateUsingDiscStructureProperties()
        {
            // Nothing happens when the option is off or the session list is null or empty; line
            // discounts then stay as they are.
            if (LoginUserOptions.EnableDiscStructureInSales)
            {
                if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                {
                    // A structure with Id 0 or less sends every body line to its own
                    // SetDiscRateInDiscStructure instead.
                    if (DiscStructure.Id > 0)
                    {
                        List<DiscStructureMstData> dt = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(DiscStructure.Id)).ToList();
                        if (dt != null && dt.Count > 0)
                        {
                            // QtyBase 0 means no quantity threshold: the newest effective entry
                            // for the item wins. Any other QtyBase uses the tiered branch below.
                            if (dt[0].QtyBase.Equals(0))
                            {
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    if (data.Product.Id>0 && data.Qty>0)
                                    {
                                        // Only the date part of EffectiveFrom and the header Date
                                        // is compared. Example: entries effective on day 1 and day
                                        // 20 with the header Date on day 15 leave only the day-1
                                        // entry. With the header Date on day 25, both remain and
                                        // the day-20 entry comes first.
                                        var filteredDatas = dt.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));
                                        if(filteredDatas!=null)
                                        {
                                            List<DiscStructureMstData> filteredDatas1 = filteredDatas.ToList();
                                            if (filteredDatas1 != null && filteredDatas1.Count>0)
                                            {
                                                // A positive DiscRate is copied as the line's rate.
                                                // Otherwise DiscPerQty is used: the line's DiscRate
                                                // is first zeroed, Disc becomes DiscPerQty times
                                                // Qty, and RateMinusDiscPerQty becomes Rate minus
                                                // DiscPerQty. Example: DiscPerQty 2, Qty 12 and Rate
                                                // 50 give Disc 24 and RateMinusDiscPerQty 48.
                                                if (filteredDatas1[0].DiscRate>0)
                                                    data.DiscRate = filteredDatas1[0].DiscRate;
                                                else
                                                {
                                                    if(data.DiscRate>0)
                                                    {
                                                        data.DiscRate = 0;
                                                    }
                                                    data.Disc = filteredDatas1[0].DiscPerQty * data.Qty;
                                                    data.RateMinusDiscPerQty = data.Rate - filteredDatas1[0].DiscPerQty;
                                                }                                                
                                            }
                                            else
                                            {
                                                // When no entry exists for this product or its
                                                // parent on the header Date, the line falls back to
                                                // its own SetDiscRateInDiscStructure.
                                                data.SetDiscRateInDiscStructure();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    if (data.Product.Id > 0 && data.Qty > 0)
                                    {
                                        // The second OrderByDescending becomes the primary sort,
                                        // so entries are ordered by Qty descending. Because LINQ
                                        // ordering is stable, ties keep the
                                        // EffectiveFrom-descending order. After keeping only tiers
                                        // whose Qty does not exceed the line's Qty, the first
                                        // entry is the highest tier reached. Example: tiers 1, 10
                                        // and 25 with line Qty 12 leave 10 and 1, so tier 10
                                        // applies.
                                        var filteredDatas = dt.OrderByDescending(rd => rd.EffectiveFrom).OrderByDescending(rd => rd.Qty).Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(rd => rd.Qty <= data.Qty).Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));
                                        if (filteredDatas != null)
                                        {
                                            List<DiscStructureMstData> filteredDatas1 = filteredDatas.ToList();
                                            if (filteredDatas1 != null && filteredDatas1.Count > 0)
                                            {
                                                if (filteredDatas1[0].DiscRate>0)
                                                    data.DiscRate = filteredDatas1[0].DiscRate;
                                                else
                                                {
                                                    if (data.DiscRate > 0)
                                                    {
                                                        data.DiscRate = 0;
                                                    }
                                                    // Same per-quantity arithmetic as in the QtyBase 0
                                                    // branch, applied with the chosen tier.
                                                    data.Disc = filteredDatas1[0].DiscPerQty * data.Qty;
                                                    data.RateMinusDiscPerQty = data.Rate - filteredDatas1[0].DiscPerQty;
                                                }                                                
                                            }
                                            else
                                            {
                                                data.SetDiscRateInDiscStructure();
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        _viewModel._bodyDataSource.Select(x =>
                        {
                            x.SetDiscRateInDiscStructure();
                            return x;
                        }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Second pass for vouchers raised against an invoice, run right after
        /// GetDiscRateUsingDiscStructureProperties. It acts only when AgainstInvNo is true, the
        /// option is on, the session list has entries, the structure Id is positive and the first
        /// entry has QtyBase 1. Otherwise lines are left untouched.
        /// </summary>
        public void GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice()
        {
            if (AgainstInvNo)
            {
                if (LoginUserOptions.EnableDiscStructureInSales)
                {
                    if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                    {
                        if (DiscStructure.Id > 0)
                        {
                            List<DiscStructureMstData> dt = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(DiscStructure.Id)).ToList();
                            if (dt != null && dt.Count > 0)
                            {
                                if (dt[0].QtyBase.Equals(1))
                                {
                                    foreach (var data in _viewModel._bodyDataSource)
                                    {
                                        // Only lines with a product, a positive Qty and a positive
                                        // InvQty are considered.
                                        if (data.Product.Id > 0 && data.Qty > 0 && data.InvQty>0)
                                        {
                                            // Here a tier must have a Qty strictly greater than
                                            // the line's Qty, and tiers are ordered only by
                                            // EffectiveFrom descending. Example: with tiers 10 and
                                            // 25 and line Qty 12, the first pass picked tier 10;
                                            // this pass keeps only tier 25 and overwrites the
                                            // line's discount with it. If no tier qualifies, the
                                            // line keeps what the first pass set; there is no
                                            // fallback call.
                                            var filteredDatas = dt.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(rd => rd.Qty > data.Qty).Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));
                                            if (filteredDatas != null)
                                            {
                                                List<DiscStructureMstData> filteredDatas1 = filteredDatas.ToList();
                                                if (filteredDatas1 != null && filteredDatas1.Count > 0)
                                                {
                                                    if (filteredDatas1[0].DiscRate > 0)
                                                        data.DiscRate = filteredDatas1[0].DiscRate;
                                                    else
                                                    {
                                                        if (data.DiscRate > 0)
                                                        {
                                                            data.DiscRate = 0;
                                                        }
                                                        data.Disc = filteredDatas1[0].DiscPerQty * data.Qty;
                                                        data.RateMinusDiscPerQty = data.Rate - filteredDatas1[0].DiscPerQty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills CurrencyCountry and CurrencySymbol from a row looked up by Currency.Id. It does
        /// nothing when the Id is 0 or less, and a null row leaves the previous symbol and country
        /// in place.
        /// </summary>
        public void GetCurrencyProperties()
        {
            if (Currency.Id > 0)
            {
                ListHelper lh = new ListHelper();
                // Column values are read by name and converted with ToString, so a DBNull value
                // becomes an empty string.
                DataRow cProperties = lh.GetCurrencyProperties(Currency.Id);
                if (cProperties != null)
                {
                    CurrencyCountry = cProperties["CurrencyCountry"].ToString();
                    CurrencySymbol = cProperties["CurrencySymbol"].ToString();
                }
            }
        }

        /// <summary>
        /// PartyName comes from the Party object itself; the other fields come from the fetched
        /// address. Email and MobileNo are then copied from the party fields just set, so they
        /// mirror the primary address.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            PartyName = Party.Name;
            PartyAddress1 = addressData.Address1;
            PartyAddress2 = addressData.Address2;
            PartyAddress3 = addressData.Address3;
            PartyCity = addressData.City;
            PartyState = addressData.State;
            PartyCountry = addressData.Country;
            PartyMobileNo = addressData.MobileNo;
            PartyAltMobileNo = addressData.AltMobileNo;
            PartyPIN = addressData.PIN;
            PartyOfficeNo = addressData.OfficeNo;
            PartyResidenceNo = addressData.ResidenceNo;
            PartyContactPerson = addressData.ContactPerson;
            PartyEmail = addressData.Email;
            PartyAltEmail = addressData.AltEmail;
            Email = partyEmail;
            MobileNo = partyMobileNo;
        }

        /// <summary>
        /// Fills the PartySec* set from the delivery address, field for field in the same way
        /// SetPartyAddressData fills the primary set.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            PartySecAddress1 = addressData.Address1;
            PartySecAddress2 = addressData.Address2;
            PartySecAddress3 = addressData.Address3;
            PartySecCity = addressData.City;
            PartySecState = addressData.State;
            PartySecCountry = addressData.Country;
            PartySecMobileNo = addressData.MobileNo;
            PartySecAltMobileNo = addressData.AltMobileNo;
            PartySecPIN = addressData.PIN;
            PartySecOfficeNo = addressData.OfficeNo;
            PartySecResidenceNo = addressData.ResidenceNo;
            PartySecContactPerson = addressData.ContactPerson;
            PartySecEmail = addressData.Email;
            PartySecAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the seven registration values onto the party fields; each assignment raises its
        /// own PropertyChanged.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            PartyPAN = registrationInfoData.PAN;
            PartyTIN = registrationInfoData.TIN;
            PartyGST = registrationInfoData.GST;
            PartyCST = registrationInfoData.CST;
            PartyLicenceNo = registrationInfoData.LicenceNo;
            PartyCENo = registrationInfoData.CENo;
            PartyCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Same copy as SetPartyAddressData, but into the Branch* fields and without touching Email
        /// or MobileNo.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchAddress3 = addressData.Address3;
            BranchCity = addressData.City;
            BranchState = addressData.State;
            BranchCountry = addressData.Country;
            BranchMobileNo = addressData.MobileNo;
            BranchAltMobileNo = addressData.AltMobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
            BranchAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the seven registration values onto the branch fields.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            BranchPAN = registrationInfoData.PAN;
            BranchTIN = registrationInfoData.TIN;
            BranchGST = registrationInfoData.GST;
            BranchCST = registrationInfoData.CST;
            BranchLicenceNo = registrationInfoData.LicenceNo;
            BranchCENo = registrationInfoData.CENo;
            BranchCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies three bank slots, each with an account number, bank name and branch details.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            BranchAccountNo1 = bankInfoData.AccountNo1;
            BranchAccountNo2 = bankInfoData.AccountNo2;
            BranchAccountNo3 = bankInfoData.AccountNo3;
            BranchBankName1 = bankInfoData.BankName1;
            BranchBankName2 = bankInfoData.BankName2;
            BranchBankName3 = bankInfoData.BankName3;
            BranchDetails1 = bankInfoData.BranchDetails1;
            BranchDetails2 = bankInfoData.BranchDetails2;
            BranchDetails3 = bankInfoData.BranchDetails3;
        }

        /// <summary>
        /// Updates Balance on each body line that has a product, using the given branch and
        /// location and the current StorageBin.Id. Nothing changes when the body list is null or
        /// either Id is not positive.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    _viewModel._bodyDataSource.Where(y=>y.Product.Id>0).Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId,StorageBin.Id,x.Product);
                        return x;
                    }).ToList();
                }
            }
        }

        private void SetPartyWiseBillDiscounts(PartyMstData partyData)
        {
            if (partyData != null && partyData.BaseData.Id > 0)
            {
                if (partyData.PartyBillDiscountsData.Count > 0)
                {
                    IEnumerable<PartyDiscountsData> filteredDatas = partyData.PartyBillDiscountsData.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= date).Where(vd => vd.MstId.Equals(partyData.BaseData.Id));
                    if (filteredDatas != null)
                    {
                        List<PartyDiscountsData> filteredDatas1 = filteredDatas.ToList();
                        if (filteredDatas1 != null && filteredDatas1.Count > 0)
                        {
                            _viewModel._footerData.BillDiscRate = filteredDatas1[0].BillDiscRate;
                        }
                        else
                        {
                            _viewModel._footerData.BillDiscRate = decimal.Zero;
                        }
                    }
                }
                else
                {
                    _viewModel._footerData.BillDiscRate = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Assigns the party's preferred currency to the view model's _headerData. This happens
        /// only when party-wise currencies are enabled, that object's Party has a positive Id, and
        /// the preference has a currency with a positive Id; otherwise Currency is left unchanged.
        /// The assignment goes through that object's Currency setter, so its exchange rate, symbol
        /// and country follow.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            if (LoginUserOptions.EnablePartyWiseCurrencies)
            {
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the owning view model and creates the two helpers. Any assignment that triggers a
        /// reaction must come after this has run, since the reactions use _viewModel and the
        /// helpers.
        /// </summary>
        public ProductionFENTAZASalesHeaderData(ProductionFENTAZASalesViewModel viewModel)
        {
            lh = new ListHelper();
            this._viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        #endregion
    }
}

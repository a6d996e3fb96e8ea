/*
 * Holds one conference hall check-in as a bindable record and keeps its money fields consistent.
 * Every notifying setter stores its value and calls FirePropertyChanged. That method raises
 * PropertyChanged and then, in a switch on the property name, assigns dependent properties, whose
 * setters fire again. One edit therefore ripples through per-day rent, discounts, service tax,
 * luxury tax, totals and balance, and per-day figures times Days give stay totals. Room type,
 * price list and check-in date pick the rate from master rate data. The owning view model supplies
 * tax-rate lookups, the header's inclusive flag and the day count for date and time edits.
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
    /// ConHallCheckInData Class for encapsulating ConHallCheckIn Data
    /// </summary>
    public class ConHallCheckInData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. When it is null the tax lookups are skipped, assessable values come
        /// out as zero, and totals use the exclusive formula. The check-in and check-out date and
        /// time cases still dereference it, so those setters need it set.
        /// </summary>
        private ConHallCheckInViewModel _viewModel;
        /// <summary>
        /// Used only by the constructor, to read the server's date and time, which replace the
        /// local-clock defaults of the date and time fields.
        /// </summary>
        private ListHelper lh;

        #region Property

        /// <summary>
        /// Starts at the local clock, but the constructor overwrites it with the server date; the
        /// same holds for the reservation, check-in and check-out dates and times below.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Getter & Setter for Date
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            // Like every notifying setter here, this fires even when the new value equals the old
            // one, so each assignment reruns the matching case in FirePropertyChanged.
            set { date = value; FirePropertyChanged("Date"); }
        }

        /// <summary>
        /// Getter & Setter for DateAsString with format yyyy-MM-dd
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Getter & Setter for DateAsddMMyyyy with format dd-MM-yyyy
        /// </summary>
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }

        /// <summary>
        /// Reference fields start as empty objects, and FirePropertyChanged swaps a null assignment
        /// for a new empty object, so code reading Id, such as the rate lookup on PriceList and
        /// RoomType, does not meet null.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        /// <summary>
        /// Getter & Setter for PartyMstData
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Getter & Setter for CommonMstData
        /// </summary>
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        /// <summary>
        /// Together with RoomType and CheckInDate this selects the per-day rent; setting it reruns
        /// the rate lookup.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        /// <summary>
        /// Getter & Setter for PriceList
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }

        private CommonMstData agent = new CommonMstData();
        /// <summary>
        /// Getter & Setter for Agent
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        private string lastName = string.Empty;
        /// <summary>
        /// Getter & Setter for LastName
        /// </summary>
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; FirePropertyChanged("LastName"); }
        }

        private string name = string.Empty;
        /// <summary>
        /// Getter & Setter for Name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        private int age;
        /// <summary>
        /// Getter & Setter for Age
        /// </summary>
        public int Age
        {
            get { return age; }
            set { age = value; FirePropertyChanged("Age"); }
        }

        private CommonMstData gender = new CommonMstData();
        /// <summary>
        /// Getter & Setter for Gender
        /// </summary>
        public CommonMstData Gender
        {
            get { return gender; }
            set { gender = value; FirePropertyChanged("Gender"); }
        }

        private PartyMstData company = new PartyMstData();
        /// <summary>
        /// Getter & Setter for PartyMstData
        /// </summary>
        public PartyMstData Company
        {
            get { return company; }
            set { company = value; FirePropertyChanged("Company"); }
        }

        private string address1 = string.Empty;
        /// <summary>
        /// Getter & Setter for Address1
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        private string address2 = string.Empty;
        /// <summary>
        /// Getter & Setter for Address2
        /// </summary>
        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }

        private string city = string.Empty;
        /// <summary>
        /// Getter & Setter for City
        /// </summary>
        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }

        private string pin = string.Empty;
        /// <summary>
        /// Getter & Setter for Pin
        /// </summary>
        public string Pin
        {
            get { return pin; }
            set { pin = value; FirePropertyChanged("Pin"); }
        }

        private string phone = string.Empty;
        /// <summary>
        /// Getter & Setter for Phone
        /// </summary>
        public string Phone
        {
            get { return phone; }
            set { phone = value; FirePropertyChanged("Phone"); }
        }

        private string mobile = string.Empty;
        /// <summary>
        /// Getter & Setter for Mobile
        /// </summary>
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }

        private string stayingFor = string.Empty;
        /// <summary>
        /// Getter & Setter for StayingFor
        /// </summary>
        public string StayingFor
        {
            get { return stayingFor; }
            set { stayingFor = value; FirePropertyChanged("StayingFor"); }
        }

        private DateTime reservationDate = DateTime.Now;
        /// <summary>
        /// Getter & Setter for ReservationDate
        /// </summary>
        public DateTime ReservationDate
        {
            get { return reservationDate; }
            set { reservationDate = value; FirePropertyChanged("ReservationDate"); }
        }

        private string reservationTime = $"{DateTime.Now:HH:mm}";
        /// <summary>
        /// Getter & Setter for Reservation Time
        /// </summary>
        public string ReservationTime
        {
            get { return reservationTime; }
            set { reservationTime = value; FirePropertyChanged("ReservationTime"); }
        }

        private DateTime checkInDate = DateTime.Now;
        /// <summary>
        /// Getter & Setter for CheckInDate
        /// </summary>
        public DateTime CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; FirePropertyChanged("CheckInDate"); }
        }

        /// <summary>
        /// Getter & Setter for CheckInDateAsString with format yyyy-MM-dd
        /// </summary>
        public string CheckInDateAsString { get { return checkInDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Getter & Setter for CheckInDateddMMyyyy with format dd-MM-yyyy
        /// </summary>
        public string CheckInDateddMMyyyy { get { return checkInDate.ToString("dd-MM-yyyy"); } }

        /// <summary>
        /// Plain text kept apart from CheckOutDate; nothing in this class fills it from the date,
        /// unlike the read-only formatted properties.
        /// </summary>
        private string checkOutDateAsString = string.Empty;
        /// <summary>
        /// Getter & Setter for CheckOutDateAsString
        /// </summary>
        public string CheckOutDateAsString
        {
            get { return checkOutDateAsString; }
            set { checkOutDateAsString = value; FirePropertyChanged("CheckOutDateAsString"); }
        }

        /// <summary>
        /// Held as HH:mm text; together with CheckOutTime and both dates it goes to the view
        /// model's day count whenever one of them changes.
        /// </summary>
        private string checkInTime = $"{DateTime.Now:HH:mm}";
        /// <summary>
        /// Getter & Setter for Check In Time
        /// </summary>
        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; FirePropertyChanged("CheckInTime"); }
        }

        private CommonMstData room = new CommonMstData();
        /// <summary>
        /// Getter & Setter for CommonMstData
        /// </summary>
        public CommonMstData Room
        {
            get { return room; }
            set { room = value; FirePropertyChanged("Room"); }
        }

        /// <summary>
        /// Its Id keys the master rate lookup; setting it reruns
        /// SetRateForGivenRoomTypeAndPriceList.
        /// </summary>
        private CommonMstData roomType = new CommonMstData();
        /// <summary>
        /// Getter & Setter for CommonMstData
        /// </summary>
        public CommonMstData RoomType
        {
            get { return roomType; }
            set { roomType = value; FirePropertyChanged("RoomType"); }
        }

        /// <summary>
        /// Stay total of rent, rederived as RoomRentPerDay times Days whenever either changes;
        /// assigning it directly starts no further recalculation.
        /// </summary>
        private decimal roomRent = decimal.Zero;
        /// <summary>
        /// Getter & Setter for RoomRent
        /// </summary>
        public decimal RoomRent
        {
            get { return roomRent; }
            set { roomRent = value; FirePropertyChanged("RoomRent"); }
        }

        /// <summary>
        /// Percentage of RoomRentPerDay, kept in step with DiscPerDay in both directions under the
        /// hitDisc guard.
        /// </summary>
        private decimal discRate = decimal.Zero;
        /// <summary>
        /// Getter & Setter for DiscRate
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        /// <summary>
        /// Stay total of the first discount, DiscPerDay times Days.
        /// </summary>
        private decimal disc = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Disc
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        /// <summary>
        /// Stay total, TotalAmountPerDay times Days; each change recomputes Balance.
        /// </summary>
        private decimal totalAmount = decimal.Zero;
        /// <summary>
        /// Getter & Setter for TotalAmount
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }

        private decimal servicesAmount = decimal.Zero;
        /// <summary>
        /// Getter & Setter for ServicesAmount
        /// </summary>
        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set { servicesAmount = value; FirePropertyChanged("ServicesAmount"); }
        }

        private PartyMstData cashAccount = new PartyMstData();
        /// <summary>
        /// Getter & Setter for CashAccount
        /// </summary>
        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount"); }
        }

        private PartyMstData cardAccount = new PartyMstData();
        /// <summary>
        /// Getter & Setter for CardAccount
        /// </summary>
        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value; FirePropertyChanged("CardAccount"); }
        }

        /// <summary>
        /// Rewritten as the sum of Cash, Card and Advance whenever one of those changes; each
        /// change recomputes Balance.
        /// </summary>
        private decimal advancePaid = decimal.Zero;
        /// <summary>
        /// Getter & Setter for AdvancePaid
        /// </summary>
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set { advancePaid = value; FirePropertyChanged("AdvancePaid"); }
        }

        /// <summary>
        /// Amount still owed, derived as TotalAmount minus AdvancePaid and floored at zero, so
        /// overpayment does not show as a negative balance.
        /// </summary>
        private decimal balance = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Balance
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        private string remarks = string.Empty;
        /// <summary>
        /// Getter & Setter for Remarks
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        private string email = string.Empty;
        /// <summary>
        /// Getter & Setter for Email
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        /// <summary>
        /// Multiplier turning every per-day figure into a stay total; starts at 1 so totals equal
        /// the per-day values until changed. The date and time cases set the header's Days on the
        /// view model, not this one.
        /// </summary>
        private int days = 1;
        /// <summary>
        /// Getter & Setter for Days
        /// </summary>
        public int Days
        {
            get { return days; }
            set { days = value; FirePropertyChanged("Days"); }
        }

        private int select = 0;
        /// <summary>
        /// Getter & Setter for Select Index
        /// </summary>
        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        private string resvNo = string.Empty;
        /// <summary>
        /// Getter & Setter for ResvNo
        /// </summary>
        public string ResvNo
        {
            get { return resvNo; }
            set { resvNo = value; FirePropertyChanged("ResvNo"); }
        }

        private string status = string.Empty;
        /// <summary>
        /// Getter & Setter for Status
        /// </summary>
        public string Status
        {
            get { return status; }
            // Unlike most setters, this one and RNo1's raise no change notification, so bound
            // views are not told and no cascade runs.
            set { status = value; }
        }

        private string lastVNo = string.Empty;
        /// <summary>
        /// Getter & Setter for LastVNo
        /// </summary>
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        private int RNo = 0;
        /// <summary>
        /// Getter & Setter for RNo
        /// </summary>
        public int RNo1
        {
            get { return RNo; }
            set { RNo = value; }
        }

        /// <summary>
        /// Getter & Setter for VoucherSeries
        /// </summary>
        public string VoucherSeries { get; set; }

        /// <summary>
        /// Getter & Setter for VoucherNo
        /// </summary>
        public int VoucherNo { get; set; }

        /// <summary>
        /// Getter & Setter for VoucherSeriesNo
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Cash, Card and Advance are the three payment parts; changing any one rewrites
        /// AdvancePaid as their sum, e.g. 500 cash, 1000 card and 0 advance give 1500.
        /// </summary>
        private decimal cash = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Cash
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanged("Cash"); }
        }

        private decimal card = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Card
        /// </summary>
        public decimal Card
        {
            get { return card; }
            set { card = value; FirePropertyChanged("Card"); }
        }

        /// <summary>
        /// Nothing in this class computes Refund.
        /// </summary>
        private decimal refund = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Refund
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanged("Refund"); }
        }

        private PartyMstData customerAccount = new PartyMstData();
        /// <summary>
        /// Getter & Setter for CustomerAccount
        /// </summary>
        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set { customerAccount = value; FirePropertyChanged("CustomerAccount"); }
        }

        private string groupName = string.Empty;
        /// <summary>
        /// Getter & Setter for Group Nmae
        /// </summary>
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; FirePropertyChanged("GroupName"); }
        }

        #region Directly From ViewModel

        /// <summary>
        /// Changing it asks the view model for the luxury and service tax rates again, when a view
        /// model is present.
        /// </summary>
        private PartyMstData incomeAccount = new PartyMstData();
        /// <summary>
        /// Getter & Setter for IncomeAccount
        /// </summary>
        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        /// <summary>
        /// Per-day amount of the first discount; entering it back-computes DiscRate, e.g. 200 on a
        /// 2000 rent gives 10 percent.
        /// </summary>
        private decimal discPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for DiscPerDay
        /// </summary>
        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set { discPerDay = value; FirePropertyChanged("DiscPerDay"); }
        }

        /// <summary>
        /// Root of the money chain: each change recomputes both discounts, net rent, the tax bases,
        /// the tax-rate lookups and RoomRent. It is set from Qty times Rate or from the master rate
        /// lookup.
        /// </summary>
        private decimal roomRentPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for RoomRentPerDay
        /// </summary>
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set
            {
                roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }

        /// <summary>
        /// Service tax percentage; a change recomputes AssVal, since the inclusive base depends on
        /// it, and from there STPerDay, ST and the totals.
        /// </summary>
        private decimal stRate = decimal.Zero;
        /// <summary>
        /// Getter & Setter for STRate
        /// </summary>
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        private decimal st = decimal.Zero;
        /// <summary>
        /// Getter & Setter for ST
        /// </summary>
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        /// <summary>
        /// No case reacts to VATRate or VATPerDay; vatPerDay enters the totals only when another
        /// change recomputes TotalAmountPerDay, and VAT is rederived only when Days changes.
        /// </summary>
        private decimal vatRate = decimal.Zero;
        /// <summary>
        /// Getter & Setter for VATRate
        /// </summary>
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }

        private decimal vat = decimal.Zero;
        /// <summary>
        /// Getter & Setter for VAT
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        /// <summary>
        /// Getter & Setter for VATAccountId
        /// </summary>
        public long VATAccountId = 0;

        /// <summary>
        /// Getter & Setter for STAccountId
        /// </summary>
        public long STAccountId = 0;

        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Getter & Setter for TaxClass
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        /// <summary>
        /// Bindable flag whose change recomputes AssVal and luxury tax; the formulas themselves
        /// read the view model header's Inclusive, not this field.
        /// </summary>
        private bool inclusive = false;
        /// <summary>
        /// Getter & Setter for Inclusive
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }

        /// <summary>
        /// Charges and Deductions take no part in any calculation in this class.
        /// </summary>
        private decimal charges = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Charges
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanged("Charges"); }
        }

        private decimal deductions = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Deductions
        /// </summary>
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanged("Deductions"); }
        }

        /// <summary>
        /// Stay total of luxury tax, LuxuryTaxPerDay times Days.
        /// </summary>
        private decimal luxuryTax = decimal.Zero;
        /// <summary>
        /// Getter & Setter for LuxuryTax
        /// </summary>
        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set { luxuryTax = value; FirePropertyChanged("LuxuryTax"); }
        }

        /// <summary>
        /// Luxury tax percentage, applied to the gross per-day rent before any discount, with the
        /// per-day result rounded to two decimals.
        /// </summary>
        private decimal luxuryTaxRate = decimal.Zero;
        /// <summary>
        /// Getter & Setter for LuxuryTaxRate
        /// </summary>
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate"); }
        }

        /// <summary>
        /// Getter & Setter for LuxuryTaxAccountId
        /// </summary>
        public long luxuryTaxAccountId = 0;

        /// <summary>
        /// The final discount comes off the per-day total after taxes and lowers no tax base; its
        /// rate and per-day amount are kept in step under the hitFinalDisc guard.
        /// </summary>
        private decimal finalDiscRate = decimal.Zero;
        /// <summary>
        /// Getter & Setter for FinalDiscRate
        /// </summary>
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set { finalDiscRate = value; FirePropertyChanged("FinalDiscRate"); }
        }

        private decimal finalDisc = decimal.Zero;
        /// <summary>
        /// Getter & Setter for FinalDisc
        /// </summary>
        public decimal FinalDisc
        {
            get { return finalDisc; }
            set { finalDisc = value; FirePropertyChanged("FinalDisc"); }
        }

        private decimal vatPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for VATPerDay
        /// </summary>
        public decimal VATPerDay
        {
            get { return vatPerDay; }
            set { vatPerDay = value; FirePropertyChanged("VATPerDay"); }
        }

        /// <summary>
        /// Service tax per day, AssVal times STRate over 100 and not rounded; ST is this times
        /// Days.
        /// </summary>
        private decimal stPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for STPerDay
        /// </summary>
        public decimal STPerDay
        {
            get { return stPerDay; }
            set { stPerDay = value; FirePropertyChanged("STPerDay"); }
        }

        /// <summary>
        /// Per-day total from GetTotalAmountPerDay; each change rederives TotalAmount and
        /// AmountBeforeTaxesPerDay.
        /// </summary>
        private decimal totalAmountPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for TotalAmountPerDay
        /// </summary>
        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set
            {
                totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }

        private decimal luxuryTaxPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for LuxuryTaxPerDay
        /// </summary>
        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); }
        }

        private decimal finalDiscPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for FinalDiscPerDay
        /// </summary>
        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set { finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay"); }
        }

        /// <summary>
        /// The per-day total less the three per-day taxes, times Days.
        /// </summary>
        private decimal amountBeforeTaxes = decimal.Zero;
        /// <summary>
        /// Getter & Setter for AmountBeforeTaxes
        /// </summary>
        public decimal AmountBeforeTaxes
        {
            get { return amountBeforeTaxes; }
            set { amountBeforeTaxes = value; FirePropertyChanged("AmountBeforeTaxes"); }
        }

        private decimal amountBeforeTaxesPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for AmountBeforeTaxesPerDay
        /// </summary>
        public decimal AmountBeforeTaxesPerDay
        {
            get { return amountBeforeTaxesPerDay; }
            set { amountBeforeTaxesPerDay = value; FirePropertyChanged("AmountBeforeTaxesPerDay"); }
        }

        /// <summary>
        /// Per-day rent after the first discount but before taxes and the final discount; each
        /// change recomputes AssVal.
        /// </summary>
        private decimal roomRentPerDayMinusDiscPerDay = decimal.Zero;
        /// <summary>
        /// Getter & Setter for RoomRentPerDayMinusDiscPerDay
        /// </summary>
        public decimal RoomRentPerDayMinusDiscPerDay
        {
            get { return roomRentPerDayMinusDiscPerDay; }
            set
            {
                roomRentPerDayMinusDiscPerDay = value;
                FirePropertyChanged("RoomRentPerDayMinusDiscPerDay");
            }
        }

        /// <summary>
        /// Luxury tax base; its case ignores the stored value and recomputes the base through
        /// GetAssessableValueForLT, so assigning it mainly triggers a new LuxuryTaxPerDay.
        /// </summary>
        private decimal assValForLuxTax = decimal.Zero;
        /// <summary>
        /// Getter & Setter for AssValForLuxTax
        /// </summary>
        public decimal AssValForLuxTax
        {
            get { return assValForLuxTax; }
            set { assValForLuxTax = value; FirePropertyChanged("AssValForLuxTax"); }
        }

        private decimal advance = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Advance
        /// </summary>
        public decimal Advance
        {
            get { return advance; }
            set { advance = value; FirePropertyChanged("Advance"); }
        }

        private CommonMstData currency = new CommonMstData();
        /// <summary>
        /// Getter & Setter for CommonMstData
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        private string cardNo = string.Empty;
        /// <summary>
        /// Getter & Setter for CardNo
        /// </summary>
        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; FirePropertyChanged("CardNo"); }
        }

        private string checkOutTime = $"{DateTime.Now:HH:mm}";
        /// <summary>
        /// Getter & Setter for CheckOutTime
        /// </summary>
        public string CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); }
        }

        /// <summary>
        /// Defaults to the next day so a new record spans one night; the constructor again bases it
        /// on the server date.
        /// </summary>
        private DateTime checkOutDate = DateTime.Now.AddDays(1);
        /// <summary>
        /// Getter & Setter for CheckOutDate
        /// </summary>
        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; FirePropertyChanged("CheckOutDate"); }
        }

        /// <summary>
        /// Getter & Setter for CheckOutDateAsyyyyMMdd
        /// </summary>
        public string CheckOutDateAsyyyyMMdd { get { return checkOutDate.ToString("yyyy-MM-dd"); } }

        private int availNoofRooms = 0;
        /// <summary>
        /// Getter & Setter for AvailNoofRooms
        /// </summary>
        public int AvailNoofRooms
        {
            get { return availNoofRooms; }
            set { availNoofRooms = value; FirePropertyChanged("AvailNoofRooms"); }
        }
        #endregion

        #region InMoreRows

        /// <summary>
        /// Rate and Qty give RoomRentPerDay as their product, e.g. Rate 1500 and Qty 2 give 3000;
        /// Qty starts at 0, so setting Rate alone yields a zero rent.
        /// </summary>
        private decimal rate = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Rate
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        private decimal qty = decimal.Zero;
        /// <summary>
        /// Getter & Setter for Qty
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        #endregion

        private int totalNumbers;
        /// <summary>
        /// Getter & Setter for TotalNumbers
        /// </summary>
        public int TotalNumbers
        {
            get { return totalNumbers; }
            set { totalNumbers = value; FirePropertyChanged("TotalNumbers"); }
        }

        /// <summary>
        /// No calculation in this class reads or writes BasicRoomRent.
        /// </summary>
        private decimal basicRoomRent = decimal.Zero;
        /// <summary>
        /// Getter & Setter for basicRoomRent
        /// </summary>
        public decimal BasicRoomRent
        {
            get { return basicRoomRent; }
            set { basicRoomRent = value; FirePropertyChanged("BasicRoomRent"); }
        }

        /// <summary>
        /// Service tax base per day from GetAssessableValue; each change recomputes STPerDay first
        /// and then TotalAmountPerDay, an order that lets the total include the new tax.
        /// </summary>
        private decimal assVal = decimal.Zero;
        /// <summary>
        /// Getter & Setter for assVal
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        #region FieldsUsedToCheckAssVal

        /// <summary>
        /// Re-entrancy guards: each rate case sets its per-day amount and each per-day case sets
        /// its rate. Without these flags DiscRate and DiscPerDay, or the final-discount pair, would
        /// keep re-triggering each other without end.
        /// </summary>
        private bool hitDisc = false;
        private bool hitFinalDisc = false;

        #endregion
        #endregion

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanged passes even with
        /// no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Dates and times go to the backing fields, not the properties, so construction raises no
        /// notifications and runs no cascade; through the properties, CheckInDate would call into
        /// the view model and the rate lookup.
        /// </summary>
        public ConHallCheckInData(ConHallCheckInViewModel viewModel)
        {
            _viewModel = viewModel;

            // *** For ServerDate ***
            lh = new ListHelper();
            // One server date feeds all four date fields, so they agree.
            DateTime servDt = lh.GetServerDate();
            date = servDt;
            reservationDate = servDt;
            checkInDate = servDt;
            // Check-out is the day after check-in, giving a one-night stay by default.
            checkOutDate = servDt.AddDays(1);

            // *** For ServerTime ***
            string servTim = lh.GetServerTime();
            // A single server time string feeds all three time fields.
            checkInTime = servTim;
            checkOutTime = servTim;
            reservationTime = servTim;
        }

        /// <summary>
        /// To handle propertychanges
        /// </summary>
        /// <param name="propertyName"></param>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Null or empty names raise nothing and run no case.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised first. Dependent properties are then assigned in the
                    // switch, each raising its own notification and running its own case, so one
                    // edit can recurse through many cases before this call returns.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    switch (propertyName)
                    {
                        case "Executive":
                            // A null assignment is replaced by a fresh empty object; that
                            // assignment re-enters this method with a non-null value, so the
                            // replacement happens once.
                            if (Executive == null)
                                Executive = new CommonMstData();
                            break;
                        case "PriceList":
                            if (PriceList == null)
                                PriceList = new CommonMstData();

                            // After a null is replaced, the nested call has already run the rate
                            // lookup, so it runs a second time here; for a non-null value it runs
                            // once.
                            if (PriceList != null)
                            {
                                SetRateForGivenRoomTypeAndPriceList();
                            }
                            break;
                        case "ResvNo":
                            if (ResvNo == null)
                                ResvNo = string.Empty;
                            break;
                        case "Branch":
                            if (Branch == null)
                                Branch = new PartyMstData();
                            break;
                        case "Agent":
                            if (Agent == null)
                                Agent = new CommonMstData();
                            break;
                        case "Gender":
                            if (Gender == null)
                                Gender = new CommonMstData();
                            break;
                        case "Company":
                            if (Company == null)
                                Company = new PartyMstData();
                            break;
                        case "CashAccount":
                            if (CashAccount == null)
                                CashAccount = new PartyMstData();
                            break;
                        case "CardAccount":
                            if (CardAccount == null)
                                CardAccount = new PartyMstData();
                            break;
                        case "CustomerAccount":
                            if (CustomerAccount == null)
                                CustomerAccount = new PartyMstData();
                            break;
                        case "Room":
                            if (Room == null)
                                Room = new CommonMstData();
                            break;
                        case "Currency":
                            if (Currency == null)
                                Currency = new CommonMstData();
                            break;
                        case "IncomeAccount":
                            if (IncomeAccount == null)
                                IncomeAccount = new PartyMstData();

                            // Tax rates are refetched through the view model only when one is
                            // attached.
                            if (_viewModel != null)
                            {
                                CalculateLT();
                                CalculateST();
                            }
                            break;
                        case "RoomType":
                            if (RoomType == null)
                                RoomType = new CommonMstData();

                            // As with PriceList, a replaced null runs the rate lookup twice.
                            if (RoomType != null)
                            {
                                SetRateForGivenRoomTypeAndPriceList();
                            }
                            break;
                        case "Rate":
                            // Quantity and rate edits both land on RoomRentPerDay, whose own case
                            // carries the change through the rest of the chain.
                            RoomRentPerDay = Qty * Rate;
                            break;
                        case "Qty":
                            RoomRentPerDay = Qty * Rate;
                            break;
                        case "RoomRentPerDay":
                            // Both discounts are taken from the current rates. Assigning
                            // DiscPerDay runs its own case, which back-computes DiscRate (the same
                            // rate, up to rounding) and updates net rent and Disc; the net rent is
                            // then set again here. Example: rent 2000 at 10 percent gives
                            // DiscPerDay 200 and net 1800.
                            DiscPerDay = roomRentPerDay * discRate / 100;
                            FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                            RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;

                            // Tax-rate lookups run once the net rent is known; then the luxury tax
                            // base and the stay rent are refreshed, with RoomRent last.
                            CalculateLT();
                            CalculateST();

                            AssValForLuxTax = GetAssessableValueForLT();
                            RoomRent = roomRentPerDay * days;
                            break;
                        case "DiscRate":
                            if (!hitDisc)
                            {
                                // Setting the flag first stops the DiscPerDay assignment below
                                // from recomputing DiscRate from the amount.
                                hitDisc = true;
                                DiscPerDay = roomRentPerDay * discRate / 100;
                                RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                                AssValForLuxTax = GetAssessableValueForLT();
                                Disc = discPerDay * days;
                                // Service tax rates are refetched because the taxed amount
                                // changed.
                                CalculateST();
                                hitDisc = false;
                            }
                            break;
                        case "DiscPerDay":
                            if (!hitDisc)
                            {
                                hitDisc = true;
                                // A zero or negative rent leaves DiscRate unchanged and avoids
                                // division by zero; e.g. 300 off a 2000 rent gives 15 percent.
                                if (roomRentPerDay > 0)
                                    DiscRate = (discPerDay * 100) / roomRentPerDay;
                                RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                                AssValForLuxTax = GetAssessableValueForLT();
                                Disc = discPerDay * days;
                                CalculateST();
                                hitDisc = false;
                            }
                            break;
                        case "FinalDiscRate":
                            if (!hitFinalDisc)
                            {
                                hitFinalDisc = true;
                                // Final discount per day from its rate, then the stay amount and
                                // the per-day total; e.g. 5 percent of 2000 is 100 per day.
                                FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                                FinalDisc = finalDiscPerDay * days;
                                TotalAmountPerDay = GetTotalAmountPerDay();
                                hitFinalDisc = false;
                            }
                            break;
                        case "FinalDiscPerDay":
                            if (!hitFinalDisc)
                            {
                                hitFinalDisc = true;
                                // Same back-computation as for DiscPerDay, skipped when rent is
                                // not positive.
                                if (roomRentPerDay > 0)
                                    FinalDiscRate = (finalDiscPerDay * 100) / roomRentPerDay;
                                FinalDisc = finalDiscPerDay * days;
                                TotalAmountPerDay = GetTotalAmountPerDay();
                                hitFinalDisc = false;
                            }
                            break;
                        case "RoomRentPerDayMinusDiscPerDay":
                            // A change in net rent flows into the service tax base.
                            AssVal = GetAssessableValue();
                            break;
                        case "AssVal":
                            // STPerDay is assigned before the total so GetTotalAmountPerDay reads
                            // the new tax; e.g. AssVal 1800 at 18 percent gives 324.
                            STPerDay = assVal * stRate / 100;
                            TotalAmountPerDay = GetTotalAmountPerDay();
                            break;
                        case "STRate":
                            // The rate shapes the inclusive base, so AssVal is recomputed rather
                            // than only STPerDay.
                            AssVal = GetAssessableValue();
                            break;
                        case "STPerDay":
                            ST = stPerDay * days;
                            break;
                        case "LuxuryTaxRate":
                            // Both this case and AssValForLuxTax recompute the base instead of
                            // using the stored AssValForLuxTax; e.g. rent 2000 at 10 percent gives
                            // 200.00.
                            var temp = GetAssessableValueForLT();
                            LuxuryTaxPerDay = Math.Round((temp * luxuryTaxRate / 100), 2);
                            break;
                        case "AssValForLuxTax":
                            var temp1 = GetAssessableValueForLT();
                            LuxuryTaxPerDay = Math.Round((temp1 * luxuryTaxRate / 100), 2);
                            break;
                        case "LuxuryTaxPerDay":
                            // Luxury tax feeds the exclusive per-day total, so the total is
                            // rebuilt.
                            LuxuryTax = luxuryTaxPerDay * days;
                            TotalAmountPerDay = GetTotalAmountPerDay();
                            break;
                        case "TotalAmountPerDay":
                            // TotalAmount's own case then updates Balance.
                            TotalAmount = totalAmountPerDay * days;
                            // In exclusive mode this yields net rent less the final discount, e.g.
                            // 2024 − 324 = 1700 for net 1800, service tax 324 and final discount
                            // 100; in inclusive mode the taxes come out of that same figure.
                            AmountBeforeTaxesPerDay = TotalAmountPerDay - stPerDay - vatPerDay - luxuryTaxPerDay;
                            break;
                        case "TotalAmount":
                            // Balance is the unpaid part, floored at zero; e.g. total 2024 with
                            // 1500 paid leaves 524, while 2500 paid leaves 0.
                            if ((totalAmount - advancePaid) > 0)
                            {
                                Balance = totalAmount - advancePaid;
                            }
                            else
                            {
                                Balance = 0;
                            }
                            break;
                        case "AmountBeforeTaxesPerDay":
                            AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                            break;
                        case "Cash":
                            AdvancePaid = cash + card + advance;
                            break;
                        case "Card":
                            AdvancePaid = cash + card + advance;
                            break;
                        case "Advance":
                            AdvancePaid = cash + card + advance;
                            break;
                        case "AdvancePaid":
                            // Same floor-at-zero rule as for TotalAmount, rerun when payments
                            // change.
                            if ((totalAmount - advancePaid) > 0)
                            {
                                Balance = totalAmount - advancePaid;
                            }
                            else
                            {
                                Balance = 0;
                            }
                            break;
                        case "Days":
                            // A new day count rescales every stay total from its per-day value;
                            // the per-day values themselves stay as they are.
                            RoomRent = roomRentPerDay * days;
                            Disc = discPerDay * days;
                            ST = stPerDay * days;
                            VAT = vatPerDay * days;
                            LuxuryTax = luxuryTaxPerDay * days;
                            FinalDisc = finalDiscPerDay * days;

                            // TotalAmountPerDay is reassigned so its case rederives TotalAmount
                            // with the new Days; AmountBeforeTaxes is set directly as well.
                            TotalAmountPerDay = GetTotalAmountPerDay();
                            AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                            break;
                        case "Inclusive":
                            // AssValForLuxTax is notified without a new value so its case reruns
                            // the luxury tax.
                            AssVal = GetAssessableValue();
                            FirePropertyChanged("AssValForLuxTax");
                            break;
                        // The day count goes to the view model's header Days, not this object's
                        // Days. Date and time changes trigger it. A new check-in date also reloads
                        // the rate.
                        case "CheckInDate":
                            _viewModel._headerData.Days =
                                _viewModel.GetDaysByDateDiffAndTimeDiffForBody(CheckOutDate, CheckInDate, CheckOutTime, CheckInTime);
                            // Rates are filtered by EffectiveFrom against CheckInDate, so a
                            // different date can select a different rate.
                            SetRateForGivenRoomTypeAndPriceList();
                            break;
                        case "CheckOutDate":
                        case "CheckInTime":
                        case "CheckOutTime":
                            _viewModel._headerData.Days =
                                _viewModel.GetDaysByDateDiffAndTimeDiffForBody(CheckOutDate, CheckInDate, CheckOutTime, CheckInTime);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Method to set rate based on given RoomType and PriceList
        /// </summary>
        private void SetRateForGivenRoomTypeAndPriceList()
        {
            // Without a chosen price list and room type (Id 0 or less), the rent and discount rate
            // are zeroed.
            if (PriceList.Id > 0 && RoomType.Id > 0)
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                // Rates for the room type, across all price lists and effective dates.
                List<ItemRatesData> lst = mph.GetMstRatesDataByGivenId(RoomType.Id);

                // If rates exist but none matches this price list on or before CheckInDate,
                // RoomRentPerDay and DiscRate keep their current values instead of being zeroed.
                if (lst.Count > 0) // *** Normal Rate ***
                {
                    // Where keeps the descending order, so the first match is the most recent rate
                    // for this price list that took effect on or before CheckInDate.
                    IEnumerable<ItemRatesData> tmp1 = lst.OrderByDescending(rd => rd.EffectiveFrom)
                                .Where(rd => rd.EffectiveFrom <= CheckInDate).Where(rd => rd.PriceList.Id.Equals(PriceList.Id));

                    List<ItemRatesData> tmpList = tmp1.ToList<ItemRatesData>();
                    if (tmpList.Count > 0)
                    {
                        // Rent is set before DiscRate, so the rent cascade first applies the old
                        // discount rate and DiscRate's own case then reapplies the new one; e.g.
                        // 2000 at 10 percent ends with DiscPerDay 200.
                        RoomRentPerDay = tmpList[0].Rate;
                        DiscRate = tmpList[0].DiscRate;
                    }
                }
                else // *** Beyond Rate ***
                {
                    RoomRentPerDay = decimal.Zero;
                    DiscRate = decimal.Zero;
                }
            }
            else
            {
                RoomRentPerDay = decimal.Zero;
                DiscRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Method to get AssessableValue
        /// </summary>
        /// <returns></returns>
        private decimal GetAssessableValue()
        {
            // Zero is returned when rent is not positive or no view model is attached.
            if (RoomRentPerDay > 0)
            {
                if (_viewModel != null)
                {
                    // Inclusive mode strips service tax out of the net rent: net 1180 at 18
                    // percent gives 1180 × 100 / 118 = 1000. Exclusive mode taxes the net rent as
                    // it is.
                    if (_viewModel._headerData.Inclusive)
                        return (roomRentPerDayMinusDiscPerDay * 100) / (100 + stRate);
                    else
                        return roomRentPerDayMinusDiscPerDay;
                }
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Method to get AssessableValue
        /// </summary>
        /// <returns></returns>
        private decimal GetAssessableValueForLT()
        {
            // The luxury tax base is the gross per-day rent, before any discount, and only when a
            // view model is attached; e.g. rent 2000 with a 10 percent discount still gives 2000.
            if (_viewModel != null)
            {
                if (RoomRentPerDay > 0)
                {
                    return roomRentPerDay;
                }
            }
            else
                return decimal.Zero;

            return decimal.Zero;
        }

        /// <summary>
        /// Method to get TotalAmount Per day
        /// </summary>
        /// <returns></returns>
        private decimal GetTotalAmountPerDay()
        {
            // Inclusive mode treats net rent as already holding the taxes, so only the final
            // discount comes off; exclusive mode adds the three per-day taxes. Example: net 1800
            // and final discount 100 give 1700 inclusive, and with service tax 324 give 2024
            // exclusive.
            if (_viewModel != null)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    return roomRentPerDayMinusDiscPerDay - finalDiscPerDay;
                }
                else
                {
                    return roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay - finalDiscPerDay;
                }
            }
            else
            {
                // Without a view model the exclusive formula applies.
                return roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay - finalDiscPerDay;
            }
        }

        /// <summary>
        /// Method created to call GetLuxuryTaxRates method while calculating
        /// </summary>
        private void CalculateLT()
        {
            // Delegates the luxury tax rate lookup to the view model; nothing happens without one.
            if (_viewModel != null)
            {
                _viewModel.GetLuxuryTaxRates();
            }
        }

        /// <summary>
        /// Method created to call GetServiceTaxRates method while calculating
        /// </summary>
        private void CalculateST()
        {
            // Same pattern for the service tax rate lookup.
            if (_viewModel != null)
            {
                _viewModel.GetServiceTaxRates();
            }
        }

        /// <summary>
        /// Inclusive-mode luxury tax base that strips the luxury tax rate out of the gross rent,
        /// e.g. 1100 at 10 percent gives 1000. Otherwise, including when no view model is attached,
        /// it returns the gross rent itself, unlike GetAssessableValueForLT, which returns zero
        /// then.
        /// </summary>
        private decimal GetAssessableValueForLTPerDay()
        {
            if (_viewModel != null && _viewModel._headerData.Inclusive)
            {
                return (roomRentPerDay * 100) / (100 + luxuryTaxRate);
            }
            else
                return roomRentPerDay;
        }
    }
}

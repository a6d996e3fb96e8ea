/*
 * Holds the editable data of a room reservation, covering guest details, dates, occupancy, room
 * rates, discounts, taxes and payments, and keeps the derived amounts in step as values change.
 * Each notifying setter stores its value and calls FirePropertyChanged, which raises
 * PropertyChanged and then runs the branch for that property name. A branch may swap a null for an
 * empty object or assign further properties, so one edit ripples through a chain of setters.
 * Per-day figures are the base; they are multiplied by Days to give stay totals, and TotalAmount
 * minus AdvancePaid gives Balance. Room rates, room counts, the header's Inclusive flag and
 * TaxesResult come from the owning RoomReservationViewModel, while ListHelper supplies the server
 * date and time, complimentary amounts and extra person and bed charges.
 */
namespace PrivoLia
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;
    using TalleTor.DataModel;
    using System.Xml.Linq;
    using TalleTor.Helpers;

    /// <summary>
    /// Needs the owning view model at construction; the dependency rules in FirePropertyChanged
    /// call back into it for room rates, room counts and tax rates.
    /// </summary>
    public class RoomReservationData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. When it is null, CalculateST and CalculateLT do nothing, both
        /// assessable values come out as zero, and GetTotalAmountPerDay uses the formula that adds
        /// the taxes.
        /// </summary>
        private RoomReservationViewModel _viewModel;
        /// <summary>
        /// Created in the constructor before any use; serves the server date and time, the
        /// complimentary amount for a room plan, and the charges for extra persons and beds.
        /// </summary>
        ListHelper lh;
        #region private declarations
        /// <summary>
        /// The DateTime.Now based defaults here only hold until the constructor body replaces them
        /// with the server date and time.
        /// </summary>
        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Free text; the reservation number itself is kept separately in resvNo.
        /// </summary>
        private string reservation = string.Empty;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
        private CommonMstData idProof = new CommonMstData();
        private string lastName = string.Empty;
        private string name = string.Empty;
        private int age;
        private CommonMstData gender = new CommonMstData();
        private PartyMstData company = new PartyMstData();
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        private int gents;
        private int ladies;
        private int children;
        private int totalNumbers;
        private string comingFrom = string.Empty;
        private string stayingFor = string.Empty;
        /// <summary>
        /// reservationDate and the string rDate are independent; nothing in this class converts one
        /// into the other.
        /// </summary>
        private DateTime reservationDate = DateTime.Now;
        private string rDate = string.Empty;
        /// <summary>
        /// "HH:mm" gives a two-digit 24-hour clock string, for example 14:05; the three time fields
        /// keep this text form rather than a DateTime.
        /// </summary>
        private string reservationTime = string.Format("{0:HH:mm}", DateTime.Now);
        private DateTime checkInDate = DateTime.Now;
        /// <summary>
        /// Stored text only; it is not derived from checkOutDate, whose formatted form is
        /// CheckOutDateAsyyyyMMdd.
        /// </summary>
        private string checkOutDateAsString = string.Empty;
        private string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);
        private HotelRoomTypesMstData roomType = new HotelRoomTypesMstData();
        /// <summary>
        /// Kept as a string, not a flag; no calculation in this class reads it.
        /// </summary>
        private string singleOccupancy = string.Empty;
        private decimal roomRent = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal guestCharge = decimal.Zero;
        private decimal totalAmount = decimal.Zero;
        private decimal servicesAmount = decimal.Zero;
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private decimal advancePaid = decimal.Zero;
        private decimal balance = decimal.Zero;
        private string remarks = string.Empty;
        private string imagePath = string.Empty;
        private string email = string.Empty;
        /// <summary>
        /// Starts at 1, so the per-day values multiplied by days equal the per-day values until a
        /// stay length is set.
        /// </summary>
        private int days = 1;
        /// <summary>
        /// Backs Select, which only stores and notifies.
        /// </summary>
        private int select = 0;
        private string resvNo = string.Empty;
        private String status = String.Empty;
        private string lastVNo = string.Empty;
        private CommonMstData roomTypes = new CommonMstData();
        /// <summary>
        /// Exposed through RNo1, whose setter raises no change notification.
        /// </summary>
        private int RNo = 0;
        private decimal cash = decimal.Zero;
        private decimal card = decimal.Zero;
        private decimal refund = decimal.Zero;
        private PartyMstData customerAccount = new PartyMstData();
        private string groupName = string.Empty;
        private PartyMstData incomeAccount = new PartyMstData();
        private decimal discPerDay = decimal.Zero;
        private decimal roomRentPerDay = decimal.Zero;
        private decimal stRate = decimal.Zero;
        private decimal st = decimal.Zero;
        private decimal vatRate = decimal.Zero;
        private decimal vat = decimal.Zero;
        /// <summary>
        /// Plain public fields, so assigning them bypasses FirePropertyChanged and triggers no
        /// recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// This object's own Inclusive flag, read by GetAssessableValueForLT on the IGST path;
        /// GetAssessableValue and GetTotalAmountPerDay read the view model header's Inclusive
        /// instead.
        /// </summary>
        private bool inclusive = false;
        private decimal charges = decimal.Zero;
        private decimal deductions = decimal.Zero;
        private decimal luxuryTax = decimal.Zero;
        private decimal luxuryTaxRate = decimal.Zero;
        public long luxuryTaxAccountId = 0;
        private decimal finalDiscRate = decimal.Zero;
        private decimal finalDisc = decimal.Zero;
        /// <summary>
        /// A public field on this object; CalculateST and CalculateLT pass the header's TaxesResult
        /// instead of this one.
        /// </summary>
        public string TaxesResult = string.Empty;
        private decimal vatPerDay = decimal.Zero;
        private decimal stPerDay = decimal.Zero;
        private decimal totalAmountPerDay = decimal.Zero;
        private decimal luxuryTaxPerDay = decimal.Zero;
        private decimal finalDiscPerDay = decimal.Zero;
        private decimal amountBeforeTaxes = decimal.Zero;
        private decimal amountBeforeTaxesPerDay = decimal.Zero;
        /// <summary>
        /// Per-day rent after the per-day discount; feeds both assessable values and the per-day
        /// total.
        /// </summary>
        private decimal roomRentPerDayMinusDiscPerDay = decimal.Zero;
        /// <summary>
        /// Per-day base for the luxury tax, refreshed together with AssVal when the discounted rent
        /// changes.
        /// </summary>
        private decimal assValForLuxTax = decimal.Zero;
        private decimal advance = decimal.Zero;
        private decimal guestChargePerDay = decimal.Zero;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData occupancyType = new CommonMstData();
        private CommonMstData roomPlanning = new CommonMstData();
        private string cardNo = string.Empty;
        private string pickupDetails = string.Empty;
        /// <summary>
        /// Per-day amount taken from the selected room plan; added to the per-day total and to the
        /// luxury tax base.
        /// </summary>
        private decimal complimentaryAmount = decimal.Zero;
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        /// <summary>
        /// Defaults to one day after check-in; the constructor resets it to one day after the
        /// server date.
        /// </summary>
        private DateTime checkOutDate = DateTime.Now.AddDays(1);
        private int extraPersons = 0;
        private int extraBeds = 0;
        private decimal epCharges = decimal.Zero;
        private decimal ebCharges = decimal.Zero;
        private int availNoofRooms = 0;
        private int reservedRooms = 0;
        /// <summary>
        /// Held as available minus reserved and not clamped, so it can go negative.
        /// </summary>
        private int netAvailRooms = 0;
        private string gSTNumber = string.Empty;
        /// <summary>
        /// Selects which formula GetAssessableValueForLT uses; changing it also re-runs both tax
        /// rate lookups.
        /// </summary>
        private bool isIGST = false;
        private bool isIGSTForConfiguration = false;
        #endregion
        /// <summary>
        /// basicRoomRent and assVal sit outside the declarations region but are backing fields like
        /// the rest.
        /// </summary>
        decimal basicRoomRent = decimal.Zero;

        /// <summary>
        /// Per-day assessable value for the ST calculation, produced by GetAssessableValue.
        /// </summary>
        decimal assVal = decimal.Zero;

        /// <summary>
        /// Only stores and notifies; unlike IsIGST, no recalculation branch exists for this name.
        /// </summary>
        public bool IsIGSTForConfiguration
        {
            get { return isIGSTForConfiguration; }
            set
            {
                isIGSTForConfiguration = value;
                FirePropertyChanged("IsIGSTForConfiguration");
            }
        }

        /// <summary>
        /// A change re-runs CalculateST and then CalculateLT, and switches GetAssessableValueForLT
        /// between its two formulas.
        /// </summary>
        public bool IsIGST
        {
            get { return isIGST; }
            set
            {
                isIGST = value;
                FirePropertyChanged("IsIGST");
            }
        }

        /// <summary>
        /// Overwritten from the selected company's registration info whenever Company is set.
        /// </summary>
        public string GSTNumber
        {
            get { return gSTNumber; }
            set
            {
                gSTNumber = value;
                FirePropertyChanged("GSTNumber");
            }
        }

        /// <summary>
        /// A change here or in ReservedRooms recomputes NetAvailRooms; the RoomType branch asks the
        /// view model to refresh both counts.
        /// </summary>
        public int AvailNoofRooms
        {
            get { return availNoofRooms; }
            set
            {
                availNoofRooms = value;
                FirePropertyChanged("AvailNoofRooms");
            }
        }

        public int ReservedRooms
        {
            get { return reservedRooms; }
            set
            {
                reservedRooms = value;
                FirePropertyChanged("ReservedRooms");
            }
        }

        /// <summary>
        /// Derived from the two counts, e.g. 10 available and 12 reserved give -2; a direct
        /// assignment is replaced at the next count change.
        /// </summary>
        public int NetAvailRooms
        {
            get { return netAvailRooms; }
            set
            {
                netAvailRooms = value;
                FirePropertyChanged("NetAvailRooms");
            }
        }

        /// <summary>
        /// A change looks up EPCharges for the new count through ListHelper and then refreshes
        /// TotalAmountPerDay.
        /// </summary>
        public int ExtraPersons
        {
            get { return extraPersons; }
            set
            {
                extraPersons = value;
                FirePropertyChanged("ExtraPersons");
            }
        }

        /// <summary>
        /// Same rule as ExtraPersons, with EBCharges from the extra-bed lookup.
        /// </summary>
        public int ExtraBeds
        {
            get { return extraBeds; }
            set
            {
                extraBeds = value;
                FirePropertyChanged("ExtraBeds");
            }
        }

        /// <summary>
        /// Per-day amount added in GetTotalAmountPerDay. It has no branch of its own, so a direct
        /// assignment does not refresh the total.
        /// </summary>
        public decimal EPCharges
        {
            get { return epCharges; }
            set
            {
                epCharges = value;
                FirePropertyChanged("EPCharges");
            }
        }

        public decimal EBCharges
        {
            get { return ebCharges; }
            set
            {
                ebCharges = value;
                FirePropertyChanged("EBCharges");
            }
        }

        /// <summary>
        /// Only stores and notifies; Days is not worked out from the check-in and check-out dates
        /// anywhere in this class.
        /// </summary>
        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set
            {
                checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }
        /// <summary>
        /// Computed on each read and raises no notification of its own, so a binding sees a new
        /// CheckOutDate only when it re-reads this value.
        /// </summary>
        public string CheckOutDateAsyyyyMMdd
        {
            get { return checkOutDate.ToString("yyyy-MM-dd"); }
        }


        public string CheckOutTime
        {
            get { return checkOutTime; }
            set
            {
                checkOutTime = value;
                FirePropertyChanged("CheckOutTime");
            }
        }

        /// <summary>
        /// Set from the room plan lookup. It has no branch, so a direct assignment leaves
        /// TotalAmountPerDay unchanged until another input refreshes it.
        /// </summary>
        public decimal ComplimentaryAmount
        {
            get { return complimentaryAmount; }
            set
            {
                complimentaryAmount = value;
                FirePropertyChanged("ComplimentaryAmount");
            }
        }
        public string CardNo
        {
            get { return cardNo; }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }
        public string PickupDetails
        {
            get { return pickupDetails; }
            set
            {
                pickupDetails = value;
                FirePropertyChanged("PickupDetails");
            }
        }

        /// <summary>
        /// A change, including the replacement of a null, re-applies the room rates through
        /// SetRoomRentBasedOnRoomType.
        /// </summary>
        public CommonMstData OccupancyType
        {
            get { return occupancyType; }
            set
            {
                occupancyType = value;
                FirePropertyChanged("OccupancyType");
            }
        }

        /// <summary>
        /// A change fetches the plan's complimentary amount and refreshes TotalAmountPerDay.
        /// </summary>
        public CommonMstData RoomPlanning
        {
            get { return roomPlanning; }
            set
            {
                roomPlanning = value;
                FirePropertyChanged("RoomPlanning");
            }
        }


        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }




        /// <summary>
        /// Combined with Cash and Card to give AdvancePaid.
        /// </summary>
        public decimal Advance
        {
            get { return advance; }
            set
            {
                advance = value;
                FirePropertyChanged("Advance");
            }
        }
        /// <summary>
        /// Derived as GuestCharge divided by Days, e.g. 600 over 3 days gives 200; it feeds the
        /// per-day total.
        /// </summary>
        public decimal GuestChargePerDay
        {
            get { return guestChargePerDay; }
            set
            {
                guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
        }

        /// <summary>
        /// Firing this name recomputes LuxuryTaxPerDay, but that branch recalculates the base with
        /// GetAssessableValueForLT instead of reading this value.
        /// </summary>
        public decimal AssValForLuxTax
        {
            get { return assValForLuxTax; }
            set
            {
                assValForLuxTax = value;
                FirePropertyChanged("AssValForLuxTax");
            }
        }


        /// <summary>
        /// A change recomputes AssVal and AssValForLuxTax, which in turn drive the per-day ST and
        /// luxury tax.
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
        /// Per-day total with the three per-day taxes removed; a change sets AmountBeforeTaxes for
        /// the stay.
        /// </summary>
        public decimal AmountBeforeTaxesPerDay
        {
            get { return amountBeforeTaxesPerDay; }
            set
            {
                amountBeforeTaxesPerDay = value;
                FirePropertyChanged("AmountBeforeTaxesPerDay");
            }
        }

        public decimal AmountBeforeTaxes
        {
            get { return amountBeforeTaxes; }
            set
            {
                amountBeforeTaxes = value;
                FirePropertyChanged("AmountBeforeTaxes");
            }
        }

        /// <summary>
        /// A per-day amount subtracted in GetTotalAmountPerDay; a change sets FinalDisc and
        /// refreshes the per-day total.
        /// </summary>
        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set
            {
                finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
            }
        }

        /// <summary>
        /// A change sets LuxuryTax for the stay and refreshes TotalAmountPerDay.
        /// </summary>
        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set
            {
                luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        /// <summary>
        /// The central per-day figure; a change sets TotalAmount, which updates Balance, and then
        /// AmountBeforeTaxesPerDay.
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

        /// <summary>
        /// A change only sets ST. The AssVal branch refreshes TotalAmountPerDay right after setting
        /// this value, so the new amount reaches the total.
        /// </summary>
        public decimal STPerDay
        {
            get { return stPerDay; }
            set
            {
                stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }

        /// <summary>
        /// No branch in this class computes it, yet GetTotalAmountPerDay and
        /// AmountBeforeTaxesPerDay read it.
        /// </summary>
        public decimal VATPerDay
        {
            get { return vatPerDay; }
            set
            {
                vatPerDay = value;
                FirePropertyChanged("VATPerDay");
            }
        }
        public decimal FinalDisc
        {
            get { return finalDisc; }
            set
            {
                finalDisc = value;
                FirePropertyChanged("FinalDisc");
            }
        }

        /// <summary>
        /// Percentage of RoomRentPerDay; a change recomputes FinalDiscPerDay.
        /// </summary>
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set
            {
                finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }

        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set
            {
                luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }
        /// <summary>
        /// A change recomputes LuxuryTaxPerDay from a fresh GetAssessableValueForLT.
        /// </summary>
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set
            {
                luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
        /// <summary>
        /// A change recomputes AssVal and re-fires AssValForLuxTax so the luxury tax per day is
        /// recalculated.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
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

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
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

        /// <summary>
        /// A change recomputes AssVal, which leads on to STPerDay, ST and TotalAmountPerDay.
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

        /// <summary>
        /// Entry point of the rate chain: a change derives the discounts, the discounted rent, the
        /// taxes and the stay rent.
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
        /// A change updates the discounted per-day rent and Disc for the stay, then re-runs both
        /// tax lookups.
        /// </summary>
        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set
            {
                discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }



        /// <summary>
        /// A change re-runs CalculateLT and then CalculateST, but only when a view model is
        /// present.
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
        public string GroupName
        {
            get { return groupName; }
            set
            {
                groupName = value;
                FirePropertyChanged("GroupName");
            }
        }
        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }

        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Cash and Card each recompute AdvancePaid together with Advance.
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }
        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        /// <summary>
        /// A change re-applies room rates, since they go through the view model's rate assignment
        /// for the room type.
        /// </summary>
        public DateTime ReservationDate
        {
            get { return reservationDate; }
            set
            {
                reservationDate = value;
                FirePropertyChanged("ReservationDate");
            }
        }

        public string RDate
        {
            get { return rDate; }
            set
            {
                rDate = value;
                FirePropertyChanged("RDate");
            }
        }

        public string ReservationTime
        {
            get { return reservationTime; }
            set
            {
                reservationTime = value;
                FirePropertyChanged("ReservationTime");
            }
        }


        /// <summary>
        /// Reads and writes RNo directly; the setter raises no notification, so bindings are not
        /// told of changes.
        /// </summary>
        public int RNo1
        {
            get
            {
                return RNo;
            }

            set
            {
                RNo = value;
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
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
        /// The voucher properties and Status are plain storage and raise no change notification.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public String Status { get { return status; } set { status = value; } }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Formats Date as year-month-day separated by dashes; DateAsddMMyyyy gives the day-first
        /// form.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }


        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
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

        public string Reservation
        {
            get { return reservation; }
            set
            {
                reservation = value;
                FirePropertyChanged("Reservation");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        public CommonMstData RoomTypes
        {
            get { return roomTypes; }
            set
            {
                roomTypes = value;
                FirePropertyChanged("RoomTypes");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }

        /// <summary>
        /// A non-null value sets the guest head counts: a Name equal to "Male" counts one gent, any
        /// other name one lady.
        /// </summary>
        public CommonMstData Gender
        {
            get { return gender; }
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }

        /// <summary>
        /// A change looks up the company's registration info by its base Id and copies the GST
        /// number into GSTNumber.
        /// </summary>
        public PartyMstData Company
        {
            get { return company; }
            set
            {
                company = value;
                FirePropertyChanged("Company");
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

        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }

        public string Pin
        {
            get { return pin; }
            set
            {
                pin = value;
                FirePropertyChanged("Pin");
            }
        }

        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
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

        public string Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }

        public string ComingFrom
        {
            get { return comingFrom; }
            set
            {
                comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }

        public string StayingFor
        {
            get { return stayingFor; }
            set
            {
                stayingFor = value;
                FirePropertyChanged("StayingFor");
            }
        }

        /// <summary>
        /// Gents, Ladies and Children each recompute TotalNumbers as their sum.
        /// </summary>
        public int Gents
        {
            get { return gents; }
            set
            {
                gents = value;
                FirePropertyChanged("Gents");
            }
        }

        public int Ladies
        {
            get { return ladies; }
            set
            {
                ladies = value;
                FirePropertyChanged("Ladies");
            }
        }

        public int Children
        {
            get { return children; }
            set
            {
                children = value;
                FirePropertyChanged("Children");
            }
        }

        /// <summary>
        /// Derived from the three head counts; a direct assignment is replaced at the next count
        /// change.
        /// </summary>
        public int TotalNumbers
        {
            get { return totalNumbers; }
            set
            {
                totalNumbers = value;
                FirePropertyChanged("TotalNumbers");
            }
        }

        public DateTime CheckInDate
        {
            get { return checkInDate; }
            set
            {
                checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }

        public string CheckInDateAsString
        {
            get { return checkInDate.ToString("yyyy-MM-dd"); }
        }

        public string CheckInDateddMMyyyy
        {
            get { return checkInDate.ToString("dd-MM-yyyy"); }
        }
        public string CheckOutDateAsString
        {
            get { return checkOutDateAsString; }
            set
            {
                checkOutDateAsString = value;
                FirePropertyChanged("CheckOutDateAsString");
            }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set
            {
                checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }

        public CommonMstData Purpose
        {
            get { return purpose; }
            set
            {
                purpose = value;
                FirePropertyChanged("Purpose");
            }
        }

        public CommonMstData IdProof
        {
            get { return idProof; }
            set
            {
                idProof = value;
                FirePropertyChanged("IdProof");
            }
        }

        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }
        }

        /// <summary>
        /// A change asks the view model to refresh the room counts and then re-applies rates for
        /// the new type.
        /// </summary>
        public HotelRoomTypesMstData RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }

        public string SingleOccupancy
        {
            get { return singleOccupancy; }
            set
            {
                singleOccupancy = value;
                FirePropertyChanged("SingleOccupancy");
            }
        }

        /// <summary>
        /// Stay rent, derived as RoomRentPerDay times Days; it has no branch of its own.
        /// </summary>
        public decimal RoomRent
        {
            get { return roomRent; }
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        /// <summary>
        /// Percentage of RoomRentPerDay; a change recomputes DiscPerDay and re-runs both tax
        /// lookups.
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
        /// Stay discount, derived as DiscPerDay times Days.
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

        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set
            {
                servicesAmount = value;
                FirePropertyChanged("ServicesAmount");
            }
        }

        /// <summary>
        /// Guest charge for the whole stay; a change spreads it over Days into GuestChargePerDay
        /// and refreshes the per-day total.
        /// </summary>
        public decimal GuestCharge
        {
            get { return guestCharge; }
            set
            {
                guestCharge = value;
                FirePropertyChanged("GuestCharge");
            }
        }

        /// <summary>
        /// A change recomputes Balance against AdvancePaid.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }


        /// <summary>
        /// Derived as Cash plus Card plus Advance; a change recomputes Balance.
        /// </summary>
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }
        /// <summary>
        /// TotalAmount minus AdvancePaid, floored at zero.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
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

        /// <summary>
        /// A change rescales every stay total from its per-day figure and respreads GuestCharge.
        /// </summary>
        public int Days
        {
            get { return days; }
            set
            {
                days = value;
                FirePropertyChanged("Days");
            }

        }

        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public string ResvNo
        {
            get { return resvNo; }
            set
            {
                resvNo = value;
                FirePropertyChanged("ResvNo");
            }
        }

        /// <summary>
        /// Only stores and notifies; no calculation here reads it.
        /// </summary>
        public decimal BasicRoomRent
        {
            get { return basicRoomRent; }
            set
            {
                basicRoomRent = value;
                FirePropertyChanged("BasicRoomRent");
            }
        }

        /// <summary>
        /// A change recomputes STPerDay and then TotalAmountPerDay.
        /// </summary>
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
        /// Starts with an empty handler, so raising the event needs no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Fills the dates and times from the server through ListHelper.
        /// </summary>
        public RoomReservationData(RoomReservationViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            DateTime sysDate = lh.GetServerDate();
            // Writes the backing fields directly, bypassing the setters, so no notifications or
            // dependent recalculations run during construction.
            date = sysDate;
            reservationDate = sysDate;
            checkInDate = sysDate;
            // Check-out defaults to the server date plus one day, matching Days starting at 1.
            checkOutDate = sysDate.AddDays(1);
            // One server time string is shared by the reservation, check-in and check-out times.
            string time = lh.GetServerTime();
            reservationTime = time;
            checkInTime = time;
            checkOutTime = time;
        }

        /// <summary>
        /// Raises PropertyChanged and then applies the dependency rule for that name. Setters in a
        /// rule call back into this method, so edits cascade depth-first. Setters fire even when
        /// the value is unchanged, so some steps run more than once. Public, so callers can trigger
        /// a rule by name, as the Inclusive branch does.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no rule.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told first, then dependents are recomputed, each with its own
                    // further notifications.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Executive")
                    {
                        // Assigning a fresh object re-enters this method with the same name; the
                        // second pass finds it non-null and stops.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IdProof")
                    {
                        if (IdProof == null)
                        {
                            IdProof = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "OccupancyType")
                    {
                        if (OccupancyType == null)
                        {
                            OccupancyType = new CommonMstData();
                        }
                        // Rates depend on occupancy, so they are re-applied for the current room
                        // type.
                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName == "RoomPlanning")
                    {
                        if (RoomPlanning == null)
                        {
                            RoomPlanning = new CommonMstData();
                        }
                        // ComplimentaryAmount has no branch of its own, which is why
                        // TotalAmountPerDay is recomputed explicitly on the next line.
                        ComplimentaryAmount = lh.GetComplimentaryAmountByRoomPlanningMst(roomPlanning.Id);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        // The price list affects rates, so the room type rates are re-applied.
                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName == "ResvNo")
                    {
                        // Keeps ResvNo non-null by swapping null for an empty string, which
                        // re-fires this name once.
                        if (ResvNo == null)
                        {
                            ResvNo = string.Empty;
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Gender")
                    {
                        if (Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                        else
                        {
                            // An exact, case-sensitive comparison; every other non-null name is
                            // treated as a lady.
                            if (Gender.Name == "Male")
                            {
                                // Setting Gents first recomputes TotalNumbers with the old ladies
                                // count. Setting Ladies next corrects it, e.g. with Ladies 1 and
                                // Children 0, choosing Male gives 2 and then 1.
                                Gents = 1;
                                Ladies = 0;
                            }
                            else
                            {
                                Ladies = 1;
                                Gents = 0;
                            }
                        }
                    }
                    else if (propertyName == "Company")
                    {
                        if (Company == null)
                        {
                            Company = new PartyMstData();
                        }
                        if (Company != null)
                        {
                            // Uses the base data Id of the company, which may be the empty
                            // replacement object set just above.
                            AccountRegistrationInfoData accRegInfoData = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(Company.BaseData.Id);
                            GSTNumber = accRegInfoData.GST;
                        }

                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new PartyMstData();
                        }

                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Purpose")
                    {
                        if (Purpose == null)
                        {
                            Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                        if (_viewModel != null)
                        {
                            
                            // Luxury tax rates are refreshed before ST, the reverse of the
                            // DiscRate branch; both read the header's TaxesResult.
                            CalculateLT();
                            CalculateST();
                        }
                    }
                    else if (propertyName == "Room")
                    {

                    }
                    else if (propertyName == "RoomTypes")
                    {
                        if (RoomTypes == null)
                        {
                            RoomTypes = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new HotelRoomTypesMstData();
                        }
                        // Counts are refreshed before the rates are applied.
                        // GetAvailNoofRoomsCount and GetReservedRoomsCount feed AvailNoofRooms and
                        // ReservedRooms, whose branches then set NetAvailRooms.
                        _viewModel.GetAvailNoofRoomsCount();
                        _viewModel.GetReservedRoomsCount();
                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName.Equals("Gents") || propertyName.Equals("Ladies") || propertyName.Equals("Children"))
                    {
                        // Reads the backing fields, which already hold the new value because the
                        // setter stores before it notifies.
                        TotalNumbers = gents + ladies + children;
                    }
                    else if (propertyName.Equals("RoomRentPerDay"))
                    {
                        // Example: rent 1000 and discRate 10 give DiscPerDay 100, which cascades
                        // to a discounted rent of 900 and then to AssVal and the taxes.
                        DiscPerDay = roomRentPerDay * discRate / 100;
                        FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                        // Set again after the DiscPerDay cascade so that it also holds when
                        // DiscPerDay was unchanged and its branch recomputed the same figures.
                        RoomRentPerDayMinusDiscPerDay = RoomRentPerDay - DiscPerDay;
                        
                        CalculateLT();
                        CalculateST();
                        // RoomRent comes last and has no branch, so it does not disturb the chain
                        // above, e.g. 1000 over 2 days gives 2000.
                        RoomRent = roomRentPerDay * days;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Only the ordinary discount is recomputed; FinalDiscPerDay follows
                        // FinalDiscRate alone.
                        DiscPerDay = roomRentPerDay * discRate / 100;
                        CalculateST();
                        CalculateLT();
                    }
                    else if (propertyName.Equals("DiscPerDay"))
                    {
                        RoomRentPerDayMinusDiscPerDay = RoomRentPerDay - DiscPerDay;
                        // Example: 100 per day over 3 days gives a Disc of 300.
                        Disc = DiscPerDay * days;
                        CalculateST();
                        CalculateLT();
                    }
                    else if (propertyName.Equals("FinalDiscRate"))
                    {
                        // Example: rent 1000 and finalDiscRate 5 give 50 per day, which then sets
                        // FinalDisc and the per-day total.
                        FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                    }
                    else if (propertyName.Equals("FinalDiscPerDay"))
                    {
                        FinalDisc = FinalDiscPerDay * days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("GuestCharge"))
                    {
                        // Without this guard a zero Days would divide by zero; GuestChargePerDay
                        // then keeps its previous value.
                        if (days > 0)
                            GuestChargePerDay = guestCharge / days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("RoomRentPerDayMinusDiscPerDay"))
                    {
                        // AssVal is set before AssValForLuxTax, so ST is updated before the luxury
                        // tax and each one refreshes TotalAmountPerDay.
                        AssVal = GetAssessableValue();
                        AssValForLuxTax = GetAssessableValueForLT();
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // With this option ST ignores the discount. Example: rent 1000, AssVal 900
                        // and stRate 12 give 120 instead of 108.
                        if (TalleTor.Constants.LoginUserOptions.DoNotConsiderDiscountForGST)
                            STPerDay = roomRentPerDay * stRate / 100;
                        else
                            STPerDay = assVal * stRate / 100;

                        // Runs after STPerDay is set, so the new ST reaches the per-day total.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("AvailNoofRooms") || propertyName.Equals("ReservedRooms"))
                    {
                        // Reads the backing fields, so either count changing gives available minus
                        // reserved.
                        NetAvailRooms = availNoofRooms - reservedRooms;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // The rate is applied in the AssVal branch, so AssVal is recomputed even
                        // when its value stays the same, to make that branch run.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals("STPerDay"))
                    {
                        // Example: 108 per day over 2 days gives ST 216.
                        ST = STPerDay * days;
                    }
                    else if (propertyName.Equals("LuxuryTaxRate"))
                    {
                        decimal asVal = GetAssessableValueForLT();
                        // Rounded to two decimals, e.g. a base of 1000.55 at 12 percent gives
                        // 120.066, stored as 120.07.
                        LuxuryTaxPerDay = Math.Round((asVal * LuxuryTaxRate / 100),2);
                    }
                    else if (propertyName.Equals("AssValForLuxTax"))
                    {
                        decimal asVal = GetAssessableValueForLT();
                        // Same calculation as the LuxuryTaxRate branch; the base is recomputed
                        // rather than read from AssValForLuxTax.
                        LuxuryTaxPerDay = Math.Round((asVal * LuxuryTaxRate / 100), 2);
                    }
                    else if (propertyName.Equals("LuxuryTaxPerDay"))
                    {
                        // Multiplies the rounded per-day amount by Days, so the stay total is not
                        // rounded again.
                        LuxuryTax = LuxuryTaxPerDay * days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // TotalAmount is set first, so Balance is updated before the amount before
                        // taxes.
                        TotalAmount = TotalAmountPerDay * days;

                        // Example: a per-day total of 1262 with STPerDay 162 and no VAT or luxury
                        // tax gives 1100.
                        AmountBeforeTaxesPerDay = TotalAmountPerDay - STPerDay - VATPerDay - LuxuryTaxPerDay;
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // Overpayment floors at zero, e.g. a total of 5000 with 6000 paid gives a
                        // Balance of 0 rather than -1000.
                        if (TotalAmount - AdvancePaid > decimal.Zero)
                        {
                            Balance = TotalAmount - AdvancePaid;
                        }
                        else
                        {
                            Balance = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("AmountBeforeTaxesPerDay"))
                    {
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                    }
                    else if (propertyName.Equals("Cash") || propertyName.Equals("Card"))
                    {
                        // Any of the three parts changing gives the same sum, e.g. 1000 cash, 500
                        // card and 200 advance make 1700.
                        AdvancePaid = cash + card + advance;
                    }
                    else if (propertyName.Equals("Advance"))
                    {
                        AdvancePaid = cash + card + advance;
                    }
                    else if (propertyName.Equals("AdvancePaid"))
                    {
                        if (TotalAmount - AdvancePaid > decimal.Zero)
                        {
                            Balance = TotalAmount - AdvancePaid;
                        }
                        else
                        {
                            Balance = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Days"))
                    {
                        // Each stay total is rebuilt from its stored per-day value, so changing
                        // Days never alters the per-day figures except GuestChargePerDay.
                        RoomRent = roomRentPerDay * days;
                        Disc = discPerDay * days;
                        ST = stPerDay * days;
                        VAT = vatPerDay * days;
                        LuxuryTax = luxuryTaxPerDay * days;
                        FinalDisc = finalDiscPerDay * days;
                        // A zero or negative Days clears the per-day guest charge instead of
                        // dividing by it.
                        if (days > 0)
                            GuestChargePerDay = guestCharge / days;
                        else
                            GuestChargePerDay = decimal.Zero;

                        // GuestChargePerDay may have changed above, so the per-day total is
                        // recomputed, which also resets TotalAmount and Balance.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;

                    }
                    else if (propertyName == "Inclusive")
                    {
                        // GetAssessableValue reads the header's Inclusive flag, while this
                        // object's flag drives GetAssessableValueForLT.
                        AssVal = GetAssessableValue();
                        // Re-fires the name without changing the stored value, only to make the
                        // luxury tax branch recompute with the new flag.
                        FirePropertyChanged("AssValForLuxTax");
                    }
                    else if (propertyName.Equals("ExtraPersons"))
                    {
                        // EPCharges has no branch, so the per-day total is refreshed here.
                        EPCharges = lh.GetExtraPersonChargesInRS(extraPersons);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("ExtraBeds"))
                    {
                        EBCharges = lh.GetExtraBedChargesInRS(extraBeds);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName == "ReservationDate")
                    {
                        // Rates are re-applied for the new date through the view model.
                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName == "IsIGST")
                    {
                        // ST rates are refreshed before the luxury tax rates.
                        CalculateST();
                        CalculateLT();
                    }
                }
            }
        }


        /// <summary>
        /// Hands rate assignment to the view model for a saved room type, i.e. one with an Id above
        /// zero; otherwise it clears the rent and discount rate.
        /// </summary>
        private void SetRoomRentBasedOnRoomType()
        {
            if (RoomType != null)
            {
                if (RoomType.BaseData.Id > 0)
                {
                    _viewModel.AssignRoomRatesByRoomType(RoomType);
                }
                else
                {
                    // Zeroing DiscRate fires its branch, which sets DiscPerDay to zero and
                    // cascades; RoomRentPerDay itself is left as it was.
                    RoomRent = decimal.Zero;
                    DiscRate = decimal.Zero;
                }
            }
            else
            {
                RoomRent = decimal.Zero;
                DiscRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Per-day value that ST is charged on. It returns zero when RoomRentPerDay is not positive
        /// or there is no view model.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (RoomRentPerDay > decimal.Zero)
            {
                if (_viewModel != null)
                {
                    if (_viewModel._headerData.Inclusive)
                    {
                        // Removes the ST share from a rent that includes it, e.g. 1180 at stRate
                        // 18 gives 1180 × 100 / 118 = 1000.
                        return roomRentPerDayMinusDiscPerDay * 100 / (100 + stRate);
                    }
                    else
                    {
                        return roomRentPerDayMinusDiscPerDay;
                    }
                }
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Sums the per-day charges less the final discount. Taxes are added only when the header
        /// is not inclusive, since an inclusive rent already contains them.
        /// </summary>
        private decimal GetTotalAmountPerDay()

        {
            if (_viewModel != null)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    // Example: a discounted rent of 1180, guest charge 200 and no other extras
                    // give 1380 with no tax added.
                    return roomRentPerDayMinusDiscPerDay
                     + guestChargePerDay
                     + complimentaryAmount
                     + epCharges + ebCharges - finalDiscPerDay;
                }
                else {
                    // Example: a discounted rent of 900, STPerDay 162 and guest charge 200, with
                    // the rest zero, give 1262.
                    return roomRentPerDayMinusDiscPerDay + stPerDay
                        + vatPerDay + luxuryTaxPerDay + guestChargePerDay + complimentaryAmount + epCharges + ebCharges - finalDiscPerDay
                        ;
                }
            }
            else
            {
                // Without a view model the header flag cannot be read, so the tax-adding formula
                // is used.
                return roomRentPerDayMinusDiscPerDay + stPerDay
                    + vatPerDay + luxuryTaxPerDay + guestChargePerDay + complimentaryAmount + epCharges + ebCharges - finalDiscPerDay
                    ;
            }
        }



        /// <summary>
        /// Passes the header's TaxesResult to the view model's ST rate handling; nothing happens
        /// without a view model.
        /// </summary>
        private void CalculateST()
        {
            if (_viewModel != null)
            {
                _viewModel.GetServiceTaxRates(_viewModel._headerData.TaxesResult);
            }
        }

        /// <summary>
        /// Same as CalculateST, for the luxury tax rates.
        /// </summary>
        private void CalculateLT()
        {
            if (_viewModel != null)
            {
                _viewModel.GetLuxuryTaxRates(_viewModel._headerData.TaxesResult);
            }
        }


        /// <summary>
        /// Queries the masters stored procedure for one room plan and returns its
        /// ComplimentaryAmount, or 0 when the result is empty or has no child elements.
        /// </summary>
        public decimal GetComplimentaryAmountByRoomPlanningMst(long roomPlanningId)
        {
            decimal complimentaryAmount;
            complimentaryAmount = 0;
            // The request is a Mst element wrapping one MstData element that carries the plan Id
            // in its MstId attribute.
            XElement reqParams = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", roomPlanningId)));
            string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetAllDataForMasters.ToString(), reqParams, TalleTor.LandevelEnums.TransType.RoomPlanningMasterById.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // Parse throws on text that is not well-formed XML.
                XElement root = XElement.Parse(result);
                if (root != null && root.HasElements)
                {
                    // Each child overwrites the amount, so with several rows the last one wins. A
                    // child without the attribute makes Attribute return null and the Value access
                    // throw.
                    foreach (XElement xe in root.Elements())
                    {
                        // Convert.ToDecimal parses using the current culture.
                        complimentaryAmount = Convert.ToDecimal(xe.Attribute("ComplimentaryAmount").Value);
                    }
                }
            }
            return complimentaryAmount;
        }


        /// <summary>
        /// Per-day base for the luxury tax, which includes the complimentary amount. Without a view
        /// model it returns zero.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                // Outside IGST the base ignores the discount, e.g. rent 1000 and complimentary 100
                // give 1100, and a sum that is not positive gives zero.
                if (!isIGST)
                {
                    if (roomRentPerDay + complimentaryAmount > decimal.Zero)
                    {
                        return roomRentPerDay + complimentaryAmount;
                    }
                }
                else
                {
                    // Under IGST the discounted rent is used. When this object's Inclusive is set,
                    // the luxury tax share is removed, e.g. 1120 at rate 12 gives 1000.
                    if (Inclusive)
                        return ((roomRentPerDayMinusDiscPerDay + complimentaryAmount) * 100) / (100 + luxuryTaxRate);
                    else
                        return roomRentPerDayMinusDiscPerDay + complimentaryAmount;
                }
            }
            else
            {
                return decimal.Zero;
            }

            // Reached only when the non-IGST sum is zero or negative.
            return decimal.Zero;
        }
    }
}

/*
 * Holds the body of one room receipt (guest, room, stay, rates, taxes, discounts and payment
 * accounts) as bindable properties that raise change notifications. Each setter stores its value
 * and calls FirePropertyChanged, which first notifies listeners and then, for certain property
 * names, recomputes dependent amounts by assigning other properties. Those assignments fire again,
 * so one edit cascades: days or per-day rates flow into AssVal, AssVal into the per-day taxes and
 * TotalAmountPerDay, and that into TotalAmount and FinalAmount. The owning view model supplies the
 * Inclusive flag from its header and is called back to refresh voucher details and recompute days.
 */
using BrivaVio;
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Setters have no equality check, so every assignment notifies and cascades, even when the
    /// value is unchanged.
    /// </summary>
    public class RoomReceiptsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starting with an empty delegate keeps PropertyChanged non-null, so FirePropertyChanged
        /// runs its recalculation branches even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Set once when the object is built; field initializers do not go through setters, so no
        /// cascade runs until a property is first assigned.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference members start as empty objects, and FirePropertyChanged replaces a null
        /// assignment on most of them, so bindings can read their members without a null check.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string name = string.Empty;
        private string comingFrom = string.Empty;
        private string stayingFor = string.Empty;
        private string mobile = string.Empty;
        private string remarks = string.Empty;
        private DateTime checkOutDate = DateTime.Now;
        /// <summary>
        /// Multiplier that turns each per-day amount into a stay total; zero yields zero totals,
        /// and GuestChargePerDay is then left unchanged.
        /// </summary>
        private int checkIndays = 0;
        private decimal totalAmount = 0;
        private decimal advancePaid = 0;
        private decimal balance = 0;
        private string checkInDate = string.Empty;
        private string checkInTime = string.Empty;
        /// <summary>
        /// Formatted as hours and minutes at construction, while checkInTime starts empty.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private string status = string.Empty;
        private string lastVNo = string.Empty;
        private int select = 0;
        private int grace = 0;
        private decimal roomRent = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal guestCharge = 0;
        private decimal servicesAmount = 0;
        private decimal payment = 0;
        private long checkinTransId = 0;
        private PartyMstData advanceAccount = new PartyMstData();
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private PartyMstData refundAccount = new PartyMstData();
        private PartyMstData customerAccount = new PartyMstData();
        private CommonMstData priceList = new CommonMstData();
        private string rciVoucherNo = string.Empty;
        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData rsIncomeAccount = new PartyMstData();
        /// <summary>
        /// The per-day fields are the inputs of the calculations; RoomRent, Disc, ST, LuxuryTax,
        /// FinalDisc and TotalAmount are derived by multiplying them by checkIndays.
        /// </summary>
        private decimal roomRentPerDay = 0;
        private decimal discPerDay = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private CommonMstData taxClass = new CommonMstData();
        private bool inclusive = false;
        /// <summary>
        /// Plain public fields, so changing them raises no notification and triggers no
        /// recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        private decimal assVal = 0;
        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;
        private decimal finalDisc = 0;
        private decimal finalDiscRate = 0;
        private decimal rciFinalDisc = 0;
        private decimal rciFinalDiscRate = 0;
        private DateTime intermediateDate = DateTime.Now;
        private string intermediateTime = string.Empty;
        private decimal guestChargePerDay = 0;
        private decimal stPerDay = 0;
        private decimal totalAmountPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;
        private decimal finalAmount = 0;
        private CommonMstData occupancyType = new CommonMstData();
        private CommonMstData roomPlanning = new CommonMstData();
        private decimal complimentaryAmount = 0;
        private int extraPersons = 0;
        private int extraBeds = 0;
        private decimal epCharges = 0;
        private decimal ebCharges = 0;
        private decimal dayWiseRoomRent = 0;
        private int basicDays = 0;
        /// <summary>
        /// Needed by the recalculation helpers and by the AssVal, FinalDiscPerDay, GuestCharge,
        /// Grace and extra-charge branches, which call back into it.
        /// </summary>
        private RoomReceiptsViewModel _viewModel;
        /// <summary>
        /// Assigning null is replaced by a new empty object after the null has been announced, so
        /// listeners see two notifications.
        /// </summary>
        public CommonMstData RoomPlanning
        {
            get => roomPlanning;
            set
            {
                roomPlanning = value;
                FirePropertyChanged("RoomPlanning");
            }
        }
        public CommonMstData OccupancyType
        {
            get => occupancyType;
            set
            {
                occupancyType = value;
                FirePropertyChanged("OccupancyType");
            }
        }
        /// <summary>
        /// Added to TotalAmountPerDay as a per-day amount; assigning it recomputes the per-day
        /// total and refreshes voucher details.
        /// </summary>
        public decimal ComplimentaryAmount
        {
            get => complimentaryAmount;
            set
            {
                complimentaryAmount = value;
                FirePropertyChanged("ComplimentaryAmount");
            }
        }
        public int ExtraPersons
        {
            get => extraPersons;
            set
            {
                extraPersons = value;
                FirePropertyChanged("ExtraPersons");
            }
        }
        public int ExtraBeds
        {
            get => extraBeds;
            set
            {
                extraBeds = value;
                FirePropertyChanged("ExtraBeds");
            }
        }
        /// <summary>
        /// Like EBCharges, added per day into TotalAmountPerDay; the counts ExtraPersons and
        /// ExtraBeds take part in no calculation here.
        /// </summary>
        public decimal EPCharges
        {
            get => epCharges;
            set
            {
                epCharges = value;
                FirePropertyChanged("EPCharges");
            }
        }
        public decimal EBCharges
        {
            get => ebCharges;
            set
            {
                ebCharges = value;
                FirePropertyChanged("EBCharges");
            }
        }
        /// <summary>
        /// Derived as TotalAmount plus ServicesAmount whenever either TotalAmountPerDay or
        /// ServicesAmount is assigned.
        /// </summary>
        public decimal FinalAmount
        {
            get => finalAmount;
            set
            {
                finalAmount = value;
                FirePropertyChanged("FinalAmount");
            }
        }
        /// <summary>
        /// Assigning it recomputes FinalDisc for the stay and the per-day total, and refreshes
        /// voucher details.
        /// </summary>
        public decimal FinalDiscPerDay
        {
            get => finalDiscPerDay;
            set
            {
                finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
            }
        }
        /// <summary>
        /// Computed in the AssVal branch, rounded to two places; assigning it sets LuxuryTax for
        /// the whole stay.
        /// </summary>
        public decimal LuxuryTaxPerDay
        {
            get => luxuryTaxPerDay;
            set
            {
                luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }
        /// <summary>
        /// Assigning it sets TotalAmount and FinalAmount, so it is the point where per-day results
        /// become stay totals.
        /// </summary>
        public decimal TotalAmountPerDay
        {
            get => totalAmountPerDay;
            set
            {
                totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }
        public decimal STPerDay
        {
            get => stPerDay;
            set
            {
                stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }
        /// <summary>
        /// Derived by spreading GuestCharge over the days; it has no branch of its own, so
        /// assigning it directly does not update the total until another branch recomputes it.
        /// </summary>
        public decimal GuestChargePerDay
        {
            get => guestChargePerDay;
            set
            {
                guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
        }
        public DateTime IntermediateDate
        {
            get => intermediateDate;
            set
            {
                intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }
        public string IntermediateTime
        {
            get => intermediateTime;
            set
            {
                intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
        }
        /// <summary>
        /// The RCI discount values are stored and announced only; nothing here derives them or uses
        /// them.
        /// </summary>
        public decimal RCIFinalDisc
        {
            get => rciFinalDisc;
            set
            {
                rciFinalDisc = value;
                FirePropertyChanged("RCIFinalDisc");
            }
        }
        public decimal RCIFinalDiscRate
        {
            get => rciFinalDiscRate;
            set
            {
                rciFinalDiscRate = value;
                FirePropertyChanged("RCIFinalDiscRate");
            }
        }
        /// <summary>
        /// Derived as FinalDiscPerDay times days; assigning it directly triggers nothing further.
        /// </summary>
        public decimal FinalDisc
        {
            get => finalDisc;
            set
            {
                finalDisc = value;
                FirePropertyChanged("FinalDisc");
            }
        }
        public decimal FinalDiscRate
        {
            get => finalDiscRate;
            set
            {
                finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }
        public decimal LuxuryTaxRate
        {
            get => luxuryTaxRate;
            set
            {
                luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }
        public decimal LuxuryTax
        {
            get => luxuryTax;
            set
            {
                luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }
        /// <summary>
        /// The assessable value per day: rent after discount, with service tax backed out when the
        /// header is inclusive. Assigning it drives all tax and total recalculation.
        /// </summary>
        public decimal AssVal
        {
            get => assVal;
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        /// <summary>
        /// Only stored and announced; the calculations read the header's Inclusive flag through the
        /// view model instead.
        /// </summary>
        public bool Inclusive
        {
            get => inclusive;
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        public CommonMstData TaxClass
        {
            get => taxClass;
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        /// <summary>
        /// VAT and VATRate have no branch, so changing them affects no other amount here.
        /// </summary>
        public decimal VAT
        {
            get => vat;
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }
        public decimal VATRate
        {
            get => vatRate;
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        /// <summary>
        /// Derived as STPerDay times days; assigning it directly triggers nothing further.
        /// </summary>
        public decimal ST
        {
            get => st;
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }
        /// <summary>
        /// Assigning it recomputes AssVal, which matters only in inclusive mode, where the rate
        /// divides the rent, and then refreshes the taxes.
        /// </summary>
        public decimal STRate
        {
            get => stRate;
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        /// <summary>
        /// Assigning it updates Disc for the stay and recomputes AssVal.
        /// </summary>
        public decimal DiscPerDay
        {
            get => discPerDay;
            set
            {
                discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }
        /// <summary>
        /// Assigning it recomputes RoomRent and AssVal, but DiscPerDay and FinalDiscPerDay keep
        /// their last absolute values; they follow the new rent only when their rates are assigned
        /// again.
        /// </summary>
        public decimal RoomRentPerDay
        {
            get => roomRentPerDay;
            set
            {
                roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }
        public PartyMstData IncomeAccount
        {
            get => incomeAccount;
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }
        public PartyMstData RSIncomeAccount
        {
            get => rsIncomeAccount;
            set
            {
                rsIncomeAccount = value;
                FirePropertyChanged("RSIncomeAccount");
            }
        }
        public string RCIVoucherNo { get => rciVoucherNo; set { rciVoucherNo = value; FirePropertyChanged("RCIVoucherNo"); } }
        public CommonMstData PriceList
        {
            get => priceList;
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        public PartyMstData CustomerAccount
        {
            get => customerAccount;
            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }
        public PartyMstData RefundAccount
        {
            get => refundAccount;
            set
            {
                refundAccount = value;
                FirePropertyChanged("RefundAccount");
            }
        }
        public PartyMstData CashAccount
        {
            get => cashAccount;
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public PartyMstData CardAccount
        {
            get => cardAccount;
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }
        public decimal Cash
        {
            get => cash;
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }
        public decimal Card
        {
            get => card;
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }
        public decimal Refund
        {
            get => refund;
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }
        public PartyMstData AdvanceAccount
        {
            get => advanceAccount;
            set
            {
                advanceAccount = value;
                FirePropertyChanged("AdvanceAccount");
            }
        }

        public long CheckinTransId
        {
            get => checkinTransId;
            set
            {
                checkinTransId = value;
                FirePropertyChanged("CheckinTransId");
            }
        }

        /// <summary>
        /// Assigning it asks the view model to recompute the days from the date and time
        /// difference.
        /// </summary>
        public int Grace
        {
            get => grace;
            set
            {
                grace = value;
                FirePropertyChanged("Grace");
            }
        }

        public string CheckInTime
        {
            get => checkInTime;
            set
            {
                checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }
        public string CheckOutTime { get => checkOutTime; set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); } }

        public int Select
        {
            get => select;
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        public string LastVNo
        {
            get => lastVNo;
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public CommonMstData RoomType
        {
            get => roomType;
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }
        /// <summary>
        /// Auto-properties, so changing the voucher identity raises no notification.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public DateTime Date
        {
            get => date;
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Computed from date on each read; no separate notification is raised for it, only for
        /// Date.
        /// </summary>
        public string DateAsString { get => date.ToString("yyyy-MM-dd"); }
        public string DateAsddMMyyyy { get => date.ToString("dd-MM-yyyy"); }
        public PartyMstData Branch
        {
            get => branch;
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        public CommonMstData Executive
        {
            get => executive;
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public string Name
        {
            get => name;
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }
        public string Status
        {
            get => status;
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }
        public string CheckInDate
        {
            get => checkInDate;
            set
            {
                checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }
        public DateTime CheckOutDate
        {
            get => checkOutDate;
            set
            {
                checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }
        /// <summary>
        /// Read-only views of checkOutDate; only a change notification for CheckOutDate announces
        /// that they may differ.
        /// </summary>
        public string CheckOutDateAsString { get => checkOutDate.ToString("yyyy-MM-dd"); }
        public string CheckOutDateAsddMMyyyy { get => checkOutDate.ToString("dd-MM-yyyy"); }
        public string Mobile
        {
            get => mobile;
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }
        public string ComingFrom
        {
            get => comingFrom;
            set
            {
                comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }
        public string StayingFor
        {
            get => stayingFor;
            set
            {
                stayingFor = value;
                FirePropertyChanged("StayingFor");
            }
        }
        public CommonMstData Room
        {
            get => room;
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }
        public CommonMstData Purpose
        {
            get => purpose;
            set
            {
                purpose = value;
                FirePropertyChanged("Purpose");
            }
        }
        /// <summary>
        /// Assigning it rescales every stay total from the per-day inputs.
        /// </summary>
        public int CheckIndays
        {
            get => checkIndays;
            set
            {
                checkIndays = value;
                FirePropertyChanged("CheckIndays");
            }
        }
        /// <summary>
        /// Derived as TotalAmountPerDay times days; FinalAmount is refreshed only through the
        /// TotalAmountPerDay or ServicesAmount branches.
        /// </summary>
        public decimal TotalAmount
        {
            get => totalAmount;
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
        public decimal RoomRent
        {
            get => roomRent;
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }
        public decimal Disc
        {
            get => disc;
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        /// <summary>
        /// A percentage of the room rent per day; assigning it sets DiscPerDay, for example rent
        /// 1000 at rate 10 gives 100.
        /// </summary>
        public decimal DiscRate
        {
            get => discRate;
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }
        /// <summary>
        /// A charge for the whole stay; assigning it spreads it per day and refreshes totals.
        /// </summary>
        public decimal GuestCharge
        {
            get => guestCharge;
            set
            {
                guestCharge = value;
                FirePropertyChanged("GuestCharge");
            }
        }
        /// <summary>
        /// Added once to the stay total, not multiplied by days.
        /// </summary>
        public decimal ServicesAmount
        {
            get => servicesAmount;
            set
            {
                servicesAmount = value;
                FirePropertyChanged("ServicesAmount");
            }
        }
        public decimal AdvancePaid
        {
            get => advancePaid;
            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }
        public decimal Payment
        {
            get => payment;
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }
        public decimal Balance
        {
            get => balance;
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public decimal DayWiseRoomRent
        {
            get => dayWiseRoomRent;
            set
            {
                dayWiseRoomRent = value;
                FirePropertyChanged("DayWiseRoomRent");
            }
        }

        public int BasicDays
        {
            get => basicDays;
            set
            {
                basicDays = value;
                FirePropertyChanged("BasicDays");
            }
        }

        public string Remarks
        {
            get => remarks;
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// The view model is used without a null check by GetAssessableValue and several branches,
        /// so a non-null one must be passed before any rate or amount is set.
        /// </summary>
        public RoomReceiptsBodyData(RoomReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public bool hitDisc = false;

        /// <summary>
        /// Raises the notification and then, through a chain of name checks, recomputes what
        /// depends on the changed property; at most one branch runs per call, but its assignments
        /// re-enter this method.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // PropertyChanged starts as an empty delegate, so this holds unless a caller removes
            // every handler including that one.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and recomputes nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before any dependent value is recomputed, so during
                    // the handler the derived properties still hold their old values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The null replacement assigns the property again, which re-enters this method
                    // with a non-null value and stops there.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null) Branch = new PartyMstData();
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null) RoomType = new CommonMstData();
                    }
                    else if (propertyName == "Purpose")
                    {
                        if (Purpose == null) Purpose = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null) Executive = new CommonMstData();
                    }
                    else if (propertyName == "OccupancyType")
                    {
                        if (OccupancyType == null) OccupancyType = new CommonMstData();
                    }
                    else if (propertyName == "RoomPlanning")
                    {
                        if (RoomPlanning == null) RoomPlanning = new CommonMstData();
                    }
                    else if (propertyName == "AdvanceAccount")
                    {
                        if (AdvanceAccount == null) AdvanceAccount = new PartyMstData();
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null) CashAccount = new PartyMstData();
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null) CardAccount = new PartyMstData();
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null) IncomeAccount = new PartyMstData();
                    }
                    else if (propertyName == "RSIncomeAccount")
                    {
                        if (RSIncomeAccount == null) RSIncomeAccount = new PartyMstData();
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null) CustomerAccount = new PartyMstData();
                    }
                    else if (propertyName == "CheckIndays")
                    {
                        // Each multiplication reads the per-day fields as they stand; none of them
                        // is recomputed from rates here.
                        RoomRent = roomRentPerDay * checkIndays;
                        Disc = discPerDay * checkIndays;
                        FinalDisc = finalDiscPerDay * this.checkIndays;
                        // Skipped when days are zero to avoid dividing by zero; GuestChargePerDay
                        // then keeps its previous value.
                        if(CheckIndays>0) GuestChargePerDay = guestCharge / checkIndays;
                        // Recomputing AssVal re-runs the AssVal branch even if its value is
                        // unchanged, which refreshes ST, LuxuryTax, TotalAmountPerDay and the
                        // voucher details for the new day count.
                        AssVal = GetAssessableValue();
                        // TotalAmount was already set through the AssVal cascade; this sets it
                        // again from the same per-day total.
                        TotalAmount = totalAmountPerDay * checkIndays;
                    }
                    else if (propertyName == "DiscRate")
                    {
                        // Zero rate clears the discount, so a manually typed DiscPerDay is
                        // overwritten whenever DiscRate is assigned.
                        if (DiscRate != 0) DiscPerDay = roomRentPerDay * discRate / 100;
                        else DiscPerDay = 0;
                    }
                    else if (propertyName == "STRate")
                    {
                        // A new rate reaches the taxes only through the AssVal branch, so AssVal
                        // is reassigned even in exclusive mode, where its value does not change.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "LuxuryTaxRate")
                    {
                        // The luxury tax rate is applied in the AssVal branch, so reassigning
                        // AssVal is how the new rate takes effect.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "RoomRentPerDay")
                    {
                        // RoomRent is updated before AssVal so that the totals recomputed in the
                        // AssVal cascade see the new rent.
                        RoomRent = roomRentPerDay * checkIndays;
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "DiscPerDay")
                    {
                        // Disc is updated before AssVal for the same reason, so the cascade works
                        // from the new discount.
                        Disc = discPerDay * checkIndays;
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "STPerDay")
                    {
                        // ST always follows STPerDay times the current day count.
                        ST = stPerDay * checkIndays;
                    }
                    else if (propertyName == "LuxuryTaxPerDay")
                    {
                        // LuxuryTax always follows LuxuryTaxPerDay times the current day count.
                        LuxuryTax = luxuryTaxPerDay * checkIndays;
                    }
                    else if (propertyName == "AssVal")
                    {
                        // With rent 1000, discount 100 and rate 12 in exclusive mode, AssVal is
                        // 900 and STPerDay is 108; when the option is set, the tax is taken on the
                        // gross rent instead, giving 120.
                        if (LoginUserOptions.DoNotConsiderDiscountForGST) STPerDay = roomRentPerDay * stRate / 100;
                        else STPerDay = assVal * stRate / 100;
                        //========luxurytax=================================
                        decimal assValForLT = GetAssessableValueForLT();
                        // Luxury tax is taken on the rent before discount; for example 1000 at
                        // rate 5 gives 50 per day, rounded to two decimal places.
                        LuxuryTaxPerDay = Math.Round(assValForLT * luxuryTaxRate / 100, 2);
                        // Runs after STPerDay and LuxuryTaxPerDay are set, because the total reads
                        // those fields; reversing the order would total stale taxes.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        // Reached after the TotalAmountPerDay cascade has set TotalAmount and
                        // FinalAmount, so the view model reads the updated totals.
                        _viewModel.FillingOfVoucherDetails();
                    }
                    else if (propertyName.Equals("FinalDiscRate"))
                    {
                        // The rate applies to the gross rent per day, not the rent after the first
                        // discount; 1000 at 5 gives 50.
                        FinalDiscPerDay = roomRentPerDay * FinalDiscRate / 100;
                    }
                    else if (propertyName.Equals("FinalDiscPerDay"))
                    {
                        // FinalDisc for the stay is set before the total, although the total
                        // itself uses only the per-day figure.
                        FinalDisc = finalDiscPerDay * this.checkIndays;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        _viewModel.FillingOfVoucherDetails();
                    }
                    else if (propertyName.Equals("GuestCharge"))
                    {
                        // Same zero-day guard as in the CheckIndays branch; with 300 over 3 days
                        // the per-day charge is 100.
                        if (CheckIndays > 0) GuestChargePerDay = guestCharge / checkIndays;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        _viewModel.FillingOfVoucherDetails();
                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // ServicesAmount is added once for the stay, not per day. A change to
                        // ServicesAmount alone refreshes FinalAmount in its own branch below.
                        TotalAmount = totalAmountPerDay * checkIndays;
                        FinalAmount = totalAmount + servicesAmount;
                    }
                    else if (propertyName.Equals("ServicesAmount"))
                    {
                        // Only the sum is refreshed here; TotalAmount is left as it stands.
                        FinalAmount = totalAmount + servicesAmount;
                    }
                    else if (propertyName.Equals("Grace"))
                    {
                        // The view model owns the date and time logic; any day count it assigns
                        // back will rescale the totals through the CheckIndays branch.
                        _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
                    }
                    else if (propertyName.Equals("ComplimentaryAmount") || propertyName.Equals("EPCharges") 
                        || propertyName.Equals("EBCharges"))
                    {
                        // These charges enter the per-day total directly and do not pass through
                        // AssVal, so taxes are not recomputed.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        _viewModel.FillingOfVoucherDetails();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the base for luxury tax: the gross rent per day, with the luxury tax backed out
        /// when the header is inclusive. Rent of zero or less, or no view model, gives 0.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                if (RoomRentPerDay > 0)
                {
                    if (_viewModel._headerData.Inclusive)
                    {
                        // Example: rent 1000 at rate 5 gives 100000 / 105, about 952.38, whose tax
                        // then rounds to 47.62.
                        return ((roomRentPerDay * 100) / (100 + luxuryTaxRate));
                    }
                    else
                    {
                        return (roomRentPerDay);
                    }
                }
                else return 0;
            }
            else return 0;
        }

        /// <summary>
        /// Sums the per-day charges less both discounts; returns 0 when there is no view model.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (_viewModel != null)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    // In inclusive mode the rent is treated as already containing the taxes, so
                    // STPerDay and LuxuryTaxPerDay are not added; rent 1000 less discount 100
                    // gives 900.
                    return (roomRentPerDay - discPerDay + guestChargePerDay +
                        complimentaryAmount + epCharges + ebCharges - finalDiscPerDay);
                }
                else
                {
                    // Example in exclusive mode: 1000 - 100 + 108 + 50 with no other charges gives
                    // 1058 per day, so TotalAmount is 3174 for 3 days.
                    return (roomRentPerDay - discPerDay + stPerDay + luxuryTaxPerDay
                        + guestChargePerDay + complimentaryAmount + epCharges + ebCharges - finalDiscPerDay);
                }
            }
            else return 0;

        }

        /// <summary>
        /// Returns the rent per day after discount, with service tax backed out when the header is
        /// inclusive; zero or negative rent gives 0.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (RoomRentPerDay > 0)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    // Example: rent 1000, discount 100 and rate 12 give 90000 / 112, about 803.57.
                    return (((roomRentPerDay - discPerDay) * 100) / (100 + stRate));
                }
                else
                {
                    return (roomRentPerDay - discPerDay);
                }
            }
            else return 0;
        }
    }


}

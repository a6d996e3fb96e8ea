/*
 * Holds one line of a room check-out bill and keeps its rent, discount, tax and total figures
 * consistent as inputs change. Each notifying setter stores its value and calls
 * FirePropertyChanged. That method raises the change event and then, keyed on the property name,
 * recomputes dependent values through their own setters. For example, a change flows from Qty or
 * Rate to RoomRentPerDay, then to RoomRent and AssVal, then to the per-day taxes,
 * TotalAmountPerDay and TotalAmount. Per-day figures are multiplied by CheckIndays to give stay
 * totals, and the tax base comes from GetAssessableValue under the header's inclusive setting. The
 * line calls back into the view model passed to its constructor to refresh voucher details and to
 * recount days when Grace changes.
 */
using BrivaVio;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using TalleTor;

using System.Drawing.Printing;
using System.Windows;
using TalleTor.Constants;


namespace PrivoLia
{
    /// <summary>
    /// One check-out bill line. Changing an input property sets off a chain of recalculations
    /// inside FirePropertyChanged, so each setter can update several totals and call back into the
    /// view model.
    /// </summary>
    public class ConHallCheckOutBodyData : INotifyPropertyChanged
    {

        #region Notify Property
        /// <summary>
        /// Starts with an empty handler, so the event can be raised even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion
        /// <summary>
        /// Besides feeding the tax and total helpers, FirePropertyChanged calls
        /// FillingOfVoucherDetails and GetDaysByDateDiffAndTimeDiffForBody on it directly.
        /// </summary>
        private ConHallCheckOutViewModel _viewModel;

        /// <summary>
        /// The view model is needed by the tax and total calculations and gets callbacks from
        /// FirePropertyChanged, so it should not be null once any amount is set.
        /// </summary>
        public ConHallCheckOutBodyData(ConHallCheckOutViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #region Fields
        /// <summary>
        /// Field initializers run at construction, so Date and CheckOutDate both start at the local
        /// time the line was created, including the time of day.
        /// </summary>
        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string name = string.Empty;
        private string stayingFor = string.Empty;
        private string mobile = string.Empty;
        private string remarks = string.Empty;
        private DateTime checkOutDate = DateTime.Now;
        /// <summary>
        /// Stay length in days. It multiplies every per-day figure, so at 0 all the stay totals
        /// built from per-day values come out 0.
        /// </summary>
        private int checkIndays = 0;
        private decimal totalAmount = 0;
        /// <summary>
        /// AdvancePaid, Payment and Balance have no branch in FirePropertyChanged, so this class
        /// does not derive Balance from the other two.
        /// </summary>
        private decimal advancePaid = 0;
        private decimal balance = 0;
        /// <summary>
        /// The check-in date and time are kept as text, unlike CheckOutDate, so no date arithmetic
        /// is done on them here.
        /// </summary>
        private string checkInDate = string.Empty;
        private string checkInTime = string.Empty;
        /// <summary>
        /// Check-out time defaults to the hour and minute when the object is created, in 24-hour
        /// form.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private string status = string.Empty;
        private string lastVNo = string.Empty;
        private int select = 0;
        private int grace = 0;

        /// <summary>
        /// roomRent and disc are stay totals, per-day value times checkIndays, and are set from
        /// FirePropertyChanged branches. RoomRent and Disc have no branch of their own, so
        /// assigning them directly triggers nothing further.
        /// </summary>
        private decimal roomRent = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal payment = 0;
        private long checkinTransId = 0;
        /// <summary>
        /// Account references start as empty objects rather than null. FirePropertyChanged replaces
        /// a null assignment with an empty object for most of them, but RefundAccount, Room,
        /// PriceList and TaxClass are outside that replacement and can stay null if set to null.
        /// </summary>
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

        #endregion

        #region Property Members        

        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData rsIncomeAccount = new PartyMstData();

        /// <summary>
        /// Per-day inputs from which the stay totals are built. roomRentPerDay normally comes from
        /// Qty * Rate and discPerDay from DiscRate, unless either is assigned directly.
        /// </summary>
        private decimal roomRentPerDay = 0;
        private decimal discPerDay = 0;

        /// <summary>
        /// Both rates are percentages. stRate turns AssVal into STPerDay, while vatRate only enters
        /// the inclusive divisor in GetAssessableValue; no VAT amount is derived in this class.
        /// </summary>
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        /// <summary>
        /// Stored only. The calculations read the STRate, VATRate and LuxuryTaxRate properties, not
        /// this object.
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();

        private bool inclusive = false;

        /// <summary>
        /// Public fields, not properties, so changes to these account ids raise no change event.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;

        /// <summary>
        /// Assessable value per day: the rent after the line discount, with ST and VAT taken back
        /// out under inclusive pricing. Every change to it re-derives the per-day taxes and the
        /// total.
        /// </summary>
        private decimal assVal = 0;

        /// <summary>
        /// Luxury tax and final discount each come in rate, per-day and stay-total forms, linked
        /// through FirePropertyChanged branches.
        /// </summary>
        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;
        private decimal finalDisc = 0;
        private decimal finalDiscRate = 0;
        /// <summary>
        /// The RCI discount fields have no branch in FirePropertyChanged and are only stored.
        /// </summary>
        private decimal rciFinalDisc = 0;
        private decimal rciFinalDiscRate = 0;

        /// <summary>
        /// The intermediate date and time are stored only; no calculation in this class reads them.
        /// </summary>
        private DateTime intermediateDate = DateTime.Now;
        private string intermediateTime = string.Empty;



        /// <summary>
        /// Per-day tax and total values. Each has a branch that multiplies it by checkIndays into
        /// its stay total, except vatPerDay and roomRentPerDayMinusDiscPerDay, which only hold what
        /// is assigned to them.
        /// </summary>
        private decimal roomRentPerDayMinusDiscPerDay = 0;
        private decimal vatPerDay = 0;
        private decimal stPerDay = 0;
        private decimal totalAmountPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;

        /// <summary>
        /// Plain public fields with no change notification, so bindings do not see updates to them.
        /// </summary>
        public int isRoomTransfer = 0;

        /// <summary>
        /// Their product is the rent per day: Qty 2 and Rate 1500 give RoomRentPerDay 3000.
        /// </summary>
        private decimal rate = 0;
        private decimal qty = 0;
        /// <summary>
        /// dayWiseRoomRent, basicDays and hitDisc are stored only; no calculation in this class
        /// reads them.
        /// </summary>
        private decimal dayWiseRoomRent = 0;
        private int basicDays = 0;
        public bool hitDisc = false;

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                // Triggers the Qty/Rate branch, which rebuilds the whole chain from RoomRentPerDay
                // down to TotalAmount and the voucher refresh.
                FirePropertyChanged("Rate");
            }
        }
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set
            {
                finalDiscPerDay = value;
                // Recomputes FinalDisc and TotalAmountPerDay, then refreshes voucher details in
                // the view model.
                FirePropertyChanged("FinalDiscPerDay");
            }
        }
        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set
            {
                luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set
            {
                totalAmountPerDay = value;
                // Rebuilds TotalAmount as this value times CheckIndays. Setting it directly
                // bypasses GetTotalAmountPerDay, so the taxes and discounts are not reapplied.
                FirePropertyChanged("TotalAmountPerDay");
            }
        }

        public decimal STPerDay
        {
            get { return stPerDay; }
            set
            {
                stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }
        public decimal VATPerDay
        {
            get { return vatPerDay; }
            set
            {
                vatPerDay = value;
                FirePropertyChanged("VATPerDay");
            }
        }
        public decimal RoomRentPerDayMinusDiscPerDay
        {
            get { return roomRentPerDayMinusDiscPerDay; }
            set
            {
                roomRentPerDayMinusDiscPerDay = value;
                FirePropertyChanged("RoomRentPerDayMinusDiscPerDay");
            }
        }

        public DateTime IntermediateDate
        {
            get { return intermediateDate; }
            set
            {
                intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }
        public string IntermediateTime
        {
            get { return intermediateTime; }
            set
            {
                intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
        }

        public decimal RCIFinalDisc
        {
            get { return rciFinalDisc; }
            set
            {
                rciFinalDisc = value;
                FirePropertyChanged("RCIFinalDisc");
            }
        }

        public decimal RCIFinalDiscRate
        {
            get { return rciFinalDiscRate; }
            set
            {
                rciFinalDiscRate = value;
                FirePropertyChanged("RCIFinalDiscRate");
            }
        }

        public decimal FinalDisc
        {
            get { return finalDisc; }
            set
            {
                finalDisc = value;
                // Also set by the CheckIndays branch from finalDiscPerDay. No further values are
                // derived from it.
                FirePropertyChanged("FinalDisc");
            }
        }
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set
            {
                finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }

        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set
            {
                luxuryTaxRate = value;
                // Re-derives AssVal, whose branch then recomputes LuxuryTaxPerDay with the new
                // rate.
                FirePropertyChanged("LuxuryTaxRate");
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

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                // Even a direct assignment runs the full AssVal branch, including the voucher
                // refresh.
                FirePropertyChanged("AssVal");
            }
        }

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
                // No branch handles VATRate, so a new rate reaches AssVal only on the next change
                // that recomputes it, such as STRate, DiscPerDay or CheckIndays.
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
        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set
            {
                discPerDay = value;
                // Recomputes Disc and AssVal, so the line discount lowers the tax base as well as
                // the total.
                FirePropertyChanged("DiscPerDay");
            }
        }
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set
            {
                roomRentPerDay = value;
                // Recomputes RoomRent and AssVal. DiscPerDay and FinalDiscPerDay are not rebuilt
                // from their rates here, so set the rent before those rates.
                FirePropertyChanged("RoomRentPerDay");
            }
        }

        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        public PartyMstData RSIncomeAccount
        {
            get { return rsIncomeAccount; }
            set
            {
                rsIncomeAccount = value;
                FirePropertyChanged("RSIncomeAccount");
            }
        }

        public string RCIVoucherNo
        {
            get { return rciVoucherNo; }
            set
            {
                rciVoucherNo = value;
                FirePropertyChanged("RCIVoucherNo");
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
        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }
        public PartyMstData RefundAccount
        {
            get { return refundAccount; }
            set
            {
                refundAccount = value;
                FirePropertyChanged("RefundAccount");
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

        public PartyMstData AdvanceAccount
        {
            get { return advanceAccount; }
            set
            {
                advanceAccount = value;
                FirePropertyChanged("AdvanceAccount");
            }
        }
        public long CheckinTransId
        {
            get { return checkinTransId; }
            set
            {
                checkinTransId = value;
                FirePropertyChanged("CheckinTransId");
            }
        }

        public int Grace
        {
            get { return grace; }
            set
            {
                grace = value;
                // Hands the day recount to the view model rather than changing CheckIndays here.
                FirePropertyChanged("Grace");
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

        public string CheckOutTime
        {
            get { return checkOutTime; }
            set
            {
                checkOutTime = value;
                FirePropertyChanged("CheckOutTime");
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

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public CommonMstData RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }
        /// <summary>
        /// The voucher fields are auto-properties and raise no change event.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }        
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
        /// Fixed culture-neutral year-month-day text, independent of how the date is displayed.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Day-first form of the same date, with hyphens and a four-digit year.
        /// </summary>
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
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
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }        
        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }
        public string CheckInDate
        {
            get { return checkInDate; }
            set
            {
                checkInDate = value;                
                FirePropertyChanged("CheckInDate");
            }
        }
        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set
            {
                checkOutDate = value;
                // No branch reacts to CheckOutDate, so changing it does not recount days by
                // itself.
                FirePropertyChanged("CheckOutDate");
            }
        }
        /// <summary>
        /// Same two fixed formats as for Date, applied to the check-out date.
        /// </summary>
        public string CheckOutDateAsString { get { return checkOutDate.ToString("yyyy-MM-dd"); } }
        public string CheckOutDateAsddMMyyyy { get { return checkOutDate.ToString("dd-MM-yyyy"); } }
        public string Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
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
        public CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }
        /// <summary>
        /// A new day count multiplies every per-day figure, so setting it rebuilds all the totals.
        /// </summary>
        public int CheckIndays
        {
            get { return checkIndays; }
            set
            {
                checkIndays = value;
                FirePropertyChanged("CheckIndays");
            }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                // Set by the TotalAmountPerDay branch. Assigning it directly triggers nothing
                // further.
                FirePropertyChanged("TotalAmount");
            }
        }

        public decimal RoomRent
        {
            get { return roomRent; }
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                // Derives DiscPerDay from the rent per day as it stands at this moment: 3000 at
                // 10% gives 300.
                FirePropertyChanged("DiscRate");
            }
        }
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }
        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public decimal DayWiseRoomRent
        {
            get { return dayWiseRoomRent; }
            set
            {
                dayWiseRoomRent = value;
                FirePropertyChanged("DayWiseRoomRent");
            }
        }

        public int BasicDays
        {
            get { return basicDays; }
            set
            {
                basicDays = value;
                FirePropertyChanged("BasicDays");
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
        #endregion
        #region Common events

        /// <summary>
        /// Raises the change event first and only then recalculates, so listeners see the new input
        /// before the values that depend on it. Each dependent value is set through its property,
        /// which re-enters this method, so one input can ripple through several levels. There is no
        /// equality check, so a value that did not change still sets off its whole chain.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // All recalculation sits inside this check, so it runs only while the event has a
            // handler; the empty default handler provides one.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and recalculates nothing. Names are compared
                // exactly and case-sensitively, so a misspelled name only raises the event.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null assignment raises the event with null first, then replaces the value
                    // with an empty object, which raises the event a second time. So these
                    // properties are not left null for long once they are set through the setter.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AdvanceAccount")
                    {
                        if (AdvanceAccount == null)
                        {
                            AdvanceAccount = new PartyMstData();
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
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RSIncomeAccount")
                    {
                        if (RSIncomeAccount == null)
                        {
                            RSIncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Qty" || propertyName == "Rate")
                    {
                        // Rebuilding RoomRentPerDay re-enters here with RoomRentPerDay, which sets
                        // RoomRent and AssVal and, through AssVal, the taxes and totals.
                        RoomRentPerDay = Qty * Rate;
                    }
                    else if (propertyName == "CheckIndays")
                    {
                        // Reads fields, using the new day count for each stay total. FinalDisc is
                        // assigned directly, so the FinalDiscPerDay branch and its voucher refresh
                        // do not run from here.
                        RoomRent = roomRentPerDay * checkIndays;
                        Disc = discPerDay * checkIndays;
                        FinalDisc = finalDiscPerDay * checkIndays;
                        // AssVal runs last so its branch recomputes ST, LuxuryTax and TotalAmount
                        // with the new day count. With 2700 per day exclusive, 12% ST and 2 days,
                        // ST becomes 648.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "DiscRate")
                    {
                        // A zero rate sets DiscPerDay straight to 0, which still re-enters to
                        // reset Disc and AssVal.
                        if (DiscRate != 0)
                            DiscPerDay = ((roomRentPerDay * discRate) / 100);
                        else
                            DiscPerDay = 0;
                    }
                    else if (propertyName == "STRate")
                    {
                        // Needed because stRate is in the inclusive divisor and because STPerDay
                        // is only computed in the AssVal branch: 2700 at 12% gives 324 per day.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "LuxuryTaxRate")
                    {
                        // LuxuryTaxPerDay is only computed in the AssVal branch, so that branch is
                        // re-run even though the luxury tax base does not use AssVal.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "DiscPerDay")
                    {
                        // Disc follows the new per-day discount before AssVal reads discPerDay.
                        Disc = discPerDay * checkIndays;
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "RoomRentPerDay")
                    {
                        RoomRent = roomRentPerDay * checkIndays;
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "STPerDay")
                    {
                        // 324 per day over 2 days gives ST 648. ST has no branch, so this part of
                        // the chain ends here.
                        ST = stPerDay * checkIndays;
                    }
                    else if (propertyName == "LuxuryTaxPerDay")
                    {
                        // 300 per day over 2 days gives LuxuryTax 600; like ST, it ends the chain.
                        LuxuryTax = luxuryTaxPerDay * checkIndays;
                    }
                    else if (propertyName == "AssVal")
                    {
                        // Computed before TotalAmountPerDay, because GetTotalAmountPerDay reads
                        // stPerDay and luxuryTaxPerDay.
                        STPerDay = (assVal * stRate) / 100;
                        decimal assValForLT = GetAssessableValueForLT();
                        // The luxury tax base is the full rent per day before any discount. Only
                        // this result is rounded to 2 places; STPerDay keeps full precision.
                        // Example: 3000 at 10% gives 300.00.
                        LuxuryTaxPerDay = Math.Round(((assValForLT * luxuryTaxRate) / 100), 2);
                        // Its branch sets TotalAmount before the voucher refresh below, so the
                        // view model sees the updated stay total.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        // Runs once for each AssVal or FinalDiscPerDay change, so a single input
                        // change can refresh the voucher details more than once.
                        _viewModel.FillingOfVoucherDetails();
                    }
                    else if (propertyName.Equals("FinalDiscRate"))
                    {
                        // The final discount rate applies to the gross rent per day, not to the
                        // rent after the line discount.
                        FinalDiscPerDay = (roomRentPerDay * finalDiscRate) / 100;
                    }
                    else if (propertyName.Equals("FinalDiscPerDay"))
                    {
                        // The final discount lowers FinalDisc and the total but never enters
                        // GetAssessableValue, so ST is computed on the amount before it.
                        FinalDisc = finalDiscPerDay * checkIndays;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        _viewModel.FillingOfVoucherDetails();
                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // 3324 per day over 2 days gives 6648.
                        TotalAmount = totalAmountPerDay * checkIndays;
                    }
                    else if (propertyName.Equals("Grace"))
                    {
                        _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
                    }
                }
            }
        }
        #endregion
        #region Methods Members
        /// <summary>
        /// Base used for luxury tax. It is the gross rent per day, or 0 when the rent is not
        /// positive or there is no view model.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            // With no view model the base is 0, so LuxuryTaxPerDay becomes 0.
            if (_viewModel != null)
            {
                // Zero or negative rent gives a base of 0. Otherwise the gross rent is used and
                // DiscPerDay is ignored, so 3000 gives 3000.
                if (RoomRentPerDay > 0)
                {
                    return roomRentPerDay;
                }
            }
            else
                return 0;
            return 0;
        }
        /// <summary>
        /// With inclusive pricing, the taxes are already inside the rent and are not added again.
        /// Exclusive example: 3000 - 300 + 324 ST + 300 LT - 0 final discount = 3324 per day.
        /// Returns 0 when there is no view model.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (_viewModel != null)
            {
                // Inclusive example: 3000 - 300 - 0 gives 2700, with no ST or luxury tax added on
                // top.
                if (_viewModel._headerData.Inclusive)
                {
                    return roomRentPerDay - discPerDay - finalDiscPerDay;
                }
                else
                {
                    return roomRentPerDay - discPerDay + stPerDay + luxuryTaxPerDay - finalDiscPerDay;
                }
            }
            else
                return 0;
        }
        /// <summary>
        /// Tax base for one day. With inclusive pricing, the rent after discount already contains
        /// the ST and VAT rates, so it is divided back out. Example: (3000 - 300) * 100 / (100 + 12
        /// + 0) is about 2410.71. Exclusive pricing uses 2700 as is. Returns 0 when the rent is
        /// zero or negative. When the rent is positive it dereferences _viewModel and its header,
        /// so both must be set.
        /// </summary>
        private decimal GetAssessableValue()
        {
            // Zero or negative rent returns 0 before the view model is touched, so a line with no
            // rent works without one.
            if (RoomRentPerDay > 0)
            {
                // The view model header decides inclusive or exclusive pricing here, not this
                // line's own Inclusive property.
                if (_viewModel._headerData.Inclusive)
                {
                    return ((roomRentPerDay - discPerDay) * 100) / (100 + stRate + vatRate);
                }
                else
                {
                    // The exclusive base is the rent less the line discount only: 3000 - 300 =
                    // 2700.
                    return roomRentPerDay - discPerDay;
                }
            }
            else
                return 0;
        }
        #endregion
    }

}

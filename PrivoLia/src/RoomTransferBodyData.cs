/*
 * Holds one row of a room-transfer grid: guest, room and account references plus per-day and
 * whole-stay rent, discount, tax and payment amounts, each exposed as a property that raises
 * PropertyChanged for data binding. Every setter goes through FirePropertyChanged, which raises
 * the event and then, by property name, either swaps a null reference for an empty master-data
 * object or recomputes dependent amounts. Derived values are assigned through their own setters,
 * so one change cascades: DiscPerDay updates AssVal, which updates STPerDay, LuxuryTaxPerDay and
 * TotalAmountPerDay, which update ST, LuxuryTax, TotalAmount and FinalAmount. Whether tax sits
 * inside the rent is read from the owning view model's header data, not from this row's own
 * Inclusive flag.
 */
using System;
using System.Windows;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Row model bound to the room-transfer grid; it depends on its RoomTransferViewModel for the
    /// inclusive-tax setting, the edit mode and the day recalculation after a Grace change.
    /// </summary>
    public class RoomTransferBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Variables & Properties

        /// <summary>
        /// Starts with an empty handler so the event can be raised before any binding subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Owning view model. The calculation helpers read its header's Inclusive flag, and the
        /// Grace branch reads its edit mode and calls back into it.
        /// </summary>
        private RoomTransferViewModel _viewModel;

        #region Rent
    
        private decimal roomRent = 0;
        private decimal assVal = 0;
        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;
        private decimal finalDisc = 0;
        private decimal finalDiscRate = 0;
        private decimal st = 0;
        private decimal stRate = 0;
        private decimal disc = 0;
        private decimal discRate = 0;
        private string name = string.Empty;
        /// <summary>
        /// Reference fields start as empty instances rather than null, so bindings to their members
        /// have an object to read from the start.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        #endregion
        
        #region Tax/Charge

        private CommonMstData priceList = new CommonMstData();
   
        private PartyMstData rsIncomeAccount = new PartyMstData();
    
        private PartyMstData incomeAccount = new PartyMstData();

        private int basicDays = 0;

        private PartyMstData customerAccount = new PartyMstData();

        private CommonMstData taxClass = new CommonMstData();

        private decimal guestCharge = 0;
        private decimal finalAmount = 0;
        private decimal totalAmount = 0;
        private decimal roomRentPerDay = 0;
        private decimal discPerDay = 0;
        private decimal stPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;
        private decimal guestChargePerDay = 0;
        private decimal totalAmountPerDay = 0;
    
        private int checkIndays = 0;
        private decimal balance = 0;
        private string rciVoucherNo = string.Empty;
        #endregion

        #region Payment

        private CommonMstData executive = new CommonMstData();
        private decimal payment = 0;

        private PartyMstData cashAccount = new PartyMstData();
  
        private PartyMstData cardAccount = new PartyMstData();
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private PartyMstData refundAccount = new PartyMstData();
        #endregion

        #region Checkin

   
        /// <summary>
        /// Not used by any calculation in this class; RoomRentPerDay drives the rent totals.
        /// </summary>
        private decimal dayWiseRoomRent = 0;
  
     private CommonMstData roomType = new CommonMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
        private string comingFrom = string.Empty;
        private string stayingFor = string.Empty;
        private string mobile = string.Empty;
        private string status = string.Empty;
        private string lastVNo = string.Empty;
        private int select = 0;
  
    
        private string remarks = string.Empty;
        /// <summary>
        /// Both check-out defaults take the clock reading when the row is constructed, not when it
        /// is saved.
        /// </summary>
        private DateTime checkOutDate = System.DateTime.Now;

        private decimal advancePaid = 0;
        private string checkInDate = string.Empty;
        private string checkInTime = string.Empty;
        /// <summary>
        /// Check-out time as 24-hour hours and minutes text, taken at construction.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", System.DateTime.Now);

        private int grace = 0;
        private decimal servicesAmount = 0;

        private long checkinTransId = 0;

        private PartyMstData advanceAccount = new PartyMstData();
  
        #endregion

        #region Header data

   
        private bool inclusive = false;

        private DateTime date = DateTime.Now;
   
        /// <summary>
        /// These auto-properties bypass FirePropertyChanged, so changing them raises no
        /// notification.
        /// </summary>
        public string VoucherSeries { get; set; }
    
        public int VoucherNo { get; set; }
    
        public string VoucherSeriesNo { get; set; }

        private decimal vatRate = 0;

        private decimal vat = 0;


        /// <summary>
        /// Public fields, not properties, so they raise no change notification and are not bindable
        /// as properties.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
   
        #endregion

        #region Grid columns



        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date");
                
            }
        }
        /// <summary>
        /// Formatted from date on each read. Setting Date raises a notification only for Date, not
        /// for this text form.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }
        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }
        public string Status
        {
            get { return status; }
            set { status = value; FirePropertyChanged("Status"); }
        }
        public string CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; FirePropertyChanged("CheckInDate"); }
        }
         /// <summary>
         /// Only the text forms below are derived from this value. No other member of this class
         /// reads it.
         /// </summary>
         public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; FirePropertyChanged("CheckOutDate"); }
        }
        public string CheckOutDateAsString
        {
            get
            {
                return checkOutDate.ToString("yyyy-MM-dd");
            }
        }
        public string CheckOutDateAsddMMyyyy
        {
            get
            {
                return checkOutDate.ToString("dd-MM-yyyy");
            }
        }

        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }
        public string ComingFrom
        {
            get { return comingFrom; }
            set { comingFrom = value; FirePropertyChanged("ComingFrom"); }
        }
        public string StayingFor
        {
            get { return stayingFor; }
            set { stayingFor = value; FirePropertyChanged("StayingFor"); }
        }
        public CommonMstData Room
        {
            get { return room; }
            set { room = value; FirePropertyChanged("Room"); }
        }
        public CommonMstData Purpose
        {
            get { return purpose; }
            set { purpose = value; FirePropertyChanged("Purpose"); }
        }
        /// <summary>
        /// Stay length in days. Setting it rescales every per-day figure into its whole-stay total.
        /// </summary>
        public int CheckIndays
        {
            get { return checkIndays; }
            set { checkIndays = value; FirePropertyChanged("CheckIndays"); }
        }
     
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }
        /// <summary>
        /// Setting this only notifies. Stay totals come from RoomRentPerDay times CheckIndays, and
        /// setting RoomRentPerDay triggers no recalculation on its own. Totals refresh when
        /// CheckIndays, DiscPerDay, ServicesAmount or another driving property changes.
        /// </summary>
        public decimal RoomRent
        {
            get { return roomRent; }
            set { roomRent = value; FirePropertyChanged("RoomRent"); }
        }
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }
        public decimal GuestCharge
        {
            get { return guestCharge; }
            set { guestCharge = value; FirePropertyChanged("GuestCharge"); }
        }
        /// <summary>
        /// Added to TotalAmount to form FinalAmount, and changing it also reruns the
        /// assessable-value cascade.
        /// </summary>
        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set { servicesAmount = value; FirePropertyChanged("ServicesAmount"); }
        }
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set { advancePaid = value; FirePropertyChanged("AdvancePaid");}
        }
        public decimal Payment
        {
            get { return payment; }
            set { payment = value; FirePropertyChanged("Payment");}
        }
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance");}
        }
        public decimal DayWiseRoomRent
        {
            get { return dayWiseRoomRent; }
            set { dayWiseRoomRent = value; FirePropertyChanged("DayWiseRoomRent");}
        }
        public int BasicDays
        {
            get { return basicDays; }
            set { basicDays = value; FirePropertyChanged("BasicDays"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        #endregion
        #region Tax/Charge

        /// <summary>
        /// Gets or sets the price list.
        /// </summary>
        /// <value>The price list.</value>

        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }



        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set { customerAccount = value; FirePropertyChanged("CustomerAccount"); }
        }
        public PartyMstData RefundAccount
        {
            get { return refundAccount; }
            set { refundAccount = value; FirePropertyChanged("RefundAccount"); }
        }

        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount"); }
        }
    
        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value; FirePropertyChanged("CardAccount"); }
        }
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanged("Cash");}
        }
        public decimal Card
        {
            get { return card; }
            set { card = value; FirePropertyChanged("Card");}
        }
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanged("Refund");}
        }
        public PartyMstData AdvanceAccount
        {
            get { return advanceAccount; }
            set { advanceAccount = value; FirePropertyChanged("AdvanceAccount");}
        }
        public long CheckinTransId
        {
            get { return checkinTransId; }
            set { checkinTransId = value; FirePropertyChanged("CheckinTransId"); }
        }
  
        public int Grace
        {
            get { return grace; }
            set { grace = value; FirePropertyChanged("Grace");}
        }
        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; FirePropertyChanged("CheckInTime"); }
        }
        public string CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); }
        }
        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select");}
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo");}
        }
   
        public CommonMstData RoomType
        {
            get { return roomType; }
            set { roomType = value; FirePropertyChanged("RoomType");}
        }
        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set { incomeAccount = value; FirePropertyChanged("IncomeAccount"); }
        }
        public PartyMstData RSIncomeAccount
        {
            get { return rsIncomeAccount; }
            set { rsIncomeAccount = value; FirePropertyChanged("RSIncomeAccount");}
        }
        public string RCIVoucherNo
        {
            get { return rciVoucherNo; }
            set { rciVoucherNo = value; FirePropertyChanged("RCIVoucherNo");}
        }
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set { roomRentPerDay = value; FirePropertyChanged("RoomRentPerDay");}
        }
        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set { discPerDay = value; FirePropertyChanged("DiscPerDay"); }
        }
        /// <summary>
        /// Setting the rate alone does not recompute ST. The new rate takes effect the next time
        /// AssVal is set.
        /// </summary>
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate");}
        }
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass");}
        }
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive");}
        }
        /// <summary>
        /// Holds a per-day assessable value, because GetAssessableValue works from per-day rent and
        /// discount. Its branch turns it into per-day service and luxury tax.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }
        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set { luxuryTax = value; FirePropertyChanged("LuxuryTax");}
        }
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate");}
        }
        public decimal FinalDisc
        {
            get { return finalDisc; }
            set { finalDisc = value; FirePropertyChanged("FinalDisc"); }
        }
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set { finalDiscRate = value; FirePropertyChanged("FinalDiscRate"); }
        }
        public decimal STPerDay
        {
            get { return stPerDay; }
            set { stPerDay = value; FirePropertyChanged("STPerDay"); }
        }
        public decimal LuxuryTaxPerDay 
        {
            get { return luxuryTaxPerDay; }
            set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay");}
        }
        public decimal FinalDiscPerDay 
        {
            get { return finalDiscPerDay; }
            set { finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay");}
        }
        public decimal GuestChargePerDay 
        {
            get { return guestChargePerDay; }
            set { guestChargePerDay = value; FirePropertyChanged("GuestChargePerDay");}
        }
        public decimal TotalAmountPerDay 
        {
            get { return totalAmountPerDay; }
            set { totalAmountPerDay = value; FirePropertyChanged("TotalAmountPerDay");}
        }
        public decimal FinalAmount
        {
            get { return finalAmount; }
            set { finalAmount = value; FirePropertyChanged("FinalAmount");}
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the view model that the calculation helpers and the Grace branch depend on. Every
        /// other field keeps its declared default.
        /// </summary>
        public RoomTransferBodyData(RoomTransferViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #endregion

        #region Method

        /// <summary>
        /// Notifications the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void FirePropertyChanged(string propertyName)
        {
            // The notification and every recalculation below are skipped when there is no handler
            // or the name is empty.
            if (PropertyChanged == null) return;
            if (string.IsNullOrEmpty(propertyName)) return;
          
            // Listeners are notified before the dependent values below are updated, so at that
            // moment they see the new value beside stale derived values.
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

            // For reference properties, a null assignment is replaced by an empty object.
            // Assigning it re-enters this method with the same name, which now finds a value and
            // stops. Listeners therefore get two notifications, first with null and then with the
            // empty object.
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
            else if (propertyName == "Room")
            {
                if (Room == null)
                {
                    Room = new CommonMstData();
                }
            }
            else if (propertyName == "Purpose")
            {
                if (Purpose == null)
                {
                    Purpose = new CommonMstData();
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
            else if (propertyName == "PriceList")
            {
                if (PriceList == null)
                {
                    PriceList = new CommonMstData();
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
            else if (propertyName == "TaxClass")
            {
                if (TaxClass == null)
                {
                    TaxClass = new CommonMstData();
                }
            }
            else if (propertyName == "CustomerAccount")
            {
                if (CustomerAccount == null)
                {
                    CustomerAccount = new PartyMstData();
                }
            }
            else if (propertyName == "CheckIndays")
            {
                RoomRent = roomRentPerDay * checkIndays;
                Disc = discPerDay * checkIndays;
                FinalDisc = finalDiscPerDay * checkIndays;
                GuestCharge = guestChargePerDay * checkIndays;
                AssVal = GetAssessableValue();
                TotalAmount = totalAmountPerDay * checkIndays;
            }
            else if (propertyName == "DiscPerDay")
            {
                // Discount changes the assessable value, so AssVal is recomputed to push the
                // change through tax and totals.
                Disc = discPerDay * checkIndays;
                AssVal = GetAssessableValue();
            }
            else if (propertyName == "STPerDay")
            {
                // Reached from the AssVal branch or from a direct STPerDay assignment, so the stay
                // total follows the current day count.
                ST = stPerDay * checkIndays;
            }
            else if (propertyName == "LuxuryTaxPerDay")
            {
                LuxuryTax = luxuryTaxPerDay * checkIndays;
            }
            else if (propertyName == "AssVal")
            {
                // Service tax per day on the per-day assessable value, left unrounded. Example:
                // AssVal 1000 at STRate 12 gives 120, and 3 days give ST 360.
                STPerDay = assVal * stRate / 100;

                // The luxury tax base starts from rent before discount, unlike AssVal, and is
                // rounded to two decimals. Both taxes are set before TotalAmountPerDay so the
                // exclusive total includes their new values.
                decimal luxuryBase = GetAssessableValueForLT();
                LuxuryTaxPerDay = Math.Round(luxuryBase * luxuryTaxRate / 100, 2);

                TotalAmountPerDay = GetTotalAmountPerDay();
               
            }
            else if (propertyName.Equals("FinalDiscRate"))
            {
                // Final discount is a percentage of per-day rent before the ordinary discount.
                // Example: 1000 at 5 gives 50 per day, and that assignment cascades into FinalDisc
                // and TotalAmountPerDay.
                FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
            
            }
            else if (propertyName.Equals("FinalDiscPerDay"))
            {
                // The stay total and the per-day grand total are both refreshed. The latter then
                // updates TotalAmount and FinalAmount.
                FinalDisc = finalDiscPerDay * checkIndays;
                TotalAmountPerDay = GetTotalAmountPerDay();
            }
            else if (propertyName.Equals("GuestChargePerDay"))
            {
                GuestCharge = guestChargePerDay * checkIndays;
                TotalAmountPerDay = GetTotalAmountPerDay();
            }
            else if (propertyName.Equals("ServicesAmount"))
            {
                // AssVal's cascade already sets FinalAmount through TotalAmountPerDay. The next
                // line sets it again with the new ServicesAmount.
                AssVal = GetAssessableValue();
                FinalAmount = totalAmount + servicesAmount;
            }
            else if (propertyName.Equals("TotalAmountPerDay"))
            {
                // Example: 1020 per day for 3 days gives 3060. Adding ServicesAmount 200 then
                // gives FinalAmount 3260.
                TotalAmount = totalAmountPerDay * checkIndays;
           
                FinalAmount = totalAmount + servicesAmount;
        
            }
            else if (propertyName.Equals("Grace"))
            {
                // Outside edit mode, a grace change makes the view model recompute the days for
                // this row from the date and time gap. In edit mode the existing day count is
                // kept.
                if (!_viewModel._editMode)
                {
                    _viewModel.GetDaysByDateDiffAndTimeDiffForBody(); // For New Selected Row 
                }

            }
    
        }


        /// <summary>
        /// Per-day grand total. When inclusive, the taxes are already inside the rent and are left
        /// out. Example, exclusive: 1000 − 100 + 108 ST + 120 luxury + 0 − 50 = 1078. The same
        /// figures when inclusive give 850. Returns 0 when there is no view model.
        /// </summary>
        decimal GetTotalAmountPerDay()
        {
            if (_viewModel != null)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    return roomRentPerDay - discPerDay + guestChargePerDay - finalDiscPerDay;
                }
                else
                {

                    return roomRentPerDay - discPerDay + stPerDay + luxuryTaxPerDay + guestChargePerDay - finalDiscPerDay;
                }
            }
            else return 0;
        }

     /// <summary>
     /// Per-day taxable value. When inclusive, it backs service tax out of rent after discount.
     /// Example: (1120 − 0) × 100 / 112 = 1000 at STRate 12. When exclusive, it is rent after
     /// discount. Returns 0 when per-day rent is zero or negative.
     /// </summary>
     decimal GetAssessableValue()
{
    if (RoomRentPerDay > 0)
    {
        if (_viewModel._headerData.Inclusive)
        {
            // 100% ratio: (RoomRent - Disc) * 100 / (100 + STRate%)
            return (roomRentPerDay - discPerDay) * 100 / (100 + stRate);
        }
        else
        {
            
            return roomRentPerDay - discPerDay;
        }
    }

    return 0;
}
        /// <summary>
        /// Luxury tax base. When inclusive, it backs only the luxury rate out of the full per-day
        /// rent, with no discount subtracted. Example: 1120 × 100 / 112 = 1000 at rate 12, giving
        /// LuxuryTaxPerDay 120. Returns 0 with no view model or non-positive rent.
        /// </summary>
        decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                if (RoomRentPerDay > 0)
                {
                    if (_viewModel._headerData.Inclusive)
                    {
                       
                        return roomRentPerDay * 100 / (100 + luxuryTaxRate);
                       
                    }
                    else
                    {
                        return roomRentPerDay ;
                    }
                }
                
            }
            else
            {
                return 0;
            }
            // Reached when a view model exists but per-day rent is not positive.
            return 0;
        }

        #endregion
    }
}

/*
 * Holds the values of one hotel room advance-amount entry as bindable properties. These cover rent
 * per day, total, advance and paid amounts, old and new cash and card figures, refund, round-off,
 * days and a per-day amount. They also cover the company, cash, card and branch accounts, the
 * party, voucher series and identifiers, and display fields. Every setter stores the value and
 * raises PropertyChanged under its own name through a public FirePropertyChanged. Unlike the
 * agreement classes, a null reference is never replaced, and no property is computed from another.
 */
using System.ComponentModel;

namespace PrivoLia.HotelManagementModel
{
    public class HotelRoomAdvanceAmountData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date is text and is stored without parsing or a format check.
        /// </summary>
        private string date = string.Empty;
        private string voucherSeries = string.Empty;
        private string headerVoucherSeries = string.Empty;
        private string menuItemName = string.Empty;
        /// <summary>
        /// Amounts start at zero and are independent. For example, TotalAmount is not set here to
        /// RoomRentPerDay times Days: with 1500 per day for 3 days it stays at whatever the caller
        /// assigns, not 4500.
        /// </summary>
        private decimal roomRentPerDay = 0;
        private decimal totalAmount = 0;
        private decimal advanceAmount = 0;
        private decimal amountPaid = 0;
        private decimal oldCash = 0;
        private decimal oldCard = 0;
        private decimal newCash = 0;
        private decimal advancePay = 0;
        /// <summary>
        /// TransId is a long while MenuItemId and VN are ints, so the two id ranges differ.
        /// </summary>
        private long transId = 0;
        private int menuItemId = 0;
        /// <summary>
        /// Company, the accounts and Branch start as new PartyMstData and Party as a new
        /// CommonMstData, so bindings find objects at first. Assigning null later is kept as null.
        /// </summary>
        private PartyMstData company = new PartyMstData();
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private PartyMstData branch = new PartyMstData();
        private CommonMstData party = new CommonMstData();
        private string remarks = string.Empty;
        private decimal roundoffDr = 0;
        private decimal newRoomRentPerDay = 0;
        private decimal refund = 0;
        /// <summary>
        /// VS and VN are stored and raised under their own names, separately from VoucherSeries and
        /// HeaderVoucherSeries.
        /// </summary>
        private string vS = string.Empty;
        private int vN = 0;
        /// <summary>
        /// RoomRentPerDayAsString is separate from RoomRentPerDay; setting either one neither
        /// updates nor notifies the other.
        /// </summary>
        private string roomRentPerDayAsString = string.Empty;
        private bool isBold = false;
        private int days = 0;
        private decimal sTPerDay = 0;
        /// <summary>
        /// Inclusive and STPerDay are kept as given; no setter here adds STPerDay to a rent or
        /// removes it from one when Inclusive changes.
        /// </summary>
        private bool inclusive = false;

        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        public decimal STPerDay
        {
            get { return sTPerDay; }
            set
            {
                sTPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }
        /// <summary>
        /// Days is not checked, so zero or a negative count is stored as is.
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
        public bool IsBold
        {
            get { return isBold; }
            set
            {
                isBold = value;
                FirePropertyChanged("IsBold");
            }
        }
        public string RoomRentPerDayAsString
        {
            get { return roomRentPerDayAsString; }
            set
            {
                roomRentPerDayAsString = value;
                FirePropertyChanged("RoomRentPerDayAsString");
            }
        }
        public int VN
        {
            get { return vN; }
            set
            {
                vN = value;
                FirePropertyChanged("VN");
            }
        }
        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FirePropertyChanged("VS");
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
        /// NewRoomRentPerDay does not overwrite RoomRentPerDay; both values are kept and notified
        /// separately.
        /// </summary>
        public decimal NewRoomRentPerDay
        {
            get { return newRoomRentPerDay; }
            set
            {
                newRoomRentPerDay = value;
                FirePropertyChanged("NewRoomRentPerDay");
            }
        }
        public decimal RoundoffDr
        {
            get { return roundoffDr; }
            set
            {
                roundoffDr = value;
                FirePropertyChanged("RoundoffDr");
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
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
        public PartyMstData Company
        {
            get { return company; }
            set
            {
                company = value;
                FirePropertyChanged("Company");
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
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        public int MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }
        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        /// <summary>
        /// AdvancePay and AdvanceAmount are separate fields with separate notifications; neither
        /// one follows the other.
        /// </summary>
        public decimal AdvancePay
        {
            get { return advancePay; }
            set
            {
                advancePay = value;
                FirePropertyChanged("AdvancePay");
            }
        }

        /// <summary>
        /// OldCard, OldCash and NewCash are independent inputs; no total is formed from them here.
        /// </summary>
        public decimal OldCard
        {
            get { return oldCard; }
            set
            {
                oldCard = value;
                FirePropertyChanged("OldCard");
            }
        }

        public decimal OldCash
        {
            get { return oldCash; }
            set
            {
                oldCash = value;
                FirePropertyChanged("OldCash");
            }
        }

        public decimal NewCash
        {
            get { return newCash; }
            set
            {
                newCash = value;
                FirePropertyChanged("NewCash");
            }
        }

        public decimal AmountPaid
        {
            get { return amountPaid; }
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }

        public string HeaderVoucherSeries
        {
            get { return headerVoucherSeries; }
            set
            {
                headerVoucherSeries = value;
                FirePropertyChanged("HeaderVoucherSeries");
            }
        }

        public decimal AdvanceAmount
        {
            get { return advanceAmount; }
            set
            {
                advanceAmount = value;
                FirePropertyChanged("AdvanceAmount");
            }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set
            {
                roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }
        public string MenuItemName
        {
            get { return menuItemName; }
            set
            {
                menuItemName = value;
                FirePropertyChanged("MenuItemName");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so outside code can raise a change for any name, such as after editing several
        /// values. The name is not checked against the real properties, and a null or empty name or
        /// no subscriber raises nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}

/*
 * Holds one pending-amount row for a room receipts screen: check-in voucher number, check-in and
 * check-out dates, room, name, the pending amount, an entered amount, a pending id and an int
 * auto-adjust flag. Each setter stores its value and then raises PropertyChanged with its own
 * name. No setter compares against the old value, so equal assignments also raise the event.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    /// <summary>
    /// Only the constructor that takes a RoomReceiptsViewModel exists, so a row cannot be built
    /// without one.
    /// </summary>
    public class PartyPendingsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Dates are kept as plain strings; nothing here parses, checks or orders them.
        /// </summary>
        private string checkInDate = string.Empty;
        private string checkOutDate = string.Empty;
        private string room = string.Empty;
        private string name = string.Empty;
        private decimal pendingAmount = 0;
        private decimal amount = 0;
        RoomReceiptsViewModel _viewModel;
        private string checkInVNo = string.Empty;
        private Int64 pendingId = 0;
        /// <summary>
        /// An int rather than a bool, with no limit on the values it accepts.
        /// </summary>
        private int autoAdjust = 0;
        public int AutoAdjust
        {
            get
            {
                return this.autoAdjust;
            }
            set
            {
                this.autoAdjust = value;
                this.FirePropertyChanged("AutoAdjust");
            }
        }

        /// <summary>
        /// A 64-bit id, so it holds ids beyond the int range.
        /// </summary>
        public Int64 PendingId
        {
            get
            {
                return this.pendingId;
            }
            set
            {
                this.pendingId = value;
                this.FirePropertyChanged("PendingId");
            }
        }

        public string CheckInVNo
        {
            get
            {
                return this.checkInVNo;
            }
            set
            {
                this.checkInVNo = value;
                this.FirePropertyChanged("CheckInVNo");
            }
        }
        public string CheckInDate
        {
            get
            {
                return this.checkInDate;
            }
            set
            {
                this.checkInDate = value;
                this.FirePropertyChanged("CheckInDate");
            }
        }
        public string CheckOutDate
        {
            get
            {
                return this.checkOutDate;
            }
            set
            {
                this.checkOutDate = value;
                this.FirePropertyChanged("CheckOutDate");
            }
        }
        public string Room
        {
            get
            {
                return this.room;
            }
            set
            {
                this.room = value;
                this.FirePropertyChanged("Room");
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// PendingAmount and Amount are independent fields, and no rule here keeps Amount at or
        /// below PendingAmount.
        /// </summary>
        public decimal PendingAmount
        {
            get
            {
                return this.pendingAmount;
            }
            set
            {
                this.pendingAmount = value;
                this.FirePropertyChanged("PendingAmount");
            }
        }

        public decimal Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
                this.FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Starting with an empty handler means the event is never null, so the null check in
        /// FirePropertyChanged always passes and event args are allocated even when no one listens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The given view model reference is stored as passed, including null.
        /// </summary>
        public PartyPendingsData(RoomReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Public here, so outside code can raise a change notice for any non-empty name without
        /// changing a value.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}

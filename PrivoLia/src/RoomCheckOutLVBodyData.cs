/*
 * Holds one row of check-out list data: text Date and Caption, per-column amounts from RoomRent
 * through Others, DayTotal and Balance, plus a Desc with Charges and Credit. Each setter stores
 * its value and raises PropertyChanged with its own name. Nothing is derived here, so DayTotal and
 * Balance hold whatever the caller assigns and any sums across columns or rows are done elsewhere.
 */
using System;
using System.ComponentModel;
using TalleTor;

namespace PrivoLia
{
    public class RoomCheckOutLVBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The date is kept as preformatted text, not a DateTime, so the row shows whatever string
        /// it is given.
        /// </summary>
        private String date = string.Empty;
        private String caption = string.Empty;
        private Decimal roomRent = 0.0M;
        private Decimal disc = 0.0M;
        private Decimal serviceTax = 0.0M;
        private Decimal exBED = 0.0M;
        private Decimal restaurant = 0.0M;
        private Decimal bar = 0.0M;
        private Decimal laundry = 0.0M;
        private Decimal others = 0.0M;
        /// <summary>
        /// Set by callers and never computed from the other columns.
        /// </summary>
        private Decimal dayTotal = 0.0M;
        private Decimal balance = 0.0M;

        private String desc = string.Empty;
        private Decimal charges = 0.0M;
        private Decimal credit = 0.0M;


        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                FirePropertyChanged("Caption");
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

        public string Desc
        {
            get { return desc; }
            set
            {
                desc = value;
                FirePropertyChanged("Desc");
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
        public decimal Credit
        {
            get { return credit; }
            set
            {
                credit = value;
                FirePropertyChanged("Credit");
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

        public decimal ServiceTax
        {
            get { return serviceTax; }
            set
            {
                serviceTax = value;
                FirePropertyChanged("ServiceTax");
            }
        }

        public decimal ExBED
        {
            get { return exBED; }
            set
            {
                exBED = value;
                FirePropertyChanged("ExBED");
            }
        }

        public decimal Restaurant
        {
            get { return restaurant; }
            set
            {
                restaurant = value;
                FirePropertyChanged("Restaurant");
            }
        }

        public decimal Bar
        {
            get { return bar; }
            set
            {
                bar = value;
                FirePropertyChanged("Bar");
            }
        }

        public decimal Laundry
        {
            get { return laundry; }
            set
            {
                laundry = value;
                FirePropertyChanged("Laundry");
            }
        }

        public decimal Others
        {
            get { return others; }
            set
            {
                others = value;
                FirePropertyChanged("Others");
            }
        }

        public decimal DayTotal
        {
            get { return dayTotal; }
            set
            {
                dayTotal = value;
                FirePropertyChanged("DayTotal");
            }
        }

        /// <summary>
        /// Has no initial handler, so the event stays null until something subscribes, and
        /// FirePropertyChanged checks for that before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises nothing for a null or empty name or when there are no subscribers. Unlike
        /// RoomCheckOutDataModify, it has no dependent-value logic.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}

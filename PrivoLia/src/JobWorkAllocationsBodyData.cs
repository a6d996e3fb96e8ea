 /*
  * Holds one job-work allocation row with booking number and date, item, booked, pending and
  * allocated quantities, text fields and two long ids. Each setter raises PropertyChanged so a
  * bound grid stays current. Setting AllocateQty above a positive PendingQty resets it to zero,
  * but only while a listener is attached to the event.
  */
 using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia
{
    public class JobWorkAllocationsBodyData : INotifyPropertyChanged
    {

        string bookingNo = string.Empty;

        public string BookingNo
        {
            get { return bookingNo; }
            set
            {
                bookingNo = value;
                FirePropertyChanges("BookingNo");
            }
        }

        /// <summary>
        /// Defaults to the moment the object is constructed, so a new row already carries the
        /// current date and time.
        /// </summary>
        DateTime bookingDate = DateTime.Now;

        public DateTime BookingDate
        {
            get { return bookingDate; }
            set
            {
                bookingDate = value;
                FirePropertyChanges("BookingDate");
            }
        }

        /// <summary>
        /// The constructor replaces the null default with an empty CommonMstData.
        /// </summary>
        CommonMstData item;

        public CommonMstData Item
        {
            get { return item; }
            set
            {
                item = value;
                FirePropertyChanges("Item");
            }
        }

        decimal bookingQty = 0;

        public decimal BookingQty
        {
            get { return bookingQty; }
            set
            {
                bookingQty = value;
                FirePropertyChanges("BookingQty");
            }
        }

        /// <summary>
        /// PendingQty is read only by the AllocateQty check, so lowering it later does not re-check
        /// an AllocateQty that was already accepted.
        /// </summary>
        decimal pendingQty = 0;


        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }

        decimal allocateQty = 0;
        public decimal AllocateQty
        {
            get { return allocateQty; }
            set
            {
                allocateQty = value;
                FirePropertyChanges("AllocateQty");
            }
        }

        string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        string presentjobwork = string.Empty;
        public string Presentjobwork
        {
            get { return presentjobwork; }
            set
            {
                presentjobwork = value;
                FirePropertyChanges("Presentjobwork");
            }
        }

        string allocatejobwork = string.Empty;
        public string Allocatejobwork
        {
            get { return allocatejobwork; }
            set
            {
                allocatejobwork = value;
                FirePropertyChanges("Allocatejobwork");
            }
        }

        public JobWorkAllocationsBodyData()
        {
            item = new CommonMstData();
        }

        #region Event Fire
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Listeners receive the AllocateQty change before the cap below runs. The reset writes the
        /// field and raises a second event, so a bound view re-reads the capped value.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // The AllocateQty reset below sits inside this check, so with no handler attached any
            // AllocateQty value is kept as set.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                   

                    // Example: with PendingQty 10, setting AllocateQty to 12 raises the event
                    // carrying 12, then stores 0 and raises again. Setting 10 is kept because the
                    // test is strictly greater, and with PendingQty 0 no limit applies at all.
                    if (propertyName == "AllocateQty")
                    {
                        if (pendingQty > 0)
                        {
                            if (allocateQty > pendingQty)
                            {
                                // Writes the field rather than the property, so the reset does not
                                // call this method again.
                                allocateQty = 0;
                                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                            }
                        }
                    }
                }
            }
        }
        #endregion

         /// <summary>
         /// Transid and Pendingid raise PropertyChanged through the same method as the other
         /// setters.
         /// </summary>
         long transid = 0;

         public long Transid
         {
             get { return transid; }
             set { transid = value;
             FirePropertyChanges("Transid");
             }
         }

         long pendingid = 0;


         public long Pendingid
         {
             get { return pendingid; }
             set { pendingid = value;
             FirePropertyChanges("Pendingid");
             }
         }



    }
}

/*
 * Holds one follow-up record as mutable fields: contact details, voucher number, remarks, status,
 * course choice, joining year and contact media, plus a from/to date range. Only FromDate and
 * ToDate raise PropertyChanged when set; every other property is a plain get/set with no
 * notification. The yyyy-MM-dd properties are read-only text views of the two range dates.
 */
using TalleTor.Constants;
using Newtonsoft.Json;
using System;
using System.ComponentModel;


namespace PrivoLia
{
    public class UkraineEnquiryFollowupData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both range dates start at the current local time, including the time of day; the
        /// formatted getters drop that time part.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string date = String.Empty;
        private string followupDate = String.Empty;
        private string voucherNo = String.Empty;
        private string name = String.Empty;
        private string mobile = String.Empty;
        private string email = String.Empty;
        private string remarks = String.Empty;
        private string status = String.Empty;

        /// <summary>
        /// Starts as a new CommonMstData instance, so reading CourseDesiredtoapply gives null only
        /// if null has been assigned to it.
        /// </summary>
        private CommonMstData courseDesiredtoapply = new CommonMstData();
        private string joiningYear = String.Empty;
        private string contactMedia = String.Empty;



        public string JoiningYear
        {
            get { return joiningYear; }
            set { joiningYear = value; }
        }

        public CommonMstData CourseDesiredtoapply
        {
            get { return courseDesiredtoapply; }
            set { courseDesiredtoapply = value; }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            // Setting FromDate notifies listeners by name; a listener bound to FromDateAsyyyyMMdd
            // gets no event of its own.
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }

        public string FromDateAsyyyyMMdd
        {
            // Recomputed on each read, so it always reflects the latest FromDate.
            get { return fromDate.ToString("yyyy-MM-dd"); }
        }

        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            // Setting ToDate always fires the event, even when the new value equals the old one.
            set { toDate = value; FireProperyChanged("ToDate"); }
        }

        public string ToDateAsyyyyMMdd
        {
            get { return toDate.ToString("yyyy-MM-dd"); }
        }

        public string FollowupDate
        {
            get { return followupDate; }
            set { followupDate = value; }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string ContactMedia
        {
            get { return contactMedia; }
            set { contactMedia = value; }
        }





        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires the projerty changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void FireProperyChanged(string propertyName)
        {
            // With no handler attached nothing is raised, and an empty or null name is also
            // skipped.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Fire off the property changed event
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}

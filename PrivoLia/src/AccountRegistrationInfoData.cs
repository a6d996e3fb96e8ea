/*
 * Holds one account's registration details as bindable properties: mostly string identifiers, two
 * int values and a CommonMstData registration type. Every setter stores the value and then calls
 * FirePropertyChanged with its own property name, so bound views refresh after each assignment. No
 * setter compares the old and new values, so assigning the same value again still raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AccountRegistrationInfoData : INotifyPropertyChanged
    {
        #region "Property"
        /// <summary>
        /// Unlike the string fields, mstId has no initializer and stays 0 until a caller sets
        /// MstId.
        /// </summary>
        private long mstId;

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        /// <summary>
        /// String fields start as string.Empty rather than null, so a new instance can be bound or
        /// concatenated without null checks. The setters still accept null.
        /// </summary>
        private string pan = string.Empty;
        public string PAN
        {
            get { return pan; }
            set
            {
                pan = value;
                FirePropertyChanged("PAN");
            }
        }

        private string tin = string.Empty;
        public string TIN
        {
            get { return tin; }
            set
            {
                tin = value;
                FirePropertyChanged("TIN");
            }
        }

        private string gst = string.Empty;
        public string GST
        {
            get { return gst; }
            set
            {
                gst = value;
                FirePropertyChanged("GST");
            }
        }

        private string cst = string.Empty;
        public string CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        private string licenceNo = string.Empty;
        public string LicenceNo
        {
            get { return licenceNo; }
            set
            {
                licenceNo = value;
                FirePropertyChanged("LicenceNo");
            }
        }

        private string ceNo = string.Empty;
        public string CENo
        {
            get { return ceNo; }
            set
            {
                ceNo = value;
                FirePropertyChanged("CENo");
            }
        }

        private string ceDivision = string.Empty;
        public string CEDivision
        {
            get { return ceDivision; }
            set
            {
                ceDivision = value;
                FirePropertyChanged("CEDivision");
            }
        }

        private string aadhaar = string.Empty;
        public string Aadhaar
        {
            get { return aadhaar; }
            set { aadhaar = value; FirePropertyChanged("Aadhaar"); }
        }

        private int disableTCS;
        public int DisableTCS
        {
            get { return disableTCS; }
            set { disableTCS = value; FirePropertyChanged("DisableTCS"); }
        }

        /// <summary>
        /// Starts as a new CommonMstData so GSTRegType is non-null on a fresh object; the setter
        /// does not stop a later null assignment.
        /// </summary>
        private CommonMstData gstRegType = new CommonMstData();
        public CommonMstData GSTRegType
        {
            get { return gstRegType; }
            set { gstRegType = value; FirePropertyChanged("GSTRegType"); }
        }

        private string gstRegister = string.Empty;
        public string GSTRegister
        {
            get { return gstRegister; }
            set { gstRegister = value; FirePropertyChanged("GSTRegister"); }
        }

        private int gstValid;
        public int GSTValid
        {
            get { return gstValid; }
            set { gstValid = value; FirePropertyChanged("GSTValid"); }
        }
        #endregion  
        #region "Event"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty; with no subscribers the call does nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Every setter here passes a literal name that matches its property, so this guard
                // never trips for them.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion  

    }
}

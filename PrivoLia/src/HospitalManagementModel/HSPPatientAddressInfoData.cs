/*
 * Holds a patient's address, contact and personal details as change-notifying properties for
 * binding. Each setter stores its value and raises PropertyChanged under the property's name. The
 * two MstType selections, MstState and MStatus, start as empty objects. If either is set to null,
 * it is swapped back to an empty MstType, but only while a listener is subscribed.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPPatientAddressInfoData : INotifyPropertyChanged
    {
        #region Variables
        private long mstId;

        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string city = string.Empty;
        private string state = string.Empty;
        private string pin = string.Empty;
        private string country = string.Empty;
        private string residenceno = string.Empty;
        private string officeno = string.Empty;
        private string mobileno = string.Empty;
        private string email = string.Empty;
        private string occupation = string.Empty;
        private string remarks = string.Empty;
        private string maritalStatus = string.Empty;
        /// <summary>
        /// Both MstType fields start non-null, so bound views can read their members before
        /// anything is selected.
        /// </summary>
        private MstType mstState = new MstType();
        private MstType mStatus = new MstType();
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every field at its initializer: empty strings, MstId 0 and empty MstType
        /// selections.
        /// </summary>
        public HSPPatientAddressInfoData()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// A null assignment is undone by FirePropertyChanged, which assigns a fresh MstType when a
        /// listener is present.
        /// </summary>
        public MstType MStatus
        {
            get { return this.mStatus; }
            set
            {
                this.mStatus = value;
                this.FirePropertyChanged("MStatus");
            }
        }
        /// <summary>
        /// The same null replacement applies as for MStatus. The State string is a separate
        /// property and is not updated from this selection.
        /// </summary>
        public MstType MstState
        {
            get { return this.mstState; }
            set
            {
                this.mstState = value;
                this.FirePropertyChanged("MstState");
            }
        }
        /// <summary>
        /// Raises its notification like the others; no other property reacts to it.
        /// </summary>
        public long MstId
        {
            get { return this.mstId; }
            set
            {
                this.mstId = value;
                this.FirePropertyChanged("MstId");
            }
        }

        public string Address1
        {
            get { return this.address1; }
            set
            {
                this.address1 = value;
                this.FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return this.address2; }
            set
            {
                this.address2 = value;
                this.FirePropertyChanged("Address2");
            }
        }

        public string Address3
        {
            get { return this.address3; }
            set
            {
                this.address3 = value;
                this.FirePropertyChanged("Address3");
            }
        }

        public string City
        {
            get { return this.city; }
            set
            {
                this.city = value;
                this.FirePropertyChanged("City");
            }
        }

        public string State
        {
            get { return this.state; }
            set
            {
                this.state = value;
                this.FirePropertyChanged("State");
            }
        }

        public string PIN
        {
            get { return this.pin; }
            set
            {
                this.pin = value;
                this.FirePropertyChanged("PIN");
            }
        }

        public string Country
        {
            get { return this.country; }
            set
            {
                this.country = value;
                this.FirePropertyChanged("Country");
            }
        }

        public string ResidenceNo
        {
            get { return this.residenceno; }
            set
            {
                this.residenceno = value;
                this.FirePropertyChanged("ResidenceNo");
            }
        }

        public string OfficeNo
        {
            get { return this.officeno; }
            set
            {
                this.officeno = value;
                this.FirePropertyChanged("OfficeNo");
            }
        }

        public string MobileNo
        {
            get { return this.mobileno; }
            set
            {
                this.mobileno = value;
                this.FirePropertyChanged("MobileNo");
            }
        }

        public string Email
        {
            get { return this.email; }
            set
            {
                this.email = value;
                this.FirePropertyChanged("Email");
            }
        }

        public string Occupation
        {
            get { return this.occupation; }
            set
            {
                this.occupation = value;
                this.FirePropertyChanged("Occupation");
            }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// A separate string; setting MStatus does not change it, and setting it does not change
        /// MStatus.
        /// </summary>
        public string MaritalStatus
        {
            get { return this.maritalStatus; }
            set
            {
                this.maritalStatus = value;
                this.FirePropertyChanged("MaritalStatus");
            }
        }
        #endregion

        #region INotify Interface Methods
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for a non-empty name, then replaces a null MstState or MStatus.
        /// With no subscriber, both the event and the replacement are skipped and a null stays in
        /// place.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning the new MstType re-enters this method and raises a second
                    // notification for MstState with the non-null value; the inner call's check
                    // then finds it set and stops.
                    if (propertyName.Equals("MstState"))
                    {
                        if (MstState == null)
                        {
                            MstState = new MstType();
                        }
                    }
                    // Checked separately from the MstState branch, though a given name can match
                    // only one of them.
                    if (propertyName.Equals("MStatus"))
                    {
                        if (MStatus == null)
                        {
                            MStatus = new MstType();
                        }
                    }
                }
            }
        }
        #endregion
    }
}

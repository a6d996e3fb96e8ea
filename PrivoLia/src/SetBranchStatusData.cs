/*
 * Holds the status settings for one branch as a bindable object: the branch record, a numeric
 * branch code id, the LK and SystemCode strings, and an integer Status. Each setter stores its
 * value and then calls FireProperyChanged. That method notifies handlers and replaces a null
 * Branch with a new empty PartyMstData.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class SetBranchStatusData:INotifyPropertyChanged
    {
        private PartyMstData branch=new PartyMstData();
        private int branchCodeId = 0;
        private string lk = string.Empty;
        private string systemCode = string.Empty;
        /// <summary>
        /// Status starts at 0; this class gives the number no fixed set of values.
        /// </summary>
        private int status = 0;

        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FireProperyChanged("Branch");
            }
        }
        public int BranchCodeId
        {
            get
            {
                return branchCodeId;
            }
            set
            {
                branchCodeId = value;
                FireProperyChanged("BranchCodeId");
            }
        }
        public string LK
        {
            get
            {
                return lk;
            }
            set
            {
                lk = value;
                FireProperyChanged("LK");
            }
        }
        public string SystemCode
        {
            get
            {
                return systemCode;
            }
            set
            {
                systemCode = value;
                FireProperyChanged("SystemCode");
            }
        }
        public int Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                FireProperyChanged("Status");
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing without a subscriber or with an empty name. A null Branch is swapped for a
        /// new PartyMstData through the setter, so handlers get Branch twice: first with null, then
        /// with the new object.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {

                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Holds a client registration record (a code, an MstType client type, an int Active flag, a system
 * name and remarks) as a bindable object that raises PropertyChanged after every assignment.
 * Setters store the value and then notify, without comparing it to the old value.
 * FirePropertyChanged replaces a null ClientType with a new MstType, but only while a handler is
 * subscribed.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ClientRegistratonData : INotifyPropertyChanged
    {
        private string clientCode = string.Empty;
        private MstType clientType = new MstType();
        /// <summary>
        /// Stored as an int rather than a bool; no check limits it to particular values.
        /// </summary>
        private int active = 0;
        private string systemName = string.Empty;
        private string remarks = string.Empty;

        public ClientRegistratonData()
        {
        }

        #region Public Properties

        public int Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
                FirePropertyChanged("Active");
            }
        }

        public MstType ClientType
        {
            get
            {
                return clientType;
            }
            set
            {
                clientType = value;
                FirePropertyChanged("ClientType");
            }
        }

        public string ClientCode
        {
            get
            {
                return clientCode;
            }
            set
            {
                clientCode = value;
                FirePropertyChanged("ClientCode");
            }
        }

        public string SystemName
        {
            get
            {
                return systemName;
            }
            set
            {
                systemName = value;
                FirePropertyChanged("SystemName");
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        #endregion Public Properties

        #region NotifyChange Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies only when a handler is attached and the name is non-empty. For "ClientType", a
        /// null value is replaced after the event; the replacement re-enters the setter and raises
        /// a second "ClientType" event, which stops because the value is then non-null. Without
        /// subscribers a null ClientType stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));

                    if (!String.IsNullOrEmpty(propertyName))
                    {
                        if (propertyName.Equals("ClientType"))
                        {
                            if (this.ClientType == null)
                            {
                                this.ClientType = new MstType();
                            }
                        }                        
                    }
                }
            }
        }

        #endregion NotifyChange Member
    }

}

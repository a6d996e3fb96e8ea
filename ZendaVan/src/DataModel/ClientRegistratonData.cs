/*
 * Holds one client's registration fields as a bindable object: each property setter stores its
 * value and then raises PropertyChanged with that property's name, even when the value is
 * unchanged. Fields start as empty strings, zero or a new MstType, so reads before any set return
 * those defaults.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace ZendaVan.DataModel
{
    public class ClientRegistratonData : INotifyPropertyChanged
    {
        private string clientCode = string.Empty;
        public int Active
        {
            get { return active; }
            set
            {
                active = value;
                this.FirePropertyChanged("Active");
            }
        }

        public MstType ClientType
        {
            get { return clientType; }
            set
            {
                clientType = value;
                this.FirePropertyChanged("ClientType");
            }
        }


        public string ClientCode
        {
            get { return clientCode; }
            set
            {
                clientCode = value;
                this.FirePropertyChanged("ClientCode");
            }
        }

        public string SystemName
        {
            get { return systemName; }
            set
            {
                systemName = value;
                this.FirePropertyChanged("SystemName");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty, so with no
        /// subscribers nothing below runs.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {

            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (!String.IsNullOrEmpty(propertyName))
                    {
                        if (propertyName.Equals("ClientType"))
                        {
                            // A null ClientType is replaced by a new MstType after the event; that
                            // assignment re-enters the setter and raises ClientType a second time,
                            // then stops because the value is no longer null. Without subscribers,
                            // a null set here stays null.
                            if (ClientType == null)
                            {
                                ClientType = new MstType();
                            }
                        }
                    }
                }
            }
        }

        private MstType clientType = new MstType();
        private int active = 0;
        private string systemName = string.Empty;
        private string remarks = string.Empty;
    }
}

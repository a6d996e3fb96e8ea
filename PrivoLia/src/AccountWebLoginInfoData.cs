/*
 * Holds a numeric id, a login name and a password; each setter stores its value, then raises
 * PropertyChanged with that property's name, so bound listeners see every assignment, even an
 * unchanged one.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AccountWebLoginInfoData : INotifyPropertyChanged
    {
        public long MstId 
        {
            get { return this.mstId; }
            set { this.mstId = value; FirePropertyChanged("MstId"); }
        }

        public string LoginName
        {
            get { return this.loginName; }
            set { this.loginName = value; FirePropertyChanged("LoginName"); }
        }

        public string LoginPassword
        {
            get { return this.loginPassword; }
            set { this.loginPassword = value; FirePropertyChanged("LoginPassword"); }
        }

        private long mstId;
        /// <summary>
        /// Both strings start as empty rather than null until a setter runs.
        /// </summary>
        private string loginName = string.Empty;
        private string loginPassword = string.Empty;


        public AccountWebLoginInfoData()
        {
        }

        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the event field is null, so raising is skipped.
            if (this.PropertyChanged != null)
            {
                // A null or empty name is never raised.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

/*
 * Holds a company's setup settings as bindable properties: server and database names, versions,
 * paths, the accounting year range, passwords and database type and mode. Each setter stores its
 * value and then calls FirePropertyChanged with the property's name. FirePropertyChanged raises
 * PropertyChanged only when a handler is attached. It also has side effects: after a CompanyName
 * notification it derives DataBaseName from the company name, and after an IsZRA notification it
 * replaces a null IsZRA with a new EnumData. Because both side effects sit inside the subscriber
 * check, they happen only while something is listening.
 */
using System;
using System.ComponentModel;

namespace DorriRio
{
    public class SetUpData : INotifyPropertyChanged
    {
        #region "Propeties"
        /// <summary>
        /// Company Name
        /// </summary>
        private string companyName = string.Empty;
        /// <summary>
        /// Stored as given: the value is a string, and nothing here parses or checks it as a date.
        /// </summary>
        public string LCurrentDate
        {
            get { return lCurrentDate; }
            set
            {
                lCurrentDate = value;
                FirePropertyChanged("LCurrentDate");
            }
        }
        /// <summary>
        /// Path
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                path = value;
                FirePropertyChanged("Path");
            }
        }
        /// <summary>
        /// Release Location
        /// </summary>
        public string ReleaseLocation
        {
            get { return releaseLocation; }
            set
            {
                releaseLocation = value;
                FirePropertyChanged("ReleaseLocation");
            }
        }
        /// <summary>
        /// Current Version
        /// </summary>
        public string CurrentVersion
        {
            get { return currentVersion; }
            set
            {
                currentVersion = value;
                FirePropertyChanged("CurrentVersion");
            }
        }
        /// <summary>
        /// Current Minor Version
        /// </summary>
        public string CurrentMinorVersion
        {
            get { return currentMinorVersion; }
            set
            {
                currentMinorVersion = value;
                FirePropertyChanged("CurrentMinorVersion");
            }
        }
        /// <summary>
        /// System Code
        /// </summary>
        private string systemCode = string.Empty;
        public string SystemCode
        {
            get { return systemCode; }
            set
            {
                systemCode = value;
                FirePropertyChanged("SystemCode");
            }
        }
        /// <summary>
        /// Accounting Year End Date
        /// </summary>
        private DateTime accountingYearToDate = DateTime.Now;
        /// <summary>
        /// Both accounting dates start at DateTime.Now when the instance is created, time of day
        /// included, so they are equal until set; nothing here keeps the start date before the end
        /// date.
        /// </summary>
        public DateTime AccountingYearToDate
        {
            get { return accountingYearToDate; }
            set 
            { 
                accountingYearToDate = value;
                FirePropertyChanged("AccountingYearToDate");
            }
        }

      /// <summary>
      /// Accounting Year End As String Date
      /// </summary>
        public string AccountingYearToDateAsyyyyMMdd
        {
            // Read-only and never raised under its own name, so a listener sees a new value only
            // by re-reading after the AccountingYearToDate notification.
            get { return accountingYearToDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        ///  Accounting Year Start Date
        /// </summary>
        private DateTime accountingYearFromDate = DateTime.Now;
        public DateTime AccountingYearFromDate
        {
            get { return accountingYearFromDate; }
            set 
            { 
                accountingYearFromDate = value;
                FirePropertyChanged("AccountingYearFromDate");
            }
        }
        /// <summary>
        /// Accounting Year Start As String Date
        /// </summary>
        public string AccountingYearFromDateAsyyyyMMdd
        {
            // The custom format gives a four-digit year and a two-digit month and day joined by
            // hyphens, formatted with the current culture; as with the end date, it has no
            // notification of its own.
            get { return accountingYearFromDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Database Name
        /// </summary>
        private string dataBaseName = string.Empty;
        public string DataBaseName
        {
            get { return dataBaseName; }
            set
            {
                dataBaseName = value;
                FirePropertyChanged("DataBaseName");
            }
        }
        /// <summary>
        /// Server Name
        /// </summary>
        private string serverName = string.Empty;
        public string ServerName
        {
            get { return serverName; }
            set
            {
                serverName = value;
                FirePropertyChanged("ServerName");
            }
        }

        /// <summary>
        /// Confirm Password
        /// </summary>
        private string confirmPassword = string.Empty;
        /// <summary>
        /// Kept exactly as entered; nothing in this class compares it with AdminPassword.
        /// </summary>
        public string ConfirmPassword
        {
            get { return confirmPassword; }
            set
            {
                confirmPassword = value;
                FirePropertyChanged("ConfirmPassword");
            }
        }
        /// <summary>
        /// Admin Password
        /// </summary>
        private string adminPassword = string.Empty;
        public string AdminPassword
        {
            get { return adminPassword; }
            set
            {
                adminPassword = value;
                FirePropertyChanged("AdminPassword");
            }
        }
        /// <summary>
        /// Company Name
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
            set
            {
                companyName = value;
                FirePropertyChanged("CompanyName");
            }
        }
        /// <summary>
        /// Licence Key
        /// </summary>
        private string licenceKey = string.Empty;
        private string currentVersion = string.Empty;
        private string currentMinorVersion = string.Empty;
        private string path = string.Empty;
        private string dbType = string.Empty;
        private string lCurrentDate=string.Empty;
        /// <summary>
        /// DBMode is the only string setting with a non-empty default, "Online"; the others start
        /// empty.
        /// </summary>
        private string dbMode = "Online";
        private string releaseLocation = string.Empty;
        public string DBType
        {
            get { return dbType; }
            set
            {
                dbType = value;
                FirePropertyChanged("DBType");
            }
        }
        public string DBMode
        {
            get { return dbMode; }
            set
            {
                dbMode = value;
                FirePropertyChanged("DBMode");
            }
        }
        /// <summary>
        /// If this is set to null, listeners are notified while the value is still null; only
        /// afterwards does FirePropertyChanged put a new EnumData in the field, without raising a
        /// second notification.
        /// </summary>
        public EnumData IsZRA
        {
            get { return iszra; }
            set
            {
                iszra = value;
                FirePropertyChanged("IsZRA");
            }
        }
        /// <summary>
        /// Starts non-null, so IsZRA is null only after a caller assigns null and before
        /// FirePropertyChanged replaces it.
        /// </summary>
        private EnumData iszra=new EnumData();

        #endregion

        #region "Events"

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Property Changed Event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached this whole method does nothing, so neither DataBaseName
            // derivation nor the IsZRA null replacement takes place.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("CompanyName"))
                    {
                        if (!string.IsNullOrEmpty("CompanyName"))
                        {

                            // Runs after listeners have seen the CompanyName change. The call sets
                            // DataBaseName through its setter, which re-enters this method and
                            // raises a DataBaseName notification. Any DataBaseName assigned
                            // earlier is overwritten whenever CompanyName is set while listened
                            // to.
                            AssignDBwithoutSpecialCharcters(companyName);
                        }
                    }
                    if (propertyName.Equals("IsZRA"))
                    {
                        if (IsZRA == null)
                        {
                            iszra = new EnumData();
                        }
                    }
                }
            }
        }


        #endregion
        /// <summary>
        /// Builds the database name by keeping, in order, only characters that char.IsLetterOrDigit
        /// accepts. For example, "Acme &amp; Sons, Ltd." gives "AcmeSonsLtd"; accented and other
        /// Unicode letters are kept, and a name of only symbols gives an empty string. A null
        /// company throws when the loop enumerates it. Being public, it can also be called
        /// directly, regardless of subscribers.
        /// </summary>
        public void AssignDBwithoutSpecialCharcters(string company)
        {
            string db = string.Empty;
            foreach (var item in company)
            {
                if(char.IsLetterOrDigit(item))
                {
                    db = db + item.ToString();
                }
            }
            // Assigns through the property so that listeners are told of the derived name.
            DataBaseName=db;
        }

    }
}

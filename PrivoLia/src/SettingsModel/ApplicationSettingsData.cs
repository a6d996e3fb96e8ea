/*
 * Holds application display settings as text (screen size and font type, style and size) along
 * with a user record. The four text properties raise PropertyChanged on set; User starts as an
 * empty CommonMstData and is replaced without notification.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.SettingsModel
{
    public class ApplicationSettingsData : INotifyPropertyChanged
    {
        private CommonMstData user = new CommonMstData();
        private string appScreenSize=string.Empty;
        private string appFontType=string.Empty;
        private string appFontStyle=string.Empty;
        private string appFontSize=string.Empty;

        public CommonMstData User
        {
            get { return user; }
            // Replacing User raises no PropertyChanged, and a null value is stored as given.
            set { user = value; }
        }
        public string AppScreenSize
        {
            get { return appScreenSize; }
            set { appScreenSize = value;
            FireProperyChanged("AppScreenSize");
            }
        }
        public string AppFontType
        {
            get { return appFontType; }
            set { appFontType = value;
            FireProperyChanged("AppFontType");
            }
        }
        public string AppFontStyle
        {
            get { return appFontStyle; }
            set { appFontStyle = value;
            FireProperyChanged("AppFontStyle");
            }
        }
        public string AppFontSize
        {
            get { return appFontSize; }
            set { appFontSize = value;
            FireProperyChanged("AppFontSize");
            }
        }
        #region Event Handlers
        public event PropertyChangedEventHandler PropertyChanged;
        private void FireProperyChanged(string propertyName)
        {
            // With no handler attached the setters just store their text; the empty-name guard
            // below is never hit by the four fixed names passed.
            if (PropertyChanged == null)
                return;

            if (!String.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
        #endregion
}

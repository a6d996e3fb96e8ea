using System;
using System.Linq;
using System.ComponentModel;
using TalleTor.Constants;

namespace TalleTor.SettingsModel
{
    /// <summary>
    /// Fields belonging to this class can be 
    /// stored on disk and loaded from there
    /// in the form of an XML file.
    /// </summary>
    public class ApplicationSettingsData : INotifyPropertyChanged
    {
        // Members

        /// <summary>
        /// User data.
        /// </summary>
        private CommonMstData user = new CommonMstData();

        /// <summary>
        /// Data for Application's screen size.
        /// </summary>
        private string appScreenSize = string.Empty;

        /// <summary>
        /// Data for Application's Font Type 
        /// </summary>
        private string appFontType = string.Empty;

        /// <summary>
        /// Data for Application's Font Style 
        /// </summary>
        private string appFontStyle = string.Empty;

        /// <summary>
        /// Data for Application's Font Size 
        /// </summary>
        private string appFontSize = string.Empty;

        /// <summary>
        /// Gets or sets the user data.
        /// </summary>
        public CommonMstData User
        {
            get
            {
                return user;
            }
            set
            {
                // Replacing User raises no change notification, unlike the four string setters,
                // and a null value is stored as given.
                user = value;
            }
        }

        /// <summary>
        /// Gets or sets the Application's screen size.
        /// </summary>
        public string AppScreenSize
        {
            get
            {
                return this.appScreenSize;
            }
            set
            {
                // No null or equality check: any value, including null or the current one, is
                // stored and handed on to FireProperyChanged.
                appScreenSize = value;
                // The literal must stay equal to the property name; a rename has to be made in
                // both places, as the compiler won't catch a mismatch.
                this.FireProperyChanged("AppScreenSize");
            }
        }

        /// <summary>
        /// Gets or sets the Application's Font Type.
        /// </summary>
        public string AppFontType
        {
            get
            {
                return this.appFontType;
            }
            set
            {
                appFontType = value;
                this.FireProperyChanged("AppFontType");
            }
        }

        /// <summary>
        /// Gets or sets the Application's Font Style.
        /// </summary>
        public string AppFontStyle
        {
            get
            {
                return this.appFontStyle;
            }
            set
            {
                appFontStyle = value;
                this.FireProperyChanged("AppFontStyle");
            }
        }

        /// <summary>
        /// Gets or sets the Application's Font Size.
        /// </summary>
        public string AppFontSize
        {
            get
            {
                return this.appFontSize;
            }
            set
            {
                appFontSize = value;
                this.FireProperyChanged("AppFontSize");
            }
        }

        // Handlers
        #region PropertyChanged Events

        /// <summary>
        /// Handles a property change; no notification is raised.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void FireProperyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // Both checks must pass before anything further; with no subscriber or an empty
                // name the call returns at once.
                if (!string.IsNullOrEmpty(propertyName))
                {
                }
            }
        }

        /// <summary>
        /// PropertyChanged handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion PropertyChanged Events

    }
}

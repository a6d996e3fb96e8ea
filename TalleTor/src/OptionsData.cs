/*
 * Holds one option for data binding: its name, an on/off flag and a module string. Each setter
 * stores the field and then raises PropertyChanged with the property's own name.
 */
using System.ComponentModel;

namespace TalleTor
{
    public class OptionsData : INotifyPropertyChanged
    {
        #region Fields 

        private string optionName = string.Empty;

        /// <summary>
        /// Options start disabled with empty strings, so a new instance holds no null text.
        /// </summary>
        private bool enable = false;

        private string module = string.Empty;

        #endregion Fields

        #region Public Properties

        public string OptionName
        {
            get
            {
                return optionName;
            }
            set
            {
                optionName = value;
                FirePropertyChanges("OptionName");
            }
        }

        public bool Enable
        {
            get
            {
                return enable;
            }
            set
            {
                enable = value;
                FirePropertyChanges("Enable");
            }
        }

        public string Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
                FirePropertyChanges("Module");
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Notifies only when a handler is attached and the name is non-empty. The setters always
        /// pass their own names, and assigning an unchanged value still notifies.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion Private Methods

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events
    }
}

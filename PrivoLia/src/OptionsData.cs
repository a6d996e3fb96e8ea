/*
 * Holds one named option with an on/off flag and the module it belongs to, raising PropertyChanged
 * with each property's name when it is set; the strings start empty and the flag starts false.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class OptionsData : INotifyPropertyChanged
    {
        private string optionName = string.Empty;
        private bool enable=false;
        private string module = string.Empty;

        public string OptionName
        {
            get { return optionName; }
            set { optionName = value;
            FirePropertyChanges("OptionName");
            }
        }
        public bool Enable
        {
            get { return enable; }
            set { enable = value; FirePropertyChanges("Enable"); }
        }
        public string Module
        {
            get { return module; }
            set { module = value; FirePropertyChanges("Module"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            // With no handler attached nothing is raised and setters store values silently; the
            // empty-name guard below is never hit by the three fixed names passed.
            if (PropertyChanged == null)
                return;

            if (!String.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}

/*
 * Holds a color's name and code as strings, both starting empty, and notifies bound views each
 * time either setter runs.
 */
using System;
using System.ComponentModel;


namespace ZendaVan.Tools
{
    public class FusilMobileAppColors : INotifyPropertyChanged
    {
        string colorName = String.Empty;
        public string ColorName
        {
            get { return colorName; }
            set
            {
                colorName = value;
                OnPropertyChanged("ColorName");
            }
        }


        string colorCode = String.Empty;
        public string ColorCode
        {
            get { return colorCode; }
            set
            {
                colorCode = value;
                OnPropertyChanged("ColorCode");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters do not compare the old and new values, so assigning the same string again still
        /// raises an event. Nothing is raised while no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}

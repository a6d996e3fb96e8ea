/*
 * Holds four editable strings, Data, Member, Query and Title, each starting empty, and raises
 * PropertyChanged with the property's name after every assignment so that bound views refresh. The
 * value is stored first, so handlers always read the new one.
 */
using System.ComponentModel;

namespace IxneTor
{
    public class AddFIColumnData : INotifyPropertyChanged
    {
        private string data = string.Empty;
        private string member = string.Empty;
        private string query = string.Empty;
        private string title = string.Empty;

        public string Data
        {
            get { return data; }
            set {
                data = value;
                FirePropertyChanged("Data");
            }
        }
        public string Member
        {
            get { return member; }
            set {
                member = value;
                FirePropertyChanged("Member");
            }
        }
        public string Query
        {
            get { return query; }
            set {
                query = value;
                FirePropertyChanged("Query");
            }
        }
        public string Title
        {
            get { return title; }
            set {
                title = value; 
                FirePropertyChanged("Title"); 
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. It
        /// fires even when the new value equals the old one, because the setters do not compare
        /// values.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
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

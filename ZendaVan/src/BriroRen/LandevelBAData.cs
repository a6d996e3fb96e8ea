/*
 * Carries a query string and an integer MultiBranch value for data binding; each setter stores the
 * value and raises PropertyChanged with its property name.
 */
using System;
using System.ComponentModel;

namespace ZendaVan.BriroRen
{
    public class LandevelBAData:INotifyPropertyChanged
    {
        #region Fields
        private string query = String.Empty;
        private int multiBranch = 0;
        #endregion

        #region Methods
        public string Query
        {
            get 
            {
                return query;
            }
            set 
            {
                query = value;
                OnPropertyChanged("Query");
            }
        }

        public int MultiBranch
        {
            get
            {
                return multiBranch;
            }
            set
            {
                multiBranch = value;
                OnPropertyChanged("MultiBranch");
            }
        }
        #endregion

        #region Event Handling
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every set raises the event, even when the new value equals the old one, and nothing
        /// fires while no handler is attached; a null Query is stored as given.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}

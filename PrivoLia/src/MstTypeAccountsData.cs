/*
 * Carries an Id and Name pair and raises PropertyChanged whenever either is set.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class MstTypeAccountsData : INotifyPropertyChanged
    {
        #region Id
        private int id;
        private string name = string.Empty;
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                FirePropertyChanged("Id");
            }
        }
        #endregion

        #region Name
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }
        #endregion
        
        public MstTypeAccountsData()
        {
            
        }

        /// <summary>
        /// Assigns through the setters, but no handler can be attached yet, so no events fire
        /// during construction.
        /// </summary>
        public MstTypeAccountsData(int id, string name)
        {
            Id = id;
            Name = name;
        }

        private event PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is neither null nor empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if(propertyChanged != null)
            {
                if(!string.IsNullOrEmpty(propertyName))
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

		/// <summary>
		/// Explicit accessors route handlers to the private delegate used above.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged 
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}
    }
}

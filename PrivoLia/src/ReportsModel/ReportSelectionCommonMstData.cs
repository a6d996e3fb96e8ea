/*
 * Adds a bindable Selected flag to CommonMstData so a report screen can let the user tick entries
 * in a list. Setting Selected raises PropertyChanged with "Selected", and both constructors pass
 * straight through to the base class.
 */
using System;
using System.Web;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    public class ReportSelectionCommonMstData : CommonMstData, INotifyPropertyChanged
    {
        private bool selected=false;

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
                FirePropertyChanged("Selected");
            }
        }

        public ReportSelectionCommonMstData()
        {
        }

        /// <summary>
        /// Hands id and name to the base constructor and leaves Selected false.
        /// </summary>
        public ReportSelectionCommonMstData(long id, String name)
            : base(id, name)
        {
        }

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event declared in this class, and only when it has a
        /// subscriber and the name is not null or empty.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}

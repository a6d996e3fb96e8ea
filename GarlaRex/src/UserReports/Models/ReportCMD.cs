/*
 * Holds a report's identifier and name as a bindable model that raises PropertyChanged on every
 * property set. Id and MstId are linked one way only: assigning MstId also copies it into Id, but
 * assigning Id leaves MstId alone.
 */
using System;

namespace GarlaRex.UserReports.Models
{
    public class ReportCMD : System.ComponentModel.INotifyPropertyChanged
    {


        #region Variables
        private long id = 0;
        private string name = string.Empty;
        private long mstId = 0;

        #endregion

        #region public property

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public long Id
        {
            get { return id; }
            set
            {
                id = value;
                FirePropertyChanged("Id");
            }
        }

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

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The empty delegate keeps the event non-null, so raising it needs no subscriber.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        public ReportCMD()
        {
        }

        /// <summary>
        /// Both identifiers start from the same id, and these sets notify only the empty delegate
        /// because no handler exists yet.
        /// </summary>
        public ReportCMD(long id, string name)
        {
            Id = id;
            MstId = id;
            Name = name;
        }

        public ReportCMD(long id, string name, bool selected)
        {
            Id = id;
            MstId = id;
            Name = name;
        }

        /// <summary>
        /// After announcing a change, MstId is copied into Id through its setter, so MstId = 5
        /// raises "MstId" and then "Id" and leaves Id at 5.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("MstId"))
                    {
                        Id = mstId;
                    }
                }
            }
        }
        #endregion
    }
}

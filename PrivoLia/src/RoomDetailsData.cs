using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.ComponentModel;
using System;
using System.Windows;


namespace PrivoLia
{
    /// <summary>
    /// A plain holder for room strings with change notification. It raises only for non-empty names
    /// and derives nothing.
    /// </summary>
    public class RoomDetailsData : INotifyPropertyChanged
    {
        #region Private data

        private string roomCheckIn = string.Empty;
        private string roomCheckInValues = string.Empty;

        private string roomReservationValues = string.Empty;
        private string roomReservation = string.Empty;
        private string roomService = string.Empty;
        private string roomServiceValues = string.Empty;

        #endregion Private data

        #region Public Properties

        public string RoomService
        {
            get { return roomService; }
            set { roomService = value; FirePropertyChanged("RoomService"); }
        }

        public string RoomReservation
        {
            get { return roomReservation; }
            set { roomReservation = value; FirePropertyChanged("RoomReservation"); }
        }

        public string RoomReservationValues
        {
            get { return roomReservationValues; }
            set { roomReservationValues = value; FirePropertyChanged("RoomReservationValues"); }
        }

        public string RoomCheckInValues
        {
            get { return roomCheckInValues; }
            set { roomCheckInValues = value; FirePropertyChanged("RoomCheckInValues"); }
        }

        public string RoomCheckIn
        {
            get { return roomCheckIn; }
            set { roomCheckIn = value; FirePropertyChanged("RoomCheckIn"); }
        }

        public string RoomServiceValues
        {
            get { return roomServiceValues; }
            set
            {
                roomServiceValues = value;
                FirePropertyChanged("RoomServiceValues");
            }
        }

        #endregion Public Properties

        #region Constructor

        public RoomDetailsData()
        {
        }

        private void FirePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion Constructor
    }
}

/*
 * Groups three CommonMstData values for a hotel room (base data, floor and room type) for data
 * binding. Each setter stores the value and then calls FirePropertyChanged. That method notifies
 * listeners and, when the new value is null, assigns a fresh CommonMstData through the same
 * setter, which causes a second notification.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class HotelRoomsMstData : INotifyPropertyChanged
    {
        CommonMstData baseData;
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; this.FirePropertyChanged("BaseData"); }
        }
        CommonMstData floor;
        public CommonMstData Floor
        {
            get { return floor; }
            set { floor = value; this.FirePropertyChanged("Floor"); }
        }        
        CommonMstData roomType;
        public CommonMstData RoomType
        {
            get { return roomType; }
            set { roomType = value; this.FirePropertyChanged("RoomType"); }
        }
        /// <summary>
        /// Fills the backing fields directly, so all three start non-null without raising any
        /// event.
        /// </summary>
        public HotelRoomsMstData()
        {
            this.baseData = new CommonMstData();
            this.roomType = new CommonMstData();
            this.floor = new CommonMstData();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers this check fails and the switch is skipped, so a null assigned
            // to BaseData, Floor or RoomType stays null.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A replacement re-enters the setter once; the new value is non-null, so the
                    // second call only notifies and the recursion stops.
                    switch (propertyName)
                    {
                        case "BaseData":
                            if (this.BaseData == null)
                                this.BaseData = new CommonMstData();
                            break;
                        case "RoomType":
                            if (this.RoomType == null)
                                this.RoomType = new CommonMstData();
                            break;
                        case "Floor":
                            if (this.Floor == null)
                                this.Floor = new CommonMstData();
                            break;
                    }
                }
            }
        }
    }
}

/*
 * Holds one room-type master record for data binding: floor, ward, room number, a room-types
 * string, an id and three nested master objects, each setter raising PropertyChanged with its own
 * name. The constructor creates the three nested objects, and the shared notify helper swaps any
 * of them set to null for a new empty instance, but only while a handler is subscribed.
 */
using TalleTor.Constants;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PrivoLia
{
    public class HSPRoomTypesMstData : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// These three reference fields are non-null after construction; a later setter call can
        /// still store null.
        /// </summary>
        private CommonMstData baseData;
        private MstType groupData;
        /// <summary>
        /// Strings start empty rather than null, so bound text shows blank until a value is
        /// assigned.
        /// </summary>
        private string floor = string.Empty;
        private string ward = string.Empty;
        private string roomNo = string.Empty;
        private string roomtypes = string.Empty;
        /// <summary>
        /// Defaults to 0 until a value is assigned.
        /// </summary>
        private long mstId;
        private CommonMstData roomType;

        #endregion

        #region Properties
        public string Floor
        {
            get
            {
                return floor;
            }
            set
            {
                floor = value;
                // Every setter stores the value and notifies even when the new value equals the
                // old one.
                this.FirePropertyChanged("Floor");
            }
        }
        public string Ward
        {
            get
            {
                return ward;
            }
            set
            {
                ward = value;
                this.FirePropertyChanged("Ward");
            }
        }
        public CommonMstData RoomType
        {
            get
            {
                return roomType;
            }
            set
            {
                roomType = value;
                this.FirePropertyChanged("RoomType");
            }
        }
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                this.FirePropertyChanged("MstId");
            }
        }
        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }
            set
            {
                baseData = value;
                this.FirePropertyChanged("BaseData");
            }
        }
        public MstType GroupData
        {
            get
            {
                return groupData;
            }
            set
            {
                groupData = value;
                this.FirePropertyChanged("GroupData");
            }
        }

        public string RoomNo
        {
            get
            {
                return roomNo;
            }
            set
            {
                roomNo = value;
                this.FirePropertyChanged("RoomNo");
            }
        }
        public string RoomTypes
        {
            get
            {
                return roomtypes;
            }
            set
            {
                roomtypes = value;
                this.FirePropertyChanged("RoomTypes");
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Creates the nested objects so callers can read their members straight after
        /// construction.
        /// </summary>
        public HSPRoomTypesMstData()
        {
            this.baseData = new CommonMstData();
            this.roomType = new CommonMstData();
            this.groupData = new MstType();
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty, so the null
        /// replacement below also depends on a subscriber.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the null check, so a handler first sees the null;
                    // setting RoomType to null fires "RoomType", then the setter runs again with a
                    // new CommonMstData and fires "RoomType" a second time.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "GroupData")
                    {
                        // The re-entered setter passes a non-null value, so this recursion stops
                        // after one extra call.
                        if (GroupData == null)
                            GroupData = new MstType();
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                            RoomType = new CommonMstData();
                    }
                    else if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                            BaseData = new CommonMstData();
                    }
                }
            }
        }
    }
}

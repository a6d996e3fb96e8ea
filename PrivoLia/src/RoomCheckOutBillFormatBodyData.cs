using System;

namespace PrivoLia
{
    /// <summary>
    /// One day of the room check-out's bill format tab: the per-day columns of the check-out's
    /// bill rows with the room it is for.
    /// </summary>
    public class RoomCheckOutBillFormatBodyData : RoomCheckOutLVBodyData
    {
        private String roomNo = string.Empty;

        public String RoomNo
        {
            get { return roomNo; }
            set { roomNo = value; FirePropertyChanged("RoomNo"); }
        }
    }
}

namespace PrivoLia
{
    /// <summary>
    /// One row of the room details grid: a check-in field name and its value, and beside it a
    /// reservation field name and its value.
    /// </summary>
    public class RoomDetailsData
    {
        public string RoomCheckIn { get; set; }
        public string RoomCheckInValues { get; set; }
        public string RoomReservation { get; set; }
        public string RoomReservationValues { get; set; }
    }
}

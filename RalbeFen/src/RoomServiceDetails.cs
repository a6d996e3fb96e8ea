using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The room service details shown at a check-out (the hall check-out holds one).
    /// </summary>
    public class RoomServiceDetails : UserControl
    {
    }
}

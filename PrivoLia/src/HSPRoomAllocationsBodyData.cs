/*
 * Declares an empty class with only a parameterless constructor.
 */
using TalleTor.Helpers;

namespace PrivoLia
{
    public class HSPRoomAllocationsBodyData
    {
        public HSPRoomAllocationsBodyData()
        {
            
        }
    }
}

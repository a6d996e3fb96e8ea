/*
 * Produces the hotel-room and restaurant menu rows as one block of SQL-style value tuples, and
 * returns them as text rather than running them. The rows form a two-level tree: six header rows
 * have parent 0, and item rows point at a header by its id. Headers come in pairs for groups 1, 2
 * and 3, one named 'Hotel Rooms' and one 'Restaurant'. Nothing is read, stored or shared, so each
 * call rebuilds the same constant string.
 */
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {
        #region Hotel Management

        /// <summary>
        /// Takes no input and has no side effects, so repeated calls give identical text. The
        /// tuples appear in listing order, not id order (2779 comes after 2798, and 4706 after
        /// 4709), so the text itself is not sorted by id. Each id occurs only once in the string,
        /// so a new row needs an id not already used here.
        /// </summary>
        private string GetHotelManagementMenu()
        {
            // Each tuple holds nine fields. A header row has 0 in field three and its group number
            // in field four, as in (207,'Hotel Rooms',0,2,...). An item row repeats that group
            // number in field three and gives the header's id in field four, as in ('2772','Room
            // Check In','2',207,...). Group 1 items use ids 17xx, group 2 uses 27xx, and group 3
            // uses 47xx. Fields five and six repeat the header's name, field seven is empty, and
            // fields eight and nine are 0 or 1. Some tuples quote their numbers ('1', '0') and
            // others don't, and both forms are kept as written, so any edit must still give nine
            // fields. The last three rows use group 99 and parent 990 instead of one of the six
            // headers.
            string menus = " (107,'Hotel Rooms',0,1,'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " (108,'Restaurant',0,1,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (207,'Hotel Rooms',0,2,'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " (208,'Restaurant',0,2,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (307,'Hotel Rooms',0,3,'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " (308,'Restaurant',0,3,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +

                           " (1762,'Occupancy Types',1,107, 'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine + // Hotel Setups MenuID start
                           " ('1764', 'Hotel Room Types', '1', 107, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('1765', 'Hotel Rooms', '1', 107, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('1767', 'Hotel Floors', '1', 107, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('1769', 'Hotel Document Types', '1', 107, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " (1771,'Assign Luxury Taxes',1,107, 'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine +
                           " (1773,'Room Planning',1,107, 'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine + //Hotel Setups MenuID end

                           " ('1754', 'Hotel Sections', '1', 108, 'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine + // Restaurant Setups MenuID start
                           " ('1755', 'Tables', '1', 108, 'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " ('1756', 'Waiters', '1', 108, 'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " ('1757', 'Captains', '1', 108, 'Restaurant','Restaurant','','0','0')," + System.Environment.NewLine +  // Restaurent Setups MenuID end

                           " ('2755', 'KOT', '2', 208,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +// Restaurant Operations MenuID start
                           " ('2756', 'KOT Cancellations', '2', 208,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " (2757,'Restaurent Touch',2,208,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (2758,'Image Wise Kitchen Display',2,208,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " ('2762', 'KOT Bills', '2', 208,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " ('2763', 'KOT Bill Collections', '2', 208,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " (2765,'Take Away',2,208,'Restaurant','Restaurant','',0,0)," + System.Environment.NewLine +
                           " (2766,'Home Delivery',2,208,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (2767,'Stock Adjustments',2,208,'Restaurant','Restaurant','', 0,0), " + System.Environment.NewLine +
                           " (2768,'Table Transfer',2,208,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +  // Restaurant Operations MenuID end

                           " ('2770', 'Room Status', '2', 207, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +// Hotel Rooms Operations MenuID start
                           " ('2772', 'Room Check In', '2', 207, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('2774', 'Room Check Out', '2', 207, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('2776', 'Room Status Updation', '2', 207, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('2778', 'Room Reservation', '2', 207, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('2780', 'Room Transfer', '2', 207, 'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('2782', 'Room Services', '2', 207, 'Hotel Rooms','Hotel Rooms','','0','0')," + System.Environment.NewLine +
                           " (2784,'Room Receipts',2,207, 'Hotel Rooms','Hotel Rooms','',0,'0')," + System.Environment.NewLine +
                           " (2786,'Room Retrieval',2,207, 'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " (2787,'Group Check In',2,207, 'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (2788,'Group Check Out',2,207, 'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (2789,'Group Reservation',2,207, 'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (2791,'Laundry Receipts',2,207, 'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (2792,'Laundry Cancellation',2,207, 'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (2795,'Conference Hall Booking',2,207, 'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (2797,'Conference Hall CheckIn',2,207, 'Hotel Rooms','Hotel Rooms','',0,1),  " + System.Environment.NewLine +
                           " (2798,'Conference Hall CheckOut',2,207, 'Hotel Rooms','Hotel Rooms','',0,1),  " + System.Environment.NewLine +
                           " (2779,'Room Reservation Cancellation',2,207, 'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine + // Hotel Rooms Operations MenuID end

                           " (4691,'Occupied Customers Status Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +// Hotel/Room Reports MenuID 
                           " ('4692', 'Room Status Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " (4693,'Room Availability Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " ('4694', 'Room Check In Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " (4695,'Companywise Check Out Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " ('4696', 'Room Check Out Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('4697', 'Room Status Updation Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('4698', 'Room Reservation Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('4700', 'Revenue Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('4701', 'Room Transfer Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('4702', 'Room Services Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " ('4703', 'Room Occupancy Report', '3', 307,'Hotel Rooms','Hotel Rooms','','0','0'), " + System.Environment.NewLine +
                           " (4704,'Room User Wise Collections Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1)," + System.Environment.NewLine +
                           " (4705,'Room Collection Report',3,307,'Hotel Rooms','Hotel Rooms','',0,'0')," + System.Environment.NewLine +
                           " (4707,'Room Receipts Report',3,307,'Hotel Rooms','Hotel Rooms','',0,'0')," + System.Environment.NewLine +
                           " (4709,'Party Receivables Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine +
                           " (4706,'Room Collection Summary Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " (4699,'Pending Reservation Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine +
                           " (4711,'Customer Info Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine +
                           " (4713,'Linked Transaction Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine +
                           " (4715,'Room Reservation Cancellation Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine +
                           " (4717,'Room Services Summary Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " (4721,'Laundry Receipts Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (4724,'Laundry Cancellation Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (4722,'Pending Laundry Receipts Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (4728,'Conference Hall Booking Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (4731,'Conference Hall CheckIn Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (4732,'Conference Hall CheckOut Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (4737,'Daily Sales Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + System.Environment.NewLine +
                           " (4708,'Rooms To Be CheckOut Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0)," + System.Environment.NewLine +

                           " ('4755', 'KOT Report', '3', 308,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +//Restaurant Reports MenuID 
                           " ('4760', 'KOT Cancellations Report', '3', 308,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " (4763,'KOT Pendings Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4765,'Item Transfer Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " ('4770', 'KOT Bills Report', '3', 308,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " ('4771', 'KOT Bills Summary Report', '3', 308,'Restaurant','Restaurant','','0','0'), " + System.Environment.NewLine +
                           " (4773,'KOT Bill Pendings Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4774,'KOT Bill And Collection Summary Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " ('4775', 'KOT Bill Collections Report', '3', 308,'Restaurant','Restaurant','','0','0')," + System.Environment.NewLine +
                           " (4777,'Take Away Report',3,308,'Restaurant','Restaurant','',0,0)," + System.Environment.NewLine +
                           " (4776,'KOT Bill Collections Summary Report',3,308,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (4779,'Take Away Summary Report',3,308,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (4780,'Home Delivery Report',3,308,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (4781,'Stock Adjustments Report',3,308,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (4783,'Department Wise Sales and Inventory Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4784,'Top Sellers Report',3,308,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (4787,'Kitchen Department Wise Sales Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4790,'Day End Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4791,'Day End Status Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4792,'Sales Summary User Wise Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4794,'User Wise Collections Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine +
                           " (4796,'User Wise Collection Detailed Report',3,308,'Restaurant','Restaurant','',0,1), " + System.Environment.NewLine + // Restaurant Reports MenuID end


                           " (9973,'Adhoc Room Services',99,990,'Hotel Rooms','Hotel Rooms','',0,0), " + System.Environment.NewLine +
                           " (9976,'Adhoc F&B Cash Bills',99,990,'Restaurant','Restaurant','',0,0), " + System.Environment.NewLine +
                           " (9975,'Adhoc F&B',99,990,'Restaurant','Restaurant','',0,0), ";
            // Every tuple, the last one included, ends with a comma, and every tuple except the
            // last is followed by Environment.NewLine. The returned text therefore cannot close a
            // VALUES list by itself: more tuples must follow it, or the final comma must be
            // trimmed before use.
            return menus;
        }
        #endregion
    }
}

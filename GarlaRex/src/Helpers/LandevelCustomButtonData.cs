/*
 * Plain value holders for custom-button and pending set-off settings, each carrying queries, query
 * ids, tab names and numeric ids as public fields.
 */
namespace GarlaRex.Helpers
{
    /// <summary>
    /// An address, name and value triple. The int constructor sets all three to empty, while
    /// default(TransAttData) leaves them null.
    /// </summary>
    public struct TransAttData
    {
        public string Address;
        public string Name;
        public string Value;
        public TransAttData(int a)
        {
            Address = Name = Value = string.Empty;
        }
    }

    /// <summary>
    /// Describes a pending set-off button: the query that fetches pendings, the query that fills
    /// them, and the value column and tab to set off against.
    /// </summary>
    public struct LandevelCustomPendingsSetoffData
    {
        public string ButtonName;
        public int PendingTypeId;
        public string GettingQuery;
        public string FillingQuery;
        public string TabName;
        public string SetoffValue;
        public string SetoffValueTabName;
        public string GettingQueryId;
        public string FillingQueryId;
        /// <summary>
        /// The object argument is ignored. This constructor sets strings to empty and PendingTypeId
        /// to 0, unlike a default instance, whose strings are null.
        /// </summary>
        public LandevelCustomPendingsSetoffData(object obj)
        {
            ButtonName = string.Empty;
            PendingTypeId = 0;
            GettingQuery = FillingQuery = TabName = string.Empty;
            SetoffValue = SetoffValueTabName = string.Empty;
            GettingQueryId = FillingQueryId = string.Empty;
        }
    }

    /// <summary>
    /// Settings for a custom filling button: its menu item, action id, position, the filling query,
    /// and the tabs involved.
    /// </summary>
    public struct LandevelCustomFillingData
    {
        public int MenuItemId;
        public int ButtonActionId;
        public string ButtonName;
        public string FillingQuery;
        public string FillingTabName;
        public string TabName;
        public int ButtonPosition;
        public string ButtonTabName;
        public LandevelCustomFillingData(object obj)
        {
            MenuItemId = 0;
            ButtonName = FillingQuery = FillingTabName = TabName = string.Empty;
            ButtonActionId = 0;
            ButtonPosition = 0;
            ButtonTabName = string.Empty;
        }
    }

    /// <summary>
    /// A pop-up button action with its filling query, its tabs and a Design string. The constructor
    /// sets the strings to empty and the action id to 0.
    /// </summary>
    public struct LandevelPopButtonActionData
    {
        public int ButtonActionId;
        public string ButtonName;
        public string FillingQuery;
        public string FillingTabName;
        public string TabName;
        public string Design;
        public LandevelPopButtonActionData(object obj)
        {
            ButtonName = FillingQuery = FillingTabName = TabName = string.Empty;
            ButtonActionId = 0;
            Design = string.Empty;
        }
    }

    /// <summary>
    /// Associates another tab id with a tab name and a query. The ignored object argument exists
    /// only to run the empty-string initialisation.
    /// </summary>
    public struct LandevelTransExtViewData
    {
        public int OtherTabId;
        public string TabName;
        public string Query;
        public LandevelTransExtViewData(object obj)
        {
            TabName = Query = string.Empty;
            OtherTabId = 0;
        }
    }
}

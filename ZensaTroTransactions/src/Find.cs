/*
 * Defines a 170-wide Boolean column whose caption names Enter as its key. Of Clear, Refresh and
 * Find, it is the only one that leaves DisableEnterKey unset.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct Find
    {
        public TransColumnPropertiesData colData;
        public Find(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.Find.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Caption = "Find (Enter)",
                Width = 170,
                Position = position,
                Address = address
            };
        }
    }
}

/*
 * Defines a required autocomplete column named ToLocation and filtered to the Location master type
 * group. Unlike SMLocation and FILocation, it has no caption or table binding.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMToLocation
    {
        public TransColumnPropertiesData colData;
        public SMToLocation(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.ToLocation.ToString(),
                DataType=FDataTypes.AutoComplete.ToString(),
                IsRequired=true,
                MstTypeGroup=new MstType { Id=(long)MstTypeGroups.Location },
                Position=position,
                Address=address
            };
        }
    }
}

/*
 * Builds a required location column as an autocomplete lookup. The lookup is filtered to the
 * Location master type group and mapped to the LocationId column of the SMHeader table.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct FILocation
    {
        public TransColumnPropertiesData colData;

        public FILocation(int position, string address)
        {
           // The (long) cast stores the enum's underlying number as the group Id. SMLocation
           // reaches the same Id through Convert.ToInt64.
           colData= new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.LocationId.ToString(),
                Caption = "Location",
                DataType=FDataTypes.AutoComplete.ToString(),
                IsRequired=true,
                MstTypeGroup=new MstType {Id= (long)MstTypeGroups.Location },
                TableName= SMTables.SMHeader.ToString(),
                TableColumnName = SMTableColumns.LocationId.ToString(),
                Position=position,
                Address=address
            };
        }
    }
}

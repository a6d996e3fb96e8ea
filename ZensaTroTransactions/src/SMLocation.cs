/*
 * Defines a required autocomplete location column bound to LocationId in SMHeader and filtered to
 * the Location master type group. Its settings match FILocation.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMLocation
    {
        public TransColumnPropertiesData colData;
        public SMLocation(int position,string address)
        {
            // Convert.ToInt64 here and the (long) cast in FILocation both give the enum's
            // underlying value, so the two produce equal group Ids.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.LocationId.ToString(),
                Caption="Location",
                DataType=FDataTypes.AutoComplete.ToString(),
                IsRequired=true,
                MstTypeGroup=new MstType { Id = Convert.ToInt64(MstTypeGroups.Location)},
                TableName = SMTables.SMHeader.ToString(),
                TableColumnName = SMTableColumns.LocationId.ToString(),
                Position=position,
                Address=address
            };
        }
    }
}

/*
 * Describes a "Get Data" Button column 100 wide whose ColumnName is the literal "GetData" rather
 * than a value from SMColsNames, so changes made there do not reach this column.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMGetPlanningDataData
    {
        public TransColumnPropertiesData colData;
        public SMGetPlanningDataData(int position,String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = "GetData",
                DataType = FDataTypes.Button.ToString(),
                Caption = "Get Data",
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
}

/*
 * Builds a "Calculate" Button column, 100 wide, whose ColumnName comes from
 * SMColsNames.RSPCalculate; all the SRate structs take their column names from RSP members.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSRateCalculate
    {
        public TransColumnPropertiesData colData;
        public SMSRateCalculate(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RSPCalculate.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Calculate",
                Width = 100,
            };
        }
    }
}

/*
 * Builds a "Calculate" Button column, 100 wide, named from SMColsNames.PRateCalculate; ColumnName
 * is the only setting that separates it from the other Calculate buttons.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMPRateCalculate
    {
        public TransColumnPropertiesData colData;
        public SMPRateCalculate(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PRateCalculate.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Calculate",
                Width = 100,
            };
        }
    }

}

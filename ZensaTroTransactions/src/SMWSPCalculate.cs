/*
 * Builds a "Calculate" Button column, 100 wide, named from SMColsNames.WSPCalculate; it shares its
 * caption and width with the MRP, PRate and RSP calculate buttons.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMWSPCalculate
    {
        public TransColumnPropertiesData colData;
        public SMWSPCalculate(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.WSPCalculate.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Calculate",
                Width = 100,
            };
        }
    }
}

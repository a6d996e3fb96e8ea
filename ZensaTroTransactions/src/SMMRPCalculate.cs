/*
 * Builds a Button column captioned "Calculate", 100 wide, named from SMColsNames.MRPCalculate;
 * SMPRateCalculate, SMSRateCalculate and SMWSPCalculate share the caption and width and differ
 * only in ColumnName.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMMRPCalculate
    {
        public TransColumnPropertiesData colData;
        public SMMRPCalculate(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.MRPCalculate.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Calculate",
                Width = 100,
            };
        }
    }
}

/*
 * Defines the Number column "MRP Margin", 100 wide, named from SMColsNames.MRPMargin, with its
 * read-only flag taken from the caller; SMRSPMargin and SMWSPMargin build their margin columns the
 * same way.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMMRPMargin
    {
        public TransColumnPropertiesData colData;
        public SMMRPMargin(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.MRPMargin.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "MRP Margin",
                Width = 100,
                IsReadOnly = isReadonly,
            };
        }
    }
}

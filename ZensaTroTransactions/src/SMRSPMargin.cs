/*
 * Defines the Number column "RSP Margin", 100 wide, named from SMColsNames.RSPMargin, with the
 * read-only flag supplied by the caller; it has the same shape as SMMRPMargin and SMWSPMargin.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRSPMargin
    {
        public TransColumnPropertiesData colData;
        public SMRSPMargin(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RSPMargin.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP Margin",
                Width = 100,
                IsReadOnly = isReadonly,
            };
        }
    }
}

/*
 * Defines the Number column "WSP Margin", 100 wide, named from SMColsNames.WSPMargin, with the
 * read-only flag supplied by the caller; it has the same shape as SMMRPMargin and SMRSPMargin.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMWSPMargin
    {
        public TransColumnPropertiesData colData;
        public SMWSPMargin(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.WSPMargin.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "WSP Margin",
                Width = 100,
                IsReadOnly = isReadonly,
            };
        }

    }
}

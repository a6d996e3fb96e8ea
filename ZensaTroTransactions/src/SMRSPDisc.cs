/*
 * Defines the Number column "RSP Disc", 100 wide, named from SMColsNames.RSPDisc, with a read-only
 * flag set by the caller; SMRSPDiscRate is a separate column with its own name.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRSPDisc
    {
        public TransColumnPropertiesData colData;
        public SMRSPDisc(int position, String address, bool isreadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RSPDisc.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP Disc",
                Width = 100,
                IsReadOnly = isreadonly,
            };
        }

    }
}

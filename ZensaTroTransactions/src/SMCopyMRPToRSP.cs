/*
 * Defines a hidden Bool column named from SMColsNames.CopyMRPToRSP and captioned "Copy MRP To
 * RSP", 120 wide; only position and address come from the caller, and the hidden flag cannot be
 * changed through the constructor.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMCopyMRPToRSP
    {
        public TransColumnPropertiesData colData;
        public SMCopyMRPToRSP(int position,String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.CopyMRPToRSP.ToString(),
                Caption = "Copy MRP To RSP",
                DataType = FDataTypes.Bool.ToString(),
                IsHidden = true,
                Width = 120,
                Position = position,
                Address = address,
            };
        }
    }

}

/*
 * Builds a DateTime column captioned "EFD", 120 wide, whose read-only flag is chosen by the
 * caller; SMEFDStr uses the same SMColsNames.EFD name but types the column as String.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMEFD
    {
        public TransColumnPropertiesData colData;
        public SMEFD(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.EFD.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Position = position,
                Address = address,
                Caption = "EFD",
                IsReadOnly = isReadonly,
                Width = 120,
            };
        }
    }
}

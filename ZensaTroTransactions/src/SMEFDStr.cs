/*
 * Has the same settings as SMEFD except that DataType is String rather than DateTime; position,
 * address, caption, width 120 and the read-only flag are set the same way.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMEFDStr
    {
        public TransColumnPropertiesData colData;
        public SMEFDStr(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.EFD.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "EFD",
                IsReadOnly = isReadonly,
                Width = 120,
            };
        }
    }
}

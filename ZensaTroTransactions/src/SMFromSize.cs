/*
 * Defines a required autocomplete column captioned From Size, 100 wide, filtered to the Size
 * master type group. SMToSize mirrors it, and neither binds to a table.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMFromSize
    {
        public TransColumnPropertiesData colData;
        public SMFromSize(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.FromSize.ToString(),
                DataType = FDataTypes.AutoComplete.ToString(),
                Caption = "From Size",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Size) },
                Position = position,
                Address = address,
                IsRequired=true,
                Width=100
            };
        }
    }
}

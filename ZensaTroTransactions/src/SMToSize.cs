/*
 * Defines a required, 100-wide autocomplete column captioned To Size, filtered to the Size master
 * type group exactly like SMFromSize. It differs from SMFromSize only in column name and caption.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMToSize
    {
        public TransColumnPropertiesData colData;
        public SMToSize(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.ToSize.ToString(),
                DataType = FDataTypes.AutoComplete.ToString(),
                Caption = "To Size",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Size) },
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 100
            };
        }
    }
}

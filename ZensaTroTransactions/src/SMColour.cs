/*
 * Describes a Lookup_CustomDM column captioned "Color", 100 wide, named from FCols.Colour; its
 * lookup group carries both the numeric Id and the text of MstTypeGroups.Colour, the same pattern
 * SMSPBrandId, SMSPCategoryId and SMSPProductId follow.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMColour
    {
        public TransColumnPropertiesData colData;
        public SMColour(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Colour.ToString(),
                DataType = FDataTypes.Lookup_CustomDM.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Colour),
                    Name = MstTypeGroups.Colour.ToString()
                },
                Caption = "Color",
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
}

/*
 * Builds a Lookup_CustomDM column captioned "Category" and named from FCols.CategoryId, whose
 * lookup group carries both the numeric Id and the text of MstTypeGroups.Categories; it sets no
 * Width, so the width keeps the type's default.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSPCategoryId
    {
        public TransColumnPropertiesData colData;
        public SMSPCategoryId(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.CategoryId.ToString(),
                DataType = FDataTypes.Lookup_CustomDM.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Categories),
                    Name = MstTypeGroups.Categories.ToString()
                },
                Caption = "Category",
                Position = position,
                Address = address,
            };
        }
    }

}

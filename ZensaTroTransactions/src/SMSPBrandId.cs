/*
 * Builds a Lookup_CustomDM column captioned "Brand" and named from FCols.BrandId, whose lookup
 * group carries both the numeric Id and the text of MstTypeGroups.Brands; it sets no Width, so the
 * width keeps the type's default.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSPBrandId
    {
        public TransColumnPropertiesData colData;
        public SMSPBrandId(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.BrandId.ToString(),
                DataType = FDataTypes.Lookup_CustomDM.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Brands),
                    Name = MstTypeGroups.Brands.ToString()
                },
                Caption = "Brand",
                Position = position,
                Address = address,
            };
        }
    }

}

/*
 * Builds a Lookup_CustomDM column captioned "Product" and named from FCols.ProductId, whose lookup
 * group carries both the numeric Id and the text of MstTypeGroups.Products, the same pattern as
 * SMSPBrandId and SMSPCategoryId.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSPProductId
    {
        public TransColumnPropertiesData colData;
        public SMSPProductId(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FDataTypes.Lookup_CustomDM.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Products),
                    Name = MstTypeGroups.Products.ToString()
                },
                Caption = "Product",
                Position = position,
                Address = address,
            };
        }
    }
}

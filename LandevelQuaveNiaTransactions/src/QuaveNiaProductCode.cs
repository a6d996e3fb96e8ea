/*
 * Builds the settings for a hidden "Product Code" column, 190 wide, tied to the Products group and
 * showing each entry's Code member.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaProductCode
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaProductCode(int position, string address)
        {
            // BindingMember is the ProductId name, which QuaveNiaHeaderProduct uses as its column
            // name, while DisplayMemberPath picks Code for display. Its type is String rather than
            // a combo type.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ProductCode.ToString(),
                DataType = FDataTypes.String.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Products), Name = MstTypeGroups.Products.ToString() },
                Caption = "Product Code",
                Position = position,
                Address = address,
                Width = 190,
                BindingMember = FCols.ProductId.ToString(),
                DisplayMemberPath = "Code",
                DisableEnterKey = true,
                IsHidden = true
            };
        }
    }
}

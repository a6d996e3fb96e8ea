/*
 * Builds the settings for a required "Product" combo column, 190 wide, listing the Products group,
 * with DisableEnterKey set.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaHeaderProduct
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaHeaderProduct(int position, string address)
        {
            // The column name comes from FCols.ProductId, the same name QuaveNiaProductCode uses
            // as its BindingMember; only Id is set on the group, not Name.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Products) },
                Caption = "Product",
                Position = position,
                Address = address,
                IsRequired = true,
                DisableEnterKey = true,
                Width = 190,

            };
        }
    }
}

/*
 * Builds the settings for a hidden "Product Alias" combo column, 190 wide, listing the Products
 * group and showing the Alias member of each entry.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaProductAlias
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaProductAlias(int position, string address)
        {
            // Named from FCols.ProductAlias; both Id and Name of the group are set, and unlike
            // QuaveNiaProductCode no BindingMember is set.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ProductAlias.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Products), Name = MstTypeGroups.Products.ToString() },
                Caption = "Product Alias",
                Position = position,
                Address = address,
                Width = 190,
                DisplayMemberPath = "Alias",
                DisableEnterKey = true,
                IsHidden = true
            };
        }
    }
}

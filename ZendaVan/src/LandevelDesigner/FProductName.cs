/*
 * Describes a read-only text column captioned "Product", 110 wide, that carries the Product lookup
 * group but no table mapping.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FProductName
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// ColumnName is the literal "Product.Name" rather than an enum member's name, so renaming
        /// enum members leaves it unchanged.
        /// </summary>
        public FProductName(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = "Product.Name",
                DataType = FDataTypes.Text.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Product) },
                Caption = "Product",
                Position = position,
                Address = address,
                IsReadOnly = true,
                Width = 110
            };
        }
    }
}

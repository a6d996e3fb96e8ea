using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Header field for the transit bin, offered from the TransitBin lookup group and stored as
    /// BinId on the DALDEFENHeader table. It is always required and sits in the Invoice edit category.
    /// </summary>
    public struct FTransitBin
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Position and address are copied as given; nothing here checks their range or uniqueness.
        /// </summary>
        public FTransitBin(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TransitBin.ToString(),
                DataType = FDataTypes.Int.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.TransitBin) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Invoice.ToString()
            };
        }
    }
}

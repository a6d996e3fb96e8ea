/*
 * Defines an integer column captioned "Price List" that looks up values in the PriceList group,
 * maps to PriceListId on AccHeader and sits in the Common edit category.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FPriceList
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// IsRequired is not set, so it keeps whatever default TransColumnPropertiesData gives it.
        /// The group Id comes from a (long) cast.
        /// </summary>
        public FPriceList(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Caption = "Price List",
                MstTypeGroup = new MstType() { Id = (long)MstTypeGroups.PriceList },
                TableName = FTables.AccHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

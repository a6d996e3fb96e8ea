/*
 * Describes an optional date-only column captioned "Ref Bill Date" that maps to RefBillDate on
 * FHeader.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FRefBillDate
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// It sets no edit category. FRefBillNo is the matching text column on the same table.
        /// </summary>
        public FRefBillDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                Caption = "Ref Bill Date",
                DataType = FDataTypes.DateOnly.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = position,
                Address = address
            };
        }
    }
}

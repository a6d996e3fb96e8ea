/*
 * Describes an optional text column captioned "Remarks" that maps to Remarks on FHeader.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FRemarks
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// As with FRefBillNo, the column name and the table column come from two enums that share
        /// the member name Remarks. No width is set.
        /// </summary>
        public FRemarks(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                Caption = "Remarks",
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = position,
                Address = address
            };
        }
    }
}

/*
 * Describes a text column captioned "Ref Bill No" that maps to RefBillNo on FHeader and is neither
 * required nor hidden.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FRefBillNo
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The column name and the target column both read RefBillNo, but they come from two enums,
        /// FColumnNames and FTableColumns.
        /// </summary>
        public FRefBillNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                Caption = "Ref Bill No",
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = position,
                Address = address
            };
        }
    }
}

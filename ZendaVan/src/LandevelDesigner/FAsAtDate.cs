/*
 * Describes a required date-only column captioned "As At Date". It sets no TableName or
 * TableColumnName, so it names no stored column.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FAsAtDate
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// ColumnName is the enum member's name, because ToString on FColumnNames.AsAtDate returns
        /// "AsAtDate".
        /// </summary>
        public FAsAtDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.AsAtDate.ToString(),
                DataType = FDataTypes.DateOnly.ToString(),
                Caption = "As At Date",
                IsRequired = true,
                Position = position,
                Address = address
            };
        }
    }
}

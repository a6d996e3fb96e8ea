/*
 * Describes a read-only large-real column captioned "Roundoff" that maps to RoundoffAmt on
 * FSecHeader and sits in the Common edit category.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FRoundoff
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Its name comes from FCols.Roundoff, while FRoundoffAccount and FHRoundoffType take
        /// theirs from FColumnNames. All three map to FSecHeader.
        /// </summary>
        public FRoundoff(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Roundoff.ToString(),
                Caption = "Roundoff",
                DataType = FDataTypes.RealLarge.ToString(),
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAmt.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

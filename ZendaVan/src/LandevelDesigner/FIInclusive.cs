/*
 * Describes a hidden BOOLEAN column with tooltip "Inclusive", mapped to Inclusive in the
 * FSecHeader table, from fixed settings and the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FIInclusive
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction
        public FIInclusive(int position, string address)
        {
            // EditCatogery is set to the text "HEADER" from the EditCatogery enum, and this is the
            // only column here that sets it.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.Inclusive.ToString(),
                DataType = FDataTypes.BOOLEAN.ToString(),
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.Inclusive.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Inclusive",
                EditCatogery = EditCatogery.HEADER.ToString()
            };
        }

        #endregion

    }
}

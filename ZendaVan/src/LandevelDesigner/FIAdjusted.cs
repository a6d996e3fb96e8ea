/*
 * Describes a hidden, read-only "Adjusted" CURRENCY column, from fixed settings plus the given
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIAdjusted
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIAdjusted(int position, string address)
        {
            // ColumnName comes from FCols rather than FColumnNames, as in every FI struct, and no
            // table column is mapped.
            colData = new TransColumnPropertiesData
            {
                ColumnName =FCols.Adjusted.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Caption = "Adjusted",
                IsHidden = true,
                IsReadOnly=true,
                Position = position,
                Address = address
            };
        }
        #endregion

    }
}

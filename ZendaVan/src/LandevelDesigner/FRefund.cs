/*
 * Describes a read-only CURRENCY column mapped to Refund in AccSalesHeader, from fixed settings
 * plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FRefund
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FRefund(int position, string address)
        {
            // No Caption, width or hidden flag is set, so those stay at the
            // TransColumnPropertiesData defaults.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Refund.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                TableName = FTables.AccSalesHeader.ToString(),
                TableColumnName = FTableColumns.Refund.ToString()
            };
        }

        #endregion
    }
}

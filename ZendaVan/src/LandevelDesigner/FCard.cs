/*
 * Describes a CURRENCY column mapped to CardAmt in AccSalesHeader and shown in bold at font size
 * 14. It is built from fixed settings and the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FCard
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FCard(int position, string address) 
        {
            // No Caption is set, and every fixed setting matches FCash except the column names.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Card.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),                
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = FTables.AccSalesHeader.ToString(),
                TableColumnName = FTableColumns.CardAmt.ToString()
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden, read-only string column mapped to LinkedId in the FLinkedData table, built
 * from fixed settings and the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FAgainstTransId
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FAgainstTransId(int position, string address)
        {
            // No Caption is set, so it stays at the TransColumnPropertiesData default; ColumnName
            // is the text of FColumnNames.AgainstTransId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AgainstTransId.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.FLinkedData.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                IsReadOnly = true
            };
        }

        #endregion
    }
}

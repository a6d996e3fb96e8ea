/*
 * Describes a read-only "TerminalId" string column mapped to TerminalId in ESDRegistrationInfo,
 * built from fixed settings plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDTerminalId
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDTerminalId(int position, string address)
        {
            // Width is 140; ESDHTerminalId uses the same caption but has no table mapping, width
            // or read-only flag.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDTerminalId.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.TerminalId.ToString(),
                Width = 140,
                Position = position,
                Address = address,                
                IsReadOnly = true,
                Caption = "TerminalId"
            };
        }

        #endregion
    }
}

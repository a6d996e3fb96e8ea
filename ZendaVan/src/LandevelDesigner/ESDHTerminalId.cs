/*
 * Describes a "TerminalId" string column from fixed settings plus the caller's position and
 * address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHTerminalId
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHTerminalId(int position, string address)
        {
            // ColumnName is taken from FColumnNames.ESDHTerminalId, while the caption is the same
            // as the one in ESDTerminalId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHTerminalId.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,                
                Caption = "TerminalId"
            };
        }

        #endregion
    }
}

/*
 * Describes a "POS Vender" string column filled from fixed settings and the caller's position and
 * address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHPOSVender
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHPOSVender(int position, string address)
        {
            // Width, table mapping and read-only flag are not set; ESDPOSVender sets all three for
            // the same caption.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHPOSVender.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,
                Caption = "POS Vender"
            };
        }

        #endregion
    }
}

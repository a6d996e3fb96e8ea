/*
 * Describes a "POS SerialNo" string column built from fixed settings and the caller's position and
 * address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHPOSSerialNo
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHPOSSerialNo(int position, string address)
        {
            // Carries no table mapping, width or read-only flag; ESDPOSSerialNo is the variant
            // bound to ESDRegistrationInfo with width 140.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHPOSSerialNo.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,                
                Caption = "POS SerialNo"
            };
        }

        #endregion
    }
}

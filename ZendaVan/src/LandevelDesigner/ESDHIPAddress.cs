/*
 * Describes a string column captioned "IP Address", built from fixed settings plus the given
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHIPAddress
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHIPAddress(int position, string address)
        {
            // Unlike ESDIPAddress, no table mapping, width or read-only flag is set, so those stay
            // at the defaults of TransColumnPropertiesData.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHIPAddress.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,                
                Caption = "IP Address"
            };
        }

        #endregion
    }
}

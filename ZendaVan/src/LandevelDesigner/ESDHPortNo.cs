/*
 * Describes a "Port No" column typed as STRING, built from fixed settings plus the given position
 * and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHPortNo
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHPortNo(int position, string address)
        {
            // The port number is held as a string, so this definition enforces no numeric range on
            // it.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHPortNo.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,                
                Caption = "Port No"
            };
        }

        #endregion
    }
}

/*
 * Describes a "POS SoftVersion" string column from fixed settings plus the given position and
 * address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHPOSSoftVersion
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHPOSSoftVersion(int position, string address)
        {
            // TableName and TableColumnName are left unset, whereas ESDPOSSoftVersion maps the
            // same caption to FTableColumns.POSSoftVersion.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHPOSSoftVersion.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,                
                Caption = "POS SoftVersion"
            };
        }

        #endregion
    }
}

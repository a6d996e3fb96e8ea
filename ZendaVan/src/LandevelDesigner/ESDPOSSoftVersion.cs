/*
 * Describes a read-only "POS SoftVersion" string column mapped to POSSoftVersion in
 * ESDRegistrationInfo, from fixed settings and the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDPOSSoftVersion
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDPOSSoftVersion(int position, string address)
        {
            // Only position and address vary between instances; every other property, including
            // the width of 120 and the table mapping, is fixed here.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDPOSSoftVersion.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.POSSoftVersion.ToString(),
                Width = 120,
                IsReadOnly = true,
                Position = position,
                Address = address,
                Caption = "POS SoftVersion"
            };
        }

        #endregion
    }
}

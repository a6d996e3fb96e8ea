/*
 * Describes a read-only "POS Vender" string column mapped to POSVender in ESDRegistrationInfo,
 * from fixed settings plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDPOSVender
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDPOSVender(int position, string address)
        {
            // A default-constructed ESDPOSVender skips this constructor and leaves colData at its
            // default, so this overload is the only path that fills it.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDPOSVender.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.POSVender.ToString(),
                Width = 120,
                Position = position,
                Address = address,
                IsReadOnly = true,
                Caption = "POS Vender"
            };
        }

        #endregion
    }
}

/*
 * Describes a read-only "POS SerialNo" string column mapped to POSSerialNo in ESDRegistrationInfo,
 * built from fixed settings plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDPOSSerialNo
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDPOSSerialNo(int position, string address)
        {
            // Width is 140, wider than the 120 used for the model, version, vender and port
            // columns; position and address are passed through unchecked.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDPOSSerialNo.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.POSSerialNo.ToString(),
                Width = 140,
                Position = position,
                Address = address,                
                IsReadOnly = true,
                Caption = "POS SerialNo"
            };
        }

        #endregion
    }
}

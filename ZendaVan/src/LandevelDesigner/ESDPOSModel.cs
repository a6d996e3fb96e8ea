/*
 * Describes a read-only "POS Model" string column bound to POSModel in ESDRegistrationInfo, filled
 * from fixed settings and the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDPOSModel
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDPOSModel(int position, string address)
        {
            // TableName and TableColumnName are each the enum member's name as text, for example
            // "ESDRegistrationInfo" and "POSModel"; width is 120.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDPOSModel.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.POSModel.ToString(),
                Width = 120,
                IsReadOnly = true,
                Position = position,
                Address = address,
                Caption = "POS Model"
            };
        }

        #endregion
    }
}

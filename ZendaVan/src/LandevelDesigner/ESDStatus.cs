/*
 * Describes a "Status" column of type BOOLEAN mapped to the Status column of ESDRegistrationInfo,
 * from fixed settings and the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDStatus
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDStatus(int position, string address)
        {
            // Unlike every other ESDRegistrationInfo column here, IsReadOnly is not set; width is
            // 120, and position and address are stored unchecked.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDStatus.ToString(),
                DataType = FDataTypes.BOOLEAN.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.Status.ToString(),
                Width = 120,
                Position = position,
                Address = address,
                Caption = "Status"
            };
        }

        #endregion
    }
}

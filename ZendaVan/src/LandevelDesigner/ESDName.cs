/*
 * Describes the "Name" column with tooltip "ESD Name", bound to the ESDName column of
 * ESDRegistrationInfo and marked both read-only and required.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDName
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDName(int position, string address)
        {
            // Every setting is fixed except position and address, which are stored unchecked;
            // width is 140, the widest used among these columns, shared with ESDPOSSerialNo and
            // ESDTerminalId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDName.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.ESDName.ToString(),
                Width=140,
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsRequired = true,
                Caption="Name",
                ToolTip="ESD Name"
            };
        }

        #endregion
    }
}

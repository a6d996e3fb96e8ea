/*
 * Describes a read-only "IP Address" column bound to the IPAdress column of the
 * ESDRegistrationInfo table. It is built from fixed settings plus the caller's position and
 * address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDIPAddress
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDIPAddress(int position, string address)
        {
            // TableColumnName is the text of FTableColumns.IPAdress, which is "IPAdress"; width is
            // fixed at 120 and position and address are stored unchecked.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDIPAddress.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.IPAdress.ToString(),
                Width = 120,
                Position = position,
                Address = address,                
                IsReadOnly = true,
                Caption = "IP Address"                
            };
        }

        #endregion
    }
}

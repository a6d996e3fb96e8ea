/*
 * Describes a read-only "Port No" column mapped to PortNo in ESDRegistrationInfo, built from fixed
 * settings plus the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDPortNo
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDPortNo(int position, string address)
        {
            // The type is STRING, so the port is kept as text; width is 120, and IsRequired is not
            // set.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDPortNo.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.PortNo.ToString(),
                Width = 120,
                Position = position,
                Address = address,                
                IsReadOnly = true,
                Caption = "Port No"
            };
        }

        #endregion
    }
}

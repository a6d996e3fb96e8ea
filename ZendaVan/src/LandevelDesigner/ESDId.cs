/*
 * Describes a hidden, read-only "ESD Id" string column mapped to the ESDId column of
 * ESDRegistrationInfo, from fixed settings plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDId
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDId(int position, string address)
        {
            // Both IsHidden and IsReadOnly are true; unlike the other ESDRegistrationInfo columns
            // here, no width is set.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDId.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                TableName = FTables.ESDRegistrationInfo.ToString(),
                TableColumnName = FTableColumns.ESDId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                IsReadOnly = true,                
                Caption = "ESD Id"
            };
        }

        #endregion
    }
}

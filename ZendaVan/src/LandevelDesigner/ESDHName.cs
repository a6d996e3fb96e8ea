/*
 * Describes the required "Name" string column with tooltip "ESD Name", filled from fixed settings
 * plus the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHName
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHName(int position, string address)
        {
            // IsRequired is set here, but no table, width or read-only flag is, unlike ESDName,
            // which maps to ESDRegistrationInfo.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHName.ToString(),
                DataType = FDataTypes.STRING.ToString(),               
                Position = position,
                Address = address,                
                IsRequired = true,
                Caption = "Name",
                ToolTip = "ESD Name"
            };
        }

        #endregion
    }
}

/*
 * Describes a "Get" command column, filling colData with fixed settings and the caller's position
 * and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDGet
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDGet(int position, string address)
        {
            // The column name is the literal "ESDGet" rather than an FColumnNames value; both
            // arguments are stored without checks.
            colData = new TransColumnPropertiesData
            {
                ColumnName = "ESDGet",
                DataType = FDataTypes.COMMAND.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                Caption = "Get"
            };
        }

        #endregion
    }
}

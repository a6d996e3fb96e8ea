/*
 * Describes a "Clear" command column by filling colData with fixed settings plus the given
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDClear
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDClear(int position, string address)
        {
            // ColumnName is the literal "ESDClear" rather than an FColumnNames member, so changes
            // to that enum never affect it; width is fixed at 100.
            colData = new TransColumnPropertiesData
            {
                ColumnName = "ESDClear",
                DataType = FDataTypes.COMMAND.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                Caption = "Clear"
            };
        }

        #endregion
    }
}

/*
 * Describes a "Save" command column, filling colData with fixed settings plus the given position
 * and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDSave
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDSave(int position, string address)
        {
            // ColumnName is the literal "ESDSave" rather than an FColumnNames member; width is
            // fixed at 100, as in Add, Clear and Get.
            colData = new TransColumnPropertiesData
            {
                ColumnName = "ESDSave",
                DataType = FDataTypes.COMMAND.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                Caption = "Save"
            };
        }

        #endregion
    }
}

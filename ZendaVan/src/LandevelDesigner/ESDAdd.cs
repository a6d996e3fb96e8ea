/*
 * Describes an "Add" command column: the constructor fills one TransColumnPropertiesData with
 * fixed settings plus the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDAdd
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDAdd(int position, string address)
        {
            // ColumnName is the enum member's name as text, "Add", and the width is fixed at 100.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Add.ToString(),
                DataType = FDataTypes.COMMAND.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                Caption="Add"            
            };
        }

        #endregion
    }
}

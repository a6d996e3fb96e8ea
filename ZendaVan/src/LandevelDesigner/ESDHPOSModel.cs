/*
 * Describes a "POS Model" string column from fixed settings plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct ESDHPOSModel
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public ESDHPOSModel(int position, string address)
        {
            // Only name, type, caption, position and address are set; table mapping and width stay
            // at their defaults, unlike ESDPOSModel.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ESDHPOSModel.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,             
                Caption = "POS Model"
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden "Fill" command column, 55 wide, built from fixed settings plus the caller's
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIRSPMarginFill
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIRSPMarginFill(int position, string address)
        {
            // Because the caption is also "Fill", only the ColumnName, FCols.RSPMarginFill, sets
            // this apart from FIRSPDiscRateFill.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.RSPMarginFill.ToString(),
                DataType = FDataTypes.COMMAND.ToString(),
                Caption = "Fill",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 55
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden "Fill" command column, 55 wide, from fixed settings plus the caller's
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIRSPDiscRateFill
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIRSPDiscRateFill(int position, string address)
        {
            // ColumnName is the text of FCols.RSPDiscPerFill, and FIRSPMarginFill has the same
            // caption and width; position and address are stored unchecked.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.RSPDiscPerFill.ToString(),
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

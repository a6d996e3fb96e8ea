/*
 * Describes a hidden "RSP DiscRate" CURRENCY column, 85 wide, from fixed settings plus the given
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIRSPDiscPercentage
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIRSPDiscPercentage(int position, string address)
        {
            // ColumnName is the text of FCols.RSPDiscPer; FIRSPDiscRateFill defines a 55-wide
            // "Fill" command whose column name is FCols.RSPDiscPerFill.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.RSPDiscPer.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Caption = "RSP DiscRate",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 85
            };
        }

        #endregion
    }
}

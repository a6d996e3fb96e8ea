/*
 * Describes a hidden "RSP Margin" CURRENCY column, 85 wide, from fixed settings plus the given
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIRSPMargin
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIRSPMargin(int position, string address)
        {
            // ColumnName is the text of FCols.RSPMarginPer; apart from names and caption, its
            // layout matches FIRSPDiscPercentage.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.RSPMarginPer.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Caption = "RSP Margin",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 85
            };
        }

        #endregion
    }
}

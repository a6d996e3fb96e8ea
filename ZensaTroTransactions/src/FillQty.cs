/*
 * Defines a Boolean column captioned Fill Qty and 170 wide, with position and address passed
 * straight through from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct FillQty
    {
        public TransColumnPropertiesData colData;

        public FillQty(int position, string address)
        {
            // Unlike Clear and Refresh, this column leaves DisableEnterKey unset.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.FillQty.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Caption = "Fill Qty",
                Width = 170,
                Position = position,
                Address = address,
                ToolTip = "Fill Avl Qty to Qty Issue"
            };
        }
    }
}

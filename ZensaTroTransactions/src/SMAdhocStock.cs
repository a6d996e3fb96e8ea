/*
 * Defines a hidden Boolean column named by SMColsNames.AS. It carries only a tooltip and no
 * caption, and takes position and address from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMAdhocStock
    {
        public TransColumnPropertiesData colData;

        public SMAdhocStock(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.AS.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Adhoc Stock",
                IsHidden=true
            };
        }
    }
}

/*
 * Defines a hidden Boolean column named by SMColsNames.SP, with the tooltip Search Panel and no
 * caption. Position and address come from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMSearchPanel
    {
        public TransColumnPropertiesData colData;

        public SMSearchPanel(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.SP.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Position = position,
                Address = address,
                ToolTip="Search Panel",
                IsHidden=true
            };
        }
    }
}

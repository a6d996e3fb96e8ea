/*
 * Describes a Boolean column captioned with its Alt + E shortcut and 170 wide. It is built once in
 * the constructor as a TransColumnPropertiesData, from the position and address the caller passes.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct Clear
    {
        public TransColumnPropertiesData colData;
        public Clear(int position, string address)
        {
            // Enter is disabled here, unlike Find, whose caption names Enter as its key.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.Clear.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Width = 170,
                Caption = "Clear (Alt + E)",
                Position = position,
                Address = address,
                DisableEnterKey = true,
                ToolTip = "Clear Searching fields"
            };
        }
    }
}

/*
 * Defines a Boolean column captioned with its Alt + R shortcut and 170 wide, like Clear, Find and
 * FillQty. Enter is disabled, and position and address come from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct Refresh
    {
        public TransColumnPropertiesData colData;
        public Refresh(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.Refresh.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Width=170,
                Caption = "Refresh (Alt + R)",
                Position = position,
                Address = address,
                DisableEnterKey=true
            };
        }
    }
}

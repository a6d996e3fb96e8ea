/*
 * Defines a required Boolean column captioned Fill, 80 wide with Enter disabled. Its name is
 * SMColsNames.Fill rendered as text, and position and address come from the constructor arguments.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMAgainstInvNoFill
    {
        public TransColumnPropertiesData colData;

        public SMAgainstInvNoFill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.Fill.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Caption = "Fill",
                Width=80,
                Position = position,
                Address = address,
                IsRequired = true,
                DisableEnterKey=true
            };
        }
    }
}

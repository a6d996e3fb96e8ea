/*
 * Defines a hidden Function-type column named by SMColsNames.EFW. It has a tooltip but no caption
 * and no table binding, and is built from the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMEnableFootWear
    {
        public TransColumnPropertiesData colData;

        public SMEnableFootWear(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.EFW.ToString(),
                DataType = FDataTypes.Function.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Enable FootWear",
                IsHidden=true
            };
        }
    }
}

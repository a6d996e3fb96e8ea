/*
 * Builds the settings for a Button column named Add, 80 wide, with DisableEnterKey set and no
 * caption or table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaAdd
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaAdd(int position, string address)
        {
            // Position and address are passed through unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Add.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                DisableEnterKey = true,
                Width = 80
            };
        }
    }
}

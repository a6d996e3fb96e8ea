/*
 * Builds the settings for a Button column captioned "Fill", 50 wide.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaFill
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaFill(int position, string address)
        {
            // Unlike the Add button, DisableEnterKey is not set here, and no table mapping is
            // given; position and address are stored unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Fill.ToString(),
                Caption = "Fill",
                DataType = FDataTypes.Button.ToString(),
                Width = 50,
                Position = position,
                Address = address,
            };
        }
    }
}

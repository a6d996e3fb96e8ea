/*
 * Builds the settings for a hidden, read-only integer column captioned "InvQty", 60 wide, named
 * after InvQty.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaInvQty
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaInvQty(int position, string address)
        {
            // No table mapping is set, and position and address are stored as given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.InvQty.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Caption = "InvQty",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 60,
            };
        }
    }
}

/*
 * Builds the settings for a read-only decimal column captioned "Balance".
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaBalance
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaBalance(int position, string address)
        {
            // No width, hidden flag, table or table column is set, so those keep their default
            // values; position and address are stored unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Balance.ToString(),
                Caption = "Balance",
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }
}

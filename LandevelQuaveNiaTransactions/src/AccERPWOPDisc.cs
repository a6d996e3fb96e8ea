/*
 * Builds the settings for an editable decimal column captioned "Disc", 110 wide, named after the
 * Disc column.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPWOPDisc
    {
        public TransColumnPropertiesData colData;

        public AccERPWOPDisc(int position, string address)
        {
            // No table mapping, hidden flag or read-only flag is set; position and address are
            // stored exactly as the caller passes them.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Disc.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Disc",
                Position = position,
                Address = address,
                Width = 110
            };
        }
    }
}

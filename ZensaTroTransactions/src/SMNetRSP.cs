/*
 * Describes a Currency column "Net RSP", 100 wide, that is always both read-only and hidden
 * whatever the caller passes; it is the only column here typed as Currency.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMNetRSP
    {
        public TransColumnPropertiesData colData;
        public SMNetRSP(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.NetRSP.ToString(),
                DataType = FDataTypes.Currency.ToString(),
                Position = position,
                Address = address,
                Caption = "Net RSP",
                Width = 100,
                IsReadOnly = true,
                IsHidden = true,
            };
        }
    }
}

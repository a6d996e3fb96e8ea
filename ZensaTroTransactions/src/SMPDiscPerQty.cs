/*
 * Describes a Decimal column "P Disc Per Qty", 100 wide, where the caller decides both read-only
 * and hidden. The arguments come in the order position, address, read-only, then hidden, so
 * swapping the two bools swaps the flags without any error.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMPDiscPerQty
    {
        public TransColumnPropertiesData colData;
        public SMPDiscPerQty(int position, String address, bool isReadonly, bool isHiden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PDiscPerQty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "P Disc Per Qty",
                Width = 100,
                IsReadOnly = isReadonly,
                IsHidden = isHiden,
            };
        }

    }
}

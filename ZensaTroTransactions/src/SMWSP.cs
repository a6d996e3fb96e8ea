/*
 * Describes the Number column "WSP", 120 wide, named from SMColsNames.WSP; the caller passes
 * read-only and then hidden, in the same order as the first SMRSPDiscRate constructor.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMWSP
    {
        public TransColumnPropertiesData colData;
        public SMWSP(int position, String address, bool isReadonly,bool isHiden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.WSP.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "WSP",
                Width = 120,
                IsHidden=isHiden,
                IsReadOnly = isReadonly,
            };
        }
    }
}

/*
 * Describes a hidden String column captioned "GSTN" and named from SMColsNames.CustGSTN; unlike
 * most columns here it sets no Width, so the width stays at the TransColumnPropertiesData default.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMCustGSTN
    {
        public TransColumnPropertiesData colData;
        public SMCustGSTN(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.CustGSTN.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "GSTN",
                Position = position,
                Address = address,
                IsHidden = true,
            };
        }
    }
}

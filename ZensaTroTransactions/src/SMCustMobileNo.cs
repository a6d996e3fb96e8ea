/*
 * Defines a visible, read-only text column captioned Mobile No. Unlike the hidden address and
 * email columns, it is shown but cannot be edited.
 */
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMCustMobileNo
    {
        public TransColumnPropertiesData colData;
        public SMCustMobileNo(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CustMobileNo.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Mobile No",
                Position = position,
                Address = address,
                IsReadOnly = true,
            };
        }
    }
}

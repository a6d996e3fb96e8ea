/*
 * Defines a hidden text column captioned Address2. It is identical to SMCustAddress1 apart from
 * its column name and caption, and takes position and address from the caller.
 */
using TalleTor.LandevelEnums;
using TalleTor.DataModel;

namespace ZensaTro.Transactions
{
    public struct SMCustAddress2
    {
        public TransColumnPropertiesData colData;
        public SMCustAddress2(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CustAddress2.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Address2",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}

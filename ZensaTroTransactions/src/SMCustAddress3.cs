/*
 * Defines a hidden text column captioned Address3. It is built like SMCustAddress1 and
 * SMCustAddress2, with only the column name and caption changed.
 */
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMCustAddress3
    {
        public TransColumnPropertiesData colData;
        public SMCustAddress3(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CustAddress3.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Address3",
                Position = position,
                Address = address,
                IsHidden= true
            };
        }
    }
}

/*
 * Defines a hidden text column captioned Address1, with no table binding. SMCustAddress2 and
 * SMCustAddress3 repeat it with the captions Address2 and Address3.
 */
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMCustAddress1
    {
        public TransColumnPropertiesData colData;
        public SMCustAddress1(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CustAddress1.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Address1",
                Position = position,
                Address = address,
                IsHidden=true
            };
        }
    }
}

/*
 * Defines a hidden text column captioned Email with no table binding. Position and address are
 * passed through from the constructor arguments.
 */
using TalleTor.LandevelEnums;
using TalleTor.DataModel;


namespace ZensaTro.Transactions
{
    public struct SMCustEmail
    {
        public TransColumnPropertiesData colData;
        public SMCustEmail(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CustEmail.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Email",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}

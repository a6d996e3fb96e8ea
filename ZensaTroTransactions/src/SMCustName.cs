/*
 * Defines a visible, read-only text column captioned Customer, set up like SMCustMobileNo. It has
 * no table binding and takes position and address from the caller.
 */
using TalleTor.LandevelEnums;
using TalleTor.DataModel;

namespace ZensaTro.Transactions
{
    public struct SMCustName
    {
        public TransColumnPropertiesData colData;
        public SMCustName(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CustName.ToString(),
                DataType=FDataTypes.Text.ToString(),
                Caption="Customer",
                Position=position,
                Address=address,
                IsReadOnly=true,
            };
        }
    }
}

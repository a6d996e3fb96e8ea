/*
 * Defines a hidden Boolean column captioned BC Print and 100 wide. It is built once in the
 * constructor from the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMBCPrint
    {
        public TransColumnPropertiesData colData;

        public SMBCPrint(int position, string address)
        {
           colData= new TransColumnPropertiesData()
            {
                ColumnName=SMColsNames.BCPrint.ToString(),
                DataType= FDataTypes.Boolean.ToString(),
                Caption="BC Print",
                Position=position,
                Address=address,
                Width=100,
                IsHidden=true

            };
        }
    }
}

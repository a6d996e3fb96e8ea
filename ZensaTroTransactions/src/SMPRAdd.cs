/*
 * Defines an 80-wide Boolean column captioned Add with Enter disabled. It matches SMOutAdd except
 * that its name is SMColsNames.PRAdd as text rather than a nameof result.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMPRAdd
    {
        public TransColumnPropertiesData colData;

        public SMPRAdd(int position, string address)
        {
           colData = new TransColumnPropertiesData()
            {
                ColumnName=SMColsNames.PRAdd.ToString(),
                DataType= FDataTypes.Boolean.ToString(),
                Caption="Add",
                Position=position,
                Address=address,
                DisableEnterKey=true,
                Width=80
            };
        }
    }
}

/*
 * Defines a Boolean column captioned Add with Enter disabled. No width is set, so whatever
 * TransColumnPropertiesData holds by default applies.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMAddProducts
    {
        public TransColumnPropertiesData colData;

        public SMAddProducts(int position, string address)
        {
           colData= new TransColumnPropertiesData()
            {
                ColumnName=SMColsNames.AddProducts.ToString(),
                DataType= FDataTypes.Boolean.ToString(),
                Caption="Add",
                Position=position,
                Address=address,
                DisableEnterKey=true
            };
        }
    }
}

/*
 * Defines an 80-wide Boolean column captioned Add with Enter disabled. nameof gives the literal
 * text ftAdd as the column name, independent of the enum member's value.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZensaTro.Transactions
{
    public struct SMOutAdd
    {
        public TransColumnPropertiesData colData;

        public SMOutAdd(int position, string address)
        {
           colData= new TransColumnPropertiesData()
            {
                ColumnName=nameof(FColumnNames.ftAdd),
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

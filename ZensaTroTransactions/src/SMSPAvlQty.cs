/*
 * Defines a read-only, hidden, 80-wide column captioned Avl Qty with no table binding. Its data
 * type is FDataTypes.Balance rendered as text.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
   public struct SMSPAvlQty
    {
        public TransColumnPropertiesData colData;
        public SMSPAvlQty(int position, string address,bool isHidden)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.SPAvlQty.ToString(),
                DataType = FDataTypes.Balance.ToString(),
                Caption="Avl Qty",
                Position = position,
                Address = address,
                Width=80,
                IsHidden=true,
                IsReadOnly=true                
            };
        }
    }
}

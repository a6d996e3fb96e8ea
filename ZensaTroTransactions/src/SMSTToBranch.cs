/*
 * Defines a required autocomplete column captioned To Branch and filtered to the Branch master
 * type group. It is named SMColsNames.STToBranch and, unlike SMToBranch, has no table binding.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMSTToBranch
    {
        public TransColumnPropertiesData colData;
        public SMSTToBranch(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.STToBranch.ToString(),
                DataType=FDataTypes.AutoComplete.ToString(),
                IsRequired=true,
                Caption="To Branch",
                MstTypeGroup=new MstType { Id =(long)MstTypeGroups.Branch},
                Position=position,
                Address=address
            };
        }
    }
}

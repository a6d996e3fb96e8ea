/*
 * Defines a required autocomplete column captioned To Branch and filtered to the Branch master
 * type group. It uses fcToLocationId as both its column name and its table column name.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMToBranch
    {
        public TransColumnPropertiesData colData;

        public SMToBranch(int position, string address)
        {
           // SMBranchTransfered uses the same column name and group, but binds to LinkedId and is
           // captioned From Branch.
           colData= new TransColumnPropertiesData
            {
                ColumnName = FCols.fcToLocationId.ToString(),
                DataType=FDataTypes.AutoComplete.ToString(),
                IsRequired=true,
                MstTypeGroup=new MstType { Id=(long)MstTypeGroups.Branch },
                TableName= FCols.ftInvLocationTrans.ToString(),
                TableColumnName = FCols.fcToLocationId.ToString(),
                Position=position,
                Address=address,
                 Caption = "To Branch"
            };
        }
    }
}

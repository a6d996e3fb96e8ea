/*
 * Defines a required autocomplete column captioned From Branch and filtered to the Branch master
 * type group. Its column name is FCols.fcToLocationId, and its binding points to
 * FTableColumns.LinkedId in FTables.ftInvLocationTrans.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;

namespace ZensaTro.Transactions
{
    public struct SMBranchTransfered
    {
        public TransColumnPropertiesData colData;

        public SMBranchTransfered(int position, string address)
        {
           // SMToBranch uses the same column name and Branch group, with the caption To Branch
           // instead.
           colData= new TransColumnPropertiesData
            {
                ColumnName = FCols.fcToLocationId.ToString(),
                DataType=FDataTypes.AutoComplete.ToString(),
                IsRequired=true,
                MstTypeGroup=new MstType { Id=(long)MstTypeGroups.Branch },
                TableName= FTables.ftInvLocationTrans.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Position=position,
                Address=address,
                Caption = "From Branch"
            };
        }
    }
}

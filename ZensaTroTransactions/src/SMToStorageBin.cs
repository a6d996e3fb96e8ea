/*
 * Defines a required autocomplete column captioned To StorageBin and filtered to the StorageBin
 * master type group. It is bound to LinkedId in ftInvLocationTrans, the same binding
 * SMBranchTransfered uses.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZensaTro.Transactions
{
    public struct SMToStorageBin
    {
        public TransColumnPropertiesData colData;

        public SMToStorageBin(int position, string address)
        {
           // The column name comes from SMColsNames.LinkedId, while the table column comes from
           // FTableColumns.LinkedId, a different enum.
           colData= new TransColumnPropertiesData
            {
                ColumnName =SMColsNames.LinkedId.ToString(),
                DataType=FDataTypes.AutoComplete.ToString(),
                Caption= "To StorageBin",
                IsRequired=true,
                MstTypeGroup=new MstType { Id=(long)MstTypeGroups.StorageBin},
                TableName= FTables.ftInvLocationTrans.ToString(),
                TableColumnName= FTableColumns.LinkedId.ToString(),
                Position=position,
                Address=address
            };
        }
    }
}

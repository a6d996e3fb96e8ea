/*
 * Defines a required autocomplete column captioned Storage Bin. It is filtered to the StorageBin
 * master type group and bound to BinId in SMHeader.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMStorageBin
    {
        public TransColumnPropertiesData colData;

        public SMStorageBin(int position, string address)
        {
           // EditCatogery is the text of EditCatogery.Add here, the only column in these files
           // that uses Add rather than Edit.
           colData= new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.BinId.ToString(),
                Caption = "Storage Bin",
                DataType=FDataTypes.AutoComplete.ToString(),
                IsRequired=true,
                MstTypeGroup=new MstType { Id=(long)MstTypeGroups.StorageBin },
                TableName= SMTables.SMHeader.ToString(),
                TableColumnName = SMTableColumns.BinId.ToString(),
                 Position =position,
                Address=address,
                EditCatogery=EditCatogery.Add.ToString()
            };
        }
    }
}

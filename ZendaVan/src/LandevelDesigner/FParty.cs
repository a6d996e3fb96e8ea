/*
 * Defines the party column, 390 wide, in the Common edit category, mapped to AccountId on FHeader.
 * Both its lookup group and its required flag come from the caller.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FParty
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// typeId is an int widened to long for the MstType Id, with no check on its value.
        /// isRequred goes straight into IsRequired.
        /// </summary>
        public FParty(int position, string address, bool isRequred, int typeId)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.String.ToString(),
                IsRequired = isRequred,
                MstTypeGroup = new MstType() { Id = typeId },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = position,
                Address = address,
                Width = 390,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

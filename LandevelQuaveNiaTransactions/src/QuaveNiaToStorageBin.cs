/*
 * Builds the settings for a required DatagirdComboCode column named after ToStorageBin, listing
 * the StorageBin group and stored in FLinkedData.LinkedId.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaToStorageBin
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaToStorageBin(int position, string address)
        {
            // The stored column is LinkedId rather than one named for storage bins; only the group
            // Id is set and no caption is given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.ToStorageBin.ToString(),
                DataType = FDataTypes.DatagirdComboCode.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.StorageBin) },
                TableName = QuaveNiaTables.FLinkedData.ToString(),
                TableColumnName = QuaveNiaTableColumns.LinkedId.ToString(),
                Position = position,
                Address = address,
            };
        }
    }
}

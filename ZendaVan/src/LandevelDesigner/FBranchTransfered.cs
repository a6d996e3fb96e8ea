/*
 * Defines a required integer column that looks up values in the Branch group and maps to LinkedId
 * on the FLinkedData table. Unlike most sibling fields, it sets no Caption.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
	public struct FBranchTransfered
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FToStorageBin targets the same FLinkedData.LinkedId column but looks up values in the
        /// TransitBin group.
        /// </summary>
        public FBranchTransfered(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BranchTransfered.ToString(),
                DataType = FDataTypes.Int.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Branch) },
                TableName = FTables.FLinkedData.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Position = position,
                Address = address
			};
        }
    }
}

/*
 * Defines a required integer column captioned "To StorageBin" that looks up values in the
 * TransitBin group and maps to LinkedId on FLinkedData.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
	public struct FToStorageBin
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Its name comes from FCols, not FColumnNames. It shares FLinkedData.LinkedId with
        /// FBranchTransfered, which uses the Branch group instead.
        /// </summary>
        public FToStorageBin(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ToStorageBin.ToString(),
                DataType = FDataTypes.Int.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.TransitBin) },
                TableName = FTables.FLinkedData.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Caption = "To StorageBin",
                Position = position,
                Address = address
            };
        }
    }
}

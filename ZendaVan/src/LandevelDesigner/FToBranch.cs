/*
 * Defines a required integer column captioned "To Branch" that looks up values in the Branch group
 * but is given no table or table column.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Constants;
using System;

namespace ZendaVan.LandevelDesigner
{
	public struct FToBranch
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FBranchTransfered uses the same Branch group but does map to FLinkedData.LinkedId, so
        /// the two differ in what they map to.
        /// </summary>
        public FToBranch(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ToBranch.ToString(),
                DataType = FDataTypes.Int.ToString(),
                IsRequired = true,
                Caption = "To Branch",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Branch) },
                Position = position,
                Address = address
            };
        }
    }
}

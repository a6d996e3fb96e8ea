/*
 * Defines an integer column captioned "Roundoff Type" that maps to RoundoffTypeId on FSecHeader
 * and sits in the Common edit category.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Constants;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FHRoundoffType
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Its lookup Id comes from FMstTypeId.Roundoff, not from MstTypeGroups as in most fields
        /// here. The column name is RoundoffType, without the H prefix of the struct name.
        /// </summary>
        public FHRoundoffType(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RoundoffType.ToString(),
                Caption = "Roundoff Type",
                DataType = FDataTypes.Int.ToString(),
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffTypeId.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(FMstTypeId.Roundoff) },
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

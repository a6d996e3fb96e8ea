/*
 * Defines a required integer column that looks up values in the Location group, with no caption
 * and no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FToLocation
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Position and address are stored unchecked. Like FToBranch, it names no stored column.
        /// </summary>
        public FToLocation(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ToLocation.ToString(),
                DataType = FDataTypes.Int.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Location) },
                Position = position,
                Address = address
            };
        }
    }
}

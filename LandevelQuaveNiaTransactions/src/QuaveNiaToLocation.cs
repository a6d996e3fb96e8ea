/*
 * Builds the settings for a required combo column of type DatagirdComboCode, named after
 * ToLocation and listing the Location group.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaToLocation
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaToLocation(int position, string address)
        {
            // No caption, width or table mapping is set; the group carries only the numeric Id
            // from Convert.ToInt64.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.ToLocation.ToString(),
                DataType = FDataTypes.DatagirdComboCode.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Location) },
                Position = position,
                Address = address,
            };
        }
    }
}

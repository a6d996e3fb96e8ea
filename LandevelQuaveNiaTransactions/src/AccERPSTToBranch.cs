/*
 * Builds the settings for a required "To Branch" combo column of type DatagirdComboCode whose list
 * is keyed by the Branches master type group.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPSTToBranch
    {
        public TransColumnPropertiesData colData;

        public AccERPSTToBranch(int position, string address)
        {
            // The group Id is the numeric value of MstTypeGroups.Branches, converted to long by
            // Convert.ToInt64; no group Name and no table mapping are set.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.STToBranch.ToString(),
                DataType = FDataTypes.DatagirdComboCode.ToString(),
                IsRequired = true,
                Caption = "To Branch",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Branches) },
                Position = position,
                Address = address,
            };
        }
    }
}

/*
 * Defines the required String column "Planning Name", named from SMColsNames.PlanningName; it sets
 * no width, read-only or hidden value.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSPPlanningName
    {
        public TransColumnPropertiesData colData;
        public SMSPPlanningName(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PlanningName.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Planning Name"
            };
        }
    }

}

/*
 * Describes a DateTime column captioned "Planning Date" and named from SMColsNames.PlanningDate;
 * it sets only type, caption, position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSPPlanningDate
    {
        public TransColumnPropertiesData colData;
        public SMSPPlanningDate(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PlanningDate.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Position = position,
                Address = address,
                Caption = "Planning Date",
            };
        }
    }
}

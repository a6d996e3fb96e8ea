/*
 * Describes a hidden Bool column named from SMColsNames.RF, with ToolTip "Refund" and EditCatogery
 * Normal, tagged with table SMSalesHeader and column SMTableColumns.RF; it sets no caption or
 * width.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRF
    {
        public TransColumnPropertiesData colData;
        public SMRF(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RF.ToString(),
                DataType = FDataTypes.Bool.ToString(),
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.RF.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Refund",
                EditCatogery = EditCatogery.Normal.ToString(),
            };
        }
    }
}

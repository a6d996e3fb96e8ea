/*
 * Describes a hidden command column with tooltip "Bills Adjustment", linked to the BILLSADJUSTMENT
 * member of FOtherTabs, from fixed settings plus the caller's position and address.
 */
using System;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIBillsAdjustment
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIBillsAdjustment(int position, string address)
        {
            // OtherTabId stores the enum member's underlying number as an int through
            // Convert.ToInt32; no caption is set.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BillsAdjustment.ToString(),
                DataType = FDataTypes.COMMAND.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.BILLSADJUSTMENT),
                Position = position,
                Address = address,
                ToolTip = "Bills Adjustment",
                IsHidden = true
            };
        }

        #endregion
    }
}

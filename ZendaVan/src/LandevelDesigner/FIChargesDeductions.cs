/*
 * Describes a hidden command column with tooltip "Charges Deductions", linked to the
 * CHARGESDEDUCTIONS member of FOtherTabs, from fixed settings plus the given position and address.
 */
using System;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIChargesDeductions
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIChargesDeductions(int position, string address)
        {
            // OtherTabId is FOtherTabs.CHARGESDEDUCTIONS converted to int; FIBillsAdjustment and
            // FIPay follow the same pattern with other members.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ChargesDeductions.ToString(),
                DataType = FDataTypes.COMMAND.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.CHARGESDEDUCTIONS),
                Position = position,
                Address = address,
                ToolTip = "Charges Deductions",
                IsHidden = true
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden command column with tooltip "Payments", linked to FOtherTabs.PAYMENTS, built
 * from fixed settings plus the caller's position and address.
 */
using System;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIPay
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FIPay(int position, string address)
        {
            // OtherTabId is the underlying number of PAYMENTS via Convert.ToInt32; FBillPayments
            // shares the "Payments" text but is a CURRENCY column.
            colData = new TransColumnPropertiesData
            {
                ColumnName =FCols.Pay.ToString(),
                DataType = FDataTypes.COMMAND.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.PAYMENTS),
                Position = position,
                Address = address,
                ToolTip = "Payments",
                IsHidden = true
            };
        }

        #endregion
    }
}

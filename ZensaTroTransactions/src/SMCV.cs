/*
 * Defines a hidden Boolean column tied to an other-tab id. Convert.ToInt32 turns
 * FOtherTabs.CreditReceipt into its underlying number, which is why System is imported.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMCV
    {
        public TransColumnPropertiesData colData;

        public SMCV(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName =SMColsNames.CV.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                OtherTabId =Convert.ToInt32(FOtherTabs.CreditReceipt),
                Position = position,
                Address = address,
                ToolTip = "Credit Voucher",
                IsHidden = true
            };
        }
    }
}

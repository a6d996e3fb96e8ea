/*
 * Builds the settings for a bold, size 14 decimal column named after UPI and stored in
 * AccSalesHeader.UPI, editable under the EditVoucher category.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPUPI
    {
        public TransColumnPropertiesData colData;

        public AccERPUPI(int position, string address)
        {
            // Shares the bold size 14 styling and the AccSalesHeader table with the Cash and Card
            // amount columns; EditCatogery holds the enum name as a string, here "EditVoucher".
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.UPI.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.UPI.ToString(),
                EditCatogery = EditCatogery.EditVoucher.ToString(),
            };
        }
    }
}

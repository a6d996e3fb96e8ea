/*
 * Builds the column definition for the UPI amount on the sales header. It is a bold, size-14
 * double field at the caller's position and address, marked read-only.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct RGFUPI
    {
        public TransColumnPropertiesData colData;

        public RGFUPI(int position, string address)
        {
            // Unlike the cash and card amounts, no Caption is set and the edit category is
            // ReadOnly, so the user cannot type a value into this field.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.UPI.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.UPI.ToString(),
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
}

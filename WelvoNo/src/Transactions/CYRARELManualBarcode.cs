/*
 * Wraps one column-properties record for a hidden, button-edited string column of width 60 with
 * its header checkbox disabled, mapped to the MB column of the CYRARELProducts table.
 */
namespace WelvoNo.Transactions
{

    public struct CYRARELManualBarcode
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        /// <summary>
        /// Only position and address vary per instance; every other property is fixed, and enum
        /// values are stored as their ToString names.
        /// </summary>
        public CYRARELManualBarcode(int position, string address)
        {
            this.colData = new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ManualBarcode.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.DTString.ToString(),
                Position = position,
                Address = address,
                Width = 60,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.Button.ToString(),

                DoNotEnableHeaderCheckBox = true,
                IsHidden = true,
                TableName = CYRARELTables.CYRARELProducts.ToString(),
                TableColumnName = CYRARELTableColumns.MB.ToString()

            };


        }
    }
}

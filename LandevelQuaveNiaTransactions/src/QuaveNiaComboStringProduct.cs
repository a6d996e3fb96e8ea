/*
 * Builds the settings for a read-only DataGridCombo column named Product, 200 wide.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaComboStringProduct
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaComboStringProduct(int position, string address)
        {
            // No master type group or table mapping is set, unlike the Products-group columns such
            // as QuaveNiaHeaderProduct; position and address pass through unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Product.ToString(),
                DataType = FDataTypes.DataGridCombo.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Width = 200
            };
        }
    }
}

/*
 * Builds the settings for a hidden decimal column, 110 wide, named after NLC and mapped to the NLC
 * column of the FProducts table.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPNLC
    {
        public TransColumnPropertiesData colData;

        public AccERPNLC(int position, string address)
        {
            // Unlike most hidden columns here, IsReadOnly is not set, and no caption is given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.NLC.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                TableName = QuaveNiaTables.FProducts.ToString(),
                TableColumnName = QuaveNiaTableColumns.NLC.ToString()
            };
        }
    }
}

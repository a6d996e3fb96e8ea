/*
 * Describes a read-only String column named from FCols.Barcodes, 150 wide, tagged with table
 * StockManagement and column Barcodes. It shares its ColumnName with SMBarcodes, SMStrBBarcode and
 * SMStrBarcodes, but it is the only one of them that carries table tags.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSAEBarcodes
    {
        public TransColumnPropertiesData colData;
        public SMSAEBarcodes(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                TableName = FTables.StockManagement.ToString(),
                TableColumnName = FTableColumns.Barcodes.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true,
            };
        }
    }
}

/*
 * Defines a hidden, 60-wide Bool column named from FCols.IsUnique, with EditCatogery Readonly and
 * DoNotEnableHeaderCheckBox set, tagged with table SMProducts and column MB. SMIsUnique shares the
 * column name but sets only caption, type, position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMIsBarcodeUnique
    {
        public TransColumnPropertiesData colData;
        public SMIsBarcodeUnique(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.IsUnique.ToString(),
                Caption = "Is Unique",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address,
                Width = 60,
                EditCatogery = EditCatogery.Readonly.ToString(),
                DoNotEnableHeaderCheckBox = true,
                IsHidden = true,
                TableName = SMTables.SMProducts.ToString(),
                TableColumnName = SMTableColumns.MB.ToString(),
            };
        }
    }
}

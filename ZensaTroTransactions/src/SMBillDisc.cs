/*
 * Defines a hidden decimal column captioned Bill Disc, mapped to the BillDisc column of the
 * SMSalesHeader table. SMBillDiscRate and SMBillDiscAccount bind to the same table.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMBillDisc
    {
        public TransColumnPropertiesData colData;
        public SMBillDisc(int position, string address)
            {
                // TableName and TableColumnName are enum names as text, so renaming either enum
                // member changes the stored binding.
                colData = new TransColumnPropertiesData
                {
                    ColumnName = SMColsNames.BillDisc.ToString(),
                    DataType = FDataTypes.Decimal.ToString(),
                    IsHidden=true,
                    Caption = "Bill Disc",
                    Position = position,
                    Address = address,
                    TableName = SMTables.SMSalesHeader.ToString(),
                    TableColumnName = SMTableColumns.BillDisc.ToString()
                };
            }
        }
    }

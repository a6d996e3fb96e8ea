/*
 * Defines a hidden, read-only Guid column bound to CustomerId in SMSalesHeader. It is the only
 * customer column here with a table binding; the name, address, email and mobile columns carry
 * none.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
   public struct SMCustomerId
    {
        public TransColumnPropertiesData colData;

        public SMCustomerId(int position, string address)
            {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CustomerId.ToString(),
                DataType = FDataTypes.Guid.ToString(),
                Position = position,
                Address = address,
                IsReadOnly=true,
                IsHidden=true,
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CustomerId.ToString()
            };
            }
    }

    }

/*
 * Defines a required, visible numeric column captioned BillDisc A/C. It is filtered to the
 * BillDisc master type group and bound to BillDiscAccId in SMSalesHeader.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMBillDiscAccount
    {
        public TransColumnPropertiesData colData;
        public SMBillDiscAccount(int position, string address)
        {
            // EditCatogery is stored as the text of EditCatogery.Edit, the same value used by
            // SMCB, SMContraAccount, SMPriceList, SMUPI and SMUPIAccount. SMStorageBin uses Add
            // instead.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.BillDiscAccId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "BillDisc A/C",
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BillDisc )},
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.BillDiscAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery=EditCatogery.Edit.ToString()
            };
        }
    }
}

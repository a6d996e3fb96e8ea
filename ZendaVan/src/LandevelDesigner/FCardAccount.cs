/*
 * Describes a required ACCOUNT column captioned "Card A/C" and mapped to CardAccId in
 * AccSalesHeader, filled from fixed settings plus the caller's position and address.
 */
using System;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FCardAccount
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FCardAccount(int position, string address)
        {
            // MstTypeGroup names the BANKSACCOUNT group: Id holds the enum's underlying number
            // through Convert.ToInt64, and Name holds the member name "BANKSACCOUNT".
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CardAccount.ToString(),
                DataType = FDataTypes.ACCOUNT.ToString(),
                Caption = "Card A/C",
                MstTypeGroup = new PrivoLia.MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.BANKSACCOUNT)
                    ,
                    Name = MstTypeGroups.BANKSACCOUNT.ToString()
                },
                TableName = FTables.AccSalesHeader.ToString(),
                TableColumnName = FTableColumns.CardAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }

        #endregion
    }
}

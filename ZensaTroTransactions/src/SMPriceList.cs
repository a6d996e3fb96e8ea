/*
 * Defines an autocomplete column captioned Price List with no required flag. It is filtered to the
 * PriceList master type group and bound to PriceListId in SMHeader.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMPriceList
    {
        public TransColumnPropertiesData colData;
        public SMPriceList(int position, string address)
        {
            // EditCatogery holds the text of EditCatogery.Edit, not the enum value itself.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.PriceListId.ToString(),
                DataType = FDataTypes.AutoComplete.ToString(),
                Caption = "Price List",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.PriceList) },
                TableName = SMTables.SMHeader.ToString(),
                TableColumnName = SMTableColumns.PriceListId.ToString(),
                Position = position,
                Address = address,
                EditCatogery=EditCatogery.Edit.ToString()
            };
        }
    }
}

/*
 * Defines a required account column captioned "IGST A/C". It draws from the LedgerGroupTaxation
 * group, maps to IGSTAccId on FSecHeader and sits in the Common edit category.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FIGSTAccount
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// It shares group, table and category with FCGSTAccount and FSGSTAccount. ColumnName and
        /// TableColumnName are what tell the three apart.
        /// </summary>
        public FIGSTAccount(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGSTAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "IGST A/C",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.LedgerGroupTaxation) },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.IGSTAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

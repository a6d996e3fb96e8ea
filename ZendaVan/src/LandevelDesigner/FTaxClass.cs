/*
 * Defines an integer column captioned "Tax Class" that looks up values in the TaxClass group, maps
 * to TaxClassId on FHeader and sits in the Common edit category.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FTaxClass
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// It is not marked required. The group Id comes from Convert.ToInt64 on the enum, which
        /// yields its underlying value.
        /// </summary>
        public FTaxClass(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Caption = "Tax Class",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.TaxClass) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

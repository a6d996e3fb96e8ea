/*
 * Defines a hidden integer column captioned "Voucher Type" that looks up values in the VoucherType
 * group and maps to VoucherTypeId on FHeader.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FVoucherType
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Like FExecutive, it is hidden yet still mapped to a table column, and it sets no edit
        /// category.
        /// </summary>
        public FVoucherType(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Caption = "Voucher Type",
                MstTypeGroup = new MstType() { Id = (long)MstTypeGroups.VoucherType },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true

            };
        }
    }
}

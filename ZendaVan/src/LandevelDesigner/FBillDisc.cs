/*
 * Describes a hidden "Bill Disc" CURRENCY column mapped to BillDisc in the AccSalesHeader table,
 * from fixed settings and the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FBillDisc
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FBillDisc(int position, string address)
        {
            // IsReadOnly is not set, and FBillDiscRate maps the BillDiscRate column of the same
            // table in the same way.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BillDisc.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                IsHidden = true,
                Caption = "Bill Disc",
                Position = position,
                Address = address,
                TableName = FTables.AccSalesHeader.ToString(),
                TableColumnName = FTableColumns.BillDisc.ToString()
            };
        }

        #endregion
    }
}

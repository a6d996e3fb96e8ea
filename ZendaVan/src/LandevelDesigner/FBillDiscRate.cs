/*
 * Describes a hidden "Bill Disc Rate" column mapped to BillDiscRate in AccSalesHeader, built from
 * fixed settings plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FBillDiscRate
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FBillDiscRate(int position, string address)
        {
            // The rate is typed CURRENCY, not DOUBLE as in FWOPIGSTRate and FWOPSGSTRate; the
            // read-only flag is not set.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BillDiscRate.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                IsHidden = true,
                Caption = "Bill Disc Rate",
                TableName = FTables.AccSalesHeader.ToString(),
                TableColumnName = FTableColumns.BillDiscRate.ToString(),
                Position = position,
                Address = address
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden, read-only "Payments" CURRENCY column, built from fixed settings plus the
 * caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FBillPayments
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FBillPayments(int position, string address)
        {
            // ColumnName comes from FColumnNames.Payments, not from the struct's name, and no
            // table column is mapped.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Payments.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Address = address,
                Caption="Payments",
                IsHidden = true,
                IsReadOnly=true
            };
        }

        #endregion
    }
}

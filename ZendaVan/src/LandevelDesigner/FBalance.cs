/*
 * Describes a read-only "Balance" column of type CURRENCY, built from fixed settings plus the
 * given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;


namespace ZendaVan.LandevelDesigner
{
    public struct FBalance
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FBalance(int position, string address)
        {
            // It is neither hidden nor mapped to a table column, and no width is given.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Balance.ToString(),
                Caption = "Balance",
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Address = address,                
                IsReadOnly = true
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden, read-only "SGST" CURRENCY column, 110 wide, from fixed settings plus the
 * given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FHWOPSGST
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FHWOPSGST(int position, string address)
        {
            // ColumnName is the text of FColumnNames.HSGST, not the struct's name; FWOPSGSTRate
            // defines the HSGSTRate column.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.HSGST.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
                IsHidden = true,
                Caption = "SGST"
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden, read-only "IGST" CURRENCY column, 110 wide, from fixed settings plus the
 * caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FHWOPIGST
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FHWOPIGST(int position, string address)
        {
            // ColumnName is the text of FColumnNames.HIGST, not the struct's name; FWOPIGSTRate
            // defines the HIGSTRate column.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.HIGST.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
                IsHidden = true,
                Caption = "IGST"
            };
        }

        #endregion
    }
}

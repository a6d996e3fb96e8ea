/*
 * Describes a hidden, read-only "AV" CURRENCY column, 110 wide, built from fixed settings plus the
 * caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FWOPAV
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FWOPAV(int position, string address)
        {
            // ColumnName is the text of FColumnNames.HAV, not the struct's name, and no table
            // column is mapped.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.HAV.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Caption="AV",
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
                IsHidden = true
            };
        }

        #endregion
    }
}

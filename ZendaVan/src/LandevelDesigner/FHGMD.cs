/*
 * Describes a hidden, read-only "GMD" CURRENCY column, 110 wide, built from fixed settings plus
 * the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FHGMD
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FHGMD(int position, string address)
        {
            // ColumnName is the text of FColumnNames.HGMD, and no table column is mapped; position
            // and address pass through unchecked.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.HGMD.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Caption = "GMD",
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true                
            };
        }

        #endregion
    }
}

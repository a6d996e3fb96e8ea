/*
 * Describes a hidden, read-only CURRENCY column captioned "BV Bfr Roundoff", from fixed settings
 * plus the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FBVBfrRoundoff
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FBVBfrRoundoff(int position, string address)
        {
            // It has no table mapping, so the definition names no stored column, and width stays
            // at its default.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BVBfrRoundoff.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Address = address,
                Caption = "BV Bfr Roundoff",
                IsHidden = true,
                IsReadOnly = true
            };
        }

        #endregion
    }
}

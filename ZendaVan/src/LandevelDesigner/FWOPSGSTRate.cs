/*
 * Describes a hidden, read-only "SGST Rate" column of type DOUBLE, 110 wide, from fixed settings
 * plus the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FWOPSGSTRate
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FWOPSGSTRate(int position, string address)
        {
            // ColumnName is the text of FColumnNames.HSGSTRate; FHWOPSGST defines the HSGST
            // column, typed CURRENCY.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.HSGSTRate.ToString(),
                DataType = FDataTypes.DOUBLE.ToString(),
                Caption = "SGST Rate",
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true                
            };
        }

        #endregion
    }
}

/*
 * Describes a hidden, read-only "IGST Rate" column of type DOUBLE, 110 wide, from fixed settings
 * plus the given position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FWOPIGSTRate
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FWOPIGSTRate(int position, string address)
        {
            // ColumnName is the text of FColumnNames.HIGSTRate; FHWOPIGST defines the HIGST
            // column, typed CURRENCY.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.HIGSTRate.ToString(),
                DataType = FDataTypes.DOUBLE.ToString(),
                Caption = "IGST Rate",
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

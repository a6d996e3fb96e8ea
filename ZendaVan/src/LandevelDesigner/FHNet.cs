/*
 * Describes a read-only "Net" CURRENCY column, 110 wide, from fixed settings plus the given
 * position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FHNet
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FHNet(int position, string address)
        {
            // Unlike the other 110-wide columns here, IsHidden is not set, so this one takes the
            // default visibility.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.HNet.ToString(),
                DataType = FDataTypes.CURRENCY.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
                Caption = "Net"
            };
        }

        #endregion
    }
}

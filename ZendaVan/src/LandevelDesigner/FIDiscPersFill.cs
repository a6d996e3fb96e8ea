/*
 * Describes a hidden fill-box column captioned "Fill", 55 wide, named by FCols.ItmDPersFill and
 * given no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIDiscPersFill
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// The stored ColumnName is "ItmDPersFill", which differs in form from
        /// "ItemDiscAmountFill", so code that matches by name must use each exactly.
        /// </summary>
        public FIDiscPersFill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ItmDPersFill.ToString(),
                DataType = FDataTypes.FillBox.ToString(),
                Caption = "Fill",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 55
            };
        }
    }
}

/*
 * Describes a hidden text column captioned "Copy VNo", 80 wide, with DisableEnterKey set and no
 * table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FCopyVNo
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FCopyVNoFill builds the matching hidden fill-box column, which is 60 wide and also has
        /// no table mapping.
        /// </summary>
        public FCopyVNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CopyVNo.ToString(),
                Caption = "Copy VNo",
                DataType = FDataTypes.Text.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 80,
                DisableEnterKey = true
            };
        }
    }
}

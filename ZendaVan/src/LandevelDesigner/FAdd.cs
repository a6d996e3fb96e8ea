/*
 * Builds the column settings for a fill-box column named by FColumnNames.Add, with no table
 * mapping; position and address are stored exactly as given, with no range or null check.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FAdd
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Width is fixed at 80 whatever the arguments are. A default(FAdd) never runs this
        /// constructor, so its colData keeps its default value.
        /// </summary>
        public FAdd(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Add.ToString(),
                DataType = FDataTypes.FillBox.ToString(),
                Position = position,
                Address = address,
                DisableEnterKey = true,
                Width = 80
            };
        }
    }
}

/*
 * Builds the layout description of a transaction header panel and then appends column descriptions
 * to it. HeaderPanelPreparation must run first, because each column copies the panel's address and
 * takes its position from the panel's current column list.
 */
using System.Linq;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.BriroRen.Helpers
{
    public struct TransFeaturesHelper
    {
        public TransHeaderFeaturesData HeaderPanelPreparation(FTabs address, string gbName, int gridLength, int maxHeight, int colDef, int rowDef,bool ReqValidation)
        {
            var hfd = new TransHeaderFeaturesData(0)
            {
                address = address.ToString(),
                GBName = gbName,
                GridLength = gridLength,
                MaxHeaderHeight = maxHeight,
                ColumnDefinitions = colDef,
                RowDefinitions = rowDef,
                RequiredValidation = ReqValidation
              
            };
            return hfd;
        }


        /// <summary>
        /// Position is one-based and comes from the number of columns already added. The first call
        /// gives 1 and the third gives 3, so columns must be added in display order.
        /// </summary>
        public void HeaderColumnPreparation(TransHeaderFeaturesData hfd, FColumnNames columnName, string toolTip, FDataTypes dataType, bool isHidden)
        {
           var headerColHash = new TransColumnPropertiesData
            {
                ColumnName = columnName.ToString(),
                ToolTip = toolTip,
                DataType = dataType.ToString(),
                IsHidden = isHidden,
                Address = hfd.address,
                Position = hfd.headerColsList.Count() + 1
            };     
            hfd.headerColsList.Add(headerColHash);            
        }
        /// <summary>
        /// Works the same as the overload above, and also stores the numeric value of the otherTabs
        /// enum member as OtherTabId.
        /// </summary>
        public void HeaderColumnPreparation(TransHeaderFeaturesData hfd, FColumnNames columnName, string toolTip, FDataTypes dataType, bool isHidden,FOtherTabs otherTabs)
        {
            var headerColHash = new TransColumnPropertiesData
            {
                ColumnName = columnName.ToString(),
                ToolTip = toolTip,
                DataType = dataType.ToString(),
                IsHidden = isHidden,
                Address = hfd.address,
                Position = hfd.headerColsList.Count() + 1,
                OtherTabId = System.Convert.ToInt32(otherTabs)
            };
            hfd.headerColsList.Add(headerColHash);
        }
    }
}

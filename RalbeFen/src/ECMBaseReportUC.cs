using TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// The shared listing report of the education module: the listing base view with the report's
    /// menu item, procedure and transaction type, and the column layout built from the menu item.
    /// </summary>
    public class ECMBaseReportUC : BaseListingReportUC
    {
        public ECMBaseReportUC(LandevelMenuItemData fmData, int menuItemId, string spName, string transType)
            : base(fmData, menuItemId, spName, transType, new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
        }
    }
}

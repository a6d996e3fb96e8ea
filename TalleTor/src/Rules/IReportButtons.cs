/*
 * Handles a report body button click, given the row, column and menu item id.
 */
using TalleTor.DataModel;

namespace TalleTor.Rules
{
    public interface IReportButtons
    {
        void BodyButtonClickProcess(object rowData, LandevelReportColumnsData columnData, int menuItemId);
    }
}

/*
 * Handles clicks on report body buttons by choosing a handler from the clicked column's name; a
 * click in the StonesDetails column builds a stones details control from that row's data.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Windows;

namespace TalvaTec.Transactions
{
    public class JwlReportButtonHelper : IReportButtons
    {
        private LandevelMenuItemData _fmData;

        public JwlReportButtonHelper(LandevelMenuItemData fmData)
        {
            _fmData = fmData;
        }

        public void BodyButtonClickProcess(object rowData, LandevelReportColumnsData columnData, int menuItemId)
        {
            string columnName = columnData.ColumnName;

            // A column name other than StonesDetails matches no case, so the click does nothing.
            switch (columnName)
            {
                case "StonesDetails":
                    StoneDetailsButtonClickProcess(rowData);
                    break;
            }
        }

        private void StoneDetailsButtonClickProcess(object rowData)
        {
            // The using block disposes the control once the block ends.
            using (var form = new JwlStonesDetailsForReportUC(rowData))
            {
            }
        }
    }
}

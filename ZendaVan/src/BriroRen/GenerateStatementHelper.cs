/*
 * Opens the report screen linked to a transaction menu item by looking up the report's id in the
 * database and the session's menu list, then handing over the transaction's Tag and showing the
 * report in the main window's content panel.
 */
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using System;
using System.Linq;
using FTables = ZendaVan.BriroRen.Helpers.FTables;

namespace ZendaVan.BriroRen
{
    public struct GenerateStatementHelper
    {
        public void GetTransactionToReportData(LandevelMenuItemData fmData)
        {
            var query = " select TOP(1) ReportMenuItemId from dbo." + FTables.LandevelTransactionToReport.ToString() + " Where TransMenuItemId = " + fmData.MenuItemId.ToString();
            var qresult = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(qresult))
            {
                // The database result is text, so ids are compared as strings, and an empty result
                // or an unknown id opens nothing.
                var res = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.ToString().Equals(qresult)).ToArray();
                if(res != null && res.Count() > 0)
                {
                    GenerateStatementOfRequiredTransaction(fmData, res[0]);
                }
            }
        }

        public void GenerateStatementOfRequiredTransaction(LandevelMenuItemData transFMData, LandevelMenuItemData reportFMData)
        {
            var mw = new MainWindowPanelHelper().GetMainWindow();
            if (mw != null)
            {
                // Tag is copied only when set, so a null transaction Tag leaves the report's own
                // Tag unchanged.
                if (transFMData.Tag != null)
                    reportFMData.Tag = transFMData.Tag;
                new MainWindowPanelHelper().AssignScreenToContentPanel(reportFMData.MenuItemId);
            }
        }
    }
}

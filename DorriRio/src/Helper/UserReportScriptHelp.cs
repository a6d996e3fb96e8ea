/*
 * Applies per-version database upgrade steps for the GST rate-wise reports, keyed by a release
 * number. For version 462, one method appends drop-and-recreate scripts for eight report
 * procedures to a caller's script text. The other inserts or updates eight matching report
 * definitions through the given connection string. Any other version leaves the script unchanged
 * and does nothing. Both delegate to UserReportsInsertHelp, creating a new instance and reloading
 * the embedded XML for every item.
 */
namespace DorriRio.Helper
{
    public class UserReportScriptHelp
    {
        #region AlterProcedures

        /// <summary>
        /// The returned string replaces the caller's script; only version 462 adds text to it.
        /// </summary>
        public string GetAlterProcedureScript(int versionNo, string script)
        {
            switch (versionNo)
            {
                case 462:
                    script = AlterProcedures462(script);
                    break;
                default:
                    break;
            }

            return script;
        }

        private string AlterProcedures462(string script)
        {
            // Each item is a GO-wrapped block that drops the named procedure if it exists and
            // recreates it from the SP attribute in SystemReportsProcedures.xml. A name absent
            // from that file yields a block of GO, a blank line and GO.
            System.Text.StringBuilder strAlterProcedures = new System.Text.StringBuilder();
            // PurchaseBook Report
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWisePurhaseBookReport"));
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWisePurchaseReturnBookReport"));
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWiseSalesBookReport"));
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWiseSalesReturnBookReport"));
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWisePurchaseSummaryReport"));
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWiseSalesSummaryReport"));
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWiseMonthWiseNetPurchaseReport"));
            strAlterProcedures.AppendLine(new UserReportsInsertHelp().FSPUpdationProcessInRelUpdation(@"/DorriRio;component/Helper/SystemReportFiles/SystemReportsProcedures.xml", "FSP_GSTRateWiseMonthWiseNetSalesSummaryReport"));

            // The new blocks follow the existing script after a line break, so earlier content
            // comes first when the batches are executed in order.
            script = script + System.Environment.NewLine + strAlterProcedures.ToString();
            return script;
        }
        #endregion AlterProcedures


        /// <summary>
        /// Unlike GetAlterProcedureScript, this writes to the database directly through con instead
        /// of returning script text.
        /// </summary>
        public void CreateOrUpdatesReports(int versionNo, string con)
        {
            switch (versionNo)
            {
                case 462:
                    CreateOrUpdatesReports462(con);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each name must match a MenuItemName in SystemReports.xml exactly, including case. A
        /// missing file or bad XML is swallowed per call. A non-empty procedure result shows a
        /// message naming that report, and the next report is still processed.
        /// </summary>
        private void CreateOrUpdatesReports462(string con)
        {
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Purchase Book", con);
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Purchase Return Book", con);
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Sales Book", con);
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Sales Return Book", con);
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Purchase Summary Report", con);
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Sales Summary Report", con);
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Month Wise Net Purchase Report", con);
            new UserReportsInsertHelp().UserReportsInsertOrUpdateFromFileNameAndReportName(@"/DorriRio;component/Helper/SystemReportFiles/SystemReports.xml", "GST Rate Wise Month Wise Net Sales Summary Report", con);
        }
    }
}

/*
 * Handles button clicks in the grid of an e-invoice report and otherwise defers to the
 * DynamicUserReports base. On tabs whose name starts with "B", a "Cancel" click marks an "ACT" row
 * as cancelled. It does this by running an UPDATE against dbo.GSP_TransData matched on voucher and
 * acknowledgement numbers. On other tabs, "Clear" reloads the screen through the main window
 * panel. Every other column goes to the base handler.
 */
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Windows;

namespace ZendaVan.EInvoiceReports
{
    public class EInvoiceCancellationReportUC : DynamicUserReports
    {
        private LandevelUserReportData _reportData;
        CustomContextMenu _contextMenu;
        private LandevelMenuItemData _fmData;

        public EInvoiceCancellationReportUC(LandevelMenuItemData fmData, LandevelUserReportData reportData)
            : base(fmData, reportData)
        {
            _reportData = reportData;
            _fmData = fmData;
            _contextMenu = new CustomContextMenu();
        }

        public override void ButtonProcess(object sender, RoutedEventArgs e, LandevelReportColumnsData columnData, DynamicReportDataObject rowData)
        {
            // A null column does nothing at all; the base handler is not called either.
            if (columnData != null)
            {
                // The tab-name prefix picks which set of column actions applies; "Cancel" is
                // recognised only on these tabs and "Clear" only on the others.
                if (columnData.TabName.StartsWith("B"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Cancel":
                            CancelReportProcess(rowData);
                            break;
                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
                else
                {
                    switch (columnData.ColumnName)
                    {
                        case "View":
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                        case "Clear":
                            ClearReportProcess();
                            break;
                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
            }
        }

        private void ClearReportProcess()
        {
            // The session flag is raised only for the duration of the screen reassignment, so
            // whatever reads it during the reload sees a refresh, and later loads do not.
            LoginUserSession.refreshClicked = true;
            new GarlaRex.Helpers.MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
            LoginUserSession.refreshClicked = false;
        }

        private void CancelReportProcess(DynamicReportDataObject rowData)
        {
            // Rows in any other status are not touched, and the user gets a warning dialog
            // instead.
            if (rowData.GetStringResultOfMember("Status") == "ACT")
            {
                // Both values are run through EscapeSqlLiteral before being spliced into the
                // quoted literals, so a voucher number such as O'Neil becomes O''Neil inside the
                // statement.
                string query = "update dbo.GSP_TransData set Status = 'Cancelled' where DocNo = '"+ EscapeSqlLiteral(rowData.GetStringResultOfMember("VoucherNo")) + "' and AckNo = '"+ EscapeSqlLiteral(rowData.GetStringResultOfMember("AckNo")) + "'";
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                // An empty result from the helper is treated as success; only then is the
                // in-memory row changed to "Cancelled", so the grid and the table agree.
                if (string.IsNullOrEmpty(result))
                {
                    rowData.AssignKeyValue("Status", "Cancelled");
                }
            }
            else
                new CustomMessageBox(MessageType.Warning, "Please cancel status ACT vouches.").ShowDialog();

        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubling each single quote is the standard SQL way to write a quote inside a quoted
            // literal; null stays null and concatenates as nothing.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}

/*
 * Screen control for the e-way bill cancellation report; any click it does not handle itself goes
 * to DynamicUserReports. A Cancel click on a row goes ahead only when both the e-invoice Status
 * and EWBStatus read "ACT". After a successful cancel the row's EWBStatus becomes "CNL", so a
 * repeated click on that row gets the "Please select valid voucher." message.
 */
using ZendaVan.EInvoiceReports;
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using System;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public class EWBCancellationUC : DynamicUserReports
    {
        FusilUserReportData _reportData;
        CustomContextMenu _contextMenu;
        /// <summary>
        /// Supplies the menu item id that ClearReportProcess reloads.
        /// </summary>
        FusilMenuItemData _fmData;
        public EWBCancellationUC(FusilMenuItemData fmData, FusilUserReportData reportData)
           : base(fmData, reportData)
        {
            _reportData = reportData;
            _fmData = fmData;
            _contextMenu = new CustomContextMenu();
        }

        public override void ButtonProcess(object sender, RoutedEventArgs e, FusilReportColumnsData columnData, DynamicReportDataObject rowData)
        {
            // A null columnData is ignored and nothing happens.
            if (columnData != null)
            {
                // A TabName starting with "B" leads to the Cancel case, a column that
                // EWBCancelDesign puts in the grid. The other branch handles View, Clear and
                // GetAuthToken from its option list.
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
                        case "GetAuthToken":
                            GetAuthTokenProcess();
                            break;
                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// refreshClicked is true only while the screen for this menu item reloads, and is reset
        /// afterwards.
        /// </summary>
        private void ClearReportProcess()
        {
            LoginUserSession.refreshClicked = true;
            new GarlaRex.Helpers.MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
            LoginUserSession.refreshClicked = false;
        }
        /// <summary>
        /// GetEwbStatus is awaited before the cancel call. A false result leaves the row unchanged
        /// and shows no message.
        /// </summary>
        private async void CancelReportProcess(DynamicReportDataObject rowData)
        {
            if (rowData.GetStringResultOfMember("Status") == "ACT" && rowData.GetStringResultOfMember("EWBStatus") == "ACT")
            {
                EWBCancelHelper ewbh = new EWBCancelHelper();
                await ewbh.GetEwbStatus();
                bool resultAWB = await ewbh.CancelEWBByGivenEWB_No(rowData.GetStringResultOfMember("TransId"), rowData.GetStringResultOfMember("EWBNo"));
                if (resultAWB == true)
                {
                    rowData.AssignKeyValue("EWBStatus", "CNL");
                    Window win = new CustomMessageBox(MessageType.info, "E-Way Bill cancelled.");
                    win.ShowDialog();
                }
            }
            else
            {
                Window win = new CustomMessageBox(MessageType.info, "Please select valid voucher.");
                win.ShowDialog();
            }
        }

        /// <summary>
        /// Exceptions from either call end in the empty catch, so nothing is shown to the user.
        /// </summary>
        private async void GetAuthTokenProcess()
        {
            try
            {
                EWBCancelHelper ewbh = new EWBCancelHelper();
                await ewbh.GetEwbStatus();
                await ewbh.GetAuthToken();
            }
            catch (Exception ex)
            {

            }
        }
    }
}

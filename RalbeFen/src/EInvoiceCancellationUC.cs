/*
 * Handles button clicks on the e-invoice cancellation report. ButtonProcess splits clicks by the
 * column's TabName: names starting with "B" are row buttons, where Cancel runs a cancellation, and
 * the rest are option buttons, where Clear reloads the screen. Every other name goes to the base
 * handler. A cancellation first cancels the IRN through EInvCancelHelper, and only after that
 * reports success does it mark the row CNL and cancel the voucher through ConfigurationHelper.
 */
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using GarlaRex.UserReports;
using GarlaRex.ControlFactory;
using System;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using TalleTor.FusilEnums;

namespace RalbeFen
{
    public class EInvoiceCancellationUC : DynamicUserReports
    {
        FusilUserReportData _reportData=null;
        CustomContextMenu _contextMenu;
        FusilMenuItemData _fmData;

        public EInvoiceCancellationUC(FusilMenuItemData fmData, FusilUserReportData reportData) : base(fmData, reportData)
        {
            _reportData = reportData;
            _fmData = fmData;

            _contextMenu = new CustomContextMenu();
        }


        /// <summary>
        /// A null columnData makes the click do nothing. View and every unmatched name reach the
        /// base handler, so only Cancel and Clear get behavior from this class.
        /// </summary>
        public override void ButtonProcess(Object sender, RoutedEventArgs e, FusilReportColumnsData columnData, DynamicReportDataObject rowData)
        {

            if (columnData != null)
            {
                if (columnData.TabName.StartsWith("B"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Cancel":
                            this.CancelReportProcess(rowData);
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


        void ClearReportProcess()
        {
            // refreshClicked is true only around the call that rebuilds the screen for this
            // report's own menu item, and it is lowered right after that call returns.
            TalleTor.Constants.LoginUserSession.refreshClicked = true;

            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);

            TalleTor.Constants.LoginUserSession.refreshClicked = false;
        }

        /// <summary>
        /// Because this is async void, ButtonProcess returns at the first await and cannot await or
        /// catch what follows. Only a Status of exactly "ACT" proceeds; any other status shows the
        /// warning. If the IRN cancellation returns false, nothing is shown and the row stays
        /// unchanged.
        /// </summary>
        private async void CancelReportProcess(DynamicReportDataObject rowData)
        {
            if (rowData.GetStringResultOfMember("Status") == "ACT")
            {
                EInvCancelHelper einv = new EInvCancelHelper();
                // The status call is awaited to completion before the cancellation request starts.
                await einv.GetEInvStatus();
                bool resultIRN = await einv.EInvcancelByGivenIRN(rowData.GetStringResultOfMember("TransId"), rowData.GetStringResultOfMember("IRN"));

                if (resultIRN)
                {
                    // Once the row holds CNL, a second click on it no longer matches "ACT" and
                    // shows "Please select valid voucher." instead of cancelling again.
                    rowData.AssignKeyValue("Status", "CNL");
                    this.CancelMechanism(rowData.GetIntResultOfMember("MenuItemId"), rowData.GetStringResultOfMember("VS"), rowData.GetIntResultOfMember("VN"));

                    CustomMessageBox cMessageBox = new CustomMessageBox(MessageType.Warning, "E-Invoice cancelled.");
                    cMessageBox.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cMessageBox = new CustomMessageBox(MessageType.Warning, "Please select valid voucher.");
                cMessageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Does nothing unless the voucher number is positive and the series is non-empty. The
        /// voucher node is fetched only when the cancellation call returns exactly 1, and the
        /// cancel data is inserted only if a node comes back; any other result ends the method
        /// without a message.
        /// </summary>
        private void CancelMechanism(int menuItemId, string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                ConfigurationHelper cnfHelper = new ConfigurationHelper();
                FusilMenuItemData fmData = new FusilMenuItemData();
                fmData.MenuItemId = menuItemId;
                int cancelResult = cnfHelper.TransactionsCancellationProcessForEInv(fmData, cancelVoucherSeries, cancelVoucherNo,
                    SPName.FusilTransDataLodgingForCancelledVouchers.ToString());

                if (cancelResult == 1)
                {
                    var vNode = cnfHelper.GetCancelledXelementForUpdate(fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (vNode != null)
                    {
                        cnfHelper.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(vNode, SPName.FusilTransDataLodgingVoucherCreation.ToString(),
                            TransType.EInvCancelVoucherData.ToString(), fmData);
                    }
                }
            }
        }



    }
}

/*
 * Handles buttons on the e-way bill generation report for transactions without an IRN. A row
 * button named Generate (TabName starting with "B") checks GSP_TransData for the transaction, then
 * picks an ITransEInv screen by the row's MenuItemId and calls its ViewTransactionEWB. The ids map
 * as 2096 to PurchaseReturnsUC, 2128 to DeliveriesUC, 2130 to SalesInvoicesUC and 2136 to
 * SalesReturnsUC. Option buttons reload the screen (Clear) or fetch status and an auth token
 * through EWBCancelHelper (GetAuthToken); other names go to the base handler.
 */
using ZendaVan.EInvoiceReports;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.UserReports;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TalleTor.FusilEnums;

namespace RalbeFen
{
    public class EWaybillGenerationWithoutIRNUC : DynamicUserReports

    {
        FusilUserReportData _reportData=null;
        CustomContextMenu _contextMenu;
        FusilMenuItemData _fmData;
        /// <summary>
        /// Set from the constructor's third argument when it implements ITransEInv, otherwise null.
        /// GenerateEInvProcess replaces it for the four listed menu items.
        /// </summary>
        ITransEInv _iTransEInv = null;

        public EWaybillGenerationWithoutIRNUC(FusilMenuItemData fmData, FusilUserReportData reportData, object saleinuc) : base(fmData, reportData)
        {
            _reportData = reportData;
            _fmData = fmData;

            _contextMenu = new CustomContextMenu();
            _iTransEInv = saleinuc as ITransEInv;
        }


        /// <summary>
        /// Only Generate among row buttons, and Clear and GetAuthToken among option buttons, get
        /// behavior here. View and every other name pass to the base handler, and a null columnData
        /// does nothing.
        /// </summary>
        public override void ButtonProcess(Object sender, RoutedEventArgs e, FusilReportColumnsData columnData, DynamicReportDataObject rowData)
        {

            if (columnData != null)
            {
                if (columnData.TabName.StartsWith("B"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Generate":
                            this.GenerateEInvProcess(rowData);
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
                            this.GetAuthTokenProcess();
                            break;
                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
            }

        }


        /// <summary>
        /// refreshClicked is true only while the screen for this report's menu item is rebuilt.
        /// </summary>
        void ClearReportProcess()
        {
            TalleTor.Constants.LoginUserSession.refreshClicked = true;

            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
            TalleTor.Constants.LoginUserSession.refreshClicked = false;
        }

        /// <summary>
        /// A MenuItemId outside 2096, 2128, 2130 and 2136 falls back to the constructor's object,
        /// which must then implement ITransEInv. Each branch indexes [0] of the session menu
        /// entries with that id, so the session list must contain one, or
        /// ArgumentOutOfRangeException is thrown.
        /// </summary>
        private void GenerateEInvProcess(DynamicReportDataObject rowData)
        {
            if (ValidateEInv(rowData.GetStringResultOfMember("TransId")))
            {
                if (rowData.GetIntResultOfMember("MenuItemId") == 2096)
                {
                    var _mySubMenuItemList = LoginUserSession._FusilMenuItemDataList;
                    var subItemList = _mySubMenuItemList.Where(x => x.MenuItemId.Equals(2096)).ToList();
                    _iTransEInv = new PurchaseReturnsUC(subItemList[0]);
                }
                else if (rowData.GetIntResultOfMember("MenuItemId") == 2128)
                {
                    var _mySubMenuItemList = LoginUserSession._FusilMenuItemDataList;
                    var subItemList = _mySubMenuItemList.Where(x => x.MenuItemId.Equals(2128)).ToList();
                    _iTransEInv = new DeliveriesUC(subItemList[0]);
                }
                else if (rowData.GetIntResultOfMember("MenuItemId") == 2130)
                {
                    var _mySubMenuItemList = LoginUserSession._FusilMenuItemDataList;
                    var subItemList = _mySubMenuItemList.Where(x => x.MenuItemId.Equals(2130)).ToList();
                    _iTransEInv = new SalesInvoicesUC(subItemList[0]);

                }
                else if (rowData.GetIntResultOfMember("MenuItemId") == 2136)
                {
                    var _mySubMenuItemList = LoginUserSession._FusilMenuItemDataList;
                    var subItemList = _mySubMenuItemList.Where(x => x.MenuItemId.Equals(2136)).ToList();
                    _iTransEInv = new SalesReturnsUC(subItemList[0]);

                }
                // Passes the same four row values (MenuItemId, TransId, VS, VN) that the e-invoice
                // path passes to ViewTransactionEInv.
                _iTransEInv.ViewTransactionEWB(rowData.GetIntResultOfMember("MenuItemId"), rowData.GetStringResultOfMember("TransId"), rowData.GetStringResultOfMember("VS"),
                        rowData.GetIntResultOfMember("VN"));
            }
        }

        /// <summary>
        /// Blocks generation when GSP_TransData already holds the transaction, after telling the
        /// user. A TransId that does not parse as a long skips the lookup and allows generation,
        /// and only the parsed number enters the SQL text.
        /// </summary>
        private bool ValidateEInv(string TransId)
        {
            long transIdValue;
            if (!long.TryParse(TransId, out transIdValue))
            {
                return true;
            }
            string qry = "if Exists(Select TransId from dbo.GSP_TransData Where TransId=" + transIdValue + ")" + Environment.NewLine +
                         "Begin" + Environment.NewLine +
                         "    select 1;" + Environment.NewLine +
                         "End ";
            GetDataBaseResultHelper gdResultHelper = new GetDataBaseResultHelper();
            var result = gdResultHelper.GetResultFromDB(qry);
            if (!string.IsNullOrEmpty(result) && result.Equals("1"))
            {
                CustomMessageBox cMessageBox = new CustomMessageBox(MessageType.Information, "E-Waybill already generated.");
                cMessageBox.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets Date in Header, StockLedger, StockValuation and Ledger, in one batch, for every
        /// shown row whose TransId parses as a long, using the TDate option as yyyy-MM-dd.
        /// Unparsable TransIds are skipped, so "101", "x" and "205" become "101, 205".
        /// </summary>
        private void UpdateTransDate()
        {
            List<DynamicReportDataObject> _dirrursd = _design.GetBodyDataSource();
            if (_dirrursd != null && _dirrursd.Count > 0)
            {
                string tdate = _reportData._reportOptData.GetDateTimeResultOfMember("TDate").ToString("yyyy-MM-dd");
                string transId = string.Empty;
                foreach (var _drur in _dirrursd)
                {
                    long transIdValue;
                    if (!long.TryParse(_drur.GetStringResultOfMember("TransId"), out transIdValue))
                    {
                        continue;
                    }
                    if (transId.Length > 0)
                    {
                        transId += ", ";
                    }
                    transId += transIdValue;
                }
                // With no parsable TransId, no query runs and no message is shown. After the
                // batch, success is reported only when the result is empty.
                if (!string.IsNullOrEmpty(transId))
                {
                    string queryStr = " Update dbo.Header Set Date='" + tdate + "' Where TransId in (" + transId + ")" + Environment.NewLine +
                    " Update dbo.StockLedger Set Date = '" + tdate + "' Where TransId in (" + transId + ")" + Environment.NewLine +
                    " Update dbo.StockValuation Set Date = '" + tdate + "' Where TransId in (" + transId + ")" + Environment.NewLine +
                    " Update dbo.Ledger Set Date = '" + tdate + "' Where TransId in (" + transId + ")";
                    var result = new GetDataBaseResultHelper().GetResultFromDB(queryStr);
                    if (string.IsNullOrEmpty(result))
                    {
                        CustomMessageBox cMessageBox = new CustomMessageBox(MessageType.Information, "New date updated successfully.");
                        cMessageBox.ShowDialog();
                    }
                }
            }
            else
            {
                CustomMessageBox cMessageBox = new CustomMessageBox(MessageType.Information, "There is no Data.");
                cMessageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Because this is async void, the caller does not wait for it. Status is awaited before
        /// the token, and any exception from either call is caught and discarded, so a failure
        /// shows nothing.
        /// </summary>
        private async void GetAuthTokenProcess()
        {
            try
            {
                EWBCancelHelper ewbh = new EWBCancelHelper();
                await ewbh.GetEwbStatus();
                await ewbh.GetAuthToken();
            }
            catch
            {
               
            }
        }
    }
}

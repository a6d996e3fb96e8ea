/*
 * Handles buttons on the e-invoice generation report. A row button (TabName starting with "B")
 * named Generate checks that the transaction is not already in GSP_TransData. It then opens the
 * transaction for e-invoicing through an ITransEInv screen chosen by the row's MenuItemId. Option
 * buttons reload the screen (Clear), set the date of every listed transaction to the chosen TDate
 * (UpdateDate), or fetch status and an auth token through EInvHelper (GetAuthToken); other names
 * go to the base handler.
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
    public class EInvoiceGenerationUC : DynamicUserReports

    {
        FusilUserReportData _reportData=null;
        CustomContextMenu _contextMenu;
        FusilMenuItemData _fmData;
        /// <summary>
        /// Set from the constructor's third argument when it implements ITransEInv, otherwise null.
        /// GenerateEInvProcess replaces it for MenuItemId 2130 and 2136.
        /// </summary>
        ITransEInv _iTransEInv = null;

        public EInvoiceGenerationUC(FusilMenuItemData fmData, FusilUserReportData reportData, object saleinuc) : base(fmData, reportData)
        {
            _reportData = reportData;
            _fmData = fmData;

            _contextMenu = new CustomContextMenu();
            _iTransEInv = saleinuc as ITransEInv;
        }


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
                        case "UpdateDate":
                            this.UpdateTransDate();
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


        void ClearReportProcess()
        {
            TalleTor.Constants.LoginUserSession.refreshClicked = true;

            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
            TalleTor.Constants.LoginUserSession.refreshClicked = false;
        }

        /// <summary>
        /// For a row whose MenuItemId is neither 2130 nor 2136, the object given to the constructor
        /// is used, so that argument must implement ITransEInv for such rows.
        /// </summary>
        private void GenerateEInvProcess(DynamicReportDataObject rowData)
        {
            if (ValidateEInv(rowData.GetStringResultOfMember("TransId")))
            {
                if (rowData.GetIntResultOfMember("MenuItemId") == 2130)
                {
                    var _mySubMenuItemList = LoginUserSession._FusilMenuItemDataList;
                    // subItemList[0] needs at least one entry with this MenuItemId in the
                    // session's menu list; an empty match throws ArgumentOutOfRangeException.
                    var subItemList = _mySubMenuItemList.Where(x => x.MenuItemId.Equals(2130)).ToList();
                    _iTransEInv = new SalesInvoicesUC(subItemList[0]);

                }
                else if (rowData.GetIntResultOfMember("MenuItemId") == 2136)
                {
                    var _mySubMenuItemList = LoginUserSession._FusilMenuItemDataList;
                    var subItemList = _mySubMenuItemList.Where(x => x.MenuItemId.Equals(2136)).ToList();
                    _iTransEInv = new SalesReturnsUC(subItemList[0]);

                }
                _iTransEInv.ViewTransactionEInv(rowData.GetIntResultOfMember("MenuItemId"),rowData.GetStringResultOfMember("TransId"), rowData.GetStringResultOfMember("VS"),
                        rowData.GetIntResultOfMember("VN"));
            }
        }

        /// <summary>
        /// Returns false, after telling the user, when GSP_TransData already holds the transaction.
        /// A TransId that does not parse as a long skips the lookup and returns true. Only the
        /// parsed number goes into the SQL text. The batch selects 1 only inside the IF, so "1"
        /// means the row exists; an empty or any other result lets generation proceed.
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
                CustomMessageBox cMessageBox = new CustomMessageBox(MessageType.Information, "E-Invoice already generated.");
                cMessageBox.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// _design comes from the base class and supplies the rows now shown. Rows whose TransId
        /// does not parse are skipped, so TransIds "101", "abc" and "205" build the list "101,
        /// 205". The four UPDATE statements run as one batch and set Date to the TDate option
        /// formatted as yyyy-MM-dd.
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
                // If no TransId parses, no query runs and no message appears. After the batch,
                // success is reported only when the result is empty; a non-empty result shows
                // nothing.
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
        /// the token, and any exception from either call is shown as its message in a MessageBox.
        /// </summary>
        private async void GetAuthTokenProcess()
        {
            try
            {
                EInvHelper einv = new EInvHelper();
                    await einv.GetEInvStatus();
                    await einv.GetAuthToken();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
    }
}

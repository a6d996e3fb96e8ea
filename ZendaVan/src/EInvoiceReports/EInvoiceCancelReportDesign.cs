/*
 * Supplies the option buttons, the result columns and the SQL for a report over GSP_TransData rows
 * with status 'ACT' from the past day. ReportDesign first asks the database whether a UserReports
 * row with MenuItemId 2181 exists. If it does, the whole definition comes from the dynamic
 * user-report helper; otherwise the three local builders fill it in. Each builder returns a fresh
 * list on every call, and the builders share no state.
 */
using GarlaRex.UserReports;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.EInvoiceReports
{
    public struct EInvoiceCancelReportDesign
    {
        /// <summary>
        /// Set on each ReportDesign call; because this is a struct, the value lives in whichever
        /// copy the call ran on.
        /// </summary>
        int _menuItemId;

        public LandevelUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;
            LandevelUserReportData reportData = new LandevelUserReportData();
            // The result comes back as a string, so the check passes only when it is exactly
            // "2181"; no row or any other text falls through to the built-in design.
            string query = @"Select MenuItemId from dbo.UserReports where MenuItemId = 2181";
            GetDataBaseResultHelper getDataBaseResultHelper = new GetDataBaseResultHelper();
            string result = getDataBaseResultHelper.GetResultFromDB(query);
            if (result == "2181")
            {
                LandevelUserReportsHelper landevelUserReport = new LandevelUserReportsHelper();
                // The stored definition is looked up by the menuItemId argument, not by the
                // constant used in the check above.
                reportData = landevelUserReport.GetDynamicUserReportData(menuItemId);
            }
            else
            {
                reportData.reportOptionsList = GetReportOptionsList();
                reportData.reportColumnsList = GetReportColumnsList();
                reportData.Query = GetQuery();
            }
            return reportData;
        }

        string GetQuery()
        {
            // In SQL Server GETDATE()-1 subtracts one day, so only rows acknowledged after this
            // moment yesterday are listed. Style 105 turns AckDt into dd-mm-yyyy text, which is
            // why AckDate is typed String below.
            return @"select DocNo as VoucherNo,AckNo,Convert(varchar,AckDt,105) as AckDate,IRN,Status from dbo.GSP_TransData where AckDt > GETDATE()-1 and status = 'ACT'";
        }

        public List<LandevelReportColumnsData> GetReportOptionsList()
        {
            List<LandevelReportColumnsData> columns = new List<LandevelReportColumnsData>();
            // Position is read before Add runs, so it equals the item's index: View gets 0 and
            // Clear gets 1. Clear is given no Caption.
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = AddOnButtonEnums.View.ToString(),
                Caption = "Get",
                DataType = LandevelDataTypes.Button.ToString(),
                Position = columns.Count,
            });
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = AddOnButtonEnums.Clear.ToString(),
                DataType = LandevelDataTypes.Button.ToString(),
                Position = columns.Count,
            });
            return columns;
        }
        public List<LandevelReportColumnsData> GetReportColumnsList()
        {
            List<LandevelReportColumnsData> columns = new List<LandevelReportColumnsData>();
            // Same indexing, from VoucherNo at 0 to Cancel at 5. The first five ColumnName values
            // are the enum names VoucherNo, AckNo, AckDate, IRN and Status, which are the query's
            // aliases; Cancel has no query column and is a button.
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = EInvoiceCancelReportEnums.VoucherNo.ToString(),
                Caption = "Voucher No",
                DataType = LandevelDataTypes.String.ToString(),
                Position = columns.Count,
                Width = 100,
            });
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = EInvoiceCancelReportEnums.AckNo.ToString(),
                Caption = "Ack No",
                DataType = LandevelDataTypes.String.ToString(),
                Position = columns.Count,
                Width = 100,
            });
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = EInvoiceCancelReportEnums.AckDate.ToString(),
                Caption = "Ack Date",
                DataType = LandevelDataTypes.String.ToString(),
                Position = columns.Count,
                Width = 100,
            });
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = EInvoiceCancelReportEnums.IRN.ToString(),
                DataType = LandevelDataTypes.String.ToString(),
                Position = columns.Count,
                Width = 100,
            });
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = EInvoiceCancelReportEnums.Status.ToString(),
                DataType = LandevelDataTypes.String.ToString(),
                Position = columns.Count,
                Width = 100,
            });
            columns.Add(new LandevelReportColumnsData()
            {
                ColumnName = EInvoiceCancelReportEnums.Cancel.ToString(),
                Caption = "Cancel",
                DataType = LandevelDataTypes.Button.ToString(),
                Position = columns.Count,
                Width = 100,
            });
            return columns;
        }
    }
}

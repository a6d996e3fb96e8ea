/*
 * Builds the report definition for a cancellation screen. It lists transactions in
 * dbo.GSP_TransData that have an e-way bill row in dbo.GSP_TransEwbData dated within the last day,
 * with a Cancel button on each row. ReportDesign uses the definition stored under the given menu
 * item when dbo.UserReports holds id 2183; otherwise it builds the options, columns and query
 * here. EWBCancellationUC reads a row's Status, EWBStatus, TransId and EWBNo by these names, so
 * the query aliases and column names must stay in step with it.
 */
using GarlaRex.UserReports;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Collections.Generic;

namespace RalbeFen
{
    public struct EWBCancelDesign
    {
        private int _menuItemId;

        /// <summary>
        /// The existence check always looks for id 2183, but the stored design is loaded for the
        /// menuItemId argument.
        /// </summary>
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;
            FusilUserReportData reportData = new FusilUserReportData();

            string dynamicReportMenu = "Select MenuItemId from dbo.UserReports where MenuItemId = 2183";
            string dynamicReportMenuId = new GetDataBaseResultHelper().GetResultFromDB(dynamicReportMenu);
            // When dbo.UserReports has no such row, the text result differs from "2183" and the
            // built-in design is used.
            if (dynamicReportMenuId == "2183")
            {
                FusilUserReportsHelper frh = new FusilUserReportsHelper();
                reportData = frh.GetDynamicUserReportData(menuItemId);
            }
            else
            {
                reportData.reportOptionsList = GetReportOptionsList();
                reportData.reportColumnsList = GetReportColumnsList();
                reportData.Query = GetQuery();
            }

            return reportData;
        }

        /// <summary>
        /// The inner join to dbo.GSP_TransEwbData keeps only transactions that have an e-way bill
        /// row. GETDATE() - 1 is one day before now, so a bill dated yesterday at 10:00 is listed
        /// when the query runs today at 09:00, but not at 11:00. t.Status and e.Status come back as
        /// Status and EWBStatus. The query has no date tokens, so the options hold no date inputs.
        /// </summary>
        private string GetQuery()
        {
            string query = " select t.TransId,v.MenuItemId,v.VS,v.VN,DocNo as VoucherNo,AckNo,Convert(varchar,AckDt,105) as AckDate,IRN, e.EwbNo as EWBNo," +
             System.Environment.NewLine +
             @" Convert(varchar, e.EWbDt, 105) as EWBDate,t.Status,e.Status as EWBStatus" +
             System.Environment.NewLine +
             @" from dbo.GSP_TransData t" +
             System.Environment.NewLine +
             @" join dbo.Voucher v on v.TransId = t.TransId" +
             System.Environment.NewLine +
             @" join dbo.GSP_TransEwbData e on e.TransId = t.TransId" +
             System.Environment.NewLine +
             @" where e.EWbDt > GETDATE() - 1 Order by t.EntityId";

            return query;
        }

        /// <summary>
        /// Three buttons at positions 0 to 2; Clear has no Caption.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> reportOptionsList = new List<FusilReportColumnsData>();
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "View", Caption = "Get", DataType = "Button", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Clear", DataType = "Button", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "GetAuthToken", Caption = "Get Auth Token", DataType = "Button", Position = reportOptionsList.Count });

            return reportOptionsList;
        }

        /// <summary>
        /// Positions run from 0 to 12 in the order of Add, and the first four are hidden key
        /// columns. Status shows t.Status under the caption EInv Status, next to EWBStatus, which
        /// comes from e.Status.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            List<FusilReportColumnsData> reportOptionsList = new List<FusilReportColumnsData>();

            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "TransId", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "MenuItemId", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VS", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VN", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VoucherNo", Caption = "Voucher No", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "AckNo", Caption = "Ack No", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "AckDate", Caption = "Ack Date", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "IRN", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Status", Caption = "EInv Status", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "EWBNo", Caption = "EWB No", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "EWBDate", Caption = "EWB Date", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "EWBStatus", Caption = "EWB Status", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            // Cancel is a Button column with no query counterpart; EWBCancellationUC handles its
            // clicks.
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Cancel", Caption = "Cancel", DataType = "Button", Position = reportOptionsList.Count, Width = 100 });

            return reportOptionsList;
        }
    }
}

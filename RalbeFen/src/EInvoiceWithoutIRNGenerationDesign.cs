/*
 * Builds the report definition for a screen that lists vouchers between two chosen dates whose
 * TransId has no row in dbo.GSP_TransData, with a Generate button on each row. ReportDesign first
 * checks whether dbo.UserReports holds menu item 2184. If it does, the definition stored for the
 * given menu item is loaded through FusilUserReportsHelper; otherwise the options, columns and
 * query are built here. Column names in GetReportColumnsList match the aliases in GetQuery, and
 * the FromDate and ToDate option names match the '@@#FromDate@@#' and '@@#ToDate@@#' tokens in the
 * query text.
 */
using GarlaRex.UserReports;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Collections.Generic;

namespace RalbeFen
{
    /// <summary>
    /// Because this is a struct, ReportDesign's write to _menuItemId changes only the copy the call
    /// runs on.
    /// </summary>
    public struct EInvoiceWithoutIRNGenerationDesign
    {
        private int _menuItemId;

        /// <summary>
        /// The existence check always looks for id 2184, but the stored design is loaded for the
        /// menuItemId argument.
        /// </summary>
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;
            FusilUserReportData reportData = new FusilUserReportData();

            string dynamicReportMenu = "Select MenuItemId from dbo.UserReports where MenuItemId = 2184";
            string dynamicReportMenuId = new GetDataBaseResultHelper().GetResultFromDB(dynamicReportMenu);
            // The helper's result is compared as text. When no row exists the result is not
            // "2184", so the built-in design below is used.
            if (dynamicReportMenuId == "2184")
            {
                FusilUserReportsHelper frh = new FusilUserReportsHelper();
                reportData = frh.GetDynamicUserReportData(menuItemId);
            }
            else
            {
                // Each builder returns a new list, so the positions set inside it start at 0 on
                // every call.
                reportData.reportOptionsList = GetReportOptionsList();
                reportData.reportColumnsList = GetReportColumnsList();
                reportData.Query = GetQuery();
            }

            return reportData;
        }

        /// <summary>
        /// ISNULL turns a missing customer, GST number or sales account into an empty string. The
        /// left joins keep headers that have no dbo.Summary or dbo.MstRegistrationInfo row. Style
        /// 105 formats h.Date as dd-mm-yyyy. The NOT IN subquery drops transactions already present
        /// in dbo.GSP_TransData, and the NewLine pieces only break the SQL text into lines.
        /// </summary>
        private string GetQuery()
        {
            string query = " Select h.TransId,v.MenuItemId,v.VS,v.VN,dbo.VoucherSeriesNo(h.TransId) as VoucherNo, " +
            System.Environment.NewLine +
            @" Convert(varchar,h.Date,105) as HDate,ISNULL(dbo.MstName(h.AccountId),'') as Customer,ISNULL(mr.GST,'') as GST, ISNULL(dbo.MstName(h.ContraAccountId),'') as SalesAccount,ISNULL(s.BillValue,0) as BillValue " +
            System.Environment.NewLine +
            @" from dbo.Header h " +
            System.Environment.NewLine +
            @" join dbo.Voucher v on v.TransId = h.TransId " +
            System.Environment.NewLine +
            @" left join dbo.Summary s on s.TransId =h.TransId " +
            System.Environment.NewLine +
            @" Left join dbo.MstRegistrationInfo mr on mr.MstId=h.AccountId" +
            System.Environment.NewLine +
            " where h.Date between '@@#FromDate@@#' and '@@#ToDate@@#' " +
            System.Environment.NewLine +
            " and h.TransId Not in (Select TransId from dbo.GSP_TransData)" +
            System.Environment.NewLine +
            @" Order by h.Date";

            return query;
        }

        /// <summary>
        /// Position takes the list's Count before each Add, so the four entries get 0 to 3 in the
        /// order added. FromDate and ToDate are Date inputs; View (captioned Get) and GetAuthToken
        /// are buttons.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> reportOptionsList = new List<FusilReportColumnsData>();
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "FromDate", Caption = "From Date", DataType = "Date", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "ToDate", Caption = "To Date", DataType = "Date", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "View", Caption = "Get", DataType = "Button", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "GetAuthToken", Caption = "Get Auth Token", DataType = "Button", Position = reportOptionsList.Count });

            return reportOptionsList;
        }

        /// <summary>
        /// The first four columns are hidden (IsHidden = 1) and carry the row's keys. With Position
        /// taken from Count, VoucherNo lands at 4 and BillValue at 9.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            List<FusilReportColumnsData> reportOptionsList = new List<FusilReportColumnsData>();
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "TransId", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "MenuItemId", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VS", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VN", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VoucherNo", Caption = "Voucher No", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "HDate", Caption = "Date", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Customer", Caption = "Customer", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "GST", Caption = "GST", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "SalesAccount", Caption = "Sales Account", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            // BillValue is aliased in the query; it falls back to 0 when no dbo.Summary row exists.
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "BillValue", Caption = "Bill Amt", DataType = FusilDataTypes.amount.ToString(), Position = reportOptionsList.Count, Width = 100 });
            // Generate has no counterpart in the query; it is a Button column at position 10, the
            // last one in the grid.
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Generate", Caption = "Generate", DataType = "Button", Position = reportOptionsList.Count, Width = 100 });

            return reportOptionsList;
        }
    }
}

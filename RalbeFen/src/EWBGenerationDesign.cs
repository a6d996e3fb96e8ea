/*
 * Builds the report definition for an e-way bill generation screen. It lists transactions in
 * dbo.GSP_TransData whose acknowledgement date falls between two chosen dates, with party, address
 * and current e-way bill status, and a Generate button on each row. ReportDesign uses the
 * definition stored under the given menu item when dbo.UserReports holds id 2182; otherwise it
 * builds the options, columns and query here. EWBGenerationUC reads TransId and IRN from a row and
 * writes EWBStatus, so those names must match the query aliases.
 */
using GarlaRex.UserReports;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Collections.Generic;

namespace RalbeFen
{
    public struct EWBGenerationDesign
    {
        private int _menuItemId;

        /// <summary>
        /// The existence check always looks for id 2182, but the stored design is loaded for the
        /// menuItemId argument.
        /// </summary>
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;
            FusilUserReportData reportData = new FusilUserReportData();

            string dynamicReportMenu = "Select MenuItemId from dbo.UserReports where MenuItemId = 2182";
            string dynamicReportMenuId = new GetDataBaseResultHelper().GetResultFromDB(dynamicReportMenu);
            // When no such row exists, the text result differs from "2182" and the built-in design
            // is used.
            if (dynamicReportMenuId == "2182")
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
        /// Left joins keep transactions that have no registration, address or e-way bill rows.
        /// ISNULL then gives empty strings for party, GST and address text, 0 for PIN and State,
        /// and "Not Generated" for EWBStatus. A party with several dbo.MstAddress rows yields one
        /// output row per address. Style 23 gives yyyy-mm-dd and style 105 gives dd-mm-yyyy.
        /// SUBSTRING with start 0 and length 11 returns at most the first ten characters of AckDt,
        /// and that text is compared with the FromDate and ToDate tokens.
        /// </summary>
        private string GetQuery()
        {
            string query = " Select CONVERT(varchar,t.AckDt,23),t.TransId,v.MenuItemId,v.VS,v.VN,DocNo as VoucherNo," +
            System.Environment.NewLine +
            @" ISNULL(dbo.MstName(h.AccountId),'') as Party, ISNULL(mr.GST,'') GST,ISNULL(ma.Address1,'') as Address1," +
             System.Environment.NewLine +
            @" ISNULL(ma.Address2, '') as Address2,ISNULL(ma.City, '') as Location,ISNULL(PIN, 0)PIN, ISNULL(State, 0) as State," +
             System.Environment.NewLine +            
            @" AckNo,Convert(varchar,AckDt,105) as AckDate,IRN,t.Status," +
              System.Environment.NewLine +
            @" ISNULL(e.Status, 'Not Generated') EWBStatus" +
              System.Environment.NewLine +
            @" from dbo.GSP_TransData t" +
              System.Environment.NewLine +
            @" join dbo.Voucher v on v.TransId = t.TransId" +
              System.Environment.NewLine +
            @" join dbo.Header h on h.TransId = t.TransId" +
              System.Environment.NewLine +
            @" Left join dbo.MstRegistrationInfo mr on mr.MstId = h.AccountId" +
              System.Environment.NewLine +
            @" Left join dbo.MstAddress ma on ma.MstId = h.AccountId" +
              System.Environment.NewLine +
            @" Left join dbo.GSP_TransEwbData e on e.TransId = t.TransId" +
              System.Environment.NewLine +
            @" where SUBSTRING(t.AckDt,0,11) between '@@#FromDate@@#' and '@@#ToDate@@#'" +
              System.Environment.NewLine +
              @" Order by t.EntityId";

            return query;
        }

        /// <summary>
        /// Positions 0 to 3 hold two Date inputs, whose names match the query tokens, then the View
        /// (captioned Get) and Clear buttons. There is no GetAuthToken button here.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> reportOptionsList = new List<FusilReportColumnsData>();
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "FromDate", Caption = "From Date", DataType = "Date", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "ToDate", Caption = "To Date", DataType = "Date", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "View", Caption = "Get", DataType = "Button", Position = reportOptionsList.Count });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Clear", DataType = "Button", Position = reportOptionsList.Count });

            return reportOptionsList;
        }

        /// <summary>
        /// Eighteen entries at positions 0 to 17. Party, GST, the address parts, Location, PIN and
        /// State are hidden along with the four key columns. Only VoucherNo, AckNo, AckDate, IRN,
        /// Status, EWBStatus and the Generate button are visible.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            List<FusilReportColumnsData> reportOptionsList = new List<FusilReportColumnsData>();

            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "TransId", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "MenuItemId", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VS", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VN", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "VoucherNo", Caption = "Voucher No", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Party", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "GST", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Address1", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Address2", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Location", DataType = FusilDataTypes.no.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "PIN", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "State", DataType = FusilDataTypes.number.ToString(), IsHidden = 1, Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "AckNo", Caption = "Ack No", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "AckDate", Caption = "Ack Date", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "IRN", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Status", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            // Shows "Not Generated" from the query's ISNULL until EWBGenerationUC sets the row to
            // "ACT" after a successful generation.
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "EWBStatus", Caption = "EWB Status", DataType = FusilDataTypes.no.ToString(), Position = reportOptionsList.Count, Width = 100 });
            // Generate is a Button column at position 17 with no query counterpart.
            reportOptionsList.Add(new FusilReportColumnsData { ColumnName = "Generate", Caption = "Generate", DataType = "Button", Position = reportOptionsList.Count, Width = 100 });

            return reportOptionsList;
        }
    }
}

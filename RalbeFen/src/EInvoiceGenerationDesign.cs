/*
 * Builds the default definition of the e-invoice generation report: its option-panel fields and
 * buttons, its grid columns and its SQL query. ReportDesign first checks the UserReports table.
 * When a stored definition is found it is loaded from there; otherwise the three builder methods
 * fill a new FusilUserReportData. In both lists each entry's Position is the list count read just
 * before that Add, so entries are numbered 0, 1, 2 and so on in the order they are added. Column
 * names tie each query alias to a grid column, and button names tie each button to a case in the
 * screen's button handler.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.UserReports;
using System;
using System.Collections.Generic;
using TalleTor.FusilEnums;

namespace RalbeFen
{
    /// <summary>
    /// Default layout and query for the e-invoice generation report.
    /// </summary>
    public struct EInvoiceGenerationDesign
    {
        int _menuItemId;
        /// <summary>
        /// If a row for menu item 2184 exists in UserReports, the stored definition is used instead
        /// of the layout built in code.
        /// </summary>
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;
            FusilUserReportData _reportDesignData = new FusilUserReportData();
            FusilUserReportsHelper userReportsHelper = default(FusilUserReportsHelper);

            GetDataBaseResultHelper getDb = new GetDataBaseResultHelper();
            string checkTotalRefData = "Select MenuItemId from dbo.UserReports where MenuItemId = 2184";
            // The result is compared as text, so only the exact string "2184" selects the stored
            // definition. An empty or any other result falls back to the layout built in code.
            string totalCount = getDb.GetResultFromDB(checkTotalRefData);
            if (totalCount =="2184")
            {
                _reportDesignData = userReportsHelper.GetDynamicUserReportData(menuItemId);
            }
            else
            {
                // Options, columns and query are filled only on this fallback path. The stored
                // definition is expected to carry all three itself.
                _reportDesignData.reportOptionsList = GetReportOptionsList();
                _reportDesignData.reportColumnsList = GetReportColumnsList();

                _reportDesignData.Query = GetQuery();
            }

            return _reportDesignData;
        }

        /// <summary>
        /// The @@#FromDate@@# and @@#ToDate@@# markers must match the FromDate and ToDate option
        /// names so the dates can be put in. BETWEEN includes both end dates. Transactions that
        /// already have a GSP_TransData row are left out, so each voucher shows up only until its
        /// e-invoice exists.
        /// </summary>
        string GetQuery()
        {
            // Header is inner-joined to Voucher and Summary, so a transaction missing either row
            // is left out. The left join to MstRegistrationInfo keeps customers that have no
            // registration row, and ISNULL then shows their GST as an empty string. Convert style
            // 105 gives HDate as dd-mm-yyyy text, so 5 March 2024 becomes 05-03-2024.
            string LstPurQry = " Select h.TransId,v.MenuItemId,v.VS,v.VN,dbo.VoucherSeriesNo(h.TransId) as VoucherNo, " + Environment.NewLine +
                " Convert(varchar,h.Date,105) as HDate,dbo.MstName(h.AccountId) as Customer,ISNULL(mr.GST,'') as GST, dbo.MstName(h.ContraAccountId) as SalesAccount,s.BillValue " + Environment.NewLine +
                " from dbo.Header h " + Environment.NewLine +
                " join dbo.Voucher v on v.TransId = h.TransId " + Environment.NewLine +
                " join dbo.Summary s on s.TransId =h.TransId " + Environment.NewLine +
                " Left join dbo.MstRegistrationInfo mr on mr.MstId=h.AccountId" + Environment.NewLine +
                " where h.Date between '@@#FromDate@@#' and '@@#ToDate@@#' " + Environment.NewLine +
                " and h.TransId Not in (Select TransId from dbo.GSP_TransData)" + Environment.NewLine +
                " Order by h.Date";
            // The date markers are still in the returned text. They are filled in later from the
            // FromDate and ToDate option values.
            return LstPurQry;
        }
        /// <summary>
        /// Position follows the order of the Add calls. TDate is read by the UpdateDate button, and
        /// the view option and button names must match the cases in the screen's button handler.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> _optionsList = new List<FusilReportColumnsData>();
            // Count is read before the item is added, so FromDate gets position 0, ToDate 1, View
            // 2 and Clear 3.
            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "FromDate",
                Caption = "From Date",
                DataType = "Date",
                Position = _optionsList.Count
            });

            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "ToDate",
                Caption = "To Date",
                DataType = "Date",
                Position = _optionsList.Count
            });


            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "View",
                Caption = "Get",
                DataType = "Button",
                Position = _optionsList.Count
            });

            // Clear is the only entry with no Caption set.
            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "Clear",
                DataType = "Button",
                Position = _optionsList.Count
            });

            // TDate, UpdateDate and GetAuthToken follow at positions 4, 5 and 6. TDate is an
            // ordinary date field in the option panel, separate from the FromDate and ToDate
            // range.
            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "TDate",
                Caption = "Date",
                DataType = "Date",
                Position = _optionsList.Count
            });
            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "UpdateDate",
                Caption = "Update Date",
                DataType = "Button",
                Position = _optionsList.Count
            });
            // GetAuthToken works on its own and does not read any option value.
            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "GetAuthToken",
                Caption = "Get Auth Token",
                DataType = "Button",
                Position = _optionsList.Count
            });
            return _optionsList;
        }
        /// <summary>
        /// Names must match the query aliases. The hidden TransId, MenuItemId, VS and VN columns
        /// are read by the Generate button to open the voucher.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            List<FusilReportColumnsData> _columnsList = new List<FusilReportColumnsData>();

            // The four hidden columns take positions 0 to 3. They carry the values that identify
            // the voucher behind each row.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "TransId",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = _columnsList.Count,
                Width = 100
            });

            // MenuItemId is typed Int32 because it is read as a number to choose which voucher
            // screen to open.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "MenuItemId",
                DataType = FusilDataTypes.Int32.ToString(),
                IsHidden = 1,
                Position = _columnsList.Count,
                Width = 100
            });

           
                _columnsList.Add(new FusilReportColumnsData()
                {
                    ColumnName = "VS",
                    DataType = FusilDataTypes.String.ToString(),
                    IsHidden = 1,
                    Position = _columnsList.Count,
                    Width = 100
                });


                // VN is Int32 to match the voucher number read as an int, while VS stays a string.
                _columnsList.Add(new FusilReportColumnsData()
                {
                    ColumnName = "VN",
                    DataType = FusilDataTypes.Int32.ToString(),
                    IsHidden = 1,
                    Position = _columnsList.Count,
                    Width = 100
                });
            

            // VoucherNo is the first visible column, at position 4. Its value comes from the
            // query's VoucherSeriesNo call, not from VS and VN.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "VoucherNo",
                Caption = "Voucher No",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });


            // HDate is typed String because the query has already turned the date into varchar
            // text.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "HDate",
                Caption = "Date",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "Customer",
                Caption = "Customer",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            // GST holds an empty string rather than null for customers with no registration row.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "GST",
                Caption = "GST",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "SalesAccount",
                Caption = "Sales Account",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            // BillValue is the only Double column, matching the numeric bill amount from the
            // Summary table.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "BillValue",
                Caption = "Bill Amt",
                DataType = FusilDataTypes.Double.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            // Generate is a row button placed last, at position 10, after all data columns. Its
            // name must match the row-button case in the screen handler.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "Generate",
                Caption = "Generate",
                DataType = "Button",
                Position = _columnsList.Count,
                Width = 100
            });
            // Every column has a Width of 100; no width here depends on the data.
            return _columnsList;
        }
    }
}

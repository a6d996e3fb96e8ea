/*
 * Builds the definition of a report that lists transactions with their acknowledgement details and
 * e-way bill status, with a Cancel button on each row. ReportDesign first asks dbo.UserReports
 * whether a row for MenuItemId 2181 exists; if so, it returns the design the helper loads for the
 * given menu item. Otherwise it assembles a design in code from two option buttons, eleven columns
 * and a SQL query. The column names match the aliases the query selects, and
 * EInvoiceCancellationUC reads TransId, IRN, Status, MenuItemId, VS and VN back from rows by those
 * names.
 */
using FensaLia;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.UserReports;
using System;
using System.Collections.Generic;
using TalleTor.FusilEnums;

namespace RalbeFen
{
    public struct EInvoiceCancelDesign
    {
        int _menuItemId;
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;
            FusilUserReportData _reportDesignData = new FusilUserReportData();
            FusilUserReportsHelper userReportsHelper = default(FusilUserReportsHelper);

            GetDataBaseResultHelper getDb = new GetDataBaseResultHelper();
            // GetResultFromDB returns the selected value as a string. Only an exact "2181" selects
            // the stored design; an empty or any other result falls through to the design built in
            // code.
            string checkTotalRefData = "Select MenuItemId from dbo.UserReports where MenuItemId = 2181";
            string totalCount = getDb.GetResultFromDB(checkTotalRefData);
            if (totalCount =="2181")
            {
                // The stored design replaces everything in the else branch, so none of the
                // code-built options, columns or query is used.
                _reportDesignData = userReportsHelper.GetDynamicUserReportData(menuItemId);
            }
            else
            {
                _reportDesignData.reportOptionsList = GetReportOptionsList();
                _reportDesignData.reportColumnsList = GetReportColumnsList();

                _reportDesignData.Query = GetQuery();
            }

            return _reportDesignData;
        }

        string GetQuery()
        {
            // Joins each GSP_TransData row to its voucher by TransId and left-joins e-way bill
            // data, so a transaction with no GSP_TransEwbData row still appears and ISNULL fills
            // EWBStatus with 'Not Generated'. Convert style 105 renders AckDt as dd-mm-yyyy text,
            // which is why AckDate is typed as String. With no WHERE clause, every joined
            // transaction is listed whatever its Status.
            string CanPurEInvQry = " Select t.TransId,v.MenuItemId,v.VS,v.VN,DocNo as VoucherNo,AckNo,Convert(varchar,AckDt,105) as AckDate,IRN,t.Status," + Environment.NewLine +
                " ISNULL(e.Status, 'Not Generated') EWBStatus" + Environment.NewLine +
                " from dbo.GSP_TransData t" + Environment.NewLine +
                " join dbo.Voucher v on v.TransId = t.TransId" + Environment.NewLine +
                " Left join dbo.GSP_TransEwbData e on e.TransId = t.TransId";
            return CanPurEInvQry;
        }
        /// <summary>
        /// Position is read from Count before each Add, so View gets 0 and Clear gets 1. The View
        /// button shows the caption "Get"; EInvoiceCancellationUC sends View to the base handler
        /// and Clear to a screen reload.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> _optionsList = new List<FusilReportColumnsData>();
            
            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "View",
                Caption = "Get",
                DataType = "Button",
                Position = _optionsList.Count
            });

            _optionsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "Clear",
                DataType = "Button",
                Position = _optionsList.Count
            });

            return _optionsList;
        }
        /// <summary>
        /// Each entry takes Position from Count before it is added, so positions follow the order
        /// written: TransId 0, MenuItemId 1, VS 2, VN 3, VoucherNo 4, and so on up to Cancel 10.
        /// Reordering the Add calls shifts every later position.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            List<FusilReportColumnsData> _columnsList = new List<FusilReportColumnsData>();

            // The four IsHidden = 1 columns are not displayed, but they keep TransId, MenuItemId,
            // VS and VN in each row for the cancel handler.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "TransId",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = _columnsList.Count,
                Width = 100
            });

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


                _columnsList.Add(new FusilReportColumnsData()
                {
                    ColumnName = "VN",
                    DataType = FusilDataTypes.Int32.ToString(),
                    IsHidden = 1,
                    Position = _columnsList.Count,
                    Width = 100
                });
            

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "VoucherNo",
                Caption = "Voucher No",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "AckNo",
                Caption="Ack No",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "AckDate",
                Caption = "Ack Date",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "IRN",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "Status",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "EWBStatus",
                Caption = "EWB Status",
                DataType = FusilDataTypes.String.ToString(),
                Position = _columnsList.Count,
                Width = 100
            });

            // Cancel has no field in the query. Its ColumnName is the value EInvoiceCancellationUC
            // switches on, so renaming it changes the click routing.
            _columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "Cancel",
                Caption = "Cancel",
                DataType = "Button",
                Position = _columnsList.Count,
                Width = 100
            });
            return _columnsList;
        }
    }
}

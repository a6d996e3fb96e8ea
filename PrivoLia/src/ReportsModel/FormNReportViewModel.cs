/*
 * Holds the selection state and builds the rows for a FormNReportData report. The constructor
 * loads product groups through ListHelper, and the combo list is built from those groups with an
 * "All" entry first. GetFromDateAndToDate turns the month and year selected on _summaryData into
 * the first and last day of that month. GetReportDataList turns each child XML element into a row
 * numbered from 1. UpdateBalances is then run on those rows to fill in running balances.
 * _summaryData is the same object as the only item in _summaryDataSource.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.ReportsModel
{
    public class FormNReportViewModel
    {
        //Properties
        public FormNReportData _summaryData;
        public List<FormNReportData> _summaryDataSource;

        ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxProductGroupsList;
        public List<CommonMstData> ProductGroupsList;
        public List<CommonMstData> MonthsList;
        public List<CommonMstData> YearsList;
        public List<CommonMstData> ProductsList;

        //Construct
        public FormNReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            _summaryData = new FormNReportData();
            _summaryDataSource = new List<FormNReportData>();
            _summaryDataSource.Add(_summaryData);
            // ProductGroupsList is filled only here, so GetComboCheckBoxProductGroupsList reflects
            // the groups as they were when this object was built.
            ProductGroupsList = lh.GetTop50MastersFromDataBase(MstTypeId.Group, MasterType.Display);
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductGroupsList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            // The entry with id 0, labelled "All", always comes first, and the groups follow in
            // the order they were loaded.
            list.Add(new ReportSelectionCommonMstData (0, "All"));
            foreach (CommonMstData item in ProductGroupsList)
            {
                ReportSelectionCommonMstData obj = new ReportSelectionCommonMstData(item.Id,item.Name);
                list.Add(obj);
            }
            return list;
        }

        public void GetFromDateAndToDate( )
        {
            // Runs only when a month and a year with positive ids are both set; otherwise FromDate
            // and ToDate keep their earlier values. The ids are used directly as the calendar
            // month number and the year.
            if (_summaryData.Month != null && _summaryData.Month.Id > 0 && _summaryData.Year != null && _summaryData.Year != null && _summaryData.Year.Id > 0)
            {
                // DaysInMonth accounts for leap years: year 2024 with month 2 gives 29, so the
                // range runs from 2024-02-01 to 2024-02-29. A month id above 12 makes the DateTime
                // calls throw.
                int daysInMonth = DateTime.DaysInMonth(Convert.ToInt32(_summaryData.Year.Id), Convert.ToInt32(_summaryData.Month.Id));
                _summaryData.FromDate = new DateTime(Convert.ToInt32(_summaryData.Year.Id), Convert.ToInt32(_summaryData.Month.Id), 1);
                _summaryData.ToDate = new DateTime(Convert.ToInt32(_summaryData.Year.Id), Convert.ToInt32(_summaryData.Month.Id), daysInMonth);
            }
        }

        public List<FormNReportData> GetReportDataList(XElement dataXEle)
        {
            // Rows are numbered 1, 2, 3 and so on, in document order of the child elements; text
            // and comment nodes are not counted.
            int RNo = 0;
            List<FormNReportData> list = new List<FormNReportData>();
            foreach (XElement reportDataXEle in dataXEle.Elements())
            {
                RNo += 1;
                FormNReportData item = GetReportData(reportDataXEle);
                item.RNo = RNo;
                list.Add(item);
            }
            return list;
        }
        private FormNReportData GetReportData(XElement reportDataXEle)
        {
            FormNReportData formNObj = new FormNReportData();
            // Date, InputQty and OutputQty are read without a null check, so every element must
            // carry them; the optional attributes keep their defaults when they are absent.
            formNObj.Date = reportDataXEle.Attribute("Date").Value;
            if (reportDataXEle.Attribute("Vno")!=null)
            {
                formNObj.Vno = reportDataXEle.Attribute("Vno").Value;
            }
            if (reportDataXEle.Attribute("BillDate") != null)
            {
                formNObj.BillDate = reportDataXEle.Attribute("BillDate").Value;
            }
            // Vno becomes the voucher number and bill date joined by " , ": for example, Vno "12"
            // and BillDate "X" give "12 , X".
            formNObj.Vno = formNObj.Vno + " , " + formNObj.BillDate;
            if (reportDataXEle.Attribute("BatchNo") != null)
            {
                formNObj.BatchNo = reportDataXEle.Attribute("BatchNo").Value;
            }
            if (reportDataXEle.Attribute("OpeningQty") != null)
            {
                // Convert.ToDecimal on a string parses it using the current culture.
                formNObj.OpeningBalanceQty = Convert.ToDecimal(reportDataXEle.Attribute("OpeningQty").Value);
            }
            formNObj.InputQty = Convert.ToDecimal(reportDataXEle.Attribute("InputQty").Value);
            formNObj.OutputQty = Convert.ToDecimal(reportDataXEle.Attribute("OutputQty").Value);
            return formNObj;
        }

        /// <summary>
        /// Keeps running totals in list order. The first row starts from its OpeningBalanceQty and
        /// also adds its InputQty; later rows add InputQty. Example: opening 10, output 3 gives
        /// a balance of 7; then input 5, output 2 gives 10. A null or empty list is returned
        /// unchanged.
        /// </summary>
        public List<FormNReportData> UpdateBalances(List<FormNReportData> list)
        {
            decimal totalInputQty = 0, totalOutputQty = 0;
            int indexRNo = 0;
            if (list != null && list.Count > 0)
            {
                foreach (FormNReportData formNReportData in list)
                {
                    indexRNo += 1;
                    if (indexRNo == 1)
                    {
                        totalInputQty = totalInputQty + formNReportData.OpeningBalanceQty + formNReportData.InputQty;
                        totalOutputQty = totalOutputQty + formNReportData.OutputQty;
                        decimal BalanceQty = totalInputQty - totalOutputQty;
                        formNReportData.BalanceQty = BalanceQty;
                        formNReportData.ClosingBalance = formNReportData.BalanceQty;
                        
                    }
                    else
                    {
                        totalInputQty = totalInputQty + formNReportData.InputQty;
                        totalOutputQty = totalOutputQty + formNReportData.OutputQty;
                        decimal BalanceQty = totalInputQty - totalOutputQty;
                        formNReportData.BalanceQty = BalanceQty;
                        formNReportData.ClosingBalance = formNReportData.BalanceQty;
                    }
                    // For every row after the first, the opening balance is replaced by the
                    // previous row's closing balance; list[indexRNo - 2] is that previous row
                    // because indexRNo counts from 1.
                    if (indexRNo != 1)
                        formNReportData.OpeningBalanceQty = list[indexRNo - 2].ClosingBalance;
                    // Example: the first row has opening 10, input 0 and output 3, which gives a
                    // balance of 7 and a total of 10. The next row has input 5 and output 2, which
                    // gives an opening of 7, a balance of 10 and a total of 12.
                    formNReportData.Total = formNReportData.OpeningBalanceQty + formNReportData.InputQty;

                }
            }
            return list;
        }
    }
}

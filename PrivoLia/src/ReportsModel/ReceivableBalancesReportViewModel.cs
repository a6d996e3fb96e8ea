/*
 * Reads receivable balance rows from XML into ReceivableBalancesReportData, works out up to three
 * formula columns per row, and totals the balances and formula columns into a shared summary row.
 * The constructor makes _summaryData the only item in _summaryDataSource, so totals written by
 * UpdateSummaryData appear through that list. GetReceivablesReportDataList replaces
 * _reportDataSource with each new result. UpdateSummaryData works over whatever list it is given,
 * and its formula totals parse the per-row formula strings set while the rows were read.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ReportsModel
{
    public class ReceivableBalancesReportViewModel
    {
        public List<ReceivableBalancesReportData> _reportDataSource;
        public ReceivableBalancesReportData _summaryData;
        public List<ReceivableBalancesReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        ListHelper lh;
        TrailVersionHelper tvh;
        public ReceivableBalancesReportViewModel()
        {
            _reportDataSource = new List<ReceivableBalancesReportData>();
            _summaryData = new ReceivableBalancesReportData();
            _summaryDataSource = new List<ReceivableBalancesReportData>();
            // The summary list holds the same instance as _summaryData, so writes to _summaryData
            // show through it.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
        }

        #region Public CallBack Methods
        /// <summary>
        /// Each child element becomes one row, in document order; _reportDataSource is replaced,
        /// not appended to.
        /// </summary>
        public List<ReceivableBalancesReportData> GetReceivablesReportDataList(XElement reportDataXEle, XElement formulaXEle)
        {
            List<ReceivableBalancesReportData> dataSource = new List<ReceivableBalancesReportData>();
            foreach (XElement rXEle in reportDataXEle.Elements())
            {
                ReceivableBalancesReportData rData = GetStockListData(rXEle, formulaXEle);
                dataSource.Add(rData);
            }
            _reportDataSource = dataSource;
            return dataSource;
        }

        /// <summary>
        /// Party, PreExecutive, Branch, Balance and BalanceInCC are required: a missing one throws
        /// NullReferenceException on .Value. Balance text that is not a number throws
        /// FormatException. The other text attributes stay at their default when absent.
        /// </summary>
        ReceivableBalancesReportData GetStockListData(XElement xele, XElement formulaXEle)
        {
            ReceivableBalancesReportData data = new ReceivableBalancesReportData();

            data.Party = xele.Attribute("Party").Value;
            data.PreExecutive = xele.Attribute("PreExecutive").Value;
            data.Branch = xele.Attribute("Branch").Value;
            if (xele.Attribute("MobileNo") != null)
            {
                data.MobileNo = xele.Attribute("MobileNo").Value;
            }
            if (xele.Attribute("Address1") != null)
            {
                data.Address1 = xele.Attribute("Address1").Value;
            }
            if (xele.Attribute("Address2") != null)
            {
                data.Address2 = xele.Attribute("Address2").Value;
            }
            if (xele.Attribute("Address3") != null)
            {
                data.Address3 = xele.Attribute("Address3").Value;
            }
            if (xele.Attribute("City") != null)
            {
                data.City = xele.Attribute("City").Value;
            }
            if (xele.Attribute("Email") != null)
            {
                data.Email = xele.Attribute("Email").Value;
            }
            if (xele.Attribute("BranchZone") != null)
            {
                data.BranchZone = xele.Attribute("BranchZone").Value;
            }

            data.Balance = Convert.ToDecimal(xele.Attribute("Balance").Value);
            data.BalanceInCC = Convert.ToDecimal(xele.Attribute("BalanceInCC").Value);
            if (xele.Attribute("MstGroup") != null)
            {
                data.MstGroup = xele.Attribute("MstGroup").Value;
            }
            if (xele.Attribute("Code") != null)
            {
                data.Code = xele.Attribute("Code").Value;
            }
            if (xele.Attribute("Description") != null)
            {
                data.Description = xele.Attribute("Description").Value;
            }

            // Formulas are worked out after every attribute is copied, so the helper sees a filled
            // row. Each formula element must carry ColumnName; names other than Formula1 to
            // Formula3 are ignored.
            if (formulaXEle != null)
            {
                foreach (XElement formulaXele in formulaXEle.Elements())
                {
                    string columnName = formulaXele.Attribute("ColumnName").Value;
                    if (columnName == "Formula1")
                    {
                        data.Formula1 = voucherDataHelper.AssignFormulaValues(formulaXele, data, columnName);
                    }
                    else if (columnName == "Formula2")
                    {
                        data.Formula2 = voucherDataHelper.AssignFormulaValues(formulaXele, data, columnName);
                    }
                    else if (columnName == "Formula3")
                    {
                        data.Formula3 = voucherDataHelper.AssignFormulaValues(formulaXele, data, columnName);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Balance and BalanceInCC are always summed, giving 0 for an empty list. A formula column
        /// is totaled only when its ColumnType is Amount or Qty, and each formula element must
        /// carry both ColumnName and ColumnType.
        /// </summary>
        public void UpdateSummaryData(List<ReceivableBalancesReportData> list, XElement formulaXEle)
        {
            _summaryData.Balance = list.Sum(x => x.Balance);
            _summaryData.BalanceInCC = list.Sum(x => x.BalanceInCC);
            if (formulaXEle != null)
            {
                foreach (XElement formulaXele in formulaXEle.Elements())
                {
                    string columnName = formulaXele.Attribute("ColumnName").Value;
                    string colType = formulaXele.Attribute("ColumnType").Value;
                    if (colType.Equals("Amount") || colType.Equals("Qty"))
                    {
                        string s = string.Empty;
                        if (colType.Equals("Amount"))
                        {
                            // Amount totals use the user's amount decimal places, and Qty totals
                            // use the quantity decimal places.
                            s = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                        }
                        if (colType.Equals("Qty"))
                        {
                            s = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                        }
                        if (columnName == "Formula1")
                        {
                            // Convert.ToDecimal turns a null row value into 0, but text that is
                            // not numeric throws FormatException.
                            _summaryData.Formula1 = list.Sum(x => Convert.ToDecimal(x.Formula1)).ToString(s);
                        }
                        else if (columnName == "Formula2")
                        {
                            _summaryData.Formula2 = list.Sum(x => Convert.ToDecimal(x.Formula2)).ToString(s);
                        }
                        else if (columnName == "Formula3")
                        {
                            _summaryData.Formula3 = list.Sum(x => Convert.ToDecimal(x.Formula3)).ToString(s);
                        }
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Turns report XML into rows for a party balances report and collects totals into one summary row.
 * GetBalancesAllReportDataList makes one row per child element through GetBalancesAllData, which
 * also fills up to three formula columns. UpdateBalances then writes a signed "Dr"/"Cr" balance
 * text on each row. UpdateFooterData or one of the UpdateSummaryData overloads then sums the rows
 * into _summaryData. Because _summaryDataSource holds that same object as its single entry, every
 * write to _summaryData shows through the list. Rows must therefore be built before any totals are
 * taken.
 */
namespace PrivoLia.ReportsModel
{
    using PrivoLia.ReportsModel;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class BalancesAllReportViewModel
    {
        public List<BalancesAllReportData> _reportDataSource;
        public BalancesAllReportData _summaryData;
        public List<BalancesAllReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        TrailVersionHelper tvh;
        ListHelper lh;
        /// <summary>
        /// This is computed once, when the instance is constructed, from the amount decimal places
        /// in the session at that moment; a later change to that setting does not reach this
        /// instance.
        /// </summary>
        string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);

        /// <summary>
        /// The summary object is created once and added by reference, so _summaryDataSource always
        /// holds exactly one element, and the update methods modify it in place rather than
        /// replacing it.
        /// </summary>
        public BalancesAllReportViewModel()
        {
            this._reportDataSource = new List<BalancesAllReportData>();
            this._summaryData = new BalancesAllReportData();
            this._summaryDataSource = new List<BalancesAllReportData>();
            this._summaryDataSource.Add(this._summaryData);

            voucherDataHelper = new VoucherDataHelper();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Only direct children of reportDataXEle are read, in document order; a child missing any
        /// required attribute makes GetBalancesAllData throw, and nothing is returned for the whole
        /// list.
        /// </summary>
        public List<BalancesAllReportData> GetBalancesAllReportDataList(XElement reportDataXEle, XElement formulaXEle)
        {
            var itemList = new List<BalancesAllReportData>();
            foreach (XElement xele in reportDataXEle.Elements())
            {
                BalancesAllReportData itemCtx = GetBalancesAllData(xele, formulaXEle);
                itemList.Add(itemCtx);
            }
            return itemList;
        }

        /// <summary>
        /// Mutates each row in place and returns the same list. Example: Debit 150, Credit 200
        /// gives a difference of -50, Math.Abs makes it 50, its text goes through
        /// ApplyCurrencyConverter, and " Dr" or " Cr" is appended by sign, giving " Cr" here.
        /// </summary>
        public List<BalancesAllReportData> UpdateBalances(List<BalancesAllReportData> list)
        {
            foreach (BalancesAllReportData bc in list)
            {
                if (bc.Debit - bc.Credit > 0)
                {
                    bc.Balance = (bc.Debit - bc.Credit).ToString();
                    bc.Balance = lh.ApplyCurrencyConverter(bc.Balance);
                    bc.Balance = bc.Balance + " Dr";
                }
                else if (bc.Debit - bc.Credit < 0)
                {
                    bc.Balance = (Math.Abs(bc.Debit - bc.Credit)).ToString();
                    bc.Balance = lh.ApplyCurrencyConverter(bc.Balance);
                    bc.Balance = bc.Balance + " Cr";
                }
                else
                {
                    // An exact zero gets no Dr/Cr suffix and is formatted with the preferred
                    // amount format instead of going through ApplyCurrencyConverter.
                    bc.Balance = (0m).ToString(preferedAmountFormat);
                }

                // The CC amounts are judged on their own, so one row can show Dr in Balance and Cr
                // in BalanceInCC.
                if (bc.DebitInCC - bc.CreditInCC > 0)
                {
                    bc.BalanceInCC = (bc.DebitInCC - bc.CreditInCC).ToString();
                    bc.BalanceInCC = lh.ApplyCurrencyConverter(bc.BalanceInCC);
                    bc.BalanceInCC = bc.BalanceInCC + " Dr";
                }
                else if (bc.DebitInCC - bc.CreditInCC < 0)
                {
                    bc.BalanceInCC = (Math.Abs(bc.DebitInCC - bc.CreditInCC)).ToString();
                    bc.BalanceInCC = lh.ApplyCurrencyConverter(bc.BalanceInCC);
                    bc.BalanceInCC = bc.BalanceInCC + " Cr";
                }
                else
                {
                    bc.BalanceInCC = (0m).ToString(preferedAmountFormat);
                }
            }

            return list;
        }

        /// <summary>
        /// A null or empty list returns before anything is written, so the summary keeps whatever
        /// values it already had. Only the four debit/credit totals and the two balance texts are
        /// set here; Bal, the Age fields and the formula totals are left untouched.
        /// </summary>
        public void UpdateFooterData(List<BalancesAllReportData> list)
        {
            if (list == null) return;

            if (list.Count() <= 0) return;

            this._summaryData.Debit = list.Sum(x => x.Debit);
            this._summaryData.Credit = list.Sum(x => x.Credit);
            this._summaryData.DebitInCC = list.Sum(x => x.DebitInCC);
            this._summaryData.CreditInCC = list.Sum(x => x.CreditInCC);

            // The balance text follows the same sign rule as the rows in UpdateBalances, applied
            // to the summed totals rather than to per-row balances.
            if (_summaryData.Debit - _summaryData.Credit > 0)
            {
                _summaryData.Balance = (_summaryData.Debit - _summaryData.Credit).ToString();
                _summaryData.Balance = lh.ApplyCurrencyConverter(_summaryData.Balance);
                _summaryData.Balance = _summaryData.Balance + " Dr";
            }
            else if (_summaryData.Debit - _summaryData.Credit < 0)
            {
                _summaryData.Balance = (Math.Abs(_summaryData.Debit - _summaryData.Credit)).ToString();
                _summaryData.Balance = lh.ApplyCurrencyConverter(_summaryData.Balance);
                _summaryData.Balance = _summaryData.Balance + " Cr";
            }
            else
            {
                _summaryData.Balance = (0m).ToString(preferedAmountFormat);
            }

            if (_summaryData.DebitInCC - _summaryData.CreditInCC > 0)
            {
                _summaryData.BalanceInCC = (_summaryData.DebitInCC - _summaryData.CreditInCC).ToString();
                _summaryData.BalanceInCC = lh.ApplyCurrencyConverter(_summaryData.BalanceInCC);
                _summaryData.BalanceInCC = _summaryData.BalanceInCC + " Dr";
            }
            else if (_summaryData.DebitInCC - _summaryData.CreditInCC < 0)
            {
                _summaryData.BalanceInCC = (Math.Abs(_summaryData.DebitInCC - _summaryData.CreditInCC)).ToString();
                _summaryData.BalanceInCC = lh.ApplyCurrencyConverter(_summaryData.BalanceInCC);
                _summaryData.BalanceInCC = _summaryData.BalanceInCC + " Cr";
            }
            else
            {
                _summaryData.BalanceInCC = (0m).ToString(preferedAmountFormat);
            }
        }

        /// <summary>
        /// Party, Branch, PreExecutive, Debit, DebitInCC, Credit and CreditInCC are required:
        /// XElement.Attribute returns null when an attribute is absent, so reading .Value then
        /// throws. Every other attribute is optional and leaves the property at its default when
        /// absent.
        /// </summary>
        private BalancesAllReportData GetBalancesAllData(XElement xele, XElement formulaXEle)
        {
            var item = new BalancesAllReportData();

            item.Party = xele.Attribute("Party").Value;
            item.Branch = xele.Attribute("Branch").Value;
            if (xele.Attribute("BranchZone") != null)
            {
                item.BranchZone = xele.Attribute("BranchZone").Value;
            }

            item.PreExecutive = xele.Attribute("PreExecutive").Value;

            // Convert.ToDecimal parses with the current culture and throws FormatException on
            // non-numeric text.
            item.Debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
            item.DebitInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
            item.Credit = Convert.ToDecimal(xele.Attribute("Credit").Value);
            item.CreditInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);

            if (xele.Attribute("MstGroup") != null)
            {
                item.MstGroup = xele.Attribute("MstGroup").Value;
            }

            if (xele.Attribute("Code") != null)
            {
                item.Code = xele.Attribute("Code").Value;
            }
            if (xele.Attribute("Description") != null)
            {
                item.Description = xele.Attribute("Description").Value;
            }
            if (xele.Attribute("MobileNo") != null)
            {
                item.MobileNo = xele.Attribute("MobileNo").Value;
            }
            if (xele.Attribute("Address1") != null)
            {
                item.Address1 = xele.Attribute("Address1").Value;
            }
            if (xele.Attribute("Address2") != null)
            {
                item.Address2 = xele.Attribute("Address2").Value;
            }
            if (xele.Attribute("Address3") != null)
            {
                item.Address3 = xele.Attribute("Address3").Value;
            }
            if (xele.Attribute("City") != null)
            {
                item.City = xele.Attribute("City").Value;
            }
            if (xele.Attribute("Email") != null)
            {
                item.Email = xele.Attribute("Email").Value;
            }

            //Formula
            if (formulaXEle != null)
            {
                // The formulas run after all attribute values are assigned, and the filled item is
                // passed in. Column names other than Formula1 to Formula3 are ignored. If the same
                // name appears twice, the later element wins.
                foreach (var formulaElem in formulaXEle.Elements())
                {
                    var colName = formulaElem.Attribute("ColumnName").Value;
                    if (colName == "Formula1")
                    {
                        item.Formula1 = voucherDataHelper.AssignFormulaValues(formulaElem, item, colName);
                    }
                    else if (colName == "Formula2")
                    {
                        item.Formula2 = voucherDataHelper.AssignFormulaValues(formulaElem, item, colName);
                    }
                    else if (colName == "Formula3")
                    {
                        item.Formula3 = voucherDataHelper.AssignFormulaValues(formulaElem, item, colName);
                    }
                }
            }

            return item;
        }
        /// <summary>
        /// Sums the row totals, including Bal and BalInCC, but does not rebuild the Balance texts.
        /// Every formula element must carry both ColumnName and ColumnType, or reading .Value
        /// throws.
        /// </summary>
        public void UpdateSummaryData(List<BalancesAllReportData> list, XElement formulaXEle)
        {
            this._summaryData.Debit = list.Sum(x => x.Debit);
            this._summaryData.Credit = list.Sum(x => x.Credit);
            this._summaryData.Bal = list.Sum(x => x.Bal);
            this._summaryData.BalInCC = list.Sum(x => x.BalInCC);
            this._summaryData.DebitInCC = list.Sum(x => x.DebitInCC);
            this._summaryData.CreditInCC = list.Sum(x => x.CreditInCC);

            //Formula
            if (formulaXEle != null)
            {
                foreach (var formulaElem in formulaXEle.Elements())
                {
                    var colName = formulaElem.Attribute("ColumnName").Value;
                    string colType = formulaElem.Attribute("ColumnType").Value;
                    // Only Amount and Qty formulas are totalled. Amount uses the amount decimal
                    // places and Qty the quantity decimal places; any other formula column keeps
                    // its previous summary value.
                    if (colType.Equals("Amount") || colType.Equals("Qty"))
                    {
                        string formatType = string.Empty;
                        if (colType.Equals("Amount"))
                        {
                            formatType = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                        }
                        if (colType.Equals("Qty"))
                        {
                           formatType = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                        }
                        if (colName == "Formula1")
                        {
                           // Each row's formula text is converted with Convert.ToDecimal, which
                           // gives 0 for a null string and throws on non-numeric text. Example:
                           // rows "2.5" and "4" total 6.5, then format with formatType.
                           this._summaryData.Formula1 = list.Sum(x => Convert.ToDecimal(x.Formula1)).ToString(formatType);
                        }
                        else if (colName == "Formula2")
                        {
                            this._summaryData.Formula2 = list.Sum(x => Convert.ToDecimal(x.Formula2)).ToString(formatType);
                        }
                        else if (colName == "Formula3")
                        {
                            this._summaryData.Formula3 = list.Sum(x => Convert.ToDecimal(x.Formula3)).ToString(formatType);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// First totals any body column marked for totalling, then fixes the debit, credit, balance
        /// and ageing totals, then the formula columns. This overload does not set DebitInCC,
        /// CreditInCC or BalInCC.
        /// </summary>
        public void UpdateSummaryData(List<BalancesAllReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            //Add Body Formula Total
            if (bodyXEle != null)
            {
                // Walks the grandchildren of bodyXEle. A Total attribute must parse as an integer
                // or Convert.ToInt32 throws, and only the value 1 selects the column.
                foreach (var bodyElem in bodyXEle.Elements().Elements())
                {
                    if (bodyElem.Attribute("Total") != null)
                    {
                        var status = Convert.ToInt32(bodyElem.Attribute("Total").Value);
                        if (status == 1)
                        {
                            if (bodyElem.Attribute("Binding") != null)
                            {
                                string strColBindingDes = bodyElem.Attribute("Binding").Value;

                                // Binding names a property that is read on each row by reflection,
                                // converted to decimal and summed, then written to the same
                                // property on the summary. GetProperty returns null for an unknown
                                // name, causing a NullReferenceException, and SetValue throws if
                                // that property cannot take a decimal.
                                _summaryData.GetType().GetProperty(strColBindingDes).SetValue(_summaryData,
                               list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(strColBindingDes).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }

            // These fixed totals run after the reflected ones, so a Binding that names Debit,
            // Credit or Bal is written twice, with the same sum.
            this._summaryData.Debit = list.Sum(x => x.Debit);
            this._summaryData.Credit = list.Sum(x => x.Credit);
            this._summaryData.Bal = list.Sum(x => x.Bal);

            // Age1 to Age6 are summed directly, with no formatting applied.
            this._summaryData.Age1 = list.Sum(x => x.Age1);
            this._summaryData.Age2 = list.Sum(x => x.Age2);
            this._summaryData.Age3 = list.Sum(x => x.Age3);
            this._summaryData.Age4 = list.Sum(x => x.Age4);
            this._summaryData.Age5 = list.Sum(x => x.Age5);
            this._summaryData.Age6 = list.Sum(x => x.Age6);

            //Formula
            if (formulaXEle != null)
            {
                // This repeats the formula totalling of the two-argument overload: Amount and Qty
                // columns only, each formatted with its own decimal places.
                foreach (var formulaElem in formulaXEle.Elements())
                {
                    var colName = formulaElem.Attribute("ColumnName").Value;
                    string colType = formulaElem.Attribute("ColumnType").Value;
                    if (colType.Equals("Amount") || colType.Equals("Qty"))
                    {
                        string formatType = string.Empty;
                        if (colType.Equals("Amount"))
                        {
                            formatType = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                        }
                        if (colType.Equals("Qty"))
                        {
                            formatType = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                        }
                        if (colName == "Formula1")
                        {
                            this._summaryData.Formula1 = list.Sum(x => Convert.ToDecimal(x.Formula1)).ToString(formatType);
                        }
                        else if (colName == "Formula2")
                        {
                            this._summaryData.Formula2 = list.Sum(x => Convert.ToDecimal(x.Formula2)).ToString(formatType);
                        }
                        else if (colName == "Formula3")
                        {
                            this._summaryData.Formula3 = list.Sum(x => Convert.ToDecimal(x.Formula3)).ToString(formatType);
                        }
                    }
                }
            }
        }
    }
}

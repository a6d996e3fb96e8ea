/*
 * Turns report XML into bill-wise aging rows, spreads each customer's adjusted amount over that
 * customer's bills, totals the rows into one summary row, and builds the account pick lists with a
 * leading "All" entry. GetBalancesAllReportDataList builds one row per XML element through
 * GetBalancesAllData. The caller can then pass those rows to GetBalancesReportDataList, which
 * rewrites their adjusted, balance and CC amounts in place. UpdateSummaryData then sums them into
 * the shared _summaryData object. That object is also the only item of _summaryDataSource, so
 * anything bound to that list sees the new totals without the list changing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using TalleTor.Helpers;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public class BillWiseAgingViewModel
    {
        public List<BillWiseAgingData> _reportDataSource;
        /// <summary>
        /// Single totals row, overwritten field by field by UpdateSummaryData and never replaced,
        /// so the reference held in _summaryDataSource stays valid.
        /// </summary>
        public BillWiseAgingData _summaryData;
        public List<BillWiseAgingData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        public List<CommonMstData> PartysList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxAccountList;
        ListHelper lh;
        public BillWiseAgingViewModel()
        {
            lh = new ListHelper();
            _reportDataSource = new List<BillWiseAgingData>();
            _summaryData = new BillWiseAgingData();
            _summaryDataSource = new List<BillWiseAgingData>();
            // Putting the same instance in the list lets a one-row summary source show totals that
            // are later written straight into _summaryData.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            PartysList = new List<CommonMstData>();
            ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();

        }

        /// <summary>
        /// Builds one row per child element, in document order, and numbers them from 1 in RNo; dt
        /// is the reference date the ages are measured from.
        /// </summary>
        public List<BillWiseAgingData> GetBalancesAllReportDataList(XElement reportDataXEle, XElement formulaXEle, DateTime dt)
        {
            List<BillWiseAgingData> reportDataList = new List<BillWiseAgingData>();
            int i = 0;
            foreach (var xele in reportDataXEle.Elements())
            {
                i++;
                BillWiseAgingData data = GetBalancesAllData(xele, formulaXEle,dt);
                data.RNo = i;

                reportDataList.Add(data);
            }
            return reportDataList;
        }

        /// <summary>
        /// Maps one element's attributes onto a new row. Attributes read without a null check
        /// (Date, DueDate, Party, PreExecutive, VoucherNo, VoucherType, RefBillNo, BillValue,
        /// BillBalance) must be present; the rest are optional and leave the row's defaults when
        /// absent.
        /// </summary>
        private BillWiseAgingData GetBalancesAllData(XElement xele, XElement formulaXEle, DateTime dt)
        {
            BillWiseAgingData newData = new BillWiseAgingData();
            newData.Date = xele.Attribute("Date").Value;
            if(xele.Attribute("VS") != null)
            {
                newData.VS = xele.Attribute("VS").Value;
            }
            if(xele.Attribute("VN") != null)
            {
                newData.VN = xele.Attribute("VN").Value;
            }
            newData.DueDate = xele.Attribute("DueDate").Value;
            newData.Customer = xele.Attribute("Party").Value;
            newData.PreExecutive = xele.Attribute("PreExecutive").Value;
            if (xele.Attribute("Executive") != null)
            {
                newData.Executive = xele.Attribute("Executive").Value;
            }
            newData.BillNo = xele.Attribute("VoucherNo").Value;
            if (xele.Attribute("UserName") != null)
            {
                newData.UserName = xele.Attribute("UserName").Value;
            }
            if (xele.Attribute("Time") != null)
            {
                newData.Time = xele.Attribute("Time").Value;
            }
            newData.VoucherType = xele.Attribute("VoucherType").Value;
            newData.RefBillNo = xele.Attribute("RefBillNo").Value;
            if (xele.Attribute("Agent") != null)
            {
                newData.Agent = xele.Attribute("Agent").Value;
            }
            if (xele.Attribute("LRNo") != null)
            {
                newData.LRNo = xele.Attribute("LRNo").Value;
            }
            if (xele.Attribute("ExchangeRate") != null)
            {
                newData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
            }
            if (xele.Attribute("Currency") != null)
            {
                newData.Currency = xele.Attribute("Currency").Value;
            }
            newData.BillValue = Convert.ToDecimal(xele.Attribute("BillValue").Value);
            newData.BillBalance = Convert.ToDecimal(xele.Attribute("BillBalance").Value);
            // When Balance is given it is capped at BillValue and also replaces BillBalance. For
            // example, BillValue 100 and Balance 40 give Balance 40, BillBalance 40 and
            // BillAdjValue 60. Balance 120 is capped to 100, so BillAdjValue is 0.
            if(xele.Attribute("Balance") != null)
            {
                decimal balance = Convert.ToDecimal(xele.Attribute("Balance").Value);

                if(balance < newData.BillValue)
                {
                    newData.Balance = balance;
                    newData.BillBalance = newData.Balance;
                }
                else
                {
                    newData.Balance = newData.BillValue;
                    newData.BillBalance = newData.BillValue;
                }
                                
                newData.BillAdjValue = newData.BillValue - newData.BillBalance;
            }
            
            // The CC amounts are the row amounts times ExchangeRate, using the parsed rate or the
            // row's default when the attribute is absent.
            newData.BillValueInCC = newData.BillValue * newData.ExchangeRate;
            newData.BillBalanceInCC = newData.BillBalance * newData.ExchangeRate;
            newData.BalanceInCC = newData.Balance * newData.ExchangeRate;
            DateTime Cdate = Convert.ToDateTime(xele.Attribute("Date").Value);
            DateTime ddate = Convert.ToDateTime(xele.Attribute("DueDate").Value);
            // Ages are whole days from the bill date and the due date to dt. A bill dated 30 days
            // before dt gives "30", and a due date after dt gives a negative number.
            TimeSpan ageDt = dt.Subtract(Cdate);
            TimeSpan ageDueDt = dt.Subtract(ddate);
            newData.AgeBasedOnDate = Convert.ToString(ageDt.Days);
            newData.AgeBasedOnDueDate = Convert.ToString(ageDueDt.Days);
            if(xele.Attribute("MstGroup") != null)
            {
                newData.MstGroup = xele.Attribute("MstGroup").Value;
            }
            if(xele.Attribute("Code") != null)
            {
                newData.Code = xele.Attribute("Code").Value;
            }
            if(xele.Attribute("Description") != null)
            {
                newData.Description = xele.Attribute("Description").Value;
            }
            if(xele.Attribute("MobileNo") != null)
            {
                newData.MobileNo = xele.Attribute("MobileNo").Value;
            }
            if(xele.Attribute("Address1") != null)
            {
                newData.Address1 = xele.Attribute("Address1").Value;
            }
            if(xele.Attribute("Address2") != null)
            {
                newData.Address2 = xele.Attribute("Address2").Value;
            }
            if(xele.Attribute("Address3") != null)
            {
                newData.Address3= xele.Attribute("Address3").Value;
            }
            if(xele.Attribute("City") != null)
            {
                newData.City= xele.Attribute("City").Value;
            }
            if(xele.Attribute("Email") != null)
            {
                newData.Email = xele.Attribute("Email").Value;
            }

            // Formulas are evaluated last, so every field of newData set above is already filled
            // when it is passed to AssignFormulaValues. Only the column names Formula1 to Formula3
            // are assigned; other names are skipped.
            if (formulaXEle != null)
            {
                foreach (var fEle in formulaXEle.Elements())
                {
                    string fColumnName = fEle.Attribute("ColumnName").Value;
                    if (fColumnName == "Formula1")
                    {
                        newData.Formula1 = voucherDataHelper.AssignFormulaValues(fEle, newData, fColumnName);
                    }
                    else if (fColumnName == "Formula2")
                    {
                        newData.Formula2 = voucherDataHelper.AssignFormulaValues(fEle, newData, fColumnName);
                    }
                    else if (fColumnName == "Formula3")
                    {
                        newData.Formula3 = voucherDataHelper.AssignFormulaValues(fEle, newData, fColumnName);
                    }
                }
            }
            return newData;
        }

        /// <summary>
        /// Sums the amount and CC columns of the given rows into _summaryData. An empty list sets
        /// them to 0.
        /// </summary>
        public void UpdateSummaryData(List<BillWiseAgingData> list, XElement formulaXEle)
        {
            _summaryData.BillValue = list.Sum(x => x.BillValue);
            _summaryData.BillBalance = list.Sum(x => x.BillBalance);
            _summaryData.Balance = list.Sum(x => x.Balance);
            _summaryData.BillValueInCC = list.Sum(x => x.BillValueInCC);
            _summaryData.BillBalanceInCC = list.Sum(x => x.BillBalanceInCC);
            _summaryData.BalanceInCC = list.Sum(x => x.BalanceInCC);
            
            if (formulaXEle != null)
            {
                foreach (var fEle in formulaXEle.Elements())
                {
                    string fColumnName = fEle.Attribute("ColumnName").Value;
                    string fColumnType = fEle.Attribute("ColumnType").Value;
                    // Formula columns are totalled only when their ColumnType is Amount or Qty.
                    // The stored formula strings are parsed back to decimal and summed, then
                    // formatted with the user's decimal places for that type.
                    if (fColumnType.Equals("Amount") || fColumnType.Equals("Qty"))
                    {
                        string strFormat = string.Empty;
                        if (fColumnType.Equals("Amount"))
                        {
                            strFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                        }
                        if (fColumnType.Equals("Qty"))
                        {
                            strFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                        }
                        if (fColumnName == "Formula1")
                        {
                            _summaryData.Formula1 = list.Sum(x => Convert.ToDecimal(x.Formula1)).ToString(strFormat);
                        }
                        else if (fColumnName == "Formula2")
                        {
                            _summaryData.Formula2 = list.Sum(x => Convert.ToDecimal(x.Formula2)).ToString(strFormat);
                        }
                        else if (fColumnName == "Formula3")
                        {
                            _summaryData.Formula3 = list.Sum(x => Convert.ToDecimal(x.Formula3)).ToString(strFormat);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Walks each distinct customer's rows in list order and hands out a pool of adjusted
        /// amount bill by bill. The rows are changed in place and the same list is returned.
        /// </summary>
        public List<BillWiseAgingData> GetBalancesReportDataList(List<BillWiseAgingData> list)
        {
            // Create a list with Customer.
            var customerList = list.Select(x => x.Customer).Distinct().ToList<string>();
            List<BillWiseAgingData> kList;
            if (customerList != null && customerList.Count > 0)
            {
                foreach (var customer in customerList)
                {
                    kList = list.Where(x => x.Customer.Equals(customer)).ToList();

                    if (kList != null && kList.Count > 0)
                    {
                        // The pool is the BillAdjValue of the customer's first row, as computed in
                        // GetBalancesAllData.
                        decimal adjustValue = kList[0].BillAdjValue; // Bill Adjust Value One time assign.
                        foreach (BillWiseAgingData data in kList)
                        {
                            // Each bill takes the whole pool if the pool covers it, else whatever
                            // is left. For example, a pool of 150 over bills of 100 and 80: the
                            // first gets 100 (balance 0, pool 50), and the second gets 50 (balance
                            // 30, pool 0).
                            if ((adjustValue - data.BillValue) > 0)
                            {
                                data.BillAdjValue = data.BillValue;
                            }
                            else
                            {
                                data.BillAdjValue = adjustValue;
                            }
                            adjustValue = adjustValue - data.BillAdjValue;
                            data.BillBalance = data.BillValue - data.BillAdjValue;
                            // Balance holds the pool left after this bill, so it counts down
                            // across the customer's bills.
                            data.Balance = adjustValue;


                            // Update Data List
                            var xlist = list.Where(x => x.VS.Equals(data.VS) && x.VN.Equals(data.VN) && x.Customer.Equals(customer))
                                .Select(x =>
                                {
                                    x.BillAdjValue = data.BillAdjValue;
                                    x.BillAdjValueInCC = data.ExchangeRate * data.BillAdjValue;
                                    x.BillBalance = data.BillBalance;
                                    x.BillBalanceInCC = data.ExchangeRate * data.BillBalance;
                                    x.Balance = adjustValue;
                                    x.BalanceInCC = data.ExchangeRate * data.Balance;
                                    return x;
                                }
                                    ).ToList();
                        }
                    }
                }
            }
            return list; 
        }

        /// <summary>
        /// Builds the customer account choices. The entry with id 0 and text "All" comes first,
        /// followed by the accounts returned for the customer accounts group, with their id, name,
        /// type and group copied over.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            var l1 = new List<ReportSelectionCommonMstData>();

            l1.Add(new ReportSelectionCommonMstData(0L, "All"));

            var l2 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsGroup, MasterType.Account);

            foreach (var mData in l2)
            {
                var data = new ReportSelectionCommonMstData(mData.Id, mData.Name);
                data.TypeId = mData.TypeId;
                data.GroupId = mData.GroupId;
                l1.Add(data);
            }

            return l1;
        }


        /// <summary>
        /// Same as GetComboCheckBoxAccountList, but the accounts come from the supplier accounts
        /// group.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxSuppliersAccountList()
        {
            var l1 = new List<ReportSelectionCommonMstData>();

            l1.Add(new ReportSelectionCommonMstData(0L, "All"));

            var l2 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().SupplierAccountsGroup, MasterType.Account);

            foreach (var mData in l2)
            {
                var data = new ReportSelectionCommonMstData(mData.Id, mData.Name);
                data.TypeId = mData.TypeId;
                data.GroupId = mData.GroupId;
                l1.Add(data);
            }

            return l1;
        }
    }
}

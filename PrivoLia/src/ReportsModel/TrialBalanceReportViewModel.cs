/*
 * Turns XML trial balance results into report rows and keeps one summary row of totals.
 * GetReportDataList numbers each element's row from 1. GetTrialBalanceReportData nets each row's
 * debit against its credit. GetParentReportDataList looks up each account's master record and
 * places its not-yet-listed ancestors, found through the recursive GetAccountParentData, just
 * before the account row. A list of parents already emitted is shared across the whole call.
 * UpdateSummaryData and SummaryData write column totals into _summaryData, which the constructor
 * places in _summaryDataSource as its single entry.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// TrialBalanceReportViewModel
    /// </summary>
    public class TrialBalanceReportViewModel
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TrialBalanceReportViewModel()
        {
            lh = new ListHelper();
            BranchList = new List<CommonMstData>();
            _reportDataSource = new List<TrialBalanceReportData>();
            _summaryData = new TrialBalanceReportData();
            _summaryDataSource = new List<TrialBalanceReportData>();
            // Create one instance to Add to Summary Data Source
            _summaryDataSource.Add(_summaryData);
            AccountsTreeList = new List<CommonMstData>();
        }

        #endregion

        #region variable

        public List<CommonMstData> BranchList;

        public List<TrialBalanceReportData> _reportDataSource;
        public TrialBalanceReportData _summaryData;
        public List<TrialBalanceReportData> _summaryDataSource;

        /// <summary>
        /// Unlike BranchList, this list is not created by the constructor, so it stays null until a
        /// caller assigns it.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public List<CommonMstData> AccountsTreeList;
        /// <summary>
        /// Also not created by the constructor, so it is null until assigned.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxAccountsTreeList;
        #endregion
        #region ListHelper
        /// <summary>
        /// Used for master-data lookups by id and for the formula-driven totals in SummaryData.
        /// </summary>
        private ListHelper lh;
        #endregion

        #region GetReportDataList
        /// <summary>
        /// GetReportDataList
        /// </summary>
        /// <param name="dataXEle"></param>
        /// <returns></returns>
        public List<TrialBalanceReportData> GetReportDataList(XElement dataXEle)
        {
            List<TrialBalanceReportData> reportDataList = new List<TrialBalanceReportData>();

            // Rows are numbered 1, 2, 3… in element order, and an element with no children gives
            // an empty list.
            int rNo = 0;
            foreach (var element in dataXEle.Elements())
            {
                // If parsing fails, the helper shows an error dialog and returns a partly filled
                // row, which is still numbered and added here.
                TrialBalanceReportData t = this.GetTrialBalanceReportData(element);
                rNo = rNo + 1;
                t.RNo = rNo;
                reportDataList.Add(t);
            }

            return reportDataList;
        }
        #endregion

        #region GetParentReportDataList
        public List<TrialBalanceReportData> GetParentReportDataList(XElement dataXEle)
        {
            List<TrialBalanceReportData> reportDataList = new List<TrialBalanceReportData>();
            // This list is shared by every element in the loop, so an ancestor already emitted for
            // one account is not emitted again for a later account under the same parent.
            List<CommonMstData> newParentParentList = new List<CommonMstData> ();

            foreach (var element in dataXEle.Elements())
            {
                TrialBalanceReportData t = new TrialBalanceReportData();
                // Parsing through Int64 makes a non-numeric AccountId throw here, and the id is
                // passed on as its plain decimal string.
                t.Account = lh.GetMasterDataFromDataBaseUsingMstId(Convert.ToInt64(element.Attribute("AccountId").Value).ToString());
                t.AccountName = t.Account.Name;
                t.Debit = Convert.ToDecimal(element.Attribute("Debit").Value);
                // The currency amounts are optional and keep their default value when the
                // attribute is absent.
                if(element.Attribute("DebitInCC") != null)
                    t.DebitInCC = Convert.ToDecimal(element.Attribute("DebitInCC").Value);
                t.Credit = Convert.ToDecimal(element.Attribute("Credit").Value);
                if (element.Attribute("CreditInCC") != null)
                    t.CreditInCC = Convert.ToDecimal(element.Attribute("CreditInCC").Value);
                t.ParentId =t.Account.ParentId;

                // check whether its credit balance or debit balance  
                if (t.Debit > t.Credit)
                {
                    t.Debit = t.Debit - t.Credit;
                    t.Credit = 0;
                    t.DebitInCC = t.DebitInCC - t.CreditInCC;
                    t.CreditInCC= 0;
                } else if (t.Debit < t.Credit)
                {
                    t.Credit = t.Credit - t.Debit;
                    t.Debit = 0;
                    t.CreditInCC = t.CreditInCC - t.DebitInCC;
                    t.DebitInCC = 0;
                }
                else
                {
                    t.Debit = 0;
                    t.DebitInCC = 0;
                    t.Credit = 0;
                    t.CreditInCC = 0;
                }

                // Ancestors come back farthest first and are added before t, so every parent row
                // precedes its children in the result.
                List<TrialBalanceReportData>  newExtraList = GetAccountParentData(t,  newParentParentList);
                
                foreach(TrialBalanceReportData k in newExtraList)
                {
                    // A top-level ancestor (ParentId 0) is re-pointed at its TypeId, so it hangs
                    // under the account type entry.
                    if (k.Account.ParentId == 0)
                    {
                        k.Account.ParentId = k.Account.TypeId;
                    }

                    reportDataList.Add(k);
                };

                reportDataList.Add(t);


            }

            return reportDataList;
        }

        /// <summary>
        /// Recursive helper that returns the ancestors of data.Account not yet in
        /// newParentParentList, farthest first, without data itself. For account A under B under C,
        /// C comes before B.
        /// </summary>
        public List<TrialBalanceReportData> GetAccountParentData(TrialBalanceReportData data, List<CommonMstData> newParentParentList)
        {
            List<TrialBalanceReportData> accList = new List<TrialBalanceReportData>();
            List<CommonMstData> newParentList = new List<CommonMstData>();
            // A top-level account needs no database call, because its parent is a synthetic entry
            // built from the account's type id and name.
            if (data.Account.ParentId == 0)
            {
                CommonMstData parentData = new CommonMstData();
                parentData.Id = data.Account.TypeId;
                parentData.Name = data.Account.TypeName;
                newParentList.Add(parentData);
            }
            else
            {
                // The request has the form <ReportData><Options Parent="id"/></ReportData>.
                XElement dataXEle = new XElement("ReportData");
                XElement paramXEle = new XElement("Options", new XAttribute("Parent", data.Account.ParentId));
                dataXEle.Add(paramXEle);

                var resultXMlStr = new DataConnHelper().GetResultFromDataBase(SPName.GetAccountParentData.ToString(), dataXEle, TransType.Report.ToString());

                // An empty result leaves newParentList empty, so parentItem stays a fresh
                // CommonMstData.
                if (!String.IsNullOrEmpty(resultXMlStr))
                {
                    var resultVal = XElement.Parse(resultXMlStr);
                    // Every returned MstId is resolved, but only the first entry is used as the
                    // parent below.
                    foreach (XElement ele in resultVal.Elements())
                    {
                        CommonMstData parentData = new CommonMstData();
                        parentData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("MstId").Value);
                        newParentList.Add(parentData);
                    }
                }

            }


            CommonMstData parentItem = new CommonMstData();
            if (newParentList.Count > 0)
            {
                parentItem = newParentList[0];
            }

            //check the eligible parent already exist or not
            List<CommonMstData> foundedItem = new List<CommonMstData>();
            // A parent with Id 0 is matched against the shared list by its TypeId instead of its
            // Id.
            if (parentItem.Id == 0)
            {
                foundedItem = newParentParentList.Where(x => x.Id.Equals(parentItem.TypeId) && x.Id != 0).ToList();
            }
            else
            {
                foundedItem = newParentParentList.Where(x => x.Id.Equals(parentItem.Id) && x.Id != 0).ToList();
            }

            // Recursion stops when the parent is already listed or has Id 0, which bounds the
            // climb up the tree.
            if (foundedItem.Count <= 0)
            {

                if(parentItem.Id != 0)
                {
                    // The parent is recorded before recursing, so any later lookup that reaches
                    // it, including one from a different account, stops here.
                    newParentParentList.Add(parentItem);
                    TrialBalanceReportData pData = new TrialBalanceReportData();
                    pData.Account = parentItem;
                    pData.AccountName = pData.Account.Name;

                    List<TrialBalanceReportData> newExtraList = GetAccountParentData(pData, newParentParentList);
                    foreach (TrialBalanceReportData j in newExtraList)
                    {
                        accList.Add(j);
                    };
                    // The parent row goes after its own ancestors, which keeps the farthest-first
                    // order.
                    accList.Add(pData);

                }
            }

            return accList;
        }


        #endregion

        #region GetTrialBalanceReportData
        /// <summary>
        /// GetTrialBalanceReportData
        /// </summary>
        /// <param name="reportDataXEle"></param>
        /// <returns></returns>
        private TrialBalanceReportData GetTrialBalanceReportData(XElement reportDataXEle)
        {
            // The Account, Debit and Credit attributes are required, and a missing one throws
            // inside the try block.
            TrialBalanceReportData reportDataItem = new TrialBalanceReportData();
            try
            {
                if (reportDataXEle.Attribute("AccountGroup") != null)
                    reportDataItem.AccountGroup = reportDataXEle.Attribute("AccountGroup").Value;
                if (reportDataXEle.Attribute("TypeName") != null)
                    reportDataItem.TypeName = reportDataXEle.Attribute("TypeName").Value;
                reportDataItem.AccountName = reportDataXEle.Attribute("Account").Value;
                reportDataItem.Debit = Convert.ToDecimal(reportDataXEle.Attribute("Debit").Value);
                if(reportDataXEle.Attribute("DebitInCC") != null)
                    reportDataItem.DebitInCC = Convert.ToDecimal(reportDataXEle.Attribute("DebitInCC").Value);
                reportDataItem.Credit = Convert.ToDecimal(reportDataXEle.Attribute("Credit").Value);
                if (reportDataXEle.Attribute("CreditInCC") != null)
                    reportDataItem.CreditInCC = Convert.ToDecimal(reportDataXEle.Attribute("CreditInCC").Value);

                // check whether its credit balance or debit balance

                if (reportDataItem.Debit > reportDataItem.Credit)
                {
                    reportDataItem.Debit = reportDataItem.Debit - reportDataItem.Credit;
                    reportDataItem.Credit = 0;
                    
                }
                else if (reportDataItem.Debit < reportDataItem.Credit){
                    reportDataItem.Credit = reportDataItem.Credit - reportDataItem.Debit;
                    reportDataItem.Debit = 0;
                    
                }
                else
                {
                    reportDataItem.Debit = 0;
                    reportDataItem.Credit = 0;
                }

                // Currency amounts are netted on their own comparison, e.g. DebitInCC 100 and
                // CreditInCC 150 become CreditInCC 50 and DebitInCC 0.
                if (reportDataItem.DebitInCC > reportDataItem.CreditInCC)
                {
                    reportDataItem.DebitInCC = reportDataItem.DebitInCC - reportDataItem.CreditInCC;
                    reportDataItem.CreditInCC = 0;
                }
                else if (reportDataItem.DebitInCC < reportDataItem.CreditInCC)
                {
                    reportDataItem.CreditInCC = reportDataItem.CreditInCC - reportDataItem.DebitInCC;
                    reportDataItem.DebitInCC = 0;
                }
                else
                {
                    reportDataItem.DebitInCC = 0;
                    reportDataItem.CreditInCC = 0;
                }
            }
            catch (Exception ex)
            {
                // The modal dialog blocks until it is closed, and the row is then returned with
                // whatever fields were set before the failure.
                DataLibCustomMessageBox customMessageBox = new DataLibCustomMessageBox(MessageType.ERROR, ex.Message);
                customMessageBox.ShowDialog();
            }
            return reportDataItem;
        }
        #endregion

        /// <summary>
        /// Overwrites only these four totals. An empty list gives zero for each, since Sum over no
        /// items is 0.
        /// </summary>
        public void UpdateSummaryData(List<TrialBalanceReportData> list)
        {
            _summaryData.Debit = list.Sum(x => x.Debit);
            _summaryData.DebitInCC = list.Sum(x => x.DebitInCC);
            _summaryData.Credit = list.Sum(x => x.Credit);
            _summaryData.CreditInCC = list.Sum(x => x.CreditInCC);
        }

        public void SummaryData(List<TrialBalanceReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Column definitions are the grandchildren of bodyXEle, and only those with
                // Total="1" and a Binding are summed.
                foreach (var i in bodyXEle.Elements().Elements())
                {
                    if (i.Attribute("Total") != null)
                    {
                        // A non-numeric Total throws here, because nothing in this method catches
                        // the error.
                        int Total = Convert.ToInt32(i.Attribute("Total").Value);
                        if (Total == 1)
                        {
                            if (i.Attribute("Binding") != null)
                            {
                                string Binding = i.Attribute("Binding").Value;
                                // Binding must name a property of _summaryData, and names that
                                // match nothing are skipped.
                                System.Reflection.PropertyInfo prop = _summaryData.GetType().GetProperty(Binding);
                                if (prop != null)
                                {
                                    // Each item's value for the same property is converted to
                                    // decimal and summed, e.g. Binding="Debit" over rows 300 and 0
                                    // sets the summary Debit to 300.
                                    _summaryData.GetType().GetProperty(Binding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(Binding).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }

            // Formula-based totals are applied after the column sums, and this runs even when
            // bodyXEle is null.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}

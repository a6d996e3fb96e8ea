/*
 * Holds payroll report rows and one summary row, and fills that summary with column totals. The
 * constructor loads the employee, designation, department, pay structure and leave structure
 * lookups through ListHelper. SummaryData reads a layout XML and sums each column marked as a
 * total into the matching property of _summaryData. It then passes the rows, the formula XML and
 * the summary to ListHelper.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DynamicPayrollViewModel
    {
        #region Properties
        public DynamicPayrollData _summaryData;
        public List<DynamicPayrollData> _reportDataSource;
        public List<DynamicPayrollData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        #endregion

        #region CommonTables
        public List<CommonMstData> EmployeeList;
        public List<CommonMstData> DesignationList;
        public List<CommonMstData> DepartmentList;
        public List<CommonMstData> PayStructureList;
        public List<CommonMstData> LeaveStructureList;

        #endregion

        ListHelper lh;

        #region Constructor
        public DynamicPayrollViewModel()
        {
            _summaryData = new DynamicPayrollData();
            lh = new ListHelper();

            _reportDataSource = new List<DynamicPayrollData>();
            _summaryDataSource = new List<DynamicPayrollData>();
            // The summary source holds the same object that SummaryData writes to, so totals
            // written there show through this list without re-adding it.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();


            EmployeeList = lh.GetCommonMstDataList(MstTypeId.HRMS);
            DesignationList = lh.GetCommonMstDataList(MstTypeId.Designations);
            DepartmentList = lh.GetCommonMstDataList(MstTypeId.Departments);
            PayStructureList = lh.GetCommonMstDataList(MstTypeId.PayStructure);
            LeaveStructureList = lh.GetCommonMstDataList(MstTypeId.LeaveStructure);
        }
        #endregion

        #region Methods
        public void SummaryData(List<DynamicPayrollData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Only grandchildren of bodyXEle are scanned. An element qualifies when its Total
                // attribute parses to 1 and its Binding names a public property of
                // DynamicPayrollData; a Total that is not an integer makes Convert.ToInt32 throw.
                foreach (var element in bodyXEle.Elements().Elements())
                {
                    if (element.Attribute("Total") != null)
                    {
                        var total = Convert.ToInt32(element.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (element.Attribute("Binding") != null)
                            {
                                var propName = element.Attribute("Binding").Value;
                                System.Reflection.PropertyInfo info = _summaryData.GetType().GetProperty(propName);
                                if (info != null)
                                    _summaryData.GetType().GetProperty(propName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propName).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }
            // This call runs even when bodyXEle is null, and only after the column totals have
            // been written.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        #endregion
    }
}

/*
 * Builds the data behind a barcode history report. The constructor fills lookup lists and adds an
 * "All" entry to the branch checkbox list. GetReportDataList turns each child element of an XML
 * element into an SMBarcodeHistoryData object by calling GetReportData. GetReportData copies each
 * XML attribute whose name matches a public property of the object. _summaryDataSource wraps the
 * single _summaryData object so it can be bound as a list.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public class SMBarcodeHistoryViewModel
    {
        public SMBarcodeHistoryData _summaryData;
        public List<SMBarcodeHistoryData> _reportDataSource;
        public List<SMBarcodeHistoryData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;

        // Common Lists
        public Dictionary<string, string> bCodeSpecificationList;
        public List<CommonMstData> ProductsList;
        public List<CommonMstData> ProductGroupList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public SMBarcodeHistoryViewModel()
        {
            _summaryData = new SMBarcodeHistoryData();
            _reportDataSource = new List<SMBarcodeHistoryData>();
            _summaryDataSource = new List<SMBarcodeHistoryData>();
            // The list holds the same instance as _summaryData, so later changes to _summaryData's
            // properties show through this list.
            _summaryDataSource.Add(_summaryData);

            voucherDataHelper = new VoucherDataHelper();
            lh = new ListHelper();
            bCodeSpecificationList = new Dictionary<string, string>();
            ProductsList = new List<CommonMstData>();
            ProductGroupList = new List<CommonMstData>();
            BranchList = new List<PartyMstData>();

            // This call must come before GetComboCheckBoxBranchList, which reads BranchList; since
            // BranchList is left empty, the combo list ends up with only the "All" entry.
            FillListsByLoginSession();
            ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
        }

        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> l = new List<ReportSelectionCommonMstData>();
            //To Display All in CombochackBxlist
            l.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (PartyMstData g in BranchList)
            {
                ReportSelectionCommonMstData ll = new ReportSelectionCommonMstData(g.BaseData.Id, g.BaseData.Name);
                l.Add(ll);
            }
            return l;
        }

        private void FillListsByLoginSession()
        {
            // These assignments replace the lists created in the constructor. Only CurrencyList
            // gets content from ListHelper; products, groups and branches stay empty.
            ProductsList = new List<CommonMstData>();
            CurrencyList = this.lh.GetCommonMstDataList(MstTypeId.Currency);
            BranchList = new List<PartyMstData>();
            ProductGroupList = new List<CommonMstData>();
        }

        public List<SMBarcodeHistoryData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<SMBarcodeHistoryData> sMBarcodeHistoryDatas = new List<SMBarcodeHistoryData>();
            // Each direct child of dataXEle becomes one object, in document order. A dataXEle with
            // no children gives an empty list.
            foreach (var xele in dataXEle.Elements())
            {
                var sMBarcodeHistoryData = GetReportData(xele);
                sMBarcodeHistoryDatas.Add(sMBarcodeHistoryData);
            }

            return sMBarcodeHistoryDatas;
        }

        public SMBarcodeHistoryData GetReportData(XElement xele)
        {
            SMBarcodeHistoryData model = new SMBarcodeHistoryData();
            // Only public properties are read, and they are matched to attributes by exact,
            // case-sensitive name.
            PropertyInfo[] pinfos = model.GetType().GetProperties();
            List<XElement> list = new List<XElement>();
            foreach (var pi in pinfos)
            {
                list.Add(xele);

                // A property with no matching attribute keeps its default value. A property whose
                // type is not Decimal, Int32 or String is skipped even when an attribute matches
                // it.
                if (xele.Attribute(pi.Name) != null)
                {
                    string typeName = pi.PropertyType.Name.ToString();
                    if (typeName.Equals("Decimal"))
                    {
                        // Convert.ToDecimal uses the invariant culture, so "12.50" parses as 12.50
                        // under any current culture. An empty or non-numeric attribute throws a
                        // FormatException, which aborts the whole GetReportDataList call.
                        model.GetType().GetProperty(pi.Name).SetValue(model, Convert.ToDecimal(xele.Attribute(pi.Name).Value, CultureInfo.InvariantCulture), null);
                    }
                    else if (typeName.Equals("Int32"))
                    {
                        // Convert.ToInt32 parses with the current culture. An empty or non-integer
                        // value such as "3.0" throws and stops the whole list build.
                        model.GetType().GetProperty(pi.Name).SetValue(model, Convert.ToInt32(xele.Attribute(pi.Name).Value), null);
                    }
                    else if (typeName.Equals("String"))
                    {
                        // Strings are copied as they stand, so an empty attribute gives an empty
                        // string, not null.
                        model.GetType().GetProperty(pi.Name).SetValue(model, xele.Attribute(pi.Name).Value, null);
                    }
                }
            }

            return model;
        }
    }
}

/*
 * Builds the XML input for a production variant report from a date range, two fixed menu ids and a
 * branch selection. The dates come from _summaryData and the branches from either
 * ComboCheckBoxBranchList or the caller's list, so ComboCheckBoxBranchList must be assigned before
 * GetReportInputXELement runs.
 */
using PrivoLia;
using BrivaVio;
using TalleTor;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ProductionVariantViewModel
    {
        public ProductionVaraintReportData _summaryData;
        public List<ProductionVaraintReportData> _summaryDataSource;
        /// <summary>
        /// The constructor leaves this null, so it stays null until a caller assigns it.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public ProductionVariantViewModel()
        {
            _summaryData = new ProductionVaraintReportData();
            _summaryDataSource = new List<ProductionVaraintReportData>();
        }

        public XElement GetReportInputXELement(List<ReportSelectionCommonMstData> selBranchList)
        {
            XElement retElement = new XElement("ReportData");
            XElement xmemo = new XElement("Options",
                new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                new XAttribute("SOMenuId", Convert.ToInt32(LandevelEnums.MenuItemId.MI_SaleOrder)),
                new XAttribute("ICMenuId", Convert.ToInt32(LandevelEnums.MenuItemId.MI_InventoryProducts)));


            // Reading index 0 throws if the list is null or empty. When its first entry is
            // selected, selBranchList is ignored.
            if (ComboCheckBoxBranchList[0].Selected)
            {
                foreach (ReportSelectionCommonMstData item in ComboCheckBoxBranchList)
                {
                    // Only ids above zero are emitted, so a branch list with ids 0, 3 and 5 yields
                    // BranchData elements for 3 and 5.
                    if (item.Id > 0)
                    {
                        var xBranchData = new XElement("BranchData",
                           new XAttribute("BranchId", item.Id));
                        xmemo.Add(xBranchData);
                    }
                }
            }

            else
            {
                // Here ids are not filtered, so zero or repeated ids are each written out.
                foreach (ReportSelectionCommonMstData item in selBranchList)
                {
                    var xBranchData = new XElement("BranchData",
                                   new XAttribute("BranchId", item.Id));
                    xmemo.Add(xBranchData);
                }
            }


            retElement.Add(xmemo);

            return retElement;
        }




    }
}

/*
 * Builds XML filter documents for held and sales reports, turns XML result rows into
 * HoldHospitalData objects by reflection, and totals those rows into one summary object.
 * _summaryData is both a field and the only item of _summaryDataSource, so filter builders read
 * their dates from it and totals written into it show through the summary list. A typical path is
 * a filter XElement built here, a result XElement handed to GetReportDataList, then SummaryData or
 * UpdateSummaryData to fill the totals. SetInclFields works on one row at a time, and branch
 * choices come from BranchList, which the constructor loads.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.SqlClient;
using TalleTor.LandevelEnums;

namespace PrivoLia.ReportsModel.Derived_ReportsModel
{
    public class HoldedReportViewModel
    {
        /// <summary>
        /// Same instance as _summaryDataSource[0]; if this field is replaced, that list must be
        /// updated too or it keeps showing the old object.
        /// </summary>
        public HoldHospitalData _summaryData;
        public List<HoldHospitalData> _reportDataSource;
        public List<HoldHospitalData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<PartyMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<String> FromTimeList;
        public List<String> ToTimeList;
        public List<String> FromMinutesList;
        public List<String> ToMinutesList;

        public HoldedReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();


            _summaryData = new HoldHospitalData();
            _reportDataSource = new List<HoldHospitalData>();
            _summaryDataSource = new List<HoldHospitalData>();
            // The same object is added, not a copy, so later totals set on _summaryData appear in
            // the summary list with no extra step.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<PartyMstData>();
            FromTimeList = new List<string>();
            ToTimeList = new List<string>();

            // Loaded once here; GetReportFilterXElementForSales reads this list whenever no single
            // branch is chosen.
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branch));
            FromMinutesList = new List<string>();
            ToMinutesList = new List<string>();
        }

        public List<string> GetTransactionList()
        {
            List<string> list = new List<string>();
            list.Add("POS");
            list.Add("Sales Invoices");
            return list;
        }

        /// <summary>
        /// Hour labels run from "0" to "23" with no zero padding, unlike the minute labels.
        /// </summary>
        public List<string> GetTimeList()
        {
            List<string> list = new List<string>();
            for(int i = 0; i < 24; i++)
            {
                list.Add(i.ToString());
            }
            return list;
        }
        /// <summary>
        /// Minutes are padded to two digits, so 5 gives "05" and 42 stays "42", for "00" to "59".
        /// </summary>
        public List<string> GetMinutesList()
        {
            List<string> list = new List<string>();
            for(int i=0;i<60;i++)
            {
                if (i.ToString().Length == 1)
                    list.Add("0" + i.ToString());
                else
                    list.Add(i.ToString());
            }
            return list;
        }
        /// <summary>
        /// Result shape is ReportData &gt; Options, with MenuItemId, FromDate, ToDate and UserId
        /// attributes; the dates are written exactly as passed in.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId,string fromDate,string toDate)
        {
            XElement dataXEle = new XElement("ReportData",
                     new XElement("Options",
                     new XAttribute("MenuItemId", menuItemId),
                     new XAttribute("FromDate",fromDate),
                     new XAttribute("ToDate",toDate),
                     new XAttribute("UserId",LoginUserSession._userId)
                     ));
            return dataXEle;
        }

        /// <summary>
        /// Dates come from _summaryData in yyyyMMdd form, so they must be set there before this is
        /// called; one OptionsData child is added for each of the two voucher types.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIds()
        {
            XElement dataXEle = new XElement("ReportData",
                     new XElement("Options",
                     new XAttribute("FromDate",_summaryData.FromDateAsyyyyMMdd),
                     new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                     new XAttribute("UserId", LoginUserSession._userId)
                     ));
            dataXEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32( MenuItemId.Voucher_TI))));
            dataXEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Voucher_TO))));
            return dataXEle;
        }

        /// <summary>
        /// Same layout as GetReportFilterXElementForMultipleIds, but with a single OptionsData
        /// child for Voucher_SR.
        /// </summary>
        public XElement GetReportFilterXElementForSalesReturnsBook()
        {
            XElement dataXEle = new XElement("ReportData",
                     new XElement("Options",
                     new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                     new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                     new XAttribute("UserId", LoginUserSession._userId)
                     ));
            dataXEle.Add(new XElement("OptionsData",new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Voucher_SR))));
            return dataXEle;
        }

        /// <summary>
        /// Here FromDate and ToDate sit on the root element rather than on Options, and no UserId
        /// is written.
        /// </summary>
        public XElement GetReportFilterXElementForSales(int menuItemId,string fromDate,string toDate)
        {
            XElement dataXEle = new XElement("ReportData",
                                 new XAttribute("FromDate", fromDate),
                                 new XAttribute("ToDate", toDate));

            dataXEle.Add(new XElement("Options", new XAttribute("MenuItemId", menuItemId)));

            // An Id above zero means one branch was picked and only it is sent; otherwise every
            // entry in BranchList gets its own BranchData, so three branches give three elements
            // and an empty list gives none. HBranch must be non-null.
            if (_summaryData.HBranch.BaseData.Id > 0)
            {
                var ss = new XElement("BranchData",
                   new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id));
                dataXEle.Add(ss);
            }
            else
            {
                foreach (PartyMstData item in BranchList)
                {
                    var ss = new XElement("BranchData",
                       new XAttribute("BranchId", item.BaseData.Id));
                    dataXEle.Add(ss);
                }
            }
            return dataXEle;
        }

        /// <summary>
        /// Looks at every grandchild of bodyXEle; each one with Total="1" and a Binding that names
        /// a property of _summaryData gets that property set to its sum over all rows. A
        /// non-numeric Total makes Convert.ToInt32 throw, and an empty list sums to zero.
        /// </summary>
        public void SummaryData(List<HoldHospitalData> list,XElement bodyXEle,XElement formulaXEle)
        {
             if (bodyXEle != null)
             {
                 foreach (var ele in bodyXEle.Elements().Elements())
                 {

                     if (ele.Attribute("Total") != null)
                     {
                         int total = Convert.ToInt32(ele.Attribute("Total").Value);
                         if (total == 1)
                         {
                             if (ele.Attribute("Binding") != null)
                             {
                                 string bind = ele.Attribute("Binding").Value;
                                  var ss = _summaryData.GetType().GetProperty(bind);

                                  if (ss != null)
                                  {
                                      _summaryData.GetType().GetProperty(bind)
                                                            .SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bind).GetValue(x, null))), null);
                                  }
                             }
                         }
                     }
                 }
             }
          
             // Runs after the column sums, with the same row list and summary object.
             lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }

        public void SetInclFields(HoldHospitalData data)
        {
            // Only Inclusive == 1 is recomputed; any other value copies Gross, Rate and Disc
            // unchanged. When Inclusive is 1 but Qty is zero or negative, the Incl rate is the
            // plain Rate.
            if (data.Inclusive == 1)
            {
                // Removes the taxes from Gross. For example, Gross 118 with VATRate 18 and the
                // other rates 0 gives 118*100/118 = 100. With STRate 10 and cess rates 2 and 1,
                // the divisor is 100+10+0.3 = 110.3.
                data.InclGross = (data.Gross * 100) / (100 + data.STRate + ((data.STRate * (data.EdCessRate + data.SHEdCessRate)) / 100)
                    + data.VATRate + data.CSTRate);

                if (data.Qty > 0)
                {
                    // For example, InclGross 100 and Qty 4 give an InclRate of 25.
                    data.InclRate = data.InclGross / data.Qty;
                }
                else
                {
                    data.InclRate = data.Rate;
                }

                if (data.Gross > 0)
                {
                    // Scales the discount by the same ratio as the gross: Disc 11.8, Gross 118 and
                    // InclGross 100 give an InclDisc of 10.
                    data.InclDisc = (data.InclGross * data.Disc) / data.Gross;

                }
                else
                {
                    data.InclDisc = data.Disc;

                }
            }
            else
            {
                data.InclGross = data.Gross;
                data.InclRate = data.Rate;
                data.InclDisc = data.Disc;
            }

        }


        /// <summary>
        /// Unlike SummaryData, this sums every decimal property of _summaryData over the rows
        /// without regard to column settings, so rates are overwritten by their sums too; an empty
        /// list sets them all to zero.
        /// </summary>
        public void UpdateSummaryData( List<HoldHospitalData> list,XElement formulaXEle)
        {
            PropertyInfo[] info = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo item in info)
            {
                var proType = item.PropertyType.Name.ToString();
                // Matching is on the type name, so nullable decimals (type name Nullable`1) are
                // not summed.
                if (proType.Equals("Decimal"))
                {
                   
                   _summaryData.GetType().GetProperty(item.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(item.Name).GetValue(x, null))), null);
                }
            }

            ListHelper lh = new ListHelper();
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Builds one row per direct child of dataXEle, in document order; no children gives an
        /// empty list.
        /// </summary>
        public List<HoldHospitalData> GetReportDataList(XElement dataXEle)
        {
            List<HoldHospitalData> ls = new List<HoldHospitalData>();
            foreach (var item in dataXEle.Elements())
            {
                HoldHospitalData data = GetReportData(item);

                ls.Add(data);
            }
            return ls;
        }

        /// <summary>
        /// For each public property, reads the attribute with the same name. Missing or empty
        /// attributes leave the default value, and property types not handled below are ignored.
        /// </summary>
        public HoldHospitalData GetReportData(XElement xele)
        {
            HoldHospitalData data = new HoldHospitalData();
            PropertyInfo[] info = data.GetType().GetProperties();
            List<XElement> parentList = new List<XElement>();
            foreach (var proInfo in info)
            {
                parentList.Add(xele);
                if (xele.Attribute(proInfo.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(proInfo.Name).Value))
                    {
                        var proType = proInfo.PropertyType.Name.ToString();
                        // Numeric text goes through Convert, which uses the current culture and
                        // throws on text it cannot parse.
                        if (proType.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(proInfo.Name)
                                       .SetValue(data, Convert.ToDecimal(xele.Attribute(proInfo.Name).Value), null);
                        }

                        else if (proType.Equals("Int32"))
                        {
                            data.GetType().GetProperty(proInfo.Name)
                                       .SetValue(data, Convert.ToInt32(xele.Attribute(proInfo.Name).Value), null);
                        }
                        else if (proType.Equals("CommonMstData"))
                        {
                            // Master records are looked up by name, so these attributes must hold
                            // the display name, not an Id.
                            data.GetType().GetProperty(proInfo.Name).SetValue(data, lh.GetCommonMstDataByMstName(xele.Attribute(proInfo.Name).Value), null);
                        }
                        else if (proType.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(proInfo.Name).SetValue(data, lh.GetPartyMstDataByPartyName(xele.Attribute(proInfo.Name).Value), null);
                        }
                        else if (proType.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(proInfo.Name).SetValue(data, lh.GetItemMstDataByItemName(xele.Attribute(proInfo.Name).Value), null);
                        }
                        else if (proType.Equals("Int64"))
                        {
                            data.GetType().GetProperty(proInfo.Name)
                                       .SetValue(data, Convert.ToInt64(xele.Attribute(proInfo.Name).Value), null);
                        }
                        else if (proType.Equals("String"))
                        {
                            // Strings are copied without conversion.
                            data.GetType().GetProperty(proInfo.Name)
                                       .SetValue(data, xele.Attribute(proInfo.Name).Value, null);
                        }

                    }

                }

            }
            return data;
        }

        /// <summary>
        /// Uses a different root, VoucherData &gt; PendingVouchersData, and writes pendingTypeId
        /// exactly as given, next to the dates and the logged-in user's Id.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate,string toDate,int pendingTypeId)
        {
            XElement dataXEle = new XElement("VoucherData",
                     new XElement("PendingVouchersData",
                     new XAttribute("FromDate", fromDate),
                     new XAttribute("ToDate", toDate),
                     new XAttribute("PendingTypeId", pendingTypeId),
                     new XAttribute("UserId", LoginUserSession._userId)
                     ));
            return dataXEle;
        }
    }
}

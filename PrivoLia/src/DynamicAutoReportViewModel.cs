/*
 * Builds XML filter requests for report queries, turns XML result rows into DynamicAutoReportData
 * objects, derives tax-exclusive ("Incl") amounts, and totals rows into one shared summary object.
 * Rows come from GetReportDataList, which maps attributes onto properties by reflection, or from
 * GetJobcardStatusReportDataList, which reads a fixed set of attributes. The SummaryData overloads
 * then write totals into _summaryData in place. _summaryDataSource holds that same instance, so a
 * view bound to it sees each new total without the list being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;

namespace PrivoLia
{
    public class DynamicAutoReportViewModel
    {
        /// <summary>
        /// The single totals row, shared with _summaryDataSource; the SummaryData overloads
        /// overwrite its fields in place.
        /// </summary>
        public DynamicAutoReportData _summaryData;
        public List<DynamicAutoReportData> _reportDataSource;
        public List<DynamicAutoReportData> _summaryDataSource;
        /// <summary>
        /// Kept for the formula step at the end of the SummaryData overloads; GetReportData creates
        /// its own ListHelper for each master lookup instead.
        /// </summary>
        ListHelper lh;

        public DynamicAutoReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new DynamicAutoReportData();
            _reportDataSource = new List<DynamicAutoReportData>();
            _summaryDataSource = new List<DynamicAutoReportData>();
            // The summary list holds the very object in _summaryData, so assigning a new object to
            // _summaryData would detach it from the list.
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate UserId
        /// ToDate/&gt;&lt;/ReportData&gt;; the dates go in as given, and UserId is read from the
        /// login session when the call is made.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement ele = new XElement("ReportData",
               new XElement("Options",
                   new XAttribute("MenuItemId", menuItemId),
                   new XAttribute("FromDate", fromDate),
                   new XAttribute("UserId", LoginUserSession._userId),
                   new XAttribute("ToDate", toDate)
               )
           );
            return ele;
        }

        /// <summary>
        /// Same request shape as GetReportFilterXElement plus a PMenuItemId attribute; attribute
        /// order differs but names are what identify them.
        /// </summary>
        public XElement GetReportFilterXElementForPending(int menuItemId, int pMenuItemid, string fromDate, string toDate)
        {
            XElement ele = new XElement("ReportData",
               new XElement("Options",
                   new XAttribute("MenuItemId", menuItemId),
                   new XAttribute("PMenuItemId", pMenuItemid),
                   new XAttribute("UserId", LoginUserSession._userId),
                  new XAttribute("FromDate", fromDate),
                   new XAttribute("ToDate", toDate)
               )
           );

            return ele;
        }

        /// <summary>
        /// Each direct child of dataXEle becomes one row, in document order; formulaXEle is
        /// accepted but not read here, and an element with no children yields an empty list.
        /// </summary>
        public List<DynamicAutoReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {

            List<DynamicAutoReportData> reportDataList = new List<DynamicAutoReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicAutoReportData data = GetReportData(xele);
                reportDataList.Add(data);
            }
            return reportDataList;
        }

        /// <summary>
        /// With Inclusive 1, Gross is treated as tax-included and divided back out; for example
        /// Gross 118, STRate 18 and no cess or VAT gives InclGross 11800/118 = 100, Qty 4 gives
        /// InclRate 25, and Disc 11.8 gives InclDisc 100*11.8/118 = 10.
        /// </summary>
        public void SetInclFields(DynamicAutoReportData data)
        {
            // With Inclusive 1 and Qty zero or negative, the rate falls back to the raw Rate and
            // LCRate.
            if (data.Inclusive == 1)
            {
                // The cess rates are percentages of STRate, not of Gross: STRate 10 with EdCess 2
                // and SHEdCess 1 adds 10*3/100 = 0.3, so the divisor is 110.3 plus VatRate.
                data.InclGross = ((data.Gross * 100) / (100 + data.STRate + (data.STRate * (data.EdCessRate + data.SHEdCessRate)) / 100 + data.VatRate));
                // Landed-cost gross uses only LCSTRate, with no cess or VAT.
                data.InclLCGross = data.LCGross * 100 / (100 + data.LCSTRate);
                if (data.Qty > 0)
                {
                    data.InclRate = data.InclGross / data.Qty;
                    data.InclLCRate = data.InclLCGross / data.Qty;
                }
                else
                {
                    data.InclRate = data.Rate;
                    data.InclLCRate = data.LCRate;
                }
                // The discount is scaled by the same InclGross/Gross ratio; a Gross of zero or
                // less would make that ratio meaningless, so the raw Disc is kept.
                if (data.Gross > 0)
                {
                    data.InclDisc = data.InclGross * data.Disc / data.Gross;
                }
                else
                {
                    data.InclDisc = data.Disc;
                }
                if (data.LCGross > 0)
                {
                    data.InclLCDisc = data.InclLCGross * data.LCDisc / data.LCGross;
                }
                else
                {
                    data.InclLCDisc = data.LCDisc;
                }
            }
            else
            {
                // Any Inclusive value other than 1 copies the amounts unchanged, so the Incl
                // fields are always set after this call.
                data.InclGross = data.Gross;
                data.InclRate = data.Rate;
                data.InclDisc = data.Disc;
                data.InclLCRate = data.LCRate;
                data.InclLCGross = data.LCGross;
                data.InclLCDisc = data.LCDisc;
            }

        }

        /// <summary>
        /// Only columns in bodyXEle's grandchildren marked Total="1" with a Binding that names a
        /// summary property are totalled; with a null bodyXEle, only the formula step runs.
        /// </summary>
        public void SummaryData(List<DynamicAutoReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws FormatException if Total is not an integer.
                        int total = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string binding = xele.Attribute("Binding").Value;
                                var prop = _summaryData.GetType().GetProperty(binding);
                                if (prop != null)
                                {
                                    // The sum is a decimal, so the bound property has to be
                                    // decimal-typed for SetValue to accept it; an empty list gives
                                    // 0.
                                    _summaryData.GetType().GetProperty(binding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(binding).GetValue(x))));
                                }
                            }
                        }
                    }
                }
            }
            // The formula step runs after the column sums, so it receives totals that are already
            // filled in.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }

        /// <summary>
        /// Every public property of DynamicAutoReportData is matched against an attribute of the
        /// same name; properties whose attribute is missing or empty keep the value the new object
        /// starts with.
        /// </summary>
        public DynamicAutoReportData GetReportData(XElement xele)
        {
            DynamicAutoReportData data = new DynamicAutoReportData();
            var propList = data.GetType().GetProperties();
            List<XElement> xeleList = new List<XElement>();
            foreach (var prop in propList)
            {
                xeleList.Add(xele);
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        // Short type names are compared, so a property of any type not listed
                        // below is left alone unless it is one of the coded string fields.
                        string type = prop.PropertyType.Name.ToString();
                        if (type.Equals("Decimal"))
                        {
                            // Convert parses with the invariant culture and throws FormatException
                            // on text it cannot read.
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(prop.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            // Unlike the decimal branch, the integer branches parse with the
                            // current culture and throw FormatException or OverflowException on
                            // bad or out-of-range text.
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt32(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt64(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // The attribute holds a name, resolved to a master record by a lookup
                            // on a fresh ListHelper.
                            data.GetType().GetProperty(prop.Name).SetValue(data, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(prop.Name).Value), null);
                        }
                        else
                        {
                            if (type.Equals("String"))
                            {
                                data.GetType().GetProperty(prop.Name).SetValue(data, xele.Attribute(prop.Name).Value, null);
                            }
                            // Runs after the raw code has been stored as a string, replacing it
                            // with a label, e.g. "2" becomes "Paid"; codes not listed stay as they
                            // are.
                            if (prop.Name == "ServiceType")
                            {
                                if (data.ServiceType == "1")
                                    data.ServiceType = "Free";
                                else if (data.ServiceType == "2")
                                    data.ServiceType = "Paid";
                                else if (data.ServiceType == "3")
                                    data.ServiceType = "Accidental";
                                else if (data.ServiceType == "0")
                                    data.ServiceType = " ";
                            }

                            else if (prop.Name == "FuelStatus")
                            {
                                // Codes "1" to "5" map to fill levels; "0" becomes a single space
                                // rather than an empty string.
                                if (data.FuelStatus == "1")
                                    data.FuelStatus = "Full";
                                else if (data.FuelStatus == "2")
                                    data.FuelStatus = "Half";
                                else if (data.FuelStatus == "3")
                                    data.FuelStatus = "One/Fourth";
                                else if (data.FuelStatus == "4")
                                    data.FuelStatus = "Three/Fourth";
                                else if (data.FuelStatus == "5")
                                    data.FuelStatus = "Empty";
                                else if (data.FuelStatus == "0")
                                    data.FuelStatus = " ";
                            }
                            else if (prop.Name == "IssueType")
                            {
                                if (data.IssueType == "1")
                                    data.IssueType = "Warranty";
                                else if (data.IssueType == "2")
                                    data.IssueType = "Paid";
                                else if (data.IssueType == "0")
                                    data.IssueType= " ";
                            }
                            else if (prop.Name == "Status")
                            {
                                // Only "1" and "0" are mapped; other Status values pass through
                                // unchanged.
                                if (data.Status == "1")
                                    data.Status = "Cancel";
                                else if (data.Status == "0")
                                    data.Status = "Date(or)Time Modified";
                            }
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Totals every Decimal property regardless of which columns the report shows; properties
        /// of other types are not summed.
        /// </summary>
        public void SummaryData(List<DynamicAutoReportData> list, XElement formulaXEle)
        {
            var propList = _summaryData.GetType().GetProperties();
            foreach (var prop in propList)
            {
                string type = prop.PropertyType.Name.ToString();
                if (type.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(prop.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(prop.Name).GetValue(x))));
                }
            }
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Sets only these four totals and skips the formula step, so every other summary field
        /// keeps whatever it held before.
        /// </summary>
        public void SummaryData(List<DynamicAutoReportData> list)
        {
            _summaryData.Qty = list.Sum(x => x.Qty);
            _summaryData.Gross = list.Sum(x => x.Gross);
            _summaryData.Net = list.Sum(x => x.Net);
            _summaryData.BillValue = list.Sum(x => x.BillValue);   
        }

        /// <summary>
        /// Like GetReportDataList, but each child is read with the fixed job-card schema rather
        /// than by reflection.
        /// </summary>
        public List<DynamicAutoReportData> GetJobcardStatusReportDataList(XElement dataXele)
        {
            List<DynamicAutoReportData> reportDataList = new List<DynamicAutoReportData>();
            foreach (XElement xele in dataXele.Elements())
            {
                DynamicAutoReportData data = GetJobcardStatusReportData(xele);
                reportDataList.Add(data);
            }
            return reportDataList;
        }

        /// <summary>
        /// Date, VoucherNo, JobcardNo, Vehicle, Model, VN, VS and ServiceType are read without a
        /// null check, so a row missing any of them throws NullReferenceException; the other
        /// attributes are optional.
        /// </summary>
        private DynamicAutoReportData GetJobcardStatusReportData(XElement xele)
        {
            DynamicAutoReportData data = new DynamicAutoReportData();
            data.Date = xele.Attribute("Date").Value;
            data.VoucherNo = xele.Attribute("VoucherNo").Value;
            data.JobcardNo = xele.Attribute("JobcardNo").Value;
            data.Vehicle = xele.Attribute("Vehicle").Value;
            // Attribute names differ from property names here: Model fills ModelNo, and Code and
            // Description fill VehicleCode and VehicleDescription.
            data.ModelNo = xele.Attribute("Model").Value;
            if (xele.Attribute("VehicleGroup") != null)
                data.VehicleGroup = xele.Attribute("VehicleGroup").Value;
            if (xele.Attribute("Code") != null)
                data.VehicleCode = xele.Attribute("Code").Value;
            if (xele.Attribute("Description") != null)
                data.VehicleDescription = xele.Attribute("Description").Value;

            data.VN = xele.Attribute("VN").Value;
            data.VS = xele.Attribute("VS").Value;

            if (xele.Attribute("MenuItemId") != null)
            {
                data.MenuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);
            }

            if (xele.Attribute("Branch") != null)
            {
                data.Branch = xele.Attribute("Branch").Value;
            }

            // Same code-to-label mapping as in GetReportData, applied only when the attribute has
            // text.
            string servicetype = xele.Attribute("ServiceType").Value;
            if (!string.IsNullOrEmpty(servicetype))
            {
                if (servicetype == "1")
                    data.ServiceType = "Free";
                else if (servicetype == "2")
                    data.ServiceType = "Paid";
                else if (servicetype == "3")
                    data.ServiceType = "Accidental";
                else if (servicetype == "0")
                    data.ServiceType = " ";
            }

            if (xele.Attribute("DeliveryDate") != null)
                data.DeliveryDate = xele.Attribute("DeliveryDate").Value;

            if (xele.Attribute("BillNo") != null)
                data.BillNo = xele.Attribute("BillNo").Value;

            if (xele.Attribute("BillDate") != null)
                data.BillDate = xele.Attribute("BillDate").Value;

            if (xele.Attribute("BillValue") != null)
                data.BillValue = Convert.ToDecimal(xele.Attribute("BillValue").Value);

            // Status is kept as the raw attribute text here; the Cancel and modified labels are
            // applied only by GetReportData.
            if (xele.Attribute("Status") != null)
                data.Status = xele.Attribute("Status").Value;

            if (xele.Attribute("PaidAmount") != null)
                data.PaidAmount = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);

            // Computed after both amounts are read: BillValue 1500 with PaidAmount 1000 gives 500,
            // and a missing attribute leaves its amount at the value the new object starts with.
            data.Balance = data.BillValue - data.PaidAmount;
            return data;
        }
    }
}

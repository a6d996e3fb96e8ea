/*
 * Builds the filter XML for a job card invoice report, turns the returned XML rows into
 * JobcardInvoiceReportData objects by reflection, derives tax-inclusive figures per row, and
 * totals columns into one summary row. GetReportFilterXElement produces the request,
 * GetReportDataList calls GetReportData once per returned element, and SetInclFields works on a
 * single row at a time. Every SummaryData overload writes into _summaryData, the same object the
 * constructor puts into _summaryDataSource. The lh helper is shared for master-data lookups and
 * for formula-based summary values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using BrivaVio;
using TalleTor.Helpers;
using PrivoLia;

namespace PrivoLia
{
    public class JobcardInvoiceReportViewModel
    {
        /// <summary>
        /// The single summary row every SummaryData overload fills; it is the same instance held in
        /// _summaryDataSource, so assigning a new object here would leave that list pointing at the
        /// old one.
        /// </summary>
        public JobcardInvoiceReportData _summaryData;
        public List<JobcardInvoiceReportData> _reportDataSource;
        public List<JobcardInvoiceReportData> _summaryDataSource;

        /// <summary>
        /// Used by GetReportData to resolve master records by name and by two SummaryData overloads
        /// to apply formula columns.
        /// </summary>
        ListHelper lh ;


        public JobcardInvoiceReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new JobcardInvoiceReportData();
            _reportDataSource = new List<JobcardInvoiceReportData>();
            _summaryDataSource = new List<JobcardInvoiceReportData>();
            // Adding the instance here lets _summaryDataSource reflect whatever totals SummaryData
            // writes later, without rebuilding the list.
            _summaryDataSource.Add(_summaryData);

        }
            
        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate UserId
        /// ToDate/&gt;&lt;/ReportData&gt;; the dates pass through as given strings, and UserId is
        /// read from the login session at the moment of the call.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate,  string toDate)
        {
            XElement xele = new XElement("ReportData",
                               new XElement("Options",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("FromDate", fromDate),
                                    new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId),
                                    new XAttribute("ToDate", toDate)
                                ));


            return xele;
        }
        /// <summary>
        /// Each direct child of dataXEle becomes one row, in document order; an element with no
        /// children yields an empty list, and formulaXEle is not read here.
        /// </summary>
        public List<JobcardInvoiceReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<JobcardInvoiceReportData> list = new List<JobcardInvoiceReportData>();

        
            foreach (XElement xele in dataXEle.Elements())
            {
                JobcardInvoiceReportData temp = GetReportData(xele);

                list.Add(temp);
            }

            return list;
        }
        public void SetInclFields(JobcardInvoiceReportData data)
        {
            // Only Inclusive == 1 means the entered figures include tax. Any other value copies
            // the figures straight into the Incl fields. An inclusive row with Qty zero or below
            // takes the plain rate.
            if (data.Inclusive == 1)
            {
              
                // Strips tax out of a tax-inclusive gross; cess is charged on service tax, so it
                // adds STRate times the cess rates over 100. Example: Gross 1180, VatRate 18,
                // other rates 0 gives 1180*100/118 = 1000; with STRate 12 and cess rates 2 and 1
                // the divisor is 100+12+0.36 = 112.36.
                data.InclGross = data.Gross * 100 / (100 + data.STRate + data.STRate * (data.EdCessRate+data.SHEdCessRate) / 100 + data.VatRate + data.CSTRate);

                // The LC figures use only their own service tax and VAT rates, with no cess term.
                data.InclLCGross = data.LCGross * 100 / (100 + data.LCSTRate + data.LCVATRate);

                // Guards the per-unit division; with no positive quantity the entered rates are
                // kept as they are.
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
                // Scales the discount by the same ratio as gross: Gross 1180, InclGross 1000, Disc
                // 118 gives InclDisc 100. A gross of zero or below keeps the discount unchanged
                // and avoids dividing by zero.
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
                // Non-inclusive rows already hold tax-exclusive figures, so the Incl fields mirror
                // them and reports can read the Incl fields uniformly.
                data.InclGross = data.Gross;
                data.InclRate = data.Rate;
                data.InclDisc = data.Disc;

                data.InclLCRate = data.LCRate;
                data.InclLCGross = data.LCGross;
                data.InclLCDisc = data.LCDisc;

            }
        }
        /// <summary>
        /// Totals only the columns flagged Total="1" in the layout, looking at grandchildren of
        /// bodyXEle; each column's Binding names the property to sum. Bindings with no matching
        /// property are skipped, and a null bodyXEle skips straight to the formula step.
        /// </summary>
        public void SummaryData(List<JobcardInvoiceReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws FormatException if the Total attribute is not
                        // numeric.
                        int isTotal = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (isTotal == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string colName = xele.Attribute("Binding").Value;

                                PropertyInfo prop = _summaryData.GetType().GetProperty(colName);

                                if (prop != null)
                                {
                                    // Every row's value goes through Convert.ToDecimal, so the
                                    // bound property must hold something convertible; an empty
                                    // list sums to zero.
                                    _summaryData.GetType().GetProperty(colName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(colName).GetValue(x, null))), null);
                                    
                                }
                            }
                        }
                    }
                }
            }

            // Formula columns are applied after the plain sums, so they can use the totals just
            // written.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Fills each public property from the attribute of the same name; a missing or empty
        /// attribute leaves the default. Decimal, Int32 and Int64 are parsed, the three master
        /// types are resolved by name through lh, strings are copied, and properties of any other
        /// type are left unset.
        /// </summary>
        public JobcardInvoiceReportData GetReportData(XElement xele)
        {
            
            //model to assign xml attrib
            JobcardInvoiceReportData data = new JobcardInvoiceReportData();

            PropertyInfo[] properties = (data.GetType().GetProperties());

            List<XElement> listNode = new List<XElement>();
            //get XML attributes
            foreach (PropertyInfo property in properties)
            {

                listNode.Add(xele);

                if (xele.Attribute(property.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(property.Name).Value))
                    {
                        string type = property.PropertyType.Name.ToString();
                        if (type.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(property.Name).SetValue(data,
                              Convert.ToDecimal(xele.Attribute(property.Name).Value),
                              null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            data.GetType().GetProperty(property.Name).SetValue(data,
                             Convert.ToInt32(xele.Attribute(property.Name).Value),
                             null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            data.GetType().GetProperty(property.Name).SetValue(data,
                             Convert.ToInt64(xele.Attribute(property.Name).Value),
                             null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            data.GetType().GetProperty(property.Name).SetValue(data,
                           lh.GetCommonMstDataByMstName(xele.Attribute(property.Name).Value),
                             null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(property.Name).SetValue(data,
                           lh.GetPartyMstDataByPartyName(xele.Attribute(property.Name).Value),
                             null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(property.Name).SetValue(data,
                           lh.GetItemMstDataByItemName(xele.Attribute(property.Name).Value),
                             null);
                        }

                        else
                        {
                            if (type.Equals("String"))
                            {
                                data.GetType().GetProperty(property.Name).SetValue(data,
                                xele.Attribute(property.Name).Value,
                                null);

                            }
                            // Codes are mapped to labels after the raw string is stored: 1, 2 and
                            // 3 become Free, Paid and Accidental, 0 becomes a single space, and
                            // any other value stays as received.
                            if (property.Name == "ServiceType")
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
                            else if (property.Name == "FuelStatus")
                            {
                                // Skips to the next property; the raw string stored just above is
                                // kept as is.
                                continue;
                            }
                            else if (property.Name == "IssueType")
                            {
                                // IssueType has its own mapping, in which 1 means Warranty and 2
                                // means Paid; 0 becomes a space and other codes are kept.
                                if (data.IssueType == "1")
                                    data.IssueType = "Warranty";
                                else if (data.IssueType == "2")
                                    data.IssueType = "Paid";
                                else if (data.IssueType == "0")
                                    data.IssueType = " ";
                            }


                        }

                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Sums every property whose type name is Decimal across all rows, regardless of layout,
        /// then applies formula columns. Nullable decimals carry a different type name and are not
        /// summed.
        /// </summary>
        public void SummaryData(List<JobcardInvoiceReportData> list, XElement formulaXEle)
        {

            PropertyInfo[] properties = (_summaryData.GetType().GetProperties());

            foreach (PropertyInfo property in properties)
            {

                string type = property.PropertyType.Name.ToString();
                if (type.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(property.Name).SetValue(_summaryData,
                        list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(property.Name).GetValue(x, null))),
                          null);


                }
                

            }

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }

        /// <summary>
        /// Refreshes only four totals with no formula step; other summary fields keep whatever an
        /// earlier call left in them.
        /// </summary>
        public void SummaryData(List<JobcardInvoiceReportData> list)
        {
            _summaryData.Qty = list.Sum(x => x.Qty);
            _summaryData.Gross = list.Sum(x => x.Gross);
            _summaryData.Net = list.Sum(x => x.Net);
            _summaryData.BillValue = list.Sum(x => x.BillValue);
        }
    }


}

/*
 * Builds the filter XML for a purchase listing report, turns the returned XML rows into
 * PurchaseListingReportData objects by reflection, and fills one shared summary row. The
 * constructor creates _summaryData and makes that same object the only item of _summaryDataSource,
 * so totals written by SummaryData appear through that list. GetReportDataList numbers the parsed
 * rows; SummaryData then sums the marked columns over such a list before the formula helper runs.
 * GetData expands each row into two priced lines using ratios and an exchange rate read from
 * _summaryData, so those summary values must be set before it is called.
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
    public class PurchaseListingReportViewModel
    {
        public List<PurchaseListingReportData> _reportDataSource;
        public PurchaseListingReportData _summaryData;
        public List<PurchaseListingReportData> _summaryDataSource;
        public List<PartyMstData> PartyList;
        public List<CommonMstData> CurrencyList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public PurchaseListingReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new PurchaseListingReportData();
            _reportDataSource = new List<PurchaseListingReportData>();
            _summaryDataSource = new List<PurchaseListingReportData>();
            // _summaryDataSource holds the very instance referenced by _summaryData, so later
            // writes to _summaryData show through the list; assigning a new object to _summaryData
            // would break that link.
            _summaryDataSource.Add(_summaryData);
            CurrencyList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.CurrencyMst);
        }

        #region Public CallBack Methods

        /// <summary>
        /// Puts the date range, the menu item and the session user id as attributes on one Options
        /// child of a ReportData root; the dates go in as the given strings, with no parsing or
        /// checking.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement filterXEle = new XElement("ReportData",
                                      new XElement("Options",
                                                    new XAttribute("MenuItemId", menuItemId),
                                                    new XAttribute("FromDate", fromDate),
                                                    new XAttribute("ToDate", toDate),
                                                    new XAttribute("UserId", LoginUserSession._userId)
                                                  ));
            return filterXEle;
        }

        /// <summary>
        /// Each child element of dataXEle becomes one row, built by GetReportData, and RNo is set
        /// to 1, 2, 3 and so on in document order.
        /// </summary>
        public List<PurchaseListingReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<PurchaseListingReportData> List = new List<PurchaseListingReportData>();
            int indx = 0;
            foreach (XElement dXEle in dataXEle.Elements())
            {
                PurchaseListingReportData data = GetReportData(dXEle);
                indx = indx + 1;
                data.RNo = indx;
                List.Add(data);
            }
            return List;
        }

        /// <summary>
        /// Copies each attribute onto the property with exactly the same name. Only Decimal, Int32
        /// and String properties are set, so a decimal? property, whose type name is Nullable`1, is
        /// skipped. A missing or empty attribute leaves the property at its default. Convert uses
        /// the current culture and throws FormatException on text it cannot parse, such as
        /// Qty="abc" for an Int32 property.
        /// </summary>
        public PurchaseListingReportData GetReportData(XElement xele)
        {
            PurchaseListingReportData data = new PurchaseListingReportData();
            System.Reflection.PropertyInfo[] dTypes = data.GetType().GetProperties();
            List<XElement> XEleList = new List<XElement>();
            foreach (var dType in dTypes)
            {
                XEleList.Add(xele);
                if (xele.Attribute(dType.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(dType.Name).Value))
                    {
                        string clrTypeName = dType.PropertyType.Name.ToString();
                        if (clrTypeName.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(dType.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(dType.Name).Value));
                        }
                        else if (clrTypeName.Equals("Int32"))
                        {
                            data.GetType().GetProperty(dType.Name).SetValue(data, Convert.ToInt32(xele.Attribute(dType.Name).Value));
                        }
                        else if (clrTypeName.Equals("String"))
                        {
                            data.GetType().GetProperty(dType.Name).SetValue(data, xele.Attribute(dType.Name).Value);
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// This overload adds UserId. The four-argument overload adds MenuItemId and no UserId.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement filterXEle = new XElement("VoucherData",
                                        new XElement("PendingVouchersData",
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate),
                                            new XAttribute("PendingTypeId", pendingTypeId),
                                            new XAttribute("UserId", LoginUserSession._userId)
                                            )
                                    );
            return filterXEle;
        }

        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId, long menuItemId)
        {
            XElement filterXEle = new XElement("VoucherData",
                                        new XElement("PendingVouchersData",
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate),
                                            new XAttribute("MenuItemId", menuItemId),
                                            new XAttribute("PendingTypeId", pendingTypeId)
                                            )
                                    );
            return filterXEle;
        }

        /// <summary>
        /// The two pending type ids go on separate PendingTypeData elements directly under
        /// VoucherData, as siblings of PendingVouchersData, rather than as an attribute.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId1, int pendingTypeId2, long menuItemId)
        {
            XElement filterXEle = new XElement("VoucherData",
                                        new XElement("PendingVouchersData",
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate),
                                            new XAttribute("MenuItemId", menuItemId)
                                            )
                                    );
            filterXEle.Add(new XElement("PendingTypeData", new XAttribute("PendingTypeId", pendingTypeId1)));
            filterXEle.Add(new XElement("PendingTypeData", new XAttribute("PendingTypeId", pendingTypeId2)));
            return filterXEle;
        }

        /// <summary>
        /// Only columns with Total="1" and a Binding that names a property of the data class are
        /// summed into _summaryData. The formula helper runs last, even when bodyXEle is null.
        /// </summary>
        public void SummaryData(List<PurchaseListingReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                var summaryBodyXEle = bodyXEle.Elements();
                // Elements() on the sequence yields the children of every child of bodyXEle, so
                // the columns are read two levels down.
                foreach (var sXEle in summaryBodyXEle.Elements())
                {
                    if (sXEle.Attribute("Total") != null)
                    {
                        // Total must be integer text, or Convert.ToInt32 throws.
                        int isTotal = Convert.ToInt32(sXEle.Attribute("Total").Value);
                        if (isTotal == 1)
                        {
                            if (sXEle.Attribute("Binding") != null)
                            {
                                string propName = sXEle.Attribute("Binding").Value;
                                System.Reflection.PropertyInfo prop = _summaryData.GetType().GetProperty(propName);
                                if (prop != null)
                                {
                                    // Each row's bound value goes through Convert.ToDecimal, so
                                    // the property must hold something convertible to decimal. An
                                    // empty list gives a total of 0.
                                    _summaryData.GetType().GetProperty(propName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propName).GetValue(x, null))));
                                }
                            }
                        }
                    }
                }
            }
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Strips tax from an inclusive gross amount; when Qty is 0 or less an inclusive row's Incl
        /// rate is its plain Rate.
        /// </summary>
        public void SetInclFields(PurchaseListingReportData data)
        {
            if (data.Inclusive == 1)
            {
                // The divisor adds the ST rate, the cess rates applied on ST, VAT and CST to 100.
                // Example: STRate 10, EdCessRate 2, SHEdCessRate 1 and no VAT or CST give 100 + 10
                // + 0.3 = 110.3, so a Gross of 1103 gives an InclGross of 1000.
                data.InclGross = data.Gross * 100 / (100 + data.STRate + ((data.STRate * (data.EdCessRate + data.SHEdCessRate)) / 100) + data.VATRate + data.CSTRate);
                if (data.Qty > 0)
                {
                    data.InclRate = data.InclGross / data.Qty;
                }
                else
                {
                    data.InclRate = data.Rate;
                }
                if (data.Gross > 0)
                {
                    // Disc is scaled by the same InclGross/Gross ratio; in the example above a
                    // Disc of 110.3 becomes 100. Gross of 0 or less falls back to the plain Disc,
                    // which avoids dividing by zero.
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
        /// Output has two lines per input row, in order: "RWV" priced with RatioWithVAT, then
        /// "RWOV" priced with RatioWithOutVAT. Both use NewExchangeRate from _summaryData.
        /// </summary>
        public List<PurchaseListingReportData> GetData(List<PurchaseListingReportData> list)
        {
            var fList = new List<PurchaseListingReportData>();
            foreach (var item in list)
            {
                var data = new PurchaseListingReportData();
                data = GetSaleRateInCC(item, this._summaryData.RatioWithVAT, this._summaryData.NewExchangeRate, "RWV");
                fList.Add(data);
                data = new PurchaseListingReportData();
                data = GetSaleRateInCC(item, this._summaryData.RatioWithOutVAT, this._summaryData.NewExchangeRate, "RWOV");
                fList.Add(data);
            }
            return fList;
        }

        /// <summary>
        /// Copies the identifying fields and fills the price columns A0, A5 … A100 where such a
        /// property exists. rVat is stored in RatioWithOutVat for both the RWV and the RWOV line.
        /// </summary>
        public PurchaseListingReportData GetSaleRateInCC(PurchaseListingReportData data, decimal rVat, decimal exRate, string lineInfo)
        {
            var newdata = new PurchaseListingReportData();
            newdata.VN = data.VN;
            newdata.VS = data.VS;
            newdata.VoucherNo = data.VoucherNo;
            newdata.Product = data.Product;
            newdata.ProductCategory = data.ProductCategory;
            newdata.Qty = data.Qty;
            newdata.LineInfo = lineInfo;
            newdata.Rate = data.Rate;
            newdata.RatioWithOutVat = rVat;
            newdata.ExchangeRate = exRate;
            for (int i = 0; i <= 20; i++)
            {
                var prop = "A" + (i * 5).ToString();
                var p = newdata.GetType().GetProperty(prop);
                if (p != null)
                {
                    // The cast requires each A property to be decimal; any other type throws
                    // InvalidCastException.
                    var value = (decimal)p.GetValue(newdata, null);
                    var r = Convert.ToDecimal(i * 5) / 100;
                    // Step i gives a markup r = i*5/100. The price is ceil(ceil(Rate*rVat) * (1 +
                    // r*1.15) * exRate). Example: Rate 100, rVat 1.2, exRate 1 and A10 (r = 0.10)
                    // give 120 * 1.115 = 133.8, which rounds up to 134.
                    newdata.GetType().GetProperty(prop).SetValue(newdata, Math.Ceiling((Math.Ceiling(data.Rate * rVat)) * (1 + (r + r * 15 / 100)) * exRate));
                }
            }
            return newdata;
        }
        #endregion
    }
}

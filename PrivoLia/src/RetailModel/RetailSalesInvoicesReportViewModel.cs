/*
 * Builds the XML filter sent for a retail sales invoice report and turns the XML rows that come
 * back into RetailSalesInvoicesReportData objects, then totals them into one summary row. The
 * constructor puts the shared _summaryData object into _summaryDataSource and loads the branch
 * list and party selection list through ListHelper. The filter builders read _summaryData.HBranch
 * to decide whether to send one branch or every loaded branch, so BranchList has to be filled
 * before they run. Rows can be parsed two ways: a fixed attribute mapping with three named formula
 * columns, or a reflection mapping that writes formula results to any property named by
 * ColumnName. The summary methods overwrite fields of _summaryData in place, so anything bound to
 * _summaryDataSource sees the new totals without the list being rebuilt.
 */
#region USING_DIRECTIVES
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
#endregion USING_DIRECTIVES
namespace PrivoLia.RetailModel
{
    public class RetailSalesInvoicesReportViewModel
    {
        #region PUBLIC_VARIABLES
        /// <summary>
        /// This is the same instance as the single element of _summaryDataSource. Summary methods
        /// change its fields but never replace it, so assigning a new object here would cut it off
        /// from that list.
        /// </summary>
        public RetailSalesInvoicesReportData _summaryData;
        public List<RetailSalesInvoicesReportData> _reportDataSource;
        public List<RetailSalesInvoicesReportData> _summaryDataSource;
        #endregion

        #region PRIVATE_VARIABLES
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;
        #endregion

        #region PUBLIC_LIST_MODELS
        /// <summary>
        /// Replaced by FillDataByLoginSession. The filter builders read it when no branch is
        /// selected in _summaryData.HBranch.
        /// </summary>
        public List<PartyMstData> BranchList;
        #endregion PUBLIC_LIST_MODELS

        #region REPORT_SELECTION_COMBOBOX_ITEMS
        /// <summary>
        /// Built once in the constructor. Index 0 is always the "All" entry with id 0.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
        #endregion

        #region CONTRACTOR
        public RetailSalesInvoicesReportViewModel()
        {
            _summaryData = new RetailSalesInvoicesReportData();
            _reportDataSource = new List<RetailSalesInvoicesReportData>();
            _summaryDataSource = new List<RetailSalesInvoicesReportData>();
            // The list holds this instance itself, so later summary updates to _summaryData show
            // up through _summaryDataSource.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            lh = new ListHelper();
            BranchList = new List<PartyMstData>();
            // lh must already exist at this point, because this call and GetComboCheckBoxPartyList
            // both use it. Moving these calls above its creation would throw
            // NullReferenceException.
            FillDataByLoginSession();
            ComboCheckBoxPartyList = GetComboCheckBoxPartyList();
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Puts an "All" entry with id 0 first, then one entry per party in the order GetPartyList
        /// returns them. For example, three parties give four entries, and an empty party list
        /// gives only "All".
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxPartyList()
        {
            List<ReportSelectionCommonMstData> rppList = new List<ReportSelectionCommonMstData>();
            // First item is ALL - dont change it
            rppList.Add(new ReportSelectionCommonMstData(0L, "All"));
            List<CommonMstData> commonList = GetPartyList();
            foreach (CommonMstData cmData in commonList)
            {
                ReportSelectionCommonMstData rppNew = new ReportSelectionCommonMstData(cmData.Id, cmData.Name);
                rppList.Add(rppNew);
            }
            return rppList;
        }
        private List<CommonMstData> GetPartyList()
        {
            List<CommonMstData> tsuData = new List<CommonMstData>();
            // The helper's result is copied into a fresh list. If the helper returned null,
            // AddRange would throw ArgumentNullException.
            tsuData.AddRange(lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.Party));
            return tsuData;
        }

        private void FillDataByLoginSession()
        {
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branch);
        }
        /// <summary>
        /// The Options element carries the user id, role id, menu id and both dates. After it come
        /// one InputMenu element per id from GetInputMenuList and then the BranchData elements. For
        /// example, a selected branch with id 7 gives a single BranchData with BranchId 7, while no
        /// selection and a BranchList with ids 3 and 5 gives two BranchData elements.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
                                        new XElement("Options", new XAttribute("UserId", LoginUserSession._userId),
                                                                new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                                                                new XAttribute("MenuItemId", menuItemId),
                                                                new XAttribute("FromDate", fromDate),
                                                                new XAttribute("ToDate", toDate)));
            List<int> inputMenuList = GetInputMenuList();

            foreach (int inpMenu in inputMenuList)
            {
                XElement inpMenuXele = new XElement("InputMenu", new XAttribute("MenuItemId", inpMenu));
                xele.Add(inpMenuXele);
            }

            // HBranch and its BaseData must be non-null here. An Id of 0 or less is treated as no
            // branch chosen.
            if (_summaryData.HBranch.BaseData.Id > 0)
            {
                XElement bElement = new XElement("BranchData", new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id));
                xele.Add(bElement);
            }
            else
            {
                // If BranchList is empty, no BranchData element is added at all.
                foreach (PartyMstData data in BranchList)
                {
                    XElement cElement = new XElement("BranchData", new XAttribute("BranchId", data.BaseData.Id));
                    xele.Add(cElement);
                }
            }
            return xele;
        }

        /// <summary>
        /// Always two entries in a fixed order, SalesInvoice then SalesReturn, converted from the
        /// enum to int. This makes the request cover both invoices and returns.
        /// </summary>
        private List<int> GetInputMenuList()
        {
            List<int> inputMenuList = new List<int>();
            int saleInvoice = Convert.ToInt32(MenuItemId.SalesInvoice);
            int saleReturn = Convert.ToInt32(MenuItemId.SalesReturn);
            inputMenuList.Add(saleInvoice);
            inputMenuList.Add(saleReturn);
            return inputMenuList;
        }
        /// <summary>
        /// Produces one object per direct child of dataXEle, in document order. An element with no
        /// children gives an empty list.
        /// </summary>
        public List<RetailSalesInvoicesReportData> GetRetailSalesInvoicesReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<RetailSalesInvoicesReportData> dataList = new List<RetailSalesInvoicesReportData>();
            foreach (XElement xeleChild in dataXEle.Elements())
            {
                RetailSalesInvoicesReportData rreprtData = GetRetailSalesInvoicesReportData(xeleChild, formulaXEle);
                dataList.Add(rreprtData);
            }
            return dataList;
        }
        /// <summary>
        /// Six attributes are optional and keep their default values when absent: VATAccount,
        /// CSTAccount, TaxClass, Executive, CSTRate and CST. Every other attribute read here is
        /// required, and a missing one throws NullReferenceException on .Value.
        /// </summary>
        public RetailSalesInvoicesReportData GetRetailSalesInvoicesReportData(XElement reportDataXEle, XElement formulaXEle)
        {
            RetailSalesInvoicesReportData reportData = new RetailSalesInvoicesReportData();
            reportData.Date = reportDataXEle.Attribute("Date").Value;
            reportData.VoucherNo = reportDataXEle.Attribute("VoucherNo").Value;
            reportData.Branch = reportDataXEle.Attribute("Branch").Value;
            reportData.SalesAccount = reportDataXEle.Attribute("SalesAccount").Value;
            if (reportDataXEle.Attribute("VATAccount") != null)
            {
                reportData.VATAccount = reportDataXEle.Attribute("VATAccount").Value;
            }
            if (reportDataXEle.Attribute("CSTAccount") != null)
            {
                reportData.CSTAccount = reportDataXEle.Attribute("CSTAccount").Value;
            }
            reportData.RoundoffAccount = reportDataXEle.Attribute("RoundoffAccount").Value;
            reportData.CashAccount = reportDataXEle.Attribute("CashAccount").Value;
            reportData.CardAccount = reportDataXEle.Attribute("CardAccount").Value;
            reportData.PriceList = reportDataXEle.Attribute("PriceList").Value;
            if (reportDataXEle.Attribute("TaxClass") != null)
            {
                reportData.TaxClass = reportDataXEle.Attribute("TaxClass").Value;
            }
            reportData.Customer = reportDataXEle.Attribute("Customer").Value;
            reportData.MobileNo = reportDataXEle.Attribute("MobileNo").Value;
            reportData.Email = reportDataXEle.Attribute("Email").Value;
            reportData.InstNo = reportDataXEle.Attribute("InstNo").Value;
            reportData.InstDetails = reportDataXEle.Attribute("InstDetails").Value;
            reportData.RefBillNo = reportDataXEle.Attribute("RefBillNo").Value;
            reportData.RefBillDate = reportDataXEle.Attribute("RefBillDate").Value;
            reportData.DOB = reportDataXEle.Attribute("DOB").Value;
            reportData.Remarks = reportDataXEle.Attribute("Remarks").Value;            
            reportData.Product = reportDataXEle.Attribute("Product").Value;
            reportData.ProductGroup = reportDataXEle.Attribute("ProductGroup").Value;
            reportData.BarcodeNumber = reportDataXEle.Attribute("BarcodeNumber").Value;
            reportData.Brand = reportDataXEle.Attribute("Brand").Value;
            reportData.Category = reportDataXEle.Attribute("Category").Value;
            reportData.SubCategory = reportDataXEle.Attribute("SubCategory").Value;
            reportData.Type = reportDataXEle.Attribute("Type").Value;
            reportData.SubType = reportDataXEle.Attribute("SubType").Value;
            reportData.Style = reportDataXEle.Attribute("Style").Value;
            reportData.StyleNo = reportDataXEle.Attribute("StyleNo").Value;
            reportData.Variant = reportDataXEle.Attribute("Variant").Value;
            reportData.Description = reportDataXEle.Attribute("Description").Value;
            if (reportDataXEle.Attribute("Executive") != null)
            {
                reportData.Executive = reportDataXEle.Attribute("Executive").Value;
            }
            reportData.Size = reportDataXEle.Attribute("Size").Value;
            reportData.Color = reportDataXEle.Attribute("Color").Value;
            // Convert.ToDecimal parses with the current culture and throws FormatException on text
            // that is not a number. For example, "12.50" becomes 12.50 only where the dot is the
            // decimal separator.
            reportData.Qty = Convert.ToDecimal(reportDataXEle.Attribute("Qty").Value);
            reportData.Rate = Convert.ToDecimal(reportDataXEle.Attribute("Rate").Value);
            reportData.Gross = Convert.ToDecimal(reportDataXEle.Attribute("Gross").Value);
            reportData.DiscRate = Convert.ToDecimal(reportDataXEle.Attribute("DiscRate").Value);
            reportData.Disc = Convert.ToDecimal(reportDataXEle.Attribute("Disc").Value);
            reportData.GMD = Convert.ToDecimal(reportDataXEle.Attribute("GMD").Value);
            reportData.AssVal = Convert.ToDecimal(reportDataXEle.Attribute("AssVal").Value);
            reportData.VATRate = Convert.ToDecimal(reportDataXEle.Attribute("VATRate").Value);
            reportData.VAT = Convert.ToDecimal(reportDataXEle.Attribute("VAT").Value);
            if (reportDataXEle.Attribute("CSTRate") != null)
            {
                reportData.CSTRate = Convert.ToDecimal(reportDataXEle.Attribute("CSTRate").Value);
            }
            if (reportDataXEle.Attribute("CST") != null)
            {
                reportData.CST = Convert.ToDecimal(reportDataXEle.Attribute("CST").Value);
            }
            reportData.Net = Convert.ToDecimal(reportDataXEle.Attribute("Net").Value);

            // Formulas are evaluated last, so the helper receives the object with every base field
            // already filled in.
            if (formulaXEle != null)
            {
                foreach (XElement xele in formulaXEle.Elements())
                {
                    // Every formula child must carry ColumnName. Only Formula1, Formula2 and
                    // Formula3 are handled here, and any other column name is skipped.
                    string column = xele.Attribute("ColumnName").Value;
                    if (column == "Formula1")
                    {
                        reportData.Formula1 = voucherDataHelper.AssignFormulaValues(xele, reportData, column);
                    }
                    else if (column == "Formula2")
                    {
                        reportData.Formula2 = voucherDataHelper.AssignFormulaValues(xele, reportData, column);
                    }
                    else if (column == "Formula3")
                    {
                        reportData.Formula3 = voucherDataHelper.AssignFormulaValues(xele, reportData, column);
                    }

                }
            }
            return reportData;
        }
        /// <summary>
        /// Sums a fixed set of eight columns over the rows. Rate, DiscRate, VATRate and CSTRate are
        /// not totalled. An empty list sets all eight to 0, since Sum over no decimals returns 0.
        /// Formula totals are then filled in by a fresh ListHelper.
        /// </summary>
        public void SummaryData(List<RetailSalesInvoicesReportData> list, XElement formulaXEle)
        {
            _summaryData.Qty = list.Sum(x => x.Qty);
            _summaryData.Gross = list.Sum(x => x.Gross);
            _summaryData.Disc = list.Sum(x => x.Disc);
            _summaryData.GMD = list.Sum(x => x.GMD);
            _summaryData.AssVal = list.Sum(x => x.AssVal);
            _summaryData.VAT = list.Sum(x => x.VAT);
            _summaryData.Net = list.Sum(x => x.Net);
            _summaryData.CST = list.Sum(x => x.CST);
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Walks the grandchildren of bodyXEle, which are the column definitions one level below
        /// its children. A column is totalled only when Total parses to 1 and Binding names an
        /// existing property. For example, Binding="Qty" over rows with Qty 2 and 3 sets the
        /// summary Qty to 5.
        /// </summary>
        public void SummaryData(List<RetailSalesInvoicesReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        // A Total value that is not an integer throws FormatException here.
                        int total = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string columnName = xele.Attribute("Binding").Value;
                                var propInfo = _summaryData.GetType().GetProperty(columnName);
                                if (propInfo != null)
                                {
                                    // Null property values count as 0, because
                                    // Convert.ToDecimal(null) returns 0. The target property must
                                    // be decimal-typed, or SetValue throws ArgumentException.
                                    _summaryData.GetType().GetProperty(columnName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(columnName).GetValue(x,
                                    null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Unlike the two-parameter overload, this one reuses the shared lh instead of creating
            // a new ListHelper.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// This overload sends no user or branch data. It emits one Options element for the menu
        /// and one more for each session menu item whose BaseMenuItemId equals that menu, all with
        /// the same dates.
        /// </summary>
        public XElement GetReportFilterXElement(MenuItemId menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData");

            XElement mainXEle = new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(menuItemId)),
                                                        new XAttribute("FromDate", fromDate),
                                                        new XAttribute("ToDate", toDate));
            xele.Add(mainXEle);

            // When no item matches, Where and ToList give an empty list, and only the main Options
            // element is sent.
            List<LandevelMenuItemData> childs = LoginUserSession._LandevelMenuItemDataList.Where(x => x.BaseMenuItemId.Equals(Convert.ToInt32(menuItemId))).ToList();
            if (childs != null && childs.Count > 0)
            {
                foreach (LandevelMenuItemData child in childs)
                {
                    XElement childXele = new XElement("Options", new XAttribute("MenuItemId", child.MenuItemId),
                                                        new XAttribute("FromDate", fromDate),
                                                        new XAttribute("ToDate", toDate));
                    xele.Add(childXele);
                }
            }
            return xele;
        }
        /// <summary>
        /// Same branch rule as the int overload of GetReportFilterXElement, but without the user
        /// attributes and InputMenu elements.
        /// </summary>
        public XElement GetReportFilterXElementForRetail(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId),
                                                                                new XAttribute("FromDate", fromDate),
                                                                                new XAttribute("ToDate", toDate)));
            if (_summaryData.HBranch.BaseData.Id > 0)
            {
                XElement bElement = new XElement("BranchData", new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id));
                xele.Add(bElement);
            }
            else
            {
                foreach (PartyMstData data in BranchList)
                {
                    XElement cElement = new XElement("BranchData", new XAttribute("BranchId", data.BaseData.Id));
                    xele.Add(cElement);
                }
            }

            return xele;
        }
        /// <summary>
        /// RNo is a 1-based position in document order. For example, the third child gets RNo 3.
        /// </summary>
        public List<RetailSalesInvoicesReportData> GetReportDataListForSevaServices(XElement dataXEle, XElement formulaXEle)
        {
            List<RetailSalesInvoicesReportData> dataList = new List<RetailSalesInvoicesReportData>();
            int count = 0;
            foreach (XElement xeleChild in dataXEle.Elements())
            {
                RetailSalesInvoicesReportData data = GetReportData(xeleChild);
                // Formulas are applied to each row before it is numbered and added.
                data = GetFormulaXeleData(data, formulaXEle);
                count++;
                data.RNo = count;
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// Each formula child's ColumnName must name a writable string property of the row. A name
        /// with no matching property makes GetProperty return null and throws
        /// NullReferenceException. A property of another type throws ArgumentException, since the
        /// result is a string.
        /// </summary>
        private RetailSalesInvoicesReportData GetFormulaXeleData(RetailSalesInvoicesReportData data, XElement formulaXEle)
        {
            if (formulaXEle != null)
            {
                foreach (XElement xele in formulaXEle.Elements())
                {
                    string column = xele.Attribute("ColumnName").Value;
                    string formulaResult = voucherDataHelper.AssignFormulaValues(xele, data, column);
                    data.GetType().GetProperty(column).SetValue(data, formulaResult);
                }
            }
            return data;
        }

        /// <summary>
        /// Fills every public property whose name exactly matches an attribute; XML attribute names
        /// are case-sensitive. Only Decimal, Int32 and String properties are set, so other types
        /// such as HBranch keep their defaults. Unlike GetRetailSalesInvoicesReportData, a missing
        /// attribute is skipped rather than throwing.
        /// </summary>
        public RetailSalesInvoicesReportData GetReportData(XElement xele)
        {
            RetailSalesInvoicesReportData reportData = new RetailSalesInvoicesReportData();
            System.Reflection.PropertyInfo[] properties = reportData.GetType().GetProperties();
            System.Collections.Generic.List<XElement> list = new System.Collections.Generic.List<XElement>();

            foreach (System.Reflection.PropertyInfo propInfo in properties)
            {
                list.Add(xele);
                if (xele.Attribute(propInfo.Name) != null)
                {
                    string proType = propInfo.PropertyType.Name.ToString();
                    // The check compares the type's short name. A decimal? property has the name
                    // "Nullable`1" and so is left unset.
                    if (proType.Equals("Decimal"))
                    {
                        reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(propInfo.Name).Value));
                    }
                    else if (proType.Equals("Int32"))
                    {
                        reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(propInfo.Name).Value));
                    }
                    else if (proType.Equals("String"))
                    {
                        reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, xele.Attribute(propInfo.Name).Value);
                    }
                }
            }
            return reportData;
        }
        /// <summary>
        /// Totals every decimal property through reflection, including the rate columns. For
        /// example, rows with VATRate 5 and 12 leave 17 in the summary's VATRate.
        /// </summary>
        public void UpdateSummaryData(List<RetailSalesInvoicesReportData> list, XElement formulaXEle)
        {
            System.Reflection.PropertyInfo[] properties = _summaryData.GetType().GetProperties();

            foreach (System.Reflection.PropertyInfo info in properties)
            {
                string proType = info.PropertyType.Name.ToString();
                if (proType.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData,
                        list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x,
                        null))));
                }
            }
            // Formula totals are filled in after the decimal sums, using a fresh ListHelper rather
            // than lh.
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        # endregion
    }
}

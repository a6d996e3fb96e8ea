/*
 * Supports a purchase and stock report screen: it builds XML filter requests from the user's
 * selections, turns returned XML rows into DynamicRetailPurchaseVouchersReportData objects by
 * matching attribute names to property names, and totals those rows into one summary row. A single
 * object, _summaryData, holds both the chosen filter values (the H-prefixed members) and the
 * footer totals, and _summaryDataSource is a list that wraps it. The constructor loads a
 * digit-to-text map from PurchaseRateSpecification.xml, fills master lists through ListHelper and
 * builds branch choice lists, so all of these exist before any filter element is built. A typical
 * flow builds a filter element, maps a returned data element through one of the GetReportDataList
 * variants, then calls SummaryData on the resulting list.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace PrivoLia
{
    public class DynamicRetailPurchaseVouchersReportViewModel
    {
        /// <summary>
        /// Holds the user's filter selections, read by the filter builders and ReportValidation,
        /// and the totals written by SummaryData and UpdateFooterData.
        /// </summary>
        public DynamicRetailPurchaseVouchersReportData _summaryData;
        public List<DynamicRetailPurchaseVouchersReportData> _reportDataSource;
        /// <summary>
        /// Starts as a one-element list holding _summaryData, so a footer bound to it shows the
        /// same object the summary methods write to.
        /// </summary>
        public List<DynamicRetailPurchaseVouchersReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;
        /// <summary>
        /// Maps single characters of a rounded rate to replacement text, loaded once from
        /// PurchaseRateSpecification.xml; it stays empty when the file is missing or holds a
        /// repeated key or value.
        /// </summary>
        public Dictionary<string, string> bCodeSpecificationList;
        public List<CommonMstData> ProductsList;
        public List<CommonMstData> BrandList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> CategoryList;
        public List<CommonMstData> SubCategoryList;
        public List<CommonMstData> TypeList;
        public List<CommonMstData> SubTypeList;
        public List<CommonMstData> StyleList;
        public List<CommonMstData> VariantList;
        public List<CommonMstData> ProductGroupList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> BranchLists;
        /// <summary>
        /// Created here, but the constructor replaces it with the loaded currency list in
        /// FillListsByLoginSession.
        /// </summary>
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchListForCommonMst;
        public List<ReportSelectionCommonMstData> ComboCheckBoxTransitBranchListForCommonMst;

        /// <summary>
        /// Order matters: the rate map is loaded first, the master lists are filled next, and the
        /// branch choice lists are built last because they read BranchList and BranchLists.
        /// </summary>
        public DynamicRetailPurchaseVouchersReportViewModel()
        {
            _summaryData = new DynamicRetailPurchaseVouchersReportData();
            _reportDataSource = new List<DynamicRetailPurchaseVouchersReportData>();
            _summaryDataSource = new List<DynamicRetailPurchaseVouchersReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            lh = new ListHelper();
            bCodeSpecificationList = new Dictionary<string, string>();
            // Runs before any report rows are mapped, so GetPurchaseRateTextByRate can use the map
            // from the first call.
            GetBarcodeSpecificationData();
            ProductsList = new List<CommonMstData>();
            BrandList = new List<CommonMstData>();
            ColorList = new List<CommonMstData>();
            SizeList = new List<CommonMstData>();
            CategoryList = new List<CommonMstData>();
            SubCategoryList = new List<CommonMstData>();
            TypeList = new List<CommonMstData>();
            SubTypeList = new List<CommonMstData>();
            StyleList = new List<CommonMstData>();
            VariantList = new List<CommonMstData>();
            ProductGroupList = new List<CommonMstData>();
            BranchList = new List<PartyMstData>();
            BranchLists = new List<CommonMstData>();
            // Replaces most of the empty lists created above with loaded data; ProductsList,
            // BranchList and ProductGroupList are reset to new empty lists instead.
            FillListsByLoginSession();
            // BranchList is empty at this point and BranchLists is never filled here, so both
            // combo lists hold only the "All" entry until a caller rebuilds them.
            ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            ComboCheckBoxBranchListForCommonMst = GetComboCheckBoxBranchListForCommonMst();
            ComboCheckBoxTransitBranchListForCommonMst = new List<ReportSelectionCommonMstData>();
        }

        /// <summary>
        /// Builds a choice list that always starts with an "All" entry whose id is 0, followed by
        /// one entry per branch using the branch's base id and name.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> lists = new List<ReportSelectionCommonMstData>();
            lists.Add(new ReportSelectionCommonMstData(0, "All"));

            foreach (PartyMstData data in BranchList)
            {
                ReportSelectionCommonMstData results = new ReportSelectionCommonMstData(data.BaseData.Id, data.BaseData.Name);
                lists.Add(results);
            }
            return lists;
        }
        /// <summary>
        /// Same shape as GetComboCheckBoxBranchList, but reads the CommonMstData list BranchLists,
        /// so ids and names come straight from each entry.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchListForCommonMst()
        {
            List<ReportSelectionCommonMstData> lists = new List<ReportSelectionCommonMstData>();
            lists.Add(new ReportSelectionCommonMstData(0, "All"));

            foreach (CommonMstData data in BranchLists)
            {
                ReportSelectionCommonMstData results = new ReportSelectionCommonMstData(data.Id, data.Name);
                lists.Add(results);
            }
            return lists;
        }

        /// <summary>
        /// Reloads the master lists from ListHelper by master type; calling it again discards any
        /// lists a caller has assigned to these fields.
        /// </summary>
        private void FillListsByLoginSession()
        {
            ProductsList = new List<CommonMstData>();
            BrandList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Variant);
            SizeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Size);
            ColorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Color);
            CurrencyList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Currency);
            BranchList = new List<PartyMstData>();
            ProductGroupList = new List<CommonMstData>();
        }

        /// <summary>
        /// Builds a ReportData element whose Options child carries the menu id, the date range and
        /// the selected product, brand, group and category ids, then adds one BranchData child per
        /// entry in BranchList.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The ids come from _summaryData's header selections; an id of 0 goes through
            // unchanged.
            XElement element = new XElement("ReportData",
                              new XElement("Options",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate),
                              new XAttribute("ProductId", _summaryData.HProduct.Id),
                              new XAttribute("BrandId", _summaryData.HBrand.Id),
                              new XAttribute("ProductGroupId", _summaryData.HProductGroup.Id),
                              new XAttribute("CategoryId", _summaryData.HCategory.Id))
                              );

            foreach (PartyMstData data in BranchList)
            {
                XElement child = new XElement("BranchData",
                  new XAttribute("BranchId", data.BaseData.Id));
                element.Add(child);
            }
            return element;
        }

        /// <summary>
        /// For each filter dimension a positive selected id adds exactly one child, while an id of
        /// 0 or less adds one child per entry in the matching list. For example, HBrand.Id 0 with
        /// three brands in BrandList adds three BrandData children, and HBrand.Id 7 adds one
        /// BrandData with BrandId 7.
        /// </summary>
        public XElement GetReportFilterXElementForPurchaseSummaryReport(int menuItemId, string fromDate, string toDate)
        {
            XElement element = new XElement("ReportData",
                              new XElement("Options",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate))
                              );

            // When no branch is selected and BranchList is empty, no BranchData child is written
            // at all.
            if (_summaryData.HBranch.BaseData.Id > 0)
            {
                XElement child = new XElement("BranchData",
                 new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id));
                element.Add(child);
            }
            else
            {
                foreach (PartyMstData data in BranchList)
                {
                    XElement child = new XElement("BranchData",
                      new XAttribute("BranchId", data.BaseData.Id));
                    element.Add(child);
                }
            }
           
            if (_summaryData.HBrand.Id > 0)
            {
                XElement child = new XElement("BrandData",
                 new XAttribute("BrandId", _summaryData.HBrand.Id));
                element.Add(child);
            }
            else
            {
                foreach (CommonMstData data in BrandList)
                {
                    XElement child = new XElement("BrandData",
                      new XAttribute("BrandId", data.Id));
                    element.Add(child);
                }
            }
            if (_summaryData.HProductGroup.Id > 0)
            {
                XElement child = new XElement("GroupData",
                 new XAttribute("GroupId", _summaryData.HProductGroup.Id));
                element.Add(child);
            }
            else
            {
                // ProductGroupList is reset to empty by FillListsByLoginSession, so unless a
                // caller fills it, an unselected group adds no GroupData child.
                foreach (CommonMstData data in ProductGroupList)
                {
                    XElement child = new XElement("GroupData",
                      new XAttribute("GroupId", data.Id));
                    element.Add(child);
                }
            }
            if (_summaryData.HCategory.Id > 0)
            {
                XElement child = new XElement("CategoryData",
                 new XAttribute("CategoryId", _summaryData.HCategory.Id));
                element.Add(child);
            }
            else
            {
                foreach (CommonMstData data in CategoryList)
                {
                    XElement child = new XElement("CategoryData",
                      new XAttribute("CategoryId", data.Id));
                    element.Add(child);
                }
            }
            return element;
        }

        /// <summary>
        /// Maps each child of dataXEle to a row, then enriches it: a positive Rate also sets BDate
        /// from Date and the encoded rate text, the optional previous percentage is computed, and
        /// codes and descriptions are looked up by name. Rows with Rate 0 or less keep an empty
        /// BDate and rate text.
        /// </summary>
        public List<DynamicRetailPurchaseVouchersReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicRetailPurchaseVouchersReportData> Lists = new List<DynamicRetailPurchaseVouchersReportData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicRetailPurchaseVouchersReportData data = GetReportData(xele);
                if (data.Rate > 0)
                {
                    if (!string.IsNullOrEmpty(data.Date))
                    {
                        // Convert.ToDateTime parses with the current culture and throws when Date
                        // is not a recognisable date.
                        data.BDate = Convert.ToDateTime(data.Date);
                    }
                    data.PurchaseRateText = GetPurchaseRateTextByRate(data.Rate);
                }
                // GetPreviousPercentage runs before the attribute lookups and reads only the row's
                // mapped numeric fields.
                if (LoginUserOptions.EnableTransactionLevelProductAttributes) data.PrevPercentage = GetPreviousPercentage(data);
                data = GetProductAttributesCodeandDescData(xele, data);

                // Copies the mapped quantity into TransQty after all other steps, so TransQty
                // starts out equal to Qty for every row.
                data.TransQty = data.Qty;
                Lists.Add(data);
            }

            return Lists;
        }

        /// <summary>
        /// Divides SaleRate by the net purchase rate, which is PRate times RatioWithVAT rounded up
        /// to a whole number and then multiplied by ExchangeRate. For example, PRate 100.4 and
        /// RatioWithVAT 1.05 give 105.42, rounded up to 106; with ExchangeRate 2 that is 212, and
        /// SaleRate 424 gives 2. The result is a plain ratio, not multiplied by 100, and it stays 0
        /// when the divisor is 0.
        /// </summary>
        private decimal GetPreviousPercentage(DynamicRetailPurchaseVouchersReportData data)
        {
            decimal res = 0;
            decimal netPurchaseRate = Math.Ceiling( data.PRate * data.RatioWithVAT) * data.ExchangeRate;
            if (netPurchaseRate != 0) res = data.SaleRate / netPurchaseRate;
            return res;
        }
        /// <summary>
        /// Maps each child element straight to a row, with no date parsing, rate text or attribute
        /// lookups.
        /// </summary>
        public List<DynamicRetailPurchaseVouchersReportData> GetReportDataListForStockDetails(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicRetailPurchaseVouchersReportData> Lists = new List<DynamicRetailPurchaseVouchersReportData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicRetailPurchaseVouchersReportData data = GetReportData(xele);
                Lists.Add(data);
            }

            return Lists;
        }
        /// <summary>
        /// Collapses the rows into one per ProductGroup through AddingSummaryTabValues before
        /// mapping them. dataXEle must have at least one child, because that helper returns null
        /// otherwise and Elements() is then called on the result.
        /// </summary>
        public List<DynamicRetailPurchaseVouchersReportData> GetReportDataListGroupWise(XElement dataXEle, XElement formulaXEle)
        {
            XElement element = AddingSummaryTabValues(dataXEle);
            List<DynamicRetailPurchaseVouchersReportData> Lists = new List<DynamicRetailPurchaseVouchersReportData>();
            foreach (XElement xele in element.Elements())
            {
                DynamicRetailPurchaseVouchersReportData data = GetReportData(xele);
                Lists.Add(data);
            }
            return Lists;
        }
        /// <summary>
        /// Groups the children by their ProductGroup attribute and sums nine numeric attributes
        /// within each group, producing a Summary element with one SummaryData child per distinct
        /// group. For example, two rows in group "A" with InputQty 2 and 3 become one SummaryData
        /// with ProductGroup "A" and InputQty 5. Returns null for null or childless input.
        /// </summary>
        public XElement AddingSummaryTabValues(XElement xele)
        {
            XElement xEle = null;
            if (xele != null && xele.HasElements)
            {
                // Every child must carry ProductGroup and all nine numeric attributes as text that
                // Convert.ToDecimal can parse, or the .Value access or the conversion throws.
                xEle = new XElement(new XElement("Summary",
               xele.Elements().GroupBy(t => new { productGroup = t.Attribute("ProductGroup").Value }).
               Select(grp => new XElement("SummaryData",
               new XAttribute("ProductGroup", grp.Key.productGroup),
               new XAttribute("InputQty", grp.Sum(c => Convert.ToDecimal(c.Attribute("InputQty").Value))),
               new XAttribute("InputPurValue", grp.Sum(c => Convert.ToDecimal(c.Attribute("InputPurValue").Value))),
               new XAttribute("InputSalValue", grp.Sum(c => Convert.ToDecimal(c.Attribute("InputSalValue").Value))),
               new XAttribute("OutputQty", grp.Sum(c => Convert.ToDecimal(c.Attribute("OutputQty").Value))),
               new XAttribute("OutputPurValue", grp.Sum(c => Convert.ToDecimal(c.Attribute("OutputPurValue").Value))),
               new XAttribute("OutputSalValue", grp.Sum(c => Convert.ToDecimal(c.Attribute("OutputSalValue").Value))),
               new XAttribute("ClosingQty", grp.Sum(c => Convert.ToDecimal(c.Attribute("ClosingQty").Value))),
               new XAttribute("ClosingPurValue", grp.Sum(c => Convert.ToDecimal(c.Attribute("ClosingPurValue").Value))),
               new XAttribute("ClosingSalValue", grp.Sum(c => Convert.ToDecimal(c.Attribute("ClosingSalValue").Value)))
               )
               ))
               );
            }

            return xEle;
        }
        /// <summary>
        /// Fills code and description fields by looking up master records by the names found in the
        /// row's attributes. A lookup counts only when it returns a record with a positive id; a
        /// missing attribute or an unmatched name leaves the fields as they were, and the same data
        /// object is returned.
        /// </summary>
        public DynamicRetailPurchaseVouchersReportData GetProductAttributesCodeandDescData(XElement xele, DynamicRetailPurchaseVouchersReportData data)
        {
            if(xele.Attribute("Product")!=null)
            {
                ItemMstData item = lh.GetItemMstDataByItemName(xele.Attribute("Product").Value);
                if(item!=null && item.BaseData.Id>0)
                {
                    data.ProductCode = item.BaseData.Code;
                    data.ProductDescription = item.BaseData.Description;
                }
            }
            if (xele.Attribute("Size") != null)
            {
                CommonMstData mstData = lh.GetCommonMstDataByMstName(xele.Attribute("Size").Value);
                if (mstData != null && mstData.Id > 0)
                {
                    data.SizeCode = mstData.Code;
                    data.SizeDescription = mstData.Description;
                }
            }
            if (xele.Attribute("Color") != null)
            {
                CommonMstData mstData = lh.GetCommonMstDataByMstName(xele.Attribute("Color").Value);
                if (mstData != null && mstData.Id > 0)
                {
                    data.ColorCode = mstData.Code;
                    data.ColorDescription = mstData.Description;
                }
            }
            if (xele.Attribute("Party") != null)
            {
                // Party rows get only a code; no description is copied.
                PartyMstData partyData = lh.GetPartyMstDataByPartyName(xele.Attribute("Party").Value);
                if (partyData != null && partyData.BaseData.Id > 0)
                {
                    data.PartyCode = partyData.BaseData.Code;
                }
            }
            if (xele.Attribute("Branch") != null)
            {
                // Branch names are resolved through the party lookup, not the common master
                // lookup.
                PartyMstData partyData = lh.GetPartyMstDataByPartyName(xele.Attribute("Branch").Value);
                if (partyData != null && partyData.BaseData.Id > 0)
                {
                    data.BranchCode = partyData.BaseData.Code;
                    data.BranchDescription = partyData.BaseData.Description;
                }
            }
            if (xele.Attribute("Brand") != null)
            {
                CommonMstData commMstData = lh.GetCommonMstDataByMstName(xele.Attribute("Brand").Value);
                if (commMstData != null && commMstData.Id > 0)
                {
                    data.BrandCode = commMstData.Code;
                    data.BranchDescription = commMstData.Description;
                }
            }
            if (xele.Attribute("Category") != null)
            {
                CommonMstData commMstData = lh.GetCommonMstDataByMstName(xele.Attribute("Category").Value);
                if (commMstData != null && commMstData.Id > 0)
                {
                    data.CategoryCode = commMstData.Code;
                    data.CategoryDescription = commMstData.Description;
                }
            }
            if (xele.Attribute("SubCategory") != null)
            {
                CommonMstData commMstData = lh.GetCommonMstDataByMstName(xele.Attribute("SubCategory").Value);
                if (commMstData != null && commMstData.Id > 0)
                {
                    data.SubCategoryCode = commMstData.Code;
                    data.SubCategoryDescription = commMstData.Description;
                }
            }
            if (xele.Attribute("Type") != null)
            {
                CommonMstData commMstData = lh.GetCommonMstDataByMstName(xele.Attribute("Type").Value);
                if (commMstData != null && commMstData.Id > 0)
                {
                    data.TypeCode = commMstData.Code;
                    data.TypeDescription = commMstData.Description;
                }
            }
            if (xele.Attribute("SubType") != null)
            {
                CommonMstData commMstData = lh.GetCommonMstDataByMstName(xele.Attribute("SubType").Value);
                if (commMstData != null && commMstData.Id > 0)
                {
                    data.SubTypeCode = commMstData.Code;
                    data.SubTypeDescription = commMstData.Description;
                }
            }
            if (xele.Attribute("Style") != null)
            {
                CommonMstData commMstData = lh.GetCommonMstDataByMstName(xele.Attribute("Style").Value);
                if (commMstData != null && commMstData.Id > 0)
                {
                    data.StyleCode = commMstData.Code;
                    data.StyleDescription = commMstData.Description;
                }
            }
            if (xele.Attribute("Variant") != null)
            {
                CommonMstData commMstData = lh.GetCommonMstDataByMstName(xele.Attribute("Variant").Value);
                if (commMstData != null && commMstData.Id > 0)
                {
                    data.VariantCode = commMstData.Code;
                    data.VariantDescription = commMstData.Description;
                }
            }
            return data;
        }

        /// <summary>
        /// Creates an empty row and, for each public property whose name matches an attribute on
        /// xele exactly, converts the attribute text to the property's type. Only Decimal, Int32
        /// and String properties are set, so date, nullable and object-typed properties keep their
        /// defaults. For example, an element with Qty="5" and Product="Shirt" sets Qty to 5 and
        /// Product to "Shirt"; a non-numeric Qty makes Convert.ToDecimal throw.
        /// </summary>
        public DynamicRetailPurchaseVouchersReportData GetReportData(XElement xele)
        {
            DynamicRetailPurchaseVouchersReportData data = new DynamicRetailPurchaseVouchersReportData();
            PropertyInfo[] info = data.GetType().GetProperties();
            List<XElement> xele2 = new List<XElement>();
            foreach (PropertyInfo ele in info)
            {
                xele2.Add(xele);
                if (xele.Attribute(ele.Name) != null)
                {
                    string dataType = ele.PropertyType.Name.ToString();
                    if (dataType.Equals("Decimal"))
                    {
                        data.GetType().GetProperty(ele.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(ele.Name).Value), null);
                    }
                    else if (dataType.Equals("Int32"))
                    {
                        data.GetType().GetProperty(ele.Name).SetValue(data, Convert.ToInt32(xele.Attribute(ele.Name).Value), null);
                    }
                    else if (dataType.Equals("String"))
                    {
                        data.GetType().GetProperty(ele.Name).SetValue(data, xele.Attribute(ele.Name).Value, null);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Overwrites every Decimal property of _summaryData with the sum of that property across
        /// list; an empty list sets them all to 0. The formula step then runs on the same
        /// _summaryData, after the sums are in place.
        /// </summary>
        public void SummaryData(List<DynamicRetailPurchaseVouchersReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] dataInfo = _summaryData.GetType().GetProperties();
            PropertyInfo[] infos = dataInfo;
            for (int i = 0; i < infos.Length; i++)
            {
                PropertyInfo ele = infos[i];
                string dataType = ele.PropertyType.Name.ToString();
                if (dataType.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(ele.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(ele.Name).GetValue(x, null))), null);
                }
            }
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Sums only the columns the layout marks for totalling: it walks the grandchildren of
        /// bodyXEle, and for each one with Total equal to 1 and a Binding that names an existing
        /// property, it writes the sum of that property over list into _summaryData. For example, a
        /// grandchild with Binding="Net" and Total="1" sets _summaryData.Net to the total of Net.
        /// With bodyXEle null, only the formula step runs.
        /// </summary>
        public void SummaryData(List<DynamicRetailPurchaseVouchersReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {                        
                        // Total must be integer text, or Convert.ToInt32 throws.
                        int total = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string Binding = xele.Attribute("Binding").Value;
                                PropertyInfo info = _summaryData.GetType().GetProperty(Binding);
                                if (info != null)
                                {
                                    // The bound property is converted with Convert.ToDecimal, so a
                                    // bound property whose value cannot be converted to a number
                                    // throws here.
                                    _summaryData.GetType().GetProperty(Binding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(Binding).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Sums four fields over _summaryDataSource into _summaryData; while that list holds only
        /// _summaryData, each field ends up equal to its own current value.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Qty = _summaryDataSource.Sum(x => x.Qty);
            _summaryData.Gross = _summaryDataSource.Sum(x => x.Gross);
            _summaryData.Net = _summaryDataSource.Sum(x => x.Net);
            _summaryData.VAT = _summaryDataSource.Sum(x => x.VAT);
        }

        /// <summary>
        /// Reads Key and Value pairs from PurchaseRateSpecification.xml in the application base
        /// directory. If any entry repeats an earlier key or value, the whole map is reset to empty
        /// and loading stops. For example, entries 1→A, 2→B, 3→A end with an empty map. Each child
        /// needs both attributes, or the .Value access throws.
        /// </summary>
        private void GetBarcodeSpecificationData()
        {
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "PurchaseRateSpecification.xml";
            if (File.Exists(filePath))
            {
                XElement xEle = XElement.Load(filePath);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement barcodeXele in xEle.Elements())
                    {
                        var keyList = bCodeSpecificationList.Where(x => x.Key.Equals(barcodeXele.Attribute("Key").Value)).ToList();
                        var valueList = bCodeSpecificationList.Where(x => x.Value.Equals(barcodeXele.Attribute("Value").Value)).ToList();
                        if ((keyList != null && keyList.Count > 0) || (valueList != null && valueList.Count > 0))
                        {
                            bCodeSpecificationList = new Dictionary<string, string>();
                            break;
                        }
                        else
                        {
                            bCodeSpecificationList.Add(barcodeXele.Attribute("Key").Value, barcodeXele.Attribute("Value").Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rounds the rate to a whole number, then replaces each character of that number with its
        /// mapped text, skipping characters that have no entry. With the map 1→A and 2→B, a rate of
        /// 12.4 gives "12" and then "AB". Returns an empty string for rates of 0 or less or when
        /// the map is empty.
        /// </summary>
        public string GetPurchaseRateTextByRate(decimal rate)
        {
            string purchaseRateText = string.Empty;
            if (rate > 0)
            {
                if (bCodeSpecificationList != null && bCodeSpecificationList.Count > 0)
                {
                    // Convert.ToInt32 rounds half to even, so 12.5 becomes 12 and 13.5 becomes 14,
                    // and it throws OverflowException for rates beyond the Int32 range.
                    int roundRate = Convert.ToInt32(rate);
                    string roundedRate = roundRate.ToString();
                    foreach (char cSymbol in roundedRate)
                    {
                        List<string> ruplesValueList = bCodeSpecificationList.Where(x => x.Key.Equals(Convert.ToString(cSymbol))).Select(x => x.Value).ToList();
                        if (ruplesValueList != null && ruplesValueList.Count > 0)
                        {
                            purchaseRateText += ruplesValueList[0];
                        }
                    }
                }
            }
            return purchaseRateText;
        }

        /// <summary>
        /// Returns a fixed list of four stock menu ids, converted from the enum to int so callers
        /// can compare them with integer menu ids.
        /// </summary>
        public List<int> GetInputMenuList()
        {
            List<int> menuList = new List<int>();
            menuList.Add(Convert.ToInt32(LandevelEnums.MenuItemId.StockSummary));
            menuList.Add(Convert.ToInt32(LandevelEnums.MenuItemId.StockDetails));
            menuList.Add(Convert.ToInt32(LandevelEnums.MenuItemId.StockSummaryProductwise));
            menuList.Add(Convert.ToInt32(LandevelEnums.MenuItemId.StockDetailsProductwise));

            return menuList;
        }
        /// <summary>
        /// Returns a fixed list of three branch-wise stock menu ids, converted the same way as
        /// GetInputMenuList.
        /// </summary>
        public List<int> GetOutputMenuList()
        {
            List<int> menuList = new List<int>();
            menuList.Add(Convert.ToInt32(LandevelEnums.MenuItemId.StockDetailsBranchwise));
            menuList.Add(Convert.ToInt32(LandevelEnums.MenuItemId.ItemwiseStockDetailsBranchwise));
            menuList.Add(Convert.ToInt32(LandevelEnums.MenuItemId.ConsignmentwiseStockDetailsBranchwise));

            return menuList;
        }
        /// <summary>
        /// Maps each child element straight to a row, like GetReportDataListForStockDetails, with
        /// no enrichment.
        /// </summary>
        public List<DynamicRetailPurchaseVouchersReportData> GetReportDataListForAgeingReports(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicRetailPurchaseVouchersReportData> Lists = new List<DynamicRetailPurchaseVouchersReportData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicRetailPurchaseVouchersReportData data = GetReportData(xele);
                Lists.Add(data);
            }

            return Lists;
        }
        /// <summary>
        /// Reports whether at least one filter is chosen. When all three product attribute options
        /// are off, only product, product group, brand and size count. Otherwise the wider set also
        /// counts consignment number, category through variant, colour, PartNo2, barcode and
        /// currency. A positive id or a non-empty string marks a filter as chosen.
        /// </summary>
        public bool ReportValidation()
        {
            if (!LoginUserOptions.EnableTransactionLevelProductAttributes && !LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
            {
                if (_summaryData.HProduct.Id > 0 || _summaryData.HProductGroup.Id > 0 || _summaryData.HBrand.Id > 0 || _summaryData.HSize.Id > 0)
                    return true;
                else
                    return false;
            }
            else
            {
                if (_summaryData.HProduct.Id > 0 || _summaryData.HProductGroup.Id > 0 ||!(string.IsNullOrEmpty(_summaryData.ConsignmentNo)) || _summaryData.HBrand.Id > 0 || _summaryData.HCategory.Id > 0 ||
                _summaryData.HSubCategory.Id > 0 || _summaryData.HType.Id > 0 || _summaryData.HSubType.Id > 0 || _summaryData.HStyle.Id > 0 || _summaryData.HVariant.Id > 0 || !(string.IsNullOrEmpty(_summaryData.PartNo2)) || _summaryData.HColor.Id > 0 || _summaryData.HSize.Id > 0
                || !(string.IsNullOrEmpty(_summaryData.Barcode)) || _summaryData.Currency.Id>0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Resolves each row's attribute values in place: each T-prefixed field, Size, Color and
        /// Rack goes in as the key for GetCommonMstData, the full record is kept in the matching
        /// TR-prefixed field, and the string field is then replaced with that record's Name.
        /// Because the rows are changed directly, the items in filterList change too, and
        /// MenuItemId is stamped on every row.
        /// </summary>
        public List<DynamicRetailPurchaseVouchersReportData> GetReportDataListForStocksearch(List<DynamicRetailPurchaseVouchersReportData> filterList, XElement FormulaEle,int menuItemId)
        {
            List<DynamicRetailPurchaseVouchersReportData> filterData = new List<DynamicRetailPurchaseVouchersReportData>();
            foreach (DynamicRetailPurchaseVouchersReportData data in filterList)
            {
                data.TRBrand = lh.GetCommonMstData(data.TBrand);
                data.TRCategory = lh.GetCommonMstData(data.TCategory);
                data.TRSubCategory = lh.GetCommonMstData(data.TSubCategory);
                data.TRType = lh.GetCommonMstData(data.TType);
                data.TRSubType = lh.GetCommonMstData(data.TSubType);
                data.TRStyle = lh.GetCommonMstData(data.TStyle);
                data.TRVariant = lh.GetCommonMstData(data.TVariant);
                data.TRSize = lh.GetCommonMstData(data.Size);
                data.TRColor = lh.GetCommonMstData(data.Color);
                // The Name of each looked-up record is read directly, so every lookup above must
                // return a record.
                data.TBrand = data.TRBrand.Name;
                data.TCategory = data.TRCategory.Name;
                data.TSubCategory = data.TRSubCategory.Name;
                data.TType = data.TRType.Name;
                data.TSubType = data.TRSubType.Name;
                data.TStyle = data.TRStyle.Name;
                data.TVariant = data.TRVariant.Name;
                data.Size = data.TRSize.Name;
                data.Color = data.TRColor.Name;
                data.TRRack = lh.GetCommonMstData(data.Rack);
                data.Rack = data.TRRack.Name;
                data.MenuItemId = menuItemId;
                filterData.Add(data);               
            }
           
            return filterData;
        }
        /// <summary>
        /// Builds a VoucherData request for pending vouchers that carries the date range, the
        /// pending type and the current session's user id.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement element = new XElement("VoucherData",
                              new XElement("PendingVouchersData",
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate),
                              new XAttribute("PendingTypeId", pendingTypeId),
                              new XAttribute("UserId", LoginUserSession._userId))
                              );
            return element;
        }
    }
}

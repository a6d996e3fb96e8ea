/*
 * Turns XML into the item, rate, tax, reorder, vehicle and master-data objects that the rest of
 * ListHelper uses. Most methods follow one pattern: build a small request XElement, pass it to dch
 * together with an SPName and a TransType (both as strings), parse the returned string when it is
 * not empty, and map each child element's attributes onto a new object. Id attributes are turned
 * into full objects through the GetCommonMstData and GetPartyMstData overloads. The methods that
 * take an XElement argument only map what they are given, and the two enum-based lists make no
 * database call at all.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using System.Data;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        /// <summary>
        /// Builds one ItemPreferencesData from the child elements of xele. Every child writes to
        /// the same object, so when several children are present, each field ends up with the value
        /// from the last child that sets it. Account and transporter ids go through
        /// GetPartyMstData, and unit and other ids go through GetCommonMstData. The quantities,
        /// rates, MRP and LeadDays are read on every pass.
        /// </summary>
        public ItemPreferencesData GetItemPreferencesData(XElement xele)
        {
            ItemPreferencesData data = new ItemPreferencesData();
            foreach (XElement xElement in xele.Elements())
            {
                if (xElement.Attribute("SalesAccountId").Value != null)
                {
                    data.SalesAccount = GetPartyMstData(xElement.Attribute("SalesAccountId").Value);
                }
                if (xElement.Attribute("PurchaseAccountId").Value != null)
                {
                    data.PurchaseAccount = GetPartyMstData(xElement.Attribute("PurchaseAccountId").Value);
                }
                if (xElement.Attribute("TransporterId").Value != null)
                {
                    data.Vendor = GetPartyMstData(xElement.Attribute("TransporterId").Value);
                }
                if (xElement.Attribute("SalesUnitId").Value != null)
                {
                    data.SalesUnit = GetCommonMstData(xElement.Attribute("SalesUnitId").Value);
                }
                if (xElement.Attribute("PurchaseUnitId").Value != null)
                {
                    data.PurchaseUnit = GetCommonMstData(xElement.Attribute("PurchaseUnitId").Value);
                }
                if (xElement.Attribute("ExecutiveId").Value != null)
                {
                    data.VoucherType = GetCommonMstData(xElement.Attribute("ExecutiveId").Value);
                }
                // Convert.ToDecimal and Convert.ToInt32 parse these strings with the current
                // culture, so the decimal separator in the XML must match it. For example, "12.50"
                // reads as 12.50 only where the period is the decimal mark.
                data.SalesQty = Convert.ToDecimal(xElement.Attribute("SalesQty").Value);
                data.PurchaseQty = Convert.ToDecimal(xElement.Attribute("PurchaseQty").Value);
                data.SalesRate = Convert.ToDecimal(xElement.Attribute("SalesRate").Value);
                data.PurchaseRate = Convert.ToDecimal(xElement.Attribute("PurchaseRate").Value);
                data.MRP = Convert.ToDecimal(xElement.Attribute("MRP").Value);
                data.LeadDays = Convert.ToInt32(xElement.Attribute("LeadDays").Value);
                // These two lookups test whether the attribute exists, not its Value. SizeSets is
                // read from the same ExecutiveId attribute that set VoucherType above.
                if (xElement.Attribute("ExecutiveId") != null)
                    data.SizeSets = GetCommonMstData(xElement.Attribute("ExecutiveId").Value);
                if (xElement.Attribute("AgentId") != null)
                    data.Location = GetCommonMstData(xElement.Attribute("AgentId").Value);
            }
            return data;
        }
        /// <summary>
        /// Maps every child element of xele onto one ItemAttributesData, so a later child
        /// overwrites the MstId and attributes set by an earlier one. Each of the seven
        /// classification ids (brand, category, sub-category, type, sub-type, style, variant) is
        /// passed as a string to GetCommonMstData.
        /// </summary>
        public ItemAttributesData GetItemAttributesData(XElement xele)
        {
            ItemAttributesData data = new ItemAttributesData();
            foreach (XElement xElement in xele.Elements())
            {
                // MstId is parsed as a 64-bit integer on every child, so the returned object
                // carries the MstId of the last child element.
                data.MstId = Convert.ToInt64(xElement.Attribute("MstId").Value);
                if (xElement.Attribute("BrandId").Value != null)
                {
                    data.Brand = GetCommonMstData(xElement.Attribute("BrandId").Value);
                }
                if (xElement.Attribute("CategoryId").Value != null)
                {
                    data.Category = GetCommonMstData(xElement.Attribute("CategoryId").Value);
                }
                if (xElement.Attribute("SubCategoryId").Value != null)
                {
                    data.SubCategory = GetCommonMstData(xElement.Attribute("SubCategoryId").Value);
                }
                if (xElement.Attribute("TypeId").Value != null)
                {
                    data.Type = GetCommonMstData(xElement.Attribute("TypeId").Value);
                }
                if (xElement.Attribute("SubTypeId").Value != null)
                {
                    data.SubType = GetCommonMstData(xElement.Attribute("SubTypeId").Value);
                }
                if (xElement.Attribute("StyleId").Value != null)
                {
                    data.Style = GetCommonMstData(xElement.Attribute("StyleId").Value);
                }
                if (xElement.Attribute("VariantId").Value != null)
                {
                    data.Variant = GetCommonMstData(xElement.Attribute("VariantId").Value);
                }
            }
            return data;
        }
        /// <summary>
        /// Unlike the single-object readers above, this builds one new ItemAlternativeUnitsData per
        /// child element. The list keeps the document order, and an xele with no children gives an
        /// empty list.
        /// </summary>
        public List<ItemAlternativeUnitsData> GetItemAlternativeUnitsDataList(XElement xele)
        {
            List<ItemAlternativeUnitsData> data = new List<ItemAlternativeUnitsData>();
            foreach (XElement xElement in xele.Elements())
            {
                ItemAlternativeUnitsData item = new ItemAlternativeUnitsData();
                if (xElement.Attribute("AlternativeUnitId").Value != null)
                {
                    item.AlternativeUnit = GetCommonMstData(xElement.Attribute("AlternativeUnitId").Value);
                }
                // The ConversionFactor is parsed as a decimal with the current culture. The
                // Barcode is copied as raw text with no parsing or trimming.
                item.ConversionFactor = Convert.ToDecimal(xElement.Attribute("ConversionFactor").Value);
                item.Barcode = xElement.Attribute("Barcode").Value;
                data.Add(item);
            }
            return data;
        }
        /// <summary>
        /// Produces one ItemRatesData per child element, in document order. MinRate, MaxRate and
        /// NLC are read only when their attributes exist, so an element without them leaves those
        /// members as the constructor set them. PriceListId and UnitId go through GetCommonMstData.
        /// </summary>
        public List<ItemRatesData> GetItemRatesData(XElement xele)
        {
            List<ItemRatesData> data = new List<ItemRatesData>();
            foreach (XElement xElement in xele.Elements())
            {
                ItemRatesData item = new ItemRatesData();
                if (xElement.Attribute("PriceListId").Value != null)
                {
                    item.PriceList = GetCommonMstData(xElement.Attribute("PriceListId").Value);
                }
                // EffectiveFrom is parsed by Convert.ToDateTime, which uses the current culture,
                // so the text must be in a form that culture accepts.
                item.EffectiveFrom = Convert.ToDateTime(xElement.Attribute("EffectiveFrom").Value);
                if (xElement.Attribute("UnitId").Value != null)
                {
                    item.Unit = GetCommonMstData(xElement.Attribute("UnitId").Value);
                }
                item.MRP = Convert.ToDecimal(xElement.Attribute("MRP").Value);
                item.Rate = Convert.ToDecimal(xElement.Attribute("Rate").Value);
                if (xElement.Attribute("MinRate") != null)
                {
                    item.MinRate = Convert.ToDecimal(xElement.Attribute("MinRate").Value);
                }
                if (xElement.Attribute("MaxRate") != null)
                {
                    item.MaxRate = Convert.ToDecimal(xElement.Attribute("MaxRate").Value);
                }
                if (xElement.Attribute("NLC") != null)
                {
                    item.NLC = Convert.ToDecimal(xElement.Attribute("NLC").Value);
                }
                item.DiscRate = Convert.ToDecimal(xElement.Attribute("DiscRate").Value);
                item.Disc = Convert.ToDecimal(xElement.Attribute("Disc").Value);
                data.Add(item);
            }
            return data;
        }

        /// <summary>
        /// Builds one ItemTaxesData per child element. TaxClassId and TaxRateId are each resolved
        /// through GetCommonMstData only when present. EffectiveFrom is read for every element.
        /// </summary>
        public List<ItemTaxesData> GetItemTaxesData(XElement xele)
        {
            List<ItemTaxesData> data = new List<ItemTaxesData>();
            foreach (XElement xElement in xele.Elements())
            {
                ItemTaxesData item = new ItemTaxesData();
                item.EffectiveFrom = Convert.ToDateTime(xElement.Attribute("EffectiveFrom").Value);
                if (xElement.Attribute("TaxClassId") != null)
                {
                    item.TaxClass = GetCommonMstData(xElement.Attribute("TaxClassId").Value);
                }
                if (xElement.Attribute("TaxRateId") != null)
                {
                    item.TaxRates = GetCommonMstData(xElement.Attribute("TaxRateId").Value);
                }
                data.Add(item);
            }
            return data;
        }

        /// <summary>
        /// Builds one reorder row per child element. BranchId and LocationId are converted to long
        /// before the lookup, so the long overloads of GetPartyMstData and GetCommonMstData are
        /// chosen here rather than the string ones used elsewhere in this file.
        /// </summary>
        public List<ItemReorderData> GetItemReorderDataList(XElement xele)
        {
            List<ItemReorderData> data = new List<ItemReorderData>();
            foreach (XElement xElement in xele.Elements())
            {
                ItemReorderData item = new ItemReorderData();
                if (xElement.Attribute("BranchId") != null)
                {
                    item.Branch = GetPartyMstData(Convert.ToInt64(xElement.Attribute("BranchId").Value));
                }
                if (xElement.Attribute("LocationId") != null)
                {
                    item.Location = GetCommonMstData(Convert.ToInt64(xElement.Attribute("LocationId").Value));
                }
                // The three stock levels are parsed independently as decimals. Nothing here checks
                // their order, so a MinLevel above MaxLevel is passed through as given.
                item.ReorderLevel = Convert.ToDecimal(xElement.Attribute("ReorderLevel").Value);
                item.MinLevel = Convert.ToDecimal(xElement.Attribute("MinLevel").Value);
                item.MaxLevel = Convert.ToDecimal(xElement.Attribute("MaxLevel").Value);
                data.Add(item);
            }
            return data;
        }
        #region Commonly used

        /// <summary>
        /// Sends the caller's element to USP_StudentMst with the GetAllStudentsList transaction
        /// type, unchanged. Each child of the returned root then becomes a CommonMstData through
        /// the XElement overload below. An empty result, or a root with no children, gives an empty
        /// list.
        /// </summary>
        public List<CommonMstData> GetStudentsXEle(XElement inputXEle)
        {
            List<CommonMstData> data = new List<CommonMstData>();
            string TransResult = dch.GetResultFromDataBase(SPName.USP_StudentMst.ToString(), inputXEle, TransType.GetAllStudentsList.ToString());
            if (!string.IsNullOrEmpty(TransResult))
            {
                XElement xmlResult = XElement.Parse(TransResult);
                if (xmlResult != null)
                {
                    if (xmlResult.HasElements)
                    {
                        foreach (XElement xele in xmlResult.Elements())
                        {
                            CommonMstData mstData = GetCommonMstData(xele);
                            data.Add(mstData);
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Maps one master element onto CommonMstData. MstId, Name and TypeId are read
        /// unconditionally. TypeName, ParentId, Code, Description, Inactive and GroupId are read
        /// only when present, so an absent one leaves that member as the constructor set it.
        /// Inactive is kept as an int, not a bool.
        /// </summary>
        public CommonMstData GetCommonMstData(XElement mstXEle)
        {
            CommonMstData item = new CommonMstData(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            item.TypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);
            if (mstXEle.Attribute("TypeName") != null)
                item.TypeName = mstXEle.Attribute("TypeName").Value;

            if (mstXEle.Attribute("ParentId") != null)
                item.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);

            if (mstXEle.Attribute("Code") != null)
                item.Code = mstXEle.Attribute("Code").Value;

            if (mstXEle.Attribute("Description") != null)
                item.Description = mstXEle.Attribute("Description").Value;

            if (mstXEle.Attribute("Inactive") != null)
                item.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);

            if (mstXEle.Attribute("GroupId") != null)
                item.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            return item;
        }

        /// <summary>
        /// Wraps the id in a Mst element with an MstId attribute and asks USP_CurrencyProperties
        /// for the matching table. Only the first row is returned, and any later rows are ignored.
        /// It returns null when no table or no rows come back, so callers must check for null
        /// before reading columns.
        /// </summary>
        public DataRow GetCurrencyProperties(long id)
        {
            XElement mstData = new XElement("Mst", new XAttribute("MstId", id));
            DataTable dataSet = dch.GetDataTableForWithoutXMLQueries(SPName.USP_CurrencyProperties.ToString(), mstData, TransType.GetCurrencyPropertiesData.ToString());
            if (dataSet != null)
            {
                if (dataSet.Rows != null && dataSet.Rows.Count > 0)
                {
                    return dataSet.Rows[0];
                }

            }
            return null;
        }

        /// <summary>
        /// Fetches one vehicle through USP_JobcardBooking and fills a single VehicleMstData. Each
        /// top-level result element overwrites BaseData. Below it, the method walks two levels and
        /// looks for grandchildren named CRMData and VehicleData. It returns the object it created
        /// even when the result is empty, with only what was found filled in.
        /// </summary>
        public VehicleMstData GetVehicleDataByGivenId(string mstId)
        {
            VehicleMstData result = new VehicleMstData();
            // The id sits on a nested MstData element under Mst, unlike the flat Mst element that
            // GetCurrencyProperties sends.
            XElement mst = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId)));
            string TransResult = dch.GetResultFromDataBase(SPName.USP_JobcardBooking.ToString(), mst, TransType.GetVehicleDataByGivenId.ToString());
            if (!string.IsNullOrEmpty(TransResult))
            {
                XElement xmlResult = XElement.Parse(TransResult);
                foreach (XElement xlmResult in xmlResult.Elements())
                {
                    result.BaseData.Id = Convert.ToInt64(xlmResult.Attribute("MstId").Value);
                    result.BaseData.Name = xlmResult.Attribute("Name").Value;
                    result.BaseData.TypeId = Convert.ToInt32(xlmResult.Attribute("TypeId").Value);
                    result.BaseData.Code = xlmResult.Attribute("Code").Value;
                    result.BaseData.Description = xlmResult.Attribute("Description").Value;

                    // For each child, the grandchildren are scanned twice: first for CRMData, then
                    // for VehicleData. So within one child, the CRM fields are always set before
                    // the vehicle fields, and if a name repeats, the last matching element wins.
                    foreach (XElement xele in xlmResult.Elements())
                    {
                        foreach (XElement child in xele.Elements())
                        {
                            if (child.Name.ToString() == "CRMData")
                            {
                                // AvgConsumptionPerDay is parsed as Int32, so a decimal value such
                                // as "2.5" would not parse. InsuranceDueDate uses
                                // culture-dependent date parsing.
                                result.CRMData.AvgConsumptionPerDay = Convert.ToInt32(child.Attribute("AvgConsumptionPerDay").Value);
                                result.CRMData.InsuranceDueDate = Convert.ToDateTime(child.Attribute("InsuranceDueDate").Value);
                                result.CRMData.InsuranceType = child.Attribute("InsuranceType").Value;
                                result.CRMData.InsuranceCompany = child.Attribute("InsuranceCompany").Value;
                            }
                        }
                        foreach (XElement child in xele.Elements())
                        {
                            if (child.Name.ToString() == "VehicleData")
                            {
                                // VehicleType and Model ids are converted to long and resolved
                                // with GetCommonMstData. Manufacturer and Customer are passed as
                                // raw strings to GetMasterDataFromDataBaseUsingMstId, so the two
                                // pairs go through different lookups.
                                result.VehicleData.VehicleType = GetCommonMstData(Convert.ToInt64(child.Attribute("VehicleTypeId").Value));
                                result.VehicleData.EngNo = child.Attribute("EngNo").Value;
                                result.VehicleData.ChassisNo = child.Attribute("ChassisNo").Value;

                                CommonMstData cmstData = GetMasterDataFromDataBaseUsingMstId(child.Attribute("ManufacturerId").Value);
                                result.VehicleData.Manufacturer = cmstData;

                                result.VehicleData.Model = GetCommonMstData(Convert.ToInt64(child.Attribute("ModelId").Value));

                                CommonMstData customer = GetMasterDataFromDataBaseUsingMstId(child.Attribute("CustomerId").Value);
                                result.VehicleData.Customer = customer;
                            }
                        }
                    }
                }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Asks USP_Tools for the discount structures tied to partyId. Each returned element is
        /// resolved through its DiscStructureId, and elements without that attribute are skipped,
        /// so the list can be shorter than the result.
        /// </summary>
        public List<CommonMstData> GetPartyWiseDiscStructures(long partyId)
        {
            List<CommonMstData> data = new List<CommonMstData>();
            XElement xml = new XElement("Mst", new XAttribute("MstId", partyId));
            string TransResult = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), xml, TransType.GetPartyWiseDiscStructuresData.ToString());
            if (!string.IsNullOrEmpty(TransResult))
            {
                XElement xmlResult = XElement.Parse(TransResult);
                foreach (XElement xele in xmlResult.Elements())
                {
                    if (xele.Attribute("DiscStructureId") != null)
                        data.Add(GetCommonMstData(xele.Attribute("DiscStructureId").Value));
                }
            }
            return data;
        }

        /// <summary>
        /// Turns every named member of the OrderType enum into a CommonMstData. The Id is the
        /// member's integer value and the Name is the text from
        /// LoginUserSession.GetEnumDescription. Enum.GetValues returns members ordered by value, so
        /// the list follows numeric order rather than declaration order.
        /// </summary>
        public List<CommonMstData> GetOrderTypeData()
        {
            List<CommonMstData> orderDataList = new List<CommonMstData>();
            foreach (OrderType e in Enum.GetValues(typeof(OrderType)))
            {
                int id = Convert.ToInt32(e);
                CommonMstData orderData = new CommonMstData(id, LoginUserSession.GetEnumDescription(e));
                orderDataList.Add(orderData);
            }
            return orderDataList;
        }
        /// <summary>
        /// Does the same for ProductionTransType: one entry per named member, with the integer
        /// value as Id and the description as Name. No database call is made.
        /// </summary>
        public List<CommonMstData> GetProductionTransTypeData()
        {
            List<CommonMstData> prodDataList = new List<CommonMstData>();
            foreach (ProductionTransType e in Enum.GetValues(typeof(ProductionTransType)))
            {
                int id = Convert.ToInt32(e);
                CommonMstData prodData = new CommonMstData(id, LoginUserSession.GetEnumDescription(e));
                prodDataList.Add(prodData);
            }
            return prodDataList;
        }

        /// <summary>
        /// Returns an empty list without calling the database when product is null or its Id is
        /// zero or negative. Otherwise it asks USP_ProductionInventory for grades under
        /// ProductsGradeData/ProductId and resolves each returned MstId.
        /// </summary>
        public List<CommonMstData> GetGradesListBasedOnProduct(CommonMstData product)
        {
            List<CommonMstData> data = new List<CommonMstData>();
            if (product != null && product.Id > 0)
            {
                XElement xml = new XElement("ProductsGradeData", new XAttribute("ProductId", product.Id));
                string TransResult = dch.GetResultFromDataBase(SPName.USP_ProductionInventory.ToString(), xml, TransType.GetGradesListDataBasedOnProductId.ToString());
                if (!string.IsNullOrEmpty(TransResult))
                {
                    XElement xmlResult = XElement.Parse(TransResult);
                    foreach (XElement xele in xmlResult.Elements())
                    {
                        data.Add(GetCommonMstData(xele.Attribute("MstId").Value));
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// The rate starts at 1, so a non-positive currency or rate-type id, or an empty result,
        /// yields 1. For example, a currencyId of 0 returns 1 without a query. When several
        /// elements come back, the loop keeps overwriting, so the ExchangeRate of the last element
        /// is returned.
        /// </summary>
        public decimal GetExchangeRate(long currencyId, long exchangeRateTypeId, DateTime date)
        {
            decimal exchangeRate = 1;
            if (currencyId > 0 && exchangeRateTypeId > 0)
            {
                // The date is sent as invariant year-month-day text (four-digit year, two-digit
                // month and day), so the query does not depend on the current culture, even though
                // the returned rate is parsed with it.
                XElement xml = new XElement("CompanyInfo", new XAttribute("CurrencyId", currencyId), new XAttribute("ExchangeRateTypeId", exchangeRateTypeId), new XAttribute("Date", date.ToString("yyyy-MM-dd")));
                string TransResult = dch.GetResultFromDataBase(SPName.USP_CurrencyExchangeRate.ToString(), xml, TransType.GetCurrencyExchangeRatesData.ToString());
                if (!string.IsNullOrEmpty(TransResult))
                {
                    XElement xmlResult = XElement.Parse(TransResult);
                    foreach (XElement xele in xmlResult.Elements())
                    {
                        exchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                    }
                }
                else
                {
                    exchangeRate = 1;
                }
            }

            return exchangeRate;
        }

        /// <summary>
        /// Loads the tax rows for a vehicle model from USP_VehicleSales, mapping them as
        /// GetItemTaxesData does. The whole body sits in a try block with an empty catch. Any
        /// exception, whether from the query, parsing or a lookup, ends the loop, and the rows
        /// added so far are returned, which can be an empty list.
        /// </summary>
        public List<ItemTaxesData> GetVehicleModelTaxesListByVehicleModelId(long vehicleModelId)
        {
            List<ItemTaxesData> data = new List<ItemTaxesData>();
            try
            {
                if (vehicleModelId > 0)
                {
                    XElement xml = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    string TransResult = dch.GetResultFromDataBase(SPName.USP_VehicleSales.ToString(), xml, TransType.GetVehicleModelTaxesListByVehicleModelId.ToString());
                    if (!string.IsNullOrEmpty(TransResult))
                    {
                        XElement xmlResult = XElement.Parse(TransResult);
                        foreach (XElement xele in xmlResult.Elements())
                        {
                            ItemTaxesData item = new ItemTaxesData();
                            item.EffectiveFrom = Convert.ToDateTime(xele.Attribute("EffectiveFrom").Value);
                            if (xele.Attribute("TaxClassId") != null)
                            {
                                item.TaxClass = GetCommonMstData(xele.Attribute("TaxClassId").Value);
                            }
                            if (xele.Attribute("TaxRateId") != null)
                            {
                                item.TaxRates = GetCommonMstData(xele.Attribute("TaxRateId").Value);
                            }
                            data.Add(item);
                        }
                    }
                }
            }
            catch
            {

            }
            return data;
        }

        /// <summary>
        /// Loads the rate rows for a vehicle model from USP_VehicleSales. Unlike GetItemRatesData,
        /// it reads no MinRate, MaxRate or NLC. An exception stops mapping and returns the items
        /// collected up to that point. A non-positive id returns an empty list without a query.
        /// </summary>
        public List<ItemRatesData> GetVehicleModelRatesListByVehicleModelId(long vehicleModelId)
        {
            List<ItemRatesData> data = new List<ItemRatesData>();
            try
            {
                if (vehicleModelId > 0)
                {
                    XElement xml = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    string TransResult = dch.GetResultFromDataBase(SPName.USP_VehicleSales.ToString(), xml, TransType.GetVehicleModelRateListByVehicleModelId.ToString());
                    if (!string.IsNullOrEmpty(TransResult))
                    {
                        XElement xmlResult = XElement.Parse(TransResult);
                        foreach (XElement xele in xmlResult.Elements())
                        {
                            ItemRatesData item = new ItemRatesData();
                            if (xele.Attribute("PriceListId") != null)
                            {
                                item.PriceList = GetCommonMstData(xele.Attribute("PriceListId").Value);
                            }
                            item.EffectiveFrom = Convert.ToDateTime(xele.Attribute("EffectiveFrom").Value);
                            if (xele.Attribute("UnitId") != null)
                            {
                                item.Unit = GetCommonMstData(xele.Attribute("UnitId").Value);
                            }
                            item.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            item.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            item.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                            item.Disc = Convert.ToDecimal(xele.Attribute("Disc").Value);
                            data.Add(item);
                        }
                    }
                }
            }
            catch
            {

            }
            return data;
        }

        /// <summary>
        /// Resolves each ColorId returned for the model into a CommonMstData, skipping elements
        /// that lack the attribute. Errors are swallowed by the empty catch, and the partial list
        /// is returned.
        /// </summary>
        public List<CommonMstData> GetVehicleModelColorsListByVehicleModelId(long vehicleModelId)
        {
            List<CommonMstData> data = new List<CommonMstData>();
            try
            {
                if (vehicleModelId > 0)
                {
                    XElement xml = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    string TransResult = dch.GetResultFromDataBase(SPName.USP_VehicleSales.ToString(), xml, TransType.GetVehicleModelColorsListByVehicleModelId.ToString());
                    if (!string.IsNullOrEmpty(TransResult))
                    {
                        XElement xmlResult = XElement.Parse(TransResult);
                        foreach (XElement xele in xmlResult.Elements())
                        {
                            if (xele.Attribute("ColorId") != null)
                                data.Add(GetCommonMstData(xele.Attribute("ColorId").Value));
                        }
                    }
                }
            }
            catch
            {

            }
            return data;
        }

        /// <summary>
        /// Wraps the single MstTypeId in a one-element list of its integer value and passes it on,
        /// with the same name and parentId, to the overload that accepts a list of type ids. The
        /// defaults give an empty name filter and parentId 0.
        /// </summary>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormat(MstTypeId mstType, MasterType productsType, string name = "", long parentId = 0)
        {
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetCommonMasterListInCommonMstDataFormat(mstTypeList, productsType, name, parentId);
        }

        /// <summary>
        /// Passes the type list, name and parentId (as an untyped object) to
        /// GetResultFromDBCommonMastersData. Each child of the parsed root is then mapped through
        /// GetCommonMstDataByGivenXElement rather than the GetCommonMstData overload above. An
        /// empty string or a childless root gives an empty list.
        /// </summary>
        public List<CommonMstData> GetCommonMasterListByParentIdInCommonMstDataFormat(List<int> mstTypeList, MasterType productsType, string name, object parentId)
        {
            List<CommonMstData> data = new List<CommonMstData>();
            string resultFromDB = string.Empty;
            resultFromDB = GetResultFromDBCommonMastersData(productsType, mstTypeList, name, parentId);
            if (!string.IsNullOrEmpty(resultFromDB))
            {
                XElement mstResult = XElement.Parse(resultFromDB);
                if (mstResult != null && mstResult.HasElements)
                {
                    foreach (XElement xele in mstResult.Elements())
                    {
                        CommonMstData item = GetCommonMstDataByGivenXElement(xele);
                        data.Add(item);
                    }
                }
            }
            return data;
        }
    }
}

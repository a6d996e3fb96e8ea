/*
 * Builds master-data lookups for the client by sending small XML requests to stored procedures
 * through dch.GetResultFromDataBase and turning the XML replies into CommonMstData,
 * VehicleMstData, ItemTaxesData and ItemRatesData objects. Each database-backed method builds an
 * XElement request, passes a stored-procedure name and a TransType name as strings, and parses the
 * reply only when it is non-empty; otherwise it returns an empty list or a default value. Rows are
 * mostly converted through GetCommonMstData or GetCommonMstDataByGivenXElement, so one reply can
 * lead to further lookups for each row. The two enum-backed lists need no database call. The
 * chart-of-accounts variants append the account returned by GetPDCAccount when the search results
 * do not already hold it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;

namespace PrivoLia
{
    public partial class ListHelper
    {
        public VehicleMstData GetVehicleDataByGivenId(string mstId)
        {
            // When the reply is empty, this object is returned as constructed, with none of its
            // fields set from the database.
            VehicleMstData controlKeyValue = new VehicleMstData();

            XElement xElement = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId)));

            // Both enum arguments are passed by member name through ToString, so renaming either
            // enum member changes the string that reaches the database layer.
            string resultString = dch.GetResultFromDataBase(SPName.USP_JobcardBooking.ToString(), xElement, TransType.GetVehicleDataByGivenId.ToString());
            if (!string.IsNullOrEmpty(resultString))
            {
                // XElement.Parse throws if the reply is not well-formed XML, and nothing here
                // catches it.
                XElement elem = XElement.Parse(resultString);
             
                // Each top-level element writes into the same BaseData fields, so if the reply
                // holds several elements, the last one's values are the ones returned.
                foreach (XElement xe in elem.Elements())
                {
                    // Every attribute read here is required: XElement.Attribute returns null for a
                    // missing attribute, and reading .Value on it throws NullReferenceException.
                    controlKeyValue.BaseData.Id = Convert.ToInt64(xe.Attribute("MstId").Value);
                    controlKeyValue.BaseData.Name = xe.Attribute("Name").Value;
                    controlKeyValue.BaseData.TypeId = Convert.ToInt32(xe.Attribute("TypeId").Value);
                    controlKeyValue.BaseData.Code = xe.Attribute("Code").Value;
                    controlKeyValue.BaseData.Description = xe.Attribute("Description").Value;

                    // The detail blocks sit two levels below each record, as record > child >
                    // CRMData or VehicleData, so only grandchildren of the record are inspected.
                    foreach (XElement xe2 in xe.Elements())
                    {
                        // This first pass over the grandchildren picks up only CRMData. The second
                        // pass picks up VehicleData, so CRM fields are always filled before
                        // vehicle lookups start.
                        foreach (XElement xe3 in xe2.Elements())
                        {
                            if (xe3.Name.ToString() == "CRMData")
                            {
                                // Convert.ToInt32 on a string accepts whole numbers only, so a
                                // value such as "2.5" throws FormatException rather than being
                                // rounded.
                                controlKeyValue.CRMData.AvgConsumptionPerDay = Convert.ToInt32(xe3.Attribute("AvgConsumptionPerDay").Value);
                                // Convert.ToDateTime parses with the current culture, so the
                                // reply's date text must match the machine's date format.
                                controlKeyValue.CRMData.InsuranceDueDate = Convert.ToDateTime(xe3.Attribute("InsuranceDueDate").Value);
                                controlKeyValue.CRMData.InsuranceType = xe3.Attribute("InsuranceType").Value;
                                controlKeyValue.CRMData.InsuranceCompany = xe3.Attribute("InsuranceCompany").Value;
                            }
                        }
                        foreach (XElement xe3 in xe2.Elements())
                        {
                            if (xe3.Name.ToString() == "VehicleData")
                            {
                                // Vehicle type and model are resolved through GetCommonMstData
                                // from a numeric id. Manufacturer and customer go through
                                // GetMasterDataFromDataBaseUsingMstId with the raw attribute
                                // string. Each of the four is a separate lookup per vehicle
                                // element.
                                controlKeyValue.VehicleData.VehicleType = GetCommonMstData(Convert.ToInt64(xe3.Attribute("VehicleTypeId").Value)); ;
                                controlKeyValue.VehicleData.EngNo = xe3.Attribute("EngNo").Value;
                                controlKeyValue.VehicleData.ChassisNo = xe3.Attribute("ChassisNo").Value;
                                
                                CommonMstData cmd = GetMasterDataFromDataBaseUsingMstId(xe3.Attribute("ManufacturerId").Value);
                                controlKeyValue.VehicleData.Manufacturer = cmd;
                                controlKeyValue.VehicleData.Model = GetCommonMstData(Convert.ToInt64(xe3.Attribute("ModelId").Value));
                                CommonMstData cmd1 = GetMasterDataFromDataBaseUsingMstId(xe3.Attribute("CustomerId").Value);

                                controlKeyValue.VehicleData.Customer = cmd1;
                            }
                        }
                    }
                }
            }
            return controlKeyValue;
        }
        /// <summary>
        /// Returns the discount structures linked to a party. Unlike the vehicle requests, MstId
        /// sits directly on the Mst element here, with no nested MstData.
        /// </summary>
        public List<CommonMstData> GetPartyWiseDiscStructures(long partyId)
        {
            List<CommonMstData> commonMstData = new List<CommonMstData>();

            XElement xe = new XElement("Mst", new XAttribute("MstId", partyId));
            string resultString = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), xe, TransType.GetPartyWiseDiscStructuresData.ToString());
            if (!string.IsNullOrEmpty(resultString))
            {
                XElement elem = XElement.Parse(resultString);

                foreach (XElement xe2 in elem.Elements())
                {
                    // Rows without a DiscStructureId are skipped silently, so the result can be
                    // shorter than the number of rows in the reply.
                    if (xe2.Attribute("DiscStructureId") != null)
                        commonMstData.Add(GetCommonMstData(xe2.Attribute("DiscStructureId").Value));
                }
            }
            return commonMstData;
        }
        /// <summary>
        /// Lists the OrderType members as id/name pairs without a database call. The id is the
        /// member's underlying integer, and the name comes from
        /// LoginUserSession.GetEnumDescription. For example, a member whose value is 3 becomes
        /// CommonMstData(3, its description). Enum.GetValues returns members sorted by their
        /// underlying value, so that is the list order.
        /// </summary>
        public List<CommonMstData> GetOrderTypeData()
        {
            List<CommonMstData> cmdlist = new List<CommonMstData>();
            foreach (OrderType entry in Enum.GetValues(typeof(OrderType)))
            { 
                int id =Convert.ToInt32( entry);
                CommonMstData cmd = new CommonMstData(id, LoginUserSession.GetEnumDescription(entry));
                cmdlist.Add(cmd);
            }   
            return cmdlist;
        }
        /// <summary>
        /// Same construction as GetOrderTypeData, applied to ProductionTransType members.
        /// </summary>
        public List<CommonMstData> GetProductionTransTypeData()
        {
            List<CommonMstData> cmdlist = new List<CommonMstData>();
            foreach (ProductionTransType entry in Enum.GetValues(typeof(ProductionTransType)))
            {
                int id = Convert.ToInt32(entry);
                CommonMstData cmd = new CommonMstData(id, LoginUserSession.GetEnumDescription(entry));
                cmdlist.Add(cmd);
            }
            return cmdlist;
        }
        /// <summary>
        /// Returns the grades stored for a product. A null product or an Id of zero or less returns
        /// an empty list without calling the database.
        /// </summary>
        public List<CommonMstData> GetGradesListBasedOnProduct(CommonMstData product)
        {
            List<CommonMstData> commonMstData = new List<CommonMstData>();
            if (product!=null && product.Id > 0)
            {
                XElement xe = new XElement("ProductsGradeData", new XAttribute("ProductId", product.Id));
                string resultString = dch.GetResultFromDataBase(SPName.USP_ProductionInventory.ToString(), xe, TransType.GetGradesListDataBasedOnProductId.ToString());
                if (!string.IsNullOrEmpty(resultString))
                {
                    XElement elem = XElement.Parse(resultString);

                    foreach (XElement xe2 in elem.Elements())
                    {
                        // Every reply row must carry MstId; a row without it throws
                        // NullReferenceException, and no try block catches it.
                        commonMstData.Add(GetCommonMstData(xe2.Attribute("MstId").Value));
                    }
                }
            }
            return commonMstData;
        }
        /// <summary>
        /// Starts at 1, so a non-positive currency or rate-type id, or an empty reply, yields a
        /// rate of 1 rather than an error.
        /// </summary>
        public decimal GetExchangeRate(long currencyId, long exchangeRateTypeId, DateTime date)
        {
            decimal retValue = 1;
            if (currencyId > 0 && exchangeRateTypeId > 0)
            {
                XElement xe = new XElement("CompanyInfo", new XAttribute("CurrencyId", currencyId), new XAttribute("ExchangeRateTypeId", exchangeRateTypeId),
                    new XAttribute("Date",date.ToString("yyyy-MM-dd")));
                string resultString = dch.GetResultFromDataBase(SPName.USP_CurrencyExchangeRate.ToString(), xe, TransType.GetCurrencyExchangeRatesData.ToString());
                if (!string.IsNullOrEmpty(resultString))
                {
                    XElement elem = XElement.Parse(resultString);
                    // If several rows come back, each one overwrites retValue, and the last row's
                    // ExchangeRate is returned.
                    foreach (XElement xe2 in elem.Elements())
                    {
                        retValue = Convert.ToDecimal(xe2.Attribute("ExchangeRate").Value);
                    }
                }
                else {
                    retValue = 1;
                }
            }
            return retValue;
        }
        #region Purchase, Sales and Stock Posting Voucher List

        /// <summary>
        /// Returns the tax class and tax rate history for a vehicle model. An id of zero or less
        /// returns an empty list. Every exception is swallowed by the empty catch, so a failure
        /// partway through returns the rows already added instead of throwing.
        /// </summary>
        public List<ItemTaxesData> GetVehicleModelTaxesListByVehicleModelId(long vehicleModelId)
        {
            List<ItemTaxesData> itemTaxesDataList = new List<ItemTaxesData>();
            try
            {
                if (vehicleModelId > 0)
                {
                    XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    string resultString = dch.GetResultFromDataBase(SPName.USP_VehicleSales.ToString(), xe, TransType.GetVehicleModelTaxesListByVehicleModelId.ToString());
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        XElement elem = XElement.Parse(resultString);
                        ItemTaxesData itemTaxesData;
                        foreach (XElement xe2 in elem.Elements())
                        {
                            itemTaxesData = new ItemTaxesData();

                            // EffectiveFrom is required on every row; a missing one throws and
                            // ends the loop through the catch, keeping only the earlier rows.
                            itemTaxesData.EffectiveFrom = Convert.ToDateTime(xe2.Attribute("EffectiveFrom").Value);
                            // TaxClassId and TaxRateId are optional; when one is absent, that
                            // property keeps whatever the ItemTaxesData constructor gave it.
                            if (xe2.Attribute("TaxClassId") != null)
                            {
                                itemTaxesData.TaxClass = GetCommonMstData(xe2.Attribute("TaxClassId").Value);
                            }
                            if (xe2.Attribute("TaxRateId") != null)
                            {
                                itemTaxesData.TaxRates = GetCommonMstData(xe2.Attribute("TaxRateId").Value);
                            }
                            itemTaxesDataList.Add(itemTaxesData);
                        }
                    }
                }
            }
            catch
            {
            }
            return itemTaxesDataList;
        }
        #endregion

        /// <summary>
        /// Gets the vehicle model rates list by vehicle model id.
        /// </summary>
        /// <param name="vehicleModelId">The vehicle model id.</param>
        /// <returns></returns>
        public List<ItemRatesData> GetVehicleModelRatesListByVehicleModelId(long vehicleModelId)
        {
            // Builds the price history for a vehicle model. PriceListId and UnitId are optional,
            // while EffectiveFrom, MRP, Rate, DiscRate and Disc are required. A missing or
            // unparseable required value ends the loop through the empty catch, and only the rows
            // added before it are returned.
            List<ItemRatesData> itemRatesDataList = new List<ItemRatesData>();
            try
            {
                if (vehicleModelId > 0)
                {
                    XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    string resultString = dch.GetResultFromDataBase(SPName.USP_VehicleSales.ToString(), xe, TransType.GetVehicleModelRateListByVehicleModelId.ToString());
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        XElement elem = XElement.Parse(resultString);
                        ItemRatesData itemRatesData;
                        foreach (XElement xe2 in elem.Elements())
                        {
                            itemRatesData = new ItemRatesData();

                            if (xe2.Attribute("PriceListId") != null)
                            {
                                itemRatesData.PriceList = GetCommonMstData(xe2.Attribute("PriceListId").Value);
                            }
						itemRatesData.EffectiveFrom = Convert.ToDateTime(xe2.Attribute("EffectiveFrom").Value);
						if (xe2.Attribute("UnitId") != null)
                            {
                                itemRatesData.Unit = GetCommonMstData(xe2.Attribute("UnitId").Value);
                            }
                            // Convert.ToDecimal parses with the current culture, so the decimal
                            // separator in the reply must match that culture.
                            itemRatesData.MRP = Convert.ToDecimal(xe2.Attribute("MRP").Value);
                            itemRatesData.Rate = Convert.ToDecimal(xe2.Attribute("Rate").Value);
                            itemRatesData.DiscRate = Convert.ToDecimal(xe2.Attribute("DiscRate").Value);
                            itemRatesData.Disc = Convert.ToDecimal(xe2.Attribute("Disc").Value);
                            itemRatesDataList.Add(itemRatesData);
                        }
                    }
                }
            }
            catch
            {
            }
            return itemRatesDataList;
        }

        /// <summary>
        /// Gets the vehicle model colors list by vehicle model id.
        /// </summary>
        /// <param name="vehicleModelId">The vehicle model id.</param>
        /// <returns></returns>
        public List<CommonMstData> GetVehicleModelColorsListByVehicleModelId(long vehicleModelId)
        {
            // Returns the colours for a vehicle model. Rows without ColorId are skipped, an id of
            // zero or less gives an empty list, and any exception is swallowed, which leaves a
            // possibly partial list.
            List<CommonMstData> commonMstData = new List<CommonMstData>();
            try { 
                if (vehicleModelId > 0)
                {
                    XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    string resultString = dch.GetResultFromDataBase(SPName.USP_VehicleSales.ToString(), xe, TransType.GetVehicleModelColorsListByVehicleModelId.ToString());
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        XElement elem = XElement.Parse(resultString);

                        foreach (XElement xe2 in elem.Elements())
                        {
                            if (xe2.Attribute("ColorId") != null)
                                commonMstData.Add(GetCommonMstData(xe2.Attribute("ColorId").Value));
                        }
                    }
                }
            }catch{
            }

            return commonMstData;
        }
        /// <summary>
        /// Gets the common master list in common MST data format.
        /// </summary>
        /// <param name="mstType">Type of the MST.</param>
        /// <param name="productsType">Type of the products.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormat(MstTypeId mstType, MasterType productsType, string name, long parentId)
        {
            // Wraps the single master type in a one-element list and delegates to the list
            // overload, so the chart-of-accounts handling there also applies to this call.
            List<int> mstTypeList = new List<int>();

            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetCommonMasterListInCommonMstDataFormat(mstTypeList, productsType, name, parentId);
        }
        /// <summary>
        /// Gets the common master list in common MST data format.
        /// </summary>
        /// <param name="mstType">Type of the MST.</param>
        /// <param name="productsType">Type of the products.</param>
        /// <param name="name">The name.</param>
        /// <param name="parentId">The parent id.</param>
        /// <returns></returns>
        public List<CommonMstData> GetCommonMasterListByParentIdInCommonMstDataFormat(List<int> mstTypeList, MasterType productsType, string name, object parentId)
        {
             // Same parsing as the list overload, but parentId is passed through as an object, and
             // no chart-of-accounts handling follows, so the account from GetPDCAccount is never
             // appended here.
             List<CommonMstData> commonMstDataList = new List<CommonMstData>();
            string resultString = string.Empty;
            resultString = GetResultFromDBCommonMastersData(productsType, mstTypeList, name, parentId);
            if (!string.IsNullOrEmpty(resultString))
            {
                XElement elem = XElement.Parse(resultString);
                if (elem != null && elem.HasElements)
                {
                    CommonMstData commonMstData;
                    // Each child of the reply root becomes one entry, converted by
                    // GetCommonMstDataByGivenXElement, in reply order.
                    foreach (XElement xe in elem.Elements())
                    {
                        commonMstData = GetCommonMstDataByGivenXElement(xe);
                        commonMstDataList.Add(commonMstData);
                    }
                }
            }
            return commonMstDataList;
        }
        /// <summary>
        /// Fetches masters of the given types filtered by name and parent and converts each reply
        /// row. For the chart-of-accounts list, it may then append the account from GetPDCAccount,
        /// as handled below.
        /// </summary>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormat(List<int> mstTypeList, MasterType productsType, string name, long parentId)
        {
            List<CommonMstData> commonMstDataList = new List<CommonMstData>();
            string resultString = string.Empty;
            resultString = GetResultFromDBCommonMastersData(productsType, mstTypeList, name, parentId);
            if (!string.IsNullOrEmpty(resultString))
            {
                XElement elem = XElement.Parse(resultString);
                if (elem != null && elem.HasElements)
                {
                    CommonMstData commonMstData;
                    foreach (XElement xe in elem.Elements())
                    {
                        commonMstData = GetCommonMstDataByGivenXElement(xe);                        
                        commonMstDataList.Add(commonMstData);
                    }
                }
            }

            // The cast is needed because MasterType is an enum; only COAList triggers the extra
            // account step.
            if (Convert.ToInt32(productsType) == (int)MasterType.COAList)
            {//if default pdc account did not avail in list
                // The account is appended only when fewer than 50 rows came back; a result of 50
                // or more is returned unchanged.
                if (commonMstDataList != null && commonMstDataList.Count<50)
                {
                    // The empty catch keeps the search result intact if GetPDCAccount fails or
                    // name is null, because name.StartsWith on a null string throws inside this
                    // block.
                    try
                    {
                        var data = GetPDCAccount();
                        if (data != null && data.BaseData.Id>0)
                        {
                            string tempstr = name;
                            // Compares by Id, so the account is appended only when the search did
                            // not already return it, and it never appears twice.
                            var temp = commonMstDataList.Where(o => o.Id == data.BaseData.Id).ToList();
                            if (temp != null && temp.Count == 0)
                            {
                                // Treats name as a LIKE-style pattern and matches
                                // case-insensitively through ToLower. For example, "%cash%" is
                                // trimmed to "cash", which is contained in "PDC Cash Account", so
                                // that account is added. A name with no leading or trailing %
                                // falls to the final else and is added without any comparison, and
                                // a lone "%" also reaches that else because both single-% branches
                                // need length over 1.
                                if (name.StartsWith("%") && name.EndsWith("%") && name.Length > 2)
                                {
                                    tempstr=tempstr.Remove(0,1);
                                    tempstr=tempstr.Remove(tempstr.Length-1,1);
                                    if (data.BaseData.Name.ToLower().Contains(tempstr.ToLower()))
                                        commonMstDataList.Add(data.BaseData);
                                }
                                else if (name.StartsWith("%") && name.Length > 1)
                                {
                                    // Leading % only: the pattern "%bank" becomes "bank", and the
                                    // account is added only if its name ends with it.
                                    tempstr = tempstr.Remove(0, 1);

                                    if (data.BaseData.Name.ToLower().EndsWith(tempstr.ToLower()))
                                        commonMstDataList.Add(data.BaseData);
                                }
                                else if (name.EndsWith("%") && name.Length > 1)
                                {
                                    // Trailing % only: the pattern "pdc%" becomes "pdc", and the
                                    // account is added only if its name starts with it.
                                    tempstr = tempstr.Remove(tempstr.Length - 1, 1);

                                    if (data.BaseData.Name.ToLower().StartsWith(tempstr.ToLower()))
                                        commonMstDataList.Add(data.BaseData);
                                }
                                else
                                    commonMstDataList.Add(data.BaseData);
                            }
                        }
                    }
                    catch 
                    {
                    }
                }
            }

            return commonMstDataList;
        }

        /// <summary>
        /// Fetches product masters of one type for a given price list and parent ids, converting
        /// each reply row through GetCommonMstDataByGivenXElement. No chart-of-accounts handling
        /// follows.
        /// </summary>
        public List<CommonMstData> GetProductCommonMasterListInCommonMstDataFormatByPriceList(int mstType, MasterType productsType, string name,long priceListId, List<long> parentIdList)
        {
            List<CommonMstData> commonMstDataList = new List<CommonMstData>();

            string resultString = string.Empty;
            resultString = GetProductResultFromDBCommonMastersDataByPriceList(productsType, mstType, name, priceListId, parentIdList);

            if (!string.IsNullOrEmpty(resultString))
            {
                XElement elem = XElement.Parse(resultString);
                if (elem != null && elem.HasElements)
                {
                    CommonMstData commonMstData;
                    foreach (XElement xe in elem.Elements())
                    {
                        commonMstData = GetCommonMstDataByGivenXElement(xe);
                        commonMstDataList.Add(commonMstData);
                    }
                }
            }
            return commonMstDataList;
        }
        #region purchase Sales Stock Posting PO Estimate Summary Detail List

        /// <summary>
        /// Gets the common master list in common MST data format for branch wise.
        /// </summary>
        /// <param name="mstTypeList">The MST type list.</param>
        /// <param name="productsType">Type of the products.</param>
        /// <param name="name">The name.</param>
        /// <param name="parentId">The parent id.</param>
        /// <param name="branchId">The branch id.</param>
        /// <returns></returns>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormatForBranchWise(List<int> mstTypeList, MasterType productsType, string name, long parentId, long branchId)
        {
            // Branch-filtered form of the list lookup. For COAList, the account from GetPDCAccount
            // is appended whenever it is missing from the result, with no 50-row limit and no
            // name-pattern check. The step runs outside any try block, so a failure in
            // GetPDCAccount reaches the caller.
            List<CommonMstData> commonMstDataList = new List<CommonMstData>();
            string resultString = string.Empty;
            resultString = GetResultFromDBCommonMastersDataForBranchWise(productsType, mstTypeList, name, parentId, branchId);
            if (!string.IsNullOrEmpty(resultString))
            {
                XElement elem = XElement.Parse(resultString);
                if (elem != null && elem.HasElements)
                {
                    CommonMstData commonMstData;
                    foreach (XElement xe in elem.Elements())
                    {
                        commonMstData = GetCommonMstDataByGivenXElement(xe);
                        commonMstDataList.Add(commonMstData);
                    }
                }
            }

            //account list takes pdc account also
            if (Convert.ToInt32(productsType) == (int)MasterType.COAList)
            {
                var data = GetPDCAccount();

               
                // An account Id of zero or less is treated as no configured account, and nothing
                // is appended.
                if (data.BaseData.Id > 0)
                {
                    var temp = commonMstDataList.Where(o => o.Id == data.BaseData.Id).ToList();
                    if (temp != null && temp.Count == 0)
                    {
                        commonMstDataList.Add(data.BaseData);
                    }
                }
            }
            return commonMstDataList;
        }
        #endregion
        #region Education
        /// <summary>
        /// Gets the common master list in common MST data format for branch and class wise for education.
        /// </summary>
        /// <param name="mstTypeList">The MST type list.</param>
        /// <param name="productsType">Type of the products.</param>
        /// <param name="name">The name.</param>
        /// <param name="branchId">The branch id.</param>
        /// <param name="classId">The class id.</param>
        /// <param name="academicYearId">The academic year id.</param>
        /// <returns></returns>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormatForBranchAndClassWiseForEducation(MstTypeId mstTypeList, MasterType productsType, string name, long branchId, long classId,long academicYearId)
        {
            // Fetches education masters of one type for a branch, class and academic year,
            // converting each reply row in order. An empty reply gives an empty list.
            List<CommonMstData> commonMstDataList = new List<CommonMstData>();
            string resultString = string.Empty;
            resultString = GetResultFromDBCommonMastersDataForBranchAndClassWiseForEducation(mstTypeList, productsType, name, branchId, classId, academicYearId);
            if (!string.IsNullOrEmpty(resultString))
            {
                XElement elem = XElement.Parse(resultString);
                if (elem != null && elem.HasElements)
                {
                    CommonMstData commonMstData;
                    foreach (XElement xe in elem.Elements())
                    {
                        commonMstData = GetCommonMstDataByGivenXElement(xe);
                        commonMstDataList.Add(commonMstData);
                    }
                }
            }
            return commonMstDataList;
        }
        /// <summary>
        /// Gets the common master list in common MST data format for branch wise for education.
        /// </summary>
        /// <param name="mstTypeList">The MST type list.</param>
        /// <param name="productsType">Type of the products.</param>
        /// <param name="name">The name.</param>
        /// <param name="branchId">The branch id.</param>
        /// <returns></returns>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormatForBranchWiseForEducation(MstTypeId mstTypeList, MasterType productsType, string name, long branchId)
        {
            // Branch-only variant of the education lookup above. It uses the same row conversion
            // and adds no extra entries.
            List<CommonMstData> commonMstDataList = new List<CommonMstData>();
            string resultString = string.Empty;
            resultString = GetResultFromDBCommonMastersDataForBranchWiseForEducation(mstTypeList, productsType, name, branchId);
            if (!string.IsNullOrEmpty(resultString))
            {
                XElement elem = XElement.Parse(resultString);
                if (elem != null && elem.HasElements)
                {
                    CommonMstData commonMstData;
                    foreach (XElement xe in elem.Elements())
                    {
                        commonMstData = GetCommonMstDataByGivenXElement(xe);
                        commonMstDataList.Add(commonMstData);
                    }
                }
            }
            return commonMstDataList;
        }
        #endregion


    }
}

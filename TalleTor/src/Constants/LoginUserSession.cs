/*
 * Keeps the logged-in session's state in static fields and turns server XML into the data objects
 * that other code reads. The two master loaders refill the shared list _LoginMstDataList, and
 * GetTaxRatesDataList looks records up in it, so one of the loaders must run before it. The print
 * and retail settings helpers write into the single shared _getGeneralSettingsData, so successive
 * calls build up one object. The round-off helper returns a new object on each call. Parse
 * failures reach the caller, except in the two master loaders, which show a warning dialog, and in
 * the module-description lookup, which returns an empty string.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace TalleTor.Constants
{
    /// <summary>
    /// Process-wide session state; every member is static and mutable, so the values last until
    /// overwritten and are shared by every window.
    /// </summary>
    public static class LoginUserSession
    {
        /// <summary>
        /// String fields start empty rather than null, so they can be compared or formatted before
        /// login fills them in. Numeric fields without an initializer, such as _moduleId and
        /// _databaseId, start at zero.
        /// </summary>
        public static string _connectionString = String.Empty;
        public static string _serverMachineId = String.Empty;
        public static bool ConnStr1IsCloud = false;
        public static bool ConnStr2IsCloud = false;
        public static int _moduleId;
        public static int _databaseId;
        public static string _userName = String.Empty;
        public static string _userPassword = String.Empty;
        public static decimal _userMaxDiscRate = 0m;
        public static string _userVoucherSeriesText = string.Empty;
        public static int _lanUsers = 0;
        public static int _onLineUsers = 0;
        public static int _mobileUsers = 0;
        public static int _loginUserId = 0;
        public static long _userId = 0;
        public static long _userRoleId = 0;
        public static int _userRoleTypeId = 0;
        public static bool refreshClicked = false;
        /// <summary>
        /// The three decimal-place counts have no initializer and read as 0 until something assigns
        /// them.
        /// </summary>
        public static int _qtyDecimalPlaces;
        public static int _rateDecimalPlaces;
        public static int _amountDecimalPlaces;
        public static bool openParentWindow = false;
        public static string _appScreenSize = string.Empty;
        public static string _appFontType = string.Empty;
        public static string _appFontStyle = string.Empty;
        /// <summary>
        /// Font size starts at 12 and keeps that value until the session overwrites it.
        /// </summary>
        public static int _appFontSize = 12;
        public static string _dateFormat = string.Empty;
        public static string _amountFormat = string.Empty;
        public static bool editTransactionFromReport = false;
        public static string voucherSeries = string.Empty;
        public static int voucherNo = 0;
        public static long editMasterId = 0;
        /// <summary>
        /// With no initializer this holds the IntegrationMode value whose underlying number is 0.
        /// </summary>
        public static IntegrationMode _integrationMode;
        public static int _appConfigFileMode;
        public static long _localMstId = 0;
        /// <summary>
        /// Pairs per pack starts at 24 and keeps that value until the session sets another.
        /// </summary>
        public static int _noofPairsInAPack = 24;

        /// <summary>
        /// Null until assigned; no method in this class reads or fills it.
        /// </summary>
        public static XElement _itemMstDataXEle;

        /// <summary>
        /// Rebuilds the shared master list in place rather than replacing it, so any caller holding
        /// the earlier reference sees the new contents.
        /// </summary>
        public static List<CommonMstData> AddMstDataToLogin(XElement mstDataXElement)
        {
            // The field is created non-null where it is declared, so the null branch applies only
            // after something assigns null. Otherwise the same list object is emptied and reused.
            if (_LoginMstDataList == null)
            {
                _LoginMstDataList = new List<CommonMstData>();
            }
            else if (_LoginMstDataList.Count > 0)
            {
                _LoginMstDataList.Clear();
            }

            // Only the filling is guarded. Any exception from a missing attribute or non-numeric
            // text stops the loop at that point.
            try
            {
                // An empty placeholder entry always sits at index 0, ahead of the real records.
                _LoginMstDataList.Add(new CommonMstData());

                // Each child element is a master type that carries TypeId and TypeName; its own
                // children are the records of that type.
                foreach (XElement xele in mstDataXElement.Elements())
                {
                    // TypeId and TypeName are required on every type element, and a missing one
                    // throws before any of that type's records are added. Example: <Type
                    // TypeId="5" TypeName="Brand"> gives each of its child records TypeId 5 and
                    // TypeName "Brand".
                    int typeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                    string typeName = xele.Attribute("TypeName").Value;

                    foreach (XElement subXele in xele.Elements())
                    {
                        CommonMstData commonMstData = new CommonMstData();
                        // MstId, Name, ParentId, Code, Description, Inactive and GroupId are
                        // required; a missing one throws, which lands in the catch and leaves the
                        // list partly filled.
                        commonMstData.Id = Convert.ToInt64(subXele.Attribute("MstId").Value);
                        commonMstData.Name = subXele.Attribute("Name").Value;
                        commonMstData.TypeId = typeId;
                        commonMstData.TypeName = typeName;
                        commonMstData.ParentId = Convert.ToInt64(subXele.Attribute("ParentId").Value);
                        commonMstData.Code = subXele.Attribute("Code").Value;
                        commonMstData.Description = subXele.Attribute("Description").Value;
                        commonMstData.Inactive = Convert.ToInt32(subXele.Attribute("Inactive").Value);
                        commonMstData.GroupId = Convert.ToInt32(subXele.Attribute("GroupId").Value);

                        // RoleId and VoucherSeriesText are optional. When one is absent, that
                        // field keeps whatever value the new CommonMstData already held.
                        if (subXele.Attribute("RoleId") != null)
                            commonMstData.RoleId = Convert.ToInt32(subXele.Attribute("RoleId").Value);

                        if (subXele.Attribute("VoucherSeriesText") != null)
                        {
                            commonMstData.VoucherSeriesText = subXele.Attribute("VoucherSeriesText").Value;
                        }

                        // Records with GroupId 0 take their group from an entry already in the
                        // list whose Id equals their ParentId, so the parent has to appear earlier
                        // in the XML; otherwise Group stays unset.
                        if (commonMstData.GroupId == 0)
                        {
                            // This is always true at this point, because of the placeholder added
                            // above.
                            if (_LoginMstDataList.Count > 0)
                            {
                                // The search covers the whole list, not only records of the same
                                // type, and the first match is used. Example: record MstId 10 with
                                // GroupId 3, then record MstId 11 with ParentId 10 and GroupId 0.
                                // Record 11 gets a Group with Id 10 and record 10's Name. Record
                                // 10 skips this step because its GroupId is not 0.
                                var typeMstGroup = _LoginMstDataList.Where(x => x.Id.Equals(commonMstData.ParentId)).ToList();
                                if (typeMstGroup != null && typeMstGroup.Count > 0)
                                {
                                    // Only Id and Name are copied into a new MstType, so Group
                                    // does not point at the parent record itself.
                                    MstType typeMst = new MstType();
                                    typeMst.Id = typeMstGroup[0].Id;
                                    typeMst.Name = typeMstGroup[0].Name;

                                    commonMstData.Group = typeMst;
                                }
                            }
                        }

                        // Records are appended in document order after the placeholder. Index n
                        // therefore holds the nth record read overall, counted across all types.
                        _LoginMstDataList.Add(commonMstData);
                    }
                }
            }
            catch (Exception ex)
            {
                // The warning dialog is modal, so the method returns only after the dialog closes.
                // It then hands back whatever was added before the failure.
                BrivaVio.DataLibCustomMessageBox msg = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Warning, ex.Message);
                msg.ShowDialog();
            }
            // The returned reference is the shared static list. A later call to either loader
            // clears it under any caller that still holds it.
            return _LoginMstDataList;
        }

        /// <summary>
        /// EffectiveFrom, TaxClassId and TaxRateId are all required. There is no catch here, so a
        /// missing attribute or an unparsable date reaches the caller.
        /// </summary>
        public static ProductTaxesData GetTaxesData(XElement dataXEle)
        {
            ListHelper h = new ListHelper();
            ProductTaxesData data = new ProductTaxesData();

            // Convert.ToDateTime parses using the current culture.
            data.EffectiveFrom = Convert.ToDateTime(dataXEle.Attribute("EffectiveFrom").Value);
            // The attribute text is passed unchanged to ListHelper.GetCommonMstData, which does
            // the lookup. How an unknown id is treated is decided there.
            data.TaxClass = h.GetCommonMstData(dataXEle.Attribute("TaxClassId").Value);
            data.TaxRate = h.GetCommonMstData(dataXEle.Attribute("TaxRateId").Value);

            return data;
        }

        /// <summary>
        /// VoucherTypeId is required and is resolved through ListHelper in the same way. A missing
        /// attribute throws to the caller.
        /// </summary>
        public static ApplicableVoucherTypeData GetApplicableVoucherTypesData(XElement dataXEle)
        {
            ListHelper h = new ListHelper();
            ApplicableVoucherTypeData data = new ApplicableVoucherTypeData();

            data.VoucherType = h.GetCommonMstData(dataXEle.Attribute("VoucherTypeId").Value);

            return data;
        }

        /// <summary>
        /// Both attributes are optional and read independently. An element with only BranchName
        /// yields a branch that has that name and whatever Id the constructor left.
        /// </summary>
        public static AccountsMstApplicableBranchesData GetApplicableBranchesData(XElement dataXEle)
        {
            ListHelper h = new ListHelper();
            AccountsMstApplicableBranchesData data = new AccountsMstApplicableBranchesData();

            // Branch is written to without a null check, so this relies on the constructor of
            // AccountsMstApplicableBranchesData creating it.
            if (dataXEle.Attribute("BranchId") != null)
                data.Branch.Id = Convert.ToInt64(dataXEle.Attribute("BranchId").Value);

            if (dataXEle.Attribute("BranchName") != null)
                data.Branch.Name = dataXEle.Attribute("BranchName").Value;

            return data;
        }

        /// <summary>
        /// Returns the first DescriptionAttribute text, or the plain name when there is none; a
        /// value with no named member, such as a combination of flags, also falls back to ToString.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            // GetField looks up the member by its ToString name. Example: a member marked
            // [Description("Sales Bill")] returns "Sales Bill", and a member without the attribute
            // returns its own name.
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                // Inherited attributes are not searched, because the flag is false, and only the
                // first description found is used.
                DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Length > 0)
                {
                    return attributes[0].Description;
                }
            }
            // This fallback also applies when the member exists but carries no
            // DescriptionAttribute.
            return value.ToString();
        }

        /// <summary>
        /// Returns an empty string when the value has no Module member or no description;
        /// exceptions are swallowed.
        /// </summary>
        public static string GetModuleEnumDescriptionByGivenId(int value)
        {
            // Example: for an id that names a Module member with a Description, that text is
            // returned. An id with no Module member returns an empty string.
            try
            {
                // Enum.ToObject accepts any int, including one with no named member. Undefined ids
                // are therefore filtered out only by the exception further down.
                var intToEnum = Enum.ToObject(typeof(TalleTor.LandevelEnums.Module), value);
                if (intToEnum != null)
                {
                    // Enum.GetName returns null for an undefined value, so GetField throws and the
                    // catch above turns that into an empty string.
                    FieldInfo field = Enum.ToObject(typeof(TalleTor.LandevelEnums.Module), value).GetType().GetField(Enum.GetName(typeof(TalleTor.LandevelEnums.Module), intToEnum));
                    if (field != null)
                    {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

                        if (attributes != null && attributes.Length > 0)
                        {
                            return attributes[0].Description;
                        }
                    }
                }
            }
            catch { }
            // Reached when the member has no description and also after any swallowed exception.
            return string.Empty;
        }

        /// <summary>
        /// Reads from _LoginMstDataList, so AddMstDataToLogin must run first; rows whose MstId is
        /// not already in that list are skipped silently.
        /// </summary>
        public static List<TaxRatesData> GetTaxRatesDataList(XElement dataXEle)
        {
            // A new list is built on every call and is not stored in _taxRatesDataList. A caller
            // that wants it there has to assign it.
            List<TaxRatesData> dataList = new List<TaxRatesData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                // MstId is converted inside the predicate, once per entry compared, so a row
                // without MstId throws as soon as the search runs. Example: a row with MstId 40 is
                // kept only if a record with Id 40 was loaded, and the first such record becomes
                // BaseData.
                var list = _LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("MstId").Value))).ToList();
                if (list != null && list.Count > 0)
                {
                    TaxRatesData data = new TaxRatesData();
                    data.BaseData = list[0];
                    // There is no catch here. A missing required attribute or non-numeric text
                    // throws and discards the whole result, including rows already parsed.
                    data.TaxTypeId = Convert.ToInt32(xele.Attribute("TaxTypeId").Value);
                    // CustomsDuty, AddlDuty and OnMRP are optional and stay at their defaults when
                    // absent; the other rate and account attributes are required and throw when
                    // missing.
                    if (xele.Attribute("CustomsDutyRate") != null)
                        data.CustomsDutyRate = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                    data.BEDRate = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    data.STRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
                    data.EdCessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                    data.SHEdCessRate = Convert.ToDecimal(xele.Attribute("SHEdCessRate").Value);
                    if (xele.Attribute("AddlDutyRate") != null)
                        data.AddlDutyRate = Convert.ToDecimal(xele.Attribute("AddlDutyRate").Value);
                    data.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
                    data.CSTRate = Convert.ToDecimal(xele.Attribute("CSTRate").Value);
                    if (xele.Attribute("OnMRP") != null)
                        data.OnMRP = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("OnMRP").Value));
                    data.DoesNotPostToPurchaseAccount = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("DoesNotPostToPurchaseAccount").Value));
                    data.DoesNotPostToSalesAccount = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("DoesNotPostToSalesAccount").Value));
                    if (xele.Attribute("CustomsDutyAccountIdForPurchase") != null)
                        data.CustomsDutyAccountIdForPurchase = Convert.ToInt64(xele.Attribute("CustomsDutyAccountIdForPurchase").Value);
                    if (xele.Attribute("CustomsDutyAccountIdForSales") != null)
                        data.CustomsDutyAccountIdForSales = Convert.ToInt64(xele.Attribute("CustomsDutyAccountIdForSales").Value);
                    data.BEDAccountIdForPurchase = Convert.ToInt64(xele.Attribute("BEDAccountIdForPurchase").Value);
                    data.BEDAccountIdForSales = Convert.ToInt64(xele.Attribute("BEDAccountIdForSales").Value);
                    data.ServiceTaxAccountIdForPurchase = Convert.ToInt64(xele.Attribute("ServiceTaxAccountIdForPurchase").Value);
                    data.ServiceTaxAccountIdForSales = Convert.ToInt64(xele.Attribute("ServiceTaxAccountIdForSales").Value);
                    data.EdCessAccountIdForPurchase = Convert.ToInt64(xele.Attribute("EdCessAccountIdForPurchase").Value);
                    data.EdCessAccountIdForSales = Convert.ToInt64(xele.Attribute("EdCessAccountIdForSales").Value);
                    data.SHEdCessAccountIdForPurchase = Convert.ToInt64(xele.Attribute("SHEdCessAccountIdForPurchase").Value);
                    data.SHEdCessAccountIdForSales = Convert.ToInt64(xele.Attribute("SHEdCessAccountIdForSales").Value);
                    if (xele.Attribute("AddlDutyAccountIdForPurchase") != null)
                        data.AddlDutyAccountIdForPurchase = Convert.ToInt64(xele.Attribute("AddlDutyAccountIdForPurchase").Value);
                    if (xele.Attribute("AddlDutyAccountIdForSales") != null)
                        data.AddlDutyAccountIdForSales = Convert.ToInt64(xele.Attribute("AddlDutyAccountIdForSales").Value);
                    data.VATAccountIdForPurchase = Convert.ToInt64(xele.Attribute("VATAccountIdForPurchase").Value);
                    data.VATAccountIdForSales = Convert.ToInt64(xele.Attribute("VATAccountIdForSales").Value);
                    data.CSTAccountIdForPurchase = Convert.ToInt64(xele.Attribute("CSTAccountIdForPurchase").Value);
                    data.CSTAccountIdForSales = Convert.ToInt64(xele.Attribute("CSTAccountIdForSales").Value);

                    // Every child of the row is treated as a GST slab whatever its element name.
                    // FromValue and GSTRate are required on each slab, and CGSTRate and IGSTRate
                    // are optional.
                    if (xele.HasElements)
                    {
                        // RNo numbers the slabs from 1 in document order.
                        int index = 0;
                        foreach (XElement subXele in xele.Elements())
                        {
                            index++;
                            TaxClassGstData gstData = new TaxClassGstData();
                            // Example: two slabs with FromValue 0 and 1000 get RNo 1 and 2.
                            gstData.RNo = index;
                            gstData.FromValue1 = Convert.ToDecimal(subXele.Attribute("FromValue").Value);
                            gstData.GSTRate = Convert.ToDecimal(subXele.Attribute("GSTRate").Value);
                            if (subXele.Attribute("CGSTRate") != null)
                                gstData.CGSTRate = Convert.ToDecimal(subXele.Attribute("CGSTRate").Value);
                            if (subXele.Attribute("IGSTRate") != null)
                                gstData.IGSTRate = Convert.ToDecimal(subXele.Attribute("IGSTRate").Value);
                            // GSTList is added to without a null check, so this depends on the
                            // TaxRatesData constructor creating it.
                            data.GSTList.Add(gstData);
                        }
                    }
                    dataList.Add(data);
                }
            }
            return dataList;
        }

        /// <summary>
        /// Name is not read here, so these entries never match by name in GetIndividualGSTList.
        /// </summary>
        public static List<TaxTypeData> GetTaxTypesDataList(XElement dataXEle)
        {
            // MstId and AddToCost are both required on every child. Nothing is deduplicated, so a
            // repeated MstId yields two entries.
            List<TaxTypeData> dataList = new List<TaxTypeData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                TaxTypeData data = new TaxTypeData();
                data.Id = Convert.ToInt32(xele.Attribute("MstId").Value);
                data.AddToCost = Convert.ToInt32(xele.Attribute("AddToCost").Value);

                dataList.Add(data);
            }
            return dataList;
        }

        public static GeneralSettingsRoundoffSettingsData GetRoundoffAccountSettingsData(XElement dataXEle)
        {
            // Unlike the print and retail helpers, this builds a fresh object on each call. Fields
            // not present in the XML keep the values of a new instance rather than earlier ones.
            GeneralSettingsRoundoffSettingsData RoundOffData = new GeneralSettingsRoundoffSettingsData();
            ListHelper h = new ListHelper();

            // Each child can set any of the fields; when several children carry the same
            // attribute, the last one wins.
            foreach (XElement xele in dataXEle.Elements())
            {
                if (xele.Attribute("DoNotPostToSale") != null)
                {
                    RoundOffData.DoNotPostToSaleAccount = Convert.ToInt32(xele.Attribute("DoNotPostToSale").Value);
                }
                if (xele.Attribute("SalesRoundoffAccountId") != null)
                {
                    // Account ids are passed as raw text to ListHelper.GetPartyMstData, which
                    // resolves them into account data.
                    RoundOffData.SalesRoundoffAccount = h.GetPartyMstData(xele.Attribute("SalesRoundoffAccountId").Value);
                }
                if (xele.Attribute("DoNotPostToPurchase") != null)
                {
                    RoundOffData.DoNotPostToPurchaseAccount = Convert.ToInt32(xele.Attribute("DoNotPostToPurchase").Value);
                }
                if (xele.Attribute("PurchaseRoundoffAccountId") != null)
                {
                    RoundOffData.PurchaseRoundoffAccount = h.GetPartyMstData(xele.Attribute("PurchaseRoundoffAccountId").Value);
                }
            }
            return RoundOffData;
        }
        /// <summary>
        /// Writes into the shared _getGeneralSettingsData and returns that same instance, so
        /// attributes that are absent keep their earlier values.
        /// </summary>
        public static GeneralSettingsRoundoffSettingsData GetPrintSettingsData(XElement dataXEle)
        {
            // With no children, the shared object is returned unchanged. Each flag must be numeric
            // text, and "1" is stored as 1.
            foreach (XElement xele in dataXEle.Elements())
            {
                if (xele.Attribute("PrintOriginalCopyByReprintForAdministrator") != null)
                {
                    _getGeneralSettingsData.PrintOriginalCopyByReprintForAdministrator = Convert.ToInt32(xele.Attribute("PrintOriginalCopyByReprintForAdministrator").Value);
                }
                if (xele.Attribute("NoOfCopiesShouldBeReadOnly") != null)
                {
                    _getGeneralSettingsData.NoOfCopiesShouldBeReadOnly = Convert.ToInt32(xele.Attribute("NoOfCopiesShouldBeReadOnly").Value);
                }
            }

            // This is the same object that RetailSettingDataFillingProcess returns, so print
            // values and retail values end up in one instance.
            return _getGeneralSettingsData;
        }
        /// <summary>
        /// Only RetailSettingsData children are read; ExchangeDays is required on each one, and an
        /// empty ISAllBranches is skipped.
        /// </summary>
        public static GeneralSettingsRoundoffSettingsData RetailSettingDataFillingProcess(XElement dataXEle)
        {
            // The name filter matches only direct children named RetailSettingsData. If there are
            // several, the last one's ExchangeDays is kept.
            foreach (XElement xele in dataXEle.Elements("RetailSettingsData"))
            {
                _getGeneralSettingsData.ExchangeDays = Convert.ToInt32(xele.Attribute("ExchangeDays").Value);

                // Example: "1" sets ISAllBranches to true and "0" to false. An absent or empty
                // attribute leaves the earlier setting in place.
                if (xele.Attribute("ISAllBranches") != null && !string.IsNullOrEmpty(xele.Attribute("ISAllBranches").Value))
                    _getGeneralSettingsData.ISAllBranches = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("ISAllBranches").Value));

            }
            return _getGeneralSettingsData;
        }

        /// <summary>
        /// Flat layout: every child is a record of its own; the type name comes from MstType.xml,
        /// and Group is never resolved here.
        /// </summary>
        public static List<CommonMstData> AddMstDataToLoginTrailVersion(XElement mstDataXElement)
        {
            // This loader fills the same _LoginMstDataList as AddMstDataToLogin, so whichever ran
            // last decides the contents. It also puts the empty placeholder at index 0.
            if (_LoginMstDataList == null)
            {
                _LoginMstDataList = new List<CommonMstData>();
            }
            else if (_LoginMstDataList.Count > 0)
            {
                _LoginMstDataList.Clear();
            }

            try
            {
                _LoginMstDataList.Add(new CommonMstData());

                // Here the direct children are the records themselves, and each carries its own
                // TypeId. AddMstDataToLogin instead reads records nested under type elements.
                foreach (XElement xele in mstDataXElement.Elements())
                {
                    int typeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                    // MstType.xml is loaded again for every record; when several types share a
                    // TypeId, the last name found wins, and when none matches the name stays
                    // empty.
                    XElement mstTypeXEle = new TrailVersionHelper().GetXElementDataByGivenTableName("MstType.xml");
                    // Descendants also reaches nested elements, and each one must carry TypeId or
                    // the conversion throws into the catch below. Example: a record with TypeId 7
                    // takes the TypeName of the last MstType.xml element whose TypeId is 7.
                    var typeList = mstTypeXEle.Descendants().Where(x => Convert.ToInt32(x.Attribute("TypeId").Value).Equals(typeId)).ToList();
                    string typeName = string.Empty;
                    foreach (XElement typeXele in typeList)
                    {
                        typeName = typeXele.Attribute("TypeName").Value;
                    }

                    CommonMstData commonMstData = new CommonMstData();
                    commonMstData.Id = Convert.ToInt64(xele.Attribute("MstId").Value);
                    commonMstData.Name = xele.Attribute("Name").Value;
                    commonMstData.TypeId = typeId;
                    commonMstData.TypeName = typeName;
                    commonMstData.ParentId = Convert.ToInt64(xele.Attribute("ParentId").Value);
                    commonMstData.Code = xele.Attribute("Code").Value;
                    commonMstData.Description = xele.Attribute("Description").Value;
                    commonMstData.Inactive = Convert.ToInt32(xele.Attribute("Inactive").Value);
                    // RoleId and VoucherSeriesText are not read here, so records loaded this way
                    // keep the defaults for those fields.
                    commonMstData.GroupId = Convert.ToInt32(xele.Attribute("GroupId").Value);

                    _LoginMstDataList.Add(commonMstData);
                }
            }
            catch (Exception ex)
            {
                // As in AddMstDataToLogin, the failure is shown in a modal warning and the partly
                // filled list is returned.
                BrivaVio.DataLibCustomMessageBox msg = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Warning, ex.Message);
                msg.ShowDialog();
            }
            return _LoginMstDataList;
        }

        /// <summary>
        /// Starts empty. GetTaxRatesDataList does not write here, so this holds whatever a caller
        /// last assigned.
        /// </summary>
        public static List<TaxRatesData> _taxRatesDataList = new List<TaxRatesData>();
        /// <summary>
        /// Created once and written by GetPrintSettingsData and RetailSettingDataFillingProcess.
        /// Its values last across calls until overwritten.
        /// </summary>
        public static GeneralSettingsRoundoffSettingsData _getGeneralSettingsData = new GeneralSettingsRoundoffSettingsData();
        public static bool _generateBRSStatement = false;
        public static BRSHeaderData _brsHeaderData = new BRSHeaderData();
        public static List<FusilMenuItemData> _FusilMenuItemDataList = new List<FusilMenuItemData>();
        /// <summary>
        /// The same list as _FusilMenuItemDataList, under the name that the Landevel screens use.
        /// </summary>
        public static List<LandevelMenuItemData> _LandevelMenuItemDataList { get { return _FusilMenuItemDataList; } }
        public static string _lCodeId = string.Empty;
        public static string _branchCodeId = string.Empty;
        public static string _userCodeId = string.Empty;
        public static string _vs = string.Empty;
        public static int _approval = 0;
        public static string _dataBaseMode = string.Empty;

        /// <summary>
        /// These lists start empty and are not filled by any method in this class.
        /// </summary>
        public static List<UserRequiredBranchesData> _userRequiredBranchesList = new List<UserRequiredBranchesData>();
        public static List<DiscStructureMstData> _discStructureMstDataList = new List<DiscStructureMstData>();
        public static List<DiscStructureMstData> _comboDiscStructureMstDataList = new List<DiscStructureMstData>();


        public static List<TaxTypeData> _AddToCostTaxTypesList = new List<TaxTypeData>();
        public static bool _WindowFullScreenOn = false;
        public static bool _viewTransactionClicked = false;
        public static bool _EditTransactionClicked = false;
        public static bool _VehicleMstListPrepared = false;

        /// <summary>
        /// Starts null, unlike the list fields next to it.
        /// </summary>
        public static XElement _VehicleMstXEle = null;

        public static List<VehicleMstData> _LoginVehicleMstDataList = new List<VehicleMstData>();

        public static bool _isThreadCompleted = false;

        /// <summary>
        /// Fixed date, presumably used as an unset value; it is parsed with the current culture.
        /// </summary>
        public static DateTime _defaultDate = Convert.ToDateTime("1800-01-01");

        #region CommonMstListVariables

        /// <summary>
        /// Created non-null when the class is initialized. After either loader runs, index 0 holds
        /// the empty placeholder and the real records follow it.
        /// </summary>
        public static List<CommonMstData> _LoginMstDataList = new List<CommonMstData>();
        public static List<String> _AppConfigModulesList = new List<String>();

        public static List<DashBoardConfigurationData> _dashBoardConfigDataList = new List<DashBoardConfigurationData>();
        #endregion CommonMstListVariables

        #region DashBoardConfigData
        public static bool _branelorShow = false;
        public static bool _valueShow = false;
        public static bool _commissionShow = false;
        public static int _sortByName = 0;
        #endregion DashBoardConfigData

        public static XElement reportXElement = null;
        public static long _loginShiftIdGeneral = 0;
        public static bool _isSession = false;
        /// <summary>
        /// A single space, not an empty string.
        /// </summary>
        public static string voucherChar = " ";
        public static string _syncExeFilePath = string.Empty;
        /// <summary>
        /// Both dates are read from DateTime.Now when the class is first initialized. Until
        /// assigned, they hold that moment rather than a company period.
        /// </summary>
        public static DateTime _companyFromDate = DateTime.Now;
        public static DateTime _companyToDate = DateTime.Now;
        /// <summary>
        /// Starts as an empty CommonMstData rather than null.
        /// </summary>
        public static CommonMstData _newlyCreatedMstData = new CommonMstData();

        public static bool isLCodeId = true;
        public static bool modifyBarcodeAttributes = false;
        public static bool modifyRatios = false;
        public static bool _isDBLevelModuleWiseMenuGetting = false;

        /// <summary>
        /// A separate list from _LoginMstDataList; neither loader writes to it.
        /// </summary>
        public static List<CommonMstData> LoginSessionMstList = new List<CommonMstData>();
        public static string LoginMstGetting = string.Empty;
        public static bool DisableAdvGrid = false;


        public static int IsZRA = 0;
        public static int IsVEFD = 0;
        public static List<CommonMstData> _StatesList = new List<CommonMstData>();
        public static bool IsPLUASBarcode = false;
        public static string WebServiceURL = "https://api.example/";
        public static string ServerConnectionString = String.Empty;
    }
}

/*
 * Keeps the logged-in session's settings, counters and loaded master data as public static fields,
 * so every caller in the process reads and writes one shared copy. Its methods turn XML elements
 * into data objects. AddMstDataToLogin, or AddMstDataToLoginTrailVersion, clears and refills
 * _LoginMstDataList. GetTaxRatesDataList then resolves each tax rate against that list, so one of
 * the two loaders must run first. GetPrintSettingsData writes into the shared
 * _getGeneralSettingsData rather than a new object. Parse errors inside the two master loaders are
 * shown in a dialog and then swallowed; every other parser lets exceptions reach its caller.
 */
using PrivoLia.TransactionsModel;
using BrivaVio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The class has no constructor, so every field starts at its initializer or language default.
    /// It changes only when some caller assigns it, and the change is visible to all other callers
    /// at once.
    /// </summary>
    public static class LoginUserSession
    {
        #region Variables

        /// <summary>
        /// Variable holds the ServerMachineId
        /// </summary>
        public static string _serverMachineId = string.Empty;

        /// <summary>
        /// Variable holds the login user Name
        /// </summary>
        public static string _userName = string.Empty;

        /// <summary>
        /// Variable holds the login user Password
        /// </summary>
        public static string _userPassword = string.Empty;

        /// <summary>
        /// Variable holds the Module Id
        /// </summary>
        public static int _moduleId = 0;

        /// <summary>
        /// Database Id
        /// </summary>
        public static int _databaseId = 0;

        /// <summary>
        /// With no initializer, this count and the two below read 0 until something assigns them.
        /// </summary>
        public static int _lanUsers;

        public static int _onLineUsers;

        public static int _mobileUsers;

        /// <summary>
        /// Variable holds the maximum Discount rate
        /// </summary>
        public static decimal _userMaxDiscRate = 0;

        /// <summary>
        /// Variable holds the login user Voucher Series Text
        /// </summary>
        public static string _userVoucherSeriesText = string.Empty;

        /// <summary>
        /// Variable holds the Application Screen Size in form of string
        /// </summary>
        public static string _appScreenSize = string.Empty;

        /// <summary>
        /// Variable holds the Application Font Type in form of string
        /// </summary>
        public static string _appFontType = string.Empty;

        /// <summary>
        /// Variable holds the Application Font Style in form of string
        /// </summary>
        public static string _appFontStyle = string.Empty;

        /// <summary>
        /// Variable holds the Application Font Size in form of integer
        /// </summary>
        public static int _appFontSize = 12;

        /// <summary>
        /// Variable holds the Application's date format in form of string
        /// </summary>
        public static string _dateFormat = string.Empty;

        /// <summary>
        /// Variable holds the Quantity decimal places
        /// </summary>
        public static int _qtyDecimalPlaces = 0;

        /// <summary>
        /// Variable holds the Rate decimal places
        /// </summary>
        public static int _rateDecimalPlaces = 0;

        /// <summary>
        /// Variable holds the Amount decimal places
        /// </summary>
        public static int _amountDecimalPlaces = 0;

        /// <summary>
        /// Variable holds the Amount Format
        /// </summary>
        public static string _amountFormat = string.Empty;

        /// <summary>
        /// User Variable holds the Log-in user id
        /// </summary>
        public static int _loginUserId = 0;

        /// <summary>
        /// Variable holds the Current _userId
        /// </summary>
        public static long _userId = 0;

        /// <summary>
        /// Variable holds the Current _userRoleId
        /// </summary>
        public static long _userRoleId = 0;

        /// <summary>
        /// These edit-flow flags and ids start at false, empty or 0. No method in this class reads
        /// or sets them, so their meaning rests wholly on the code that assigns them.
        /// </summary>
        public static bool refreshClicked = false;

        public static bool openParentWindow = false;

        public static bool editTransactionFromReport = false;

        public static string voucherSeries = string.Empty;

        public static int voucherNo = 0;

        public static long editMasterId = 0;

        public static long _localMstId = 0;

        /// <summary>
        /// No of pairs in a pack
        /// </summary>
        public static int _noofPairsInAPack = 24;

        /// <summary>
        /// Starts null and no method here assigns it, so readers must check for null before walking
        /// it.
        /// </summary>
        public static XElement reportXElement = null;

        //IntegrationMode --#M0423

        public static IntegrationMode _integrationMode;

        //variable holds app config file mode --#GSS04
        public static int _appConfigFileMode = 0;

        /// <summary>
        /// Has no initializer, so it stays null until assigned; none of the parsing methods here
        /// fill it.
        /// </summary>
        public static XElement _itemMstDataXEle;

        #endregion

        #region XMLReadMethods

        /// <summary>
        /// Method fills the MstDataList from the given xelement
        /// </summary>
        /// <param name="mstDataXElement"></param>
        public static List<CommonMstData> AddMstDataToLogin(XElement mstDataXElement)
        {
            // The field is public and could have been set to null, so it is recreated in that
            // case. Otherwise Clear keeps the same list instance, so any code already holding a
            // reference to it sees the refilled contents.
            if (_LoginMstDataList == null)
            {
                _LoginMstDataList = new List<CommonMstData>();
            }
            else if (_LoginMstDataList.Count > 0)
            {
                _LoginMstDataList.Clear();
            }

            // A missing required attribute throws NullReferenceException on .Value, and bad text
            // throws FormatException. Either one ends the loop, shows the message and returns the
            // list filled up to the item that failed.
            try
            {
                //Dummy CommonMstData for setting the parent id 
                _LoginMstDataList.Add(new CommonMstData());

                // Set once per outer type element and copied into every item nested under it.
                int typeId = 0;
                string typeName = string.Empty;

                // Expected shape: root, then type elements carrying TypeId and TypeName, then item
                // elements. Each item must carry MstId, Name, ParentId, Code, Description,
                // Inactive and GroupId; RoleId and VoucherSeriesText are optional.
                foreach (var xeletype in mstDataXElement.Elements())
                {
                    typeId = Convert.ToInt32(xeletype.Attribute("TypeId").Value);
                    typeName = xeletype.Attribute("TypeName").Value;
                    foreach (var xele in xeletype.Elements())
                    {
                        var data = new CommonMstData();
                        data.Id = Convert.ToInt64(xele.Attribute("MstId").Value);
                        data.Name = xele.Attribute("Name").Value;
                        data.TypeId = typeId;
                        data.TypeName = typeName;
                        data.ParentId = Convert.ToInt64(xele.Attribute("ParentId").Value);
                        data.Code = xele.Attribute("Code").Value;
                        data.Description = xele.Attribute("Description").Value;
                        data.Inactive = Convert.ToInt32(xele.Attribute("Inactive").Value);
                        data.GroupId = Convert.ToInt32(xele.Attribute("GroupId").Value);

                        // Optional attribute; when it is absent, RoleId keeps whatever value the
                        // new CommonMstData starts with.
                        if (xele.Attribute("RoleId") != null)
                            data.RoleId = Convert.ToInt32(xele.Attribute("RoleId").Value);

                        //VoucherSeriesText - check whether xml attribute is available
                        if (xele.Attribute("VoucherSeriesText") != null)
                        {
                            data.VoucherSeriesText = xele.Attribute("VoucherSeriesText").Value;
                        }

                        // Items with GroupId 0 take their Group from the first entry already in
                        // the list whose Id equals their ParentId. Because the search only sees
                        // entries added earlier, the parent must come earlier in the XML. For
                        // example, an item with MstId 5 followed later by an item with ParentId 5
                        // gives the later item a Group of Id 5 and the first item's Name. If the
                        // parent comes later, Group is left as constructed.
                        if (data.GroupId == 0)
                        {
                            if (_LoginMstDataList.Count > 0)
                            {
                                //Set the group object
                                var groupDataList = _LoginMstDataList.Where(x => x.Id.Equals(data.ParentId)).ToList();
                                if (groupDataList != null && groupDataList.Count > 0)
                                {
                                    MstType objMstType = new MstType();
                                    objMstType.Id = groupDataList[0].Id;
                                    objMstType.Name = groupDataList[0].Name;
                                    data.Group = objMstType;
                                }
                            }
                        }
                        // Every parsed item is added, whether or not a parent group was found.
                        _LoginMstDataList.Add(data);
                    }

                }

            }
            catch (Exception ex)
            {
                // ShowDialog blocks until the user closes the box, and the exception is then
                // dropped instead of rethrown.
                new DataLibCustomMessageBox(MessageType.Info, ex.Message).ShowDialog();
            }
            // Returns the same instance held in _LoginMstDataList, not a copy.
            return _LoginMstDataList;
        }

        /// <summary>
        /// EffectiveFrom, TaxClassId and TaxRateId are all required; a missing one throws. There is
        /// no try block, so the error reaches the caller. Convert.ToDateTime parses using the
        /// current culture.
        /// </summary>
        public static ProductTaxesData GetTaxesData(XElement dataXEle)
        {
            ListHelper objListHelper = new ListHelper();

            var objProductTaxesData = new ProductTaxesData();

            objProductTaxesData.EffectiveFrom = Convert.ToDateTime(dataXEle.Attribute("EffectiveFrom").Value);
            objProductTaxesData.TaxClass = objListHelper.GetCommonMstData(dataXEle.Attribute("TaxClassId").Value);
            objProductTaxesData.TaxRate = objListHelper.GetCommonMstData(dataXEle.Attribute("TaxRateId").Value);

            return objProductTaxesData;
        }

        /// <summary>
        /// Only VoucherTypeId is read; its string value goes unparsed to ListHelper for resolving.
        /// </summary>
        public static ApplicableVoucherTypeData GetApplicableVoucherTypesData(XElement dataXEle)
        {
            ListHelper objListHelper = new ListHelper();
            var objApplicableVoucherTypesData = new ApplicableVoucherTypeData();
            objApplicableVoucherTypesData.VoucherType = objListHelper.GetCommonMstData(dataXEle.Attribute("VoucherTypeId").Value);
            return objApplicableVoucherTypesData;
        }

        /// <summary>
        /// Both attributes are optional and set fields on Branch, so Branch must already be
        /// non-null after the data object is constructed. Absent attributes leave Branch's Id and
        /// Name as constructed.
        /// </summary>
        public static AccountsMstApplicableBranchesData GetApplicableBranchesData(XElement dataXEle)
        {
            ListHelper objListHelper = new ListHelper();
            var objAccountsMstApplicableBranchesData = new AccountsMstApplicableBranchesData();
            if (dataXEle.Attribute("BranchId") != null)
                objAccountsMstApplicableBranchesData.Branch.Id = Convert.ToInt64(dataXEle.Attribute("BranchId").Value);
            if (dataXEle.Attribute("BranchName") != null)
                objAccountsMstApplicableBranchesData.Branch.Name = dataXEle.Attribute("BranchName").Value;

            return objAccountsMstApplicableBranchesData;
        }

        /// <summary>
        /// Looks up the enum field by the name ToString gives. A defined member with a
        /// [Description] returns that text, and one without returns its name. An undefined value
        /// such as 7, or a flags combination such as "A, B", has no field of that name, so GetField
        /// returns null and the ToString text comes back unchanged.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Length > 0)
                {
                    return attributes[0].Description;
                }
            }
            return value.ToString();
        }

        //Get module name by given id
        public static string GetModuleEnumDescriptionByGivenId(int value)
        {
            try
            {
                object obj = Enum.ToObject(typeof(Module), value);
                if (obj != null)
                {
                    // For an id with no Module member, Enum.GetName returns null and
                    // GetField(null) throws ArgumentNullException. The empty catch below turns
                    // that into the empty-string result.
                    System.Reflection.FieldInfo moduleType = Enum.ToObject(typeof(Module), value).GetType().GetField(Enum.GetName(typeof(Module), obj));

                    if (moduleType != null)
                    {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])moduleType.GetCustomAttributes(typeof(DescriptionAttribute), false);

                        if (attributes != null && attributes.Length > 0)
                        {
                            return attributes[0].Description;
                        }
                    }
                }
            }
            catch {
                // if value is outside the enum, 
                //then ToObject() method will throw an exception 
                //to avoid the error, just used a catch exception
                //then just reutrn empty string
            }
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Get TaxRatesData from XML sent from server side to client
        /// </summary>
        /// <param name="dataXEle"></param>
        /// <returns></returns>
        public static List<TaxRatesData> GetTaxRatesDataList(XElement dataXEle)
        {
            // Needs _LoginMstDataList loaded first. Each child whose MstId matches no loaded entry
            // is skipped without error; otherwise the first match becomes BaseData. There is no
            // try block, so a missing required attribute or unparsable number throws to the
            // caller. Decimals parse with the current culture.
            var taxRatesDataList = new List<TaxRatesData>();
            List<CommonMstData> taxRateList;
            TaxRatesData taxRateData;
            TaxClassGstData gstData; int count = 0;
            foreach (var xele in dataXEle.Elements())
            {
                // The MstId text is parsed inside the predicate, so it is converted again for
                // every list entry compared.
                taxRateList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("MstId").Value))).ToList();

                if (taxRateList != null && taxRateList.Count > 0)
                {
                    taxRateData = new TaxRatesData();
                    taxRateData.BaseData = taxRateList[0];
                    taxRateData.TaxTypeId = Convert.ToInt32(xele.Attribute("TaxTypeId").Value);

                    if (xele.Attribute("CustomsDutyRate") != null)
                        taxRateData.CustomsDutyRate = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);

                    taxRateData.BEDRate = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    taxRateData.STRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
                    taxRateData.EdCessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                    taxRateData.SHEdCessRate = Convert.ToDecimal(xele.Attribute("SHEdCessRate").Value);

                    if (xele.Attribute("AddlDutyRate") != null)
                        taxRateData.AddlDutyRate = Convert.ToDecimal(xele.Attribute("AddlDutyRate").Value);

                    taxRateData.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
                    taxRateData.CSTRate = Convert.ToDecimal(xele.Attribute("CSTRate").Value);

                    if (xele.Attribute("OnMRP") != null)
                        taxRateData.OnMRP = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("OnMRP").Value));

                    // These flags must be integer text: "1" gives true and "0" gives false. Text
                    // such as "true" fails in Convert.ToInt32 with FormatException.
                    taxRateData.DoesNotPostToPurchaseAccount = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("DoesNotPostToPurchaseAccount").Value));
                    taxRateData.DoesNotPostToSalesAccount = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("DoesNotPostToSalesAccount").Value));

                    if (xele.Attribute("CustomsDutyAccountIdForPurchase") != null)
                        taxRateData.CustomsDutyAccountIdForPurchase = Convert.ToInt64(xele.Attribute("CustomsDutyAccountIdForPurchase").Value);
                    if (xele.Attribute("CustomsDutyAccountIdForSales") != null)
                        taxRateData.CustomsDutyAccountIdForSales = Convert.ToInt64(xele.Attribute("CustomsDutyAccountIdForSales").Value);

                    taxRateData.BEDAccountIdForPurchase = Convert.ToInt64(xele.Attribute("BEDAccountIdForPurchase").Value);
                    taxRateData.BEDAccountIdForSales = Convert.ToInt64(xele.Attribute("BEDAccountIdForSales").Value);

                    taxRateData.ServiceTaxAccountIdForPurchase = Convert.ToInt64(xele.Attribute("ServiceTaxAccountIdForPurchase").Value);
                    taxRateData.ServiceTaxAccountIdForSales = Convert.ToInt64(xele.Attribute("ServiceTaxAccountIdForSales").Value);

                    taxRateData.EdCessAccountIdForPurchase = Convert.ToInt64(xele.Attribute("EdCessAccountIdForPurchase").Value);
                    taxRateData.EdCessAccountIdForSales = Convert.ToInt64(xele.Attribute("EdCessAccountIdForSales").Value);

                    taxRateData.SHEdCessAccountIdForPurchase = Convert.ToInt64(xele.Attribute("SHEdCessAccountIdForPurchase").Value);
                    taxRateData.SHEdCessAccountIdForSales = Convert.ToInt64(xele.Attribute("SHEdCessAccountIdForSales").Value);

                    if (xele.Attribute("AddlDutyAccountIdForPurchase") != null)
                        taxRateData.AddlDutyAccountIdForPurchase = Convert.ToInt64(xele.Attribute("AddlDutyAccountIdForPurchase").Value);
                    if (xele.Attribute("AddlDutyAccountIdForSales") != null)
                        taxRateData.AddlDutyAccountIdForSales = Convert.ToInt64(xele.Attribute("AddlDutyAccountIdForSales").Value);

                    taxRateData.VATAccountIdForPurchase = Convert.ToInt64(xele.Attribute("VATAccountIdForPurchase").Value);
                    taxRateData.VATAccountIdForSales = Convert.ToInt64(xele.Attribute("VATAccountIdForSales").Value);

                    taxRateData.CSTAccountIdForPurchase = Convert.ToInt64(xele.Attribute("CSTAccountIdForPurchase").Value);
                    taxRateData.CSTAccountIdForSales = Convert.ToInt64(xele.Attribute("CSTAccountIdForSales").Value);

                    //GST
                    if (xele.HasElements)
                    {
                        // Reset per tax rate, so RNo numbers each rate's slabs 1, 2, 3 in XML
                        // order instead of continuing across rates.
                        count = 0;
                        foreach (var xele1 in xele.Elements())
                        {
                            count = count + 1;
                            gstData = new TaxClassGstData();
                            gstData.RNo = count;
                            gstData.FromValue1 = Convert.ToDecimal(xele1.Attribute("FromValue").Value);
                            gstData.GSTRate = Convert.ToDecimal(xele1.Attribute("GSTRate").Value);

                            if (xele1.Attribute("CGSTRate") != null)
                                gstData.CGSTRate = Convert.ToDecimal(xele1.Attribute("CGSTRate").Value);
                            if (xele1.Attribute("IGSTRate") != null)
                                gstData.IGSTRate = Convert.ToDecimal(xele1.Attribute("IGSTRate").Value);

                            taxRateData.GSTList.Add(gstData);
                        }
                    }
                    taxRatesDataList.Add(taxRateData);
                }
            }
            return taxRatesDataList;
        }

        /// <summary>
        /// Get TaxTypesData from XML sent from server side to client
        /// </summary>
        /// <param name="dataXEle"></param>
        /// <returns></returns>
        public static List<TaxTypeData> GetTaxTypesDataList(XElement dataXEle)
        {
            // Builds one entry per child with no lookup or filtering. MstId is parsed as Int32
            // here, so an id beyond the Int32 range throws OverflowException, where the other
            // parsers read ids as Int64.
            var taxTypesList = new List<TaxTypeData>();
            TaxTypeData taxTypeData;

            foreach (var xele in dataXEle.Elements())
            {
                taxTypeData = new TaxTypeData();
                taxTypeData.Id = Convert.ToInt32(xele.Attribute("MstId").Value);
                taxTypeData.AddToCost = Convert.ToInt32(xele.Attribute("AddToCost").Value);
                taxTypesList.Add(taxTypeData);

            }
            return taxTypesList;
        }

        /// <summary>
        /// Returns a fresh object on each call. Every child is scanned and each attribute it
        /// carries overwrites the earlier value, so the last child with a given attribute wins.
        /// Attributes that never appear keep the object's initial values.
        /// </summary>
        public static GeneralSettingsRoundoffSettingsData GetRoundoffAccountSettingsData(XElement dataXEle)
        {
            var gRoundoffSettingsData = new GeneralSettingsRoundoffSettingsData();
            foreach (XElement xele in dataXEle.Elements())
            {
                if (xele.Attribute("DoNotPostToSale") != null)
                {
                    gRoundoffSettingsData.DoNotPostToSaleAccount = Convert.ToInt32(xele.Attribute("DoNotPostToSale").Value);
                }
                if (xele.Attribute("SalesRoundoffAccountId") != null)
                {
                    gRoundoffSettingsData.SalesRoundoffAccount = new ListHelper().GetPartyMstData(xele.Attribute("SalesRoundoffAccountId").Value);
                }
                if (xele.Attribute("DoNotPostToPurchase") != null)
                {
                    gRoundoffSettingsData.DoNotPostToPurchaseAccount = Convert.ToInt32(xele.Attribute("DoNotPostToPurchase").Value);
                }
                if (xele.Attribute("PurchaseRoundoffAccountId") != null)
                {
                    gRoundoffSettingsData.PurchaseRoundoffAccount = new ListHelper().GetPartyMstData(xele.Attribute("PurchaseRoundoffAccountId").Value);
                }
            }
            return gRoundoffSettingsData;
        }

        //Function to get PrintSettingsData from xml

        #region POPrintSettings

        public static GeneralSettingsRoundoffSettingsData GetPrintSettingsData(XElement dataXEle)
        {           
            // Writes into the shared static _getGeneralSettingsData and returns that same
            // instance. An attribute absent from this call keeps the value from an earlier call,
            // and every holder of the returned reference sees later changes. The field is declared
            // further down, but static initializers run before any static method, so it is already
            // created here unless someone has set it to null.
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
            return _getGeneralSettingsData;
        }

        #endregion

        /// <summary>
        /// The single instance that GetPrintSettingsData fills and returns; because it is public,
        /// any caller may also change it directly.
        /// </summary>
        public static GeneralSettingsRoundoffSettingsData _getGeneralSettingsData = new GeneralSettingsRoundoffSettingsData();

        /// <summary>
        /// Starts empty; GetTaxRatesDataList builds its own separate list and does not write to
        /// this field.
        /// </summary>
        public static List<TaxRatesData> _taxRatesDataList = new List<TaxRatesData>();

        /// <summary>
        /// Method fills the MstDataList from the given xelement for trail version
        /// </summary>
        /// <param name="mstDataXElement"></param>
        public static List<CommonMstData> AddMstDataToLoginTrailVersion(XElement mstDataXElement)
        {
            // Same reset and placeholder rules as AddMstDataToLogin. Here, though, the XML is
            // flat: each child is an item with its own TypeId, and RoleId, VoucherSeriesText and
            // the parent-group lookup are not handled.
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
                //Dummy CommonMstData for setting the parent id 
                _LoginMstDataList.Add(new CommonMstData());

                foreach (var xele in mstDataXElement.Elements())
                {
                    int typeId = Convert.ToInt32(xele.Attribute("TypeId").Value);

                    //Get type name
                    XElement xeleMstType = new TrailVersionHelper().GetXElementDataByGivenTableName("MstType.xml");
                    var dataList = xeleMstType.Descendants().Where(x => Convert.ToInt32(x.Attribute("TypeId").Value).Equals(typeId)).ToList<XElement>();

                    string typeName = string.Empty;
                    // When several type elements match, the last one's name wins; when none match,
                    // typeName stays empty.
                    foreach (var xElementType in dataList)
                    {
                        typeName = xElementType.Attribute("TypeName").Value;
                    }

                    var data = new CommonMstData();
                    data.Id = Convert.ToInt64(xele.Attribute("MstId").Value);
                    data.Name = xele.Attribute("Name").Value;
                    data.TypeId = typeId;
                    data.TypeName = typeName;
                    data.ParentId = Convert.ToInt64(xele.Attribute("ParentId").Value);
                    data.Code = xele.Attribute("Code").Value;
                    data.Description = xele.Attribute("Description").Value;
                    data.Inactive = Convert.ToInt32(xele.Attribute("Inactive").Value);
                    data.GroupId = Convert.ToInt32(xele.Attribute("GroupId").Value);

                    _LoginMstDataList.Add(data);

                }

            }
            catch (Exception ex)
            {
                // As in AddMstDataToLogin, the dialog shows the error and the partially filled
                // list is returned.
                new DataLibCustomMessageBox(MessageType.Info, ex.Message).ShowDialog();
            }
            return _LoginMstDataList;
        }

        #region Application-Configuration

        /// <summary>
        /// Variable type List dcontains application-Configuration-modules
        /// </summary>
        public static List<string> _AppConfigModulesList = new List<string>();

        //Dashboard settings

        public static List<DashBoardConfigurationData> _dashBoardConfigDataList = new List<DashBoardConfigurationData>();

        /// <summary>
        /// These display flags start false and are not read or set by any method in this class.
        /// </summary>
        public static bool _branelorShow = false;
        public static bool _valueShow = false;
        public static bool _commissionShow = false;

        #endregion

        #region Default-Settings

        /// <summary>
        /// An int rather than a bool; its allowed values depend on the code that assigns it.
        /// </summary>
        public static int _sortByName = 0;

        #region shift mgt login

        /// <summary>
        /// Starts at 0, as does _isSession false, until the shift login code assigns them.
        /// </summary>
        public static long _loginShiftIdGeneral = 0;
        public static bool _isSession = false;

        #endregion

        //UserRequired-Branches
        public static List<UserRequiredBranchesData> _userRequiredBranchesList = new List<UserRequiredBranchesData>();

        //Fill the Discount structure master records after the login
        //This variable holds all Disc masters, later can be filtered from the MasterSelectionWindow...

        public static List<DiscStructureMstData> _discStructureMstDataList = new List<DiscStructureMstData>();
        /// <summary>
        /// Kept separate from _discStructureMstDataList, so filling or clearing one leaves the
        /// other unchanged.
        /// </summary>
        public static List<DiscStructureMstData> _comboDiscStructureMstDataList = new List<DiscStructureMstData>();

        //Issue #SL014
        /// <summary>
        /// Branch code is used to add as a prefix for every Invoice No
        /// All Branches will have a unique Branch code 
        /// All Invoices starts with branch Code_VoucheSeries.VoucherNo
        /// </summary>
        public static string _branchCodeId = string.Empty;

        //#ID044 store Lcode in variable
        public static string _lCodeId = string.Empty;

        //Storing userCode in variable
        public static string _userCodeId = string.Empty;

        //VoucherSeries to be added as prefix to inoivce no.
        public static string _vs = string.Empty;

        //Approval comments
        public static int _approval = 0;

        //DataBaseMode
        public static string _dataBaseMode = string.Empty;

        /// <summary>
        /// Holds TaxTypeData, the type that GetTaxTypesDataList produces, and starts empty.
        /// </summary>
        public static List<TaxTypeData> _AddToCostTaxTypesList = new List<TaxTypeData>();

        #endregion

        /// <summary>
        /// Starts false, like _viewTransactionClicked below; no method here reads it.
        /// </summary>
        public static bool _WindowFullScreenOn = false;

        #region Shop-Requirements

        /// <summary>
        /// list conatins fusil-menu-Items
        /// </summary>
        public static List<FusilMenuItemData> _FusilMenuItemDataList = new List<FusilMenuItemData>();

        #endregion
        public static bool _viewTransactionClicked = false;

        #region Shop-Requirements

        /// <summary>
        /// Starts false; the vehicle XML below starts null and the vehicle list starts empty, and
        /// no method here links the three.
        /// </summary>
        public static bool _VehicleMstListPrepared = false;

        public static XElement _VehicleMstXEle = null;

        public static List<VehicleMstData> _LoginVehicleMstDataList = new List<VehicleMstData>();

        #endregion

        /// <summary>
        /// A plain static bool with no locking or volatile modifier, read and written like every
        /// other field here.
        /// </summary>
        public static bool _isThreadCompleted = false;

        //For totalstocks and Mrp requirement
        public static string voucherChar = " ";

        /// <summary>
        /// Parsed once during static initialization. If the parse threw, the type initializer would
        /// fail and every later use of this class would throw TypeInitializationException.
        /// </summary>
        public static DateTime _defaultDate = Convert.ToDateTime("1800-01-01");

        //XML start up files - for mst
        public static List<CommonMstData> _LoginMstDataList = new List<CommonMstData>();

        #region BRS
        public static bool _generateBRSStatement = false;
        /// <summary>
        /// Created with the class, so it is non-null until something reassigns it.
        /// </summary>
        public static BRSHeaderData _brsHeaderData = new BRSHeaderData();
        #endregion

        #region Sync
        //For opening sync.exe
        public static string _syncExeFilePath = string.Empty;
        /// <summary>
        /// Both dates take the clock reading at type initialization and do not advance afterwards
        /// until assigned.
        /// </summary>
        public static DateTime _companyFromDate = DateTime.Now;
        public static DateTime _companyToDate = DateTime.Now;
        #endregion

        /// <summary>
        /// Starts as an empty CommonMstData rather than null, so readers can dereference it before
        /// any assignment.
        /// </summary>
        public static CommonMstData _newlyCreatedMstData = new CommonMstData();

        public static bool isLCodeId = false;

        /// <summary>
        /// These two flags start false and are not read by any method in this class.
        /// </summary>
        public static bool modifyBarcodeAttributes = false;
        public static bool modifyRatios = false;
    }


}

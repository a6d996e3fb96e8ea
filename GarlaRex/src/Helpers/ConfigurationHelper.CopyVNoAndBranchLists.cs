/*
 * Gathers lookup lists and copy-voucher data for screens in this partial class. Most methods wrap
 * their inputs as attributes in a small XElement request and pass it, with a stored-procedure name
 * and a transaction-type string, to dch.GetResultFromDataBase. They then either return the
 * response string unchanged or parse it and turn each child element into a list item through an lh
 * call. Two methods fill unit pickers instead, reading the Product and Unit properties of the
 * sender's DataContext by reflection. Voucher-number checks and branch lists read LoginUserSession
 * and UserValidationHelper, so they need a logged-in session. Every list-returning method catches
 * any exception and returns what it had gathered so far, which is often an empty list.
 */
#region << Using >>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
#endregion
namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {

        #region Get Section list from selected class
        
        /// <summary>
        /// Sends the class id as the _ClassId attribute of a _ClassData element under a _Class
        /// root. Each child of the response root then yields one entry: its SectionId attribute
        /// goes through lh.GetCommonMstData, and entries are added in response order. If a child
        /// has no SectionId attribute, reading .Value throws and the bare catch ends the loop. The
        /// list then keeps only the sections added before that child.
        /// </summary>
        public List<CommonMstData> GetSectionListfromSelectedClass(long classId)
        {
            List<CommonMstData> lstSection = new List<CommonMstData>();
            List<XElement> HeaderXElements = new List<XElement>();
            try
            {
                XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Class.ToString(),
                                                new XElement(XNameHelper.EMsg_Names._ClassData.ToString(),
                                                new XAttribute(XNameHelper.EMsg_Names._ClassId.ToString(), classId))
                                               );
                string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_ALL_SECTIONLIST_IRRESPECTIVE_OF_SCHOOLS_BASED_ON_SELECTION_OF_CLASS.ToString(),
                                          gopDataXDoc, TransType.Select_All__From__SchoolsXMasterPartyMaster__BasedOnAClassId.ToString());
                // A null or empty response leaves HeaderXElements as the empty list created above,
                // so the loop adds nothing and an empty list is returned.
                if (!string.IsNullOrEmpty(responseStrXDoc))
                {
                    XElement HeaderDataXDoc = XElement.Parse(responseStrXDoc);
                    HeaderXElements = HeaderDataXDoc.Elements().ToList();
                }
                foreach (XElement item in HeaderXElements)
                {
                    // The attribute name is the literal "SectionId" rather than an XNameHelper
                    // name, unlike the bin and location lookups further down.
                    CommonMstData commonMstData = lh.GetCommonMstData(item.Attribute("SectionId").Value);
                    lstSection.Add(commonMstData);
                }
            }
            catch
            {
            }
            return lstSection;
        }

        

        #endregion

        /// <summary>
        /// Looks up the menu item data for reportId, passing the enum through Convert.ToInt32, and
        /// opens that screen by its MenuItemId. Nothing happens when the lookup returns null or no
        /// main window is found. transFMData is dereferenced without a check and outside any try,
        /// so it must not be null.
        /// </summary>
        public void GenerateStatementOfRequiredTransaction(MenuItemId reportId, FusilMenuItemData transFMData)
        {
            FusilMenuItemData fusilMenuItemData1 = lh.GetFusilMenuItemData(Convert.ToInt32(reportId));
            if (fusilMenuItemData1 != null)
            {
                // mwp is used only to test that a main window exists. The screen assignment below
                // goes through a second, separately created MainWindowPanelHelper.
                MainWindowPanel mwp = new MainWindowPanelHelper().GetMainWindow();
                if (mwp != null)
                {
                    // Only a non-null Tag is copied, so a Tag already on the report's menu item
                    // data is kept when transFMData carries none. The copy happens before the
                    // screen is assigned.
                    if (transFMData.Tag != null)
                        fusilMenuItemData1.Tag = transFMData.Tag;
                    new MainWindowPanelHelper().AssignScreenToContentPanel(fusilMenuItemData1.MenuItemId);
                }
            }
        }

        #region Unit Loading Common Process .
        
        /// <summary>
        /// Fills an autocomplete unit box from the product bound to it. The base unit comes first,
        /// followed by each alternative unit whose Id is not already in the list. The box text is
        /// then set to the row's current unit name. sender must be a MyAutocompleteBox: for any
        /// other type the as cast gives null, and reading DataContext throws, because that read
        /// sits outside the try.
        /// </summary>
        public void UnitLoadingProcess(object sender)
        {
            MyAutocompleteBox cbUnit = sender as MyAutocompleteBox;
            Object prodDataContext = cbUnit.DataContext;

            List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
            if (prodDataContext != null)
            {
                try
                {
                    // The DataContext type is not known here, so reflection reads a property named
                    // Product and casts it to ItemMstData. A missing property makes GetProperty
                    // return null, and a wrong type makes the cast fail. Either way it throws into
                    // the empty catch and leaves the list empty.
                    ItemMstData itemMstData = (ItemMstData)prodDataContext.GetType().GetProperty("Product").GetValue(prodDataContext, null);
                    if (itemMstData != null)
                    {
                        // The base unit is added first so it heads the list and is the first Id
                        // that later alternatives are checked against.
                        lstCommonMstData.Add(itemMstData.BaseUnit);
                        if (itemMstData.AlternativeUnitsDataSource != null && itemMstData.AlternativeUnitsDataSource.Count > 0)
                        {
                            foreach (ItemAlternativeUnitsData proAltUnitsData in itemMstData.AlternativeUnitsDataSource)
                            {
                                // Duplicates are removed by Id, not by reference. Example: base
                                // unit Id 5 and alternatives with Ids 5, 7 and 7 give a list
                                // holding Ids 5 and 7, in that order.
                                List<CommonMstData> lstExistsCMData = lstCommonMstData.Where(x => x.Id.Equals(proAltUnitsData.AlternativeUnit.Id)).ToList();
                                if (lstExistsCMData != null && lstExistsCMData.Count == 0)
                                    lstCommonMstData.Add(proAltUnitsData.AlternativeUnit);
                            }
                        }
                        cbUnit.ListBoxSource = lstCommonMstData;
                        // The current unit is read by reflection from a property named Unit. When
                        // it is null the box text is left as it was.
                        CommonMstData cMstData = (CommonMstData)prodDataContext.GetType().GetProperty("Unit").GetValue(prodDataContext, null);
                        if (cMstData != null)
                        {
                            cbUnit.txtMainTextBox.Text = cMstData.Name;
                        }
                    }
                }
                catch
                {
                }
            }
            // This runs on every path that gets past the cast. The box gets an empty list when
            // DataContext is null, and a partly built list when a step inside the try throws.
            cbUnit.ListBoxSource = lstCommonMstData;
        }

        /// <summary>
        /// ComboBox version of the unit loader. Here Product is read as a CommonMstData, and the
        /// base and alternative units are fetched through MasterPropertiesHelper by the product's
        /// Id rather than taken from the product object. ItemsSource is assigned only on the
        /// success path. A null DataContext or any exception therefore leaves the combo box's
        /// previous items in place, unlike UnitLoadingProcess.
        /// </summary>
        public void UnitLoadingProcessForCommonMstData(object sender)
        {
            ComboBox cbUnit = sender as ComboBox;
            Object prodDataContext = cbUnit.DataContext;

            List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
            if (prodDataContext != null)
            {
                try
                {
                    // Focus is called before anything is read, so the combo box takes focus even
                    // when the unit lookup later fails or finds no product.
                    cbUnit.Focus();
                    CommonMstData commonMstData = (CommonMstData)prodDataContext.GetType().GetProperty("Product").GetValue(prodDataContext, null);
                    if (commonMstData != null)
                    {
                        var mph = new MasterPropertiesHelper();
                        var mb = mph.GetMstBaseUnitDataByGivenId(commonMstData.Id);
                        var lstAlt = mph.GetMstAlternativeUnitsDataListByGivenId(commonMstData.Id);

                        // If GetMstBaseUnitDataByGivenId returns null, reading BaseUnit throws and
                        // the catch leaves ItemsSource unchanged.
                        lstCommonMstData.Add(mb.BaseUnit);
                        if (lstAlt != null && lstAlt.Count > 0)
                        {
                            foreach (ItemAlternativeUnitsData proAltUnitsData in lstAlt)
                            {
                                // Same Id-based duplicate check as in UnitLoadingProcess: an
                                // alternative is skipped when any unit already listed has the same
                                // Id.
                                List<CommonMstData> lstExistsCMData = lstCommonMstData.Where(x => x.Id.Equals(proAltUnitsData.AlternativeUnit.Id)).ToList();
                                if (lstExistsCMData != null && lstExistsCMData.Count == 0)
                                    lstCommonMstData.Add(proAltUnitsData.AlternativeUnit);
                            }
                        }
                        cbUnit.ItemsSource = lstCommonMstData;
                    }
                }
                catch
                {
                }
            }
        }


        #endregion





        #region Given Id Validation 


        /// <summary>
        /// Sends menu item id, voucher series and voucher number under _Trans/_VoucherData and
        /// expects the response to be a bare number. Returns true only if it parses as Int64, is
        /// above zero, and the user is admin, the mode is Online, or the mode is Offline and the
        /// raw response string starts with LoginUserSession._lCodeId. Any other response, including
        /// text with spaces or non-digits, gives false.
        /// </summary>
        public bool GivenIdIsValid(string voucherSeries, int voucherNo, int menuItemId) 
        {
            XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Trans.ToString(),
                                                        new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._MenuItemId.ToString(), menuItemId),
                                                        new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), voucherSeries),
                                                        new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), voucherNo)
                                                        )
                                                       );

            string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_MAX_T_ID__FROM__VOUCHER__BASED_ON_MENUITEMID_AND_VS_AND_VN.ToString(),
                                      gopDataXDoc, TransType.SELECT_MAX_T_ID__FROM__VOUCHER__BASED_ON_MENUITEMID_AND_VS_AND_VN.ToString());
            if (!string.IsNullOrEmpty(responseStrXDoc))
            {
                Int64 transId = 0;
                if (Int64.TryParse(responseStrXDoc, out transId) && transId > 0)
                {
                    // The admin check is evaluated first and short-circuits the mode tests.
                    // Example, not admin and Offline with _lCodeId "12": a response of "1205"
                    // parses to 1205 > 0 and starts with "12", so the result is true. A response
                    // of "305" gives false. The prefix test runs on the response text, not on the
                    // parsed number.
                    if (UserValidationHelper.ValidationForAdminUser() || ((LoginUserSession._dataBaseMode.Equals(EConfiguration_Mode.Online.ToString())) || (LoginUserSession._dataBaseMode.Equals(EConfiguration_Mode.Offline.ToString()) && responseStrXDoc.StartsWith(LoginUserSession._lCodeId))))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same request shape and the same acceptance rules as GivenIdIsValid, but a
        /// different stored procedure and transaction type. The three conditions are tested with
        /// the admin check last instead of first.
        /// </summary>
        public bool GivenIdIsValidAgainstInvoice(string voucherSeries, int voucherNo, int menuItemId)
        {
            XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Trans.ToString(),
                                                        new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._MenuItemId.ToString(), menuItemId),
                                                        new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), voucherSeries),
                                                        new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), voucherNo)
                                                        )
                                                       );

            string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_MAX_T_ID_FROM_SALE_BASED_ON_SALE_INVOICE__GIVEN_MENUITEMID_AND_VS_AND_VN.ToString(),
                                      gopDataXDoc, TransType.VALIDATION_FOR_SALE_RETERN_TRIGGERED_BY_SALE_INVOICE_ID.ToString());
            if (!string.IsNullOrEmpty(responseStrXDoc))
            {
                Int64 transId = 0;
                if (Int64.TryParse(responseStrXDoc, out transId) && transId > 0)
                {
                    if ((LoginUserSession._dataBaseMode.Equals(EConfiguration_Mode.Online.ToString()))
                        || (LoginUserSession._dataBaseMode.Equals(EConfiguration_Mode.Offline.ToString()) && responseStrXDoc.StartsWith(LoginUserSession._lCodeId))
                        || (UserValidationHelper.ValidationForAdminUser()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion


        #region ValidationForJobcardNo
        
        /// <summary>
        /// Returns the number in the response as an Int32. When the response is null, empty,
        /// non-numeric or outside the Int32 range, it returns 1 instead. A zero or negative number
        /// in the response is returned unchanged.
        /// </summary>
        public int ValidationForJobcardNo(Int64 transId)
        {
            Int32 voucherNo = 1;
            XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Mst.ToString(),
                                                        new XElement(XNameHelper.EMsg_Names._MstData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._TransId.ToString(), transId)
                                                        )
                                                       );

            string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_CN__FROM__MST__BASED_ON_TRANSID.ToString(),
                                      gopDataXDoc, TransType.SELECT_CN__FROM__MST__BASED_ON_TRANSID.ToString());
            // TryParse overwrites voucherNo with 0 when it fails, discarding the initial 1. That
            // is why the else branch returns 1 directly rather than falling through to return
            // voucherNo.
            if (Int32.TryParse(responseStrXDoc, out voucherNo))
            {
                voucherNo = Convert.ToInt32(responseStrXDoc);
            }
            else
                return 1;

            return voucherNo;
        }

        #endregion

        /// <summary>
        /// Admin users get the list from lh.GetTop50PartyMstDataListForFinance for Branch_4, with
        /// no request built here. Other users send the Branch_4 type id and their
        /// LoginUserSession._userId, and the parsed response is handed to lh.AddPartyMstDataToList.
        /// A non-admin with an empty response, or any exception before the assignment completes,
        /// gets an empty list.
        /// </summary>
        public List<PartyMstData> GetBranchesListBranchWise()
        {
            List<PartyMstData> lstPaData = new List<PartyMstData>();
            try
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    lstPaData = lh.GetTop50PartyMstDataListForFinance(MstTypeId.Branch_4);
                }
                else
                {
                    XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._PartyMst.ToString(),
                                                    new XElement(XNameHelper.EMsg_Names._PartyMstData.ToString(),
                                                       new XAttribute(XNameHelper.EMsg_Names._TypeId.ToString(), Convert.ToInt32(MstTypeId.Branch_4)),
                                                       new XAttribute(XNameHelper.EMsg_Names._UserId.ToString(), LoginUserSession._userId)
                                                        )
                                               );
                    string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_ALL_BRANCHES_BRANCHWISE_USER_BASED.ToString(),
                                              gopDataXDoc, TransType.SELECT_ALL_LIST_IN__PARTYMST__BRANCHWISE_USER_BASED.ToString());
                    if (!string.IsNullOrEmpty(responseStrXDoc))
                    {
                        XElement stockInData = XElement.Parse(responseStrXDoc);
                        {
                            lstPaData = lh.AddPartyMstDataToList(stockInData);
                        }
                    }
                }
            }
            catch
            {
            }
            return lstPaData;
        }

        /// <summary>
        /// Same admin/non-admin split as GetBranchesListBranchWise, but the result is
        /// CommonMstData. Admins get lh.GetTop50MastersFromDataBase for Branch_4 as Master_1. Other
        /// users get one entry per child of the response root, converted by
        /// lh.GetCommonMstDataByGivenXElement. If a conversion throws partway through, the entries
        /// added before it are kept.
        /// </summary>
        public List<CommonMstData> GetUserWiseBranchesListInCommonMstDataFormat()
        {
            List<CommonMstData> lstCmData = new List<CommonMstData>();
            try
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    lstCmData = lh.GetTop50MastersFromDataBase(MstTypeId.Branch_4,MasterType.Master_1);
                }
                else
                {
                    XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._PartyMst.ToString(),
                                                    new XElement(XNameHelper.EMsg_Names._PartyMstData.ToString(),
                                                       new XAttribute(XNameHelper.EMsg_Names._TypeId.ToString(), Convert.ToInt32(MstTypeId.Branch_4)),
                                                       new XAttribute(XNameHelper.EMsg_Names._UserId.ToString(), LoginUserSession._userId)
                                                        )
                                               );
                    string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_ALL_BRANCHES_BRANCHWISE_USER_BASED_BASED.ToString(),
                                              gopDataXDoc, TransType.SELECT_ALL_LIST_IN__PARTYMST__BRANCHWISE_USER_BASED_BASED.ToString());
                    if (!string.IsNullOrEmpty(responseStrXDoc))
                    {
                        XElement stockInData = XElement.Parse(responseStrXDoc);
                        // A response root with no child elements gives an empty list rather than
                        // an error.
                        if (stockInData != null && stockInData.HasElements)
                        {
                            foreach (var item in stockInData.Elements())
                            {
                                CommonMstData commonMstData = lh.GetCommonMstDataByGivenXElement(item);
                                lstCmData.Add(commonMstData);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lstCmData;
        }
        /// <summary>
        /// Differs from GetUserWiseBranchesListInCommonMstDataFormat only in the admin branch,
        /// which calls GetAllMastersFromDataBase instead of the top-50 lookup. The non-admin
        /// request, stored procedure and parsing are identical.
        /// </summary>
        public List<CommonMstData> GetUserWiseTotalBranchesListInCommonMstDataFormat()
        {
            List<CommonMstData> lstCmData = new List<CommonMstData>();
            try
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    lstCmData = lh.GetAllMastersFromDataBase(MstTypeId.Branch_4, MasterType.Master_1);
                }
                else
                {
                    XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._PartyMst.ToString(),
                                                    new XElement(XNameHelper.EMsg_Names._PartyMstData.ToString(),
                                                       new XAttribute(XNameHelper.EMsg_Names._TypeId.ToString(), Convert.ToInt32(MstTypeId.Branch_4)),
                                                       new XAttribute(XNameHelper.EMsg_Names._UserId.ToString(), LoginUserSession._userId)
                                                        )
                                               );
                    string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_ALL_BRANCHES_BRANCHWISE_USER_BASED_BASED.ToString(),
                                              gopDataXDoc, TransType.SELECT_ALL_LIST_IN__PARTYMST__BRANCHWISE_USER_BASED_BASED.ToString());
                    if (!string.IsNullOrEmpty(responseStrXDoc))
                    {
                        XElement stockInData = XElement.Parse(responseStrXDoc);
                        if (stockInData != null && stockInData.HasElements)
                        {
                            foreach (var item in stockInData.Elements())
                            {
                                CommonMstData commonMstData = lh.GetCommonMstDataByGivenXElement(item);
                                lstCmData.Add(commonMstData);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lstCmData;
        }



        /// <summary>
        /// Returns the raw response for one voucher, with no parsing and no try. The request root
        /// is _Voucher and carries VS and VN as attributes, and a single _VoucherData child carries
        /// the menu item id. Any exception from the call reaches the caller.
        /// </summary>
        public string GetCopyVNoData(int menuItemId, string vs, int vno)
        {
            string responseXDocStr = string.Empty;
            XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), vs),
                                                        new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), vno)
                                                        );
            XElement gopDataXDoc2 = new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._MenuItemId.ToString(), menuItemId)
                                                        );
            // The menu item element is added as a child after the root is built, giving <_Voucher
            // VS VN><_VoucherData MenuItemId/></_Voucher>.
            gopDataXDoc.Add(gopDataXDoc2);
            responseXDocStr = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELCT_ALL_FROM_TRANS_BASED_ON_TYPEID_N_VS_N_VN2.ToString(), gopDataXDoc, TransType.Copy__VNo_Data_Base_On_Voucher_Series_N_VNO.ToString());
            return responseXDocStr;
        }




        /// <summary>
        /// Builds the same request shape as GetCopyVNoData and sends the same transaction type, but
        /// calls the hold-copy stored procedure. The response string is returned as is.
        /// </summary>
        public string GetHoldCopyVNoData(int menuItemId, string vs, int vno)
        {
            string responseXDocStr = string.Empty;
            XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), vs),
                                                        new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), vno)
                                                        );
            XElement gopDataXDoc2 = new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._MenuItemId.ToString(), menuItemId)
                                                        );
            gopDataXDoc.Add(gopDataXDoc2);
            responseXDocStr = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELECT_ALL__FROM__TRANSTEMP__BASEDON__MENUITEMID__FOR__HOLDCOPY_.ToString(), gopDataXDoc, TransType.Copy__VNo_Data_Base_On_Voucher_Series_N_VNO.ToString());
            return responseXDocStr;
        }
        
        /// <summary>
        /// Same root as GetCopyVNoData, but with no menu item id from the caller. One _VoucherData
        /// child is added for each of five fixed menu items, in the order listed: Tax_Invoice,
        /// Delivery_Challan, Export_Invoice, Local_Purchase and Sales_Return. The request goes to
        /// the same stored procedure as GetCopyVNoData with the STB transaction type.
        /// </summary>
        public string GetCopyVNoDataforSTB(string vs, int vno)
        {
            string responseXDocStr = string.Empty;
            XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), vs),
                                                        new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), vno)
                                                        );
            List<int> menuItemIdList = new List<int>();
            menuItemIdList.Add(Convert.ToInt32(MenuItemId.Tax_Invoice));
            menuItemIdList.Add(Convert.ToInt32(MenuItemId.Delivery_Challan));
            menuItemIdList.Add(Convert.ToInt32(MenuItemId.Export_Invoice));
            menuItemIdList.Add(Convert.ToInt32(MenuItemId.Local_Purchase));
            menuItemIdList.Add(Convert.ToInt32(MenuItemId.Sales_Return));
            foreach (int menuItemId in menuItemIdList)
            {
                XElement gopDataXDoc2 = new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                            new XAttribute(XNameHelper.EMsg_Names._MenuItemId.ToString(), menuItemId)
                                                            );
                gopDataXDoc.Add(gopDataXDoc2);
            }
            responseXDocStr = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELCT_ALL_FROM_TRANS_BASED_ON_TYPEID_N_VS_N_VN2.ToString(), gopDataXDoc, TransType.Copy__VNo_Data_Base_On_Voucher_Series_N_VNO__For__STB_.ToString());
            return responseXDocStr;
        }



        

        
        /// <summary>
        /// Two calls to the same stored procedure. The first sends VS and VN, here as attributes on
        /// a _VoucherData child rather than the root, and reads a TransId from the _Voucher element
        /// of the response. The second sends that TransId with Copy_Data_By_TransId, and its
        /// response is returned. An empty first response, or one without a TransId, returns an
        /// empty string without the second call.
        /// </summary>
        public string GetCopyVNoDataByVSVN(string vs, int vno)
        {
            string responseXDocStr = string.Empty;
            try
            {
                XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                        new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), vs),
                                                        new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), vno)
                                                        )
                                                       );

                string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELCT_ALL_FROM_TRANS_BASED_ON_TYPEID_N_VS_N_VN2.ToString(),
                                          gopDataXDoc, TransType.SELECT_TRANSID__FROM__VOUCHER__BASED_ON_VS_N_VN.ToString());
                if (!string.IsNullOrEmpty(responseStrXDoc))
                {
                    XElement valDataXDoc = XElement.Parse(responseStrXDoc);
                    if (valDataXDoc != null && valDataXDoc.HasElements)
                    {
                        string transId = string.Empty;
                        // Element returns the first matching _Voucher child, so only that child's
                        // TransId is used. A response with children but no _Voucher child makes
                        // this line throw, and the catch returns the empty string.
                        if (valDataXDoc.Element(XNameHelper.EMsg_Names._Voucher.ToString()).Attribute(XNameHelper.EMsg_Names._TransId.ToString()) != null)
                        {
                            transId = valDataXDoc.Element(XNameHelper.EMsg_Names._Voucher.ToString()).Attribute(XNameHelper.EMsg_Names._TransId.ToString()).Value.ToString();
                        }
                        if (!string.IsNullOrEmpty(transId))
                        {
                            XElement gopDataXDoc2 = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                        new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._TransId.ToString(), transId)
                                                        )
                                                       );

                            responseXDocStr = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELCT_ALL_FROM_TRANS_BASED_ON_TYPEID_N_VS_N_VN2.ToString(),
                                                      gopDataXDoc2, TransType.Copy_Data_By_TransId.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return responseXDocStr;
        }





        

        /// <summary>
        /// Same two-step lookup as GetCopyVNoDataByVSVN: find the TransId by series and number,
        /// then fetch the copy data by that TransId. Here the first request also carries the menu
        /// item id, and both calls use the sales-return and JE stored procedure. Any failure, or a
        /// missing TransId, returns an empty string.
        /// </summary>
        public string GetCopyVNoDataByVSVNForJewellery(string vs, int vno, int menuItemId)
        {
            string responseXDocStr = string.Empty;
            try
            {
                XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                        new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), vs),
                                                        new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), vno),
                                                        new XAttribute(XNameHelper.EMsg_Names._MenuItemId.ToString(), menuItemId)
                                                        )
                                                       );

                string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELCT_ALL_TRANSID_FROM_TRANS_BASED_ON_META_DATA_OF_SALES_RETURN_AND_JE_GIVEN_VS_AND_VN.ToString(),
                                          gopDataXDoc, TransType.SELECT_TRANSID__FROM__VOUCHER__BASED_ON_VS_N_VN.ToString());
                if (!string.IsNullOrEmpty(responseStrXDoc))
                {
                    XElement valDataXDoc = XElement.Parse(responseStrXDoc);
                    if (valDataXDoc != null && valDataXDoc.HasElements)
                    {
                        string transId = string.Empty;
                        if (valDataXDoc.Element(XNameHelper.EMsg_Names._Voucher.ToString()).Attribute(XNameHelper.EMsg_Names._TransId.ToString()) != null)
                        {
                            transId = valDataXDoc.Element(XNameHelper.EMsg_Names._Voucher.ToString()).Attribute(XNameHelper.EMsg_Names._TransId.ToString()).Value.ToString();
                        }
                        if (!string.IsNullOrEmpty(transId))
                        {
                            XElement gopDataXDoc2 = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                        new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                        new XAttribute(XNameHelper.EMsg_Names._TransId.ToString(), transId)
                                                        )
                                                       );

                            responseXDocStr = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELCT_ALL_TRANSID_FROM_TRANS_BASED_ON_META_DATA_OF_SALES_RETURN_AND_JE_GIVEN_VS_AND_VN.ToString(),
                                                      gopDataXDoc2, TransType.Copy_Data_By_TransId.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return responseXDocStr;
        }





        /// <summary>
        /// A TransId of 0 returns an empty string without calling the database. Any other value is
        /// sent as the _TransId of a _VoucherData child, and the response string is returned as is.
        /// An exception from the call is caught and also gives an empty string.
        /// </summary>
        public string GetCopyVNoDataForBarcodeAttributes(Int64 copyVNoTransId)
        {
            string responseXDocStr = string.Empty;
            try
            {
                if (copyVNoTransId != 0)
                {
                    XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                            new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                            new XAttribute(XNameHelper.EMsg_Names._TransId.ToString(), copyVNoTransId)
                                                            )
                                                           );


                    responseXDocStr = dch.GetResultFromDataBase(SPName.SP_SELECT_ITEMCODE_AS_BARCODENO_N_MRP__BASED_ON_TRANSID_OF_PI__FROM__TRANSDETAILDATA.ToString(),
                                                          gopDataXDoc, TransType.SELECT_ITEMCODE_AS_BARCODENO__FROM__TRANSDETAILDATA_BASED_ON_PITRANSID.ToString());
                    if (!string.IsNullOrEmpty(responseXDocStr))
                    {
                        return responseXDocStr;
                    }
                }
            }
            catch
            {
            }
            return responseXDocStr;
        }


        /// <summary>
        /// Unlike GetCopyVNoData, menu item id, VS and VN all sit on one _VoucherData child under
        /// the _Voucher root. The request goes to the finance voucher procedure. There is no try,
        /// so exceptions reach the caller, and the raw response is returned.
        /// </summary>
        public string GetCopyVNoDataForFinance(int menuItemId, string vs, int vno)
        {
            string responseXDocStr = string.Empty;
            XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Voucher.ToString(),
                                                    new XElement(XNameHelper.EMsg_Names._VoucherData.ToString(),
                                                    new XAttribute(XNameHelper.EMsg_Names._MenuItemId.ToString(), menuItemId),
                                                    new XAttribute(XNameHelper.EMsg_Names._VS.ToString(), vs),
                                                    new XAttribute(XNameHelper.EMsg_Names._VN.ToString(), vno)
                                                    )
                                                   );
            responseXDocStr = dch.GetResultFromDataBase(SPName.SP_FUSIL_SELCT_ALL_FROM_VCH__FOR_FINANCE_MENU_ITEM_ID__KASH_DRARINEX.ToString(), gopDataXDoc, TransType.COPYVoucherNO_DATA_FOR_FINANCE.ToString());
            return responseXDocStr;
        }

        /// <summary>
        /// Sends the branch id under _Header/_HeaderData. Each child of the response root gives its
        /// _MstId attribute to lh.GetCommonMstData. A child missing _MstId throws, and the catch
        /// returns only the entries added before it.
        /// </summary>
        public List<CommonMstData> GetLocationsListToARequiredBranch(long branchId)
        {
            List<CommonMstData> lstCMData = new List<CommonMstData>();
            try
            {
                List<XElement> HeaderXElements = new List<XElement>();
                XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Header.ToString(),
                                                new XElement(XNameHelper.EMsg_Names._HeaderData.ToString(),
                                                new XAttribute(XNameHelper.EMsg_Names._BranchId.ToString(), branchId)
                                                )
                                               );
                string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_BINS_BASED_ON_A_BRANCHID.ToString(),
                                          gopDataXDoc, TransType.SELECT_ALL_BINS_BRANCH_WISE.ToString());
                if (!string.IsNullOrEmpty(responseStrXDoc))
                {
                    XElement HeaderDataXDoc = XElement.Parse(responseStrXDoc);
                    HeaderXElements = HeaderDataXDoc.Elements().ToList();
                }
                foreach (XElement item in HeaderXElements)
                {
                    CommonMstData commonMstData = lh.GetCommonMstData(item.Attribute(XNameHelper.EMsg_Names._MstId.ToString()).Value);
                    lstCMData.Add(commonMstData);
                }
            }
            catch
            {
            }
            return lstCMData;
        }

        public List<PartyMstData> GetPartyListToARequiredBranch(long branchId)
        {
            List<PartyMstData> lstCMData = new List<PartyMstData>();
            try
            {
                List<XElement> HeaderXElements = new List<XElement>();
                XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Header.ToString(),
                                                new XElement(XNameHelper.EMsg_Names._HeaderData.ToString(),
                                                new XAttribute(XNameHelper.EMsg_Names._BranchId.ToString(), branchId)
                                                )
                                               );
                string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_BINS_BASED_ON_A_BRANCHID.ToString(),
                                          gopDataXDoc, TransType.SELECT_ALL_BINS_BRANCH_WISE.ToString());
                if (!string.IsNullOrEmpty(responseStrXDoc))
                {
                    XElement HeaderDataXDoc = XElement.Parse(responseStrXDoc);
                    HeaderXElements = HeaderDataXDoc.Elements().ToList();
                }
            }
            catch
            {
            }
            return lstCMData;
        }
        /// <summary>
        /// Sends the location id together with the literal bin type "Transit Bin" to the
        /// storage-bin procedure and maps each child's _MstId through lh.GetCommonMstData. There is
        /// no check on locationId here, so 0 or a negative id is still sent.
        /// </summary>
        public List<CommonMstData> GetStorageBinsListToARequiredBranchAndLocation(long locationId)
        {
            List<CommonMstData> lstCMData = new List<CommonMstData>();
            try
            {
                List<XElement> HeaderXElements = new List<XElement>();
                XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Header.ToString(),
                                                new XElement(XNameHelper.EMsg_Names._HeaderData.ToString(),
                                                new XAttribute(XNameHelper.EMsg_Names._LocationId.ToString(), locationId),
                                                new XAttribute(XNameHelper.EMsg_Names._BinTypeId.ToString(), "Transit Bin")
                                                )
                                               );
                string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_STORAGEBINS_BASED_ON_A_LOCATIONID.ToString(),
                                          gopDataXDoc, TransType.SELECT_ALL_STORAGEBINS_BASED_ON_A_LOCATIONID_N_BINTYPE.ToString());
                if (!string.IsNullOrEmpty(responseStrXDoc))
                {
                    XElement HeaderDataXDoc = XElement.Parse(responseStrXDoc);
                    HeaderXElements = HeaderDataXDoc.Elements().ToList();
                }
                foreach (XElement item in HeaderXElements)
                {
                    CommonMstData commonMstData = lh.GetCommonMstData(item.Attribute(XNameHelper.EMsg_Names._MstId.ToString()).Value);
                    lstCMData.Add(commonMstData);
                }
            }
            catch
            {
            }
            return lstCMData;
        }
        /// <summary>
        /// A locationId of 0 or less returns an empty list without a call. Otherwise the literal
        /// bin type "Normal" is sent, and each child of the response root becomes one entry through
        /// its _MstId attribute. An exception keeps the entries added before it.
        /// </summary>
        public List<CommonMstData> GetStorageBinsExceptDamagedBins(long locationId)
        {
            List<CommonMstData> lstCMData = new List<CommonMstData>();
            if (locationId > 0)
            {
                try
                {
                    XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Header.ToString(),
                                                    new XElement(XNameHelper.EMsg_Names._HeaderData.ToString(),
                                                    new XAttribute(XNameHelper.EMsg_Names._LocationId.ToString(), locationId),
                                                    new XAttribute(XNameHelper.EMsg_Names._BinTypeId.ToString(), "Normal")
                                                    )
                                                   );
                    string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_STORAGEBINS_EXCEPD_DAMAGEDBINS.ToString(),
                                              gopDataXDoc, TransType.SELECT_ALLL_STORAGEBINS_EXCEPD_DAMAGEDBINS.ToString());
                    if (!string.IsNullOrEmpty(responseStrXDoc))
                    {
                        XElement HeaderDataXDoc = XElement.Parse(responseStrXDoc);
                        foreach (XElement item in HeaderDataXDoc.Elements())
                        {
                            CommonMstData commonMstData = lh.GetCommonMstData(item.Attribute(XNameHelper.EMsg_Names._MstId.ToString()).Value);
                            lstCMData.Add(commonMstData);
                        }
                    }
                }
                catch
                {
                }
            }
            return lstCMData;
        }
        /// <summary>
        /// Same stored procedure, transaction type and guard on locationId as
        /// GetStorageBinsExceptDamagedBins. The only difference is that it sends the literal bin
        /// type "Transit Bin" instead of "Normal".
        /// </summary>
        public List<CommonMstData> GetOnlyTransitBins(long locationId)
        {
            List<CommonMstData> lstCMData = new List<CommonMstData>();
            if (locationId > 0)
            {
                try
                {
                    XElement gopDataXDoc = new XElement(XNameHelper.EMsg_Names._Header.ToString(),
                                                    new XElement(XNameHelper.EMsg_Names._HeaderData.ToString(),
                                                    new XAttribute(XNameHelper.EMsg_Names._LocationId.ToString(), locationId),
                                                    new XAttribute(XNameHelper.EMsg_Names._BinTypeId.ToString(), "Transit Bin")
                                                    )
                                                   );
                    string responseStrXDoc = dch.GetResultFromDataBase(SPName.SP_FUSIL_GET_STORAGEBINS_EXCEPD_DAMAGEDBINS.ToString(),
                                              gopDataXDoc, TransType.SELECT_ALLL_STORAGEBINS_EXCEPD_DAMAGEDBINS.ToString());
                    if (!string.IsNullOrEmpty(responseStrXDoc))
                    {
                        XElement HeaderDataXDoc = XElement.Parse(responseStrXDoc);
                        foreach (XElement item in HeaderDataXDoc.Elements())
                        {
                            CommonMstData commonMstData = lh.GetCommonMstData(item.Attribute(XNameHelper.EMsg_Names._MstId.ToString()).Value);
                            lstCMData.Add(commonMstData);
                        }
                    }
                }
                catch
                {
                }
            }
            return lstCMData;
        }
    }


}

/*
 * Runs a set of separate lookups (products, parties, vehicle purchase accounts, education, hotel,
 * chit funds, room checkout and server date/time) through one pattern. Each builds an XElement
 * request and passes it, with a stored procedure name and a transaction type string from the
 * SPName and TransType enums, to GetResultFromDataBase. It then parses the returned string and
 * reads attributes from the child elements. Where a method queries the database itself, a null or
 * empty result keeps its default: an empty list, zero, an empty string, a new CommonMstData, or
 * the local clock. Some methods swallow exceptions in empty catch blocks and return whatever they
 * already held, while the rest let parse and conversion errors reach the caller. Most calls go
 * through the shared dch member, but the hotel charge and chit fund account lookups create their
 * own DataConnHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.DataModel;
using Newtonsoft.Json.Linq;
using BrivaVio;
using TalleTor.LandevelEnums;
using TalleTor.FusilEnums;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        #region Action Methods
        #region Common Mst List Related Methods
        /// <summary>
        /// The request is a Mst root holding one MstData (the product type id, a fixed Name of "%"
        /// and the location) and a sibling BarcodeData naming the raw-material barcode type. Each
        /// returned child becomes a CommonMstData through GetCommonMstDataByGivenXElement, in
        /// document order.
        /// </summary>
        public List<CommonMstData> GetTop50ProductsAndLocationWiseRawMaterialsFromDataBase(long locationId)
        {
            List<CommonMstData> lstCMData = new List<CommonMstData>();
            // A location id of zero or below skips the database call and returns the empty list.
            if (locationId > 0)
            {
                XElement inputXele = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)), new XAttribute("Name", "%"), new XAttribute("LocationId", locationId)));
                XElement barcodesele = new XElement("BarcodeData");
                barcodesele.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                inputXele.Add(barcodesele);

                string resultFromDB = dch.GetResultFromDataBase(SPName.USP_Top50ProduMstByLocationForCmnMst.ToString(), inputXele, TransType.GetTop50ProductMstListForProductsAndLocationWiseRawMaterialsByNameByCommonMstFormat.ToString());
                // An empty result, or a root without children, leaves the list empty. Malformed
                // XML makes XElement.Parse throw, and nothing here catches it.
                if (!string.IsNullOrEmpty(resultFromDB))
                {
                    XElement outputXele = XElement.Parse(resultFromDB);
                    if (outputXele != null && outputXele.HasElements)
                    {
                        foreach (var ele in outputXele.Elements())
                        {
                            CommonMstData cmData = GetCommonMstDataByGivenXElement(ele);
                            lstCMData.Add(cmData);
                        }
                    }
                }
            }
            return lstCMData;
        }
        #endregion
        #endregion
        #region Party Mst Related Methods
        /// <summary>
        /// Returns an empty list when branch is null or its Id is zero or below. Any exception from
        /// the lookup is swallowed. Because lstPMData is only replaced after
        /// GetPartyMstBasedOnBranchResult returns, a failure yields the empty list, never a partial
        /// one.
        /// </summary>
        public List<PartyMstData> GetPartyListWithCashAndBankAccountsBasedOnBranchInPartyMst(List<int> mstTypeList, MasterType productsType, CommonMstData branch)
        {
            List<PartyMstData> lstPMData = new List<PartyMstData>();
            try
            {
                if (branch != null && branch.Id > 0)
                    lstPMData = GetPartyMstBasedOnBranchResult(mstTypeList, productsType, branch.Id);

            }
            catch { }
            return lstPMData;
        }
        /// <summary>
        /// Picks the stored procedure and transaction type from productsType, while
        /// GetInputXElementForTop50MastersBasedOnBranch builds the same request in every branch.
        /// The three "all" variants share USP_AccMstListByGivenTypeIds, MasterAlias has its own
        /// procedure, and every other value falls through to the branch-based top-50 query. Errors
        /// are not caught here but in the public caller.
        /// </summary>
        private List<PartyMstData> GetPartyMstBasedOnBranchResult(List<int> mstTypeList, MasterType productsType, long id)
        {
            List<PartyMstData> lstPMData = new List<PartyMstData>();
            string resultFromDB = string.Empty;
            if (productsType.Equals(MasterType.AllMasters) || productsType.Equals(MasterType.AllMasterGroups) || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
            {
                XElement inputXele = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                resultFromDB = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), inputXele, TransType.GetAllMastersListByGivenTypeIds.ToString());
            }
            else if (productsType.Equals(MasterType.MasterAlias))
            {
                XElement inputXele = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                resultFromDB = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(), inputXele, TransType.GetTop50MasterAliasCommonMstDataListBasedOnBranch.ToString());
            }
            else
            {
                XElement inputXele = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                resultFromDB = dch.GetResultFromDataBase(SPName.USP_IC_Top50CmnMstDataBasedOnBranch.ToString(), inputXele, TransType.GetTop50CommonMstDataListBasedOnBranch.ToString());
            }
            // Each child of the returned root is mapped by GetPartyMstData and appended in
            // document order.
            if (!string.IsNullOrEmpty(resultFromDB))
            {
                XElement outputXele = XElement.Parse(resultFromDB);
                if (outputXele != null && outputXele.HasElements)
                {
                    foreach (var ele in outputXele.Elements())
                    {
                        PartyMstData pmData = GetPartyMstData(ele);
                        lstPMData.Add(pmData);
                    }
                }
            }
            return lstPMData;
        }
        #endregion
        #region Import Vehicle Purchase Related Methods
        /// <summary>
        /// Sends the pay mode and branch ids to USP_ImportVehiclePurchase and reads AccountId from
        /// the result rows.
        /// </summary>
        public long GetMasterMstIdUsingBranchAndPayModeForAuto(long payModeId, long branchId)
        {
            long mstId = 0;
            try
            {
                XElement inputxEle = new XElement("Mst", new XAttribute("PayModeId", payModeId), new XAttribute("BranchId", branchId));
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetMstIdUsingPayModeAndBranchId.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    if (outputXele != null && outputXele.HasElements)
                    {
                        // Every row overwrites mstId, so the last row's AccountId is returned. A
                        // row without AccountId, or with a value Convert.ToInt64 rejects, throws
                        // into the empty catch. That keeps whatever earlier rows had set, or 0 if
                        // none had.
                        foreach (var ele in outputXele.Elements())
                        {
                            mstId = Convert.ToInt64(ele.Attribute("AccountId").Value);
                        }
                    }
                }
            }
            catch { }
            return mstId;
        }
        /// <summary>
        /// Splits a reference bill number into leading text and a trailing number by scanning back
        /// from the end to the last character that Char.IsNumber rejects. For "ABC123" the scan
        /// stops at 'C' (index 2), so the name is "ABC" and vn is 123. For "AB 12" it stops at the
        /// space, giving "AB " trimmed to "AB" and vn 12.
        /// </summary>
        public string GetMVS(string refBillNo, out int vn)
        {
            string mvsName = string.Empty;
            vn = 0;
            if (!string.IsNullOrEmpty(refBillNo))
            {
                char[] refChar = refBillNo.ToCharArray();
                if (refChar != null && refChar.Count() > 0)
                {
                    // If the string ends in a non-digit, as in "ABC", the first character checked
                    // ends the loop, with the whole string as the name and vn 0. If every
                    // character is numeric, as in "123", the loop never breaks and the method
                    // returns an empty string with vn 0.
                    for (int i = refChar.Count() - 1; i >= 0; i--)
                    {
                        char ch = refChar[i];
                        if (!Char.IsNumber(ch))
                        {
                            if (refBillNo.Length == (i + 1))
                            {
                                mvsName = refBillNo;
                            }
                            else
                            {
                                mvsName = refBillNo.Remove(i + 1);
                                // A digit tail too long for Int32 fails to parse, as does one made
                                // of Unicode numerals that Char.IsNumber accepts but
                                // Int32.TryParse does not. Either way vn stays 0 while the name
                                // part is still returned.
                                bool isSuccess = Int32.TryParse(refBillNo.Remove(0, i + 1), out vn);
                                if (!isSuccess)
                                    vn = 0;
                            }
                            break;
                        }
                    }
                }
            }
            return mvsName.Trim();
        }
        /// <summary>
        /// Sends only the branch id, with the same procedure and transaction type as the sales
        /// account and customer group lookups. The three methods differ only in which attribute
        /// they read from the result rows.
        /// </summary>
        public long GetPurchaseAccountIdAccordingtoBranchId(long branchId)
        {
            long mstId = 0;
            try
            {
                XElement inputxEle = new XElement("Mst", new XAttribute("BranchId", branchId));
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetSalesAccountIdUsingPayModeAndBranchId.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    if (outputXele != null && outputXele.HasElements)
                    {
                        // Rows without PurchaseAccountId are skipped, and the last row that has it
                        // decides the result. A value that is not a valid Int64 throws into the
                        // empty catch, leaving the earlier value or 0.
                        foreach (var ele in outputXele.Elements())
                        {
                            if (ele.Attribute("PurchaseAccountId") != null)
                                mstId = Convert.ToInt64(ele.Attribute("PurchaseAccountId").Value);
                        }
                    }
                }
            }
            catch { }
            return mstId;
        }
        public long GetSalesAccountIdAccordingtoBranchId(long branchId)
        {
            long mstId = 0;
            try
            {
                XElement inputxEle = new XElement("Mst", new XAttribute("BranchId", branchId));
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetSalesAccountIdUsingPayModeAndBranchId.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    if (outputXele != null && outputXele.HasElements)
                    {
                        // Same scan as the purchase lookup, but on SalesAccountId: the last row
                        // carrying it wins, rows without it are skipped, and conversion failures
                        // are swallowed.
                        foreach (var ele in outputXele.Elements())
                        {
                            if (ele.Attribute("SalesAccountId") != null)
                                mstId = Convert.ToInt64(ele.Attribute("SalesAccountId").Value);
                        }
                    }
                }
            }
            catch { }
            return mstId;
        }
        public long GetCustomerGroupIdAccordingtoBranchId(long branchId)
        {
            long mstId = 0;
            try
            {
                XElement inputxEle = new XElement("Mst", new XAttribute("BranchId", branchId));
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetSalesAccountIdUsingPayModeAndBranchId.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    if (outputXele != null && outputXele.HasElements)
                    {
                        // Reads CustomerGroupId the same way, so 0 comes back when no row carries
                        // it or the call fails.
                        foreach (var ele in outputXele.Elements())
                        {
                            if (ele.Attribute("CustomerGroupId") != null)
                                mstId = Convert.ToInt64(ele.Attribute("CustomerGroupId").Value);
                        }
                    }
                }
            }
            catch { }
            return mstId;
        }
        #endregion
        #region Education Related Methods
        /// <summary>
        /// Needs a positive branch id, or no query is made. The request asks for student master
        /// type records in that branch, and GetStudentsList maps the rows.
        /// </summary>
        public List<CommonMstData> GetAdmittedStudentsList(long branchId)
        {
            List<CommonMstData> cmList = new List<CommonMstData>();
            if (branchId > 0)
            {
                XElement inputxEle = new XElement("Mst", new XElement("MstData", new XAttribute("BranchId", branchId), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.EduMgmtStudents))));
                string outputXml = dch.GetResultFromDataBase(SPName.USP_EduMgmtExamFeeCollection.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetStudentsFilterList.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    cmList = GetStudentsList(outputXele);
                }
            }
            return cmList;
        }
        /// <summary>
        /// Both the student id and the academic year id must be positive before the query runs, so
        /// either one at zero gives an empty list. Result rows go through the same mapping as the
        /// admitted students list.
        /// </summary>
        public List<CommonMstData> GetStudentClassList(long StudentId, long academicId)
        {
            List<CommonMstData> cmList = new List<CommonMstData>();
            if (StudentId > 0 && academicId > 0)
            {
                XElement inputxEle = new XElement("Mst", new XElement("MstData", new XAttribute("StudentId", StudentId), new XAttribute("AcademicYearId", academicId)));
                string outputXml = dch.GetResultFromDataBase(SPName.USP_EduMgmtExamFeeCollection.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetStudentsFilterClassList.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    cmList = GetStudentsList(outputXele);
                }
            }
            return cmList;
        }
        /// <summary>
        /// Maps every child element to a CommonMstData. Each child must carry Name, MstId, Code,
        /// Description, Inactive and ParentId. A missing attribute or a non-numeric id throws, and
        /// nothing catches it, so the caller gets no list at all. A null dataXEle throws as well.
        /// </summary>
        public List<CommonMstData> GetStudentsList(XElement dataXEle)
        {
            List<CommonMstData> cmList = new List<CommonMstData>();
            foreach (var ele in dataXEle.Elements())
            {
                CommonMstData cmData = new CommonMstData();
                cmData.Name = ele.Attribute("Name").Value;
                cmData.Id = Convert.ToInt64(ele.Attribute("MstId").Value);
                cmData.Code = ele.Attribute("Code").Value;
                cmData.Description = ele.Attribute("Description").Value;
                cmData.Inactive = Convert.ToInt32(ele.Attribute("Inactive").Value);
                cmData.ParentId = Convert.ToInt64(ele.Attribute("ParentId").Value);
                cmList.Add(cmData);
            }
            return cmList;
        }
        /// <summary>
        /// Requires a positive branch id. Rows from USP_ClassMst are mapped one by one by
        /// GetCommonMstData, and a root with no children gives an empty list.
        /// </summary>
        public List<CommonMstData> GetClassesListBasedOnBranchId(long branchId)
        {
            List<CommonMstData> cmList = new List<CommonMstData>();
            if (branchId > 0)
            {
                XElement inputxEle = new XElement("Mst", new XElement("MstData", new XAttribute("BranchId", branchId), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.EduMgmtClasses))));
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ClassMst.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetClassesListBasedOnBranchId.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement dataXele = XElement.Parse(outputXml);
                    foreach (var ele in dataXele.Elements())
                    {
                        CommonMstData cmData = GetCommonMstData(ele);
                        cmList.Add(cmData);
                    }
                }
            }
            return cmList;
        }
        #endregion
        #region Hotel Related Methods
        /// <summary>
        /// roomPlanningId is not checked; it is sent as MstId exactly as given.
        /// </summary>
        public decimal GetComplimentaryAmountByRoomPlanningMst(long roomPlanningId)
        {
            decimal complimentaryAmount = 0;
            XElement inputxEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", roomPlanningId)));
            // This local DataConnHelper hides the class member of the same name for this method
            // only.
            DataConnHelper dch = new DataConnHelper();
            string outputXml = dch.GetResultFromDataBase(SPName.USP_RoomPlanningMst.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetComplimentaryAmountByRoomPlanningMst.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement outputXele = XElement.Parse(outputXml);
                if (outputXele != null && outputXele.HasElements)
                {
                    // The last result row's ComplimentaryAmount is returned. A row without that
                    // attribute throws, and nothing catches it.
                    foreach (var ele in outputXele.Elements())
                    {
                        complimentaryAmount = Convert.ToDecimal(ele.Attribute("ComplimentaryAmount").Value);
                    }
                }
            }
            return complimentaryAmount;
        }
        /// <summary>
        /// Asks the hotel settings for the extra person table and looks for the row whose Persons
        /// equals extraPersons.
        /// </summary>
        public decimal GetExtraPersonChargesInRS(int extraPersons)
        {
            decimal Charges = 0;
            XElement inputxEle = new XElement("RoomServices", new XAttribute("ExtraPersons", extraPersons));
            DataConnHelper dch = new DataConnHelper();
            string outputXml = dch.GetResultFromDataBase(SPName.USP_RoomReservation.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetHotelSettingsFromGeneralSettings.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement outputXele = XElement.Parse(outputXml);
                if (outputXele != null && outputXele.HasElements)
                {
                    foreach (var ele in outputXele.Elements())
                    {
                        // Only children named HotelSettingsEPBody are searched. Inside one, rows
                        // without Persons are skipped and the first matching row's Charges is
                        // used: with extraPersons 2 and a row Persons="2" Charges="500", the
                        // result is 500. No match, or no Charges attribute, keeps 0, while a
                        // non-numeric Persons value throws inside the Where.
                        if (ele.Name.ToString() == "HotelSettingsEPBody")
                        {
                            var personsList = ele.Elements().Where(x => x.Attribute("Persons") != null && Convert.ToInt32(x.Attribute("Persons").Value).Equals(extraPersons)).ToList<XElement>();
                            if (personsList != null && personsList.Count > 0)
                            {
                                if (personsList[0].Attribute("Charges") != null)
                                    Charges = Convert.ToDecimal(personsList[0].Attribute("Charges").Value);
                            }
                        }
                    }
                }
            }
            return Charges;
        }
        /// <summary>
        /// Mirrors the extra person lookup on the extra bed table. It searches HotelSettingsEBBody
        /// children for a row whose Beds equals extraBeds and returns that row's BedCharges, or 0
        /// when there is no such row or attribute.
        /// </summary>
        public decimal GetExtraBedChargesInRS(int extraBeds)
        {
            decimal Charges = 0;
            XElement inputxEle = new XElement("RoomServices", new XAttribute("ExtraBeds", extraBeds));
            DataConnHelper dch = new DataConnHelper();
            string outputXml = dch.GetResultFromDataBase(SPName.USP_RoomReservation.ToString(), inputxEle, TransType.GetHotelSettingsFromGeneralSettings.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement outputXele = XElement.Parse(outputXml);
                if (outputXele != null && outputXele.HasElements)
                {
                    foreach (var ele in outputXele.Elements())
                    {
                        if (ele.Name.ToString() == "HotelSettingsEBBody")
                        {
                            var persons = ele.Elements().Where(x => x.Attribute("Beds") != null && Convert.ToInt32(x.Attribute("Beds").Value).Equals(extraBeds)).ToList<XElement>();
                            if (persons != null && persons.Count > 0)
                            {
                                if (persons[0].Attribute("BedCharges") != null)
                                    Charges = Convert.ToDecimal(persons[0].Attribute("BedCharges").Value);
                            }
                        }
                    }
                }
            }
            return Charges;
        }
        #endregion
        #region Chit Funds Common Methods
        /// <summary>
        /// Returns a newly built CommonMstData, not null, when the settings name no account.
        /// </summary>
        public CommonMstData GetChitFundsAccount()
        {
            CommonMstData cMData = new CommonMstData();
            XElement inputxEle = new XElement("ChitFunds", new XAttribute("Account", 0));
            DataConnHelper dch = new DataConnHelper();
            string outputXml = dch.GetResultFromDataBase(SPName.USP_ChitFundAuction.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetChitFundsSettingsFromGeneralSettings.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement outputXele = XElement.Parse(outputXml);
                if (outputXele != null && outputXele.HasElements)
                {
                    // For each row carrying ChitFundsAccountId,
                    // GetMasterDataFromDataBaseUsingMstId fetches the master record using the raw
                    // attribute string. If several rows carry it, the last fetch is the one
                    // returned.
                    foreach (var ele in outputXele.Elements())
                    {
                        if (ele.Attribute("ChitFundsAccountId") != null)
                            cMData = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ChitFundsAccountId").Value);
                    }
                }
            }
            return cMData;
        }
        #endregion
        #region RoomReservation Common Methods
        /// <summary>
        /// Loads every hotel room record and keeps only those whose Inactive and GroupId are both
        /// not 1.
        /// </summary>
        public List<CommonMstData> GetAllRoomsDataListForRoomReservation()
        {
            List<CommonMstData> rTList = new List<CommonMstData>();
            XElement inputxEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.HotelRooms))));
            string outputXml = dch.GetResultFromDataBase(SPName.USP_RoomCheckIn.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetAllRooms.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement dataXele = XElement.Parse(outputXml);
                // Each row must carry Inactive and GroupId as integers, or the filter throws when
                // ToList runs it.
                var rData = dataXele.Elements()
                    .Where(x => Convert.ToInt32(x.Attribute("Inactive").Value) != 1
                     && Convert.ToInt32(x.Attribute("GroupId").Value) != 1
                        ).ToList<XElement>();
                if (rData != null && rData.Count > 0)
                {
                    // Select is deferred, so MstId, TypeId, ParentId, Inactive and GroupId are
                    // only converted when ToList runs below, and a malformed row throws there. Tag
                    // holds the RoomTypeId attribute as a string.
                    IEnumerable<CommonMstData> cfmList = rData.Select(t => new CommonMstData()
                    {
                        Name = t.Attribute("Name").Value,
                        Id = Convert.ToInt64(t.Attribute("MstId").Value),
                        TypeId = Convert.ToInt32(t.Attribute("TypeId").Value),
                        ParentId = Convert.ToInt64(t.Attribute("ParentId").Value),
                        Code = t.Attribute("Code").Value,
                        Description = t.Attribute("Description").Value,
                        Inactive = Convert.ToInt32(t.Attribute("Inactive").Value),
                        GroupId = Convert.ToInt32(t.Attribute("GroupId").Value),
                        Tag = t.Attribute("RoomTypeId").Value,
                    });
                    if (cfmList != null)
                    {
                        rTList = cfmList.ToList();
                    }
                }
            }
            return rTList;
        }

        #endregion

        #region Stock Import From Excel Methods
        /// <summary>
        /// mstTypeList must hold at least one entry, or indexing it throws
        /// ArgumentOutOfRangeException. Only the first type id is passed on, with the group ids and
        /// the name, to GetTop50ProductsMastersFromDataBaseBasedonParentId.
        /// </summary>
        public List<ItemMstData> GetCommonMasterListInItemMstDataFormatAfterGroupFiltering(List<int> mstTypeList, List<long> GroupIdsList, MasterType productsType, string name)
        {
            List<ItemMstData> iMDList = new List<ItemMstData>();
            var typeId = mstTypeList[0];
            iMDList = GetTop50ProductsMastersFromDataBaseBasedonParentId(typeId, GroupIdsList, name);
            return iMDList;
        }
        #endregion

        #region Server Date Common Methods
        /// <summary>
        /// Returns the local clock unless LoginUserOptions.SetServerDateAsDate is set, in which
        /// case it queries USP_ServerDateAndTime.
        /// </summary>
        public DateTime GetServerDate()
        {
            DateTime serverDate = DateTime.Now;
            if (LoginUserOptions.SetServerDateAsDate)
            {
                XElement inputxEle = new XElement("ServerDate");
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ServerDateAndTime.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetServerDate.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    XElement outputXele = XElement.Parse(outputXml);
                    if (outputXele != null && outputXele.HasElements)
                    {
                        // Only the first result row is read, because of the break. If that row
                        // lacks ServerDate, the local time taken on entry stays.
                        // Convert.ToDateTime parses with the current culture.
                        foreach (var ele in outputXele.Elements())
                        {
                            if (ele.Attribute("ServerDate") != null)
                                serverDate = Convert.ToDateTime(ele.Attribute("ServerDate").Value);
                            break;
                        }
                    }
                }
            }
            return serverDate;
        }
        /// <summary>
        /// Formats with HH:mm, a 24-hour clock, so 3:05 PM becomes "15:05".
        /// </summary>
        public string GetServerTime()
        {
            string serverTime = string.Format("{0:HH:mm}", DateTime.Now);
            if (LoginUserOptions.SetServerDateAsDate)
            {
                XElement inputxEle = new XElement("ServerDate");
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ServerDateAndTime.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetServerTime.ToString());
                // Unlike GetServerDate, the whole returned string is parsed directly as a
                // date-time, not as XML, and a string Convert.ToDateTime cannot read throws.
                if (!string.IsNullOrEmpty(outputXml))
                {
                    serverTime = string.Format("{0:HH:mm}", Convert.ToDateTime(outputXml));
                }
            }
            return serverTime;
        }
        /// <summary>
        /// Same query and flag as GetServerTime, formatted as HH:mm:ss, so 3:05:09 PM becomes
        /// "15:05:09".
        /// </summary>
        public string GetServerTimeWithSeconds()
        {
            string serverTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            if (LoginUserOptions.SetServerDateAsDate)
            {
                XElement inputxEle = new XElement("ServerDate");
                string outputXml = dch.GetResultFromDataBase(SPName.USP_ServerDateAndTime.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetServerTime.ToString());
                if (!string.IsNullOrEmpty(outputXml))
                {
                    serverTime = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(outputXml));
                }
            }
            return serverTime;
        }
        #endregion
        #region GeneralData Common Methods
        /// <summary>
        /// The result root itself must be named GeneralData for its PreferedNIProduct attribute to
        /// be read, and any other root name leaves the empty string. A GeneralData root without
        /// that attribute makes the access throw.
        /// </summary>
        public string GetPreferedNIProductfromGeneralSettings()
        {
            string PreferedNIProduct = string.Empty;
            XElement inputxEle = new XElement("Prefered", new XAttribute("NonInv", ""));
            string outputXml = dch.GetResultFromDataBase(SPName.USP_GetPreferedNIProduct.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetPreferedNIProductData.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement outputXele = XElement.Parse(outputXml);
                if (outputXele != null)
                {
                    if (outputXele.Name.ToString() == "GeneralData")
                    {
                        PreferedNIProduct = outputXele.Attribute("PreferedNIProduct").Value;
                    }
                }
            }
            return PreferedNIProduct;
        }
        #endregion
        #region RoomCheckOut Common Methods
        /// <summary>
        /// Only RoomData children are read. ToList converts the Grace value of every such row, so
        /// one bad row throws even though only the first row's Grace is returned. No rows gives 0.
        /// </summary>
        public int GetGraceBasedOnRoomType(long roomTypeId)
        {
            int Grace = 0;
            XElement inputxEle = new XElement("RoomType", new XElement("RoomTypeData", new XAttribute("RoomTypeId", roomTypeId)));
            string outputXml = dch.GetResultFromDataBase(SPName.USP_RoomCheckOut.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetGraceBasedOnRoomType.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement outputXele = XElement.Parse(outputXml);
                List<int> Graces = outputXele.Elements("RoomData").Select(x => Convert.ToInt32(x.Attribute("Grace").Value)).ToList<int>();
                if (Graces != null && Graces.Count > 0)
                {
                    Grace = Graces[0];
                }
            }
            return Grace;
        }
        #endregion
        #region ChitFundsAuction CommonMethods
        /// <summary>
        /// Returns each child's RNo as an int, in document order and keeping duplicates. Every
        /// child must have a numeric RNo, and an empty result gives an empty list.
        /// </summary>
        public List<int> GetChitFundsTicketNo()
        {
            List<int> ticketNoList = new List<int>();
            XElement inputxEle = new XElement("Data");
            string outputXml = dch.GetResultFromDataBase(SPName.USP_ChitFundsImport.ToString(), inputxEle, TalleTor.LandevelEnums.TransType.GetAllTicketNos.ToString());
            if (!string.IsNullOrEmpty(outputXml))
            {
                XElement outputXele = XElement.Parse(outputXml);
                foreach (var ele in outputXele.Elements())
                {
                    int ticketNo = 0;
                    ticketNo = Convert.ToInt32(ele.Attribute("RNo").Value);
                    ticketNoList.Add(ticketNo);
                }
            }
            return ticketNoList;
        }
        #endregion
    }
}

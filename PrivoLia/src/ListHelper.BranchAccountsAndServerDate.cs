/*
 * Wraps a set of database lookups that each build a small XML request, send it to a stored
 * procedure through a data connection helper, parse the XML reply and pull out ids, lists, amounts
 * or text. Most methods use the shared `dch` helper. The room-charge, complimentary-amount and
 * chit-fund-account lookups create a fresh `DataConnHelper` instead. `GetMVS` is the only method
 * that touches no database: it splits a reference number into its text prefix and trailing number.
 * The server date and time methods ask the database only when
 * `LoginUserOptions.SetServerDateAsDate` is set and otherwise fall back to the local clock. Where
 * no reply comes back, every method returns a default (0, an empty string, an empty list, a new
 * object or a placeholder element) rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OleDb;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Chooses one of three stored procedures and transaction types by `productsType`, all fed
        /// the same request built from the type list, the numeric enum value and `id`. Any of the
        /// three "all masters" values goes to the by-type-id list, `MasterAlias` goes to the alias
        /// list, and every other value falls to the branch-based common master list. Each child of
        /// the reply becomes one `PartyMstData`, kept in reply order. An empty reply yields an
        /// empty list, and malformed XML throws from `XElement.Parse`.
        /// </summary>
        private List<PartyMstData> GetPartyMstBasedOnBranchResult(List<int> mstTypeList, MasterType productsType, long id)
        {
          List<PartyMstData> partyMstList = new List<PartyMstData>();
          string result = string.Empty;
          // The three values share one branch because they use the same procedure and transaction
          // type; only the numeric type passed inside the request tells them apart.
          if (productsType.Equals(MasterType.AllMasters) || productsType.Equals(MasterType.AllMasterGroups) || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
          {
            XElement inputXEle = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType),id);
            result = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), inputXEle, TransType.GetAllMastersListByGivenTypeIds.ToString());
          }
          else if (productsType.Equals(MasterType.MasterAlias))
          {
            XElement inputXEle = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType),id);
            result = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(), inputXEle, TransType.GetTop50MasterAliasCommonMstDataListBasedOnBranch.ToString());
          }
          else
          {
            XElement inputXEle = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType),id);
            result = dch.GetResultFromDataBase(SPName.USP_IC_Top50CmnMstDataBasedOnBranch.ToString(), inputXEle, TransType.GetTop50CommonMstDataListBasedOnBranch.ToString());
          }

            // An empty or null reply skips parsing entirely, so the caller gets an empty list
            // instead of a parse exception.
            if (!string.IsNullOrEmpty(result))
            {
                XElement TransactionXEle = XElement.Parse(result);
                if (TransactionXEle != null)
                {
                    if (TransactionXEle.HasElements)
                    {
                        PartyMstData pdata;
                        foreach (XElement xSub in TransactionXEle.Elements())
                        {
                            pdata = GetPartyMstData(xSub);
                            partyMstList.Add(pdata);
                        }
                    }
                }
            }
            return partyMstList;
        }
        /// <summary>
        /// Looks up an account id for a pay mode and branch pair. If the reply has several
        /// children, each one overwrites `mstId`, so the last child's `AccountId` wins. A missing
        /// reply, a missing attribute, a non-numeric value or any database or parse exception
        /// leaves the result at 0, because the empty catch swallows every error.
        /// </summary>
        public long GetMasterMstIdUsingBranchAndPayModeForAuto(long payModeId, long branchId)
        {
            long mstId = 0;
            try
            {
                XElement inputXEle = new XElement("Mst",
                           new XAttribute("PayModeId", payModeId),
                           new XAttribute("BranchId", branchId));
                 string result = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputXEle, TransType.GetMstIdUsingPayModeAndBranchId.ToString());
                 if (!string.IsNullOrEmpty(result))
                 {
                     XElement TransactionXEle = XElement.Parse(result);
                     if (TransactionXEle != null)
                     {
                         if (TransactionXEle.HasElements)
                         {
                             foreach (XElement xSub in TransactionXEle.Elements())
                             {
                                 // `Attribute("AccountId")` returns null when the attribute is
                                 // absent, so `.Value` throws. The catch below turns that into a
                                 // return of 0.
                                 mstId = Convert.ToInt64(xSub.Attribute("AccountId").Value);
                             }
                         }
                     }
                 }
            }
            catch
            {
            }
            return mstId;
        }

        /// <summary>
        /// Splits a reference number into a trimmed text prefix (the return value) and its trailing
        /// number (`vn`). It scans from the last character backwards to the first non-digit. For
        /// "INV0042" the scan stops at k=2 ('V'), giving "INV" and vn=42. For "ABC" the scan stops
        /// immediately, returning "ABC" with vn=0. An all-digit input such as "12345" never finds a
        /// non-digit, so it returns an empty string with vn=0, as does a null or empty input.
        /// </summary>
        public string GetMVS(string refBillNo,out int vn)
        {
            string mvs = string.Empty;
            vn = 0;
            if (!string.IsNullOrEmpty(refBillNo))
            {
                char[] refNoArray = refBillNo.ToCharArray();
                if (refNoArray != null && refNoArray.Count() > 0)
                {
                    for (int k = refNoArray.Count() - 1; k >= 0; k--)
                    {
                        char c = refNoArray[k];
                        // `char.IsNumber` also accepts non-ASCII numeric characters, which
                        // `int.TryParse` may reject; such a suffix ends with vn=0.
                        if (!(char.IsNumber(c)))
                        {
                            // The non-digit is the last character, so there is no numeric suffix
                            // and the whole string is the prefix.
                            if (refBillNo.Length == (k + 1)) // all are characters
                            {
                                mvs = refBillNo;
                            }
                            else
                            {
                                // `Remove(k + 1)` keeps characters 0..k as the prefix, and
                                // `Remove(0, k + 1)` keeps the digits after it. For "INV 12" the
                                // space at k=3 gives prefix "INV " (trimmed on return to "INV")
                                // and vn=12.
                                mvs = refBillNo.Remove(k + 1);
                                bool res = int.TryParse(refBillNo.Remove(0, k + 1), out vn);
                                // A suffix too long for int (for example "A99999999999") fails to
                                // parse and is reset to 0 instead of keeping a partial value.
                                if (!res)
                                    vn = 0;
                            }
                            break;
                        }
                    }
                }
            }
            return mvs.Trim();
        }

        /// <summary>
        /// Sends only the branch id and reads `PurchaseAccountId` from the reply. This request and
        /// transaction type are the same as in the sales-account and customer-group lookups below;
        /// each method reads a different attribute from the reply. Children without the attribute
        /// are skipped, and the last child that has it wins. Any exception, including a non-numeric
        /// value, is swallowed and returns 0.
        /// </summary>
        public long GetPurchaseAccountIdAccordingtoBranchId(long branchId)
        {
            long purchaseAccountId = 0;
            try
            {
                XElement inputXEle = new XElement("Mst",
                           new XAttribute("BranchId", branchId));
                string result = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputXEle, TransType.GetSalesAccountIdUsingPayModeAndBranchId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement TransactionXEle = XElement.Parse(result);
                    if (TransactionXEle != null)
                    {
                        if (TransactionXEle.HasElements)
                        {
                            foreach (XElement xSub in TransactionXEle.Elements())
                            {
                                if (xSub.Attribute("PurchaseAccountId") != null)
                                    purchaseAccountId = Convert.ToInt64(xSub.Attribute("PurchaseAccountId").Value);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return purchaseAccountId;
        }
        /// <summary>
        /// Same request as the purchase-account lookup, but reads `SalesAccountId`; the local
        /// variable name is shared with that method. The last child carrying the attribute wins,
        /// and failures return 0.
        /// </summary>
        public long GetSalesAccountIdAccordingtoBranchId(long branchId)
        {
            long purchaseAccountId = 0;
            try
            {
                XElement inputXEle = new XElement("Mst",
                           new XAttribute("BranchId", branchId));
                string result = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputXEle, TransType.GetSalesAccountIdUsingPayModeAndBranchId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement TransactionXEle = XElement.Parse(result);
                    if (TransactionXEle != null)
                    {
                        if (TransactionXEle.HasElements)
                        {
                            foreach (XElement xSub in TransactionXEle.Elements())
                            {
                                if (xSub.Attribute("SalesAccountId") != null)
                                    purchaseAccountId = Convert.ToInt64(xSub.Attribute("SalesAccountId").Value);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return purchaseAccountId;
        }
        /// <summary>
        /// Same request again, reading `CustomerGroupId` from the last child that has it. Returns 0
        /// when nothing matches or when any step throws.
        /// </summary>
        public long GetCustomerGroupIdAccordingtoBranchId(long branchId)
        {
            long customergroupId = 0;
            try
            {
                XElement inputXEle = new XElement("Mst",
                           new XAttribute("BranchId", branchId));
                string result = dch.GetResultFromDataBase(SPName.USP_ImportVehiclePurchase.ToString(), inputXEle, TransType.GetSalesAccountIdUsingPayModeAndBranchId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement TransactionXEle = XElement.Parse(result);
                    if (TransactionXEle != null)
                    {
                        if (TransactionXEle.HasElements)
                        {
                            foreach (XElement xSub in TransactionXEle.Elements())
                            {
                                if (xSub.Attribute("CustomerGroupId") != null)
                                    customergroupId = Convert.ToInt64(xSub.Attribute("CustomerGroupId").Value);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return customergroupId;
        }
        /// <summary>
        /// Fetches the students of a branch by sending the branch id together with the students
        /// master type id, then maps the reply through `GetStudentsList`. A branch id of 0 or below
        /// skips the database call and returns an empty list.
        /// </summary>
        public List<CommonMstData> GetAdmittedStudentsList(long branchId)
        {
            List<CommonMstData> CommonMstlist = new List<CommonMstData>();
            if (branchId > 0)
            {
                XElement inputXEle = new XElement("Mst",
                                     new XElement("MstData",
                                     new XAttribute("BranchId", branchId),
                                     new XAttribute("TypeId", Convert.ToInt32(MstTypeId.EduMgmtStudents))));
                string result = dch.GetResultFromDataBase(SPName.USP_EduMgmtFeeCollection.ToString(), inputXEle, TransType.GetStudentsFilterList.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement cmAlsParentXele = XElement.Parse(result);
                    CommonMstlist = GetStudentsList(cmAlsParentXele);
                }
            }
            return CommonMstlist;
        }
        /// <summary>
        /// Maps each direct child of `dataXEle` to a `CommonMstData`. Every child must carry
        /// `Name`, `MstId`, `Code`, `Description`, `Inactive` and `ParentId`. A missing attribute
        /// throws a `NullReferenceException`, and a non-numeric id, flag or parent throws a
        /// `FormatException`, so one bad row aborts the whole list.
        /// </summary>
        public List<CommonMstData> GetStudentsList(XElement dataXEle)
        {
            List<CommonMstData> CommonMstlist = new List<CommonMstData>();
            foreach (XElement x in dataXEle.Elements())
            {
                CommonMstData finalItem = new CommonMstData();

                finalItem.Name = x.Attribute("Name").Value;
                finalItem.Id = Convert.ToInt64(x.Attribute("MstId").Value);
                finalItem.Code = x.Attribute("Code").Value;
                finalItem.Description = x.Attribute("Description").Value;
                finalItem.Inactive = Convert.ToInt32(x.Attribute("Inactive").Value);
                finalItem.ParentId = Convert.ToInt64(x.Attribute("ParentId").Value);

                CommonMstlist.Add(finalItem);
            }
            return CommonMstlist;
        }
        /// <summary>
        /// Fetches the classes of a branch, sending the branch id with the classes master type id,
        /// and converts each reply child with the `XElement` overload of `GetCommonMstData`. A
        /// non-positive branch id returns an empty list without a query.
        /// </summary>
        public List<CommonMstData> GetClassesListBasedOnBranchId(long branchId)
        {
            List<CommonMstData> CommonMstlist = new List<CommonMstData>();
            if (branchId > 0)
            {
                XElement inputXEle = new XElement("Mst",
                                     new XElement("MstData",
                                     new XAttribute("BranchId", branchId),
                                     new XAttribute("TypeId", Convert.ToInt32(MstTypeId.EduMgmtClasses))));
                string result = dch.GetResultFromDataBase(SPName.USP_ClassMst.ToString(), inputXEle, TransType.GetClassesListBasedOnBranchId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement cmAlsParentXele = XElement.Parse(result);
                    CommonMstData cmAlsParentData;
                    foreach (XElement sub in cmAlsParentXele.Elements())
                    {
                        cmAlsParentData = GetCommonMstData(sub);
                        CommonMstlist.Add(cmAlsParentData);
                    }
                }
            }
            return CommonMstlist;
        }
        /// <summary>
        /// Fetches the subjects linked to one class and converts each reply child with
        /// `GetCommonMstData`. A class id of 0 or below returns an empty list without calling the
        /// database.
        /// </summary>
        public List<CommonMstData> GetSubjectListBasedOnClassID(long classid)
        {
            List<CommonMstData> CommonMstlist = new List<CommonMstData>();
            if (classid > 0)
            {
                XElement inputXEle = new XElement("Class",
                                           new XElement("ClassData",
                                           new XAttribute("ClassId", classid)));
                string result = dch.GetResultFromDataBase(SPName.USP_EduMgmtStudentAdmission.ToString(), inputXEle, TransType.GetSubjectByUsingClassListforSubjectCheckBox.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement cmAlsParentXele = XElement.Parse(result);
                    CommonMstData cmAlsParentData;
                    foreach (XElement sub in cmAlsParentXele.Elements())
                    {
                        cmAlsParentData = GetCommonMstData(sub);
                        CommonMstlist.Add(cmAlsParentData);
                    }
                }
            }
            return CommonMstlist;
        }
        /// <summary>
        /// Reads `ComplimentaryAmount` for a room planning master id. When the reply has several
        /// children the last one wins. Nothing here catches exceptions, so a missing attribute or a
        /// non-decimal value propagates to the caller.
        /// </summary>
        public decimal GetComplimentaryAmountByRoomPlanningMst(long roomPlanningId)
        {
            decimal complimentaryAmount = 0;

            XElement inputXEle = new XElement("Mst",
                                 new XElement("MstData",
                     new XAttribute("MstId", roomPlanningId)));

            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_RoomPlanningMst.ToString(), inputXEle, TransType.GetComplimentaryAmountByRoomPlanningMst.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement TransactionXEle = XElement.Parse(result);
                if (TransactionXEle != null)
                {
                    if (TransactionXEle.HasElements)
                    {
                        foreach (XElement xSub in TransactionXEle.Elements())
                        {
                            complimentaryAmount = Convert.ToDecimal(xSub.Attribute("ComplimentaryAmount").Value);
                        }
                    }
                }
            }
            return complimentaryAmount;
        }
        /// <summary>
        /// Requests the hotel settings, passing `ExtraPersons` in the request, and looks for the
        /// `HotelSettingsEPBody` element among the reply's children. Inside it, the first child not
        /// named "Enabled" (compared case-insensitively) supplies the `Charges` value. If the
        /// element, that child or the attribute is missing, the result stays 0.
        /// </summary>
        public decimal GetExtraPersonChargesInRS(int extraPersons)
        {
             decimal extraPersonCharges = 0;
            
            XElement inputXEle = new XElement("RoomServices", new XAttribute("ExtraPersons",extraPersons));

            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_RoomReservation.ToString(), inputXEle, TransType.GetHotelSettingsFromGeneralSettings.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement TransactionXEle = XElement.Parse(result);
                if (TransactionXEle != null)
                {
                    if (TransactionXEle.HasElements)
                    {
                        foreach (XElement xSub in TransactionXEle.Elements())
                        {
                            if (xSub.Name.ToString() == "HotelSettingsEPBody")
                            {
                                // The filter removes any "Enabled" element so that only the rows
                                // that hold charges are left; only the first remaining row is
                                // read.
                                var bdata = xSub.Elements().Where(x => !(x.Name.ToString().Equals("Enabled", StringComparison.OrdinalIgnoreCase))).ToList();
                                if (bdata != null && bdata.Count > 0)
                                {
                                    if (bdata[0].Attribute("Charges") != null)
                                         extraPersonCharges = Convert.ToDecimal(bdata[0].Attribute("Charges").Value);
                                }
                            }
                        }
                    }
                }
            }
            return  extraPersonCharges;
        }
        /// <summary>
        /// Works the same way as the extra-person lookup, but matches `HotelSettingsEBBody` and
        /// reads `BedCharges`, with `ExtraBeds` sent in the request. The result defaults to 0 when
        /// the body or attribute is absent.
        /// </summary>
        public decimal GetExtraBedChargesInRS(int extraBeds)
        {
             decimal extraBedCharges = 0;
            
            XElement inputXEle = new XElement("RoomServices", new XAttribute("ExtraBeds",extraBeds));

            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_RoomReservation.ToString(), inputXEle, TransType.GetHotelSettingsFromGeneralSettings.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement TransactionXEle = XElement.Parse(result);
                if (TransactionXEle != null)
                {
                    if (TransactionXEle.HasElements)
                    {
                        foreach (XElement xSub in TransactionXEle.Elements())
                        {
                            if (xSub.Name.ToString() == "HotelSettingsEBBody")
                            {
                                var bdata = xSub.Elements().Where(x => !(x.Name.ToString().Equals("Enabled", StringComparison.OrdinalIgnoreCase))).ToList();
                                if (bdata != null && bdata.Count > 0)
                                {
                                    if (bdata[0].Attribute("BedCharges") != null)
                                         extraBedCharges = Convert.ToDecimal(bdata[0].Attribute("BedCharges").Value);
                                }
                            }
                        }
                    }
                }
            }
            return extraBedCharges;
        }
        /// <summary>
        /// Reads `ChitFundsAccountId` from the chit fund settings and loads that master through
        /// `GetMasterDataFromDataBaseUsingMstId`, passing the attribute as a string. Each child
        /// carrying the id triggers a load, and the last one wins. With no such child the caller
        /// gets a new, unfilled `CommonMstData`, not null.
        /// </summary>
        public CommonMstData GetChitFundsAccount()
        {
            CommonMstData cmData = new CommonMstData();
            XElement inputXEle = new XElement("ChitFunds", new XAttribute("Account",0));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_ChitFundAuction.ToString(), inputXEle, TransType.GetChitFundsSettingsFromGeneralSettings.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement TransactionXEle = XElement.Parse(result);
                if (TransactionXEle != null)
                {
                    if (TransactionXEle.HasElements)
                    {
                        foreach (XElement xSub in TransactionXEle.Elements())
                        {
                            if (xSub.Attribute("ChitFundsAccountId") != null)
                                cmData = GetMasterDataFromDataBaseUsingMstId(xSub.Attribute("ChitFundsAccountId").Value);
                        }
                    }
                }
            }
            return cmData;
        }
        /// <summary>
        /// Loads all hotel-room masters and keeps only rows whose `Inactive` is not 1 and whose
        /// `GroupId` is not 1. It then projects each kept row into a `CommonMstData` and stores the
        /// room type id text in `Tag`. Every row must carry all the read attributes, because the
        /// filter and projection throw on a missing one.
        /// </summary>
        public List<CommonMstData> GetAllRoomsDataListForRoomReservation()
        {
            List<CommonMstData> cmList = new List<CommonMstData>();
            XElement inputXEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.HotelRooms))));
            string result = dch.GetResultFromDataBase(SPName.USP_RoomCheckIn.ToString(), inputXEle,TransType.GetAllRooms.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement TransactionXEle = XElement.Parse(result);
                // Both conditions must hold: a row with Inactive=0 and GroupId=1 is dropped, and
                // so is a row with Inactive=1 and GroupId=5.
                var CMs = (from x in TransactionXEle.Elements() where Convert.ToInt32(x.Attribute("Inactive").Value)!=1 && !(Convert.ToInt32(x.Attribute("GroupId").Value)==1) select x).ToList();
                if (CMs != null  && CMs.Count() > 0)
                {
                    var result2 = from t in CMs
                                  select new CommonMstData
                                  {
                                      //Master
                                      Name = t.Attribute("Name").Value,
                                      Id = Convert.ToInt64(t.Attribute("MstId").Value),
                                      TypeId = Convert.ToInt32(t.Attribute("TypeId").Value),
                                      ParentId = Convert.ToInt64(t.Attribute("ParentId").Value),
                                      Code = t.Attribute("Code").Value,
                                      Description = t.Attribute("Description").Value,
                                      Inactive = Convert.ToInt32(t.Attribute("Inactive").Value),
                                      GroupId = Convert.ToInt32(t.Attribute("GroupId").Value),
                                      Tag = t.Attribute("RoomTypeId").Value
                                  };
                    if (result2 != null)
                    {
                        cmList = result2.ToList();
                    }
                }
            }
            return cmList;
        }

        /// <summary>
        /// Uses only the first entry of `mstTypeList` and passes it with the group ids and name to
        /// `GetTop50ProductsMastersFromDataBaseBasedonParentId`. An empty type list throws
        /// `ArgumentOutOfRangeException` at the index.
        /// </summary>
        public List<ItemMstData> GetCommonMasterListInItemMstDataFormatAfterGroupFiltering(List<int> mstTypeList, List<long> GroupIdsList, MasterType productsType,string name)
        {
            List<ItemMstData> cmList = new List<ItemMstData>();
            int mstType = mstTypeList[0];
                cmList = GetTop50ProductsMastersFromDataBaseBasedonParentId(mstType, GroupIdsList,name);
            
            return cmList;
        }
        /// <summary>
        /// Returns the local clock when `SetServerDateAsDate` is off. When it is on, it returns the
        /// `ServerDate` attribute of the first reply child. If that child lacks the attribute, or
        /// the reply is empty, the local time taken at entry is kept.
        /// </summary>
        public DateTime GetServerDate()
        {
            DateTime servetDate = DateTime.Now;
            if (LoginUserOptions.SetServerDateAsDate)
            {
                XElement inputXEle = new XElement("ServerDate");
                string result = dch.GetResultFromDataBase(SPName.USP_ServerDateAndTime.ToString(), inputXEle, TransType.GetServerDate.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement TransactionXEle = XElement.Parse(result);
                    if (TransactionXEle != null)
                    {
                        if (TransactionXEle.HasElements)
                        {
                            foreach (XElement xSub in TransactionXEle.Elements())
                            {
                                if (xSub.Attribute("ServerDate") != null)
                                    servetDate = Convert.ToDateTime(xSub.Attribute("ServerDate").Value);
                                // The break comes after the first child whether or not it had the
                                // attribute, so later children are never read.
                                break;
                            }
                        }
                    }
                }
            }
            return servetDate;
        }
        /// <summary>
        /// Unlike `GetServerDate`, this reply is converted directly with `Convert.ToDateTime`, so
        /// it is expected to be plain date or time text, not XML. The result uses the 24-hour
        /// "HH:mm" format, for example "14:05". The local time is used when the option is off or
        /// the reply is empty.
        /// </summary>
        public string GetServerTime()
        {
            string serverTime = string.Format("{0:HH:mm}", DateTime.Now); 
            if (LoginUserOptions.SetServerDateAsDate)
            {
                XElement inputXEle = new XElement("ServerDate");
                string result = dch.GetResultFromDataBase(SPName.USP_ServerDateAndTime.ToString(), inputXEle, TransType.GetServerTime.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    serverTime=string.Format("{0:HH:mm}", Convert.ToDateTime(result));
                }
            }
            return serverTime;
        }
        /// <summary>
        /// Same source and fallback as `GetServerTime`, formatted as "HH:mm:ss" (for example
        /// "14:05:09"), so two calls can give different seconds.
        /// </summary>
        public string GetServerTimeWithSeconds()
        {
            string servetTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            if (LoginUserOptions.SetServerDateAsDate)
            {
                XElement inputXEle = new XElement("ServerDate");
                string result = dch.GetResultFromDataBase(SPName.USP_ServerDateAndTime.ToString(), inputXEle, TransType.GetServerTime.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    servetTime = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(result));
                }
            }
            return servetTime;
        }
        /// <summary>
        /// Reads `PreferedNIProduct` from the reply root, but only when the root element is named
        /// "GeneralData"; any other root leaves an empty string. If the root matches but lacks the
        /// attribute, a `NullReferenceException` is thrown.
        /// </summary>
        public string GetPreferedNIProductfromGeneralSettings()
        {
            string preferedProduct = string.Empty;
            XElement inputXEle = new XElement("Prefered", new XAttribute("NonInv", string.Empty));
            string result = dch.GetResultFromDataBase(SPName.USP_GetPreferedNIProduct.ToString(), inputXEle, TransType.GetPreferedNIProductData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement PreferedProductXEle = XElement.Parse(result);
                if (PreferedProductXEle != null)
                {
                    if (PreferedProductXEle.Name.ToString() == "GeneralData")
                    {
                        preferedProduct = PreferedProductXEle.Attribute("PreferedNIProduct").Value;
                    }
                }
            }
            return preferedProduct;
        }
        /// <summary>
        /// Returns the `Grace` value of the first `RoomData` child in the reply for the given room
        /// type; any further `RoomData` rows are ignored. With no such row the grace is 0. A
        /// `RoomData` row without `Grace` throws, because every row is converted before the first
        /// one is taken.
        /// </summary>
        public int GetGraceBasedOnRoomType(long roomTypeId)
        {
            int grace = 0;
            XElement RoomTypeInputXEle = new XElement("RoomType",
                                 new XElement("RoomTypeData",
                                               new XAttribute("RoomTypeId", roomTypeId)));
            string result = dch.GetResultFromDataBase(SPName.USP_RoomCheckOut.ToString(), RoomTypeInputXEle, TransType.GetGraceBasedOnRoomType.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomGraceXEle = XElement.Parse(result);
                List<int> GracesList = roomGraceXEle.Elements("RoomData").Select(x => Convert.ToInt32(x.Attribute("Grace").Value)).ToList();
                if (GracesList != null && GracesList.Count > 0)
                {
                    grace = GracesList[0];
                }
            }
            return grace;
        }
        /// <summary>
        /// Collects the `RNo` attribute of every reply child as an int, in reply order, with
        /// duplicates kept. An empty reply gives an empty list, and a missing or non-numeric `RNo`
        /// throws.
        /// </summary>
        public List<int> GetChitFundsTicketNo()
        {
            List<int> ticketNos = new List<int>();
            XElement inputXEle = new XElement("Data");
            string result = dch.GetResultFromDataBase(SPName.USP_ChitFundsImport.ToString(), inputXEle, TransType.GetAllTicketNos.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement TicketNoEle = XElement.Parse(result);
                int tNo;
                foreach (XElement xSub in TicketNoEle.Elements())
                {
                    tNo = 0;
                    tNo = Convert.ToInt32(xSub.Attribute("RNo").Value);
                    ticketNos.Add(tNo);
                }
            }
            return ticketNos;
        }
        /// <summary>
        /// Returns the parsed reply for the transaction id. When there is no reply it returns a
        /// placeholder element named "Empty" instead of null, so callers can check the element name
        /// rather than test for null.
        /// </summary>
        public XElement GetDeletedVoucherData(string transId)
        {
          XElement deletedMstsXele=new XElement("Empty");
            XElement inputXEle = new XElement("OptionsData",new XAttribute("TransId",transId));
            string result = dch.GetResultFromDataBase(SPName.USP_ChitFundsImport.ToString(), inputXEle, TransType.GetDeletedVoucherData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
               deletedMstsXele = XElement.Parse(result);
            }
            return deletedMstsXele;
        }
        /// <summary>
        /// The reply is taken as the voucher number text itself, without any XML parsing; an empty
        /// or null reply becomes an empty string.
        /// </summary>
        public string GetVoucherNoByTransId(long transId)
        {
            string voucherNo = string.Empty;
            XElement inputXEle = new XElement("Voucher",new XElement("VoucherData",new XAttribute("TransId",transId)));
            string result = dch.GetResultFromDataBase(SPName.USP_ChitFundsImport.ToString(), inputXEle, TransType.GetVoucherNoByTransId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                voucherNo = result;
            }
            return voucherNo;
        }
        /// <summary>
        /// Reads the agents linked to a party and passes each child's `FeeComponentId` text to the
        /// string overload of `GetCommonMstData`, which is a different overload from the `XElement`
        /// one used above. Results keep reply order. A child without `FeeComponentId` throws.
        /// </summary>
        public List<CommonMstData> GetPartyAgentsList(long partyId)
        {
            List<CommonMstData> cmList = new List<CommonMstData>();
            XElement inputXEle = new XElement("Mst", new XAttribute("MstId", partyId));
            string result = dch.GetResultFromDataBase(SPName.USP_CustomerAccountMst.ToString(), inputXEle, TransType.GetPartyAgentsData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement AgentsXE = XElement.Parse(result);
                if (AgentsXE != null && AgentsXE.HasElements)
                {
                    CommonMstData cm;
                    foreach (XElement xSub in AgentsXE.Elements())
                    {
                        cm = GetCommonMstData(xSub.Attribute("FeeComponentId").Value);
                        cmList.Add(cm);
                    }
                }
            }
            return cmList;
        }
        /// <summary>
        /// Appends `moduleStr` to the caller's list in place. There is no duplicate check, and a
        /// null list throws.
        /// </summary>
        public void SetModuleList(List<string> mList,string moduleStr)
        {
            mList.Add(moduleStr);
        }
    }
}

/*
 * Loads the logged-in user's master and settings data into static fields of LoginUserSession,
 * choosing its source by mode: server validation, client validation, or otherwise local XML files.
 * Most loaders build a small request XElement, pass it with a stored-procedure name and
 * transaction type to DataConnHelper.GetResultFromDataBase, parse the returned XML string, and
 * overwrite one session field. DoLoginUserSessionMstDataRefresh is the entry point and fixes the
 * order of calls. Only GetTaxClassData, GetRoundoffSettingsData and DoRefreshFileSystem catch
 * exceptions, which they show in a message box. Exceptions from the other loaders reach the
 * caller.
 */
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
   public static class AppRefresh
    {
       /// <summary>
       /// Shared by every method: mh decides which of the three modes applies, and msh shows the
       /// errors caught by some loaders.
       /// </summary>
       static ModeHelper mh = new ModeHelper();
       static MSGHelper msh = new MSGHelper();
       /// <summary>
       /// Function to Get MstData From Login Query
       /// </summary>
       public static void DoLoginUserSessionMstDataRefresh()
       {
           // The server branch loads everything, including dashboard configuration. The client
           // branch skips only the dashboard. The file branch takes master data from Mst.xml and
           // does not load the add-to-cost tax types. Tax class and round-off settings are
           // requested in all three branches.
           if (mh.GetServerValidation())
           {
               GetCommonMstData();
               GetTaxClassData();
               GetRoundoffSettingsData();
               GetTaxTypesListWithAddToCost();
               GetDashBoardConfigurationData();
           }

           else if (mh.GetClientValidation())
           {
               GetCommonMstData();
               GetTaxClassData();
               GetRoundoffSettingsData();
               GetTaxTypesListWithAddToCost();
           }

           else
           {
               DoRefreshFileSystem();
               GetTaxClassData();
               GetRoundoffSettingsData();
           }

           // Runs in every mode; GetUserWiseBranchesData repeats the same mode check to pick its
           // source.
           TalleTor.Constants.LoginUserSession._userRequiredBranchesList = GetUserWiseBranchesData();
           GetVoucherCharacter();
           if (TalleTor.Constants.LoginUserOptions.ValidateAccountingPeriodForReports)
           { GetCompanyInfo(); }


           // Either flag loads the same discount list. When both are set the query runs twice, and
           // the second result replaces the first.
           if (TalleTor.Constants.LoginUserOptions.EnableDiscStructureInSales)
               GetDiscStructureDataList();

           if (TalleTor.Constants.LoginUserOptions.EnableDiscStructures)
               GetDiscStructureDataList();

           if (TalleTor.Constants.LoginUserOptions.EnableComboDiscStructureInSales)
               GetComboDiscStructureDataList();
           // Appends the full product list to the master list that GetCommonMstData or
           // DoRefreshFileSystem assigned earlier. It must come after those calls, because they
           // replace the whole list.
           if (TalleTor.Constants.LoginUserSession._approval.Equals(88))
               TalleTor.Constants.LoginUserSession._LoginMstDataList.AddRange(new GetMstListHelper().GetAllProductsList());
       }

       private static void GetCompanyInfo()
       {
           XElement element = new XElement("CompanyInfo");
           // The request carries no attributes; only the procedure and transaction names select
           // the data.
           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_FBL_YEAR_DES.ToString(), element, TransType.TRANS_TYPE_OPENING_STOCK_REPORT.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requiredData = XElement.Parse(result);
               if (requiredData != null)
               {
                   // Each child element may carry either date. A later child overwrites an earlier
                   // one, so the last element carrying an attribute decides the session value.
                   // Convert.ToDateTime throws on text it cannot parse.
                   foreach (var test in requiredData.Elements())
                   {
                       if (test.Attribute("AccountingYearFromDate") != null)
                       {
                           string text = test.Attribute("AccountingYearFromDate").Value;
                           TalleTor.Constants.LoginUserSession._companyFromDate = Convert.ToDateTime(text);
                       }
                       if (test.Attribute("AccountingYearToDate") != null)
                       {
                           string text = test.Attribute("AccountingYearToDate").Value;
                           TalleTor.Constants.LoginUserSession._companyToDate = Convert.ToDateTime(text);
                       }
                   }
               }
           }
       }

       private static void GetDiscStructureDataList()
       {
           XElement commonElement = new XElement("Mst");
           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_FBL_DISCSTR_LIST.ToString(), commonElement, TransType.TRANS_TYPE_DISC_STRUCTURE_LIST.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requiredData = XElement.Parse(result);
               // A result with no child elements leaves the previous session list unchanged rather
               // than clearing it.
               if (requiredData.HasElements)
               {
                   // Every attribute except DiscPerQty must be present: a missing one makes .Value
                   // throw when ToList runs. A missing DiscPerQty becomes 0.
                   var discStructureList = requiredData.Elements().Select(t => new DiscStructureMstData
                   {
                       MstId = Convert.ToInt64(t.Attribute("MstId").Value),
                       EffectiveFrom = Convert.ToDateTime(t.Attribute("EffectiveFrom").Value),
                       QtyBase = Convert.ToInt32(t.Attribute("QtyBase").Value),
                       ItemId = Convert.ToInt64(t.Attribute("ItemId").Value),
                       Qty = Convert.ToInt32(t.Attribute("Qty").Value),
                       DiscRate = Convert.ToDecimal(t.Attribute("DiscRate").Value),
                       AddlDiscRate = Convert.ToDecimal(t.Attribute("AddlDiscRate").Value),

                       DiscPerQty = t.Attribute("DiscPerQty") == null ? 0 : Convert.ToDecimal(t.Attribute("DiscPerQty").Value)

                   }).ToList();
                   if (discStructureList != null)
                   {
                       TalleTor.Constants.LoginUserSession._discStructureMstDataList = discStructureList;
                   }

               }
           }
       }
       private static void GetComboDiscStructureDataList()
       {
           XElement commonElement = new XElement("Mst");
           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_FBL_COMBO_DISCSTR_LIST.ToString(), commonElement, TransType.TRANS_TYPE_DISC_STRUCTURE_LIST.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requiredData = XElement.Parse(result);
               if (requiredData.HasElements)
               {


                   // Same mapping as the plain discount list but without AddlDiscRate, so that
                   // property keeps its default in combo entries.
                   var discStructureList = requiredData.Elements().Select(t => new DiscStructureMstData
                   {
                       MstId = Convert.ToInt64(t.Attribute("MstId").Value),
                       EffectiveFrom = Convert.ToDateTime(t.Attribute("EffectiveFrom").Value),
                       QtyBase = Convert.ToInt32(t.Attribute("QtyBase").Value),
                       ItemId = Convert.ToInt64(t.Attribute("ItemId").Value),
                       Qty = Convert.ToInt32(t.Attribute("Qty").Value),
                       DiscRate = Convert.ToDecimal(t.Attribute("DiscRate").Value),
                       DiscPerQty = t.Attribute("DiscPerQty") == null ? 0 : Convert.ToDecimal(t.Attribute("DiscPerQty").Value)
                   }).ToList();
                   if (discStructureList != null)
                   {
                       TalleTor.Constants.LoginUserSession._comboDiscStructureMstDataList = discStructureList;
                   }

               }
           }
       }

       private static void GetTaxTypesListWithAddToCost()
       {
           XElement ele = new XElement("TaxTypes");
           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_TM_TAX_TYPES.ToString(), ele, TransType.TRANS_IOD_TAXTYPES_ADD_TO_COST.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requiredData = XElement.Parse(result);
               if (requiredData != null)
               {
                   // Parsing of the tax type elements is left to
                   // LoginUserSession.GetTaxTypesDataList.
                   TalleTor.Constants.LoginUserSession._AddToCostTaxTypesList = TalleTor.Constants.LoginUserSession.GetTaxTypesDataList(requiredData);
               }
           }
       }

       private static List<UserRequiredBranchesData> GetUserRequiredBranchesListFromDB()
       {
           List<UserRequiredBranchesData> usrreqdatalist = new List<UserRequiredBranchesData>();
           // The only input is the current user id, sent as an attribute so the procedure returns
           // that user's branches.
           XElement ele = new XElement("UserData",
              new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId));

           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_IT_USER_CONFIG_BRANCHES.ToString(), ele, TransType.TRANS_IT_CONFIG_BRANCHES.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requiredData = XElement.Parse(result);
               // Each child element becomes one entry and must carry both BranchId and
               // BranchCodeId. An empty result returns an empty list, not null.
               foreach (var element in requiredData.Elements())
               {
                   UserRequiredBranchesData usrreqdata = new UserRequiredBranchesData();
                   usrreqdata.BranchId = Convert.ToInt64(element.Attribute("BranchId").Value);
                   usrreqdata.BranchCodeId = Convert.ToInt32(element.Attribute("BranchCodeId").Value);
                   usrreqdatalist.Add(usrreqdata);

               }


           }
           return usrreqdatalist;
       }

       private static List<UserRequiredBranchesData> GetUserRequiredBranchesListFromDBForClient()
       {
           // Builds the same request and mapping as the server variant.
           List<UserRequiredBranchesData> usrreqdatalist = new List<UserRequiredBranchesData>();
           XElement ele = new XElement("UserData",
              new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId));

           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_IT_USER_CONFIG_BRANCHES.ToString(), ele, TransType.TRANS_IT_CONFIG_BRANCHES.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requiredData = XElement.Parse(result);
               foreach (var element in requiredData.Elements())
               {
                   UserRequiredBranchesData usrreqdata = new UserRequiredBranchesData();
                   usrreqdata.BranchId = Convert.ToInt64(element.Attribute("BranchId").Value);
                   usrreqdata.BranchCodeId = Convert.ToInt32(element.Attribute("BranchCodeId").Value);
                   usrreqdatalist.Add(usrreqdata);

               }


           }
           return usrreqdatalist;
       }

       private static List<UserRequiredBranchesData> GetUserRequiredBranchesListFromFile()
       {
           List<UserRequiredBranchesData> usrreqdatalist = new List<UserRequiredBranchesData>();
           // Reads the rows of UserBranches.xml whose UserId matches the session user. Each row's
           // BranchId is then looked up in MstBranchId.xml.
           List<XElement> requiredBranches = new TrailVersionHelper().GetXElementListDataByGivenTableNameandAttribute("UserBranches.xml", "UserId", TalleTor.Constants.LoginUserSession._userId.ToString());
           if (requiredBranches != null && requiredBranches.Count > 0)
           {
               foreach (XElement element in requiredBranches)
               {
                   UserRequiredBranchesData usrreqdata = new UserRequiredBranchesData();
                   usrreqdata.BranchId = Convert.ToInt64(element.Attribute("BranchId").Value);
                   // Example: a user row with BranchId 5 finds the MstBranchId.xml row with MstId
                   // 5. If that row has BranchId 2, the entry becomes (5, 2).
                   List<XElement> reqdBranch = new TrailVersionHelper().GetXElementListDataByGivenTableNameandAttribute("MstBranchId.xml", "MstId", usrreqdata.BranchId.ToString());

                   // With no matching row, BranchCodeId keeps its default, but the entry is still
                   // added.
                   if (reqdBranch != null && reqdBranch.Count > 0)
                   {
                       usrreqdata.BranchCodeId = Convert.ToInt32(reqdBranch[0].Attribute("BranchId").Value);
                   }
                   usrreqdatalist.Add(usrreqdata);
               }
           }
           return usrreqdatalist;
       }


       public static List<UserRequiredBranchesData> GetUserWiseBranchesData()
       {
           // The initial empty list is always replaced by one of the three loaders below, each of
           // which returns a non-null list.
           List<UserRequiredBranchesData> requiredBranchesList = new List<UserRequiredBranchesData>();
           if (mh.GetServerValidation())
           {
               requiredBranchesList = GetUserRequiredBranchesListFromDB();
           }
           else if (mh.GetClientValidation())
           {
               requiredBranchesList = GetUserRequiredBranchesListFromDBForClient();
           }
           else
           {
               requiredBranchesList = GetUserRequiredBranchesListFromFile();
           }
           return requiredBranchesList;
       }

       private static void GetCommonMstData()
       {
           XElement ele = new XElement("LoginData");

           // Approval 99 requests only the price-category type. Any other value requests type 0,
           // price category and stock group.
           if (TalleTor.Constants.LoginUserSession._approval.Equals(99))
           {
               ele.Add(new XElement("Data",
                   new XAttribute("TypeId", (int)MstTypeId.MstTypePriceCategory)));
           }
           else
           {
               ele.Add(new XElement("Data",
                   new XAttribute("TypeId", 0)));
               ele.Add(new XElement("Data",
                   new XAttribute("TypeId", (int)MstTypeId.MstTypePriceCategory)));
               ele.Add(new XElement("Data",
                   new XAttribute("TypeId", (int)MstTypeId.MstTypeStockGrp)));
           }

           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_FBL_LOGIN.ToString(), ele, TransType.TRANS_TYPE_LOGIN.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requiredData = XElement.Parse(result);
               // Replaces the whole master list with the parsed result. The approval-88 product
               // append in the entry point depends on running after this.
               TalleTor.Constants.LoginUserSession._LoginMstDataList = TalleTor.Constants.LoginUserSession.AddMstDataToLogin(requiredData);
           }
       }

       public static void GetTaxClassData()
       {
           try
           {
               XElement commonElement = new XElement("TaxRates");
               // Uses the same procedure as the add-to-cost tax type query; the transaction type
               // alone selects the GST rate data.
               string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_TM_TAX_TYPES.ToString(), commonElement, TransType.TRANS_TYPE_GST_DATA.ToString());
               if (!string.IsNullOrEmpty(result))
               {
                   XElement requiredData = XElement.Parse(result);
                   if (requiredData != null)
                   {
                       TalleTor.Constants.LoginUserSession._taxRatesDataList = TalleTor.Constants.LoginUserSession.GetTaxRatesDataList(requiredData);
                   }
               }
           }
           catch (Exception err)
           {
               // After an error the earlier tax rate list stays in the session field.
               msh.MessageBox(MessageType.Error, err.Message);
           }
       }
       private static void GetVoucherCharacter()
       {
           XElement element = new XElement("Data");
           string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_TM_VOUCHER_SEPERATOR.ToString(), element, TransType.TRANS_TYPE_VOUCHER_CHARACTER.ToString());
           if (!string.IsNullOrEmpty(result))
           {
               XElement requireData = XElement.Parse(result);
               // The separator is read from an attribute on the root element itself, not from a
               // child.
               if (requireData.Attribute("VoucherChracter") != null)
               {
                   TalleTor.Constants.LoginUserSession.voucherChar = requireData.Attribute("VoucherChracter").Value;

                   // The marker "Space<>" and an empty value both become a single space character.
                   if (TalleTor.Constants.LoginUserSession.voucherChar == "Space<>" || TalleTor.Constants.LoginUserSession.voucherChar == string.Empty)
                   {
                       TalleTor.Constants.LoginUserSession.voucherChar = " ";
                   }
               }
           }
       }
       private static void GetRoundoffSettingsData()
       {
           try
           {
               XElement commonElement = new XElement("RoundoffAccount");
               string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_TM_SEETINGS.ToString(), commonElement, TransType.TRANS_TYPE_ROUNDOFF_DATA.ToString());
               if (!string.IsNullOrEmpty(result))
               {
                   XElement requiredData = XElement.Parse(result);
                   if (requiredData != null)
                   {
                       // Walks exactly three levels below the root and looks only at the third
                       // level. Elements with other names, or at other depths, are ignored.
                       foreach (var twod in requiredData.Elements())
                       {
                           foreach (var firstd in twod.Elements())
                           {
                               foreach (var second in firstd.Elements())
                               {
                                   if (second.Name.ToString().Equals("RoundoffSettings"))
                                   {
                                       // All three setting kinds assign the same
                                       // _getGeneralSettingsData field, so the field ends up
                                       // holding whatever the last matched parser returned.
                                       TalleTor.Constants.LoginUserSession._getGeneralSettingsData = TalleTor.Constants.LoginUserSession.GetRoundoffAccountSettingsData(second);
                                   }
                                   else if (second.Name.ToString().Equals("PrintSettings"))
                                   {
                                       TalleTor.Constants.LoginUserSession._getGeneralSettingsData = TalleTor.Constants.LoginUserSession.GetPrintSettingsData(second);
                                   }
                                   else if (second.Name.ToString().Equals("RetailSettings"))
                                   {
                                       TalleTor.Constants.LoginUserSession._getGeneralSettingsData = TalleTor.Constants.LoginUserSession.RetailSettingDataFillingProcess(second);
                                   }
                               }
                           }

                       }
                   }
               }
           }
           catch (Exception err)
           { msh.MessageBox(MessageType.Error, err.Message); }
       }
       private static void GetDashBoardConfigurationData()
       {
           // Reached only in server mode; the loading is done by GetDashboardConfigurationValues.
           GetDashboardConfigurationValues dashboardValues = new GetDashboardConfigurationValues();
           dashboardValues.GetDashBoardConfigurationData();
       }
       public static void DoRefreshFileSystem()
       {
           try
           {
               // If Mst.xml is missing or malformed, XElement.Load throws, and the catch below
               // reports it.
               string mstfile = new TrailVersionHelper().GetFilePath("Mst.xml");
               XElement commonElement = XElement.Load(mstfile);
               if (commonElement != null)
               {
                   XElement loginelement = new XElement("Mst");
                   XElement partyloginelement = new XElement("PartyMst");
                   XElement productloginelement = new XElement("ProductMst");
                   foreach (var element in commonElement.Elements())
                   {
                       // An element without TypeId throws here and aborts the whole refresh
                       // through the catch. Elements with TypeId above 1101, other than 1119, go
                       // into loginelement: 1102 is included, 1101 and 1119 are not.
                       int typeid = Convert.ToInt32(element.Attribute("TypeId").Value);
                       if (typeid > 1101 && typeid != 1119)
                           loginelement.Add(element);
                       else if (typeid < 1102)
                           partyloginelement.Add(element);
                       else if (typeid == 1119)
                           productloginelement.Add(element);
                   }
                   if (loginelement != null)
                   {
                       // Only loginelement is turned into the session master list, replacing the
                       // previous list.
                       TalleTor.Constants.LoginUserSession._LoginMstDataList = TalleTor.Constants.LoginUserSession.AddMstDataToLoginTrailVersion(loginelement);
                   }
               }
           }
           catch (System.Exception err)
           { msh.MessageBox(MessageType.Error, err.Message); }
       }
    }
}

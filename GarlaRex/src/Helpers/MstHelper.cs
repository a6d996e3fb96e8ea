/*
 * Wraps master-record database work: most methods build a small XElement payload, send it through
 * the shared DataConnHelper with a stored-procedure name and a transaction-type string, and either
 * return the raw result or parse it into booleans, numbers or model lists. Two lookups work only
 * in memory on lists the caller already holds. Group lookup is a chain:
 * GetGroupsListCommonMstDataFormat calls GetResultFromDBCommonGroupData twice, which fetches
 * through GetMstGroupList and PrepareParentXelement and recurses down child groups. The two
 * interactive duplicate checks also raise an information message through MSGHelper when the
 * database reports a match.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
namespace GarlaRex.Helpers
{
    public class MstHelper
    {
        /// <summary>
        /// Created once in the constructor and used by every method that reaches the database;
        /// nothing reassigns it afterwards.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Used only by DuplicateMasterExists and DuplicateMasterCodeExists to tell the user about
        /// a match.
        /// </summary>
        MSGHelper msh;
        public MstHelper()
        {
            this.dch = new DataConnHelper();
            this.msh = new MSGHelper();
        }
        /// <summary>
        /// Returns true when date lies inside any returned locked period, with both bounds
        /// inclusive, so a date equal to FromDate or ToDate counts as locked. An empty or null
        /// result means no locked periods, so the answer is false.
        /// </summary>
        public bool PeriodLocking(DateTime date)
        {
            bool isPeriodLock = false;
            XElement data = new XElement("PeriodLocking");
            string result = dch.GetResultFromDataBase(SPName.SP_GET_PERIOD_LOCKING_DATA.ToString(), data, TransType.GET_PERIOD_LOCKING.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultPeriodLock = XElement.Parse(result);
                // The loop does not stop at the first match, so every row is still parsed. Each
                // row must carry FromDate and ToDate; a missing attribute or unparsable value
                // throws, even after a match was found.
                foreach (XElement item in resultPeriodLock.Elements())
                {
                    DateTime fromDate = Convert.ToDateTime(item.Attribute("FromDate").Value);
                    DateTime toDate = Convert.ToDateTime(item.Attribute("ToDate").Value);
                    if (fromDate <= date && toDate >= date)
                    {
                        isPeriodLock = true;
                    }
                }
            }
            return isPeriodLock;
        }
        /// <summary>
        /// Sends ProductId and TypeId and returns the database string unchanged; interpreting it is
        /// left to the caller.
        /// </summary>
        public string ProductIsTransact(long mstId, int typeId)
        {
            XElement data = new XElement("Product",
                                            new XAttribute("ProductId", mstId),
                                            new XAttribute("TypeId", typeId)
                                          );
            return dch.GetResultFromDataBase(SPName.SP_GET_PRODUCT_DATA.ToString(), data, TransType.PRODUCT_ISTRANSACT.ToString());
        }
        /// <summary>
        /// An id of zero or below, or no match, gives a new empty CommonMstData rather than null.
        /// With several matches, the first in list order wins. A null commonList with a positive id
        /// throws from LINQ.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenList(long id, List<CommonMstData> commonList)
        {
            if (id > 0)
            {
                List<CommonMstData> dataList = commonList.Where(x => x.Id.Equals(id)).ToList();

                if (dataList.Count > 0)
                {
                    return dataList[0];

                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Same lookup rules as GetCommonMstDataByGivenList, applied to MstType: non-positive id or
        /// no match gives a new MstType, and the first match wins.
        /// </summary>
        public MstType GetMstTypeDataByGivenList(long id, List<MstType> mstList)
        {
            if (id > 0)
            {
                List<MstType> dataList = mstList.Where(x => x.Id.Equals(id)).ToList();

                if (dataList.Count > 0)
                {
                    return dataList[0];

                }
            }
            return new MstType();
        }
        /// <summary>
        /// Uses the same Mst/MstData payload shape and stored procedure as the rename,
        /// show-inactive, activate and move calls. Only the transaction type tells the database
        /// which action to take.
        /// </summary>
        public string InactiveDataProcess(long mstId)
        {
            XElement data = new XElement("Mst",
                                          new XElement("MstData",
                                                        new XAttribute("MstId", mstId)
                                                      )
                                         );
            return dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.MST_INACTIVE_DATAPROCESS.ToString());
        }
        /// <summary>
        /// Pairs baseData.Id with newName, which is sent untrimmed, unlike the names in the
        /// duplicate checks; a null baseData throws.
        /// </summary>
        public string RenameDataProcess(string newName, PrivoLia.CommonMstData baseData)
        {
            XElement data = new XElement("Mst",
                                          new XElement("MstData",
                                                        new XAttribute("MstId", baseData.Id),
                                                        new XAttribute("Name", newName)
                                                      )
                                         );
            return dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.MST_RENAME_DATAPROCESS.ToString());
        }
        /// <summary>
        /// Keyed by TypeId rather than MstId, so the request covers a whole master type instead of
        /// one record.
        /// </summary>
        public string ShowInactiveDataProcess(int typeId)
        {
            XElement data = new XElement("Mst",
                                          new XElement("MstData",
                                                        new XAttribute("TypeId", typeId)
                                                      )
                                         );
            return dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.MST_ShowInactive_DATAPROCESS.ToString());
        }

        /// <summary>
        /// Sends every item in one call as one MstData child per item; an empty list sends a bare
        /// Mst element.
        /// </summary>
        public string ActiveDataProcessForBaseMstTreeViewItems(List<BaseMstTreeViewItem> list)
        {
            XElement data = new XElement("Mst");
            foreach (BaseMstTreeViewItem item in list)
            {
                XElement dataItems = new XElement("MstData",
                                          new XAttribute("MstId", item.BaseData.Id)
                                         );
                data.Add(dataItems);
            }
            return dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.MST_ACTIVE_DATAPROCESSBYLIST.ToString());
        }

        /// <summary>
        /// Sends the record id together with its new ParentId in a single MstData element.
        /// </summary>
        public string MoveMasterDataProcess(long mstId, long parentId)
        {
            XElement data = new XElement("Mst",
                                        new XElement("MstData",
                                                      new XAttribute("MstId", mstId),
                                                      new XAttribute("ParentId", parentId)
                                                    )
                                        );
            return dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.MASTER_MOVE_DATAPROCESS.ToString());
        }
        /// <summary>
        /// Role resolution: a typeId below 1100 is collapsed to the Master role, and a higher one
        /// is used as its own role id, e.g. 1200 stays 1200. A result of "1" shows a message and
        /// returns true; "0", empty or any other text returns false. EditMode is sent as 0 or 1.
        /// </summary>
        public bool DuplicateMasterExists(string name, int typeId, bool editMode, long mstId)
        {
            int orRoleId = 0;

            if (typeId < 1100)
            {
                orRoleId = Convert.ToInt32(MstRoleId.Master);
            }
            else
            {
                orRoleId = typeId;
            }
            // Calling Trim on a null name throws before any database call is made.
            XElement data = new XElement("Mst",
                                          new XAttribute("Name", name.Trim()),
                                          new XAttribute("RoleId", orRoleId),
                                          new XAttribute("EditMode", Convert.ToInt32(editMode)),
                                          new XAttribute("MstId", mstId)// Check with master to avoid edit itself
                                        );
            String result = dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.DUPLICATE_MASTER_EXISTS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("1"))
                {
                    msh.MessageBox(MessageType.Information, "Already Master Exists.");
                    return true;
                }
                else if (result.Equals("0"))
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Mirrors DuplicateMasterExists but checks Code under its own transaction type and shows a
        /// different message on a match.
        /// </summary>
        public bool DuplicateMasterCodeExists(string code, int typeId, bool editMode, long mstId)
        {
            int orRoleId = 0;

            if (typeId < 1100)
            {
                orRoleId = Convert.ToInt32(MstRoleId.Master);
            }
            else
            {
                orRoleId = typeId;
            }
            XElement data = new XElement("Mst",
                                          new XAttribute("Code", code.Trim()),
                                          new XAttribute("RoleId", orRoleId),
                                          new XAttribute("EditMode", Convert.ToInt32(editMode)),
                                          new XAttribute("MstId", mstId)// Check with master to avoid edit itself
                                        );
            String result = dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.DUPLICATE_MASTER_CODE_EXISTS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("1"))
                {
                    msh.MessageBox(MessageType.Information, "Already Same Alias Exists.");
                    return true;
                }
                else if (result.Equals("0"))
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Sends the same payload and transaction type as DuplicateMasterExists but shows no
        /// message, so a caller checking many rows gets only the boolean. mstId defaults to 0.
        /// </summary>
        public bool DuplicateMasterExistsForImporting(string name, int typeId, bool editMode, long mstId = 0)
        {
            int orRoleId = 0;

            if (typeId < 1100)
            {
                orRoleId = Convert.ToInt32(MstRoleId.Master);
            }
            else
            {
                orRoleId = typeId;
            }
            XElement data = new XElement("Mst",
                                          new XAttribute("Name", name.Trim()),
                                          new XAttribute("RoleId", orRoleId),
                                          new XAttribute("EditMode", Convert.ToInt32(editMode)),
                                          new XAttribute("MstId", mstId)// Check with master to avoid edit itself
                                        );
            String result = dch.GetResultFromDataBase(SPName.SP_GET_MST_DATA.ToString(), data, TransType.DUPLICATE_MASTER_EXISTS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("1"))
                {
                    return true;

                }
                else if (result.Equals("0"))
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Each top-level result element becomes one BarcodePolicyMstData whose base fields are
        /// read from required attributes. PolicyData children append one PolicyDetailData each, in
        /// document order. An IncrementalData child overwrites the scalar settings, so with
        /// several, the last one wins. Children with any other name are ignored, and an empty
        /// result gives an empty list.
        /// </summary>
        public List<BarcodePolicyMstData> GetBarcodePolicyList()
        {
            List<BarcodePolicyMstData> barcodePolicylist = new List<BarcodePolicyMstData>();
            XElement data = new XElement("Data",
                                        new XAttribute("TypeId", (int)MstTypeId.BARCODEPOLICY));
            string result = dch.GetResultFromDataBase(SPName.SP_HR_GET_REPORTDATA.ToString(), data, TransType.BARCODEPOLICY_LIST.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultData = XElement.Parse(result);
                foreach (XElement item in resultData.Elements())
                {
                    BarcodePolicyMstData barcodePolicydata = new BarcodePolicyMstData();
                    barcodePolicydata.BaseData.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                    barcodePolicydata.BaseData.Name = item.Attribute("Name").Value;
                    barcodePolicydata.BaseData.TypeId = Convert.ToInt32(item.Attribute("TypeId").Value);
                    barcodePolicydata.BaseData.ParentId = Convert.ToInt64(item.Attribute("ParentId").Value);
                    barcodePolicydata.BaseData.Code = item.Attribute("Code").Value;
                    barcodePolicydata.BaseData.Description = item.Attribute("Description").Value;
                    barcodePolicydata.BaseData.Inactive = Convert.ToInt32(item.Attribute("Inactive").Value);

                    foreach (XElement dataitem in item.Elements())
                    {
                        // Inside this loop item always has elements, so only the element name
                        // decides which branch runs.
                        if (dataitem.Name.ToString().Equals("PolicyData") && item.HasElements)
                        {
                            PolicyDetailData policydetail = new PolicyDetailData();
                            policydetail.Option = dataitem.Attribute("Options").Value;
                            policydetail.Sequence = Convert.ToInt32(dataitem.Attribute("Sequence").Value);
                            policydetail.Separator = dataitem.Attribute("Separator").Value;
                            policydetail.Length = Convert.ToInt32(dataitem.Attribute("OptionLength").Value);
                            barcodePolicydata.PolicyDetailDataSource.Add(policydetail);
                        }
                        else if (dataitem.Name.ToString().Equals("IncrementalData") && item.HasElements)
                        {
                            barcodePolicydata.IncrementalDigit = Convert.ToInt32(dataitem.Attribute("IncrementalDigits").Value);
                            barcodePolicydata.StartsWith = Convert.ToInt32(dataitem.Attribute("StartsWith").Value);
                            // Flags arrive as integers and are converted twice: "0" gives false
                            // and any other number gives true, while text such as "true" throws in
                            // ToInt32.
                            barcodePolicydata.IsUnique = Convert.ToBoolean(Convert.ToInt32(dataitem.Attribute("IsUnique").Value));
                            barcodePolicydata.BarcodeLength = Convert.ToInt32(dataitem.Attribute("BarcodeLength").Value);
                            barcodePolicydata.DoubleDesignPanel = Convert.ToBoolean(Convert.ToInt32(dataitem.Attribute("DoubleDesignPanel").Value));
                        }
                    }
                    barcodePolicylist.Add(barcodePolicydata);
                }
            }
            return barcodePolicylist;
        }

        /// <summary>
        /// Sends the requested series and parses the reply. For example, "57" gives 57, while
        /// empty, non-numeric, zero or negative replies all give 1, so the result is never below 1.
        /// </summary>
        public int GetMaxEmployeeCode(string code)
        {
            int codeValue = 0;
            XElement data = new XElement("Data",
                                        new XAttribute("TypeId", (int)MstTypeId.EMPLOYEE),
                                        new XAttribute("Series", code));
            string result = dch.GetResultFromDataBase(SPName.SP_GET_REPORTDATA.ToString(), data, TransType.MAIN_EMPLOYEE_MAX_CODE.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out codeValue);
            }
            return codeValue > 0 ? codeValue : 1;
        }

        /// <summary>
        /// Scans direct children named Header. In each one, the first child whose ColumnName is
        /// "Group" supplies a comma-separated GroupValue. For example, "3,,7" gives [3, 7] because
        /// empty entries are skipped, while a non-numeric entry throws. Several Header elements
        /// each add their ids, and duplicates are kept. A null or childless element gives an empty
        /// list.
        /// </summary>
        public List<long> GetGroupDefaultValue(XElement dataXEle)
        {
            List<long> gIds = new List<long>();
            if (dataXEle != null && dataXEle.HasElements)
            {
                foreach (XElement item in dataXEle.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        List<XElement> tableXEle = item.Elements().Where(x => x.Attribute("ColumnName") != null && !string.IsNullOrEmpty(x.Attribute("ColumnName").Value) && x.Attribute("ColumnName").Value.Equals("Group")).ToList();
                        if (tableXEle != null && tableXEle.Count > 0)
                        {
                            if (tableXEle[0].Attribute("GroupValue") != null && !string.IsNullOrEmpty(tableXEle[0].Attribute("GroupValue").Value))
                            {
                                string[] ints = tableXEle[0].Attribute("GroupValue").Value.Split(',');
                                if (ints != null && ints.Count() > 0)
                                {
                                    foreach (string item1 in ints)
                                    {
                                        if (!string.IsNullOrEmpty(item1)) gIds.Add(Convert.ToInt64(item1));
                                    }
                                }
                            }

                        }
                    }
                }
            }
            return gIds;
        }


        /// <summary>
        /// The first pass adds the groups found for parentId without recursing. The second pass
        /// adds child groups level by level. Both passes fill the same list, which skips ids that
        /// are already present.
        /// </summary>
        public List<MstType> GetGroupsListCommonMstDataFormat(object parentId)
        {
            List<MstType> groupList = new List<MstType>();
            GetResultFromDBCommonGroupData(parentId, groupList, false);
            GetResultFromDBCommonGroupData(parentId, groupList, true);
            return groupList;
        }

        /// <summary>
        /// Returns the same list instance it was given. Any exception is caught and the list is
        /// returned as filled so far. On the sub-group path, each fetched level becomes the parent
        /// set for the next call, and recursion ends when a level comes back empty.
        /// </summary>
        public List<MstType> GetResultFromDBCommonGroupData(object parentsId, List<MstType> list, bool isSubGroup)
        {
            List<MstType> finaldataList;
            try
            {
                finaldataList = new List<MstType>();
                if (isSubGroup)
                {
                    finaldataList = GetMstGroupList(parentsId, TransType.GET_CHILD_GROUP_LIST);
                }
                else
                {
                    finaldataList = GetMstGroupList(parentsId, TransType.GET_MST_GROUP_LIST);
                }

                if (finaldataList != null && finaldataList.Count > 0)
                {
                    // ToList runs fully before AddRange, so the Any check only sees entries added
                    // earlier; an id repeated inside one batch is added twice.
                    list.AddRange(finaldataList.Where(x => !list.Any(y => y.Id == x.Id)).ToList());
                    if (isSubGroup)
                    {
                        // The next level's parents are taken from the whole batch, including ids
                        // that were skipped as already present.
                        List<long> idList = finaldataList.Select(x => x.Id).ToList();
                        GetResultFromDBCommonGroupData(idList, list, isSubGroup);
                    }
                }
                return list;
            }
            catch
            {
            }
            return list;
        }

        /// <summary>
        /// Passes a fresh MstType along with the request and casts every returned item to MstType;
        /// an item of another type throws InvalidCastException.
        /// </summary>
        private List<MstType> GetMstGroupList(object parentsId, TransType transType)
        {
            XElement data = PrepareParentXelement(parentsId);
            return dch.GetReportDataList(SPName.SP_MST_GET_GROUP_DATA.ToString(), data, transType.ToString(), new MstType()).Cast<MstType>().ToList();
        }

        /// <summary>
        /// Only a non-empty List&lt;long&gt; produces MstData children. Any other object, such as a
        /// single id passed through GetGroupsListCommonMstDataFormat, gives a bare Mst element.
        /// </summary>
        private XElement PrepareParentXelement(object parentsId)
        {
            XElement data = new XElement("Mst");
            List<long> parentIdList = parentsId as List<long>;
            if (parentIdList != null && parentIdList.Count > 0)
            {
                foreach (long item in parentIdList)
                {
                    XElement innerData = new XElement("MstData", new XAttribute("MstId", item));
                    data.Add(innerData);
                }
            }
            return data;
        }

        /// <summary>
        /// Adds a Name attribute next to the id children. There is no null check here, so callers
        /// must pass a non-null list.
        /// </summary>
        private XElement PrepareParentXelement(List<long> parentIdList, string str)
        {
            XElement data = new XElement("Mst", new XAttribute("Name", str));
            foreach (long item in parentIdList)
            {
                XElement innerData = new XElement("MstData", new XAttribute("MstId", item));
                data.Add(innerData);
            }
            return data;
        }

        /// <summary>
        /// Each section item is cast to CommonMstData to read its Id.
        /// </summary>
        private XElement PrepareParentXelement(List<PrivoLia.SectionSelectionCommonMstData> parentIdList, string str)
        {
            XElement data = new XElement("Mst", new XAttribute("Name", str));
            foreach (PrivoLia.SectionSelectionCommonMstData item in parentIdList)
            {
                XElement innerData = new XElement("MstData", new XAttribute("MstId", ((PrivoLia.CommonMstData)item).Id));
                data.Add(innerData);
            }
            return data;
        }

        /// <summary>
        /// Carries Name and TypeId with no child elements, for queries by type instead of by
        /// parent.
        /// </summary>
        private XElement PrepareParentXelement(int typeId, string str)
        {
            return new XElement("Mst", new XAttribute("Name", str), new XAttribute("TypeId", typeId));
        }

        /// <summary>
        /// A non-empty section list queries child groups of those ids. Null, any other object type
        /// or an empty list falls back to a query by typeId under GET_MST_LIST_BY_GIVEN_GROUPS.
        /// </summary>
        public List<CommonMstData> GetMstListByGivenGroups(object parentsId, string str, int typeId)
        {
            List<PrivoLia.SectionSelectionCommonMstData> parentIdList = parentsId as List<PrivoLia.SectionSelectionCommonMstData>;
            if (parentIdList != null && parentIdList.Count > 0)
            {
                XElement data = PrepareParentXelement(parentIdList, str);
                return dch.GetReportDataList(SPName.SP_MST_GET_REPORTDATA.ToString(), data, TransType.GET_CHILD_GROUP_LIST.ToString(), new CommonMstData()).Cast<CommonMstData>().ToList();
            }
            else
            {
                XElement data = PrepareParentXelement(typeId, str);
                return dch.GetReportDataList(SPName.SP_MST_GET_REPORTDATA.ToString(), data, TransType.GET_MST_LIST_BY_GIVEN_GROUPS.ToString(), new CommonMstData()).Cast<CommonMstData>().ToList();
            }
        }

        /// <summary>
        /// Only a non-empty List&lt;long&gt; reaches the database; anything else returns an empty
        /// list with no call.
        /// </summary>
        public List<CommonMstData> GetMstListByGivenGroups(object parentsId, string str)
        {
            List<long> parentIdList = parentsId as List<long>;
            if (parentIdList != null && parentIdList.Count > 0)
            {
                XElement data = PrepareParentXelement(parentIdList, str);
                return dch.GetReportDataList(SPName.SP_MST_GET_REPORTDATA.ToString(), data, TransType.GET_CHILD_GROUP_LIST.ToString(), new CommonMstData()).Cast<CommonMstData>().ToList();
            }
            return new List<CommonMstData>();
        }

        /// <summary>
        /// Sends only the TypeId and casts every returned item to CommonMstData.
        /// </summary>
        public List<CommonMstData> GetMstGroupsListByGivenTypeId(int typeid)
        {
            XElement data = new XElement("Mst", new XAttribute("TypeId", typeid));
            return dch.GetReportDataList(SPName.SP_MST_GET_REPORTDATA.ToString(), data, TransType.GET_MST_GROUPS_LIST_BY_GIVEN_TYPE.ToString(), new CommonMstData()).Cast<CommonMstData>().ToList();
        }
    }
}

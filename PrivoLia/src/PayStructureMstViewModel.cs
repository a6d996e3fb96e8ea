/*
 * Backs editing of a pay structure master record. On construction it seeds one blank component row
 * and loads the component-type and component lookup lists. The component list comes through its
 * own stored-procedure call, whose XML reply is parsed into CommonMstData items. ClearingValues
 * resets the base fields and cuts the rows back to a single blank one. PrepareXelementData
 * serializes the record as a Mst root holding the master element, with a PayStructureComponents
 * child appended. The last row in the component list is never serialized.
 */
#region NameSpaces

using System;
using System.Collections.Generic;

using System.Xml.Linq;


using TalleTor.Helpers;

using BrivaVio;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

#endregion

namespace PrivoLia
{
    public class PayStructureMstViewModel
    {
        #region Public Variables

        public List<MstType> GroupList { get; set; }

        public List<CommonMstData> PayComponentTypeList = new List<CommonMstData>();

        public List<CommonMstData> PayComponentList = new List<CommonMstData>();

        #endregion

        #region Private Variables

        public PayStructureMstData _payStructureMstData;
        /// <summary>
        /// The first component row, shared with the data source list. After ClearingValues replaces
        /// the rows, this field still refers to the old object, which is no longer in that list.
        /// </summary>
        public PayStructureComponentsData _componentsData;
        private ListHelper lh;
        private DataConnHelper dch;

        #endregion

        #region Constructor

        public PayStructureMstViewModel()
        {
            _payStructureMstData = new PayStructureMstData();

            lh = new ListHelper();

            dch = new DataConnHelper();

            GroupList = new List<MstType>();

            _componentsData = new PayStructureComponentsData();

            // Seeds one blank row. SaveComponentsXElement skips the last row, so with only this
            // row no component elements are written.
            _payStructureMstData.PayStructureComponentsDataSource.Add(_componentsData);

            AssignList();
        }

        #endregion

        #region Methods

        #region Assign List

        private void AssignList()
        {
            // Component types come from ListHelper, while components are read through this class's
            // own query below.
            PayComponentTypeList = lh.GetCommonMstDataList(MstTypeId.SalaryComponentType);

            PayComponentList = GetCommonMstDataList(MstTypeId.SalaryComponent);
        }

        #endregion

        #region Get List

        /// <summary>
        /// Asks the database for master rows of one type and maps each child element of the XML
        /// reply to a CommonMstData. A null or empty reply yields an empty list. Every attribute
        /// except GroupName is read through Value, so a missing one throws NullReferenceException.
        /// A non-numeric MstId, TypeId, ParentId, Inactive or GroupId throws FormatException.
        /// </summary>
        private List<CommonMstData> GetCommonMstDataList(MstTypeId mstTypeId)
        {
            List<CommonMstData> commonMstDatas = new List<CommonMstData>();

            // The request is a Mst element wrapping one MstData element whose TypeId attribute
            // holds the enum's integer value.
            XElement xe = new XElement("Mst",
                            new XElement("MstData",
                                new XAttribute("TypeId", Convert.ToInt32(mstTypeId))));

            string resultStr = dch.GetResultFromDataBase(SPName.SPGetMstDataList.ToString(), xe, TransType.SPGetMstDataList.ToString());

            if (!string.IsNullOrEmpty(resultStr))
            {
                XElement rest = XElement.Parse(resultStr);

                foreach (XElement re in rest.Elements())
                {
                    CommonMstData cmd = new CommonMstData();

                    cmd.Id = Convert.ToInt64(re.Attribute("MstId").Value);

                    cmd.Name = re.Attribute("Name").Value;

                    cmd.TypeId = Convert.ToInt32(re.Attribute("TypeId").Value);

                    cmd.TypeName = re.Attribute("TypeName").Value;

                    cmd.ParentId = Convert.ToInt64(re.Attribute("ParentId").Value);

                    cmd.Code = re.Attribute("Code").Value;

                    cmd.Description = re.Attribute("Description").Value;

                    cmd.Inactive = Convert.ToInt32(re.Attribute("Inactive").Value);

                    cmd.GroupId = Convert.ToInt32(re.Attribute("GroupId").Value);

                    // Only rows with GroupId 0 get a Group, built with ParentId as its Id and the
                    // optional GroupName. Rows with any other GroupId leave Group unset here.
                    if (cmd.GroupId == 0)
                    {
                        MstType mt = new MstType();

                        mt.Id = cmd.ParentId;

                        if (re.Attribute("GroupName") != null)
                            mt.Name = re.Attribute("GroupName").Value;

                        cmd.Group = mt;
                    }

                    commonMstDatas.Add(cmd);
                }
            }

            return commonMstDatas;
        }

        #endregion

        #region Clearing Values

        public void ClearingValues()
        {
            _payStructureMstData.BaseData.Name = string.Empty;

            _payStructureMstData.BaseData.Code = string.Empty;

            _payStructureMstData.BaseData.Description = string.Empty;

            // Replacing the rows rather than editing them leaves exactly one new blank row,
            // matching the constructor's starting state.
            _payStructureMstData.PayStructureComponentsDataSource.Clear();

            _payStructureMstData.PayStructureComponentsDataSource.Add(new PayStructureComponentsData());
        }

        #endregion

        #region Data

        /// <summary>
        /// The master element from ListHelper gets the components element appended as its last
        /// child and is then placed under a new Mst root.
        /// </summary>
        public XElement PrepareXelementData()
        {
            XElement xe = new XElement("Mst");

            XElement master = new ListHelper().GetMasterDataXElement(_payStructureMstData.BaseData);

            XElement components = SaveComponentsXElement();

            master.Add(components);

            xe.Add(master);

            return xe;
        }

        public XElement SaveComponentsXElement()
        {
            XElement xe = new XElement("PayStructureComponents");

            int index = 0;

            foreach (PayStructureComponentsData componentsData in _payStructureMstData.PayStructureComponentsDataSource)
            {
                index = index + 1;

                // index runs from 1 to Count, so the last row fails this test and is skipped. With
                // three rows, rows one and two are written and row three is not.
                if (index < _payStructureMstData.PayStructureComponentsDataSource.Count)
                {
                    // MenuItemId and TransId both carry BaseData.TypeId, and MstId ties each row
                    // to the master. PayComponent and PayComponentType must be set on every
                    // written row because their Id is read directly.
                    XElement componentsXElement = new XElement(new XElement("PayStructureComponentsData",
                    new XAttribute("MenuItemId", _payStructureMstData.BaseData.TypeId),
                    new XAttribute("TransId", _payStructureMstData.BaseData.TypeId),
                    new XAttribute("MstId", _payStructureMstData.BaseData.Id),
                    new XAttribute("PayComponentId", componentsData.PayComponent.Id),
                    new XAttribute("PayComponentTypeId", componentsData.PayComponentType.Id),
                    new XAttribute("Sequence", componentsData.Sequence),
                    new XAttribute("Formula", componentsData.Formula),
                    new XAttribute("AbsoluteAmount", componentsData.AbsoluteAmount),
                    new XAttribute("Amount", componentsData.Amount),
                    new XAttribute("GrossAmount", componentsData.GrossAmount)));

                    xe.Add(componentsXElement);
                }
            }

            return xe;
        }

        #endregion

        #endregion
    }
}

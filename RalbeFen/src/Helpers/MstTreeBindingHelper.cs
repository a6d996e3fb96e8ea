using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using PrivoLia;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// Builds the master screens' tree nodes from the master rows (MstData) of the database or of
    /// Mst.xml. MstId, Name, ParentId, Code, Description and Inactive must be present; GroupId,
    /// RoleId and ChildCount are optional and keep their defaults when absent. The type id comes
    /// from the caller.
    /// </summary>
    public class MstTreeBindingHelper
    {
        public BaseMstTreeViewItem GetBaseMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            BaseMstTreeViewItem item = new BaseMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            FillBaseData(item.BaseData, mstXEle, mstTypeId);
            return item;
        }

        public LandevelMastersTreeViewItem GetLandevelMastersTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            LandevelMastersTreeViewItem item = new LandevelMastersTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            FillBaseData(item.BaseData, mstXEle, mstTypeId);
            if (mstXEle.Attribute("ChildCount") != null)
                item.ChildCount = Convert.ToInt32(mstXEle.Attribute("ChildCount").Value);
            return item;
        }

        public FusilMastersTreeViewItem GetFusilMastersTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            return GetLandevelMastersTreeViewItem(mstXEle, mstTypeId);
        }

        /// <summary>A table node; its section is looked up by SectionId in the sections list.</summary>
        public TableMstTreeViewItem GetTableMstTreeViewItem(XElement mstXEle, int mstTypeId, List<CommonMstData> sectionsList)
        {
            TableMstTreeViewItem item = new TableMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            FillBaseData(item.TablesMstData.BaseData, mstXEle, mstTypeId);
            if (mstXEle.Attribute("SectionId") != null && sectionsList != null)
            {
                long sectionId = Convert.ToInt64(mstXEle.Attribute("SectionId").Value);
                item.TablesMstData.Sections = sectionsList.FirstOrDefault(x => x.Id == sectionId) ?? item.TablesMstData.Sections;
            }
            if (mstXEle.Attribute("IsTemporaryTable") != null)
                item.TablesMstData.IsTemporaryTable = Convert.ToInt32(mstXEle.Attribute("IsTemporaryTable").Value);
            if (mstXEle.Attribute("Sequence") != null)
                item.TablesMstData.Sequence = Convert.ToInt32(mstXEle.Attribute("Sequence").Value);
            return item;
        }

        public AccountMstTreeViewItem GetCustomerAccountMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            AccountMstTreeViewItem item = new AccountMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            FillBaseData(item.PartyMstData.BaseData, mstXEle, mstTypeId);
            return item;
        }

        /// <summary>The same node from a Mst.xml row of the trial version, which holds no RoleId.</summary>
        public AccountMstTreeViewItem GetCustomerAccountMstTreeViewItemTrailVersion(XElement mstXEle, int mstTypeId)
        {
            return GetCustomerAccountMstTreeViewItem(mstXEle, mstTypeId);
        }

        private void FillBaseData(CommonMstData baseData, XElement mstXEle, int mstTypeId)
        {
            baseData.TypeId = mstTypeId;
            baseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            baseData.Code = mstXEle.Attribute("Code").Value;
            baseData.Description = mstXEle.Attribute("Description").Value;
            baseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            if (mstXEle.Attribute("GroupId") != null)
                baseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("RoleId") != null)
                baseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
        }
    }
}

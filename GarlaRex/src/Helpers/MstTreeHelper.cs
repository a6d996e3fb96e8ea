/*
 * Maps between master tree-view items and the Mst/MstData XML used for database calls. One method
 * flattens each item's BaseData into a MstData element, and two methods build a tree item from
 * such an element. MVHelper opens the manual voucher control's window modally and returns the
 * control's data once the window closes.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public class MstTreeHelper
    {
        /// <summary>
        /// Writes every BaseData field as an attribute, one MstData per item, and an empty list
        /// gives a bare Mst element. XAttribute throws on a null value, so a null Name, Code or
        /// Description fails the whole call.
        /// </summary>
        public XElement GetXElementByBaseMstTreeViewItemList(List<BaseMstTreeViewItem> list)
        {
            XElement data = new XElement("Mst");
            foreach (BaseMstTreeViewItem item in list)
            {
                XElement dataItems = new XElement("MstData",
                                          new XAttribute("MstId", item.BaseData.Id),
                                          new XAttribute("Name", item.BaseData.Name),
                                          new XAttribute("TypeId", item.BaseData.TypeId),
                                          new XAttribute("ParentId", item.BaseData.ParentId),
                                          new XAttribute("Code", item.BaseData.Code),
                                          new XAttribute("Description", item.BaseData.Description),
                                          new XAttribute("Inactive", item.BaseData.Inactive));
                data.Add(dataItems);
            }
            return data;
        }
        /// <summary>
        /// MstId, Name, ParentId, Code, Description and Inactive must be present, while GroupId and
        /// RoleId are optional and keep their defaults when absent. TypeId comes from the
        /// parameter, not the XML.
        /// </summary>
        public CommonMstTreeViewItem GetCommonMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            CommonMstTreeViewItem item = new CommonMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            item.BaseData.TypeId = mstTypeId;
            item.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            item.BaseData.Code = mstXEle.Attribute("Code").Value;
            item.BaseData.Description = mstXEle.Attribute("Description").Value;
            item.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            if (mstXEle.Attribute("GroupId") != null)
            {
                item.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            }
            if (mstXEle.Attribute("RoleId") != null)
                item.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            return item;
        }

        /// <summary>
        /// Same mapping as GetCommonMstTreeViewItem, differing only in the item type created, so
        /// field changes need making in both.
        /// </summary>
        public FMstTreeViewItem GetFMstTreeViewItem(XElement mstXEle,int mstTypeId)
        {
            FMstTreeViewItem item = new FMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            item.BaseData.TypeId = mstTypeId;
            item.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            item.BaseData.Code = mstXEle.Attribute("Code").Value;
            item.BaseData.Description = mstXEle.Attribute("Description").Value;
            item.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            if (mstXEle.Attribute("GroupId") != null)
            {
                item.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            }
            if (mstXEle.Attribute("RoleId") != null)
                item.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            return item;
        }
    }

    #region MVHelper
    public class MVHelper
    {
        /// <summary>
        /// ShowDialog blocks until the window closes, and only then is _data read and returned.
        /// </summary>
        public PrivoLia.ManualVoucherNoData ManualVoucherProcess(TalleTor.Constants.LandevelMenuItemData fmData, string vs,int vno)
        {
            ManualVoucherUC mv = new ManualVoucherUC("Manual Voucher", fmData, vs, vno);
            mv.cwin.ShowDialog();
            return mv._data;
        }
    }
    #endregion
}

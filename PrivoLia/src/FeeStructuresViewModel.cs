/*
 * Holds one fee structure's editable data and turns it into XML for saving. The constructor and
 * ClearingValues both leave the component list ending in a row that SaveFeeComponentXEle does not
 * write. SaveMasterAndFeeComponentsXElementData places the written component rows inside the
 * master element built from the base data and wraps them in an "Mst" root. SaveMasterXElementData
 * builds a separate "MstData" element from the same base data.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class FeeStructuresViewModel
    {
        public LocalFeeStructureData _feeStructuresData;
        /// <summary>
        /// Starts out as the list's first row. After ClearingValues replaces the list contents,
        /// this field no longer refers to any row in the list.
        /// </summary>
        public FeeStructureFeeComponentData _feeComponentData;
        public List<CommonMstData> FeeComponentsList;

        public List<MstType> GroupList;
        public FeeStructuresViewModel()
        {
            _feeStructuresData = new LocalFeeStructureData();
            _feeComponentData = new FeeStructureFeeComponentData();
            FeeComponentsList = new List<CommonMstData>();
            GroupList = new List<MstType>();
            //Data
            _feeStructuresData.FeeComponentsDataSource.Add(_feeComponentData);
        }

        /// <summary>
        /// Only Name, Code and Description are reset here, so Id, TypeId, ParentId, Inactive and
        /// GroupId keep their values.
        /// </summary>
        public void ClearingValues()
        {
            //Main
            _feeStructuresData.BaseData.Name = string.Empty;
            _feeStructuresData.BaseData.Code = string.Empty;
            _feeStructuresData.BaseData.Description = string.Empty;

            //Data
            _feeStructuresData.FeeComponentsDataSource.Clear();
            // Adds one blank row so the list again ends with the row that SaveFeeComponentXEle
            // skips.
            _feeStructuresData.FeeComponentsDataSource.Add(new FeeStructureFeeComponentData());
        }

        public XElement SaveMasterAndFeeComponentsXElementData()
        {
            XElement mainTypeEle = new XElement("Mst");

            XElement groupTypemasterTypeEle = new ListHelper().GetMasterDataXElement(_feeStructuresData.BaseData);

            XElement subGroup = SaveFeeComponentXEle();

            // The component rows become a child of the master element, so both are saved in one
            // tree.
            groupTypemasterTypeEle.Add(subGroup);
            mainTypeEle.Add(groupTypemasterTypeEle);

            return mainTypeEle;
        }
        public XElement SaveMasterXElementData()
        {
            // Name, Code and Description are trimmed here, so each of them must be non-null.
            XElement masterTypeEle = new XElement("MstData",
                                   new XAttribute("MstId", _feeStructuresData.BaseData.Id),
                                   new XAttribute("Name", _feeStructuresData.BaseData.Name.Trim()),
                                   new XAttribute("TypeId", _feeStructuresData.BaseData.TypeId),
                                   new XAttribute("ParentId", _feeStructuresData.BaseData.ParentId),
                                   new XAttribute("Code", _feeStructuresData.BaseData.Code.Trim()),
                                   new XAttribute("Description", _feeStructuresData.BaseData.Description.Trim()),
                                   new XAttribute("Inactive", _feeStructuresData.BaseData.Inactive),
                                   new XAttribute("GroupId", _feeStructuresData.BaseData.GroupId));
            return masterTypeEle;
        }
        public XElement SaveFeeComponentXEle()
        {
            XElement feeComponentEle = new XElement("FeeComponent");
            // The count also serves as the 1-based row number that is written as RNo.
            int count = 0;
            foreach (var item in _feeStructuresData.FeeComponentsDataSource)
            {
                count++;
                // The last row is never written. With three rows, only rows 1 and 2 are written,
                // with RNo 1 and 2. With one row or none, the FeeComponent element stays empty.
                if (count < _feeStructuresData.FeeComponentsDataSource.Count)
                {
                    XElement feeComponentSubTypeEle = new XElement("FeeComponentsData",
                                   new XAttribute("MenuItemId", _feeStructuresData.BaseData.TypeId),
                                   new XAttribute("TransId", _feeStructuresData.BaseData.TypeId),
                                   new XAttribute("RNo", count),
                                   new XAttribute("MstId", _feeStructuresData.BaseData.Id),
                                   new XAttribute("FeeComponentId", item.FeeComponent.Id),
                                   new XAttribute("Amount", item.Amount),
                                   new XAttribute("DueDate", item.DueDateAsString),
                                   new XAttribute("Description", item.Description));
                    feeComponentEle.Add(feeComponentSubTypeEle);
                }
            }
            return feeComponentEle;
        }
    }
}

/*
 * Holds one city master record, with group and state lists, and turns the record into XML for
 * saving. The save path wraps the master data element built by ListHelper in an Mst root and nests
 * a State element inside it. Both parts read the shared _cityMstData, so its BaseData and State
 * must be filled before saving.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    public class CityMstViewModel
    {
        /// <summary>
        /// Shared record that every XML builder reads and ClearingValues blanks; the constructor
        /// sets it to a new instance.
        /// </summary>
        public CityMstData _cityMstData;
        public List<MstType> GroupList;
        public List<CommonMstData> StateList;

        public CityMstViewModel()
        {
            _cityMstData = new CityMstData();
            GroupList = new List<MstType>();
            StateList = new List<CommonMstData>();
        }

        /// <summary>
        /// The result nests as Mst, then the master data element, then State, then StateData; State
        /// goes under the master data element, not under the root.
        /// </summary>
        public XElement GetXElementDataForSave()
        {
            XElement saveElement = new XElement("Mst");

            XElement masterDataElement = new ListHelper().GetMasterDataXElement(_cityMstData.BaseData);
            XElement cityDataElement = GetStateDataXElement();
            masterDataElement.Add(cityDataElement);
            saveElement.Add(masterDataElement);
            return saveElement;
        }

        /// <summary>
        /// Builds a flat MstData element; Name, Code and Description are trimmed, so they must not
        /// be null or Trim throws.
        /// </summary>
        public XElement PrepareMasterDataXElement()
        {
            XElement masterDataElement = new XElement("MstData", new XAttribute("MstId", _cityMstData.BaseData.Id),
                                                             new XAttribute("Name", _cityMstData.BaseData.Name.Trim()),
                                                             new XAttribute("TypeId", _cityMstData.BaseData.TypeId),
                                                             new XAttribute("ParentId", _cityMstData.BaseData.ParentId),
                                                             new XAttribute("Code", _cityMstData.BaseData.Code.Trim()),
                                                             new XAttribute("Description", _cityMstData.BaseData.Description.Trim()),
                                                             new XAttribute("Inactive", _cityMstData.BaseData.Inactive),
                                                             new XAttribute("GroupId", _cityMstData.BaseData.GroupId)
                                                             );
            return masterDataElement;
        }
        
        private XElement GetStateDataXElement()
        {
            // MenuItemId and TransId both take BaseData.TypeId, and StateId comes from the
            // selected State.
            XElement stateElement = new XElement("State", new XElement("StateData", 
                                                          new XAttribute("MenuItemId", _cityMstData.BaseData.TypeId),
                                                          new XAttribute("TransId", _cityMstData.BaseData.TypeId),
                                                          new XAttribute("MstId", _cityMstData.BaseData.Id),
                                                          new XAttribute("StateId", _cityMstData.State.Id)
                                                          ));
            return stateElement;
        }

        /// <summary>
        /// Only the three text fields are blanked; Id, TypeId, ParentId, GroupId and Inactive keep
        /// their values.
        /// </summary>
        public void ClearingValues()
        {
            _cityMstData.BaseData.Name = string.Empty;
            _cityMstData.BaseData.Code = string.Empty;
            _cityMstData.BaseData.Description = string.Empty;
        }
    }
}

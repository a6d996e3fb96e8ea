/*
 * Holds a designation's master data with a selected branch zone and turns it into an XML document
 * rooted at "Mst". The constructor loads the branch zone choices from ListHelper for the
 * ChitBranches master type. GetMasterXElementData places the master element built from BaseData
 * and the BranchZonesData element side by side under that root.
 */
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class DesignationsMstViewModel
    {
        #region Properties
        public List<MstType> GroupList;
        public DesignationsMstBranchZonesData _branchZonesData;
        ListHelper lh;
        #endregion

        #region CommonTables
        public List<CommonMstData> BranchZonesList;
        #endregion

        #region Constructor
        public DesignationsMstViewModel()
        {
            GroupList = new List<MstType>();
            _branchZonesData = new DesignationsMstBranchZonesData();
            lh = new ListHelper();
            BranchZonesList = lh.GetCommonMstDataList(MstTypeId.ChitBranches);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only the text fields are blanked; the chosen BranchZone, Id and TypeId keep their
        /// values.
        /// </summary>
        public void ClearingValues()
        {
            _branchZonesData.BaseData.Name = string.Empty;
            _branchZonesData.BaseData.Code = string.Empty;
            _branchZonesData.BaseData.Description = string.Empty;
        }
        public XElement GetMasterXElementData()
        {
            XElement elements = new XElement("Mst");
            //Master
            XElement masterData = new ListHelper().GetMasterDataXElement(_branchZonesData.BaseData);
            //BranchZones
            XElement branchZonesData = GetBranchZonesXElementData();
            // Here the branch zone element is a sibling of the master element, whereas the
            // attendance type layout nests its sections inside the master element.
            elements.Add(masterData);
            elements.Add(branchZonesData);
            return elements;
        }
        /// <summary>
        /// BranchZone must be set, because its Id fills ChitNameId. RNo, ChitName and AgentId are
        /// always written as 0, an empty string and 0.
        /// </summary>
        public XElement GetBranchZonesXElementData()
        {
            XElement branchZonesXE = new XElement("BranchZonesData", new XAttribute("MenuItemId", _branchZonesData.BaseData.TypeId), new XAttribute("TransId", _branchZonesData.BaseData.TypeId),
                                new XAttribute("RNo", 0), new XAttribute("MstId", _branchZonesData.BaseData.Id), new XAttribute("ChitName", string.Empty),
                                new XAttribute("AgentId", 0), new XAttribute("ChitNameId", _branchZonesData.BranchZone.Id));
            return branchZonesXE;
        }
        #endregion
    }
}

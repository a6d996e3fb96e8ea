/*
 * Holds one storage bin record being edited and turns it into XML for saving, along with lookup
 * lists for bin locations and bin types. The constructor creates the record and loads both lists
 * once through the list helper. GetXElementForSave asks the helper for the general master element
 * built from the record's base data. It then appends a StorageBinData element and a ConsiderforMRP
 * element to that element and wraps the result in a Mst root. ClearingValues blanks the text
 * fields and the MRP flag on the same record so the form can be reused.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public class StorageBinsMstViewModel
    {
        /// <summary>
        /// Every XML builder and ClearingValues work on this one instance, so whatever the view
        /// writes into it is what gets saved.
        /// </summary>
        public StorageBinsMstData _storageBinData;

        private ListHelper lh = new ListHelper();



        /// <summary>
        /// This class does not assign GroupList, so it stays null until a caller sets it.
        /// </summary>
        public List<MstType> GroupList;

        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinTypeList;

        #region Public

        public StorageBinsMstViewModel()
        {
            _storageBinData = new StorageBinsMstData();
            // Both lookup lists are filled only here, at construction, and are not reloaded later.
            LocationList = lh.GetCommonMstDataList(MstTypeId.BINLOCATION);
            StorageBinTypeList = lh.GetCommonMstDataList(MstTypeId.BINTYPE);
        }

        /// <summary>
        /// StorageBin Save方法：- 取得 <Mst></Mst> XML資訊
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement Mst = new XElement("Mst");

            XElement GeneralData = lh.GetMasterDataXElement(_storageBinData.BaseData);
            // The two extra elements are added as children of the general element, not of Mst,
            // giving the shape Mst > general element > StorageBinData, ConsiderforMRP.
            XElement storageBin = GetStorageBinProXElement();
            GeneralData.Add(storageBin);

            XElement considerForMRPDataXElement = PrepareConsiderforMRPDataXElement();
            GeneralData.Add(considerForMRPDataXElement);

            Mst.Add(GeneralData);
            return Mst;
        }

        private XElement GetStorageBinProXElement()
        {
            // Location and BinType must be non-null before saving, since their Id values are read
            // directly; MenuItemId and TransId both take BaseData.TypeId.
            XElement StorageBinData =
                new XElement("StorageBinData",
                    new XAttribute("MstId", _storageBinData.BaseData.Id),
                    new XAttribute("LocationId", _storageBinData.Location.Id),
                    new XAttribute("BinTypeId", _storageBinData.BinType.Id),
                    new XAttribute("MenuItemId", _storageBinData.BaseData.TypeId),
                    new XAttribute("TransId", _storageBinData.BaseData.TypeId));
            return StorageBinData;
        }

        public XElement PrepareGeneralDataXElement()
        {
            XElement MstData =
                new XElement("MstData",
                new XAttribute("MstId", _storageBinData.BaseData.Id),
                new XAttribute("Name", _storageBinData.BaseData.Name.Trim()),
                new XAttribute("TypeId", _storageBinData.BaseData.TypeId),
                new XAttribute("ParentId", _storageBinData.BaseData.ParentId),
                new XAttribute("Code", _storageBinData.BaseData.Code.Trim()),
                new XAttribute("Description", _storageBinData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _storageBinData.BaseData.Inactive),
                new XAttribute("GroupId", _storageBinData.BaseData.GroupId));
            return MstData;
        }

        public XElement PrepareConsiderforMRPDataXElement()
        {
            XElement ConsiderforMRPData =
                new XElement("ConsiderforMRP",
                new XElement("ConsiderforMRPData",
                new XAttribute("MenuItemId", _storageBinData.BaseData.TypeId),
                new XAttribute("TransId", _storageBinData.BaseData.TypeId),
                new XAttribute("MstId", _storageBinData.BaseData.Id),
                new XAttribute("ConsiderforMRP", Convert.ToInt32(_storageBinData.ConsiderforMRP))
                ));
            return ConsiderforMRPData;
        }

        public void ClearingValues()
        {
            // Only the three text fields and the flag are reset; Id, TypeId, Location and BinType
            // keep their values, and empty strings keep later Trim calls from failing.
            _storageBinData.BaseData.Name = string.Empty;
            _storageBinData.BaseData.Code = string.Empty;
            _storageBinData.BaseData.Description = string.Empty;
            _storageBinData.ConsiderforMRP = false;
        }

        #endregion
    }
}

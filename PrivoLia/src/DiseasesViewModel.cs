/*
 * Builds the XML payload that saves a disease master record. The constructor creates the record
 * and a ListHelper, then loads the specialization list once. SaveMasterAndDiseasesMstDataXElement
 * asks the helper for the master element built from the record's base data. When a specialization
 * is chosen, it nests a Specialization element inside that master element and wraps the result in
 * a Mst root. ClearingValues resets the text fields between entries.
 */
using System;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections.Generic;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;


using BrivaVio;

namespace PrivoLia
{
    public class DiseasesViewModel
	{
        public DiseasesMstData _diseaseMstData;

        ListHelper lh;

        public List<MstType> GroupList { get; set; }
        public List<PartyMstData> SpecializationList = new List<PartyMstData>();

        public DiseasesViewModel()
        {
            _diseaseMstData = new DiseasesMstData();
            // lh must be created before the next line uses it to load the specialization list.
            lh = new ListHelper();

            SpecializationList = lh.GetTop50PartyMstDataList(MstTypeId.Specialisation);
            GroupList = new List<MstType>();
        }
        public XElement SaveMasterAndDiseasesMstDataXElement()
        {
            var mstData = new XElement("Mst");

            var masterData = lh.GetMasterDataXElement(_diseaseMstData.BaseData);
            // A specialization Id of 0 or below adds no Specialization child, so the master
            // element is sent alone.
            if (_diseaseMstData.SpecializationData.BaseData.Id > 0)
            {
                var specData = GetSpecializationData();
                masterData.Add(specData);
            }

            mstData.Add(masterData);

            return mstData;
        }

        private XElement MasterXElementData()
        {
            // Name, Code and Description are trimmed, so each must be non-null here or Trim
            // throws.
            XElement element = new XElement("MstData",
            new XAttribute("MstId", _diseaseMstData.BaseData.Id),
            new XAttribute("Name", _diseaseMstData.BaseData.Name.Trim()),
            new XAttribute("TypeId", _diseaseMstData.BaseData.TypeId),
            new XAttribute("ParentId", _diseaseMstData.BaseData.ParentId),
            new XAttribute("Code", _diseaseMstData.BaseData.Code.Trim()),
            new XAttribute("Description", _diseaseMstData.BaseData.Description.Trim()),
            new XAttribute("Inactive", _diseaseMstData.BaseData.Inactive),
            new XAttribute("GroupId", _diseaseMstData.BaseData.GroupId));

            return element;
        }

        private XElement GetSpecializationData()
        {
            // MenuItemId and TransId both take the record's TypeId, and MstId ties the link back
            // to the master record's Id.
            XElement element = new XElement("Specialization",
                new XElement("SpecializationData",
                new XAttribute("MenuItemId", _diseaseMstData.BaseData.TypeId),
                new XAttribute("TransId", _diseaseMstData.BaseData.TypeId),
                new XAttribute("MstId", _diseaseMstData.BaseData.Id),
                new XAttribute("SpecializationId", _diseaseMstData.SpecializationData.BaseData.Id)));

            return element;
        }

        /// <summary>
        /// Only the three text fields are reset, so Id, TypeId, GroupId and the chosen
        /// specialization keep their values.
        /// </summary>
        public void ClearingValues()
        {
            _diseaseMstData.BaseData.Name = string.Empty;
            _diseaseMstData.BaseData.Code = string.Empty;
            _diseaseMstData.BaseData.Description = string.Empty;
        }
    }
}

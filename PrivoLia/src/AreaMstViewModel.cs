/*
 * Builds the XML used to save an area master record, linked to a city when one is set, and clears
 * its text fields between entries. GetXElementDataForSave takes the master element from
 * ListHelper, nests a City element inside it when City.Id is positive, and wraps the result in a
 * root Mst element. PrepareMasterDataXElement builds an MstData element straight from BaseData,
 * with its text fields trimmed.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AreaMstViewModel
    {
        public List<MstType> GroupList;
        public AreaMstData _areaMstData;
        public List<CommonMstData> CityList;

        public AreaMstViewModel()
        {
            _areaMstData = new AreaMstData();
            GroupList = new List<MstType>();
            CityList = new List<CommonMstData>();
        }

        public XElement GetXElementDataForSave()
        {
            XElement Mst = new XElement("Mst");

            XElement mstData = new ListHelper().GetMasterDataXElement(_areaMstData.BaseData);

            // Only a positive city id adds the City element, so with Id 0 the master element is
            // saved with no city child.
            if (_areaMstData.City.Id > 0)
            {
                XElement xmstData = GetCityDataXElement();
                mstData.Add(xmstData);
            }

            Mst.Add(mstData);

            return Mst;
        }

        public XElement PrepareMasterDataXElement()
        {
            // Name, Code and Description are trimmed, so they must not be null. ClearingValues
            // leaves them as empty strings, which Trim accepts.
            XElement mstData = new XElement("MstData",
                    new XAttribute("MstId", _areaMstData.BaseData.Id),
                    new XAttribute("Name", _areaMstData.BaseData.Name.Trim()),
                    new XAttribute("TypeId", _areaMstData.BaseData.TypeId),
                    new XAttribute("ParentId", _areaMstData.BaseData.ParentId),
                    new XAttribute("Code", _areaMstData.BaseData.Code.Trim()),
                    new XAttribute("Description", _areaMstData.BaseData.Description.Trim()),
                    new XAttribute("Inactive", _areaMstData.BaseData.Inactive),
                    new XAttribute("GroupId", _areaMstData.BaseData.GroupId));

            return mstData;
        }

        XElement GetCityDataXElement()
        {
            // The City element wraps a single CityData child that links this record's MstId to the
            // chosen CityId.
            XElement cityData = new XElement("City", new XElement("CityData",
                    new XAttribute("MenuItemId", _areaMstData.BaseData.TypeId),
                    new XAttribute("TransId", _areaMstData.BaseData.TypeId),
                    new XAttribute("MstId", _areaMstData.BaseData.Id),
                    new XAttribute("CityId", _areaMstData.City.Id)));
            return cityData;
        }

        public void ClearingValues()
        {
            // Only the text fields are reset. City, Id, TypeId, GroupId and Inactive keep their
            // previous values, so the next save still includes the earlier city if City.Id was
            // positive.
            _areaMstData.BaseData.Name = string.Empty;
            _areaMstData.BaseData.Code = string.Empty;
            _areaMstData.BaseData.Description = string.Empty;
        }
    }
}

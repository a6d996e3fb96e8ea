/*
 * Holds one subject master record with its group and subject-type lookup lists, and turns that
 * record into XML for saving. For a save, GetXElementDataForSave nests a master element built by
 * ListHelper and a SubjectType element under an Mst root. PrepareMasterDataXElement builds a
 * separate flat MstData element from the same BaseData. ClearingValues resets the editable fields
 * between entries.
 */
#region USING DIRECTIVES

using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

#endregion

namespace PrivoLia
{
    public class SubjectsViewModel
    {
        #region Variable Declaration

        public LocalSubjectsData _subjectsMstData;

        /// <summary>
        /// Starts empty and nothing in this class fills it.
        /// </summary>
        public List<MstType> GroupList;

        /// <summary>
        /// Starts empty and nothing in this class fills it.
        /// </summary>
        public List<CommonMstData> SubjectTypeList;


        #endregion

        #region Constructor

        public SubjectsViewModel()
        {
            _subjectsMstData = new LocalSubjectsData();
            GroupList = new List<MstType>();
            SubjectTypeList = new List<CommonMstData>();
        }

        #endregion

        #region GetXElementDataForSave

        public XElement GetXElementDataForSave()
        {
            XElement finalXML = new XElement("Mst");
            XElement masterXML = new ListHelper().GetMasterDataXElement(_subjectsMstData.BaseData);
            XElement stateXML = GetStateDataXElement();

            // The SubjectType element goes inside the master element, not beside it, giving Mst >
            // master > SubjectType > SubjectTypeData.
            masterXML.Add(stateXML);
            finalXML.Add(masterXML);

            return finalXML;
        }

        #endregion

        #region PrepareMasterDataXElement

        public XElement PrepareMasterDataXElement()
        {
            // Trim requires Name, Code and Description to be non-null; the empty strings set by
            // ClearingValues pass and give empty attributes.
            XElement MstXML = new XElement("MstData",
                        new XAttribute("MstId", _subjectsMstData.BaseData.Id),
                        new XAttribute("Name", _subjectsMstData.BaseData.Name.Trim()),
                        new XAttribute("TypeId", _subjectsMstData.BaseData.TypeId),
                        new XAttribute("ParentId", _subjectsMstData.BaseData.ParentId),
                        new XAttribute("Code", _subjectsMstData.BaseData.Code.Trim()),
                        new XAttribute("Description", _subjectsMstData.BaseData.Description.Trim()),
                        new XAttribute("Inactive", _subjectsMstData.BaseData.Inactive),
                        new XAttribute("GroupId", _subjectsMstData.BaseData.GroupId)
                        );
            return MstXML;
        }

        #endregion

        #region GetStateDataXElement

        private XElement GetStateDataXElement()
        {
            // SubjectType must be assigned before this runs, because ClearingValues sets it to
            // null and reading its Id would then throw. MenuItemId and TransId both take TypeId.
            XElement stateXML = new XElement("SubjectType", new XElement("SubjectTypeData",
                                new XAttribute("MenuItemId", _subjectsMstData.BaseData.TypeId),
                                new XAttribute("TransId", _subjectsMstData.BaseData.TypeId),
                                new XAttribute("MstId", _subjectsMstData.BaseData.Id),
                                new XAttribute("SubjectTypeId", _subjectsMstData.SubjectType.Id)
                                )
                                );
            return stateXML;
        }

        #endregion

        #region ClearingValues

        public void ClearingValues()
        {
            // Only these text fields and SubjectType are reset; Id, TypeId, ParentId, GroupId and
            // Inactive keep their previous values.
            _subjectsMstData.BaseData.Name = string.Empty;
            _subjectsMstData.BaseData.Code = string.Empty;
            _subjectsMstData.BaseData.Description = string.Empty;
            _subjectsMstData.SubjectType = null;
        }

        #endregion
    }
}

/*
 * Builds the XML used to save an admission type master record together with its document types,
 * and resets the editable fields between entries. AdmissionTypeMstXElementData takes the master
 * element from ListHelper, nests a DocumentType element inside it, and wraps both in a root Mst
 * element. The DocumentType element holds one DocumentTypeData child per listed document type
 * except the last. The constructor starts documentTypeDataSource with one entry, and
 * ClearingValues brings it back to a single fresh entry.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AdmissionTypeViewModel
    {
        public List<MstType> GroupList { get; set; }
        public AdmissionTypesData _admissionTypesData;
        ListHelper lh;

        public AdmissionTypeDocumentTypeData _documentTypeData;
        public List<CommonMstData> DocumentTypeList;

        public AdmissionTypeViewModel()
        {
            _admissionTypesData = new AdmissionTypesData();
            _documentTypeData = new AdmissionTypeDocumentTypeData();
            GroupList = new List<MstType>();

            lh = new ListHelper();
            // Starts documentTypeDataSource with one entry, the _documentTypeData instance created
            // just above.
            _admissionTypesData.documentTypeDataSource.Add(_documentTypeData);
        }

        public XElement AdmissionTypeMstXElementData()
        {
            XElement Mst = new XElement("Mst");

            XElement Master = lh.GetMasterDataXElement(_admissionTypesData.BaseData);

            XElement admTypeDocument = GetDocumentTypeXElementData();

            // The DocumentType element goes inside the master element, not beside it under Mst.
            Master.Add(admTypeDocument);
            Mst.Add(Master);

            return Mst;
        }

        XElement MasterXElementData()
        {
            // Name, Code and Description are trimmed, so each must be non-null here or Trim
            // throws.
            XElement mstData = new XElement("MstData",
                new XAttribute("MstId", _admissionTypesData.BaseData.Id),
                new XAttribute("Name", _admissionTypesData.BaseData.Name.Trim()),
                new XAttribute("TypeId", _admissionTypesData.BaseData.TypeId),
                new XAttribute("ParentId", _admissionTypesData.BaseData.ParentId),
                new XAttribute("Code", _admissionTypesData.BaseData.Code.Trim()),
                new XAttribute("Description", _admissionTypesData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _admissionTypesData.BaseData.Inactive),
                new XAttribute("GroupId", _admissionTypesData.BaseData.GroupId));

            return mstData;
        }

        public void ClearingValues()
        {
            _admissionTypesData.BaseData.Name = string.Empty;
            _admissionTypesData.BaseData.Code = string.Empty;
            _admissionTypesData.BaseData.Description = string.Empty;

            // The list is emptied and given one new AdmissionTypeDocumentTypeData, so the
            // _documentTypeData instance from the constructor is no longer in it. Id, TypeId,
            // GroupId and Inactive keep their values.
            _admissionTypesData.documentTypeDataSource.Clear();
            _admissionTypesData.documentTypeDataSource.Add(new AdmissionTypeDocumentTypeData());
        }

        XElement GetDocumentTypeXElementData()
        {
            XElement leaveType = new XElement("DocumentType");

            int count = 0;
            foreach (var dtData in _admissionTypesData.DocumentTypeDataSource)
            {
                // Incrementing before use makes RNo start at 1.
                ++count;
                // This test leaves out the final entry. With three entries, only the first two are
                // written, with RNo 1 and 2, and a list with one entry gives an empty DocumentType
                // element.
                if (count < _admissionTypesData.DocumentTypeDataSource.Count)
                {
                    XElement leaveTypeData = new XElement("DocumentTypeData",
                            new XAttribute("MenuItemId", _admissionTypesData.BaseData.TypeId),
                            new XAttribute("TransId", _admissionTypesData.BaseData.TypeId),
                            new XAttribute("RNo", count),
                            new XAttribute("MstId", _admissionTypesData.BaseData.Id),
                            new XAttribute("DocumentTypeId", dtData.DocumentType.Id),
                            new XAttribute("Details", dtData.Details));

                    leaveType.Add(leaveTypeData);
                }
            }

            return leaveType;
        }
    }
}

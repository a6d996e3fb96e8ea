/*
 * Holds the editable state of one academic year (base master data, header dates and base days, and
 * a list of term rows) and turns it into XML. AcademicYearMstXElementData wraps the
 * ListHelper-built master element in a Mst root and places a header element and a terms element
 * inside it. Both builders read _academicYearMstData at call time, so any edits made before the
 * call are what get written. The constructor and ClearingValues each leave the term list holding
 * exactly one blank row.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AcademicYearViewModel
    {
        /// <summary>
        /// Every XML builder below reads from this object. ClearingValues resets it in place rather
        /// than replacing it, so anything holding this reference keeps seeing the same object.
        /// </summary>
        public LocalAcademicYearData _academicYearMstData;
        AcademicYearTermsData _academicYearTermsData;
        
        ListHelper lh;
        public List<CommonMstData> AcademicTermsList;
        public List<MstType> GroupList;
        public List<CommonMstData> AcademicPeriodsList;
        public AcademicYearViewModel()
        {
            _academicYearMstData = new LocalAcademicYearData();
            _academicYearTermsData = new AcademicYearTermsData();
            GroupList = new List<MstType>();
            lh = new ListHelper();
            // Starts the term list with one blank row. GetAcademicYearTermsData never writes the
            // last row of the list, so while this is the only row the terms element stays empty.
            _academicYearMstData.AcademicYearTermsDataSource.Add(_academicYearTermsData);
            AcademicTermsList = new List<CommonMstData>();
        }
        public void ClearingValues()
        {
            _academicYearMstData.BaseData.Name = string.Empty;
            _academicYearMstData.BaseData.Code = string.Empty;
            _academicYearMstData.BaseData.Description = string.Empty;
            // Both dates go back to the current moment rather than to a blank value. The term list
            // is rebuilt as a single blank row, as in the constructor.
            _academicYearMstData.AcademicYearHeaderData.StartDate = DateTime.Now;
            _academicYearMstData.AcademicYearHeaderData.EndDate = DateTime.Now;
            _academicYearMstData.AcademicYearHeaderData.BaseDays = 0;        
            _academicYearMstData.AcademicYearTermsDataSource.Clear();
            _academicYearMstData.AcademicYearTermsDataSource.Add(new AcademicYearTermsData());
        }
        /// <summary>
        /// The result has this shape: Mst contains the master element from ListHelper, which in
        /// turn contains AcademicYearHeader and then AcademicYearTerms, in that order.
        /// </summary>
        public XElement AcademicYearMstXElementData()
        {
            XElement ItemMstXEle = new XElement("Mst");
            var masterXele = lh.GetMasterDataXElement(_academicYearMstData.BaseData);
            var headerXele = GetAcademicYearHeaderData();
            var termsXele = GetAcademicYearTermsData();
            masterXele.Add(headerXele,termsXele);
            ItemMstXEle.Add(masterXele);
            return ItemMstXEle;
        }
        /// <summary>
        /// Builds a MstData element from the base data. Name, Code and Description are trimmed, so
        /// each must be non-null when this runs.
        /// </summary>
        private XElement MasterXElementData()
        {
            XElement masterXEle = new XElement
               (
                   "MstData",
                     new XAttribute("MstId", _academicYearMstData.BaseData.Id),
                     new XAttribute("Name", _academicYearMstData.BaseData.Name.Trim()),
                     new XAttribute("TypeId", _academicYearMstData.BaseData.TypeId),
                     new XAttribute("ParentId", _academicYearMstData.BaseData.ParentId),
                     new XAttribute("Code", _academicYearMstData.BaseData.Code.Trim()),
                     new XAttribute("Description", _academicYearMstData.BaseData.Description.Trim()),
                     new XAttribute("Inactive", _academicYearMstData.BaseData.Inactive),
                     new XAttribute("GroupId", _academicYearMstData.BaseData.GroupId)                                        
               );
            return masterXEle;
        }
        /// <summary>
        /// Wraps one AcademicYearHeaderData element. MenuItemId and TransId are both filled from
        /// BaseData.TypeId, and the dates are written through their string forms rather than as
        /// DateTime values.
        /// </summary>
        private XElement GetAcademicYearHeaderData()
        {
            XElement AcademicYearHeaderDataListXEle = new XElement("AcademicYearHeader",
                                       new XElement("AcademicYearHeaderData",
                                       new XAttribute("MenuItemId", _academicYearMstData.BaseData.TypeId),
                                       new XAttribute("TransId", _academicYearMstData.BaseData.TypeId),
                                       new XAttribute("MstId", _academicYearMstData.BaseData.Id),
                                       new XAttribute("StartDate", _academicYearMstData.AcademicYearHeaderData.StartDateAsString),
                                       new XAttribute("EndDate", _academicYearMstData.AcademicYearHeaderData.EndDateAsString),
                                       new XAttribute("BaseDays",_academicYearMstData.AcademicYearHeaderData.BaseDays)
                                       ));

            return AcademicYearHeaderDataListXEle;
        }
        /// <summary>
        /// Writes one AcademicYearTermsData element for each term row except the last, numbering
        /// them from 1 in list order.
        /// </summary>
        private XElement GetAcademicYearTermsData()
        {
            XElement AcademicYearTermsDataListXEle = new XElement("AcademicYearTerms");
            if (_academicYearMstData.AcademicYearTermsDataSource.Count > 0)
            {
                int i = 0;
                foreach (var AcademicYearTermsData in _academicYearMstData.AcademicYearTermsDataSource)
                {
                    // i is incremented before the check, so the row at position Count is left out.
                    // Example: three rows give i values 1, 2 and 3; rows 1 and 2 are written with
                    // RNo 1 and 2, and the third is dropped. An empty list yields an empty
                    // AcademicYearTerms element.
                    i++;
                    if (i < _academicYearMstData.AcademicYearTermsDataSource.Count)
                    {
                        XElement AcademicYearTermsDataXele = new XElement("AcademicYearTermsData",
                                                            new XAttribute("MenuItemId", _academicYearMstData.BaseData.TypeId),
                                                            new XAttribute("TransId", _academicYearMstData.BaseData.TypeId),
                                                            new XAttribute("RNo", i),
                                                            new XAttribute("MstId", _academicYearMstData.BaseData.Id),
                                                            new XAttribute("AcademicPeriodId", AcademicYearTermsData.AcademicPeriod.Id),
                                                            new XAttribute("Description", AcademicYearTermsData.Description));
                        AcademicYearTermsDataListXEle.Add(AcademicYearTermsDataXele);
                    }
                }
            }
            return AcademicYearTermsDataListXEle;
        }
    }
}

/*
 * Holds one fee structure being edited, loads option lists to choose from, and turns the structure
 * into XML for saving. The constructor creates the record, seeds its row source with one row, and
 * fills each option list from GetCommonMstDataList by type id. FeeComponentsMstXElementData puts a
 * FeeStructureHeader element (joining year, university and course ids) and a FeeComponents element
 * (the rows) inside the master element, all under a Mst root. ClearingValues empties the header
 * choices and resets the rows to one new row, so JoiningYear, University and Course must be chosen
 * again before XML can be built. GetCoursesDataList, on its own, maps CourseId attributes to
 * entries of the logged-in session list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public class UkraineFeeStructureViewModel
    {
        public LocalUkraineFeeStructureData _feeStructureMstData;

        /// <summary>
        /// Same instance as the first row that the constructor adds to
        /// FeeStructureFeeComponentDataSource. Once ClearingValues clears the rows, it is no longer
        /// in the source.
        /// </summary>
        private UkraineFeeStructureFeeComponentData _feeStructureFeeComponentData;
        ListHelper lh;
        public List<MstType> GroupList { get; set; }

        public List<CommonMstData> JoiningYearList = new List<CommonMstData>();
        public List<CommonMstData> UniversitiesList = new List<CommonMstData>();

        public List<CommonMstData> CourseList = new List<CommonMstData>();
        public List<CommonMstData> AcademicYearList = new List<CommonMstData>();
        public List<CommonMstData> FeeComponentList = new List<CommonMstData>();

        public UkraineFeeStructureViewModel()
        {
            _feeStructureMstData = new LocalUkraineFeeStructureData();
            _feeStructureFeeComponentData = new UkraineFeeStructureFeeComponentData();
            GroupList = new List<MstType>();
            lh = new ListHelper();

            // Seeds the row source with one row. GetFeeStructureData never writes the last row, so
            // with only this row the FeeComponents element comes out empty.
            _feeStructureMstData.FeeStructureFeeComponentDataSource.Add(_feeStructureFeeComponentData);

            AssignDataToComboBoxItemsSourceList();
        }

        /// <summary>
        /// Each list is replaced, not appended to, so the empty lists from the field initializers
        /// are discarded. FeeComponentList comes from type itItems.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            JoiningYearList = lh.GetCommonMstDataList(MstTypeId.ucAcademicMonth);

            UniversitiesList = lh.GetCommonMstDataList(MstTypeId.uniUniversities);

            CourseList = lh.GetCommonMstDataList(MstTypeId.ucCourses);

            AcademicYearList = lh.GetCommonMstDataList(MstTypeId.ucAcademicYear);

            FeeComponentList = lh.GetCommonMstDataList(MstTypeId.itItems);
        }

        public void ClearingValues()
        {
            _feeStructureMstData.BaseData.Name = string.Empty;
            _feeStructureMstData.BaseData.Code = string.Empty;
            _feeStructureMstData.BaseData.Description = string.Empty;
            _feeStructureMstData.JUCData.Course = null;
            _feeStructureMstData.JUCData.JoiningYear = null;
            _feeStructureMstData.JUCData.University = null;
            // Clearing and then adding leaves exactly one new row, the same state as after
            // construction.
            _feeStructureMstData.FeeStructureFeeComponentDataSource.Clear();
            _feeStructureMstData.FeeStructureFeeComponentDataSource.Add(new UkraineFeeStructureFeeComponentData());
        }

        public XElement FeeComponentsMstXElementData()
        {
            XElement masterData = new XElement("Mst");

            XElement xMstData = lh.GetMasterDataXElement(_feeStructureMstData.BaseData);
            XElement xJUCData = GetJUCData();
            XElement xFeeStructure = GetFeeStructureData();

            // Both elements go inside the master element, header first and rows second.
            xMstData.Add(xJUCData, xFeeStructure);
            masterData.Add(xMstData);

            return masterData;
        }

        private XElement MasterXElementData()
        {
            XElement xMstData = new XElement("MstData",
                                  new XAttribute("MstId", _feeStructureMstData.BaseData.Id),
                                  new XAttribute("Name", _feeStructureMstData.BaseData.Name.Trim()),
                                  new XAttribute("TypeId", _feeStructureMstData.BaseData.TypeId),
                                  new XAttribute("ParentId", _feeStructureMstData.BaseData.ParentId),
                                  new XAttribute("Code", _feeStructureMstData.BaseData.Code.Trim()),
                                  new XAttribute("Description", _feeStructureMstData.BaseData.Description.Trim()),
                                  new XAttribute("Inactive", _feeStructureMstData.BaseData.Inactive),
                                  new XAttribute("GroupId", _feeStructureMstData.BaseData.GroupId)
                                  );

            return xMstData;
        }

        /// <summary>
        /// Ids are read from JUCData, so JoiningYear, University and Course must each be non-null;
        /// ClearingValues sets all three to null.
        /// </summary>
        private XElement GetJUCData()
        {
            XElement xFeeStructureJUCData = new XElement("FeeStructureHeader",
                                  new XElement("FeeStructureHeaderData",
                                new XAttribute("MenuItemId", _feeStructureMstData.BaseData.TypeId),
                                new XAttribute("TransId", _feeStructureMstData.BaseData.TypeId),
                                new XAttribute("MstId", _feeStructureMstData.BaseData.Id),
                                new XAttribute("JoiningYearId", _feeStructureMstData.JUCData.JoiningYear.Id),
                                new XAttribute("UniversityId", _feeStructureMstData.JUCData.University.Id),
                                new XAttribute("CourseId", _feeStructureMstData.JUCData.Course.Id)
                                ));

            return xFeeStructureJUCData;
        }

        private XElement GetFeeStructureData()
        {
            XElement xFeeStructureData = new XElement("FeeComponents");

            if (_feeStructureMstData.FeeStructureFeeComponentDataSource.Count > 0)
            {
                int temp = 0;

                foreach (UkraineFeeStructureFeeComponentData feeStructure in _feeStructureMstData.FeeStructureFeeComponentDataSource)
                {
                    temp++;

                    // temp counts rows from 1, so this test leaves out the last row. With 3 rows,
                    // rows 1 and 2 are written with RNo 1 and 2 and row 3 is skipped; with 1 row
                    // nothing is written.
                    if (temp < _feeStructureMstData.FeeStructureFeeComponentDataSource.Count)
                    {
                        // Each written row needs non-null AcademicYear and FeeComponent. RNo
                        // numbers the rows from 1 in source order.
                        XElement xFeeStructureElement = new XElement("FeeComponentsData",
                                            new XAttribute("MenuItemId", _feeStructureMstData.BaseData.TypeId),
                                            new XAttribute("TransId", _feeStructureMstData.BaseData.TypeId),
                                            new XAttribute("RNo", temp),
                                            new XAttribute("MstId", _feeStructureMstData.BaseData.Id),
                                            new XAttribute("AcademicYearId", feeStructure.AcademicYear.Id),
                                            new XAttribute("FeeComponentId", feeStructure.FeeComponent.Id),
                                            new XAttribute("Amount", feeStructure.Amount),
                                            new XAttribute("PaymentDate", feeStructure.PaymentDate)
                                            );

                        xFeeStructureData.Add(xFeeStructureElement);
                    }
                }
            }

            return xFeeStructureData;
        }

        public List<CommonMstData> GetCoursesDataList(XElement dataXEle)
        {
            List<CommonMstData> cmd = new List<CommonMstData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                // Converts the CourseId attribute to long and takes the first session entry with
                // that Id. A missing attribute, non-numeric text or no matching entry makes this
                // throw. Matching is done for each child, so duplicate CourseIds give duplicate
                // entries in the result, in child order.
                CommonMstData comm = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(System.Convert.ToInt64(xele.Attribute("CourseId").Value))).ToList()[0];
                cmd.Add(comm);
            }

            return cmd;
        }
    }
}

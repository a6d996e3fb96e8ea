/*
 * Builds the XML used to save a marks grade structure, made of a master record plus a list of
 * grade bands. Each band holds an aggregate-marks range, a grade, a grade point and remarks. The
 * constructor and ClearingValues both leave the band list with one fresh row at its end, and
 * SaveGradeStructureXElement writes every row except the last. SaveMasterAndPeriodsXElementData
 * puts the helper's master element in a "Mst" root and nests the grade structure inside it.
 * SaveMasterXElementData emits only the master fields, as attributes.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class MarksGradeStructureViewModel
    {
        /// <summary>
        /// Holds the master fields and the grade band rows; every Save method reads from this
        /// object.
        /// </summary>
        public LocalMarksGradeStructure _marksGradeStructureData;
        public GradeStructureData _gradeStructureData;
        public List<CommonMstData> MarksGradeList;
        private ListHelper lh;
        public List<MstType> GroupList;

        public MarksGradeStructureViewModel()
        {
            _marksGradeStructureData = new LocalMarksGradeStructure();
            lh = new ListHelper();

            _gradeStructureData = new GradeStructureData();

            GroupList = new List<MstType>();

            // The list's first row is the same object that _gradeStructureData refers to.
            _marksGradeStructureData.GradeStructureDataSource.Add(_gradeStructureData);
        }

        public void ClearingValues()
        {
            _marksGradeStructureData.BaseData.Name = string.Empty;
            _marksGradeStructureData.BaseData.Code = string.Empty;
            _marksGradeStructureData.BaseData.Description = string.Empty;
            // This also removes the row referenced by _gradeStructureData, so that field no longer
            // points into the list afterwards.
            _marksGradeStructureData.GradeStructureDataSource.Clear();
            _marksGradeStructureData.GradeStructureDataSource.Add(new GradeStructureData());
        }

        public XElement SaveMasterAndPeriodsXElementData()
        {
            XElement MasterXml = new XElement("Mst");

            XElement Master = lh.GetMasterDataXElement(_marksGradeStructureData.BaseData);


            XElement GradeStructureXml = SaveGradeStructureXElement();
            // The grade structure becomes a child of the master element, not a sibling of it under
            // "Mst".
            Master.Add(GradeStructureXml);

            MasterXml.Add(Master);

            return MasterXml;
        }



        public XElement SaveMasterXElementData()
        {
            // Name, Code and Description are trimmed before writing; no other method in this class
            // calls this one.
            XElement MasterData = new XElement("MstData",
            new XAttribute("MstId", _marksGradeStructureData.BaseData.Id),
            new XAttribute("Name", _marksGradeStructureData.BaseData.Name.Trim()),
            new XAttribute("TypeId", _marksGradeStructureData.BaseData.TypeId),
            new XAttribute("ParentId", _marksGradeStructureData.BaseData.ParentId),
            new XAttribute("Code", _marksGradeStructureData.BaseData.Code.Trim()),
            new XAttribute("Description", _marksGradeStructureData.BaseData.Description.Trim()),
            new XAttribute("Inactive", _marksGradeStructureData.BaseData.Inactive),
            new XAttribute("GroupId", _marksGradeStructureData.BaseData.GroupId));
            return MasterData;
        }


        public XElement SaveGradeStructureXElement()
        {
            XElement GradeStructureXml = new XElement("GradeStructure");
            // RNo is a 1-based row number, and it is written into each band element.
            int RNo = 0;
            foreach (GradeStructureData gradeStructureData in _marksGradeStructureData.GradeStructureDataSource)
            {
                RNo = RNo + 1;
                // Skips the final row. With three rows, RNo 1 and 2 are written and 3 is not; with
                // one row, GradeStructure stays empty.
                if (RNo < _marksGradeStructureData.GradeStructureDataSource.Count)
                {
                    XElement GradeStructure = new XElement("GradeStructureData",
                         new XAttribute("MenuItemId", _marksGradeStructureData.BaseData.TypeId),
                         new XAttribute("TransId", _marksGradeStructureData.BaseData.TypeId),
                         new XAttribute("MstId", _marksGradeStructureData.BaseData.Id),
                         new XAttribute("RNo", RNo),
                         new XAttribute("MarksGradeId", gradeStructureData.MarksGrade.Id),
                         new XAttribute("FromAggregateMarks", gradeStructureData.FromAggregateMarks),
                         new XAttribute("ToAggregateMarks", gradeStructureData.ToAggregateMarks),
                         new XAttribute("GradePoint", gradeStructureData.GradePoint),
                         new XAttribute("Remarks", gradeStructureData.Remarks));
                    GradeStructureXml.Add(GradeStructure);
                }
            }

            return GradeStructureXml;
        }
    }

}

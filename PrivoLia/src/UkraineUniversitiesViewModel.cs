/*
 * Backs editing of a university master record. On construction it loads the country and course
 * lookup lists and seeds the course rows with one blank entry. ClearingValues puts the record back
 * into that blank state. UniversitiesMstXElementData builds a Mst element from the current record:
 * its base-data child gets a Countries block and a Courses block appended.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class UkraineUniversitiesViewModel
    {
        /// <summary>
        /// Holds the record being edited: base data, the chosen country, and the list of course
        /// rows.
        /// </summary>
        public LocalUkraineUniversitiesData _universitiesMstData = null;
        private UkraineUniversitiesMasterCountriesData _countriesData = null;
        private UkraineUniversitiesMasterCoursesData _coursesData = null;
        private ListHelper lh;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> CountriesList = null;
        public List<CommonMstData> CoursesList = null;

        public UkraineUniversitiesViewModel()
        {
            _universitiesMstData = new LocalUkraineUniversitiesData();
            _countriesData = new UkraineUniversitiesMasterCountriesData();
            _coursesData =  new UkraineUniversitiesMasterCoursesData();
            GroupList = new List<MstType>();
            lh = new ListHelper();
            GettingAllDataList();
            // Seeds the course list with one blank row. GetCoursesXElementData skips the last
            // entry, so a list holding only this row serializes to an empty Courses element.
            _universitiesMstData.CoursesDataSource.Add(_coursesData);
        }

        public void GettingAllDataList()
        {
            CountriesList = lh.GetCommonMstDataList(MstTypeId.UniversitiesInUkraine);
            CoursesList = lh.GetCommonMstDataList(MstTypeId.Courses);
        }

        /// <summary>
        /// Blanks the name, code and description and drops the chosen country. It then replaces all
        /// course rows with one new blank row, the same starting state the constructor sets up.
        /// </summary>
        public void ClearingValues()
        {
            _universitiesMstData.BaseData.Name = string.Empty;
            _universitiesMstData.BaseData.Code = string.Empty;
            _universitiesMstData.BaseData.Description = string.Empty;
            _universitiesMstData.CountriesData.Country= null;
            _universitiesMstData.CoursesDataSource.Clear();
            _universitiesMstData.CoursesDataSource.Add(new UkraineUniversitiesMasterCoursesData());

        }


        public XElement UniversitiesMstXElementData()
        {
            XElement mst = new XElement("Mst");

            XElement basedata = lh.GetMasterDataXElement(_universitiesMstData.BaseData);
            XElement countriesdata = GetCountriesXElementData();
            XElement coursesdata = GetCoursesXElementData();

            // Countries and Courses are nested inside the base-data element, not placed beside it
            // under Mst.
            basedata.Add(countriesdata, coursesdata);

            mst.Add(basedata);

            return mst;
        }

        private XElement GetCountriesXElementData()
        {
            XElement xCountry = new XElement("Countries");

            // MenuItemId and TransId both take BaseData.TypeId. CountryId reads Country.Id, so a
            // country must be set before this is called.
            XElement subxCountry = new XElement("CountriesData",
                new XAttribute("MenuItemId",_universitiesMstData.BaseData.TypeId),
                new XAttribute("TransId",_universitiesMstData.BaseData.TypeId),
                new XAttribute("MstId",_universitiesMstData.BaseData.Id),
                new XAttribute("CountryId",_universitiesMstData.CountriesData.Country.Id)
           );
            
            xCountry.Add(subxCountry);          
            return xCountry;
        }
        private XElement GetCoursesXElementData()
        {
            XElement xCourse = new XElement("Courses");

            if (_universitiesMstData.CoursesDataSource.Count > 0)
            {
                int RNo = 0;
                foreach (var item in _universitiesMstData.CoursesDataSource)
                {
                    RNo = RNo + 1;

                    // RNo counts rows from 1, and only rows numbered below the count are written,
                    // so the final entry is never emitted. For example, with three rows, RNo 1 and
                    // 2 appear and the third is left out.
                    if (RNo < _universitiesMstData.CoursesDataSource.Count)
                    {

                        XElement subxCourse = new XElement("CoursesData",
                            new XAttribute("MenuItemId", _universitiesMstData.BaseData.TypeId),
                            new XAttribute("TransId", _universitiesMstData.BaseData.TypeId),
                            new XAttribute("RNo", RNo),
                            new XAttribute("MstId", _universitiesMstData.BaseData.Id),
                            new XAttribute("CourseId", item.Courses.Id)
                       );

                        xCourse.Add(subxCourse);
                    }

                }
            }

            // With zero rows or one row, the Courses element comes back with no children.
            return xCourse;
        }

    }
}

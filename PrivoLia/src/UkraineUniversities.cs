/*
 * Holds a university master record made of base data, a group, countries data and a course list.
 * Every part except base data is created with its field, and each constructor creates base data,
 * so no getter returns null unless a setter has assigned null.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using System.Windows.Controls;

namespace PrivoLia
{
    public class UkraineUniversities
    {
        #region properties
        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; }
        }

        private MstType groupData = new MstType();
        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; }
        }

        private UkraineUniversitiesMasterCountriesData countriesData = new UkraineUniversitiesMasterCountriesData();
        public UkraineUniversitiesMasterCountriesData CountriesData
        {
            get { return countriesData; }
            set { countriesData = value; }
        }

        private List<UkraineUniversitiesMasterCoursesDummyData> coursesDataSource = new List<UkraineUniversitiesMasterCoursesDummyData>();
        public List<UkraineUniversitiesMasterCoursesDummyData> CoursesDataSource
        {
            get { return coursesDataSource; }
            set { coursesDataSource = value; }
        }
        #endregion

        public UkraineUniversities()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Differs from the parameterless constructor only in passing id and name into the new
        /// CommonMstData.
        /// </summary>
        public UkraineUniversities(int id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

    }
}

using System;
using System.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class TeachersMasterViewModelTests
    {
        [Fact]
        public void TeacherSaveWritesTheSectionsTheScreenReadsBackAndLeavesOutTrailingRows()
        {
            var vm = new TeachersMasterViewModel();
            vm._teachersMstData.BaseData.Name = "Anita";
            var q = vm._teachersMstData.TeachersQualificationDataSource[0];
            q.Qualification = "M.Sc";
            q.Marks = 72.5m;
            vm._teachersMstData.TeachersQualificationDataSource.Add(new TeachersMasterQualificationData());
            vm._teachersMstData.TeacherGenInfo.MobileNo = "98480";
            vm._teachersMstData.TeacherGenInfo.DOJ = new DateTime(2020, 6, 1);

            var xml = vm.TeachersMstXElementData(vm.EnteredStudentDataIsValid());

            var rows = xml.Descendants("TeachersQualificationData").ToList();
            Assert.Single(rows);
            Assert.Equal("M.Sc", (string)rows[0].Attribute("Qualification"));
            Assert.Empty(xml.Descendants("TeachersExperienceData"));
            Assert.Empty(xml.Descendants("SubjectsData"));
            var address = xml.Descendants("TeachersAddressData").Single();
            Assert.Equal(new DateTime(2020, 6, 1), Convert.ToDateTime((string)address.Attribute("OfficeNo")));
            Assert.Equal("98480", (string)address.Attribute("MobileNo"));
        }

        [Fact]
        public void ClearingKeepsOneBlankEntryRowPerGrid()
        {
            var vm = new TeachersMasterViewModel();
            vm._teachersMstData.SubjectsDataSource.Add(new SubjectData());
            vm._teachersMstData.TeacherGenInfo.City = "Pune";

            vm.ClearingValues();

            Assert.Single(vm._teachersMstData.SubjectsDataSource);
            Assert.Single(vm._teachersMstData.TeachersQualificationDataSource);
            Assert.Equal(string.Empty, vm._teachersMstData.TeacherGenInfo.City);
        }
    }
}

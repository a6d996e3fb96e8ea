using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class EducationManagementTests
    {
        // The constructor loads its lists from the database; these paths need only the header.
        static EducationManagementViewModel Screen()
        {
            var vm = (EducationManagementViewModel)FormatterServices.GetUninitializedObject(typeof(EducationManagementViewModel));
            typeof(EducationManagementViewModel).GetField("lh", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vm, new ListHelper());
            vm._headerData = (EducationManagementHeaderData)FormatterServices.GetUninitializedObject(typeof(EducationManagementHeaderData));
            return vm;
        }

        static XElement HeaderRow(long feeStructureId)
        {
            var row = new XElement("EduMgmtHeaderData", new XAttribute("FeeStructureId", feeStructureId),
                new XAttribute("EffectiveDate", "2024-04-01"), new XAttribute("ExamDate", "2024-04-01"),
                new XAttribute("AttendanceFor", "2024-04-01"), new XAttribute("HTNo", ""));
            foreach (var name in new[] { "AcademicYearId", "ClassId", "SectionId", "LateFeeStructureId", "TeacherId", "NoOfPeriods",
                "NoOfSubjects", "ExamId", "GradeStructureId", "SubjectId", "ExamTypeId", "StudentId", "AdmissionTypeId", "AccountId",
                "AmountPaid", "ByStudent", "ByAdmissionNo", "MonthNo", "CopyRollNoToHTNo", "ProductGroup" })
                row.Add(new XAttribute(name, 0));
            return row;
        }

        [Fact]
        public void EditingACertificateIssueListsEachFeeStructureOnce()
        {
            var vm = Screen();
            vm.FilteredFeeStructuresList = new List<CommonMstData> { new CommonMstData(10, "Term"), new CommonMstData(11, "Bus") };
            vm.ClassList = new List<CommonMstData>();
            vm.ExamsList = new List<CommonMstData>();
            vm.editedFSList = new List<SectionSelectionCommonMstData>();
            vm.editedClassList = new List<SectionSelectionCommonMstData>();
            vm.editedExamsList = new List<SectionSelectionCommonMstData>();
            vm.listofSelectedSectionForEditMode = new List<string>();
            vm.listofSelectedExamsForEditMode = new List<string>();

            vm.EduMgmtHeaderFillingValuesOfTCIssue(new XElement("EduMgmtHeader", HeaderRow(10), HeaderRow(10)), true);

            Assert.Equal(new[] { true, false }, vm.editedFSList.Select(x => x.Selected));
        }

        [Fact]
        public void ExtraMarksExportWritesEveryPassedRowWhateverTheGrid()
        {
            var vm = Screen();
            vm._headerData.Student = new CommonMstData(3, "Asha");
            vm._headerData.RollNo = "R1";
            vm._headerData.Remarks = string.Empty;
            vm._bodyDataSource = new ObservableCollection<EducationManagementBodyData>();
            var rows = new List<EducationManagementBodyData> { new EducationManagementBodyData(vm), new EducationManagementBodyData(vm) };

            XElement marks = vm.GetMarksEntryStudentWiseBodyDataWithExtraMarksXele(rows);

            Assert.Equal(2, marks.Elements("IRHeaderData").Count());
        }
    }
}

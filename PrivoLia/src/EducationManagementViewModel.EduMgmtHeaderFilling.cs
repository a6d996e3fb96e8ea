/*
 * Loads the shared _headerData of the view model from the child elements of an XML header node,
 * and rebuilds the edit-mode selection lists (fee structures, classes, exams, students) from the
 * same elements. Each filling method walks every child element in document order, so scalar fields
 * end up holding the last element's values, while AlreadyReceivedAmount and the edit lists grow
 * once per element. The master lists (ClassList, ExamsList, StudentList, FilteredFeeStructuresList
 * and others) must already be loaded before any fill runs, since every lookup and selection list
 * is built against them. The class-transfer fill instead appends one body row per element.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
  public partial class EducationManagementViewModel
  {
    #region Public Methods
    /*For filling the HeaderData in EditMode*/
    public void EduMgmtHeaderFillingValues(XElement assHeaderXEle, bool editMode)
    {
      // Every mapped field is reassigned on each pass, so with several child elements only the
      // last element's values survive in _headerData.
      foreach (var headerDataXEle in assHeaderXEle.Elements())
      {
        {
          // Each attribute read through .Value needs that attribute to exist on the element; the
          // lookup gets the raw id text together with the list to search.
          _headerData.AcademicYear = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AcademicYearId").Value,
          AcademicYearList);
          _headerData.Class = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ClassId").Value,
          ClassList);
          _headerData.Section = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SectionId").Value,
            SectionList);
          // Convert.ToDateTime parses the attribute text with the current culture, so the stored
          // date format must match it; an empty string throws FormatException.
          _headerData.EffectiveDate = Convert.ToDateTime(headerDataXEle.Attribute("EffectiveDate").Value);
          _headerData.FeeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("FeeStructureId").Value,
            FeeStructureList);
          _headerData.LateFeeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LateFeeStructureId").Value,
            LateFeeStructureList);
          _headerData.Teacher = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TeacherId").Value,
            TeachersList);
          _headerData.NoOfPeriods = Convert.ToInt32(headerDataXEle.Attribute("NoOfPeriods").Value);
          _headerData.NoOfSubjects = Convert.ToInt32(headerDataXEle.Attribute("NoOfSubjects").Value);
          _headerData.Exam = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExamId").Value,
          ExamsList);
          _headerData.GradeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("GradeStructureId").Value,
            GradeStructuresList);
          _headerData.Subject = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SubjectId").Value,
            SubjectsList);
          _headerData.ExamType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExamTypeId").Value,
            ExamTypesList);
          _headerData.ExamDate = Convert.ToDateTime(headerDataXEle.Attribute("ExamDate").Value);
          // A StudentId of zero or below skips both student lookups, leaving Student and
          // StudentsListforEditMode as they were.
          long StudentId = Convert.ToInt64(headerDataXEle.Attribute("StudentId").Value);
          if (StudentId > 0)
          {
            // The first StudentList entry with this id is appended to StudentsListforEditMode; two
            // elements naming the same student therefore add that student twice.
            var tempList = StudentList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("StudentId").Value))).ToList();
            if (tempList != null && tempList.Count > 0)
            {
              CommonMstData data = tempList[0];
              StudentsListforEditMode.Add(data);
            }
            // The same id match is repeated here to set the single Student field, which the last
            // element with a found student decides.
            var tempList1 = StudentList.Where(x => x.Id.Equals(StudentId)).ToList();
            if (tempList1 != null && tempList1.Count > 0)
            {
              _headerData.Student = tempList1[0];
            }
          }          
        }
        // CourseId is optional and, when present, is resolved against ClassList into AcdClass, not
        // into Class.
        if (headerDataXEle.Attribute("CourseId") != null)
        {
          _headerData.AcdClass = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CourseId").Value,
            ClassList);
        }
        // SpecialisationId is resolved against SectionList into AcdSection, mirroring the CourseId
        // mapping above.
        if (headerDataXEle.Attribute("SpecialisationId") != null)
        {
          _headerData.AcdSection = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SpecialisationId").Value,
            SectionList);
        }
        // HTNo is read unconditionally, so every element must carry it even when empty.
        _headerData.HallTicketNo = headerDataXEle.Attribute("HTNo").Value;
        _headerData.Attendancefor = Convert.ToDateTime(headerDataXEle.Attribute("AttendanceFor").Value);
        _headerData.AdmissionType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AdmissionTypeId").Value,
          AdmissionTypeList);
        _headerData.PenaltyAccount = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("AccountId").Value,
          PenaltyAccountList);
        // AmountPaid is parsed as decimal with the current culture's number format.
        _headerData.AmountPaid = Convert.ToDecimal(headerDataXEle.Attribute("AmountPaid").Value);
        // Each element's AmountPaid is taken off the running AlreadyReceivedAmount; starting at
        // 1000 with two elements paying 200 and 300 leaves 500.
        _headerData.AlreadyReceivedAmount = _headerData.AlreadyReceivedAmount - _headerData.AmountPaid;
        if (headerDataXEle.Attribute("InstrumentNo") != null)
        {
          _headerData.InstrumentNo = headerDataXEle.Attribute("InstrumentNo").Value;
        }
        if (headerDataXEle.Attribute("Transportation") != null)
        {
         // PPD is parsed only from non-empty Transportation text; an empty value keeps whatever
         // PPD already held.
         if(!string.IsNullOrEmpty(headerDataXEle.Attribute("Transportation").Value))    
          _headerData.PPD = Convert.ToDecimal(headerDataXEle.Attribute("Transportation").Value);
        }
        _headerData.ByStudent = Convert.ToInt32(headerDataXEle.Attribute("ByStudent").Value);
        _headerData.ByAdmissionNo = Convert.ToInt32(headerDataXEle.Attribute("ByAdmissionNo").Value);
        _headerData.Month = Convert.ToInt32(headerDataXEle.Attribute("MonthNo").Value);
        _headerData.CopyRollNoToHTNo = Convert.ToInt32(headerDataXEle.Attribute("CopyRollNoToHTNo").Value);
        // These assignments run only when the attributes are present on the element.
        if (headerDataXEle.Attribute("InstrumentNo") != null)
          _headerData.InstrumentNo = headerDataXEle.Attribute("InstrumentNo").Value;
        // Unlike PPD, the raw Transportation text is stored even when it is an empty string.
        if (headerDataXEle.Attribute("Transportation") != null)
          _headerData.Transportation = headerDataXEle.Attribute("Transportation").Value;
        // ProductGroup is parsed to a long first, because this lookup takes a numeric id rather
        // than the attribute text.
        long ProductGroupId = Convert.ToInt64(headerDataXEle.Attribute("ProductGroup").Value);
        _headerData.ProductGroup = lh.GetMstTypeDataByGivenList(ProductGroupId,
        GetProductGroupList);       

        // Fill With Values for Fee Structure and Returns
        var elements = assHeaderXEle.Elements().ToList();
        // This loop sits inside the per-element loop but runs only for the last header element, so
        // editedFSList gets one entry per filtered fee structure.
        if (headerDataXEle == elements[elements.Count - 1])
        foreach (var data in FilteredFeeStructuresList)
        {
          // Every element must carry FeeStructureId; its value is parsed to Int64 and compared
          // with the master entry's Id.
          var items = elements.Where(x => Convert.ToInt64(x.Attribute("FeeStructureId").Value)
                                 .Equals(data.Id)).ToList();
          if (items != null && items.Count > 0)
          {
            // A matched fee structure is added with Selected set, keeping the master entry's name.
            SectionSelectionCommonMstData feeStructure = new SectionSelectionCommonMstData(Convert.ToInt64(items[0].Attribute("FeeStructureId").Value), data.Name);
            feeStructure.Selected = true;
            editedFSList.Add(feeStructure);
          }
          else
          {
            // Unmatched fee structures are still added, unselected, so editedFSList keeps one
            // entry per filtered structure in master-list order.
            SectionSelectionCommonMstData feeStructure = new SectionSelectionCommonMstData(data.Id, data.Name);
            editedFSList.Add(feeStructure);
          }       

        }
      }

      // Fill With Values for Class and Returns
      var elements1 = assHeaderXEle.Elements().ToList();
      // Runs once after all elements are read; with ClassList ids 1, 2, 3 and elements naming
      // ClassId 2, three entries are added and only id 2 is selected, with its name also recorded
      // in listofSelectedSectionForEditMode.
      foreach (var data in ClassList)
      {
        // Here every element must carry ClassId, since the attribute is read without a presence
        // check.
        var items = elements1.Where(x => Convert.ToInt64(x.Attribute("ClassId").Value)
                               .Equals(data.Id)).ToList();
        if (items != null && items.Count > 0)
        {
          SectionSelectionCommonMstData classList = new SectionSelectionCommonMstData(Convert.ToInt64(items[0].Attribute("ClassId").Value), data.Name);
          classList.Selected = true;
          editedClassList.Add(classList);
          listofSelectedSectionForEditMode.Add(classList.Name);
        }
        else
        {
          SectionSelectionCommonMstData classList = new SectionSelectionCommonMstData(data.Id, data.Name);
          editedClassList.Add(classList);
        }

      }
      // Fill With Values for Examss and Returns
      var elements2 = assHeaderXEle.Elements().ToList();
      // Exams follow the same pattern as classes: one entry per ExamsList item, selected when any
      // element's ExamId matches, and selected names go to listofSelectedExamsForEditMode.
      foreach (var data in ExamsList)
      {
        // Every element must carry ExamId for this match to parse.
        var items = elements2.Where(x => Convert.ToInt64(x.Attribute("ExamId").Value)
                               .Equals(data.Id)).ToList();
        if (items != null && items.Count > 0)
        {
          SectionSelectionCommonMstData examsList = new SectionSelectionCommonMstData(Convert.ToInt64(items[0].Attribute("ExamId").Value), data.Name);
          examsList.Selected = true;
          editedExamsList.Add(examsList);
          listofSelectedExamsForEditMode.Add(examsList.Name);
        }
        else
        {
          SectionSelectionCommonMstData examsList = new SectionSelectionCommonMstData(data.Id, data.Name);
          editedExamsList.Add(examsList);

        }

      }
    }  

    /*For Filling Pendingdata in edit model*/
    public void EduMgmtPendingFillingValues(XElement assHeaderXEle, bool editMode)
    {      
      // Only PendingId is read; with several elements the last one's id is kept.
      foreach (var headerDataXEle in assHeaderXEle.Elements())
      {
        _headerData.PendingId= Convert.ToInt64(headerDataXEle.Attribute("PendingId").Value);       
      }
    }

    /* For Pending Setoff in edit model*/
    public void EduMgmtPendingsetoffFillingValues(XElement assHeaderXEle, bool editMode)
    {
      // Both values are overwritten per element, so the last element supplies PendingId and
      // AdvanceAmount.
      foreach (var headerDataXEle in assHeaderXEle.Elements())
      {
        _headerData.PendingId = Convert.ToInt64(headerDataXEle.Attribute("PendingId").Value);
        // The PendingSetoffValue attribute is stored as AdvanceAmount.
        _headerData.AdvanceAmount = Convert.ToDecimal(headerDataXEle.Attribute("PendingSetoffValue").Value);
      }
    }
    
    /*For filling the Header Data For Collection*/
    public void EduMgmtHeaderFillingValuesForCollection(XElement assHeaderXEle, bool editMode)
    {
      // Same flow as the edit-mode header fill, but the attribute roles are swapped: CourseId and
      // SpecialisationId fill Class and Section, while ClassId and SectionId fill AcdClass and
      // AcdSection.
      foreach (var headerDataXEle in assHeaderXEle.Elements())
      {
        {
          _headerData.AcademicYear = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AcademicYearId").Value,
          AcademicYearList);
          if (headerDataXEle.Attribute("CourseId") != null)
          {
            // Class is set only when CourseId exists, so an element without it leaves the previous
            // Class in place.
            _headerData.Class = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("CourseId").Value,
            ClassList);
          }
          if (headerDataXEle.Attribute("SpecialisationId") != null)
          {
            // Section likewise keeps its previous value when SpecialisationId is absent.
            _headerData.Section = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SpecialisationId").Value,
              SectionList);
          }
          _headerData.EffectiveDate = Convert.ToDateTime(headerDataXEle.Attribute("EffectiveDate").Value);
          _headerData.FeeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("FeeStructureId").Value,
            FeeStructureList);
          _headerData.LateFeeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LateFeeStructureId").Value,
            LateFeeStructureList);
          _headerData.Teacher = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TeacherId").Value,
            TeachersList);
          _headerData.NoOfPeriods = Convert.ToInt32(headerDataXEle.Attribute("NoOfPeriods").Value);
          _headerData.NoOfSubjects = Convert.ToInt32(headerDataXEle.Attribute("NoOfSubjects").Value);
          _headerData.Exam = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExamId").Value,
          ExamsList);
          _headerData.GradeStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("GradeStructureId").Value,
            GradeStructuresList);
          _headerData.Subject = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SubjectId").Value,
            SubjectsList);
          _headerData.ExamType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExamTypeId").Value,
            ExamTypesList);
          _headerData.ExamDate = Convert.ToDateTime(headerDataXEle.Attribute("ExamDate").Value);
          // Student handling matches the edit-mode fill: a positive id appends the first match to
          // StudentsListforEditMode and sets Student.
          long StudentId = Convert.ToInt64(headerDataXEle.Attribute("StudentId").Value);
          if (StudentId > 0)
          {
            var tempList = StudentList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("StudentId").Value))).ToList();
            if (tempList != null && tempList.Count > 0)
            {
              CommonMstData data = tempList[0];
              StudentsListforEditMode.Add(data);
            }
            var tempList1 = StudentList.Where(x => x.Id.Equals(StudentId)).ToList();
            if (tempList1 != null && tempList1.Count > 0)
            {
              _headerData.Student = tempList1[0];
            }
          }
        }
        // ClassId is optional here, and the class-list rebuild below skips elements without it.
        if (headerDataXEle.Attribute("ClassId") != null)
        {
          _headerData.AcdClass = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ClassId").Value,
            ClassList);
        }
        if (headerDataXEle.Attribute("SectionId") != null)
        {
          // SectionId is resolved against SectionList into AcdSection only when present.
          _headerData.AcdSection = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SectionId").Value,
            SectionList);
        }
        _headerData.HallTicketNo = headerDataXEle.Attribute("HTNo").Value;
        _headerData.Attendancefor = Convert.ToDateTime(headerDataXEle.Attribute("AttendanceFor").Value);
        _headerData.AdmissionType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AdmissionTypeId").Value,
          AdmissionTypeList);
        _headerData.PenaltyAccount = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("AccountId").Value,
          PenaltyAccountList);
        _headerData.AmountPaid = Convert.ToDecimal(headerDataXEle.Attribute("AmountPaid").Value);
        // AmountPaid is subtracted from the running AlreadyReceivedAmount per element, as in the
        // edit-mode fill.
        _headerData.AlreadyReceivedAmount = _headerData.AlreadyReceivedAmount - _headerData.AmountPaid;
        if(headerDataXEle.Attribute("InstrumentNo")!= null )
        {
          _headerData.InstrumentNo = headerDataXEle.Attribute("InstrumentNo").Value; 
        }
        if (headerDataXEle.Attribute("Transportation") != null)
        {
          if (!string.IsNullOrEmpty(headerDataXEle.Attribute("Transportation").Value))
            _headerData.PPD = Convert.ToDecimal(headerDataXEle.Attribute("Transportation").Value);
        }
        _headerData.ByStudent = Convert.ToInt32(headerDataXEle.Attribute("ByStudent").Value);
        _headerData.ByAdmissionNo = Convert.ToInt32(headerDataXEle.Attribute("ByAdmissionNo").Value);
        _headerData.Month = Convert.ToInt32(headerDataXEle.Attribute("MonthNo").Value);
        _headerData.CopyRollNoToHTNo = Convert.ToInt32(headerDataXEle.Attribute("CopyRollNoToHTNo").Value);
        if (headerDataXEle.Attribute("InstrumentNo") != null)
          _headerData.InstrumentNo = headerDataXEle.Attribute("InstrumentNo").Value;
        if (headerDataXEle.Attribute("Transportation") != null)
          _headerData.Transportation = headerDataXEle.Attribute("Transportation").Value;
        // ProductGroup is required on every element, as its .Value is read without a check.
        long ProductGroupId = Convert.ToInt64(headerDataXEle.Attribute("ProductGroup").Value);
        _headerData.ProductGroup = lh.GetMstTypeDataByGivenList(ProductGroupId,
        GetProductGroupList);

        // Fill With Values for Fee Structure and Returns
        var elements = assHeaderXEle.Elements().ToList();
        // The same last-element guard as in the edit-mode fill limits the fee-structure pass to a
        // single run per call.
        if (headerDataXEle == elements[elements.Count - 1])
        foreach (var data in FilteredFeeStructuresList)
        {
          var items = elements.Where(x => Convert.ToInt64(x.Attribute("FeeStructureId").Value)
                                 .Equals(data.Id)).ToList();
          if (items != null && items.Count > 0)
          {
            SectionSelectionCommonMstData feeStructure = new SectionSelectionCommonMstData(Convert.ToInt64(items[0].Attribute("FeeStructureId").Value), data.Name);
            feeStructure.Selected = true;
            editedFSList.Add(feeStructure);
          }
          else
          {
            SectionSelectionCommonMstData feeStructure = new SectionSelectionCommonMstData(data.Id, data.Name);
            editedFSList.Add(feeStructure);
          }

        }
      }

      // Fill With Values for Class and Returns
      var elements1 = assHeaderXEle.Elements().ToList();
      // Builds editedClassList from ClassList, one entry each, selecting those whose id appears as
      // a ClassId on any element.
      foreach (var data in ClassList)
      {
        // The class list is rebuilt with the same matching rules as the edit-mode header fill,
        // skipping elements without ClassId.
        var items = elements1.Where(x => x.Attribute("ClassId") != null && Convert.ToInt64(x.Attribute("ClassId").Value)
                               .Equals(data.Id)).ToList();
        if (items != null && items.Count > 0)
        {
          SectionSelectionCommonMstData classList = new SectionSelectionCommonMstData(Convert.ToInt64(items[0].Attribute("ClassId").Value), data.Name);
          classList.Selected = true;
          editedClassList.Add(classList);
          listofSelectedSectionForEditMode.Add(classList.Name);
        }
        else
        {
          SectionSelectionCommonMstData classList = new SectionSelectionCommonMstData(data.Id, data.Name);
          editedClassList.Add(classList);
        }

      }
      // Fill With Values for Examss and Returns
      var elements2 = assHeaderXEle.Elements().ToList();
      foreach (var data in ExamsList)
      {
        // ExamId is still read without a presence check here, so every element must carry it.
        var items = elements2.Where(x => Convert.ToInt64(x.Attribute("ExamId").Value)
                               .Equals(data.Id)).ToList();
        if (items != null && items.Count > 0)
        {
          SectionSelectionCommonMstData examsList = new SectionSelectionCommonMstData(Convert.ToInt64(items[0].Attribute("ExamId").Value), data.Name);
          examsList.Selected = true;
          editedExamsList.Add(examsList);
          listofSelectedExamsForEditMode.Add(examsList.Name);
        }
        else
        {
          SectionSelectionCommonMstData examsList = new SectionSelectionCommonMstData(data.Id, data.Name);
          editedExamsList.Add(examsList);

        }

      }
    }

    /*For filling the Header Data For ClassTransfer*/
    public void EduMgmtHeaderFillingValuesForClassTransfer(XElement assHeaderXEle, bool editMode)
    {
      // One body row is produced per child element, in document order, and appended to
      // _EditedbodyDataSource.
      foreach (var headerDataXEle in assHeaderXEle.Elements())
      {
        // Each row is created with this view model passed to its constructor.
        EducationManagementBodyData bodyData = new EducationManagementBodyData(this);
        // RoomNoId is optional; without it the row keeps its default StudentPreviousGroupId.
        if (headerDataXEle.Attribute("RoomNoId") != null)
          bodyData.StudentPreviousGroupId = Convert.ToInt64(headerDataXEle.Attribute("RoomNoId").Value);
        _EditedbodyDataSource.Add(bodyData);
      }
    }
    #endregion
    }
}

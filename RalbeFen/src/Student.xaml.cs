/*
 * Code-behind for a student master screen: it binds on-screen panels and three editable child
 * grids (optional subjects, previous education, other activities) to the view model's current
 * student record, checks required fields, and loads the student tree from the database as XML.
 * Tree loading sends the master type and user id, then turns each returned element into a tree
 * item whose student record is filled from named child sections. The three grids share one
 * pattern: event wiring, 1-based row headers, Delete-key row removal that puts a blank row back
 * when the last one goes, and a per-row check on RowEditEnding that marks errors and decides
 * whether a blank row is appended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;

using Microsoft.Win32;    

using PrivoLia;

using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;


using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;



using System.Windows.Controls.Primitives;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class Student : UserControl, IMaster
    {
        #region Members

        #region master purpose
        /// <summary>
        /// Points each panel and grid at the matching part of _viewModel._studentMstData. Each
        /// DataContext or ItemsSource keeps the object reference read at call time. If the student
        /// record or any of its sub-objects (StudentGenInfo, the three collections and so on) is
        /// later swapped for a new instance, this must run again or the controls stay bound to the
        /// old objects.
        /// </summary>
        public void AssigningPropertiesDataContext()
        {
            wpMaster.DataContext = _viewModel._studentMstData;
            // Four panels (general info and other info, two of each) share the same StudentGenInfo
            // object, so an edit in one shows in the others.
            wpGeneralInfo.DataContext = _viewModel._studentMstData.StudentGenInfo;
            wpGeneralInfo1.DataContext = _viewModel._studentMstData.StudentGenInfo;
            wpOtherInfo.DataContext = _viewModel._studentMstData.StudentGenInfo;
            wpOtherInfo1.DataContext = _viewModel._studentMstData.StudentGenInfo;
            wpCurrentAcademic.DataContext = _viewModel._studentMstData.CurrentAcademicInfoData;
            wpManualAttendance.DataContext = _viewModel._studentMstData.ManualAttendanceData;
            // The image panels get a path string as their context, not an object.
            wpImage.DataContext = _viewModel._studentMstData.ImagePath;
            wpImage2.DataContext = _viewModel._studentMstData.FatherImagePath;
            wpWebLoginInfo.DataContext = _viewModel._studentMstData.WebLoginInfoData;
            dgPreviousEducationInfo.ItemsSource = _viewModel._studentMstData.PreviousEduInfoDataSource;
            dgOtherActivities.ItemsSource = _viewModel._studentMstData.OtherActivitiesDataSource;
            dgOptionalSubjects.ItemsSource = _viewModel._studentMstData.OptionalSubjectsDataSource;
        }
        
        /// <summary>
        /// Runs the panel checks first and the grid checks second, and returns true only if both
        /// pass. Because the grid check runs only after the panel check passes, a failed panel
        /// check never shows the body message below.
        /// </summary>
        private bool UserRequiredMasterValidation()
        {
            if (UserRequiredSingleRowMasterValidation())
            {
                if (UserRequiredMultiRowMasterValidation())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the listed panels in order and stops at the first one that
        /// mch.DoUserRequiredHeaderValidation rejects. This method shows no message of its own on
        /// failure.
        /// </summary>
        private bool UserRequiredSingleRowMasterValidation()
        {
            List<Object> list = new List<object>();
            list.Add(wpMaster);
            list.Add(wpGeneralInfo);
            list.Add(wpGeneralInfo1);
            list.Add(wpCurrentAcademic);
            list.Add(wpManualAttendance);
            list.Add(wpImage);
            list.Add(wpWebLoginInfo);

            foreach (Object item in list)
            {
                if (!mch.DoUserRequiredHeaderValidation(item))
                    return false;
            }

            return true;
        
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so the collections are checked in the order
        /// previous education, other activities, optional subjects. Every collection is checked
        /// against the same userRequiredBodyDict. Any failure ends in one generic message and
        /// false.
        /// </summary>
        private bool UserRequiredMultiRowMasterValidation()
        {
            if (mch.DoUserRequiredBodyValidationMst(_viewModel._studentMstData.PreviousEduInfoDataSource, userRequiredBodyDict)
                    && mch.DoUserRequiredBodyValidationMst(_viewModel._studentMstData.OtherActivitiesDataSource, userRequiredBodyDict)
                    && mch.DoUserRequiredBodyValidationMst(_viewModel._studentMstData.OptionalSubjectsDataSource, userRequiredBodyDict))
            {
                return true;
            }
            msh.MessageBox(MessageType.Ok, "Please enter the required fields in Body.");
            return false;
        }

        /// <summary>
        /// Builds the id/name pairs of tree items whose GroupId equals
        /// StudentGenDataGroup.ClassGroup. Other items are skipped, and an empty tree list gives an
        /// empty result.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> mstTypeList = new List<MstType>();

            List<EducationManagementTreeViewItem> EducationManagementTreeViewItemGroupList = (from x in EducationManagementTreeViewItemList
                                                                                              where x._studentMstData.BaseData.GroupId == (int)StudentGenDataGroup.ClassGroup
                                                                                              select x).ToList();
            foreach (EducationManagementTreeViewItem educationManagementTreeViewItem in EducationManagementTreeViewItemGroupList)
            {
                MstType mstType = new MstType();
                mstType.Id = educationManagementTreeViewItem._studentMstData.BaseData.Id;
                mstType.Name = educationManagementTreeViewItem._studentMstData.BaseData.Name;
                mstTypeList.Add(mstType);
            }

            return mstTypeList;
        }

        #endregion

        #region Child-Grid

        #region Optional Subjects

        /// <summary>
        /// Wires the optional subjects grid to its edit, key and row-loading handlers. Calling it
        /// more than once would attach each handler again, so every event would then run its
        /// handler more than once.
        /// </summary>
        private void OptionalSubjectsData()
        {
            dgOptionalSubjects.RowEditEnding += dgOptionalSubjects_RowEditEnding;
            dgOptionalSubjects.PreviewKeyDown += dgOptionalSubjects_PreviewKeyDown;
            dgOptionalSubjects.LoadingRow += dgOptionalSubjects_LoadingRow;
        }

        private void dgOptionalSubjects_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions, so the first row reads "1". After a deletion the
            // remaining headers are renumbered by
            // DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Delete removes a row only while the grid is in FullRow selection mode. Every other key
        /// goes through the last-cell Tab helper and puts the grid back into CellOrRowHeader mode.
        /// As a result, pressing any other key before Delete means Delete no longer removes a row.
        /// </summary>
        private void dgOptionalSubjects_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgOptionalSubjects.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteOptionalSubjectsDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgOptionalSubjects, e);
                dgOptionalSubjects.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        /// <summary>
        /// Removes the row under the current cell once the user answers the confirmation with a
        /// true result. When it is the only row, a blank SubjectData replaces it, so the grid never
        /// becomes empty. Otherwise the row is removed and the headers are renumbered to the new
        /// count. Either way the grid ends in CellOrRowHeader mode with focus back on it.
        /// </summary>
        private void DeleteOptionalSubjectsDataGridRowData()
        {
            dgOptionalSubjects.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._studentMstData.OptionalSubjectsDataSource.Count > 0)
            {
                // The row is read from the current cell before the prompt appears, so the row
                // deleted is the one focused when Delete was pressed.
                SubjectData subjectDatas = dgOptionalSubjects.CurrentCell.Item as SubjectData;
                if (msh.MessageBox(MessageType.Ok, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._studentMstData.OptionalSubjectsDataSource.Count == 1)
                    {
                        _viewModel._studentMstData.OptionalSubjectsDataSource.Remove(subjectDatas);
                        _viewModel._studentMstData.OptionalSubjectsDataSource.Add(new SubjectData());
                    }
                    else
                    {
                        _viewModel._studentMstData.OptionalSubjectsDataSource.Remove(subjectDatas);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgOptionalSubjects, _viewModel._studentMstData.OptionalSubjectsDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Ok, "Row Deleted Successfully");
                }
            }

            dgOptionalSubjects.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgOptionalSubjects.Focus();
        }
         
        /// <summary>
        /// A blank row is appended when the check returns false, that is, when the last row
        /// examined is a filled, non-duplicate subject. The e != null guard lets this handler be
        /// called directly with a null argument. In that case the row is still added, but focus
        /// does not move to it.
        /// </summary>
        private void dgOptionalSubjects_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddNewRowForOptionalSubjects())
            {
                _viewModel._studentMstData.OptionalSubjectsDataSource.Add(new SubjectData());
                if (e != null)
                {
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dgOptionalSubjects, e);
                }
            }
        }

        /// <summary>
        /// Visits every row, sets its ErrorLabel and ToolTip, and overwrites res each time. The
        /// value returned is therefore the verdict of the last row. Example with subject ids [5,
        /// 0]: row 1 is unique and valid, so res is false and its labels are cleared. Row 2 has id
        /// 0, so res is true and it gets "*" and "Please Enter Subject". Because it is the last row
        /// with an empty Subject.Name, its labels are cleared again. The method returns true, so no
        /// row is added.
        /// </summary>
        private bool CanAddNewRowForOptionalSubjects()
        {
            //Conditions are: 1. New row will be added only if SUBJECT IS NOT EMPTY
            bool res = true;
            int count = 0;
            
            foreach (SubjectData subjectData in _viewModel._studentMstData.OptionalSubjectsDataSource)
            {
                // Collects every row with the same subject id, including this row itself, so a
                // count of 1 means the subject is unique. Blank rows with id 0 all match each
                // other here.
                List<SubjectData> subSubjectDataList = _viewModel._studentMstData.OptionalSubjectsDataSource.Where(x => x.Subject.Id.Equals(subjectData.Subject.Id)).ToList();

                // A positive id that appears only once is valid, so its marks are cleared.
                if (subjectData.Subject.Id > 0 && subSubjectDataList.Count <= 1)
                {
                    res = false;
                    subjectData.ErrorLabel = "";
                    subjectData.ToolTip = "";
                }
                else if (subjectData.Subject.Id <= 0)
                {
                    res = true;
                    subjectData.ErrorLabel = "*";
                    subjectData.ToolTip = "Please Enter Subject";
                }
                else if (subSubjectDataList.Count > 1)
                {
                    // Finds this row's 1-based position among the rows sharing its subject id.
                    // Only the first occurrence is accepted. Example: ids [5, 5] leaves the first
                    // row clean (ctr 1) and flags the second as "Same subject already exists" (ctr
                    // 2, returns true).
                    int ctr = 0; int it = 0;
                    foreach (SubjectData subData in subSubjectDataList)
                    {
                        it++;
                        if (subData == subjectData)
                        {
                            ctr = it;
                        }
                    }

                    if (ctr > 1)
                    {
                        res = true;
                        subjectData.ErrorLabel = "*";
                        subjectData.ToolTip = "Same subject already exists";
                    }
                    else
                    {
                        res = false;
                        subjectData.ErrorLabel = "";
                        subjectData.ToolTip = "";
                    }

                }
                else if (subjectData.Subject.Id <= 0)
                {
                    res = true;
                    subjectData.ErrorLabel = "*";
                    subjectData.ToolTip = "Please Enter Subject";
                }
                else
                {
                    res = true;
                }

                //Newly Added to remove the * for last row - if it is empty
                count++;
                // When the loop reaches the final row, an unfilled trailing row loses its "*".
                // This way the blank row kept for new input is not shown as an error, but it still
                // sets the returned value.
                if (count == _viewModel._studentMstData.OptionalSubjectsDataSource.Count)
                {
                    SubjectData subData = (SubjectData)_viewModel._studentMstData.OptionalSubjectsDataSource[_viewModel._studentMstData.OptionalSubjectsDataSource.Count - 1];
                    if (String.IsNullOrEmpty(subData.Subject.Name))
                    {
                        subData.ErrorLabel = "";
                        subData.ToolTip = "";
                    }
                }
            }

            return res;
        }

        #endregion

        #region Previous Education Info

        /// <summary>
        /// Wires the previous education grid the same way as the optional subjects grid. Repeated
        /// calls attach the handlers again.
        /// </summary>
        private void PreviousEducationInfoData()
        {
            dgPreviousEducationInfo.RowEditEnding += dgPreviousEducationInfo_RowEditEnding;
            dgPreviousEducationInfo.PreviewKeyDown += dgPreviousEducationInfo_PreviewKeyDown;
            dgPreviousEducationInfo.LoadingRow += dgPreviousEducationInfo_LoadingRow;
        }

        /// <summary>
        /// Works the same way as the optional subjects key handler: Delete acts only in FullRow
        /// mode, and any other key returns the grid to CellOrRowHeader mode.
        /// </summary>
        void dgPreviousEducationInfo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgPreviousEducationInfo.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeletePreEduInfoDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgPreviousEducationInfo, e);
                dgPreviousEducationInfo.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }


        /// <summary>
        /// Applies the same confirm-and-remove rules as the optional subjects grid. Removing the
        /// only row replaces it with a blank PreviousEducationInfoData, and any other removal
        /// renumbers the row headers.
        /// </summary>
        private void DeletePreEduInfoDataGridRowData()
        {
            dgPreviousEducationInfo.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._studentMstData.PreviousEduInfoDataSource.Count > 0)
            {
                PreviousEducationInfoData previousEducationInfoDatas = dgPreviousEducationInfo.CurrentCell.Item as PreviousEducationInfoData;
                if (msh.MessageBox(MessageType.Ok, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._studentMstData.PreviousEduInfoDataSource.Count == 1)
                    {
                        _viewModel._studentMstData.PreviousEduInfoDataSource.Remove(previousEducationInfoDatas);
                        _viewModel._studentMstData.PreviousEduInfoDataSource.Add(new PreviousEducationInfoData());
                    }
                    else
                    {
                        _viewModel._studentMstData.PreviousEduInfoDataSource.Remove(previousEducationInfoDatas);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgPreviousEducationInfo, _viewModel._studentMstData.PreviousEduInfoDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Ok, "Row Deleted Successfully");
                }
            }

            dgPreviousEducationInfo.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgPreviousEducationInfo.Focus();
        }

        /// <summary>
        /// Appends a blank row when the check returns false. Unlike the optional subjects handler,
        /// it does not move focus to the new row.
        /// </summary>
        private void dgPreviousEducationInfo_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddNewRowForPreviousEducationInfo())
            {
                _viewModel._studentMstData.PreviousEduInfoDataSource.Add(new PreviousEducationInfoData());
            }
        }

        /// <summary>
        /// As with subjects, res is overwritten for each row, so the result reflects the last row.
        /// A row counts as valid only when both its class id and academic year id are positive and
        /// each appears in exactly one row. Example [(class 3, year 10), (class 4, year 10)]: the
        /// shared year makes both rows skip the first branch. Neither id is negative and neither
        /// class is repeated, so both reach the final else: res is true and their labels are left
        /// as they were. No row is added.
        /// </summary>
        private bool CanAddNewRowForPreviousEducationInfo()
        {
            //Conditions are: 1. New row will be added only if CLASS & ACADEMIC YEAR IS NOT EMPTY
            bool res = true;
            int count = 0;
            foreach (PreviousEducationInfoData subjectData in _viewModel._studentMstData.PreviousEduInfoDataSource)
            {
                // Two separate groupings are built: rows sharing this class id, and rows sharing
                // this academic year id. Uniqueness is judged per field, not per class/year pair.
                List<PreviousEducationInfoData> subSubjectDataList = _viewModel._studentMstData.PreviousEduInfoDataSource.Where(x => x.Class.Id.Equals(subjectData.Class.Id)).ToList();
                List<PreviousEducationInfoData> subSubjectDataList2 = _viewModel._studentMstData.PreviousEduInfoDataSource.Where(x => x.AcademicYear.Id.Equals(subjectData.AcademicYear.Id)).ToList();

                                if (subjectData.Class.Id > 0 && subjectData.AcademicYear.Id > 0 && subSubjectDataList.Count <= 1 && subSubjectDataList2.Count <= 1)
                                {
                                    res = false;
                                    subjectData.ErrorLabel = "";
                                    subjectData.ToolTip = "";
                                }
                                else if (subjectData.Class.Id < 0)
                                {
                                    res = true;
                                    subjectData.ErrorLabel = "*";
                                    subjectData.ToolTip = "Please Enter Class";
                                }
                                else if (subjectData.AcademicYear.Id < 0)
                                {
                                    res = true;
                                    subjectData.ErrorLabel = "*";
                                    subjectData.ToolTip = "Please Enter AcademicYear";
                                }
                                else if (subSubjectDataList.Count > 1)
                                {
                                    // As in the subjects check, only the first row with a repeated
                                    // class id is accepted. Later ones are flagged "Class/Academic
                                    // Year Already Exists".
                                    int ctr = 0; int it = 0;
                                    foreach (PreviousEducationInfoData subData in subSubjectDataList)
                                    {
                                        it++;
                                        if (subData == subjectData)
                                        {
                                            ctr = it;
                                        }
                                    }

                                    if (ctr > 1)
                                    {
                                        res = true;
                                        subjectData.ErrorLabel = "*";
                                        subjectData.ToolTip = "Class/Academic Year Already Exists";
                                    }
                                    else
                                    {
                                        res = false;
                                        subjectData.ErrorLabel = "";
                                        subjectData.ToolTip = "";
                                    }

                                }
                                else if (subjectData.Class.Id < 0)
                                {
                                    res = true;
                                    subjectData.ErrorLabel = "*";
                                    subjectData.ToolTip = "Please Enter Class";
                                }
                                else if (subjectData.AcademicYear.Id < 0)
                                {
                                    res = true;
                                    subjectData.ErrorLabel = "*";
                                    subjectData.ToolTip = "Please Enter AcademicYear";
                                }
                                else
                                {
                                    res = true;
                                }
                
                //Newly Added to remove the * for last row - if it is empty
                count++;
                // On the final row, an empty Class.Name clears the marks so that the trailing
                // blank row is not shown as an error.
                if (count == _viewModel._studentMstData.PreviousEduInfoDataSource.Count)
                {
                    PreviousEducationInfoData subData = (PreviousEducationInfoData)_viewModel._studentMstData.PreviousEduInfoDataSource[_viewModel._studentMstData.PreviousEduInfoDataSource.Count - 1];
                    if (String.IsNullOrEmpty(subData.Class.Name))
                    {
                        subData.ErrorLabel = "";
                        subData.ToolTip = "";
                    }
                }
            }

            return res;
        }

        #endregion

        #region Other Activities Info

        /// <summary>
        /// Wires the other activities grid to its edit, key and row-loading handlers. Repeated
        /// calls attach the handlers again.
        /// </summary>
        private void OtherActivitesInfoData()
        {
            dgOtherActivities.RowEditEnding += dgOtherActivities_RowEditEnding;
            dgOtherActivities.PreviewKeyDown += dgOtherActivities_PreviewKeyDown;
            dgOtherActivities.LoadingRow += dgOtherActivities_LoadingRow;
        }

        void dgOtherActivities_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgOtherActivities.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteOtherActivitiesInfoDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgOtherActivities, e);
                dgOtherActivities.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        /// <summary>
        /// Applies the same confirm-and-remove rules as the other two grids. When the only row is
        /// deleted, a blank OtherActivitiesData is put back.
        /// </summary>
        private void DeleteOtherActivitiesInfoDataGridRowData()
        {
            dgOtherActivities.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._studentMstData.OtherActivitiesDataSource.Count > 0)
            {
                OtherActivitiesData otherActivitiesDatas = dgOtherActivities.CurrentCell.Item as OtherActivitiesData;
                if (msh.MessageBox(MessageType.Ok, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._studentMstData.OtherActivitiesDataSource.Count == 1)
                    {
                        _viewModel._studentMstData.OtherActivitiesDataSource.Remove(otherActivitiesDatas);
                        _viewModel._studentMstData.OtherActivitiesDataSource.Add(new OtherActivitiesData());
                    }
                    else
                    {
                        _viewModel._studentMstData.OtherActivitiesDataSource.Remove(otherActivitiesDatas);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgOtherActivities, _viewModel._studentMstData.OtherActivitiesDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Ok, "Row Deleted Successfully");
                }
            }

            dgOtherActivities.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgOtherActivities.Focus();
        }


        /// <summary>
        /// This grid uses the opposite sense from the other two: a blank row is added when the
        /// check returns true.
        /// </summary>
        private void dgOtherActivities_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForOtherActivities())
            {
                _viewModel._studentMstData.OtherActivitiesDataSource.Add(new OtherActivitiesData());
            }
        }

        /// <summary>
        /// Looks only at the last row and returns true when its Activity text is non-empty. An
        /// empty collection or a blank last row returns false. No error marks are set for this
        /// grid.
        /// </summary>
        private bool CanAddNewRowForOtherActivities()
        {
            bool res = false;
            if (_viewModel._studentMstData.OtherActivitiesDataSource.Count > 0)
            {
                OtherActivitiesData subjectData = (OtherActivitiesData)_viewModel._studentMstData.OtherActivitiesDataSource[_viewModel._studentMstData.OtherActivitiesDataSource.Count - 1];
                if (!String.IsNullOrEmpty(subjectData.Activity))
                {
                    return true;
                }
            }
            return res;
        }
        #endregion

        #endregion

        #region Tree View

        /// <summary>
        /// Sends an &lt;Mst&gt;&lt;MstData TypeId UserId/&gt;&lt;/Mst&gt; request to the student
        /// master stored procedure with the tree-item transaction type. Each top-level element of
        /// the XML reply becomes one tree item. A null or empty reply gives an empty list.
        /// </summary>
        private List<EducationManagementTreeViewItem> GetEducationManagementTreeViewItemList()
        {
            List<EducationManagementTreeViewItem> treeViewItemList = new List<EducationManagementTreeViewItem>();
            try
            {
                XElement mstXEle = new XElement("Mst",
                                        new XElement("MstData",
                                            new XAttribute("TypeId", MasterTypeId),
                                            new XAttribute("UserId", LoginUserSession._userId)));
                string result = dch.GetResultFromDataBase(SPName.StudentMst.ToString(), mstXEle, TransType.GetMstTreeViewItems.ToString());
                if (!String.IsNullOrEmpty(result))
                {
                    // Any parse or item-building error is caught below and shown as a message.
                    // Items built before the error stay in the returned list.
                    XElement resultXEle = XElement.Parse(result);
                    foreach (XElement itemXEle in resultXEle.Elements())
                    {
                        EducationManagementTreeViewItem treeViewItem = GetStudentMstTreeViewItem(itemXEle, MasterTypeId);
                        treeViewItemList.Add(treeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return treeViewItemList;
        }

        /// <summary>
        /// Copies the base attributes onto a new item. MstId, Name, ParentId, Code, Description,
        /// Inactive and GroupId are read without null checks, so a missing one throws; only RoleId
        /// is optional. Child sections are then matched by element name. Unknown names are ignored,
        /// and a section that appears more than once is applied each time, so the last one wins.
        /// </summary>
        public EducationManagementTreeViewItem GetStudentMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            EducationManagementTreeViewItem treeViewItem = new EducationManagementTreeViewItem();
            treeViewItem._studentMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            treeViewItem._studentMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            treeViewItem.Header = mstXEle.Attribute("Name").Value;
            treeViewItem._studentMstData.BaseData.TypeId = mstTypeId;
            treeViewItem._studentMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            treeViewItem._studentMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            treeViewItem._studentMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            treeViewItem._studentMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            treeViewItem._studentMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("RoleId") != null)
                treeViewItem._studentMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            if (mstXEle.HasElements)
            {
                foreach (XElement childXEle in mstXEle.Elements())
                {
                    string childName = childXEle.Name.ToString();
                    // General info and address share one branch. Address and OtherInfo data are
                    // merged into whatever StudentGenInfo currently holds. A
                    // StudentGeneralInfoData element assigns a new StudentGenInfo, so it should
                    // come before those sections in the XML, or the merged values are left on the
                    // old object.
                    if (childName == "StudentGeneralInfo" || childName == "StudentAddress")
                    {
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            if (dataXEle.Name.ToString() == "StudentGeneralInfoData")
                            {
                                treeViewItem._studentMstData.StudentGenInfo = GetStudentGeneralInfoData(dataXEle);
                            }
                            else if (dataXEle.Name.ToString() == "StudentAddressData")
                            {
                                treeViewItem._studentMstData.StudentGenInfo = GetStudentAddressData(dataXEle, treeViewItem._studentMstData.StudentGenInfo);
                            }
                        }
                    }
                    else if (childName == "Subjects")
                    {
                        treeViewItem._studentMstData.OptionalSubjectsDataSource = GetSubjectDataList(childXEle);
                    }
                    else if (childName == "BankInfo")
                    {
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            if (dataXEle.Name.ToString() == "BankInfoData")
                            {
                                treeViewItem._studentMstData.BankDetails = GetStudentBankDetails(dataXEle);
                            }
                        }
                    }
                    else if (childName == "CurrentAcademicInfo")
                    {
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            if (dataXEle.Name.ToString() == "CurrentAcademicInfoData")
                            {
                                treeViewItem._studentMstData.CurrentAcademicInfoData = GetCurrentAcademicInfoData(dataXEle);
                            }
                        }
                    }
                    else if (childName == "Branch")
                    {
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            if (dataXEle.Name.ToString() == "BranchData")
                            {
                                if (dataXEle.Attribute("BranchId") != null)
                                {
                                    // The branch is fetched by its id and then passed with the
                                    // view model's BranchList through
                                    // lh.ValidateWithGivenIdAndList. This makes it depend on
                                    // BranchList being loaded before the tree is built.
                                    CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);
                                    treeViewItem._studentMstData.Branch = lh.ValidateWithGivenIdAndList(branchData, _viewModel.BranchList);
                                }
                            }
                        }
                    }
                    else if (childName == "ManualAttendance")
                    {
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            // Every child element overwrites the attendance data, so only the last
                            // one is kept.
                            treeViewItem._studentMstData.ManualAttendanceData = GetManualAttendanceData(dataXEle);
                        }
                    }
                    else if (childName == "PreviousEducation")
                    {
                        treeViewItem._studentMstData.PreviousEduInfoDataSource = GetPreviousEducationDataList(childXEle);
                    }
                    else if (childName == "OtherActivities")
                    {
                        treeViewItem._studentMstData.OtherActivitiesDataSource = GetOtherActivitiesDataList(childXEle);
                    }
                    else if (childName == "OtherInfo")
                    {
                        treeViewItem._studentMstData.StudentGenInfo = StudentGeneralOtherInfoFillingValues(childXEle, treeViewItem._studentMstData.StudentGenInfo);
                    }
                    else if (childName == "Photo")
                    {
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            // A Photo entry with TransId "2" sets the father image. Every other
                            // entry, including one with no TransId, sets the student image. Both
                            // are stored as the application base directory plus the relative
                            // PhotoPath.
                            if (dataXEle.Attribute("TransId") != null && dataXEle.Attribute("TransId").Value.Equals("2"))
                            {
                                treeViewItem._studentMstData.FatherImagePath = AppDomain.CurrentDomain.BaseDirectory + dataXEle.Attribute("PhotoPath").Value;
                            }
                            else
                            {
                                treeViewItem._studentMstData.ImagePath = AppDomain.CurrentDomain.BaseDirectory + dataXEle.Attribute("PhotoPath").Value;
                            }
                        }
                    }
                    else if (childName == "Signature")
                    {
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            // The last Signature child wins, and its path is also made relative to
                            // the application base directory.
                            treeViewItem._studentMstData.SignaturePath = AppDomain.CurrentDomain.BaseDirectory + dataXEle.Attribute("SignaturePath").Value;
                        }
                    }
                    else if (childName == "WebLoginInfo")
                    {
                        // Login name and password are copied only when present, so a missing
                        // attribute leaves the default value from WebLoginInfoData.
                        if (childXEle.Attribute("LoginName") != null)
                            treeViewItem._studentMstData.WebLoginInfoData.LoginName = childXEle.Attribute("LoginName").Value;
                        if (childXEle.Attribute("LoginPassword") != null)
                            treeViewItem._studentMstData.WebLoginInfoData.LoginPassword = childXEle.Attribute("LoginPassword").Value;
                    }
                }
            }
            return treeViewItem;
        }

        #endregion

        #endregion
    }
}

/*
 * Handles context-menu deletes on three student grids and grade entry through a combo box in the
 * optional-subjects grid. Each delete handler passes its table and grid to
 * performActionOnContextMenu and, only when that returns true, sets a global flag asking for
 * student data to be refreshed. A chosen grade is saved through dsHandleStudent.UpdateMarks after
 * any missing ignore and student-subject rows are created. A successful update then runs
 * recalculateCalculations, which reports handler errors and saves CalculationSaver before
 * recomputing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;

using Landevel;
using TalleTor;
using GarlaRex;
using PrivoLia;
using TalleTor.Rules;
using BrivaVio;

using DevExpress.Xpf.Grid;
using System.Windows.Threading;

namespace RalbeFen
{
    public partial class Student : UserControl, IMaster
    {
        #region Delete from grid
        private void PreEduDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The refresh flag is set only on a true result, so a cancelled or failed delete
            // leaves it unchanged.
            if (performActionOnContextMenu(ADOTable.PreEducations, PreEducationListingGrid) == true)
            {
                GlobalDefinations.doRefreshStudentData = true;
            }
        }

        private void OtherActivitiesDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (performActionOnContextMenu(ADOTable.OtherActivities, OtherActivitiesGrid) == true)
                GlobalDefinations.doRefreshStudentData = true;
        }

        private void OptionalSubjectsDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (performActionOnContextMenu(ADOTable.IgnorableSubjects, OptionalSubjectsGrid) == true)
                GlobalDefinations.doRefreshStudentData = true;
        }
        #endregion 

        /// <summary>
        /// Handle mark entry for subject grid
        /// </summary>
        private void dgComboSubject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The flag is raised while the selection is processed and cleared in finally, so
                // early returns and exceptions also reset it.
                mouseSelectionChangedFlag = true;
                DataRowView CurrentRow = ((DataRowView)OptionalSubjectsGrid.GetFocusedRow());
                System.Windows.Controls.ComboBox combobox = (System.Windows.Controls.ComboBox)sender;

                if (combobox == null)
                    return;

                // A null selection becomes -1 and fails the range check. Only grades 1 to 7 go on,
                // so 0 or 8 returns without saving anything.
                int grade = combobox.SelectedValue != null ? ConvertTo.Integer(combobox.SelectedValue) : -1;
                if (grade < 1 || grade > 7)
                    return;

                // A negative IgnoreID marks a row not yet stored. Saving it first and writing the
                // new id back keeps the row linked before the mark is written.
                if (ConvertTo.Integer(CurrentRow["IgnoreID"]) < 0)
                    CurrentRow["IgnoreID"] = saveDataRow(ADOTable.IgnorableSubjects).ToInt();

                // A StudentSubjectID of zero is saved the same way, because UpdateMarks and the
                // subject lookup below need a real id.
                if (ConvertTo.Integer(CurrentRow["StudentSubjectID"]) == 0)
                    CurrentRow["StudentSubjectID"] = saveDataRow(ADOTable.StudentSubjects).ToInt();

                if (combobox != null)
                {
                    int? studentSubjectID = ConvertTo.Integer(CurrentRow["StudentSubjectID"]);
                    int subjectID = dsHandleStudent.GetSubjectIDByStudentSubjectID(studentSubjectID);

                    int? selectedMark = grade;

                    // The student id comes from the first tStudent row of the control's
                    // DataContext.
                    if (dsHandleStudent.UpdateMarks(
                              studentSubjectID
                              , selectedMark
                              , (this.DataContext as dsStudent).tStudent[0].StudentID
                              , subjectID
                              , false))
                    {
                        // Calculations are redone only when UpdateMarks reports success.
                        recalculateCalculations();
                    }

                }
            }
            finally
            {
                mouseSelectionChangedFlag = false;
            }
        }

        private void recalculateCalculations()
        {
            try
            {

                // Turns an error reported by the data handler into a LandevelException so it
                // reaches ShowError instead of only the debug log.
                if (!string.IsNullOrEmpty(dsHandleStudent.ErrorMessage))
                    throw new LandevelException(dsHandleStudent.ErrorMessage);
            }
            catch (LandevelException ex)
            {
                ShowError(ex.Code, ex.Message);
            }
            catch (Exception ex)
            {
                WriteToDebug("recalculateCalculations", ex.ToString());
            }
            finally
            {
                // This runs after either catch. The save happens only while isUpdated is false,
                // and isUpdated is set to true before saving.
                if (CalculationSaver != null && ConvertTo.Boolean(CalculationSaver["isUpdated"]) == false)
                {
                    try
                    {
                        CalculationSaver["isUpdated"] = true;
                        CalculationSaver.save();
                        // Recomputes the calculations for the current student once
                        // CalculationSaver has been stored.
                        calculateCalculations(ConvertTo.Integer((this.DataContext as dsStudent).tStudent[0].StudentID));
                    }
                    catch (LandevelException ex)
                    {
                        ShowError(ex.Code, ex.Message);
                    }
                    catch (Exception ex)
                    {
                        WriteToDebug("recalculateCalculations", ex.ToString());
                    }
                }

            }
        }

        private void dgComboSubject_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                dsStudent ds = dsHandleStudent.Dataset as dsStudent;
                if (OptionalSubjectsGrid != null && ds != null && OptionalSubjectsGrid.RowCount != 0)
                {
                    // Selects the handle equal to the last index of tStudentSubjects. For example,
                    // 5 rows select handle 4.
                    OptionalSubjectsGrid.SelectedRowHandle = ds.tStudentSubjects.Rows.Count - 1;
                }
            }
            finally
            {
                // The combo box gets focus even if the selection step above throws.
                System.Windows.Controls.ComboBox combobox = (System.Windows.Controls.ComboBox)sender;
                if (combobox != null)
                {
                    combobox.Focus();
                }
            }
        }

        private void comboSubject_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Only the first text input event is kept; later ones are ignored while
            // globalFocusInitiator is set.
            if (globalFocusInitiator == null)
                globalFocusInitiator = e;
        }
    }
}

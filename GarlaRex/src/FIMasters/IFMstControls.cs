/*
 * Event hooks that a master-entry screen routes its editors through. Each takes the sending
 * control plus the column's properties, usually with the row being edited, and returns an int
 * result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using TalleTor.DataModel;

namespace GarlaRex.FIMasters
{
    public interface IFMstControls
    {
        int DatePickerSelectedDateChanged(Object sender, FMstColumnPropertiesData columnData);
        int TextBoxPreviewKeyDown(Object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData, KeyEventArgs e);
        int LostKeyboardFocus(Object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData);
        int ComboBoxLoadedProcess(Object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData);
        int ComboBoxSelectionChangedProcess(Object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData);
        int ButtonProcess(Object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData);
        int CheckBoxProcess(Object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData);
        /// <summary>
        /// Gets the grid, the WPF row-edit-ending args and the screen's MstBFD, and returns the row
        /// that the edit produced.
        /// </summary>
        FMstDynamicData DataGridRowEditEnding(FMstEntryDataGrid dg, DataGridRowEditEndingEventArgs e, MstBFD bfd);
        /// <summary>
        /// Returns the row after applying the current cell's text against the column list.
        /// </summary>
        FMstDynamicData ModifyRowProcess(List<FMstColumnPropertiesData> colsList, FMstDynamicData rowData, String currentCellValue);
        /// <summary>
        /// Takes the column data as a plain Object, unlike the typed hooks above.
        /// </summary>
        int ForLocalSelfEventsProcess(Object sender, Object colData);
    }
}

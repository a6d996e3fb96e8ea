/*
 * Event hooks that a transaction screen routes its editors through. They match IFMstControls but
 * are typed for transaction columns and FTransDynamicData rows. The control hooks return an int,
 * while row-edit ending and row modification return the resulting row.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Rules
{
    public interface IFControls
    {
        int DatePickerSelectedDateChanged(Object sender, TransColumnPropertiesData columnData);
        int TextBoxPreviewKeyDown(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e);
        int LostKeyboardFocus(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData);
        int ComboBoxLoadedProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData);
        int ComboBoxSelectionChangedProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData);
        int ButtonProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData);
        int CheckBoxProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData);
        /// <summary>
        /// Gets the grid, the WPF row-edit-ending args and the screen's BFD, and returns the row
        /// that the edit produced.
        /// </summary>
        FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd);
        FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, String currentCellValue);
        int ForLocalSelfEventsProcess(Object sender, Object colData);
        /// <summary>
        /// Adds a bill-value calculation over a BFD, which also takes a typeOfInterface string.
        /// </summary>
        void BillValueCalculation(BFD bfd, string typeOfInterface);
    }
}

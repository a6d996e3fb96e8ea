/*
 * Transaction control hooks that, unlike IFControls, receive no row data; each takes only the
 * sender and the column properties. Two row-edit-ending hooks serve the two grid kinds: one takes
 * TransEntryDataGrid with TransBodyFeaturesData and the other FTransEntryDataGrid with BFD, and
 * both return an int.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace GarlaRex.Rules
{
    public interface IFTransControls
    {
        int DatePickerSelectedDateChanged(Object sender, TransColumnPropertiesData columnData);
        int TextBoxPreviewKeyDown(Object sender, TransColumnPropertiesData columnData, KeyEventArgs e);
        int LostKeyboardFocus(Object sender, TransColumnPropertiesData columnData);
        int ComboBoxLoadedProcess(Object sender, TransColumnPropertiesData columnData);
        int ComboBoxSelectionChangedProcess(Object sender, TransColumnPropertiesData columnData);
        int ButtonProcess(Object sender, TransColumnPropertiesData columnData);
        int CheckBoxProcess(Object sender, TransColumnPropertiesData columnData);
        int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd);
        int FDataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd);
    }
}

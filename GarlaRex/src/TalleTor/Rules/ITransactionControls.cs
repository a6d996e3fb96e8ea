/*
 * Transaction control hooks in TalleTor.Rules with the same members as IFTransControls, minus its
 * FTransEntryDataGrid row-edit-ending hook, all returning Int32. Each hook gets the sender and the
 * column's properties, and row-edit ending gets the grid, the WPF event args and
 * TransBodyFeaturesData.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace TalleTor.Rules
{
    public interface ITransactionControls
    {
        Int32 DatePickerSelectedDateChanged(Object sender, TransColumnPropertiesData columnData);
        Int32 TextBoxPreviewKeyDown(Object sender, TransColumnPropertiesData columnData, KeyEventArgs e);
        Int32 LostKeyboardFocus(Object sender, TransColumnPropertiesData columnData);
        Int32 ComboBoxLoadedProcess(Object sender, TransColumnPropertiesData columnData);
        Int32 ComboBoxSelectionChangedProcess(Object sender, TransColumnPropertiesData columnData);
        Int32 ButtonProcess(Object sender, TransColumnPropertiesData columnData);
        Int32 CheckBoxProcess(Object sender, TransColumnPropertiesData columnData);
        Int32 DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd);
    }

}

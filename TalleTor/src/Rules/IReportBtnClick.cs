/*
 * Handles report button and header checkbox events, each receiving the WPF event arguments plus
 * the column definition and row object.
 */
using TalleTor.DataModel;
using System.Windows;

namespace TalleTor.Rules
{
    public interface IReportBtnClick
    {
        void ButtonProcess(object sender, RoutedEventArgs e, LandevelReportColumnsData columnData, DynamicReportDataObject rowData);
        void HeaderCheckBoxProcess(object sender, RoutedEventArgs e, LandevelReportColumnsData columnData, DynamicReportDataObject rowData);
    }
}

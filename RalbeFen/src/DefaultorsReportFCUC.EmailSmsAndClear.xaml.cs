/*
 * Wires the report's toolbar actions (email, save layout, clear, pivot, chart, SMS, bulk print and
 * bulk email) to helper calls. Most actions pass the same inputs: the report grid, the column XML
 * from GetColumnXElementList, FormulaEle and the view model's summary data. Clearing replaces the
 * view model first and then rebinds the filter controls and the summary panel to the new instance.
 * It then rebuilds the grid from a single row-number column before applying the configured
 * columns.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

namespace RalbeFen
{
    public partial class DefaultorsReportFCUC : UserControl, IReportWithSMS
    {
        //Email Report
        public bool EmailReport(XElement xele)
        {
            // Returns the helper's result as the success flag. It passes both the summary data
            // source and the summary data, together with the spOptions panel.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        //Save Report
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelp = new ConfigHelperForTrans();
            // Stores the current grid layout and column list against _fmData. The method returns
            // true whatever happens here, since nothing is checked.
            configHelp.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }
        //Refresh Report
        public void RefreshReport()
        {
        }
        /// <summary>
        /// Resets the as-at date to the current time before the rest of the report data is cleared.
        /// </summary>
        public void ClearReport()
        {
            dpAsatDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        //Clear Report Data
        private void ClearReportData()
        {
            //Bind Dropdownlists
            _viewModel = new EduMgmtFeeManagementViewModel();
            // Setting the context to null first makes the panel rebind even if the new value is
            // the same reference, because WPF ignores an unchanged DataContext.
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;

            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            // An index of -1 leaves no academic year selected after the reset.
            comboAcademicYear.SelectedIndex = -1;

            // The lists are stored on the new view model before binding, so the combo boxes and
            // the view model share the same list instances.
            _viewModel.ComboCheckBoxClassesList = _viewModel.GetComboCheckBoxClassesList();
            _viewModel.ComboCheckBoxSectionsList = _viewModel.GetComboCheckBoxSectionsList();
            _viewModel.ComboCheckBoxFeeComList = _viewModel.GetComboCheckBoxFeeComList();

            //*** Assign Combochechbox lists to the properties --combo achkbox id is combobox names below
            comboClass.ItemsSource = _viewModel.ComboCheckBoxClassesList;
            // Clearing the text removes any selection summary left over from the previous filter.
            comboClass.Text = string.Empty;
            comboSection.ItemsSource = _viewModel.ComboCheckBoxSectionsList;
            comboSection.Text = string.Empty;
            comboFeeComponent.ItemsSource = _viewModel.ComboCheckBoxFeeComList;
            comboFeeComponent.Text = string.Empty;

            dynamicReport.dgReport.ItemsSource = null;
            // Emptying classList keeps BulkEmailReport from using classes gathered by an earlier
            // run.
            classList.Clear();

            //Assign New Column property to grid control's columns
            dynamicReport.tableView1.Grid.Bands.Clear();
            // Rebuilds the grid with only an unbound, read-only integer "Rno" column, 50 wide,
            // whose text wraps. Bands are removed beforehand.
            DevExpGridTextColumn column = new DevExpGridTextColumn();
            column.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            column.Visible = true;
            column.Width = 50;
            column.FieldName = "Rno";
            column.ReadOnly = true;
            DevExpress.Xpf.Editors.Settings.TextEditSettings col1 = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            col1.TextWrapping = TextWrapping.Wrap;
            column.EditSettings = col1;
            // Removing all columns first guarantees that "Rno" is the only column before the
            // configuration adds the others.
            dynamicReport.dgReport.Columns.Clear();
            dynamicReport.dgReport.Columns.Add(column);

            //This will set data grid columns from configuration
            ApplyingConfiguration();
            // Runs after the configured columns have been applied to the freshly reset grid.
            HideComponentFields();
        }


        /// <summary>
        /// Only detaches the data. Unlike ClearReportData, it leaves the columns and bands in
        /// place.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        //btnPivot Click
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The columns passed combine userRequiredColumnsList with the elements two levels
            // below the column list root.
            ch.PivotProcess(_fmData, 
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        //btnChart Click
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Takes the same inputs as the pivot action, plus a new EduMgmtFeeManagementReportData
            // instance.
            ch.ChartProcess(_fmData,
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtFeeManagementReportData());
        }

        //SMS Report
        public void SMSReport()
        {
            
                // Uses the grid, the summary data, the column XML and the formula element; nothing
                // is returned.
                ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            
        }


        //bulk print
        public bool AdvPrintReport()
        {
            // Unlike the other actions, this passes the whole dynamicReport and
            // configColumnsListXEle, not just the grid.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public void BulkEmailReport()
        {
            //Email Report for Students
            BulkEmailHelper emailHelper = new BulkEmailHelper();
            // Unlike EmailReport, this includes classList, which ClearReportData empties.
            emailHelper.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

            //End of Email Report for Students
        }

    }
}

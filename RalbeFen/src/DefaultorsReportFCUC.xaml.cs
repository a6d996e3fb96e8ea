/*
 * Sets up a fee report screen. The main constructor first loads the user's required columns. It
 * then reads the stored report configuration, which adds grid columns and records coloured
 * columns, a formula element, group-by keys and values, and conditions. Next it binds the class,
 * section, fee component and academic year filter combos to lists from the view model. Finally it
 * hides the per-component fee columns. The order matters because the configuration step consumes
 * the user column list, and hiding can only affect columns that have already been added.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen {
	/// <summary>
	/// Interaction logic for DefaultorsReportFCUC.xaml
	/// </summary>
	public partial class DefaultorsReportFCUC : UserControl, IReportWithSMS {

		#region Properties
		LandevelMenuItemData _fmData;
		int _menuItemId;
		EduMgmtFeeManagementViewModel _viewModel;
		Dictionary<string, string> filterDict;
		List<EduMgmtFeeManagementReportData> classList;
		List<ReportSelectionCommonMstData> selClassesList;
		List<ReportSelectionCommonMstData> selSectionsList;
		List<ReportSelectionCommonMstData> selFeeComponentsList;
		List<EduMgmtFeeManagementReportData> finalList;

		ConfigurationHelper ch;
		DataConnHelper dch;
		/// <summary>
		/// This initial element is replaced by a new "Columns" element in ApplyingConfiguration
		/// before the constructor stores the field in Tag.
		/// </summary>
		XElement colorsColumnXEle = new XElement("ColumnsData");
		XElement FormulaEle;
		List<string> keysList;
		List<string> valuesList;
		List<ReportConfigConditionsData> conditionsList;
		XElement configColumnsListXEle;
		ReportConfigGroupByHelper gbh;
		List<XElement> userRequiredColumnsList;
		#endregion
		#region Constructor
		public DefaultorsReportFCUC(LandevelMenuItemData fmData) {
			InitializeComponent();
			_fmData = fmData;
			_menuItemId = _fmData.MenuItemId;
			dch = new DataConnHelper();
			_viewModel = new EduMgmtFeeManagementViewModel();
			classList = new List<EduMgmtFeeManagementReportData>();
			finalList = new List<EduMgmtFeeManagementReportData>();
			filterDict = new Dictionary<string, string>();
			keysList = new List<string>();
			valuesList = new List<string>();
			conditionsList = new List<ReportConfigConditionsData>();
			ch = new ConfigurationHelper();
			gbh = new ReportConfigGroupByHelper();
			// Must be filled before ApplyingConfiguration, which merges it with the configured or
			// default columns.
			userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);


			ApplyingConfiguration();
			spOptions.DataContext = _viewModel._summaryData;
			dynamicReport.Tag = _fmData;

			// Filters

			// Class
			_viewModel.ComboCheckBoxClassesList = _viewModel.GetComboCheckBoxClassesList();
			comboClass.ItemsSource = _viewModel.ComboCheckBoxClassesList;

			// Section 
			_viewModel.ComboCheckBoxSectionsList = _viewModel.GetComboCheckBoxSectionsList();
			comboSection.ItemsSource = _viewModel.ComboCheckBoxSectionsList;
		
			// Fee Component
			_viewModel.ComboCheckBoxFeeComList = _viewModel.GetComboCheckBoxFeeComList();
			comboFeeComponent.ItemsSource = _viewModel.ComboCheckBoxFeeComList;

			// Academic Year
			comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;	

			dynamicReport.dgReport.Height = 480;
			// Assigned after ApplyingConfiguration, so Tag holds the element that collected the
			// coloured column definitions.
			this.Tag = colorsColumnXEle;
			this.HideComponentFields();
		}
		/// <summary>
		/// Matches columns by field-name suffix, so any column whose name ends in one of the five
		/// suffixes is hidden, whatever its prefix.
		/// </summary>
		private void HideComponentFields() {
            foreach (DevExpGridTextColumn gc in dynamicReport.dgReport.Columns) {
                if (gc.FieldName.EndsWith("DueDate") || gc.FieldName.EndsWith("FeeAmount") || gc.FieldName.EndsWith("LateFee")) {
					gc.Visible = false;
				}

				if (gc.FieldName.EndsWith("ReceivedAmount") || gc.FieldName.EndsWith("Balance")) {
					gc.Visible = false;
				}
			}
		}
		/// <summary>
		/// Reverses HideComponentFields over exactly the same five suffixes.
		/// </summary>
		private void VisibleComponentFields() {
			foreach (DevExpGridTextColumn gc in dynamicReport.dgReport.Columns) {
				if (gc.FieldName.EndsWith("DueDate") || gc.FieldName.EndsWith("FeeAmount") || gc.FieldName.EndsWith("LateFee")) {
					gc.Visible = true;
				}

				if (gc.FieldName.EndsWith("ReceivedAmount") || gc.FieldName.EndsWith("Balance")) {
					gc.Visible = true;
				}
			}
		}

		/// <summary>
		/// Does not call InitializeComponent or load configuration, so only fields with
		/// initializers are set.
		/// </summary>
		public DefaultorsReportFCUC() {
		}

		#endregion

		private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e) {
			// Gives each row a one-based header, so the row at index 0 shows "1".
			e.Row.Header = (e.Row.GetIndex() + 1).ToString();
		}

		void ApplyingConfiguration() {

			// When this is null or has no child elements, the else branch adds the default columns
			// instead.
			XElement configRoot = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
			colorsColumnXEle = new XElement("Columns");

			if (configRoot != null && configRoot.HasElements) {
				foreach (XElement element in configRoot.Elements()) {
					if (element.Name.ToString().Equals("StandardColumns")) {
						// Element returns the first StandardColumns child, which is the one being
						// iterated when the name is not repeated.
						XElement configColumnsXEle = configRoot.Element("StandardColumns");
						configColumnsListXEle = configColumnsXEle;
						if (configColumnsXEle != null && configColumnsXEle.HasElements) {
							// Configured columns are merged with the user-required columns before
							// being added to the grid.
							dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXEle.Elements().ToList()));

							foreach (var item in configColumnsXEle.Elements()) {
								// Only column definitions that carry a ColumnColor child are
								// copied into the colour element.
								if (item.Element("ColumnColor") != null && item.HasElements) {
									colorsColumnXEle.Add(item);
								}
							}

						} else {
							// When StandardColumns is present but empty, the grandchildren of the
							// default column element are used. If the configuration has elements
							// but no StandardColumns at all, no columns are added.
							dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
						}
					} else if (element.Name.ToString().Equals("FormulaColumn")) {
						XElement configFormulaColumnXEle = configRoot.Element("FormulaColumn");
						if (configFormulaColumnXEle != null && configFormulaColumnXEle.HasElements) {
							// FormulaEle stays null unless a non-empty FormulaColumn element
							// exists.
							FormulaEle = configFormulaColumnXEle;
						}

					} else if (element.Name.ToString().Equals("GroupByData")) {
						foreach (XElement groupByEle in element.Elements()) {
							if (groupByEle.Name.ToString().Equals("GroupByKeys")) {
								// Each matching child replaces the list created in the
								// constructor, so the last GroupByKeys or GroupByValues element
								// wins.
								keysList = gbh.GetKeysList(groupByEle);
							} else if (groupByEle.Name.ToString().Equals("GroupByValues")) {
								valuesList = gbh.GetValuesList(groupByEle);
							}
						}
					} else if (element.Name.ToString().Equals("Conditions")) {
						// Replaces the empty conditions list from the constructor.
						conditionsList = gbh.GetConditionsDataList(element);
					}
				}
			} else {
				dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
			}
		}
	}
}

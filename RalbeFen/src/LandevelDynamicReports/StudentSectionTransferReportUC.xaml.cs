/*
 * A WPF user control that builds, shows and outputs a student section transfer report. The
 * constructor loads the saved report configuration into shared fields: grid columns, colour
 * columns, a formula element, group-by keys and values, and filter conditions. A View click
 * fetches rows for the selected date range through a stored procedure. It then applies the
 * conditions, then grouping, then formulas, and binds the result to the grid. Print, export,
 * email, pivot, chart and layout saving all hand the grid, summary data and the built-in column
 * layout to helper classes.
 */
using PrivoLia;
using GarlaRex;
using System;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using TalleTor.Rules;
using GarlaRex.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
	/// <summary>
	/// Interaction logic for StudentSectionTransferReportUC.xaml
	/// </summary>
	public partial class StudentSectionTransferReportUC : UserControl, IReport
	{


		/// <summary>
		/// Menu item passed in by the caller; it drives the configuration lookup, the report's Tag
		/// and the name used when exporting or emailing.
		/// </summary>
		LandevelMenuItemData _fmData;
		int _menuItemId;

		EduMgmtAcademicViewModel _viewModel;
		Dictionary<string, string> filterDict;
		List<EduMgmtAcademicReportData> classList;
		ConfigurationHelper ch;
		/// <summary>
		/// Replaced by an empty "Columns" element in ApplyingConfiguration, which then fills it
		/// with every configured column that has a ColumnColor child; btnView_Click passes it to
		/// AssignCellStyle.
		/// </summary>
		XElement colorsColumnXEle = new XElement("ColumnsData");
		DataConnHelper dch;
		MSGHelper msh;
		/// <summary>
		/// Stays null unless the configuration has a non-empty FormulaColumn element; while null,
		/// the formula step is skipped and helpers receive null.
		/// </summary>
		XElement FormulaEle;
		/// <summary>
		/// Group-by keys and values start empty; grouping only runs once the configuration supplies
		/// at least one value.
		/// </summary>
		List<string> keysList;
		List<string> valuesList;
		/// <summary>
		/// Filter conditions from the configuration's Conditions element; when the list is empty,
		/// no condition filtering is done.
		/// </summary>
		List<ReportConfigConditionsData> conditionsList;
		/// <summary>
		/// Holds the configured StandardColumns element, or stays null when there is none; the
		/// print methods receive it as is.
		/// </summary>
		XElement configColumnsListXEle;
		ReportConfigGroupByHelper gbh;
		/// <summary>
		/// Columns the user must see, loaded once in the constructor and merged with every column
		/// list given to the grid, pivot and chart.
		/// </summary>
		List<XElement> userRequiredColumnsList;

		/// <summary>
		/// The helpers and userRequiredColumnsList must exist before ApplyingConfiguration runs,
		/// because it uses ch, gbh, that list and the dynamicReport control.
		/// </summary>
		public StudentSectionTransferReportUC(LandevelMenuItemData fmData)
		{
			InitializeComponent();
			_fmData = fmData;
			_menuItemId = _fmData.MenuItemId;
			dch = new DataConnHelper();
			_viewModel = new EduMgmtAcademicViewModel();
			classList = new List<EduMgmtAcademicReportData>();
			spOptions.DataContext = _viewModel._summaryData;
			filterDict = new Dictionary<string, string>();
			keysList = new List<string>();
			valuesList = new List<string>();
			conditionsList = new List<ReportConfigConditionsData>();
			ch = new ConfigurationHelper();
			gbh = new ReportConfigGroupByHelper();
			msh = default(MSGHelper);
			userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
			ApplyingConfiguration();
			spOptions.DataContext = _viewModel._summaryData;
			dynamicReport.dgReport.TransactionId = MenuItemId.EduMgmtLogMgmt;
			dynamicReport.Tag = _fmData;
			// Set after ApplyingConfiguration, so Tag holds the replaced "Columns" element with
			// the coloured columns rather than the initial "ColumnsData" one.
			this.Tag = colorsColumnXEle;
		}

		/// <summary>
		/// Does not call InitializeComponent or create the helpers, so the report methods cannot
		/// run on an instance built this way.
		/// </summary>
		public StudentSectionTransferReportUC()
		{
		}


		void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			// Row numbers start at 1: the row at index 0 gets the header "1", index 4 gets "5".
			e.Row.Header = (e.Row.GetIndex() + 1).ToString();

		}


		#region ApplyingConfiguration

		/// <summary>
		/// Walks each top-level child of the saved configuration and acts on it by element name;
		/// when there is no configuration or it is empty, the built-in column layout is used
		/// instead.
		/// </summary>
		void ApplyingConfiguration()
		{
			var configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
			colorsColumnXEle = new XElement("Columns");
			if (configData != null && configData.HasElements)
			{
				foreach (var configParentEle in configData.Elements())
				{
					if (configParentEle.Name.ToString().Equals("StandardColumns"))
					{
						// Looks up the first StandardColumns child by name rather than using the
						// loop element, so only that first one is read.
						var standardColumnsXEle = configData.Element("StandardColumns");
						configColumnsListXEle = standardColumnsXEle;
						if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
						{
							dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));

							foreach (var standardColumn in standardColumnsXEle.Elements())
							{
								// Only columns that carry a ColumnColor child are collected for
								// cell styling.
								if (standardColumn.Element("ColumnColor") != null && standardColumn.HasElements)
								{
									colorsColumnXEle.Add(standardColumn);
								}
							}
						}
						else
						{
							// The saved StandardColumns element is empty, so the built-in columns
							// are used; the two Elements() calls step from the root through
							// StandardColumns down to the Column elements.
							dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
						}
					}
					else if (configParentEle.Name.ToString().Equals("FormulaColumn"))
					{
						var formulaColXEle = configData.Element("FormulaColumn");
						if (formulaColXEle != null && formulaColXEle.HasElements)
						{
							FormulaEle = formulaColXEle;
						}
					}
					else if (configParentEle.Name.ToString().Equals("GroupByData"))
					{
						foreach (var GroupByChildEle in configParentEle.Elements())
						{
							if (GroupByChildEle.Name.ToString().Equals("GroupByKeys"))
							{
								// A later GroupByKeys or GroupByValues element overwrites the list
								// read from an earlier one.
								keysList = gbh.GetKeysList(GroupByChildEle);
							}
							else if (GroupByChildEle.Name.ToString().Equals("GroupByValues"))
							{
								valuesList = gbh.GetValuesList(GroupByChildEle);
							}
						}
					}
					else if (configParentEle.Name.ToString().Equals("Conditions"))
					{
						conditionsList = gbh.GetConditionsDataList(configParentEle);
					}
				}
			}
			else
			{
				dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
			}
		}



		#endregion ApplyingConfiguration


		/// <summary>
		/// Returns the built-in layout: a ReportConfigurationData root holding twelve Column
		/// elements, RNo 0 to 11, with VoucherType hidden. Some columns get a TypeId taken from a
		/// MstTypeId enum value converted to int. The string is parsed on every call, so each
		/// caller receives a new tree.
		/// </summary>
		public XElement GetColumnXElementList()
		{
			string Str = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='"
						+ Convert.ToInt32(MstTypeId.Branch).ToString() + @"' /><Column RNo='3' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='"
						+ Convert.ToInt32(MstTypeId.AcademicYear).ToString() + @"'/><Column RNo='4' Binding='Student' ColumnName='Student' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='"
						+ Convert.ToInt32(MstTypeId.AcademicYear).ToString() + @"'/><Column RNo='5' Binding='AdmissionNo' ColumnName='AdmissionNo' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='"
						+ Convert.ToInt32(MstTypeId.StudentAdmissionDetails).ToString() + @"'/><Column RNo='6' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='"
						+ Convert.ToInt32(MstTypeId.StudentAdmissionDetails).ToString() + @"'/><Column RNo='7' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='8' Binding='ToSection' ColumnName='To Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='9' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='"
						+ Convert.ToInt32(MstTypeId.JvTypes).ToString() + @"'/><Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";

			return XElement.Parse(Str);
		}

		#region btnView_Click
		private void btnView_Click(object sender, RoutedEventArgs e)
		{
			// Cell colours are applied to the grid before the new data is fetched and bound.
			ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
			GetReportValuesWhenViewClick();
		}
		#endregion btnView_Click

		void GetReportValuesWhenViewClick()
		{
			// Runs only when both summary dates have string values; otherwise nothing happens and
			// the grid keeps its current rows.
			if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
			{
				// The filter is built from the date pickers' strings under the
				// StudentSectionTransfer menu id.
				var filterXEle = _viewModel.GetReportFilterXElement((int)MenuItemId.StudentSectionTransfer, dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
				// The helper returns a List<object>; the empty EduMgmtAcademicReportData argument
				// gives it the row type, and Cast converts the result to a typed list.
				var studentSectionTransferList = ((List<object>)dch.GetReportDataList(SPName.RPTXselStudentSectionTransferReport.ToString(), filterXEle, TransType.Rpt.ToString(), new EduMgmtAcademicReportData())).Cast<EduMgmtAcademicReportData>().ToList();
				if (studentSectionTransferList != null && studentSectionTransferList.Count > 0)
				{
					if (conditionsList.Count > 0)
					{
						// Conditions filter the rows first, so grouping and formulas only see rows
						// that passed.
						studentSectionTransferList = ((List<object>)gbh.GetConditionsDataList(studentSectionTransferList, conditionsList)).Cast<EduMgmtAcademicReportData>().ToList();
					}
					// Grouping needs at least one value; keysList is only checked for null, so an
					// empty key list still reaches the grouping helper.
					if (keysList != null && valuesList != null && valuesList.Count > 0)
					{
						studentSectionTransferList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(studentSectionTransferList, keysList, valuesList, new EduMgmtAcademicReportData())).Cast<EduMgmtAcademicReportData>().ToList();
					}
					if (FormulaEle != null)
					{
						// Select is used only to call GetFormulaXeleData on each row: the
						// projection returns each row unchanged and ToList forces it to run, with
						// the resulting list discarded.
						studentSectionTransferList.Select(x =>
						{
							ch.GetFormulaXeleData(x, FormulaEle);
							return x;
						}).ToList();
					}
					classList = studentSectionTransferList;
					// Setting the source to null first detaches the previous list before the new
					// one is attached.
					dynamicReport.dgReport.ItemsSource = null;
					dynamicReport.dgReport.ItemsSource = classList;
					// The list can become empty after condition filtering or grouping even though
					// the query returned rows; in that case the grid is left unbound.
					if (classList.Count == 0)
					{
						ClearandAddNewRowForReportDataGrid();
					}
				}
				else
				{
					// No rows came back, so the view model and its summary data are reset as well
					// as the grid.
					ClearReportData();
				}

			}
		}

		#region IReport Members

		public int ReportID
		{
			get;
			set;
		}

		public int ReportOptions()
		{
			// Only the PDF export type is reported as available.
			return (int)ExportType.PdfOnly;
		}

		#region ViewReport
		public bool ViewReport()
		{
			return true;
		}
		#endregion ViewReport

		#region PrintDesign
		public void PrintDesign()
		{
			NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Transaction.ToString());
			// The print designer gets three new, empty row instances as sample data.
			pdh.PrintDesignProcess(new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), PrintMode.Transaction.ToString());
		}
		#endregion PrintDesign

		#region PrintReport


		public bool PrintReport()
		{
			// configColumnsListXEle is null when the configuration had no StandardColumns element.
			return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
		}
		#endregion PrintReport

		#region ExportReport
		public string ExportReport()
		{
			var filePath = ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
			return filePath;
		}
		#endregion ExportReport

		#region EmailReport
		public bool EmailReport(XElement xele)
		{
			return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
		}
		#endregion EmailReport

		#region SaveConfigSettings

		public bool SaveConfigSettings()
		{
			new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
			// Returns true regardless of what the layout helper does.
			return true;
		}

		#endregion SaveConfigSettings

		#region RefreshReport
		public void RefreshReport()
		{

		}
		#endregion RefreshReport

		#region ClearReport
		public void ClearReport()
		{
			// Both pickers are reset to the current date and time before the report data is
			// cleared.
			dpFromDate.SelectedDate = DateTime.Now;
			dpToDate.SelectedDate = DateTime.Now;
			ClearReportData();
		}


		void ClearReportData()
		{
			// A new view model replaces the old one; spOptions is rebound so its controls show the
			// new summary data that GetReportValuesWhenViewClick reads from.
			_viewModel = new EduMgmtAcademicViewModel();
			spOptions.DataContext = _viewModel._summaryData;
			dynamicReport.dgReport.ItemsSource = null;
			// Runs after the grid is unbound, so clearing the list does not reach the grid through
			// its binding.
			classList.Clear();
		}

		void ClearandAddNewRowForReportDataGrid()
		{
			// Unlike ClearReportData, this only unbinds the grid and leaves classList and the view
			// model as they are.
			dynamicReport.dgReport.ItemsSource = null;
		}
		#endregion ClearReport

		#endregion IReport Members

		private void btnPivot_Click(object sender, RoutedEventArgs e)
		{
			// Pivot works from the built-in layout merged with the required columns, not from the
			// saved StandardColumns configuration.
			ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
		}

		private void btnChart_Click(object sender, RoutedEventArgs e)
		{
			ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtAcademicReportData());
		}

		#region AdvPrintReport
		public bool AdvPrintReport()
		{
			// Advanced print receives both the built-in layout and the saved StandardColumns
			// element, which may be null.
			return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
		}
		#endregion AdvPrintReport
	}
}

/*
 * Provides a WPF report screen where the user picks academic year, class, section, exam type and
 * exam, then loads subject-wise marks rows through the reports stored procedure into a
 * configurable data grid with a summary footer. The constructor reads a saved layout configuration
 * that decides the grid columns, the formula element, the group-by keys and values, and the row
 * conditions. The View click fetches rows, applies conditions and then grouping, and stores the
 * result as the view model's unfiltered source. Filters typed into the grid are derived from that
 * source through filterDict. Printing works per student and relies on the grade-structure rows and
 * rank list fetched during the last View.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
	public partial class MarksEntrySubjectWiseReportUC : UserControl, IReport
	{
		/// <summary>
		/// Menu item data passed in by the host; it is the key for loading the saved configuration,
		/// and it supplies the export title and the grid's Tag.
		/// </summary>
		LandevelMenuItemData _fmData;
		int _menuItemId;
		EduMgmtExamManagementReportViewModel _viewModel;
		/// <summary>
		/// Maps a column's DesignName to the lowercased filter text typed for it; the key is an
		/// empty string when no column was found in the text box's Tag.
		/// </summary>
		private Dictionary<string, string> filterDict;
		/// <summary>
		/// The list currently bound to the grid after filtering; printing, export and email all
		/// read this list rather than the unfiltered source.
		/// </summary>
		private List<EduMgmtExamManagementReportData> classList;
		/// <summary>
		/// Grade-structure rows from the last successful View; used to turn a grade into a final
		/// result and printed as the "GradeStructure Body" section.
		/// </summary>
		private List<EduMgmtExamManagementReportData> classList1;
		private ConfigurationHelper ch;
		private ListHelper lh;
		/// <summary>
		/// Set only when the configuration has a non-empty FormulaColumn element; otherwise it
		/// stays null and is passed to SummaryData as null.
		/// </summary>
		private XElement FormulaEle;
		/// <summary>
		/// Group-by keys and values from the configuration; grouping runs only when valuesList has
		/// at least one entry.
		/// </summary>
		private List<string> keysList;
		private List<string> valuesList;
		private List<ReportConfigConditionsData> conditionsList;
		/// <summary>
		/// The StandardColumns element of the saved configuration, or null when the configuration
		/// has none; print headers are built from it together with the default columns.
		/// </summary>
		private XElement configColumnsListXEle;
		private ReportConfigGroupByHelper gbh;
		private List<XElement> userRequiredColumnsList;
		private DataConnHelper dch;
		/// <summary>
		/// Starts empty so printing can match ranks even before a View has returned any rank data.
		/// </summary>
		private List<XElement> studentRanksList = new List<XElement>();
		private MSGHelper msh;

		public MarksEntrySubjectWiseReportUC(LandevelMenuItemData fmData)
		{
			InitializeComponent();
			_fmData = fmData;
			_menuItemId = _fmData.MenuItemId;
			dch = new DataConnHelper();
			lh = new ListHelper();
			_viewModel = new EduMgmtExamManagementReportViewModel();
			classList = new List<EduMgmtExamManagementReportData>();
			classList1 = new List<EduMgmtExamManagementReportData>();
			filterDict = new Dictionary<string, string>();
			keysList = new List<string>();
			valuesList = new List<string>();
			conditionsList = new List<ReportConfigConditionsData>();
			ch = new ConfigurationHelper();
			gbh = new ReportConfigGroupByHelper();
			this.msh = new MSGHelper();
			// Must be computed before ApplyingConfiguration, which merges these user-required
			// columns into every column set it adds to the grid.
			userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
			
			// Columns are added here before any ItemsSource is bound, so the grid already has its
			// layout when rows arrive.
			ApplyingConfiguration();

			// The options panel uses the same summary object whose StudentAcademicYear,
			// StudentClass, StudentSection, StudentExam and StudentExamType ids the View click
			// reads.
			spOptions.DataContext = _viewModel._summaryData;
			this.dynamicReport.dgReport.TransactionId = MenuItemId.EduMgmtMarksEntrySubjectWiseReport;
			this.dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
			this.dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
			this.dynamicReport.dgReport.LoadingRow += dgReport_LoadingRow;
			this.dynamicReport.dgReport.PreviewKeyUp += dgReport_PreviewKeyUp;
			dynamicReport.Tag = _fmData;
			comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
			comboClass.ItemsSource = _viewModel.ClassList;
			comboSection.ItemsSource = _viewModel.SectionList;
			comboExamType.ItemsSource = _viewModel.ExamTypelist;
			comboExam.ItemsSource = _viewModel.Examlist;
		}

		/// <summary>
		/// Creates no helpers and loads no XAML, so every field and named control stays unset on
		/// this path.
		/// </summary>
		public MarksEntrySubjectWiseReportUC()
		{

		}

		/// <summary>
		/// Numbers rows from one, so the row at index 0 shows "1" in its header.
		/// </summary>
		void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			e.Row.Header = (e.Row.GetIndex() + 1).ToString();
		}

		/// <summary>
		/// Runs a search only when Return is released and the grid's static enterKeyChecked flag is
		/// set; the flag is reset afterwards so a repeat Return does nothing until the grid sets it
		/// again, and focus goes back to the filter text box.
		/// </summary>
		void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			ReportDataGridTextColumnNew col = null;

			if (e.Key == Key.Return)
			{
				if (DynamicReportDataGrid.ReportTextBox != null)
				{
					if (DynamicReportDataGrid.ReportTextBox.Tag != null)
					{
						col = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
					}
				}
				if (DynamicReportDataGrid.enterKeyChecked)
				{
					DoSearch(col);
					DynamicReportDataGrid.enterKeyChecked = false;
					DynamicReportDataGrid.ReportTextBox.Focus();
				}
			}
		}

		/// <summary>
		/// Records or removes the filter for one column, then rebuilds the displayed list, the
		/// summary footer and the row count from the full source.
		/// </summary>
		private void DoSearch(ReportDataGridTextColumnNew col)
		{
			string str = string.Empty;
			if (col != null)
			{
				str = col.DesignName;
			}

			string key = DynamicReportDataGrid.textBoxtest.ToLower();

			// Empty filter text removes that column's entry, so it no longer narrows the rows.
			if (!string.IsNullOrEmpty(key))
			{
				if (filterDict.ContainsKey(str))
					filterDict[str] = key;
				else
					filterDict.Add(str, key);
			}
			else
			{
				filterDict.Remove(str);
			}

			if (_viewModel != null)
			{
				// Filters are always applied to the full _reportDataSource rather than to the list
				// on screen, so removing one filter can bring rows back.
				classList = GetFilterList();

				dynamicReport.dgReport.ItemsSource = classList;
				_viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

				ch.TotalRowCountUpdation(dynamicReport, classList.Count);
				// A search that matches nothing shows one blank row instead of an empty grid.
				if (classList.Count == 0)
				{
					ClearandAddNewRowForReportDataGrid();
				}
			}
		}

		
		/// <summary>
		/// Walks the top-level children of the saved configuration and picks up columns, formula,
		/// group-by data and conditions by element name. When no configuration exists, or it has no
		/// children, the default column list is used. When it has children but none named
		/// StandardColumns, no columns are added here.
		/// </summary>
		private void ApplyingConfiguration()
		{
			XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
			if (configEle != null && configEle.HasElements)
			{
				foreach (XElement innerEle in configEle.Elements())
				{
					if (innerEle.Name.ToString().Equals("StandardColumns"))
					{
						XElement xeleSelectedStandardColumns = configEle.Element("StandardColumns");
						configColumnsListXEle = xeleSelectedStandardColumns;
						if (xeleSelectedStandardColumns != null && xeleSelectedStandardColumns.HasElements)
						{
							dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xeleSelectedStandardColumns.Elements().ToList()));
						}
						else
						{
							// A StandardColumns element with no children falls back to the Column
							// elements of the default layout, reached through its StandardColumns
							// wrapper.
							dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
						}
					}
					else if (innerEle.Name.ToString().Equals("FormulaColumn"))
					{
						XElement formulaElement = configEle.Element("FormulaColumn");
						if (formulaElement != null && formulaElement.HasElements)
						{
							FormulaEle = formulaElement;
						}
					}
					else if (innerEle.Name.ToString().Equals("GroupByData"))
					{
						// GroupByKeys and GroupByValues are read from the children of GroupByData;
						// if either appears more than once, the last one wins.
						if (innerEle.HasElements)
						{
							foreach (XElement xeleChild in innerEle.Elements())
							{
								if (xeleChild.Name.ToString().Equals("GroupByKeys"))
								{
									keysList = gbh.GetKeysList(xeleChild);
								}
								else if (xeleChild.Name.ToString().Equals("GroupByValues"))
								{
									valuesList = gbh.GetValuesList(xeleChild);
								}
							}
						}
					}
					else if (innerEle.Name.ToString().Equals("Conditions"))
					{
						conditionsList = gbh.GetConditionsDataList(innerEle);
					}
				}
			}
			else
			{
				dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
			}
		}

		/// <summary>
		/// Builds the default column layout as XML, with TypeId values taken from the MstTypeId
		/// enum as integers. It serves as the fallback grid layout, the column set passed to
		/// SummaryData, the base for print headers and the default handed over when settings are
		/// saved.
		/// </summary>
		public XElement GetColumnXElementList()
		{
			String columnString = " <ReportConfigurationData>" +
							" <StandardColumns>" +
								" <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />" +
								" <Column RNo='3' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.AcademicYear) + "'/>" +
								" <Column RNo='4' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.EduClass) + "'/>" +
								" <Column RNo='5' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.EduSection) + "'/>" +
								" <Column RNo='6' Binding='Subject' ColumnName='Subject' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.EduSubject) + "'/>" +
								" <Column RNo='7' Binding='Teacher' ColumnName='Teacher' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.EduStaff) + "'/>" +
								" <Column RNo='8' Binding='Exams' ColumnName='Exam' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.EduMarksEntryExams) + "'/>" +
								" <Column RNo='9' Binding='ExamType' ColumnName='Exam Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.EduMarksEntryExamTypes) + "'/>" +
								" <Column RNo='10' Binding='ExamDate' ColumnName='Exam Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "'/>" +
								" <Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='13' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='14' Binding='HallTicketNo' ColumnName='Hall Ticket No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='15' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='16' Binding='Present' ColumnName='Present' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='17' Binding='MaxMarks' ColumnName='Maximum Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' />" +
								" <Column RNo='18' Binding='MinMarks' ColumnName='Minimum Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' />" +
								" <Column RNo='19' Binding='MaxGraceMarks' ColumnName='Grace Marks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='20' Binding='Marks1' ColumnName='Marks1' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' />" +
								" <Column RNo='21' Binding='Marks2' ColumnName='Marks2' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' />" +
								" <Column RNo='22' Binding='Marks3' ColumnName='Marks3' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' />" +
								" <Column RNo='23' Binding='Marks4' ColumnName='Marks4' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' />" +
								" <Column RNo='24' Binding='MarksObtained' ColumnName='Marks Obtained' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' />" +
								" <Column RNo='25' Binding='ApplyGraceMarks' ColumnName='Apply Grace Marks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='26' Binding='MarksBeforeGrace' ColumnName='Marks Before Grace' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='27' Binding='Result' ColumnName='Result' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='28' Binding='Percentage' ColumnName='Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' />" +
								" <Column RNo='29' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.EduMarksEntryGrade) + "'/>" +
								" <Column RNo='30' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
								" <Column RNo='30' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' />" +
								" <Column RNo='31' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' />" +
								" <Column RNo='32' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Voucher) + "'/>" +
								" <Column RNo='33' Binding='Present' ColumnName='Present' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' />" +
								" <Column RNo='34' Binding='WorkingDays' ColumnName='WorkingDays' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' />" +
								" </StandardColumns>" +
								" </ReportConfigurationData> ";

			// The string is parsed anew on every call, so each caller gets its own tree and may
			// change it freely.
			return XElement.Parse(columnString);
		}

		private void btnView_Click(object sender, RoutedEventArgs e)
		{
			GetReportValuesWhenViewClick();
		}

		/// <summary>
		/// Builds one request element, runs three stored-procedure queries with it (marks rows,
		/// grade structure, student ranks) that differ only in TransType, and refreshes the grid,
		/// footer and row count.
		/// </summary>
		private void GetReportValuesWhenViewClick()
		{
			XElement Element = new XElement("ReportData");
			// The year, class, section and exam Options element is added only when all four ids
			// are positive; otherwise the request carries only ExamTypeId and the user id.
			if (_viewModel._summaryData.StudentAcademicYear.Id > 0 && _viewModel._summaryData.StudentClass.Id > 0 && _viewModel._summaryData.StudentSection.Id > 0 && _viewModel._summaryData.StudentExam.Id > 0)
			{
				XElement options = new XElement("Options",
					new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id),
					new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id),
					new XAttribute("SectionId", _viewModel._summaryData.StudentSection.Id),
					new XAttribute("ExamId", _viewModel._summaryData.StudentExam.Id)
					);
				Element.Add(options);
			}

			// An ExamTypeId Options element is added whatever the id is, including zero, so the
			// request holds two Options siblings when the block above ran.
			if (_viewModel._summaryData.StudentExamType.Id > 0)
			{
				XElement options = new XElement("Options",
					new XAttribute("ExamTypeId", _viewModel._summaryData.StudentExamType.Id)
					);
				Element.Add(options);
			}
			else
			{
				XElement options = new XElement("Options",
					new XAttribute("ExamTypeId", _viewModel._summaryData.StudentExamType.Id)
					);
				Element.Add(options);
			}

			XElement xUserElement = new XElement("UserData", new XAttribute("UserId", LoginUserSession._userId));
			Element.Add(xUserElement);

			var empIdList = (from object row in dch.GetReportDataList(SPName.UspReports.ToString(), Element, TransType.EducationManagementMarksEntrySubjectWise.ToString(), new EduMgmtExamManagementReportData()) select (EduMgmtExamManagementReportData)row).ToList();
			if (empIdList != null && empIdList.Count > 0)
			{
				// Conditions run before grouping, so grouping only sees rows that passed the
				// conditions.
				if (conditionsList.Count > 0)
				{
					empIdList = (from object row in gbh.GetConditionsDataList(empIdList, conditionsList) select (EduMgmtExamManagementReportData)row).ToList();
				}

				// Grouping needs keysList and valuesList to be non-null and at least one value; an
				// empty keysList does not stop it.
				if (keysList != null && valuesList != null && valuesList.Count > 0)
				{//applying group by
					empIdList = (from object row in gbh.GroupingTheGivenListByUsingKeysAndValues(empIdList, keysList, valuesList, new EduMgmtExamManagementReportData()) select (EduMgmtExamManagementReportData)row).ToList();
				}

				// The conditioned and grouped rows become the unfiltered source; any filters
				// already in filterDict are applied at once, so filters typed earlier stay active
				// after a new View.
				_viewModel._reportDataSource = empIdList;
				classList = GetFilterList();
				// Clearing ItemsSource first makes the grid rebuild its rows even if the list
				// reference it receives is unchanged.
				dynamicReport.dgReport.ItemsSource = null;
				dynamicReport.dgReport.ItemsSource = classList;
				_viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
				dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
				if (classList.Count == 0)
				{
					ClearandAddNewRowForReportDataGrid();
				}


				// classList1 is replaced only when grade-structure rows come back; with none, the
				// rows from an earlier View stay in use for printing.
				var empIdList1 = (from object row in dch.GetReportDataList(SPName.UspReports.ToString(), Element, TransType.EducationManagementStudentMarksGradeStructure.ToString(), new EduMgmtExamManagementReportData()) select (EduMgmtExamManagementReportData)row).ToList();
				if (empIdList1 != null && empIdList1.Count > 0)
				{
					_viewModel._reportDataSource1 = empIdList1;
					classList1 = _viewModel._reportDataSource1;
				}

				// Rank elements are expected to carry Student and StudentRank attributes, which
				// printing matches on; an empty response keeps the previous rank list.
				string response = dch.GetResultFromDataBase(SPName.UspReports.ToString(), Element, TransType.EducationManagementGetStudentRankAccordingToMarks.ToString());
				if (!string.IsNullOrEmpty(response))
				{
					XElement xele = XElement.Parse(response);
					studentRanksList = xele.Elements().ToList();
				}
			}
			else
			{
				// No marks rows resets the whole screen, including the option selections.
				ClearReportData();
			}
			ch.TotalRowCountUpdation(dynamicReport, classList.Count);
		}

		/// <summary>
		/// Clears every filter text box and entry, so GetFilterList returns the full source; if
		/// that source is empty, the whole report and its selections are reset.
		/// </summary>
		private void btnFilterClear_Click(object sender, RoutedEventArgs e)
		{
			DynamicReportDataGrid.FilterTextBoxClear();
			filterDict = new Dictionary<string, string>();
			classList = GetFilterList();
			if (classList.Count > 0)
			{
				dynamicReport.dgReport.ItemsSource = classList;
				_viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

				dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
				ch.TotalRowCountUpdation(dynamicReport, classList.Count);
			}
			else
			{
				ClearReportData();
			}
		}

		/// <summary>
		/// Applies the filters one column at a time, each pass narrowing the list left by the
		/// previous pass, so a row must survive every filter. With no filters the source list
		/// itself is returned rather than a copy, so classList and _reportDataSource then refer to
		/// the same list.
		/// </summary>
		private List<EduMgmtExamManagementReportData> GetFilterList()
		{
			List<EduMgmtExamManagementReportData> filterList = _viewModel._reportDataSource;
			ReportFilterHelper repohelp = new ReportFilterHelper();
			string Value = string.Empty;
			if (filterDict.Keys.Count > 0)
			{
				foreach (var str in filterDict.Keys)
				{
					string key = str.ToString();

					filterList = (from object row in (from object row1 in repohelp.GetAdvancedReportFilterList(dynamicReport.dgReport, filterList, key, filterDict) select (EduMgmtExamManagementReportData)row1) select (EduMgmtExamManagementReportData)row).ToList();
				}
			}
			return filterList;
		}

		/// <summary>
		/// Same chained filtering as GetFilterList, run over the grade-structure source instead of
		/// the marks rows.
		/// </summary>
		private List<EduMgmtExamManagementReportData> GetFilterList1()
		{
			List<EduMgmtExamManagementReportData> filterList = _viewModel._reportDataSource1;
			ReportFilterHelper repohelp = new ReportFilterHelper();
			string Value = string.Empty;
			if (filterDict.Keys.Count > 0)
			{
				foreach (string str in filterDict.Keys)
				{
					string key = str.ToString();
					filterList = (from object row in (from object row1 in repohelp.GetAdvancedReportFilterList(dynamicReport.dgReport, filterList, key, filterDict) select (EduMgmtExamManagementReportData)row1) select (EduMgmtExamManagementReportData)row).ToList();
				}
			}
			return filterList;
		}

		#region IReport Members


		public int ReportID { get; set; }
		public int ReportOptions()
		{
			// Tells the host this report uses the Page1 option.
			return (int)ReportOption.Page1;
		}
		public bool ViewReport()
		{
			return true;
		}
		/// <summary>
		/// Opens the print designer with two sections named "Body1" and "GradeStructure Body";
		/// PrintMechanism fills sections of the same names, so the two must stay in step.
		/// </summary>
		public void PrintDesign()
		{
			GarlaRex.Helpers.NewPrintDesignHelper npdh = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId);

			List<PrintingDataObjects> nameList = new List<PrintingDataObjects>();

			nameList.Add(new PrintingDataObjects { Name = "Body1", Obj = new EduMgmtExamManagementReportData() });
			nameList.Add(new PrintingDataObjects { Name = "GradeStructure Body", Obj = new EduMgmtExamManagementReportData() });

			npdh.PrintDesignProcess(new EduMgmtExamManagementReportData(), nameList, new EduMgmtExamManagementReportData(), PrintMode.Design.ToString());
		}
		public bool PrintReport()
		{
			return PrintMechanism();
		}

		/// <summary>
		/// Prints one document per student in the displayed rows. For each student it recomputes
		/// the summary from that student's rows, then derives grade, final result, attendance and
		/// rank before printing. The result is the status of the last print call, or false when
		/// there is nothing to print.
		/// </summary>
		private bool PrintMechanism()
		{
			bool status = false;
			NewPrintHelper nph = new NewPrintHelper(_menuItemId);

			
			if (classList != null && classList.Count > 0)
			{
				List<ReportColumnsData> headersList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

				// One entry per distinct Student, AdmissionNo and RollNo combination; Remarks
				// comes from the first row of each group.
				var query = classList.GroupBy(t => new { t.Student, t.AdmissionNo, t.RollNo })
							   .Select(grp => new EduMgmtExamManagementReportData { Student = grp.Key.Student, AdmissionNo = grp.Key.AdmissionNo, RollNo = grp.Key.RollNo, Remarks = grp.First().Remarks });

				var empIdList = query.ToList();
				 
				foreach (EduMgmtExamManagementReportData data in empIdList)
				{
					// Header fields come from the names of the current option selections, not from
					// the rows.
					data.AcademicYear = _viewModel._summaryData.StudentAcademicYear.Name;
					data.StdClass = _viewModel._summaryData.StudentClass.Name;
					data.Section = _viewModel._summaryData.StudentSection.Name;
					data.Exams  = _viewModel._summaryData.StudentExam.Name;

					// Rows are matched on Student alone, while the grouping above also keys on
					// AdmissionNo and RollNo.
					List<EduMgmtExamManagementReportData> filterList = classList.Where(x => x.Student.Equals(data.Student)).ToList();

					// SummaryData is rerun on the student's rows, then Percentage is averaged over
					// them; for example, a summed Percentage of 240 over 3 subject rows becomes
					// 80.
					_viewModel.SummaryData(filterList, GetColumnXElementList(), FormulaEle);
					_viewModel._summaryData.Percentage = _viewModel._summaryData.Percentage / (decimal)(filterList.Count);
					// Grade must be set before the final result, because the final-result lookup
					// matches on the Grade just written.
					ApplyGradebyGivenPersentageForFooter(_viewModel._summaryData);
					ApplyGradebyGivenTotalResultoftheStudent(_viewModel._summaryData);


					data.Grade = _viewModel._summaryData.Grade;
					data.Percentage = _viewModel._summaryData.Percentage;
					data.FinalResult = _viewModel._summaryData.FinalResult;
					// Queries attendance for each student; the call also stores WorkingDays and
					// Present on the same object.
					data.Attendance = GetWorkingDays(data);

					// When several rank elements match the student, the loop leaves the last one's
					// StudentRank.
					List<XElement> currentStudentRankList = studentRanksList.Where(x => x.Attribute("Student").Value.Equals(data.Student)).ToList();

					if (currentStudentRankList != null && currentStudentRankList.Count > 0)
					{
						foreach (XElement xel in currentStudentRankList)
						{
							data.Rank = xel.Attribute("StudentRank").Value;
						}
					}

					List<PrintingDataObjects> nameList = new List<PrintingDataObjects>();

					nameList.Add(new PrintingDataObjects { Name = "Body1", ObjList = filterList });
					nameList.Add(new PrintingDataObjects { Name = "GradeStructure Body", ObjList = classList1 });

					// Each student's page gets their own rows as Body1 and the shared
					// grade-structure rows as the second section.
					status = nph.PrintProcessForReports(data, nameList, _viewModel._summaryData, true, headersList);
				}
			}
			else
			{
				msh.MessageBox(MessageType.Warning, "Please Select Body.");
			}
			return status;
		}

		/// <summary>
		/// Asks for attendance by academic year, as-at date and student name, and returns
		/// "Present/WorkingDays" from the first child of the response; for example, Present 180 and
		/// WorkingDays 200 give "180/200". It returns an empty string when the response is empty or
		/// has no children.
		/// </summary>
		private string GetWorkingDays(EduMgmtExamManagementReportData data)
		{
			XElement Element = new XElement("ReportData", new XElement("Options",
			new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id),
			new XAttribute("AsAtDate", _viewModel._summaryData.AsAtDateAsString),
			new XAttribute("Student", data.Student)));


			string response = dch.GetResultFromDataBase(SPName.UspReports.ToString(), Element, TransType.EducationManagementStudentAttendance.ToString());
			if (!string.IsNullOrEmpty(response))
			{
				XElement xele = XElement.Parse(response);
				foreach (XElement childEle in xele.Elements())
				{
					if (childEle.Attribute("WorkingDays") != null)
					{
						data.WorkingDays = Convert.ToInt32(childEle.Attribute("WorkingDays").Value);
					}
					if (childEle.Attribute("Present") != null)
					{
						data.Present = Convert.ToInt32(childEle.Attribute("Present").Value);
					}

					// The return inside the loop means only the first child element is read.
					return childEle.Attribute("Present").Value + "/" + childEle.Attribute("WorkingDays").Value;
				}

			}
			return String.Empty;
		}


		/// <summary>
		/// Looks up grade-structure rows whose Grade equals the given one and takes LineInfo from
		/// the first match as FinalResult; with no match, FinalResult keeps its current value.
		/// </summary>
		public void ApplyGradebyGivenTotalResultoftheStudent(EduMgmtExamManagementReportData data)
		{
			List<EduMgmtExamManagementReportData> currentStuentGradeBasedLineInfoList = classList1.Where(x => x.Grade.Equals(data.Grade)).ToList();

			if (currentStuentGradeBasedLineInfoList != null && currentStuentGradeBasedLineInfoList.Count > 0)
			{
				data.FinalResult = currentStuentGradeBasedLineInfoList[0].LineInfo;
			}
		}

		/// <summary>
		/// Sends the percentage and selected class id to get a grade id, then maps it to a name
		/// through GradeList. The grade is written to _viewModel._summaryData rather than to the
		/// parameter; PrintMechanism passes that same object, so both see it. If several children
		/// come back, the last one sets the grade.
		/// </summary>
		public void ApplyGradebyGivenPersentageForFooter(EduMgmtExamManagementReportData data)
		{

			XElement Element = new XElement("Persentage"
					, new XElement("PersentageData"
					, new XAttribute("Persentage", data.Percentage)
					, new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id)
					)
				);

			string response = dch.GetResultFromDataBase(SPName.UspReports.ToString(), Element, TransType.EducationManagementMarksGradeBasedonGivenMarks.ToString());
			if (!string.IsNullOrEmpty(response))
			{
				XElement xele = XElement.Parse(response);
				foreach (XElement childEle in xele.Elements())
				{
					_viewModel._summaryData.Grade = lh.GetCommonMstDataByGivenList(childEle.Attribute("MarksGradeId").Value, _viewModel.GradeList).Name;
				}
			}
		}


		public string ExportReport()
		{
			// Exports the filtered classList with the summary rows, title and options panel, so
			// the file matches what the grid shows.
			return ch.ExportReportWithHeaderandSummaryForListingReport(this.dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
		}
		public bool EmailReport(XElement xele)
		{
			// Sends the same content as ExportReport, keyed by this menu item.
			return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReports(_menuItemId, dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
		}
		public bool SaveConfigSettings()
		{
			// Saves the grid's current layout against the default columns; this method itself
			// always reports success.
			ConfigHelperForTrans chForTrans = new ConfigHelperForTrans();
			chForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
			return true;
		}
		public void RefreshReport()
		{
		}
		public void ClearReport()
		{
			ClearReportData();
		}


		private void ClearReportData()
		{
			// A new view model drops all loaded rows and selections, so each combo is rebound to
			// the new model's lists instead of keeping lists from the discarded one.
			_viewModel = new EduMgmtExamManagementReportViewModel();
			// Setting DataContext to null first forces the options panel to rebind to the new
			// summary object.
			spOptions.DataContext = null;
			spOptions.DataContext = _viewModel._summaryData;
			comboClass.ItemsSource = _viewModel.ClassList;
			comboSection.ItemsSource = _viewModel.SectionList;
			comboExam.ItemsSource = _viewModel.Examlist;
			comboExamType.ItemsSource = _viewModel.ExamTypelist;
			comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;

			// An index of -1 clears the visible selection in each combo.
			comboAcademicYear.SelectedIndex = -1;
			comboClass.SelectedIndex = -1;
			comboSection.SelectedIndex = -1;
			comboExamType.SelectedIndex = -1;
			comboExam.SelectedIndex = -1;


			dynamicReport.dgReport.ItemsSource = null;
			dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
			dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
			// classList is emptied after the grid has been rebound, so the row count that follows
			// reads zero.
			classList.Clear();
			ch.TotalRowCountUpdation(dynamicReport, classList.Count);
		}

		private void TotalRowCountUpdation()
		{
			// Writes the count straight into the label, without going through the configuration
			// helper.
			dynamicReport.lblTotalRowsCount.Content = classList.Count;
		}


		#region
		/// <summary>
		/// Only the main grid is rebound here; the footer and classList keep their current values.
		/// </summary>
		private void ClearandAddNewRowForReportDataGrid()
		{
			// to add empty row if there is no data returns from predefined condition
			List<EduMgmtExamManagementReportData> lstRow = new List<EduMgmtExamManagementReportData>();
			lstRow.Add(new EduMgmtExamManagementReportData());

			dynamicReport.dgReport.ItemsSource = null;
			dynamicReport.dgReport.ItemsSource = lstRow;
		}
		#endregion

		public bool AdvPrintReport()
		{
			// Reports success without printing anything.
			return true;
		}

		#endregion
	}
}

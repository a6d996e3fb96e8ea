/*
 * A WPF report control that shows rows of a dynamic grid and builds the grid's columns from stored
 * configuration or from a built-in column XML. Rows are filtered in memory from the view model's
 * report data source using per-column filter text typed into the grid. The constructor loads the
 * user's required columns and then applies configuration. Pressing Return in the grid runs
 * DoSearch, which rebuilds filterDict and refilters into classList. Print, export and email all
 * work from classList, the last filtered list, and report nothing when it is empty.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.Constants;

namespace RalbeFen
{
	public partial class ClosePDIJobcardReportUC : UserControl, IReport
	{
		LandevelMenuItemData _fmData;
		int _menuItemId;
		DynamicAutoShowRoomPDIReportViewModel _viewModel;
		/// <summary>
		/// Maps a filter text box name such as "dgBranch" to its lowercased filter text; an entry
		/// is removed when its text becomes empty.
		/// </summary>
		Dictionary<string, string> filterDict;
		/// <summary>
		/// Rows currently bound to the grid after filtering; print, export and email read this
		/// list.
		/// </summary>
		List<DynamicAutoShowRoomPDIReportData> classList;
		ConfigurationHelper ch;
		MSGHelper msh;
		/// <summary>
		/// Set only when the configuration has a FormulaColumn element with children.
		/// </summary>
		XElement FormulaEle;
		/// <summary>
		/// Group-by keys, values and conditions are filled from the GroupByData and Conditions
		/// configuration elements in ApplyingConfiguration.
		/// </summary>
		List<string> keysList;
		List<string> valuesList;
		List<ReportConfigConditionsData> conditionsList;
		/// <summary>
		/// StandardColumns element from the stored configuration, or null if there is none;
		/// printing passes it to work out the visible columns.
		/// </summary>
		XElement configColumnsListXEle;
		ReportConfigGroupByHelper gbh;
		/// <summary>
		/// Columns the user must always see; they are merged into whichever column set
		/// ApplyingConfiguration picks.
		/// </summary>
		List<XElement> userRequiredColumnsList;

		/// <summary>
		/// Builds helpers and empty lists first, because ApplyingConfiguration and the grid
		/// bindings below depend on them.
		/// </summary>
		public ClosePDIJobcardReportUC(LandevelMenuItemData fmData)
		{
			InitializeComponent();

			_fmData = fmData;
			_menuItemId = _fmData.MenuItemId;
			_viewModel = new DynamicAutoShowRoomPDIReportViewModel();
			classList = new List<DynamicAutoShowRoomPDIReportData>();

			spOptions.DataContext = _viewModel._summaryData;

			filterDict = new Dictionary<string, string>();

			keysList = new List<string>();
			valuesList = new List<string>();
			conditionsList = new List<ReportConfigConditionsData>();
			ch = new ConfigurationHelper();
			msh = new MSGHelper();
			gbh = new ReportConfigGroupByHelper();

			// Must run before ApplyingConfiguration, which merges this list into every column set
			// it adds.
			this.userRequiredColumnsList = this.ch.GetUserRequiredColumnsList(this._fmData);
			ApplyingConfiguration();
			spOptions.DataContext = _viewModel._summaryData;
			dynamicReport.dgReport.TransactionId = MenuItemId.ClosePDIJobcardStatusReport;
			// Grid and footer both start on the summary data source; the grid is switched to
			// classList once a search runs.
			dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
			dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
			this.dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(this.dgReport_LoadingRow);
			this.dynamicReport.dgReport.PreviewKeyUp += new KeyEventHandler(this.dgReport_PreviewKeyUp);
			this.dynamicReport.Tag = this._fmData;
		}
		/// <summary>
		/// Does not call InitializeComponent or set any field, so no grid, helper or list exists on
		/// an instance made this way.
		/// </summary>
		public ClosePDIJobcardReportUC()
		{
		}

		/// <summary>
		/// Row headers are one-based: the row at index 0 shows "1".
		/// </summary>
		private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			e.Row.Header = (e.Row.GetIndex() + 1).ToString();
		}

		private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			// A search runs only on Return and only while the shared static flag enterKeyChecked
			// is set. The flag is then reset, so the next Return searches only if it is set again,
			// and focus goes back to the filter text box.
			if (e.Key == Key.Return)
			{
				if (DynamicReportDataGrid.enterKeyChecked)
				{
					DoSearch();
					DynamicReportDataGrid.enterKeyChecked = false;
					DynamicReportDataGrid.ReportTextBox.Focus();
				}
			}
		}

		private void DoSearch()
		{
			// The key is the name of the filter text box being edited. The value is lowercased
			// before it is stored, and empty text removes that column's filter.
			string key = DynamicReportDataGrid.textBoxName;
			string value = DynamicReportDataGrid.textBoxtest.ToLower();
			if (!string.IsNullOrEmpty(value))
			{
				if (filterDict.ContainsKey(key))
				{
					filterDict[key] = value;
				}
				else
				{
					filterDict.Add(key, value);
				}
			}
			else
			{
				filterDict.Remove(key);
			}

			if (_viewModel != null)
			{
				// Refilters from the full source each time, so all stored filters apply together
				// rather than narrowing the previous result.
				classList = GetFilterList();
				this.dynamicReport.dgReport.ItemsSource = classList;
				ch.TotalRowCountUpdation(this.dynamicReport, classList.Count);
				// The count is updated before the placeholder is added, so the label shows 0 while
				// the grid shows one blank row. Resetting ItemsSource to null forces the grid to
				// rebind. classList then holds that one blank row, so printing and exporting see
				// one row.
				if (classList.Count == 0)
				{
					classList.Add(new DynamicAutoShowRoomPDIReportData());
					this.dynamicReport.dgReport.ItemsSource = null;
					this.dynamicReport.dgReport.ItemsSource = classList;
				}
			}
		}

		/// <summary>
		/// Walks the configuration's child elements and acts on them by name. If the configuration
		/// has children but none named StandardColumns, this branch adds no grid columns.
		/// </summary>
		private void ApplyingConfiguration()
		{
			XElement configDataEle = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
			if (configDataEle != null && configDataEle.HasElements)
			{
				foreach (XElement configureEle in configDataEle.Elements())
				{
					if (configureEle.Name.ToString().Equals("StandardColumns"))
					{
						// Element("StandardColumns") returns the first element with that name
						// rather than configureEle itself.
						XElement standardColumnsListXEle = configDataEle.Element("StandardColumns");
						configColumnsListXEle = standardColumnsListXEle;
						if (standardColumnsListXEle != null && standardColumnsListXEle.HasElements)
						{
							this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, standardColumnsListXEle.Elements().ToList<XElement>()));
						}
						else
						{
							// An empty StandardColumns falls back to the built-in columns; the two
							// Elements() calls step from the root to StandardColumns and then to
							// its Column elements.
							this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
						}
					}
					else if (configureEle.Name.ToString().Equals("FormulaColumn"))
					{
						XElement formulaColumnXEle = configDataEle.Element("FormulaColumn");
						if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
						{
							FormulaEle = formulaColumnXEle;
						}
					}
					else if (configureEle.Name.ToString().Equals("GroupByData"))
					{
						foreach (XElement grpEle in configureEle.Elements())
						{
							if (grpEle.Name.ToString().Equals("GroupByKeys"))
							{
								keysList = gbh.GetKeysList(grpEle);
							}
							else if (grpEle.Name.ToString().Equals("GroupByValues"))
							{
								valuesList = gbh.GetValuesList(grpEle);
							}
						}
					}
					else if (configureEle.Name.ToString().Equals("Conditions"))
					{
						conditionsList = gbh.GetConditionsDataList(configureEle);
					}
				}
			}
			else
			{
				// With no stored configuration, the built-in columns plus the user's required
				// columns are used.
				this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
			}
		}

		/// <summary>
		/// Builds and parses the default column set on every call: twelve Column elements numbered
		/// RNo 0 to 11. Each Binding matches a filter key in GetFilterList once its "dg" prefix is
		/// removed. TypeId attributes hold MstTypeId enum values converted to integers.
		/// </summary>
		public XElement GetColumnXElementList()
		{
			string xmlData = " <ReportConfigurationData> <StandardColumns>"
			+ "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' />"
            +"<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />"
            +"<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='PartyMstData' Width='150' IsHidden='0' Total='0' TypeId ='"+ Convert.ToInt32(MstTypeId.Branch).ToString() + "'  />" 
            + "<Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='CommonMstData' Width='150' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.AutoLocation).ToString() + "' />" 
            + "<Column RNo='4' Binding='Executive' ColumnName='Executive' Caption='' DataType='CommonMstData' Width='150' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.AutoExecutive).ToString() + "' />" 
            + "<Column RNo='5' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />"
            + "<Column RNo='6' Binding='JobcardTransId' ColumnName='JobcardTransId' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />"
            + "<Column RNo='7' Binding='ChassisNo' ColumnName='ChassisNo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" 
            + "<Column RNo='8' Binding='VehicleModel' ColumnName='Vehicle Model' Caption='' DataType='CommonMstData' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/>" 
            + "<Column RNo='9' Binding='VehicleColor' ColumnName='Vehicle Color' Caption='' DataType='CommonMstData' Width='150' IsHidden='0' Total='0' />"
            + "<Column RNo='10' Binding='Status' ColumnName='Status' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />"
			+ "<Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />"
			+ "</StandardColumns> </ReportConfigurationData> ";
			return XElement.Parse(xmlData); ;
		}

		/// <summary>
		/// Applies each stored filter in turn, each one narrowing the result of the previous one.
		/// With no filters it returns the source list itself rather than a copy.
		/// </summary>
		private List<DynamicAutoShowRoomPDIReportData> GetFilterList()
		{
			List<DynamicAutoShowRoomPDIReportData> newReportData = _viewModel._reportDataSource;
			ReportFilterHelper reportFilterHelper = new ReportFilterHelper();
			string buttonText = string.Empty;

			if (filterDict.Keys.Count > 0)
			{
				foreach (var key in filterDict.Keys)
				{
					// Keys not listed in this switch are skipped, and their filter text has no
					// effect.
					string fieldName = key.ToString();
					switch (fieldName)
					{
						case "dgDate":
							// The column's ButtonContent chooses the match mode passed to the
							// helper. Remove(0, 2) strips the "dg" prefix, so "dgDate" becomes the
							// property name "Date". The helper returns objects, which are cast
							// back to the row type.
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetDateFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						// Every column except Date uses string matching; each case differs from
						// the others only in the column name.
						case "dgVoucherNo":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData,fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgBranch":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData,fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgLocation":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgExecutive":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgJobcardNo":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgJobcardTransId":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgChassisNo":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgVehicleModel":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgVehicleColor":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgStatus":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
						case "dgRemarks":
							buttonText = (this.dynamicReport.dgReport.FindName(fieldName) as ReportDataGridTextColumnNew).ButtonContent;
							newReportData = (new List<object>(reportFilterHelper.GetStringFilterList(buttonText, newReportData, fieldName.Remove(0, 2),
								  filterDict[fieldName])).Cast<DynamicAutoShowRoomPDIReportData>()).ToList();
							break;
					}
				}
			}
			return newReportData;
		}

		#region  "IReportMethods"
		public int ReportID { get; set; }
		public int ReportOptions()
		{
			// The report always reports option value 1 and always permits viewing.
			return 1;
		}

		public bool ViewReport()
		{
			return true;
		}

		/// <summary>
		/// Opens print design for this menu item with three empty data objects as sample content.
		/// </summary>
		public void PrintDesign()
		{
			NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, ValdaVio.PrintMode.Print.ToString());
			pdh.PrintDesignProcess(new DynamicAutoShowRoomPDIReportData(), new DynamicAutoShowRoomPDIReportData(), new DynamicAutoShowRoomPDIReportData(), PrintMode.Print.ToString());
		}

		public bool PrintReport()
		{
			return PrintMechanism();
		}
		/// <summary>
		/// The local bool ch hides the ConfigurationHelper field, so this.ch is needed to reach the
		/// helper. When classList is null or empty, a message is shown and false is returned
		/// without printing.
		/// </summary>
		private bool PrintMechanism()
		{
			bool ch = false;
			NewPrintHelper ph = new NewPrintHelper(this._menuItemId);
			if (classList != null && classList.Count > 0)
			{
				// Visible columns are worked out from the stored StandardColumns when present,
				// with the built-in set passed as well.
				List<ReportColumnsData> visibleList = this.ch.GetVisibleColumnsListAndFormXElement(this.configColumnsListXEle, this.GetColumnXElementList());
				ch = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, visibleList);
			}
			else
			{
				msh.MessageBox(MessageType.Exclamation, "Please Select Body.");
			}

			return ch;
		}

		/// <summary>
		/// Returns the helper's export result, or an empty string after a message when there are no
		/// rows.
		/// </summary>
		public string ExportReport()
		{
			if (classList != null && classList.Count > 0)
			{
				return ch.ExportReportWithHeaderandSummaryForListingReport(dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
			}
			else
			{
				msh.MessageBox(MessageType.Exclamation, "No Data Found to Export.");
				return string.Empty;
			}
		}

		/// <summary>
		/// When there are no rows, this returns true without a message and without sending
		/// anything.
		/// </summary>
		public bool EmailReport(XElement xele)
		{
			if (classList != null && classList.Count > 0)
			{
				return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReports(_menuItemId, dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
			}
			else
				return true;
		}

		/// <summary>
		/// Saves the grid layout against the built-in column set and always returns true.
		/// </summary>
		public bool SaveConfigSettings()
		{
			RalbeFen.Helpers.ConfigHelperForTrans configHelper = new RalbeFen.Helpers.ConfigHelperForTrans();
			configHelper.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
			return true;
		}

		public void RefreshReport()
		{
		}

		/// <summary>
		/// Both date pickers are reset to the current time before the data is cleared.
		/// </summary>
		public void ClearReport()
		{
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
		/// <summary>
		/// Replaces the view model, so the summary panel and footer rebind to fresh, empty data.
		/// filterDict is left unchanged.
		/// </summary>
		private void ClearReportData()
		{
			_viewModel = new DynamicAutoShowRoomPDIReportViewModel();
			spOptions.DataContext = _viewModel._summaryData;
			dynamicReport.dgReport.ItemsSource = null;
			dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
			dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;

			// Clearing in place keeps the same list instance, so the row count shown afterwards is
			// 0.
			classList.Clear();
			ch.TotalRowCountUpdation(dynamicReport, classList.Count);
		}
		#endregion

		private void btnView_Click(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Clears every filter text box and all stored filters, so GetFilterList returns the whole
		/// source. If the source is empty, the report data is cleared instead of being bound.
		/// </summary>
		private void btnFilterClear_Click(object sender, RoutedEventArgs e)
		{
			DynamicReportDataGrid.FilterTextBoxClear();
			filterDict = new Dictionary<string, string>();
			classList = GetFilterList();
			if (classList.Count > 0)
			{
				this.dynamicReport.dgReport.ItemsSource = classList;
				this.dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
				ch.TotalRowCountUpdation(this.dynamicReport, classList.Count);
			}
			else
			{
				ClearReportData();
			}
		}
		/// <summary>
		/// Writes the row count straight to the label, whereas the other paths update it through
		/// the configuration helper.
		/// </summary>
		private void TotalRowCountUpdation()
		{
			dynamicReport.lblTotalRowsCount.Content = classList.Count;
		}

		/// <summary>
		/// Returns true without printing anything.
		/// </summary>
		public bool AdvPrintReport()
		{
			return true;
		}
	}
}

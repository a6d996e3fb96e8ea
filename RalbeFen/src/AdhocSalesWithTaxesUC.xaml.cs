/*
 * Lists sale invoice or order sale vouchers with their tax data for a date range and chosen tax
 * classes, and lets the user tick rows and delete the ticked vouchers. Construction loads the
 * report configuration (columns, formula, group-by keys and values, conditions) and fills the
 * transaction and tax-class combos. The transaction combo sets baseMenuItemId, which later picks
 * both the report transaction type and the deletion stored procedure. View builds a filter
 * element, fetches rows, applies conditions, grouping and formulas, and binds them through
 * classList. Every way of ticking rows ends in GetBillsCount, and every deletion run ends by
 * clearing the form.
 */
namespace RalbeFen
{
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using NumericConstants = TalleTor.Constants.LandevelConstants;
#endregion USING DIRECTIVES

/// <summary>
/// Interaction logic for AdhocSalesWithTaxesUC.xaml
/// </summary>
public partial class AdhocSalesWithTaxesUC : UserControl, IReport
{
	/// <summary>
	/// Menu item this control was opened for; its MenuItemId drives configuration, printing and
	/// voucher deletion, and the object is also stored as the grid's Tag.
	/// </summary>
	private LandevelMenuItemData _fmData;
	private int _menuItemId;
	/// <summary>
	/// Bound as the DataContext of spOptions, so it holds the entered dates, the chosen transaction
	/// and the SCB flag, and receives the ticked-bill totals.
	/// </summary>
	private AdhocSalesData _summaryData;
	private List<AdhocSalesData> _summaryDataSource;
	private Dictionary<string, string> filterDict;

	/// <summary>
	/// Replaced by a "Columns" element inside ApplyingConfiguration; it gathers configured columns
	/// that carry a ColumnColor child and is used for cell styling on View.
	/// </summary>
	private XElement colorsColumnXEle = new XElement("ColumnsData");
	/// <summary>
	/// Rows currently bound to the grid; ticked totals and the Delete button both read their Select
	/// values from this list.
	/// </summary>
	List<AdhocSalesData> classList;

	ConfigurationHelper ch;
	private XElement FormulaEle;
	/// <summary>
	/// Group-by keys, group-by values and filter conditions all come from the matching sections of
	/// the saved configuration; empty lists mean no grouping or filtering.
	/// </summary>
	private List<string> keysList;
	private List<string> valuesList;
	private List<ReportConfigConditionsData> conditionsList;
	private XElement configColumnsListXEle;
	ReportConfigGroupByHelper gbh;
	TrailVersionHelper tvh;
	private List<XElement> userRequiredColumnsList;
	DataConnHelper dch;
	MSGHelper msh;
	/// <summary>
	/// Stays 0 until a transaction is chosen; while it matches neither SaleInvoice nor OrderSale,
	/// View fetches nothing and Delete removes nothing.
	/// </summary>
	int baseMenuItemId = 0;
	/// <summary>
	/// Reset at the start of each Delete click and raised by one for each voucher whose deletion
	/// fully succeeds.
	/// </summary>
	int deletedCount = 0;
    /// <summary>
    /// Index 0 is always the "All" entry with Id 0, followed by the tax classes from the master
    /// list.
    /// </summary>
    public List<ReportSelectionCommonMstData> ComboCheckBoxTaxClassList;

	public AdhocSalesWithTaxesUC(LandevelMenuItemData fmData)
	{
		this.InitializeComponent();
		this._fmData = fmData;
        tvh = new TrailVersionHelper();
        dch = new DataConnHelper();
		this._menuItemId = this._fmData.MenuItemId;
		this._summaryData = new AdhocSalesData();
		this._summaryDataSource = new List<AdhocSalesData>();    
		classList = new List<AdhocSalesData>();
		filterDict = new Dictionary<string, string>();
		keysList = new List<string>();
		valuesList = new List<string>();
		conditionsList = new List<ReportConfigConditionsData>();
		ch = new ConfigurationHelper();
		gbh = new ReportConfigGroupByHelper();
		msh = new MSGHelper();
		// Must be loaded before ApplyingConfiguration, which merges these user-required columns
		// into whatever column layout it adds to the grid.
		userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
        // Replaces colorsColumnXEle, so the Tag assignment further down stores the element built
        // from configuration, not the one from the field initializer.
        this.ApplyingConfiguration();
		this.spOptions.DataContext = this._summaryData;
		this.comboTransaction.ItemsSource = GetMenusList();
		this.comboTransaction.SelectionChanged += comboTransaction_SelectionChanged;
        ComboCheckBoxTaxClassList = new List<ReportSelectionCommonMstData>();
        ComboCheckBoxTaxClassList = GetComboCheckBoxTaxClassList();
        comboTaxClass.ItemsSource = ComboCheckBoxTaxClassList;
		// Column templates are swapped in the Loaded handler, after the grid columns added by
		// ApplyingConfiguration exist.
		this.Loaded += AdhocSalesWithTaxesUC_Loaded;
        this.dynamicReport.Tag = this._fmData;
        this.Tag = colorsColumnXEle;
        this.dynamicReport.PreviewKeyDown += dynamicReport_PreviewKeyDown;
	}

	/// <summary>
	/// Does not call InitializeComponent and leaves every field at its default value.
	/// </summary>
	public AdhocSalesWithTaxesUC()
	{
	}

    /// <summary>
    /// Keeps session menu items whose own id or base id is SaleInvoice or OrderSale, so menus
    /// derived from those two types are offered as well.
    /// </summary>
    private List<LandevelMenuItemData> GetMenusList()
    {
        return LoginUserSession._LandevelMenuItemDataList.Where(x => (x.MenuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.SaleInvoice)) || x.BaseMenuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.SaleInvoice)) || x.MenuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.OrderSale)) || x.BaseMenuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.OrderSale)))).ToList();
    }

    /// <summary>
    /// "All" is inserted first with Id 0; GetReportFilterXElement relies on it sitting at index 0.
    /// </summary>
    private List<ReportSelectionCommonMstData> GetComboCheckBoxTaxClassList()
    {
        List<ReportSelectionCommonMstData> comboComponentclassList = new List<ReportSelectionCommonMstData>();
        comboComponentclassList.Add(new ReportSelectionCommonMstData(0, "All"));
        List<CommonMstData> commondataClassList = new ListHelper().GetCommonMstDataList(Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass));
        foreach (CommonMstData gd in commondataClassList)
        {
            ReportSelectionCommonMstData data = new ReportSelectionCommonMstData(gd.Id, gd.Name);
            comboComponentclassList.Add(data);
        }
        return comboComponentclassList;
    }

	/// <summary>
	/// Space on the Select column flips the current row between 1 and 0, and any value other than 1
	/// becomes 1. GetBillsCount runs after every key press, not only after Space.
	/// </summary>
	void dynamicReport_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Space)
        {
            if (this.dynamicReport.dgReport.CurrentColumn != null)
            {
                if (this.dynamicReport.dgReport.CurrentColumn.FieldName.Equals("Select"))
                {
                    if (this.dynamicReport.dgReport.CurrentItem != null)
                    {
                        AdhocSalesData newObj = dynamicReport.dgReport.CurrentItem as AdhocSalesData;
                        if (newObj.Select == 1)
                        {
                            newObj.Select = 0;
                        }
                        else
                        {
                            newObj.Select = 1;
                        }
                    }
                }
            }
        }
        GetBillsCount();
    }

    /// <summary>
    /// Sums only rows whose Select is exactly 1; for example, ticked rows with BillValue 100, 250
    /// and 50 give BillsCount 3 and HBillsValue 400.
    /// </summary>
    private void GetBillsCount()
    {
        _summaryData.BillsCount = classList.Where(x => x.Select == 1).ToList().Count();
        _summaryData.HBillsValue = classList.Where(x => x.Select == 1).Sum(x => x.BillValue);
    }

	/// <summary>
	/// Gives the column whose field name is "Select" the checkbox cell and header templates from
	/// the resources, so that field name must match the Binding in the column layout.
	/// </summary>
	void AdhocSalesWithTaxesUC_Loaded(object sender, RoutedEventArgs e)
	{
		ch.ControlFocusApplying(spOptions);
		foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
        {
            if (column.FieldName.Equals("Select"))
            {
                column.CellTemplate = (DataTemplate)this.Resources["Select"];
                column.HeaderTemplate = (DataTemplate)this.Resources["HeaderSelect"];
            }
        }
        GetBillsCount();
	}

	/// <summary>
	/// Drops the fetched rows and unbinds the grid, so neither the totals nor Delete act on rows
	/// fetched for the previous transaction.
	/// </summary>
	private void comboTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
        classList = new List<AdhocSalesData>();
		this.dynamicReport.dgReport.ItemsSource = null;
        // A derived menu uses its base id, so a menu whose BaseMenuItemId is SaleInvoice is
        // handled as a sale invoice; a menu with no base uses its own id.
        if (_summaryData.MenuItemData.BaseMenuItemId > 0)
            baseMenuItemId = _summaryData.MenuItemData.BaseMenuItemId;
        else
            baseMenuItemId = _summaryData.MenuItemData.MenuItemId;
	}

	/// <summary>
	/// Walks the top-level sections of the saved configuration and reads each one it recognises.
	/// When there is no configuration, or it has no children, the default seven-column layout is
	/// used.
	/// </summary>
	private void ApplyingConfiguration()
	{
		XElement xele = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);

        colorsColumnXEle = new XElement("Columns");

		if (xele != null && xele.HasElements)
		{
			foreach (XElement ele in xele.Elements())
			{
				if (ele.Name.ToString().Equals("StandardColumns"))
				{
					XElement columnXEle = xele.Element("StandardColumns");
					this.configColumnsListXEle = columnXEle;
					if (columnXEle != null && columnXEle.HasElements)
					{
						dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnXEle.Elements().ToList()));
						foreach (XElement xele5 in columnXEle.Elements())
						{
							// Only columns with a ColumnColor child are collected for the cell
							// styling applied on View.
							if (xele5.Element("ColumnColor") != null && xele5.HasElements)
							{
								this.colorsColumnXEle.Add(xele5);
							}
						}
					}
					else
					{
						// An empty StandardColumns section falls back to the defaults: the two
						// Elements calls go from the root to StandardColumns and then to its
						// Column elements.
						dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
					}
				}
				else if (ele.Name.ToString().Equals("FormulaColumn"))
				{
					// A FormulaColumn section without children leaves FormulaEle null, and View
					// then skips the formula step.
					XElement formulaEle = xele.Element("FormulaColumn");
					if (formulaEle != null && formulaEle.HasElements)
					{
						this.FormulaEle = formulaEle;
					}
				}
				else if (ele.Name.ToString().Equals("GroupByData"))
				{
					foreach (XElement xele2 in ele.Elements())
					{
						if (xele2.Name.ToString().Equals("GroupByKeys"))
						{
							keysList = gbh.GetKeysList(xele2);
						}
						else if (xele2.Name.ToString().Equals("GroupByValues"))
						{
							valuesList = gbh.GetValuesList(xele2);
						}
					}
				}
				else if (ele.Name.ToString().Equals("Conditions"))
				{
                    conditionsList = gbh.GetConditionsDataList(ele);
				}
			}
		}
		else
		{
			//default column xelement
            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
		}
	}

	/// <summary>
	/// Default layout of seven columns: Select, Date, VoucherNo, RefBillNo, Remarks, TaxRate and
	/// BillValue. Only the two Amount columns have totals and group sums enabled. The string is
	/// parsed again on each call, and print, export, e-mail and layout saving all receive this
	/// layout.
	/// </summary>
	public XElement GetColumnXElementList()
	{
		string columnXEle = "<ReportConfigurationData> <StandardColumns> " + Environment.NewLine +
                           "<Column RNo='1' Binding='Select' ColumnName='Select' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                           "<Column RNo='4' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                           "<Column RNo='5' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                           "<Column RNo='6' Binding='TaxRate' ColumnName='Tax Rate' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                           "<Column RNo='7' Binding='BillValue' ColumnName='BillValue' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>";
        return XElement.Parse(columnXEle);
    }

	private void btnView_Click(object sender, RoutedEventArgs e)
	{
		this.ViewButtonClick();
	}

	private void ViewButtonClick()
	{
		// Cell colours are assigned to the grid before the rows are fetched and bound.
		ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);
		GetReportValuesWhenViewClick();
	}

	/// <summary>
	/// Runs only when both dates are set and a transaction with MenuItemId above 0 is chosen. Rows
	/// are fetched first, then filtered by conditions, then grouped, then given formula values, and
	/// finally bound.
	/// </summary>
	private void GetReportValuesWhenViewClick()
	{
		if (!string.IsNullOrEmpty(this._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(this._summaryData.ToDateAsyyyyMMdd) && this._summaryData.MenuItemData != null && this._summaryData.MenuItemData.MenuItemId > 0)
		{
			XElement reportFilterXEle = this.GetReportFilterXElement(this._summaryData.MenuItemData.MenuItemId, this._summaryData.FromDateAsyyyyMMdd, this._summaryData.ToDateAsyyyyMMdd);
            
            string errorStr = "";
			List<AdhocSalesData> resultList = new List<AdhocSalesData>();
            // Order sale uses the POSReport transaction type when SCB is 0 and POSSCBReport
            // otherwise; sale invoice uses SIReport. Any other base id leaves resultList empty, so
            // the report is cleared.
            if (baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.OrderSale))
            {
                if (this._summaryData.SCB == 0)
                {
                    resultList = ((List<object>)this.dch.GetReportDataList(LandevelEnums.SPName.UspGetAdhocSalesDataWithTaxes.ToString(), reportFilterXEle, LandevelEnums.TransType.POSReport.ToString(),
                        new AdhocSalesData())).Cast<AdhocSalesData>().ToList();
                }
                else
                {
                    resultList = ((List<object>)this.dch.GetReportDataList(LandevelEnums.SPName.UspGetAdhocSalesDataWithTaxes.ToString(), reportFilterXEle, LandevelEnums.TransType.POSSCBReport.ToString(),
                        new AdhocSalesData())).Cast<AdhocSalesData>().ToList();
                }
            }
            else if (baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.SaleInvoice))
            {
                resultList = ((List<object>)this.dch.GetReportDataList(LandevelEnums.SPName.UspGetAdhocSalesDataWithTaxes.ToString(), reportFilterXEle, LandevelEnums.TransType.SIReport.ToString(),
                        new AdhocSalesData())).Cast<AdhocSalesData>().ToList();
            }
			if (resultList != null && resultList.Count > NumericConstants.ZERO)
			{
				if (this.conditionsList.Count > NumericConstants.ZERO)
				{
					resultList = ((List<object>)this.gbh.GetConditionsDataList(resultList, this.conditionsList)).Cast<AdhocSalesData>().ToList();
				}
				// Grouping needs at least one group-by value, and a key list that is not null.
				if (this.keysList != null && this.valuesList != null && this.valuesList.Count > NumericConstants.ZERO)
				{
					resultList = ((List<object>)this.gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, this.keysList, this.valuesList, new AdhocSalesData())).Cast<AdhocSalesData>().ToList();
				}
				if (this.FormulaEle != null)
				{
					// ToList forces the lazy Select so GetFormulaXeleData runs on every row. The
					// projected list is discarded, so only what that call does to each row object
					// has effect.
					resultList.Select(x =>
					{
						ch.GetFormulaXeleData(x, this.FormulaEle);
						return x;
					}).ToList();
				}
                classList = resultList;
				this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.ItemsSource = classList;
                // Conditions can filter every row out; in that case the grid is left unbound
                // instead of showing an empty list.
                if (this.classList.Count == NumericConstants.ZERO)
                {
                    this.ClearandAddNewRowForReportDataGrid();
                }
			}
			else
			{
				this.ClearReportData();
			}
		}
		else
		{
			// A missing transaction is reported ahead of missing dates.
			if (this._summaryData.MenuItemData == null || this._summaryData.MenuItemData.MenuItemId == 0)
			{
				this.msh.MessageBox(LandevelEnums.MessageType.Warning, "Please select transaction.");
			}
			else
			{
				this.msh.MessageBox(LandevelEnums.MessageType.Warning, "Please select from date or to date.");
			}
		}
	}

	/// <summary>
	/// Builds a ReportData root with an Options element carrying the menu id, both dates and the
	/// session user, followed by one TaxClassData element per tax class to include.
	/// </summary>
	public XElement GetReportFilterXElement(Int32 menuItemId, string fromDate, string toDate)
    {
        XElement xFilter = new XElement("ReportData",
                           new XElement("Options", new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate),new XAttribute("UserId",LoginUserSession._userId)));
        List<ReportSelectionCommonMstData> selectedTaxClassData = ComboCheckBoxTaxClassList.Where(x => x.Selected == true).ToList();
        // No ticks, or a tick on "All", sends every entry including "All" with Id 0. For example,
        // with All(0), A(5), B(7): ticking All sends 0, 5 and 7, and ticking only B sends 7.
        if (selectedTaxClassData == null || (selectedTaxClassData != null && selectedTaxClassData.Count() == 0) || (ComboCheckBoxTaxClassList[0].Selected == true))
        {
            foreach (ReportSelectionCommonMstData each in ComboCheckBoxTaxClassList)
            {
                XElement TaxClassXEle = new XElement("TaxClassData", new XAttribute("TaxClassId", each.Id));
                xFilter.Add(TaxClassXEle);
            }
        }
        else
        {
            if (selectedTaxClassData != null && selectedTaxClassData.Count() > 0)
            {
                foreach (ReportSelectionCommonMstData each in selectedTaxClassData)
                {
                    XElement TaxClassXEle = new XElement("TaxClassData", new XAttribute("TaxClassId", each.Id));
                    xFilter.Add(TaxClassXEle);
                }
            }
        }

        return xFilter;
    }

	private void ClearandAddNewRowForReportDataGrid()
	{
		this.dynamicReport.dgReport.ItemsSource = null;
	}

	/// <summary>
	/// Needs fetched rows and at least one ticked row. Vouchers are deleted according to the
	/// transaction type, the number deleted is compared with the number ticked, and then the whole
	/// form is reset whatever the outcome.
	/// </summary>
	private void btnDelete_Click(object sender, RoutedEventArgs e)
	{
        if (this.classList != null && this.classList.Count > NumericConstants.ZERO)
        {
            List<AdhocSalesData> deleteList = this.classList.Where(x => x.Select == 1).ToList();
            if (deleteList != null && deleteList.Count > NumericConstants.ZERO)
            {
                deletedCount = 0;
                if (baseMenuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.OrderSale)))
                {
                    DeletionProcessForPOS(deleteList);
                }
                else if (baseMenuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.SaleInvoice)))
                {
                    DeletionProcessForSI(deleteList);
                }
                // If baseMenuItemId matches neither type, nothing is deleted and the message
                // reads, for example, "0 of 3 vouchers deleted."
                if (deletedCount == deleteList.Count)
                    this.msh.MessageBox(LandevelEnums.MessageType.Warning, "Vouchers Deleted Successfully.");
                else
                    this.msh.MessageBox(LandevelEnums.MessageType.Warning, deletedCount + " of " + deleteList.Count + " vouchers deleted.");
                ClearReport();
            }
            else
            {
                this.msh.MessageBox(LandevelEnums.MessageType.Warning, "Please select atleast one row for Deletion");
            }
		}
		else
		{
			this.msh.MessageBox(LandevelEnums.MessageType.Warning, "There is no data for Deletion");
		}
	}

    /// <summary>
    /// VoucherNo must hold a series and a number separated by a space, for example "SO 125" gives
    /// series "SO" and number 125. A value without a space is skipped.
    /// </summary>
    private void DeletionProcessForPOS(List<AdhocSalesData> deleteList)
    {
        foreach (AdhocSalesData each in deleteList)
        {
            if (each.Select > NumericConstants.ZERO)
            {
                string[] strData = each.VoucherNo.Split(' ');
                if (strData != null && strData.Count() > 1)
                {
                    // An order sale voucher is deleted only when CheckPendingsExecuted returns 0;
                    // any other result skips it, so it is not counted.
                    int result = ch.CheckPendingsExecuted(strData[0], System.Convert.ToInt32(strData[1]), each.MenuItemId);
                    if (result == 0)
                    {
                        POSTransactionsDeletionProcess(each.MenuItemId, strData[0], Convert.ToInt32(strData[1]));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same voucher-number split as for order sale, but sale invoices are deleted without the
    /// pending check.
    /// </summary>
    private void DeletionProcessForSI(List<AdhocSalesData> deleteList)
    {
        foreach (AdhocSalesData each in deleteList)
        {
            if (each.Select > NumericConstants.ZERO)
            {
                string[] strData = each.VoucherNo.Split(' ');
                if (strData != null && strData.Count() > 1)
                {
                    SITransactionsDeletionProcess(each.MenuItemId, strData[0], Convert.ToInt32(strData[1]));
                }
            }
        }
    }

    /// <summary>
    /// Order sale vouchers go through UspDeleteUniversalVoucher, and sale invoices through
    /// UspDeleteUniversalVoucherForSale.
    /// </summary>
    private void POSTransactionsDeletionProcess(int menuItemId, string vs, int vno)
    {
        this.TransactionsDeletionProcessForAccounting(menuItemId, vs, vno, LandevelEnums.SPName.UspDeleteUniversalVoucher.ToString());
    }

    private void SITransactionsDeletionProcess(int menuItemId, string vs, int vno)
    {
        this.TransactionsDeletionProcessForAccounting(menuItemId, vs, vno, LandevelEnums.SPName.UspDeleteUniversalVoucherForSale.ToString());
    }

    /// <summary>
    /// Three database calls on one stored procedure chain: a Select call on spName returns the
    /// voucher's TransId and VS, UspDeleteVoucherData removes the voucher data, and spName is
    /// called again to remove stock batch references. The call returns 1 only when that last call
    /// returns an empty string; an empty first reply or any exception gives 0.
    /// </summary>
    private int TransactionsDeletionProcessForAccounting(int menuItemId, string vs, int vno, string spName)
    {
        int result = 0;
        try
        {
            string errorStr = string.Empty;
            XElement voucherXEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", menuItemId),
                new XAttribute("VS", vs), new XAttribute("VN", vno)));
            errorStr = this.dch.GetResultFromDataBase(spName,
                voucherXEle, LandevelEnums.TransType.Select.ToString());
            if (!string.IsNullOrEmpty(errorStr))
            {
                // The reply must be an XML element with TransId and VS attributes; if either is
                // missing, the exception is swallowed by the catch below and the voucher counts as
                // not deleted.
                XElement xeleResult = XElement.Parse(errorStr);
                List<string> transIdList = new List<string>();
                transIdList.Add(xeleResult.Attribute("TransId").Value);

                List<string> resultStrList = new List<string>();
                resultStrList.Add(xeleResult.Attribute("VS").Value);

                string vSStr = string.Empty;
                if (resultStrList != null && resultStrList.Count() > 0)
                {
                    vSStr = resultStrList[0];
                }
                string TransIdForPosAndSI = string.Empty;
                if (transIdList.Count() > 0)
                {
                    TransIdForPosAndSI = transIdList[0];
                }

                if (!string.IsNullOrEmpty(TransIdForPosAndSI))
                {
                    VoucherDataHelper voucherHelper = new VoucherDataHelper();
                    // Built with this report's own menu item id and the VS from the reply, while
                    // the stock call below uses the row's menuItemId.
                    XElement voucherInXEle = voucherHelper.GetDeletedVoucherDataXElement(_fmData.MenuItemId, vSStr, vno, Convert.ToInt64(TransIdForPosAndSI));
                    voucherInXEle.Add(xeleResult);
                    string voucherDeleteStr = this.dch.GetResultFromDataBase(LandevelEnums.SPName.UspDeleteVoucherData.ToString(), voucherInXEle, LandevelEnums.TransType.DeleteVoucher.ToString());
                    XElement stkInXEle = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("TransId", TransIdForPosAndSI)));
                    string stockDeleteStr = this.dch.GetResultFromDataBase(spName, stkInXEle, LandevelEnums.TransType.DeleteStockBatchReference.ToString());
                    // An empty reply from the stock step is taken as success; only then are the
                    // deletion records written to files and the voucher counted.
                    if (string.IsNullOrEmpty(stockDeleteStr))
                    {
                        ch.DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, TransIdForPosAndSI);
                        ch.DeletionDataSavingIntoAFileProcess(errorStr);
                        result = 1;
                    }
                }
            }
        }
        catch
        {
        }
        // Adds to the count that btnDelete_Click compares against the number of ticked rows.
        deletedCount += result;
        return result;
    }

    private void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
        ClearReport();
    }

	private void chbxSelect_Checked(object sender, RoutedEventArgs e)
    {
        GetBillsCount();
    }

	private void chbxSelect_Unchecked(object sender, RoutedEventArgs e)
    {
        GetBillsCount();
    }

	/// <summary>
	/// Ticks only the rows the grid currently shows, found by row handle from 0 up to
	/// VisibleRowCount, so rows hidden by grid filtering keep their state.
	/// </summary>
	private void chbxHeaderSelect_Checked(object sender, RoutedEventArgs e)
    {
        List<Object> objList = new List<Object>();

        for (int rHandle = 0; rHandle < dynamicReport.dgReport.VisibleRowCount; rHandle++)
        {
            Object selectedRowData = dynamicReport.dgReport.GetRow(rHandle);
            if (selectedRowData != null)
            {
                objList.Add(dynamicReport.dgReport.GetRow(rHandle));
            }
        }

        foreach (AdhocSalesData obj in objList)
        {
            obj.Select = 1;
        }
        GetBillsCount();
    }

	/// <summary>
	/// Unticks every visible row in the same way, then the totals are recomputed.
	/// </summary>
	private void chbxHeaderSelect_Unchecked(object sender, RoutedEventArgs e)
    {
        List<Object> objList = new List<Object>();

        for (int rHandle = 0; rHandle < dynamicReport.dgReport.VisibleRowCount; rHandle++)
        {
            Object selectedRowData = dynamicReport.dgReport.GetRow(rHandle);
            if (selectedRowData != null)
            {
                objList.Add(dynamicReport.dgReport.GetRow(rHandle));
            }
        }

        foreach (AdhocSalesData obj in objList)
        {
            obj.Select = 0;
        }
        GetBillsCount();
    }

	#region IReport Members

	public int ReportID
	{
		get;
		set;
	}

	public int ReportOptions()
	{
		return 1;
	}

	public bool ViewReport()
	{
		return true;
	}

	public void PrintDesign()
	{
		NewPrintDesignHelper pdHelper = new NewPrintDesignHelper(this._menuItemId, PrintMode.A4.ToString());
		pdHelper.PrintDesignProcess(new AdhocSalesData(), new AdhocSalesData(), new AdhocSalesData(), PrintMode.A4.ToString());
	}

	/// <summary>
	/// Passes the default layout together with the configured StandardColumns element, which is
	/// null when the configuration had no such section.
	/// </summary>
	public bool PrintReport()
	{
		bool isSucceeded = ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, this.GetColumnXElementList(),
			this.FormulaEle, this.configColumnsListXEle, this._summaryData, spOptions);
		return isSucceeded;
	}

	public bool AdvPrintReport()
	{
		return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, dynamicReport, this.GetColumnXElementList(),
			this.configColumnsListXEle, this._summaryData, spOptions);
	}

	public string ExportReport()
	{
		return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._summaryDataSource,
			this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._summaryData, this.spOptions);
	}

	public bool EmailReport(XElement xele)
	{
		return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
			this.dynamicReport.dgReport, this._summaryDataSource, this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._summaryData, this.spOptions);
	}

	/// <summary>
	/// Returns true whatever the layout helper does.
	/// </summary>
	public bool SaveConfigSettings()
	{
		new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
		return true;
	}

	public void RefreshReport()
	{

	}

	/// <summary>
	/// Resets both dates to the current date and time before clearing the rest of the form.
	/// </summary>
	public void ClearReport()
	{
		this.dpFromDate.SelectedDate = DateTime.Now;
		this.dpToDate.SelectedDate = DateTime.Now;
        ClearReportData();
    }

    private void ClearReportData()
    {
        this.comboTransaction.SelectedItem = new CommonMstData();
        this.comboTransaction.Text = string.Empty;
        // Rebuilding the tax-class list from the master data drops every tick, and the filter
        // builder reads this new list.
        ComboCheckBoxTaxClassList = new List<ReportSelectionCommonMstData>();
        ComboCheckBoxTaxClassList = GetComboCheckBoxTaxClassList();
        comboTaxClass.ItemsSource = ComboCheckBoxTaxClassList;
        comboTaxClass.Text = string.Empty;
        this.spOptions.DataContext = this._summaryData;
        this.dynamicReport.dgReport.ItemsSource = null;
        this.classList.Clear();
        // With SCB back at 0, the next order sale View uses the POSReport transaction type.
        this._summaryData.SCB = 0;
        foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
        {
            if (column.FieldName.Equals("Select"))
            {
                // Setting the template to null first makes the reassignment a real change, so the
                // header checkbox is created anew and unticked.
                column.HeaderTemplate = null;
                column.HeaderTemplate = (DataTemplate)this.Resources["HeaderSelect"];
            }
        }
        // classList was just emptied, so this resets BillsCount and HBillsValue to 0.
        GetBillsCount();
    }
	#endregion IReport Members
}
}

/*
 * Shows product-wise sales for one branch, product type and date range, and lets the user cut sold
 * quantities out of the underlying POS bills. The constructor reads the saved report configuration
 * (standard columns, formula column, group-by keys and values, conditions) into fields. View runs
 * the report stored procedure, keeps the raw rows in filterList, and passes a processed copy
 * through conditions, grouping and formulas into classList, which is bound to the grid. The user
 * sets ReducedQty per row, by typing it or by percentage through FillingBalanceQty. Delete uses
 * both lists to edit or delete the source bills, collects the removed lines in bodyList, and posts
 * one shortages inventory voucher for them.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = PrivoLia.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class AdhocProductWiseSalesUC : UserControl
    {
        /// <summary>
        /// Menu item this report was opened for; it selects the saved configuration and user
        /// columns, and is stored in dynamicReport.Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Helper instances are created once in the constructor and shared by every handler below.
        /// </summary>
        ConfigurationHelper ch;
        ReportConfigGroupByHelper gbh;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;

        /// <summary>
        /// ClearReportData replaces this with a new instance and rebinds spOptions to it, so
        /// handlers must read _viewModel at use time rather than keep an earlier reference.
        /// </summary>
        AdhocSalesViewModel _viewModel;
        /// <summary>
        /// ApplyingConfiguration replaces this with a "Columns" element holding only the configured
        /// columns that carry a ColumnColor; each View passes it to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Rows bound to the grid after conditions, grouping and formulas; ReducedQty edits made in
        /// the grid land on these objects.
        /// </summary>
        List<AdhocSalesData> classList;
        /// <summary>
        /// Raw rows returned by the stored procedure; Delete uses them to find each product's
        /// source bills by MenuItemId, VS and VN.
        /// </summary>
        List<AdhocSalesData> filterList;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children, and View
        /// checks it before applying formulas.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Start empty so that, without configuration, the grouping and condition steps in View are
        /// skipped.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        XElement configColumnsListXEle;
        List<XElement> userRequiredColumnsList;

        public AdhocProductWiseSalesUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();

            _viewModel = new AdhocSalesViewModel();
            classList = new List<AdhocSalesData>();
            filterList = new List<AdhocSalesData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Filled before ApplyingConfiguration, because every column layout built there merges
            // in these user-required columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Runs after the lists above are created, since it may replace keysList, valuesList
            // and conditionsList with configured values.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;

            AssignComboBoxItemsSource();

            Loaded += AdhocProductWiseSalesUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so Tag holds the colour-column element built there,
            // not the initial one.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates an instance without InitializeComponent or any field set up.
        /// </summary>
        public AdhocProductWiseSalesUC()
        {
        }

        private void AdhocProductWiseSalesUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        private void AssignComboBoxItemsSource()
        {
            // Combos are bound to the view model's lists; ClearReportData calls this again after
            // replacing the view model so the combos point at the new lists.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ProductTypeList = lh.GetTop50MastersFromDataBase(MstTypeId.ProductType,MasterType.Product);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboType.ItemsSource = _viewModel.ProductTypeList;
            // Company currency id is kept on the view model.
            _viewModel.currencyId = ch.GetCompanyCurrency().Id;
        }

        private void ApplyingConfiguration()
        {
            // A null or childless configuration falls through to the built-in default columns in
            // the else branch.
            XElement xmlEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xmlEle != null && xmlEle.HasElements)
            {
                // Each top-level child is handled by its name; children with other names are
                // ignored.
                foreach (XElement ele in xmlEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdColumns = xmlEle.Element("StandardColumns");
                        configColumnsListXEle = stdColumns;
                        if (stdColumns != null && stdColumns.HasElements)
                        {
                            // Grid columns come from the configured StandardColumns merged with
                            // the user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumns.Elements().ToList()));

                            foreach (var column in stdColumns.Elements())
                            {
                                // Only columns with a ColumnColor child are added to the styling
                                // list.
                                if (column.Element("ColumnColor") != null && column.HasElements)
                                {
                                    colorsColumnXEle.Add(column);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the default layout is used;
                            // Elements().Elements() goes from the root through StandardColumns to
                            // the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumns = xmlEle.Element("FormulaColumn");
                        if (formulaColumns != null && formulaColumns.HasElements)
                        {
                            FormulaEle = formulaColumns;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement grpEle in ele.Elements())
                        {
                            if (grpEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Group-by keys and values come from separate children of
                                // GroupByData; either may stay as its empty default.
                                keysList = gbh.GetKeysList(grpEle);
                            }
                            else if (grpEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpEle);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
            // Runs after columns are added so the ReducedQty column exists when it is made
            // editable.
            EnableQtyToPrintToEditMode();
        }

        private void EnableQtyToPrintToEditMode()
        {
            // The foreach casts every grid column to DevExpGridTextColumn, so the grid is expected
            // to hold only that column type.
            foreach (DevExpGridTextColumn c in dynamicReport.dgReport.Columns)
            {
                // ReducedQty is the one column made editable; it holds the quantity to remove from
                // bills for that product.
                if (c.FieldName == "ReducedQty")
                {
                    c.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Default layout of four columns: Product, TotalQty, ReducedQty and BalanceQty. The root
        /// is ReportConfigurationData, so callers go down two levels to reach the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnsXML = @"<ReportConfigurationData> <StandardColumns> "
                        + Environment.NewLine +
            @"<Column RNo='0' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='TotalQty' ColumnName='Total Sales Qty' Caption='' DataType='Qty'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='2' Binding='ReducedQty' ColumnName='Reduced Qty' Caption='' DataType='int'  Width='150' IsHidden='0' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='3' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /></StandardColumns></ReportConfigurationData>";

            return XElement.Parse(columnsXML);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewButtonClickProcess();
        }

        private void ViewButtonClickProcess()
        {
            // Cell colours are applied again on every View, before the data is reloaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // All of these are needed: both dates, a branch with Id above zero and a product type
            // with Id above zero; otherwise an error message is shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.Branch != null && _viewModel._summaryData.Branch.Id > 0 && _viewModel._summaryData.ProductType != null && _viewModel._summaryData.ProductType.Id > 0)
            {
                // Filter XML built by the view model for the Adhoc_ProductWiseSales menu item.
                XElement filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.Adhoc_ProductWiseSales));
                // filterList is replaced on every valid View, even when the result is empty.
                filterList = dch.GetReportDataList(SPName.USP_GetReportData.ToString(), filterXEle, TransType.Read.ToString(), new AdhocSalesData()).Cast<AdhocSalesData>().ToList();

                if (filterList != null && filterList.Count > 0)
                {
                    // The view model turns the raw rows into display rows; an empty result resets
                    // the whole screen through ClearReportData.
                    List<AdhocSalesData> dataList = _viewModel.GetReportData(filterList);
                    if (dataList != null && dataList.Count > 0)
                    {
                        // Order matters: conditions filter the rows first, grouping works on what
                        // remains, and formulas are computed on the grouped rows.
                        if (conditionsList.Count > 0)
                        {
                            dataList = gbh.GetConditionsDataList(dataList, conditionsList).Cast<AdhocSalesData>().ToList();
                        }

                        // Grouping runs only when value columns are configured; keysList may still
                        // be empty.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            dataList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new AdhocSalesData()).Cast<AdhocSalesData>().ToList();
                        }

                        if (FormulaEle != null)
                        {
                            // ToList forces the Select to run, so the formula is applied to each
                            // row in place; the returned list is discarded.
                            dataList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                        }

                        classList = dataList;
                        // Setting null first makes the grid rebind even when the same list
                        // instance is assigned again.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;

                        // Conditions or grouping can leave no rows, in which case the grid is left
                        // unbound.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        ClearReportData();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // Checks run in order: branch Id of zero, then product type Id of zero; any other
                // failure shows the date message.
                if (_viewModel._summaryData.Branch != null && _viewModel._summaryData.Branch.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please select branch.");
                    comboBranch.Focus();
                }
                else if (_viewModel._summaryData.ProductType != null && _viewModel._summaryData.ProductType.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please select product type.");
                    comboType.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select date.");
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and filterList are left as they are.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            DeleteProductsFromBill();
            // Re-runs the report so the grid shows quantities from the bills after the edits and
            // deletions.
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// _voucherSeries is passed back into GetAdvancedVoucherSeries, so its value carries from
        /// one delete to the next; voucherNo and editedVoucherNo are not changed in this file.
        /// </summary>
        string _voucherSeries; int voucherNo = 0, editedVoucherNo = 0;
        /// <summary>
        /// Lines removed from bills, whole or partial, collected for the shortages voucher; rebuilt
        /// at the start of each delete.
        /// </summary>
        List<AccountingPOSBodyData> bodyList;
        /// <summary>
        /// For each displayed product with ReducedQty above zero, walks that product's raw rows
        /// grouped by source menu item, opens each bill, removes or reduces its lines until the
        /// reduced quantity is used up, then saves or deletes the bill. Needs a prior View, since
        /// both classList and filterList must hold rows.
        /// </summary>
        private void DeleteProductsFromBill()
        {
            try
            {
                if (classList != null && classList.Count > 0 && filterList != null && filterList.Count > 0)
                {
                    bodyList = new List<AccountingPOSBodyData>();
                    bool valuesChanged = false;
                    foreach (AdhocSalesData data in classList)
                    {
                        if (data.ReducedQty > 0)
                        {
                            // totalQty is the quantity still to remove for this product; it is
                            // decreased across bills until it reaches zero.
                            decimal totalQty = data.ReducedQty;
                            List<AdhocSalesData> list = filterList.Where(x => x.ProductId.Equals(data.ProductId)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                // One AccountingPosUC is created per distinct menu item and reused
                                // for every bill of that menu item.
                                List<int> menuItemIdList = list.Select(x => x.MenuItemId).Distinct().ToList();
                                if (menuItemIdList != null && menuItemIdList.Count > 0)
                                {
                                    foreach (int menuItem in menuItemIdList)
                                    {
                                        FusilMenuItemData menuItemData = lh.GetFusilMenuItemData(menuItem);
                                        AccountingPosUC UC = new AccountingPosUC(menuItemData);
                                        List<AdhocSalesData> menuItemList = list.Where(x => x.MenuItemId.Equals(menuItem)).ToList();
                                        if (menuItemList != null && menuItemList.Count > 0)
                                        {
                                            foreach (AdhocSalesData transData in menuItemList)
                                            {
                                                // Once the product's quantity is used up, the
                                                // remaining bills for this menu item are skipped.
                                                if (totalQty > 0)
                                                {
                                                    string editVoucherSeries = string.Empty;
                                                    UC.isAdhocSales = true;
                                                    // Loads the bill into the POS control for editing;
                                                    // the returned voucher series decides at the end
                                                    // whether the bill is saved.
                                                    editVoucherSeries = UC.DoEditMechanismForAdhocPOS(transData.VS, Convert.ToInt32(transData.VN));

                                                    // Only non-free lines of this product are taken from
                                                    // the loaded bill.
                                                    List<AccountingPOSBodyData> bodyLst= UC._viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(transData.ProductId) && x.FreeQtyGiven == false).ToList();

                                                    if (bodyLst != null && bodyLst.Count > 0)
                                                    {
                                                        // A bill with more than one line is edited line by
                                                        // line. Example: totalQty 5, first line Qty 3 is
                                                        // removed leaving 2, second line Qty 4 is reduced to
                                                        // 2 and bodyList gets a copy with Qty 2.
                                                        if (UC._viewModel._bodyDataSource.Count > 1)
                                                        {
                                                            foreach (AccountingPOSBodyData bodyData in bodyLst)
                                                            {
                                                                if (bodyData.Product.Id.Equals(transData.ProductId))
                                                                {
                                                                    // A line whose whole quantity fits in the remainder
                                                                    // is removed, and the removed object itself goes
                                                                    // into bodyList.
                                                                    if (totalQty - bodyData.Qty >= 0)
                                                                    {
                                                                        totalQty = totalQty - bodyData.Qty;
                                                                        UC._viewModel._bodyDataSource.Remove(bodyData);
                                                                        UC._viewModel.UpdateSummaryData();
                                                                        bodyList.Add(bodyData);
                                                                        valuesChanged = false;
                                                                    }
                                                                    else if (bodyData.Qty > totalQty)
                                                                    {
                                                                        // ToList forces the Select so the Qty of the line
                                                                        // with the same RNo is reduced in place.
                                                                        UC._viewModel._bodyDataSource.Where(x => x.RNo.Equals(bodyData.RNo)).Select(x => x.Qty = x.Qty - (totalQty)).ToList();
                                                                        UC._viewModel.UpdateSummaryData();
                                                                        // The shortages entry is a copy holding only the
                                                                        // removed quantity, not the line's remaining
                                                                        // quantity.
                                                                        bodyList.Add(FillingBodyData(bodyData, UC._viewModel, totalQty));
                                                                        totalQty = 0;
                                                                        valuesChanged = false;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A single-line bill is reduced when its quantity
                                                            // exceeds the remainder and deleted otherwise.
                                                            // Example: bill Qty 10 with totalQty 4 leaves 6 on
                                                            // the bill; bill Qty 3 with totalQty 4 is deleted
                                                            // and 1 is carried to the next bill.
                                                            bool isMoreQty = (UC._viewModel._bodyDataSource.Sum(x => x.Qty) - totalQty > 0);
                                                            if (isMoreQty)
                                                            {
                                                                UC._viewModel._bodyDataSource.Select(x => x.Qty = x.Qty - (totalQty)).ToList();
                                                                UC._viewModel.UpdateSummaryData();
                                                                foreach (AccountingPOSBodyData dr in bodyLst)
                                                                {
                                                                    bodyList.Add(FillingBodyData(dr, UC._viewModel, totalQty));
                                                                    totalQty = 0;
                                                                    valuesChanged = false;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                bodyList.AddRange(UC._viewModel._bodyDataSource);
                                                                totalQty = totalQty - UC._viewModel._bodyDataSource.Sum(x => x.Qty);
                                                                // Marks the bill as deleted so it is not saved again
                                                                // after it has been removed from the database.
                                                                valuesChanged = true;
                                                                POSTransactionsDeletionProcess(transData.MenuItemId, transData.VS, Convert.ToInt32(transData.VN));
                                                            }
                                                        }
                                                    }

                                                    // A bill is saved only when it was opened for
                                                    // editing and was not deleted in this pass.
                                                    if (!string.IsNullOrEmpty(editVoucherSeries) && !valuesChanged)
                                                        UC.SaveTransaction();
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // After all products are processed, every collected line is posted together in
                    // one shortages voucher.
                    SaveProcessForShortages();
                }
            }
            catch (Exception)
            {
                // Any exception ends the whole delete with this message; bills already saved or
                // deleted earlier in the loop are not undone here.
                msh.MessageBox(MessageType.Error, "Unable to delete the products from the bills.");
            }
        }

        /// <summary>
        /// Builds a new body line bound to the given view model, copying the listed fields from
        /// bodyData and setting Qty to the removed quantity; fields not listed keep their defaults.
        /// </summary>
        private AccountingPOSBodyData FillingBodyData(AccountingPOSBodyData bodyData, AccountingPOSViewModel _viewModel, decimal qty)
        {
            AccountingPOSBodyData accountingPOSBodyData = new AccountingPOSBodyData(_viewModel);
            accountingPOSBodyData.Product = bodyData.Product;
            accountingPOSBodyData.Unit = bodyData.Unit;
            accountingPOSBodyData.Qty = qty;
            accountingPOSBodyData.CF = bodyData.CF;
            accountingPOSBodyData.MRP = bodyData.MRP;
            accountingPOSBodyData.Rate = bodyData.Rate;
            accountingPOSBodyData.PRate = bodyData.PRate;
            accountingPOSBodyData.SRate = bodyData.SRate;
            accountingPOSBodyData.SalesRate = bodyData.SalesRate;
            accountingPOSBodyData.Executive = bodyData.Executive;
            accountingPOSBodyData.Brand = bodyData.Brand;
            accountingPOSBodyData.Category = bodyData.Category;
            accountingPOSBodyData.SubCategory = bodyData.SubCategory;
            accountingPOSBodyData.Type = bodyData.Type;
            accountingPOSBodyData.SubType = bodyData.SubType;
            accountingPOSBodyData.Style = bodyData.Style;
            accountingPOSBodyData.Variant = bodyData.Variant;
            accountingPOSBodyData.Size = bodyData.Size;
            accountingPOSBodyData.Color = bodyData.Color;
            accountingPOSBodyData.LineInfo = bodyData.LineInfo;
            accountingPOSBodyData.Narration1 = bodyData.Narration1;
            accountingPOSBodyData.Narration4 = bodyData.Narration4;
            accountingPOSBodyData.Narration5 = bodyData.Narration5;
            accountingPOSBodyData.PartNo2 = bodyData.PartNo2;
            accountingPOSBodyData.ConsignmentNo = bodyData.ConsignmentNo;
            accountingPOSBodyData.ExpiryDate = bodyData.ExpiryDate;
            accountingPOSBodyData.MarginPercentage = bodyData.MarginPercentage;
            accountingPOSBodyData.SaleDiscPercentage = bodyData.SaleDiscPercentage;
            accountingPOSBodyData.RatioWithVAT = bodyData.RatioWithVAT;
            accountingPOSBodyData.RatioWithoutVAT = bodyData.RatioWithoutVAT;
            accountingPOSBodyData.Rack = bodyData.Rack;
            accountingPOSBodyData.StyleNo = bodyData.StyleNo;
            accountingPOSBodyData.UPLUG = bodyData.UPLUG;
            return accountingPOSBodyData;
        }

        /// <summary>
        /// Deletes one POS bill in stages: USP_DeleteTransact returns the bill's XML with TransId
        /// and VS, that XML is stored as a deleted transaction, the bill is deleted by TransId, and
        /// on an empty result the data is also written to files.
        /// </summary>
        private void POSTransactionsDeletionProcess(int menuItemId,string vs,int vno)
        {
            string retStr = string.Empty;          
            XElement voucher = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", menuItemId),new XAttribute("VS", vs),new XAttribute("VN", vno)));
            retStr = dch.GetResultFromDataBase(SPName.USP_DeleteTransact.ToString(), voucher, TransType.Read_P.ToString());
            if (!string.IsNullOrEmpty(retStr))
            {
                try
                {
                    // A parse failure is rethrown to DeleteProductsFromBill, whose catch shows the
                    // error message.
                    XElement xe = XElement.Parse(retStr);
                    if (xe != null)
                    {
                        string transId = string.Empty, restrStr = string.Empty;
                        if (xe.Attribute("TransId") != null)
                        {
                            transId = xe.Attribute("TransId").Value;
                        }
                        if (xe.Attribute("VS") != null)
                        {
                            restrStr = xe.Attribute("VS").Value;
                        }

                        // Without a TransId in the returned XML, nothing is archived or deleted.
                        if (!string.IsNullOrEmpty(transId))
                        {
                            // Uses the VS returned by the database, not the vs argument, when
                            // building the deleted-voucher record.
                            XElement xmlEle = new VoucherDataHelper().GetDeletedVoucherDataXElement(menuItemId, restrStr, vno, Convert.ToInt64(transId));
                            xmlEle.Add(xe);
                            string str = dch.GetResultFromDataBase(SPName.USP_InsertDeletedTransactions.ToString(), xmlEle, TransType.Insert.ToString());
                            XElement delXElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", menuItemId), new XAttribute("TransId", transId)));
                            string retstr = dch.GetResultFromDataBase(SPName.USP_DeleteTransaction.ToString(), delXElement, TransType.Delete_N.ToString());
                            // An empty result from USP_DeleteTransaction is treated as success
                            // here and triggers the file saves.
                            if (string.IsNullOrEmpty(retstr))
                            {
                                // Logs with this report's menu item id, not the deleted bill's
                                // menuItemId.
                                ch.DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, transId);
                                ch.DeletionDataSavingIntoAFileProcess(retStr);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private void SaveProcessForShortages()
        {
            if (bodyList != null && bodyList.Count > 0)
            {
                // The new transaction id is the branch's current id plus one.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._summaryData.Branch.Id) + 1;
                XElement voucher = GetXElementForSaveShortages();
                string retStr = dch.GetResultFromDataBase(SPName.USP_InsertTransaction.ToString(), voucher, TransType.CreateTables.ToString());
                if (!String.IsNullOrEmpty(retStr))
                {
                    // A non-empty result from the insert stored procedure triggers this message.
                    msh.MessageBox(MessageType.Error, "Data modified successfully.");
                }
            }
        }

        /// <summary>
        /// Assembles the shortages voucher: voucher header, header data, product rows, stock ledger
        /// and stock valuation, plus barcode rows when RMA is enabled.
        /// </summary>
        private XElement GetXElementForSaveShortages()
        {
            XElement voucherXEle = new XElement("Trans");
            // The voucher series is computed for the shortages menu item from the report's ToDate
            // and the branch's series text.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.InventoryVoucher_Shortages), _viewModel._summaryData.ToDate, _viewModel._summaryData.Branch.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, _voucherSeries);
            XElement volEle = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.InventoryVoucher_Shortages), _voucherSeries, voucherNo, editedVoucherNo, false, _viewModel._transId, 0);
            XElement taxEle = _viewModel.GetHeaderDataXElement(filterList);
            // filterList[0].BinId is used for every product row; DeleteProductsFromBill only gets
            // here when filterList is non-empty.
            XElement prodXele = _viewModel.GetProductsDataXElementRowWise(bodyList, filterList[0].BinId);
            XElement stkLdgrXEle = _viewModel.GetStockLedgerDataXElementRowWiseForOutput(bodyList, filterList);
            XElement stkValXEle = _viewModel.GetStockValuationDataXElementRowWiseForOutput(bodyList, filterList);
            voucherXEle.Add(volEle, taxEle, prodXele, stkLdgrXEle, stkValXEle);

            if (LoginUserOptions.EnableRMA)
            {
                XElement prodBarcodeXEle = _viewModel.GetProductsBarcodeDataXElementRowWiseForAccountingShortages(bodyList, filterList);
                voucherXEle.Add(prodBarcodeXEle);
            }
            return voucherXEle;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            ClearReport();
        }

        public void ClearReport()
        {
            // Resets both dates to today before clearing the rest of the screen.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model drops every filter selection and the deletion value; the combos are
            // rebound to its fresh lists.
            _viewModel = new AdhocSalesViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemsSource();
            dynamicReport.dgReport.ItemsSource = null;
            // Only classList is cleared; filterList keeps the rows of the last View.
            classList.Clear();
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Keyboard search is handed to the helper with the current view model's branch list,
            // so it always follows the latest list.
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchName, sender as ComboBox, e, _viewModel.BranchList, TalleTor.LandevelEnums.MasterType.Branch);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchName, sender as ComboBox, e, _viewModel.BranchList, TalleTor.LandevelEnums.MasterType.Branch,0);
        }

        private void comboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Product type search gets the current view model's product-type list.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProductType, sender as ComboBox, e, _viewModel.ProductTypeList, TalleTor.LandevelEnums.MasterType.Product,0);
        }

        private void comboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.ProductType, sender as ComboBox, e, _viewModel.ProductTypeList, TalleTor.LandevelEnums.MasterType.Product,0);
        }
        private void txtDeleValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the deletion-value box applies the percentage, the same as the Fill button.
            if (e.Key == Key.Return)
            {
                FillingBalanceQty();
            }
        }

        private void FillingBalanceQty()
        {
            // Runs only for a deletion value above 0 and at most 100, and only when the grid has
            // rows.
            if (_viewModel._summaryData.DeletionValue > 0 && _viewModel._summaryData.DeletionValue <= 100 && classList!=null && classList.Count>0)
            {
                foreach (AdhocSalesData data in classList)
                {
                    // Sets ReducedQty on every displayed row from its TotalQty and the deletion
                    // percentage; Convert.ToInt32 turns the result into a whole number of units.
                    data.ReducedQty = Convert.ToInt32(data.TotalQty * (_viewModel._summaryData.DeletionValue / 100));
                }
                // Grid totals are refreshed because the rows were changed in code rather than
                // through grid editing.
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            FillingBalanceQty();
        }
    }
}

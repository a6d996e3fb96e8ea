/*
 * Adds products to the point-of-sale body from a stock search dialog, and builds or imports an
 * Excel workbook covering the body, charges and deductions, and exchanged items. Both search paths
 * require a storage bin on the header. Items found in the search go into the view model's body
 * collection, either raising the quantity of a matching row or appending a new one, and each
 * change is followed by UpdateSummaryData. SearchPanelNew stores its dialog in the cwin field, so
 * the grid key handler can add the focused row and close that dialog. The Excel import sends each
 * sheet, by name, to a filler that replaces one of the view model's collections and then refreshes
 * that collection's summary.
 */
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ValdaVio;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPOSAdvancedUC.xaml
    /// </summary>
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        /// <summary>
        /// Batch version of the search: every row with QtyIssued above zero is merged into the
        /// body, and then the dialog opens again. The repeat ends when the user closes without Add
        /// or issues nothing.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                // A bin with Id 0 or below counts as no bin, so the dialog never opens for it.
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SMSearchPanelUC scRep = new SMSearchPanelUC(_viewModel._headerData.StorageBin.Id);

                    CustomWindow win = new CustomWindow(scRep, "Add", "Close", "Search Panel");
                    win.Width = 1100;
                    win.Height = 505;
                    win.ShowDialog();

                    if (win.OKClicked)
                    {
                        var dataList = scRep._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (dataList != null && dataList.Count > 0)
                        {
                            foreach (var data in dataList)
                            {
                                // Rows match on product Id and on SKUCode against the panel's
                                // Barcode, ignoring case. Only the first match is updated.
                                var temp = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.SKUCode.ToLower().Equals(data.Barcode.ToLower())).ToList();
                                if (temp != null && temp.Count > 0)
                                {
                                    // The combined quantity may not exceed the stock shown in the
                                    // panel. For example, 3 already in the bill plus 2 issued
                                    // against 4 available gives 5, so the row is left unchanged
                                    // and a message is shown.
                                    if ((temp[0].Qty + data.QtyIssued) <= data.AvailableQty)
                                    {
                                        temp[0].Qty = temp[0].Qty + data.QtyIssued;
                                        _viewModel.UpdateSummaryData();
                                    }
                                    else
                                    {
                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Already Scanned or Qty exceeded.");
                                    }
                                }
                                else
                                {
                                    AccountingPOSAdvancedBodyData tempData = new AccountingPOSAdvancedBodyData(_viewModel);
                                    // The product is reloaded from the master data by its Id
                                    // rather than taken from the panel row.
                                    tempData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                    tempData.AvailableQty = data.AvailableQty;
                                    tempData.Qty = data.QtyIssued;
                                    tempData.SKUCode = data.Barcode;
                                    tempData.EANCode = data.ENCode;
                                    tempData.Rate = data.Rate;
                                    tempData.DiscRate = data.DiscRate;
                                    tempData.MRP = data.MRP;
                                    tempData.ExpiryDate = data.ExpiryDate;
                                    _viewModel._bodyDataSource.Add(tempData);
                                    _viewModel.UpdateSummaryData();
                                }
                            }
                            (scRep.dynamicReport.dgReport as DevExpGridControl).ItemsSource = null;
                            SearchPanel();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please select the Bin.");
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Single-row version of the search: on Add, only the focused grid row is added, with
        /// quantity 1, through AddDataTobodyDataSource. The Return key in the grid does the same
        /// through dgReport_KeyDown.
        /// </summary>
        private void SearchPanelNew()
        {
            try
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SMSearchPanelUC scRep = new SMSearchPanelUC(_viewModel._headerData.StorageBin.Id);
                    (scRep.dynamicReport.dgReport as DevExpGridControl).PreviewKeyDown += new KeyEventHandler(dgReport_KeyDown);
                    // The dialog is kept in the field so dgReport_KeyDown can close it once a row
                    // has been added with Return.
                    cwin = new CustomWindow(scRep, "Add", "Close", "Search Panel");
                    cwin.Width = 1200;
                    cwin.Height = 505;
                    cwin.ShowDialog();

                    if (cwin.OKClicked)
                    {
                        if (scRep.dynamicReport.dgReport != null)
                        {
                            object getRow = scRep.dynamicReport.dgReport.GetFocusedRow();

                            if (getRow != null)
                            {
                                SMPOSSearchPanelBodyData data = (SMPOSSearchPanelBodyData)getRow;
                                if (data != null)
                                {
                                    AddDataTobodyDataSource(data);
                                }
                            }
                        }
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please select the Bin.");
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Return adds the focused row and closes the dialog. Tab and Shift+Tab move between rows
        /// while staying inside the grid, except at the last or first row, and the Left and Right
        /// arrows are handled here as well.
        /// </summary>
        private void dgReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DevExpGridControl gc = (DevExpGridControl)sender;
                if (gc != null)
                {
                    object val = gc.GetFocusedRow();
                    if (val != null)
                    {
                        // If the focused row is not an SMPOSSearchPanelBodyData, the cast throws;
                        // the null check after it only covers a null row.
                        SMPOSSearchPanelBodyData data = (SMPOSSearchPanelBodyData)val;
                        if (data != null)
                        {
                            AddDataTobodyDataSource(data);
                            if (cwin != null)
                            {
                                cwin.Close();
                            }
                        }
                    }
                }
            }
            else if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && e.Key == Key.Tab)
            {
                DevExpGridControl gc = (DevExpGridControl)sender;
                if (gc != null)
                {
                    // The row number is read from the focused row's Rno cell. A null cell value
                    // makes ToString throw, and text that is not a number makes Convert.ToInt32
                    // throw.
                    string rn = gc.GetFocusedRowCellValue("Rno").ToString();
                    int no = 0;

                    if (!string.IsNullOrEmpty(rn))
                    {
                        // The focused row's Rno less 2 becomes the row index to select. For
                        // example, an Rno of "5" selects GetRow(3) before the view moves up one
                        // row.
                        no = Convert.ToInt32(rn) - 2;
                    }


                    // On the first row, focus may leave the grid, so Shift+Tab moves on to the
                    // previous control.
                    if (gc.View.IsRowSelected(0))
                    {

                        gc.View.AllowLeaveFocusOnTab = true;

                    }
                    else
                    {
                        // Focus is held in the grid, and the previous row is selected and moved
                        // to. Moving to the next cell afterwards shifts the column position by
                        // one.
                        gc.View.AllowLeaveFocusOnTab = false;
                        gc.SelectedItem = gc.GetRow(no);
                        gc.View.MovePrevRow();
                        gc.View.MoveNextCell();
                    }
                }
            }
            else if (e.Key == Key.Tab)
            {
                DevExpGridControl gc = (DevExpGridControl)sender;
                if (gc != null)
                {
                    string rn = gc.GetFocusedRowCellValue("Rno").ToString();
                    int no = 0;

                    if (!string.IsNullOrEmpty(rn))
                    {
                        // Here the Rno value itself is the index passed to GetRow. For example,
                        // "5" selects GetRow(5) before the view moves down one row.
                        no = Convert.ToInt32(rn);
                    }


                    // On the last visible row, focus may leave the grid, so Tab moves on to the
                    // next control.
                    if (gc.View.IsRowSelected(gc.VisibleRowCount - 1))
                    {

                        gc.View.AllowLeaveFocusOnTab = true;

                    }
                    else
                    {
                        gc.View.AllowLeaveFocusOnTab = false;
                        gc.SelectedItem = gc.GetRow(no);
                        gc.View.MoveNextRow();
                        gc.View.MovePrevCell();

                    }
                }
            }
            else if (e.Key == Key.Right || e.Key == Key.Left)
            {
                DevExpGridControl gc = (DevExpGridControl)sender;
                if (gc != null)
                {
                    // Right moves to the previous cell and Left moves to the next cell, the
                    // reverse of their arrow directions.
                    if (e.Key == Key.Right)
                        gc.View.MovePrevCell();
                    else
                        gc.View.MoveNextCell();
                }
            }
        }

        /// <summary>
        /// Adds one unit of a search-panel item to the bill and puts the focus on the affected row.
        /// A matching row is incremented; otherwise a new row is built from the panel data. The
        /// whole step is refused when the view model's expiry check returns false.
        /// </summary>
        private void AddDataTobodyDataSource(SMPOSSearchPanelBodyData data)
        {
            if (_viewModel.DoNotAllowExpiryStockForSearchPanel(data.Product.Id, data.ExpiryDate))
            {
                // Rows match on product Id, EANCode against Barcode and PLUCode against PLCode,
                // each compared without case. Any null code among these throws at ToLower.
                var temp = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.EANCode.ToLower().Equals(data.Barcode.ToLower()) && x.PLUCode.ToLower().Equals(data.PLCode.ToLower())).ToList();
                if (temp != null && temp.Count > 0)
                {
                    // When negative stock is allowed, the row is incremented with no check against
                    // available quantity.
                    if (!TalleTor.Constants.LoginUserOptions.DoNotAllowNegativeStock)
                    {
                        temp[0].Qty = temp[0].Qty + 1;

                        // The header's current product, rate and net are set from the row, and
                        // then the summary is recalculated.
                        _viewModel._headerData.ProductRate = temp[0].Rate;
                        _viewModel._headerData.ProductNet = temp[0].Net;
                        _viewModel._headerData.Product = temp[0].Product;
                        _viewModel.UpdateSummaryData();
                        // The row index is looked up again after the summary update, then used to
                        // set the row border focus and to scroll to the row.
                        GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(temp[0]));
                        ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(temp[0]));

                    }
                    else if ((temp[0].Qty + 1) <= data.AvailableQty)
                    {
                        temp[0].Qty = temp[0].Qty + 1;

                        _viewModel._headerData.ProductRate = temp[0].Rate;
                        _viewModel._headerData.ProductNet = temp[0].Net;
                        _viewModel._headerData.Product = temp[0].Product;
                        _viewModel.UpdateSummaryData();
                        GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(temp[0]));
                        ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(temp[0]));
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Already Scanned or Qty exceeded.");
                    }
                }
                else
                {
                    AccountingPOSAdvancedBodyData tempData = new AccountingPOSAdvancedBodyData(_viewModel);

                    tempData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                    tempData.AvailableQty = data.AvailableQty;
                    // A new row always starts at quantity 1, whatever quantity the panel shows.
                    tempData.Qty = 1;
                    tempData.SKUCode = data.SKUCode;
                    tempData.EANCode = data.Barcode;
                    tempData.PLUCode = data.PLCode;
                    tempData.Rate = data.Rate;
                    // Rate, DiscRate and MRP are each copied into a second field (SalesRate,
                    // SDiscRate, OriginalMRP) as well as their own.
                    tempData.SalesRate = data.Rate;
                    tempData.DiscRate = data.DiscRate;
                    tempData.SDiscRate = data.DiscRate;
                    tempData.MRP = data.MRP;
                    tempData.OriginalMRP = data.MRP;
                    tempData.ExpiryDate = data.ExpiryDate;
                    tempData.Disc1Percentage = data.Disc1Percentage;
                    tempData.Disc2Percentage = data.Disc2Percentage;
                    tempData.Brand = data.TBrand;
                    tempData.Category = data.TCategory;
                    tempData.SubCategory = data.SubCategory;
                    tempData.Type = data.Type;
                    tempData.SubType = data.SubType;
                    tempData.Style = data.Style;
                    tempData.Variant = data.Variant;
                    tempData.Color = data.Color;
                    tempData.Size = data.Size;
                    tempData.PRate = data.PRate;
                    tempData.MarginPercentage = data.MarginPercentage;
                    // PartNo2 receives the same PL code as PLUCode.
                    tempData.PartNo2 = data.PLCode;
                    tempData.ConsignmentNo = data.ConsignmentNo;

                    if (TalleTor.Constants.LoginUserOptions.PartyWisePriceListBasedDiscRate)
                    {
                        // This call sets discMember to the name of the discount field the party's
                        // price list uses. That field's value then becomes DiscRate. An empty name
                        // sets DiscRate to 0, and an unrecognised name leaves it as copied.
                        _viewModel.SetPartyWisePriceListsBasedDiscRate();
                        if (!string.IsNullOrEmpty(_viewModel.discMember))
                        {
                            if (_viewModel.discMember.Equals("DiscRate"))
                                tempData.DiscRate = tempData.DiscRate;
                            else if (_viewModel.discMember.Equals("Disc1Percentage"))
                                tempData.DiscRate = tempData.Disc1Percentage;
                            else if (_viewModel.discMember.Equals("Disc2Percentage"))
                                tempData.DiscRate = tempData.Disc2Percentage;
                        }
                        else
                            tempData.DiscRate = 0;

                        // Resetting discMember here means the next added row gets a fresh lookup
                        // instead of this row's result.
                        _viewModel.discMember = string.Empty;
                    }

                    // The row is added before its index is taken, so the focus calls below receive
                    // a real position in the collection.
                    _viewModel._bodyDataSource.Add(tempData);

                    _viewModel._headerData.ProductRate = tempData.Rate;
                    _viewModel._headerData.ProductNet = tempData.Net;
                    _viewModel._headerData.Product = tempData.Product;
                    _viewModel.UpdateSummaryData();
                    GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(tempData));
                    ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(tempData));
                }
            }
            else
            {
                // Reached when DoNotAllowExpiryStockForSearchPanel returns false for the product
                // and expiry date.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Expired products should not be allowed.");
            }
        }

        private void btnIMC_Click(object sender, RoutedEventArgs e)
        {
            ItemsMst win = new ItemsMst(1);
        }

        /// <summary>
        /// Turning import mode on clears the body and shows the sample-file and browse buttons.
        /// ClearingAccountsBodyValues runs before editMode is reset, so its focus check sees the
        /// previous value.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ClearingAccountsBodyValues();
            editMode = false;
            SetColorToTheLastVoucherNo();
            btnGSF.Visibility = Visibility.Visible;
            btnBrowse.Visibility = Visibility.Visible;
        }

        private void ClearingAccountsBodyValues()
        {
            // After the view model clears the body, the card and credit-bill flags go back to
            // their configured defaults, the checkboxes are reassigned, and the grid is rebound to
            // the view model's body collection.
            _viewModel.ClearingAccountsBodyValues();

            _viewModel._headerData.ByCard = _viewModel._headerData.ByCardForConfiguration;
            _viewModel._headerData.IsCreditBill = _viewModel._headerData.IsCreditBillForConfiguration;
            ReassignCheckBoxValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // The body grid gets focus only when not editing.
            if (!editMode)
            {
                ch.GotFocusToBodyDataGrid(dgBody);
            }

        }

        /// <summary>
        /// Turning import mode off refreshes the whole transaction.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        /// <summary>
        /// Writes a template workbook from three grids: the body, charges and deductions, and
        /// exchanges. Six body columns that are normally collapsed are shown only while the file is
        /// written, so they appear in the template, and are collapsed again afterwards.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            dgtcDate.Visibility = Visibility.Visible;
            dgtcRefBillNo.Visibility = Visibility.Visible;
            dgtcBarcode.Visibility = Visibility.Visible;
            dgtcENcode.Visibility = Visibility.Visible;
            dgtcExpiryDate.Visibility = Visibility.Visible;
            dgtcMRP.Visibility = Visibility.Visible;

            // These controls are created only to supply column layouts. The charges grid includes
            // the extra Ref Bill No column that the import also expects.
            SMChargesAndDeductionsUC charge = GetSMChargesAndDeductionsUC();
            SMPOSExchangeWindowUC exchange = GetExchangingUC();
            GenerateSampleFile _gsf = new GenerateSampleFile();
            List<DataGrid> grids = new List<DataGrid>();
            grids.Add(dgBody);
            grids.Add(charge.dgBody);
            grids.Add(exchange.dgBody);

            _gsf.GenerateSampleFileForTransactionsWithTabsAccountingPOS(grids, "POS Sample File");

            dgtcDate.Visibility = Visibility.Collapsed;
            dgtcRefBillNo.Visibility = Visibility.Collapsed;
            dgtcBarcode.Visibility = Visibility.Collapsed;
            dgtcENcode.Visibility = Visibility.Collapsed;
            dgtcExpiryDate.Visibility = Visibility.Collapsed;
            dgtcMRP.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds a charges-and-deductions control with an added Ref Bill No column. The column is
        /// bound two-way to RefBillNo and updates on every change. The same layout is used by the
        /// sample file and the import mapping.
        /// </summary>
        private SMChargesAndDeductionsUC GetSMChargesAndDeductionsUC()
        {
            SMChargesAndDeductionsUC charge = new SMChargesAndDeductionsUC(true);

            DataGridTextColumn refbillno = new DataGridTextColumn();
            refbillno.Header = "Ref Bill No";
            refbillno.Width = 100;
            Binding tpnb = new Binding("RefBillNo");
            tpnb.Mode = BindingMode.TwoWay;
            tpnb.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refbillno.Binding = tpnb;
            charge.dgBody.Columns.Add(refbillno);

            return charge;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // A blank body row is appended before the workbook is read.
            _viewModel._bodyDataSource.Add(new AccountingPOSAdvancedBodyData(_viewModel));
            ImportFromExcelProcess();
        }

        /// <summary>
        /// Sheets are routed by name: the body grid's name, dgBody1 for charges and deductions,
        /// dgBody2 for exchanged items. Sheets with any other name are skipped; the finally block
        /// closes the workbook and quits Excel.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            Microsoft.Office.Interop.Excel.Application excel = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            bool closed = false;
            try
            {
                // An empty path, such as a cancelled dialog, skips the import, and Excel is never
                // started.
                string path = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(path))
                {
                    excel = new Microsoft.Office.Interop.Excel.Application();
                    workbook = excel.Workbooks.Open(path);
                    foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in workbook.Worksheets)
                    {
                        if (worksheet.Name == dgBody.Name.ToString())
                        {
                            // The sheet is fetched again by name, and its UsedRange, the block of
                            // cells holding data, is what gets read.
                            Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets[dgBody.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range range = excelWorkSheet.UsedRange;
                            FillingValuesToBody(range, path, worksheet.Name);
                        }
                        else if (worksheet.Name == "dgBody1")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets["dgBody1"];
                            Microsoft.Office.Interop.Excel.Range range = excelWorkSheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(range, path, worksheet.Name);
                        }
                        else if (worksheet.Name == "dgBody2")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets["dgBody2"];
                            Microsoft.Office.Interop.Excel.Range range = excelWorkSheet.UsedRange;
                            FillingValuesToExchangeBody(range, path, worksheet.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading is shown as an error message, and the
                // finally block still runs.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
            finally
            {
                // The workbook is closed without saving (false), and Excel is quit so its process
                // does not stay open. This runs only if Excel was started.
                if (!closed && excel != null)
                {
                    if (workbook != null)
                        workbook.Close(false, Type.Missing, Type.Missing);
                    excel.Quit();
                }
            }
        }

        /// <summary>
        /// Replaces the exchange items with the sheet's rows. A new control supplies the column
        /// layout used to map cells to SMPOSExchangeData. Only rows with a barcode and a quantity
        /// above zero are kept.
        /// </summary>
        private void FillingValuesToExchangeBody(Range range, string fileName, string sheetName)
        {
            _viewModel._exchangebodyDataSource.Clear();
            SMPOSExchangeWindowUC exchange = GetExchangingUC();
            List<SMPOSExchangeData> tempList = ih.GetDataFromExcel(fileName, range, exchange.dgBody, new SMPOSExchangeData(), null, sheetName).Cast<SMPOSExchangeData>().ToList<SMPOSExchangeData>();
            if (tempList != null && tempList.Count > 0)
            {
                // A new collection instance replaces the cleared one. When the sheet gives no
                // rows, the cleared, empty collection stays.
                _viewModel._exchangebodyDataSource = new ObservableCollection<SMPOSExchangeData>(tempList.Where(x => !string.IsNullOrEmpty(x.Barcode) && x.Qty > 0).ToList());
            }

            _viewModel.UpdateExchangeSummaryData();
        }

        /// <summary>
        /// Replaces the charges and deductions with the sheet's rows, mapped through the Ref Bill
        /// No layout. A prototype row built from the header date and tax class, plus the values
        /// array, is passed to GetDataFromExcel.
        /// </summary>
        private void FillingValuesToChargesDeductionsBody(Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            SMChargesAndDeductionsUC exchange = GetSMChargesAndDeductionsUC();
            object[] values = new object[]{ DateTime.Now, 0m, new CommonMstData(), string.Empty };
            List<SMChargesAndDeductionsData> tempList = ih.GetDataFromExcel(fileName, range, exchange.dgBody, new SMChargesAndDeductionsData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "1"), values, sheetName).Cast<SMChargesAndDeductionsData>().ToList<SMChargesAndDeductionsData>();
            if (tempList != null && tempList.Count > 0)
            {
                // ToList forces the lambda to run, so each imported row is given exchange rate 1,
                // the header date and tax class, and transaction type "1".
                var list = tempList.Select(x => { x.ExchangeRate = 1; x.Date = _viewModel._headerData.Date; x.TaxClass = _viewModel._headerData.TaxClass; x.TransactionType = "1"; return x; }).ToList();
                // Kept rows need an account Id above zero and a charge or deduction above zero.
                // For example, an account with 0 charges and 0 deductions is dropped.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<SMChargesAndDeductionsData>(tempList.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }

            // A fresh row built from the header defaults is always appended, so the collection
            // ends with one more entry than the rows kept, even when nothing was imported.
            _viewModel._chargesDeductionDataSource.Add(new SMChargesAndDeductionsData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "1"));
            _viewModel.UpdateChargedDeductionsSummary();
        }
    }
}

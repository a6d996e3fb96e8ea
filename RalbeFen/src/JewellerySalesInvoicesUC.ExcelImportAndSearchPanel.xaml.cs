/*
 * Loads sales-invoice lines, charges/deductions and payments from an Excel workbook, checks a
 * filled invoice, and merges stock picked in a jewellery search dialog into the body grid. Each
 * importer clears its view-model collection, keeps only imported rows with the key fields set, and
 * then appends one blank row, so every collection ends with an empty entry. The body checks rely
 * on that blank row and skip the last row. ImportValidation runs the header check, then the body
 * check, then the duplicate-product check, stopping at the first failure. After a search-panel
 * merge, the added row is selected and focused through the two row-focus helpers.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using _Excel = Microsoft.Office.Interop.Excel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        #region Import From Excel - Process

        /// <summary>
        /// Opens the chosen workbook and routes each sheet by its name: dgBody for lines, "dgBody1"
        /// for charges/deductions and "dgBody2" for payments. Sheets with any other name are
        /// skipped; the finally block closes the workbook and quits Excel.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty or null file name, such as when the dialog is cancelled, skips the
                // whole import and never starts Excel.
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Excel is started here and must be shut down in the finally block below, or
                    // the Excel process stays running after the import.
                    _Excel.Application xlApp = new _Excel.Application();
                    _Excel.Workbook xlWorkBook = xlApp.Workbooks.Open(fileName);
                    bool closed = false;

                    try
                    {
                    // The three sheet names are compared with ==, so the match is exact and
                    // case-sensitive; a sheet named "DGBODY1" is ignored.
                    foreach (_Excel.Worksheet sheet in xlWorkBook.Worksheets)
                    {
                        if (sheet.Name == dgBody.Name.ToString())
                        {
                            // The sheet is looked up again by the grid's Name, which is the same
                            // sheet the loop variable already holds.
                            var xlSheet = (_Excel.Worksheet)xlWorkBook.Sheets[dgBody.Name.ToString()];
                            var sheetrange = xlSheet.UsedRange;

                            // UsedRange limits the read to the cells the sheet actually uses, not
                            // the whole grid of the sheet.
                            FillingValuesToBody(sheetrange, fileName, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody1")
                        {
                            var xlSheet = (_Excel.Worksheet)xlWorkBook.Sheets["dgBody1"];
                            var sheetrange = xlSheet.UsedRange;

                            FillingValuesToChargesDeductionsBody(sheetrange, fileName, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody2")
                        {
                            var xlSheet = (_Excel.Worksheet)xlWorkBook.Sheets[sheet.Name];
                            var sheetrange = xlSheet.UsedRange;

                            FillingValuesToPaymentsBody(sheetrange, fileName, sheet.Name);
                        }
                    }
                    }
                    finally
                    {
                        // The workbook is closed with false for SaveChanges, so the import never
                        // writes back to the file.
                        if (!closed)
                        {
                            xlWorkBook.Close(false, Type.Missing, Type.Missing);
                            xlApp.Quit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from opening the file, reading a sheet or filling a collection
                // ends here, and its text goes to msh.MessageBox as an error.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void FillingValuesToPaymentsBody(_Excel.Range range, string fileName, string sheetName)
        {
            // If the import yields no rows, this cleared collection is kept and only gets the
            // blank row; otherwise it is replaced by a new collection below.
            _viewModel._paymentsDataSource.Clear();

            PaymentsUC PaymentsUC = GetPaymentsUC();

            // The grid of the payments control supplies the column layout, and a fresh
            // PaymentsData is passed as the row template; the results are cast back to
            // PaymentsData.
            List<PaymentsData> _paymentsImportList = ih.GetDataFromExcel(fileName, range, PaymentsUC.dgBody, new PaymentsData(), null, sheetName).Cast<PaymentsData>().ToList();
            if (_paymentsImportList != null && _paymentsImportList.Count > 0)
            {
                // Only rows with a chosen account and a positive amount are kept. For example, a
                // row with Amount 0 is dropped, even when its account is set.
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(_paymentsImportList.Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            }

            // This trailing empty row is appended whether or not any rows were imported.
            _viewModel._paymentsDataSource.Add(new PaymentsData());

            _viewModel.UpdatePaymentsSummary();
        }

        private void FillingValuesToChargesDeductionsBody(_Excel.Range range, string fileName, string sheetName)
        {
            // The same clear-then-replace pattern as the payments import is used here.
            _viewModel._chargesDeductionDataSource.Clear();

            ChargesDeductionsUC ChargesDeductionsUC = GetChargesDeductionsUC();

            // The template row carries the header's date, exchange rate and tax class with
            // transaction type "2". The object array holds a date, a zero decimal, an empty master
            // item and an empty string.
            List<ChargesDeductionData> chargesdeductionsImportList = ih.GetDataFromExcel(fileName, range, ChargesDeductionsUC.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"), new object[] { DateTime.Now, 0m, new CommonMstData(), string.Empty }, sheetName).Cast<ChargesDeductionData>().ToList();
            if (chargesdeductionsImportList != null && chargesdeductionsImportList.Count > 0)
            {
                // Select is used only for its side effect. ToList forces it to run on every item,
                // so each row's exchange rate, date, tax class and transaction type are
                // overwritten with the header values and "2".
                chargesdeductionsImportList.Select(x => { x.ExchangeRate = _viewModel._headerData.ExchangeRate; x.Date = _viewModel._headerData.Date; x.TaxClass = _viewModel._headerData.TaxClass; x.TransactionType = "2"; return x; }).ToList();

                // A row stays if its account is set and at least one side is positive. For
                // example, Charges 0 with Deductions 50 is kept, while Charges 0 with Deductions 0
                // is dropped.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(chargesdeductionsImportList.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }

            // The blank row is built with the same header values, so a row typed into it later
            // starts consistent with the imported ones.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));

            // The totals are recomputed last, after the collection holds its final rows.
            _viewModel.UpdateChargedDeductionsSummary();
        }

        /// <summary>
        /// Unlike the other two importers, this one also rebinds dgBody itself and refreshes the
        /// footer totals.
        /// </summary>
        public void FillingValuesToBody(_Excel.Range range, string fileName, string sheetName)
        {            
            _viewModel._bodyDataSource.Clear();

            List<JewellerySalesInvoicesBodyData> _jewellerySalesInvoicesImportBodyList = new List<JewellerySalesInvoicesBodyData>();
            // The option picks which account group the import is resolved against: the customer
            // accounts group, or the wider parties group. Both groups include the cash, bank and
            // OD accounts. The branch and product type are passed in the same way in both
            // branches.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                _jewellerySalesInvoicesImportBodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new JewellerySalesInvoicesBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Product)).Cast<JewellerySalesInvoicesBodyData>().ToList();
            }
            else
                _jewellerySalesInvoicesImportBodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new JewellerySalesInvoicesBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Product)).Cast<JewellerySalesInvoicesBodyData>().ToList();

            if (_jewellerySalesInvoicesImportBodyList != null && _jewellerySalesInvoicesImportBodyList.Count > 0)
            {
                foreach (JewellerySalesInvoicesBodyData jewellersalesinvoicesbodydata in _jewellerySalesInvoicesImportBodyList)
                {
                    // Stone totals are computed only for rows whose Product and Party are both
                    // non-null with positive ids. Other rows keep the stone values they were
                    // imported with.
                    if (jewellersalesinvoicesbodydata.Product != null && jewellersalesinvoicesbodydata.Product.Id > 0 && jewellersalesinvoicesbodydata.Party != null && jewellersalesinvoicesbodydata.Party.Id > 0)
                    {
                        // GetStoneDetails runs first, because the sums below read the
                        // StonesDataSource it leaves on the row.
                        _viewModel.GetStoneDetails(jewellersalesinvoicesbodydata);

                        // For example, two stones of 0.5 and 0.3 carat give StoneCarat 0.8. Weight
                        // and charges are summed the same way from StoneWeight and TotalValue.
                        jewellersalesinvoicesbodydata.StoneCarat = jewellersalesinvoicesbodydata.StonesDataSource.Sum(x => x.StoneCarat);
                        // StoneCF is set to a fixed 0.2 on every row that had its stones summed.
                        jewellersalesinvoicesbodydata.StoneCF = 0.2m;
                        jewellersalesinvoicesbodydata.StonesWeight = jewellersalesinvoicesbodydata.StonesDataSource.Sum(x => x.StoneWeight);
                        jewellersalesinvoicesbodydata.StonesCharges = jewellersalesinvoicesbodydata.StonesDataSource.Sum(x => x.TotalValue);
                    }
                }

                // Rows need a product and a quantity above zero. A row that got stone totals above
                // but has Qty 0 is still dropped here.
                _viewModel._bodyDataSource = new ObservableCollection<JewellerySalesInvoicesBodyData>(_jewellerySalesInvoicesImportBodyList.Where(x => x.Product.Id > 0 && x.Qty > decimal.Zero).ToList());
            }

            // The blank row is added before the contra-account step below, so it gets the header
            // contra account as well.
            _viewModel._bodyDataSource.Add(new JewellerySalesInvoicesBodyData(_viewModel));

            if (!LoginUserOptions.EnableProductWiseSalesAccounts)
            {
                // With product-wise sales accounts off, every row takes the header contra account.
                // ToList forces the Select lambda to run for each row.
                _viewModel._bodyDataSource.Select(x => { x.ContraAccount = _viewModel._headerData.ContraAccount; return x; }).ToList();
            }

            // Setting ItemsSource to null first makes the grid rebind, even when the collection is
            // the same cleared instance rather than a new one.
            dgBody.ItemsSource = null; dgBody.ItemsSource = _viewModel._bodyDataSource;

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Body problems are reported inside ImportBodyValidation, so that branch returns false
        /// without a message of its own. Header and duplicate failures get their message here.
        /// </summary>
        bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    if (_viewModel.DoNotAllowDuplicateProductsInJewellerySales())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products.");
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter required fields in Header.");
                return false;
            }
        }

        bool ImportBodyValidation()
        {
            bool CtrlFlag = false;

            // A count of 1 means only the trailing blank row is present, so at least two rows are
            // needed to have one real line.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                int rowCnt = 0;
                foreach (JewellerySalesInvoicesBodyData saleBody in _viewModel._bodyDataSource)
                {
                    rowCnt += 1;
                    // rowCnt is 1-based, so the last row, the blank one, is never checked. For
                    // example, with 3 rows only rows 1 and 2 are checked.
                    if (rowCnt < _viewModel._bodyDataSource.Count)
                    {
                        // Each checked row needs a party, a contra account and a product with
                        // positive ids, plus Qty and Gold above zero. The first row that fails
                        // ends the check with false.
                        if (saleBody.Party.Id > 0 && saleBody.ContraAccount.Id > 0 && saleBody.Product.Id > 0 && saleBody.Qty > 0 && saleBody.Gold > 0)
                        {
                            // The base-unit record is looked up by product id so that its
                            // IsSerialNoProduct flag can steer the barcode checks below.
                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(saleBody.Product.Id);

                            if (LoginUserOptions.EnableRMA)
                            {
                                // The RMA entry count is checked only when row-wise barcodes are
                                // enabled and the bvh check for all barcode types passes for this
                                // product's serial flag.
                                if ((LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                                {
                                    if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && saleBody.IsUnique.Equals(1))
                                    {
                                        // Serial or manual barcode products marked unique need one
                                        // RMA entry per unit. For example, Qty 3 needs exactly 3
                                        // entries in RMADataSource.
                                        if (saleBody.Qty == saleBody.RMADataSource.Count)
                                        {
                                            CtrlFlag = true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body or fixe the errors in Body");
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // Any other barcode type must have exactly one RMA entry,
                                        // whatever the quantity.
                                        if (saleBody.RMADataSource.Count == 1)
                                        {
                                            CtrlFlag = true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body or fixe the errors in Body");
                                            return false;
                                        }
                                    }
                                }
                                // Reaching this point means the RMA checks, if they ran, did not
                                // return false, so the row counts as valid.
                                CtrlFlag = true;
                            }
                            else
                            {
                                CtrlFlag = true;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please enter required fields in body.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter at least one row in body.");
                return false;
            }

            // Because the loop returns false on the first bad row, true here means every real row
            // passed.
            return CtrlFlag;
        }

        #endregion

        #region Header Validation

        bool ImportHeaderValidation()
        {
            // The null checks come first because the Id checks below would throw on a missing
            // branch, location or bin.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Location != null && _viewModel._headerData.StorageBin != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Search Panel Process

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        private void SearchPanel()
        {
            try
            {
                // The search needs a bin, because its id is passed to the dialog. Without a bin,
                // focus moves to the bin combo box instead.
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // The dialog is built from the bin id, the header price list id and the header
                    // date string.
                    var jewellerysss = new SearchPanelJewllary(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    var dlg = new CustomWindow(jewellerysss, "Add", "Close", "Jewellery Search Panel") { Width = 1300, Height = 520 };
                    dlg.ShowDialog();
                    if (dlg.OKClicked)
                    {
                        // Only the items the user gave a positive issued quantity are merged; all
                        // other items in the panel list are ignored.
                        List<JewellerySearchPanelBodyData> saleSearchPanelBody = jewellerysss._jewellerysearchPanelList.Where(x => x.QtyIssued > 0).ToList();

                        if (saleSearchPanelBody != null && saleSearchPanelBody.Count > 0)
                        {
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                // The trailing blank row is removed before any items are added, so
                                // new lines do not land after it. It is added back after the
                                // items are merged.
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }

                            foreach (JewellerySearchPanelBodyData data in saleSearchPanelBody)
                            {
                                // Items rejected by the expiry check are not added, and a warning
                                // is passed to msh.MessageBox for each one.
                                if (_viewModel.DoNotAllowExpiryStockForSearchPanel(data.Product.Id, data.ExpiryDate))
                                {
                                    List<JewellerySalesInvoicesBodyData> saleBodyDataSource = new List<JewellerySalesInvoicesBodyData>();
                                    // With the SM, garments or footwear option on, a match also
                                    // needs the same barcode (compared with the item's LineInfo),
                                    // MRP, purchase rate, sales rate, expiry date, margin and
                                    // discount. Otherwise the product, LineInfo, colour, size,
                                    // rack and style number decide. All text comparisons ignore
                                    // case through ToLower.
                                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                    {
                                        saleBodyDataSource = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                                                                         && x.Barcode.ToLower().Equals(data.LineInfo.ToLower())
                                                                         && x.Color.Id.Equals(data.Color.Id)
                                                                         && x.Size.Id.Equals(data.Size.Id)
                                                                         && data.MRP.Equals(x.MRP)
                                                                         && data.PRate.Equals(x.PRate)
                                                                         && data.SalesRate.Equals(x.SalesRate)
                                                                         && data.ExpiryDate.Date.Equals(x.ExpiryDate.Date)
                                                                         && x.MarginPercentage.Equals(data.MarginPercentage)
                                                                         && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage)
                                                                         && x.Rack.Id.Equals(data.Rack.Id)
                                                                         && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())
                                                                         ).ToList();
                                    }
                                    else
                                    {
                                        saleBodyDataSource = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.LineInfo.ToLower().Equals(data.LineInfo.ToLower())
                                                                         && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) && x.Rack.Id.Equals(data.Rack.Id)
                                                                         && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())
                                                                         ).ToList();
                                    }

                                    // With no matching row, a new line is built from the search
                                    // item; a match instead has its quantity increased.
                                    if (saleBodyDataSource != null && saleBodyDataSource.Count == 0)
                                    {
                                        JewellerySalesInvoicesBodyData saleBodyData = new JewellerySalesInvoicesBodyData(_viewModel);

                                        // Product and, below, Currency are reloaded by id through
                                        // lh.GetMasterDataFromDataBaseUsingMstId, instead of being
                                        // copied from the search item.
                                        saleBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                        saleBodyData.ConsignmentNo = data.ConsignmentNo;
                                        saleBodyData.Brand = data.Brand;
                                        saleBodyData.Category = data.Category;
                                        saleBodyData.SubCategory = data.SubCategory;
                                        saleBodyData.Type = data.Type;
                                        saleBodyData.SubType = data.SubType;
                                        saleBodyData.Style = data.Style;
                                        saleBodyData.Variant = data.Variant;
                                        saleBodyData.PartNo2 = data.PartNo2;
                                        saleBodyData.ExpiryDate = data.ExpiryDate;
                                        saleBodyData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                        // When stock covers the request, the issued quantity is
                                        // used. If not, the setting decides. For example, with 3
                                        // available and 5 issued, Qty is 5 when negative stock is
                                        // allowed, or 3 when it is not.
                                        if (data.AvailableQty >= data.QtyIssued)
                                            saleBodyData.Qty = data.QtyIssued;
                                        else
                                        {
                                            if (!LoginUserOptions.DoNotAllowNegativeStock)
                                            {
                                                saleBodyData.Qty = data.QtyIssued;
                                            }
                                            else
                                            {
                                                saleBodyData.Qty = data.AvailableQty;
                                            }
                                        }

                                        saleBodyData.Gold = data.Gold;
                                        saleBodyData.WastagePercentage = data.WastagePercentage;
                                        saleBodyData.WastageGrams = data.WastageGrams;
                                        saleBodyData.MarginPercentage = data.MarginPercentage;
                                        saleBodyData.SalesRate = data.SRate; 

                                        saleBodyData.Size = data.Size;
                                        saleBodyData.Color = data.Color;
                                        saleBodyData.LineInfo = data.LineInfo;
                                        saleBodyData.StonesWeight = data.StonesWeight;
                                        saleBodyData.StonesCharges = data.StonesCharges; 
                                        saleBodyData.RawWeight = data.Weight;                                       
                                        saleBodyData.StoneCarat = data.Carat;
                                        saleBodyData.GrossMinusDisc = data.GivenPercentage;

                                        saleBodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(data.CurrencyId.ToString());

                                        // The header currency is used only when the item has no
                                        // currency, negative stock is allowed and the SM option is
                                        // on.
                                        if (saleBodyData.Currency.Id == 0 && !LoginUserOptions.DoNotAllowNegativeStock && LoginUserOptions.EnableSM)
                                        {
                                            saleBodyData.Currency = _viewModel._headerData.Currency;
                                        }

                                        saleBodyData.ExchangeRate = data.ExchangeRate;
                                        saleBodyData.MakingCharges = data.MakingCharges;
                                        saleBodyData.Rack = data.Rack;
                                        saleBodyData.StyleNo = data.StyleNo;
                                        saleBodyData.UPLUG = data.UPLUG;

                                        // The balance is read for the header branch, location and
                                        // bin that are now on the form.
                                        saleBodyData.Balance = saleBodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, saleBodyData.Product);

                                        // The row is added before the stone lookup and focus
                                        // calls, because those calls find the row's grid position
                                        // through IndexOf.
                                        _viewModel._bodyDataSource.Add(saleBodyData);

                                        _viewModel.GetStoneDetails(saleBodyData);

                                        GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(saleBodyData));
                                        ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(saleBodyData));
                                    }
                                    else
                                    {
                                        // The issued quantity is added to the first matching row
                                        // only when QtyValidation accepts the existing quantity,
                                        // the issued quantity and the available quantity.
                                        if (QtyValidation(saleBodyDataSource[0].Qty, data.QtyIssued, data.AvailableQty))
                                        {
                                            saleBodyDataSource[0].Qty = saleBodyDataSource[0].Qty + data.QtyIssued;
                                            saleBodyDataSource[0].Gold = data.Gold;

                                            // The scheme rate replaces Rate only when it is
                                            // positive and the merged quantity reaches the scheme
                                            // quantity. For example, an existing 2 plus 1 issued
                                            // gives 3, so with SchemeQty 3 the rate is replaced.
                                            if ((data.BSchemeDiscRate) > 0 && saleBodyDataSource[0].Qty >= data.SchemeQty)
                                                saleBodyDataSource[0].Rate = data.BSchemeDiscRate;
                                            saleBodyDataSource[0].SchemeQty = data.SchemeQty;
                                            saleBodyDataSource[0].BSchemeDiscRate = data.BSchemeDiscRate;

                                            saleBodyDataSource[0].Balance = saleBodyDataSource[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, saleBodyDataSource[0].Product);
                                        }
                                        else { msh.MessageBox(MessageType.Warning, "Already Scanned or Qty exceeded."); }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Expired products should not be allowed.");
                                }
                            }
                            // The blank row removed above is added back at the end, after all
                            // merged items.
                            _viewModel._bodyDataSource.Add(new JewellerySalesInvoicesBodyData(_viewModel));
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                            // The search dialog opens again after each merge. This repeats until
                            // the user closes it without Add, or adds no item with a positive
                            // issued quantity.
                            SearchPanel();
                        }
                    }

                    // This runs as each nested SearchPanel call returns, and also when the dialog
                    // was closed without adding.
                    ch.ControlFocusApplying(wpHeader);
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                // Errors here go to ch.WriteErrorLog rather than to a message box.
                ch.WriteErrorLog(ex.Message);
            }
        }

        #endregion

        #region Set Row Focus

        /// <summary>
        /// The row at index is selected and every other row in the body is deselected, so exactly
        /// one realized row ends up highlighted.
        /// </summary>
        private void GetBorderRowFocus(int index)
        {
            var cellInfo = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                int rowIndex = index;
                // DataGridHelper.GetRow can return null, and null rows are skipped in both the
                // select and the deselect passes.
                if (rowIndex >= 0 && dgBody.ItemsSource != null)
                {
                    var dataGridRowSelected = DataGridHelper.GetRow(dgBody, rowIndex);

                    if (dataGridRowSelected != null)
                    {
                        dataGridRowSelected.IsSelected = true;
                    }
                }

                foreach (JewellerySalesInvoicesBodyData bodydata in _viewModel._bodyDataSource)
                {
                    // Each row's position is found with IndexOf and compared to the target index,
                    // so only rows other than the new one are deselected.
                    if (_viewModel._bodyDataSource.IndexOf(bodydata) != rowIndex)
                    {
                        var dataGridRow = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(bodydata));

                        if (dataGridRow != null)
                        {
                            dataGridRow.IsSelected = false;
                        }

                    }
                }
            }
        }

        #endregion

        #region Showing Focus On Rec Added Product

        /// <summary>
        /// The new row's first editable visible cell gets focus and is scrolled into view, and then
        /// focus moves to the serial-number box.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (dgBody != null)
                {
                    int CurrentColumnIndex = 0;

                    // Columns[0] throws when the grid has no columns; that exception is caught
                    // below and its text goes to msh.MessageBox.
                    DataGridColumn firstColumn = dgBody.Columns[0];

                    //Get The First Visible Column Index
                    for (CurrentColumnIndex = 0; CurrentColumnIndex < dgBody.Columns.Count; CurrentColumnIndex++)
                    {
                        firstColumn = dgBody.Columns[CurrentColumnIndex];
                        // The loop stops at the first column that is both visible and not
                        // read-only, and CurrentColumnIndex keeps that position.
                        if (firstColumn != null && firstColumn.Visibility == Visibility.Visible && !firstColumn.IsReadOnly)
                        {
                            break;
                        }
                    }

                    int ii = (index);

                    DataGridCell Cell = DataGridHelper.GetCell(dgBody, ii, CurrentColumnIndex);
                    if (Cell != null)
                    {
                        Cell.Focus();
                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            // The outer scroll viewer is moved to offset 1 first, and then the
                            // grid scrolls the current item and column into view.
                            svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }

                    // The serial-number box takes focus last, so after the cell is shown, typing
                    // goes to that box and not to the grid cell.
                    txtSerialNo.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion
    }
}

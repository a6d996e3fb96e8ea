/*
 * Imports rows from an Excel workbook into the body, damages and returns grids, and handles the
 * invoice's dialogs and header reactions. The dialogs cover manual voucher numbering with save or
 * print, charges and deductions, payments, bills adjustment, picking pending sales, and copying
 * another voucher's data. Every step reads and writes the shared `_viewModel` header, footer and
 * row collections, together with the `editMode`, `atEditMode`, `voucherNo` and `_voucherSeries`
 * fields. Each dialog is shown modally. Its edited collection is copied back into `_viewModel`
 * only after OK, and the matching summary is recomputed afterwards. Excel import opens the
 * workbook, matches each sheet name to a tab header, fills the matching grid, and then closes the
 * workbook and quits Excel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using Microsoft.Office.Interop.Excel;
using PrivoLia.Helpers;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using VoucherDataHelper = TalleTor.Helpers.VoucherDataHelper;


namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PartyWiseInvoiceUC.xaml
    /// </summary>
    public partial class PartyWiseInvoiceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Rebuilds the product grid from a worksheet range. Row 1 is skipped, so the first row of
        /// the range is treated as headings. Each later row is mapped onto a new row through the
        /// `dgBody` columns by `ih.GetImportColumnsData`. A row is kept only when its product Id
        /// and its quantity are both above zero. For example, a range of 4 rows reads rows 2 to 4,
        /// and a row with quantity 0 is dropped.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range)
        {
            // The existing rows are removed before import, so importing replaces the grid's
            // contents rather than adding to them.
            _viewModel._bodyDataSource.Clear();
            for (int i = 2; i <= range.Rows.Count; i++)
            {
                object bodyData = ih.GetImportColumnsData(range, dgBody, new SalesInvoicesBodyData(_viewModel), i);
                if (bodyData != null)
                {
                    SalesInvoicesBodyData body = bodyData as SalesInvoicesBodyData;
                    if (body.Product.Id > 0 && body.Qty > 0)
                    {
                        _viewModel._bodyDataSource.Add(body);
                    }
                }
            }
            // An empty row is always appended last. `DoCopyVNoFillMechanism` relies on this when
            // it treats `Count > 1` as meaning that real rows exist.
            _viewModel._bodyDataSource.Add(new SalesInvoicesBodyData(_viewModel));
            // Footer totals are recomputed once, after all rows are in place, rather than once per
            // row.
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Fills the damages grid from a sheet by finding the "Product" and "Damaged Qty" columns
        /// by their heading. When either column is missing, `ih.validColumn` fails and the current
        /// damaged rows are left untouched.
        /// </summary>
        public void FillingValuesofTheDamagesBody(Microsoft.Office.Interop.Excel.Range range)
        {
            int colIndexForProduct = ih.GetColumnIndex(range, "Product");
            int colIndexForQty = ih.GetColumnIndex(range, "Damaged Qty");
            if (ih.validColumn(colIndexForProduct, "Product") && ih.validColumn(colIndexForQty, "Damaged Qty"))
            {
                _viewModel._damagedDataSource.Clear();
                for (int i = 2; i <= range.Rows.Count; i++)
                {
                    SalesInvoicesBodyData body = new SalesInvoicesBodyData(_viewModel);
                    // The product cell is resolved against `_viewModel.ProductList`. A row whose
                    // product cannot be resolved to an Id above zero is skipped by the check
                    // below.
                    body.Product = ih.GetCommonMstDataWithColumnIndexChecking(range, i, colIndexForProduct, _viewModel.ProductList);
                    body.Qty = ih.GetDecimalValueWithColumnIndexChecking(range, i, colIndexForQty);
                    if (body.Product.Id > 0 && body.Qty > 0)
                    {
                        _viewModel._damagedDataSource.Add(body);
                    }
                }
                // As with the body grid, an empty row is kept at the end and the footer is
                // refreshed after the loop.
                _viewModel._damagedDataSource.Add(new SalesInvoicesBodyData(_viewModel));
                _viewModel.UpdateFooterData();
            }
        }

        /// <summary>
        /// Same procedure as the damages import, but it reads the "Return Qty" column and fills
        /// `_returnDataSource`. Nothing is cleared unless both columns are found.
        /// </summary>
        public void FillingValuesofTheReturnsBody(Microsoft.Office.Interop.Excel.Range range)
        {
            int colIndexForProduct = ih.GetColumnIndex(range, "Product");
            int colIndexForQty = ih.GetColumnIndex(range, "Return Qty");
            if (ih.validColumn(colIndexForProduct, "Product") && ih.validColumn(colIndexForQty, "Return Qty"))
            {
                _viewModel._returnDataSource.Clear();
                for (int i = 2; i <= range.Rows.Count; i++)
                {
                    SalesInvoicesBodyData body = new SalesInvoicesBodyData(_viewModel);
                    body.Product = ih.GetCommonMstDataWithColumnIndexChecking(range, i, colIndexForProduct, _viewModel.ProductList);
                    body.Qty = ih.GetDecimalValueWithColumnIndexChecking(range, i, colIndexForQty);
                    if (body.Product.Id > 0 && body.Qty > 0)
                    {
                        _viewModel._returnDataSource.Add(body);
                    }
                }
                _viewModel._returnDataSource.Add(new SalesInvoicesBodyData(_viewModel));
                _viewModel.UpdateFooterData();
            }
        }
        /// <summary>
        /// Manual Transaction Process
        /// </summary>
        private Int32 ManualVoucherTransactionProcess()
        {
            // In edit mode, the loaded voucher is cleared and edit mode is left before a manual
            // number is asked for. This way the manual number starts a fresh voucher instead of
            // overwriting the edited one.
            if (editMode) // Total Transaction Data Clering
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            // The manual numbering dialog runs whether or not edit mode was active, and the method
            // reports 1 in every case.
            ManuVoucherProcess();
            return 1;
        }


        /// <summary>
        /// Builds the voucher series from the menu item, the date, and the series text of the
        /// branch, party, executive, voucher type and contra account. It then lets the user confirm
        /// or change the number through `ch.ManualVoucherProcess`. The header is changed only when
        /// Save or Print was clicked.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            ManualVoucherNoData manualVoucherNoData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manualVoucherNoData.saveClicked || manualVoucherNoData.printClicked) // For Save or Print Button Click
            {
                // The chosen number and series are written to both the header and the control's
                // own fields, so later saving or printing uses the same values.
                _viewModel._headerData.VoucherNo = manualVoucherNoData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;

                _voucherSeries = manualVoucherNoData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucherNoData.VoucherSeries;
                // A number of zero or below stops here, with the series already updated but
                // nothing saved or printed.
                if (voucherNo > 0)
                {
                    // `ManualVoucher` is set to 1 before saving, so the save can tell that the
                    // number was entered by hand.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualVoucherNoData.saveClicked) // For Save Click
                    {
                        //Transaction SaveProcess
                        Int32 returnValue = SaveTransaction();
                        // A return value of 0 from `SaveTransaction` undoes the manual state: the
                        // flag goes back to 0, `voucherNo` to 0, and edit mode is switched off.
                        // For example, a save that returns 0 for number 105 leaves `voucherNo` at
                        // 0 rather than 105.
                        if (returnValue == 0)
                        {
                            _viewModel._headerData.ManualVoucher = 0;
                            voucherNo = 0;
                            editMode = false;
                        }
                    }
                    else if (manualVoucherNoData.printClicked) // For Print Click
                    {
                        bool Status = PrintTransaction();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the charges and deductions editor in a 900 by 400 window. The editor is seeded
        /// with the header's exchange rate, date and tax class.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC ucChargesDeductions = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");

            CustomWindow Win = new CustomWindow(ucChargesDeductions, "Ok", "Close", "Charges Deductions");
            Win.Width = 900;
            Win.Height = 400;

            // Rows entered earlier are handed to the editor and bound to its grid, so reopening
            // the dialog shows them again. With no rows, the editor keeps its own collection.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                ucChargesDeductions._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                ucChargesDeductions.dgBody.ItemsSource = ucChargesDeductions._chargesDeductionDataSource;
            }

            Win.ShowDialog();
            // The editor's collection is taken back only when its `Validation` passes. The summary
            // is still recalculated on any OK click, even when validation fails and the old rows
            // stay.
            if (Win.OKClicked)
            {
                if (ucChargesDeductions.Validation())
                {
                    _viewModel._chargesDeductionDataSource = ucChargesDeductions._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess(); // To show Payments UC
        }
        /// <summary>
        /// Shows the payments editor in its own `cwin` window, reusing existing payment rows the
        /// same way as the charges dialog.
        /// </summary>
        private void DoPaymentsProcess()
        {

            PaymentsUC ucPayments = new PaymentsUC(_viewModel._headerData.ExchangeRate);

            if (_viewModel._paymentsDataSource.Count > 0)
            {
                ucPayments._paymentsDataSource = _viewModel._paymentsDataSource;
                ucPayments.dgBody.ItemsSource = ucPayments._paymentsDataSource;
            }

            ucPayments.cwin.ShowDialog();
            // On OK, validated rows replace `_paymentsDataSource`, and `UpdatePaymentsSummary`
            // runs whether or not validation passed.
            if (ucPayments.cwin.OKClicked)
            {
                if (ucPayments.Validation())
                {
                    _viewModel._paymentsDataSource = ucPayments._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess(); // To show Bills Adjustment UC
        }
        /// <summary>
        /// Opens bills adjustment only when a branch, a party and a currency are selected, checked
        /// in that order. Only the first missing one is reported.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {

                if (_viewModel._headerData.Branch.Id > 0)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (_viewModel._headerData.Currency.Id > 0)
                        {
                            // The input element describes sales-invoice pendings for the selected
                            // branch, party and currency. It is passed `false` as its last flag.
                            XElement xmlInputEle = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.SalesInvoice, _viewModel._headerData.Currency, false);
                            // The amount offered for adjustment is `Balance + Adjusted`. For
                            // example, a balance of 700 with 300 already adjusted offers 1000, so
                            // re-adjusting does not shrink the amount by its own earlier
                            // allocation.
                            BillsAdjustment billsAdjustment = new BillsAdjustment(xmlInputEle, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                            // The auto-adjust choice is carried into the dialog and read back on
                            // OK, so it persists between openings.
                            billsAdjustment._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                            billsAdjustment.cwin.ShowDialog();

                            if (billsAdjustment.cwin.OKClicked)
                            {
                                _viewModel._billsAdjustmentsHeaderData.AutoAdjust = billsAdjustment._viewModel._headerData.AutoAdjust;
                                //Data Updation in Bills Adjustiment Data Collection
                                _viewModel._billsAdjustmentsDataSource = billsAdjustment._viewModel._billsAdjustmentsDataSource;
                                billsAdjustment._viewModel.UpdateSummaryData();
                                _viewModel.UpdateBillsAdjustmentsSummary();
                                // `atEditMode` records that bills were adjusted while a voucher
                                // was being edited, and it is passed into the next
                                // `BillsAdjustment` call.
                                if (editMode)
                                {
                                    atEditMode = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please Select Currency.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Select Party.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Branch.");
                }

        }

        /// <summary>
        /// Fetches pending data for the route and requires a branch, an executive, a storage bin
        /// and a location. The first missing one is reported and nothing is fetched.
        /// </summary>
        private void btnGetPending_Click(object sender, RoutedEventArgs e)
        {

            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Executive.Id > 0)
                {
                    if (_viewModel._headerData.StorageBin.Id > 0)
                    {
                        if (_viewModel._headerData.Location.Id > 0)
                        {
                            // The request is a `PendingsData` element with one `Data` child
                            // carrying the menu item and the four selected Ids. The storage bin Id
                            // goes in the attribute named `BindId`.
                            XElement xmlInputDataEle = new XElement("PendingsData");
                            XElement xmlInputDataChildEle = new XElement("Data", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyWiseInvoice)), new XAttribute("BranchId", _viewModel._headerData.Branch.Id), new XAttribute("ExecutiveId", _viewModel._headerData.Executive.Id), new XAttribute("BindId", _viewModel._headerData.StorageBin.Id), new XAttribute("LocationId", _viewModel._headerData.Location.Id));
                            xmlInputDataEle.Add(xmlInputDataChildEle);
                            PendingsHelper _pendingsHelper = new PendingsHelper();
                            ObservableCollection<PendingsData> pendingsDataCollection = _pendingsHelper.GetPendingsDataCollectionForSalesInvoiceMultiple(xmlInputDataEle);
                            // With no pendings returned, no window is shown and no message is
                            // given.
                            if (pendingsDataCollection.Count > 0)
                            {
                                RootSalesPendingsWinsowUC ucRootSalesPendings = new RootSalesPendingsWinsowUC(pendingsDataCollection, "Root Sales Pendings");
                                ucRootSalesPendings.cwin.ShowDialog();
                                if (ucRootSalesPendings.SelectedVouchersList.Count > 0)
                                {
                                    // Selected pendings are those whose `Select` converts to 1.
                                    // Only the first of them is passed on, so its voucher number
                                    // and pending Id are stamped on every row built from the
                                    // selection.
                                    List<PendingsData> selectedPendings = pendingsDataCollection.Where(x => Convert.ToInt32(x.Select).Equals(1)).ToList();
                                    XElement selectedVouchersEle = _pendingsHelper.GetSelectedVoucherNosDataXElementAdvanced(ucRootSalesPendings.SelectedVouchersList, Convert.ToInt32(MenuItemId.PartyWiseInvoice));
                                    GetTransactionDetainsUsingTransId(selectedVouchersEle, selectedPendings[0]);
                                }
                            }
                        }
                        else { msh.MessageBox(MessageType.Error, "Please Select Location."); }
                    }
                    else { msh.MessageBox(MessageType.Error, "Please Select StorageBin."); }
                }
                else { msh.MessageBox(MessageType.Error, "Please Select Executive."); }
            }
            else { msh.MessageBox(MessageType.Error, "Please Select Branch."); }
        }

        /// <summary>
        /// Rebuilds the summary collection from the selected vouchers' product elements. Rows are
        /// grouped first by pending Id and then by product Id, giving one row per product per
        /// pending. For example, two rows for product 12 with quantities 4 and 6 under the same
        /// pending become one row with quantity 10.
        /// </summary>
        private void GetTransactionDetainsUsingTransId(XElement bodyDataXEle, PendingsData pendingData)
        {
            // The summary collection is emptied first, so each fetch replaces the previous summary
            // instead of adding to it.
            _viewModel._salesInvoiceMultipleSummaryBodyDataSource.Clear();
            List<SalesInvoicesBodyData> SummaryBodyDataList = new List<SalesInvoicesBodyData>();
            SummaryBodyDataList = SummaryTabFillingProcess(bodyDataXEle, SummaryBodyDataList, pendingData);
            List<String> uniquePendingTransStr = SummaryBodyDataList.Select(x => x.PendingId.ToString()).Distinct().ToList();
            if (uniquePendingTransStr != null && uniquePendingTransStr.Count > 0)
            {
                foreach (string pendingStr in uniquePendingTransStr)
                {
                    List<SalesInvoicesBodyData> summaryBodyDataColl = SummaryBodyDataList.Where(x => x.PendingId.ToString().Equals(pendingStr)).ToList();
                    if (summaryBodyDataColl != null && summaryBodyDataColl.Count > 0)
                    {
                        List<String> uniqueProductTransStr = summaryBodyDataColl.Select(x => x.Product.Id.ToString()).Distinct().ToList();
                        if (uniqueProductTransStr != null && uniqueProductTransStr.Count > 0)
                        {
                            foreach (string str in uniqueProductTransStr)
                            {
                                List<SalesInvoicesBodyData> tempList = summaryBodyDataColl.Where(x => x.Product.Id.ToString().Equals(str)).ToList();
                                if (tempList != null && tempList.Count > 0)
                                {
                                    SalesInvoicesBodyData summaryBodyData = new SalesInvoicesBodyData(_viewModel);
                                    // The group's first row itself becomes the summary row. It
                                    // keeps that row's rate, unit and other fields, and only its
                                    // `Qty` is replaced by the group total.
                                    summaryBodyData = tempList[0];
                                    summaryBodyData.Qty = tempList.Sum(x => x.Qty);
                                    _viewModel._salesInvoiceMultipleSummaryBodyDataSource.Add(summaryBodyData);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each child element of `productsXEle` into a row, appends it to `summaryList` and
        /// returns the same list. `ProductId`, `ContraAccountId`, `UnitId`, `CF`, `Qty`, `MRP`,
        /// `Rate`, `DiscRate`, `Disc`, `GrossMinusDisc`, `AssVal`, `VATRate`, `ExecutiveId` and
        /// `LineInfo` are read without a null check, so an element lacking one of them throws. The
        /// other attributes are optional and are read only when present.
        /// </summary>
        public List<SalesInvoicesBodyData> SummaryTabFillingProcess(XElement productsXEle, List<SalesInvoicesBodyData> summaryList, PendingsData pendingData)
        {
            foreach (XElement productEle in productsXEle.Elements())
            {
                SalesInvoicesBodyData dataWithoutChar = new SalesInvoicesBodyData(_viewModel);
                dataWithoutChar.Product = lh.GetMasterDataFromDataBaseUsingMstId(productEle.Attribute("ProductId").Value);
                // Stock balance is looked up for the product at the header's branch, location and
                // storage bin. The header selections must therefore be set before this runs, which
                // `btnGetPending_Click` enforces.
                dataWithoutChar.Balance = dataWithoutChar.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id,dataWithoutChar.Product);
                if (productEle.Attribute("ColorId") != null)
                {
                    dataWithoutChar.Color = lh.GetCommonMstData(productEle.Attribute("ColorId").Value);
                }
                if (productEle.Attribute("SizeId") != null)
                {
                    dataWithoutChar.Size = lh.GetCommonMstData(productEle.Attribute("SizeId").Value);
                }
                CommonMstData tempContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productEle.Attribute("ContraAccountId").Value);
                // The contra account from the element is accepted only if it is in
                // `ContraAccountList`. When validation yields Id 0, the header's contra account is
                // used instead.
                dataWithoutChar.ContraAccount = lh.ValidateWithGivenIdAndList(tempContraAccount, _viewModel.ContraAccountList);
                if (dataWithoutChar.ContraAccount.Id == 0)
                {
                    dataWithoutChar.ContraAccount = _viewModel._headerData.ContraAccount;
                }
                // Every row is marked as coming from a sales order and gets the voucher number and
                // pending Id of the single pending passed in.
                dataWithoutChar.PendingTypeId = Convert.ToInt32(PendingType.SalesOrder);
                dataWithoutChar.PendingVNo = pendingData.VoucherNo;
                if (productEle.Attribute("PendingQty") != null)
                {
                    dataWithoutChar.PendingQty = Convert.ToDecimal(productEle.Attribute("PendingQty").Value);
                }
                if (productEle.Attribute("PendingBalanceQty") != null)
                {
                    dataWithoutChar.PendingBalanceQty = Convert.ToDecimal(productEle.Attribute("PendingBalanceQty").Value);
                }
                dataWithoutChar.PendingId = pendingData.PendingId;
                if (productEle.Attribute("RouteId") != null)
                {
                    // The `RouteId` attribute is stored in the row's `Reason` field.
                    dataWithoutChar.Reason = lh.GetCommonMstData(productEle.Attribute("RouteId").Value);
                }
                dataWithoutChar.Unit = lh.GetCommonMstData(productEle.Attribute("UnitId").Value);
                dataWithoutChar.CF = Convert.ToDecimal(productEle.Attribute("CF").Value);
                dataWithoutChar.Qty = Convert.ToDecimal(productEle.Attribute("Qty").Value);
                dataWithoutChar.MRP = Convert.ToDecimal(productEle.Attribute("MRP").Value);
                dataWithoutChar.Rate = Convert.ToDecimal(productEle.Attribute("Rate").Value);
                // Derived amounts: with `Qty` 10, `MRP` 25 and `Rate` 20, `MRPAmount` is 250 and
                // `MRPMinusRate` is 5.
                dataWithoutChar.MRPAmount = dataWithoutChar.Qty * dataWithoutChar.MRP;
                dataWithoutChar.MRPMinusRate = dataWithoutChar.MRP - dataWithoutChar.Rate;
                dataWithoutChar.MRPAmountMinusGross = dataWithoutChar.MRPAmount - dataWithoutChar.Gross;
                dataWithoutChar.DiscRate = Convert.ToDecimal(productEle.Attribute("DiscRate").Value);
                dataWithoutChar.Disc = Convert.ToDecimal(productEle.Attribute("Disc").Value);
                dataWithoutChar.GrossMinusDisc = Convert.ToDecimal(productEle.Attribute("GrossMinusDisc").Value);
                dataWithoutChar.AssVal = Convert.ToDecimal(productEle.Attribute("AssVal").Value);
                if (productEle.Attribute("ServiceTaxRate") != null)
                {
                    dataWithoutChar.STRate = Convert.ToDecimal(productEle.Attribute("ServiceTaxRate").Value);
                }
                if (productEle.Attribute("ServiceTax") != null)
                {
                    dataWithoutChar.ST = Convert.ToDecimal(productEle.Attribute("ServiceTax").Value);
                }
                if (productEle.Attribute("EdCessRate") != null)
                {
                    dataWithoutChar.EdCessRate = Convert.ToDecimal(productEle.Attribute("EdCessRate").Value);
                }
                if (productEle.Attribute("EdCess") != null)
                {
                    dataWithoutChar.EdCess = Convert.ToDecimal(productEle.Attribute("EdCess").Value);
                }
                if (productEle.Attribute("SHEdCessRate") != null)
                {
                    dataWithoutChar.SHEdCessRate = Convert.ToDecimal(productEle.Attribute("SHEdCessRate").Value);
                }
                if (productEle.Attribute("SHEdCess") != null)
                {
                    dataWithoutChar.SHEdCess = Convert.ToDecimal(productEle.Attribute("SHEdCess").Value);
                }
                dataWithoutChar.VATRate = Convert.ToDecimal(productEle.Attribute("VATRate").Value);
                if (productEle.Attribute("CSTRate") != null)
                {
                    dataWithoutChar.CSTRate = Convert.ToDecimal(productEle.Attribute("CSTRate").Value);
                }
                if (productEle.Attribute("CST") != null)
                {
                    dataWithoutChar.CST = Convert.ToDecimal(productEle.Attribute("CST").Value);
                }
                dataWithoutChar.Executive = lh.GetCommonMstData(productEle.Attribute("ExecutiveId").Value);
                dataWithoutChar.LineInfo = productEle.Attribute("LineInfo").Value;
                summaryList.Add(dataWithoutChar);
            }
            return summaryList;
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }
        /// <summary>
        /// Splits the copy voucher text into series and number with `vsd`. Blank text does nothing
        /// and shows no message. An empty series, an empty number, or a number that
        /// `Convert.ToInt32` cannot parse each produce an error message.
        /// </summary>
        private void ValidCopyVNo() // To validate Copy Voucher No
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] FullVNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = FullVNo[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string voucherNoStr = FullVNo[1];
                        if (!string.IsNullOrEmpty(voucherNoStr))
                        {
                            // A non-numeric part such as "12A" makes `Convert.ToInt32` throw. The
                            // catch below turns that into "Invalid Voucher Number."
                            Int32 voucherNo_Copy = Convert.ToInt32(FullVNo[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy); // Copy Fill mechanism with getting TransactionsData of Given VNo. 
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Invalid Voucher Series.");
                }
            }
        }
        /// <summary>
        /// Loads the stored data of another voucher, identified by its series and number, and fills
        /// this form from it. An empty result is reported as an invalid voucher number, and any
        /// exception, including malformed XML, is shown as a message.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, Int32 voucherNo_Copy) // To do Copy VNo Fill Mechanism
        {
            try
            {
                string transactionDetainsTable = ch.GetCopyVNoData(_sifmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy); // TransactionsTable Gets
                if (!string.IsNullOrEmpty(transactionDetainsTable))
                {
                    XElement transactionDetainsXEle = XElement.Parse(transactionDetainsTable);
                    bool showClearDataMessage = true;
                    // More than one row means the body holds real rows besides the trailing empty
                    // row. Only then is clearing considered.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            // Outside edit mode, the user is asked whether to clear. Answering No
                            // passes `false` on to the fill, which receives that choice as a flag.
                            if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                            {
                                showClearDataMessage = false;
                            }
                        }
                        else
                        {
                            // In edit mode, no question is asked. Edit mode is simply left, so the
                            // copied data becomes a new voucher.
                            editMode = false;
                        }
                    }
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(transactionDetainsXEle, showClearDataMessage, false);// Controls Value Filling Mechanism
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// A date change discards pending-linked data, using the same routine as a branch or party
        /// change.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BodyClearingValues();
        }

        /// <summary>
        /// A new location refreshes the storage, damaged and return bin lists, and
        /// `BodyClearingValues` then runs.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
            GetDamagedBinsList();
            GetReturnBinsList();
            BodyClearingValues();
        }

        private void BodyClearingValues()
        {
        }

        /// <summary>
        /// A branch change first discards pending-linked data, then reloads the branch's locations.
        /// A null branch or an Id of 0 gives an empty location list.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0) { _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id); }
            else { _viewModel.LocationList = new List<CommonMstData>(); }
            comboLocation.ItemsSource = _viewModel.LocationList;
            // The bin lists are refreshed after the location list is rebound, so they follow the
            // newly loaded locations.
            GetStorageBinsList();
            GetDamagedBinsList();
            GetReturnBinsList();
            BodyClearingValues();

            // With branch-wise financial accounts enabled, the contra account choices are reloaded
            // for the branch as a party list that includes cash and bank accounts.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PartyWise, MasterType.PartyWise, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        /// <summary>
        /// Lets the user pick a workbook and imports from it. A cancelled dialog or empty path does
        /// nothing. Sheets are matched to tabs by exact name against the headers of the body,
        /// damages and returns tabs, and sheets with other names are ignored.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string openingFilePath = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(openingFilePath))
                {
                    // A separate Excel instance is started through COM interop. It is closed only
                    // by the `Close` and `Quit` calls below.
                    Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook book = xlApp.Workbooks.Open(openingFilePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in book.Worksheets)
                    {
                        if (sheet.Name == tiBody.Header.ToString()) //Body or Product Tab
                        {
                            Microsoft.Office.Interop.Excel.Worksheet sheetBody = (Microsoft.Office.Interop.Excel.Worksheet)book.Sheets[tiBody.Header.ToString()];
                            // `UsedRange` covers only the sheet's used cells. The fill methods
                            // therefore treat the first used row as the heading row.
                            Microsoft.Office.Interop.Excel.Range range = sheetBody.UsedRange;
                            FillingValuesToBody(range);
                        }
                        if (sheet.Name == tiDamages.Header.ToString()) // Damages Tab
                        {
                            Microsoft.Office.Interop.Excel.Worksheet sheetBody = (Microsoft.Office.Interop.Excel.Worksheet)book.Sheets[tiDamages.Header.ToString()];
                            Microsoft.Office.Interop.Excel.Range range = sheetBody.UsedRange;
                            FillingValuesofTheDamagesBody(range);
                        }
                        if (sheet.Name == tiReturns.Header.ToString()) // Returns Tab
                        {
                            Microsoft.Office.Interop.Excel.Worksheet sheetBody = (Microsoft.Office.Interop.Excel.Worksheet)book.Sheets[tiReturns.Header.ToString()];
                            Microsoft.Office.Interop.Excel.Range range = sheetBody.UsedRange;
                            FillingValuesofTheReturnsBody(range);
                        }
                    }
                    // The workbook is closed with `true` as its save-changes argument, and then
                    // the Excel instance is quit.
                    book.Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    xlApp.Quit();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from opening, reading or filling are shown to the user as an
                // exception message.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }
    }
}

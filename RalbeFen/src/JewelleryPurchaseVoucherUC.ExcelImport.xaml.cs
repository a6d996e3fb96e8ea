/*
 * Imports a jewellery purchase voucher from an Excel workbook through Office interop, and checks
 * an imported voucher before it is accepted. ImportFromExcelProcess opens the chosen file and
 * routes each worksheet by name to one of three fill methods. Each fill method clears its grid's
 * view-model collection and reads rows through the ih helper. It keeps only rows that pass a
 * filter, appends one blank row and refreshes that grid's totals. ImportValidation then checks the
 * header, the body rows and duplicate products, in that order, and stops at the first failure with
 * a message.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseVoucherUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseVoucherUC : UserControl, ITransaction
    {
        /// <summary>
        /// Each worksheet is routed by its name: the sheet named like the item grid fills the item
        /// lines, "dgBody1" fills the charges and deductions, and "dgBody2" fills the payments. A
        /// sheet with any other name is skipped; the workbook is closed in the finally block.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            Microsoft.Office.Interop.Excel.Application xlApp = null;
            Microsoft.Office.Interop.Excel.Workbook xlWorkbook = null;
            try
            {
                // When the dialog returns null or an empty name nothing is opened, and the finally
                // block finds both interop references null and does nothing.
                var filename = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(filename))
                {
                    xlApp = new Microsoft.Office.Interop.Excel.Application();
                    xlWorkbook = xlApp.Workbooks.Open(filename);

                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in xlWorkbook.Worksheets)
                    {
                        // The item sheet is matched to the item grid control's Name by exact,
                        // case-sensitive string equality.
                        if (sheet.Name == dgBody.Name.ToString())
                        {
                            var Sheetdata = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.Sheets[dgBody.Name.ToString()];
                            var range = Sheetdata.UsedRange;
                            FillingValuesToBody(range, filename, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody1")
                        {
                            var Sheetdata = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.Sheets["dgBody1"];
                            var range = Sheetdata.UsedRange;
                            FillingValuesToChargesDeductionsBody(range, filename, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody2")
                        {
                            var Sheetdata = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.Sheets["dgBody2"];
                            var range = Sheetdata.UsedRange;
                            FillingValuesToPaymentsBody(range, filename, sheet.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and not rethrown, so sheets filled before the failing one keep
                // their imported rows.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            finally
            {
                // The nested try/finally lets Quit run even if Close throws; Close(false) discards
                // any changes to the workbook.
                try
                {
                    if (xlWorkbook != null)
                        xlWorkbook.Close(false, Type.Missing, Type.Missing);
                }
                finally
                {
                    if (xlApp != null)
                        xlApp.Quit();
                }
            }

        }

        private void FillingValuesToPaymentsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // The collection is cleared first, so if no rows come back the grid keeps only the
            // blank row added below.
            _viewModel._paymentsDataSource.Clear();
            PaymentsUC local = GetPaymentsUC();
            // The payments control's grid and an empty PaymentsData template are passed, with null
            // where the charges import passes a constructor-argument array.
            var sk = ih.GetDataFromExcel(fileName, range, local.dgBody, new PaymentsData(), null, sheetName).Cast<PaymentsData>().ToList();
            // Rows without an account or with a zero or negative Amount are dropped; for example,
            // a row with account Id 7 and Amount 0 is not kept.
            if (sk != null && sk.Count > 0)
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(sk.Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            
            // A blank row is appended even when nothing was imported.
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();
        }

        private void FillingValuesToChargesDeductionsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC local = GetChargesDeductionsUC();
            // The template row and the argument array (current time, 0m, an empty CommonMstData,
            // an empty string) are passed to the helper that builds rows from the sheet.
            var skr = ih.GetDataFromExcel(fileName, range, local.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate,
                       _viewModel._headerData.TaxClass, "2"), new object[] { DateTime.Now, 0m, new PrivoLia.CommonMstData(), string.Empty }, sheetName).Cast<ChargesDeductionData>().ToList();
            if (skr != null && skr.Count > 0)
            {
                // Select is used only for its side effect and ToList forces it to run; each
                // imported row's rate, date and tax class are overwritten with the header's values
                // and its type is set to "2".
                skr.Select(x => { x.ExchangeRate = _viewModel._headerData.ExchangeRate; x.Date = _viewModel._headerData.Date; x.TaxClass = _viewModel._headerData.TaxClass; x.TransactionType = "2"; return x; }).ToList();
                // A row is kept when it has an account and either side is positive; for example,
                // Charges 0 with Deductions 5 is kept, and 0 with 0 is dropped.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(skr.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            // The blank trailing row is built from the same header values as the template.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            _viewModel.UpdateChargedDeductionsSummary();
        }

        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            var sj = new List<JewelleryOpeningStockBodyData>();
            // The header branch and the sales-account type are passed in both cases; the option
            // only chooses which account group goes with them.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                sj = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new JewelleryOpeningStockBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.SalesAccount)).Cast<JewelleryOpeningStockBodyData>().ToList();
            else
                sj = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new JewelleryOpeningStockBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.SalesAccount)).Cast<JewelleryOpeningStockBodyData>().ToList();

            // Rows lacking a product or with Qty of zero or less are discarded.
            if (sj != null && sj.Count > 0)
                _viewModel._bodyDataSource = new ObservableCollection<JewelleryOpeningStockBodyData>(sj.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());

            // ImportBodyValidation treats this last row as a placeholder and does not check it.
            _viewModel._bodyDataSource.Add(new JewelleryOpeningStockBodyData(_viewModel));

            if (!LoginUserOptions.EnableProductWiseSalesAccounts)
            {
                // With product-wise sales accounts off, every row, the blank one included, takes
                // the header's contra account; ToList forces the side-effecting Select to run.
                _viewModel._bodyDataSource.Select(x => { x.ContraAccount = _viewModel._headerData.ContraAccount; return x; }).ToList();
            }

            // Setting the source to null first makes the grid rebind even when the same collection
            // instance is assigned.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Footer totals are recomputed from the replaced rows.
            _viewModel.UpdateFooterData();
        }

        private bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    // A true result lets validation pass; false shows the duplicate-products
                    // message.
                    if (_viewModel.DoNotAllowDuplicateProducts())
                        return true;
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                        return false;
                    }

                }
                else
                    return false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
                return false;
            }
        }

        private bool ImportBodyValidation()
        {
            bool isValid = false;
            // More than one row is needed because the last row is the blank placeholder, so at
            // least one real row must exist.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                int count = 0;
                foreach (JewelleryOpeningStockBodyData dgItem in _viewModel._bodyDataSource)
                {
                    count++;
                    // The last row is skipped; with 3 rows, only rows 1 and 2 are checked.
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        // Party, contra account and product must have positive Ids, and Qty and
                        // Gold must be positive.
                        if (dgItem.Party.Id > 0 && dgItem.ContraAccount.Id > 0 && dgItem.Product.Id > 0 && dgItem.Qty > 0 && dgItem.Gold > 0)
                        {
                            MstBaseUnitData dc = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dgItem.Product.Id);
                            // Barcode/RMA checks run only when RMA is on, a row-wise barcode
                            // option is on, and the product's serial-number flag passes the
                            // all-types check.
                            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                                && _viewModel.bvh.ValidationForAllBarcodeTypes(dc.IsSerialNoProduct))
                            {
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(dc.IsSerialNoProduct) && dgItem.IsUnique.Equals(1))
                                {
                                    // Unique rows need one RMA entry per unit; for example, Qty 3
                                    // needs exactly 3 entries.
                                    if (dgItem.Qty == dgItem.RMADataSource.Count)
                                        isValid = true;
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Other barcode rows need exactly one RMA entry.
                                    if (dgItem.RMADataSource.Count == 1)
                                        isValid = true;
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                        return false;
                                    }
                                }
                            }
                            else
                                isValid = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter required fields in body.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter at least one row in body.");
                return false;
            }
            // This is reached only after every checked row has set isValid, so it returns true
            // here.
            return isValid;
        }

        private bool ImportHeaderValidation()
        {
            // The null checks come first so that reading Id cannot throw; branch, location and
            // storage bin all need positive Ids.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Location != null && _viewModel._headerData.StorageBin != null)
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                    return true;

            return false;
        }
    }
}

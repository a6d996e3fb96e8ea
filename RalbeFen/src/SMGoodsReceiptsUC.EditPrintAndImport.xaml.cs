/*
 * Assembles the XML that saves one imported goods-receipt bill, validates header, body and EAN
 * codes, and runs the print, design-print, delete, edit, reprint and import-mode flows of the
 * goods-receipts screen. The delete, edit and reprint flows share one pattern: work out a voucher
 * series, show a modal dialog, check the chosen series and number, query the SP_VouTransGRIBEntry
 * procedure through dch, and load the result into _viewModel. The fields _voucherSeries,
 * voucherNo, editMode and editedVoucherNo are shared state. The edit, reprint and save paths set
 * them, and GetXElementForSave and PrintMechanism read them, so the order of calls matters. Import
 * mode moves header fields into the body grid, and saving then builds one "Trans" element per
 * group of rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

using System.Xml.Linq;
using System.IO;

using GarlaRex.Helpers;
using GarlaRex;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using ValdaVio;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class SMGoodsReceiptsUC : UserControl
    {
        #region General Methods

        /// <summary>
        /// Builds the "Trans" element for one group of imported rows; filterList[0] supplies the
        /// header values and the RefBillNo used to pick charges, so the list must contain at least
        /// one row.
        /// </summary>
        private XElement GetXElementForSave(List<SMPurchaseBodyData> filterList)
        {
            XElement SubTrans = new XElement("Trans");

            
                // In a new entry the current login user is stamped as TransactedUser; in edit mode
                // the value already loaded into the header is kept.
                if (!editMode)
                    _viewModel._headerData.TransactedUser = LoginUserSession._userName;
                // The series is worked out from the date and the branch, party, executive, voucher
                // type and contra account series texts, with the previous _voucherSeries passed in
                // last; the result overwrites the field that PrintMechanism later copies into the
                // header.
                _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(
                                                _fmData.MenuItemId,
                                                _viewModel._headerData.Date,
                                                _viewModel._headerData.Branch.VoucherSeriesText,
                                                _viewModel._headerData.Party.VoucherSeriesText,
                                                _viewModel._headerData.Executive.VoucherSeriesText,
                                                _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                _viewModel._headerData.ContraAccount.VoucherSeriesText,
                                                string.Empty, 0, _voucherSeries);

                // Built in every case, but added to SubTrans only when not in edit mode;
                // editedVoucherNo and editMode are the values EditProcess set.
                XElement voucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);
                XElement headerData = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
                XElement productsData = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
                XElement pendingBalanceData = _viewModel.GetPendingBalanceDataXElementForImportSave(filterList);
                XElement stockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);
                XElement stockValuationData = _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList);
                XElement taxAccountsData = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);
                // Only charges and deductions whose RefBillNo matches the first row's bill number
                // belong to this bill, so each imported bill carries its own charges.
                List<SMChargesAndDeductionsData> chargesDeductions = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
                XElement summaryData = _viewModel.GetSummaryDataXElementForImportSave(filterList);
                // The ledger element gets the filtered charges before the extra row below is
                // appended, so that appended row reaches only chargesDeductionData.
                XElement ledgerData = _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList,chargesDeductions);
                // When two or more charges matched, one more SMChargesAndDeductionsData row is
                // added to this local list; with zero or one match nothing is appended.
                if (chargesDeductions.Count >1)
                chargesDeductions.Add(new SMChargesAndDeductionsData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "1"));

                XElement chargesDeductionData = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId,chargesDeductions);

                // Child order is fixed: in edit mode the voucher element is left out and
                // headerData comes first; a new save puts voucherData ahead of the same nine
                // elements.
                if (editMode)
                {
                    SubTrans.Add(headerData, productsData, pendingBalanceData,
                    ledgerData, stockLedgerData, stockValuationData, taxAccountsData, summaryData, chargesDeductionData);
                }
                else
                {
                    SubTrans.Add(voucherData, headerData, productsData, pendingBalanceData,
                        ledgerData, stockLedgerData, stockValuationData, taxAccountsData, summaryData, chargesDeductionData);
                }
                // The empty "Data" placeholder is replaced at once by the barcode element from the
                // view model.
                XElement barcodeData = new XElement("Data");
                barcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForInputImport(filterList);
                // Stays an empty "Data" element unless barcodeInstNo is positive, so SubTrans
                // always ends with two more children; for example barcodeInstNo 5 gives
                // MaxInstNoData with MaxInstNo="5".
                XElement maxInstNoData = new XElement("Data");
                if (barcodeInstNo > 0)
                {
                    maxInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                }

                SubTrans.Add(barcodeData, maxInstNoData);
                
           

            return SubTrans;
        }
        
        /// <summary>
        /// Checks the import header first and checks the body only when the header passes; each
        /// failure shows its own message, and the result is true only when both checks pass.
        /// </summary>
        private bool ImportValidation()
        {
            if (_viewModel.ImportHeaderValidation())
            {
                if (_viewModel.ImportBodyValidation())
                {

                    return true;

                }

                else
                {

                    msh.MessageBox(MessageType.Message, "Please enter the required fields in body.");

                    return false;
                }

            }
            else
            {


                msh.MessageBox(MessageType.Message, "Please enter required fields in Header.");

                return false;
            }
        }

        /// <summary>
        /// Same header-then-body order as ImportValidation, but it uses the normal transaction
        /// checks of the view model and is public for callers outside this part.
        /// </summary>
        public bool ValidTransaction()
        {
            bool HeaderValidation = _viewModel.DoHeaderTransactionValidation();
            if (HeaderValidation)
            {
                bool BodyValidation = _viewModel.DoBodyTransactionValidation();
                if (BodyValidation)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter the required fields in body.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter the required fields in Header.");

            }
            return false;
        }


        /// <summary>
        /// Sends every body row to the database for an EAN check, then marks duplicate rows with a
        /// tooltip and an asterisk. It returns true only when the server reply has no comma and no
        /// row ends up marked. An empty reply, a comma-separated reply or any exception gives
        /// false.
        /// </summary>
        private bool EANCodeValidation()
        {
            try
            {
                XElement Barcode = new XElement("Barcode");
                // Row numbers start at 1, so a row number the server sends back maps to list index
                // r - 1; for example "3" marks _bodyDataSource[2].
                int rno = 0;
                foreach (SMPurchaseBodyData bodyData in _viewModel._bodyDataSource)
                {
                    rno++;
                    // The storage bin comes from the header and is the same for every row; the
                    // other attributes come from the row itself.
                    XElement BarcodeData = new XElement("BarcodeData",
                                                               new XAttribute("RNo", rno),
                                                               new XAttribute("Barcode", bodyData.Barcode),
                                                               new XAttribute("EANCode", bodyData.ENCode),
                                                               new XAttribute("PLUCode", bodyData.PLUCode),
                                                               new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                                               new XAttribute("ProductId", bodyData.Product.Id),
                                                               new XAttribute("MRP", bodyData.MRP),
                                                               new XAttribute("SalesRate", bodyData.SalesPrice),
                                                               new XAttribute("SDiscRate", bodyData.SalesDiscount),
                                                               new XAttribute("ExpiryDate", bodyData.ExpiryDateAsyyyyMMdd)
                                                              );
                    Barcode.Add(BarcodeData);

                }



                // The reply is read only as text: empty means nothing to process, a comma means a
                // list of row numbers, and anything else leads to the local duplicate check.
                string result = dch.GetResultFromDataBase(SPName.SP_VouTransGRIBEntry.ToString(), Barcode, TransType.BarcodeValidation.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // Old marks are cleared before new ones are set, so rows flagged on a previous
                    // run do not stay flagged.
                    foreach (SMPurchaseBodyData data in _viewModel._bodyDataSource)
                    {
                        data.ToolTip = string.Empty;
                        data.ErrorLabel = string.Empty;
                    }

                    // With a reply such as "0,2,5", rows 2 and 5 (indices 1 and 4) are marked and
                    // "0" entries are skipped; this branch never returns true, so any comma reply
                    // blocks the save.
                    if (result.Contains(','))
                    {
                        string[] res = result.Split(',');
                        foreach (string r in res)
                        {
                            if (r != "0")
                            {
                                _viewModel._bodyDataSource[Convert.ToInt32(r) - 1].ToolTip = "EANCode already exists";
                                _viewModel._bodyDataSource[Convert.ToInt32(r) - 1].ErrorLabel = "*";
                            }
                        }


                    }

                    else
                    {
                        // Without a comma in the reply, duplicates are looked for within the grid
                        // itself, starting from rows that have an EAN code and are not yet marked.
                        foreach (SMPurchaseBodyData eanCodedata in _viewModel._bodyDataSource)
                        {
                            if (!string.IsNullOrEmpty(eanCodedata.ENCode) && string.IsNullOrEmpty(eanCodedata.ToolTip))
                            {
                                // A duplicate shares the trimmed EAN code but differs in at least
                                // one of product, MRP, sales price, sales discount or expiry date;
                                // rows equal in all of these may share a code, and the row never
                                // matches itself.
                                List<SMPurchaseBodyData> eanDuplicateData = _viewModel._bodyDataSource.Where(x => x.ENCode.Trim().Equals(eanCodedata.ENCode.Trim()) &&
                                                                        !(x.Product.Id.Equals(eanCodedata.Product.Id) &&
                                                                        x.MRP.Equals(eanCodedata.MRP) &&
                                                                        x.SalesPrice.Equals(eanCodedata.SalesPrice) &&
                                                                        x.SalesDiscount.Equals(eanCodedata.SalesDiscount) &&
                                                                        x.ExpiryDate.Equals(eanCodedata.ExpiryDate))).ToList();

                                // Only the other rows are marked, not eanCodedata. For example,
                                // two rows with EAN "123" and the same product but MRP 50 and 55:
                                // visiting the MRP 50 row marks the MRP 55 row, and that row is
                                // then skipped because its tooltip is no longer empty.
                                if (eanDuplicateData != null && eanDuplicateData.Count() > 0)
                                {

                                    foreach (SMPurchaseBodyData data in eanDuplicateData)
                                    {
                                        data.ToolTip = "EANCode already exists";
                                        data.ErrorLabel = "*";
                                    }
                                }
                            }
                        }

                        //to find the tooltip is empty
                        if (_viewModel._bodyDataSource.Where(x => string.IsNullOrEmpty(x.ToolTip)).Count() == _viewModel._bodyDataSource.Count())
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            // Reached after an empty reply, a comma reply, any marked row, or an exception
            // swallowed by the empty catch.
            return false;
        }
        #endregion

        #region General Functions

        /// <summary>
        /// This func showing the focus on recently added product
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (dgBody != null)
                {
                    DataGridCell productCell = null;
                    UserControl userControl = new UserControl();
                    int productColumnIndex = 0;
                    // Starts from the first column, and the loop below stops at the first column
                    // that is both visible and read-only; if none qualifies, the index ends at
                    // Columns.Count.
                    DataGridColumn column = dgBody.Columns[0];
                    for (productColumnIndex = 0; productColumnIndex < dgBody.Columns.Count; productColumnIndex++)
                    {
                        column = dgBody.Columns[productColumnIndex];

                        if (column != null && column.Visibility == Visibility.Visible && column.IsReadOnly)
                        {
                            break;
                        }
                    }

                    int rowIndex = index;
                    // The caller's index is used directly as the row, so it has to be a valid row
                    // of dgBody for a cell to come back.
                    productCell = DataGridHelper.GetCell(dgBody, rowIndex, productColumnIndex);

                    if (productCell != null)
                    {
                        productCell.Focus();
                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            // Scrolling happens only when the grid has both a current item and a
                            // current column; the outer scroll viewer is set to offset 1 before
                            // the grid brings the current cell into view.
                            svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }
                }
            }

            catch (Exception exception)
            {
                // Errors are shown as a report message and are not passed on to the caller.
                msh.MessageBox(MessageType.ReportError, exception.Message);
            }
        }

        #endregion

        #region Clearing The Transaction Values
        private void ClearingTheTransactionValues()
        {
            // The body is cleared first and the barcode properties panel is reset second; only
            // these two are reset here.
            ClearingAccountsBodyValues();
            ClearBarcodePropertiesPanel();
        }


        private void ClearBarcodePropertiesPanel()
        {
            // A new properties object replaces the old one, so wpCalculation has to be rebound to
            // it or it would keep showing the old values.
            _viewModel._barcodePrpertiesData = new SMPurchaseBarcodePropertiesData(_viewModel);
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
        }
        /// <summary>
        /// This function clears the values in the accounts datagrid for new entry
        /// </summary>
        private void ClearingAccountsBodyValues()
        {           

            // After the view model clears, ItemsSource is set again so the grid shows whatever
            // collection the view model holds now.
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            // Focus moves to the body grid only for new entries; in edit mode the loaded rows are
            // left as they are.
            if (!editMode)
            {
                ch.GotFocusToBodyDataGrid(dgBody);
            }
        }


        #endregion

        #region Reset Transaction

        private void RefreshTransaction()
        {
            // Reset is handed to ch together with _fmData, which identifies the menu item to
            // reopen.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        #endregion

        #region Print


        private void PrintTransaction()
        {
            // Printing runs only after a successful save, so the voucher series and number set
            // while saving are the ones printed; variation 1 marks a normal print.
            if (this.TransSaveProcess())
            {
                if (PrintMechanism(1))
                    RefreshTransaction();
            }
        }

        /// <summary>
        /// printVariation is 1 when called after a save and 2 when called from a reprint; it is
        /// passed unchanged to PrintProcess.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool isPrinted = false;
            // Whenever the charges list has rows, its last row is removed before the list goes to
            // the printer.
            if(_viewModel._chargesDeductionDataSource.Count > 0)
            _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count-1);
            var datalist = new List<PrintingDataObjects>();
            // The same body collection is sent under two names, "Goods Receipts" and "Body1";
            // PrintDesignTransaction uses the same three names, so they must stay in step.
            datalist.Add(new PrintingDataObjects() { Name = "Goods Receipts", ObjList = _viewModel._bodyDataSource });
            datalist.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            datalist.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });


           
            // The header takes its series and number from the _voucherSeries and voucherNo fields,
            // which a save or ReprintMechanism has set; VoucherSeriesNo is the joined display
            // string.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            // In email mode the print helper is told to mail the output to the party's email,
            // labelled with the joined voucher number.
            if (sendEmail)
            {
                nph._emailPrintHelper = true;
                nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                nph._toMailId = _viewModel._headerData.PartyEmail;
            }
            isPrinted = nph.PrintProcess(_viewModel._headerData, datalist, _viewModel._footerData, true, printVariation);



            // A successful print resets the screen for the next entry.
            if (isPrinted)
            {
                RefreshTransaction();
            }
            return isPrinted;
        }

        /// <summary>
        /// Sends empty template objects instead of transaction data to the design tool, in
        /// landscape mode, under the same names that PrintMechanism uses.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> datalist = new List<PrintingDataObjects>();
            datalist.Add(new PrintingDataObjects() { Name = "Goods Receipts", Obj = new SMPurchaseBodyData(_viewModel) });
            datalist.Add(new PrintingDataObjects() { Name = "Body1", Obj = new SMPurchaseBodyData(_viewModel) });
            // The charges template uses ChargesDeductionData with "2", while the save path appends
            // SMChargesAndDeductionsData with "1".
            datalist.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "2") });

            npdh.PrintDesignProcess(new SMPurchaseHeaderData(_viewModel), datalist, new SMPurchaseSummaryData(_viewModel), PrintMode.Landscape.ToString());
        }

        #endregion

        #region Delete Mechanism


        private void DeleteMechanism()
        {

            // Unlike the save path, the party and contra account series texts are left blank here,
            // so the series depends only on date, branch, executive and voucher type.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(
                                                    _fmData.MenuItemId,
                                                    _viewModel._headerData.Date,
                                                    _viewModel._headerData.Branch.VoucherSeriesText,
                                                    string.Empty,
                                                    _viewModel._headerData.Executive.VoucherSeriesText,
                                                    _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                    string.Empty,
                                                    string.Empty, 0, _voucherSeries);

            NewDeleteTransactionWindow ndt = new NewDeleteTransactionWindow(_voucherSeries, _viewModel._headerData.DateAsString, _fmData.MenuItemId);
            ndt.txtVoucherNo.Focus();
            // The dialog is modal; only an OK click moves on to the checks for the chosen series
            // and number.
            ndt.cwin.ShowDialog();
            if (ndt.cwin.OKClicked)
            {
                DeleteMechanism(ndt.VoucherSeries, ndt.VoucherNo);
            }
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A number of zero or less, or an empty series, reopens the dialog; the user can keep
            // retrying until they cancel.
            if ((deleteVoucherNo > 0) && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // Deletion is refused when products from this receipt have already been sold or
                // used, and ValidationForSuperMarketInputQtyEditAndDelete shows the message for
                // that case.
                if (ValidationForSuperMarketInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                {
                    int deletionOTPResult = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SP_VouTransGRIBEntry.ToString());
                    // A result of 3 from the deletion process reopens the delete dialog; any other
                    // result resets the screen.
                    if (deletionOTPResult == 3)
                        DeleteMechanism();
                    else
                        RefreshTransaction();
                }

            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Asks the database whether stock from the voucher was used after its date. A reply of "1"
        /// shows a message with delOredit inserted (for example "You can't delete this transaction
        /// ...") and gives false. Any other non-empty reply gives true, and an empty reply gives
        /// false with no message.
        /// </summary>
        private bool ValidationForSuperMarketInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string vsvn = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement Voucher = new XElement("Voucher",
                                            new XElement("VoucherData",
                                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                        new XAttribute("VoucherNo", vsvn)
                                                        ));
            string result = dch.GetResultFromDataBase(SPName.Sp_GetSMInputQutyDataAfterCurrDate.ToString(), Voucher, TransType.GetSMInputQutyDataAfterCurrDate.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "1")
                {
                    msh.MessageBox(MessageType.Message, "You can't "+delOredit+" this transaction " + vsvn + " because some of the products were sold or used.");
                    return false;
                }
                else
                    return true;

            }
            else
                return false;
        }

        #endregion

        #region Edit Mechanism


        public void EditTransaction()
        {

            // The series is worked out the same way as in DeleteMechanism and shown as the default
            // in the edit dialog.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(
                                                    _fmData.MenuItemId,
                                                    _viewModel._headerData.Date,
                                                    _viewModel._headerData.Branch.VoucherSeriesText,
                                                    string.Empty,
                                                    _viewModel._headerData.Executive.VoucherSeriesText,
                                                    _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                    string.Empty,
                                                    string.Empty, 0, _voucherSeries);

            NewEditTransactionWindow net = new NewEditTransactionWindow(_voucherSeries, true);
            net.txtVoucherNo.Focus();
            net.cwin.ShowDialog();
            if (net.cwin.OKClicked)
            {
                EditMechanism(net.VoucherSeries, net.VoucherNo);
            }

        }

        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // Same guard as the delete path: invalid input reopens the edit dialog.
            if ((editVoucherNo > 0) && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string vs = editVoucherSeries;
                int vn = editVoucherNo;
                // The checks run in order: the voucher id must be valid, valid against invoices,
                // not cancelled, and have no executed pendings. Each failure ends with a message
                // or the linked-transaction window.
                if (ch.GivenIdIsValid(vs, vn, _fmData.MenuItemId))
                {
                    if (ch.GivenIdIsValidAgainstInvoice(vs, vn, _fmData.MenuItemId))
                    {
                        if (ch.CheckForVoucherCancellation(vs, vn, _fmData.MenuItemId))
                        {
                            // Zero means no pending entries have been carried out; otherwise the
                            // linked-transaction window is created for the joined voucher number
                            // and the body is cleared.
                            int isExecuted = ch.CheckPendingsExecuted(vs, vn, _fmData.MenuItemId);
                            if (isExecuted == 0)
                            {
                                // An OTP has to be formed before the voucher is loaded; if it is
                                // not, nothing more happens.
                                bool isOtpFormed = ch.GenerateOTPForDeletionOrEditionProcess(vs, vn, _fmData, false, _viewModel._headerData, _viewModel._footerData);
                                if (isOtpFormed)
                                {
                                    DoEditMechanism(vs, vn);
                                }
                            }
                            else
                            {
                                string vsvn = vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsvn, true, _fmData.MenuItemId);
                                _viewModel.ClearingAccountsBodyValues();
                            }
                        }
                        else
                        {
                            string vsvn = vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            msh.MessageBox(MessageType.Message, "Transaction '" + vsvn + "' is Cancelled");
                        }
                    }
                    else
                    {
                        string vsvn = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsvn, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string vsvn = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                    msh.MessageBox(MessageType.Message, "Transaction '" + vsvn + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }

        }

        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                // A non-empty result means EditProcess has already loaded the voucher. An empty
                // one leaves edit mode and reopens the dialog after EditProcess has shown its
                // message.
                string jsonString = this.EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(jsonString))
                {
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }

            catch (Exception exception)
            {
                msh.MessageBox(MessageType.ReportError, exception.Message);
            }
        }

        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // The voucher is identified by menu item, series (VS) and number (VN) and read through
            // the Generic transaction type of the same procedure that the EAN check uses.
            XElement Voucher = new XElement("Voucher",
                                            new XElement("VoucherData",
                                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                        new XAttribute("VS", voucherSeries_Edit),
                                                        new XAttribute("VN", voucherNo_Edit)
                                                        ));

            string jsonString = dch.GetResultFromDataBase(SPName.SP_VouTransGRIBEntry.ToString(), Voucher, TransType.Generic.ToString());
            if (!string.IsNullOrEmpty(jsonString))
            {
                ClearingTheTransactionValues();
                // Although named jsonString, the reply is parsed as XML; a reply that is not
                // well-formed throws, and DoEditMechanism's catch reports it.
                XElement resultXml = XElement.Parse(jsonString);
                // editMode is set before filling because the fill call receives it and
                // GetXElementForSave later reads it to leave out voucherData.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXml, true, editMode);
                // After the fill the branch, contra account and party combos are bound again, and
                // the branch is locked so it cannot change during an edit.
                ReassignPartyMstDataItemsSources();
                comboBranch.IsEnabled = false;
                HideButtonsAtEditMode();
                // Stored for GetXElementForSave, which passes it into the voucher data of the
                // save.
                editedVoucherNo = voucherNo_Edit;

                //To Set Label For Voucher No
                string editVoucherNo = _viewModel.tvH.GetEditedVoucherVS(resultXml);
                _viewModel._headerData.LastVNo = editVoucherNo;
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                string[] vsvnarr = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(editVoucherNo);
                editedVoucherSeries = vsvnarr[0];
                // Called after loading so that the product rule applies to the rows just loaded.
                _viewModel.DoNotAllowDuplicateProducts();
            }
            else
            {

                msh.MessageBox(MessageType.Message, "Please enter valid Voucher No.");

                editMode = false;
            }

            return jsonString;

        }


        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        private void HideButtonsAtEditMode()
        {

        }

        #endregion

        #region ReprintMechanism


        public bool ReprintTransaction()
        {
            // The dialog opens with focus on the series box; only an OK click leads to a reprint.
            ReprintWindow rw = new ReprintWindow(Convert.ToInt32(_fmData.MenuItemId));
            rw.txtVoucherSeries.Focus();
            rw.cwin.ShowDialog();
            if (rw.cwin.OKClicked)
            {
                ReprintMechanism(rw.VoucherSeries, rw.VoucherNo);

            }
            // Always returns true, whether or not anything was printed.
            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if ((reprintVoucherNo > 0) && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string vs = reprintVoucherSeries;
                int vn = reprintVoucherNo;

                // These fields are set before printing because PrintMechanism copies
                // _voucherSeries and voucherNo into the header.
                _voucherSeries = vs;
                voucherNo = vn;
                DoReprintMechanism(vs, vn);
            }
            else
            {
                ReprintTransaction();
            }

        }

        /// <summary>
        /// Loads a voucher with the same query as EditProcess and prints it as variation 2. An
        /// empty reply shows a message, reopens the dialog and returns false; an exception is
        /// reported and returns false.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {

                XElement Voucher = new XElement("Voucher",
                                                new XElement("VoucherData",
                                                            new XAttribute("MenuItemId", Convert.ToInt32(_fmData.MenuItemId)),
                                                            new XAttribute("VS", voucherSeries_Reprint),
                                                            new XAttribute("VN", voucherNo_Reprint)
                                                            ));

                string jsonString = dch.GetResultFromDataBase(SPName.SP_VouTransGRIBEntry.ToString(), Voucher, TransType.Generic.ToString());
                if (!string.IsNullOrEmpty(jsonString))
                {
                    // Only the body is cleared here; the barcode properties panel is not reset as
                    // it is in EditProcess.
                    ClearingAccountsBodyValues();
                    XElement resultXml = XElement.Parse(jsonString);
                    // The current editMode is passed unchanged, since a reprint does not enter
                    // edit mode.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXml, true, editMode);
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter valid Voucher No");
                    ReprintTransaction();
                }
            }

            catch (Exception exception)
            {
                msh.MessageBox(MessageType.ReportError, exception.Message);
            }
            return false;
        }

        #endregion

        #region CheckBox Events for import

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Entering import mode clears the body and leaves edit mode before the layout is
            // rebuilt.
            ClearingAccountsBodyValues();
            editMode = false;
            SetColorToTheLastVoucherNo();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
            //Setting Basic header Properties To dgbody
            ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
            ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
            int rowCount = 0;
            // Counts the header StackPanels still visible after collapsing; the count drives the
            // screen layout adjustment.
            foreach (StackPanel st in wpHeader.Children)
            {
                if (st.Visibility == Visibility.Visible)
                {
                    rowCount = rowCount + 1;
                }
            }
            SalesScreenConfigurationAdjustmentProcess(rowCount);
            // The sample-file and browse buttons appear only in import mode.
            btnGSF.Visibility = System.Windows.Visibility.Visible;
            btnBrowse.Visibility = System.Windows.Visibility.Visible;
        }

        #endregion

        #region Event Handler For CheckBoxImport

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking import resets the whole screen rather than undoing the column changes.
            this.RefreshTransaction();
        }


        #endregion

        #region btnGenerateSampleFile

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            // While the sample file is built, dgtcExpiryDate is hidden and dgtcExpiryDate1 is
            // shown; both are switched back afterwards.
            dgtcExpiryDate.Visibility = Visibility.Collapsed;                
            dgtcExpiryDate1.Visibility = Visibility.Visible;



            SMChargesAndDeductionsUC smChg = GetSMChargesAndDeductionsUC();
           

            GenerateSampleFile _genSamFile = new GenerateSampleFile();
            List<DataGrid> datalist = new List<DataGrid>();
            datalist.Add(dgBody);
            // The sample file holds two sheets: the body grid and a separate charges grid that has
            // an extra bill-number column.
            datalist.Add(smChg.dgBody);
            _genSamFile.GenerateSampleFileForTransactionsWithTabsAccountingPOS(datalist, "Goods Receipts Sample File");

            dgtcExpiryDate.Visibility = Visibility.Visible;
            dgtcExpiryDate1.Visibility = Visibility.Collapsed;
        }

        private SMChargesAndDeductionsUC GetSMChargesAndDeductionsUC()
        {
            // A new charges control is built only as a template for the sample file; it is not the
            // one shown on screen.
            SMChargesAndDeductionsUC smChg = new SMChargesAndDeductionsUC(true);

            System.Windows.Controls.DataGridTextColumn textColumn = new System.Windows.Controls.DataGridTextColumn();
            textColumn.Header = "Ref Bill No";
            textColumn.Width = 100;
            // The column binds to RefBillNo, the same property GetXElementForSave matches to link
            // each charge row to its bill.
            System.Windows.Data.Binding bindingFlat = new System.Windows.Data.Binding("RefBillNo");
            bindingFlat.Mode = BindingMode.TwoWay;
            bindingFlat.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textColumn.Binding = bindingFlat;
            smChg.dgBody.Columns.Add(textColumn);
            return smChg;
        }


        #endregion

        #region btnBrowse

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // A new row holding the header values is added before the import starts.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            ImportFromExcelProcess();

        }

        #endregion

    }

}

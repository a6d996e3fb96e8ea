/*
 * Handles the import, saving, printing and deletion side of the purchase returns screen. Imported
 * body rows get PLU codes through a three-step flow: the database supplies existing or new codes,
 * duplicates within the grid are renumbered, and clashes with stored codes are renumbered again.
 * Code generation shares the barcodeInstNo counter, and the final value is sent with each save.
 * Saving splits the rows into one voucher per distinct header combination, saves each in turn, and
 * keeps the returned number in voucherNo. Printing, refreshing and deleting reuse voucherNo,
 * _voucherSeries and _fmData.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class SMPurchaseReturnsUC : UserControl
    {
        /// <summary>
        /// Does nothing when the body is null or empty. Otherwise it sends one BarcodeData element
        /// per row to the database and applies the returned codes row by row. Rows the database
        /// marks as not new take its PLU code. Rows marked new are flagged NewPLUCode and keep any
        /// code they already have. Both duplicate checks then run on the new-code rows.
        /// </summary>
        private void EliminatingDuplicatePLUCode()
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                XElement barcodeDataXE = new XElement("Barcode");
                // RNo is 1-based and counts every row. Responses map back with RNo - 1, so the
                // body's order must not change between the request and the loop below.
                int r = 0;
                foreach (SMPurchaseVouchersBodyData modal in _viewModel._bodyDataSource)
                {
                    r++;
                    XElement barcodeValuesXE = new XElement("BarcodeData",
                        new XAttribute("RNo", r),
                        new XAttribute("Barcode", modal.Barcode),
                        new XAttribute("EANCode", modal.ENCode),
                        new XAttribute("PLUCode", modal.PLUCode),
                        new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                        new XAttribute("ProductId", modal.Product.Id),
                            new XAttribute("MRP", modal.MRP),
                        new XAttribute("SalesRate", modal.SalesPrice),
                        new XAttribute("SDiscRate", modal.SalesDiscount),
                        new XAttribute("ExpiryDate", modal.ExpiryDateAsyyyyMMdd));
                    barcodeDataXE.Add(barcodeValuesXE);
                }
                // An empty result leaves every row untouched and skips both duplicate checks.
                string result = dch.GetResultFromDataBase(SPName.fhsp_Purc_InsUpd_VchDocuments.ToString(), barcodeDataXE, TransType.ForImportData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement BarCodeValues = XElement.Parse(result);
                    if (BarCodeValues != null)
                    {
                        foreach (XElement xe in BarCodeValues.Elements())
                        {
                            // Elements missing any of the three attributes are ignored.
                            if (xe.Attribute("RNo") != null && xe.Attribute("PLUCode") != null && xe.Attribute("NewPLUCode") != null)
                            {
                                // This compares against the exact string "false". Any other value,
                                // including "False", takes the new-code branch.
                                if (xe.Attribute("NewPLUCode").Value == "false")
                                    _viewModel._bodyDataSource[(Convert.ToInt32(xe.Attribute("RNo").Value)) - 1].PLUCode = xe.Attribute("PLUCode").Value;
                                else
                                {
                                    // Only a blank code is replaced with a generated one. For
                                    // example, with barcodeInstNo at 100, a blank row becomes
                                    // "101" and the counter stays at 101.
                                    if (string.IsNullOrEmpty(_viewModel._bodyDataSource[(Convert.ToInt32(xe.Attribute("RNo").Value)) - 1].PLUCode))
                                    {
                                        barcodeInstNo++;
                                        _viewModel._bodyDataSource[(Convert.ToInt32(xe.Attribute("RNo").Value)) - 1].PLUCode = barcodeInstNo.ToString();
                                    }
                                    _viewModel._bodyDataSource[(Convert.ToInt32(xe.Attribute("RNo").Value)) - 1].NewPLUCode = true;
                                }
                            }
                        }
                        // The in-grid check runs first so generated codes are unique among the
                        // rows before they are checked against the database.
                        CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
                        CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase();
                    }
                }
            }
        }

        /// <summary>
        /// Checks every row that has a non-empty PLU code and NewPLUCode set. A row conflicts when
        /// its code equals its own barcode or EAN code. It also conflicts when another row shares
        /// the code but differs in barcode, MRP, discount, price or expiry, or has an EAN equal to
        /// it. Finally, it conflicts when a row with a different PLU has a barcode or EAN equal to
        /// this code. A conflicting row gets the next barcodeInstNo and is flagged IsDuplicate.
        /// Rows identical in those fields may share one code.
        /// </summary>
        private void CheckDuplicatePLUCodeExistsForNewPLUCodeOnly()
        {
            foreach (SMPurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.PLUCode) && data.NewPLUCode)
                {
                    // The row itself never counts as a match in the middle clause. For itself the
                    // inner comparison is all true, and the earlier clauses have already ruled out
                    // its barcode or EAN equalling its PLU.
                    if (
                        data.Barcode == data.PLUCode || data.ENCode == data.PLUCode ||
                        (_viewModel._bodyDataSource.Where(x => x.PLUCode.Equals(data.PLUCode) && (!(x.Barcode.Equals(data.Barcode) && x.MRP.Equals(data.MRP) && x.SalesDiscount.Equals(data.SalesDiscount) && x.SalesPrice.Equals(data.SalesPrice) && x.ExpiryDate.Equals(data.ExpiryDate) && !x.Barcode.Equals(data.PLUCode)) || x.ENCode.Equals(data.PLUCode))).Count() > 0)
                        || 
                        _viewModel._bodyDataSource.Where(x => !x.PLUCode.Equals(data.PLUCode) && (x.Barcode.Equals(data.PLUCode) || x.ENCode.Equals(data.PLUCode))).Count() > 0
                        )
                    {
                        barcodeInstNo++;
                        data.PLUCode = barcodeInstNo.ToString();
                        data.IsDuplicate = true;
                    }
                    else
                        data.IsDuplicate = false;
                }
            }
            // Repeats until a full pass flags no row. For example, with barcodeInstNo at 5 and
            // rows A and B both "7" with different MRP, pass one gives A "6" and flags it, leaving
            // B unique. Pass two clears A's flag and stops.
            if (_viewModel._bodyDataSource.Where(x => x.IsDuplicate.Equals(true)).Count() > 0)
                CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
        }

        /// <summary>
        /// Sends RNo and PLU code for each NewPLUCode row. RNo still counts every row, so it
        /// indexes the full body. The result is read as comma-separated row numbers. Each entry
        /// other than "0" renumbers that row from barcodeInstNo. Both checks then repeat until the
        /// database returns a value without a comma.
        /// </summary>
        private void CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase()
        {
            XElement barcodeData = new XElement("Barcode");
            int r = 0;
            foreach (SMPurchaseVouchersBodyData modal in _viewModel._bodyDataSource)
            {
                r++;
                if (modal.NewPLUCode)
                {
                    XElement barcodeValuesXE = new XElement("BarcodeData",
                        new XAttribute("RNo", r),
                        new XAttribute("PLUCode", modal.PLUCode));
                    barcodeData.Add(barcodeValuesXE);
                }
            }
            string result = dch.GetResultFromDataBase(SPName.fhsp_Purc_InsUpd_VchDocuments.ToString(), barcodeData, TransType.ForInsertLogic.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // A result with no comma ends the loop without applying its value. For example,
                // "0,3" renumbers only the row at index 2.
                if(result.Contains(','))
                {
                    string[] values = result.Split(',');
                    foreach (string str in values)
                    {
                        if (str != "0")
                        {
                            barcodeInstNo++;
                            _viewModel._bodyDataSource[(Convert.ToInt32(str)) - 1].PLUCode = barcodeInstNo.ToString();
                        }
                    }
                    CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
                    CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase();
                }
            }
        }

        /// <summary>
        /// Each distinct combination of date, party, ref bill number, remarks, voucher type, ref
        /// bill date and executive becomes one voucher. The method returns the outcome of the last
        /// save. It returns false when there are no rows, or at the first group that fails; the
        /// remaining groups are then not attempted.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            #region filtering group data wise
            bool isSaved = false;

            var groupList =
                    from t in _viewModel._bodyDataSource
                    group t by new
                    {
                        // Both dates are grouped by their string form. The filter below
                        // re-collects each group's rows by comparing calendar dates and master
                        // ids.
                        date = t.DateAsString,
                        party = t.Party.Id,
                        refBillNo = t.RefBillNo,
                        remarks = t.Remarks,
                        voucherType = t.VoucherType.Id,
                        refBillDate = t.RefBillDateAsString,
                        executive = t.Executive.Id
                    }
                        into grp
                    select new SMPurchaseVouchersBodyData(_viewModel)
                    {
                        // This object carries only the key fields, with masters reloaded by id. It
                        // serves only as the filter for the rows below.
                        Date = Convert.ToDateTime(grp.Key.date),
                        Party = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                        RefBillNo = grp.Key.refBillNo,
                        Remarks = grp.Key.remarks,
                        VoucherType = _viewModel.lh.GetCommonMstData(grp.Key.voucherType),
                        RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                        Executive = _viewModel.lh.GetCommonMstData(grp.Key.executive),
                    };
            List<SMPurchaseVouchersBodyData> parentCountList = groupList.ToList();
            if (parentCountList != null && parentCountList.Count > 0)
            {
                foreach (SMPurchaseVouchersBodyData modal in parentCountList)
                {
                    List<SMPurchaseVouchersBodyData> filterList = (from x in _viewModel._bodyDataSource
                                                                   where x.Date.Date.Equals((Convert.ToDateTime(modal.Date)).Date) && x.Party.Id.Equals(modal.Party.Id) && x.RefBillNo.Equals(modal.RefBillNo) && x.Remarks.Equals(modal.Remarks) && x.VoucherType.Id.Equals(modal.VoucherType.Id) && x.RefBillDate.Date.Equals((Convert.ToDateTime(modal.RefBillDate)).Date) && x.Executive.Id.Equals(modal.Executive.Id)
                                                                   select x).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        isSaved = SavingTransactionsProcess(filterList);
                        if (!isSaved)
                            return false;
                    }
                }
            }
            #endregion
            return isSaved;
        }

        /// <summary>
        /// Saves one group as a voucher. The pending id and the next transaction id (current + 1)
        /// are taken per branch before the XML is built, because GetXElementForSave embeds
        /// _transId. A numeric result is stored in voucherNo. A numeric result of zero or less
        /// still returns true but leaves the last-voucher fields unchanged. A non-numeric result
        /// shows an error and returns false.
        /// </summary>
        private bool SavingTransactionsProcess(List<SMPurchaseVouchersBodyData> filterList)
        {
            bool isSaved = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement saveValues = GetXElementForSave(filterList);
            string result = dch.GetResultFromDataBase(SPName.fhsp_Purc_InsUpd_VchDocuments.ToString(), saveValues, TransType.Save.ToString());
            isSaved = int.TryParse(result, out voucherNo);
            if (isSaved && voucherNo > 0)
            {
                // The screen's last voucher display and _fmData both record the series and number
                // just saved.
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else
            {
                if (!isSaved)
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return isSaved;
        }

        /// <summary>
        /// Builds the Trans element for one group. The header comes from the group's first row, and
        /// charges are those whose ref bill number matches it. The voucher document element is
        /// included only for new vouchers. The barcode data and an optional MaxInstNoData element
        /// always follow the accounting sections.
        /// </summary>
        private XElement GetXElementForSave(List<SMPurchaseVouchersBodyData> filterList)
        {
            XElement vchItems = new XElement("Trans");
            // The login user is stamped only on new vouchers; an edit keeps the stored user.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, _voucherSeries);
            // voucherNo here is the field's current value; it is replaced only after the save
            // result is parsed.
            XElement vouchDoc = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);
            XElement header = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
            XElement products = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement pendingBills = _viewModel.GetPendingBalanceDataXElementForImportSave(filterList);
            XElement acctEffects = _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);
            XElement stkEffects = _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList);
            XElement taxAccounts = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);
            List<SMChargesAndDeductionsData> chargesDeductionDataSource = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            XElement summary = _viewModel.GetSummaryDataXElementForImportSave(filterList);
            // Ledger effects are computed before the extra charges row below is added, so that row
            // reaches only the charges element.
            XElement ledEffects = _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList, chargesDeductionDataSource);
            // The extra row is added only when more than one charge matches, and only to this
            // local filtered list.
            if (chargesDeductionDataSource.Count > 1)
                chargesDeductionDataSource.Add(new SMChargesAndDeductionsData(_viewModel._headerData.Date, 1m, _viewModel._headerData.TaxClass, "1"));
            XElement chargesAndDeductions = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, chargesDeductionDataSource);
            if (editMode)
            {
                vchItems.Add(header, products, pendingBills, ledEffects, acctEffects, stkEffects, taxAccounts, summary, chargesAndDeductions);
            }
            else
            {
                vchItems.Add(vouchDoc, header, products, pendingBills, ledEffects, acctEffects, stkEffects, taxAccounts, summary, chargesAndDeductions);
            }

            XElement tlpBarcodesXE = new XElement("Data");
            // The placeholder element is replaced by the result of this call.
            tlpBarcodesXE = _viewModel.GetProductsBarcodeDataXElementRowWiseForInputImport(filterList);

            // An empty Data element stands in when no code was generated. MaxInstNoData appears
            // only when barcodeInstNo is above zero and carries the highest number handed out.
            XElement maxInstNoXE = new XElement("Data");
            if (barcodeInstNo > 0)
            {
                maxInstNoXE = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
            }
            vchItems.Add(tlpBarcodesXE, maxInstNoXE);

            return vchItems;
        }

        /// <summary>
        /// Header validation runs before body validation. Only the message for the first failing
        /// level is shown.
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
                    msh.MessageBox(MessageType.Validation, "Please enter the required fields in body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Validation, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Focuses a cell in the given row, in the first visible read-only column. If no column
        /// qualifies, the loop leaves colIndex equal to the column count. Any exception is shown as
        /// an error message rather than thrown.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if ((object)dgBody != null)
                {
                    UserControl userControl = new UserControl();

                    DataGridColumn column = dgBody.Columns[0];

                    int colIndex = 0;
                    for (colIndex = 0; colIndex < dgBody.Columns.Count; ++colIndex)
                    {
                        column = dgBody.Columns[colIndex];
                        if ((object)column != null && column.Visibility == Visibility.Visible)
                        {
                            if (column.IsReadOnly == true)
                            {
                                break;
                            }
                        }
                    }

                    int rowIndex = index;
                    DataGridCell cell = GarlaRex.Helpers.DataGridHelper.GetCell(dgBody, rowIndex, colIndex);
                    if ((object)cell != null)
                    {
                        cell.Focus();

                        if ((object)dgBody.CurrentItem != null && (object)dgBody.CurrentColumn != null)
                        {
                            // Resets the scroll viewer's offset before bringing the current item
                            // and column into view.
                            svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Puts the received-quantity cell of the given row into edit mode. Nothing happens if the
        /// cell is not found.
        /// </summary>
        private void ShowFocusOnQtyFieldInBody(int rowIndex)
        {
            int icci = dgBody.Columns.IndexOf(dgtcRecdQty);
            DataGridCell cell = GarlaRex.Helpers.DataGridHelper.GetCell(dgBody, rowIndex, icci);
            if ((object)cell != null)
            {
                cell.Focus();
                DataGridCellInfo dgci = new DataGridCellInfo(cell);
                dgBody.CurrentCell = dgci;
                dgBody.BeginEdit();
            }
        }

        /// <summary>
        /// Used after printing, deleting and unchecking import to reload the screen through
        /// _fmData.
        /// </summary>
        private void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearBarcodePropertiesPanel();
        }

        /// <summary>
        /// Rebinding wpCalculation is needed for the panel to show the fresh, blank object.
        /// </summary>
        private void ClearBarcodePropertiesPanel()
        {
            _viewModel._barcodePrpertiesData = new SMPurchaseVouchersBarcodePropertiesData(_viewModel);
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
        }

        /// <summary>
        /// Printing runs only when TransSaveProcess returns true. PrintMechanism also refreshes on
        /// its own success.
        /// </summary>
        private void PrintTransaction()
        {
            if (TransSaveProcess())
            {
                if (PrintMechanism(1))
                    RefreshTransaction();
            }
        }

        /// <summary>
        /// Removes the last row of the shared charges list in place, if there is one, before
        /// printing. The body list is passed under two section names. The header receives the
        /// series and number from the fields, and party email details are added when sendEmail is
        /// set.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool printResult = false;

            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            List<PrintingDataObjects> PrintingDataObjectsList = new List<PrintingDataObjects>();
            PrintingDataObjectsList.Add(new PrintingDataObjects() { Name = "Purchase Returns", ObjList = _viewModel._bodyDataSource });
            PrintingDataObjectsList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            PrintingDataObjectsList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });

            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }
            printResult = printHelper.PrintProcess(_viewModel._headerData, PrintingDataObjectsList, _viewModel._footerData, true, printVariation);
            if (printResult)
            {
                RefreshTransaction();
            }
            return printResult;
        }

        /// <summary>
        /// Opens the layout designer with empty header, body, charges and summary objects, so no
        /// saved data is needed.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> PrintingDataObjectsList = new List<PrintingDataObjects>();
            PrintingDataObjectsList.Add(new PrintingDataObjects() { Name = "Purchase Returns", Obj = new SMPurchaseVouchersBodyData(_viewModel) });
            PrintingDataObjectsList.Add(new PrintingDataObjects() { Name = "Body1", Obj = new SMPurchaseVouchersBodyData(_viewModel) });
            PrintingDataObjectsList.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, 1m, _viewModel._headerData.TaxClass, "2") });

            printHelper.PrintDesignProcess(new SMPurchaseVouchersHeaderData(_viewModel), PrintingDataObjectsList, new SMPurchaseVouchersSummaryData(_viewModel), ValdaVio.PrintMode.SalesAccounting.ToString());
        }

        /// <summary>
        /// Recomputes the series with the party and contra parts left empty, then asks for the
        /// voucher to delete. Cancelling ends the flow.
        /// </summary>
        private void DeleteMechanism()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, _voucherSeries);
            NewDeleteTransactionWindow vsWin = new NewDeleteTransactionWindow(_voucherSeries, _viewModel._headerData.DateAsString, _fmData.MenuItemId);
            vsWin.txtVoucherNo.Focus();
            vsWin.cwin.ShowDialog();
            if (vsWin.cwin.OKClicked)
            {
                DeleteMechanism(vsWin.VoucherSeries, vsWin.VoucherNo);
            }
        }

        /// <summary>
        /// An invalid number or series reopens the dialog. A failed sale/use validation stops
        /// silently after its message. A deletion result of 3 reopens the dialog, and any other
        /// result refreshes the screen.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ValidationForSuperMarketInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                {
                    int isDeleted = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.fhsp_Purc_InsUpd_VchDocuments.ToString());
                    if (isDeleted == 3)
                        DeleteMechanism();
                    else
                    {
                        RefreshTransaction();
                    }
                }
            }
            else
                DeleteMechanism();
        }

        /// <summary>
        /// Checks whether the voucher's products were already sold or used. A result of "1" shows a
        /// message and blocks the action. Any other non-empty result allows it, and an empty result
        /// blocks it without a message.
        /// </summary>
        private bool ValidationForSuperMarketInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string vchNo = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement values = new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VoucherNo", vchNo)
                            ));
            string result = dch.GetResultFromDataBase(SPName.fhsp_Sale_Validation_For_SupermarketEditOrDelete.ToString(), values, TransType.Validation.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "1")
                {
                    msh.MessageBox(MessageType.Validation, "You can't " + delOredit + " this transaction " + vchNo + " because some of the products were sold or used.");
                    return false;
                }
                else
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Switches the screen into import mode. It clears the body, leaves edit mode, copies
        /// header fields into the body grid and collapses them in the header. The count of header
        /// panels that stay visible then sizes the layout before the sample-file and browse buttons
        /// appear.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ClearingAccountsBodyValues();
            editMode = false;

            SetColorToTheLastVoucherNo();

            SettingMstTypeIdsToCustomLabelsForConfiguration();

            ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);

            ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

            int stkpnlCount = 0;
            foreach (StackPanel stkpnl in wpHeader.Children)
            {
                if (stkpnl.Visibility == Visibility.Visible)
                {
                    stkpnlCount++;
                }
            }
            SalesScreenConfigurationAdjustmentProcess(stkpnlCount);
            btnGSF.Visibility = Visibility.Visible;
            btnBrowse.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The grid is rebound to whatever collection the view model holds after clearing. Focus
        /// moves to the grid only in edit mode.
        /// </summary>
        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (editMode)
            {
                ch.GotFocusToBodyDataGrid(dgBody);
            }
        }

        private void SetColorToTheLastVoucherNo()
        {
            // The last series and number come from _fmData, which the save path updates.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        /// <summary>
        /// The sample file is generated from the body grid and the charges grid as they stand. The
        /// expiry columns are swapped only for the duration of generation and then restored.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            dgtcExpiryDate.Visibility = Visibility.Collapsed;
            dgtcExpiryDate1.Visibility = Visibility.Visible;

            SMChargesAndDeductionsUC chargesDeductionUC = GetSMChargesAndDeductionsUC();

            GenerateSampleFile gsf = new GenerateSampleFile();
            List<System.Windows.Controls.DataGrid> grids = new List<System.Windows.Controls.DataGrid>();
            grids.Add(dgBody);
            grids.Add(chargesDeductionUC.dgBody);
            gsf.GenerateSampleFileForTransactionsWithTabsAccountingPOS(grids, "Purchase Returns Sample File");

            dgtcExpiryDate.Visibility = Visibility.Visible;
            dgtcExpiryDate1.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The body is emptied and seeded with a single row holding the header master values before
        /// the import reads the file.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._bodyDataSource.Clear();
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            ImportFromExcelProcess();
        }
    }
}

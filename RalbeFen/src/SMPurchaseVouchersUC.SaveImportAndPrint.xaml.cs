/*
 * Builds the XML payloads that save purchase vouchers, saves imported rows one voucher at a time,
 * and checks imported data before saving. It also prints, opens the print designer, deletes
 * vouchers and reads body and charges rows from an Excel workbook. When the import checkbox is
 * ticked, header fields move into the body grid. Browse then fills the body and charges
 * collections from named sheets. ImportSaveProcess groups the body rows by their header fields and
 * sends each group through SavingTransactionsProcess and the filterList overload of
 * GetXElementForSave to the insert stored procedure. The methods share _voucherSeries, voucherNo,
 * editMode, barcodeInstNo and the view model's collections. The charges collection keeps a
 * trailing blank row that PrintMechanism removes before printing.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ValdaVio;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using NewDeleteTransactionWindow = GarlaRex.NewDeleteTransactionWindow;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMPurchaseVouchersUC.xaml
    /// </summary>
    public partial class SMPurchaseVouchersUC : UserControl
    {
        //xml saving
        private XElement GetXElementForSave()
        {
            // Root element for the single-voucher save. Its children are added below in a fixed
            // order, with the barcode and instance-number sections always last.
            XElement xElement = new XElement("Trans");

            // Only new vouchers are stamped with the logged-in user; an edited voucher keeps the
            // user already held in the header.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            //For Advanced Voucher Series
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, _voucherSeries);
            // The voucher numbering element is built in both modes but only added to the payload
            // when not editing.
            XElement xeVoucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);

            XElement xeHeaderData = _viewModel.GetHeaderDataXElement();
            XElement xeProductData = _viewModel.GetProductsDataXElementRowWise(editMode);
            XElement xePendingData = _viewModel.GetPendingBalanceDataXElement();
            XElement xeLedgerData = _viewModel.GetLedgerDataXElementRowWise();
            XElement xeStockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInput(editMode);
            XElement xeStockValuationData = _viewModel.GetStockValuationDataXElementRowWiseForInput();
            XElement xeSummaryData = _viewModel.GetSummaryDataXElement();
            XElement xeDummyAccountsData = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement xeChargesDeductionsData = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());

            // Edit mode leaves out the voucher data element; the other nine sections go in the
            // same order in both branches.
            if (editMode)
            {
                xElement.Add(
                    xeHeaderData,
                    xeProductData,
                    xePendingData,
                    xeLedgerData,
                    xeStockLedgerData,
                    xeStockValuationData,
                    xeSummaryData,
                    xeDummyAccountsData,
                    xeChargesDeductionsData
                );
            }
            else
            {
                xElement.Add(
                    xeVoucherData,
                    xeHeaderData,
                    xeProductData,
                    xePendingData,
                    xeLedgerData,
                    xeStockLedgerData,
                    xeStockValuationData,
                    xeSummaryData,
                    xeDummyAccountsData,
                    xeChargesDeductionsData
                );
            }

            XElement xeProductsBarcodeData = new XElement("Data");
            // The barcode section depends on the mode. The empty "Data" element created above is
            // always replaced by one of these two calls.
            if (editMode)
                xeProductsBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForInputEditMode();
            else
                xeProductsBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForInput();
            XElement xeBarCodeInstNoData = new XElement("Data");
            // A positive barcodeInstNo becomes a MaxInstNoData element, e.g. 12 gives
            // MaxInstNo="12". With zero or less, an empty "Data" element is added in its place, so
            // the child count stays the same.
            if (barcodeInstNo > 0)
            {
                xeBarCodeInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
            }
            xElement.Add(
                xeProductsBarcodeData,
                xeBarCodeInstNoData
                );

            // A new voucher yields twelve children under "Trans"; an edited one yields eleven.
            return xElement;
        }

        //importing
        private bool ImportSaveProcess(bool printMode)
        {
            bool saveSuccessfull = false;

            // Groups the body rows by date, party, reference bill number, remarks, voucher type,
            // reference bill date and executive. Each group becomes one voucher. Dates are grouped
            // by their string form and parsed back with Convert.ToDateTime. Party, voucher type
            // and executive are looked up again from their ids, so each key row carries fresh
            // master objects.
            IEnumerable<SMPurchaseVouchersBodyData> query = from SMPurchaseVouchersBodyData in _viewModel._bodyDataSource
                                                              group SMPurchaseVouchersBodyData by new
                                                              {
                                                                  date = SMPurchaseVouchersBodyData.DateAsString,
                                                                  party = SMPurchaseVouchersBodyData.Party.Id,
                                                                  refBillNo = SMPurchaseVouchersBodyData.RefBillNo,
                                                                  remarks = SMPurchaseVouchersBodyData.Remarks,
                                                                  voucherType = SMPurchaseVouchersBodyData.VoucherType.Id,
                                                                  refBillDate = SMPurchaseVouchersBodyData.RefBillDateAsString,
                                                                  executive = SMPurchaseVouchersBodyData.Executive.Id,
                                                              } into grp
                                                              select new SMPurchaseVouchersBodyData(_viewModel)
                                                              {
                                                                  Date = Convert.ToDateTime(grp.Key.date),
                                                                  Party = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                                                                  RefBillNo = grp.Key.refBillNo,
                                                                  Remarks = grp.Key.remarks,
                                                                  VoucherType = _viewModel.lh.GetCommonMstData(grp.Key.voucherType),
                                                                  RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                                                                  Executive = _viewModel.lh.GetCommonMstData(grp.Key.executive),
                                                              };

            // One entry per distinct key. Ten body rows with two distinct key combinations give
            // two entries and two saves.
            List<SMPurchaseVouchersBodyData> dateList = query.ToList();

            if (dateList != null && dateList.Count > 0)
            {
                foreach (var data in dateList)
                {
                    // Collects the body rows of this group again. Dates are compared by day only,
                    // ignoring time. Calling Equals on a row whose RefBillNo or Remarks is null
                    // throws here.
                    List<SMPurchaseVouchersBodyData> filterList = _viewModel._bodyDataSource.Where(x =>
                            x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) &&
                            x.Party.Id.Equals(data.Party.Id) &&
                            x.RefBillNo.Equals(data.RefBillNo) &&
                            x.Remarks.Equals(data.Remarks) &&
                            x.VoucherType.Id.Equals(data.VoucherType.Id) &&
                            x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) &&
                            x.Executive.Id.Equals(data.Executive.Id)
                            ).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        // Each group is saved by its own stored-procedure call, so every group
                        // gets its own trans id and voucher number.
                        saveSuccessfull = SavingTransactionsProcess(filterList);

                        // The first failed group stops the loop. Groups saved before it stay
                        // saved, because nothing here undoes them.
                        if (!saveSuccessfull)
                        {
                            return false;
                        }
                    }
                }
            }


            // An empty body produces no groups, so the method returns false without showing any
            // message.
            return saveSuccessfull;
        }

        //Save
        private bool SavingTransactionsProcess(List<SMPurchaseVouchersBodyData> filterList)
        {
            bool saveSuccessfull = false;

            // Pending and trans ids are fetched again for every group, using the header branch.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            // The new trans id is one past the id returned for the branch, e.g. 41 becomes 42.
            // Both this id and the pending id are read while building the XML.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement xElement = GetXElementForSave(filterList);
            // The stored procedure returns the new voucher number as text. For example, "57"
            // succeeds and sets voucherNo to 57, while "0", an empty string or non-numeric text
            // fail.
            string res = dch.GetResultFromDataBase(SPName.SP_INSERT_PURCHASEVOUCHER.ToString(), xElement, TransType.Purchase.ToString());
            saveSuccessfull = int.TryParse(res, out voucherNo) && voucherNo > 0;
            // A parsed number of zero or below counts as a failure.
            if (saveSuccessfull && voucherNo > 0)
            {
                // Item prices are updated only when this login option is on and the save
                // succeeded.
                if (LoginUserOptions.UpdateItemPriceInPurchaseForStaticBarcode)
                {
                    UpdateItemPrice(filterList);
                }

                // The display text and _fmData both record the last saved series and number;
                // SetColorToTheLastVoucherNo reads them back later.
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (!saveSuccessfull)
            {
                // Failures show this message once per failed group, and ImportSaveProcess then
                // stops.
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }

            return saveSuccessfull;
        }

        //Save
        private XElement GetXElementForSave(List<SMPurchaseVouchersBodyData> filterList)
        {
            // Import counterpart of the save payload, built from one group of body rows instead of
            // the whole grid.
            XElement xElement = new XElement("Trans");

            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            //For Advanced Voucher Series
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, _voucherSeries);
            // Unlike the single-voucher overload, the series here also uses the party, voucher
            // type and contra account series texts. These come from the screen header, not from
            // the group's rows.
            XElement xeVoucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);

            // The header comes from the first row of the group, which shares every key field with
            // the rest. ImportSaveProcess only calls this with a non-empty list.
            XElement xeHeaderData = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
            XElement xeProductData = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement xePendingData = _viewModel.GetPendingBalanceDataXElementForImportSave(filterList);
            XElement xeStockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);
            XElement xeStockValuationData = _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList);
            XElement xeDummyAccountsData = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);

            // Charges and deductions belong to a group only through a matching RefBillNo, so two
            // groups with the same reference bill number would take the same charge rows.
            List<SMChargesAndDeductionsData> chargesDataSource =
                    (_viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo))).ToList();

            XElement xeSummaryData = _viewModel.GetSummaryDataXElementForImportSave(filterList);
            // Ledger data is built from the charges before the optional extra row below is
            // appended, so that row reaches only the charges XML.
            XElement xeLedgerData = _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList, chargesDataSource);
            // When more than one charge row matched, a blank row with the header date, exchange
            // rate 1 and header tax class is appended before the charges XML is built.
            if (chargesDataSource.Count > 1)
                chargesDataSource.Add(new SMChargesAndDeductionsData(_viewModel._headerData.Date, decimal.One, _viewModel._headerData.TaxClass, "1"));
            XElement xeChargesDeductionsData = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, chargesDataSource);

            // In this overload the dummy accounts section comes before the summary, the reverse of
            // the single-voucher order.
            if (editMode)
            {
                xElement.Add(
                    xeHeaderData,
                    xeProductData,
                    xePendingData,
                    xeLedgerData,
                    xeStockLedgerData,
                    xeStockValuationData,
                    xeDummyAccountsData,
                    xeSummaryData,
                    xeChargesDeductionsData
                );
            }
            else
            {
                xElement.Add(
                    xeVoucherData,
                    xeHeaderData,
                    xeProductData,
                    xePendingData,
                    xeLedgerData,
                    xeStockLedgerData,
                    xeStockValuationData,
                    xeDummyAccountsData,
                    xeSummaryData,
                    xeChargesDeductionsData
                );
            }

            XElement xeProductsBarcodeData = new XElement("Data");
            // Import always uses the import barcode builder, whatever editMode holds.
            xeProductsBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForInputImport(filterList);
            XElement xeBarCodeInstNoData = new XElement("Data");
            if (barcodeInstNo > 0)
            {
                xeBarCodeInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
            }
            xElement.Add(
                xeProductsBarcodeData,
                xeBarCodeInstNoData
                );

            return xElement;
        }

        //Excel Import
        private bool ImportValidation()
        {
            // The header is checked before the body. Only the first failing part is reported, and
            // each failure shows its own information message.
            if (_viewModel.ImportHeaderValidation())
            {
                if (_viewModel.ImportBodyValidation())
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in body.");
                    return false;
                }

            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Prints only after a successful save. Variation 1 is passed to the print helper, and the
        /// screen is refreshed when printing succeeds.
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
        /// Prints the current voucher. Any saving must already have been done, as PrintTransaction
        /// does first.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool success = false;
            // Drops the last charges row, which is the blank entry row appended after import. With
            // an empty collection nothing is removed. This changes the view model's collection,
            // not a copy.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            List<PrintingDataObjects> printObjList = new List<PrintingDataObjects>();
            // The same body collection is passed under two report names, so either name can be
            // used in a print layout.
            printObjList.Add(new PrintingDataObjects() { Name = "Purchase Vouchers", ObjList = _viewModel._bodyDataSource });
            printObjList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            printObjList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });

            // Stamps the header with the series and number of the last save, so the printout shows
            // the saved voucher number.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper newPrintHelper = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            // When sendEmail is set, the print helper takes the formatted voucher number and the
            // party email.
            if (sendEmail)
            {
                newPrintHelper._emailPrintHelper = true;
                newPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                newPrintHelper._toMailId = _viewModel._headerData.PartyEmail;
            }

            success = newPrintHelper.PrintProcess(_viewModel._headerData, printObjList, _viewModel._footerData, true, printVariation);

            // A successful print refreshes the screen here. PrintTransaction also calls
            // RefreshTransaction after this returns true.
            if(success)
            {
                RefreshTransaction();
            }

            return success;

        }

        /// <summary>
        /// Opens the layout designer using newly constructed header, body, charges and summary
        /// objects, not the entered data.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> printObjList = new List<PrintingDataObjects>();
            printObjList.Add(new PrintingDataObjects() { Name = "Purchase Vouchers", Obj = new SMPurchaseVouchersBodyData(_viewModel) });
            printObjList.Add(new PrintingDataObjects() { Name = "Body1", Obj = new SMPurchaseVouchersBodyData(_viewModel) });
            printObjList.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, decimal.One, _viewModel._headerData.TaxClass, "2") });
            pdh.PrintDesignProcess(new SMPurchaseVouchersHeaderData(_viewModel), printObjList, new SMPurchaseVouchersSummaryData(_viewModel), PrintMode.s.ToString());
        }

        /// <summary>
        /// Works out the series from the header, then asks for the voucher to delete in a modal
        /// dialog.
        /// </summary>
        private void DeleteMechanism()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, _voucherSeries);
            NewDeleteTransactionWindow ndtw = new NewDeleteTransactionWindow(_voucherSeries, _viewModel._headerData.DateAsString, _fmData.MenuItemId);
            ndtw.txtVoucherNo.Focus();
            ndtw.cwin.ShowDialog();

            // Cancelling the dialog ends the delete flow without further calls.
            if (ndtw.cwin.OKClicked)
            {
                DeleteMechanism(ndtw.VoucherSeries, ndtw.VoucherNo);
            }
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A missing series or a number of zero or less reopens the dialog. The flow keeps
            // looping until valid input is given or the dialog is cancelled.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // Deletion is refused when the validation stored procedure reports that the
                // voucher's products were already sold or used.
                if (ValidationForSuperMarketInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                {
                    int res = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SP_INSERT_PURCHASEVOUCHER.ToString());

                    // A result of 3 reopens the dialog for another attempt; any other result
                    // refreshes the screen.
                    if (res == 3)
                    {
                        DeleteMechanism();//employee empPass not Tallying      
                    }
                    else
                    {
                        RefreshTransaction();//Deleted Successfully
                    }
                }

            }
            else
            {
                DeleteMechanism();//If you didnot enter any voucher series and no
            }
        }

        /// <summary>
        /// Asks the database whether the voucher can be changed. A result of "1" blocks it with a
        /// message naming the action passed in delOredit. Any other non-empty result allows it, and
        /// an empty or null result blocks it with no message.
        /// </summary>
        private bool ValidationForSuperMarketInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string vsNo = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement xElement = new XElement("Voucher",
                                             new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                          new XAttribute("VoucherNo", vsNo)));

            string result = dch.GetResultFromDataBase(SPName.SP_VALIDATE_TRANSACTION.ToString(), xElement, TransType.SubRequest.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                if (result == "1")
                {
                    msh.MessageBox(MessageType.Information, "You can't " + delOredit + " this transaction " + vsNo + " because some of the products were sold or used.");
                    return false;
                }
                else
                    return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Switches the screen into import mode. It clears the body, leaves edit mode, copies
        /// header fields into the body grid and collapses them in the header. The layout is then
        /// adjusted for the header panels that stay visible.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ClearingAccountsBodyValues();
            editMode = false;
            SetColorToTheLastVoucherNo();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
            ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
            ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

            int visibleHeader = 0;
            // Every header child is cast to StackPanel, so any other control type in wpHeader
            // would throw here.
            foreach (StackPanel sp in wpHeader.Children)
            {
                if (sp.Visibility == Visibility.Visible)
                {
                    visibleHeader++;
                }
            }

            SalesScreenConfigurationAdjustmentProcess(visibleHeader);

            btnGSF.Visibility = Visibility.Visible;
            btnBrowse.Visibility = Visibility.Visible;
        }

        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            // The grid is bound again to the view model's current body collection after it is
            // cleared.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
            {
                ch.GotFocusToBodyDataGrid(dgBody);
            }
        }

        private void SetColorToTheLastVoucherNo()
        {
            // Reads the last series and number that SavingTransactionsProcess stored in _fmData.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Leaving import mode refreshes the whole transaction screen.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {

            // The two expiry date columns are swapped only while the sample file is generated,
            // then restored. An exception in between would leave them swapped.
            dgtcExpiryDate.Visibility = Visibility.Collapsed;
            dgtcExpiryDate1.Visibility = Visibility.Visible;


            SMChargesAndDeductionsUC smcd = GetSMChargesAndDeductionsUC();

            GenerateSampleFile gsf = new GenerateSampleFile();
            List<DataGrid> dgList = new List<DataGrid>();
            dgList.Add(dgBody);
            // The body grid and the charges grid are both passed in, matching the two sheets that
            // ImportFromExcelProcess reads.
            dgList.Add(smcd.dgBody);
            gsf.GenerateSampleFileForTransactionsWithTabsAccountingPOS(dgList, "Purchase Vouchers Sample File");


            dgtcExpiryDate.Visibility = Visibility.Visible;
            dgtcExpiryDate1.Visibility = Visibility.Collapsed;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // The body is cleared and reseeded with one row carrying the header master values
            // before the file is read.
            _viewModel._bodyDataSource.Clear();
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();


            ImportFromExcelProcess();
        }

        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty file name, as when the dialog is cancelled, skips the import.
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel._Workbook workBook = excelApp.Workbooks.Open(
                            fileName,
                            Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing);

                    foreach (Microsoft.Office.Interop.Excel._Worksheet ws in workBook.Worksheets)
                    {
                        // Sheets are matched by name: the body sheet must be named like the body
                        // grid and the charges sheet "dgBody1". Any other sheet is skipped.
                        if (ws.Name == dgBody.Name.ToString()) //opening the worksheet with the same name as our dataGrid
                        {
                            // Fetches by name the same sheet that ws already refers to.
                            Microsoft.Office.Interop.Excel._Worksheet workSheet = workBook.Sheets[dgBody.Name.ToString()];

                            Microsoft.Office.Interop.Excel.Range xlRgSales = workSheet.UsedRange;

                            FillingValuesToBody(xlRgSales, fileName, ws.Name);
                        }
                        else if (ws.Name == "dgBody1")
                        {
                            Microsoft.Office.Interop.Excel._Worksheet workSheet = workBook.Sheets["dgBody1"];

                            Microsoft.Office.Interop.Excel.Range xlRgSales = workSheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(xlRgSales, fileName, ws.Name);
                        }
                    }
                    // Closes the workbook with the save-changes flag set and quits Excel. If an
                    // exception is raised earlier, these lines are skipped and the error text is
                    // shown instead.
                    workBook.Close(true, Type.Missing, Type.Missing);
                    excelApp.Quit();
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);

            }
        }

        private void FillingValuesToChargesDeductionsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // Clears the charges and reads the sheet through the charges grid's columns. A new
            // charges row serves as the template, with the default values array passed alongside
            // it.
            _viewModel._chargesDeductionDataSource.Clear();
            SMChargesAndDeductionsUC smcd = GetSMChargesAndDeductionsUC();
            object[] aoivForChargesDeduction = { DateTime.Now, decimal.Zero, new CommonMstData(), string.Empty };
            List<SMChargesAndDeductionsData> dataSource =
                    ih.GetDataFromExcel(fileName, range, smcd.dgBody, new SMChargesAndDeductionsData(_viewModel._headerData.Date, decimal.One, _viewModel._headerData.TaxClass, "1"), aoivForChargesDeduction, sheetName)
                    .Cast<SMChargesAndDeductionsData>().ToList();


            if (dataSource != null && dataSource.Count > 0)
            {

                // ToList forces the Select only for its side effect: every row is changed in place
                // to take the header date and tax class, exchange rate 1 and type "1". The
                // returned list is discarded.
                dataSource.Select(x =>
                {
                    x.ExchangeRate = decimal.One;
                    x.Date = _viewModel._headerData.Date;
                    x.TaxClass = _viewModel._headerData.TaxClass;
                    x.TransactionType = "1";
                    return x;
                }).ToList();

                // Keeps only rows with an account id above zero and a positive charge or
                // deduction. For example, a row with charges 0 and deductions 0 is dropped. The
                // collection object is replaced, not refilled.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<SMChargesAndDeductionsData>(dataSource.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());


            }
            // A blank entry row is always appended, even when the sheet gave no rows.
            // PrintMechanism removes this last row before printing.
            _viewModel._chargesDeductionDataSource.Add(new SMChargesAndDeductionsData(_viewModel._headerData.Date, decimal.One, _viewModel._headerData.TaxClass, "1"));
            // The charges summary is recalculated from the final collection, including the blank
            // row.
            _viewModel.UpdateChargedDeductionsSummary();
        }

    }
}

/*
 * Saves imported purchase rows as one voucher per distinct header combination, updates a voucher
 * opened for editing, loads a stored voucher into the form, fills bills adjustments automatically
 * and locks body cells of barcode products. An import trims the trailing rows, groups the body
 * rows, then passes each group through SavingTransactionsProcess and GetXElementForSave, which
 * build one "Trans" XML document and send it to the database. Editing goes from
 * EditTransactionProcess through EditMechanism's checks and DoEditMechanism to EditProcess, which
 * fills _viewModel and sets editMode, editedVoucherSeries and editedVoucherNo. TransUpdateProcess
 * and UpdateMechanism later read those fields. The _viewModel collections, voucherNo,
 * _voucherSeries, barcodeInstNo and pluMaxInstNo are shared across these paths, so the order of
 * calls matters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using System.Windows.Input;
using BrivaVio;
using System.Windows.Media;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor;
using TalleTor.Helpers;

using GarlaRex;
using GarlaRex.Helpers;

using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseVoucherUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseVoucherUC : UserControl,ITransaction
    {        

        /// <summary>
        /// Returns true only when every group saves, and stops at the first group that fails. If no
        /// groups remain after trimming, isSuccess is never set and the method returns false.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool isSuccess = false;

            // The body loses its last row in every case, so it needs at least one row; on an empty
            // collection RemoveAt(-1) throws ArgumentOutOfRangeException.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // The charges and payments collections drop their last row only when they hold more
            // than one, so a single row is kept.
            if (_viewModel._chargesDeductionDataSource.Count > 1)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            if (_viewModel._paymentsDataSource.Count > 1)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);

            // Each distinct combination of date string, party id, ref bill number, remarks,
            // voucher type id, ref bill date string and executive id becomes one voucher. For
            // example, five rows with three on RefBillNo "A" and two on "B", all else equal, give
            // two groups and two vouchers. Each group's header object re-fetches party, voucher
            // type and executive from the master lookups by id.
            var GroupedList = _viewModel._bodyDataSource.GroupBy(t => new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id })
                            .Select(grp => new JewelleryOpeningStockBodyData(_viewModel)
                            {
                                Date = Convert.ToDateTime(grp.Key.date),
                                Party = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                                RefBillNo = grp.Key.refBillNo,
                                Remarks = grp.Key.remarks,
                                VoucherType = _viewModel.lh.GetCommonMstData(grp.Key.voucherType),
                                RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                                Executive = _viewModel.lh.GetCommonMstData(grp.Key.executive)
                            });

            // GroupBy and Select are deferred, so ToList runs the grouping and the master lookups
            // once, before the rows are saved.
            var ImportList = GroupedList.ToList();

            if (ImportList != null && ImportList.Count > 0)
            {
                foreach (var data in ImportList)
                {
                    // Gathers the body rows that belong to this group. Dates are compared by their
                    // Date part, so the time of day is ignored here, while the grouping key used
                    // the string forms.
                    List<JewelleryOpeningStockBodyData> filterList = _viewModel._bodyDataSource.Where(x => x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) &&
                                                                     x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) &&
                                                                     x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) &&
                                                                     x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date)
                                                                     && x.Executive.Id.Equals(data.Executive.Id))
                                                                     .ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        // Each group is a separate database call. If a later group fails, groups
                        // saved earlier are not undone by this method.
                        isSuccess = SavingTransactionsProcess(filterList);
                        if (!isSuccess)
                        {
                            return false;
                        }
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Gets the voucher number by running OnSaveBarcodeValidation, setting the pending and
        /// transaction ids, building the XML and parsing the stored procedure's result into the
        /// voucherNo field. It then stamps that number on the group's rows.
        /// </summary>
        private bool SavingTransactionsProcess(List<JewelleryOpeningStockBodyData> filterList)
        {

            bool isSuccess = false;

            if (ch.OnSaveBarcodeValidation(filterList, 0))
            {
                // Both ids must be set before GetXElementForSave, which reads _viewModel._transId.
                // The transaction id is one past the value returned for the branch.
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement document = GetXElementForSave(filterList);
                string result = dch.GetResultFromDataBase(SPName.FL_INSERT_TRANS_ALL_SP.ToString(), document, TransType.Save_Modification_Details.ToString());                
                // A non-numeric result leaves isSuccess false and shows the message below. A
                // number of zero or less returns true with no message and no rows stamped.
                isSuccess = int.TryParse(result, out voucherNo);
                if (isSuccess && voucherNo > 0)
                {
                    // _fmData keeps the last series and number, which SetColorToTheLastVoucherNo
                    // later reads back.
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;

                    foreach (var data in filterList)
                    {
                        // The Select assigns the series and number to the matching rows in the
                        // body collection as a side effect. ToList is what forces that deferred
                        // Select to run.
                        List<JewelleryOpeningStockBodyData> lstUnsaved = _viewModel._bodyDataSource.Where(x => x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) &&
                                                                         x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) &&
                                                                         x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) &&
                                                                         x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date)
                                                                         && x.Executive.Id.Equals(data.Executive.Id))
                                                                         .Select(x =>
                                                                         {
                                                                             x.VoucherSeries = _voucherSeries;
                                                                             x.VoucherNo = voucherNo;

                                                                             return x;
                                                                         })
                                                                         .ToList();
                    }
                }
                else if (isSuccess && voucherNo <= 0)
                {
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please check the entered values.");
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Builds the "Trans" document for one group. Header values come from filterList[0], so the
        /// list must not be empty.
        /// </summary>
        XElement GetXElementForSave(List<JewelleryOpeningStockBodyData> filterList)
        {


            XElement document = new XElement("Trans");
            // TransactedUser is only overwritten for a new voucher; an edited voucher keeps the
            // user it was loaded with.
            if (!editMode)
            {
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            }

            // Derives the series from the menu item, the first row's date and the series texts of
            // branch, party, executive, voucher type and contra account, and passes in the current
            // series. This must run before the voucher data element below, which reads
            // _voucherSeries.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty,_viewModel._headerData.ManualVoucher ,_voucherSeries);

            // Built in every case, but added to the document only when editMode is false.
            XElement voucherDataXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerDataXEle = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
            XElement productDataXEle = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement pendingDataXEle = _viewModel.GetPendingBalanceDataXElementForImportSave(filterList);
            XElement pendingSetoffDataXEle = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            // Charges and payments go to a group by RefBillNo alone. Two groups with the same ref
            // bill number but, say, different remarks both receive the same charge and payment
            // rows.
            List<ChargesDeductionData> lstChargesDeductionData = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<PaymentsData> lstPaymentsData = _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            // The ledger element is built from the charge list before the extra row below is
            // appended, so that row reaches only chargesDeductionDataXEle.
            XElement ledgerDataXEle = _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList, lstChargesDeductionData, lstPaymentsData);
            XElement stockLedgerDataXEle = _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);
            XElement stockValuationDataXEle = _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList);

            XElement bodyTaxAccountsDataXEle = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);

            XElement summaryDataXEle = _viewModel.GetSummaryDataXElementForPurchaseVoucherMultiple(filterList);

            // An extra row built from header date, exchange rate, tax class and "1" is added only
            // when two or more charge rows matched; with zero or one nothing is added.
            if (lstChargesDeductionData.Count > 1)
                lstChargesDeductionData.Add(new ChargesDeductionData(_viewModel._headerData.Date,
                                                             _viewModel._headerData.ExchangeRate,
                                                             _viewModel._headerData.TaxClass, "1"));

            XElement chargesDeductionDataXEle = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, lstChargesDeductionData);
            XElement paymentsDataXEle = _viewModel.GetPaymentsDataXElementForPurchaseVoucherImportSave(filterList);

            // In edit mode the voucher data element is left out; for a new voucher it leads the
            // document.
            if (editMode)
            {
                document.Add(new[] { headerDataXEle, productDataXEle, pendingDataXEle,pendingSetoffDataXEle,
                                     ledgerDataXEle, stockLedgerDataXEle, stockValuationDataXEle, bodyTaxAccountsDataXEle,
                                     summaryDataXEle, chargesDeductionDataXEle, paymentsDataXEle
                                    });
            }
            else
            {
                document.Add(new[] { voucherDataXEle, headerDataXEle, productDataXEle, pendingDataXEle,pendingSetoffDataXEle,
                                        ledgerDataXEle, stockLedgerDataXEle, stockValuationDataXEle, bodyTaxAccountsDataXEle,
                                        summaryDataXEle, chargesDeductionDataXEle, paymentsDataXEle
                                    });
            }

            // With RMA enabled, barcode elements are appended. MaxInstNoData carries the
            // barcodeInstNo kept by GetBarcodesForJewelleryModule.
            if (LoginUserOptions.EnableRMA)
            {
                XElement accountingBarcodesDataXEle = _viewModel.GetAccountingBarcodesDataXElementRowWiseForImportSave(filterList);
                XElement barcodeAttributes = _viewModel.GetBarcodeAttributesDataXElementForImporting(filterList);
                XElement maxInstNoDataXEle = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                XElement productsBarcodeDataXEle = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPVImport(filterList);
                document.Add(new[] { accountingBarcodesDataXEle, maxInstNoDataXEle, barcodeAttributes, productsBarcodeDataXEle });

                // The PLU code element is added only when a positive pluMaxInstNo was recorded.
                if (pluMaxInstNo > 0)
                {
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    XElement maxProductPLUCodeXEleN = mph.GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);
                    document.Add(maxProductPLUCodeXEleN);
                }
            }

            return document;
        }

        /// <summary>
        /// Keeps barcodeInstNo from going down after generation. If it was 120 and
        /// abh.barcodeInstNo reads 100, it stays 120; if abh reports 130, it becomes 130.
        /// </summary>
        bool GetBarcodesForJewelleryModule()
        {
            bool success = true;
            success = abh.AddingBarcodesAtSavingForJewelleryOpeningStock(_viewModel, editMode);
            int tempBarcodeInstNo = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < tempBarcodeInstNo)
                barcodeInstNo = tempBarcodeInstNo;
            return success;
        }

        /// <summary>
        /// Does nothing unless branch, party and currency ids are all positive. When they are, it
        /// reloads the party's pending bills for that currency, replaces the adjustments collection
        /// and refreshes its summary.
        /// </summary>
        public void AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // Filter for pending bills of the header's branch, party and currency,
                        // with the pending type fixed to Pending_Bill.
                        XElement filterXEle = new XElement("Pendings",
                                               new XElement("PendingsData",
                                                   new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                                                   new XAttribute("AccountId", _viewModel._headerData.Party.Id),
                                                   new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Pending_Bill)),
                                                   new XAttribute("CurrencyId", _viewModel._headerData.Currency.Id)
                                               ));

                        _viewModel._billsAdjustmentsDataSource = GetBillsAdjustmentsDataList(filterXEle);

                        // The amount passed on is balance plus already adjusted. For example,
                        // Balance 700 and Adjusted 300 pass 1000.
                        decimal value = _viewModel._footerData.Balance + _viewModel._footerData.Adjusted;
                        _viewModel.GetAutoBillSAdjustmentDataSource(value);
                        _viewModel.UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Always returns a collection, empty when the filter is null, the result is empty or the
        /// result has no child elements. Rows whose Balance is exactly zero are dropped; negative
        /// balances are kept.
        /// </summary>
        private ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataList(XElement filterXEle)
        {
            ObservableCollection<BillsAdjustmentsData> baDataSource = new ObservableCollection<BillsAdjustmentsData>();
            if (filterXEle != null)
            {
                string xResult = dch.GetResultFromDataBase(SPName.FL_SELECT_PENDINGS_SP.ToString(), filterXEle,
                            TransType.Pending_Select_Bill_Adjustment.ToString());
                if (!String.IsNullOrEmpty(xResult))
                {
                    XElement resultXEle = cmh.ConvertStringToXElement(xResult);
                    if (resultXEle != null && resultXEle.HasElements)
                    {
                        foreach (XElement ele in resultXEle.Elements())
                        {
                            BillsAdjustmentsData data = _viewModel.GetBillsAdjustmentsData(ele);
                            if (data.Balance != 0)
                            {
                                baDataSource.Add(data);
                            }
                        }
                    }
                }
            }
            return baDataSource;
        }

        /// <summary>
        /// Ends any row edit in progress first, so an unfinished last edit is part of the update.
        /// The bool result becomes 1 or 0, and the last voucher number is refreshed only on 1.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            ///To post the row edittion if edited any rows at last save
            dgBodyRowEditEndingProcess(dgBody, null);

            ///returns the saved status
            int retVal = Convert.ToInt32(UpdateMechanism(printMode));
            if (retVal > 0)
            {
                SetColorToTheLastVoucherNo();
            }
            return retVal;
        }

        /// <summary>
        /// The steps run in order: the RMA quantity check, then barcode and part number generation
        /// (pluMaxInstNo is read from abh afterwards), then the transaction, pending and barcode
        /// checks. Only after all of these does the edit insertion run and the update document go
        /// out.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool success = false;
            if (EditModeRMAValidation())
            {
                GetBarcodesForJewelleryModule();
                abh.AutoGenerationOfPartNo2ForOpeningStock(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;

                if (ValidTransaction() && ch.CheckPendingsExecutedProcess(editedVoucherSeries, editedVoucherNo, _fmData.MenuItemId) == 0 && ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, _viewModel._transId))
                {
                    ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.FL_UPDATE_TRANS_SP.ToString());

                    XElement document = GetXElementForSave();
                    string result = dch.GetResultFromDataBase(SPName.FL_UPDATE_TRANS_ALL_SP.ToString(), document,
                        TransType.Update_Modification.ToString());

                    // For this update procedure an empty result means success, unlike the insert
                    // path, which expects a number. A non-empty result returns false with no
                    // message.
                    if (String.IsNullOrEmpty(result))
                    {
                        // In print mode, _voucherSeries and voucherNo are set back to the edited
                        // voucher, so later readers of those fields see the voucher just updated.
                        if (printMode)
                        {
                            _voucherSeries = editedVoucherSeries;
                            voucherNo = editedVoucherNo;
                        }
                        ch.RemoveBRSTransactionDetails(_viewModel._transId);
                        success = true;
                        // _transId is cleared only after a successful update; a failed update
                        // leaves it set.
                        _viewModel._transId = 0;
                        string vno = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);

                        msh.MessageBox(MessageType.Confirm, "Transaction '" + vno + "' updated successfully.");
                        if (sendSMS)
                        {
                            SMSHelper sh = new SMSHelper();
                            sh.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Accepts every update unconditionally.
        /// </summary>
        private bool OnUpdateValidations()
        {
            return true;
        }

        /// <summary>
        /// Checks only when RMA is enabled. A row's barcode count must not exceed its Qty, and i is
        /// the 1-based row number in the message. For example, a third row with Qty 2 and three
        /// barcodes reports "RNo 3" and returns false.
        /// </summary>
        private bool EditModeRMAValidation()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (var row in _viewModel._bodyDataSource)
                    {
                        i = i + 1;
                        if (row.RMADataSource != null && row.RMADataSource.Count > 0)
                        {
                            if (row.Qty < row.RMADataSource.Count)
                            {
                                msh.MessageBox(MessageType.Confirm,
                                    "The No of barcodes are greater than the qty in the RNo " + i + ".");
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// For products whose base unit passes the barcode-type check, every cell except the
        /// QtyToPrint column is disabled and IsBarcodeEditable is set to false. Index j follows the
        /// position in the collection, so grid item order must match it. A row whose container
        /// stays null is skipped, but j still advances.
        /// </summary>
        public void SetNonEditableFieldsInBody(ObservableCollection<JewelleryOpeningStockBodyData> _bodyDataSource, DataGrid dgBody)
        {
            int j = 0;
            foreach (var rdata in _bodyDataSource)
            {
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(rdata.Product.Id);
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    // With virtualization a row container can be null until the row is realised,
                    // which is why the code updates the layout, scrolls to the row and tries
                    // again.
                    DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                    if (row == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[j]);
                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                    }
                    if (row != null)
                    {
                        System.Windows.Controls.Primitives.DataGridCellsPresenter presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(row);
                        // The cells presenter can also be missing until the row is scrolled into
                        // view with its first column, so it is looked up a second time.
                        if (presenter == null)
                        {
                            dgBody.ScrollIntoView(j, dgBody.Columns[0]);
                            presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(row);
                        }
                        if (presenter != null)
                        {
                            int last = dgBody.Columns.Count();

                            for (int i = 0; i <= last - 1; i++)
                            {
                                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);
                                if (cell != null)
                                {
                                    if (cell.Column.SortMemberPath.Equals("QtyToPrint"))
                                    {
                                        cell.IsEnabled = true;
                                    }
                                    else
                                    {
                                        cell.IsEnabled = false;
                                    }
                                }
                            }
                            rdata.IsBarcodeEditable = false;
                        }
                    }
                }
                j++;
            }

        }

        /// <summary>
        /// Searches depth-first and returns the first descendant of type T in visual tree order. It
        /// returns null when none exists, and the parent itself is never tested.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Rebuilds the last voucher text from the series and number stored in _fmData by the last
        /// save and passes it to the display with flag 0; EditProcess uses flag 1.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// The dialog is modal, and the edit runs only when it was closed with OK.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow ucNew = new NewEditTransactionWindow(this._fmData);
            ucNew.txtVoucherNo.Focus();
            ucNew.cwin.ShowDialog();
            if (ucNew.cwin.OKClicked)
            {
                EditMechanism(ucNew.VoucherSeries, ucNew.VoucherNo);
            }
        }


        /// <summary>
        /// With a positive number and a non-empty series, five checks run in order: the id is
        /// valid, it is valid against an invoice, the voucher is not cancelled, no pendings were
        /// executed (0) and the OTP step passes. Only then is the voucher loaded. Otherwise
        /// EditTransaction is called.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !String.IsNullOrEmpty(editVoucherSeries))
            {
                string VoucherSeries_Edit = editVoucherSeries;
                int VoucherNo_Edit = editVoucherNo;
                if (ch.GivenIdIsValid(VoucherSeries_Edit, VoucherNo_Edit, _fmData.MenuItemId))
                {
                    if (ch.GivenIdIsValidAgainstInvoice(VoucherSeries_Edit, VoucherNo_Edit, _fmData.MenuItemId))
                    {
                        if (ch.CheckForVoucherCancellation(VoucherSeries_Edit, VoucherNo_Edit, _fmData.MenuItemId))
                        {
                            // A non-zero count means other transactions already used this
                            // voucher's pendings, and instead of editing, the linked transaction
                            // window is created.
                            int retVal = ch.CheckPendingsExecuted(VoucherSeries_Edit, VoucherNo_Edit, _fmData.MenuItemId);
                            if (retVal == 0)
                            {
                                if (ch.GenerateOTPForDeletionOrEditionProcess(VoucherSeries_Edit, VoucherNo_Edit, this._fmData, false,
                                   _viewModel._headerData, _viewModel._footerData))
                                {
                                    DoEditMechanism(VoucherSeries_Edit, VoucherNo_Edit);
                                }
                            }
                            else
                            {
                                string vno = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                GetLinkedTransactionWindowUC ltUC = new GetLinkedTransactionWindowUC(vno, true, _fmData.MenuItemId);
                            }
                        }
                        else
                        {
                            string vno = vsd.GetVoucherSeriesNoWithCharacter(VoucherSeries_Edit, VoucherNo_Edit);
                            msh.MessageBox(MessageType.Confirm, "Transaction '" + vno + "' is Cancelled");
                        }
                    }
                    else
                    {
                        string vno = vsd.GetVoucherSeriesNoWithCharacter(VoucherSeries_Edit, VoucherNo_Edit);
                        GetLinkedTransactionWindowUC ltUC = new GetLinkedTransactionWindowUC(vno, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string vno = vsd.GetVoucherSeriesNoWithCharacter(VoucherSeries_Edit, VoucherNo_Edit);
                    msh.MessageBox(MessageType.Confirm, "Transaction '" + vno + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }

        }

        /// <summary>
        /// An empty result means nothing was loaded, so editMode is reset and EditTransaction runs
        /// again. Exceptions are shown as a message rather than thrown.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!String.IsNullOrEmpty(result))
                {
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Information, ex.Message);
            }

        }

        /// <summary>
        /// Asks for the stored voucher by menu item, series (VS) and number (VN). When data comes
        /// back, the form is cleared before it is refilled. The raw result string is returned to
        /// the caller.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement document = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));

            string result = dch.GetResultFromDataBase(SPName.FL_UPDATE_TRANS_ALL_SP.ToString(), document, TransType.Select_Modification.ToString());

            if (!String.IsNullOrEmpty(result))
            {
                ClearingTheTransactionValues();

                _viewModel._maxBarcodeRNo = 0;
                // The maximum row number and barcode row number are read from the stored voucher;
                // _maxBarcodeRNo is set through the out argument.
                _viewModel._maxRNo = ch.GetMaxRNoandBarcodeRNo(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId, out _viewModel._maxBarcodeRNo);

                XElement resultXEle = cmh.ConvertStringToXElement(result);
                if (resultXEle != null && resultXEle.HasElements)
                {
                    // editMode must be true before the fill call, which receives it as an
                    // argument.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXEle, true, editMode);
                    ReassignPartyMstDataItemsSources();
                    comboBranch.IsEnabled = false;

                    editedVoucherNo = voucherNo_Edit;
                    // The edited number is the argument, but the series is taken from the result:
                    // the first part after splitting its combined voucher text.
                    string editVoucherSeries = new TrailVersionHelper().GetEditedVoucherVS(resultXEle);
                    _viewModel._headerData.LastVNo = editVoucherSeries;
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    string[] sppliting = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editVoucherSeries);
                    editedVoucherSeries = sppliting[0];

                    SetBarcodePreviousQty(true);
                    SetPendingDataForEdit();
                    // Adds this voucher's footer balance to the party balance. For example, 5000
                    // plus 1200 gives 6200.
                    _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;

                    // Keeps references to the loaded rows, so _editedBodyDataList holds the same
                    // objects that later edits change.
                    foreach (var data in _viewModel._bodyDataSource)
                    {
                        _viewModel._editedBodyDataList.Add(data);
                    }

                    editedFooterBalance = _viewModel._footerData.Balance;
                    _viewModel.DoNotAllowDuplicateProducts();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Confirm, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// Only rows with a positive PendingId query their pending details.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (JewelleryOpeningStockBodyData data in _viewModel._bodyDataSource)
            {
                if (data.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(data.PendingId, data);
                }
            }
        }

        /// <summary>
        /// PendingTypeId, PendingVNo, PendingValue and PendingSetoffValue must be present, or
        /// .Value throws; the date and ref bill fields are optional. If several elements return,
        /// each one overwrites the row, so the last one wins.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, JewelleryOpeningStockBodyData data)
        {
            XElement filterXmlEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));

            string result = dch.GetResultFromDataBase(SPName.FL_SELECT_TRANS_ALL_SP.ToString(), filterXmlEle, TransType.Select_Pending.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                XElement resultXEle = cmh.ConvertStringToXElement(result);
                if (resultXEle != null && resultXEle.HasElements)
                {
                    foreach (XElement ele in resultXEle.Elements())
                    {
                        data.PendingTypeId = Convert.ToInt32(ele.Attribute("PendingTypeId").Value);
                        data.PendingVNo = ele.Attribute("PendingVNo").Value;
                        data.PendingVNo = ele.Attribute("PendingVNo").Value;
                        if (ele.Attribute("PendingDate") != null)
                        {
                            data.PendingDate = ele.Attribute("PendingDate").Value;
                        }
                        if (ele.Attribute("RefBillNo") != null)
                        {
                            data.PendingRefBillNo = ele.Attribute("RefBillNo").Value;
                        }

                        if (ele.Attribute("RefBillDate") != null)
                        {
                            data.PendingRefBillDate = ele.Attribute("RefBillDate").Value;
                        }

                        data.PendingQty = Convert.ToDecimal(ele.Attribute("PendingValue").Value);

                        decimal pendingSetOffValue = Convert.ToDecimal(ele.Attribute("PendingSetoffValue").Value);

                        // The row's own quantity is added back to the remaining pending balance.
                        // For example, PendingValue 10, set-off 6 and QtyInBase 4 give 8.
                        data.PendingBalanceQty = data.PendingQty - pendingSetOffValue + data.QtyInBase;
                    }
                }
            }
        }
    }
}

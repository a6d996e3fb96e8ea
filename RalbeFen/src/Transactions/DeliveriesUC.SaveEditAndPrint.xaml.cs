/*
 * Saves, updates, loads for edit, prints and reprints delivery transactions, sending each one as
 * XML to a stored procedure and reading back a single string result. An import save groups the
 * grid rows by date, party, reference bill number, remarks, voucher type, reference bill date and
 * executive, then saves each group as its own voucher with a "Trans" payload built from the view
 * model. An edit passes a chain of checks before the stored voucher is loaded and editMode is set,
 * and an update sends the rebuilt payload and then resets _transId. Printing first saves or
 * updates the voucher, then passes the header, body and footer to NewPrintHelper. These paths
 * share editMode, _voucherSeries, voucherNo, editedVoucherSeries and editedVoucherNo, and each one
 * drops the last body row before it groups or prints.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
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
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = PrivoLia.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    public partial class DeliveriesUC : UserControl, ITransaction, ITransEInv
    {
        /// <summary>
        /// Returns the result of the last group saved, or false at the first group that fails.
        /// Groups saved before a failure are not revisited here. Attachments are saved once, and
        /// only after every group has succeeded.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool result = false;
            // The last row of the body source is removed for good before grouping, so it never
            // reaches any group or the saved XML.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // Dates and reference bill dates are grouped as strings and the masters by Id. For
            // example, rows A and B that share every key and row C with a different party give two
            // groups, which become two separate vouchers.
            var bodyDataSourceList =
            from t in _viewModel._bodyDataSource
            group t by new { date = t.DateAsyyyyMMdd, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id } into grp
            select new SalesInvoicesBodyData(_viewModel)
            {
                // The key strings are converted back to dates, and the masters are looked up again
                // by Id, so each group row gets its own master objects.
                Date = Convert.ToDateTime(grp.Key.date),
                Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                RefBillNo = grp.Key.refBillNo,
                Remarks = grp.Key.remarks,
                VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                Executive = lh.GetCommonMstData(grp.Key.executive)
            };
            var bodyList = bodyDataSourceList.ToList();
            if (bodyList != null && bodyList.Count > 0)
            {
                foreach (var data in bodyList)
                {
                    // Rebuilds the member rows of the group from the source. Dates are compared at
                    // day level, so a time part cannot split a group.
                    var filterList = (from x in _viewModel._bodyDataSource
                                      .Where(x => x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) && x.Executive.Id.Equals(data.Executive.Id)).ToList()
                                      select x).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        // Each group gets its own call, which fetches a fresh pending id and
                        // transaction id before that voucher is built.
                        result = SavingTransactionsProcess(filterList);
                        if (!result)
                        {
                            return false;
                        }
                    }
                }
                if (_viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
                return result;
            }
            else
                return result;
        }

        /// <summary>
        /// _pendingId and _transId must be set before GetXElementForSave runs, because it reads
        /// _transId. _transId is one more than the value fetched for the branch. The method returns
        /// true whenever the reply parses as an int, even if the number is zero or negative.
        /// </summary>
        private bool SavingTransactionsProcess(List<SalesInvoicesBodyData> filterList)
        {
            bool result = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement transXElement = GetXElementForSave(filterList);
            String trans = dch.GetResultFromDataBase(SPName.spACPRT_FinTransMaster_Insert.ToString(), transXElement, TransType.Import.ToString());
            // The reply is parsed into the voucherNo field. For example, "125" gives true and
            // voucherNo 125, and the last voucher number is updated. "0" gives true but no update.
            // A non-numeric or empty reply gives false and an error message.
            result = int.TryParse(trans, out voucherNo);
            if (result && voucherNo > 0)
            {
                // The formatted last voucher number and _fmData's last series and number are
                // updated only for a positive voucher number. SetColorToTheLastVoucherNo later
                // reads them back.
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (result && voucherNo <= 0)
            {
            }
            else
                msh.MessageBox(MessageType.ErrorOption, "Please check the entered values.");
            return result;
        }

        /// <summary>
        /// Builds the "Trans" root for one group of rows. The first row stands for the whole group,
        /// since every row in it shares the grouping keys. The child elements are added in a fixed
        /// order. The voucher-data element is included only for new vouchers, and a barcode sales
        /// element is appended last when RMA is enabled.
        /// </summary>
        private XElement GetXElementForSave(List<SalesInvoicesBodyData> filterList)
        {
            XElement transXElement = new XElement("Trans");
            // The transacting user is stamped only on a new voucher, so an edited voucher keeps
            // its stored user.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The voucher series comes from the first row's date, party, executive and voucher
            // type plus the header's branch and contra account, and the current _voucherSeries is
            // passed in as well. It is assigned to the field, so later print and display code uses
            // it.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherDataXElement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXElement = _viewModel.GetHeaderDataXElementForImport(filterList[0]);
            XElement bodyXElement = _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList);
            XElement pendingXElement = _viewModel.GetPendingDataXElementForDeliveries(PendingType.NA, filterList);
            XElement pendingSetoffXElement = _viewModel.GetPendingSetoffDataXElementMultiple(filterList);
            XElement stockLedgerXElement = _viewModel.GetStockLedgerDataXElementRowWiseForDeliveriesForImportSave(filterList);
            XElement summaryXElement = _viewModel.GetSummaryDataXElementForSalesInvoicesMultiple(filterList);
            XElement acceptedRejectedInfoXElement = _viewModel.GetAcceptedRejectedInfoDataXElementForImport(filterList);

            // In edit mode the voucher-data element is left out, and the payload begins with the
            // header.
            if (editMode)
            {
                transXElement.Add(headerXElement, bodyXElement, pendingXElement, pendingSetoffXElement, stockLedgerXElement, summaryXElement, acceptedRejectedInfoXElement);
            }
            else
            {
                transXElement.Add(voucherDataXElement, headerXElement, bodyXElement, pendingXElement, pendingSetoffXElement, stockLedgerXElement, summaryXElement, acceptedRejectedInfoXElement);
            }
            if (LoginUserOptions.EnableRMA)
            {
                // With either row-wise barcode option on, the multi-barcode variant of the barcode
                // sales element is used; otherwise the deliveries-import variant is used.
                if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    XElement accountingBarcodeSalesXElement = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSaveInDeliveries(filterList);
                    transXElement.Add(accountingBarcodeSalesXElement);
                }
                else
                {
                    XElement accountingBarcodeSalesXElement = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForDeliveriesImport(filterList);
                    transXElement.Add(accountingBarcodeSalesXElement);
                }
            }
            return transXElement;
        }

        /// <summary>
        /// Ends any row edit in the grid before the update, so that values still being edited reach
        /// the body source. Converts the bool result to 1 or 0. On 1, the last voucher number
        /// display is rebuilt and the transaction is refreshed.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            int UpdateOrCanceled = Convert.ToInt32(UpdateMechanism(printMode));
            if (UpdateOrCanceled > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return UpdateOrCanceled;
        }

        /// <summary>
        /// Runs only when ValidTransaction passes. It first calls the edit-insertion step with the
        /// edited series, the edited number, _transId and the GetForEdit procedure name, then sends
        /// the rebuilt XML to the update procedure. It returns true only when the reply is empty.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spACPRT_FinTransMaster_GetForEdit.ToString());
                XElement transXElement = GetXElementForSave();
                String trans = dch.GetResultFromDataBase(SPName.spACPRT_FinTransMaster_Update.ToString(), transXElement, TransType.EditCancel.ToString());
                // An empty or null reply means success. Any returned text leaves the result false,
                // with no message shown here.
                if (string.IsNullOrEmpty(trans))
                {
                    // In print mode the edited series and number are copied into the fields that
                    // PrintMechanism reads, so the printout carries the updated voucher's number.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    result = true;
                    // _transId is reset only after a successful update.
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.OkOption, "Transaction '" + voucherNoWithCharacter + "' updated successfully.");
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds LastVNo from the last series and number stored in _fmData and shows it with
        /// display mode 0. EditProcess uses mode 1 for an edited voucher.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// The edit only proceeds when the dialog is closed with OK; otherwise nothing changes.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editTransWindow = new NewEditTransactionWindow(_fmData);
            editTransWindow.txtVoucherNo.Focus();
            editTransWindow.cwin.ShowDialog();
            if (editTransWindow.cwin.OKClicked)
            {
                EditMechanism(editTransWindow.VoucherSeries, editTransWindow.VoucherNo);
            }
        }

        /// <summary>
        /// The checks run in this order: the valid-id check, the cancellation check, the e-invoice
        /// check, the pending-execution count, the barcode sold/used check and then OTP. Only when
        /// all of them pass is the voucher loaded through DoEditMechanism. The pending count is
        /// fetched first, before the validity check.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                int IsPendingsExecuted = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    // A true result lets the edit continue; false shows the "is Cancelled"
                    // message.
                    if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                    {
                        if (EInvValidationForAccountingDeliveriesEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                        {
                            // A nonzero count skips the remaining checks: a linked-transaction
                            // window is created for the formatted voucher number, and the body is
                            // cleared instead of loaded.
                            if (IsPendingsExecuted == 0)
                            {
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                                    if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                            }

                            else
                            {
                                string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                GetLinkedTransactionWindowUC linkedTransaction = new GetLinkedTransactionWindowUC(voucherNoWithCharacter, true, _fmData.MenuItemId);
                                _viewModel.ClearBody();
                            }
                        }
                    }
                    else
                    {
                        string voucherseries = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        msh.MessageBox(MessageType.OkOption, "Transaction '" + voucherseries + "' is Cancelled");
                    }

                }
                else
                {
                    string voucherseries = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.OkOption, "Transaction '" + voucherseries + "' can not be edited");
                }
            }
            else
            {
                // A non-positive number or an empty series skips every check and falls back to
                // EditTransaction.
                EditTransaction();
            }
        }

        /// <summary>
        /// Sends MenuItemId, VS and VN with the EInvSort type. A reply of "1" blocks the action
        /// with a message, any other non-empty reply allows it, and an empty or null reply blocks
        /// it silently. delOredit fills the message, so "edit" gives "You can't edit this ...".
        /// </summary>
        private bool EInvValidationForAccountingDeliveriesEditAndDelete(string vs, int vn, string delOredit)
        {
            XElement voucherXElement =
            new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", vs),
                    new XAttribute("VN", vn)
                    )
                                    );
            String validity = dch.GetResultFromDataBase(SPName.spModule_Transactional_ValidationForEditingAndDeletion.ToString(), voucherXElement, TransType.EInvSort.ToString());
            if (!string.IsNullOrEmpty(validity))
            {
                if (validity == "1")
                {
                    msh.MessageBox(MessageType.OkOption, "You can't " + delOredit + " this 'E-Invoice' or 'E-WayBill' transaction.");
                    return false;
                }
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Sends the formatted voucher number, not VS and VN, along with a ReturnMenuItemId taken
        /// from MetalRetailSalesInvoices. The type is SortOfUsed when RMA is enabled and SortOfSold
        /// otherwise. Both branches apply the same rule: "1" blocks with a message, other text
        /// allows, and empty blocks silently.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            string voucherSeriesNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement vouhcerXElement =
                new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.MetalRetailSalesInvoices)),
                        new XAttribute("VoucherNo", voucherSeriesNoWithCharacter)
                        )
                    );
            string validity = string.Empty;
            if (LoginUserOptions.EnableRMA)
            {
                validity = dch.GetResultFromDataBase(SPName.spModule_Transactional_ValidationForEditingAndDeletion.ToString(), vouhcerXElement, TransType.SortOfUsed.ToString());
                if (!string.IsNullOrEmpty(validity))
                {
                    if (validity == "1")
                    {
                        msh.MessageBox(MessageType.OkOption, "You can't " + delOredit + " this transaction " + voucherSeriesNoWithCharacter + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
            {
                validity = dch.GetResultFromDataBase(SPName.spModule_Transactional_ValidationForEditingAndDeletion.ToString(), vouhcerXElement, TransType.SortOfSold.ToString());
                if (!string.IsNullOrEmpty(validity))
                {
                    if (validity == "1")
                    {
                        msh.MessageBox(MessageType.OkOption, "You can't " + delOredit + " this transaction " + voucherSeriesNoWithCharacter + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Any exception from loading is shown as an error message rather than thrown. When the
        /// load returns nothing, editMode is cleared and EditTransaction is called.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string dataResult = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(dataResult))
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
                msh.MessageBox(MessageType.ErrorOption, ex.Message);
            }
        }

        /// <summary>
        /// Returns the raw reply, and the caller treats empty as failure. On data, it clears the
        /// form, parses the XML, sets editMode and fills the view model. It then locks the branch,
        /// hides pending orders, records the edited number, reloads the pending details of each
        /// row, and takes the series from the stored record.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement voucherDataXElement =
                new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("VS", voucherSeries_Edit),
                        new XAttribute("VN", voucherNo_Edit)
                    )
                );
            string dataResult = dch.GetResultFromDataBase(SPName.spACPRT_FinTransMaster_Get.ToString(), voucherDataXElement, TransType.Edit.ToString());

            if (!string.IsNullOrEmpty(dataResult))
            {
                ClearingTheTransactionValues();
                XElement dataXElement = XElement.Parse(dataResult);

                // editMode must be true before the fill, because it is passed into the fill call.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForDel(dataXElement, true, editMode);

                comboBranch.IsEnabled = false;
                spPendingOrders.Visibility = Visibility.Collapsed;
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // The edited number comes from the argument, while editedVoucherSeries comes from
                // splitting the stored series string below.
                editedVoucherNo = voucherNo_Edit;
                SetPendingDataForEdit();

                // Taking the series from the stored record means the value read back is used, not
                // one worked out again from the current configuration.
                string editedVoucherVS = tvh.GetEditedVoucherVS(dataXElement);//to get user edited voucherseries regardless to masterconfiguration or not
                _viewModel._headerData.LastVNo = editedVoucherVS;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                string[] vnwc = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                editedVoucherSeries = vnwc[0];
                // With RMA enabled, the barcode helper marks some body fields as non-editable
                // after loading.
                if (LoginUserOptions.EnableRMA)
                    new AccountBarcodeHelper().SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
            else
            {
                // An empty reply leaves editMode false, so a later save is not treated as an
                // update.
                msh.MessageBox(MessageType.OkOption, "Please enter valid Voucher No.");
                editMode = false;
            }

            return dataResult;
        }

        /// <summary>
        /// Only rows with a positive PendingId are looked up again; every other row is left
        /// unchanged.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (SalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
            {
                if (bodyData.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(bodyData.PendingId, bodyData);
                }
            }
        }

        /// <summary>
        /// Each element in the reply overwrites the same row's fields, so when several come back
        /// the last one wins. PendingTypeId, PendingVNo, PendingValue and PendingSetoffValue are
        /// read without null checks and must be present. The date and reference-bill attributes are
        /// optional.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, SalesInvoicesBodyData data)
        {
            XElement pendingXElement =
                new XElement("Voucher",
                         new XElement("VoucherData",
                             new XAttribute("PendingId", pendingId)
                    )
                );
            string pendingresult = dch.GetResultFromDataBase(SPName.spFinTransBody_Get.ToString(), pendingXElement, TransType.PEditMechanism.ToString());

            if (!string.IsNullOrEmpty(pendingresult))
            {
                XElement pendingbodyXElement = XElement.Parse(pendingresult);
                foreach (XElement xElem in pendingbodyXElement.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(xElem.Attribute("PendingTypeId").Value);
                    data.PendingVNo = xElem.Attribute("PendingVNo").Value;
                    if (xElem.Attribute("PendingDate") != null)
                    {
                        data.PendingDate = xElem.Attribute("PendingDate").Value;
                    }
                    if (xElem.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = xElem.Attribute("RefBillNo").Value;
                    }
                    if (xElem.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = xElem.Attribute("RefBillDate").Value;
                    }
                    data.PendingQty = Convert.ToDecimal(xElem.Attribute("PendingValue").Value);
                    decimal pendingSetOffValue = Convert.ToDecimal(xElem.Attribute("PendingSetoffValue").Value);
                    // The row's own base quantity is added back. For example, a pending value of
                    // 10, a set-off of 6 and QtyInBase 4 give a balance of 8.
                    data.PendingBalanceQty = data.PendingQty - pendingSetOffValue + data.QtyInBase;
                }
            }
        }

        /// <summary>
        /// Opens print design mode using header, body and summary objects built with a null view
        /// model.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.DesignMode.ToString());
            printDesignHelper.PrintDesignProcess(new SalesInvoicesHeaderData(null), new SalesInvoicesBodyData(null), new SalesInvoicesSummaryData(null), PrintMode.DesignMode.ToString());
        }

        /// <summary>
        /// A new voucher is saved first and an edited voucher is updated first. Printing happens
        /// only if that step succeeds. _pendingId is refreshed for the branch before either step.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess(true)))
                {
                    // DTEI is read before PrintMechanism, because a successful print clears the
                    // transaction values. The redirect to sales invoices happens only when the
                    // print succeeds and DTEI is 1.
                    int dteiOption = _viewModel._headerData.DTEI;
                    result = PrintMechanism(1);
                    if (result && dteiOption == 1)
                    {
                        OptionWiseRedirectToSalesInvoices(dteiOption);
                    }
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    // editMode is cleared before printing, so the form goes back to new-voucher
                    // mode afterward.
                    editMode = false;
                    result = PrintMechanism(1);
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the current series and number into the header and formats them for printing. It
        /// drops the last body row when there is one, and counts rows after that removal.
        /// printVariation is 1 from printing and 2 from reprinting. On success, the form is cleared
        /// and reset to configuration defaults.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool result = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            // This local variable hides the class member ch for the rest of the method.
            NewPrintHelper ch = new NewPrintHelper(_fmData.MenuItemId);
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            SetPendingHeaderFieldsData();
            // When email is enabled, the print helper is given the formatted voucher number and
            // the party's email.
            if (sendEmail)
            {
                ch._emailPrintHelper = true;
                ch._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                ch._toMailId = _viewModel._headerData.PartyEmail;
            }
            result = ch.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);
            if (result)
            {
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();
                _viewModel.UpdateFooterData();
            }
            return result;
        }

        /// <summary>
        /// Always returns true, whatever the dialog result or the print outcome.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// voucherNo is set before printing because PrintMechanism reads it. The series is taken
        /// later from the loaded record. The form is refreshed after the attempt, whether or not
        /// the print succeeded.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                voucherNo = voucherNo_Reprint;
                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher without switching to edit mode and then prints it with variation 2. It
        /// returns false on an empty reply, which shows a message and calls ReprintTransaction, and
        /// on any exception, which is shown as an error message.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement voucherDataXElement =
                    new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VS", voucherSeries_Reprint),
                            new XAttribute("VN", voucherNo_Reprint)
                        )
                    );
                string dataResult = dch.GetResultFromDataBase(SPName.spACPRT_FinTransMaster_Get.ToString(), voucherDataXElement, TransType.Edit.ToString());

                if (!string.IsNullOrEmpty(dataResult))
                {
                    ClearingTheTransactionValues();
                    XElement dataXElement = XElement.Parse(dataResult);

                    string editedVoucherVS = tvh.GetEditedVoucherVS(dataXElement);//to get user edited voucherseries regardless to masterconfiguration or not
                    string[] vnwc = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                    // Only the series is taken from the stored record here; voucherNo keeps the
                    // value set by the caller.
                    _voucherSeries = vnwc[0];

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(dataXElement, true, true);
                    if (_viewModel._headerData.StorageBin != null) _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                    SetPendingDataForEdit();

                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.OkOption, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorOption, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Loads and prints each selected voucher in turn, reusing the form's state. Vouchers whose
        /// load returns nothing are skipped silently. An exception stops the remaining vouchers and
        /// is shown as an error message.
        /// </summary>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (MultiVoucherPrintingData dataList in selectedVoucherList)
                    {
                        XElement voucherDataXElement =
                                 new XElement("Voucher",
                                     new XElement("VoucherData",
                                         new XAttribute("MenuItemId", _fmData.MenuItemId),
                                         new XAttribute("VS", dataList.VS),
                                         new XAttribute("VN", Convert.ToInt32(dataList.VN))
                            )
                        );
                        string dataResult = dch.GetResultFromDataBase(SPName.spACPRT_FinTransMaster_Get.ToString(), voucherDataXElement, TransType.Edit.ToString());
                        if (!string.IsNullOrEmpty(dataResult))
                        {
                            ClearingTheTransactionValues();
                            XElement dataXElement = XElement.Parse(dataResult);

                            string editedVoucherVS = tvh.GetEditedVoucherVS(dataXElement);//to get user edited voucherseries regardless to masterconfiguration or not
                            string[] vnwc = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                            _voucherSeries = vnwc[0];
                            // Unlike the single reprint, both the series and the number come from
                            // splitting the stored series string.
                            voucherNo = Convert.ToInt32(vnwc[1]);

                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(dataXElement, true, true);
                            if (_viewModel._headerData.StorageBin != null) _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                            SetPendingDataForEdit();
                            MultiVoucherPrintMechanism(2, list, printOptionsDataSource);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorOption, ex.Message);
            }
        }

        /// <summary>
        /// Prepares the header and rows the same way PrintMechanism does, but sends them to the
        /// chosen print designs. It has no email step, does not clear the form, and returns no
        /// result.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper ch = new NewPrintHelper(_fmData.MenuItemId);
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            SetPendingHeaderFieldsData();
            ch.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, printVariation);
        }
        /// <summary>
        /// Passes this control and its menu data to the configuration helper, which does the
        /// group-filtering setup.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
           return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Returns the result of DoTransactionValidation unchanged.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            else
                return false;
        }
    }
}

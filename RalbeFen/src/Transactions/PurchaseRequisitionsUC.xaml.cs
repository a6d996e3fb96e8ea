/*
 * Saves, updates, loads for editing and prints purchase requisition vouchers by exchanging XML
 * with stored procedures through dch and refreshing the shared _viewModel. A save builds a "Trans"
 * document from header, body, pending, summary and charges/deductions data, and the number
 * returned by the database is written back onto the matching body rows. Editing runs validity,
 * cancellation, executed-pending and OTP checks before loading the voucher, which sets editMode,
 * editedVoucherSeries and editedVoucherNo for the later update. Printing first saves or updates,
 * then prints either one voucher or, for imported data, one voucher per distinct voucher number.
 * The fields _voucherSeries and voucherNo carry the current voucher identity between these steps.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseRequisitionsUC.xaml
    /// </summary>
    public partial class PurchaseRequisitionsUC : UserControl, ITransaction
    {
        #region Save Transaction

        /// <summary>
        /// Returns true when the database result parses as an integer. A result that parses to zero
        /// or less returns true without stamping rows or showing a message.
        /// </summary>
        private bool SavingTransactionsProcess(List<PurchaseVouchersBodyData> filterList)
        {
            var r = false;
            // Both ids must be set before GetXElementForSave runs, because the XML builders read
            // _viewModel._transId. The transaction id is the branch's current value plus one, so
            // 41 becomes 42.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            var xml = GetXElementForSave(filterList);

            // The procedure is expected to answer with the new voucher number as text.
            var resultData = dch.GetResultFromDataBase(SPName.DoPurchaseVoucherProcess.ToString(), xml,TransType.DocumentToVoucher.ToString());

            // int.TryParse writes 0 to the voucherNo field when the text is not a number.
            r = int.TryParse(resultData, out voucherNo);
            if (r && voucherNo > 0)
            {
                // Recording the last voucher in both the header and _fmData lets
                // SetColorToTheLastVoucherNo show it again later.
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;

                // A body row is stamped when its date, party, ref bill no, remarks, voucher type,
                // ref bill date and executive match an entry of filterList. Date values are
                // compared by their date part only.
                foreach (var data in filterList)
                {
                    // Select runs the assigning lambda only because ToList forces the query.
                    // Without ToList no row would receive its series or number.
                    this._viewModel._bodyDataSource.Where(x => x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) && x.Executive.Id.Equals(data.Executive.Id)).Select(
                        x =>
                        {
                            x.VoucherSeries = _voucherSeries;
                            x.VoucherNo = voucherNo;
                            return x;
                        }).ToList();
                }
            }
            else if (!r)
            {
                // Only a non-numeric result reaches this message.
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }

            return r;
        }

        /// <summary>
        /// Header-level values come from filterList[0], so the list must hold at least one row. As
        /// a side effect, this assigns _voucherSeries, which SavingTransactionsProcess then uses to
        /// stamp rows.
        /// </summary>
        private XElement GetXElementForSave(List<PurchaseVouchersBodyData> filterList)
        {
            var xml = new XElement("Trans");

            // Only new vouchers are stamped with the logged-in user. In edit mode the user loaded
            // with the voucher is kept.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The series is chosen from the menu item, the first row's date and the series text of
            // the branch, party, executive, voucher type and contra account, plus the
            // manual-voucher flag. The current _voucherSeries is passed in last.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            var voucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            var headerData = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
            var bodyData = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            var pendingData = _viewModel.GetPendingDataXElementForImportSave(PendingType.AllBranchOrder, filterList);
            var summaryData = _viewModel.GetSummaryDataXElementForPurchaseVoucherMultiple(filterList);

            // Charges and deductions are limited to those sharing the first row's ref bill no.
            // When more than one matches, an extra ChargesDeductionData built from the header
            // date, exchange rate and tax class with "1" is appended.
            var chargesDeductionsDataList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            if (chargesDeductionsDataList.Count > 1)
                chargesDeductionsDataList.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));

            var chargeDeductionData = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, chargesDeductionsDataList);

            // In edit mode the voucher data element is left out. The remaining children keep the
            // same order as in a new save.
            if (editMode)
            {
                xml.Add(
                	headerData,
                	bodyData,
                	pendingData,
                	summaryData,
                	chargeDeductionData);
            }
            else
            {
                xml.Add(
                	voucherData,
                	headerData,
                	bodyData,
                	pendingData,
                	summaryData,
                	chargeDeductionData);
            }
            return xml;
        }

        #endregion

        #region Update transaction

        /// <summary>
        /// Returns 1 when the update succeeds and 0 otherwise, since Convert.ToInt32 maps the bool.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int r = 0;

            // Calling the row-edit-ending handler with null arguments commits the grid row still
            // being edited, so validation sees its values.
            dgBodyRowEditEndingProcess(dgBody, null);

            r = Convert.ToInt32(UpdateMechanism(printMode));

            if (r > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return r;
        }

        /// <summary>
        /// Nothing is sent unless ValidTransaction passes. Unlike a save, an empty or null result
        /// from the edit procedure means success.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool r = false;
            if (ValidTransaction())
            {
                // VoucherEditInsertionProcess runs with ExistVoucherDeleteInsert for the edited
                // voucher before the update XML is built and sent.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.ExistVoucherDeleteInsert.ToString());
                var xml = GetXElementForSave();
                var resultData = dch.GetResultFromDataBase(SPName.DoEditPurchaseVoucherProcess.ToString(), xml,TransType.ExistVoucherOperateForUpdate.ToString());
                if (string.IsNullOrEmpty(resultData))
                {
                    // In print mode the edited series and number are copied into the save fields,
                    // so PrintMechanism prints the edited voucher.
                    if (printMode)
                    {
                        this._voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    r = true;
                    // _transId is reset to 0 once the update succeeds.
                    _viewModel._transId = 0;
                    var VSN = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction '" + VSN + "' updated successfully.");
                }
            }
            return r;
        }

        /// <summary>
        /// Rebuilds LastVNo from the last series and number stored in _fmData. It then displays it
        /// with 0, whereas EditProcess passes 1 after loading a voucher.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion

        #region Edit transctions

        /// <summary>
        /// Opens the voucher-number dialog modally. Editing starts only when OK was clicked.
        /// </summary>
        private void EditTransactionProcess()
        {
            var editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                EditMechanism(editWin.VoucherSeries, editWin.VoucherNo);
            }
        }

        /// <summary>
        /// Checks run in this order: a positive number with a non-empty series, GivenIdIsValid,
        /// CheckForVoucherCancellation returning true, no executed pendings, then OTP confirmation.
        /// Only when every check passes is the voucher loaded.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                var voucherSeries_Edit = editVoucherSeries;
                var voucherNo_Edit = editVoucherNo;
                // The executed-pendings count is fetched before the validity check but is used
                // only after the cancellation check.
                var pendingsExecuted = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _menuItemId);
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
					if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
					{
						if (pendingsExecuted == 0)
						{
							if(ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
							{
								DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
							}
						}
						else
						{
							var docNo = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
							// When pendings were already executed, a linked-transaction window is
							// constructed for the document number, the accounts body values are
							// cleared, and the edit stops.
							var getLinkedTransWin = new GetLinkedTransactionWindowUC(docNo, true, _fmData.MenuItemId);

							_viewModel.ClearingAccountsBodyValues();
						}
					}
					else
					{
						var VSN = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
						msh.MessageBox(MessageType.Information, "Transaction '" + VSN + "' is Cancelled");
					}
                }
                else
                {
                    var VSN = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Information, "Transaction '" + VSN + "' can not be edited");
                }
            }
            else
            {
                // An empty series or a number of zero or less falls back to EditTransaction.
                EditTransaction();
            }
        }

        /// <summary>
        /// Fetches the voucher as XML with MenuItemId, VS and VN attributes. The result is returned
        /// so the caller can treat an empty string as failure.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            var xml = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("VS", voucherSeries_Edit),
                    new XAttribute("VN", voucherNo_Edit)));

            var resultData = string.Empty;
            resultData = dch.GetResultFromDataBase(SPName.GetVoucherData.ToString(), xml,TransType.ExistVoucherFetchForUpdate.ToString());

            if (!string.IsNullOrEmpty(resultData))
            {
                ClearingTheTransactionValues();

                var element = XElement.Parse(resultData);
                // editMode is set before the fill so that
                // FillValuesOfTheTransactionForTheEditedVoucherNo receives true.
                editMode = true;

                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(element, true, editMode);
                ReassignPartyMstDataItemsSources();
                // The branch combo is disabled while a loaded voucher is being edited.
                comboBranch.IsEnabled = false;

                editedVoucherNo = voucherNo_Edit;

                var VS = tvH.GetEditedVoucherVS(element);
                _viewModel._headerData.LastVNo = VS;
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                // Only the series part of the split display string, at index 0, is kept. The
                // number comes from the voucherNo_Edit argument.
                var vs = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(VS);

                editedVoucherSeries = vs[0];

                // This must follow the fill, because it walks the body rows that the fill loaded.
                SetPendingDataForEdit();

                _viewModel.DoNotAllowDuplicateProducts();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                editMode = false;
            }
            return resultData;
        }
        
        /// <summary>
        /// Only the branch combo is rebound, to _viewModel.BranchList.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
        }

        /// <summary>
        /// Any exception raised while fetching or parsing is shown as an error message instead of
        /// propagating.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                var resultData = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(resultData))
                {

                }
                else
                {
					// A failed load resets editMode and returns to EditTransaction.
					editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void SetPendingDataForEdit()
        {
            foreach (var data in _viewModel._bodyDataSource)
            {
                // Only rows linked to a pending entry, with a positive PendingId, are queried.
                if (data.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(data.PendingId, data);
                }
            }
        }

        /// <summary>
        /// Each child element of the result overwrites the row's pending fields, so with several
        /// elements the last one wins.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, PurchaseVouchersBodyData data)
        {
            var xml = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));
            var resultData = dch.GetResultFromDataBase(SPName.GetPendingsForTrans.ToString(), xml,TransType.NormalPendingsForEdit.ToString());
            if (!string.IsNullOrEmpty(resultData))
            {
                var element = XElement.Parse(resultData);
                foreach (var pendingData in element.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(pendingData.Attribute("PendingTypeId").Value);
                    data.PendingVNo = pendingData.Attribute("PendingVNo").Value;
                    data.PendingQty = Convert.ToDecimal(pendingData.Attribute("PendingValue").Value);
                    decimal pendingSetOffvalue = Convert.ToDecimal(pendingData.Attribute("PendingSetoffValue").Value);
                    // The row's own base quantity is added back to the balance. For example,
                    // pending 100, set-off 60 and row quantity 20 give 100 − 60 + 20 = 60.
                    data.PendingBalanceQty = (data.PendingQty) - pendingSetOffvalue + (data.QtyInBase);
                }
            }
        }

        #endregion

        #region Print mechanism

        /// <summary>
        /// Opens the print designer in Prompt mode with sample objects built from the view model. A
        /// header created from null is passed alongside them.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            var newPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Prompt.ToString());
            var printObjList = new List<PrintingDataObjects>();
            // The section names "Purchase Requisition", "Body1" and "Charges Deductions" match
            // those filled by PrintMechanism.
            printObjList.Add(new PrintingDataObjects
            {
                Name = "Purchase Requisition",
                Obj = new PurchaseVouchersBodyData(_viewModel),
            });
            printObjList.Add(new PrintingDataObjects
            {
                Name = "Body1",
                Obj = new PurchaseVouchersBodyData(_viewModel),
            });
            printObjList.Add(new PrintingDataObjects
            {
                Name = "Charges Deductions",
                Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"),
            });
            newPrintDesignHelper.PrintDesignProcess(new PurchaseVouchersHeaderData(null),
                printObjList,
                new PurchaseVouchersSummaryData(_viewModel),
                PrintMode.Prompt.ToString()
                );
        }

        /// <summary>
        /// Printing always saves or updates first, and prints with variation 1 only if that step
        /// succeeds.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool r = false;
            if (!editMode)
            {
                // Convert.ToBoolean treats any nonzero result of TransSaveProcess as success.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    r = PrintMechanism(1);
                }
            }
            else
            {
                // Print mode makes the update copy the edited series and number into
                // _voucherSeries and voucherNo before printing. editMode is then cleared.
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    r = PrintMechanism(1);
                }
            }
            return r;
        }

        /// <summary>
        /// When Import is 0, the current voucher is printed once. Otherwise each distinct voucher
        /// number in the body is printed separately.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool r = false;

            if (_viewModel._headerData.Import == 0)
            {
                _viewModel._headerData.VoucherSeries = this._voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

                var newPrintHelper = new NewPrintHelper(_menuItemId);
                // The last body row, and the last charges/deductions row if one exists, are
                // removed before printing. This requires at least one body row, and RowCount then
                // reflects the remaining rows.
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

                if (_viewModel._chargesDeductionDataSource.Count > 0)
                    _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

                var printObjList = new List<PrintingDataObjects>();
                printObjList.Add(new PrintingDataObjects
                {
                    Name = "Purchase Requisition",
                    ObjList = _viewModel._bodyDataSource,
                });
                printObjList.Add(new PrintingDataObjects
                {
                    Name = "Body1",
                    ObjList = _viewModel._bodyDataSource,
                });
                printObjList.Add(new PrintingDataObjects
                {
                    Name = "Charges Deductions",
                    ObjList = _viewModel._chargesDeductionDataSource,
                });

                r = newPrintHelper.PrintProcess(_viewModel._headerData, printObjList, _viewModel._footerData, true);
            }
            else
            {
                // Rows are grouped by voucher number. Numbers 15, 15 and 16 give two printed
                // vouchers.
                var voucherNosList = _viewModel._bodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();

                List<PrintOptionsData> printOptionData = new List<PrintOptionsData>();
                ObservableCollection<PrintOptionsData> printOptionCollection = new ObservableCollection<PrintOptionsData>();
                int voucherCount = 0;
                if (voucherNosList != null && voucherNosList.Count > 0)
                {
                    foreach (var vNo in voucherNosList)
                    {
                        var List = _viewModel._bodyDataSource.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                        if (List != null && List.Count > 0)
                        {
                            // The header is loaded from the group's first row so that each printed
                            // voucher carries its own header values.
                            SetImportHeaderFields(List);
                            var newPrintHelper = new NewPrintHelper(_menuItemId);
                            var printObjList = new List<PrintingDataObjects>();
                            printObjList.Add(new PrintingDataObjects
                            {
                                Name = "Purchase Requisition",
                                ObjList = List,
                            });
                            printObjList.Add(new PrintingDataObjects
                            {
                                Name = "Body1",
                                ObjList = List,
                            });
                            // Charges and deductions are filtered to the group's first ref bill
                            // no.
                            printObjList.Add(new PrintingDataObjects
                            {
                                Name = "Charges Deductions",
                                ObjList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(List[0].RefBillNo)).ToList(),
                            });
                            var _footerData = UpdateImportFooterData(List);

                            voucherCount = voucherCount + 1;
                            // The print design is fetched only for the first voucher. Later
                            // vouchers reuse the same options and collection.
                            if (voucherCount == 1)
                            {
                                printOptionData = newPrintHelper.GetPrintDesign();
                                if (printOptionData != null && printOptionData.Count > 0)
                                {
                                    printOptionCollection = newPrintHelper.GetPrintOptionsDataSource();
                                }
                            }
                            // With a selected design, r is set to true unconditionally. Otherwise
                            // r takes PrintProcess's result, so after the loop it reflects only
                            // the last voucher.
                            if (printOptionData.Count > 0)
                            {
                                newPrintHelper.PrintProcessForSelectedDesign(printOptionData, printOptionCollection, _viewModel._headerData, List, _footerData,printVariation);
                                r = true;
                            }
                            else
                            {
                                r = newPrintHelper.PrintProcess(_viewModel._headerData, printObjList, _footerData, true,printVariation);
                            }
                        }
                    }
                }
            }
            // After a successful print the transaction is cleared, and the footer and summary are
            // recomputed.
            if (r)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return r;
        }

        /// <summary>
        /// Copies the first row's voucher, date, party, remarks, type, ref bill and executive
        /// values into the header.
        /// </summary>
        private void SetImportHeaderFields(List<PurchaseVouchersBodyData> data)
        {
            _viewModel._headerData.VoucherSeries = data[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = data[0].VoucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

            // IsImportPrinting is true only while Date is assigned, so whatever the header does
            // with that flag applies to that one assignment.
            _viewModel._headerData.IsImportPrinting = true;
            _viewModel._headerData.Date = data[0].Date;
            _viewModel._headerData.IsImportPrinting = false;

            _viewModel._headerData.Party = data[0].Party;
            _viewModel._headerData.Remarks = data[0].Remarks;
            _viewModel._headerData.VoucherType = data[0].VoucherType;
            _viewModel._headerData.RefBillNo = data[0].RefBillNo;
            _viewModel._headerData.RefBillDate = data[0].RefBillDate;
            _viewModel._headerData.Executive = data[0].Executive;
        }

        #endregion
    }
}

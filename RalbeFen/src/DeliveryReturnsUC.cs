/*
 * Imports rows from the body grid and saves them as separate vouchers, one for each distinct
 * combination of date, party, reference bill number, remarks, voucher type, reference bill date
 * and executive. ImportSaveProcess groups the rows and then gathers the matching rows for each
 * group. It passes each batch to SavingTransactionsProcess, which allocates a transaction id,
 * builds the XML through GetXElementForSave and records the voucher number that the database
 * returns. That voucher number and the computed voucher series are kept in the control's fields,
 * so each batch in the loop overwrites them.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class DeliveryReturnsUC : UserControl, ITransaction
    {
        #region Import_Methods

        /// <summary>
        /// Checks only branch, location and storage bin: each must be set and have a positive id.
        /// Unlike DoHeaderTransactionValidation, it does not check the party or the date.
        /// </summary>
        private bool ImportHeaderValidation()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Location != null && _viewModel._headerData.StorageBin != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the batches in order and stops at the first one that fails. Batches saved before a
        /// failure stay saved. The return value is the result of the last save, so it is false when
        /// no group was formed.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool bRetBoolenValue = false;

            // The last body row is removed before grouping, so it is never part of any voucher.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // Each group becomes a key object whose party, voucher type and executive are loaded
            // again from master data by id.
            var result = from p in this._viewModel._bodyDataSource
                         group p by new { p.DateAsyyyyMMdd, Partyid = p.Party.Id, p.RefBillNo, p.Remarks, VoucherTypeId = p.VoucherType.Id, p.RefBillDateAsString, ExecutiveId = p.Executive.Id } into g
                         select new SalesInvoicesBodyData(this._viewModel)
                         {
                             Date = Convert.ToDateTime(g.Key.DateAsyyyyMMdd),
                             Party = lh.GetMasterDataFromDataBaseUsingMstId(g.Key.Partyid.ToString()),
                             RefBillNo = g.Key.RefBillNo,
                             Remarks = g.Key.Remarks,
                             VoucherType = lh.GetCommonMstData(g.Key.VoucherTypeId),
                             RefBillDate = Convert.ToDateTime(g.Key.RefBillDateAsString),
                             Executive = lh.GetCommonMstData(g.Key.ExecutiveId)
                         };
            var myResult = result.ToList();

            if (myResult != null && myResult.Count > 0)
            {
                foreach (var data in myResult)
                {
                    // Rows are matched back to their group on the same seven fields, with both
                    // dates compared by calendar day only, so rows that differ only in time of day
                    // go into the same voucher.
                    var myData = (from x in this._viewModel._bodyDataSource
                                  where x.Date.Date == Convert.ToDateTime(data.Date).Date
                                  where x.Party.Id == data.Party.Id
                                  where x.RefBillNo.Equals(data.RefBillNo)
                                  where x.Remarks.Equals(data.Remarks)
                                  where x.VoucherType.Id == data.VoucherType.Id
                                  where x.RefBillDate.Date == Convert.ToDateTime(data.RefBillDate).Date
                                  where x.Executive.Id == data.Executive.Id
                                  select x).ToList();


                    if (myData != null && myData.Count > 0)
                    {
                        bRetBoolenValue = SavingTransactionsProcess(myData);
                        if (!bRetBoolenValue)
                        {
                            return false;
                        }
                    }
                }

                // Attachments are saved once, after every batch has succeeded.
                if (this._viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(this._viewModel._documentAttachmentsData);
            }
            return bRetBoolenValue;
        }

        /// <summary>
        /// The new transaction id is the value returned for the header branch plus one. It is
        /// stored in the view model before the XML is built, because the charges element reads it
        /// from there.
        /// </summary>
        private bool SavingTransactionsProcess(List<SalesInvoicesBodyData> filterList)
        {
            bool bRetBoolenValue = false;
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement dataElement = GetXElementForSave(filterList);
            string result = dch.GetResultFromDataBase(SPName.spXMLVoucherSaveRawVersion.ToString(), dataElement, TransType.BTr.ToString());
            // The database result is parsed into the voucherNo field. Text that is not a number
            // makes the method return false and show an error.
            bRetBoolenValue = Int32.TryParse(result, out voucherNo);
            if (bRetBoolenValue && voucherNo > 0)
            {
                // On a positive voucher number, the header's last-voucher display and the stored
                // last series and number are updated for the next SetColorToTheLastVoucherNo call.
                _viewModel._headerData.LastVNo = this.vsd.GetVoucherSeriesNoWithCharacter(this._voucherSeries, voucherNo);

                this._fmData.LastVoucherSeries = this._voucherSeries;
                this._fmData.LastVoucherNo = voucherNo;
            }
            else if (!bRetBoolenValue)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return bRetBoolenValue;
        }

        /// <summary>
        /// Every group-level value is read from filterList[0], which is valid because all rows in a
        /// batch share the grouped fields. The caller passes only non-empty lists.
        /// </summary>
        private XElement GetXElementForSave(List<SalesInvoicesBodyData> filterList)
        {
            XElement rootTrans = new XElement("Trans");

            if (!editMode)
                this._viewModel._headerData.TransactedUser = LoginUserSession._userName;

            VoucherHelper vh = new VoucherHelper();
            // The voucher series is worked out from the menu item, the first row's date, and the
            // series text of the branch, party, executive, voucher type and contra account, with
            // the manual-voucher flag. The previous series is passed in as the last argument.
            this._voucherSeries = vh.GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, this._viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, this._viewModel._headerData.ManualVoucher, this._voucherSeries);

            XElement xeVoucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, this._voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, this._viewModel._headerData.ManualVoucher);
            XElement xeHeaderData = _viewModel.GetHeaderDataXElementForImport(filterList[0]);
            XElement xeBodyData = _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList);
            XElement xePendingSetoff = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            XElement xeChargesDeduction = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement xeSummaryData = _viewModel.GetSummaryDataXElement();

            XElement xeStockLedger = _viewModel.GetStockLedgerDataXElementRowWiseForInputImportSave(filterList);

            // In edit mode the voucher element is left out, and the root gets only header, body,
            // pending set-off, charges, summary and stock-ledger elements, in that order.
            if (editMode)
            {
                rootTrans.Add(xeHeaderData,
                    xeBodyData,
                    xePendingSetoff,
                    xeChargesDeduction,
                    xeSummaryData,
                    xeStockLedger);
            }
            else
            {
                rootTrans.Add(xeVoucher,
                    xeHeaderData,
                    xeBodyData,
                    xePendingSetoff,
                    xeChargesDeduction,
                    xeSummaryData,
                    xeStockLedger);
            }

            // When RMA is enabled, barcode data is added as the last child after the other
            // elements.
            if (LoginUserOptions.EnableRMA)
            {
                XElement xeBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForDeliveryReturnImport(filterList);
                rootTrans.Add(xeBarcodeData);
            }

            return rootTrans;
        }

        #endregion
    }
}

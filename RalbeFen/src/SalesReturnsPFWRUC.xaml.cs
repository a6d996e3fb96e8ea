/*
 * A partial WPF user control for sales return vouchers. It saves a new voucher, saves an imported
 * grid as one voucher per group of rows, loads a saved voucher for editing and updates it, copies
 * another voucher into the form, and prints or reprints. The methods share the view model's
 * header, body and footer data and the fields _voucherSeries, voucherNo, editMode,
 * editedVoucherSeries, editedVoucherNo and _fmData. EditProcess must run before UpdateMechanism,
 * because it sets editMode, editedVoucherNo and editedVoucherSeries. The save or update must run
 * before PrintMechanism, because PrintMechanism reads _voucherSeries and voucherNo.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesReturnsPFWRUC.xaml
    /// </summary>
    public partial class SalesReturnsPFWRUC : UserControl, ITransaction
    {
        /// <summary>
        /// Saves a new voucher and returns true only when the Insert call returns a positive
        /// integer voucher number. When ValidTransaction fails it returns false and shows no
        /// message of its own. On success it records the voucher as the last one and, when sendSMS
        /// is set, sends the SMS.
        /// </summary>
        private bool SaveMechanism()
        {
            bool isSaveSuccess = false;
            if (ValidTransaction())
            {
                // Takes the branch's current transaction id plus one (for example 41 becomes 42).
                // It is set before the XML is built because the builder passes _viewModel._transId
                // into the voucher data.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement xEleSave = null;
                // Vouchers raised against an invoice number use their own XML layout. All others
                // use the plain layout.
                if (_viewModel._headerData.AgainstInvNo)
                    xEleSave = GetXElementForSaveForAgainstInvoice();
                else
                    xEleSave = GetXElementForSave();

                string result = dch.GetResultFromDataBase(SPName.SPTrans.ToString(), xEleSave, TransType.Insert.ToString());

                // TryParse writes into the voucherNo field whatever the outcome, and writes 0 when
                // parsing fails. A result of "125" gives true. A result of "abc" or "0" gives
                // false.
                isSaveSuccess = int.TryParse(result, out voucherNo) && voucherNo > 0;

                if (isSaveSuccess && voucherNo > 0)
                {
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo.ToString());

                    // The last voucher is stored as series, a space, then number. For example,
                    // series "SR" and number 125 give "SR 125".
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;

                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else if ((isSaveSuccess && voucherNo <= 0) || !isSaveSuccess)
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return isSaveSuccess;
        }

        /// <summary>
        /// Checks the header first and the body only when the header passes. The body check shows
        /// its own message before returning false, so a body failure shows that message and then
        /// this one.
        /// </summary>
        private bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter required fields in Body.");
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
        /// Needs more than one body row, because the last row in the grid is not checked. With
        /// Count 3, rows 1 and 2 are checked and row 3 is skipped. The first checked row without a
        /// positive party, contra account and product id, or without a positive quantity, stops the
        /// check with false.
        /// </summary>
        private bool ImportBodyValidation()
        {
            bool isValid = false;

            if (_viewModel._bodyDataSource.Count > 1)
            {
                int i = 0;
                foreach (var item in _viewModel._bodyDataSource)
                {
                    i++;
                    // The counter i reaches Count only on the last row, so that row is never
                    // tested.
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        if (item.Party.Id > 0 && item.ContraAccount.Id > 0 && item.Product.Id > 0 && item.Qty > 0)
                        {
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

            return isValid;
        }

        /// <summary>
        /// Passes only when branch, location and storage bin are all set and each has an id above
        /// zero. The caller shows the message on failure.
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
        /// Drops the grid's last row and splits the rest into one voucher per distinct combination
        /// of date, party, ref bill number, remarks, voucher type, ref bill date and executive. It
        /// saves the groups in turn and stops with false at the first one that fails. With no
        /// groups it returns false.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool isTrue = false;

            //Removing last row
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // Each group key is rebuilt into a body row that carries only the key fields. For
            // example, five rows covering two party and date combinations give two key rows, and
            // so two vouchers.
            var groups = from t in _viewModel._bodyDataSource
                         group t by new { Date = t.DateAsyyyyMMdd, Party = t.Party.Id, t.RefBillNo, t.Remarks, VoucherType = t.VoucherType.Id, RefBillDate = t.RefBillDateAsString, Executive = t.Executive.Id } into grp
                         select new ProductionFENTAZASalesBodyData(_viewModel)
                         {
                             Date = Convert.ToDateTime(grp.Key.Date),
                             Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.Party.ToString()),
                             RefBillNo = grp.Key.RefBillNo,
                             Remarks = grp.Key.Remarks,
                             VoucherType = lh.GetCommonMstData(grp.Key.VoucherType),
                             RefBillDate = Convert.ToDateTime(grp.Key.RefBillDate),
                             Executive = lh.GetCommonMstData(grp.Key.Executive)
                         };

            List<ProductionFENTAZASalesBodyData> DistinctList = groups.ToList();

            if (DistinctList != null && DistinctList.Count > 0)
            {
                foreach (var data in DistinctList)
                {
                    // Dates are compared by their Date part, so rows with the same day but
                    // different times fall into the same group.
                    var filterList = _viewModel._bodyDataSource.Where(x => Convert.ToDateTime(x.Date).Date.Equals(Convert.ToDateTime(data.Date).Date) &&
                        x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) &&
                        x.VoucherType.Id.Equals(data.VoucherType.Id) && Convert.ToDateTime(x.RefBillDate).Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) &&
                        x.Executive.Id.Equals(data.Executive.Id)).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        // isTrue is overwritten for each group, so after the loop it holds the
                        // result of the last group saved.
                        isTrue = SavingTransactionsProcess(filterList);

                        if (!isTrue)
                        {
                            return false;
                        }
                    }
                }
            }

            return isTrue;
        }

        /// <summary>
        /// Saves one group of imported rows as its own voucher. Unlike SaveMechanism it skips
        /// validation, the success message, the voucher display and the SMS, and shows only the
        /// error message. It returns whether the result parsed as an integer.
        /// </summary>
        private bool SavingTransactionsProcess(List<ProductionFENTAZASalesBodyData> filterList)
        {
            bool isSaveSuccess = false;

            // Each group asks for a fresh transaction id, so each voucher gets its own id.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            XElement xEleSave = GetXElementForSave(filterList);

            string result = dch.GetResultFromDataBase(SPName.SPTrans.ToString(), xEleSave, TransType.Insert.ToString());

            isSaveSuccess = int.TryParse(result, out voucherNo);

            if (isSaveSuccess && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();

                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if ((isSaveSuccess && voucherNo <= 0) || !isSaveSuccess)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return isSaveSuccess;
        }

        /// <summary>
        /// Builds the Trans element for one group of imported rows. Header values come from the
        /// first row, because every row in the group shares the grouping fields. Body sections are
        /// built from the whole group.
        /// </summary>
        private XElement GetXElementForSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement xEleTrans = new XElement("Trans");
            // The transacting user is stamped only on new vouchers. In edit mode the value already
            // held is kept.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            //--Xml-1 - VoucherHelper
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Receives the current voucherNo, editedVoucherNo, editMode and the transaction id set
            // by the caller.
            XElement xEleVoucherHelper = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            //--Xml-1.Ends

            XElement xEleHeaderData = _viewModel.GetHeaderDataXElementForImport(filterList[0]);
            XElement xEleProducts = _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList);
            XElement xElePendingBalance = _viewModel.GetPendingBalanceDataXElementForSalesReturnsForImportSave(filterList);
            XElement xElePendingSetoff = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            XElement xEleLedgerData = _viewModel.GetLedgerDataXElementRowWiseForSalesReturnsForImportSave(filterList);
            XElement xEleStockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInputImportSave(filterList);
            XElement xEleSummaryData = _viewModel.GetSummaryDataXElementForSalesInvoicesMultiple(filterList);

            XElement xEleMultiCurrencyData = _viewModel.GetMultiCurrencyBodyDataXElementForSalesInvoicesMultiple(filterList);

            //--Xml-4 - TaxHelper
            XElement xEleTaxAccountsData = _viewModel.GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(filterList);
            //--Xml-4.Ends

            if (editMode)
            {
                // In edit mode the voucher helper element is left out, so the existing voucher
                // number is not allocated again. The remaining sections keep the same order as for
                // a new voucher.
                xEleTrans.Add(xEleHeaderData, xEleProducts, xElePendingBalance, xElePendingSetoff, xEleLedgerData, xEleStockLedgerData, xEleMultiCurrencyData, xEleTaxAccountsData, xEleSummaryData);
            }
            else
            {
                xEleTrans.Add(xEleVoucherHelper, xEleHeaderData, xEleProducts, xElePendingBalance, xElePendingSetoff, xEleLedgerData, xEleStockLedgerData, xEleMultiCurrencyData, xEleTaxAccountsData, xEleSummaryData);
            }


            return xEleTrans;
        }

        /// <summary>
        /// Updates the voucher loaded by EditProcess. VoucherEditInsertionProcess runs with the
        /// edited series, number and transaction id before the update XML is built. An Edit call
        /// that returns null or an empty string counts as success.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool isUpdateSuccess = false;

            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SPTrans.ToString());

                XElement xEleUpdate = null;
                if (_viewModel._headerData.AgainstInvNo)
                    xEleUpdate = GetXElementForSaveForAgainstInvoice();
                else
                    xEleUpdate = GetXElementForSave();

                string result = dch.GetResultFromDataBase(SPName.SPTrans.ToString(), xEleUpdate, TransType.Edit.ToString());
                if (String.IsNullOrEmpty(result))
                {
                    // When the update is followed by a print, the edited series and number are
                    // copied into the fields that PrintMechanism reads. Without this, the print
                    // would show whatever voucher was last saved.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }

                    isUpdateSuccess = true;
                    // The transaction id is reset to 0 after a successful update.
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Information, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo.ToString() + "' updated successfully.");

                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }

            return isUpdateSuccess;
        }

        /// <summary>
        /// Opens the voucher number dialog and loads the chosen voucher when OK is pressed. Through
        /// EditMechanism and DoEditMechanism, an invalid entry reopens this dialog until a voucher
        /// loads or the dialog is cancelled.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow ntwin = new NewEditTransactionWindow(_fmData);
            ntwin.txtVoucherNo.Focus();
            ntwin.cwin.ShowDialog();
            if (ntwin.cwin.OKClicked)
            {
                EditMechanism(ntwin.VoucherSeries, ntwin.VoucherNo);
            }
        }

        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A number of zero or less, or an empty series, sends the user straight back to the
            // dialog without a message.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string VoucherSeriesVal = editVoucherSeries;
                int VoucherNoVal = editVoucherNo;

                // The voucher is loaded only when the GivenIdIsValid check passes for this menu
                // item. Otherwise the user is told it cannot be edited.
                if (ch.GivenIdIsValid(VoucherSeriesVal, VoucherNoVal, _fmData.MenuItemId))
                {
                    DoEditMechanism(VoucherSeriesVal, VoucherNoVal);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Transaction '" + VoucherSeriesVal + " " + VoucherNoVal.ToString() + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Runs EditProcess and, when nothing is found, leaves edit mode and reopens the dialog.
        /// Exceptions, such as a result that is not valid XML, are shown as an error message.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string editedVoucherNoData = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (string.IsNullOrEmpty(editedVoucherNoData))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Looks the voucher up with a Search request carrying MenuItemId, VS and VN, and returns
        /// the raw result. An empty result shows a message and leaves edit mode off.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement xEle_Edit = new XElement("Voucher",
                                      new XElement("VoucherData",
                                      new XAttribute("MenuItemId", _fmData.MenuItemId),
                                      new XAttribute("VS", voucherSeries_Edit),
                                      new XAttribute("VN", voucherNo_Edit)));

            string editVoucherNoData = string.Empty;

            editVoucherNoData = dch.GetResultFromDataBase(SPName.SPTrans.ToString(), xEle_Edit, TransType.Search.ToString());

            if (!string.IsNullOrEmpty(editVoucherNoData))
            {
                // The form is cleared before the result is parsed and filled in, so no rows from
                // the previous transaction remain.
                ClearingTheTransactionValues();
                XElement xEleResult_Edit = XElement.Parse(editVoucherNoData);
                // editMode is set before the fill call, which receives it as an argument.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEleResult_Edit, true, editMode);

                // The combo boxes are given the view model's lists again after the fill.
                ReassignPartyMstDataItemsSources();

                comboBranch.IsEnabled = false;
                // The requested number is kept as editedVoucherNo. The series is taken from the
                // stored voucher further down.
                editedVoucherNo = voucherNo_Edit;

                #region Pendings
                // Pending quantities must be set after the body rows are filled, because they are
                // matched to those rows by RefRowNo.
                SetPendingDataForEdit();
                #endregion

                if (_viewModel._headerData.AgainstInvNo)
                    SetAgainstInvNoConfiguration();

                string editedVoucherVS = tvh.GetEditedVoucherVS(xEleResult_Edit);
                _viewModel._headerData.LastVNo = editedVoucherVS;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                // The stored value is series, a space, then number. For example, "SR 125" gives
                // editedVoucherSeries "SR".
                string[] vSeries = editedVoucherVS.Split(' ');
                editedVoucherSeries = vSeries[0];

                // The loaded voucher's footer balance is added back to the party balance. For
                // example, 1000 + 200 gives 1200.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
                FillingInvoiceDetails();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                editMode = false;
            }

            return editVoucherNoData;
        }

        /// <summary>
        /// Points the branch, contra account and party combos at the view model's current lists.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// InvNo holds series, a space, then number, such as "SI 40". The invoice is fetched and
        /// each row under any "Header" element two levels below the root supplies Date, RefBillNo
        /// and RefBillDate. When there are several rows, the last one wins. Dates are stored as
        /// short date strings.
        /// </summary>
        public void FillingInvoiceDetails()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo))
            {
                string[] vSeriesstr = _viewModel._headerData.InvNo.Split(' ');
                int vNo = 0;
                // When the number part does not parse, vNo stays 0 and that value is still passed
                // on.
                bool isSuccessVnNo = int.TryParse(vSeriesstr[1], out vNo);
                string resultFromDataXML = GetInvoiceNoData(vSeriesstr[0], vNo);

                if (!string.IsNullOrEmpty(resultFromDataXML))
                {
                    XElement xEle = XElement.Parse(resultFromDataXML);

                    foreach (XElement xEle2 in xEle.Elements())
                    {
                        foreach (XElement xEle3 in xEle2.Elements())
                        {
                            string elementName = xEle3.Name.ToString(); // Table Names
                            if (elementName.Equals("Header"))
                            {
                                foreach (XElement xEle4 in xEle3.Elements())
                                {
                                    _viewModel._headerData.InvDate = Convert.ToDateTime(xEle4.Attribute("Date").Value).ToShortDateString();
                                    _viewModel._headerData.InvRefBillNo = xEle4.Attribute("RefBillNo").Value;
                                    _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(xEle4.Attribute("RefBillDate").Value).ToShortDateString();
                                }
                            }
                        }
                    }
                }
            }
        }

        private string GetXElementRootWithFileName(string fileName) // Extract Only Root Name from XML
        {
            string voucherName = string.Empty;
            XElement xEle = tvh.GetXElementDataByGivenTableName(fileName);
            voucherName = xEle.Name.ToString();
            return voucherName;
        }

        /// <summary>
        /// Edit and reprint both reach the pending data through this method.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            SetRowPendingDataByPendingId();
        }

        /// <summary>
        /// Runs only for vouchers raised against an invoice. It fetches pending rows for
        /// transaction MrVNo under both the return menu and the production input menu, then fills
        /// invoice, return and pending quantities on the matching body and size rows.
        /// </summary>
        private void SetRowPendingDataByPendingId()
        {
            if (_viewModel._headerData.AgainstInvNo)
            {
                XElement xEleResult_PendingDetails = new XElement("Voucher",
                    new XAttribute("SRMenuItemId", _fmData.MenuItemId),
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionInput)),
                    new XAttribute("TransId", _viewModel._headerData.MrVNo));

                string resultPending = dch.GetResultFromDataBase(SPName.SPPendings.ToString(), xEleResult_PendingDetails, TransType.SmallSearch.ToString());

                if (!string.IsNullOrEmpty(resultPending))
                {
                    XElement pendings = XElement.Parse(resultPending);

                    if (pendings != null && pendings.HasElements)
                    {
                        // Pending rows without a RefRowNo are ignored. Each distinct RefRowNo is
                        // handled once.
                        var DistinctItems = pendings.Elements().Where(x => x.Attribute("RefRowNo") != null).Select(x => x.Attribute("RefRowNo").Value).Distinct().ToList();

                        if (DistinctItems != null && DistinctItems.Count > 0)
                        {
                            foreach (var i in DistinctItems)
                            {
                                var itemsList = (from item in pendings.Elements()
                                                 where item.Attribute("RefRowNo") != null && item.Attribute("RefRowNo").Value.Equals(i)
                                                 select item).ToList();

                                if (itemsList != null && itemsList.Count > 0)
                                {
                                    // Body rows are matched by comparing RefRowNo as text, and
                                    // only the first match is updated.
                                    var eleList = _viewModel._bodyDataSource.Where(x => x.RefRowNo.ToString().Equals(i)).ToList();

                                    if (eleList != null && eleList.Count > 0)
                                    {
                                        //--Body Part
                                        eleList[0].InvQty = Convert.ToDecimal(itemsList.Where(x => x.Attribute("InvQty") != null).Sum(x => Convert.ToDecimal(x.Attribute("InvQty").Value)));
                                        // Returned quantity excludes this row's own quantity. For
                                        // example, RetQty values 4 and 6 with a row Qty of 3 give
                                        // 10 − 3 = 7.
                                        eleList[0].ReturnQty = Convert.ToDecimal(itemsList.Where(x => x.Attribute("RetQty") != null).Sum(x => Convert.ToDecimal(x.Attribute("RetQty").Value))) - eleList[0].Qty;

                                        foreach (var dataXele in itemsList)
                                        {
                                            //--Size Wise Grid
                                            var eleList1 = eleList[0].SizesDataSource.Where(x => x.AgainstRNo.ToString().Equals(dataXele.Attribute("RNo").Value)).ToList();

                                            if (eleList1 != null && eleList1.Count > 0)
                                            {
                                                if (dataXele.Attribute("InvQty") != null)
                                                    eleList1[0].PendingQty = Convert.ToDecimal(dataXele.Attribute("InvQty").Value);

                                                // PendingBalQty adds back the size row's own
                                                // quantity. For example, InvQty 20, RetQty 8 and
                                                // size Qty 5 give 20 − 8 + 5 = 17. It uses the
                                                // PendingQty set just above, so it depends on InvQty
                                                // being present.
                                                if (dataXele.Attribute("RetQty") != null)
                                                    eleList1[0].PendingBalQty = eleList1[0].PendingQty - Convert.ToDecimal(dataXele.Attribute("RetQty").Value) + eleList1[0].Qty;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        #region Save or Update
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Expects "series number" separated by a single space. Empty text does nothing. A missing
        /// second part or a non-numeric number raises an exception, which the catch turns into the
        /// "Invalid Voucher Number." message.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!String.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string cp_VNo = txtCopyVNo.Text.Trim();
                string[] cpVNo = cp_VNo.Split(' ');
                string voucherSeries_Copy = cpVNo[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string vNo = cpVNo[1];
                        if (!string.IsNullOrEmpty(vNo))
                        {
                            int voucherNo_Copy = Convert.ToInt32(cpVNo[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Fetches the voucher to copy and fills the form with it as a new transaction, because the
        /// fill gets false for edit mode. Clearing is asked about only when the body has more than
        /// its trailing row and the form is not in edit mode. In edit mode the form leaves edit
        /// mode and clears without asking.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string editVoucherNoData = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(editVoucherNoData))
                {
                    XElement xEleResult_Edit = XElement.Parse(editVoucherNoData);

                    bool willClear = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            // Answering No keeps the current rows, and willClear false is passed
                            // to the fill.
                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                            {
                                willClear = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEleResult_Edit, willClear, false);
                }
                else
                {
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region PrintDesign, Print, Re-Print
        /// <summary>
        /// Opens the print designer with empty header, body and summary objects built without a
        /// view model.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.Print.ToString());
            npd.PrintDesignProcess(new SalesInvoicesHeaderData(null), new ProductionFENTAZASalesBodyData(null), new SalesInvoicesSummaryData(null), PrintMode.Print.ToString());
        }

        /// <summary>
        /// Saves or updates first and prints only if that succeeds. Print variation 1 is used here,
        /// and 2 is used for reprint. The pending id is fetched for the branch before either path
        /// runs.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool printSuccess = false;

            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    printSuccess = PrintMechanism(1);
                }
            }
            else
            {
                // Passing true makes the update copy the edited series and number into the fields
                // that PrintMechanism prints. Edit mode is then left.
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    printSuccess = PrintMechanism(1);
                }
            }

            return printSuccess;
        }

        /// <summary>
        /// Copies _voucherSeries and voucherNo into the header, drops the trailing body row, and
        /// prints. On success it clears the form and recomputes the footer and summary. When
        /// sendEmail is set, the print helper is also given the voucher text and the party's email
        /// address.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool printSuccess = false;

            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + " " + voucherNo.ToString();

            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);

            // For example, four rows including the trailing one leave three printed rows, and
            // RowCount becomes 3.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            if (sendEmail)
            {
                nph._emailPrintHelper = true;
                nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                nph._toMailId = _viewModel._headerData.PartyEmail;
            }

            printSuccess = nph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);

            if (printSuccess)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }

            return printSuccess;
        }
        /// <summary>
        /// Opens the reprint dialog and reprints the chosen voucher. It returns true whatever
        /// happens.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow rwin = new ReprintWindow(_fmData.MenuItemId);
            rwin.txtVoucherSeries.Focus();
            rwin.cwin.ShowDialog();

            if (rwin.cwin.OKClicked)
            {
                ReprintMechanism(rwin.VoucherSeries, rwin.VoucherNo);
            }

            return true;
        }

        /// <summary>
        /// voucherNo is set before the reprint so that PrintMechanism prints this number. The
        /// transaction is refreshed after the reprint. Invalid input reopens the dialog.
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
        /// Loads a saved voucher with a Search request and prints it with variation 2. It returns
        /// the print result. It returns false when the voucher is not found, in which case the
        /// dialog reopens, or when an exception is shown.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xEle_Reprint = new XElement("Voucher",
                                      new XElement("VoucherData",
                                      new XAttribute("MenuItemId", _fmData.MenuItemId),
                                      new XAttribute("VS", voucherSeries_Reprint),
                                      new XAttribute("VN", voucherNo_Reprint)));

                string reprintVoucherNoData = string.Empty;

                reprintVoucherNoData = dch.GetResultFromDataBase(SPName.SPTrans.ToString(), xEle_Reprint, TransType.Search.ToString());

                if (!string.IsNullOrEmpty(reprintVoucherNoData))
                {
                    ClearingTheTransactionValues();
                    XElement xEleResult_Reprint = XElement.Parse(reprintVoucherNoData);
                    string editedVoucherVS = tvh.GetEditedVoucherVS(xEleResult_Reprint);
                    string[] vSeries = editedVoucherVS.Split(' ');
                    // The series comes from the stored voucher's "series number" text. The number
                    // was already set by ReprintMechanism.
                    _voucherSeries = vSeries[0];
                    reprintClicked = true;

                    // The fill receives true for edit mode while the editMode field itself is left
                    // unchanged.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEleResult_Reprint, true, true);

                    #region Pendings
                    SetPendingDataForEdit();
                    FillingInvoiceDetails();
                    #endregion

                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        #endregion
    }
}

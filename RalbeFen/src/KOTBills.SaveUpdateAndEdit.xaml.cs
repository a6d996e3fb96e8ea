/*
 * Saves, updates and reopens KOT bill vouchers by building XML documents from the view model and
 * passing them to dch.GetResultFromDataBase with a stored procedure name and a transaction type. A
 * save takes a new trans id and reads the voucher number from the reply. An update first records
 * the edit through ch.VoucherEditInsertionProcess and treats an empty reply as success. The edit
 * flow loads a voucher, checks OTP and table status, refills the view model and sets editMode,
 * editedVoucherNo and editedVoucherSeries, which the update methods then read. A split update
 * keeps the edited voucher for the first person group and saves each later group separately.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for KOTBills.xaml
    /// </summary>
    public partial class KOTBills : UserControl, ITransaction
    {
        #region Button methods

        /// <summary>
        /// Builds the "Trans" save document for one person's rows of a split bill, with each child
        /// element coming from a view model builder that is given the same filtered rows.
        /// </summary>
        public XElement GetXElementForSaveBillWiseAndItemWiseSplit(List<KOTBodyData> filterList)
        {
            XElement Ele = new XElement("Trans");
            // Recomputes _voucherSeries from the menu item, header date, branch series text and
            // manual voucher flag, passing the current value back in.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                                                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);


            XElement voucherEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement HeaderEle = _viewModel.GetHeaderDataXElementForKOTSplit();
            XElement HeaderKOTEle = _viewModel.GetKotHeaderDataXElement();
            XElement PendingEle = _viewModel.GetPendingSetoffDataXElementFotKOTBillSplit(filterList);
            XElement PendingEleKOT = _viewModel.GetPendingsDataXElementForKOTBillInSplitProcess(filterList);
            XElement StockEle = _viewModel.GetProductsDataXElementRowWiseForKOTBillSplit(filterList);
            XElement SummaryEle = _viewModel.GetSummaryDataXElementForKOTBillSplit(filterList);
            XElement StockLedgeEle = _viewModel.GetStockLedgerDataXElementRowWiseForOutputKOTBillSplit(filterList);

            // In edit mode the voucher element is left out of the document; otherwise it is the
            // first child, ahead of the header and pending elements.
            if (editMode)
                Ele.Add(HeaderEle, HeaderKOTEle, PendingEleKOT, StockLedgeEle, StockEle, SummaryEle, PendingEle);
            else
                Ele.Add(voucherEle, HeaderEle, HeaderKOTEle, PendingEleKOT, StockLedgeEle, StockEle, SummaryEle, PendingEle);
            return Ele;
        }

        /// <summary>
        /// Chooses the role-wise list or the full table list from the login option, then rebinds
        /// the combo so it shows the new list.
        /// </summary>
        private void TableListRefressProcess()
        {
            if (LoginUserOptions.DisplayUserRoleWiseTables)
            {
                _viewModel.TableNoList = GetSectionUserRoleWiseTableList();
            }
            else
            {
                _viewModel.TableNoList = TableListLoading();
            }
            comboTableNo.ItemsSource = _viewModel.TableNoList;
        }
        /// <summary>
        /// Formats the last saved series and number kept in _fmData and displays it with the same
        /// mode 0 that a save uses; the edit flow uses mode 1.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion

        #region Implemented methods
        /// <summary>
        /// Both validations run up front, but the discount message appears only when the
        /// transaction itself is valid. The return value is whether the reply parsed as an integer;
        /// the last-voucher updates run only when that number is positive.
        /// </summary>
        private bool SaveMechanism(bool printMode)
        {
            bool result = false;
            bool ValidTrans = ValidTransaction();
            bool ValidUserDiscRate = UserMaxDiscRateValidation();
            if (ValidTrans)
            {
                if (ValidUserDiscRate)
                {
                    // The new trans id is one more than the value ch returns for the header's
                    // branch.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                    XElement saveEle = GetXElementForSave();
                    string queryResult = dch.GetResultFromDataBase(SPName.SP_GetDataForSave.ToString(), saveEle, TransType.HOT_API.ToString());
                    // Writes straight into the voucherNo field, which becomes 0 when the reply is
                    // not an integer.
                    result = int.TryParse(queryResult, out voucherNo);
                    if (result && (voucherNo > 0))
                    {
                        _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                        if (ch.IsSaveMsgPromtTobeShow(printMode))
                        {
                            msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                        }


                        // Stores the saved series and number in _fmData so
                        // SetColorToTheLastVoucherNo can show them again later.
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "The Disc Rate You Have Given is More Than UserMaxDiscRate");
                }
            }
            // Focus goes back to the table combo whether or not the save went through.
            comboTableNo.Focus();
            return result;
        }
        /// <summary>
        /// Unlike the save and split paths, no discount-rate check runs here. The edit is recorded
        /// with SP_SaveVoucherDataWhenEditing before the Hot_Api_Update save, and any non-empty
        /// reply counts as failure.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            bool ValidTrans = ValidTransaction();
            if (ValidTrans)
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SP_SaveVoucherDataWhenEditing.ToString());

                XElement saveEle = GetXElementForSave();
                string queryResult = dch.GetResultFromDataBase(SPName.SP_GetDataForSave.ToString(), saveEle, TransType.Hot_Api_Update.ToString());
                if (string.IsNullOrEmpty(queryResult))
                {
                    // When printing, the current series and number are set to the edited voucher
                    // so later code reading _voucherSeries and voucherNo sees that voucher.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = true;

                    string VNo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    // Resets the trans id to 0 after a successful update.
                    _viewModel._transId = 0L;

                    if (ch.IsSaveMsgPromtTobeShow(printMode))
                    {
                        msh.MessageBox(MessageType.Success, "Transaction '" + VNo + "' updated successfully.");
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Groups split rows by PersonNo.Id in first-seen order. Example: rows for persons 5, 5 and
        /// 8 update the edited voucher with person 5's two rows, then save person 8's row
        /// separately. A failure returns false at once and leaves earlier groups written. A null or
        /// empty source returns false.
        /// </summary>
        private bool UpdateMechanismForBillAndItemWiseSplit(bool printMode)
        {
            bool result = false;
            bool ValidTrans = ValidTransaction();
            bool ValidUserDiscRate = UserMaxDiscRateValidation();
            if (ValidTrans)
            {
                if (ValidUserDiscRate)
                {
                    if ((_viewModel._kotSplitBodyDataSource != null) && (_viewModel._kotSplitBodyDataSource.Count > 0))
                    {
                        List<long> PersonNoList = _viewModel._kotSplitBodyDataSource.Select(x => x.PersonNo.Id).Distinct().ToList();
                        int count = 0;
                        foreach (long personNo in PersonNoList)
                        {
                            List<KOTBodyData> filterList = _viewModel._kotSplitBodyDataSource.Where(x => x.PersonNo.Id.Equals(personNo)).ToList();
                            if ((filterList != null) && (filterList.Count > 0))
                            {
                                // Only non-empty groups are counted, so the first non-empty group
                                // is always the one that updates.
                                count += 1;
                                if (count == 1)
                                {
                                    result = UpdateTransactionProcessForSplit(filterList, printMode);
                                    // Clearing editMode after the first group makes any later call
                                    // to GetXElementForSaveBillWiseAndItemWiseSplit include the
                                    // voucher element.
                                    editMode = false;
                                }
                                else
                                    result = SaveTransactionProcessForSplit(filterList);
                                if (result == false)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Runs the update for one group: it records the edit and saves the group's document with
        /// Hot_Api_Update, and treats an empty reply as success.
        /// </summary>
        private bool UpdateTransactionProcessForSplit(List<KOTBodyData> filterList, bool printMode)
        {
            bool result = false;
            ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SP_SaveVoucherDataWhenEditing.ToString());

            XElement saveEle = GetXElementForSaveBillWiseAndItemWiseSplit(filterList);
            string queryResult = dch.GetResultFromDataBase(SPName.SP_GetDataForSave.ToString(), saveEle, TransType.Hot_Api_Update.ToString());
            if (string.IsNullOrEmpty(queryResult))
            {
                result = true;
                if (printMode)
                {
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;
                }

                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                _viewModel._transId = 0L;
                // Stamps the edited series and number onto every split row whose PersonNo equals
                // that of a filtered row. ToList forces the Select to run, since the lambda works
                // by mutating the rows; this match uses PersonNo.Equals rather than the Id used
                // for grouping.
                filterList.ForEach(data => _viewModel._kotSplitBodyDataSource.Where(x => x.PersonNo.Equals(data.PersonNo)).Select(x =>
                 {
                     x.VoucherSeries = editedVoucherSeries;
                     x.VoucherNo = editedVoucherNo;
                     return x;
                 }).ToList());
            }
            return result;
        }
        #endregion
        #region Edit operations
        /// <summary>
        /// Shows the edit dialog modally. On OK with a positive number and a non-empty series, the
        /// voucher is loaded; on OK with anything else, EditTransaction is called. Cancel does
        /// nothing.
        /// </summary>
        private void EditTransactionProcess()
        {

            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                if (editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
                {
                    string editedVS = editWin.VoucherSeries;
                    int editedVN = editWin.VoucherNo;
                    DoEditMechanism(editedVS, editedVN);
                }
                else
                {
                    EditTransaction();
                }
            }
        }

        /// <summary>
        /// Edit Process from POS
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // An empty result from EditProcess resets editMode and calls EditTransaction again.
            try
            {
                string queryResult = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (string.IsNullOrEmpty(queryResult))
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
        /// Editing Process to get Proper Data
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // Returns the raw lookup reply, so the caller gets an empty string when the voucher
            // was not found or an exception came before the assignment.
            string queryResult = string.Empty;
            try
            {
                //Getting Details from Voucher!
                XElement Ele = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("VS", voucherSeries_Edit),
                        new XAttribute("VN", voucherNo_Edit)
                    )
                );

                // Looks up the voucher by menu item, series and number under the KOT_Bill
                // transaction type.
                queryResult = dch.GetResultFromDataBase(SPName.Landevel_GetEditDataForSave_VNo_Wise.ToString(), Ele, TransType.KOT_Bill.ToString());

                if (!string.IsNullOrEmpty(queryResult))
                {
                    //1. Check whether the authentication is required for generating OTP for deleting opration or not...
                    if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                    {
                        //Code to clear the existing records in view models...
                        _viewModel.ClearValues();

                        //Reassigning all the view models
                        XElement editedXele = XElement.Parse(queryResult);
                        // The view model is refilled only when the table check passes; otherwise
                        // the user is told the pendings are already executed.
                        if (CheckStatusOfTable(editedXele))
                        {
                            // editMode is set before the fill and passed into it.
                            editMode = true;
                            // Empties the table list before the edited voucher's data is filled
                            // in.
                            _viewModel.TableNoList.Clear();
                            FillValuesOfTheTransactionForTheEditedVoucherNo(editedXele, false, editMode);
                            ReassigningPartyMstDataItemSources();

                            // editedVoucherNo comes from the parameter, while editedVoucherSeries
                            // comes from splitting the formatted number; both are read later by
                            // the update methods.
                            editedVoucherNo = voucherNo_Edit;
                            // Reads the VS and VN attributes of the reply's Voucher element; if
                            // either is missing, the exception is caught below.
                            string VNo = vsd.GetVoucherSeriesNoWithCharacter(editedXele.Element("Voucher").Attribute("VS").Value.ToString(),
                                Convert.ToInt32(editedXele.Element("Voucher").Attribute("VN").Value));
                            _viewModel._headerData.LastVNo = VNo;
                            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                            string[] voucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(VNo);
                            editedVoucherSeries = voucherSeriesAndVoucherNo[0];
                            comboTableNo.ItemsSource = (_viewModel.TableNoList);
                            comboTableNo.Text = _viewModel._headerData.TableNo.BaseData.Name;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Pendings Are Already Executed");
                            editMode = false;
                            EditTransaction();
                        }
                    }
                }
                else
                {
                    // An empty lookup reply is treated as an invalid voucher number.
                    msh.MessageBox(MessageType.Success, "Please Enter Valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }

            }
            catch (Exception ex)
            {
                // Errors are shown here, and the reply may already hold text, so the caller can
                // still get a non-empty result.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return queryResult;
        }

        private void ReassigningPartyMstDataItemSources()
        {
            comboTableNo.ItemsSource = _viewModel.TableNoList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }
        /// <summary>
        /// Takes the TransId of the first child of the Voucher element and queries it under
        /// KOT_Restaurant with the KotBill menu id. The result is true only when the reply is
        /// exactly "1". Example: a reply of "0", an empty reply or a reply with no elements all
        /// give false.
        /// </summary>
        private bool CheckStatusOfTable(XElement editedXele)
        {
            bool result = false;
            if (editedXele != null)
            {
                if (editedXele.HasElements)
                {
                    // Every child of Voucher needs a TransId attribute, otherwise the conversion
                    // throws.
                    List<long> TransIds = editedXele.Element("Voucher").Elements().Select(x => Convert.ToInt64(x.Attribute("TransId").Value)).ToList();
                    if ((TransIds != null) && (TransIds.Count > 0))
                    {
                        XElement ele = new XElement("KOT", new XAttribute("TransId", TransIds[0]),
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KotBill)));

                        string queryResult = dch.GetResultFromDataBase(SPName.Landevel_GetEditDataForSave_VNo_Wise.ToString(), ele, TransType.KOT_Restaurant.ToString());
                        if (!string.IsNullOrEmpty(queryResult))
                        {
                            if (queryResult == "1")
                            {
                                result = true;
                            }
                            else
                                return false;
                        }
                    }
                }
            }

            return result;

        }
        #endregion
    }
}

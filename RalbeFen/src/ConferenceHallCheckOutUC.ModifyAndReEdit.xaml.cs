/*
 * Loads a saved conference hall check-out voucher back into this control for modification, and
 * saves the edited voucher again. ReEditTransaction asks for a voucher series and number, and
 * EditMechanism fetches that voucher and rebinds the grid to the view model's modify collection.
 * CheckIfThereIsTransferOrNot and GetFromRoomDetails then fetch transfer details for each loaded
 * room and append the transferred rooms' check-out rows to that same collection.
 * ModifyUpdateMechanism later sends the header, customer, credit ledger and collection data built
 * by GetXElementForSaveModify as an update. The fields editedVoucherNo, editedVoucherSeries,
 * editedRoomId and originalPayment carry the loaded voucher's identity from the load step to the
 * save step.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Xml.XPath;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ConferenceHallCheckOutUC.xaml
    /// </summary>
    public partial class ConferenceHallCheckOutUC : UserControl, ITransaction
    {
        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            ReEditTransaction();
        }
        public void ReEditTransaction()
        {
            // The dialog is built from the same _fmData as this control, and ShowDialog blocks
            // until the user closes it.
            NewEditTransactionWindow vw = new NewEditTransactionWindow(_fmData);
            vw.txtVoucherNo.Focus();
            vw.cwin.ShowDialog();
            if (vw.cwin.OKClicked == true)
            {
                // A voucher is only looked up when the number is positive and a series was
                // entered.
                if (vw.VoucherNo > 0 && !string.IsNullOrEmpty(vw.VoucherSeries))
                {
                    string voucherSeries_Edit = vw.VoucherSeries;
                    int voucherNo_Edit = vw.VoucherNo;
                    // A non-empty reply means the voucher was found and loaded, so the control
                    // switches into modify mode.
                    string outputResult = EditMechanism(voucherSeries_Edit, voucherNo_Edit, true);
                    if (!string.IsNullOrEmpty(outputResult))
                    {
                        modifyMode = true;
                    }
                }
                else
                {
                    // A zero or negative number, or an empty series, reopens the dialog
                    // recursively until valid input is given or the dialog is cancelled.
                    ReEditTransaction();
                }
            }
        }
        /// <summary>
        /// Queries one voucher by menu item, series and number, and on a non-empty reply resets the
        /// form and fills it from that reply. The reply is returned so the caller can tell whether
        /// anything was loaded.
        /// </summary>
        private string EditMechanism(string voucherSeries_Edit, int voucherNo_Edit, bool modifyModeOrNot)
        {
            string outputResult = string.Empty;
            try
            {
                XElement elem = new XElement("Voucher",
                    new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                new XAttribute("VS", voucherSeries_Edit),
                                                new XAttribute("VN", voucherNo_Edit)));

                // An empty reply is treated as "no such voucher" and handled in the else branch
                // below.
                outputResult = dch.GetResultFromDataBase(
                    SPName.FsnGetDataIntoXElement.ToString(),
                    elem,
                    TransType.Select_The_Individual_Transaction_For_MemberShip_Registration.ToString());

                if (!string.IsNullOrEmpty(outputResult))
                {
                    // Old values and the normal check-out rows are cleared first, so nothing from
                    // a previous transaction is left mixed into the modify rows.
                    ClearingTheTransactionValues();
                    _viewModel._headerData.Room = new CommonMstData();
                    _viewModel._roomCheckOutDataSource.Clear();
                    // Setting ItemsSource to null first forces the grid to rebind, even when the
                    // modify collection is the same object that was bound before.
                    dgBody.ItemsSource = null;
                    dgBody.ItemsSource = _viewModel._roomCheckOutModifyDataSource;

                    XElement elementResult;
                    elementResult = XElement.Parse(outputResult);

                    _viewModel._editMode = true;

                    _viewModel._roomsList = new List<CommonMstData>();
                    _viewModel._roomsList = GetCheckinRooms();
                    // CheckIfThereIsTransferOrNot reads the modify rows and
                    // _headerData.RCIVoucherNo, so it runs only after the view model has been
                    // filled from the parsed reply.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoAtModifyMode(elementResult, true, _viewModel._editMode);
                    CheckIfThereIsTransferOrNot();
                    _viewModel.FillingOfVoucherDetailsAtModifyMode();

                    // When the voucher has exactly one room row, that row is pre-selected.
                    if (_viewModel._roomCheckOutModifyDataSource != null && _viewModel._roomCheckOutModifyDataSource.Count == 1)
                    {
                        _viewModel._roomCheckOutModifyDataSource[0].Select = 1;
                    }
                    // These values snapshot the loaded voucher. GetXElementForSaveModify and
                    // ModifyUpdateMechanism use editedVoucherNo and editedVoucherSeries when
                    // saving. Disabling the room combo stops the room from being changed while
                    // modifying.
                    editedRoomId = _viewModel._headerData.Room.Id;
                    originalPayment = _viewModel._headerData.Payment;
                    comboRoom.IsEnabled = false;
                    editedVoucherNo = voucherNo_Edit;
                    // The reply must contain a Voucher child with a VoucherNo attribute. If either
                    // is missing, the exception is caught below.
                    string voucherNoAtModifyMode = elementResult.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._headerData.LastVNo = voucherNoAtModifyMode;
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    // The combined voucher number is split, and element 0 is kept as the series.
                    string[] outVS = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNoAtModifyMode);
                    editedVoucherSeries = outVS[0];
                }
                else
                {
                    // The voucher was not found, so modify mode is switched off and the voucher
                    // dialog is opened again.
                    msh.MessageBox(MessageType.Hand, "Please enter valid Voucher No.");
                    _viewModel._editMode = false;
                    modifyMode = false;
                    ReEditTransaction();
                }
            }
            catch (Exception excep)
            {
                // A failure anywhere in loading ends up here. Because outputResult was set by the
                // database call before parsing, a failure after a non-empty reply still returns
                // that reply, and ReEditTransaction then sets modifyMode.
                msh.MessageBox(MessageType.Stop, excep.Message);
            }
            return outputResult;
        }
        /// <summary>
        /// Sends one intermediate-details request per loaded room and copies the transfer fields
        /// from each reply into the header. Every non-empty reply also appends that transfer's
        /// check-out rows to the modify collection.
        /// </summary>
        private void CheckIfThereIsTransferOrNot()
        {
            XElement roomXElement = new XElement("Room");
            string xmlResult = string.Empty;
            List<string> xmlResults = new List<string>();

            // Replies are gathered in a first pass so that GetFromRoomDetails, which appends rows,
            // never adds to the collection while it is being enumerated. Rows appended later are
            // not queried themselves.
            foreach (var roomCheckOutData in _viewModel._roomCheckOutModifyDataSource)
            {
                roomXElement = new XElement("Room",
                    new XElement("RoomData",
                        new XAttribute("RoomId", roomCheckOutData.Room.Id),
                        new XAttribute("CheckInVNo", _viewModel._headerData.RCIVoucherNo)));

                // Each row's reply is kept, and every reply is parsed below.
                xmlResult = dch.GetResultFromDataBase(
                    SPName.FsnGetDataIntoXElement.ToString(),
                    roomXElement,
                    TransType.Fetching_XML_IntermediateDetails_For_CheckOut.ToString());
                xmlResults.Add(xmlResult);
            }

            // Example: with two rooms, where the first reply holds one element and the second is
            // empty, the header is set from that one element and GetFromRoomDetails runs exactly
            // once.
            foreach (string reply in xmlResults)
            {
                xmlResult = reply;
                if (!string.IsNullOrEmpty(xmlResult))
                {
                    XElement xe = XElement.Parse(xmlResult);

                    // Each child element overwrites the same header and transfer fields, so the
                    // last element of the last non-empty reply wins. All of these attributes are
                    // required, and a missing one throws.
                    foreach (XElement rm in xe.Elements())
                    {
                        _viewModel._headerData.IntermediateDate = Convert.ToDateTime(rm.Attribute("IntermediateDate").Value);
                        _viewModel._headerData.IntermediateTime = rm.Attribute("IntermediateTime").Value;

                        _viewModel._transferNewCheckInTransId = Convert.ToInt64(rm.Attribute("NewCheckInTransId").Value);
                        _viewModel._transferNewCheckOutTransId = Convert.ToInt64(rm.Attribute("NewCheckOutTransId").Value);

                        _viewModel._headerData.CheckinTransId = Convert.ToInt64(rm.Attribute("CheckinTransId").Value);
                        _viewModel._headerData.CurrentRoomId = Convert.ToInt64(rm.Attribute("CurrentRoomId").Value);
                        _viewModel._headerData.TransferRoomId = Convert.ToInt64(rm.Attribute("TransferRoomId").Value);
                    }

                    // This runs once per non-empty reply, after its elements are read, using
                    // whatever _transferNewCheckOutTransId was last set. If a reply has no
                    // children, the previous id is reused.
                    GetFromRoomDetails();
                }
            }
        }
        /// <summary>
        /// Fetches the check-out rows recorded under the transfer's new check-out transaction and
        /// appends one modify row per returned element.
        /// </summary>
        private void GetFromRoomDetails()
        {
            XElement roomXElement = new XElement("Room",
                       new XElement("RoomData",
                           new XAttribute("TransId", _viewModel._transferNewCheckOutTransId)));

            string xmlResult = dch.GetResultFromDataBase(
                SPName.FsnGetDataIntoXElement.ToString(),
                roomXElement,
                TransType.Fetching_Data_From_Room_CheckOut.ToString());

            if (!string.IsNullOrEmpty(xmlResult))
            {
                XElement xe = XElement.Parse(xmlResult);

                foreach (XElement rm in xe.Elements())
                {
                    // Each row is constructed with the view model, the same instance whose
                    // collection it is added to below.
                    ConHallCheckOutBodyDataModify checkOutData = new ConHallCheckOutBodyDataModify(_viewModel);

                    checkOutData.Room = _viewModel.lh.GetCommonMstData(rm.Attribute("RoomId").Value);
                    checkOutData.RoomType = _viewModel.lh.GetCommonMstData(rm.Attribute("RoomTypeId").Value);
                    checkOutData.CheckIndays = Convert.ToInt32(rm.Attribute("EffectiveDays").Value);
                    // Attributes read inside a null check are optional and keep the row's default
                    // value when absent. Every other attribute is required, and a missing one
                    // throws from .Value.
                    if (rm.Attribute("RoomRentPerDay") != null)
                        checkOutData.RoomRentPerDay = Convert.ToDecimal(rm.Attribute("RoomRentPerDay").Value);
                    checkOutData.RoomRent = Convert.ToDecimal(rm.Attribute("RoomRent").Value);
                    checkOutData.DiscRate = Convert.ToDecimal(rm.Attribute("DiscRate").Value);
                    if (rm.Attribute("DiscPerDay") != null)
                        checkOutData.DiscPerDay = Convert.ToDecimal(rm.Attribute("DiscPerDay").Value);
                    checkOutData.Disc = Convert.ToDecimal(rm.Attribute("Disc").Value);
                    checkOutData.STRate = Convert.ToDecimal(rm.Attribute("STRate").Value);
                    if (rm.Attribute("STPerDay") != null)
                        checkOutData.STPerDay = Convert.ToDecimal(rm.Attribute("STPerDay").Value);
                    checkOutData.ST = Convert.ToDecimal(rm.Attribute("ST").Value);
                    if (rm.Attribute("LuxuryTaxRate") != null)
                        checkOutData.LuxuryTaxRate = Convert.ToDecimal(rm.Attribute("LuxuryTaxRate").Value);
                    if (rm.Attribute("FinalDiscRate") != null)
                        checkOutData.FinalDiscRate = Convert.ToDecimal(rm.Attribute("FinalDiscRate").Value);
                    if (rm.Attribute("LuxuryTaxPerDay") != null)
                        checkOutData.LuxuryTaxPerDay = Convert.ToDecimal(rm.Attribute("LuxuryTaxPerDay").Value);
                    if (rm.Attribute("FinalDiscPerDay") != null)
                        checkOutData.FinalDiscPerDay = Convert.ToDecimal(rm.Attribute("FinalDiscPerDay").Value);
                    checkOutData.LuxuryTax = Convert.ToDecimal(rm.Attribute("LuxuryTax").Value);
                    checkOutData.FinalDisc = Convert.ToDecimal(rm.Attribute("FinalDisc").Value);
                    checkOutData.TotalAmountPerDay = Convert.ToDecimal(rm.Attribute("TotalAmountPerDay").Value);
                    checkOutData.TotalAmount = Convert.ToDecimal(rm.Attribute("TotalAmount").Value);
                    checkOutData.Mobile = rm.Attribute("Mobile").Value;
                    checkOutData.Name = rm.Attribute("Name").Value;
                    // The company id is resolved against the view model's CustomerAccountList
                    // rather than a general lookup.
                    checkOutData.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(rm.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
                    DateTime date = Convert.ToDateTime(rm.Attribute("CheckInDate").Value);
                    // The check-in date is stored as text in the current culture's short date
                    // format.
                    checkOutData.CheckInDate = date.ToShortDateString();
                    checkOutData.CheckInTime = rm.Attribute("CheckInTime").Value;
                    // Rows loaded here are always marked as checked out.
                    checkOutData.Status = "Checked Out";

                    _viewModel._roomCheckOutModifyDataSource.Add(checkOutData);
                }
            }
        }
        /// <summary>
        /// Locks the branch, account, check-out date and time inputs, and the editable grid
        /// columns. UnSetReadOnlyFields reverses exactly the same set of controls.
        /// </summary>
        private void SetReadOnlyFields()
        {
            comboBranch.IsEnabled = false;
            comboCashAccount.IsEnabled = false;
            comboCardAccount.IsEnabled = false;
            dgtcDiscPerDay.IsReadOnly = true;
            dgtcFinalDiscRate.IsReadOnly = true;
            dgtcFinalDiscPerDay.IsReadOnly = true;
            dgtcFinalDisc.IsReadOnly = true;
            dgtcGrace.IsReadOnly = true;
            dgtcSelect.IsReadOnly = true;
            dpCheckOutDate.IsEnabled = false;
            txtCheckOutTime.IsEnabled = false;
        }
        private void UnSetReadOnlyFields()
        {
            comboBranch.IsEnabled = true;
            comboCashAccount.IsEnabled = true;
            comboCardAccount.IsEnabled = true;
            dpCheckOutDate.IsEnabled = true;
            txtCheckOutTime.IsEnabled = true;
            dgtcDiscPerDay.IsReadOnly = false;
            dgtcFinalDiscRate.IsReadOnly = false;
            dgtcFinalDiscPerDay.IsReadOnly = false;
            dgtcFinalDisc.IsReadOnly = false;
            dgtcGrace.IsReadOnly = false;
            dgtcSelect.IsReadOnly = false;
        }
        /// <summary>
        /// Validates the modified voucher, sends it as an update, and returns true only when the
        /// database reply is empty.
        /// </summary>
        private bool ModifyUpdateMechanism(bool printMode)
        {
            bool result = false;

            // If validation fails, nothing is sent and the method returns false.
            if (ValidTransactionForModify())
            {
                string updateMessage = string.Empty;

                XElement xml4Save = GetXElementForSaveModify();
                updateMessage = dch.GetResultFromDataBase(
                    SPName.FsnGetDataIntoXElement.ToString(),
                    xml4Save,
                    TransType.Update_Transaction_Conference_Hall_CheckOut.ToString());

                // An empty reply means success. A non-empty reply leaves result false and shows no
                // message here.
                if (string.IsNullOrEmpty(updateMessage))
                {
                    // In print mode the series and number are restored to those of the loaded
                    // voucher, replacing the series that GetXElementForSaveModify recalculated.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    // The confirmation text is built from _voucherSeries and editedVoucherNo.
                    string tempVoucherNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Hand, "Transaction '" + tempVoucherNo + "' updated successfully.");
                    // The SMS is sent only when the user answers Yes. The update has already
                    // succeeded either way.
                    if (msh.MessageBox(MessageType.Hand, "Do you want to Send SMS For This Transaction?", "Yes", "No"))
                    {
                        SMSProcess();
                    }
                    // After a successful save, room selection is re-enabled and _transId is reset
                    // to 0, so the next voucher does not reuse the id.
                    result = true;
                    comboRoom.IsEnabled = true;
                    _viewModel._transId = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// Builds the update payload for a modified voucher. As a side effect, it recalculates the
        /// _voucherSeries field.
        /// </summary>
        private XElement GetXElementForSaveModify()
        {
            XElement xml = new XElement("Trans");

            // The series is recalculated from the header date and the series texts of the branch,
            // customer and executive, with the current _voucherSeries passed in as well. Branch,
            // CustomerAccount and Executive must be non-null here.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                                      _viewModel._headerData.Date,
                                      _viewModel._headerData.Branch.VoucherSeriesText,
                                      _viewModel._headerData.CustomerAccount.VoucherSeriesText,
                                      _viewModel._headerData.Executive.VoucherSeriesText,
                                      string.Empty, string.Empty, string.Empty, 0, _voucherSeries);

            XElement Voucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId,
                                                             _voucherSeries, voucherNo, editedVoucherNo,
                                                             _viewModel._editMode, _viewModel._transId, 0);

            //get checkintransId by vouchersignature
            long checkInTransId = GetCheckInTransIdByVoucherNo();
            //view datacontext xelements
            XElement hdElem = _viewModel.GetHeaderDataXElement();
            XElement collElem = _viewModel.GetCollectionDataXElement();
            //ledgerxelement with amountflag=c
            XElement ledElemForCredit = _viewModel.GetLedgerDataXElementRowWiseForCredit();
            //customer xelement for sms
            XElement xCustomer = _viewModel.GetCustomerInfoDataXElement();

            // The payload holds four children in this order: header, customer, credit ledger and
            // collection.
            xml.Add(hdElem, xCustomer, ledElemForCredit, collElem);
            return xml;
        }
        #region Events

        /// <summary>
        /// Typing in the branch combo is handled by the shared helper against BranchList. If the
        /// sender is not a ComboBox, null is passed.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput((sender as ComboBox), e, _viewModel.BranchList);
        }
        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The cash and card handlers share one helper and differ only in the list passed and
            // the MstTypeId, CashAccounts or BankAccounts.
            ch.PartyComboBox_PreviewTextInput((sender as ComboBox), e, _viewModel.CashAccountList, string.Empty, MstTypeId.CashAccounts);
        }
        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput((sender as ComboBox), e, _viewModel.CardAccountList, string.Empty, MstTypeId.BankAccounts);
        }
        #endregion

        #region Methods Single
        /// <summary>
        /// Returns the header date, and reports the menu's lock days through lockDays.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        /// <summary>
        /// Always returns 1 and changes no state.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }
        #endregion
    }
}

/*
 * Saves and updates a group room check-in and manages its body grid of room rows in a WPF user
 * control. Every row except the last in _viewModel._bodyDataSource is a room to process; the last
 * row is the entry row that dgBodyRowEditEndingProcess appends, so validation and update loops
 * stop before it. An update runs TransUpdateProcess, then UpdateMechanism, then ValidTransaction,
 * VerifyTheRoom and the room-status check, and only then one database call per row with XML from
 * GetXElementForUpdate. The fields voucherNo, editedVoucherNo, editMode and _voucherSeriesGCI are
 * shared by the save, update and manual-voucher paths, and several of these reset them when they
 * finish.
 */
using PrivoLia;
using PrivoLia.HotelManagementModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomGroupCheckInUC.xaml
    /// </summary>
    public partial class RoomGroupCheckInUC : UserControl, ITransaction
    {
        #region Methods

        private void SaveGroupCheckInVoucher()
        {
            // The new transaction id is the branch's current id from the helper plus one. The
            // value is kept in _viewModel._transId and passed into the voucher XML below.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._groupCheckInheaderdata.Branch.BaseData.Id) + 1;
          
            XElement allTransXEle = new XElement("Trans");

            // The series is built from the voucher date and the series text of the branch, company
            // and executive. It uses the fixed RoomGroupCheckIn menu id, whereas
            // ManuVoucherProcess uses _fmData.MenuItemId.
            _voucherSeriesGCI = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.RoomGroupCheckIn), _viewModel._groupCheckInheaderdata.Date, _viewModel._groupCheckInheaderdata.Branch.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Company.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Executive.VoucherSeriesText);

            XElement groupCheckInXEle = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.RoomGroupCheckIn), _voucherSeriesGCI, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._groupCheckInheaderdata.ManualVoucher);
            allTransXEle.Add(groupCheckInXEle);
            XElement finalXEleForGCI = allTransXEle;
            // The stored procedure's reply is kept in voucherResult for callers to inspect. Only
            // the voucher header element is sent here, with no room rows.
            voucherResult = dch.GetResultFromDataBase(SPName.USP_EntryPro.ToString(), finalXEleForGCI, TransType.RoomGroupCheckInFinal.ToString());
        }

        private int TransUpdateProcess(bool printMode)
        {
            int result = 0;
            // Ending the row edit first recomputes the footer and may append a new entry row.
            // Passing null skips moving focus, because no grid event is in progress.
            dgBodyRowEditEndingProcess(dgBody, null);
            // UpdateMechanism returns a bool, so result is 1 on success and 0 on failure.
            result = Convert.ToInt32(UpdateMechanism(printMode));
            // The last-voucher display is refreshed and the screen reset only after a successful
            // update.
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }

        private bool UpdateMechanism(bool printMode)
        {
            bool returnValue = false;

            // The checks run in order and stop at the first one that fails: header and body
            // fields, then VerifyTheRoom, then the room-status check, which must return 0.
            if (ValidTransaction())
            {
                if (VerifyTheRoom())
                {
                    if (ONSaveRoomValidationProcessForGroupCheckIn() == 0)
                    {
                        // The edit-insertion step for the edited voucher runs before any row is
                        // sent, so it runs once per update and not once per row.
                        ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.USP_EntryPro.ToString());

                        string result = string.Empty;
                        int Rno = 0;


                        // Rno is 1-based. The test Rno < Count skips the last row, the entry row.
                        // With 3 rows, only rows 1 and 2 are sent.
                        foreach (RoomGroupCheckInBodydata item in _viewModel._bodyDataSource)
                        {
                            Rno += 1;
                            if (Rno < _viewModel._bodyDataSource.Count)
                            {
                                // A row with no RoomTransId was added during this edit. It gets a
                                // fresh id and is flagged so that GetXElementForUpdate includes
                                // its voucher element.
                                if (item.RoomTransId == 0)
                                {
                                    item.RoomTransId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._groupCheckInheaderdata.Branch.BaseData.Id) + 1;
                                    item.IsNewTransId = 1;
                                }
                                // Rno is passed on because the element for row 1 also carries the
                                // transaction-id reset.
                                XElement msgBodyXEle = GetXElementForUpdate(item, Rno);
                                string rowResult = dch.GetResultFromDataBase(SPName.USP_OnlyMenuDispalyDataRetreaval.ToString(), msgBodyXEle, TransType.OnSavingRoomForGroupCheckIn.ToString());
                                if (string.IsNullOrEmpty(result))
                                    result = rowResult;
                            }
                        }
                        // result keeps the first non-empty reply, so any row's error marks the
                        // update as failed. An empty reply counts as success.
                        if (string.IsNullOrEmpty(result))
                        {
                            if (printMode)
                            {
                                // In print mode, voucherNo is set to the edited number so that the
                                // print step can pick up this voucher.
                                voucherNo = editedVoucherNo;
                            }
                            string voucherNoString = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                            msh.MessageBox(MessageType.Information, "Transaction '" + voucherNoString + "' updated successfully.");

                            // After success the shared voucher fields point at the edited voucher,
                            // and _transId is cleared so the next save starts without a stale id.
                            _voucherSeriesGCI = editedVoucherSeries;
                            voucherResult = Convert.ToString(editedVoucherNo);
                            returnValue = true;
                            _viewModel._transId = 0;
                        }
                    }
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Returns false only when services exist, a room is being edited (editRoomId is non-zero)
        /// and the user picks Cancel. In every other case it returns true.
        /// </summary>
        private bool ServicesValidation()
        {
            bool returnValue = true;
            if (servicesExists)
            {
                if (editRoomId != 0)
                {
                    if (msh.MessageBox(MessageType.Information, "The Room You Are Editing Has Services Or Receipts Do You Wnat Transfer Them To Current Room", "Ok", "Cancel"))
                    {
                        returnValue = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return returnValue;
        }





        /// <summary>
        /// Builds the display text of the last voucher from _fmData's last series and number,
        /// stores it in the header, then shows it through the voucher series display helper.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._groupCheckInheaderdata.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._groupCheckInheaderdata.LastVNo, 0);

        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Asks the database for a room's current status for this check-in, sending the room id and
        /// transaction id as attributes. A reply that is empty or not a number yields 0.
        /// </summary>
        public int GetRoomCurrentStatusToCheckin(long roomId, long checkInTransId)
        {
            int type = 0;
            XElement roomDataEle = new XElement("RoomData", new XAttribute("RoomId", roomId), new XAttribute("TransId", checkInTransId));
            string result = dch.GetResultFromDataBase(SPName.USP_OnlyMenuDispalyDataRetreaval.ToString(), roomDataEle, TransType.CheckRoomStatusTOCheckInForGroupCheckIn.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out type);
            }

            return type;
        }

        /// <summary>
        /// Checks the status of every row with a room id above 0, including the last row. Any
        /// status of 1 collects the room name. If any names were collected, it shows one message
        /// and returns 1.
        /// </summary>
        private int ONSaveRoomValidationProcessForGroupCheckIn()
        {
            int result = 0;



            string roomNames = string.Empty;
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                foreach (RoomGroupCheckInBodydata temp in _viewModel._bodyDataSource)
                {
                    if (temp.Room != null)
                    {
                        if (temp.Room.Id > 0)
                        {
                            // result is overwritten on each row. When no row reports 1, the method
                            // returns the status of the last room checked, or 0 if no room was
                            // checked. UpdateMechanism goes on only when that value is 0.
                            result = GetRoomCurrentStatusToCheckin(temp.Room.Id, temp.RoomTransId);
                            if (result == 1)
                            {
                                // Names are joined with commas. With rooms 101 and 104 at status
                                // 1, the message lists '101,104'.
                                if (!string.IsNullOrEmpty(roomNames))
                                    roomNames = roomNames + "," + temp.Room.Name;
                                else
                                    roomNames = temp.Room.Name;
                            }
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(roomNames))
            {
                msh.MessageBox(MessageType.Information, "Already Rooms '" + roomNames + "' Occupaid Or status changed.\nPlease select another Room.");
                result = 1;
                return result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Rebinds only the branch combo. ReassigningPartyMstDataItemSources below also rebinds the
        /// company and income account combos.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
        }

        /// <summary>
        /// Disables the header fields that identify the check-in. UnSetReadOnlyFields enables the
        /// same nine controls, so both lists have to change together.
        /// </summary>
        private void SetReadOnlyFields()
        {
            dpDate.IsEnabled = false;
            comboPriceList.IsEnabled = false;
            comboPurpose.IsEnabled = false;
            comboIncomeAccount.IsEnabled = false;
            comboGender.IsEnabled = false;
            comboCompany.IsEnabled = false;
            comboBranch.IsEnabled = false;
            dpCheckInDate.IsEnabled = false;
            txtCheckInTime.IsEnabled = false;

        }

        private void UnSetReadOnlyFields()
        {
            dpDate.IsEnabled = true;
            comboPriceList.IsEnabled = true;
            comboPurpose.IsEnabled = true;
            comboIncomeAccount.IsEnabled = true;
            comboGender.IsEnabled = true;
            comboCompany.IsEnabled = true;
            comboBranch.IsEnabled = true;
            dpCheckInDate.IsEnabled = true;
            txtCheckInTime.IsEnabled = true;
        }

        /// <summary>
        /// Builds the XML for one room row on a fresh save. It also stores the room check-in series
        /// in the shared _viewModel._bodyData as a side effect.
        /// </summary>
        private XElement GetXElementForSave(RoomGroupCheckInBodydata data, int Rno)
        {

            XElement allTransXEle = new XElement("Trans");

            _viewModel._bodyData.RoomCheckInSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.RoomCheckInStatus), _viewModel._groupCheckInheaderdata.Date, _viewModel._groupCheckInheaderdata.Branch.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Company.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Executive.VoucherSeriesText);

            // The voucher element uses the row's own RoomTransId and the RoomCheckInStatus menu
            // id, so each room gets its own check-in voucher under the group.
            XElement groupCheckInXEle = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.RoomCheckInStatus), _viewModel._bodyData.RoomCheckInSeries, voucherNo, editedVoucherNo, editMode, data.RoomTransId);
            XElement headerXele = _viewModel.GetHeaderDataXElement(data);
            XElement checkInXEle = _viewModel.GetCheckInDataXElement(data, Rno);
            XElement customerInfoXele = _viewModel.GetCustomerInfoDataXElement(data);
            XElement customerDetailsXEle = _viewModel.GetCustomerDetailsDataXElementForDB(data);
            XElement extraBedsXEle = _viewModel.GetExtraPersonsAndBedsDataXElementForDB(data);
            XElement collectionXEle = _viewModel.GetCollectionDataXElement(data);
            XElement ledgerXEle = _viewModel.GetLedgerDataXElementRowWiseForCredit(data);
            XElement taxXEle = _viewModel.GetBodyTaxAccountsDataXElement(data);
            XElement roomStatusXEle = _viewModel.GetRoomStatusDataXElementForDB(data);
            XElement collectionNewXEle = _viewModel.GetRoomCollectionXElementNew(data);
            XElement photoXele = _viewModel.GetCustomerCapturdPhotoInfoDataXElement(data);
            // In edit mode no children are added, so the method returns an empty Trans element.
            // The order of the children is the order in which the stored procedure receives them.
            if (!editMode)
            {
                allTransXEle.Add(groupCheckInXEle, headerXele, checkInXEle, extraBedsXEle, customerInfoXele, customerDetailsXEle, ledgerXEle, roomStatusXEle, collectionXEle, collectionNewXEle, taxXEle, photoXele);
            }

            return allTransXEle;
        }
        /// <summary>
        /// Builds the XML for one row during an update, with the same sections as
        /// GetXElementForSave, and recomputes the room check-in series in _viewModel._bodyData.
        /// </summary>
        private XElement GetXElementForUpdate(RoomGroupCheckInBodydata data, int Rno)
        {

            XElement allTransXEle = new XElement("Trans");

            _viewModel._bodyData.RoomCheckInSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.RoomCheckInStatus), _viewModel._groupCheckInheaderdata.Date, _viewModel._groupCheckInheaderdata.Branch.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Company.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Executive.VoucherSeriesText);
            // The transaction-id reset goes only into the first row's element. It therefore
            // reaches the database once, ahead of all rows, because UpdateMechanism sends the rows
            // in order.
            if (Rno == 1)
            {
                XElement TransIdUpdatereset = _viewModel.DeleteTransIdXEle();
                allTransXEle.Add(TransIdUpdatereset);
            }

            // editMode is passed as false here, so a row that is new to the voucher gets
            // insert-style voucher data even while the group is being edited.
            XElement groupCheckInXEle = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.RoomCheckInStatus), _viewModel._bodyData.RoomCheckInSeries, voucherNo, editedVoucherNo, false, data.RoomTransId);
            XElement headerXele = _viewModel.GetHeaderDataXElement(data);
            XElement checkInXEle = _viewModel.GetCheckInDataXElement(data, Rno);
            XElement customerInfoXele = _viewModel.GetCustomerInfoDataXElement(data);
            XElement customerDetailsXEle = _viewModel.GetCustomerDetailsDataXElementForDB(data);
            XElement extraBedsXEle = _viewModel.GetExtraPersonsAndBedsDataXElementForDB(data);
            XElement collectionXEle = _viewModel.GetCollectionDataXElement(data);
            XElement ledgerXEle = _viewModel.GetLedgerDataXElementRowWiseForCredit(data);
            XElement taxXEle = _viewModel.GetBodyTaxAccountsDataXElement(data);
            XElement roomStatusXEle = _viewModel.GetRoomStatusDataXElementForDB(data);
            XElement collectionNewXEle = _viewModel.GetRoomCollectionXElementNew(data);
            XElement photoXele = _viewModel.GetCustomerCapturdPhotoInfoDataXElement(data);
            // Only rows flagged by UpdateMechanism as new get a voucher element. Existing rows
            // resend their data without one.
            if (data.IsNewTransId == 1)
                allTransXEle.Add(groupCheckInXEle, headerXele, checkInXEle, extraBedsXEle, customerInfoXele, customerDetailsXEle, ledgerXEle, roomStatusXEle, collectionXEle, collectionNewXEle, taxXEle, photoXele);
            else
                allTransXEle.Add(headerXele, checkInXEle, extraBedsXEle, customerInfoXele, customerDetailsXEle, ledgerXEle, roomStatusXEle, collectionXEle, collectionNewXEle, taxXEle, photoXele);

            return allTransXEle;
        }

        /// <summary>
        /// Checks the header fields, then the header's user-required fields, the body rows, the
        /// dates and the discounts, in that order. It shows one message for the first failure.
        /// Account problems all share one message, and the text fields share another.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel._groupCheckInheaderdata.Branch != null && _viewModel._groupCheckInheaderdata.Branch.BaseData.Id > 0)
            {
                if (_viewModel._groupCheckInheaderdata.Days > 0)
                {
                    if (_viewModel._groupCheckInheaderdata.CardAccount != null && _viewModel._groupCheckInheaderdata.CardAccount.Id > 0)
                    {
                        if (_viewModel._groupCheckInheaderdata.CashAccount != null && _viewModel._groupCheckInheaderdata.CashAccount.Id > 0)
                        {
                            if (_viewModel._groupCheckInheaderdata.Company != null && _viewModel._groupCheckInheaderdata.Company.BaseData.Id > 0)
                            {
                                if (_viewModel._groupCheckInheaderdata.IncomeAccount != null && _viewModel._groupCheckInheaderdata.IncomeAccount.BaseData.Id > 0)
                                {
                                    if (!string.IsNullOrEmpty(_viewModel._groupCheckInheaderdata.CheckInDateAsString) && !string.IsNullOrEmpty(_viewModel._groupCheckInheaderdata.Name) && !string.IsNullOrEmpty(_viewModel._groupCheckInheaderdata.Mobile) && !string.IsNullOrEmpty(_viewModel._groupCheckInheaderdata.CheckInTime) && !string.IsNullOrEmpty(_viewModel._groupCheckInheaderdata.ComingFrom))
                                    {
                                        bool headerValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                                        if (headerValidation)
                                        {
                                            bool bodyValidation = DoBodyTransactionValidation();

                                            if (bodyValidation)
                                            {
                                                // The check-in date must not be after the voucher
                                                // date. With a voucher date of the 10th, a check-in
                                                // on the 9th or the 10th passes and one on the 11th
                                                // fails. Only the dates are compared; times are
                                                // ignored.
                                                if (_viewModel._groupCheckInheaderdata.CheckInDate.Date <= _viewModel._groupCheckInheaderdata.Date.Date)
                                                {
                                                    if (DiscValid() == true)
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.Information, "Total Discounts Given Should Not Exceed Total Amount.");
                                                        return false;
                                                    }
                                                }
                                                else
                                                {
                                                    msh.MessageBox(MessageType.Information, "Please Enter Valid Chekin Date.");
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Information, "Please Enter Required Fields.");
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Please Enter Required Fields.");
                                        return false;
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Please Enter The Required Accounts.");
                                    return false;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Please Enter The Required Accounts.");
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please Enter The Required Accounts.");
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Enter The Required Accounts.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Enter No of Days");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Enter Branch");
                return false;
            }
        }

        /// <summary>
        /// Every row except the last must have a room type and a room with ids above 0, or the
        /// result is false. If only the entry row exists, no row is checked and the result stays
        /// false, so the body counts as invalid.
        /// </summary>
        private bool DoBodyTransactionValidation()
        {
            bool bodyValidation = false;
            int Rno = 0;
            foreach (RoomGroupCheckInBodydata temp in _viewModel._bodyDataSource)
            {
                Rno = Rno + 1;
                if (Rno < _viewModel._bodyDataSource.Count)
                {
                    if (temp.RoomType != null && temp.RoomType.BaseData.Id > 0 && temp.Room != null && temp.Room.Id > 0)
                    {
                        bodyValidation = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return bodyValidation;
        }

        /// <summary>
        /// The result is false when there are no filled rows, that is when Count is 1 or less.
        /// Otherwise it returns true only when every filled row has a DiscRate of 100 or less.
        /// </summary>
        private bool DiscValid()
        {
            bool result = false;
            if (_viewModel._bodyDataSource != null)
            {
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    int Rno = 0;
                    foreach (RoomGroupCheckInBodydata temp in _viewModel._bodyDataSource)
                    {
                        Rno = Rno + 1;
                        // The last row is the entry row, which is excluded as it is in the other
                        // row loops.
                        if (Rno < _viewModel._bodyDataSource.Count)
                        {
                            if (temp.DiscRate > 100)
                            {
                                result = false;
                                return result;
                            }
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only the Delete key is handled, and the event is not marked handled. In full-row
        /// selection it deletes the current row after confirmation, and at least one row is always
        /// kept. In any other selection mode the key goes to the helper's last-cell handling.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow) //Full row
                {
                    if (dgBody.CurrentCell != null)
                    {
                        if (_viewModel._bodyDataSource.Count > 1)
                        {
                            var body = dgBody.CurrentCell.Item as RoomGroupCheckInBodydata;
                            if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {

                                // This removal path does not add the row to beforeEditingList or
                                // recompute the footer, as miDelete_Click does.
                                _viewModel._bodyDataSource.Remove(body);
                                GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                            }
                        }
                    }
                    // The selection unit is set back to cell-or-row-header, whether or not a row
                    // was deleted.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Called both by the grid event and directly from TransUpdateProcess with e set to null.
        /// The footer totals are recomputed before the test for a new row.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {

            _viewModel.UpdateFooterData();

            // A new entry row is appended only when every row is complete, so at most one
            // incomplete row sits at the end.
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null)
                {
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }

        }

        /// <summary>
        /// Returns true only if every row has a room type, a room, a non-zero Days and a non-zero
        /// RoomRentPerDay. A row with a room but a rent of 0 blocks new rows. An empty list returns
        /// true.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (RoomGroupCheckInBodydata tempData in _viewModel._bodyDataSource)
            {
                if (!(tempData.RoomType.BaseData.Id != 0 && tempData.Room.Id != 0 && tempData.Days != 0) || tempData.RoomRentPerDay == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Context-menu delete of the current row, kept to at least one row. The removed row goes
        /// into beforeEditingList, and the footer is recomputed.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.CurrentCell != null)
            {
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    var body = dgBody.CurrentCell.Item as RoomGroupCheckInBodydata;
                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(body);
                        GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.beforeEditingList.Add(body);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    }
                }
            }

            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a new empty row above the current row, after confirmation. The Contains check
        /// skips items that are not in the list, and the Count &gt; 1 test means the menu does
        /// nothing while only one row exists.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.CurrentCell != null)
            {
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    var body = dgBody.CurrentCell.Item as RoomGroupCheckInBodydata;
                    if (_viewModel._bodyDataSource.Contains(body) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(body), new RoomGroupCheckInBodydata(_viewModel));
                        // The row-deletion helper is reused to renumber the headers after the
                        // insert.
                        GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                    }
                }
            }
        }

        #endregion

        #region Events


        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        private void comboIncomeAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.IncomeAccountList, string.Empty, new MstTypeGroup().IncomesAccountsGroup);
        }

        /// <summary>
        /// A file can be chosen only after an IdProof is selected. If the dialog is cancelled,
        /// FileName stays empty and ImagePath is left unchanged.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {

            if (_viewModel._groupCheckInheaderdata.IdProof != null && _viewModel._groupCheckInheaderdata.IdProof.Id > 0)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.ShowDialog();
                if (!string.IsNullOrEmpty(dialog.FileName))
                {
                    _viewModel._groupCheckInheaderdata.ImagePath = dialog.FileName;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select IdProof");
            }
        }

        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.CashAccount, sender as ComboBox, e, _viewModel.CashAccountList, TalleTor.LandevelEnums.MasterType.Account);

        }

        /// <summary>
        /// Reads the screen configuration for this menu and the user's role. SendSMS and SendEmail
        /// are integer attributes, where 0 means false and any other number means true. A value
        /// that is not a number throws.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenConfigEle = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (screenConfigEle != null)
            {
                if (screenConfigEle.Attribute("SendSMS") != null)
                {
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigEle.Attribute("SendSMS").Value));
                }
                if (screenConfigEle.Attribute("SendEmail") != null)
                {
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigEle.Attribute("SendEmail").Value));
                }
            }
            // Header child elements configure the header fields and the voucher display. A Body
            // element configures the grid and footer and fills userRequiredBodyDict, which the
            // body validation relies on.
            if (screenConfigEle != null && screenConfigEle.HasElements)
            {
                foreach (XElement element in screenConfigEle.Elements())
                {
                    if (element.Name.ToString() == "Header")
                    {
                        var temp = element.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(temp, _viewModel._groupCheckInheaderdata, wpHeader);
                        ch.GetTopFieldsConfiguraion(temp, wpVoucherDisplay);
                        int topStackPanelsCount = 0;
                        foreach (StackPanel tempSP in wpHeader.Children)
                        {
                            if (tempSP.Visibility == Visibility.Visible)
                            {
                                topStackPanelsCount += 1;
                            }
                        }
                    }
                    else if (element.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, element, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no configuration, the header gets an empty list and the body gets null, so
                // the helpers apply their defaults.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._groupCheckInheaderdata, wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.CardAccount, sender as ComboBox, e, _viewModel.CardAccountList, TalleTor.LandevelEnums.MasterType.Account);
        }

        private void comboCompany_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.CompanyList, string.Empty, new MstTypeGroup().PartiesGroup);
        }
        #endregion

        #region Interface Methods
        /// <summary>
        /// A positive BaseMenuItemId selects the two-argument configuration call; otherwise an
        /// extra argument of 1 is passed. The method always returns true.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, this);
            else
                ch.ConfigurationInTransactions(_fmData, this, 1);
            return true;
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.StatementOfRoomCheckInStatus, _fmData);
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }
        private void ReassigningPartyMstDataItemSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCompany.ItemsSource = _viewModel.CompanyList;
            comboIncomeAccount.ItemsSource = _viewModel.IncomeAccountList;
        }
        /// <summary>
        /// Leaves edit mode first by clearing the rows and header and refreshing the last-voucher
        /// display, so the manual voucher starts from a new transaction.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }
        private void ManuVoucherProcess()
        {
            // Unlike SaveGroupCheckInVoucher, the series comes from _fmData.MenuItemId.
            _voucherSeriesGCI = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._groupCheckInheaderdata.Date, _viewModel._groupCheckInheaderdata.Branch.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Company.VoucherSeriesText, _viewModel._groupCheckInheaderdata.Executive.VoucherSeriesText);

            ManualVoucherNoData mvnd = ch.ManualVoucherProcess(_fmData, _voucherSeriesGCI, _viewModel._groupCheckInheaderdata.VoucherNo);
            if (mvnd.saveClicked || mvnd.printClicked)
            {
                _viewModel._groupCheckInheaderdata.VoucherNo = mvnd.VoucherNo;
                voucherNo = _viewModel._groupCheckInheaderdata.VoucherNo;
                _viewModel._groupCheckInheaderdata.VoucherSeries = mvnd.VoucherSeries;
                // ManualVoucher is set to 1 only while a positive number is saved or printed.
                // Lines below reset it, voucherNo and editMode in every case, even when the dialog
                // is dismissed.
                if (voucherNo > 0)
                {
                    _viewModel._groupCheckInheaderdata.ManualVoucher = 1;
                    if (mvnd.saveClicked)
                    {
                        int retResult = SaveTransaction();
                    }
                    else if (mvnd.printClicked)
                    {
                        bool isPrintCompleted = PrintTransaction();
                    }
                }
            }
            _viewModel._groupCheckInheaderdata.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        /// <summary>
        /// Clears the check-in list and the body, then puts back _viewModel._bodyData as the one
        /// remaining row, so the grid never ends up empty.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            _viewModel._groupCheckinList.Clear();
            _viewModel._bodyDataSource.Clear();
            _viewModel._bodyDataSource.Add(_viewModel._bodyData);
            ClearingHeaderValues();
        }
        #endregion
    }
}

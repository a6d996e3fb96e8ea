/*
 * Handles deletion, manual numbering and statements of restaurant bill-collection vouchers, and
 * lets a bill be charged to a checked-in room instead of being paid in cash or by card. Stored
 * procedures are called by building small XElement requests, and the returned XML or scalar
 * strings are read back into the shared _viewModel header and summary data. A loyalty card number
 * typed in the header looks up the customer and their available points. Redeeming points lowers
 * the redemption value, which CalcCashAndCard then takes out of the card or cash share. A hotel
 * customer can be created in a separate window and is then added to the party combo's list.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using static TalleTor.Constants.LoginUserSession;
using static TalleTor.LandevelEnums.MenuItemId;
using static TalleTor.LandevelEnums.MessageType;
using static TalleTor.LandevelEnums.MasterType;
using static TalleTor.LandevelEnums.MstTypeId;
using static TalleTor.LandevelEnums.TransType;
using RalbeFen.Helpers;
using static TalleTor.LandevelEnums.SPName;
using TalleTor.Constants;
using FenlaTra;
using DevExpress.Xpf.Core;
using FensaLia;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;
using Convert = System.Convert;
using Key = System.Windows.Input.Key;

namespace RalbeFen
{
    public partial class KOTBillCollections : UserControl, ITransaction
    {
        #region TRANSACTION COMMON METHODS
        /// <summary>
        /// Interactive delete loop. A voucher is chosen in a modal dialog and deleted only if the
        /// pending-check result is 0. After a deletion, the accounting-deletion flag decides
        /// whether the dialog opens again for another voucher or the screen refreshes. Choosing OK
        /// without a number and series also reopens the dialog, and Cancel ends the loop. Each
        /// repeat is a nested call, so the stack grows by one frame per extra voucher deleted in
        /// the same session.
        /// </summary>
        void DeleteMechanism()
        {
            NewDeleteTransactionWindow dlg = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsyyyyMMdd, _fmData);
            dlg.txtVoucherNo.Focus();
            dlg.cwin.ShowDialog();
            if (dlg.cwin.OKClicked)
            {
                if (dlg.VoucherNo > 0 && !string.IsNullOrEmpty(dlg.VoucherSeries))
                {
                    // A non-zero result sends control to the linked-transaction branch instead of
                    // deleting, so vouchers with dependent entries are never passed to the delete
                    // procedure here.
                    int res = ch.CheckPendingsExecuted(dlg.VoucherSeries, dlg.VoucherNo, _fmData.MenuItemId);
                    if (res == 0)
                    {
                        if (DeleteMechanism(dlg.VoucherSeries, dlg.VoucherNo))
                        {
                            // Accounting entries are removed only after the bill-collection rows
                            // were deleted successfully, using the same series and number.
                            int flag = ch.TransactionsDeletionProcessForAccounting(_fmData, dlg.VoucherSeries, dlg.VoucherNo, SPName.FinalAccounting_Del.ToString());
                            if (flag == ((int)NewDeleteTransactionWindow.DeletionFlag.Yes))
                            {
                                DeleteMechanism();
                            }
                            else
                            {
                                RefreshTransaction();
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "The Transaction You Are Trying To Delete Already Had Some Receipts Or Services.");
                        }
                    }
                    else
                    {
                        // The series and number are combined into one display string and passed to
                        // the linked-transaction control together with the menu item.
                        string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(dlg.VoucherSeries, dlg.VoucherNo);
                        GetLinkedTransactionWindowUC gltw = new GetLinkedTransactionWindowUC(voucherSeriesNo, false, _fmData.MenuItemId);
                    }
                }
                else
                {
                    DeleteMechanism();
                }
            }
        }
        /// <summary>
        /// Sends a Voucher/VoucherData request with the menu item, series (VS) and number (VN) to
        /// one of two delete procedures. The multi-currency option selects the V2 procedure. Any
        /// non-empty reply counts as success, and an empty reply returns false, which the caller
        /// reports as a voucher that already has receipts or services. A non-empty reply must still
        /// be well-formed XML, because XElement.Parse throws otherwise.
        /// </summary>
        private bool DeleteMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            bool success = false;
            string res = string.Empty;
            XElement xele = new XElement("Voucher",
                                                        new XElement("VoucherData",
                                                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                            new XAttribute("VS", voucherSeries_Edit),
                                                            new XAttribute("VN", voucherNo_Edit)
                                                                       )
                                                    );
            if (LoginUserOptions.EnableMultiCurrencyPayments)
            {
                res = dch.GetResultFromDataBase(SPName.KOTBillCollection_Del_V2.ToString(), xele, TransType.Deletion.ToString());
            }
            else
            {
                res = dch.GetResultFromDataBase(SPName.KOTBillCollection_Del.ToString(), xele, TransType.Deletion.ToString());
            }
            if (!string.IsNullOrEmpty(res))
            {
                XElement x = XElement.Parse(res);
                success = true;
            }
            return success;
        }
        public int GenerateStatementOfTransaction()
        {
            // Always passes the KOT menu item rather than this screen's own menu item id, together
            // with the current form data; the return value is a fixed 1.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.KOT, _fmData);
            return 1;
        }
        public int ImportTransaction()
        {
            return 1;
        }
        public void ViewTransaction()
        {

        }
        #endregion
        /// <summary>
        /// If a voucher is open for editing, its values are cleared and the last-voucher highlight
        /// is restored first, so a manual number never overwrites the edited voucher.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                _viewModel.ClearValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }
        /// <summary>
        /// Builds the voucher series from the header date plus the branch and party series texts,
        /// with the remaining selectors empty or 0. The manual voucher step then returns the chosen
        /// number and series and which button was pressed. Save takes precedence over print if both
        /// flags are set. ManualVoucher is 1 only while that save or print runs.
        /// </summary>
        private void ManuVoucherProcess()
        {
            VoucherHelper vh = new VoucherHelper();
            _voucherSeries = vh.GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                                                _viewModel._headerData.Branch.VoucherSeriesText,
                                                                _viewModel._headerData.Party.VoucherSeriesText,
                                                                string.Empty, string.Empty, string.Empty, string.Empty,
                                                                0, string.Empty);
            ManualVoucherNoData mvnd = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mvnd.saveClicked || mvnd.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvnd.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvnd.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvnd.VoucherSeries;
                // A number of 0 or less is still copied into the header, but it triggers neither
                // save nor print.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvnd.saveClicked)
                    {
                        int saveResult = SaveTransaction();
                    }
                    else if (mvnd.printClicked)
                    {
                        bool printResult = PrintTransaction();
                    }
                }
            }
            // Runs on every path, including cancel, so the manual flag, the cached number and edit
            // mode never carry over into the next normal save.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }       
        /// <summary>
        /// Fetches the checked-in room ids and maps each one onto the full room list by Id, keeping
        /// the order the procedure returns them in. A RoomId that does not match any room is
        /// skipped. If the same id comes back twice, the room is added twice. An empty reply gives
        /// an empty list. The loyalty ratio menu id is the one sent with the request.
        /// </summary>
        private List<CommonMstData> GetCheckinRooms()
        {
            List<CommonMstData> roomsList = new List<CommonMstData>();

            XElement xele = new XElement("Mst",
                                                new XElement("MstData",
                                                    new XAttribute("MenuItemId", System.Convert.ToInt32(MenuItemId.MenuItemId_Loyality_Ratio_Definition))));
            string res = dch.GetResultFromDataBase(SPName.CheckinRoomsDetails_Sel.ToString(), xele, TransType.Selection.ToString());

            if (!string.IsNullOrEmpty(res))
            {
                XElement xmlResult = XElement.Parse(res);

                List<CommonMstData> AllRoomsDataList = new RoomServiceHelper().GetAllRoomsDataList();
                foreach (XElement xele1 in xmlResult.Elements())
                {
                    // Convert.ToInt64 throws if RoomId is not numeric, and .Value throws if the
                    // attribute is missing.
                    var temp = AllRoomsDataList.Where(x => x.Id.Equals(Convert.ToInt64(xele1.Attribute("RoomId").Value))).ToList();
                    if (temp != null && temp.Count > 0)
                    {
                        roomsList.AddRange(temp);
                    }
                }
            }

            return roomsList;
        }
        private void btnTakeAway_Click(object sender, RoutedEventArgs e)
        {
            // Index [0] throws ArgumentOutOfRangeException when the session's menu list has no
            // take-away entry.
            LandevelMenuItemData landevelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTBillCollection_TakeAway))).ToList()[0];
            MainWindowPanelHelper mwph = new MainWindowPanelHelper();
            mwph.AssignScreenToContentPanel(landevelMenuItemData.MenuItemId);
        }
        /// <summary>
        /// Room billing hides every payment and loyalty panel, clears the party and reloads the
        /// room list each time the box is checked. All cash, card, refund and loyalty amounts are
        /// set to zero so no payment split stays behind on a room-charged bill.
        /// </summary>
        private void chbxAssignBillToRoom_Checked(object sender, RoutedEventArgs e)
        {
            if (chbxAssignBillToRoom.IsChecked == true)
            {
                spCash.Visibility = Visibility.Hidden;
                spCard.Visibility = Visibility.Hidden;
                spRefund.Visibility = Visibility.Hidden;
                spCashAccount.Visibility = Visibility.Hidden;
                spCardAccount.Visibility = Visibility.Hidden;
                spAvailableLoyalityPoints.Visibility = Visibility.Hidden;
                spRedimPoints.Visibility = Visibility.Hidden;
                spRedimValue.Visibility = Visibility.Hidden;
                spRoom.Visibility = Visibility.Visible;
                spParty.IsEnabled = false;
                _viewModel._headerData.Party = new CommonMstData();

                _viewModel.RoomsList = GetCheckinRooms();
                comboRoom.ItemsSource = _viewModel.RoomsList;

                _viewModel._KOTBillCollectionSummaryData.Cash = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.Card = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.Refund = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.RedimLoyalityPoints = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.RedimValue = decimal.Zero;
            }
        }
        /// <summary>
        /// Restores the payment panels. The cash and card account panels come back only if their
        /// visibility flags allow it, and the loyalty panels only when hotel loyalty points are
        /// enabled. Room and income account are reset, and the configured default party is put
        /// back.
        /// </summary>
        private void chbxAssignBillToRoom_Unchecked(object sender, RoutedEventArgs e)
        {
            if (chbxAssignBillToRoom.IsChecked != true)
            {
                spCash.Visibility = Visibility.Visible;
                spCard.Visibility = Visibility.Visible;
                spRefund.Visibility = Visibility.Visible;
                if (cashAccVisible)
                    spCashAccount.Visibility = Visibility.Visible;
                if (cardAccVisible)
                    spCardAccount.Visibility = Visibility.Visible;
                spRoom.Visibility = Visibility.Hidden;
                spParty.IsEnabled = _viewModel.isPartyEnabled;
                _viewModel._headerData.Party = _viewModel._configurationParty;
                _viewModel._KOTBillCollectionSummaryData.Room = new CommonMstData();
                _viewModel._KOTBillCollectionSummaryData.IncomeAccount = new PartyMstData();

                if (LoginUserOptions.EnableLoyalityPointsInHotelManagement)
                {
                    spAvailableLoyalityPoints.Visibility = Visibility.Visible;
                    spRedimPoints.Visibility = Visibility.Visible;
                    spRedimValue.Visibility = Visibility.Visible;
                    // The card lookup runs again because checking the box set the loyalty figures
                    // to zero.
                    if(!string.IsNullOrEmpty(_viewModel._headerData.LCardNo))
                     GetCustomerLoyalityPointsInfo();
                }
                // Runs after the lookup, so Cash always ends as the whole bill less any
                // redemption. For example, a bill of 500 with no redemption gives Cash 500, even
                // if the lookup had split part of it to card.
                _viewModel._KOTBillCollectionSummaryData.Cash = _viewModel._KOTBillCollectionSummaryData.BillValue - _viewModel._KOTBillCollectionSummaryData.RedimValue;
            }
        }
        /// <summary>
        /// Opens the customer creation window without blocking. The extra OK handler is attached
        /// after Show, and the window stays open until a save succeeds.
        /// </summary>
        private void btnCreateCustomer_Click(object sender, RoutedEventArgs e)
        {
            custUC = new CustomerCreationForHotelUC();
            cwin = new CustomWindow(custUC, "Save", "Cancel", "Create Customer", true);
            cwin.Width = 1000;
            cwin.Height = 600;
            cwin.Show();
            cwin.btnOk.Click += btnOk_Click;
        }
        /// <summary>
        /// Only data that passes validation is saved. If validation fails, the window stays open
        /// with its entries so the user can correct them.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (cwin.OKClicked)
            {
                if (EnteredDataIsValid(custUC))
                {
                    SaveProcessForTheNewlyCreatedMst(custUC, cwin);
                }
            }
        }
        /// <summary>
        /// Rules: the name must not be blank. GroupId 0 means a group must be picked and the name
        /// must be unique. GroupId 1 only needs a unique name. Any other GroupId value skips the
        /// uniqueness check. A null name makes Trim throw, and the catch shows the exception text
        /// and returns false.
        /// </summary>
        private bool EnteredDataIsValid(CustomerCreationForHotelUC uc)
        {
            try
            {
                if (!string.IsNullOrEmpty(uc._viewModel._customerCreationForHotelData.BaseData.Name.Trim()))
                {
                    if (uc._viewModel._customerCreationForHotelData.BaseData.GroupId == 0)
                    {
                        if (uc._viewModel._customerCreationForHotelData.GroupData.Id > 0)
                        {
                            if (MasterExists(uc))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Select Group");
                            return false;
                        }
                    }
                    else if (uc._viewModel._customerCreationForHotelData.BaseData.GroupId == 1)
                    {
                        if (MasterExists(uc))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Name should not be Empty");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Returns true, after a message, when the name lookup gives anything other than 0. This
        /// means a reply that cannot be parsed also blocks the save as a duplicate.
        /// </summary>
        private bool MasterExists(CustomerCreationForHotelUC uc)
        {
            bool ok = false;
            int res = ValidName(uc._viewModel._customerCreationForHotelData.BaseData.Name, Convert.ToInt32(MstTypeId.Customer));
            if (res == 0)
            {
                ok = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Customer Already Exists");
                ok = true;
            }
            return ok;
        }
        /// <summary>
        /// Asks the name-existence procedure about the name and type. A numeric reply is returned
        /// as is (0 means free). A non-numeric or empty reply returns 1.
        /// </summary>
        private int ValidName(string name, int typeId)
        {
            int flag = 1;
            XElement xele = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("Name", name),
                        new XAttribute("TypeId", typeId)
                    )
                );
            string res = dch.GetResultFromDataBase(SPName.Validate_MasterNameExistense.ToString(), xele, TransType.NameExistense.ToString());
            if (Int32.TryParse(res, out flag))
            {
                flag = Convert.ToInt32(res);
            }
            else
            {
                return 1;
            }

            return flag;
        }
        /// <summary>
        /// The parent is the chosen group's id, or 0 when none is chosen. A new master id is
        /// assigned before the insert XML is built, because PrepareCustomerMstDataXElement reads
        /// BaseData. A non-empty reply counts as success. The reply is converted with
        /// Convert.ToInt64, so a non-numeric reply throws.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst(CustomerCreationForHotelUC uc, CustomWindow cwin)
        {
            long parentId = 0;
            if (uc._viewModel._customerCreationForHotelData.GroupData.Id > 0)
            {
                parentId = uc._viewModel._customerCreationForHotelData.GroupData.Id;
            }
            uc._viewModel._customerCreationForHotelData.BaseData.Id = ch.GetMasterId();
            uc._viewModel._customerCreationForHotelData.BaseData.TypeId = Convert.ToInt32(MstTypeId.Customer);
            uc._viewModel._customerCreationForHotelData.BaseData.ParentId = parentId;
            XElement xele = uc._viewModel.PrepareCustomerMstDataXElement();
            string res = dch.GetResultFromDataBase(SPName.Mst_Ins.ToString(), xele, TransType.Insertion.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                PartyMstData selectedMst = new PartyMstData();
                selectedMst.BaseData.Id = Convert.ToInt64(res);
                selectedMst.BaseData.Name = uc._viewModel._customerCreationForHotelData.BaseData.Name;
                selectedMst.BaseData.TypeId = uc._viewModel._customerCreationForHotelData.BaseData.TypeId;
                selectedMst.AddressData.MobileNo = uc._viewModel._customerCreationForHotelData.MobileNo;
                selectedMst.AddressData.AltMobileNo = uc._viewModel._customerCreationForHotelData.AltMobileNo;
                selectedMst.AddressData.Address1 = uc._viewModel._customerCreationForHotelData.Address1;
                selectedMst.AddressData.Address2 = uc._viewModel._customerCreationForHotelData.Address2;
                selectedMst.AddressData.Address3 = uc._viewModel._customerCreationForHotelData.Address3;
                selectedMst.AddressData.OfficeNo = uc._viewModel._customerCreationForHotelData.OfficeNo;
                selectedMst.AddressData.ResidenceNo = uc._viewModel._customerCreationForHotelData.ResidenceNo;
                selectedMst.AddressData.ContactPerson = uc._viewModel._customerCreationForHotelData.ContactPerson;
                selectedMst.AddressData.PIN = uc._viewModel._customerCreationForHotelData.PIN;
                selectedMst.AddressData.City = uc._viewModel._customerCreationForHotelData.City;
                selectedMst.AddressData.State = uc._viewModel._customerCreationForHotelData.State;
                selectedMst.AddressData.Country = uc._viewModel._customerCreationForHotelData.Country;
                selectedMst.AddressData.Email = uc._viewModel._customerCreationForHotelData.Email;
                selectedMst.AddressData.AltEmail = uc._viewModel._customerCreationForHotelData.AltEmail;
                selectedMst.CustomerCRMInfoData.DOB = uc._viewModel._customerCreationForHotelData.DOB;
                selectedMst.CustomerCRMInfoData.MartialStatus = uc._viewModel._customerCreationForHotelData.MartialStatus;
                selectedMst.CustomerCRMInfoData.WifeOrHusband = uc._viewModel._customerCreationForHotelData.WifeOrHusband;
                selectedMst.CustomerCRMInfoData.WifeOrHusbandDOB = uc._viewModel._customerCreationForHotelData.WifeOrHusbandDOB;
                selectedMst.CustomerCRMInfoData.MarriageAnniversary = uc._viewModel._customerCreationForHotelData.MarriageAnniversary;
                selectedMst.CustomerCRMInfoData.Child1DOB = uc._viewModel._customerCreationForHotelData.Child1DOB;
                selectedMst.CustomerCRMInfoData.Child2DOB = uc._viewModel._customerCreationForHotelData.Child2DOB;
                selectedMst.BaseData.GroupId = 0;
                selectedMst.BaseData.Inactive = 0;
                // The party list is refreshed using the id assigned before the insert, not the id
                // from the procedure's reply.
                AddCreatedCustomerToPartyItemsSource(uc._viewModel._customerCreationForHotelData.BaseData.Id);
                msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Check Entered Data");
            }
        }
        /// <summary>
        /// The ItemsSource is set to null and then back to the list, so the combo rebinds and shows
        /// the appended customer.
        /// </summary>
        private void AddCreatedCustomerToPartyItemsSource(long id)
        {
            comboParty.ItemsSource = null;
            var temp = lh.GetCommonMstData(id);
            _viewModel.PartyList.Add(temp);
            comboParty.ItemsSource = _viewModel.PartyList;
        }
        /// <summary>
        /// A non-empty card number is looked up. For each returned row, the party is matched
        /// against PartyList, the available points are loaded, any earlier redemption is reset, and
        /// the contact fields are copied into the header. If several rows come back, the last one
        /// wins. When rows are found, the party combo is locked. An empty reply offers to issue a
        /// new card with the typed values filled in. The cash/card split is recalculated on every
        /// call, even when no card number is entered.
        /// </summary>
        private void GetCustomerLoyalityPointsInfo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.LCardNo))
            {
                XElement xele = new XElement("LoyalityPoints",
                                            new XElement("LoyalityPointsData",
                                            new XAttribute("LCardNo", _viewModel._headerData.LCardNo)));
                string res = dch.GetResultFromDataBase(SPName.LoyalityPoints_Pos_Sel.ToString(), xele, TransType.Selection.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    XElement xmlRes = XElement.Parse(res);
                    foreach (XElement xele1 in xmlRes.Elements())
                    {
                        CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(xele1.Attribute("MstId").Value);
                        _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(mstData, _viewModel.PartyList);
                        _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints = Convert.ToDecimal(xele1.Attribute("AvailablePoints").Value);
                        _viewModel._KOTBillCollectionSummaryData.RedimLoyalityPoints = Decimal.Zero;
                        _viewModel._KOTBillCollectionSummaryData.RedimValue = Decimal.Zero;
                        _viewModel._headerData.MobileNo = xele1.Attribute("MobileNo").Value;
                        _viewModel._headerData.CustomerName = xele1.Attribute("CustomerName").Value;
                        _viewModel._headerData.Email = xele1.Attribute("Email").Value;
                        // The stored address lines are shifted by one: Address1 fills Address,
                        // Address2 fills Address1 and Address3 fills Address2.
                        // LoyalityCardIssueBtnClickProcess reverses this shift.
                        _viewModel._headerData.Address = xele1.Attribute("Address1").Value;
                        _viewModel._headerData.Address1 = xele1.Attribute("Address2").Value;
                        _viewModel._headerData.Address2 = xele1.Attribute("Address3").Value;
                        _viewModel._headerData.RefBillNo = xele1.Attribute("RefBillNo").Value;
                    }
                    comboParty.IsEnabled = false;
                }
                else
                {
                    if (msh.MessageBox(MessageType.Information, "Ther is no data for given card.\n You want to create a new card ?", "OK", "Cancel"))
                        LoyalityCardIssueBtnClickProcess(true);
                }
            }
            CalcCashAndCard();
        }
        private void btnLoyalityCardIssue_Click(object sender, RoutedEventArgs e)
        {
            LoyalityCardIssueBtnClickProcess(false);
        }
        /// <summary>
        /// A branch with Id &gt; 0 is required. The card-issue control receives the top 50 parties
        /// from the party, cash, bank and OD group, the menu item, the branch and the current
        /// party. When isDefaultValues is true, the header's card, contact and bill reference are
        /// copied in first. The dialog is modal.
        /// </summary>
        private void LoyalityCardIssueBtnClickProcess(bool isDefaultValues)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                List<PartyMstData> newPartiesList = new List<PartyMstData>();
                newPartiesList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
                LoyalityCardIssuesNewUC loyCardIssueUC = new LoyalityCardIssuesNewUC(newPartiesList, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party);
                if (isDefaultValues)
                {
                    loyCardIssueUC._headerData.CardNo = _viewModel._headerData.LCardNo;
                    loyCardIssueUC._headerData.MobileNo = _viewModel._headerData.MobileNo;
                    loyCardIssueUC._headerData.CustomerName = _viewModel._headerData.Customer;
                    loyCardIssueUC._headerData.Email = _viewModel._headerData.Email;
                    loyCardIssueUC._headerData.Address1 = _viewModel._headerData.Address;
                    loyCardIssueUC._headerData.Address2 = _viewModel._headerData.Address1;
                    loyCardIssueUC._headerData.Address3 = _viewModel._headerData.Address2;
                    loyCardIssueUC._headerData.RefBillNo = _viewModel._headerData.RefBillNo;
                }
                loyCardIssueUC.lciwin.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the branch.");
            }
        }
        /// <summary>
        /// Does nothing when multi-currency payments are on or the bill is assigned to a room. The
        /// redemption is taken from the card share when any selected row is paid by card. For
        /// example, a bill of 1000 with selected card rows of 400 and a redemption of 100 gives
        /// Card 300 and Cash 600. With no card rows it gives Cash 900 and Card 0.
        /// </summary>
        private void CalcCashAndCard()
        {
            if (!LoginUserOptions.EnableMultiCurrencyPayments)
            {
                if (_viewModel._KOTBillCollectionSummaryData.AssignBillToRoom == 0)
                {
                    List<KOTBodyData> tempData = _viewModel._bodyDataSource.Where(x => x.ByCard.Equals(1) && x.Select.Equals(1)).ToList();
                    if (tempData != null && tempData.Count > 0)
                    {
                        _viewModel._KOTBillCollectionSummaryData.Card = tempData.Sum(x => x.BillValue) - _viewModel._KOTBillCollectionSummaryData.RedimValue;
                        _viewModel._KOTBillCollectionSummaryData.Cash = _viewModel._KOTBillCollectionSummaryData.BillValue - _viewModel._KOTBillCollectionSummaryData.RedimValue - _viewModel._KOTBillCollectionSummaryData.Card;
                    }
                    else
                    {
                        _viewModel._KOTBillCollectionSummaryData.Cash = _viewModel._KOTBillCollectionSummaryData.BillValue - _viewModel._KOTBillCollectionSummaryData.RedimValue;
                        _viewModel._KOTBillCollectionSummaryData.Card = Decimal.Zero;
                    }

                }
            }
        }
        /// <summary>
        /// Checks, in this order: some points are available, the points reach the minimum for
        /// redemption, the dialog was confirmed, the redeemed value does not exceed the bill (an
        /// equal value is accepted), and the redeemed points do not exceed the available points.
        /// For example, with a minimum of 100, 250 points available and a bill of 500, redeeming
        /// 200 points worth 20 sets RedimValue to 20 and then splits the rest.
        /// </summary>
        private void btnLoyalityRedemption_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints > decimal.Zero)
            {
                if (_viewModel._loyalityPointsDefData.MinimumPoints <= _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints)
                {
                    // The redemption control gets the loyalty definition, the available points and
                    // Decimal.One, which is passed as given.
                    uc1 = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints, Decimal.One, true);
                    cwin1 = new CustomWindow(uc1, "OK", "Cancel", TextConstants.LoyalityRedumption);
                    cwin1.Width = 200;
                    cwin1.Height = 300;
                    cwin1.ShowDialog();

                    if (cwin1.OKClicked)
                    {
                        if (uc1._pointsRedemptionData.TotalValue <= _viewModel._KOTBillCollectionSummaryData.BillValue)
                        {
                            if (uc1._pointsRedemptionData.RedimPoints <= _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints)
                            {
                                _viewModel._KOTBillCollectionSummaryData.RedimLoyalityPoints = uc1._pointsRedemptionData.RedimPoints;
                                _viewModel._KOTBillCollectionSummaryData.RedimValue = uc1._pointsRedemptionData.TotalValue;
                                CalcCashAndCard();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints. Please Reassign The Redemption Points");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Redim Value Should Not Be Greater Than Or Equal To BillValue. Please Reassign The Redemption Points");
                        }
                    }
                }
                else
                {
                    // The minimum is rounded to two decimals only for display, and the comparison
                    // above uses the unrounded value.
                    msh.MessageBox(MessageType.Information, "Available Loyality Points Are Less Than The Redemption Eligibilty Points(" + Math.Round(_viewModel._loyalityPointsDefData.MinimumPoints, 2) + ").");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Available Loyality Points To Redim");
            }
        }
        /// <summary>
        /// The lookup runs every time the box loses focus, even if the card number did not change.
        /// Each run resets any redemption already applied.
        /// </summary>
        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            GetCustomerLoyalityPointsInfo();
        }
        private void txtLCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus to the next header control inside wpHeader, with dgBody passed as
            // the next target after the header.
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text filters the party combo against the customer account group and PartyList.
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().CustomerAccountsGroup, sender as ComboBox, e, _viewModel.PartyList, Full);
        }
        private void comboTableNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }
        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The sales account combo is filtered by the Income master type rather than by an
            // account group.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Income, sender as ComboBox, e, _viewModel.SalesAccountList, Full);
        }
        private void comboVATAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The VAT, ST and SHEdCess combos share the non-party accounts group, and each filters
            // its own list.
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.VATAccountList, Full);
        }
        private void comboSTAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.STAccountList, Full);
        }
        private void comboSHEdCessAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.SHEdCessAccountList, Full);
        }
    }
}

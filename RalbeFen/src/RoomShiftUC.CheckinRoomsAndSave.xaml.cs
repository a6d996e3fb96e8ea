/*
 * Loads a checked-in room's stored details into the room-shift screen, builds the lists of
 * occupied and available rooms, and saves or updates a room transfer. SaveTransaction is the entry
 * point: it calls SaveMechanism for a new transfer or UpdateMechanism when editMode is set, and
 * after a successful result it rebinds the room combos and clears the form. A new save runs in a
 * fixed order: it checks the form, rechecks that the target room can still be checked in and the
 * source room checked out, asks the user to confirm, reserves two consecutive trans ids, and then
 * calls the SaveRoomTransfer procedure. All methods share _viewModel._headerData, which holds the
 * guest and room values. GetCheckinRooms also fills _viewModel._roomAndTransIdList, which maps
 * each occupied room to its check-in trans id.
 */
#region Using directives

using DevExpress.Xpf.Bars;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomTransferUC.xaml
    /// </summary>
    public partial class RoomShiftUC : UserControl, ITransaction
    {

        /// <summary>
        /// Copies one room-data element onto _viewModel._headerData, and its child elements onto
        /// the given body row. Only the attributes checked for null are optional; a missing
        /// mandatory attribute throws NullReferenceException at .Value, and non-numeric text makes
        /// Convert throw FormatException. So the element must be complete before this is called.
        /// </summary>
        private void FillingOfGroupCheckinDetails(XElement roomDataXEle, RoomTransferBodyData data)
        {
            // OnSaveRoomCheckoutValidation later passes this id to GetRoomCurrentStatusToCheckout,
            // so the source room's checkout check depends on it being set here.
            _viewModel._headerData.CheckinTransId =
                                                Convert.ToInt64(roomDataXEle.Attribute("TransId").Value);
            // The RoomTypeId string is resolved against the preloaded _roomTypeList. Occupancy and
            // planning below are resolved through GetCommonMstData, and only when the element has
            // those attributes.
            _viewModel._headerData.RoomType = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value,
                                                                    _viewModel._roomTypeList);
            if (roomDataXEle.Attribute("OccupancyTypeId") != null)
                _viewModel._headerData.OccupancyType = lh.GetCommonMstData(roomDataXEle.Attribute("OccupancyTypeId").Value);
            if (roomDataXEle.Attribute("RoomPlanningId") != null)
                _viewModel._headerData.RoomPlanning = lh.GetCommonMstData(roomDataXEle.Attribute("RoomPlanningId").Value);
            // Days seeds both CheckIndays and EffectiveCheckIndays, so the two start out equal.
            _viewModel._headerData.CheckIndays = Convert.ToInt32(roomDataXEle.Attribute("Days").Value);
            _viewModel._headerData.EffectiveCheckIndays = Convert.ToInt32(roomDataXEle.Attribute("Days").Value);
            _viewModel._headerData.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);
            _viewModel._headerData.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            if (roomDataXEle.Attribute("DiscRate") != null)
            {
                _viewModel._headerData.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            }
            _viewModel._headerData.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);
            _viewModel._headerData.LuxuryTaxRate = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxRate").Value);
            _viewModel._headerData.FinalDiscRate = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscRate").Value);
            _viewModel._headerData.STPerDay = Convert.ToDecimal(roomDataXEle.Attribute("STPerDay").Value);
            _viewModel._headerData.GuestCharge = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);
            if (roomDataXEle.Attribute("ComplimentaryAmount") != null) _viewModel._headerData.ComplimentaryAmount = Convert.ToDecimal(roomDataXEle.Attribute("ComplimentaryAmount").Value);
            // The value is parsed as decimal first so text such as "2.00" is accepted.
            // Convert.ToInt32(decimal) rounds half to even, so "2.5" becomes 2 and "3.5" becomes
            // 4.
            if (roomDataXEle.Attribute("ExtraPersons") != null) _viewModel._headerData.ExtraPersons = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraPersons").Value));
            if (roomDataXEle.Attribute("EPCharges") != null) _viewModel._headerData.EPCharges = Convert.ToDecimal(roomDataXEle.Attribute("EPCharges").Value);
            if (roomDataXEle.Attribute("ExtraBeds") != null) _viewModel._headerData.ExtraBeds = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraBeds").Value));
            if (roomDataXEle.Attribute("EBCharges") != null) _viewModel._headerData.EBCharges = Convert.ToDecimal(roomDataXEle.Attribute("EBCharges").Value);
            if (roomDataXEle.Attribute("CardNo") != null) _viewModel._headerData.CardNo = roomDataXEle.Attribute("CardNo").Value;
            _viewModel._headerData.LuxuryTaxPerDay = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxPerDay").Value);
            _viewModel._headerData.FinalDiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscPerDay").Value);
            // The stored date is parsed and written back as a short date string in the current
            // culture, so the header holds text and not a DateTime.
            DateTime _chkindt = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            _viewModel._headerData.CheckInDate = _chkindt.ToShortDateString();
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancePaid").Value);
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            // The customer and income accounts are looked up by CompanyId and AdvanceAccountId in
            // the view model's account lists.
            _viewModel._headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value,
                                                                                       _viewModel.CustomerAccountList);
            _viewModel._headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value,
                                                                                       _viewModel.IncomeAccountList);
            _viewModel._headerData.Gender = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("GenderId").Value,
                                                                                           _viewModel.GenderList);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.ComingFrom = roomDataXEle.Attribute("ComingFrom").Value;
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            _viewModel._headerData.SingleOccupancy = Convert.ToInt32(roomDataXEle.Attribute("SingleOccupancy").Value);
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Purpose = lh.GetCommonMstData(roomDataXEle.Attribute("PurposeId").Value);
            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;
            _viewModel._headerData.IdProof = lh.GetCommonMstData(roomDataXEle.Attribute("IdProofId").Value);
            if(roomDataXEle.Attribute("IdProofPath")!=null)_viewModel._headerData.ImagePath = roomDataXEle.Attribute("IdProofPath").Value;
            // Child elements are read by name only. Elements with any other name are ignored.
            if (roomDataXEle.HasElements)
            {
                foreach (XElement childEle in roomDataXEle.Elements())
                {
                    if (childEle.Name.ToString() == "RoomServiceData")
                    {
                        // If several RoomServiceData children exist, the last one's ServiceAmount
                        // is kept.
                        data.ServicesAmount = Convert.ToDecimal(childEle.Attribute("ServiceAmount").Value);
                    }
                    else if (childEle.Name.ToString() == "StatusData")
                    {
                        // Going through Int64 normalises the text before the compare. For example,
                        // "00" becomes "0" and gives "Checked In", while "2" gives "Checked Out".
                        // Any nonzero value counts as checked out.
                        data.Status = Convert.ToInt64(childEle.Attribute("Status").Value).ToString();
                        if (data.Status != "0")
                        {
                            data.Status = "Checked Out";
                        }
                        else
                        {
                            data.Status = "Checked In";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is the edit-mode counterpart of FillingOfGroupCheckinDetails. It does not assign
        /// CheckinTransId, EffectiveCheckIndays, DiscRate, STPerDay, Purpose, IdProof or ImagePath,
        /// so those keep whatever _headerData already holds. The same attribute rules apply:
        /// unguarded attributes must be present and numeric where converted.
        /// </summary>
        private void FillingOfGroupCheckinDetailsAtEditMode(XElement roomDataXEle, RoomTransferBodyData data)
        {
            _viewModel._headerData.RoomType = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value,
                                                               _viewModel._roomTypeList);
            if (roomDataXEle.Attribute("OccupancyTypeId") != null)
                _viewModel._headerData.OccupancyType = lh.GetCommonMstData(roomDataXEle.Attribute("OccupancyTypeId").Value);
            if (roomDataXEle.Attribute("RoomPlanningId") != null)
                _viewModel._headerData.RoomPlanning = lh.GetCommonMstData(roomDataXEle.Attribute("RoomPlanningId").Value);
            _viewModel._headerData.CheckIndays = Convert.ToInt32(roomDataXEle.Attribute("Days").Value);
            _viewModel._headerData.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);
            _viewModel._headerData.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            _viewModel._headerData.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);
            _viewModel._headerData.LuxuryTaxRate = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxRate").Value);
            _viewModel._headerData.FinalDiscRate = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscRate").Value);
            _viewModel._headerData.LuxuryTaxPerDay = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxPerDay").Value);
            _viewModel._headerData.FinalDiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscPerDay").Value);
            _viewModel._headerData.GuestCharge = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);
            if (roomDataXEle.Attribute("ComplimentaryAmount") != null) _viewModel._headerData.ComplimentaryAmount = Convert.ToDecimal(roomDataXEle.Attribute("ComplimentaryAmount").Value);
            if (roomDataXEle.Attribute("ExtraPersons") != null) _viewModel._headerData.ExtraPersons = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraPersons").Value));
            if (roomDataXEle.Attribute("EPCharges") != null) _viewModel._headerData.EPCharges = Convert.ToDecimal(roomDataXEle.Attribute("EPCharges").Value);
            if (roomDataXEle.Attribute("ExtraBeds") != null) _viewModel._headerData.ExtraBeds = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraBeds").Value));
            if (roomDataXEle.Attribute("EBCharges") != null) _viewModel._headerData.EBCharges = Convert.ToDecimal(roomDataXEle.Attribute("EBCharges").Value);
            if (roomDataXEle.Attribute("CardNo") != null) _viewModel._headerData.CardNo = roomDataXEle.Attribute("CardNo").Value;
            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancePaid").Value);
            DateTime _chkindt = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            _viewModel._headerData.CheckInDate = _chkindt.ToShortDateString();
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value,
                                                                                       _viewModel.IncomeAccountList);
            _viewModel._headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value,
                                                                                      _viewModel.CustomerAccountList);
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            // Gender is resolved here through GetCommonMstData, not through the GenderList lookup
            // used by the non-edit filler.
            _viewModel._headerData.Gender = lh.GetCommonMstData(roomDataXEle.Attribute("GenderId").Value);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.ComingFrom = roomDataXEle.Attribute("ComingFrom").Value;
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            _viewModel._headerData.SingleOccupancy = Convert.ToInt32(roomDataXEle.Attribute("SingleOccupancy").Value);
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;
            // Same child handling as in the non-edit filler: the last RoomServiceData wins, and a
            // nonzero StatusData maps to "Checked Out".
            if (roomDataXEle.HasElements)
            {
                foreach (XElement childEle in roomDataXEle.Elements())
                {
                    if (childEle.Name.ToString() == "RoomServiceData")
                    {
                        data.ServicesAmount = Convert.ToDecimal(childEle.Attribute("ServiceAmount").Value);
                    }
                    else if (childEle.Name.ToString() == "StatusData")
                    {
                        data.Status = Convert.ToInt64(childEle.Attribute("Status").Value).ToString();
                        if (data.Status != "0")
                        {
                            data.Status = "Checked Out";
                        }
                        else
                        {
                            data.Status = "Checked In";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the rooms that GetCheckInRoomsView reports as checked in, sorted by name, and
        /// records each room's check-in trans id in _viewModel._roomAndTransIdList. An empty
        /// response gives an empty list and an empty map.
        /// </summary>
        private List<CommonMstData> GetCheckinRooms()
        {
            // The map is replaced on every call, so ids from an earlier load never carry over into
            // the refreshed combo.
            _viewModel._roomAndTransIdList = new Dictionary<long, long>();
            List<CommonMstData> rooms = new List<CommonMstData>();
            XElement roomCurrentStatusReqXEle = new XElement("Mst", new XElement("MstData",
                                                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomCheckIn))));
            string roomCurrentStatusResXml = dch.GetResultFromDataBase(SPName.GetCheckInRoomsView.ToString(), roomCurrentStatusReqXEle, TransType.RoomFrontCheckin.ToString());
            if (!string.IsNullOrEmpty(roomCurrentStatusResXml))
            {
                XElement roomCurrentStatusRes = XElement.Parse(roomCurrentStatusResXml);
                var roomsList = _roomServiceHelper.GetAllRoomsDataList();
                foreach (XElement xele in roomCurrentStatusRes.Elements())
                {
                    // Matches each reported RoomId against the full room master. Rows whose room
                    // is not in the master are skipped.
                    var rmCurentSts = roomsList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("RoomId").Value))).ToList();
                    if (rmCurentSts != null && rmCurentSts.Count > 0)
                    {
                        // Every matching row adds its rooms, so a RoomId reported twice appears
                        // twice in the returned list.
                        rooms.AddRange(rmCurentSts);
                        // Without this guard, a repeated RoomId would make Dictionary.Add throw.
                        // With it, the first TransId seen for a room is the one kept.
                        if (!_viewModel._roomAndTransIdList.ContainsKey(Convert.ToInt64(xele.Attribute("RoomId").Value)))
                        {
                            _viewModel._roomAndTransIdList.Add(Convert.ToInt64(xele.Attribute("RoomId").Value),
                                                                Convert.ToInt64(xele.Attribute("TransId").Value));
                        }

                    }
                }
            }

            // Sorting by Name gives the room combo a stable alphabetical order.
            rooms = rooms.OrderBy(x => x.Name).ToList();

            return rooms;
        }

        /// <summary>
        /// Returns every room in the master except those that GetFilteredAvailRoomsList returns.
        /// For example, master rooms {1, 2, 3} with status rows for {2} give {1, 3}. When the
        /// status call returns nothing, the whole master is returned.
        /// </summary>
        private List<CommonMstData> GetAvailRoomsList()
        {
            List<CommonMstData> availRoomsList = new List<CommonMstData>();
            List<CommonMstData> filteredAvailRoomsList = GetFilteredAvailRoomsList();

            var _rooms = _roomServiceHelper.GetAllRoomsDataList();

            foreach (var _room in _rooms)
            {
                // An empty exclusion list skips the per-room search and adds every room.
                if (filteredAvailRoomsList.Count > 0)
                {
                    List<CommonMstData> _list =
                    filteredAvailRoomsList.Where(x => x.Id.Equals(_room.Id)).ToList();
                    // A room is kept only when no entry in the exclusion list has its Id.
                    if (_list != null && _list.Count == 0)
                    {
                        availRoomsList.Add(_room);
                    }
                }
                else
                {
                    availRoomsList.Add(_room);
                }
            }
            return availRoomsList;
        }   

        #region BRANCH WISE ROOM FIND OUT

        /// <summary>
        /// Calls GetRoomCurrentStatus and turns each returned RoomId into the first matching room
        /// from the master. Ids with no match are dropped. An empty response gives an empty list.
        /// </summary>
        public List<CommonMstData> GetFilteredAvailRoomsList()
        {
            List<CommonMstData> filteredAvailRoomsList = new List<CommonMstData>();
            XElement roomCurrentStatusReqXEle = new XElement("Mst", new XElement("MstData",
                                                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomCheckIn))));
            string roomCurrentStatusResXml = dch.GetResultFromDataBase(SPName.GetRoomCurrentStatus.ToString(), roomCurrentStatusReqXEle, TransType.SetRoomAvailability.ToString());
            if (!string.IsNullOrEmpty(roomCurrentStatusResXml))
            {
                XElement roomCurrentStatusRes = XElement.Parse(roomCurrentStatusResXml);
                foreach (XElement dataXele in roomCurrentStatusRes.Elements())
                {
                    var rmCurentSts = _roomServiceHelper.GetAllRoomsDataList().Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("RoomId").Value))).ToList();
                    if (rmCurentSts != null && rmCurentSts.Count > 0)
                    {
                        // Only the first match is added, so one row yields at most one room.
                        filteredAvailRoomsList.Add(rmCurentSts[0]);
                    }
                }
            }

            return filteredAvailRoomsList;
        }

        #endregion

        #region Save Process

        public int TransID { get; set; }

        public string TransName { get; set; }

        /// <summary>
        /// Entry point for saving the form. It needs _headerData.Branch to be set, because the
        /// pending id is fetched for that branch before anything else. The bool from SaveMechanism
        /// or UpdateMechanism is converted to 1 or 0. Only 1 triggers the combo refresh and the
        /// form clearing.
        /// </summary>
        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id);
            int result = 0;
            if (!editMode)
            {
                result = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                // Printing is not requested here, so the voucher series and number stay as they
                // were.
                result = Convert.ToInt32(UpdateMechanism(false));
                if (result > 0)
                {
                    // Clearing editMode after a successful update means the next SaveTransaction
                    // inserts a new transfer instead of updating again.
                    editMode = false;
                }
            }
            if (result > 0)
            {
                // refreshing the rooms masters

                comboRoom.ItemsSource = null;// assigning null for refreshing
                _viewModel._headerData.RCIVoucherNo = string.Empty;
                // GetCheckinRooms rebuilds _roomAndTransIdList, so the map matches the rooms now
                // shown, including the room just shifted.
                _viewModel._roomsList = GetCheckinRooms();
                comboRoom.ItemsSource = _viewModel._roomsList;
                // Clearing AvailRoomsList and rebinding comboRoomPlanning makes the next shift
                // start from empty target choices.
                _viewModel.AvailRoomsList.Clear();
                comboRoomPlanning.ItemsSource = null;
                comboRoomPlanning.ItemsSource = _viewModel.RoomPlanningList;
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();

            }
            // Returns 1 whatever the save or update produced. Success is seen only through the
            // messages and the refresh above.
            return 1;
        }


        /// <summary>
        /// Rechecks the target room just before saving. It returns 0 when no target room with a
        /// positive Id is chosen. Otherwise it returns the status value from
        /// GetRoomCurrentStatusToCheckin. Only 1 shows the occupied message, but SaveMechanism
        /// stops on any nonzero value.
        /// </summary>
        private int ONSaveRoomCheckinValidationProcess()
        {
            int result = 0;
            if (_viewModel._headerData.AvailRoom != null && _viewModel._headerData.AvailRoom.Id > 0)
            {
                result = ch.GetRoomCurrentStatusToCheckin(_viewModel._headerData.AvailRoom.Id);// validating again the room status
                if (result == 1)
                {
                    msh.MessageBox(MessageType.Error, "Already Room '" + _viewModel._headerData.AvailRoom.Name + "' Occupaid Or status changed.\nPlease select another Room.");
                }
            }
            return result;

        }

        /// <summary>
        /// Rechecks the source room against its check-in trans id. It returns 0 when no source room
        /// with a positive Id is chosen. Only 1 shows the checked-out message; any nonzero value
        /// stops SaveMechanism.
        /// </summary>
        private int OnSaveRoomCheckoutValidation()
        {
            int result = 0;
            if (_viewModel._headerData.Room != null && _viewModel._headerData.Room.Id > 0)
            {
                result = ch.GetRoomCurrentStatusToCheckout(_viewModel._headerData.Room.Id, _viewModel._headerData.CheckinTransId);// validating again the room status
                if (result == 1)
                {
                    msh.MessageBox(MessageType.Error, "Already Room '" + _viewModel._headerData.Room.Name + "' Checkedout Or status changed.\nPlease select another Room.");
                }
            }
            return result;
        }

        /// <summary>
        /// Saves a new transfer and returns true only when the procedure sends back a non-empty
        /// response. The steps must run in this order: ValidTransaction, the target check, the
        /// source check, the user's confirmation, and then reserving ids and saving. If
        /// ValidTransaction fails, the method returns false without a message here.
        /// </summary>
        public bool SaveMechanism()
        {
            bool result = false;
            int checkInVNo = 0;
            int checkOutVNo = 0;
            if (ValidTransaction())  // call the validation
            {
                string response = string.Empty;

                if (ONSaveRoomCheckinValidationProcess() == 0)
                {
                    if (OnSaveRoomCheckoutValidation() == 0)
                    {
                        // The dialog dereferences both Room and AvailRoom. This is reached only
                        // after both checks returned 0.
                        CustomMessageBox msgbx = new CustomMessageBox(MessageType.Error, "Room is Shifted." + "\n\nFrom Room : " +
                                                                         _viewModel._headerData.Room.Name + "\n\nTo Room : " + _viewModel._headerData.AvailRoom.Name, "OK", "Cancel");
                        msgbx.Width = 450;
                        msgbx.Height = 200;
                        msgbx.ShowDialog();
                        // Choosing Cancel leaves response empty. The flow then falls through to
                        // the "Please check the entered values." message, and the method returns
                        // false.
                        if (msgbx.OKClicked)
                        {
                            // The check-in gets the branch's last trans id plus one, and the
                            // checkout gets the next id. For example, a last id of 100 gives 101
                            // for check-in and 102 for checkout. Both are set before the save
                            // parameters are built.
                            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId
                                                    (_viewModel._headerData.Branch.BaseData.Id) + 1;
                            _viewModel._checkOutTransId = (_viewModel._transId + 1);
                            // assigning the transId and SummaryId to Check In and Check Out Of SummaryId

                            XElement spParam = GetXElementForSave();
                            response = dch.GetResultFromDataBase(SPName.SaveRoomTransfer
                                                        .ToString(), spParam, TransType.RoomTransfer.ToString());

                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "From Room CheckOut Save Validation Failed");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "To Room CheckIn Save Validation Failed");
                }


                // TryParse writes the parsed number into voucherNo, or 0 when the response is not
                // numeric. The bool it returns is replaced below whenever the response is
                // non-empty.
                result = int.TryParse(response, out voucherNo);


                // Any non-empty response counts as a saved transfer here, even when it did not
                // parse as a number.
                if (!string.IsNullOrEmpty(response))
                {
                    UpdateRoomStatusAndRoomCollectionTable();

                    result = true;
                    // The displayed voucher is built from _voucherSeries and the parsed voucherNo.
                    _viewModel._summaryData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Error, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVNo);
                    RefreshTransaction();
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, null);
                    }
                    // The last voucher is recorded on three form-data objects: the transfer form,
                    // the check-in form and the checkout form, each with its own series.
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    _checkInFmData.LastVoucherSeries = _voucherSeries1;
                    _checkInFmData.LastVoucherNo = checkInVNo;
                    _checkOutFmData.LastVoucherSeries = _voucherSeries2;
                    _checkOutFmData.LastVoucherNo = checkOutVNo;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }

            }
            return result;
        }
        #endregion

        #region UPDATE PROCESS
        /// <summary>
        /// Returns the TransId for a voucher string such as a series plus number. It returns 0 for
        /// an empty string, an empty split result, or an empty response. The split result is read
        /// at index 1, so it must hold both the series and the number. If several rows come back,
        /// the last row's TransId is kept.
        /// </summary>
        private long GetTransIdByVoucherNo(string voucherNo)
        {
            long result = 0;
            if (!string.IsNullOrEmpty(voucherNo))
            {
                string[] VNAndVS = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNo);
                if (VNAndVS != null && VNAndVS.Count() > 0)
                {
                    XElement voucherNoBasedGetTransID =
                                         new XElement("Voucher",
                                        new XElement("VoucherData",
                                        new XAttribute("VS", VNAndVS[0]),
                                        new XAttribute("VN", VNAndVS[1])));

                    string response = dch.GetResultFromDataBase(SPName.GetTransIdByVoucherNoGivenToGuestCheckIn.ToString(),
                                                                voucherNoBasedGetTransID, TransType.GuestCheckIn.ToString());
                    if (!string.IsNullOrEmpty(response))
                    {
                        XElement getTransIdRes = XElement.Parse(response);

                        foreach (XElement chldXele in getTransIdRes.Elements())
                        {
                            result = Convert.ToInt64(chldXele.Attribute("TransId").Value);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Resaves an edited transfer through the same SaveRoomTransfer procedure. A voucher-edit
        /// record for the current _transId is written first. When printMode is true, the edited
        /// series and number become the current voucher fields. It returns true only on a non-empty
        /// response, and a failed ValidTransaction returns false with no message here.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())  // call the validation
            {
                //Updates Somaryand VoucherEdit Table for given TransId
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SaveRoomTransfer.ToString());
               
                updatecheck = true;

                XElement spParam = GetXElementForSave();


                string response = dch.GetResultFromDataBase(SPName.SaveRoomTransfer
                          .ToString(), spParam, TransType.RoomTransfer.ToString());

                if (!string.IsNullOrEmpty(response))
                {
                    // Statuses are updated with _viewModel._transId, which must still hold the
                    // edited transaction's id; it is reset only after this point.
                    UpDatingStatusOnEdit(_viewModel._transId);

                    UpdateRoomStatusAndRoomCollectionTable1();

                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    // The success message shows the edited voucher, not the last saved one.
                    string voucher = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Error, "Transaction '" + voucher + "' updated successfully.");
                    RefreshTransaction();
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, null);
                    }
                    result = true;
                    // Resetting _transId to 0 after success keeps a later save from reusing the
                    // edited transaction's id.
                    _viewModel._transId = 0;
                }
            }
            return result;
        }
        #endregion
    }
}

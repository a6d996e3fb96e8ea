/*
 * Copies the attributes of one room XML element into a checkout grid row and into the shared
 * header object _viewModel._headerData, in three variants that differ in where the day count and
 * the status come from. Each call overwrites the header fields, so after a loop over several rooms
 * the header holds the values of the room processed last.
 * FillingProcessWhereVoucherChangedAtModifyMode fetches the voucher data with a stored procedure.
 * In edit mode it picks out the rooms listed in roomIdList, fills a modify-mode row for each, adds
 * the rows to _roomCheckOutModifyDataSource and sums advance receipts into the header.
 */
namespace RalbeFen
{
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using PrivoLia;
    using GarlaRex;
    using FensaLia;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using ValdaVio;
    using FenlaTra;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Xml.Linq;

    public partial class ConferenceHallCheckOutUC : UserControl, ITransaction
    {
        #region Methods

        /// <summary>
        /// Fills a row for an already checked-out room: the day count comes from the EffectiveDays
        /// attribute, and the status is fixed to "Checked Out" instead of being read from a
        /// StatusData child. Attributes read without a null check must be present. These include
        /// RoomId, RoomTypeId, EffectiveDays, DiscRate, STRate, Mobile, Name, CompanyId,
        /// CheckInDate, CheckInTime and the guest details. Attribute returns null for a missing
        /// name, and reading Value then throws NullReferenceException.
        /// </summary>
        private void FillingOfReceivableVoucherDetails(XElement roomDataXEle, ConHallCheckOutBodyData data)
        {
            var roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);

            // The room is resolved from _roomsList when its id is there, and otherwise from
            // AllRoomsList, so a RoomId absent from _roomsList is still looked up. ToList never
            // returns null, so the Count test alone decides the branch.
            var lst = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
            if (lst != null && lst.Count > 0)
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            data.RoomType = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);
            data.CheckIndays = Convert.ToInt32(roomDataXEle.Attribute("EffectiveDays").Value);
            // Each guarded attribute is optional: when it is absent, the matching property of data
            // keeps whatever value it already had. Unguarded ones such as DiscRate and STRate
            // throw if missing. Convert.ToDecimal parses with the current culture, so the decimal
            // separator expected depends on the machine settings.
            if (roomDataXEle.Attribute("GuestCharge") != null)
                data.Rate = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);
            if (roomDataXEle.Attribute("GuestChargePerDay") != null)
                data.Qty = Convert.ToDecimal(roomDataXEle.Attribute("GuestChargePerDay").Value);
            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);

            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            data.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);

            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            if (roomDataXEle.Attribute("STPerDay") != null)
                data.STPerDay = Convert.ToDecimal(roomDataXEle.Attribute("STPerDay").Value);
            if (roomDataXEle.Attribute("LuxuryTaxRate") != null)
                data.LuxuryTaxRate = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxRate").Value);
            if (roomDataXEle.Attribute("FinalDiscRate") != null)
                data.FinalDiscRate = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxPerDay") != null)
                data.LuxuryTaxPerDay = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxPerDay").Value);
            if (roomDataXEle.Attribute("FinalDiscPerDay") != null)
                data.FinalDiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscPerDay").Value);

            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            data.Name = roomDataXEle.Attribute("Name").Value;
            data.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            // Convert.ToDateTime parses with the current culture, and ToShortDateString keeps only
            // the date part, so any time of day inside CheckInDate is dropped; the time travels
            // separately as the raw CheckInTime text.
            var dt = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            data.CheckInDate = dt.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            // The status is not read from the XML here; every row filled by this method shows
            // "Checked Out".
            data.Status = "Checked Out";

            // The same guest and account values are also written into the shared header, replacing
            // what an earlier room put there, so the header ends up describing the last room
            // passed in.
            _viewModel._headerData.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            var dt1 = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            _viewModel._headerData.CheckInDate = dt1.ToShortDateString();
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Gender = _viewModel.lh.GetCommonMstData(roomDataXEle.Attribute("GenderId").Value);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;
        }

        /// <summary>
        /// Edit-mode variant: the day count comes from the Days attribute, and the advance and
        /// income account go into the header. The status comes from a StatusData child element when
        /// one is present. Besides the attributes required by the other fillers, Days, AdvancePaid
        /// and AdvanceAccountId must exist.
        /// </summary>
        private void FillingOfGroupCheckinDetailsAtEditMode(XElement roomDataXEle, ConHallCheckOutBodyData data)
        {
            var roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);

            var lst = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
            if (lst != null && lst.Count > 0)
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            data.RoomType = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);
            data.CheckIndays = Convert.ToInt32(roomDataXEle.Attribute("Days").Value);
            if (roomDataXEle.Attribute("GuestCharge") != null)
                data.Rate = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);
            if (roomDataXEle.Attribute("GuestChargePerDay") != null)
                data.Qty = Convert.ToDecimal(roomDataXEle.Attribute("GuestChargePerDay").Value);
            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);
            // The header room type mirrors this row's room type, so with several rooms it ends as
            // the type of the last one filled.
            _viewModel._headerData.RoomType = data.RoomType;

            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            data.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxRate") != null)
                data.LuxuryTaxRate = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxRate").Value);
            if (roomDataXEle.Attribute("FinalDiscRate") != null)
                data.FinalDiscRate = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxPerDay") != null)
                data.LuxuryTaxPerDay = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxPerDay").Value);
            if (roomDataXEle.Attribute("FinalDiscPerDay") != null)
                data.FinalDiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscPerDay").Value);
            if (roomDataXEle.Attribute("STPerDay") != null)
                data.STPerDay = Convert.ToDecimal(roomDataXEle.Attribute("STPerDay").Value);
            if (roomDataXEle.Attribute("TotalAmountPerDay") != null)
                data.TotalAmountPerDay = Convert.ToDecimal(roomDataXEle.Attribute("TotalAmountPerDay").Value);
            if (roomDataXEle.Attribute("TotalNumbers") != null)
                _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);

            // AdvancePaid is replaced, not added to, so it holds the value from the last room
            // element filled. The Advance loop in FillingProcessWhereVoucherChangedAtModifyMode
            // instead adds receipts on top of the current value.
            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancePaid").Value);
            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            data.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.Name = roomDataXEle.Attribute("Name").Value;
            var dt = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            data.CheckInDate = dt.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            // The income account is resolved from AdvanceAccountId against IncomeAccountList,
            // whereas CompanyId is resolved against CustomerAccountList.
            _viewModel._headerData.IncomeAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value, _viewModel.IncomeAccountList);
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.Gender = _viewModel.lh.GetCommonMstData(roomDataXEle.Attribute("GenderId").Value);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            // LastName is assigned on the line above, so the printable name is built from this
            // room's values: Name "Guest" and LastName "One" give "Guest One". Moving this line
            // earlier would pair the new Name with the previous room's LastName.
            _viewModel._headerData.NameForPrinting = _viewModel._headerData.Name + " " + _viewModel._headerData.LastName;
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;

            // Only a child named StatusData sets the status; if there is none, data.Status keeps
            // its prior value, and if there are several the last one wins. Status is parsed as a
            // 64-bit integer and turned back into text, so "00" compares as "0". Zero gives
            // "Checked In", and any other number, negative included, gives "Checked Out". A
            // non-numeric Status throws FormatException.
            if (roomDataXEle.HasElements)
            {
                foreach (XElement extraXEle in roomDataXEle.Elements())
                {
                    if (extraXEle.Name.ToString() == "StatusData")
                    {
                        data.Status = Convert.ToInt64(extraXEle.Attribute("Status").Value).ToString();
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
        /// Variant for a room being checked out now. It records the check-in transaction id and tax
        /// class in the header, computes the day count from the header's checkout date, and takes
        /// gender from GenderList and the optional Remarks. _headerData.CheckOutDate must be set
        /// before the call, because the day count depends on it.
        /// </summary>
        private void FillingOfGroupCheckinDetails(XElement roomDataXEle, ConHallCheckOutBodyData data)
        {
            _viewModel._headerData.CheckinTransId = Convert.ToInt64(roomDataXEle.Attribute("TransId").Value);
            _viewModel._headerData.TaxClass = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("TaxClassId").Value, _viewModel.TaxClassList);
            var roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);

            var lst = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
            if (lst != null && lst.Count > 0)
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            // The row takes the check-in transaction id just stored on the header, so header and
            // row agree; this must stay after the assignment at the top of the method.
            data.CheckinTransId = _viewModel._headerData.CheckinTransId;
            data.RoomType = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);
            _viewModel._headerData.RoomType = data.RoomType;
            var dt = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            _viewModel._headerData.CheckInDate = dt.ToShortDateString();
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            // Days are counted between calendar dates only, ignoring times. Check-in late one
            // evening and checkout the next morning gives 1. A same-day checkout gives 0, which
            // the next line raises to 1 so the stay counts as one day. Only zero is raised; a
            // negative difference is kept as computed.
            data.CheckIndays = (_viewModel._headerData.CheckOutDate.Date - dt.Date).Days;
            if (data.CheckIndays == 0)
                data.CheckIndays = 1;

            if (roomDataXEle.Attribute("GuestCharge") != null)
                data.Rate = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);
            if (roomDataXEle.Attribute("GuestChargePerDay") != null)
                data.Qty = Convert.ToDecimal(roomDataXEle.Attribute("GuestChargePerDay").Value);
            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);

            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            data.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxRate") != null)
                data.LuxuryTaxRate = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxRate").Value);
            if (roomDataXEle.Attribute("FinalDiscRate") != null)
                data.FinalDiscRate = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxPerDay") != null)
                data.LuxuryTaxPerDay = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxPerDay").Value);
            if (roomDataXEle.Attribute("FinalDiscPerDay") != null)
                data.FinalDiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscPerDay").Value);
            if (roomDataXEle.Attribute("STPerDay") != null)
                data.STPerDay = Convert.ToDecimal(roomDataXEle.Attribute("STPerDay").Value);
            if (roomDataXEle.Attribute("TotalAmountPerDay") != null)
                data.TotalAmountPerDay = Convert.ToDecimal(roomDataXEle.Attribute("TotalAmountPerDay").Value);

            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancePaid").Value);
            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            data.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.Name = roomDataXEle.Attribute("Name").Value;
            var dt1 = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            data.CheckInDate = dt1.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;


            if (roomDataXEle.Attribute("TotalNumbers") != null)
                _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.IncomeAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value, _viewModel.IncomeAccountList);
            // Gender is searched in GenderList here, while the other two fillers call
            // GetCommonMstData without a list.
            _viewModel._headerData.Gender = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("GenderId").Value, _viewModel.GenderList);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            _viewModel._headerData.NameForPrinting = _viewModel._headerData.Name + " " + _viewModel._headerData.LastName;
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;

            // Remarks is optional; when it is absent, the header keeps its earlier remarks.
            if (roomDataXEle.Attribute("Remarks") != null)
                _viewModel._headerData.Remarks = roomDataXEle.Attribute("Remarks").Value;

            // Same StatusData handling as in the edit-mode filler: numeric 0 maps to "Checked In",
            // any other number to "Checked Out", and no such child leaves the status unchanged.
            if (roomDataXEle.HasElements)
            {
                foreach (XElement extraXEle in roomDataXEle.Elements())
                {
                    if (extraXEle.Name.ToString() == "StatusData")
                    {
                        data.Status = Convert.ToInt64(extraXEle.Attribute("Status").Value).ToString();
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

        private void FillingProcessWhereVoucherChangedAtModifyMode()
        //By this method after voucher changed filling value should be done.
        {
            // A null or empty RCIVoucherNo skips the whole reload, leaving the grid and header as
            // they are.
            if (!string.IsNullOrEmpty(_viewModel._headerData.RCIVoucherNo))
            {
                // Entry 0 of the returned array is sent as VS and entry 1 as VN, so the array must
                // hold at least two entries or indexing throws.
                var strArr = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);

                // The stored procedure receives a Room element with one RoomData child. It carries
                // the voucher series and number and the menu item ids for receipt, check-in and
                // room service, plus this checkout screen's id from _fmData.
                var spParamsXEle = new XElement("Room",
                                   new XElement("RoomData",
                                       new XAttribute("VS", strArr[0]),
                                       new XAttribute("VN", strArr[1]),
                                       new XAttribute("ReceiptMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CONFERENCEHALLROOMRECEIPT)),
                                       new XAttribute("CheckInMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CONFERENCEHALLROOMCHECKIN)),
                                       new XAttribute("CheckOutMenuItemId", _fmData.MenuItemId),
                                        new XAttribute("RoomServiceMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CONFERENCEHALLROOM))
                                   ));

                // The result comes back as XML text, which the edit-mode branch parses with
                // XElement.Parse; text that is not well-formed XML throws XmlException there.
                var res = dch.GetResultFromDataBase(LandevelEnums.SPName.GSP_SelRoomChkInOut.ToString(), spParamsXEle, LandevelEnums.TransType.NEWROOMRECEIPT.ToString());
                // Outside edit mode the whole result goes to FillRoomCheckOutValues; only edit
                // mode does the room filtering below.
                if (!_viewModel._editMode)
                {
                    FillRoomCheckOutValues(res);
                }
                else
                {
                    // With roomIdList null or empty, nothing is filled in edit mode, not even the
                    // header.
                    if (roomIdList != null && roomIdList.Count > 0)
                    {
                        var lstXEle = new List<XElement>();
                        XElement xEle = XElement.Parse(res);
                        if (xEle != null && xEle.HasElements)
                        {
                            // RoomCheckIn is looked for two levels below the root. If none exists,
                            // the header and advances are skipped too, because the loop below runs
                            // only inside this check.
                            var lstCheckinXEle = xEle.Elements().Elements("RoomCheckIn").ToList();
                            if (lstCheckinXEle != null && lstCheckinXEle.Count > 0)
                            {
                                foreach (XElement element in xEle.Elements().Elements())
                                {
                                    if (element.Name.ToString() == "Header")
                                    {
                                        foreach (XElement headerXEle in element.Elements())
                                        {
                                            HeaderFillingValues(headerXEle);
                                        }
                                    }
                                    // This is a separate if from the Header test, so every element
                                    // is checked against RoomCheckIn and Advance whatever the
                                    // previous test found; names are compared exactly and
                                    // case-sensitively.
                                    if (element.Name.ToString() == "RoomCheckIn")
                                    {
                                        // Rooms are collected in the order of roomIdList, not in
                                        // document order: for roomIdList [7, 3] the elements for
                                        // room 7 come first. An id listed twice adds its elements
                                        // twice, and an id with no match adds nothing. Every child
                                        // must carry RoomId, or reading its Value throws while the
                                        // filter runs.
                                        foreach (var roomId in roomIdList)
                                        {
                                            var room = element.Elements().Where(x => Convert.ToInt64(x.Attribute("RoomId").Value).Equals(roomId)).ToList();
                                            if (room != null && room.Count > 0)
                                            {
                                                lstXEle.AddRange(room);
                                            }
                                        }

                                        foreach (XElement roomDataXEle in lstXEle)
                                        {
                                            // Each selected room gets a new modify-mode row. The
                                            // row is filled from the XML first, then
                                            // GetGraceBasedOnRoomTypeForGivenDataModifyMode runs
                                            // on the filled row, and only then is it added to
                                            // _roomCheckOutModifyDataSource.
                                            var data = new ConHallCheckOutBodyDataModify(_viewModel);
                                            FillingOfGroupCheckinDetailsAtModifyMode(roomDataXEle, data);
                                            GetGraceBasedOnRoomTypeForGivenDataModifyMode(data);
                                            _viewModel._roomCheckOutModifyDataSource.Add(data);
                                        }
                                    }
                                    else if (element.Name.ToString() == "Advance")
                                    {
                                        // Each Advance child adds its TotalReceiptPayment to the
                                        // current AdvancePaid: starting at 0, receipts of 500 and
                                        // 250 leave the header at 750. The starting value is
                                        // whatever AdvancePaid held before the loop, since it is
                                        // not reset here.
                                        foreach (XElement advanceXEle in element.Elements())
                                        {
                                            _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(advanceXEle.Attribute("TotalReceiptPayment").Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion Methods
    }
}

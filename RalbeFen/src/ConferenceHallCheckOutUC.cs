/*
 * Rebuilds a conference hall check-out when the selected check-in voucher changes, by querying the
 * database and merging the XML replies into _viewModel's header and body rows.
 * comboRCIVoucherNo_SelectionChanged drives everything. It first asks whether the room was
 * transferred, which also stores the transfer's intermediate date, time and new check-out id, and
 * then runs one of four fill sequences chosen by edit mode and transfer. Each query is an XML
 * request sent through GetResultFromDataBase with a stored procedure name and a TransType, and
 * each reply is walked by element name (Header, RoomCheckIn, RoomCheckOut, Advance, Pending).
 * AdvancePaid is summed across these calls, and the roomIdList field carries the rooms still to
 * load from FillingProcessWhereVoucherChangedAtEditMode into FillingProcessWhereVoucherChanged.
 */
#region NameSpaces.

using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using FensaLia;
using TalleTor.Constants;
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
using TalleTor.LandevelEnums;

#endregion NameSpaces.

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ConferenceHallCheckOutUC.xaml
    /// </summary>
    public partial class ConferenceHallCheckOutUC : UserControl, ITransaction
    {
        #region Private Region.

        /// <summary>
        /// Returns true when the database reports a room transfer for the current room or rows. As
        /// a side effect it copies the transfer details into the view model, which the selection
        /// handler reads straight afterwards.
        /// </summary>
        private bool CheckRoomTransferDoneForThisRoomOrNot()
        {
            // Stays false unless the reply has at least one child element, so an empty or missing
            // reply means no transfer.
            bool RoomTransferHappened = false;
            XElement data = new XElement("Room");
            string result = string.Empty;
            // A new check-out asks by the header's room and the new check-in menu item. Edit mode
            // instead asks once per body row, by that row's room and the check-in voucher number.
            if (!_viewModel._editMode)//new Check Out
            {
                data = new XElement("Room",
                    new XElement("RoomData", new XAttribute("RoomId", _viewModel._headerData.Room.Id),
                        new XAttribute("CheckInMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.New_Checkin))));

                result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MsSp_GetAllinsertedDatasByGivenId.ToString(),
                    data, TalleTor.LandevelEnums.TransType.CheckRoomTransferAlreadyHappenedOrNot.ToString());
            }
            else//edit Mode
            {
                // Each pass overwrites data and result, so the parsing below sees only the reply
                // for the last row. With no rows, result stays empty and the method returns false.
                foreach (ConHallCheckOutBodyData c in _viewModel._roomCheckOutDataSource)
                {
                    data = new XElement("Room",
                new XElement("RoomData", new XAttribute("RoomId", c.Room.Id),
                    new XAttribute("CheckInVNo", _viewModel._headerData.RCIVoucherNo)));

                    result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MsSp_GetAllinsertedDatasByGivenId.ToString(),
                        data, TalleTor.LandevelEnums.TransType.CheckRoomTransferAlreadyHappenedOrNotAtEditMode.ToString());
                }
            }

            // Every attribute read below is required: if any is missing, .Value throws on the null
            // attribute, and a value that cannot be converted makes the Convert call throw.
            if (!string.IsNullOrEmpty(result))
            {
                XElement dataXele = XElement.Parse(result);

                // With several children, each one overwrites the same fields, so the last child's
                // values are the ones kept.
                foreach (XElement subData in dataXele.Elements())
                {
                    // IntermediateDate and IntermediateTime are copied later onto every body row
                    // when a transfer is found. _transferNewCheckOutTransId becomes the single id
                    // passed to FillingProcessWhereReceivableVoucherChanged.
                    _viewModel._headerData.IntermediateDate = Convert.ToDateTime(subData.Attribute("IntermediateDate").Value);
                    _viewModel._headerData.IntermediateTime = subData.Attribute("IntermediateTime").Value;
                    _viewModel._transferNewCheckInTransId = Convert.ToInt64(subData.Attribute("NewCheckInTransId").Value);
                    _viewModel._transferNewCheckOutTransId = Convert.ToInt64(subData.Attribute("NewCheckOutTransId").Value);
                    _viewModel._headerData.CheckinTransId = Convert.ToInt64(subData.Attribute("CheckinTransId").Value);
                    _viewModel._headerData.CurrentRoomId = Convert.ToInt64(subData.Attribute("CurrentRoomId").Value);
                    _viewModel._headerData.TransferRoomId = Convert.ToInt64(subData.Attribute("TransferRoomId").Value);

                    RoomTransferHappened = true;
                }
            }
            return RoomTransferHappened;
        }


        /// <summary>
        /// Looks up the check-in voucher number for the header's room and stores it in
        /// RCIVoucherNo. If the reply is empty or has no VoucherNo attributes, RCIVoucherNo is left
        /// unchanged.
        /// </summary>
        private void GetCheckInVoucherNo()
        {
            XElement dataXele = new XElement("Room",
                        new XElement("RoomData", new XAttribute("RoomId", _viewModel._headerData.Room.Id),
                            new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.New_Checkin))));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MsSp_GetParentIdByChildId.ToString(),
                           dataXele, TalleTor.LandevelEnums.TransType.GetCheckInVoucherNo.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement subElement = XElement.Parse(result);
                if (subElement != null && subElement.HasElements)
                {
                    // When several children carry VoucherNo, each one overwrites the previous
                    // value, so the last one wins.
                    foreach (XElement subData in subElement.Elements())
                    {
                        if (subData.Attribute("VoucherNo") != null)
                        {
                            _viewModel._headerData.RCIVoucherNo = string.Empty;
                            _viewModel._headerData.RCIVoucherNo = subData.Attribute("VoucherNo").Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the whole check-out whenever the check-in voucher changes. The transfer check
        /// must run first, because it fills _transferNewCheckOutTransId and the intermediate date
        /// and time that the transfer branches use. Only a new check-out clears the existing values
        /// and rows, so in edit mode the fill methods add to whatever rows are already present.
        /// </summary>
        private void comboRCIVoucherNo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!_viewModel._editMode)
            {
                // Clearing here stops AdvancePaid and the body rows from summing on top of those
                // of the previously selected voucher.
                _viewModel.ClearValues();
                _viewModel._roomCheckOutDataSource.Clear();

                // Without a transfer the intermediate columns are hidden, and rows come only from
                // the voucher's check-in data.
                if (!CheckRoomTransferDoneForThisRoomOrNot())
                {
                    dgtcIntermediateDate.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcIntermediateTime.Visibility = System.Windows.Visibility.Collapsed;

                    // Rows must exist before GetGraceBasedOnRoomType and the day calculation run,
                    // which is why the voucher fill comes first.
                    FillingProcessWhereVoucherChanged();
                    GetGraceBasedOnRoomType();

                    _viewModel.FillingOfVoucherDetails();

                    _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
                }
                else
                {
                    dgtcIntermediateDate.Visibility = System.Windows.Visibility.Visible;
                    dgtcIntermediateTime.Visibility = System.Windows.Visibility.Visible;

                    // With a transfer, the check-in rows are loaded first. The check-out created
                    // by the transfer is then merged in: its RoomCheckIn data updates the matching
                    // rows and its RoomCheckOut data adds new ones.
                    List<long> CheckOutTransIdList = new List<long>();

                    FillingProcessWhereVoucherChanged();

                    CheckOutTransIdList.Add(_viewModel._transferNewCheckOutTransId);

                    FillingProcessWhereReceivableVoucherChanged(CheckOutTransIdList);
                    GetGraceBasedOnRoomType();

                    _viewModel.FillingOfVoucherDetails();

                    GetPreviousRowAndCellValues();

                    // Every row takes the header's intermediate date and time, so the day
                    // calculation below covers both legs of the transfer.
                    foreach (ConHallCheckOutBodyData c in _viewModel._roomCheckOutDataSource)
                    {
                        c.IntermediateDate = _viewModel._headerData.IntermediateDate;
                        c.IntermediateTime = _viewModel._headerData.IntermediateTime;
                    }

                    _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
                }
            }
            else
            {
                // In edit mode without a transfer, the earlier check-outs of this voucher are
                // merged first, and only then are the remaining group check-in rooms added.
                // FillingProcessWhereVoucherChangedAtEditMode skips rooms already in the body, so
                // this order avoids adding the same room twice. The column visibility and the day
                // calculation are left as they were.
                if (!CheckRoomTransferDoneForThisRoomOrNot())
                {
                    List<long> CheckOutTransIdList = GetCheckOutTransIdList(_viewModel._headerData.RCIVoucherNo);
                    FillingProcessWhereReceivableVoucherChanged(CheckOutTransIdList);
                    FillingProcessWhereVoucherChangedAtEditMode();

                    _viewModel.FillingOfVoucherDetails();

                    GetPreviousRowAndCellValues();
                }
                else
                {
                    dgtcIntermediateDate.Visibility = System.Windows.Visibility.Visible;
                    dgtcIntermediateTime.Visibility = System.Windows.Visibility.Visible;

                    List<long> CheckOutTransIdList = new List<long>();

                    // In edit mode with a transfer, the order is the reverse of the new-check-out
                    // branch: the transfer's check-out is merged before the voucher's check-in
                    // rows are filled.
                    CheckOutTransIdList.Add(_viewModel._transferNewCheckOutTransId);

                    FillingProcessWhereReceivableVoucherChanged(CheckOutTransIdList);
                    FillingProcessWhereVoucherChanged();
                    GetGraceBasedOnRoomType();


                    _viewModel.FillingOfVoucherDetails();

                    GetPreviousRowAndCellValues();

                    foreach (ConHallCheckOutBodyData c in _viewModel._roomCheckOutDataSource)
                    {
                        c.IntermediateDate = _viewModel._headerData.IntermediateDate;
                        c.IntermediateTime = _viewModel._headerData.IntermediateTime;
                    }

                    _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
                }
            }

            // Counts the rows whose room is in _roomsList. Example: rows for rooms 12, 14 and 15
            // with only 12 in _roomsList give editedRowCount 1 and roomId 12.
            int editedRowCount = 0;
            long roomId = 0;
            foreach (var data in _viewModel._roomCheckOutDataSource)
            {
                var room = _viewModel._roomsList.Where(x => Convert.ToInt64(x.Id).Equals(data.Room.Id)).ToList();
                if (room != null && room.Count > 0)
                {
                    editedRowCount++;
                    roomId = data.Room.Id;
                }
            }

            // The row is marked Select = 1 only when exactly one row matches. With zero or several
            // matches, no row is marked. The [0] index cannot fail here because roomId came from
            // an existing row.
            if (editedRowCount == 1)
            {
                var selectedCheckOutRoom = _viewModel._roomCheckOutDataSource.Where(x => x.Room.Id.Equals(roomId)).ToList()[0];
                if (selectedCheckOutRoom != null) selectedCheckOutRoom.Select = 1;
            }
        }


        /// <summary>
        /// Collects the distinct check-out transaction ids recorded against the given check-in
        /// voucher, minus the current transaction. A null or empty voucher gives an empty list.
        /// </summary>
        private List<long> GetCheckOutTransIdList(string voucherNo)
        {
            List<long> transIDList = new List<long>();
            List<long> duplciateTransIdList = new List<long>();
            if (!string.IsNullOrEmpty(voucherNo))
            {
                // The voucher number is split into its series (index 0) and its number (index 1),
                // which are sent as VS and VN.
                string[] voucherNoform = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNo);
                XElement data = new XElement("Room",
                                new XElement("RoomData", new XAttribute("VS", voucherNoform[0]),
                                new XAttribute("VN", voucherNoform[1]), new XAttribute("CheckInMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.New_Checkin))));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MsSp_GetAllinsertedDatasByGivenId.ToString(),
                               data, TalleTor.LandevelEnums.TransType.GetCheckOutTransIdByGivenCheckInVoucheNo.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement subElement = XElement.Parse(result);
                    if (subElement != null && subElement.HasElements)
                    {
                        foreach (XElement subData in subElement.Elements())
                        {
                            // Children without a CheckOutTransId attribute are skipped rather than
                            // failing the whole parse.
                            if (subData.Attribute("CheckOutTransId") != null)
                            {
                                long CheckOutTransId = Convert.ToInt64(subData.Attribute("CheckOutTransId").Value);

                                duplciateTransIdList.Add(CheckOutTransId);
                            }
                        }
                    }
                }

            }
            // Example: replies with ids 5, 7, 5 and 9, with _transId 7, end as [5, 9]. After
            // Distinct each id appears once, so Remove takes the current id out completely.
            transIDList = duplciateTransIdList.Distinct().ToList();

            transIDList.Remove(_viewModel._transId);

            return transIDList;
        }

        /// <summary>
        /// Fetches everything recorded against the selected check-in voucher: the header, the room
        /// check-ins, the advances and the previous check-outs. A new check-out hands the reply to
        /// FillRoomCheckOutValues. In edit mode, rows are added only for the rooms listed in
        /// roomIdList. Nothing happens when RCIVoucherNo is empty.
        /// </summary>
        private void FillingProcessWhereVoucherChanged()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.RCIVoucherNo))
            {
                string[] voucherNoform = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);
                XElement data = new XElement("Room",
                 new XElement("RoomData", new XAttribute("VS", voucherNoform[0]),
                 new XAttribute("VN", voucherNoform[1]),
                 new XAttribute("ReceiptMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DR)),
                 new XAttribute("CheckInMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.New_Checkin)),
                 new XAttribute("CheckOutMenuItemId", _fmData.MenuItemId),
              new XAttribute("RoomServiceMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RS))));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MsSp_GetAllinsertedDatasByGivenId.ToString(),
                               data, TalleTor.LandevelEnums.TransType.GetResultByGivenVoucherNo.ToString());

                if (!_viewModel._editMode)
                {
                    FillRoomCheckOutValues(result);
                }
                else
                {
                    // Edit mode parses the reply without the empty check used in
                    // FillRoomCheckOutValues, so an empty result makes XElement.Parse throw.
                    XElement dataXele = XElement.Parse(result);

                    // Replies nest their sections one level down, which is why grandchildren are
                    // walked. Each Header child overwrites CheckinTransId, so the last TransId is
                    // the one kept.
                    foreach (XElement subData in dataXele.Elements().Elements())
                    {
                        if (subData.Name.ToString() == "Header")
                        {
                            foreach (XElement checkOutDataXele in subData.Elements())
                            {
                                _viewModel._headerData.CheckinTransId = Convert.ToInt64(checkOutDataXele.Attribute("TransId").Value);
                            }
                        }
                    }

                    // If roomIdList is null or empty, only CheckinTransId is set and no rows or
                    // advances are added.
                    if (roomIdList != null && roomIdList.Count > 0)
                    {
                        List<XElement> roomCheckOutDataXele = new List<XElement>();

                        if (dataXele != null && dataXele.HasElements)
                        {
                            List<XElement> roomCheckInXele = dataXele.Elements().Elements("RoomCheckIn").ToList();

                            if (roomCheckInXele != null && roomCheckInXele.Count > 0)
                            {
                                foreach (XElement subData in dataXele.Elements().Elements())
                                {
                                    if (subData.Name.ToString() == "Header")
                                    {
                                        foreach (XElement checkOutDataXele in subData.Elements())
                                        {
                                            // HeaderFillingValues only acts in new mode, so in
                                            // this edit-mode branch it leaves the header
                                            // unchanged.
                                            HeaderFillingValues(checkOutDataXele);
                                        }
                                    }
                                    if (subData.Name.ToString() == "RoomCheckIn")
                                    {
                                        // Check-in entries are gathered in roomIdList order.
                                        // Example: roomIdList [3, 5] with entries for rooms 3, 4
                                        // and 5 gives rows for 3 and 5, in that order.
                                        foreach (long roomId in roomIdList)
                                        {
                                            var roomCheckInData = subData.Elements().Where(x => Convert.ToInt64(x.Attribute("RoomId").Value).Equals(roomId)).ToList();
                                            if (roomCheckInData != null && roomCheckInData.Count > 0)
                                            {
                                                roomCheckOutDataXele.AddRange(roomCheckInData);
                                            }
                                        }

                                        // Each gathered entry becomes a new row with its own
                                        // grace, via FillingOfGroupCheckinDetailsAtEditMode and
                                        // GetGraceBasedOnRoomTypeForGivenData.
                                        foreach (XElement roomDataXEle in roomCheckOutDataXele)
                                        {
                                            ConHallCheckOutBodyData bodyData = new ConHallCheckOutBodyData(_viewModel);
                                            FillingOfGroupCheckinDetailsAtEditMode(roomDataXEle, bodyData);
                                            GetGraceBasedOnRoomTypeForGivenData(bodyData);
                                            _viewModel._roomCheckOutDataSource.Add(bodyData);
                                        }
                                    }
                                    else if (subData.Name.ToString() == "Advance")
                                    {
                                        // Each advance receipt's TotalReceiptPayment is added to
                                        // AdvancePaid. Example: receipts of 1000 and 500 raise it
                                        // by 1500.
                                        foreach (XElement advanceData in subData.Elements())
                                        {
                                            _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid +
                                                Convert.ToDecimal(advanceData.Attribute("TotalReceiptPayment").Value);

                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        public void UpdateFooterData()
        {
        }

        /// <summary>
        /// Works out which group check-in rooms of this voucher are not yet in the body, stores
        /// them in roomIdList, and then calls FillingProcessWhereVoucherChanged, which adds rows
        /// only for those rooms. The request also carries _transId, so the reply depends on the
        /// transaction being edited.
        /// </summary>
        private void FillingProcessWhereVoucherChangedAtEditMode()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.RCIVoucherNo))
            {
                string[] voucherNoform = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);
                XElement data = new XElement("Room",
                 new XElement("RoomData", new XAttribute("VS", voucherNoform[0]),
                 new XAttribute("VN", voucherNoform[1]),
              new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.New_Checkin)),
              new XAttribute("TransId", _viewModel._transId)));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MsSp_GetAllinsertedDatasByGivenId.ToString(),
                    data, TalleTor.LandevelEnums.TransType.GetRecordsExistingInRoomGroupCheckIn.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement dataXele = XElement.Parse(result);
                    // Every child needs a RoomId attribute, or the Select call throws. When the
                    // reply is empty, roomIdList keeps whatever value it held before.
                    roomIdList = dataXele.Elements().Select(x => Convert.ToInt64(x.Attribute("RoomId").Value)).ToList();
                    // Example: the reply lists rooms 3, 4 and 5 and the body already holds room 4,
                    // so roomIdList becomes [3, 5]. Remove takes out only the first occurrence of
                    // a duplicated id.
                    foreach (ConHallCheckOutBodyData c in _viewModel._roomCheckOutDataSource)
                    {
                        roomIdList.Remove(c.Room.Id);
                    }
                }

                // This call runs even when the reply was empty, so it then relies on the earlier
                // contents of roomIdList.
                FillingProcessWhereVoucherChanged();
            }
        }

        /// <summary>
        /// Merges each given earlier check-out transaction into the view model: it updates matching
        /// rows, adds that check-out's rooms as new rows, and adds its advances and pending balance
        /// to the header. Nothing happens for a null or empty list.
        /// </summary>
        private void FillingProcessWhereReceivableVoucherChanged(List<long> CheckOutTransIdList)
        {
            if (CheckOutTransIdList != null && CheckOutTransIdList.Count > 0)
            {
                foreach (long transId in CheckOutTransIdList)
                {
                    XElement data = new XElement("Room",
                 new XElement("RoomData", new XAttribute("CheckOutTransId", transId),
                 new XAttribute("CheckOutMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Recep_Chkutfr))));

                    string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.MsSp_GetAllinsertedDatasByGivenId.ToString(),
                                   data, TalleTor.LandevelEnums.TransType.GetResultByGivenCheckOutTransId.ToString());

                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement dataXele = XElement.Parse(result);

                        if (dataXele != null && dataXele.HasElements)
                        {
                            // Sections are handled in the order the reply lists them.
                            foreach (XElement subData in dataXele.Elements().Elements())
                            {
                                if (subData.Name.ToString() == "Header")
                                {
                                    foreach (XElement checkOutDataXele in subData.Elements())
                                    {
                                        HeaderFillingValues(checkOutDataXele);
                                    }
                                }
                                // Check-in entries only update rows already in the body that have
                                // the same room id, so rooms not already loaded are ignored here.
                                if (subData.Name.ToString() == "RoomCheckIn")
                                {
                                    foreach (XElement roomDataXEle in subData.Elements())
                                    {
                                        foreach (ConHallCheckOutBodyData data1 in _viewModel._roomCheckOutDataSource)
                                        {
                                            if (data1.Room.Id == Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value))
                                            {
                                                FillingOfReceivableVoucherDetails(roomDataXEle, data1);
                                            }
                                        }
                                    }
                                }
                                else if (subData.Name.ToString() == "RoomCheckOut")
                                {
                                    // Each child of RoomCheckOut becomes a new row, even when a
                                    // row for that room is already present.
                                    foreach (XElement checkOutDataXele in subData.Elements())
                                    {
                                        ConHallCheckOutBodyData data1 = new ConHallCheckOutBodyData(_viewModel);
                                        FillingOfReceivableCheckOutDetails(checkOutDataXele, data1);
                                        _viewModel._roomCheckOutDataSource.Add(data1);
                                    }

                                    // Children are ordered by the text of their TransId attribute,
                                    // largest first. Only the first child's Advance and Payment
                                    // are added, and only for a new check-out. Example: Advance
                                    // 300 and Payment 200 raise AdvancePaid by 500.
                                    List<XElement> roomCheckOutDataXele = subData.Elements().OrderByDescending(x => x.Attribute("TransId").Value).ToList();

                                    if (roomCheckOutDataXele != null && roomCheckOutDataXele.Count > 0)
                                    {
                                        if (!_viewModel._editMode) _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(roomCheckOutDataXele[0].Attribute("Advance").Value) +
                                            Convert.ToDecimal(roomCheckOutDataXele[0].Attribute("Payment").Value);
                                    }
                                }
                                else if (subData.Name.ToString() == "Pending")
                                {
                                    // A PendingId overwrites _pendingId. When a Balance is
                                    // present, PendingSetOffValue is added to AdvancePaid, and
                                    // Balance replaces the header balance instead of being added
                                    // to it.
                                    foreach (XElement rowData in subData.Elements())
                                    {
                                        if (rowData.Attribute("PendingId") != null)
                                        {
                                            _viewModel._pendingId = Convert.ToInt64(rowData.Attribute("PendingId").Value);
                                        }

                                        if (rowData.Attribute("Balance") != null)
                                        {
                                            _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(rowData.Attribute("PendingSetOffValue").Value);
                                            _viewModel._headerData.Balance = Convert.ToDecimal(rowData.Attribute("Balance").Value);
                                        }
                                    }
                                }
                            }
                            // Runs once for each transaction id whose reply has elements, so the
                            // voucher details are recomputed after every merged check-out.
                            _viewModel.FillingOfVoucherDetails();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a new check-out from the voucher reply, but only when the reply contains at least
        /// one RoomCheckIn section. Without one, even the Header and Advance data are ignored.
        /// </summary>
        private void FillRoomCheckOutValues(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                XElement dataXele = XElement.Parse(result);
                if (dataXele != null && dataXele.HasElements)
                {
                    List<XElement> roomCheckInXele = dataXele.Elements().Elements("RoomCheckIn").ToList();

                    if (roomCheckInXele != null && roomCheckInXele.Count > 0)
                    {
                        foreach (XElement subData in dataXele.Elements().Elements())
                        {
                            if (subData.Name.ToString() == "Header")
                            {
                                foreach (XElement checkOutDataXele in subData.Elements())
                                {
                                    HeaderFillingValues(checkOutDataXele);
                                }
                            }
                            // Rows are created only for rooms present in _roomsList. Check-in
                            // entries for any other room are skipped.
                            if (subData.Name.ToString() == "RoomCheckIn")
                            {
                                foreach (XElement roomDataXEle in subData.Elements())
                                {
                                    ConHallCheckOutBodyData data = new ConHallCheckOutBodyData(_viewModel);

                                    long roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);

                                    var roomsList = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
                                    if (roomsList != null && roomsList.Count > 0)
                                    {
                                        FillingOfGroupCheckinDetails(roomDataXEle, data);
                                        _viewModel._roomCheckOutDataSource.Add(data);
                                    }
                                }
                            }
                            else if (subData.Name.ToString() == "Advance")
                            {
                                // Each advance receipt's TotalReceiptPayment is added to
                                // AdvancePaid.
                                foreach (XElement data in subData.Elements())
                                {
                                    _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid +
                                        Convert.ToDecimal(data.Attribute("TotalReceiptPayment").Value);

                                }
                            }
                            else if (subData.Name.ToString() == "RoomCheckOut")
                            {
                                // Bill values of earlier check-outs on this voucher are also added
                                // to AdvancePaid. Example: advances of 1000 and 500 plus a bill of
                                // 200 raise it by 1700.
                                foreach (XElement data in subData.Elements())
                                {
                                    _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(data.Attribute("BillValue").Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only a new check-out sets Inclusive, from OrderVNoId read as an integer: "0" gives false
        /// and any other number gives true. A non-numeric value throws.
        /// </summary>
        private void HeaderFillingValues(XElement dataXele)
        {
            if (!_viewModel._editMode) _viewModel._headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("OrderVNoId").Value));
        }

        /// <summary>
        /// Fills a row created from an earlier check-out. The room is looked up in _roomsList when
        /// it is there and otherwise in AllRoomsList, so rooms outside _roomsList still get a Room.
        /// </summary>
        private void FillingOfReceivableCheckOutDetails(XElement roomDataXEle, ConHallCheckOutBodyData data)
        {
            var result = _viewModel._roomsList.Where(x => x.Id.Equals(Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value))).ToList();
            if (result != null && result.Count > 0)
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            // CheckinTransId is taken from the Status attribute, and only when that attribute is
            // present. Grace, on the other hand, is required and throws when missing.
            if (roomDataXEle.Attribute("Status") != null) data.CheckinTransId = Convert.ToInt64(roomDataXEle.Attribute("Status").Value);
            data.Grace = Convert.ToInt32(roomDataXEle.Attribute("Grace").Value);
        }
        #endregion Private Region.
    }
}

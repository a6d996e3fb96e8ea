/*
 * Loads check-in records, returned as XML from a database query, into the room check-out screen,
 * and keeps the grid's row states and dependent totals up to date. FillingOfGroupCheckinDetails
 * copies one room's check-in element into a body row and into the shared _viewModel._headerData.
 * FillingProcessWhereVoucherChangedAtModifyMode queries by the check-in voucher number; in edit
 * mode it builds a modify row for each matching room through
 * FillingOfGroupCheckinDetailsAtModifyMode, then fetches that row's grace through
 * GetGraceBasedOnRoomTypeForGivenDataModifyMode. Every fill writes header fields, so the last row
 * processed decides most header values. GetPreviousRowAndCellValues disables grid rows that may
 * not be checked out, and the check-out date's LostFocus handler recomputes the days and rebuilds
 * the dependent lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Xml.Linq;

using DevExpress.Xpf.Grid;

using PrivoLia;
using GarlaRex;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;

using Frame = System.Windows.Controls.Frame;
using TextBox = System.Windows.Controls.TextBox;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomCheckOutUC.xaml
    /// </summary>
    public partial class RoomCheckOutUC : UserControl, ITransaction
    {
        /// <summary>
        /// Attributes read straight through .Value (TransId, TaxClassId, RoomId, DiscRate, STRate,
        /// Name, Mobile and most header fields) must be present, or a NullReferenceException is
        /// thrown. Attributes behind a null check are optional, and the property keeps its earlier
        /// value when one is missing. Numeric text goes through Convert, so text that is not a
        /// number throws a FormatException.
        /// </summary>
        private void FillingOfGroupCheckinDetails(XElement roomDataXEle, RoomCheckOutBodyData data)
        {
            // Set before the row is filled, because data.CheckinTransId below copies this header
            // value.
            _viewModel._headerData.CheckinTransId = Convert.ToInt64(roomDataXEle.Attribute("TransId").Value);

            _viewModel._headerData.TaxClass = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("TaxClassId").Value, _viewModel.TaxClassList);

            Int64 roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);

            // The room is resolved from _roomsList when that list holds the id. Otherwise it comes
            // from AllRoomsList, so a row still gets a room object when its room is missing from
            // the narrower list.
            List<CommonMstData> rooms = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();

            if (rooms != null && rooms.Count > 0)
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }

            data.CheckinTransId = _viewModel._headerData.CheckinTransId;
            // The header RoomType mirrors this row's type, so with several rooms the header keeps
            // the type of the last room filled.
            data.RoomType = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);
            _viewModel._headerData.RoomType = data.RoomType;
            // Occupancy type and room planning are resolved by id alone, without a given list.
            // When the attribute is missing, the value is left unset.
            if (roomDataXEle.Attribute("OccupancyTypeId") != null)
                data.OccupancyType = lh.GetCommonMstData(roomDataXEle.Attribute("OccupancyTypeId").Value);
            if (roomDataXEle.Attribute("RoomPlanningId") != null)
                data.RoomPlanning = lh.GetCommonMstData(roomDataXEle.Attribute("RoomPlanningId").Value);

            // The header check-in date is stored as a culture-dependent short date string, not as
            // a DateTime.
            DateTime chkInDate = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            _viewModel._headerData.CheckInDate = chkInDate.ToShortDateString();
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            // Days are check-out minus check-in; only an exact zero is forced up, because a
            // same-day stay still bills one day.
            data.CheckIndays = (_viewModel._headerData.CheckOutDate.Date - chkInDate.Date).Days;
            // Worked example: check-in on the 10th and check-out on the 12th gives 2 days, and a
            // same-day check-out gives 0, which becomes 1. Only the calendar dates are compared,
            // so the times of day never change the count.
            if (data.CheckIndays == 0)
                data.CheckIndays = 1;

            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);

            // DiscRate is required, but DiscPerDay is optional and keeps its earlier value when
            // absent.
            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);

            if (roomDataXEle.Attribute("GuestCharge") != null)
                data.GuestCharge = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);

            data.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);

            if (roomDataXEle.Attribute("ComplimentaryAmount") != null)
                data.ComplimentaryAmount = Convert.ToDecimal(roomDataXEle.Attribute("ComplimentaryAmount").Value);

            // The count goes through decimal first so that text like "2.00" parses.
            // Convert.ToInt32 on a decimal rounds half to even, so "2.5" becomes 2 and "3.5"
            // becomes 4.
            if (roomDataXEle.Attribute("ExtraPersons") != null)
                data.ExtraPersons = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraPersons").Value));
            if (roomDataXEle.Attribute("EPCharges") != null)
                data.EPCharges = Convert.ToDecimal(roomDataXEle.Attribute("EPCharges").Value);

            if (roomDataXEle.Attribute("ExtraBeds") != null)
                data.ExtraBeds = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraBeds").Value));
            if (roomDataXEle.Attribute("EBCharges") != null)
                data.EBCharges = Convert.ToDecimal(roomDataXEle.Attribute("EBCharges").Value);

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

            // Each call overwrites the header advance with this row's value rather than adding to
            // it.
            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancedPaid").Value);

            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            data.Name = roomDataXEle.Attribute("Name").Value;

            // The same company lookup feeds both the header and the row, so the two hold the same
            // account object for this room.
            _viewModel._headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.Name = roomDataXEle.Attribute("Name").Value;

            // The check-in date is parsed again from the same attribute for the row's own date and
            // time strings.
            chkInDate = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            data.CheckInDate = chkInDate.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            if (roomDataXEle.Attribute("TotalNumbers") != null)
                _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;

            _viewModel._headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value, _viewModel.IncomeAccountList);

            // Gender is resolved against GenderList here, while the modify-mode fill resolves it
            // by id alone.
            _viewModel._headerData.Gender = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("GenderId").Value, _viewModel.GenderList);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.ComingFrom = roomDataXEle.Attribute("ComingFrom").Value;
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            // The first name and last name are joined with one space, so an empty last name leaves
            // a trailing space in the printed name.
            _viewModel._headerData.NameForPrinting = _viewModel._headerData.Name + " " + _viewModel._headerData.LastName;
            _viewModel._headerData.SingleOccupancy = Convert.ToInt32(roomDataXEle.Attribute("SingleOccupancy").Value);
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Purpose = lh.GetCommonMstData(roomDataXEle.Attribute("PurposeId").Value);
            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;

            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;

            _viewModel._headerData.IdProof = lh.GetCommonMstData(roomDataXEle.Attribute("IdProofId").Value);

            _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);

            if (roomDataXEle.Attribute("IdProofPath") != null)
                _viewModel._headerData.ImagePath = roomDataXEle.Attribute("IdProofPath").Value;

            if (roomDataXEle.Attribute("Remarks") != null)
                _viewModel._headerData.Remarks = roomDataXEle.Attribute("Remarks").Value;

            // Only RoomServiceData and StatusData children are used, and any other child element
            // is ignored. If a name repeats, the last one wins.
            if (roomDataXEle.HasElements)
            {
                foreach (XElement innerEle in roomDataXEle.Elements())
                {
                    if (innerEle.Name.ToString() == "RoomServiceData")
                    {
                        data.ServicesAmount = Convert.ToDecimal(innerEle.Attribute("ServiceAmount").Value);
                    }
                    else if (innerEle.Name.ToString() == "StatusData")
                    {
                        // The status is normalised through Int64 before the comparison, so "00"
                        // becomes "0" (Checked In) and "01" becomes "1" (Checked Out). Text that
                        // is not a number throws here.
                        data.Status = Convert.ToInt64(innerEle.Attribute("Status").Value).ToString();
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
        /// Nothing happens when RCIVoucherNo is null or empty. Otherwise the voucher number is
        /// split into series and number, and the check-in register for that voucher is queried.
        /// Outside edit mode, the raw result goes to FillRoomCheckOutValues. In edit mode, modify
        /// rows are built only for the rooms in roomIdList.
        /// </summary>
        private void FillingProcessWhereVoucherChangedAtModifyMode()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.RCIVoucherNo))
            {
                string[] splits = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);
                // When the voucher-series helper does not yield exactly two parts, the number is
                // split on spaces instead. A result with fewer than two parts makes splits[1]
                // below throw IndexOutOfRangeException.
                if (splits.Length != 2)
                {
                    splits = _viewModel._headerData.RCIVoucherNo.Split(' ');
                }

                // The request carries the voucher series and number, plus the menu item ids for
                // room receipt, check-in register, this check-out screen (from _fmData) and tenant
                // billing.
                XElement regXEle = new XElement("Room",
                               new XElement("RoomData",
                               new XAttribute("VS", splits[0]),
                               new XAttribute("VN", splits[1]),
                               new XAttribute("ReceiptMenuItemId", Convert.ToInt32(MenuItemId.MI_ROOM_RECEIPT)),
                               new XAttribute("CheckInMenuItemId", Convert.ToInt32(MenuItemId.MI_ROOM_CHECKIN_REGISTER)),
                               new XAttribute("CheckOutMenuItemId", _fmData.MenuItemId),
                               new XAttribute("RoomServiceMenuItemId", Convert.ToInt32(MenuItemId.MI_TENANT_BILLING))));

                // The stored procedure name and the transaction type are passed as the enum
                // members' names.
                string resultStr = dch.GetResultFromDataBase(SPName.spGetListOrData.ToString(), regXEle, TransType.ROOM_CHECKIN_REGISTER_BY_VOUCHERNO.ToString());

                if (!_viewModel._editMode)
                {
                    FillRoomCheckOutValues(resultStr);
                }
                else
                {
                    // In edit mode, an empty or null roomIdList means no rows are built and the
                    // header is not touched.
                    if(roomIdList != null && roomIdList.Count >0)
                    {
                        List<XElement> bodyEles = new List<XElement>();

                        // XElement.Parse throws on an empty or malformed result string, so the
                        // null check that follows never sees a failed parse.
                        XElement regListEle = XElement.Parse(resultStr);
                        if (regListEle != null)
                        {
                            if (regListEle.HasElements)
                            {
                                // Elements are processed only when at least one grandchild of the
                                // root is named RoomCheckIn. A result that has only Header or
                                // Advance sections is therefore ignored completely.
                                List<XElement> checkInyBookEles = regListEle.Elements().Elements("RoomCheckIn").ToList();

                                if (checkInyBookEles != null && checkInyBookEles.Count >0)
                                {
                                    // The loop walks the grandchildren of the root in document
                                    // order. Header, RoomCheckIn and Advance sections are handled
                                    // as they appear, so their order in the result changes the
                                    // final header values.
                                    foreach (XElement completeEle in regListEle.Elements().Elements())
                                    {
                                        if (completeEle.Name.ToString() == "Header")
                                        {
                                            foreach (XElement completeReqEle in completeEle.Elements())
                                            {
                                                HeaderFillingValues(completeReqEle);
                                            }
                                        }   //Header loop closing

                                        if (completeEle.Name.ToString() == "RoomCheckIn")
                                        {
                                            // Rows are collected in roomIdList order, not document
                                            // order. A room id listed twice adds its rows twice.
                                            // bodyEles is declared outside this loop, so its
                                            // contents build up across every RoomCheckIn section
                                            // met.
                                            foreach (long roomId in roomIdList)
                                            {
                                                // Every child of a RoomCheckIn section must carry a
                                                // numeric RoomId attribute, or the filter throws.
                                                List<XElement> eles = completeEle.Elements().Where(x => Convert.ToInt64(x.Attribute("RoomId").Value).Equals(roomId)).ToList();

                                                if (eles != null && eles.Count > 0)
                                                {
                                                    bodyEles.AddRange(eles);
                                                }
                                            }

                                            
                                            foreach (XElement roomDataXEle in bodyEles)
                                            {
                                                RoomCheckOutBodyDataModify data = new RoomCheckOutBodyDataModify(_viewModel);
                                                // The fill must run before the grace lookup, because
                                                // that lookup reads data.RoomType.Id.
                                                FillingOfGroupCheckinDetailsAtModifyMode(roomDataXEle, data);
                                                GetGraceBasedOnRoomTypeForGivenDataModifyMode(data);
                                                _viewModel._roomCheckOutModifyDataSource.Add(data);
                                            }
                                        }   //RoomCheckIn loop closing
                                        else if (completeEle.Name.ToString() == "Advance")
                                        {
                                            // Receipts are added to whatever AdvancePaid holds at
                                            // this point. For example, 500 from the last filled
                                            // row plus receipts of 200 and 300 gives 1000. A later
                                            // RoomCheckIn section would reset the value again
                                            // through the modify-mode fill.
                                            foreach (XElement advEle in completeEle.Elements())
                                            {
                                                _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(advEle.Attribute("TotalReceiptPayment").Value);
                                            }
                                        }
                                    }   // closing of main regListEle List Loop
                                }   //checkInBooking IF closing
                            }   //IF closing of HasElements of regListEle List     
                        }   //IF closing of regListEle List
                    }   //if closing of roomIdList Not equals to null
                }
            }   //if closing of RCIVoucherNo not null or empty

        }   //method closing

        /// <summary>
        /// This fill takes the day count from the stored Days attribute instead of computing it
        /// from the dates, and it fills fewer header fields than the check-out fill. It writes the
        /// header the same way, so the last room filled sets the shared header values.
        /// </summary>
        private void FillingOfGroupCheckinDetailsAtModifyMode(XElement roomDataXEle, RoomCheckOutBodyDataModify data)
        {
            Int64 roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);

            List<CommonMstData> rooms = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();

            if (rooms != null && rooms.Count > 0)
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }

            data.RoomType = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);

            // Days is required here and used as stored; unlike the check-out fill, a zero is not
            // raised to one.
            data.CheckIndays = Convert.ToInt32(roomDataXEle.Attribute("Days").Value);

            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);

            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);

            if (roomDataXEle.Attribute("GuestCharge") != null)
                data.GuestCharge = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);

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

            // The attribute read here is AdvancePaid, and this row's value replaces the header
            // advance.
            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancePaid").Value);

            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            data.Name = roomDataXEle.Attribute("Name").Value;

            _viewModel._headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.Name = roomDataXEle.Attribute("Name").Value;

            DateTime chkInDate = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);

            data.CheckInDate = chkInDate.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;

            _viewModel._headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value, _viewModel.IncomeAccountList);
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;

            // Gender is resolved by id alone rather than from GenderList.
            _viewModel._headerData.Gender = lh.GetCommonMstData(roomDataXEle.Attribute("GenderId").Value);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.ComingFrom = roomDataXEle.Attribute("ComingFrom").Value;
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            _viewModel._headerData.NameForPrinting = _viewModel._headerData.Name+" "+ _viewModel._headerData.LastName;
            _viewModel._headerData.SingleOccupancy = Convert.ToInt32(roomDataXEle.Attribute("SingleOccupancy").Value);
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;

            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;

            _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);

            // Child elements are handled exactly as in the check-out fill: a nonzero status code
            // means Checked Out, zero means Checked In, and other element names are skipped.
            if (roomDataXEle.HasElements)
            {
                foreach (XElement innerEle in roomDataXEle.Elements())
                {
                    if (innerEle.Name.ToString() == "RoomServiceData")
                    {
                        data.ServicesAmount = Convert.ToDecimal(innerEle.Attribute("ServiceAmount").Value);
                    }
                    else if (innerEle.Name.ToString() == "StatusData")
                    {
                        data.Status = Convert.ToInt64(innerEle.Attribute("Status").Value).ToString();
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
        /// Runs one database query per row. Grace is taken from the first RoomData element's Grace
        /// attribute. When the result string is empty or contains no RoomData, Grace keeps its
        /// earlier value. data.RoomType must already be set, or a NullReferenceException is thrown.
        /// </summary>
        private void GetGraceBasedOnRoomTypeForGivenDataModifyMode(RoomCheckOutBodyDataModify data)
        {
            XElement regXEle = new XElement("RoomType",
                               new XElement("RoomTypeData",
                               new XAttribute("RoomTypeId", data.RoomType.Id)));

            string resultStr = dch.GetResultFromDataBase(SPName.spGetListOrData.ToString(), regXEle, TransType.GET_ROOM_TYPE_BASED_GRACE.ToString());

            if (!string.IsNullOrEmpty(resultStr))
            {
                XElement xesl = XElement.Parse(resultStr);
                // Every RoomData element must carry a numeric Grace attribute, even though only
                // the first one is used.
                List<int> grace = (from item in xesl.Elements("RoomData") select Convert.ToInt32(item.Attribute("Grace").Value)).ToList();
                if (grace != null && grace.Count > 0)
                {
                    data.Grace = grace[0];
                }
            }
        }

        /// <summary>
        /// Always returns null; the work happens through side effects on the rows. Each data item's
        /// row container is fetched by index, and its IsEnabled and isRoomTransfer are set. The two
        /// rules are whether the room appears in _roomsList and, during a transfer, whether it is
        /// the transfer room.
        /// </summary>
        private DataGridCell GetPreviousRowAndCellValues()
        {
            int index = 0;

            foreach (RoomCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
            {
                if (index <= _viewModel._roomCheckOutDataSource.Count())
                {
                    DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);

                    // With a virtualizing grid, off-screen rows have no container yet. The layout
                    // is updated and the item scrolled into view so that the second request can
                    // produce one, which moves the grid's scroll position as a side effect.
                    if (row == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[index]);
                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);//try to get again
                    }

                    if (row != null)
                    {
                        // If no rows presenter is found in the visual tree, the first column of
                        // this row is scrolled into view and the search runs once more. A row is
                        // left unchanged when the presenter is still missing.
                        DataGridRowsPresenter presenter = GetVisualChild<DataGridRowsPresenter>(dgBody);
                        if (presenter == null)
                        {
                            dgBody.ScrollIntoView(index, dgBody.Columns[0]);
                            presenter = GetVisualChild<DataGridRowsPresenter>(dgBody);
                        }

                        if (presenter != null)
                        {
                            // The row container is taken from the generator by data index, so it
                            // matches the data row even with virtualization.
                            if (dgBody.ItemContainerGenerator.IndexFromContainer(row) == index)
                            {
                                var datagridrow = row;

                                if (datagridrow != null)
                                {
                                    // A transfer is active when a new check-in transaction id is
                                    // set. Example: with TransferRoomId 7 and rows for rooms 7 and
                                    // 9, both in _roomsList, row 9 is disabled and flagged with
                                    // isRoomTransfer = 1, while row 7 stays enabled. A room
                                    // missing from _roomsList is always disabled and flagged.
                                    if (_viewModel._transferNewCheckInTransId > 0)
                                    {
                                        List<CommonMstData> findRooms = _viewModel._roomsList.Where(x => Convert.ToInt64(x.Id).Equals(data.Room.Id)).ToList();

                                        if (findRooms != null && findRooms.Count > 0)
                                        {
                                            if (_viewModel._headerData.TransferRoomId != data.Room.Id)
                                            {
                                                datagridrow.IsEnabled = false;
                                                data.isRoomTransfer = 1;
                                            }
                                        }
                                        else
                                        {
                                            datagridrow.IsEnabled = false;
                                            data.isRoomTransfer = 1;
                                        }
                                    }
                                    else
                                    {
                                        // Without a transfer, rows whose room is missing from
                                        // _roomsList are disabled but not flagged.
                                        List<CommonMstData> findRooms = _viewModel._roomsList.Where(x => Convert.ToInt64(x.Id).Equals(data.Room.Id)).ToList();

                                        if (findRooms == null || findRooms.Count == 0)
                                        {
                                            datagridrow.IsEnabled = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// The search is depth-first and pre-order: each child is tested before the search goes
        /// down into it, and the first match ends the search. The method returns null when no
        /// descendant of type T exists.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;

                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }

                if (child != null)
                {
                    break;
                }
            }

            return child;
        }


        /// <summary>
        /// The days are recomputed before the voucher details are refilled. The LV and bill-format
        /// lists are cleared before their builders run, so each rebuild starts from an empty
        /// collection, and only when its header flag equals 1.
        /// </summary>
        private void dpCheckOutDate_LostFocus(object sender, RoutedEventArgs e)
        {
            _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
            _viewModel.FillingOfVoucherDetails();
            if (_viewModel._headerData.LV == 1)
            {
                _viewModel._roomCheckOutLVDataSource.Clear();
                IfLVEnabled();
            }
            if (_viewModel._headerData.BillFormat == 1)
            {
                _viewModel._roomCheckOutBillFormatDataSource.Clear();
                IfBillFormatEnabled();
            }
        }
    }
}

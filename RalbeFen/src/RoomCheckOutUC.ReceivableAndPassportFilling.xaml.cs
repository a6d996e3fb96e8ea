/*
 * Copies attribute values from XML room elements into a RoomCheckOutBodyData row and into the view
 * model's shared _headerData during room check-out. Each of the three room methods first resolves
 * the room from _roomsList and falls back to AllRoomsList when the id is absent there, then
 * converts attribute strings with Convert or resolves ids through lh lookups. Attributes read
 * straight through .Value are required: a missing one makes Attribute return null and the read
 * throws, while guarded attributes leave the existing property value unchanged. _headerData is
 * shared, so whichever fill method runs last decides the header fields they both write.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using System.Xml.Linq;

using TalleTor;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.Constants;

using FensaLia;
using PrivoLia;
using GarlaRex;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomCheckOutUC.xaml
    /// </summary>
    public partial class RoomCheckOutUC : UserControl, ITransaction
    {
        #region FillingOfReceivableCheckOutDetails
        /// <summary>
        /// Fills only the room, service amount, check-in transaction id and grace. The id comes
        /// from the Status attribute, which is parsed as Int64, so a non-numeric Status throws
        /// FormatException.
        /// </summary>
        private void FillingOfReceivableCheckOutDetails(XElement roomDataXEle,RoomCheckOutBodyData data)
        {
            // The parsed id is used only to test membership; the lookup below is given the raw
            // attribute string.
            var roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);
            //filtering room and its id
            var abc = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
            // ToList always yields a list, so the Count test decides: a room found in _roomsList
            // is resolved from that list, and one absent from it is resolved from AllRoomsList.
            if (abc != null && abc.Count > 0)
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            // ServiceAmount is required and parsed with the current culture's decimal rules.
            data.ServicesAmount = Convert.ToDecimal(roomDataXEle.Attribute("ServiceAmount").Value);
            // Status is optional; when it is absent, CheckinTransId keeps whatever value data
            // already held.
            if (roomDataXEle.Attribute("Status") != null)
                data.CheckinTransId = Convert.ToInt64(roomDataXEle.Attribute("Status").Value);
            // Grace is required and must be an integer string, so "1.5" throws FormatException.
            data.Grace = Convert.ToInt32(roomDataXEle.Attribute("Grace").Value);
        }
        #endregion

        #region FillingOfReceivableVoucherDetails
        /// <summary>
        /// Fills the voucher row with room, type, rates, per-day taxes and discounts, extra persons
        /// and beds, and guest identity, writing the identity to both data and _headerData.
        /// </summary>
        private void FillingOfReceivableVoucherDetails(XElement roomDataXEle, RoomCheckOutBodyData data)
        {
            var roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);
            //filtering room and its id
            var abc = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
            if (abc != null && abc.Count > 0)
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            // RoomTypeId is required and resolved against _roomTypeList, unlike occupancy and
            // planning, which use GetCommonMstData without a list.
            data.RoomType = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);
            if (roomDataXEle.Attribute("OccupancyTypeId") != null)
                data.OccupancyType = lh.GetCommonMstData(roomDataXEle.Attribute("OccupancyTypeId").Value);
            if (roomDataXEle.Attribute("RoomPlanningId") != null)
                data.RoomPlanning = lh.GetCommonMstData(roomDataXEle.Attribute("RoomPlanningId").Value);
            // The day count comes from EffectiveDays here, whereas the group edit method reads
            // Days.
            data.CheckIndays =  Convert.ToInt32(roomDataXEle.Attribute("EffectiveDays").Value);
            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);
            // DiscRate and STRate are required, while their per-day counterparts below are
            // optional.
            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            data.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);
            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            if (roomDataXEle.Attribute("STPerDay") != null)
                data.STPerDay = Convert.ToDecimal(roomDataXEle.Attribute("STPerDay").Value);
            if(roomDataXEle.Attribute("LuxuryTaxRate")!=null)
            data.LuxuryTaxRate = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxRate").Value);
            if (roomDataXEle.Attribute("FinalDiscRate") != null)
                data.FinalDiscRate = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxPerDay") != null)
                data.LuxuryTaxPerDay = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxPerDay").Value);
            if (roomDataXEle.Attribute("FinalDiscPerDay") != null)
                data.FinalDiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscPerDay").Value);
            if (roomDataXEle.Attribute("GuestCharge") != null)
                data.GuestCharge = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);
            if (roomDataXEle.Attribute("ComplimentaryAmount") != null)
                data.ComplimentaryAmount = Convert.ToDecimal(roomDataXEle.Attribute("ComplimentaryAmount").Value);
            // Parsing through decimal first accepts strings like "2.00", which Convert.ToInt32 on
            // a string would reject. Convert.ToInt32(decimal) rounds half to even, so "2.5"
            // becomes 2 and "3.5" becomes 4.
            if (roomDataXEle.Attribute("ExtraPersons") != null)
                data.ExtraPersons = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraPersons").Value));
            if (roomDataXEle.Attribute("EPCharges") != null)
                data.EPCharges = Convert.ToDecimal(roomDataXEle.Attribute("EPCharges").Value);
            if (roomDataXEle.Attribute("ExtraBeds") != null)
                data.ExtraBeds = Convert.ToInt32(Convert.ToDecimal(roomDataXEle.Attribute("ExtraBeds").Value));
            if (roomDataXEle.Attribute("EBCharges") != null)
                data.EBCharges = Convert.ToDecimal(roomDataXEle.Attribute("EBCharges").Value);

            //header data

            _viewModel._headerData.IdProof = lh.GetCommonMstData(roomDataXEle.Attribute("IdProofId").Value);
            // ImagePath is replaced only when IdProofPath is present; IdProofId above it is
            // required.
            if (roomDataXEle.Attribute("IdProofPath") != null)
                _viewModel._headerData.ImagePath = roomDataXEle.Attribute("IdProofPath").Value;
            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            data.Name = roomDataXEle.Attribute("Name").Value;
            data.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            // CheckInDate is parsed and reformatted with the current culture, so the stored string
            // follows the machine's short date pattern rather than the XML's format.
            DateTime zDate = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            data.CheckInDate = zDate.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            // Status is fixed to "Checked Out" regardless of the XML, whereas the group edit
            // method derives it from a StatusData child.
            data.Status = "Checked Out";
            // The header gets its own lookup of the same CompanyId in CustomerAccountList,
            // separate from the one stored on data.
            _viewModel._headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            DateTime zDate1 = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            _viewModel._headerData.CheckInDate = zDate1.ToShortDateString();
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Gender = lh.GetCommonMstData(roomDataXEle.Attribute("GenderId").Value);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.ComingFrom = roomDataXEle.Attribute("ComingFrom").Value;
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            // SingleOccupancy is parsed as an integer and is required.
            _viewModel._headerData.SingleOccupancy = Convert.ToInt32(roomDataXEle.Attribute("SingleOccupancy").Value);
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;
            // TotalNumbers is required here; a missing attribute throws after every earlier header
            // field has already been written.
            _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);
        }
        #endregion
        #region FillingOfGroupCheckinDetailsAtEditMode
        /// <summary>
        /// Fills a group check-in row for edit mode. It also sets the header's RoomType,
        /// AdvancePaid, IncomeAccount and NameForPrinting, then reads child elements for the
        /// service amount and status.
        /// </summary>
        private void FillingOfGroupCheckinDetailsAtEditMode(XElement roomDataXEle, RoomCheckOutBodyData data)
        {

            var roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);
            //filtering room and its id
            var abc = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
            if (abc != null && abc.Count > 0)
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            data.RoomType = lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);
            if (roomDataXEle.Attribute("OccupancyTypeId") != null)
                data.OccupancyType = lh.GetCommonMstData(roomDataXEle.Attribute("OccupancyTypeId").Value);
            if (roomDataXEle.Attribute("RoomPlanningId") != null)
                data.RoomPlanning = lh.GetCommonMstData(roomDataXEle.Attribute("RoomPlanningId").Value);
            // The day count is read from Days, not EffectiveDays.
            data.CheckIndays = Convert.ToInt32(roomDataXEle.Attribute("Days").Value);
            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);
            // Copies the RoomType just resolved onto data, so it must stay after that lookup.
            _viewModel._headerData.RoomType = data.RoomType;
            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            if (roomDataXEle.Attribute("GuestCharge") != null)
                data.GuestCharge = Convert.ToDecimal(roomDataXEle.Attribute("GuestCharge").Value);
            if (roomDataXEle.Attribute("ComplimentaryAmount") != null)
                data.ComplimentaryAmount = Convert.ToDecimal(roomDataXEle.Attribute("ComplimentaryAmount").Value);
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
            // Here TotalNumbers is written only when present; the same attribute is read again
            // further down.
            if (roomDataXEle.Attribute("TotalNumbers") != null)
                _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);
            // AdvancePaid is required and parsed as decimal.
            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancePaid").Value);
            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            //header data
            data.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.CustomerAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.Name = roomDataXEle.Attribute("Name").Value;
            DateTime zDate = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            data.CheckInDate = zDate.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;
            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            // The income account is resolved from AdvanceAccountId against IncomeAccountList, not
            // CustomerAccountList.
            _viewModel._headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value, _viewModel.IncomeAccountList);
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.Gender = lh.GetCommonMstData(roomDataXEle.Attribute("GenderId").Value);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.ComingFrom = roomDataXEle.Attribute("ComingFrom").Value;
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            // Built only after Name and LastName are set. Name "A" with LastName "B" gives "A B",
            // and an empty LastName leaves a trailing space.
            _viewModel._headerData.NameForPrinting = _viewModel._headerData.Name + " " + _viewModel._headerData.LastName;
            _viewModel._headerData.SingleOccupancy = Convert.ToInt32(roomDataXEle.Attribute("SingleOccupancy").Value);
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;
            _viewModel._headerData.TotalNumbers = Convert.ToInt32(roomDataXEle.Attribute("TotalNumbers").Value);
            // Only RoomServiceData and StatusData children are used and others are ignored. If a
            // name repeats, the last such child wins; if none is present, ServicesAmount and
            // Status keep their earlier values.
            if (roomDataXEle.HasElements)
            {
                foreach (XElement zz in roomDataXEle.Elements())
                {
                    // XName.ToString includes any namespace in braces, so only unqualified element
                    // names match these literals.
                    if (zz.Name.ToString() == "RoomServiceData")
                    {
                        data.ServicesAmount = Convert.ToDecimal(zz.Attribute("ServiceAmount").Value);
                    }
                    else if (zz.Name.ToString() == "StatusData")
                    {
                        // The round trip through Int64 normalises the digits, so "00" becomes "0"
                        // and counts as checked in. Any other value, including a negative one, is
                        // treated as checked out, and a non-numeric value throws.
                        data.Status = Convert.ToInt64(zz.Attribute("Status").Value).ToString();
                        if(data.Status!="0")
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
        #endregion

        #region Passport and VISA filling
        /// <summary>
        /// Reads passport and visa data from every child of XEle into _headerData; attributes on
        /// XEle itself are ignored. Each present attribute overwrites its header field, so with
        /// several children the last child carrying a given attribute wins. An absent attribute
        /// leaves the field unchanged.
        /// </summary>
        private void PassportDetailsFillingValues(XElement XEle)
        {
            foreach (XElement oo in XEle.Elements())
            {
                if (oo.Attribute("PassportNo") != null)
                    _viewModel._headerData.PassportNo = oo.Attribute("PassportNo").Value;
                if (oo.Attribute("PlaceOfIssue") != null)
                    _viewModel._headerData.PlaceOfIssue = oo.Attribute("PlaceOfIssue").Value;
                if (oo.Attribute("Country") != null)
                    _viewModel._headerData.Country = oo.Attribute("Country").Value;
                // Dates are parsed with Convert.ToDateTime under the current culture, and an
                // unparseable value throws FormatException.
                if (oo.Attribute("IssueDate") != null)
                    _viewModel._headerData.IssueDate = Convert.ToDateTime(oo.Attribute("IssueDate").Value);
                if (oo.Attribute("ValidDate") != null)
                    _viewModel._headerData.ValidDate = Convert.ToDateTime(oo.Attribute("ValidDate").Value);
                if (oo.Attribute("VisaNo") != null)
                    _viewModel._headerData.VisaNo = oo.Attribute("VisaNo").Value;
                if (oo.Attribute("VisaIssueDate") != null)
                    _viewModel._headerData.VisaIssueDate =Convert.ToDateTime(oo.Attribute("VisaIssueDate").Value);
                if (oo.Attribute("VisaValidDate") != null)
                    _viewModel._headerData.VisaValidDate =Convert.ToDateTime(oo.Attribute("VisaValidDate").Value);
                // ArrDate and ExpDepDate map onto ArrivalDateInIndia and ExpDepDateFromIndia,
                // whose names differ from the attribute names.
                if (oo.Attribute("ArrDate") != null)
                    _viewModel._headerData.ArrivalDateInIndia = Convert.ToDateTime(oo.Attribute("ArrDate").Value);
                if (oo.Attribute("ExpDepDate") != null)
                    _viewModel._headerData.ExpDepDateFromIndia =Convert.ToDateTime(oo.Attribute("ExpDepDate").Value);
            }

        }
        #endregion
    }
}

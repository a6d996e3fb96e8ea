/*
 * Builds a RoomCheckIn XML element that carries pay slip data: one RoomCheckInData row per
 * employee, each followed by the child elements built from the same record. Header values come
 * from the shared _generatePaySlipData. Per-employee values come either from one passed
 * GeneratePaySlipBodyData or from each entry of _bodyDataSource. A running Rno numbers the rows
 * and is passed to most child builders so their output can be matched to its row.
 * GetRoomCheckInUpdate builds its element the same way and hands it to dch.GetResultFromDataBase,
 * while the other two methods only return their element to the caller.
 */
using System;
using System.Xml.Linq;
using TalleTor.Helpers;
using Newtonsoft.Json;
using TalleTor.Constants;
using TalleTor;
using System.Windows;
namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        /// <summary>
        /// Builds the element for a single employee record. When data.EmployeeName.Id is zero or
        /// negative, the result is an empty RoomCheckIn element with no children. Unlike the two
        /// loop methods, MenuItemId is fixed to MenuItemId.SubscriptionNew cast to int. TransId
        /// comes from data.BulkTransId rather than _transId, so each record's own BulkTransId
        /// decides that attribute.
        /// </summary>
        public XElement GetRoomCheckInBulkData(GeneratePaySlipBodyData data)
        {
            // The root element name is the same in all three builders, whatever rows end up inside
            // it.
            XElement xelItems = new XElement("RoomCheckIn");
            int Rno = 0;
            // Reading EmployeeName.Id needs EmployeeName to be non-null; a null reference throws
            // NullReferenceException before any row is built.
            if (data.EmployeeName.Id > 0)
            {
                // Rno starts at 0 and is raised at most once in this method, so an emitted row is
                // always numbered 1.
                Rno = Rno + 1;
                // Attribute names do not describe their contents: AgentId holds the employee id,
                // Name and LastName the header month and year ids, DiscRate the actual salary,
                // AdvancePaid the final salary and Balance the paid days. Convert.ToInt32 turns
                // the Hold and UnHold flags into 1 for true and 0 for false, stored in CompanyId
                // and ReservationNo. Children takes the header's day count for the month, and
                // EffectiveDays takes data.MonthWorkingDays; the other two builders set both
                // differently.
                XElement xelRoomCheckInData = new XElement("RoomCheckInData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SubscriptionNew)), new XAttribute("TransId", data.BulkTransId), new XAttribute("Date", _generatePaySlipData.DateAsString), new XAttribute("BranchId", _generatePaySlipData.Branch.Id), new XAttribute("ExecutiveId", _generatePaySlipData.Executive.Id), new XAttribute("PriceListId", data.PayStructure.Id), new XAttribute("CompanyId", Convert.ToInt32(data.Hold)), new XAttribute("AgentId", data.EmployeeName.Id), new XAttribute("Name", _generatePaySlipData.Month.Id), new XAttribute("LastName", _generatePaySlipData.Year.Id), new XAttribute("Age", data.AgainstMenu), new XAttribute("GenderId", data.AgainstTransId), new XAttribute("Address1", string.Empty), new XAttribute("Address2", string.Empty),
                        new XAttribute("City", string.Empty), new XAttribute("Pin", string.Empty), new XAttribute("Phone", string.Empty), new XAttribute("Mobile", string.Empty), new XAttribute("Email", data.Email), new XAttribute("ComingFrom", string.Empty), new XAttribute("PurposeId", _generatePaySlipData.PayLocation.Id), new XAttribute("IdProofId", _generatePaySlipData.RoundoffType.Id), new XAttribute("IdProofPath", 0), new XAttribute("Gents", 0), new XAttribute("Ladies", 0), new XAttribute("Children", _generatePaySlipData.TotalNoofDaysInaMonth), new XAttribute("TotalNumbers", 0), new XAttribute("CheckInDate", LoginUserSession._defaultDate), new XAttribute("CheckInTime", string.Empty), new XAttribute("Days", 0), new XAttribute("RoomId", data.RequiredRoundOffForNAPSA), new XAttribute("RoomTypeId", data.RequiredRoundOffForPAYE), new XAttribute("SingleOccupancy", 0), new XAttribute("RoomRent", data.TempEmpPAYEPer),
                        new XAttribute("DiscRate", data.ActualSalary), new XAttribute("Disc", data.NetDeductions), new XAttribute("GuestCharge", data.OTHoursPay), new XAttribute("TotalAmount", data.OTHours), new XAttribute("AdvanceAccountId", _generatePaySlipData.AdvanceAccount.Id), new XAttribute("AdvancePaid", data.FinalSalary), new XAttribute("Balance", data.PaidDays), new XAttribute("ReservationNo", Convert.ToInt32(data.UnHold)), new XAttribute("Remarks", _generatePaySlipData.Remarks), new XAttribute("TaxClassId", data.PendingIdForUnHold), new XAttribute("VATRate", data.NetSalary), new XAttribute("VAT", 0), new XAttribute("STRate", data.EmplrTEarnings), new XAttribute("ST", data.EmpTEarnings), new XAttribute("EffectiveCheckInDate", LoginUserSession._defaultDate), new XAttribute("EffectiveCheckInTime", string.Empty), new XAttribute("RoomRentPerDay", data.CTC),
                        new XAttribute("DiscPerDay", data.GrossSalary), new XAttribute("VATPerDay", data.LoanAmountPerMonth), new XAttribute("STPerDay", data.AdvanceAmountPerMonth), new XAttribute("GuestChargePerDay", data.RoundOff), new XAttribute("TotalAmountPerDay", data.Leaves), new XAttribute("LuxuryTaxRate", data.AdjustedLeaves), new XAttribute("LuxuryTaxPerDay", data.LOPDays), new XAttribute("LuxuryTax", data.WorkingDays), new XAttribute("FinalDiscRate", data.NetEarnings), new XAttribute("FinalDisc", data.MaxValue), new XAttribute("FinalDiscPerDay", data.NAPSAPercentage), new XAttribute("RNo", Rno), new XAttribute("EffectiveDays", data.MonthWorkingDays));
                // The parent row is added before its children, so in document order each
                // RoomCheckInData is followed by the elements built from the same record.
                xelItems.Add(xelRoomCheckInData);
                // Each child builder gets the same Rno as the row so its output can be tied back
                // to that row; the leaves builder is the only one called without it.
                XElement xelEarnings = GetFinanceReceiptsTableForEarningsDataSourceForBulk(data, Rno);
                XElement xelDeductions = GetFinanceReceiptsTableForDeductionsDataSourceForBulk(data, Rno);
                XElement xelEmpler = GetEmplrEarningsDataSourceForBulk(data, Rno);
                XElement xelEmp = GetEmpEarningsDataSourceForBulk(data, Rno);
                XElement xelLeaves = GetLeavesAdjustmentDataXElementForBulk(data);
                XElement xelLedger = GetLedgerDataXElementRowWiseForBulk(data, Rno);
                XElement xelOT = GetOTDataXElementForBulk(data, Rno);
                // XElement.Add with several arguments appends them in the order given, and any
                // argument that is null is ignored rather than added.
                xelItems.Add(xelEarnings, xelDeductions, xelEmpler, xelEmp, xelLeaves, xelLedger, xelOT);
            }
            return xelItems;
        }
        /// <summary>
        /// Builds rows only for entries of _bodyDataSource that have a positive employee id and an
        /// UnHold flag of true; other entries are skipped without using up a number. For example,
        /// entries [id 5 UnHold, id 0, id 7 not UnHold, id 9 UnHold] give rows with Rno 1 and 2. If
        /// no entry qualifies, the returned element is empty.
        /// </summary>
        public XElement GetRoomCheckInBulkDataForUnHold()
        {
            XElement xelItems = new XElement("RoomCheckIn");
            int Rno = 0;
            // Entries appear in the output in the enumeration order of _bodyDataSource.
            foreach (var item in _bodyDataSource)
            {
                if (item.EmployeeName.Id > 0)
                {
                    if (item.UnHold == true)
                    {
                        Rno = Rno + 1;
                        // Here MenuItemId and TransId come from the view model's _menuItemId and
                        // _transId. CompanyId holds item.AgainstRno, and both Name and Days take
                        // the entry's own month id rather than the header month. ReservationNo is
                        // always 1 at this point, because only entries with UnHold true reach this
                        // line. EffectiveDays is fixed at 0.
                        XElement xelRoomCheckInData = new XElement("RoomCheckInData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("Date", _generatePaySlipData.DateAsString), new XAttribute("BranchId", _generatePaySlipData.Branch.Id), new XAttribute("ExecutiveId", _generatePaySlipData.Executive.Id), new XAttribute("PriceListId", item.PayStructure.Id), new XAttribute("CompanyId", item.AgainstRno), new XAttribute("AgentId", item.EmployeeName.Id), new XAttribute("Name", item.Month.Id), new XAttribute("LastName", _generatePaySlipData.Year.Id), new XAttribute("Age", item.AgainstMenu), new XAttribute("GenderId", item.AgainstTransId), new XAttribute("Address1", string.Empty), new XAttribute("Address2", string.Empty),
                        new XAttribute("City", string.Empty), new XAttribute("Pin", string.Empty), new XAttribute("Phone", string.Empty), new XAttribute("Mobile", string.Empty), new XAttribute("Email", item.Email), new XAttribute("ComingFrom", string.Empty), new XAttribute("PurposeId", _generatePaySlipData.PayLocation.Id), new XAttribute("IdProofId", _generatePaySlipData.RoundoffType.Id), new XAttribute("IdProofPath", 0), new XAttribute("Gents", 0), new XAttribute("Ladies", 0), new XAttribute("Children", item.TotalNoofDaysInaMonth), new XAttribute("TotalNumbers", 0), new XAttribute("CheckInDate", LoginUserSession._defaultDate), new XAttribute("CheckInTime", string.Empty), new XAttribute("Days", item.Month.Id), new XAttribute("RoomId", item.RequiredRoundOffForNAPSA), new XAttribute("RoomTypeId", item.RequiredRoundOffForPAYE), new XAttribute("SingleOccupancy", 0), new XAttribute("RoomRent", item.TempEmpPAYEPer),
                        new XAttribute("DiscRate", item.ActualSalary), new XAttribute("Disc", item.NetDeductions), new XAttribute("GuestCharge", item.OTHoursPay), new XAttribute("TotalAmount", item.OTHours), new XAttribute("AdvanceAccountId", _generatePaySlipData.AdvanceAccount.Id), new XAttribute("AdvancePaid", item.FinalSalary), new XAttribute("Balance", item.PaidDays), new XAttribute("ReservationNo", Convert.ToInt32(item.UnHold)), new XAttribute("Remarks", _generatePaySlipData.Remarks), new XAttribute("TaxClassId", item.PendingIdForUnHold), new XAttribute("VATRate", item.NetSalary), new XAttribute("VAT", 0), new XAttribute("STRate", item.EmplrTEarnings), new XAttribute("ST", item.EmpTEarnings), new XAttribute("EffectiveCheckInDate", LoginUserSession._defaultDate), new XAttribute("EffectiveCheckInTime", string.Empty), new XAttribute("RoomRentPerDay", item.CTC),
                        new XAttribute("DiscPerDay", item.GrossSalary), new XAttribute("VATPerDay", item.LoanAmountPerMonth), new XAttribute("STPerDay", item.AdvanceAmountPerMonth), new XAttribute("GuestChargePerDay", item.RoundOff), new XAttribute("TotalAmountPerDay", item.Leaves), new XAttribute("LuxuryTaxRate", item.AdjustedLeaves), new XAttribute("LuxuryTaxPerDay", item.LOPDays), new XAttribute("LuxuryTax", item.WorkingDays), new XAttribute("FinalDiscRate", item.NetEarnings), new XAttribute("FinalDisc", item.MaxValue), new XAttribute("FinalDiscPerDay", item.NAPSAPercentage), new XAttribute("RNo", Rno), new XAttribute("EffectiveDays", 0));
                        xelItems.Add(xelRoomCheckInData);
                        // These are the non-bulk builder variants, each called with the current
                        // entry and the running Rno.
                        XElement xelEarnings = GetFinanceReceiptsTableForEarningsDataSource(item, Rno);
                        XElement xelDeductions = GetFinanceReceiptsTableForDeductionsDataSource(item, Rno);
                        XElement xelEmpler = GetEmplrEarningsDataSource(item, Rno);
                        XElement xelEmp = GetEmpEarningsDataSource(item, Rno);
                        XElement xelLeaves = GetLeavesAdjustmentDataXElement(item);
                        // The ledger builder receives item.AgainstRno instead of the running Rno,
                        // so its key comes from the entry rather than from this row's position in
                        // the element.
                        XElement xelLedger = GetLedgerDataXElementRowWiseForUnHold(item, item.AgainstRno);
                        XElement xelOT = GetOTDataXElement(item, Rno);
                        xelItems.Add(xelEarnings, xelDeductions, xelEmpler, xelEmp, xelLeaves, xelLedger, xelOT);
                    }
                }
            }
            return xelItems;
        }
        /// <summary>
        /// Builds one row for every entry in _bodyDataSource with a positive employee id,
        /// regardless of its Hold or UnHold flags, and sends the combined element to the database
        /// at the end; nothing is returned to the caller. Compared with the unhold builder, it
        /// reads the month from the header, leaves Age empty, sets Children and VATRate to 0 and
        /// builds no OT element.
        /// </summary>
        public void GetRoomCheckInUpdate()
        {
            XElement xelItems = new XElement("RoomCheckIn");
            int Rno = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.EmployeeName.Id > 0)
                {
                    // Numbering counts only the entries kept: a list with employee ids [3, 0, 8]
                    // yields rows with Rno 1 and 2.
                    Rno = Rno + 1;
                    // CompanyId and ReservationNo carry the Hold and UnHold flags as 0 or 1, so
                    // each row records the state of both flags for its employee.
                    XElement xelRoomCheckInData = new XElement("RoomCheckInData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("Date", _generatePaySlipData.DateAsString), new XAttribute("BranchId", _generatePaySlipData.Branch.Id), new XAttribute("ExecutiveId", _generatePaySlipData.Executive.Id), new XAttribute("PriceListId", item.PayStructure.Id), new XAttribute("CompanyId", Convert.ToInt32(item.Hold)), new XAttribute("AgentId", item.EmployeeName.Id), new XAttribute("Name", _generatePaySlipData.Month.Id), new XAttribute("LastName", _generatePaySlipData.Year.Id), new XAttribute("Age", string.Empty), new XAttribute("GenderId", item.AgainstTransId), new XAttribute("Address1", string.Empty), new XAttribute("Address2", string.Empty),
                        new XAttribute("City", string.Empty), new XAttribute("Pin", string.Empty), new XAttribute("Phone", string.Empty), new XAttribute("Mobile", string.Empty), new XAttribute("Email", item.Email), new XAttribute("ComingFrom", string.Empty), new XAttribute("PurposeId", _generatePaySlipData.PayLocation.Id), new XAttribute("IdProofId", _generatePaySlipData.RoundoffType.Id), new XAttribute("IdProofPath", 0), new XAttribute("Gents", 0), new XAttribute("Ladies", 0), new XAttribute("Children", 0), new XAttribute("TotalNumbers", 0), new XAttribute("CheckInDate", LoginUserSession._defaultDate), new XAttribute("CheckInTime", string.Empty), new XAttribute("Days", 0), new XAttribute("RoomId", item.RequiredRoundOffForNAPSA), new XAttribute("RoomTypeId", item.RequiredRoundOffForPAYE), new XAttribute("SingleOccupancy", 0), new XAttribute("RoomRent", item.TempEmpPAYEPer),
                        new XAttribute("DiscRate", item.ActualSalary), new XAttribute("Disc", item.NetDeductions), new XAttribute("GuestCharge", item.OTHoursPay), new XAttribute("TotalAmount", item.OTHours), new XAttribute("AdvanceAccountId", _generatePaySlipData.AdvanceAccount.Id), new XAttribute("AdvancePaid", item.FinalSalary), new XAttribute("Balance", item.PaidDays), new XAttribute("ReservationNo", Convert.ToInt32(item.UnHold)), new XAttribute("Remarks", _generatePaySlipData.Remarks), new XAttribute("TaxClassId", item.PendingIdForUnHold), new XAttribute("VATRate", 0), new XAttribute("VAT", 0), new XAttribute("STRate", item.EmplrTEarnings), new XAttribute("ST", item.EmpTEarnings), new XAttribute("EffectiveCheckInDate", LoginUserSession._defaultDate), new XAttribute("EffectiveCheckInTime", string.Empty), new XAttribute("RoomRentPerDay", item.CTC),
                        new XAttribute("DiscPerDay", item.GrossSalary), new XAttribute("VATPerDay", item.LoanAmountPerMonth), new XAttribute("STPerDay", item.AdvanceAmountPerMonth), new XAttribute("GuestChargePerDay", item.RoundOff), new XAttribute("TotalAmountPerDay", item.Leaves), new XAttribute("LuxuryTaxRate", item.AdjustedLeaves), new XAttribute("LuxuryTaxPerDay", item.LOPDays), new XAttribute("LuxuryTax", item.WorkingDays), new XAttribute("FinalDiscRate", item.NetEarnings), new XAttribute("FinalDisc", item.MaxValue), new XAttribute("FinalDiscPerDay", item.NAPSAPercentage), new XAttribute("RNo", Rno), new XAttribute("EffectiveDays", 0));
                    xelItems.Add(xelRoomCheckInData);
                    XElement xelEarnings = GetFinanceReceiptsTableForEarningsDataSource(item, Rno);
                    XElement xelDeductions = GetFinanceReceiptsTableForDeductionsDataSource(item, Rno);
                    XElement xelEmpler = GetEmplrEarningsDataSource(item, Rno);
                    XElement xelEmp = GetEmpEarningsDataSource(item, Rno);
                    XElement xelLeaves = GetLeavesAdjustmentDataXElement(item);
                    // The ledger builder here gets the running Rno, and the following Add appends
                    // no OT element.
                    XElement xelLedger = GetLedgerDataXElementRowWiseForUnHold(item, Rno);
                    xelItems.Add(xelEarnings, xelDeductions, xelEmpler, xelEmp, xelLeaves, xelLedger);
                }
            }
            // This call runs once after the loop and sends the whole RoomCheckIn element, with
            // one RoomCheckInData row for each employee.
            if (Rno > 0)
            {
                // Skipped when no entry had a positive employee id, because Rno then stays 0. The
                // procedure name and transaction type are passed as the names of the enum members,
                // produced by ToString.
                string xmlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.FinancePaySlipUnHold.ToString(), xelItems, LandevelEnums.TransType.PaySlipUnHold.ToString());
            }
        }
    }
}

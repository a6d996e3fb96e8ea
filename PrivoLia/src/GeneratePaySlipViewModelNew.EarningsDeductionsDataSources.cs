/*
 * Builds XML fragments that carry a pay slip's earnings, employer and employee contributions,
 * deductions, leave adjustments and overtime, laid out with the attribute names of generic
 * finance-receipt, leaves-adjustment and finance-entry rows. Each method walks one collection on
 * the GeneratePaySlipBodyData it is given, numbers the rows it emits from 1, and returns a root
 * element holding one child per row. Methods come in pairs: the ForBulk variant stamps the
 * BulkPaySlip menu item id and the body data's BulkTransId, and the plain variant uses the view
 * model's _menuItemId and _transId fields. Rows built in the FinanceReceipts shape differ by
 * AgreementTransId: 0 for earnings, 1 for deductions, 2 for employer rows and 3 for employee rows.
 * The leave and overtime builders skip some rows, so their numbering counts only the rows they
 * emit.
 */
using TalleTor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        /// <summary>
        /// Emits one FinanceReceiptsData row per entry in PayStructureComponentsDataSource, mapping
        /// pay values onto finance-receipt attribute names: the component id goes to FinanceTypeId,
        /// the overtime-attendance flag to HirerNameId, Amount to PrincipalAmount, Earnings to
        /// AmountPaid, the employee id to InstrumentNo and refRno to InstrumentDetails. The finance
        /// columns it does not use are filled with zero or an empty string, and AgreementTransId is
        /// 0. An empty source gives an empty FinanceReceipts element.
        /// </summary>
        public XElement GetFinanceReceiptsTableForEarningsDataSource(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            XElement FinanceReceiptsElement = new XElement("FinanceReceipts");
            // RNo is 1-based and counts every source row with no filtering, so three components
            // give RNo 1, 2 and 3 in collection order.
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData.PayStructureComponentsDataSource)
            {
                counter = counter + 1;
                // InstrumentDate takes the login session's _defaultDate rather than any pay-slip
                // date, so every row built in one call shares the same date value.
                XElement FinanceReceiptsData = new XElement("FinanceReceiptsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", counter),
                                    new XAttribute("AgreementNo", string.Empty),
                                    new XAttribute("FinanceTypeId", payStructureComponentsData.PayComponent.Id),
                                    new XAttribute("HirerNameId", payStructureComponentsData.IsOverTimeAttendance),
                                    new XAttribute("InstallmentNo", 0),
                                    new XAttribute("InstallmentDate", string.Empty),
                                    new XAttribute("InstallmentAmount", 0.00M),
                                    new XAttribute("PrincipalAmount", payStructureComponentsData.Amount),
                                    new XAttribute("InterestAmount", 0.00M),
                                    new XAttribute("AmountPaid", payStructureComponentsData.Earnings),
                                    new XAttribute("PaymentAccountId", 0),
                                    new XAttribute("PrincipalPaid", 0.00M),
                                    new XAttribute("InterestPaid", 0.00M),
                                    new XAttribute("InstrumentNo", _bodyData.EmployeeName.Id),
                                    new XAttribute("InstrumentDate", TalleTor.Constants.LoginUserSession._defaultDate),
                                    new XAttribute("InstrumentDetails", refRno),
                                    new XAttribute("AgreementTransId", 0),
                                    new XAttribute("PenaltiesAndCharges", 0.00M),
                                    new XAttribute("LineInfo", string.Empty));

                // Rows are appended in enumeration order, so the output order follows the source
                // collection.
                FinanceReceiptsElement.Add(FinanceReceiptsData);
            }

            // The element is returned unattached and is not saved here; the caller decides where
            // it goes.
            return FinanceReceiptsElement;
        }
        /// <summary>
        /// Bulk form of GetEmplrEarningsDataSource. MenuItemId is the BulkPaySlip enum value
        /// converted to int, and TransId comes from the BulkTransId of the body data passed in
        /// instead of the view model's _transId. Reads EmplrPayStructureComponentsDataSource and
        /// writes EmplrPayComponent's id as FinanceTypeId, EmplrEntitlement as PrincipalAmount and
        /// EmplrEarnings as AmountPaid. AgreementTransId 2 tells these rows apart from earnings,
        /// deductions and employee rows.
        /// </summary>
        public XElement GetEmplrEarningsDataSourceForBulk(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            XElement FinanceReceiptsElement = new XElement("FinanceReceipts");
            // Numbering restarts at 1 for each call, so RNo is unique only within this one
            // FinanceReceipts element and not across the employer, employee and deduction
            // elements.
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData.EmplrPayStructureComponentsDataSource)
            {
                counter = counter + 1;
                XElement FinanceReceiptsData = new XElement("FinanceReceiptsData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.BulkPaySlip)),
                                    new XAttribute("TransId", _bodyData.BulkTransId),
                                    new XAttribute("RNo", counter),
                                    new XAttribute("AgreementNo", string.Empty),
                                    new XAttribute("FinanceTypeId", payStructureComponentsData.EmplrPayComponent.Id),
                                    new XAttribute("HirerNameId", payStructureComponentsData.IsOverTimeAttendance),
                                    new XAttribute("InstallmentNo", 0),
                                    new XAttribute("InstallmentDate", string.Empty),
                                    new XAttribute("InstallmentAmount", 0.00M),
                                    new XAttribute("PrincipalAmount", payStructureComponentsData.EmplrEntitlement),
                                    new XAttribute("InterestAmount", 0.00M),
                                    new XAttribute("AmountPaid", payStructureComponentsData.EmplrEarnings),
                                    new XAttribute("PaymentAccountId", 0),
                                    new XAttribute("PrincipalPaid", 0.00M),
                                    new XAttribute("InterestPaid", 0.00M),
                                    new XAttribute("InstrumentNo", _bodyData.EmployeeName.Id),
                                    new XAttribute("InstrumentDate", TalleTor.Constants.LoginUserSession._defaultDate),
                                    new XAttribute("InstrumentDetails", refRno),
                                    new XAttribute("AgreementTransId", 2),
                                    new XAttribute("PenaltiesAndCharges", 0.00M),
                                    new XAttribute("LineInfo", string.Empty));

                // Every employer component is emitted, including any whose entitlement or earnings
                // are zero; nothing is filtered.
                FinanceReceiptsElement.Add(FinanceReceiptsData);
            }
            return FinanceReceiptsElement;
        }
        /// <summary>
        /// Non-bulk form of the employer builder. It has the same mapping, with EmplrEntitlement as
        /// PrincipalAmount, EmplrEarnings as AmountPaid and AgreementTransId 2, but MenuItemId and
        /// TransId come from the view model's _menuItemId and _transId fields.
        /// </summary>
        public XElement GetEmplrEarningsDataSource(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            XElement FinanceReceiptsElement = new XElement("FinanceReceipts");
            // RNo runs 1, 2, 3 over the employer rows in collection order, exactly as in the bulk
            // variant.
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData.EmplrPayStructureComponentsDataSource)
            {
                counter = counter + 1;
                XElement FinanceReceiptsData = new XElement("FinanceReceiptsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", counter),
                                    new XAttribute("AgreementNo", string.Empty),
                                    new XAttribute("FinanceTypeId", payStructureComponentsData.EmplrPayComponent.Id),
                                    new XAttribute("HirerNameId", payStructureComponentsData.IsOverTimeAttendance),
                                    new XAttribute("InstallmentNo", 0),
                                    new XAttribute("InstallmentDate", string.Empty),
                                    new XAttribute("InstallmentAmount", 0.00M),
                                    new XAttribute("PrincipalAmount", payStructureComponentsData.EmplrEntitlement),
                                    new XAttribute("InterestAmount", 0.00M),
                                    new XAttribute("AmountPaid", payStructureComponentsData.EmplrEarnings),
                                    new XAttribute("PaymentAccountId", 0),
                                    new XAttribute("PrincipalPaid", 0.00M),
                                    new XAttribute("InterestPaid", 0.00M),
                                    new XAttribute("InstrumentNo", _bodyData.EmployeeName.Id),
                                    new XAttribute("InstrumentDate", TalleTor.Constants.LoginUserSession._defaultDate),
                                    new XAttribute("InstrumentDetails", refRno),
                                    new XAttribute("AgreementTransId", 2),
                                    new XAttribute("PenaltiesAndCharges", 0.00M),
                                    new XAttribute("LineInfo", string.Empty));
                // The output matches GetEmplrEarningsDataSourceForBulk attribute for attribute
                // except for MenuItemId and TransId, so a change to one mapping should be made in
                // both.
                FinanceReceiptsElement.Add(FinanceReceiptsData);
            }
            return FinanceReceiptsElement;
        }
        /// <summary>
        /// Bulk builder for employee rows. It reads EmpPayStructureComponentsDataSource and writes
        /// EmpPayComponent's id as FinanceTypeId, EmpEntitlement as PrincipalAmount and EmpEarnings
        /// as AmountPaid, with AgreementTransId 3. As with the other bulk variants, it stamps the
        /// BulkPaySlip menu item id and the body's BulkTransId.
        /// </summary>
        public XElement GetEmpEarningsDataSourceForBulk(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            XElement FinanceReceiptsElement = new XElement("FinanceReceipts");
            // The counter starts at zero and is incremented before each row, so the first employee
            // row gets RNo 1.
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData.EmpPayStructureComponentsDataSource)
            {
                counter = counter + 1;
                XElement FinanceReceiptsData = new XElement("FinanceReceiptsData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.BulkPaySlip)),
                                    new XAttribute("TransId", _bodyData.BulkTransId),
                                    new XAttribute("RNo", counter),
                                    new XAttribute("AgreementNo", string.Empty),
                                    new XAttribute("FinanceTypeId", payStructureComponentsData.EmpPayComponent.Id),
                                    new XAttribute("HirerNameId", payStructureComponentsData.IsOverTimeAttendance),
                                    new XAttribute("InstallmentNo", 0),
                                    new XAttribute("InstallmentDate", string.Empty),
                                    new XAttribute("InstallmentAmount", 0.00M),
                                    new XAttribute("PrincipalAmount", payStructureComponentsData.EmpEntitlement),
                                    new XAttribute("InterestAmount", 0.00M),
                                    new XAttribute("AmountPaid", payStructureComponentsData.EmpEarnings),
                                    new XAttribute("PaymentAccountId", 0),
                                    new XAttribute("PrincipalPaid", 0.00M),
                                    new XAttribute("InterestPaid", 0.00M),
                                    new XAttribute("InstrumentNo", _bodyData.EmployeeName.Id),
                                    new XAttribute("InstrumentDate", TalleTor.Constants.LoginUserSession._defaultDate),
                                    new XAttribute("InstrumentDetails", refRno),
                                    new XAttribute("AgreementTransId", 3),
                                    new XAttribute("PenaltiesAndCharges", 0.00M),
                                    new XAttribute("LineInfo", string.Empty));
                // Every entry in the employee source becomes one row, so the element's child count
                // equals the collection's count.
                FinanceReceiptsElement.Add(FinanceReceiptsData);
            }
            return FinanceReceiptsElement;
        }
        /// <summary>
        /// Non-bulk employee builder. It has the same mapping as GetEmpEarningsDataSourceForBulk,
        /// including AgreementTransId 3, but takes MenuItemId and TransId from _menuItemId and
        /// _transId.
        /// </summary>
        public XElement GetEmpEarningsDataSource(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            XElement FinanceReceiptsElement = new XElement("FinanceReceipts");
            // RNo numbering is local to this element and starts again at 1.
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData.EmpPayStructureComponentsDataSource)
            {
                counter = counter + 1;
                XElement FinanceReceiptsData = new XElement("FinanceReceiptsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", counter),
                                    new XAttribute("AgreementNo", string.Empty),
                                    new XAttribute("FinanceTypeId", payStructureComponentsData.EmpPayComponent.Id),
                                    new XAttribute("HirerNameId", payStructureComponentsData.IsOverTimeAttendance),
                                    new XAttribute("InstallmentNo", 0),
                                    new XAttribute("InstallmentDate", string.Empty),
                                    new XAttribute("InstallmentAmount", 0.00M),
                                    new XAttribute("PrincipalAmount", payStructureComponentsData.EmpEntitlement),
                                    new XAttribute("InterestAmount", 0.00M),
                                    new XAttribute("AmountPaid", payStructureComponentsData.EmpEarnings),
                                    new XAttribute("PaymentAccountId", 0),
                                    new XAttribute("PrincipalPaid", 0.00M),
                                    new XAttribute("InterestPaid", 0.00M),
                                    new XAttribute("InstrumentNo", _bodyData.EmployeeName.Id),
                                    new XAttribute("InstrumentDate", TalleTor.Constants.LoginUserSession._defaultDate),
                                    new XAttribute("InstrumentDetails", refRno),
                                    new XAttribute("AgreementTransId", 3),
                                    new XAttribute("PenaltiesAndCharges", 0.00M),
                                    new XAttribute("LineInfo", string.Empty));
                // The HirerNameId attribute carries IsOverTimeAttendance here as well, so every
                // earnings-style builder keeps the overtime flag in the same column.
                FinanceReceiptsElement.Add(FinanceReceiptsData);
            }
            // An empty EmpPayStructureComponentsDataSource gives an empty FinanceReceipts element
            // rather than null.
            return FinanceReceiptsElement;
        }
        /// <summary>
        /// Bulk deductions builder. It reuses the FinanceReceipts layout with a different mapping:
        /// IsNAPSA goes to InstallmentNo, IsPAYE to PaymentAccountId, DeductionAmount to
        /// PrincipalPaid and DeductionEntitlement to InterestPaid. PrincipalAmount, AmountPaid and
        /// HirerNameId are fixed at zero, and AgreementTransId is 1. It reads
        /// GeneratePaySilpDeductionsDataSource, using the property name as it is spelled.
        /// </summary>
        public XElement GetFinanceReceiptsTableForDeductionsDataSourceForBulk(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            XElement FinanceReceiptsElement = new XElement("FinanceReceipts");
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData.GeneratePaySilpDeductionsDataSource)
            {
                // A deduction whose component id is 0 has no id to point at, so its Name is
                // written to LineInfo. Any other id leaves LineInfo empty. For example, a row with
                // id 0 gets FinanceTypeId 0 and carries its name in LineInfo, while a row with id
                // 5 gets FinanceTypeId 5 and an empty LineInfo.
                string lineInfo = string.Empty;
                if (payStructureComponentsData.DeductionPayComponent.Id == 0)
                    lineInfo = payStructureComponentsData.DeductionPayComponent.Name;
                // The counter advances for every deduction, including those with id 0, so RNo has
                // no gaps.
                counter = counter + 1;
                XElement FinanceReceiptsData = new XElement("FinanceReceiptsData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.BulkPaySlip)),
                                    new XAttribute("TransId", _bodyData.BulkTransId),
                                    new XAttribute("RNo", counter),
                                    new XAttribute("AgreementNo", string.Empty),
                                    new XAttribute("FinanceTypeId", payStructureComponentsData.DeductionPayComponent.Id),
                                    new XAttribute("HirerNameId", 0),
                                    new XAttribute("InstallmentNo", payStructureComponentsData.IsNAPSA),
                                    new XAttribute("InstallmentDate", string.Empty),
                                    new XAttribute("InstallmentAmount", 0.00M),
                                    new XAttribute("PrincipalAmount", 0.00M),
                                    new XAttribute("InterestAmount", 0.00M),
                                    new XAttribute("AmountPaid", 0.00M),
                                    new XAttribute("PaymentAccountId", payStructureComponentsData.IsPAYE),
                                    new XAttribute("PrincipalPaid", payStructureComponentsData.DeductionAmount),
                                    new XAttribute("InterestPaid", payStructureComponentsData.DeductionEntitlement),
                                    new XAttribute("InstrumentNo", _bodyData.EmployeeName.Id),
                                    new XAttribute("InstrumentDate", TalleTor.Constants.LoginUserSession._defaultDate),
                                    new XAttribute("InstrumentDetails", refRno),
                                    new XAttribute("AgreementTransId", 1),
                                    new XAttribute("PenaltiesAndCharges", 0.00M),
                                    new XAttribute("LineInfo", lineInfo));
                // Deduction rows go into a separate FinanceReceipts element from the earnings
                // rows, with their own RNo sequence starting at 1.
                FinanceReceiptsElement.Add(FinanceReceiptsData);
            }
            return FinanceReceiptsElement;
        }
        /// <summary>
        /// Non-bulk deductions builder. The field mapping and the LineInfo rule match the bulk
        /// variant, but MenuItemId and TransId come from _menuItemId and _transId.
        /// </summary>
        public XElement GetFinanceReceiptsTableForDeductionsDataSource(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            XElement FinanceReceiptsElement = new XElement("FinanceReceipts");
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData.GeneratePaySilpDeductionsDataSource)
            {
                // LineInfo is reset to empty for each row, so a name from an earlier id-0
                // deduction never carries over to the next row.
                string lineInfo = string.Empty;
                if (payStructureComponentsData.DeductionPayComponent.Id == 0)
                    lineInfo = payStructureComponentsData.DeductionPayComponent.Name;
                // The increment comes after the LineInfo choice, but both run for every row, so
                // numbering is the same as in the bulk variant.
                counter = counter + 1;
                XElement FinanceReceiptsData = new XElement("FinanceReceiptsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", counter),
                                    new XAttribute("AgreementNo", string.Empty),
                                    new XAttribute("FinanceTypeId", payStructureComponentsData.DeductionPayComponent.Id),
                                    new XAttribute("HirerNameId", 0),
                                    new XAttribute("InstallmentNo", payStructureComponentsData.IsNAPSA),
                                    new XAttribute("InstallmentDate", string.Empty),
                                    new XAttribute("InstallmentAmount", 0.00M),
                                    new XAttribute("PrincipalAmount", 0.00M),
                                    new XAttribute("InterestAmount", 0.00M),
                                    new XAttribute("AmountPaid", 0.00M),
                                    new XAttribute("PaymentAccountId", payStructureComponentsData.IsPAYE),
                                    new XAttribute("PrincipalPaid", payStructureComponentsData.DeductionAmount),
                                    new XAttribute("InterestPaid", payStructureComponentsData.DeductionEntitlement),
                                    new XAttribute("InstrumentNo", _bodyData.EmployeeName.Id),
                                    new XAttribute("InstrumentDate", TalleTor.Constants.LoginUserSession._defaultDate),
                                    new XAttribute("InstrumentDetails", refRno),
                                    new XAttribute("AgreementTransId", 1),
                                    new XAttribute("PenaltiesAndCharges", 0.00M),
                                    new XAttribute("LineInfo", lineInfo));
                // AgreementTransId 1 is the value that sets these rows apart from the
                // earnings-style rows, which use 0, 2 or 3.
                FinanceReceiptsElement.Add(FinanceReceiptsData);
            }
            return FinanceReceiptsElement;
        }
        /// <summary>
        /// Bulk builder for leave adjustments. It emits a LeavesAdjusmentData row only for entries
        /// whose LeavesType id is positive. BillNo and BillValue take the month id and the year of
        /// the date from the view model's _generatePaySlipData, not from the body data, so every
        /// employee in one run gets the same period. PaidAmount carries LeavesTaken,
        /// AgainstTransId1 the employee id and AgainstTransId2 the leave type id.
        /// </summary>
        public XElement GetLeavesAdjustmentDataXElementForBulk(GeneratePaySlipBodyData _bodyData)
        {
            XElement LeavesAdjustmentTbl = new XElement("LeavesAdjusment");
            // The counter counts only the rows that are emitted.
            int counter = 0;
            foreach (PayrollLeavesAdjustmentsData payrollLeavesAdjustmentsData in _bodyData.LeavesAdjustmentsDataSource)
            {
                // Entries with a leave type id of 0 or below are skipped and not counted, so RNo
                // stays contiguous. For example, types 0, 4 and 7 give two rows: type 4 with RNo 1
                // and type 7 with RNo 2.
                if (payrollLeavesAdjustmentsData.LeavesType.Id > 0)
                {
                    counter = counter + 1;
                    XElement InventoryAccountElement = new XElement("LeavesAdjusmentData",
                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.BulkPaySlip)),
                    new XAttribute("TransId", _bodyData.BulkTransId),
                    new XAttribute("BillNo", _generatePaySlipData.Month.Id),
                    new XAttribute("BillValue", _generatePaySlipData.Date.Year),
                    new XAttribute("PaidAmount", payrollLeavesAdjustmentsData.LeavesTaken),
                    new XAttribute("RNo", counter),
                    new XAttribute("AgainstTransId1", _bodyData.EmployeeName.Id),
                    new XAttribute("AgainstTransId2", payrollLeavesAdjustmentsData.LeavesType.Id)
                    );
                    // The element names LeavesAdjusment and LeavesAdjusmentData are spelled
                    // exactly as written, and any reader of this XML must use the same spelling.
                    LeavesAdjustmentTbl.Add(InventoryAccountElement);
                }
            }
            // If no entry has a positive leave type, the result is an empty LeavesAdjusment
            // element.
            return LeavesAdjustmentTbl;
        }
        /// <summary>
        /// Non-bulk leave-adjustment builder. It applies the same positive-type filter and the same
        /// mapping, but takes MenuItemId and TransId from _menuItemId and _transId.
        /// </summary>
        public XElement GetLeavesAdjustmentDataXElement(GeneratePaySlipBodyData _bodyData)
        {
            XElement LeavesAdjustmentTbl = new XElement("LeavesAdjusment");
            int counter = 0;
            foreach (PayrollLeavesAdjustmentsData payrollLeavesAdjustmentsData in _bodyData.LeavesAdjustmentsDataSource)
            {
                // As in the bulk form, unset leave types are dropped before numbering, so skipped
                // entries leave no gap in RNo.
                if (payrollLeavesAdjustmentsData.LeavesType.Id > 0)
                {
                    counter = counter + 1;
                    XElement InventoryAccountElement = new XElement("LeavesAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("BillNo", _generatePaySlipData.Month.Id),
                    new XAttribute("BillValue", _generatePaySlipData.Date.Year),
                    new XAttribute("PaidAmount", payrollLeavesAdjustmentsData.LeavesTaken),
                    new XAttribute("RNo", counter),
                    new XAttribute("AgainstTransId1", _bodyData.EmployeeName.Id),
                    new XAttribute("AgainstTransId2", payrollLeavesAdjustmentsData.LeavesType.Id)
                    );
                    // Only rows that pass the filter are added, so the child count can be smaller
                    // than the source count.
                    LeavesAdjustmentTbl.Add(InventoryAccountElement);
                }
            }
            return LeavesAdjustmentTbl;
        }
        /// <summary>
        /// Bulk overtime builder. For each overtime component with positive OTHours it emits an
        /// OTData row: the component id goes to MemberId, the row number to Age, OTAmount to
        /// TotalAmount, OTHours to InterestRate, OTHoursPay to Interest and the caller's i to
        /// FinanceAccountId.
        /// </summary>
        public XElement GetOTDataXElementForBulk(GeneratePaySlipBodyData _bodyData, int i)
        {
            // The root element is named OT, and the rows added under it are OTData elements rather
            // than FinanceReceiptsData, despite the local variable's name.
            XElement OTTbl = new XElement("OT");
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData._OTPayComponentsDataSource)
            {
                // Components with zero or negative hours are skipped and do not advance the
                // counter. For example, hours of 0, 2 and 3 give two rows numbered 1 and 2 in Age.
                if (payStructureComponentsData.OTHours > 0)
                {
                    counter = counter + 1;
                    // FinanceDate and FinanceDueDate are both today's local date from DateTime.Now
                    // in yyyy-MM-dd form, so they depend on when the method runs, not on the
                    // pay-slip month.
                    XElement FinanceReceiptsData = new XElement("OTData",
                                        new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.BulkPaySlip)),
                                        new XAttribute("TransId", _bodyData.BulkTransId),
                                        new XAttribute("AgreementNo", string.Empty),
                                        new XAttribute("MemberId", payStructureComponentsData.PayComponent.Id),
                                        new XAttribute("Age", counter),
                                        new XAttribute("Father", string.Empty),
                                        new XAttribute("BusinessType", string.Empty),
                                        new XAttribute("TotalAmount", payStructureComponentsData.OTAmount),
                                        new XAttribute("InterestRate", payStructureComponentsData.OTHours),
                                        new XAttribute("Interest", payStructureComponentsData.OTHoursPay),
                                        new XAttribute("FinanceAccountId", i),
                                        new XAttribute("FinanceDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("TotalInterest", 0.00M),
                                        new XAttribute("FinanceDueDate", DateTime.Now.ToString("yyyy-MM-dd")));
                    // The row is added only inside the hours check, so the child count equals the
                    // number of components with positive hours.
                    OTTbl.Add(FinanceReceiptsData);
                }
            }
            // If no component has positive hours, the result is an empty OT element.
            return OTTbl;
        }
        /// <summary>
        /// Non-bulk overtime builder. It has the same filter and mapping as
        /// GetOTDataXElementForBulk, including FinanceAccountId from i and dates from DateTime.Now,
        /// but takes MenuItemId and TransId from _menuItemId and _transId.
        /// </summary>
        public XElement GetOTDataXElement(GeneratePaySlipBodyData _bodyData, int i)
        {
            XElement OTTbl = new XElement("OT");
            int counter = 0;
            foreach (PayStructureComponentsData payStructureComponentsData in _bodyData._OTPayComponentsDataSource)
            {
                // Only components with positive OTHours are written, and only those are counted.
                if (payStructureComponentsData.OTHours > 0)
                {
                    counter = counter + 1;
                    XElement FinanceReceiptsData = new XElement("OTData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("AgreementNo", string.Empty),
                                        new XAttribute("MemberId", payStructureComponentsData.PayComponent.Id),
                                        new XAttribute("Age", counter),
                                        new XAttribute("Father", string.Empty),
                                        new XAttribute("BusinessType", string.Empty),
                                        new XAttribute("TotalAmount", payStructureComponentsData.OTAmount),
                                        new XAttribute("InterestRate", payStructureComponentsData.OTHours),
                                        new XAttribute("Interest", payStructureComponentsData.OTHoursPay),
                                        new XAttribute("FinanceAccountId", i),
                                        new XAttribute("FinanceDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("TotalInterest", 0.00M),
                                        new XAttribute("FinanceDueDate", DateTime.Now.ToString("yyyy-MM-dd")));
                    // TotalInterest is always 0.00 here, and AgreementNo, Father and BusinessType
                    // are always empty strings.
                    OTTbl.Add(FinanceReceiptsData);
                }
            }
            // The returned element holds only the filtered overtime rows, numbered in Age from 1.
            return OTTbl;
        }
    }
}

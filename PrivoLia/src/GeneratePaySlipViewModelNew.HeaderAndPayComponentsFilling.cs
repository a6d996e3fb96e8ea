/*
 * Loads a saved pay-slip or payroll-advance transaction from XML into this view model. The two
 * header methods copy attributes of every child of the header element into _generatePaySlipData
 * and _transId. BodyFilling builds one GeneratePaySlipBodyData per RoomCheckInData child, fills
 * nested component, OT, leave and set-off data, recalculates footers and net salary, and appends
 * it to _bodyDataSource. PayComponentsFillingValues splits FinanceReceiptsData rows into four
 * collections by AgreementTransId. PayeBodyFillingValues rebuilds _payeDataSource from PayeData
 * rows. _baseMenuItemId, and _menuItemId in the pay-slip header, decide how several attributes are
 * read.
 */
using TalleTor.Constants;
using TalleTor.Helpers;

using System.Collections.Generic;


using System;
using System.ComponentModel;
using System.Linq;

using System.Xml.Linq;
using Newtonsoft.Json;
using System.Windows;
using TalleTor;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Documents;
using System.Data.OleDb;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        /// <summary>
        /// Reads the header of a payroll advance into _transId and _generatePaySlipData. Every
        /// child element is read regardless of its name, so when several children carry the same
        /// attribute the last one wins. Each Id attribute goes to
        /// lh.GetMasterDataFromDataBaseUsingMstId, and that result is passed with the matching list
        /// (BranchList, AdvanceAccountList, EmployeeList, PayStructureList) to
        /// lh.ValidateWithGivenIdAndList.
        /// </summary>
        public void PayrollAdvanceHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (var headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the stored id and date are kept. Otherwise each child resets
                // _transId to 0 and the date to the current time, so saving creates a new record.
                // Convert.ToInt64 and Convert.ToDateTime throw if the text is not a number or a
                // date.
                if (editMode)
                {
                    if (headerDataXEle.Attribute("TransId") != null) _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    if (headerDataXEle.Attribute("Date") != null) _generatePaySlipData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _generatePaySlipData.Date = DateTime.Now;
                }
                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _generatePaySlipData.Branch = lh.ValidateWithGivenIdAndList(rcbAgent, BranchList);
                }
                if (headerDataXEle.Attribute("AdvanceAccountId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AdvanceAccountId").Value);
                    _generatePaySlipData.AdvanceAccount = lh.ValidateWithGivenIdAndList(rcbAgent, AdvanceAccountList);
                }

                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    _generatePaySlipData.EmployeeName = lh.ValidateWithGivenIdAndList(rcbAgent, EmployeeList);
                }
                // The Penality attribute is where the advance amount is stored; it is parsed as a
                // decimal into AdvanceAmount.
                if (headerDataXEle.Attribute("Penality") != null) _generatePaySlipData.AdvanceAmount = Convert.ToDecimal(headerDataXEle.Attribute("Penality").Value);
                if (headerDataXEle.Attribute("Remarks") != null) _generatePaySlipData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _generatePaySlipData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }

                // The pay structure is read last in the loop body, after the employee, so both
                // selections are set by the time the loop moves to the next child.
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                    _generatePaySlipData.PayStructure = lh.ValidateWithGivenIdAndList(rcbAgent, PayStructureList);
                }


            }
        }

        /// <summary>
        /// Builds the body rows. Only children named RoomCheckInData become rows; each gets a fresh
        /// GeneratePaySlipBodyData that is passed this view model. The row is added to
        /// _bodyDataSource only after all of its own attributes and child elements have been
        /// processed. The method only appends to _bodyDataSource and never clears it.
        /// </summary>
        public void BodyFilling(XElement headerXEle, bool editMode)
        {
            foreach (var headerDataXEle in headerXEle.Elements())
            {
                if (headerDataXEle.Name == "RoomCheckInData")
                {
                    var singleBodyData = new GeneratePaySlipBodyData(this);
                    if (editMode)
                    {
                        // In edit mode the row's own transaction id goes into BulkTransId, but the
                        // date is written to the shared header data, so the last row's date
                        // overwrites the header date.
                        if (headerDataXEle.Attribute("TransId") != null) singleBodyData.BulkTransId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                        if (headerDataXEle.Attribute("Date") != null) _generatePaySlipData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    }
                    else
                    {
                        _transId = 0;
                        _generatePaySlipData.Date = DateTime.Now;
                    }

                    // The PayMonthsList lookup runs only for the payroll-advance menu. The Days
                    // attribute is compared as an Int32 with each entry's Id and the first match
                    // is used. With no match, Month stays unset.
                    if (_baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.PayrollAdvance))
                    {
                        if (headerDataXEle.Attribute("Days") != null)
                        {
                            List<CommonMstData> row = PayMonthsList.Where(x => x.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("Days").Value))).ToList();
                            if (row != null && row.Count > 0)
                            {
                                singleBodyData.Month = row[0];
                            }

                        }

                    }
                    if (headerDataXEle.Attribute("AgentId") != null)
                    {
                        var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AgentId").Value);
                        singleBodyData.EmployeeName = lh.ValidateWithGivenIdAndList(rcbAgent, EmployeeList);
                    }
                    if (headerDataXEle.Attribute("PriceListId") != null)
                    {
                        var rcbPriceList = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                        singleBodyData.PayStructure = lh.ValidateWithGivenIdAndList(rcbPriceList, PayStructureList);
                    }
                    // IdProofId chooses the header RoundoffType from roundoffTypeList, not a field
                    // of the row. The Convert.ToInt64 inside the lambda runs once per list entry,
                    // so an empty list never parses the value, and a non-numeric value throws on
                    // the first entry.
                    if (headerDataXEle.Attribute("IdProofId") != null)
                    {
                        List<MstType> row = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("IdProofId").Value))).ToList();
                        if (row != null && row.Count > 0)
                        {
                            _generatePaySlipData.RoundoffType = row[0];
                        }
                    }
                    // Professional data and leave balances are fetched only for a resolved
                    // employee with a positive Id. The second argument to GetEmployeeBalanceLeaves
                    // is true only for the payroll-advance menu. These calls run before the salary
                    // and day attributes below, so where they set the same properties, the stored
                    // attribute values are the ones kept.
                    if (singleBodyData.EmployeeName != null && singleBodyData.EmployeeName.Id > 0)
                    {
                        GetEmployeeProfessionalData(singleBodyData);
                        if (_baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.PayrollAdvance)) GetEmployeeBalanceLeaves(singleBodyData, true);
                        else GetEmployeeBalanceLeaves(singleBodyData, false);
                    }
                    // DiscPerDay is the stored gross salary. It is also copied to ActualSalary, so
                    // both begin with the same value before any footer or net-salary update.
                    if (headerDataXEle.Attribute("DiscPerDay") != null)
                    {
                        singleBodyData.GrossSalary = Convert.ToDecimal(headerDataXEle.Attribute("DiscPerDay").Value);
                        singleBodyData.ActualSalary = singleBodyData.GrossSalary;
                    }
                    if (headerDataXEle.Attribute("TotalAmountPerDay") != null) singleBodyData.Leaves = Convert.ToDecimal(headerDataXEle.Attribute("TotalAmountPerDay").Value);
                    if (headerDataXEle.Attribute("LuxuryTaxRate") != null) singleBodyData.AdjustedLeaves = Convert.ToDecimal(headerDataXEle.Attribute("LuxuryTaxRate").Value);
                    // The Children attribute holds the month's total days. For payroll advance it
                    // goes on the row. For other menus it goes on the header and also sets
                    // NoOfDays, so a later row overwrites an earlier one.
                    if (_baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.PayrollAdvance))
                    {
                        if (headerDataXEle.Attribute("Children") != null)
                        {
                            singleBodyData.TotalNoofDaysInaMonth = Convert.ToDecimal(headerDataXEle.Attribute("Children").Value);
                        }
                    }
                    else
                    {
                        if (headerDataXEle.Attribute("Children") != null)
                        {
                            _generatePaySlipData.TotalNoofDaysInaMonth = Convert.ToDecimal(headerDataXEle.Attribute("Children").Value);
                            _generatePaySlipData.NoOfDays = _generatePaySlipData.TotalNoofDaysInaMonth;
                        }

                    }
                    if (headerDataXEle.Attribute("LuxuryTax") != null) singleBodyData.WorkingDays = Convert.ToDecimal(headerDataXEle.Attribute("LuxuryTax").Value);
                    if (headerDataXEle.Attribute("EffectiveDays") != null) singleBodyData.MonthWorkingDays = Convert.ToDecimal(headerDataXEle.Attribute("EffectiveDays").Value);
                    if (headerDataXEle.Attribute("LuxuryTaxPerDay") != null) singleBodyData.LOPDays = Convert.ToDecimal(headerDataXEle.Attribute("LuxuryTaxPerDay").Value);
                    if (headerDataXEle.Attribute("Balance") != null) singleBodyData.PaidDays = Convert.ToDecimal(headerDataXEle.Attribute("Balance").Value);
                    if (headerDataXEle.Attribute("RoomId") != null) singleBodyData.RequiredRoundOffForNAPSA = Convert.ToInt32(headerDataXEle.Attribute("RoomId").Value);
                    if (headerDataXEle.Attribute("RoomTypeId") != null) singleBodyData.RequiredRoundOffForPAYE = Convert.ToInt32(headerDataXEle.Attribute("RoomTypeId").Value);
                    if (headerDataXEle.Attribute("TaxClassId") != null) singleBodyData.PendingIdForUnHold = Convert.ToInt64(headerDataXEle.Attribute("TaxClassId").Value);

                    // GenderId and Age hold the row's AgainstTransId and AgainstMenu. They are
                    // parsed as Int64 and Int32.
                    if (headerDataXEle.Attribute("GenderId") != null) singleBodyData.AgainstTransId = Convert.ToInt64(headerDataXEle.Attribute("GenderId").Value);
                    if (headerDataXEle.Attribute("Age") != null) singleBodyData.AgainstMenu = Convert.ToInt32(headerDataXEle.Attribute("Age").Value);
                    if (headerDataXEle.Attribute("RoomRent") != null) singleBodyData.TempEmpPAYEPer = Convert.ToDecimal(headerDataXEle.Attribute("RoomRent").Value);
                    if (headerDataXEle.Attribute("GuestCharge") != null) singleBodyData.OTHoursPay = Convert.ToDecimal(headerDataXEle.Attribute("GuestCharge").Value);
                    // TotalAmount is held in the field _editOTHours rather than on the row. It is
                    // applied only when a FinanceReceipts child is processed, and a row without
                    // TotalAmount reuses the previous row's value.
                    if (headerDataXEle.Attribute("TotalAmount") != null) _editOTHours = Convert.ToDecimal(headerDataXEle.Attribute("TotalAmount").Value);
                    // GuestChargePerDay sets the header Roundoff. As with the other header values
                    // set here, the last row read decides it.
                    if (headerDataXEle.Attribute("GuestChargePerDay") != null) _generatePaySlipData.Roundoff = Convert.ToDecimal(headerDataXEle.Attribute("GuestChargePerDay").Value);
                    if (headerDataXEle.Attribute("FinalDiscPerDay") != null) singleBodyData.NAPSAPercentage = Convert.ToDecimal(headerDataXEle.Attribute("FinalDiscPerDay").Value);
                    if (headerDataXEle.Attribute("FinalDisc") != null) singleBodyData.MaxValue = Convert.ToDecimal(headerDataXEle.Attribute("FinalDisc").Value);
                    // ReservationNo is read as an integer and converted to bool: "0" gives false
                    // and any other number, e.g. "1" or "2", gives true.
                    if (headerDataXEle.Attribute("ReservationNo") != null) singleBodyData.UnHold = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("ReservationNo").Value));
                    if (headerDataXEle.Attribute("Email") != null)
                    {
                        singleBodyData.Email = headerDataXEle.Attribute("Email").Value;
                    }
                    if (headerDataXEle.Attribute("VATPerDay") != null)
                    {
                        singleBodyData.LoanAmountPerMonth = Convert.ToDecimal(headerDataXEle.Attribute("VATPerDay").Value);
                    }
                    if (headerDataXEle.Attribute("STPerDay") != null)
                    {
                        singleBodyData.AdvanceAmountPerMonth = Convert.ToDecimal(headerDataXEle.Attribute("STPerDay").Value);
                    }
                    // CompanyId means two different things. For payroll advance it is the
                    // AgainstRno number. For other menus it is the Hold flag, nonzero meaning
                    // true.
                    if (_baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.PayrollAdvance))
                    {
                        if (headerDataXEle.Attribute("CompanyId") != null) singleBodyData.AgainstRno = Convert.ToInt32(headerDataXEle.Attribute("CompanyId").Value);
                    }
                    else
                    {
                        if (headerDataXEle.Attribute("CompanyId") != null) singleBodyData.Hold = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("CompanyId").Value));
                    }
                    if (headerDataXEle.HasElements)
                    {
                        foreach (var headerDataChildXEle in headerDataXEle.Elements())
                        {
                            // FinanceReceipts loads the pay components, then the earnings footer,
                            // then the deductions footer. OTHours is assigned after both footer
                            // updates, so it ends with the stored TotalAmount whatever those calls
                            // did.
                            if (headerDataChildXEle.Name == "FinanceReceipts")
                            {
                                PayComponentsFillingValues(headerDataChildXEle, singleBodyData);
                                UpdateFooterData(singleBodyData);
                                UpdateFooterDataForDeductions(singleBodyData);
                                singleBodyData.OTHours = _editOTHours;
                            }
                            else if (headerDataChildXEle.Name.ToString() == "OT")
                            {
                                // The OT child is matched by comparing its name as a string. Its
                                // values are loaded first and then the OT window footer is updated
                                // from them.
                                OTFillingValues(headerDataChildXEle, singleBodyData);
                                UpdateFooterInOTWindow(singleBodyData);
                            }
                            else if (headerDataChildXEle.Name == "LeavesAdjusment")
                                LeavesAdjustmentFillingValues(headerDataChildXEle, singleBodyData);
                            else if (headerDataChildXEle.Name == "PendingSetOff")
                                PendingSetOffFillingValues(headerDataChildXEle, singleBodyData);

                            // UpdateNetSalary runs after every child element, including children
                            // whose names match none of the cases, so the net salary reflects
                            // everything loaded up to that child.
                            UpdateNetSalary(singleBodyData);


                        }
                    }
                    _bodyDataSource.Add(singleBodyData);
                }
            }
        }

        /// <summary>
        /// Reads the pay-slip header into _transId and _generatePaySlipData. As in the advance
        /// header, every child element is read and later children overwrite earlier ones. Account
        /// and branch ids go through lh.GetMasterDataFromDataBaseUsingMstId and
        /// lh.ValidateWithGivenIdAndList against the matching list.
        /// </summary>
        public void HeaderFillingValuesForPaySlip(XElement headerXEle, bool editMode)
        {
            foreach (var headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // For the MultiSalaryAdvance menu the transaction id is read from BEDAccountId
                    // instead of TransId. This check uses _menuItemId, not _baseMenuItemId.
                    if (_menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.MultiSalaryAdvance)))
                    {
                        if (headerDataXEle.Attribute("BEDAccountId") != null) _transId = Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value);
                    }
                    else
                    {
                        if (headerDataXEle.Attribute("TransId") != null) _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    }
                    if (headerDataXEle.Attribute("Date") != null) _generatePaySlipData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _generatePaySlipData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _generatePaySlipData.Branch = lh.ValidateWithGivenIdAndList(rcbAgent, BranchList);
                }
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ProjectId").Value);
                    _generatePaySlipData.PayLocation = lh.ValidateWithGivenIdAndList(rcbAgent, PayLocationList);
                }
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                    _generatePaySlipData.Executive = lh.ValidateWithGivenIdAndList(rcbAgent, ExecutiveList);
                }
                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _generatePaySlipData.AdvanceAccount = lh.ValidateWithGivenIdAndList(rcbAgent, AdvanceAccountList);
                }
                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _generatePaySlipData.ContraAccount = lh.ValidateWithGivenIdAndList(rcbAgent, ContraAccountList);
                }
                // VATAccountId fills AdvAccount and is matched against ContraAccountList, the same
                // list used for ContraAccount just above.
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _generatePaySlipData.AdvAccount = lh.ValidateWithGivenIdAndList(rcbAgent, ContraAccountList);
                }
                // The round-off type comes from roundoffTypeList by Int64 Id. If no entry matches,
                // the current RoundoffType is left unchanged.
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    List<MstType> row = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("RoundoffAccountId").Value))).ToList();
                    if (row != null && row.Count > 0)
                    {
                        _generatePaySlipData.RoundoffType = row[0];
                    }
                }
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    var rcbAgent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                    _generatePaySlipData.PayStructure = lh.ValidateWithGivenIdAndList(rcbAgent, PayStructureList);
                }
                // TransporterId and TaxTypeId are stored as integers and become the
                // ExclusiveAttendence and Import flags: 0 is false and any other value is true.
                if (headerDataXEle.Attribute("TransporterId") != null) _generatePaySlipData.ExclusiveAttendence = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("TransporterId").Value));
                if (headerDataXEle.Attribute("TaxTypeId") != null) _generatePaySlipData.Import = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("TaxTypeId").Value));
                // Broker holds the month id, looked up in MonthsList. Waybill holds the year id,
                // looked up in YearsList. In both cases the first match is used, and with no match
                // the field stays unchanged.
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    List<MstType> row = MonthsList.Where(x => x.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("Broker").Value))).ToList();
                    if (row != null && row.Count > 0) _generatePaySlipData.Month = row[0];
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    List<CommonMstData> row = YearsList.Where(x => x.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("Waybill").Value))).ToList();
                    if (row != null && row.Count > 0) _generatePaySlipData.Year = row[0];
                }
                if (headerDataXEle.Attribute("Remarks") != null) _generatePaySlipData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                // ExchangeRate is where this header keeps the advance amount; it is parsed as a
                // decimal into AdvanceAmount.
                if (headerDataXEle.Attribute("ExchangeRate") != null) _generatePaySlipData.AdvanceAmount = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _generatePaySlipData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
            }
        }

        /// <summary>
        /// Rebuilds a row's four component collections from FinanceReceiptsData children. All four
        /// are cleared first, so a second call replaces rather than appends. AgreementTransId picks
        /// the target: 0 to PayStructureComponentsDataSource, 1 to
        /// GeneratePaySilpDeductionsDataSource, 2 to EmplrPayStructureComponentsDataSource, 3 to
        /// EmpPayStructureComponentsDataSource. Rows with another value or no AgreementTransId are
        /// skipped. For example, a value of "1" with PrincipalPaid "250" adds a deduction row with
        /// DeductionAmount 250.
        /// </summary>
        public void PayComponentsFillingValues(XElement productsXEle, GeneratePaySlipBodyData _bodyData)
        {
            _bodyData.PayStructureComponentsDataSource.Clear();
            _bodyData.GeneratePaySilpDeductionsDataSource.Clear();
            _bodyData.EmplrPayStructureComponentsDataSource.Clear();
            _bodyData.EmpPayStructureComponentsDataSource.Clear();

            foreach (var item in productsXEle.Elements())
            {
                if (item.Name.ToString() == "FinanceReceiptsData")
                {
                    if (item.Attribute("AgreementTransId") != null)
                    {
                        // Convert.ToInt32 is run again in each else-if, so a non-numeric
                        // AgreementTransId throws at the first comparison.
                        if (Convert.ToInt32(item.Attribute("AgreementTransId").Value) == 0)
                        {
                            PayStructureComponentsData paySCSingle = new PayStructureComponentsData();
                            if (item.Attribute("FinanceTypeId") != null)
                            {
                                var rcbProducts = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("FinanceTypeId").Value);
                                paySCSingle.PayComponent = lh.ValidateWithGivenIdAndList(rcbProducts, PayComponentList);
                            }
                            if (item.Attribute("PrincipalAmount") != null) paySCSingle.Amount = Convert.ToDecimal(item.Attribute("PrincipalAmount").Value);
                            if (item.Attribute("AmountPaid") != null) paySCSingle.Earnings = Convert.ToDecimal(item.Attribute("AmountPaid").Value);
                            // HirerNameId is kept as an integer in IsOverTimeAttendance. It is not
                            // converted to bool.
                            if (item.Attribute("HirerNameId") != null) paySCSingle.IsOverTimeAttendance = Convert.ToInt32(item.Attribute("HirerNameId").Value);
                            _bodyData.PayStructureComponentsDataSource.Add(paySCSingle);
                        }
                        else if (Convert.ToInt32(item.Attribute("AgreementTransId").Value) == 1)
                        {
                            PayStructureComponentsData paySCSingle = new PayStructureComponentsData();
                            if (item.Attribute("FinanceTypeId") != null)
                            {
                                var rcbProducts = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("FinanceTypeId").Value);
                                paySCSingle.DeductionPayComponent = lh.ValidateWithGivenIdAndList(rcbProducts, PayComponentList);
                            }
                            if (item.Attribute("PrincipalPaid") != null) paySCSingle.DeductionAmount = Convert.ToDecimal(item.Attribute("PrincipalPaid").Value);
                            if (item.Attribute("InterestPaid") != null) paySCSingle.DeductionEntitlement = Convert.ToDecimal(item.Attribute("InterestPaid").Value);
                            // InstallmentNo and PaymentAccountId become the IsNAPSA and IsPAYE
                            // integer markers on the deduction row.
                            if (item.Attribute("InstallmentNo") != null) paySCSingle.IsNAPSA = Convert.ToInt32(item.Attribute("InstallmentNo").Value);
                            if (item.Attribute("PaymentAccountId") != null) paySCSingle.IsPAYE = Convert.ToInt32(item.Attribute("PaymentAccountId").Value);

                            // Hold the original Temporary LineInfo value
                            if (paySCSingle.DeductionPayComponent.Id == 0)
                            {
                                // When the looked-up component has Id 0, the LineInfo text is
                                // copied into its Name so that the row keeps a label. The existing
                                // name is left unchanged if LineInfo is absent.
                                if (item.Attribute("LineInfo") != null)
                                {
                                    paySCSingle.DeductionPayComponent.Name = item.Attribute("LineInfo").Value;
                                }
                            }
                            _bodyData.GeneratePaySilpDeductionsDataSource.Add(paySCSingle);
                        }
                        else if (Convert.ToInt32(item.Attribute("AgreementTransId").Value) == 2)
                        {
                            PayStructureComponentsData paySCSingle = new PayStructureComponentsData();
                            if (item.Attribute("FinanceTypeId") != null)
                            {
                                var rcbProducts = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("FinanceTypeId").Value);
                                paySCSingle.EmplrPayComponent = lh.ValidateWithGivenIdAndList(rcbProducts, PayComponentList);
                            }
                            // Rows of type 2 and 3 read the same PrincipalAmount and AmountPaid
                            // attributes as earnings rows, but into entitlement and earnings
                            // fields with their own prefixes.
                            if (item.Attribute("PrincipalAmount") != null) paySCSingle.EmplrEntitlement = Convert.ToDecimal(item.Attribute("PrincipalAmount").Value);
                            if (item.Attribute("AmountPaid") != null) paySCSingle.EmplrEarnings = Convert.ToDecimal(item.Attribute("AmountPaid").Value);
                            _bodyData.EmplrPayStructureComponentsDataSource.Add(paySCSingle);
                        }
                        else if (Convert.ToInt32(item.Attribute("AgreementTransId").Value) == 3)
                        {
                            PayStructureComponentsData paySCSingle = new PayStructureComponentsData();
                            if (item.Attribute("FinanceTypeId") != null)
                            {
                                var rcbProducts = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("FinanceTypeId").Value);
                                paySCSingle.EmpPayComponent = lh.ValidateWithGivenIdAndList(rcbProducts, PayComponentList);
                            }
                            if (item.Attribute("PrincipalAmount") != null) paySCSingle.EmpEntitlement = Convert.ToDecimal(item.Attribute("PrincipalAmount").Value);
                            if (item.Attribute("AmountPaid") != null) paySCSingle.EmpEarnings = Convert.ToDecimal(item.Attribute("AmountPaid").Value);
                            _bodyData.EmpPayStructureComponentsDataSource.Add(paySCSingle);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Replaces the PAYE table in _payeDataSource: the collection is cleared, then one
        /// PayStructureComponentsData is added per PayeData child, and other elements are ignored.
        /// PaidAmount, ActualPaidAmount and BankCharges become FromAmount, ToAmount and TaxRate. A
        /// missing attribute leaves that property at its default, and an element with no children
        /// leaves the table empty.
        /// </summary>
        public void PayeBodyFillingValues(XElement payeXEle)
        {
            _payeDataSource.Clear();
            foreach (var item in payeXEle.Elements())
            {
                if (item.Name.ToString() == "PayeData")
                {
                    PayStructureComponentsData paySCSingle = new PayStructureComponentsData();
                    if (item.Attribute("PaidAmount") != null) paySCSingle.FromAmount = Convert.ToDecimal(item.Attribute("PaidAmount").Value);
                    if (item.Attribute("ActualPaidAmount") != null) paySCSingle.ToAmount = Convert.ToDecimal(item.Attribute("ActualPaidAmount").Value);
                    if (item.Attribute("BankCharges") != null) paySCSingle.TaxRate = Convert.ToDecimal(item.Attribute("BankCharges").Value);
                    _payeDataSource.Add(paySCSingle);
                }
            }
        }
    }
}

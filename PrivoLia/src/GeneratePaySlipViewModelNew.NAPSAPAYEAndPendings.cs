/*
 * Builds the XML fragments that a payslip transaction sends to the database, computes the NAPSA
 * and PAYE deductions, and reads a saved transaction back into the payslip view model. The
 * XElement builders read the shared _payeDataSource, _billsAdjustmentsDataSource and
 * _bodyDataSource lists, and most of them number the rows they emit from 1. GetNAPSAandPAYEData
 * fetches the NAPSA settings and PAYE tax bands through a stored procedure. It can add a NAPSA row
 * and a PAYE row to a body's deductions, and it refills _payeDataSource. DeductionsPAYEBody then
 * turns the PAYE row's taxable base into tax through GetPAYEData, which needs the bands already
 * loaded. FillingValuesForServer walks a saved transaction and sends each section to its filling
 * method.
 */
using PrivoLia.PayRollModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Xml.Linq;
using static System.Net.Mime.MediaTypeNames;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        #region GetXelements

        /// <summary>
        /// Emits one PayeData element per tax band in _payeDataSource, in list order, with
        /// AuctionNo counting 1, 2, 3 and so on. The band's TaxRate, FromAmount and ToAmount travel
        /// in the BankCharges, PaidAmount and ActualPaidAmount attributes, and every other amount
        /// attribute is fixed at 0. An empty band list gives an empty Paye element.
        /// </summary>
        public XElement GetPAYEDataXElementRowWise(GeneratePaySlipBodyData _bodyData)
        {
            XElement payeXEle = new XElement("Paye");

            int rno = 0;
            foreach (var data in _payeDataSource)
            {
                rno++;

                // MenuItemId is written as the enum's integer value, and TransId comes from the
                // passed body's BulkTransId rather than from _transId.
                XElement payeEle = new XElement("PayeData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaySlip)),
                                          new XAttribute("TransId", _bodyData.BulkTransId),
                                          new XAttribute("AuctionNo", rno),
                                          new XAttribute("ChitValue", 0),
                                          new XAttribute("Dividend", 0),
                                          new XAttribute("BidPayable", 0),
                                          new XAttribute("AuctionPenality", 0),
                                          new XAttribute("IC", 0),
                                          new XAttribute("BankCharges", data.TaxRate),
                                          new XAttribute("TotalPenality", 0),
                                          new XAttribute("NetPayable", 0),
                                          new XAttribute("PaidAmount", data.FromAmount),
                                          new XAttribute("ActualPaidAmount", data.ToAmount)
                                          );
                payeXEle.Add(payeEle);
            }

            return payeXEle;
        }
        /// <summary>
        /// Emits a set-off for each bills-adjustment row with a positive Adjustments amount. Rows
        /// with zero or negative amounts are skipped and do not use up a number, so RNo stays
        /// contiguous. GetBillsAdjustmentDataXElement applies the same filter over the same list,
        /// so a row gets the same RNo in both elements as long as the list does not change between
        /// the calls.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");

            int no = 0;

            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
            {
                if (data.Adjustments > 0)
                {
                    no++;
                    // Uses the view model's _menuItemId and _transId, unlike the loan and advance
                    // set-offs, which use the PaySlip menu item and the body's BulkTransId.
                    XElement pendingSetoffEle = new XElement("PendingSetoffData",
                                                 new XAttribute("PendingId", data.PendingId),
                                                 new XAttribute("MenuItemId", _menuItemId),
                                                 new XAttribute("TransId", _transId),
                                                 new XAttribute("RNo", no),
                                                 new XAttribute("PendingSetoffValue", data.Adjustments)
                                           );
                    pendingSetoffXEle.Add(pendingSetoffEle);
                }
            }

            return pendingSetoffXEle;
        }
        /// <summary>
        /// Emits the full detail of each row with positive Adjustments. The amount appears twice,
        /// as PendingSetoffValue and AmountAdjust, next to the row's pending id, date, voucher,
        /// AgainstTransId, raised and balance values, and TabId is fixed at 0. For example, rows
        /// with Adjustments 0, 150 and 80 give two elements: RNo 1 carrying 150 and RNo 2 carrying
        /// 80.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement billsAdjusmentXEle = new XElement("BillsAdjusment");

            int rno = 0;

            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
            {
                if (data.Adjustments > 0)
                {
                    rno++;

                    XElement billsAdjusmentEle = new XElement("BillsAdjusmentData",
                                                                   new XAttribute("MenuItemId", _menuItemId),
                                                                   new XAttribute("TransId", _transId),
                                                                   new XAttribute("RNo", rno),
                                                                   new XAttribute("PendingSetoffValue", data.Adjustments),
                                                                   new XAttribute("PendingId", data.PendingId),
                                                                   new XAttribute("Date", data.Date),
                                                                   new XAttribute("VoucherNo", data.VoucherNo),
                                                                   new XAttribute("AgainstTransId", data.AgainstTransId),
                                                                   new XAttribute("PendingRaised", data.PendingRaised),
                                                                   new XAttribute("Balance", data.Balance),
                                                                   new XAttribute("AmountAdjust", data.Adjustments),
                                                                   new XAttribute("TabId", 0)
                                                             );
                    billsAdjusmentXEle.Add(billsAdjusmentEle);
                }
            }

            return billsAdjusmentXEle;
        }
        /// <summary>
        /// Wraps one request record keyed by employee, month, year and the passed menu item id.
        /// Month and year come from the header in _generatePaySlipData, so the month is the
        /// header's selected month whichever body row is passed.
        /// </summary>
        public XElement GetPandingAmountOfSelectedMonth(int menuitemId, GeneratePaySlipBodyData data)
        {
            XElement penAmountXele = new XElement("pendingAmount");

            XElement penAmountEle = new XElement("pendingAmountData",
                                                        new XAttribute("EmployeeId", data.EmployeeName.Id),
                                                        new XAttribute("MonthId", _generatePaySlipData.Month.Id),
                                                        new XAttribute("MenuItemId", menuitemId),
                                                        new XAttribute("Year", _generatePaySlipData.Year.Id)
                                                );
            penAmountXele.Add(penAmountEle);

            return penAmountXele;
        }

        /// <summary>
        /// Same shape as GetPandingAmountOfSelectedMonth, except that the month comes from the body
        /// row itself. The year still comes from the header, so each row can name its own month
        /// within the selected year.
        /// </summary>
        public XElement GetPandingAmountOfSelectedMonthForUnhold(int menuitemId, GeneratePaySlipBodyData data)
        {
            XElement penAmountXele = new XElement("pendingAmount");

            XElement penAmountEle = new XElement("pendingAmountData",
                                                        new XAttribute("EmployeeId", data.EmployeeName.Id),
                                                        new XAttribute("MonthId", data.Month.Id),
                                                        new XAttribute("MenuItemId", menuitemId),
                                                        new XAttribute("Year", _generatePaySlipData.Year.Id)
                                                );
            penAmountXele.Add(penAmountEle);

            return penAmountXele;
        }

        /// <summary>
        /// Emits a set-off for each loan line of the passed body that has both a positive monthly
        /// instalment and a positive pending id. The outer loop over _bodyDataSource exits after
        /// its first pass, so it only requires the body list to be non-empty. With no body rows
        /// nothing is emitted; otherwise every element carries RNo 1.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForLoans(GeneratePaySlipBodyData _loansbodyData)
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");

            int no = 0;

            foreach (GeneratePaySlipBodyData bodyData in _bodyDataSource)
            {
                no++;
                foreach (PayRollLoansBodyData data in _loansbodyData._loansDataSource)
                {
                    if (data.LoanAmountPerMonth > 0 && data.PendingIdForLoan > 0)
                    {
                        XElement pendingSetoffEle = new XElement("PendingSetoffData",
                                                         new XAttribute("PendingId", data.PendingIdForLoan),
                                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaySlip)),
                                                         new XAttribute("TransId", _loansbodyData.BulkTransId),
                                                         new XAttribute("RNo", no),
                                                         new XAttribute("PendingSetoffValue", data.LoanAmountPerMonth)
                                                   );
                        pendingSetoffXEle.Add(pendingSetoffEle);
                    }
                }
                break;
            }

            return pendingSetoffXEle;
        }
        /// <summary>
        /// Mirrors GetPendingSetoffDataXElementForLoans over the same loan lines, but reads the
        /// advance instalment and advance pending id instead. It has the same single-pass outer
        /// loop, so every element carries RNo 1.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForAdvances(GeneratePaySlipBodyData _loansbodyData)
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");

            int no = 0;

            foreach (GeneratePaySlipBodyData bodyData in _bodyDataSource)
            {
                no++;
                foreach (PayRollLoansBodyData data in _loansbodyData._loansDataSource)
                {
                    if (data.AdvanceAmountPerMonth > 0 && data.PendingIdForAdvance > 0)
                    {
                        XElement pendingSetoffEle = new XElement("PendingSetoffData",
                                                         new XAttribute("PendingId", data.PendingIdForAdvance),
                                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaySlip)),
                                                         new XAttribute("TransId", _loansbodyData.BulkTransId),
                                                         new XAttribute("RNo", no),
                                                         new XAttribute("PendingSetoffValue", data.AdvanceAmountPerMonth)
                                                   );
                        pendingSetoffXEle.Add(pendingSetoffEle);
                    }
                }
                break;
            }

            return pendingSetoffXEle;
        }

        /// <summary>
        /// Builds the loss-of-pay request for one employee and the header's month and year. Two
        /// Options children carry the menu item ids of the national-holiday and holiday lists. The
        /// menu item ids are converted to integers, but LopDays is given the enum value itself, so
        /// XAttribute writes the member name.
        /// </summary>
        public XElement GetXElementLOPDaysOfSelectedMonth(GeneratePaySlipBodyData _bodyData)
        {
            XElement lopDaysDataEle = new XElement("LopData", new XAttribute("EmployeeId", _bodyData.EmployeeName.Id),
                                                              new XAttribute("MonthId", _generatePaySlipData.Month.Id),
                                                              new XAttribute("LopDays", LeaveType.LeaveWithoutPay),
                                                              new XAttribute("Year", _generatePaySlipData.Year.Id)
                                           );
            XElement nationalHolidaysEle = new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Company_NationalHolidaysForPaySlip)));
            XElement holidaysEle = new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Company_HolidaysForPaySlip)));

            lopDaysDataEle.Add(nationalHolidaysEle, holidaysEle);

            return lopDaysDataEle;
        }
        /// <summary>
        /// Raises a pending record for each body row marked Hold, with the employee id as
        /// PendingItemId and a PendingValue of 1. Rows not on hold are skipped and do not advance
        /// RNo. The pendingType argument is written as its integer value.
        /// </summary>
        public XElement GetPendingDataXElementPaySlip(PendingType pendingType, GeneratePaySlipBodyData _bodyData)
        {
            XElement pendingXEle = new XElement("Pending");

            int rno = 0;
            foreach (GeneratePaySlipBodyData data in _bodyDataSource)
            {
                if (data.Hold)
                {
                    rno++;
                    long BodyPendingId = 0;
                    // A row with no pending id yet gets the next number from the shared _pendingId
                    // counter, which is incremented before use: if _pendingId is 40, the first new
                    // row gets 41 and the next gets 42. The number goes only into the element and
                    // data.BodyPendingId stays 0, so another call draws new numbers for those
                    // rows.
                    if (data.BodyPendingId == 0)
                    {
                        _pendingId++;
                        BodyPendingId = _pendingId;
                    }
                    else
                        BodyPendingId = data.BodyPendingId;


                    XElement pendingEle = new XElement("PendingData",
                                                         new XAttribute("PendingId", BodyPendingId),
                                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaySlip)),
                                                         new XAttribute("TransId", _bodyData.BulkTransId),
                                                         new XAttribute("RNo", rno),
                                                         new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                         new XAttribute("PendingBranchId", _generatePaySlipData.Branch.Id),
                                                         new XAttribute("PendingBaseId", 0),
                                                         new XAttribute("PendingItemId", data.EmployeeName.Id),
                                                         new XAttribute("PendingValue", 1),
                                                         new XAttribute("PendingToBranchId", 0)
                                                   );
                    pendingXEle.Add(pendingEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Sets off the pending of each body row marked UnHold with a value of 1, matching the
        /// PendingValue of 1 that GetPendingDataXElementPaySlip writes when a row is held. The
        /// pending id comes from PendingIdForUnHold, which PendingSetOffFillingValues loads from a
        /// saved set-off.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForUnHold()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");

            int no = 0;

            foreach (GeneratePaySlipBodyData data in _bodyDataSource)
            {
                if (data.UnHold)
                {
                    no++;
                    XElement pendingSetoffEle = new XElement("PendingSetoffData",
                                                 new XAttribute("PendingId", data.PendingIdForUnHold),
                                                 new XAttribute("MenuItemId", _menuItemId),
                                                 new XAttribute("TransId", _transId),
                                                 new XAttribute("RNo", no),
                                                 new XAttribute("PendingSetoffValue", 1)
                                           );
                    pendingSetoffXEle.Add(pendingSetoffEle);
                }
            }

            return pendingSetoffXEle;
        }
        #endregion

        #region Get NAPSA and PAYE Data
        /// <summary>
        /// Sends an empty Data element to the yearly-process stored procedure under the
        /// NAPSA_PAYE_Deductions transaction type. It then walks the reply three levels down and
        /// reacts to PayRollSettings and PayRollSettingsBody elements at the third level. An empty
        /// or null reply leaves the body untouched, and a reply that is not well-formed XML makes
        /// XElement.Parse throw. Sections are handled in the order they appear in the reply.
        /// </summary>
        public void GetNAPSAandPAYEData(GeneratePaySlipBodyData _bodyData)
        {
            XElement dataXEle = new XElement("Data");

            string str = new DataConnHelper().GetResultFromDataBase(SPName.Breax_PaySlipYearlyProcess.ToString(), dataXEle,
                                                       TransType.NAPSA_PAYE_Deductions.ToString());
            if (!string.IsNullOrEmpty(str))
            {
                XElement retXEle = XElement.Parse(str);
                // Only third-level elements are checked by name; elements at the first two levels
                // are walked through whatever they are called.
                foreach (XElement data in retXEle.Elements())
                {
                    foreach (XElement data1 in data.Elements())
                    {
                        foreach (XElement trueXEle in data1.Elements())
                        {
                            if (trueXEle.Name.ToString().Equals("PayRollSettings"))
                            {
                                PayRollSettingDataFillingProcess(trueXEle, _bodyData);
                            }
                            else if (trueXEle.Name.ToString().Equals("PayRollSettingsBody"))
                            {
                                // Reloads the PAYE tax bands into _payeDataSource, where
                                // GetPAYEData and GetPAYEDataXElementRowWise read them.
                                PayRollSettingPAYEDeductionsBodyDataFillingProcess(trueXEle);
                                UpdateFooterDataForDeductions(_bodyData);
                                _bodyData.OTHours = _bodyData.OTHours;
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Handles each settings child that carries both component id attributes; a child missing
        /// either one is ignored. A positive NAPSA id adds the NAPSA deduction and also stores the
        /// NAPSA percentage, ceiling, temporary-employee rate and rounding flags on the body. The
        /// PAYE step reads those values, so the NAPSA step runs first. When the NAPSA id is 0, the
        /// PAYE row is built from whatever NAPSA values the body already held. Non-numeric ids make
        /// Convert.ToInt64 throw.
        /// </summary>
        private void PayRollSettingDataFillingProcess(XElement dataXEle, GeneratePaySlipBodyData _bodyData)
        {
            foreach (XElement payXEle in dataXEle.Elements())
            {
                if (payXEle.Attribute("NAPSAPayComponentId") != null && payXEle.Attribute("PAYEPayComponentId") != null)
                {
                    if (Convert.ToInt64(payXEle.Attribute("NAPSAPayComponentId").Value) > 0)
                    {
                        DeductionsNAPSBodyFilling(payXEle, _bodyData);
                        UpdateFooterDataForDeductions(_bodyData);
                    }
                    if (Convert.ToInt64(payXEle.Attribute("PAYEPayComponentId").Value) > 0)
                    {
                        DeductionsPAYEBodyFilling(payXEle, _bodyData);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the NAPSA deduction row to the body, with the rate applied to earnings less
        /// overtime pay. With Earnings 10000, OTHours 10, OTHoursPay 50 and NAPSAPercentage 5, the
        /// amount is (10000 - 500) * 0.05 = 475. It is rounded to the nearest whole unit only when
        /// RequiredRoundOffForNAPSA is 1, and Math.Round rounds halves to even, so 474.5 becomes
        /// 474. MaxValue is stored here but does not cap this amount; it only steers the PAYE base.
        /// </summary>
        private void DeductionsNAPSBodyFilling(XElement payXEle, GeneratePaySlipBodyData _bodyData)
        {
            PayStructureComponentsData _deductionPayStructureComponentsData = new PayStructureComponentsData();

            // Each attribute is optional: a missing one leaves the body's earlier value in place,
            // and that value feeds this calculation and the later ones.
            if (payXEle.Attribute("NAPSAPayComponentId") != null)
                _deductionPayStructureComponentsData.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("NAPSAPayComponentId").Value, PayComponentList);
            if (payXEle.Attribute("NAPSAPercentage") != null)
                _bodyData.NAPSAPercentage = Convert.ToDecimal(payXEle.Attribute("NAPSAPercentage").Value);
            if (payXEle.Attribute("MaxValue") != null)
                _bodyData.MaxValue = Convert.ToDecimal(payXEle.Attribute("MaxValue").Value);
            if (payXEle.Attribute("TempEmpPAYEPer") != null)
                _bodyData.TempEmpPAYEPer = Convert.ToDecimal(payXEle.Attribute("TempEmpPAYEPer").Value);
            if (payXEle.Attribute("RequiredRoundOffForNAPSA") != null)
                _bodyData.RequiredRoundOffForNAPSA = Convert.ToInt32(payXEle.Attribute("RequiredRoundOffForNAPSA").Value);
            if (payXEle.Attribute("RequiredRoundOffForPAYE") != null)
                _bodyData.RequiredRoundOffForPAYE = Convert.ToInt32(payXEle.Attribute("RequiredRoundOffForPAYE").Value);

            _deductionPayStructureComponentsData.IsNAPSA = 1;
            _deductionPayStructureComponentsData.DeductionAmount = (_bodyData.PayFooterData.Earnings - _bodyData.OTHours * _bodyData.OTHoursPay) *
                                                                 (_bodyData.NAPSAPercentage / 100);
            if (_bodyData.RequiredRoundOffForNAPSA == 1)
                _deductionPayStructureComponentsData.DeductionAmount = Math.Round(_deductionPayStructureComponentsData.DeductionAmount);

            _bodyData.GeneratePaySilpDeductionsDataSource.Add(_deductionPayStructureComponentsData);
        }

        /// <summary>
        /// Adds the PAYE row, whose DeductionAmount at this stage is the taxable base, not the tax.
        /// The NAPSA amount is recomputed as in DeductionsNAPSBodyFilling, and the smaller of it
        /// and MaxValue is taken off the full earnings, overtime included. With Earnings 10000,
        /// NAPSA 475 and MaxValue 1000, the base is 9525; with NAPSA 1200, the base is 10000 - 1000
        /// = 9000.
        /// </summary>
        private void DeductionsPAYEBodyFilling(XElement payXEle, GeneratePaySlipBodyData _bodyData)
        {
            PayStructureComponentsData _deductionPayStructureComponentsData = new PayStructureComponentsData();

            if (payXEle.Attribute("PAYEPayComponentId") != null)
                _deductionPayStructureComponentsData.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PAYEPayComponentId").Value, PayComponentList);

            decimal NAPSAAmount = (_bodyData.PayFooterData.Earnings - _bodyData.OTHoursPay * _bodyData.OTHours) *
                                                                 (_bodyData.NAPSAPercentage / 100);
            if (_bodyData.RequiredRoundOffForNAPSA == 1)
                NAPSAAmount = Math.Round(NAPSAAmount);
            // A NAPSA amount exactly equal to MaxValue takes the else branch, which gives the same
            // base either way.
            if (NAPSAAmount < _bodyData.MaxValue)
            {
                _deductionPayStructureComponentsData.DeductionAmount = _bodyData.PayFooterData.Earnings - NAPSAAmount;
            }
            else
            {
                _deductionPayStructureComponentsData.DeductionAmount = _bodyData.PayFooterData.Earnings - _bodyData.MaxValue;
            }
            // IsPAYE is how GetPAYEData and DeductionsPAYEBody find this row, and they take only
            // the first such row in the list.
            _deductionPayStructureComponentsData.IsPAYE = 1;

            _bodyData.GeneratePaySilpDeductionsDataSource.Add(_deductionPayStructureComponentsData);
        }

        /// <summary>
        /// Replaces the band list with the reply's rows, skipping any row that lacks FromAmount,
        /// ToAmount or TaxRate. Bands keep the reply's order, and the bracket walk in GetPAYEData
        /// depends on that order.
        /// </summary>
        private void PayRollSettingPAYEDeductionsBodyDataFillingProcess(XElement dataXEle)
        {
            _payeDataSource.Clear();
            foreach (XElement payXele in dataXEle.Elements())
            {
                if (payXele.Attribute("FromAmount") != null && payXele.Attribute("ToAmount") != null && payXele.Attribute("TaxRate") != null)
                {
                    PayStructureComponentsData _payeDataSourceData = new PayStructureComponentsData();
                    _payeDataSourceData.FromAmount = Convert.ToDecimal(payXele.Attribute("FromAmount").Value);
                    _payeDataSourceData.ToAmount = Convert.ToDecimal(payXele.Attribute("ToAmount").Value);
                    _payeDataSourceData.TaxRate = Convert.ToDecimal(payXele.Attribute("TaxRate").Value);
                    _payeDataSource.Add(_payeDataSourceData);
                }
            }
        }
        #endregion
        #region Get DataBase Methods
        /// <summary>
        /// Asks the database for an employee type number. It returns 0 without a call when either
        /// id is not positive, and 0 when the reply is empty. A reply that is not an integer makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public int GetEmployeeType(long mstId, int menuItemId)
        {
            var retval = 0;
            XElement dataXele = new XElement("Mst");
            if (mstId > 0 && menuItemId > 0)
            {
                XElement mstXele = new XElement("MstData",
                                                new XAttribute("MstId", mstId),
                                                new XAttribute("MenuItemId", menuItemId)
                                               );
                dataXele.Add(mstXele);

                var returnValue = new DataConnHelper().GetResultFromDataBase(SPName.GetSiXDataFromMisc_SP.ToString(), dataXele, TransType.GetEmployeeType.ToString());
                if (!string.IsNullOrEmpty(returnValue))
                {
                    retval = Convert.ToInt32(returnValue);
                }
            }
            return retval;
        }

        #endregion


        #region Calculate PAYE Amounts
        /// <summary>
        /// This is PAYE method for row wise taxrate  and totaltax
        /// </summary>
        /// <param name="_bodyData"></param>
        private void GetPAYEData(GeneratePaySlipBodyData _bodyData)
        {
            // Turns the first PAYE row's taxable base into tax in place, so calling this twice
            // would tax the already computed tax; DeductionsPAYEBody resets the base before each
            // call. A body without deductions or without a PAYE row is left unchanged.
            if (_bodyData.GeneratePaySilpDeductionsDataSource.Count() > 0)
            {
                List<PayStructureComponentsData> _payeDataList = (from paySlip in _bodyData.GeneratePaySilpDeductionsDataSource
                                                                  where
                                                                      paySlip.IsPAYE.Equals(1)
                                                                  select paySlip).ToList();
                if (_payeDataList != null && _payeDataList.Count() > 0)
                {
                    decimal paye = 0;

                    // Employee type 1 uses the progressive bands. Every other type, including 0,
                    // pays a flat TempEmpPAYEPer percent of the base; for example, a base of 5000
                    // at 15 gives 750.
                    if (_bodyData.EmployeeType == 1)
                    {
                        // Bands must be in ascending order with no gaps. Each band below the one
                        // holding the base adds its full width times its rate, and the holding
                        // band adds only the part above its FromAmount before the loop stops. With
                        // bands 0-4000 at 0, 4000-4800 at 25 and 4800-6900 at 30, a base of 5000
                        // gives 0 + 800 * 0.25 + 200 * 0.30 = 260. A base of exactly 4000 stops in
                        // the first band. A base above every ToAmount taxes each band in full and
                        // nothing beyond the last one.
                        foreach (PayStructureComponentsData data in _payeDataSource)
                        {
                            if (data.FromAmount <= _payeDataList[0].DeductionAmount && data.ToAmount >= _payeDataList[0].DeductionAmount)
                            {
                                paye = ((_payeDataList[0].DeductionAmount - data.FromAmount) * (data.TaxRate / 100)) + paye;
                                break;
                            }
                            paye = ((data.ToAmount - data.FromAmount) * (data.TaxRate / 100)) + paye;
                        }
                    }
                    else
                    {
                        paye = _payeDataList[0].DeductionAmount * (_bodyData.TempEmpPAYEPer / 100);
                    }

                    // Rounding is applied once to the total, not to each band.
                    if (_bodyData.RequiredRoundOffForPAYE == 1)
                        paye = Math.Round(paye);
                    _payeDataList[0].DeductionAmount = paye;
                }
            }
        }
        /// <summary>
        /// This is PAYE method for totaltax in body
        /// </summary>
        /// <param name="_bodyData"></param>
        public void DeductionsPAYEBody(GeneratePaySlipBodyData _bodyData)
        {
            // Retrieve the _payeDataList list and perform PAYE calculation
            var _payeDataList = _bodyData.GeneratePaySilpDeductionsDataSource
                .Where(payslip => payslip.IsPAYE.Equals(1))
                .ToList();

            // Recomputes the PAYE base from the current earnings, overtime and NAPSA settings,
            // using the same rule as DeductionsPAYEBodyFilling, and then taxes it. This lets the
            // tax be recalculated after the earnings change without adding a new row. Nothing
            // happens when the body has no PAYE row.
            if (_payeDataList != null && _payeDataList.Count > 0)
            {
                decimal NAPSAAmount = (_bodyData.PayFooterData.Earnings - _bodyData.OTHoursPay * _bodyData.OTHours) * (_bodyData.NAPSAPercentage / 100);
                if (_bodyData.RequiredRoundOffForNAPSA == 1)
                    NAPSAAmount = Math.Round(NAPSAAmount);

                if (NAPSAAmount < _bodyData.MaxValue)
                {
                    _payeDataList[0].DeductionAmount = _bodyData.PayFooterData.Earnings - NAPSAAmount;
                }
                else
                {
                    _payeDataList[0].DeductionAmount = _bodyData.PayFooterData.Earnings - _bodyData.MaxValue;
                }

                // Call the GetPAYEData method to calculate PAYE based on the _payeDataList list
                GetPAYEData(_bodyData);
            }
        }
        #endregion

        #region Editable Transaction

        /// <summary>
        /// Stores the edit flag on the view model before filling, so the flag is already set while
        /// the saved sections are loaded.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            _editMode = editMode;
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }



        /// <summary>
        /// Walks the saved transaction two levels down and routes each section by element name,
        /// ignoring names not listed. Header and RoomCheckIn sections are loaded only when
        /// requiredClear is true; Paye, PayrollAdvanceHeader, BillsAdjusment and Pending sections
        /// are loaded on every call. PendingFillingValues matches against _bodyDataSource, so a
        /// Pending section only reaches rows already in that list.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement returnXEle in editedDataXEle.Elements())
            {
                XElement dataXEle = new XElement("Data");

                foreach (XElement editedXEle in returnXEle.Elements())
                {
                    if (editedXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesForPaySlip(editedXEle, editMode);
                        }
                    }

                    else if (editedXEle.Name.ToString() == "RoomCheckIn")
                    {
                        if (requiredClear)
                        {
                            BodyFilling(editedXEle, editMode);
                        }
                    }
                    else if (editedXEle.Name.ToString() == "Paye")
                    {
                        PayeBodyFillingValues(editedXEle);
                    }

                    else if (editedXEle.Name.ToString() == "PayrollAdvanceHeader")
                    {
                        PayrollAdvanceHeaderFillingValues(editedXEle, editMode);
                    }
                    else if (editedXEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(editedXEle);
                    }
                    else if (editedXEle.Name.ToString() == "Pending")
                    {
                        PendingFillingValues(editedXEle);
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the body's overtime list from the OTData children, ignoring any other children.
        /// Each row is marked as overtime attendance. The InterestRate, Interest and TotalAmount
        /// attributes fill OTHours, OTHoursPay and OTAmount, and a missing attribute leaves that
        /// field unset. MemberId is first looked up as a master record and then matched against
        /// PayComponentList.
        /// </summary>
        private void OTFillingValues(XElement otXEle, GeneratePaySlipBodyData _bodyData)
        {
            _bodyData._OTPayComponentsDataSource.Clear();
            foreach (XElement data in otXEle.Elements())
            {
                if (data.Name.ToString() == "OTData")
                {
                    PayStructureComponentsData _otPayComponentsDataSource = new PayStructureComponentsData();
                    if (data.Attribute("MemberId") != null)
                    {
                        CommonMstData _payComponentType = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("MemberId").Value);
                        _otPayComponentsDataSource.PayComponent = lh.ValidateWithGivenIdAndList(_payComponentType, PayComponentList);
                    }
                    _otPayComponentsDataSource.IsOverTimeAttendance = 1;
                    if (data.Attribute("InterestRate") != null)
                        _otPayComponentsDataSource.OTHours = Convert.ToDecimal(data.Attribute("InterestRate").Value);
                    if (data.Attribute("Interest") != null)
                        _otPayComponentsDataSource.OTHoursPay = Convert.ToDecimal(data.Attribute("Interest").Value);
                    if (data.Attribute("TotalAmount") != null)
                        _otPayComponentsDataSource.OTAmount = Convert.ToDecimal(data.Attribute("TotalAmount").Value);

                    _bodyData._OTPayComponentsDataSource.Add(_otPayComponentsDataSource);
                }
            }
        }
        /// <summary>
        /// Footer overtime totals are plain sums over the overtime rows, so an empty list gives
        /// zeros.
        /// </summary>
        private void UpdateFooterInOTWindow(GeneratePaySlipBodyData _bodyData)
        {
            _bodyData.PayFooterData.OTHours = _bodyData._OTPayComponentsDataSource.Sum(x => x.OTHours);
            _bodyData.PayFooterData.OTHoursPay = _bodyData._OTPayComponentsDataSource.Sum(x => x.OTHoursPay);
            _bodyData.PayFooterData.OTAmount = _bodyData._OTPayComponentsDataSource.Sum(x => x.OTAmount);
        }
        /// <summary>
        /// Keeps only the PendingId of the last child, because each pass overwrites the same field.
        /// A child without a PendingId attribute throws.
        /// </summary>
        private void PendingSetOffFillingValues(XElement XEle, GeneratePaySlipBodyData _bodyData)
        {
            foreach (XElement pendingXEle in XEle.Elements())
            {
                _bodyData.PendingIdForUnHold = Convert.ToInt64(pendingXEle.Attribute("PendingId").Value);
            }
        }
        /// <summary>
        /// Links saved pending records back to body rows by matching PendingItemId to the employee
        /// id, so GetPendingDataXElementPaySlip reuses the stored id instead of drawing a new one.
        /// Only the first matching row is updated. Records for employees not in the list, or
        /// without PendingItemId, are skipped, and a matched record missing PendingId throws.
        /// </summary>
        private void PendingFillingValues(XElement XEle)
        {
            foreach (XElement penXEle in XEle.Elements())
            {
                if (penXEle.Attribute("PendingItemId") != null)
                {
                    var dialyWagedata = _bodyDataSource.Where(x => x.EmployeeName.Id.Equals(Convert.ToInt64(penXEle.Attribute("PendingItemId").Value))).ToList();
                    if (dialyWagedata != null && dialyWagedata.Count > 0)
                    {
                        dialyWagedata[0].BodyPendingId = Convert.ToInt64(penXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }


        #endregion
    }
}

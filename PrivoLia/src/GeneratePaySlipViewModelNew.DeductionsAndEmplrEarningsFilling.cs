/*
 * Turns one pay-structure XML element at a time into payslip rows: DeductionsBodyFilling appends
 * or updates rows in data1's deductions list, and EmplrEarningsBodyFilling does the same for the
 * employer list. Both branch first on IsOverTimeAttendance and then on BasisId. Basis "1" takes a
 * fixed Amount, or data1.TDSAmount for TDS. Other bases run BaseFormula through RecursiveString
 * and Evaluate, and basis "3" is gated by a MinAmount–MaxAmount slab. Rows are matched by pay
 * component Id, so the order in which elements are fed in matters: a zero-valued row can be filled
 * by a later element, but a non-zero row is kept. The methods share state through data1 (salary
 * figures, the PF/ESI flags, and Min/MaxAmount written back) and, for employer overtime, through
 * _generatePaySlipData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalleTor;

using System.Xml.Linq;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        /// <summary>
        /// Reads attributes from payXEle and does one of three things: appends a row to
        /// data1.GeneratePaySilpDeductionsDataSource, fills a zero row already there for the same
        /// component, or does nothing. Each call handles one element. When many elements are fed
        /// into the same data1, the result depends on element order, because later elements only
        /// overwrite rows whose DeductionEntitlement is still 0.
        /// </summary>
        public void DeductionsBodyFilling(XElement payXEle, GeneratePaySlipBodyData data1)
        {
            
            // Elements without IsOverTimeAttendance produce no row at all. Any value other than
            // "0" takes the overtime branch further down.
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    // On the non-overtime path, a missing BasisId also yields nothing.
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        // Basis "1" is a fixed-amount component. Its value comes from the
                        // element's Amount or, for TDS, from data1.TDSAmount, and no formula is
                        // evaluated.
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            // IsBasicPay is compared with the integer value of ComponentsType
                            // written as a string, so the attribute must hold the plain number. A
                            // PT row is added with only its component and type set; its amounts
                            // stay at their defaults here.
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals(((int)PrivoLia.ComponentsType.PT).ToString()))
                            {
                                PrivoLia.PayStructureComponentsData _tds_row = new PrivoLia.PayStructureComponentsData();
                                // The component is resolved from PayComponentId through lh against
                                // PayComponentList, so PayComponentId must be present on every
                                // element that produces a row.
                                _tds_row.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                _tds_row.IsBasicPay = Convert.ToInt32(PrivoLia.ComponentsType.PT);

                                data1.GeneratePaySilpDeductionsDataSource.Add(_tds_row);
                            }
                            else if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals(((int)PrivoLia.ComponentsType.TDS).ToString()))
                            {
                                PrivoLia.PayStructureComponentsData _tds_row = new PrivoLia.PayStructureComponentsData();
                                _tds_row.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                _tds_row.IsBasicPay = Convert.ToInt32(PrivoLia.ComponentsType.TDS);

                                // TDS rows take the precomputed data1.TDSAmount rather than the
                                // element's Amount, so TDSAmount must already be set on data1
                                // before this call.
                                _tds_row.DeductionEntitlement = data1.TDSAmount;
                                _tds_row.DeductionAmount = data1.TDSAmount;

                                data1.GeneratePaySilpDeductionsDataSource.Add(_tds_row);
                            }
                            else
                            {
                                // Amount must exist and be numeric here. A value of 0 or below
                                // adds no row, so zero-amount fixed components never appear in the
                                // deductions list.
                                if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                                {
                                    PrivoLia.PayStructureComponentsData _bas_row = new PrivoLia.PayStructureComponentsData();
                                    _bas_row.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);

                                    _bas_row.DeductionEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value); //actual amount from salary defn
                                    _bas_row.DeductionAmount = _bas_row.DeductionEntitlement; // for now earnings will support the exact amount.

                                    // BasisType records the basis the row came from, which is
                                    // always 1 on this path.
                                    _bas_row.BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);

                                    data1.GeneratePaySilpDeductionsDataSource.Add(_bas_row);
                                }
                            }
                        }
                        else
                        {
                            // Every basis other than "1" requires a DisableCalc attribute holding
                            // an integer. With DisableCalc 1, the component is placed in the list
                            // at zero without evaluating any formula.
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == 1)
                            {
                                PrivoLia.PayStructureComponentsData _frmla_row_disable = new PrivoLia.PayStructureComponentsData();
                                _frmla_row_disable.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);

                                // Rows are matched by component Id. Every row this method adds
                                // sets DeductionPayComponent, which the lambda dereferences.
                                List<PrivoLia.PayStructureComponentsData> _existsData_disable = data1.GeneratePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(_frmla_row_disable.DeductionPayComponent.Id)).ToList();
                                // If the component is already listed, the existing row is left as
                                // it is and the zeroed row is not added. Disabling therefore never
                                // wipes an earlier value and never creates a second row for the
                                // component.
                                if (_existsData_disable != null && _existsData_disable.Count > 0)
                                {
                                    _frmla_row_disable.DeductionEntitlement = 0;
                                    _frmla_row_disable.DeductionAmount = 0;
                                }
                                else
                                {
                                    _frmla_row_disable.DeductionEntitlement = 0;
                                    _frmla_row_disable.DeductionAmount = 0;

                                    // A zero row added here can still be filled later, because the
                                    // formula branch below overwrites an existing row whose
                                    // DeductionEntitlement is 0.
                                    data1.GeneratePaySilpDeductionsDataSource.Add(_frmla_row_disable);
                                }
                            }
                            else
                            {
                                // Without BaseFormula, nothing is added for a non-fixed basis.
                                if (payXEle.Attribute("BaseFormula") != null)
                                {
                                    // isAllow decides whether the formula is evaluated. When it
                                    // stays false, the formula text remains empty and is passed to
                                    // Evaluate as it is.
                                    bool isAllow = false;
                                    int basisType = 0;
                                    // Basis "2" is always evaluated. Basis "3" is evaluated only
                                    // when a chosen salary figure falls inside the
                                    // MinAmount–MaxAmount slab. Any other basis value leaves
                                    // isAllow false.
                                    if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                        isAllow = true;
                                    else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                    {
                                        // If either bound is missing, basis "3" is not allowed and
                                        // isAllow remains false.
                                        if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                        {
                                            // The bounds are written back onto data1, where later
                                            // calls and any formula expansion that reads data1 can
                                            // see them. Each slab element overwrites the values
                                            // left by the previous one.
                                            data1.MinAmount = Convert.ToDecimal(payXEle.Attribute("MinAmount").Value);
                                            data1.MaxAmount = Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value);

                                            // Without a BasisType attribute, basisType stays 0,
                                            // which matches none of the three cases below, so the
                                            // slab test never passes.
                                            if (payXEle.Attribute("BasisType") != null)
                                                basisType = Convert.ToInt32(payXEle.Attribute("BasisType").Value);

                                            if (basisType == 1)
                                            {
                                                // Both bounds are inclusive. For example, with
                                                // MinAmount 0 and MaxAmount 21000, an ActualSalary
                                                // of 21000 allows the formula, while 21000.01 does
                                                // not.
                                                if (data1.ActualSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.ActualSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isAllow = true;
                                            }
                                            else if (basisType == 2)
                                            {
                                                // Basis type 2 applies the same inclusive test to
                                                // data1.GrossSalary.
                                                if (data1.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isAllow = true;
                                            }
                                            else if (basisType == 3)
                                            {
                                                // Basis type 3 tests the Earnings of the first row
                                                // in PayStructureComponentsDummyDataSource whose
                                                // IsBasicPay is 1. If no such row exists, the slab
                                                // fails, so that list must be filled before this
                                                // call.
                                                List<PrivoLia.PayStructureComponentsData> _basicPaydata = data1.PayStructureComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                                if (_basicPaydata != null && _basicPaydata.Count > 0)
                                                {
                                                    if (Convert.ToDecimal(_basicPaydata[0].Earnings) >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && Convert.ToDecimal(_basicPaydata[0].Earnings) <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                        isAllow = true;
                                                }
                                            }
                                        }
                                    }

                                    string gross_calc_amount = string.Empty;
                                    if (isAllow)
                                    {
                                        string _basefrmla_data = payXEle.Attribute("BaseFormula").Value;
                                        // Formulas containing "$$" are expanded by RecursiveString
                                        // with data1 and a third argument of 1. Any other text is
                                        // read as a literal number.
                                        if (_basefrmla_data.Contains("$$"))
                                        {
                                            gross_calc_amount = RecursiveString(_basefrmla_data, data1, 1);
                                        }
                                        else
                                        {
                                            decimal _plain_frmla = 0;
                                            // TryParse leaves 0 when the text is not a number, so
                                            // a non-numeric literal gives "0" instead of throwing.
                                            // For example, "250" stays "250", while "abc" becomes
                                            // "0".
                                            decimal.TryParse(_basefrmla_data, out _plain_frmla);
                                            gross_calc_amount = _plain_frmla.ToString();
                                        }
                                    }

                                    // From here on, IsBasicPay must be present because it is read
                                    // without a null check. When data1.NoneedPF is set, PF is
                                    // written as a zero amount; if the slab also did not allow PF,
                                    // no PF row is added at all.
                                    if (payXEle.Attribute("IsBasicPay").Value.Equals(((int)PrivoLia.ComponentsType.PF).ToString()) && data1.NoneedPF)
                                    {
                                        if (isAllow)
                                        {
                                            PrivoLia.PayStructureComponentsData _frmla_row_pf = new PrivoLia.PayStructureComponentsData();
                                            _frmla_row_pf.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                           
                                            // Only DeductionAmount is set here.
                                            // DeductionEntitlement keeps its default and
                                            // BaseFormula is not stored.
                                            _frmla_row_pf.DeductionAmount = 0;
                                            data1.GeneratePaySilpDeductionsDataSource.Add(_frmla_row_pf);
                                        }
                                    }
                                    else if (payXEle.Attribute("IsBasicPay").Value.Equals(((int)PrivoLia.ComponentsType.ESI).ToString()) && data1.NoneedESI)
                                    {
                                        // When data1.NoneedESI is set, a zero ESI row is added
                                        // whether or not isAllow was true, unlike the PF case
                                        // above.
                                        PrivoLia.PayStructureComponentsData _frmla_row_esi = new PrivoLia.PayStructureComponentsData();
                                        _frmla_row_esi.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                        
                                        _frmla_row_esi.DeductionAmount = 0;
                                        data1.GeneratePaySilpDeductionsDataSource.Add(_frmla_row_esi);
                                    }
                                    else
                                    {
                                        // Evaluate turns the expanded formula text into the
                                        // deduction amount. It runs even when isAllow was false
                                        // and the text is empty.
                                        decimal basicComponent_deduction_amount = Evaluate(gross_calc_amount);

                                        PrivoLia.PayStructureComponentsData _frmla_row = new PrivoLia.PayStructureComponentsData();
                                        _frmla_row.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);


                                        // Matches by component Id, in the same way as the
                                        // DisableCalc case.
                                        List<PrivoLia.PayStructureComponentsData> _existsData = data1.GeneratePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(_frmla_row.DeductionPayComponent.Id)).ToList();
                                        if (_existsData != null && _existsData.Count > 0)
                                        {
                                            // An existing row is overwritten only while its
                                            // DeductionEntitlement is 0, such as a zero row from
                                            // DisableCalc. A row that already holds a value keeps
                                            // it, and this element's result is dropped.
                                            if (_existsData[0].DeductionEntitlement == 0)
                                            {
                                                _existsData[0].DeductionEntitlement = basicComponent_deduction_amount;
                                                _existsData[0].DeductionAmount = basicComponent_deduction_amount;
                                                // When an existing zero row is filled, its BasisType
                                                // is updated but its BaseFormula is left as it was.
                                                _existsData[0].BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);
                                            }
                                        }
                                        else
                                        {
                                            // A new row stores the raw BaseFormula text next to
                                            // the result, sets the deduction equal to the
                                            // entitlement, and records BasisId as BasisType.
                                            _frmla_row.DeductionEntitlement = basicComponent_deduction_amount;
                                            _frmla_row.DeductionAmount = basicComponent_deduction_amount; //assume no variation
                                            _frmla_row.BaseFormula = payXEle.Attribute("BaseFormula").Value;
                                            _frmla_row.BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);

                                            data1.GeneratePaySilpDeductionsDataSource.Add(_frmla_row);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Overtime deductions need a BaseFormula; without one, nothing is added.
                    if (payXEle.Attribute("BaseFormula") != null)
                    {
                        bool isAllow = false;

                        // On the overtime path only basis "2" evaluates the formula. Any other
                        // basis leaves the rate text empty.
                        if (payXEle.Attribute("BasisId").Value.Equals("2"))
                            isAllow = true;

                        string ot_Amount_cal = string.Empty;
                        string _basefrmla_data_OT = payXEle.Attribute("BaseFormula").Value;
                        if (isAllow)
                        {
                            if (_basefrmla_data_OT.Contains("$$"))
                            {
                                // RecursiveString is called here without the third argument used
                                // on the non-overtime path.
                                ot_Amount_cal = RecursiveString(_basefrmla_data_OT, data1);
                            }
                            else
                            {
                                decimal _plain_frmla = 0;
                                decimal.TryParse(_basefrmla_data_OT, out _plain_frmla);
                                ot_Amount_cal = _plain_frmla.ToString();
                            }
                        }
                        // The evaluated figure is treated as a per-hour rate and stored in
                        // OTHoursPay. The row's entitlement and amount are derived further down as
                        // hours times rate.
                        decimal _OT_Amount = Evaluate(ot_Amount_cal);

                        PrivoLia.PayStructureComponentsData _frmla_row = new PrivoLia.PayStructureComponentsData();
                        _frmla_row.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                        _frmla_row.IsOverTimeAttendance = 1;
                        _frmla_row.OTHoursPay = _OT_Amount;
                        
                        data1.GeneratePaySilpDeductionsDataSource.Add(_frmla_row);
                        
                        // If there is no overtime hours list, or it is empty, the row keeps its
                        // default OTHours and its deduction amounts are not computed.
                        if (data1._OTPayComponentsDataSource != null && data1._OTPayComponentsDataSource.Count > 0)
                        {
                            // Hours are matched by comparing PayComponent.Id in the hours list
                            // with this row's deduction component Id.
                            List<PrivoLia.PayStructureComponentsData> _OTHourData = data1._OTPayComponentsDataSource.Where(x => x.PayComponent.Id == _frmla_row.DeductionPayComponent.Id).ToList();
                            if (_OTHourData != null)
                            {
                                // Hours are copied only when exactly one entry matches. No match,
                                // or several matches, leave OTHours at its default.
                                if (_OTHourData.Count == 1)
                                {
                                    _frmla_row.OTHours = _OTHourData[0].OTHours;
                                }
                            }

                            if (data1.GeneratePaySilpDeductionsDataSource.Count() > 0)
                            {
                                // Recomputes every overtime row in the list, including rows added
                                // by earlier calls, setting both entitlement and amount to OTHours
                                // × OTHoursPay; for example, 8 hours at 125 gives 1000. The Select
                                // lambda does the assignment, and ToList makes the deferred query
                                // actually run; without ToList no row would be updated.
                                var otAmounts = data1.GeneratePaySilpDeductionsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1)).Select(x => { x.DeductionEntitlement = x.OTHours * x.OTHoursPay; x.DeductionAmount = x.OTHours * x.OTHoursPay; return x; }).ToList();
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Employer-side counterpart of DeductionsBodyFilling. It writes Emplr fields into
        /// data1.EmplrPayStructureComponentsDataSource using the same branching, slab test and
        /// zero-row overwrite rule. There is no PT case, so a PT component with basis "1" follows
        /// the plain Amount path. Its overtime branch uses the element's Amount directly instead of
        /// a formula.
        /// </summary>
        public void EmplrEarningsBodyFilling(XElement payXEle, GeneratePaySlipBodyData data1)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            // TDS is the only component type handled specially here; its employer
                            // values come from data1.TDSAmount.
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals(((int)PrivoLia.ComponentsType.TDS).ToString()))
                            {
                                PrivoLia.PayStructureComponentsData _tds_row = new PrivoLia.PayStructureComponentsData();
                                _tds_row.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                _tds_row.IsBasicPay = Convert.ToInt32(PrivoLia.ComponentsType.TDS);

                                _tds_row.EmplrEntitlement = data1.TDSAmount; //actual amount from salary defn
                                _tds_row.EmplrEarnings = data1.TDSAmount; // for now earnings will support the exact amount.

                                data1.EmplrPayStructureComponentsDataSource.Add(_tds_row);
                            }
                            else
                            {
                                // Amount must be present and numeric. A value of zero or below
                                // adds no employer row.
                                if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                                {
                                    PrivoLia.PayStructureComponentsData _bas_row = new PrivoLia.PayStructureComponentsData();
                                    _bas_row.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);

                                    _bas_row.EmplrEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value); //actual amount from salary defn
                                    _bas_row.EmplrEarnings = _bas_row.EmplrEntitlement; // for now earnings will support the exact amount.

                                    _bas_row.BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);

                                    data1.EmplrPayStructureComponentsDataSource.Add(_bas_row);
                                }
                            }
                            
                        }
                        else
                        {
                            // With DisableCalc 1, the component is listed at zero only if it is
                            // not already in the employer list. An existing row is left untouched,
                            // and the new one is not added.
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == 1)
                            {
                                PrivoLia.PayStructureComponentsData _frmla_row_disable = new PrivoLia.PayStructureComponentsData();
                                _frmla_row_disable.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);

                                List<PrivoLia.PayStructureComponentsData> _existsData_disable = data1.EmplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(_frmla_row_disable.EmplrPayComponent.Id)).ToList();
                                if (_existsData_disable != null && _existsData_disable.Count > 0)
                                {
                                    _frmla_row_disable.EmplrEntitlement = 0;
                                    _frmla_row_disable.EmplrEarnings = 0;
                                }
                                else
                                {
                                    _frmla_row_disable.EmplrEntitlement = 0;
                                    _frmla_row_disable.EmplrEarnings = 0;

                                    data1.EmplrPayStructureComponentsDataSource.Add(_frmla_row_disable);
                                }
                            }
                            else
                            {
                                if (payXEle.Attribute("BaseFormula") != null)
                                {
                                    bool isAllow = false;
                                    int basisType = 0;
                                    // The gate works as on the deductions side: basis "2" always
                                    // passes, basis "3" passes only inside the inclusive slab, and
                                    // any other basis never passes. data1.MinAmount and
                                    // data1.MaxAmount are overwritten here too.
                                    if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                        isAllow = true;
                                    else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                    {
                                        if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                        {
                                            data1.MinAmount = Convert.ToDecimal(payXEle.Attribute("MinAmount").Value);
                                            data1.MaxAmount = Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value);

                                            if (payXEle.Attribute("BasisType") != null)
                                                basisType = Convert.ToInt32(payXEle.Attribute("BasisType").Value);

                                            if (basisType == 1)
                                            {
                                                if (data1.ActualSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.ActualSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isAllow = true;
                                            }
                                            else if (basisType == 2)
                                            {
                                                if (data1.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isAllow = true;
                                            }
                                            else if (basisType == 3)
                                            {
                                                // For slab type 3, the tested value is the Earnings
                                                // of the first row with IsBasicPay 1 in
                                                // PayStructureComponentsDummyDataSource. The slab
                                                // fails when there is no such row.
                                                List<PrivoLia.PayStructureComponentsData> _basicPaydata = data1.PayStructureComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                                if (_basicPaydata != null && _basicPaydata.Count > 0)
                                                {
                                                    if (Convert.ToDecimal(_basicPaydata[0].Earnings) >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && Convert.ToDecimal(_basicPaydata[0].Earnings) <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                        isAllow = true;
                                                }
                                            }
                                        }
                                    }

                                    string gross_calc_amount = string.Empty;
                                    if (isAllow)
                                    {
                                        string _basefrmla_data = payXEle.Attribute("BaseFormula").Value;
                                        if (_basefrmla_data.Contains("$$"))
                                        {
                                            gross_calc_amount = RecursiveString(_basefrmla_data, data1, 1);
                                        }
                                        else
                                        {
                                            decimal _plain_frmla = 0;
                                            decimal.TryParse(_basefrmla_data, out _plain_frmla);
                                            gross_calc_amount = _plain_frmla.ToString();
                                        }
                                    }

                                    // When data1.NoneedPF is set, a zero PF row is added only if
                                    // the gate allowed it. Only EmplrEarnings is set, so
                                    // EmplrEntitlement stays at its default.
                                    if (payXEle.Attribute("IsBasicPay").Value.Equals(((int)PrivoLia.ComponentsType.PF).ToString()) && data1.NoneedPF)
                                    {
                                        if (isAllow)
                                        {
                                            PrivoLia.PayStructureComponentsData _frmla_row_pf = new PrivoLia.PayStructureComponentsData();
                                            _frmla_row_pf.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                            
                                            _frmla_row_pf.EmplrEarnings = 0;
                                            data1.EmplrPayStructureComponentsDataSource.Add(_frmla_row_pf);
                                        }
                                    }
                                    else if (payXEle.Attribute("IsBasicPay").Value.Equals(((int)PrivoLia.ComponentsType.ESI).ToString()) && data1.NoneedESI)
                                    {
                                        // When data1.NoneedESI is set, a zero ESI row is added
                                        // regardless of isAllow.
                                        PrivoLia.PayStructureComponentsData _frmla_row_esi = new PrivoLia.PayStructureComponentsData();
                                        _frmla_row_esi.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                        
                                        _frmla_row_esi.EmplrEarnings = 0;
                                        data1.EmplrPayStructureComponentsDataSource.Add(_frmla_row_esi);
                                    }
                                    else
                                    {
                                        // Evaluate runs even when the formula was not allowed and
                                        // the text is empty.
                                        decimal basicComponent_earning_amount = Evaluate(gross_calc_amount);
                                        PrivoLia.PayStructureComponentsData _frmla_row = new PrivoLia.PayStructureComponentsData();
                                        _frmla_row.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);

                                        // Employer rows are matched by EmplrPayComponent.Id, which
                                        // every row added by this method sets.
                                        List<PrivoLia.PayStructureComponentsData> _existsData = data1.EmplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(_frmla_row.EmplrPayComponent.Id)).ToList();
                                        if (_existsData != null && _existsData.Count > 0)
                                        {
                                            // Because a row is filled only while its
                                            // EmplrEntitlement is 0, the first non-zero result for
                                            // a component is kept. A zero row left by DisableCalc
                                            // can still be replaced by a later formula element.
                                            if (_existsData[0].EmplrEntitlement == 0)
                                            {
                                                _existsData[0].EmplrEntitlement = basicComponent_earning_amount;
                                                _existsData[0].EmplrEarnings = basicComponent_earning_amount;
                                                _existsData[0].BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);
                                            }
                                        }
                                        else
                                        {
                                            _frmla_row.EmplrEntitlement = basicComponent_earning_amount;
                                            _frmla_row.EmplrEarnings = basicComponent_earning_amount; //assume no variation
                                            _frmla_row.BaseFormula = payXEle.Attribute("BaseFormula").Value;
                                            _frmla_row.BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);

                                            data1.EmplrPayStructureComponentsDataSource.Add(_frmla_row);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                        // Employer overtime takes the element's Amount as entitlement. There is no
                        // formula and no check of BaseFormula or BasisId, so Amount and
                        // PayComponentId must be present. EmplrEarnings is not set here.
                        PrivoLia.PayStructureComponentsData _frmla_row = new PrivoLia.PayStructureComponentsData();
                        _frmla_row.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                        _frmla_row.IsOverTimeAttendance = 1;
                        _frmla_row.EmplrEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                        
                        data1.EmplrPayStructureComponentsDataSource.Add(_frmla_row);
                        // Amount is also written to _generatePaySlipData.OTHoursPay, a field on
                        // this view model rather than on data1. With several overtime elements,
                        // the last one processed sets the value.
                        _generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }
        
    }
}

/*
 * Builds the pay slip's deduction rows and employer contribution rows, one pay component XML
 * element per call. Both methods branch first on the IsOverTimeAttendance attribute and then on
 * BasisId. A BasisId of "1" takes a fixed Amount or the TDS amount, components flagged DisableCalc
 * become zero rows, and other components expand and evaluate BaseFormula, sometimes only after a
 * range check against net, gross or basic earnings. Results go into view model lists shared across
 * calls, with duplicates matched by pay component Id, and the figures read from
 * _generatePaySlipData and _payComponentsDummyDataSource are only read here, never computed.
 */
using PrivoLia;
using GarlaRex;
using FensaLia;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GeneratePayoll.xaml
    /// </summary>
    public partial class GeneratePaySlipUC : UserControl, ITransaction
    {
        /// <summary>
        /// Adds or updates rows in _generatePaySilpDeductionsDataSource for one pay component
        /// element. Because rows are matched by pay component Id against rows from earlier calls,
        /// the result depends on the order in which elements are passed in. Overtime elements also
        /// trigger a recompute of every overtime row already in the list.
        /// </summary>
        private void DeductionsBodyFilling(XElement payXEle)
        {
            // An element without IsOverTimeAttendance adds nothing and changes nothing.
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                // Only the exact string "0" counts as a regular component; any other value, such
                // as "1", goes to the overtime branch at the end of the method.
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    // An element with no BasisId attribute is skipped entirely on the regular
                    // path.
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        // BasisId "1" uses values that are already known (the Amount attribute or
                        // the TDS figure), so no formula is built on this path.
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            //This is for Basic Pay Components Formula
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals(Convert.ToInt32(PrivoLia.ComponentsType.Professional_Pursuit).ToString()))
                            {
                                // The professional pursuit row is added with only its component
                                // and type set; no entitlement or amount is assigned here.
                                PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                data.IsBasicPay = Convert.ToInt32(PrivoLia.ComponentsType.Professional_Pursuit);
                                _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                            }
                            else if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals(Convert.ToInt32(PrivoLia.ComponentsType.EmployeeIT).ToString()))
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                data.IsBasicPay = Convert.ToInt32(PrivoLia.ComponentsType.EmployeeIT);
                                // Entitlement and amount are both the TDSAmount already held in
                                // _generatePaySlipData, so that figure must be set before this
                                // element is processed.
                                data.DeductionEntitlement = _viewModel._generatePaySlipData.TDSAmount;
                                data.DeductionAmount = _viewModel._generatePaySlipData.TDSAmount;
                                _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                            }
                            else
                            {
                                //Amount can be 0
                                if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                                {
                                    // Only positive amounts produce a row. Amount "0" adds
                                    // nothing, while "1500" adds a row with entitlement 1500 and
                                    // amount 1500. A non-numeric Amount makes Convert.ToDecimal
                                    // throw a FormatException.
                                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                    data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                    data.DeductionEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                    data.DeductionAmount = data.DeductionEntitlement;
                                    _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                                }
                            }
                        }
                        else
                        {
                            //When Salary Structure Screen has this PC and emp is not eligible for this PC this will execute
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == (int)FusilEnums.YesNo.Yes)
                            {
                                // A component marked DisableCalc is shown as a zero row so that it
                                // still appears on the slip. DisableCalc is read without a null
                                // check, so every element that reaches this point is expected to
                                // carry it.
                                PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                //When Pay Components are Overloaded and Calling in Deductions checking if already added to list
                                List<PayStructureComponentsData> data1 = _viewModel._generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(data.DeductionPayComponent.Id)).ToList();
                                // If a row with the same component Id already exists, the zeros go
                                // only onto the local object, which is then dropped, and the
                                // existing row keeps its values.
                                if (data1 != null && data1.Count > 0)
                                {
                                    data.DeductionEntitlement = 0;
                                    data.DeductionAmount = 0;
                                }
                                else
                                {
                                    data.DeductionEntitlement = 0;
                                    data.DeductionAmount = 0;
                                    _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                                }
                            }
                            else if (payXEle.Attribute("BaseFormula") != null)
                            {
                                // boolBasisRel decides whether a formula string is built at all.
                                // While it stays false, build remains empty.
                                bool boolBasisRel = false;
                                int basisType = 0;
                                //This is for Formula, State Formula
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                    boolBasisRel = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    //Forumla using different PCs
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        // basisType stays 0 when BasisType is absent.
                                        if (payXEle.Attribute("BasisType") != null)
                                            basisType = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        if (basisType == (int)FusilEnums.PayComponentRelType.Net_Earnings)
                                        {
                                            // The range check includes both ends. With MinAmount 0
                                            // and MaxAmount 21000, net earnings of 21000 qualify,
                                            // while 21000.01 does not.
                                            if (_viewModel._generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                boolBasisRel = true;
                                        }
                                        else if (basisType == (int)FusilEnums.PayComponentRelType.Gross_Earnings)
                                        {
                                            // Same inclusive check against GrossSalary. With
                                            // MinAmount 0 and MaxAmount 21000, a gross of 18000
                                            // qualifies and a gross of 25000 leaves build empty.
                                            if (_viewModel._generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                boolBasisRel = true;
                                        }
                                        else if (basisType == (int)FusilEnums.PayComponentRelType.Given_PayComponent)
                                        {
                                            //Find Basic Pay and do calculation here
                                            List<PayStructureComponentsData> basic = _viewModel._payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            // Only the first row with IsBasicPay equal to 1 is
                                            // compared. If there is no such row, the component
                                            // does not qualify.
                                            if (basic != null && basic.Count > 0)
                                            {
                                                if (basic[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basic[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    boolBasisRel = true;
                                            }
                                        }
                                    }
                                }
                                // build stays empty when the element does not qualify, and it is
                                // still passed to Evaluate further down.
                                string build = String.Empty;
                                if (boolBasisRel)
                                {
                                    string formula = payXEle.Attribute("BaseFormula").Value;
                                    // A formula containing "$$" is expanded by RecursiveString.
                                    // When PaidDays is zero or less, no expansion happens and
                                    // build stays empty.
                                    if (formula.Contains("$$"))
                                    {
                                        if (_viewModel._generatePaySlipData.PaidDays > 0)
                                        {
                                            build = RecursiveString(formula, 1);
                                        }
                                    }
                                    else
                                    {
                                        decimal amt = 0;
                                        // A formula without "$$" is treated as a plain number.
                                        // "250" becomes "250", and text that cannot be parsed
                                        // leaves amt at 0, giving "0".
                                        decimal.TryParse(formula, out amt);
                                        build = amt.ToString();
                                    }
                                }
                                // For a PF component with NoneedPF set, a zero row is added only
                                // if the basis check passed, and no duplicate check is made.
                                // IsBasicPay is read here without a null check.
                                if (payXEle.Attribute("IsBasicPay").Value.Equals(Convert.ToInt32(PrivoLia.ComponentsType.Provident_Fund).ToString()) && _viewModel._generatePaySlipData.NoneedPF)
                                {
                                    //PF
                                    if (boolBasisRel)
                                    {
                                        PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                        data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                        data.DeductionAmount = 0; //manual evaluation of expression
                                        _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                                    }
                                }
                                else if (payXEle.Attribute("IsBasicPay").Value.Equals(Convert.ToInt32(PrivoLia.ComponentsType.Employee_State_Insurance).ToString()) && _viewModel._generatePaySlipData.NoneedESI)
                                {
                                    //ESI
                                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                    // Unlike the PF case, the ESI zero row is added whether or not
                                    // the basis check passed, again without a duplicate check.
                                    data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                    data.DeductionAmount = 0; //manual evaluation of expression
                                    _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                                }
                                else
                                {
                                    //Formula evaluation using C# Expression code
                                    decimal amount = Evaluate(build);
                                    // amount comes from Evaluate(build), where build may be empty
                                    // if the basis check failed or PaidDays was not positive.
                                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                    data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                    //When Pay Components are Overloaded and Calling in Deductions checking if already added to list
                                    List<PayStructureComponentsData> data1 = _viewModel._generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(data.DeductionPayComponent.Id)).ToList();
                                    // When a row for this component already exists, it is filled
                                    // only if its entitlement is still zero, for example a zero
                                    // row from the DisableCalc branch. A non-zero value already
                                    // present is kept and the new object is discarded.
                                    if (data1 != null && data1.Count > 0)
                                    {
                                        //Add compenstation value to this if 18 is already calculated and added to earnings
                                        if (data1[0].DeductionEntitlement == 0)
                                        {
                                            data1[0].DeductionEntitlement = amount;
                                            data1[0].DeductionAmount = amount;
                                        }
                                    }
                                    else
                                    {
                                        // On first sight of the component, a new row carries the
                                        // evaluated amount as both entitlement and amount.
                                        data.DeductionEntitlement = amount;
                                        data.DeductionAmount = amount;
                                        _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An overtime element without BaseFormula adds nothing to the deductions list.
                    if (payXEle.Attribute("BaseFormula") != null)
                    {
                        bool boolBasisRel = false;
                        // On the overtime path only BasisId "2" qualifies, and BasisId is read
                        // here without a null check.
                        if (payXEle.Attribute("BasisId").Value.Equals("2"))
                            boolBasisRel = true;
                        //Execute Formula 2 to Calc OT PCs
                        string build = String.Empty;
                        string formula = payXEle.Attribute("BaseFormula").Value;
                        if (boolBasisRel)
                        {
                            if (formula.Contains("$$"))
                            {
                                if (_viewModel._generatePaySlipData.PaidDays > 0)
                                {
                                    // This call passes one argument, whereas the regular path
                                    // calls RecursiveString(formula, 1).
                                    build = RecursiveString(formula);
                                }
                            }
                            else
                            {
                                decimal amt = 0;
                                decimal.TryParse(formula, out amt);
                                build = amt.ToString();
                            }
                        }
                        // Evaluate runs even when build is empty, that is, when BasisId is not "2"
                        // or PaidDays was not positive.
                        decimal amount = Evaluate(build);
                        PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                        data.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                        // The overtime flag is what the recompute step below uses to find this
                        // row.
                        data.IsOverTimeAttendance = (int)FusilEnums.YesNo.Yes;
                        // The evaluated amount is stored as the hourly pay rate. Entitlement and
                        // amount are left unset until the recompute below.
                        data.OTHoursPay = amount;
                        _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                        //Insert OT hours input from OT Entries screen into Deductions!
                        if (_viewModel._OTPayComponentsDataSource != null && _viewModel._OTPayComponentsDataSource.Count > 0)
                        {
                            // Overtime hours come from the OT entries list, matched by
                            // PayComponent.Id against this row's deduction component Id.
                            List<PayStructureComponentsData> Ldata = _viewModel._OTPayComponentsDataSource.Where(x => x.PayComponent.Id == data.DeductionPayComponent.Id).ToList();
                            // Hours are copied only when exactly one entry matches. With zero or
                            // several matches, OTHours keeps whatever the constructor gave it.
                            if (Ldata != null && Ldata.Count == 1)
                            {
                                data.OTHours = Ldata[0].OTHours;
                            }
                            // This step runs only when the OT entries list is non-null and
                            // non-empty. Otherwise the new overtime row keeps an unset entitlement
                            // and amount.
                            if (_viewModel._generatePaySilpDeductionsDataSource.Count() > 0)
                            {
                                // Every overtime row in the list is recomputed, including rows
                                // from earlier calls. Select is lazy, so the trailing ToList is
                                // what actually runs the assignments. For example, 4 OTHours at an
                                // OTHoursPay of 150 gives an entitlement and amount of 600.
                                _viewModel._generatePaySilpDeductionsDataSource.Where(x => x.IsOverTimeAttendance.Equals((int)FusilEnums.YesNo.Yes)).Select(x =>
                                {
                                    x.DeductionEntitlement = x.OTHours * x.OTHoursPay;
                                    x.DeductionAmount = x.OTHours * x.OTHoursPay;
                                    return x;
                                }).ToList();
                            }
                        }
                    }
                }
            }
        }

        #region Emplr Contributions
        /// <summary>
        /// Does the same for employer contributions, adding or updating rows in
        /// _emplrPayStructureComponentsDataSource through the Emplr* properties. It follows the
        /// regular path of DeductionsBodyFilling with a few differences: there is no professional
        /// pursuit case, "$$" formulas are expanded without a PaidDays check, and overtime elements
        /// take their Amount directly instead of using a formula.
        /// </summary>
        private void EmplrEarningsBodyFilling(XElement payXEle)
        {
            //This is for payComponents to print pay slip
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                // As in the deductions method, only "0" is treated as a regular component, and
                // elements without the attribute are ignored.
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        // BasisId "1" uses the TDS figure or the Amount attribute directly, with
                        // no formula.
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            // The employer-side TDS row copies TDSAmount from _generatePaySlipData
                            // into both entitlement and earnings.
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals(Convert.ToInt32(PrivoLia.ComponentsType.EmployeeIT).ToString()))
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                data.IsBasicPay = Convert.ToInt32(PrivoLia.ComponentsType.EmployeeIT);
                                data.EmplrEntitlement = _viewModel._generatePaySlipData.TDSAmount;
                                data.EmplrEarnings = _viewModel._generatePaySlipData.TDSAmount;
                                _viewModel._emplrPayStructureComponentsDataSource.Add(data);
                            }
                            else
                            {
                                // Only a positive Amount adds a row. Zero or negative values add
                                // nothing, and non-numeric text throws a FormatException.
                                if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                    data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                    data.EmplrEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                    data.EmplrEarnings = data.EmplrEntitlement;
                                    _viewModel._emplrPayStructureComponentsDataSource.Add(data);
                                }
                            }
                        }
                        else
                        {
                            //When Salary Structure Screen has this PC and emp is not eligible for this PC this will execute
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == (int)FusilEnums.YesNo.Yes)
                            {
                                // A DisableCalc component becomes a zero employer row so it still
                                // appears on the slip.
                                PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                //When Pay Components are Overloaded and Calling in Deductions checking if already added to list
                                List<PayStructureComponentsData> data1 = _viewModel._emplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(data.EmplrPayComponent.Id)).ToList();
                                // An existing row with the same Id is left untouched; the zeros
                                // are set only on the local object, which is then discarded.
                                if (data1 != null && data1.Count > 0)
                                {
                                    data.EmplrEarnings = 0;
                                    data.EmplrEntitlement = 0;
                                }
                                else
                                {
                                    data.EmplrEarnings = 0;
                                    data.EmplrEntitlement = 0;
                                    _viewModel._emplrPayStructureComponentsDataSource.Add(data);
                                }
                            }
                            else if (payXEle.Attribute("BaseFormula") != null)
                            {
                                // As in the deductions method, boolBasisRel gates whether
                                // BaseFormula is turned into a build string.
                                bool boolBasisRel = false;
                                int basisType = 0;
                                //This is for Formula
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                    boolBasisRel = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    //Forumla using different PCs
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        if (payXEle.Attribute("BasisType") != null)
                                            basisType = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        if (basisType == (int)FusilEnums.PayComponentRelType.Net_Earnings)
                                        {
                                            // Inclusive range check on NetEarnings. For example,
                                            // Min 1000, Max 5000 and net earnings of 5000 qualify.
                                            if (_viewModel._generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                boolBasisRel = true;
                                        }
                                        else if (basisType == (int)FusilEnums.PayComponentRelType.Gross_Earnings)
                                        {
                                            // Inclusive range check on GrossSalary, in the same
                                            // way as for net earnings.
                                            if (_viewModel._generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                boolBasisRel = true;
                                        }
                                        else if (basisType == (int)FusilEnums.PayComponentRelType.Given_PayComponent)
                                        {
                                            //Find Basic Pay and do calculation here
                                            List<PayStructureComponentsData> basic = _viewModel._payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            // Only the first row with IsBasicPay equal to 1 is
                                            // compared, and the component does not qualify when
                                            // there is none.
                                            if (basic != null && basic.Count > 0)
                                            {
                                                if (basic[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basic[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    boolBasisRel = true;
                                            }
                                        }
                                    }

                                }
                                string build = String.Empty;
                                if (boolBasisRel)
                                {
                                    string formula = payXEle.Attribute("BaseFormula").Value;
                                    if (formula.Contains("$$"))
                                    {
                                        // Here a "$$" formula is expanded regardless of PaidDays,
                                        // unlike the deductions method.
                                        build = RecursiveString(formula, 1);
                                    }
                                    else
                                    {
                                        decimal amt = 0;
                                        // A formula that cannot be parsed becomes "0", and a
                                        // numeric formula is kept as its decimal text.
                                        decimal.TryParse(formula, out amt);
                                        build = amt.ToString();
                                    }
                                }
                                // For a PF component with NoneedPF set, a zero row is added only
                                // if the basis check passed. Only EmplrEarnings is set here, so
                                // EmplrEntitlement keeps its constructor value.
                                if (payXEle.Attribute("IsBasicPay").Value.Equals(Convert.ToInt32(PrivoLia.ComponentsType.Provident_Fund).ToString()) && _viewModel._generatePaySlipData.NoneedPF)
                                {
                                    //PF
                                    if (boolBasisRel)
                                    {
                                        PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                        data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                        data.EmplrEarnings = 0; //manual evaluation of expression
                                        _viewModel._emplrPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                                else if (payXEle.Attribute("IsBasicPay").Value.Equals(Convert.ToInt32(PrivoLia.ComponentsType.Employee_State_Insurance).ToString()) && _viewModel._generatePaySlipData.NoneedESI)
                                {
                                    // The ESI zero row is added regardless of the basis check,
                                    // with only EmplrEarnings set.
                                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                    data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                    //ESI
                                    data.EmplrEarnings = 0; //manual evaluation of expression
                                    _viewModel._emplrPayStructureComponentsDataSource.Add(data);
                                }
                                else
                                {
                                    //Formula evaluation using C# Expression code
                                    decimal amount = Evaluate(build);
                                    // The evaluated amount feeds either a new row or a fill-in of
                                    // an existing one; build may be empty here.
                                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                    data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                    //When Pay Components are Overloaded and Calling in Deductions checking if already added to list
                                    List<PayStructureComponentsData> data1 = _viewModel._emplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(data.EmplrPayComponent.Id)).ToList();
                                    // An existing row for this component is filled only while its
                                    // EmplrEntitlement is zero, so the first non-zero value stays.
                                    if (data1 != null && data1.Count > 0)
                                    {
                                        //Add compenstation value to this if 18 is already calculated and added to earnings
                                        if (data1[0].EmplrEntitlement == 0)
                                        {
                                            data1[0].EmplrEntitlement = amount;
                                            data1[0].EmplrEarnings = amount;
                                        }
                                    }
                                    else
                                    {
                                        // On first sight of the component, a new row carries the
                                        // amount as both entitlement and earnings.
                                        data.EmplrEntitlement = amount;
                                        data.EmplrEarnings = amount;
                                        _viewModel._emplrPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Overtime employer rows take their Amount directly and are added without a
                    // duplicate check. EmplrEarnings is not set on this path.
                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                    data.EmplrPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                    data.IsOverTimeAttendance = (int)FusilEnums.YesNo.Yes;
                    data.EmplrEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    _viewModel._emplrPayStructureComponentsDataSource.Add(data);
                    // This overwrites a single shared OTHoursPay value on _generatePaySlipData, so
                    // when several overtime elements are processed, the last one's Amount remains.
                    _viewModel._generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }
        #endregion
    }
}

/*
 * Turns one pay-component XML element into entries in data1.EmpPayStructureComponentsDataSource,
 * choosing a fixed amount, a zeroed entry or an evaluated formula according to the element's
 * attributes. Formulas may hold references written as $$id@@, and RecursiveString replaces each
 * one with the Earnings of the matching component in PayStructureComponentsDummyDataSource; the
 * two-argument overload uses Amount instead. Evaluate then computes the resulting arithmetic
 * string. Existing entries are found by component id, so the order in which elements are passed in
 * decides which value a component keeps. Overtime elements also overwrite
 * _generatePaySlipData.OTHoursPay, which is shared across calls.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BrivaVio;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using PrivoLia.PayRollModel;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {

        #region "Logic"
        /// <summary>
        /// An element without an IsOverTimeAttendance attribute adds nothing, and so does one with
        /// the value 0 but no BasisId. PayComponentId, Amount, DisableCalc and IsBasicPay are read
        /// without null checks on the paths that use them. They must be present there, or reading
        /// Value throws NullReferenceException, and Convert throws on text that is not a number.
        /// </summary>
        public void EmpEarningsBodyFilling(XElement payXEle, GeneratePaySlipBodyData data1)
        {

            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        
                        // BasisId 1 takes the element's Amount as a fixed value and uses no
                        // formula.
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            // IsBasicPay 7 adds an entry carrying data1.TDSAmount, typed as
                            // OverTimePay. The Amount check below still runs afterwards, so one
                            // element can add two entries for the same component.
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals("7"))
                            {
                                PayStructureComponentsData _data = new PayStructureComponentsData();
                                _data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                _data.IsBasicPay = Convert.ToInt32(ComponentsType.OverTimePay);
                                _data.EmpEntitlement = data1.TDSAmount;
                                _data.EmpEarnings = data1.TDSAmount;
                                data1.EmpPayStructureComponentsDataSource.Add(_data);
                            }

                            // A zero or negative Amount adds nothing; Amount 2500 gives an entry
                            // with entitlement and earnings both 2500 and BasisType 1.
                            if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                            {
                                PayStructureComponentsData _data = new PayStructureComponentsData();
                                _data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                _data.EmpEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                _data.EmpEarnings = _data.EmpEntitlement;

                                _data.BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);
                                data1.EmpPayStructureComponentsDataSource.Add(_data);
                                
                            }

                        }
                        else
                        {
                            // DisableCalc 1 forces a zero value. A zero entry is added only when
                            // the component is not yet listed; otherwise the existing entry is
                            // left unchanged.
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == 1)
                            {
                                PayStructureComponentsData _data = new PayStructureComponentsData();
                                _data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                var EmpPayCompList = (from x in data1.EmpPayStructureComponentsDataSource where x.EmpPayComponent.Id.Equals(_data.EmpPayComponent.Id) select x).ToList<PayStructureComponentsData>();
                                if (EmpPayCompList != null && EmpPayCompList.Count > 0)
                                {
                                    _data.EmpEntitlement = 0;
                                    _data.EmpEarnings = 0;
                                }
                                else
                                {
                                    _data.EmpEntitlement = 0;
                                    _data.EmpEarnings = 0;
                                    data1.EmpPayStructureComponentsDataSource.Add(_data);
                                }
                                
                            }
                            else if (payXEle.Attribute("BaseFormula") != null)
                            {
                                // isbasissend decides whether the formula is built. BasisId 2
                                // always builds it, BasisId 3 builds it only when the chosen
                                // salary figure lies within MinAmount..MaxAmount inclusive, and
                                // any other BasisId never does.
                                bool isbasissend = false;

                                int basisType = 0;
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                    isbasissend = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        // MinAmount and MaxAmount are stored on data1 whether or
                                        // not the range check passes.
                                        data1.MinAmount = Convert.ToDecimal(payXEle.Attribute("MinAmount").Value);
                                        data1.MaxAmount = Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value);

                                        if (payXEle.Attribute("BasisType") != null)
                                            basisType = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        // BasisType 1 tests ActualSalary, 2 tests GrossSalary, and
                                        // 3 tests the Earnings of the first dummy component with
                                        // IsBasicPay 1; a missing or other BasisType leaves
                                        // isbasissend false. For example, with Min 10000 and Max
                                        // 21000 under BasisType 2, a GrossSalary of 21000 passes
                                        // and 21001 does not.
                                        if (basisType == 1)
                                        {
                                            if (data1.ActualSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.ActualSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isbasissend = true;
                                        }
                                        else if (basisType == 2)
                                        {
                                            if (data1.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && data1.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isbasissend = true;
                                        }
                                        else if (basisType == 3)
                                        {
                                            // If no dummy component has IsBasicPay 1, nothing is
                                            // compared and isbasissend stays false.
                                            var MinMax = (from x in data1.PayStructureComponentsDummyDataSource where x.IsBasicPay.Equals(1) select x).ToList<PayStructureComponentsData>();
                                            if (MinMax != null && MinMax.Count > 0)
                                            {
                                                if (MinMax[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && MinMax[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isbasissend = true;
                                            }
                                        }
                                    }

                                }
                                // f stays unset when the basis did not match. It is still passed
                                // to Evaluate below unless one of the PF or ESI cases applies.
                                string f = string.Empty;

                                if (isbasissend)
                                {
                                    string s = payXEle.Attribute("BaseFormula").Value;


                                    // References are expanded with component Earnings. With
                                    // component 5 earning 20000, "$$5@@*40/100" becomes
                                    // "20000*40/100", which Evaluate turns into 8000.
                                    if (s.Contains("$$"))
                                    {

                                        f = RecursiveString(s, data1, 1);


                                    }
                                    else
                                    {
                                        // A formula without references must be a plain number.
                                        // TryParse leaves i at 0 on failure, so "1500" stays 1500
                                        // but any other text becomes "0".
                                        decimal i = 0;
                                        var k = decimal.TryParse(s, out i);

                                        f = i.ToString();
                                    }

                                }
                                // With IsBasicPay 3 and data1.NoneedPF set, a zero entry takes the
                                // formula's place, added only when the basis matched, and even if
                                // the component is already listed.
                                if (payXEle.Attribute("IsBasicPay").Value.Equals("3") && data1.NoneedPF)
                                {
                                    if (isbasissend)
                                    {
                                        PayStructureComponentsData _data = new PayStructureComponentsData();
                                        _data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                        _data.EmpEarnings = 0;
                                        data1.EmpPayStructureComponentsDataSource.Add(_data);
                                    }
                                }
                                else if (payXEle.Attribute("IsBasicPay").Value.Equals("2") && data1.NoneedESI)
                                {

                                    // IsBasicPay 2 with NoneedESI adds its zero entry regardless
                                    // of the basis result or any existing entry.
                                    PayStructureComponentsData _data = new PayStructureComponentsData();
                                    _data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                                    _data.EmpEarnings = 0;
                                    data1.EmpPayStructureComponentsDataSource.Add(_data);
                                }
                                else
                                {

                                    // b is 0 whenever the expression cannot be evaluated, because
                                    // Evaluate catches every exception.
                                    var b = Evaluate(f);


                                    PayStructureComponentsData _data = new PayStructureComponentsData();
                                    _data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);





                                    // An existing entry for the component is filled in only while
                                    // its EmpEntitlement is 0. An earlier non-zero value therefore
                                    // wins, while a zero placeholder, such as one from
                                    // DisableCalc, is replaced. BaseFormula is recorded only on a
                                    // newly added entry.
                                    var EmpPayCompList = (from x in data1.EmpPayStructureComponentsDataSource where x.EmpPayComponent.Id.Equals(_data.EmpPayComponent.Id) select x).ToList<PayStructureComponentsData>();
                                    if (EmpPayCompList != null && EmpPayCompList.Count > 0)
                                    {
                                        if (EmpPayCompList[0].EmpEntitlement == 0)
                                        {
                                            EmpPayCompList[0].EmpEntitlement = b;
                                            EmpPayCompList[0].EmpEarnings = b;
                                            EmpPayCompList[0].BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);
                                        }

                                    }
                                    else
                                    {
                                        _data.EmpEntitlement = b;
                                        _data.EmpEarnings = b;
                                        _data.BaseFormula = payXEle.Attribute("BaseFormula").Value;
                                        _data.BasisType = Convert.ToInt32(payXEle.Attribute("BasisId").Value);

                                        data1.EmpPayStructureComponentsDataSource.Add(_data);
                                    }
                                }

                            }




                        }
                    }

                }
                else
                {
                    // Any IsOverTimeAttendance value other than 0 adds an entry whose entitlement
                    // is Amount, with EmpEarnings not set. Amount is also copied into OTHoursPay,
                    // so the last such element processed decides that value.
                    PayStructureComponentsData _data = new PayStructureComponentsData();
                    _data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, PayComponentList);
                    _data.IsOverTimeAttendance = 1;
                    _data.EmpEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    data1.EmpPayStructureComponentsDataSource.Add(_data);
                    _generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }

        /// <summary>
        /// Substitutes the Amount of the matching dummy component for the first $$id@@ reference,
        /// then recurses until no $$ remains. The id is the text between the first $$ and the next
        /// @@ and must parse as Int64. A missing @@ makes Remove throw, and an id with no match is
        /// replaced by nothing. Replace swaps every copy of the reference at once, so each distinct
        /// id costs one recursion. Callers check for $$ first, since input without it yields an
        /// empty result.
        /// </summary>
        public string RecursiveString(string baseFormulaStr, GeneratePaySlipBodyData data1) 
        {
            string baseFormulaIternalStr = string.Empty;

            if (baseFormulaStr.Contains("$$"))
            {

                string variableName = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string variableValue = string.Empty;

                
                var EmpPayCompList = (from x in data1.PayStructureComponentsDummyDataSource where x.PayComponent.Id.Equals(Convert.ToInt64(variableName)) select x).ToList<PayStructureComponentsData>();
                if (EmpPayCompList != null && EmpPayCompList.Count > 0)
                {
                    variableValue = EmpPayCompList[0].Amount.ToString();



                }
                baseFormulaIternalStr = baseFormulaStr.Replace("$$" + variableName + "@@", variableValue);

                if (baseFormulaIternalStr.Contains("$$"))
                {

                    baseFormulaIternalStr = RecursiveString(baseFormulaIternalStr, data1);
                }

            }
            return baseFormulaIternalStr;
        }

        /// <summary>
        /// Works like the two-argument overload but substitutes Earnings instead of Amount. id only
        /// selects this overload, and each recursion passes 1 to stay on it.
        /// </summary>
        public string RecursiveString(string baseFormulaStr, GeneratePaySlipBodyData data1, int id)
        {
            string baseFormulaIternalStr = string.Empty;

            if (baseFormulaStr.Contains("$$"))
            {

                string variableName = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string variableValue = string.Empty;


                var EmpPayCompList = (from x in data1.PayStructureComponentsDummyDataSource where x.PayComponent.Id.Equals(Convert.ToInt64(variableName)) select x).ToList<PayStructureComponentsData>();
                if (EmpPayCompList != null && EmpPayCompList.Count > 0)
                {
                    variableValue = EmpPayCompList[0].Earnings.ToString();



                }
                baseFormulaIternalStr = baseFormulaStr.Replace("$$" + variableName + "@@", variableValue);

                if (baseFormulaIternalStr.Contains("$$"))
                {

                    baseFormulaIternalStr = RecursiveString(baseFormulaIternalStr, data1, 1);
                }

            }
            return baseFormulaIternalStr;
        }

        /// <summary>
        /// Computes an arithmetic expression by making it the Expression of a decimal DataColumn in
        /// a one-row DataTable and reading the computed cell; "20000*40/100" yields 8000. Any
        /// failure, such as bad syntax or a result that cannot be converted, returns 0 instead of
        /// throwing.
        /// </summary>
        static decimal Evaluate(string expression)
        {
            try
            {
                DataTable table = new DataTable();
                DataColumn column = new DataColumn("Eval", typeof(decimal), expression);
                table.Columns.Add(column);
                // A row must exist so that the computed column has a cell to read.
                table.Rows.Add(new object[] { 0 });
                return (decimal)table.Rows[0]["Eval"];
            }
            catch
            {
                return 0;
            }
        }
        #endregion
    }
}

/*
 * Builds the earnings, deductions and overtime rows of an employee's pay slip from pay-structure
 * XML and ad-hoc entries, then refreshes the totals held on the shared view model. The Get button
 * checks the selected employee, pay structure, month and year, then calls EmployeeBodyFilling.
 * That method asks the database for the pay structure, empties the view model's row collections,
 * passes each returned element to GetPayComponentsData, and merges ad-hoc earnings and deductions
 * before the footers and net salary are recomputed. Fixed-basis amounts are taken as given, while
 * formula-basis amounts are expanded by RecursiveString and computed by Evaluate; earnings are
 * then prorated for loss-of-pay and NA days. All state lives on _viewModel, and range checks read
 * slip totals as they stand when each element is processed, so element order and the footer
 * updates between elements affect the results.
 */
#region Namespaces 

using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;

using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

using PrivoLia;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GeneratePaySlipUC.xaml
    /// </summary>
    public partial class GeneratePaySlipUC : UserControl, ITransaction
    {

        #region Private 

        #region Fill Earnings

        /// <summary>
        /// Adds one deduction row for a pay-structure element. Elements without
        /// IsOverTimeAttendance add nothing. Non-overtime elements also need a BasisId: basis 1 is
        /// a fixed amount, and other bases go through the formula path. Overtime elements always
        /// add a row.
        /// </summary>
        private void DeductionsBodyFilling(System.Xml.Linq.XElement payXEle, XElement fullPayStructureSourceXele)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                // The flag is compared as text, so any value other than "0", for example "1",
                // takes the overtime branch below.
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            // Amount must be present and numeric here, and zero or negative fixed
                            // amounts add no row.
                            if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                            {
                                PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                                payStructureComponentsSingleRow.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                // For a fixed deduction the amount charged equals the entitlement,
                                // so an Amount of 250 gives an entitlement of 250 and a deduction
                                // of 250.
                                payStructureComponentsSingleRow.DeductionEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                payStructureComponentsSingleRow.DeductionAmount = payStructureComponentsSingleRow.DeductionEntitlement;
                                _viewModel._generatePaySilpDeductionsDataSource.Add(payStructureComponentsSingleRow);
                            }
                        }
                        else
                        {
                            if (payXEle.Attribute("BaseFormula") != null)
                            {
                                bool isAddtostring = false;
                                // Basis 2 always applies the formula. Basis 3 applies it only when
                                // both bounds exist and the footer's Earnings lie in the inclusive
                                // MinAmount to MaxAmount band: with Min 1000 and Max 5000,
                                // Earnings of 5000 qualify but 5000.01 do not. Any other basis, or
                                // a missing bound, adds no row.
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                    isAddtostring = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        if (_viewModel._footerData.Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._footerData.Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                            isAddtostring = true;
                                    }
                                }
                                if (isAddtostring)
                                {

                                    string _Formula = string.Empty;

                                    string BasisFormula = payXEle.Attribute("BaseFormula").Value;

                                    // Only formulas containing "$$" are expanded. Any other
                                    // formula leaves _Formula empty, so Evaluate yields 0 and a
                                    // zero-amount deduction row is still added.
                                    if (BasisFormula.Contains("$$"))
                                    {
                                        // Expansion also needs at least one working day left after
                                        // loss of pay. With 26 working days and 26 LOP days it is
                                        // skipped, and the deduction evaluates to 0.
                                        if (_viewModel._generatePaySlipData.WorkingDays - _viewModel._generatePaySlipData.LOPDays > 0)
                                        {
                                            _Formula = RecursiveString(BasisFormula, 1);
                                        }
                                    }

                                    decimal amount = Evaluate(_Formula);

                                    PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                                    payStructureComponentsSingleRow.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                    payStructureComponentsSingleRow.DeductionEntitlement = amount;
                                    payStructureComponentsSingleRow.DeductionAmount = payStructureComponentsSingleRow.DeductionEntitlement;
                                    _viewModel._generatePaySilpDeductionsDataSource.Add(payStructureComponentsSingleRow);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An overtime deduction records the Amount attribute as the entitlement
                    // without assigning DeductionAmount. It also copies the amount to the slip's
                    // OTHoursPay, so the last overtime element processed decides that value.
                    PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                    payStructureComponentsSingleRow.DeductionPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                    payStructureComponentsSingleRow.IsOverTimeAttendance = 1;
                    payStructureComponentsSingleRow.DeductionEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    _viewModel._generatePaySilpDeductionsDataSource.Add(payStructureComponentsSingleRow);
                    _viewModel._generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }

        /// <summary>
        /// Adds an earnings row holding an entitlement Amount and an Earnings figure prorated for
        /// unpaid days. Basis 1 takes a positive fixed Amount. Any other basis with a BaseFormula
        /// is evaluated without the basis 2 and 3 range checks used elsewhere. Overtime elements
        /// add a row carrying the raw Amount.
        /// </summary>
        private void EarningsBodyFilling(System.Xml.Linq.XElement payXEle, XElement fullPayStructureSourceXele)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                            {
                                PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                                payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                payStructureComponentsSingleRow.Amount = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                // Earnings = Amount − Amount × (LOPDays + NADays) /
                                // TotalNoofDaysInaMonth. For example, 3000 with 2 LOP days and 1
                                // NA day in a 30-day month gives 3000 − 300 = 2700. The day-count
                                // check avoids a division by zero, and when it fails Earnings is
                                // left unassigned.
                                if (_viewModel._generatePaySlipData.TotalNoofDaysInaMonth > 0)
                                    payStructureComponentsSingleRow.Earnings = payStructureComponentsSingleRow.Amount - (payStructureComponentsSingleRow.Amount * (_viewModel._generatePaySlipData.LOPDays + _viewModel._generatePaySlipData.NADays) / _viewModel._generatePaySlipData.TotalNoofDaysInaMonth);
                                _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                            }
                        }
                        else
                        {
                            if (payXEle.Attribute("BaseFormula") != null)
                            {
                                string _Formula = string.Empty;

                                string BasisFormula = payXEle.Attribute("BaseFormula").Value;

                                // Formulas without "$$" stay empty and evaluate to 0. Unlike the
                                // deduction path, expansion here does not depend on the
                                // working-day count.
                                if (BasisFormula.Contains("$$"))
                                {
                                    _Formula = RecursiveString(BasisFormula, 1);
                                }

                                decimal amount = Evaluate(_Formula);

                                PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                                payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                payStructureComponentsSingleRow.Amount = amount;
                                if (_viewModel._generatePaySlipData.TotalNoofDaysInaMonth > 0)
                                    payStructureComponentsSingleRow.Earnings = payStructureComponentsSingleRow.Amount - (payStructureComponentsSingleRow.Amount * (_viewModel._generatePaySlipData.LOPDays + _viewModel._generatePaySlipData.NADays) / _viewModel._generatePaySlipData.TotalNoofDaysInaMonth);
                                _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                            }
                        }
                    }
                }
                else
                {
                    // Overtime rows carry the raw Amount, are flagged with IsOverTimeAttendance 1
                    // and get no prorated Earnings. The same Amount overwrites the slip's
                    // OTHoursPay.
                    PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                    payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                    payStructureComponentsSingleRow.Amount = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    payStructureComponentsSingleRow.IsOverTimeAttendance = 1;
                    _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                    _viewModel._generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }

        /// <summary>
        /// Computes an arithmetic expression by making it the Expression of a decimal computed
        /// column in a throwaway DataTable, adding one row and reading the column back;
        /// "1200*10/100" gives 120, for example. Any exception, such as a malformed expression or
        /// one that names an unknown column, is swallowed and 0 is returned. An empty expression
        /// leaves an ordinary column that holds the 0 added, so it also gives 0.
        /// </summary>
        private static decimal Evaluate(string expression)
        {
            try
            {
                DataTable dt = new DataTable();
                DataColumn dc;

                dc = new DataColumn("Eval", typeof(decimal), expression);
                dt.Columns.Add(dc);
                // The computed value can only be read through a row, so one row must be added
                // before the lookup below.
                dt.Rows.Add(0);

                return (decimal)(dt.Rows[0]["Eval"]);
            }
            catch
            {
                return (Convert.ToDecimal(0));
            }
        }

        /// <summary>
        /// Resets the header and total fields of the shared pay-slip data. The join date goes back
        /// to LoginUserSession._defaultDate, bank and account text to empty, designation and
        /// department to null, and leave counts and money totals to 0. The row collections, the
        /// selections, NADays, PaidDays, WorkingDays, TDSAmount and OTHoursPay are not touched.
        /// </summary>
        private void ClearValues()
        {
            _viewModel._generatePaySlipData.JoinDate = LoginUserSession._defaultDate;
            _viewModel._generatePaySlipData.BankName = string.Empty;
            _viewModel._generatePaySlipData.AccountNo = string.Empty;
            _viewModel._generatePaySlipData.Designation = null;
            _viewModel._generatePaySlipData.Department = null;
            _viewModel._generatePaySlipData.LOPDays = 0;
            _viewModel._generatePaySlipData.Leaves = 0;
            _viewModel._generatePaySlipData.LoanAmountPerMonth = 0;
            _viewModel._generatePaySlipData.AdvanceAmountPerMonth = 0;
            _viewModel._generatePaySlipData.NetDeductions = 0;
            _viewModel._generatePaySlipData.GrossSalary = 0;
            _viewModel._generatePaySlipData.NetEarnings = 0;
            _viewModel._generatePaySlipData.NetSalary = 0;
            _viewModel._generatePaySlipData.EmplrEarnings = 0;
            _viewModel._generatePaySlipData.EmpEarnings = 0;
            _viewModel._generatePaySlipData.CTC = 0;
            _viewModel._generatePaySlipData.TotalEarnings = 0;
        }

        #endregion

        #endregion

        #region Button Events
        /// <summary>
        /// Handles the Get button, and nothing is loaded until all four selections have positive
        /// Ids. The join-date check runs before the duplicate-payslip check. A failure in either
        /// shows a message, clears the employee fields and returns focus to the month combo so
        /// another period can be chosen.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_viewModel._generatePaySlipData.EmployeeName.Id > 0 && _viewModel._generatePaySlipData.PayStructure.Id > 0 && _viewModel._generatePaySlipData.Month.Id > 0 && _viewModel._generatePaySlipData.Year.Id > 0)
                {
                    if (_viewModel.EmployeeValidationOnSelectedMonth())
                    {
                        if (_viewModel.GetEmployeePayslipValidation())
                        {
                            EmployeeBodyFilling();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Already Pay Slip generated for Employee " + _viewModel._generatePaySlipData.EmployeeName.Name + " on " + _viewModel._generatePaySlipData.Month.Name + ", " + _viewModel._generatePaySlipData.Year.Id);
                            ClearingFieldsBeforeFillingEmpDetails();
                            comboMonth.Focus();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Given Month and Year are not Sufficient for \nEmployee Join Date.");
                        ClearingFieldsBeforeFillingEmpDetails();
                        comboMonth.Focus();
                    }
                }
                else
                {
                    // Reached when at least one selection is missing. The last message is also the
                    // one shown when both employee and pay structure are chosen but the month or
                    // year is not.
                    if (_viewModel._generatePaySlipData.EmployeeName.Id <= 0)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select the Employee");
                        comboEmployeeName.Focus();
                    }
                    else if (_viewModel._generatePaySlipData.PayStructure.Id <= 0)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select the PayStructure");
                        comboPayStructure.Focus();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select the Employee And PayStructure");
                        comboEmployeeName.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while validating or loading is reported to the user and the screen
                // is left as it is.
                msh.MessageBox(MessageType.Information, ex.Message);
                return;
            }
        }

        #endregion

        #region Transaction Functions 

        /// <summary>
        /// Loads the selected employee's pay structure and rebuilds every row collection from it.
        /// The request sent to USP_GEN_PAYSTRUCTURE_Variance with transaction type
        /// GEN_PAY_COMP_DATA is a PayComponent element wrapping one PayComponentData element. That
        /// element carries the PayStructureId and EmployeeId.
        /// </summary>
        private void EmployeeBodyFilling()
        {
            XElement _XmlStructureData = new XElement("PayComponent");

            XElement _XmlDataElement = new XElement("PayComponentData",
                new XAttribute("PayStructureId", _viewModel._generatePaySlipData.PayStructure.Id),
                new XAttribute("EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id));

            _XmlStructureData.Add(_XmlDataElement);

            DataConnHelper dch = new DataConnHelper();

            string result = dch.GetResultFromDataBase(SPName.USP_GEN_PAYSTRUCTURE_Variance.ToString(), _XmlStructureData, TransType.GEN_PAY_COMP_DATA.ToString());

            // A null or empty reply only shows a message, so the rows and totals from any earlier
            // load stay on screen.
            if (!String.IsNullOrEmpty(result))
            {
                XElement _FullPayStructureSourceXele = XElement.Parse(result);

                // The six collections are emptied before refilling so that pressing Get again does
                // not duplicate rows. _OTPayComponentsDataSource is not cleared here and keeps the
                // hours that the overtime pricing step reads.
                _viewModel._payStructureComponentsDataSource.Clear();

                _viewModel._generatePaySilpDeductionsDataSource.Clear();

                _viewModel._payComponentsDummyDataSource.Clear();

                _viewModel._billsAdjustmentsDataSource.Clear();

                _viewModel._emplrPayStructureComponentsDataSource.Clear();

                _viewModel._empPayStructureComponentsDataSource.Clear();

                // The order matters. Structure rows must exist before ad-hoc amounts can be merged
                // into them. The footers and net salary are recomputed last, so they include the
                // ad-hoc amounts and run after GetNAPSAandPAYEData.
                PayComponentsBodyFillingProcess(_FullPayStructureSourceXele);
                GetAdhocEarningsAndDeductions();
                _viewModel.GetNAPSAandPAYEData();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateFooterDataForDeductions();
                _viewModel.UpdateNetSalary();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no Pay Structures");
            }
        }

        /// <summary>
        /// Fetches ad-hoc earnings and deductions for the employee, year and month name, and folds
        /// them into the rows already built. For each returned element, a positive Earnings is
        /// added to every earnings row with the same component Id, or becomes a new ad-hoc row if
        /// none matches. Otherwise a positive Deductions is handled the same way against the
        /// deduction rows. When both are positive only the earnings side is applied, and elements
        /// with neither add nothing.
        /// </summary>
        private void GetAdhocEarningsAndDeductions()
        {
            XElement xmlStructure = new XElement("AdhocEarnings",
                                new XElement("AdhocEarningsData",
                                 new XAttribute("EmployeeId", _viewModel._generatePaySlipData.EmployeeName.Id),
                                 new XAttribute("Year", _viewModel._generatePaySlipData.Year.Id),
                                 new XAttribute("Month", _viewModel._generatePaySlipData.Month.Name),
                                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AdhocEarnings))
                                 )
                               );

            // Uses the class-level dch helper rather than the local one created in
            // EmployeeBodyFilling.
            string result = dch.GetResultFromDataBase(SPName.USP_SEL_ADHOCEARNINGS_TEMP.ToString(), xmlStructure, TransType.SelAdhocEarnings.ToString());

            if (!String.IsNullOrEmpty(result))
            {
                XElement _FullPayStructureSourceXele = XElement.Parse(result);

                if (_FullPayStructureSourceXele != null && _FullPayStructureSourceXele.HasElements)
                {
                    foreach (XElement xele in _FullPayStructureSourceXele.Elements())
                    {
                        // Each element must carry numeric PayComponentId, Earnings and Deductions
                        // attributes. A missing or non-numeric one throws, and the exception
                        // reaches the catch in btnGet_Click, which shows its message.
                        long payComponentid = Convert.ToInt64(xele.Attribute("PayComponentId").Value);
                        decimal Earnings = Convert.ToDecimal(xele.Attribute("Earnings").Value);
                        decimal Deductions = Convert.ToDecimal(xele.Attribute("Deductions").Value);

                        if (Earnings > 0)
                        {
                            var payStructureComponents = (_viewModel._payStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(payComponentid))).ToList();
                            if (payStructureComponents != null)
                            {
                                if (payStructureComponents.Count > 0)
                                {
                                    // The assignment happens inside Select, so it is the ToList
                                    // call that actually runs it. For example, an existing row
                                    // with Earnings of 2700 and an ad-hoc 500 ends at 3200.
                                    var Targets = payStructureComponents.Select(x => x.Earnings = x.Earnings + Earnings).ToList();
                                }
                                else
                                {
                                    // New ad-hoc rows use the parameterless constructor and
                                    // resolve the component by Id through lh.GetCommonMstData.
                                    // They are tagged ComponentsType.AdhocEarnings in IsBasicPay,
                                    // and only Earnings is set, not Amount.
                                    PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData();
                                    payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstData(payComponentid);
                                    payStructureComponentsSingleRow.IsBasicPay = Convert.ToInt32(ComponentsType.AdhocEarnings);
                                    payStructureComponentsSingleRow.Earnings = Earnings;
                                    _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                                }
                            }
                        }
                        else if (Deductions > 0)
                        {
                            var payStructureComponents = (_viewModel._generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(payComponentid))).ToList();
                            if (payStructureComponents != null)
                            {
                                if (payStructureComponents.Count > 0)
                                {
                                    // Same pattern: ToList forces the Select to run, so
                                    // DeductionAmount is increased on every matching deduction
                                    // row.
                                    var Targets = payStructureComponents.Select(x => x.DeductionAmount = x.DeductionAmount + Deductions).ToList();
                                }
                                else
                                {
                                    // The new deduction row is also tagged AdhocEarnings and sets
                                    // DeductionAmount without any entitlement.
                                    PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData();
                                    payStructureComponentsSingleRow.DeductionPayComponent = lh.GetCommonMstData(payComponentid);
                                    payStructureComponentsSingleRow.IsBasicPay = Convert.ToInt32(ComponentsType.AdhocEarnings);
                                    payStructureComponentsSingleRow.DeductionAmount = Deductions;
                                    _viewModel._generatePaySilpDeductionsDataSource.Add(payStructureComponentsSingleRow);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Pay Components
        #region General

        /// <summary>
        /// Passes the response's child elements to GetPayComponentsData one at a time in document
        /// order, along with the whole response.
        /// </summary>
        private void PayComponentsBodyFillingProcess(XElement dataXele)
        {
            foreach (XElement xele in dataXele.Elements())
            {
                GetPayComponentsData(xele, dataXele);
            }
        }

        /// <summary>
        /// Routes one pay-structure element by its ComponentType: 1 to earnings, 2 to deductions, 3
        /// to employer earnings and 4 to employee earnings. The matching footer is refreshed after
        /// each, before the next element is read. Elements without ComponentType are ignored. Any
        /// other value adds no row but still triggers UpdateNetSalary.
        /// </summary>
        public void GetPayComponentsData(System.Xml.Linq.XElement xele, XElement fullPayStructureSourceXele)
        {
            if (xele.Attribute("ComponentType") != null)
            {
                if (xele.Attribute("ComponentType").Value.Equals("1"))//Earnings
                {
                    EarningsBodyFilling(xele);
                    _viewModel.UpdateFooterData();
                }
                else if (xele.Attribute("ComponentType").Value.Equals("2"))//Deductions
                {
                    DeductionsBodyFilling(xele);
                    _viewModel.UpdateFooterDataForDeductions();
                }
                else if (xele.Attribute("ComponentType").Value.Equals("3"))//EmplrEarnings
                {
                    EmplrEarningsBodyFilling(xele);
                    _viewModel.UpdateFooterData();
                }
                else if (xele.Attribute("ComponentType").Value.Equals("4"))//EmpEarnings
                {
                    EmpEarningsBodyFilling(xele);
                    _viewModel.UpdateFooterData();
                }

                _viewModel.UpdateNetSalary();
            }
        }
        #endregion

        #region Fill Earnings

        /// <summary>
        /// Main earnings filler for ComponentType 1. Non-overtime elements need a BasisId. Basis 1
        /// creates fixed rows whose kind depends on IsBasicPay. Other bases with a BaseFormula
        /// compute an amount that either updates the existing row for that component or adds a new
        /// prorated row. Elements whose IsOverTimeAttendance is not "0" become overtime rows priced
        /// at OTHours × OTHoursPay.
        /// </summary>
        private void EarningsBodyFilling(System.Xml.Linq.XElement payXEle)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            // IsBasicPay 5 adds a row tagged ComponentsType.BasicPay with no
                            // Amount or Earnings assigned.
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals("5"))
                            {
                                // Earnings Side
                                PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                                payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                payStructureComponentsSingleRow.IsBasicPay = Convert.ToInt32(ComponentsType.BasicPay);
                                _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                            }
                            else if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals("7"))
                            {
                                // Earnings Side
                                PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                                payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                payStructureComponentsSingleRow.IsBasicPay = Convert.ToInt32(ComponentsType.ProfessionalTax);
                                payStructureComponentsSingleRow.Amount = _viewModel._generatePaySlipData.TDSAmount;
                                payStructureComponentsSingleRow.Earnings = _viewModel._generatePaySlipData.TDSAmount;
                                _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                            }
                            else//Else of Basic Pay                            
                            {
                                // Any other fixed component goes only into the dummy source, and
                                // only when the lookup yields a non-zero component Id. It carries
                                // the slip's current GrossSalary as Amount and NetEarnings as
                                // Earnings.
                                PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);
                                payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                                if (payStructureComponentsSingleRow.PayComponent.Id != 0)
                                {
                                    payStructureComponentsSingleRow.Amount = _viewModel._generatePaySlipData.GrossSalary;
                                    payStructureComponentsSingleRow.Earnings = _viewModel._generatePaySlipData.NetEarnings;
                                    _viewModel._payComponentsDummyDataSource.Add(payStructureComponentsSingleRow);
                                }
                            }
                        }
                        else
                        {
                            if (payXEle.Attribute("BaseFormula") != null)
                            {
                                bool isAddtostring = false;
                                int basisTypeValue = 0;

                                // Basis 2 always qualifies. Basis 3 qualifies only when both
                                // bounds are present and the chosen base falls in the inclusive
                                // range. BasisType picks that base: 1 is the slip's NetEarnings, 2
                                // is its GrossSalary, and 3 is the Earnings of the first dummy row
                                // whose IsBasicPay is 1. A missing or other BasisType leaves the
                                // element unqualified.
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                    isAddtostring = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        if (payXEle.Attribute("BasisType") != null)
                                            basisTypeValue = Convert.ToInt32(payXEle.Attribute("BasisType").Value);

                                        if (basisTypeValue == 1)
                                        {
                                            if (_viewModel._generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isAddtostring = true;
                                        }
                                        else if (basisTypeValue == 2)
                                        {
                                            if (_viewModel._generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isAddtostring = true;
                                        }
                                        else if (basisTypeValue == 3)
                                        {
                                            // Type 3 depends on a basic-pay row having been added
                                            // to the dummy source earlier in the same run; without
                                            // one the element stays unqualified. For example,
                                            // basic Earnings of 8000 with Min 5000 and Max 10000
                                            // qualify.
                                            var basicPayObject = (_viewModel._payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1))).ToList();
                                            if (basicPayObject != null && basicPayObject.Count > 0)
                                            {
                                                if (basicPayObject[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && basicPayObject[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isAddtostring = true;
                                            }
                                        }
                                    }

                                }

                                string _Formula = string.Empty;

                                string BasisFormula = payXEle.Attribute("BaseFormula").Value;

                                // An unqualified element keeps an empty formula, so it still
                                // reaches the row step below, with an amount of 0.
                                if (isAddtostring)
                                {
                                    // Formulas with "$$" are expanded by RecursiveString only when
                                    // PaidDays is positive. Otherwise the formula stays empty and
                                    // the amount is 0.
                                    if (BasisFormula.Contains("$$"))
                                    {
                                        if (_viewModel._generatePaySlipData.PaidDays > 0)
                                        {
                                            _Formula = RecursiveString(BasisFormula);
                                        }
                                    }
                                    else
                                    {
                                        // A formula without "$$" is treated as a plain number.
                                        // TryParse leaves 0 when the text is not a number, and the
                                        // parsed value is written back as text for Evaluate, so
                                        // "1500" gives 1500.
                                        decimal abc;
                                        decimal.TryParse(BasisFormula, out abc);
                                        _Formula = abc.ToString();
                                    }
                                }

                                decimal amount = Evaluate(_Formula);

                                PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);

                                payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);

                                // A row is produced or updated only for components that resolve to
                                // a non-zero Id.
                                if (payStructureComponentsSingleRow.PayComponent.Id != 0)
                                {
                                    // If the component already has a row, the first match is
                                    // overwritten with the new Amount and prorated Earnings, and
                                    // so is the first dummy row for it. No second row is added.
                                    var payStructureComponents = (_viewModel._payStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(payStructureComponentsSingleRow.PayComponent.Id))).ToList();
                                    if (payStructureComponents != null && payStructureComponents.Count > 0)
                                    {
                                        // Prorates the new amount: 5000 with 1 LOP day, 0 NA days
                                        // and 25 days in the month gives 5000 − 200 = 4800.
                                        decimal Calearn = amount - (amount * (_viewModel._generatePaySlipData.LOPDays + _viewModel._generatePaySlipData.NADays) / _viewModel._generatePaySlipData.TotalNoofDaysInaMonth);

                                        payStructureComponents[0].Amount = amount;
                                        payStructureComponents[0].Earnings = Calearn;

                                        var paycomponents = (_viewModel._payComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(payStructureComponentsSingleRow.PayComponent.Id))).ToList();
                                        if (paycomponents != null && paycomponents.Count > 0)
                                        {
                                            paycomponents[0].Amount = amount;
                                            paycomponents[0].Earnings = Calearn;
                                        }
                                    }
                                    else
                                    {
                                        // A new row gets the prorated Earnings, takes IsBasicPay
                                        // from the element when present, and is added to both the
                                        // main and the dummy sources. This is how a basic-pay
                                        // component becomes visible to later BasisType 3 checks.
                                        payStructureComponentsSingleRow.Amount = amount;
                                        if (_viewModel._generatePaySlipData.TotalNoofDaysInaMonth > 0)
                                            payStructureComponentsSingleRow.Earnings = payStructureComponentsSingleRow.Amount - (payStructureComponentsSingleRow.Amount * (_viewModel._generatePaySlipData.LOPDays + _viewModel._generatePaySlipData.NADays) / _viewModel._generatePaySlipData.TotalNoofDaysInaMonth);

                                        if (payXEle.Attribute("IsBasicPay") != null)
                                            payStructureComponentsSingleRow.IsBasicPay = Convert.ToInt32(payXEle.Attribute("IsBasicPay").Value);

                                        _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                                        _viewModel._payComponentsDummyDataSource.Add(payStructureComponentsSingleRow);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Overtime element. Only BasisId 2 yields a formula, so any other basis prices
                    // the hourly rate at 0, and BasisId must be present here.
                    if (payXEle.Attribute("BaseFormula") != null)
                    {
                        bool isAddtostring = false;
                        if (payXEle.Attribute("BasisId").Value.Equals("2"))
                            isAddtostring = true;

                        string _Formula = string.Empty;
                        decimal amount;
                        string BasisFormula = payXEle.Attribute("BaseFormula").Value;

                        if (isAddtostring)
                        {
                            if (BasisFormula.Contains("$$"))
                            {
                                if (_viewModel._generatePaySlipData.PaidDays > 0)
                                {
                                    _Formula = RecursiveString(BasisFormula);
                                }
                            }
                            else
                            {
                                decimal abc;
                                decimal.TryParse(BasisFormula, out abc);
                                _Formula = abc.ToString();
                            }
                        }
                        amount = Evaluate(_Formula);
                        PayStructureComponentsData payStructureComponentsSingleRow = new PayStructureComponentsData(_viewModel);

                        payStructureComponentsSingleRow.PayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList);
                        if (payStructureComponentsSingleRow.PayComponent.Id != 0)
                        {
                            // The evaluated amount is stored as the hourly rate in OTHoursPay, not
                            // as Amount.
                            payStructureComponentsSingleRow.IsOverTimeAttendance = 1;
                            payStructureComponentsSingleRow.OTHoursPay = amount;
                            _viewModel._payStructureComponentsDataSource.Add(payStructureComponentsSingleRow);
                            // Hours come from _OTPayComponentsDataSource and are copied only when
                            // exactly one entry matches the component. With none or several
                            // matches, OTHours keeps the value the new row started with.
                            if (_viewModel._OTPayComponentsDataSource != null && _viewModel._OTPayComponentsDataSource.Count > 0)
                            {
                                var OTHours = (_viewModel._OTPayComponentsDataSource.Where(x => x.PayComponent.Id == payStructureComponentsSingleRow.PayComponent.Id)).ToList();
                                if (OTHours != null && OTHours.Count == 1)
                                {
                                    payStructureComponentsSingleRow.OTHours = OTHours[0].OTHours;
                                }
                                // Every overtime row in the main source, not just the new one, is
                                // repriced so that Amount and Earnings both equal OTHours ×
                                // OTHoursPay; 12 hours at 150 gives 1800, for example. ToList
                                // forces the Select to run so the assignments take effect.
                                if (_viewModel._payStructureComponentsDataSource.Count() > 0)
                                {

                                    var _payStructComponents = (_viewModel._payStructureComponentsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1))
                                        .Select(x =>
                                        {
                                            x.Amount = (x.OTHours) * (x.OTHoursPay);
                                            x.Earnings = (x.OTHours) * (x.OTHoursPay);
                                            return x;
                                        })
                                        ).ToList();
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #endregion
    }
}

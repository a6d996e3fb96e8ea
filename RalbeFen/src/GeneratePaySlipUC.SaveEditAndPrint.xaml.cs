/*
 * Builds and runs the save, update, edit and print steps of a pay-slip voucher screen, and turns
 * pay-structure component XML into employee contribution rows. EmpEarningsBodyFilling reads one
 * component element and picks a row to add or update using its BasisId, DisableCalc and IsBasicPay
 * attributes. For formula-based components it calls RecursiveString to put component earnings into
 * the formula before Evaluate runs. Save and update both go through ValidTransaction, then
 * GetXElementForSave, then sp_NewTrans, and they share the editMode, _voucherSeries, voucherNo and
 * edited-voucher fields. EditProcess sets editMode to true, and a successful save or print clears
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using System.Xml.Linq;
using PendingType = PrivoLia.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GeneratePaySlipUC.xaml
    /// </summary>
    public partial class GeneratePaySlipUC : UserControl, ITransaction
    {
        #region Methods

        #region Methods

        #region Fillings

        /// <summary>
        /// Handles one pay-component element. A missing IsOverTimeAttendance attribute adds
        /// nothing, and so does a missing BasisId when the value is "0". The result lands in
        /// _empPayStructureComponentsDataSource as a new row or as a change to a row that is
        /// already there. Elements seen earlier can leave zero rows that a later formula element
        /// for the same component fills in.
        /// </summary>
        private void EmpEarningsBodyFilling(XElement payXEle)
        {
            if (payXEle.Attribute("IsOverTimeAttendance") != null)
            {
                if (payXEle.Attribute("IsOverTimeAttendance").Value == "0")
                {
                    if (payXEle.Attribute("BasisId") != null)
                    {
                        if (payXEle.Attribute("BasisId").Value.Equals("1"))
                        {
                            // With BasisId "1" and IsBasicPay "7", the Amount attribute is not
                            // read at all. Both entitlement and earnings come from the slip's
                            // TDSAmount, and the row is tagged with the Gratuity component type.
                            if (payXEle.Attribute("IsBasicPay") != null && payXEle.Attribute("IsBasicPay").Value.Equals("7"))
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList) as CommonMstData;
                                data.IsBasicPay = Convert.ToInt32(ComponentsType.Gratuity);
                                data.EmpEntitlement = _viewModel._generatePaySlipData.TDSAmount;
                                data.EmpEarnings = _viewModel._generatePaySlipData.TDSAmount;
                                _viewModel._empPayStructureComponentsDataSource.Add(data);
                            }
                            else
                            {
                                // Any other BasisId "1" component becomes a fixed-amount row, and
                                // only when Amount is above zero. An Amount of "0" or a negative
                                // value adds no row.
                                if (Convert.ToDecimal(payXEle.Attribute("Amount").Value) > 0)
                                {
                                    var et = new PayStructureComponentsData(_viewModel);
                                    et.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList) as CommonMstData;
                                    et.EmpEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                                    et.EmpEarnings = et.EmpEntitlement;
                                    _viewModel._empPayStructureComponentsDataSource.Add(et);
                                }
                            }
                        }
                        else
                        {
                            // When DisableCalc is 1, the component gets a zero row, but only if no
                            // row with the same component Id exists yet. If one does, the new
                            // object is thrown away and the existing row keeps its values.
                            if (Convert.ToInt32(payXEle.Attribute("DisableCalc").Value) == 1)
                            {
                                PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList) as CommonMstData;
                                var find = _viewModel._empPayStructureComponentsDataSource.Where(x => x.EmpPayComponent.Id.Equals(data.EmpPayComponent.Id)).ToList();
                                if (find != null && find.Count > 0)
                                {
                                    data.EmpEntitlement = 0;
                                    data.EmpEarnings = 0;
                                }
                                else
                                {
                                    data.EmpEntitlement = 0;
                                    data.EmpEarnings = 0;
                                    _viewModel._empPayStructureComponentsDataSource.Add(data);
                                }
                            }
                            else if (payXEle.Attribute("BaseFormula") != null)
                            {
                                // isApplicable decides whether the formula is resolved at all.
                                // BasisId "2" always applies. BasisId "3" applies only when the
                                // chosen value lies within MinAmount..MaxAmount, both ends
                                // included.
                                bool isApplicable = false;
                                int basisType = 0;
                                if (payXEle.Attribute("BasisId").Value.Equals("2"))
                                    isApplicable = true;
                                else if (payXEle.Attribute("BasisId").Value.Equals("3"))
                                {
                                    if (payXEle.Attribute("MinAmount") != null && payXEle.Attribute("MaxAmount") != null)
                                    {
                                        // When BasisType is absent, basisType stays 0, which
                                        // matches none of the three branches, so a BasisId "3"
                                        // component is then not applicable.
                                        if (payXEle.Attribute("BasisType") != null) basisType = Convert.ToInt32(payXEle.Attribute("BasisType").Value);
                                        if (basisType == 1)
                                        {
                                            if (_viewModel._generatePaySlipData.NetEarnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.NetEarnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isApplicable = true;
                                        }
                                        else if (basisType == 2)
                                        {
                                            if (_viewModel._generatePaySlipData.GrossSalary >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && _viewModel._generatePaySlipData.GrossSalary <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                isApplicable = true;
                                        }
                                        else if (basisType == 3)
                                        {
                                            // BasisType 3 compares the earnings of the first dummy
                                            // component whose IsBasicPay is 1. If no such
                                            // component exists, the element stays not applicable.
                                            var find = _viewModel._payComponentsDummyDataSource.Where(x => x.IsBasicPay.Equals(1)).ToList();
                                            if (find != null && find.Count > 0)
                                            {
                                                if (find[0].Earnings >= Convert.ToDecimal(payXEle.Attribute("MinAmount").Value) && find[0].Earnings <= Convert.ToDecimal(payXEle.Attribute("MaxAmount").Value))
                                                    isApplicable = true;
                                            }
                                        }
                                    }
                                }

                                // baseFormulaStr stays empty unless the component applies. That
                                // empty string is what reaches Evaluate further down for a
                                // component that does not apply.
                                string baseFormulaStr = string.Empty;
                                if (isApplicable)
                                {
                                    string findBaseFormula = payXEle.Attribute("BaseFormula").Value;
                                    // A formula that holds "$$" placeholders has them replaced
                                    // with component earnings, using the two-argument
                                    // RecursiveString. Otherwise the text is read as a plain
                                    // number.
                                    if (findBaseFormula.Contains("$$"))
                                    {
                                        baseFormulaStr = RecursiveString(findBaseFormula, 1);
                                    }
                                    else
                                    {
                                        decimal str;
                                        // A failed TryParse leaves str at 0, so text that is not
                                        // numeric becomes the formula "0".
                                        decimal.TryParse(findBaseFormula, out str);
                                        baseFormulaStr = str.ToString();
                                    }
                                }

                                // When NoneedPF is set, IsBasicPay "3" adds a zero-earnings row
                                // only if the component applies. The IsBasicPay "2" branch for
                                // NoneedESI below adds its zero row without checking isApplicable.
                                if (payXEle.Attribute("IsBasicPay").Value.Equals("3") && _viewModel._generatePaySlipData.NoneedPF)
                                {
                                    if (isApplicable)
                                    {
                                        PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                        data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList) as CommonMstData;
                                        data.EmpEarnings = 0;
                                        _viewModel._empPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                                else if (payXEle.Attribute("IsBasicPay").Value.Equals("2") && _viewModel._generatePaySlipData.NoneedESI)
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                                    data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList) as CommonMstData;
                                    data.EmpEarnings = 0;
                                    _viewModel._empPayStructureComponentsDataSource.Add(data);
                                }
                                else
                                {
                                    // Evaluate turns the resolved formula text into the component
                                    // amount. For example, "$$12@@*0.12" with component 12 earning
                                    // 25000 becomes "25000*0.12".
                                    decimal baseComponentAmt = Evaluate(baseFormulaStr);

                                    var data = new PayStructureComponentsData(_viewModel);
                                    data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList) as CommonMstData;
                                    var find = _viewModel._empPayStructureComponentsDataSource.Where(x => x.EmpPayComponent.Id.Equals(data.EmpPayComponent.Id)).ToList();
                                    // An existing row for the component is overwritten only while
                                    // its entitlement is still 0, such as a row placed by the
                                    // DisableCalc branch. A row that already has a non-zero amount
                                    // is kept, and the new object is dropped.
                                    if (find != null && find.Count > 0)
                                    {
                                        if (find[0].EmpEntitlement == 0)
                                        {
                                            find[0].EmpEntitlement = baseComponentAmt;
                                            find[0].EmpEarnings = baseComponentAmt;
                                        }
                                    }
                                    else
                                    {
                                        data.EmpEntitlement = baseComponentAmt;
                                        data.EmpEarnings = baseComponentAmt;
                                        _viewModel._empPayStructureComponentsDataSource.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any IsOverTimeAttendance value other than "0" makes an overtime row from
                    // Amount without setting EmpEarnings. The same Amount is also copied into the
                    // slip's OTHoursPay.
                    PayStructureComponentsData data = new PayStructureComponentsData(_viewModel);
                    data.EmpPayComponent = lh.GetCommonMstDataByGivenList(payXEle.Attribute("PayComponentId").Value, _viewModel.PayComponentList) as CommonMstData;
                    data.IsOverTimeAttendance = 1;
                    data.EmpEntitlement = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                    _viewModel._empPayStructureComponentsDataSource.Add(data);

                    _viewModel._generatePaySlipData.OTHoursPay = Convert.ToDecimal(payXEle.Attribute("Amount").Value);
                }
            }
        }

        /// <summary>
        /// Replaces each "$$id@@" placeholder with the Amount of the dummy pay component with that
        /// Id, one placeholder per call, and recurses until no "$$" is left. A string that has no
        /// "$$" comes back as the empty string, not unchanged.
        /// </summary>
        public string RecursiveString(string baseFormulaStr)
        {
            string returnVal = string.Empty;
            if (baseFormulaStr.Contains("$$"))
            {
                // Takes the text between the first "$$" and the next "@@" after it. In
                // "$$5@@+$$7@@" that is "5". The text must be a valid Int64 for the lookup below.
                var str = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string fv = string.Empty;
                var find = _viewModel._payComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(Convert.ToInt64(str))).ToList();
                if (find != null && find.Count > 0)
                {
                    fv = find[0].Amount.ToString();
                }
                // A placeholder whose Id is not in the dummy list is replaced with nothing. So
                // "$$9@@+100" with no component 9 becomes "+100".
                returnVal = baseFormulaStr.Replace("$$" + str + "@@", fv);
                if (returnVal.Contains("$$"))
                {
                    returnVal = RecursiveString(returnVal);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Same placeholder resolution as the one-argument overload, except it puts in each
        /// component's Earnings instead of its Amount. The int argument is only passed along in the
        /// recursion. EmpEarningsBodyFilling uses this overload.
        /// </summary>
        public string RecursiveString(string baseFormulaStr, int id)
        {
            string returnVal = string.Empty;
            if (baseFormulaStr.Contains("$$"))
            {
                var str = baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).Remove(baseFormulaStr.Substring(baseFormulaStr.IndexOf("$$") + 2).IndexOf("@@"));
                string fv = string.Empty;
                var find = _viewModel._payComponentsDummyDataSource.Where(x => x.PayComponent.Id.Equals(Convert.ToInt64(str))).ToList();
                if (find != null && find.Count > 0)
                {
                    // If the lookup matches several rows, the first one's Earnings is used.
                    // Replace then swaps every copy of that exact placeholder in one step, so
                    // "$$3@@*2+$$3@@" with earnings 100 becomes "100*2+100".
                    fv = find[0].Earnings.ToString();
                }
                returnVal = baseFormulaStr.Replace("$$" + str + "@@", fv);
                if (returnVal.Contains("$$"))
                {
                    returnVal = RecursiveString(returnVal, 1);
                }
            }
            return returnVal;
        }

        #endregion

        #region Transaction

        #region ITransaction Members

        public int TransID
        {
            get;
            set;
        }

        public string TransName
        {
            get;
            set;
        }

        public int SaveTransaction()
        {
            return (SaveTransactionProcess());
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public bool PrintTransaction()
        {
            return (PrintTransactionProcess());
        }

        public bool ReprintTransaction()
        {
            return (ReprintTransactionProcess());
        }

        /// <summary>
        /// Refresh and clear are passed to the common helper with this screen's menu data, and do
        /// not reset any fields of this control themselves.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public bool ConfigureTransaction()
        {
            return (ConfigureTransactionProcess());
        }

        public bool ValidTransaction()
        {
            return (ValidTransactionProcess());
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Returns 1 whatever DeleteMechanism does, so callers cannot tell from the return value
        /// whether anything was deleted. CancelTransaction below works the same way.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return (1);
        }

        /// <summary>
        /// Import only shows a message and returns 0.
        /// </summary>
        public int ImportTransaction()
        {
            int result = 0;
            msh.MessageBox(MessageType.Message, "Work in Progress");
            return result;
        }

        /// <summary>
        /// This method calls GenerateStatementOfREquiredTransaction to generate Voucher detail report.
        /// </summary>
        /// <returns></returns>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.VoucherDetailsLogReport, _fmData);
            return 1;
        }

        public int CancelTransaction()
        {
            CancelMechanism();
            return (1);
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }


        public int ManualVoucherTransaction()
        {
            return (ManualVoucherTransactionProcess());
        }

        /// <summary>
        /// Gives the lock-days limit from the menu data together with the slip date, so the caller
        /// can test the date against that limit.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._generatePaySlipData.Date;
        }

        #endregion

        #region PrivateMethods

        #region Save

        /// <summary>
        /// Fetches the pending Id for the chosen branch first. Then it saves a new voucher or
        /// updates the edited one, depending on editMode. Any positive result resets the screen for
        /// the next slip and leaves edit mode.
        /// </summary>
        private int SaveTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._generatePaySlipData.Branch.Id);

            int result = 0;

            if (!editMode)
            {
                result = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                // The update path runs the edited-voucher refresh here. It does this without
                // calling TransUpdateProcess, which holds the same three steps.
                result = Convert.ToInt32(UpdateMechanism(false));
                if (result > 0)
                {
                    SetColorToTheLastVoucherNo();
                    RefreshTransaction();
                }
            }
            if (result > 0)
            {
                ClearingValues();
                ClearingFieldsBeforeFillingEmpDetails();
                // After a successful save or update, the slip date resets to the current date and
                // focus returns to the month box, ready for the next entry.
                _viewModel._generatePaySlipData.Date = DateTime.Now;
                comboMonth.Focus();

                // Footer totals are recomputed after ClearingValues has emptied the collections,
                // so both footers show the emptied state.
                _viewModel.UpdateFooterData();
                _viewModel.UpdateFooterDataForDeductions();

                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Update used by printing. printMode is passed to UpdateMechanism so the edited voucher
        /// series and number become the current ones. The last-voucher display is refreshed only
        /// when the update succeeds.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }

        /// <summary>
        /// Saves a new voucher. _transId must be set before GetXElementForSave, because that method
        /// writes it into the advanced-voucher element. A failed validation returns false and shows
        /// nothing from here.
        /// </summary>
        private bool SaveMechanism()
        {
            bool result = false;

            if (ValidTransaction())
            {
                // The new transaction Id is one more than the latest Id the helper returns for
                // this branch and user. For example, a latest Id of 41 gives 42.
                _viewModel._transId = (ch.GetTransIdForARequiredBranchAndUserId(_viewModel._generatePaySlipData.Branch.Id)) + 1;

                XElement transEle = GetXElementForSave();

                string str = dch.GetResultFromDataBase(SPName.sp_NewTrans.ToString(), transEle, TransType.Save.ToString());

                // The save returns a voucher number as text. Text that does not parse, or a parsed
                // value of 0 or less, is reported as an error and returns false.
                result = Int32.TryParse(str, out voucherNo);

                if (result && (voucherNo > 0))
                {
                    // On success, the voucher number from the stored procedure is joined with the
                    // series for display, and becomes the menu's last voucher series and number.
                    // SetColorToTheLastVoucherNo later reads these.
                    _viewModel._generatePaySlipData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Message, "Transaction saved successfully with VoucherNo " + _viewModel._generatePaySlipData.LastVNo);

                    vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, 0);

                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                {
                    result = false;
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the "Trans" element sent to sp_NewTrans for both save and update. The voucher
        /// series is recomputed on every call from the menu item, date, branch and executive, with
        /// the current _voucherSeries passed in.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement transEle = new XElement("Trans");

            // The transacting user is stamped only on new vouchers. An update keeps whatever user
            // the edited voucher was loaded with.
            if (!editMode)
                _viewModel._generatePaySlipData.TransactedUser = LoginUserSession._userName;

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._generatePaySlipData.Date, _viewModel._generatePaySlipData.Branch.VoucherSeriesText, string.Empty, _viewModel._generatePaySlipData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, _voucherSeries);

            // The advanced-voucher element is built from the current voucherNo field and _transId.
            // It is added to the document only when not in edit mode.
            XElement xEleForAdvVoucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, 0, false, _viewModel._transId, 0);

            XElement salaryHeaderEle = _viewModel.GetHeaderDataXElement();
            XElement payslipHeaderEle = _viewModel.GetHeaderDataXElementForGeneratePayslip();
            XElement earningsBodyEle = _viewModel.GetCheckOUTDataXElementForEarnings();
            XElement deductionsBodyEle = _viewModel.GetCheckOUTDataXElementForDeductions();
            XElement emplrCBodyEle = _viewModel.GetEmplrEarningsDataXElement();
            XElement empCBodyEle = _viewModel.GetEmpEarningsDataXElement();
            XElement PAYERowEle = _viewModel.GetPAYEDataXElementRowWise();
            XElement pendelDataEle = _viewModel.GetPendingDataXElementPaySlip(PendingType.Salary);
            XElement pendSetoffForLoansEle = _viewModel.GetPendingSetoffDataXElementForLoans();
            XElement pendSetoffForAdvancesEle = _viewModel.GetPendingSetoffDataXElementForAdvances();
            XElement OTDataEle = _viewModel.GetOTDataXElement();

            // A held slip sends an empty "Ledger" element instead of the ledger rows.
            XElement ledgerEle = new XElement("Ledger");
            if (!_viewModel._generatePaySlipData.Hold)
            {
                ledgerEle = _viewModel.GetLedgerDataXElementRowWiseForAT();
            }

            if (editMode)
            {
                // The edit payload has the same children in the same order as the save payload,
                // only without the leading advanced-voucher element.
                transEle.Add(salaryHeaderEle, payslipHeaderEle, earningsBodyEle, deductionsBodyEle, emplrCBodyEle, empCBodyEle, PAYERowEle, pendSetoffForLoansEle, pendSetoffForAdvancesEle, ledgerEle, pendelDataEle, OTDataEle);
            }
            else
            {
                transEle.Add(xEleForAdvVoucher, salaryHeaderEle, payslipHeaderEle, earningsBodyEle, deductionsBodyEle, emplrCBodyEle, empCBodyEle, PAYERowEle, pendSetoffForLoansEle, pendSetoffForAdvancesEle, ledgerEle, pendelDataEle, OTDataEle);
            }
            return transEle;
        }

        /// <summary>
        /// Updates the edited voucher. Unlike save, an empty result string from the stored
        /// procedure means success. Any non-empty text returns false without a message.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The voucher-edit insertion step runs before the update XML is built, using the
                // edited series and number kept by EditProcess.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.sp_NewTrans.ToString());

                XElement updateSalaryEle = GetXElementForSave();

                string str = dch.GetResultFromDataBase(SPName.sp_NewTrans.ToString(), updateSalaryEle, TransType.Update.ToString());

                if (string.IsNullOrEmpty(str))
                {
                    // In print mode the edited series and number become the current voucher, so
                    // the print that follows uses the voucher just updated.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = true;
                    _viewModel._transId = 0;
                    string str1 = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Message, "Transaction '" + str1 + "' updated successfully.");
                }
            }

            return result;
        }

        /// <summary>
        /// Resets the employee-specific slip fields, the loan and advance totals, and the six row
        /// collections. Month, branch and the other header selections are kept, so the next
        /// employee can be entered for the same period.
        /// </summary>
        private void ClearingValues()
        {
            _viewModel._generatePaySlipData.JoinDate = LoginUserSession._defaultDate;
            _viewModel._generatePaySlipData.EmployeeName = null;
            _viewModel._generatePaySlipData.Department = null;
            _viewModel._generatePaySlipData.Designation = null;
            _viewModel._generatePaySlipData.PayStructure = null;
            _viewModel._generatePaySlipData.BankName = string.Empty;
            _viewModel._generatePaySlipData.AccountNo = string.Empty;
            _viewModel._generatePaySlipData.WorkingDays = 0;
            _viewModel._generatePaySlipData.PaidDays = 0;
            _viewModel._generatePaySlipData.Leaves = 0;
            _viewModel._generatePaySlipData.AdjustedLeaves = 0;
            _viewModel._generatePaySlipData.LOPDays = 0;
            _viewModel._generatePaySlipData.OTHours = 0;
            _viewModel._generatePaySlipData.Hold = false;
            _viewModel._generatePaySlipData.OTHoursPay = 0;
            _viewModel._generatePaySlipData.Remarks = string.Empty;

            _viewModel._generatePaySlipData.TotalLoanAmount = 0;
            _viewModel._generatePaySlipData.PaidLoanAmount = 0;
            _viewModel._generatePaySlipData.RemainLoanAmount = 0;

            _viewModel._generatePaySlipData.TotalAdvanceAmount = 0;
            _viewModel._generatePaySlipData.PaidAdvanceAmount = 0;
            _viewModel._generatePaySlipData.RemainAdvanceAmount = 0;

            // The pay structure goes back to PayStructureForConfig only when that value is set
            // with a positive Id. Otherwise it stays null from the line above.
            if (_viewModel._generatePaySlipData.PayStructureForConfig != null && _viewModel._generatePaySlipData.PayStructureForConfig.Id > 0)
                _viewModel._generatePaySlipData.PayStructure = _viewModel._generatePaySlipData.PayStructureForConfig;

            _viewModel._payStructureComponentsDataSource.Clear();
            _viewModel._payComponentsDummyDataSource.Clear();
            _viewModel._generatePaySilpDeductionsDataSource.Clear();
            _viewModel._emplrPayStructureComponentsDataSource.Clear();
            _viewModel._empPayStructureComponentsDataSource.Clear();
            _viewModel._billsAdjustmentsDataSource.Clear();
        }

        /// <summary>
        /// Shows the last voucher saved from this menu, using the series and number kept in
        /// _fmData, with display mode 0. An edited voucher is shown with mode 1.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._generatePaySlipData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, 0);
        }

        #endregion

        #region Edit

        /// <summary>
        /// We call this EditTransactionProcess method to show Edit Transaction Window.If OKClicked is true called EditMechanism 
        /// with VoucherSeries and VoucherNo.
        /// </summary>
        private void EditTransactionProcess()
        {
            // The dialog is modal. EditMechanism runs only when the user confirms with OK.
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();

            if (editWindow.cwin.OKClicked)
            {
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
        }

        /// <summary>
        /// In this EditMechanism method we will get the VoucherDetails from the database with given VS and VN.And after clearing the values,
        /// called FillValuesOfTheTransactionForTheEditedVoucherNo methodto fill the values.
        /// </summary>
        /// <param name="editVoucherSeries"></param>
        /// <param name="editVoucherNo"></param>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A number of zero or less, or an empty series, reopens the edit dialog through
            // EditTransaction. The user is asked again until they give valid input or cancel.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                // The true result of CheckForVoucherCancellation is the path that goes on editing,
                // and the false result reports the voucher as cancelled.
                if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    int count = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                    // Editing goes ahead only when the pending check returns 0. Any other count
                    // opens the linked-transaction view for that voucher.
                    if (count == 0)
                    {
                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                    }
                    else
                    {
                        var str = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        GetLinkedTransactionWindowUC findledgerwindow = new GetLinkedTransactionWindowUC(str, true,_fmData.MenuItemId);
                    }
                }
                else
                {
                    var str = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Message, "Transaction '" + str + "' is Cancelled");
                }
            }
            else
                EditTransaction();
        }

        /// <summary>
        /// DoEditMechanism method to get data from database.
        /// </summary>
        /// <param name="voucherSeries_Edit"></param>
        /// <param name="voucherNo_Edit"></param>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // Any exception raised while loading the voucher is shown as an error message instead
            // of being thrown further.
            try
            {
                string str = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                // An empty result means no voucher was found. EditProcess has already shown a
                // message, and the edit dialog opens again.
                if (string.IsNullOrEmpty(str))
                {
                    editMode = false;
                    EditTransaction();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Asks sp_NewTrans for the voucher by menu item, series and number. On success it clears
        /// the screen, loads the returned XML in edit mode and locks the header selectors. It
        /// returns the raw result, so the caller can tell whether the voucher was found.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement ele = new XElement("Voucher",
               new XElement("VoucherData",
                   new XAttribute("MenuItemId", _fmData.MenuItemId),
                   new XAttribute("VS", voucherSeries_Edit),
                   new XAttribute("VN", voucherNo_Edit)));

            string str = dch.GetResultFromDataBase(SPName.sp_NewTrans.ToString(), ele, TransType.Edit.ToString());
            if (!string.IsNullOrEmpty(str))
            {
                ClearingTheTransactionValues();
                XElement root = XElement.Parse(str);

                // editMode is set before FillValuesOfTheTransactionForTheEditedVoucherNo so the
                // view model fills in edit mode. It stays true until a save, update-print or
                // failed lookup clears it.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(root, true, editMode);

                // Date, branch, pay location, month, year, pay structure and employee are
                // disabled, so an edited slip cannot be moved to another period or employee.
                dpDate.IsEnabled = false;
                comboBranch.IsEnabled = false;
                comboPayLocation.IsEnabled = false;
                comboMonth.IsEnabled = false;
                comboPayStructure.IsEnabled = false;
                comboEmployeeName.IsEnabled = false;
                comboEmployeeCode.IsEnabled = false;
                comboYear.IsEnabled = false;

                // The edited number comes from the argument, while the series is split out of the
                // voucher text in the returned XML. Element 0 of the split holds the series.
                editedVoucherNo = voucherNo_Edit;

                string voucherSeries = tvh.GetEditedVoucherVS(root);
                _viewModel._generatePaySlipData.LastVNo = voucherSeries;
                vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, 1);

                String[] voucherArr = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeries);
                editedVoucherSeries = voucherArr[0];
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter valid Voucher No.");
                editMode = false;
            }

            return str;
        }

        /// <summary>
        /// We will clear values of TransationHeader,TransactionBody In ClearingTheTransactionValues method.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            _viewModel._generatePaySlipData.Month = null;

            _viewModel._generatePaySlipData.EmployeeName = null;

            ClearingBodyValues();
            ClearingHeaderValues();
        }

        /// <summary>
        /// In this ClearingHeaderValues method we are clearing the values of TransactionHeader.
        /// </summary>
        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();

            // Clearing the header also leaves the at-edit mode flag.
            atEditMode = false;
        }

        /// <summary>
        /// In this ClearingBodyValues method we are clearing the values of the Body DataGrid.
        /// </summary>
        private void ClearingBodyValues()
        {
            // The four grids are bound again to the view model's collections after ClearBody, so
            // they show the current collection objects.
            _viewModel.ClearBody();

            dgBody.ItemsSource = _viewModel._payStructureComponentsDataSource;
            dgBody1.ItemsSource = _viewModel._generatePaySilpDeductionsDataSource;
            dgBody2.ItemsSource = _viewModel._emplrPayStructureComponentsDataSource;
            dgBody3.ItemsSource = _viewModel._empPayStructureComponentsDataSource;

            // Focus moves to the earnings grid only outside edit mode.
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        #endregion

        #region Design

        /// <summary>
        /// Opens the print-design tool for this menu after the user picks a print mode. The
        /// designer gets empty pay-component objects under six named sections, and a new
        /// GeneratePaySlipData as the header template.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId);

            PrintModeWindow prntmodewindow = new PrintModeWindow();
            prntmodewindow.cwin.ShowDialog();

            if (prntmodewindow.cwin.OKClicked)
            {
                if (!string.IsNullOrEmpty(prntmodewindow._data.PrintMode))
                {
                    List<PrintingDataObjects> pdos = new List<PrintingDataObjects>();
                    pdos.Add(new PrintingDataObjects { Name = "Earnings Body", Obj = new PayStructureComponentsData(_viewModel) });
                    pdos.Add(new PrintingDataObjects { Name = "Deductions Body", Obj = new PayStructureComponentsData(_viewModel) });
                    pdos.Add(new PrintingDataObjects { Name = "Employer Contribution(Empr)", Obj = new PayStructureComponentsData(_viewModel) });
                    pdos.Add(new PrintingDataObjects { Name = "Employer Contribution(Empl)", Obj = new PayStructureComponentsData(_viewModel) });
                    pdos.Add(new PrintingDataObjects { Name = "Over Time", Obj = new PayStructureComponentsData(_viewModel) });
                    pdos.Add(new PrintingDataObjects { Name = "Leave Details", Obj = new PayStructureComponentsData(_viewModel) });

                    pdh.PrintDesignProcess(new GeneratePaySlipData(_viewModel), pdos, new PayStructureComponentsData(_viewModel), prntmodewindow._data.PrintMode);
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please Select Print Mode.");
                    // Confirming with no print mode chosen shows a message and opens the mode
                    // dialog again. Closing it without OK ends the loop.
                    PrintDesignTransaction();
                }
            }
        }

        #endregion

        #region Print

        /// <summary>
        /// In this PrintTransactionProcess method we are checking wheather it is EditMode or not.Then we are calling the 
        /// methods according to the conditions.
        /// </summary>
        /// <returns></returns>
        private bool PrintTransactionProcess()
        {
            bool result = false;

            if (!editMode)
            {
                // Convert.ToBoolean treats any non-zero result as success. A failed save returns
                // 0, and nothing is printed.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    result = PrintMechanism(1);
                }
            }
            else
            {
                // Update in print mode makes the edited voucher current for printing. The
                // last-voucher display is refreshed here again, and edit mode ends before
                // printing.
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;

                    result = PrintMechanism(1);
                }
            }
            return result;
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion
    }
}

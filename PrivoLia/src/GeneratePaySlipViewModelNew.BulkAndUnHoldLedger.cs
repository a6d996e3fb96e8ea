/*
 * Turns one payslip row's pay grids into ledger postings, and its earnings grid into finance
 * receipt rows, all as XML returned to the caller. Both ledger builders walk the same four
 * component grids in the same order (earnings, deductions, employer components, employee
 * components) and then add loan and advance recoveries. They differ only in the flag that gates
 * them and in the menu id and transaction id put on each posting. For each grid, the distinct
 * component ids go through ParseAccountsXElement to fetch an account pair per id, and a posting is
 * made only when both accounts resolve. Every posting also reads the shared _generatePaySlipData
 * for the voucher date, the branch and the loan and advance accounts, so that field must be set
 * before any call that posts.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class GeneratePaySlipViewModelNew
    {
        /// <summary>
        /// Builds the ledger for a row saved in bulk and stamps every posting with the PaySlip menu
        /// id and the row's BulkTransId. The i argument is passed unchanged to every posting as the
        /// row number, so all postings from one row share it. A held row gets back an empty Ledger
        /// element, not null.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForBulk(GeneratePaySlipBodyData _bodyData, int i)
        {
            // Root that every posting below is handed to. It is returned as it is, even when it
            // has no children.
            XElement xEle = new XElement("Ledger");
            // Only a row with Hold false is posted. When Hold is true the whole try block is
            // skipped and no account lookup is made.
            if (!_bodyData.Hold)
            {
                // Any exception stops the remaining postings and is passed on to the caller, so a
                // partial ledger is never returned.
                try
                {
                    // Distinct collapses several rows for the same component into one id, so each
                    // component gets one posting with the summed amount instead of one posting per
                    // row.
                    var _payComponentsIds = _bodyData.PayStructureComponentsDataSource.Select(x => x.PayComponent.Id).Distinct().ToList();
                    // An empty grid skips the account lookup, so the lookup is never called with
                    // an empty list.
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        // The lookup returns XML with one element per component id. Each element
                        // carries MstId, EmployeeAccountId and ExpancecAccountId. An empty reply
                        // skips this grid; Parse throws on a malformed string, and the catch below
                        // passes that on.
                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        // A null result (empty reply) or a root with no children gives no postings
                        // for this grid, but the later grids and the loan and advance lines still
                        // run.
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            // Loops over ids, not rows, so each component posts at most once per
                            // grid.
                            foreach (var mstId in _payComponentsIds)
                            {
                                // Totals every row for this component. For example, earnings rows
                                // of 100 and 50 under component id 5 give one amount of 150.
                                var amount = _bodyData.PayStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(mstId)).Sum(x => x.Earnings);
                                // Both account ids start at zero. If there is no matching element
                                // or an attribute is missing, they stay zero, and the check before
                                // posting treats that as unresolved.
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                // Scans the whole reply again for every id, so a grid with n ids
                                // against n reply elements makes up to n×n MstId reads.
                                foreach (var _ele in resXE.Elements())
                                {
                                    // Elements without MstId are passed over. A MstId that is not
                                    // a whole number makes Convert.ToInt64 throw, which ends the
                                    // whole method.
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value);//Employee Account  Dr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//Expense Account Cr 
                                        // Stops at the first element whose MstId matches, so a
                                        // later element with the same MstId is ignored.
                                        break;
                                    }
                                }
                                // Earnings
                                if (amount != 0 && EmpAccountId>0 && ExpAccountId>0)
                                {
                                    // A posting needs a non-zero total and both accounts above
                                    // zero. A negative total still posts, because only zero is
                                    // excluded. The amount goes in the tenth and last argument
                                    // positions, with zeros in the ninth and thirteenth; the loan
                                    // and advance calls below use the opposite layout. A new
                                    // helper is created for each posting and is given xEle as its
                                    // target.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PaySlip), _bodyData.BulkTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    // Deductions
                    _payComponentsIds = _bodyData.GeneratePaySilpDeductionsDataSource.Select(x => x.DeductionPayComponent.Id).Distinct().ToList();
                    // Same steps as the earnings block, keyed by DeductionPayComponent ids. The
                    // list was just rebuilt from the deductions grid, replacing the earnings ids.
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        // Each grid makes its own lookup call, so one ledger build can make up to
                        // four calls, one for each non-empty grid.
                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            foreach (var mstId in _payComponentsIds)
                            {
                                // Sums DeductionAmount per component. For example, deductions of
                                // 20 and 30 under id 8 give one posting of 50.
                                var amount = _bodyData.GeneratePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(mstId)).Sum(x => x.DeductionAmount);
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                foreach (var _ele in resXE.Elements())
                                {
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value); // Employee Account Cr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//  Transit Account Dr
                                        break;
                                    }
                                }
                                // Deductions
                                if (amount != 0 && EmpAccountId > 0 && ExpAccountId > 0)
                                {
                                    // Deductions are passed with the same argument layout as
                                    // earnings: the EmployeeAccountId account goes in the debit
                                    // position and the ExpancecAccountId account in the credit
                                    // position.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PaySlip), _bodyData.BulkTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    //EmployeeRsidents
                    _payComponentsIds = _bodyData.EmplrPayStructureComponentsDataSource.Select(x => x.EmplrPayComponent.Id).Distinct().ToList();
                    // Employer component grid: ids come from EmplrPayComponent, and the next steps
                    // sum EmplrEarnings for each id.
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            foreach (var mstId in _payComponentsIds)
                            {
                                // Rows of the employer grid are totalled the same way as earnings,
                                // so two rows of 40 under one id give 80.
                                var amount = _bodyData.EmplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(mstId)).Sum(x => x.EmplrEarnings);
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                foreach (var _ele in resXE.Elements())
                                {
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value);//Employee Account  Dr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//Expense Account Cr 
                                        break;
                                    }
                                }
                                // Earnings
                                if (amount != 0 && EmpAccountId > 0 && ExpAccountId > 0)
                                {
                                    // Posted with the same layout, menu id and BulkTransId as the
                                    // earnings postings.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PaySlip), _bodyData.BulkTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    //EmployeeRsidents


                    //Employee Raisdents Contribution
                    _payComponentsIds = _bodyData.EmpPayStructureComponentsDataSource.Select(x => x.EmpPayComponent.Id).Distinct().ToList();
                    // Employee component grid: ids come from EmpPayComponent, and the next steps
                    // sum EmpEarnings for each id.
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            foreach (var mstId in _payComponentsIds)
                            {
                                // Totals per id as in the other grids. A total of exactly zero
                                // produces no posting, even when both accounts resolve.
                                var amount = _bodyData.EmpPayStructureComponentsDataSource.Where(x => x.EmpPayComponent.Id.Equals(mstId)).Sum(x => x.EmpEarnings);
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                foreach (var _ele in resXE.Elements())
                                {
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value);//Employee Account  Dr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//Expense Account Cr 
                                        break;
                                    }
                                }
                                // Earnings
                                if (amount != 0 && EmpAccountId > 0 && ExpAccountId > 0)
                                {
                                    // Last component posting for the row. The loan and advance
                                    // lines after it do not depend on any grid lookup.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PaySlip), _bodyData.BulkTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    // Employee PF Contribution


                    // Employee Loan
                    if (_bodyData.LoanAmountPerMonth > 0)
                    {
                        // Loan recovery posts only for a positive monthly amount; zero or negative
                        // skips it. The debit is the employee's own id from EmployeeName and the
                        // credit is ContraAccount from _generatePaySlipData. The amount sits in
                        // the ninth and thirteenth positions with 1 between them, and the advance
                        // call passes 2 there instead.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PaySlip), _bodyData.BulkTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, _bodyData.EmployeeName.Id/* Ledger Head to be Debited*/, _generatePaySlipData.ContraAccount.Id/*Ledger Head to be Credited*/, _bodyData.LoanAmountPerMonth, 0, "", 1, _bodyData.LoanAmountPerMonth, 0);
                    }
                    //  Employee Advance
                    if (_bodyData.AdvanceAmountPerMonth > 0)
                    {
                        // Same shape as the loan line, but it credits AdvAccount and passes 2.
                        // Like the loan, it posts only for a positive AdvanceAmountPerMonth.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PaySlip), _bodyData.BulkTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, _bodyData.EmployeeName.Id/* Ledger Head to be Debited*/, _generatePaySlipData.AdvAccount.Id/*Ledger Head to be Credited*/, _bodyData.AdvanceAmountPerMonth, 0, "", 2, _bodyData.AdvanceAmountPerMonth, 0);
                    }



                }
                catch { throw; }
            }
            // Carries every posting made for the row. For a held row, or one where no grid
            // resolves accounts and there is no loan or advance, it has no children.
            return xEle;
        }

        /// <summary>
        /// Mirror of the bulk builder for a row released from hold. It runs only when UnHold is
        /// true, and it stamps each posting with the row's own AgainstMenu and AgainstTransId
        /// instead of the PaySlip menu and BulkTransId. The two gates are independent: a row with
        /// Hold and UnHold both false is posted by the bulk builder but returns an empty Ledger
        /// here.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForUnHold(GeneratePaySlipBodyData _bodyData, int i)
        {
            // Same empty root as the bulk path, so callers get a Ledger element whether or not
            // anything posts.
            XElement xEle = new XElement("Ledger");
            if (_bodyData.UnHold)
            {
                // As in the bulk method, any exception ends processing and is passed on to the
                // caller.
                try
                {
                    // The grids, their order and the lookup handling match the bulk builder step
                    // for step, so a change to one method's grid handling needs the same change
                    // here to keep the two ledgers alike.
                    var _payComponentsIds = _bodyData.PayStructureComponentsDataSource.Select(x => x.PayComponent.Id).Distinct().ToList();
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            foreach (var mstId in _payComponentsIds)
                            {
                                var amount = _bodyData.PayStructureComponentsDataSource.Where(x => x.PayComponent.Id.Equals(mstId)).Sum(x => x.Earnings);
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                foreach (var _ele in resXE.Elements())
                                {
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value);//Employee Account  Dr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//Expense Account Cr 
                                        break;
                                    }
                                }
                                // Earnings
                                if (amount != 0 && EmpAccountId > 0 && ExpAccountId > 0)
                                {
                                    // AgainstMenu is passed straight through; the bulk path
                                    // instead converts the PaySlip enum with Convert.ToInt32.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, _bodyData.AgainstMenu, _bodyData.AgainstTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    // Deductions
                    _payComponentsIds = _bodyData.GeneratePaySilpDeductionsDataSource.Select(x => x.DeductionPayComponent.Id).Distinct().ToList();
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            foreach (var mstId in _payComponentsIds)
                            {
                                var amount = _bodyData.GeneratePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Id.Equals(mstId)).Sum(x => x.DeductionAmount);
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                foreach (var _ele in resXE.Elements())
                                {
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value); // Employee Account Cr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//  Transit Account Dr
                                        break;
                                    }
                                }
                                // Deductions
                                if (amount != 0 && EmpAccountId > 0 && ExpAccountId > 0)
                                {
                                    // Deductions use the same argument layout as in the bulk path,
                                    // with only the menu and transaction ids changed.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, _bodyData.AgainstMenu, _bodyData.AgainstTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    //EmployeeRsidents
                    _payComponentsIds = _bodyData.EmplrPayStructureComponentsDataSource.Select(x => x.EmplrPayComponent.Id).Distinct().ToList();
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            foreach (var mstId in _payComponentsIds)
                            {
                                var amount = _bodyData.EmplrPayStructureComponentsDataSource.Where(x => x.EmplrPayComponent.Id.Equals(mstId)).Sum(x => x.EmplrEarnings);
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                foreach (var _ele in resXE.Elements())
                                {
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value);//Employee Account  Dr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//Expense Account Cr 
                                        break;
                                    }
                                }
                                // Earnings
                                if (amount != 0 && EmpAccountId > 0 && ExpAccountId > 0)
                                {
                                    // Employer component posting with the row's AgainstMenu and
                                    // AgainstTransId.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, _bodyData.AgainstMenu, _bodyData.AgainstTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    //EmployeeRsidents
                    //Employee Raisdents Contribution
                    _payComponentsIds = _bodyData.EmpPayStructureComponentsDataSource.Select(x => x.EmpPayComponent.Id).Distinct().ToList();
                    if (_payComponentsIds != null && _payComponentsIds.Count() > 0)
                    {

                        XElement resXE = ParseAccountsXElement(_payComponentsIds); //Getting Employee Account and Expences Account
                        if (resXE != null && resXE.Elements().Count() > 0)
                        {
                            foreach (var mstId in _payComponentsIds)
                            {
                                var amount = _bodyData.EmpPayStructureComponentsDataSource.Where(x => x.EmpPayComponent.Id.Equals(mstId)).Sum(x => x.EmpEarnings);
                                long EmpAccountId = 0;
                                long ExpAccountId = 0;

                                foreach (var _ele in resXE.Elements())
                                {
                                    if (_ele.Attribute("MstId") != null && Convert.ToInt64(_ele.Attribute("MstId").Value) == mstId)
                                    {
                                        if (_ele.Attribute("EmployeeAccountId") != null)
                                            EmpAccountId = Convert.ToInt64(_ele.Attribute("EmployeeAccountId").Value);//Employee Account  Dr
                                        if (_ele.Attribute("ExpancecAccountId") != null)
                                            ExpAccountId = Convert.ToInt64(_ele.Attribute("ExpancecAccountId").Value);//Expense Account Cr 
                                        break;
                                    }
                                }
                                // Earnings
                                if (amount != 0 && EmpAccountId > 0 && ExpAccountId > 0)
                                {
                                    // Employee component posting with the same row-level ids.
                                    new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, _bodyData.AgainstMenu, _bodyData.AgainstTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, EmpAccountId/* Ledger Head to be Debited*/, ExpAccountId/*Ledger Head to be Credited*/, 0, amount, "", 0, 0, amount);
                                }
                            }

                        }

                    }
                    // Employee PF Contribution


                    // Employee Loan
                    if (_bodyData.LoanAmountPerMonth > 0)
                    {
                        // Loan recovery as in the bulk path, with the same accounts and the same 1
                        // marker, but stamped with AgainstMenu and AgainstTransId.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, _bodyData.AgainstMenu, _bodyData.AgainstTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, _bodyData.EmployeeName.Id/* Ledger Head to be Debited*/, _generatePaySlipData.ContraAccount.Id/*Ledger Head to be Credited*/, _bodyData.LoanAmountPerMonth, 0, "", 1, _bodyData.LoanAmountPerMonth, 0);
                    }
                    //  Employee Advance
                    if (_bodyData.AdvanceAmountPerMonth > 0)
                    {
                        // Advance recovery with AdvAccount and marker 2, under the row's against
                        // ids.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(xEle, _bodyData.AgainstMenu, _bodyData.AgainstTransId, i, _generatePaySlipData.DateAsString, _generatePaySlipData.Branch.Id, _bodyData.EmployeeName.Id/* Ledger Head to be Debited*/, _generatePaySlipData.AdvAccount.Id/*Ledger Head to be Credited*/, _bodyData.AdvanceAmountPerMonth, 0, "", 2, _bodyData.AdvanceAmountPerMonth, 0);
                    }



                }
                catch { throw; }
            }
            // Empty when UnHold is false. Otherwise it holds the postings made before any
            // exception would have ended the method.
            return xEle;
        }

        /// <summary>
        /// Wraps the account lookup for one grid. It returns null for a null or empty reply so the
        /// caller can skip that grid; otherwise it parses the reply into one element. Parse errors
        /// are not caught here, so they reach the ledger builder's rethrow.
        /// </summary>
        private XElement ParseAccountsXElement(System.Collections.Generic.List<long> list)
        {
            // Called with the distinct id list of a single grid, so each grid's reply only has to
            // cover that grid's components.
            string result = GetEmployeeAndExpencesAccountBasedOnPayComponentId(list);
            if (string.IsNullOrEmpty(result))
                return null;
            // XElement.Parse needs exactly one root element. Text with several top-level elements,
            // or only whitespace, throws an XmlException.
            return XElement.Parse(result);
        }



        /// <summary>
        /// Builds one FinanceReceiptsData element for each earnings row, without grouping, unlike
        /// the ledger builders, which sum per component. It does not check Hold or UnHold, and it
        /// always uses the PaySlip menu and the row's BulkTransId. refRno is written into
        /// InstrumentDetails and the employee id into InstrumentNo.
        /// </summary>
        public XElement GetFinanceReceiptsTableForEarningsDataSourceForBulk(GeneratePaySlipBodyData _bodyData, int refRno)
        {
            // Root for the receipt rows. It is returned even when the grid is empty.
            XElement xEle = new XElement("FinanceReceipts");
            // Row counter, raised before each use so numbering starts at 1. For example, three
            // earnings rows give RNo values 1, 2 and 3.
            var i = 0;

            // Walks every earnings row in grid order, including rows whose amounts are zero,
            // because no amount check is made here.
            foreach (var _item in _bodyData.PayStructureComponentsDataSource)
            {
                i++;
                // Field mapping: the component id goes into FinanceTypeId, IsOverTimeAttendance
                // into HirerNameId, Amount into PrincipalAmount and Earnings into AmountPaid. The
                // other finance fields get fixed zeros or empty strings, and InstrumentDate takes
                // _defaultDate from LoginUserSession.
                var xEleChild = new XElement("FinanceReceiptsData",
                  new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PaySlip)),
                   new XAttribute("TransId", _bodyData.BulkTransId),
                   new XAttribute("RNo", i),
                   new XAttribute("AgreementNo", string.Empty),
                   new XAttribute("FinanceTypeId", _item.PayComponent.Id),
                   new XAttribute("HirerNameId", _item.IsOverTimeAttendance),
                   new XAttribute("InstallmentNo", 0),

                   new XAttribute("InstallmentDate", string.Empty),
                   new XAttribute("InstallmentAmount", 0m),
                   new XAttribute("PrincipalAmount", _item.Amount),
                   new XAttribute("InterestAmount", 0m),
                   new XAttribute("AmountPaid", _item.Earnings),
                   new XAttribute("PaymentAccountId", 0),
                   new XAttribute("PrincipalPaid", 0m),
                   new XAttribute("InterestPaid", 0m),
                   new XAttribute("InstrumentNo",_bodyData.EmployeeName.Id),
                   new XAttribute("InstrumentDate",TalleTor.Constants.LoginUserSession._defaultDate),
                   new XAttribute("InstrumentDetails", refRno),
                   new XAttribute("AgreementTransId", 0),
                   new XAttribute("PenaltiesAndCharges", 0m),
                   new XAttribute("LineInfo", string.Empty)
                );
                // Children are added in grid order, which keeps RNo ascending in the output.
                xEle.Add(xEleChild);
            }
            // One child per earnings row, so the child count always equals the grid's row count.
            return xEle;
        }

    }
}

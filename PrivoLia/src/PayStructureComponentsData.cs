/*
 * Holds one line of an employee pay structure or payslip: a pay component and its type, amounts,
 * formula, tax band, employer and employee shares, and overtime, loan and leave figures. Setting
 * any of these raises PropertyChanged. A line can be built with one of three view models, but only
 * the AssignEmployeePayStructureViewModel is called back, and only when a positive Amount is set.
 * The shared notifier also turns several CommonMstData properties back into empty objects when
 * they are set to null.
 */
using PrivoLia.PayRollModel;
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class PayStructureComponentsData : INotifyPropertyChanged
    {
        private GeneratePaySlipViewModel _viewModel;
        private GeneratePaySlipViewModelNew _bviewModel;
        private AssignEmployeePayStructureViewModel _pviewModel;
        /// <summary>
        /// All three view model references stay null, so setting Amount triggers no recalculation.
        /// </summary>
        public PayStructureComponentsData()
        {
        }       
        /// <summary>
        /// With this view model attached, each positive Amount pushes a recalculation to it from
        /// FirePropertyChanged.
        /// </summary>
        public PayStructureComponentsData(AssignEmployeePayStructureViewModel pviewModel)
        {
            _pviewModel = pviewModel;
        }
        /// <summary>
        /// Built this way, or with the newer payslip view model below, a positive Amount triggers
        /// no callback. The notifier checks only the pay-structure view model.
        /// </summary>
        public PayStructureComponentsData(GeneratePaySlipViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public PayStructureComponentsData(GeneratePaySlipViewModelNew viewModel)
        {
            _bviewModel = viewModel;
        }
        /// <summary>
        /// Reference fields start as empty objects, numbers start at zero and strings start empty,
        /// so bindings see no null until a caller assigns one.
        /// </summary>
        private CommonMstData payComponentType = new CommonMstData();
        private CommonMstData payComponent = new CommonMstData();
        private decimal absoluteAmount = 0;
        private decimal grossAmount = 0;
        private decimal amount = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private string formula = string.Empty;
        private string sequence = string.Empty;
        private decimal earnings = 0;
        private decimal total = 0;
        private int isOverTimeAttendance = 0;
        private CommonMstData employeeAccount = new CommonMstData();
        private CommonMstData expensesAccount = new CommonMstData();
        private int isNAPSA = 0;
        private int isPAYE = 0;
        private decimal fromAmount = 0;
        private decimal toAmount = 0;
        private decimal taxRate = 0;
        private string lineInfo = string.Empty;
        private CommonMstData entitlement = new CommonMstData();
        /// <summary>
        /// Basis gets no null replacement in the notifier. Its Id is read when a positive Amount is
        /// set with a pay-structure view model attached.
        /// </summary>
        private MstType basis =new MstType() ;
        private int basisType = 0;
        private string baseFormula = string.Empty;
        private decimal deductionAmount = 0;
        private CommonMstData deductionPayComponent = new CommonMstData();
        private decimal deductionEntitlement = 0;
        private int isBasicPay = 0;
        private decimal loanAmountPerMonth = 0;
        private long footerPendingId = 0;

        private CommonMstData emplrPayComponent = new CommonMstData();
        private decimal emplrEntitlement = 0;
        private decimal emplrEarnings = 0;
        private CommonMstData empPayComponent = new CommonMstData();
        private decimal empEntitlement = 0;
        private decimal empEarnings = 0;
        private decimal cTC = 0;
        private int disableCalc = 0;
        private long pendingId = 0;
        private decimal oTAmount = 0;
        private decimal otHoursPay=0;
        private decimal otHours = 0;

        private CommonMstData leaveType = new CommonMstData();
        private decimal openingLeaves = 0;
        private decimal monthlyLeaves = 0;
        private decimal leavesTaken = 0;
        private decimal balanceLeaves = 0;
        private int isyearlyLeaveType = 0;
        private decimal noOfLeaves =0;
        private CommonMstData employee= new CommonMstData();

        /// <summary>
        /// Employee and LeaveType are reset to empty objects when set to null. The leave figures
        /// that follow are stored as given: BalanceLeaves is not worked out here from the opening,
        /// monthly and taken leaves.
        /// </summary>
        public CommonMstData Employee { get { return employee; } set { employee = value; FirePropertyChanged("Employee"); } }
        public decimal NoOfLeaves { get { return noOfLeaves; } set { noOfLeaves = value; FirePropertyChanged("NoOfLeaves"); } }
        public CommonMstData LeaveType { get { return leaveType; } set { leaveType = value; FirePropertyChanged("LeaveType"); } }
        public decimal OpeningLeaves { get { return openingLeaves; } set { openingLeaves = value; FirePropertyChanged("OpeningLeaves"); } }
        public decimal MonthlyLeaves { get { return monthlyLeaves  ; } set { monthlyLeaves = value; FirePropertyChanged("MonthlyLeaves"); } }
        public decimal LeavesTaken { get { return leavesTaken ; } set { leavesTaken = value; FirePropertyChanged("LeavesTaken"); } }
        public decimal BalanceLeaves { get { return balanceLeaves ; } set { balanceLeaves = value; FirePropertyChanged("BalanceLeaves"); } }
        public int IsYearlyLeaveType { get { return isyearlyLeaveType; } set { isyearlyLeaveType = value; FirePropertyChanged("IsYearlyLeaveType"); } }

        #region "Public properties"
        /// <summary>
        /// Overtime hours, pay and amount are separate values. This class does not recompute any of
        /// them from the others.
        /// </summary>
        public decimal OTHours { get { return otHours; } set { otHours = value; FirePropertyChanged("OTHours"); } }
        public decimal OTHoursPay { get { return otHoursPay; } set { otHoursPay = value; FirePropertyChanged("OTHoursPay"); } }

        public decimal OTAmount { get { return oTAmount; } set { oTAmount = value; FirePropertyChanged("OTAmount"); } }
        /// <summary>
        /// PendingId, DisableCalc and CTC only store and notify. DisableCalc is not checked before
        /// the Amount callback in FirePropertyChanged.
        /// </summary>
        public long PendingId { get { return pendingId; } set { pendingId = value; FirePropertyChanged("PendingId"); } }
        public int DisableCalc { get { return disableCalc; } set { disableCalc = value; FirePropertyChanged("DisableCalc"); } }
        public decimal CTC { get { return cTC; } set { cTC = value; FirePropertyChanged("CTC"); } }
        /// <summary>
        /// Employer share of the line. If it is set to null, the notifier assigns a new empty
        /// CommonMstData, so listeners get two notices, the first one carrying null.
        /// </summary>
        public CommonMstData EmplrPayComponent
        {
            get { return emplrPayComponent; }
            set
            {
                emplrPayComponent = value;
                FirePropertyChanged("EmplrPayComponent");
            }
        }
        public decimal EmplrEntitlement
        {
            get
            {
                return emplrEntitlement;
            }
            set
            {
                emplrEntitlement = value;
                FirePropertyChanged("EmplrEntitlement");
            }
        }
        public decimal EmplrEarnings
        {
            get
            {
                return emplrEarnings;
            }
            set
            {
                emplrEarnings = value;
                FirePropertyChanged("EmplrEarnings");
            }
        }
        /// <summary>
        /// Employee share of the line, with the same null replacement as EmplrPayComponent.
        /// </summary>
        public CommonMstData EmpPayComponent
        {
            get { return empPayComponent; }
            set
            {
                empPayComponent = value;
                FirePropertyChanged("EmpPayComponent");
            }
        }
        public decimal EmpEntitlement
        {
            get
            {
                return empEntitlement;
            }
            set
            {
                empEntitlement = value;
                FirePropertyChanged("EmpEntitlement");
            }
        }
        public decimal EmpEarnings
        {
            get
            {
                return empEarnings;
            }
            set
            {
                empEarnings = value;
                FirePropertyChanged("EmpEarnings");
            }
        }
        /// <summary>
        /// FooterPendingId, LoanAmountPerMonth, BaseFormula and BasisType only store and notify. No
        /// formula is evaluated in this class.
        /// </summary>
        public long FooterPendingId { get { return footerPendingId; } set { footerPendingId = value; FirePropertyChanged("FooterPendingId"); } }
        public decimal LoanAmountPerMonth { get { return loanAmountPerMonth; } set { loanAmountPerMonth = value; FirePropertyChanged("LoanAmountPerMonth"); } }
        public int IsBasicPay { get { return isBasicPay; } set { isBasicPay = value; FirePropertyChanged("IsBasicPay"); } }
        public string BaseFormula { get { return baseFormula; } set { baseFormula = value; FirePropertyChanged("BaseFormula"); } }
        public int BasisType { get { return basisType; } set { basisType = value; FirePropertyChanged("BasisType"); } }

        /// <summary>
        /// Unlike PayComponent, neither Basis nor Entitlement is replaced when set to null, so
        /// either can hold null after assignment.
        /// </summary>
        public MstType Basis { get { return basis; } set { basis = value; FirePropertyChanged("Basis"); } }
        public CommonMstData Entitlement { get { return entitlement; } set { entitlement = value; FirePropertyChanged("Entitlement"); } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }
        /// <summary>
        /// FromAmount, ToAmount and TaxRate are stored independently. Nothing here checks that
        /// FromAmount is below ToAmount or limits the rate to a range.
        /// </summary>
        public decimal FromAmount { get { return fromAmount; } set { fromAmount = value; FirePropertyChanged("FromAmount"); } }
        public decimal ToAmount
        {
            get { return toAmount; }
            set
            {
                toAmount = value; FirePropertyChanged("ToAmount");
            }
        }
        public decimal TaxRate { get { return taxRate; } set { taxRate = value; FirePropertyChanged("TaxRate"); } }
        public int IsNAPSA { get { return isNAPSA; } set { isNAPSA = value; FirePropertyChanged("IsNAPSA"); } }
        public int IsPAYE { get { return isPAYE; } set { isPAYE = value; FirePropertyChanged("IsPAYE"); } }
        public CommonMstData ExpensesAccount { get { return expensesAccount; } set { expensesAccount = value; FirePropertyChanged("ExpensesAccount"); } }
        public CommonMstData EmployeeAccount { get { return employeeAccount; } set { employeeAccount = value; FirePropertyChanged("EmployeeAccount"); } }
        public int IsOverTimeAttendance { get { return isOverTimeAttendance; } set { isOverTimeAttendance = value; FirePropertyChanged("IsOverTimeAttendance"); } }
        public decimal Total { get { return total; } set { total = value; FirePropertyChanged("Total"); } }
        /// <summary>
        /// DeductionPayComponent has no null replacement, so it can hold null once assigned.
        /// </summary>
        public CommonMstData DeductionPayComponent { get { return deductionPayComponent; } set { deductionPayComponent = value; FirePropertyChanged("DeductionPayComponent"); } }
        public decimal DeductionEntitlement { get { return deductionEntitlement; } set { deductionEntitlement = value; FirePropertyChanged("DeductionEntitlement"); } }
        public decimal DeductionAmount { get { return deductionAmount; } set { deductionAmount = value; FirePropertyChanged("DeductionAmount"); } }
        public decimal Earnings { get { return earnings; } set { earnings = value; FirePropertyChanged("Earnings"); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }
        public decimal AbsoluteAmount { get { return absoluteAmount; } set { absoluteAmount = value; FirePropertyChanged("AbsoluteAmount"); } }
        public decimal GrossAmount { get { return grossAmount; } set { grossAmount = value; FirePropertyChanged("GrossAmount"); } }
        /// <summary>
        /// Amount is the only property here whose change can reach a view model, through the Amount
        /// branch of FirePropertyChanged.
        /// </summary>
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }
        public string Formula { get { return formula; } set { formula = value; FirePropertyChanged("Formula"); } }
        public string Sequence { get { return sequence; } set { sequence = value; FirePropertyChanged("Sequence"); } }
        public CommonMstData PayComponentType
        {
            get { return payComponentType; }
            set
            {
                payComponentType = value;
                FirePropertyChanged("PayComponentType");
            }
        }
        public CommonMstData PayComponent
        {
            get
            {
                return payComponent;
            }
            set
            {
                payComponent = value;
                FirePropertyChanged("PayComponent");
            }
        }
        #endregion

        #region "IPropertyChanged"
        /// <summary>
        /// The event starts with a no-op handler, so it is never null and the check in
        /// FirePropertyChanged always passes. The null replacement and the Amount callback
        /// therefore run whether or not anything is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        /// <summary>
        /// Raises the event first and then acts on the property name. Listed CommonMstData
        /// properties that were set to null are replaced through their setters, which re-enters
        /// this method once with the new object. A positive Amount is passed on to the
        /// pay-structure view model.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The test reads through the getter, so it sees the value just stored. A
                    // non-null value falls through with nothing more to do.
                    if (propertyName == "PayComponentType")
                    {
                        if (PayComponentType == null)
                        {
                            PayComponentType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PayComponent")
                    {
                        if (PayComponent == null)
                        {
                            PayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "EmplrPayComponent")
                    {
                        if (EmplrPayComponent == null)
                        {
                            EmplrPayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "EmpPayComponent")
                    {
                        if (EmpPayComponent == null)
                        {
                            EmpPayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "EmployeeAccount")
                    {
                        if (EmployeeAccount == null)
                        {
                            EmployeeAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExpensesAccount")
                    {
                        if (ExpensesAccount == null)
                        {
                            ExpensesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Employee")
                    {
                        if (Employee == null)
                        {
                            Employee = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Amount")
                    {
                        // Zero or negative amounts skip the callback. For example, setting Amount
                        // to 250 with Basis.Id 1 calls UpdateBodyData and then UpdateFooterData.
                        // With Basis.Id 2, only UpdateFooterData runs. Setting it to 0 calls
                        // neither.
                        if (Amount > 0)
                        {
                            if (_pviewModel != null) {
                                // Basis is read here without a null check, so it must be non-null
                                // whenever a positive Amount is set while this view model is
                                // attached.
                                if (Basis.Id == 1) _pviewModel.UpdateBodyData();
                                _pviewModel.UpdateFooterData();
                            }
                        }
                    }
                    // This is a separate if rather than another else if. It only matches
                    // "LeaveType", which no branch above handles, so the outcome is the same.
                    if (propertyName == "LeaveType")
                    {
                        if (LeaveType == null)
                        {
                            LeaveType = new CommonMstData();
                        }
                    }

                }
            }

        }
        #endregion
    }
}

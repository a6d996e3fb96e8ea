using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The totals row under the payslip and pay structure grids: each total is the sum of the rows' value.
    /// </summary>
    public class GeneratePaySlipFooterData : INotifyPropertyChanged
    {
        private decimal actualSalary;
        private decimal adjustedLeaves;
        private decimal advanceAmount;
        private decimal amount;
        private decimal cTC;
        private decimal empTEarnings;
        private decimal emplrTEarnings;
        private decimal finalSalary;
        private decimal grossSalary;
        private decimal lOPDays;
        private decimal leaves;
        private decimal loanAmount;
        private decimal monthWorkingDays;
        private decimal netDeductions;
        private decimal netEarnings;
        private decimal netSalary;
        private decimal oTHours;
        private decimal oTHoursPay;
        private decimal paidDays;
        private decimal workingDays;

        public decimal ActualSalary { get { return actualSalary; } set { actualSalary = value; FirePropertyChanged("ActualSalary"); } }
        public decimal AdjustedLeaves { get { return adjustedLeaves; } set { adjustedLeaves = value; FirePropertyChanged("AdjustedLeaves"); } }
        public decimal AdvanceAmount { get { return advanceAmount; } set { advanceAmount = value; FirePropertyChanged("AdvanceAmount"); } }
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }
        public decimal CTC { get { return cTC; } set { cTC = value; FirePropertyChanged("CTC"); } }
        public decimal EmpTEarnings { get { return empTEarnings; } set { empTEarnings = value; FirePropertyChanged("EmpTEarnings"); } }
        public decimal EmplrTEarnings { get { return emplrTEarnings; } set { emplrTEarnings = value; FirePropertyChanged("EmplrTEarnings"); } }
        public decimal FinalSalary { get { return finalSalary; } set { finalSalary = value; FirePropertyChanged("FinalSalary"); } }
        public decimal GrossSalary { get { return grossSalary; } set { grossSalary = value; FirePropertyChanged("GrossSalary"); } }
        public decimal LOPDays { get { return lOPDays; } set { lOPDays = value; FirePropertyChanged("LOPDays"); } }
        public decimal Leaves { get { return leaves; } set { leaves = value; FirePropertyChanged("Leaves"); } }
        public decimal LoanAmount { get { return loanAmount; } set { loanAmount = value; FirePropertyChanged("LoanAmount"); } }
        public decimal MonthWorkingDays { get { return monthWorkingDays; } set { monthWorkingDays = value; FirePropertyChanged("MonthWorkingDays"); } }
        public decimal NetDeductions { get { return netDeductions; } set { netDeductions = value; FirePropertyChanged("NetDeductions"); } }
        public decimal NetEarnings { get { return netEarnings; } set { netEarnings = value; FirePropertyChanged("NetEarnings"); } }
        public decimal NetSalary { get { return netSalary; } set { netSalary = value; FirePropertyChanged("NetSalary"); } }
        public decimal OTHours { get { return oTHours; } set { oTHours = value; FirePropertyChanged("OTHours"); } }
        public decimal OTHoursPay { get { return oTHoursPay; } set { oTHoursPay = value; FirePropertyChanged("OTHoursPay"); } }
        public decimal PaidDays { get { return paidDays; } set { paidDays = value; FirePropertyChanged("PaidDays"); } }
        public decimal WorkingDays { get { return workingDays; } set { workingDays = value; FirePropertyChanged("WorkingDays"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Holds one row of leave-calculation input for data binding and derives some of its values as
 * other fields change. Every setter stores its value and goes through FirePropertyChanged, which
 * raises PropertyChanged and then, for certain properties, recalculates others. A new LeaveType
 * pulls balances from the owning LeavesCalculationsViewModel to fill Days and PendingLeaves.
 * AdjustLeaveType, FromDate or ToDate recompute AdjustDays as an inclusive day count. Derived
 * values are assigned through their own setters, so listeners are notified of them after the
 * change that triggered them.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.PayRollModel
{
    public class LeaveCalculationsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty CommonMstData rather than null, and the LeaveType handler puts back
        /// an empty instance whenever null is assigned.
        /// </summary>
        private CommonMstData leaveType = new CommonMstData();
        private decimal days = 0;
        private CommonMstData adjustLeaveType = new CommonMstData();
        private decimal adjustDays = 0;
        private decimal remainingDays = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        /// <summary>
        /// Both dates default to the construction time, and only their date parts are used when
        /// counting AdjustDays.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// A value above zero marks the leave type as yearly, which removes the current month's
        /// allowance from the balance computed when LeaveType changes.
        /// </summary>
        private int isyearlyLeaveType = 0;
        private int isHalfDay = 0;
        private decimal pendingLeaves = 0;
        public decimal PendingLeaves
        {
            get { return pendingLeaves; }
            set
            {
                pendingLeaves = value;
                FirePropertyChanged("PendingLeaves");
            }
        }
        public int IsHalfDay
        {
            get { return isHalfDay; }
            set
            {
                isHalfDay = value;
                FirePropertyChanged("IsHalfDay");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }      
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public CommonMstData LeaveType
        {
            get { return leaveType; }
            set
            {
                leaveType = value;
                FirePropertyChanged("LeaveType");
            }
        }
        public decimal Days
        {
            get { return days; }
            set
            {
                days = value;
                FirePropertyChanged("Days");
            }
        }
        public CommonMstData AdjustLeaveType
        {
            get { return adjustLeaveType; }
            set
            {
                adjustLeaveType = value;
                FirePropertyChanged("AdjustLeaveType");
            }
        }
        public decimal AdjustDays
        {
            get { return adjustDays; }
            set
            {
                adjustDays = value;
                FirePropertyChanged("AdjustDays");
            }
        }
        public decimal RemainingDays
        {
            get { return remainingDays; }
            set
            {
                remainingDays = value;
                FirePropertyChanged("RemainingDays");
            }
        }

        public int IsYearlyLeaveType
        {
            get { return isyearlyLeaveType; }
            set
            {
                isyearlyLeaveType = value;
                FirePropertyChanged("IsYearlyLeaveType");
            }
        }

        /// <summary>
        /// Starts with an empty delegate, so the event is non-null from construction and the null
        /// check in FirePropertyChanged passes even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };        

        private LeavesCalculationsViewModel _viewModel;
        /// <summary>
        /// The view model supplies every balance lookup, so it must be non-null before a non-null
        /// LeaveType is assigned.
        /// </summary>
        public LeaveCalculationsBodyData(LeavesCalculationsViewModel viewModel)
        {
            _viewModel = viewModel;
        }        

        /// <summary>
        /// Raises the event first and then runs the recalculation for that property name, so
        /// handlers see the triggering change before the derived Days, PendingLeaves or AdjustDays
        /// changes.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "LeaveType")
                    {
                        if (LeaveType == null)
                        {
                            // This nested assignment fires the handler again and runs the balance
                            // calculation on the empty instance.
                            LeaveType = new CommonMstData();
                        }
                        else
                        {
                            // The current month's leave allowance for this row, which is set to
                            // zero below for yearly leave types.
                            decimal totalLeaves = _viewModel.GetCurrentMonthLeaves(this);
                            if(IsYearlyLeaveType > 0)
                            {
                                totalLeaves = 0;
                            }
                                                     
                            decimal openingLeaves = _viewModel.GetEMPOpeningLeaves(this);
                            decimal currMnthLeavesTaken = _viewModel.GetCurrentMonthLeavesTaken(LeaveType.Id);
                            decimal totalappliedLeavesInThismonth = _viewModel.GetAppliedLeavesInThisMonth(this); 
                            decimal CalculatedremainingLeaves = currMnthLeavesTaken + totalappliedLeavesInThismonth;
                            // Example: opening 10, allowance 2, already taken 3 and applied 1 give
                            // 10 + 2 - (3 + 1) = 8, so Days becomes 8 and PendingLeaves 1; with
                            // IsYearlyLeaveType above 0 the allowance is 0 and the result is 6.
                            decimal actualRemainingLeaves = openingLeaves + totalLeaves - CalculatedremainingLeaves; 

                            // A zero or negative balance sets both Days and PendingLeaves to 0
                            // instead of showing a deficit.
                            if (actualRemainingLeaves > 0)
                            {
                                Days = actualRemainingLeaves;                                 
                                PendingLeaves = totalappliedLeavesInThismonth;
                            }
                            else
                            {
                                Days = 0;
                                PendingLeaves = 0;
                            }
                        }
                    }
                    else if (propertyName == "AdjustLeaveType")
                    {
                        // A null value is replaced by an empty instance, whose own notification
                        // comes back here; in both cases AdjustDays is recomputed from the dates,
                        // not from the leave type.
                        if (AdjustLeaveType == null)
                        {
                            AdjustLeaveType = new CommonMstData();
                        }
                        if (AdjustLeaveType != null)
                        {
                            AdjustedDaysCalculation();
                        }
                    }
                    else if (propertyName == "ToDate")
                    {
                        // Changing either end of the date range recounts AdjustDays.
                        AdjustedDaysCalculation();
                    }
                    else if (propertyName == "FromDate")
                    {
                        AdjustedDaysCalculation();
                    }
                }
            }
        }

        /// <summary>
        /// Counts calendar days inclusively and ignores time of day, so FromDate on the 3rd and
        /// ToDate on the 5th give 2 + 1 = 3; when ToDate is before FromDate, AdjustDays keeps its
        /// previous value.
        /// </summary>
        private void AdjustedDaysCalculation()
        {
            DateTime CurrFrmDate = FromDate;
            DateTime CurrToDate = ToDate;
            if (ToDate.Date >= FromDate.Date)
            {
                AdjustDays = Convert.ToInt32((ToDate.Date - FromDate.Date).Days) + 1;
            }
        }
    }
}

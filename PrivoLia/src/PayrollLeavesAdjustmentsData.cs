/*
 * Holds one row of leave figures for a payroll leave adjustment and keeps its totals consistent
 * through property-change notification. Every setter stores its value and then calls
 * FirePropertyChanged, which notifies listeners and then, for a few property names, recalculates
 * dependent figures. Choosing a leave type with a positive Id asks the owning view model for the
 * current month's leaves, the opening leaves and the leaves taken. Those assignments in turn
 * recompute the total available and the balance. The recalculated balance is clamped so it never
 * goes below zero.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.ComponentModel.Design;
using System.Windows;

namespace PrivoLia
{
    public class PayrollLeavesAdjustmentsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, used only when a leave type is chosen; it may be null, in which case
        /// no lookups are made.
        /// </summary>
        private PayrollLeavesAdjustmentViewModel _viewModel;

        public PayrollLeavesAdjustmentsData(PayrollLeavesAdjustmentViewModel viewModel)
        {
            _viewModel = viewModel;
        }


        /// <summary>
        /// Starts with an empty handler, so the event can be raised without any listener attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Listeners are notified before any dependent figure is recalculated. The recalculations
        /// assign through the public setters, so they re-enter this method under their own property
        /// names.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("LeavesType"))
                    {
                        // A null leave type is replaced with a fresh CommonMstData. That
                        // assignment re-enters this method with the new object, so LeavesType is
                        // not left null after a set.
                        if (LeavesType == null)
                        {
                            LeavesType = new CommonMstData();
                        }
                        else if (LeavesType != null)
                        {
                            // Lookups run only for a leave type whose Id is above zero.
                            // OpeningLeaves is set before LeavesTaken, so the balance is
                            // recomputed once with the old taken count and again when LeavesTaken
                            // is assigned.
                            if (_viewModel != null && LeavesType.Id > 0)
                            {
                                _viewModel.GetCurrentMonthLeaves(this);
                                OpeningLeaves = _viewModel.GetEMPOpeningLeaves(this);
                                LeavesTaken = _viewModel.GetCurrentMonthLeavesTaken(leavesType.Id);
                            }
                        }
                    }
                    else if ((propertyName.Equals("CMLeaves")) || (propertyName.Equals("OpeningLeaves")))
                    {
                        // Total available is opening plus current-month leaves, read from the
                        // fields; for example, opening 5 and current month 1.5 give 6.5. Setting
                        // TotAvaLeaves causes no further recalculation because that name has no
                        // branch here.
                        this.TotAvaLeaves = this.openingLeaves + this.cmLeaves;

                        decimal temp = this.TotAvaLeaves - this.LeavesTaken;
                        // Balance is clamped at zero. With 6.5 available and 8 taken, temp is -1.5
                        // and BalanceLeaves becomes 0; with 2 taken it is 4.5.
                        if (temp > 0)
                            this.BalanceLeaves = temp;
                        else
                            this.BalanceLeaves = 0;
                    }
                    else if ((propertyName.Equals("LeavesTaken")))
                    {
                        // Same clamped balance as above against the existing total; the total
                        // itself is not recomputed when only leaves taken changes.
                        decimal temp = this.TotAvaLeaves - this.LeavesTaken;
                        if (temp > 0)
                            this.BalanceLeaves = temp;
                        else
                            this.BalanceLeaves = 0;
                    }

                }
            }
        }

        private decimal openingLeaves = 0;

        private decimal cmLeaves = 0;

        private decimal totAvaLeaves = 0;

        private decimal balLeaves = 0;

        private int isyearlyLeaveType = 0;

        private decimal leavesTaken = 0;

        private decimal casuvalLeaves = 0;

        private CommonMstData leavesType = new CommonMstData();

        private string errorLabel = String.Empty;

        private string toolTip = String.Empty;

        public string ErrorLabel
        {
            get
            {
                return this.errorLabel;
            }
            set
            {
                this.errorLabel = value;
                this.FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get
            {
                return this.toolTip;
            }
            set
            {
                this.toolTip = value;
                this.FirePropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// The setter does not compare old and new values, so reassigning the same leave type
        /// repeats the view-model lookups.
        /// </summary>
        public CommonMstData LeavesType
        {
            get
            {
                return this.leavesType;
            }
            set
            {
                this.leavesType = value;
                this.FirePropertyChanged("LeavesType");
            }
        }

        public decimal CasuvalLeaves
        {
            get
            {
                return this.casuvalLeaves;
            }
            set
            {
                this.casuvalLeaves = value;
                this.FirePropertyChanged("CasuvalLeaves");
            }
        }


        /// <summary>
        /// Changing this recomputes TotAvaLeaves and then BalanceLeaves.
        /// </summary>
        public decimal OpeningLeaves
        {
            get
            {
                return this.openingLeaves;
            }
            set
            {
                this.openingLeaves = value;
                this.FirePropertyChanged("OpeningLeaves");
            }
        }

        /// <summary>
        /// Triggers the same recalculation as OpeningLeaves; the two are summed into TotAvaLeaves.
        /// </summary>
        public decimal CMLeaves
        {
            get
            {
                return this.cmLeaves;
            }
            set
            {
                this.cmLeaves = value;
                this.FirePropertyChanged("CMLeaves");
            }
        }


        /// <summary>
        /// Derived total set by the OpeningLeaves/CMLeaves branch; assigning it directly does not
        /// update BalanceLeaves.
        /// </summary>
        public decimal TotAvaLeaves
        {
            get
            {
                return this.totAvaLeaves;
            }
            set
            {
                this.totAvaLeaves = value;
                this.FirePropertyChanged("TotAvaLeaves");
            }
        }

        /// <summary>
        /// Result of the clamped subtraction; the recalculation never sets it below zero, but the
        /// setter itself accepts any value.
        /// </summary>
        public decimal BalanceLeaves
        {
            get
            {
                return this.balLeaves;
            }
            set
            {
                this.balLeaves = value;
                this.FirePropertyChanged("BalanceLeaves");
            }
        }


        /// <summary>
        /// Changing this recomputes BalanceLeaves against the current TotAvaLeaves.
        /// </summary>
        public decimal LeavesTaken
        {
            get
            {
                return this.leavesTaken;
            }
            set
            {
                this.leavesTaken = value;
                this.FirePropertyChanged("LeavesTaken");
            }
        }


        public int IsYearlyLeaveType
        {
            get
            {
                return this.isyearlyLeaveType;
            }
            set
            {
                this.isyearlyLeaveType = value;
                this.FirePropertyChanged("IsYearlyLeaveType");
            }
        }

    }
}

/*
 * Holds one employee's leave figures for a month, ready for data binding. It records master-data
 * references (employee, branch, executive, leave entitlement, pay structure, pay location), casual
 * and sick leave totals and used counts, working days, remarks and voucher numbering. Every setter
 * stores its value and then calls one shared helper. That helper raises PropertyChanged and then
 * replaces a null reference with a fresh object, or a null Month with an empty string. Assigning
 * an employee with a positive Id also copies its Code into EmpCode. The class computes no leave
 * figures; the decimals hold whatever callers assign.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.PayRollModel
{
   public class LeavesCalculationsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Reference-typed fields start as new CommonMstData instances, so the properties are
        /// non-null when an object is created. FirePropertyChanged puts a new instance back
        /// whenever one of the watched properties is set to null.
        /// </summary>
        private CommonMstData employeeName = new CommonMstData();
        /// <summary>
        /// Defaults to the local time at construction. DateAsString reads this value.
        /// </summary>
        private DateTime date = DateTime.Now;
        private CommonMstData branch = new CommonMstData();
        private string month = string.Empty;
        /// <summary>
        /// The leave quantities are decimals, so they can hold fractional amounts. Nothing in this
        /// class links totals, used counts, balance and final values to one another.
        /// </summary>
        private decimal leavesofthatMonth = 0;
        private decimal totalCasualLeaves = 0;
        private decimal usedLeaves = 0;
        private decimal totalSickLeaves = 0;
        private decimal usedSickLeaves = 0;
        private decimal usedCasualLeaves = 0;
        private decimal finalLeaves = 0;
        private CommonMstData executive = new CommonMstData();
        private String remarks = String.Empty;
        private int workingDays = 0;
        /// <summary>
        /// The voucher fields are independent values. Setting one does not update the others,
        /// including the combined VoucherSeriesNo string.
        /// </summary>
        private String lastVNo = String.Empty;
        private CommonMstData leaveEntitlement = new CommonMstData();
        private CommonMstData payStructure = new CommonMstData();
        private decimal balanceLeaves = 0;
        private CommonMstData payLocation = new CommonMstData();
        private String voucherSeries = String.Empty;
        private int voucherNo = 0;
        private String voucherSeriesNo = String.Empty;
        private int manualVoucher = 0;
        private string empCode = String.Empty;
        /// <summary>
        /// The event starts with a no-op handler, so the null check in FirePropertyChanged passes
        /// even when nobody has subscribed. Because that check also gates the null-repair logic,
        /// the repair still runs on a plain object with no listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Besides direct assignment, this is set automatically when EmployeeName receives an
        /// object whose Id is above zero.
        /// </summary>
        public string EmpCode
        {
            get
            {
                return empCode;
            }

            set
            {
                empCode = value;
                FirePropertyChanged("EmpCode");
            }
        }

        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }

            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public string VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }

            set
            {
                voucherSeriesNo = value;
                FirePropertyChanged("VoucherSeriesNo");
            }
        }

        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }

            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }

            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }

        public CommonMstData PayLocation
        {
            get
            {
                return payLocation;
            }

            set
            {
                payLocation = value;
                FirePropertyChanged("PayLocation");
            }
        }

        public decimal BalanceLeaves
        {
            get
            {
                return balanceLeaves;
            }

            set
            {
                balanceLeaves = value;
                FirePropertyChanged("BalanceLeaves");
            }
        }

        public CommonMstData LeaveEntitlement
        {
            get
            {
                return leaveEntitlement;
            }

            set
            {
                leaveEntitlement = value;
                FirePropertyChanged("LeaveEntitlement");
            }
        }

        public CommonMstData PayStructure
        {
            get
            {
                return payStructure;
            }

            set
            {
                payStructure = value;
                FirePropertyChanged("PayStructure");
            }
        }

        /// <summary>
        /// Assigning null here does not leave it null. After the change event fires, the helper
        /// assigns a new CommonMstData, which raises a second EmployeeName event.
        /// </summary>
        public CommonMstData EmployeeName
        {
            get
            {
                return employeeName;
            }

            set
            {
                employeeName = value;
                FirePropertyChanged("EmployeeName");
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public CommonMstData Branch
        {
            get
            {
                return branch;
            }

            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// A null assignment is turned into String.Empty by the helper after the first change
        /// event.
        /// </summary>
        public string Month
        {
            get
            {
                return month;
            }

            set
            {
                month = value;
                FirePropertyChanged("Month");
            }
        }

        public decimal LeavesofthatMonth
        {
            get
            {
                return leavesofthatMonth;
            }

            set
            {
                leavesofthatMonth = value;
                FirePropertyChanged("LeavesofthatMonth");
            }
        }

        public decimal TotalCasualLeaves
        {
            get
            {
                return totalCasualLeaves;
            }

            set
            {
                totalCasualLeaves = value;
                FirePropertyChanged("TotalCasualLeaves");
            }
        }

        public decimal UsedLeaves
        {
            get
            {
                return usedLeaves;
            }

            set
            {
                usedLeaves = value;
                FirePropertyChanged("UsedLeaves");
            }
        }

        public decimal TotalSickLeaves
        {
            get
            {
                return totalSickLeaves;
            }

            set
            {
                totalSickLeaves = value;
                FirePropertyChanged("TotalSickLeaves");
            }
        }

        public decimal UsedSickLeaves
        {
            get
            {
                return usedSickLeaves;
            }

            set
            {
                usedSickLeaves = value;
                FirePropertyChanged("UsedSickLeaves");
            }
        }

        public decimal UsedCasualLeaves
        {
            get
            {
                return usedCasualLeaves;
            }

            set
            {
                usedCasualLeaves = value;
                FirePropertyChanged("UsedCasualLeaves");
            }
        }

        public decimal FinalLeaves
        {
            get
            {
                return finalLeaves;
            }

            set
            {
                finalLeaves = value;
                FirePropertyChanged("FinalLeaves");
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }

            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        /// <summary>
        /// Read-only and derived from Date, with four-digit year, two-digit month and two-digit day
        /// joined by hyphens. For example, a Date on the 5th of March gives "...-03-05". No change
        /// event is raised under this name, including when Date changes.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.Date.ToString("yyyy-MM-dd");
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }

            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }

            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public int WorkingDays
        {
            get
            {
                return workingDays;
            }

            set
            {
                workingDays = value;
                FirePropertyChanged("WorkingDays");
            }
        }

        /// <summary>
        /// Shared notification path for every setter. It raises the event only when at least one
        /// handler exists and the name is non-empty, then applies per-property follow-up. Follow-up
        /// steps assign through the public setters, so they re-enter this method. The recursion
        /// stops because each replacement is non-null and so takes no further action.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event fires before any normalization. A listener can therefore observe a
                    // null EmployeeName, Branch or similar for one notification, followed by a
                    // second notification carrying the replacement.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "EmployeeName")
                    {
                        if (EmployeeName == null)
                        {
                            this.EmployeeName = new CommonMstData();
                        }
                        else
                        {
                            // Only an Id above zero copies the code. For Id 0 or below, EmpCode
                            // keeps whatever value it already had.
                            if (EmployeeName.Id > 0)
                            {
                                // Goes through the EmpCode setter, so an EmpCode change event
                                // follows the EmployeeName event.
                                this.EmpCode = EmployeeName.Code;
                            }
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        // The same null-to-new-instance repair as EmployeeName, without any code
                        // copying.
                        if (Branch == null)
                        {
                            this.Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "LeaveEntitlement")
                    {
                        // Keeps LeaveEntitlement non-null so callers can read its members without
                        // a null check.
                        if (LeaveEntitlement == null)
                        {
                            this.LeaveEntitlement = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PayStructure")
                    {
                        // Repairs a null PayStructure, with the same re-entry through the setter.
                        if (PayStructure == null)
                        {
                            this.PayStructure = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        // Repairs a null Executive after its change event has already been raised.
                        if (Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PayLocation")
                    {
                        // Repairs a null PayLocation; the replacement fires one more PayLocation
                        // event.
                        if (PayLocation == null)
                        {
                            this.PayLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Month")
                    {
                        // Month is the only string property normalized here. Other strings such as
                        // Remarks or VoucherSeries may still be set to null.
                        if (Month == null)
                        {
                            this.Month = String.Empty;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Holds one opening leave balance row for a bindable UI: an employee, a leave type, a decimal
 * count, and error and tooltip text for showing validation. Every setter stores its value and then
 * calls FirePropertyChanged. That method notifies listeners and, for the two CommonMstData
 * properties, swaps a null for a fresh empty object.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    public class EmployeeOpeningLeavesInfoData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both lookup fields start as empty objects, so bindings to their members have a target
        /// before anything is chosen.
        /// </summary>
        private CommonMstData employeeName = new CommonMstData();
        private CommonMstData leaveType = new CommonMstData();
        /// <summary>
        /// There is no range check, so negatives and fractions such as 1.5 are stored as given.
        /// </summary>
        private decimal noofLeaves = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        public EmployeeOpeningLeavesInfoData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. With
        /// no subscriber nothing runs, and that includes the null replacement below.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    switch (propertyName)
                    {
                        case "LeaveType":
                            // Assigning here goes back through the LeaveType setter, so listeners
                            // get a second "LeaveType" notification. On that pass the value is no
                            // longer null, which ends the recursion. Listeners first see null,
                            // then the empty object.
                            if (LeaveType == null)
                            {
                                LeaveType = new CommonMstData();
                            }
                            break;
                        case "EmployeeName":
                            if (EmployeeName == null)
                            {
                                EmployeeName = new CommonMstData();
                            }
                            break;
                    }
                }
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

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public decimal NoofLeaves
        {
            get { return noofLeaves; }
            // Every assignment notifies, even when the value is unchanged.
            set
            {
                noofLeaves = value;
                FirePropertyChanged("NoofLeaves");
            }
        }

        public CommonMstData EmployeeName
        {
            get { return employeeName; }
            set
            {
                employeeName = value;
                FirePropertyChanged("EmployeeName");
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
    }
}

using System.ComponentModel;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// Tree node of the payroll masters. Each screen fills and reads only the record of its own
    /// master (shift, attendance type, employee, pay component type, leave type, payroll year or
    /// pay period); the others stay empty.
    /// </summary>
    public class PayRollYearMstTreeViewItem : GarlaRex.ControlFactory.LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private ShiftsMstData shiftsMstData = new ShiftsMstData();
        public ShiftsMstData ShiftsMstData
        {
            get { return shiftsMstData; }
            set
            {
                shiftsMstData = value;
                FirePropertyChanged("ShiftsMstData");
            }
        }

        private AttendanceTypesMstData attendanceTypesMstData = new AttendanceTypesMstData();
        public AttendanceTypesMstData AttendanceTypesMstData
        {
            get { return attendanceTypesMstData; }
            set
            {
                attendanceTypesMstData = value;
                FirePropertyChanged("AttendanceTypesMstData");
            }
        }

        private EmployeeMstData employeeMstData = new EmployeeMstData();
        public EmployeeMstData EmployeeMstData
        {
            get { return employeeMstData; }
            set
            {
                employeeMstData = value;
                FirePropertyChanged("EmployeeMstData");
            }
        }

        public EmployeeMasterData employeeMasterData = new EmployeeMasterData();
        public EmployeeMasterData EmployeeMasterData
        {
            get { return employeeMasterData; }
            set
            {
                employeeMasterData = value;
                FirePropertyChanged("EmployeeMasterData");
            }
        }

        private PayComponentTypeMstData payComponentTypeMstData = new PayComponentTypeMstData();
        public PayComponentTypeMstData PayComponentTypeMstData
        {
            get { return payComponentTypeMstData; }
            set
            {
                payComponentTypeMstData = value;
                FirePropertyChanged("PayComponentTypeMstData");
            }
        }

        private LeaveTypesMstData leaveTypesMstData = new LeaveTypesMstData();
        public LeaveTypesMstData LeaveTypesMstData
        {
            get { return leaveTypesMstData; }
            set
            {
                leaveTypesMstData = value;
                FirePropertyChanged("LeaveTypesMstData");
            }
        }

        private LocalPayRollYearMstData payRollYearMstData = new LocalPayRollYearMstData();
        public LocalPayRollYearMstData PayRollYearMstData
        {
            get { return payRollYearMstData; }
            set
            {
                payRollYearMstData = value;
                FirePropertyChanged("PayRollYearMstData");
            }
        }

        private PayPeriodMstData payPeriodMstData = new PayPeriodMstData();
        public PayPeriodMstData PayPeriodMstData
        {
            get { return payPeriodMstData; }
            set
            {
                payPeriodMstData = value;
                FirePropertyChanged("PayPeriodMstData");
            }
        }

        public PayRollYearMstTreeViewItem()
        {
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}

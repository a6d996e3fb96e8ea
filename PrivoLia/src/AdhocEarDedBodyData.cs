/*
 * Backs one editable row of ad hoc earnings and deductions: the employee, pay location and pay
 * component as CommonMstData, plus the two amounts and the employee code. Every setter goes
 * through FirePropertyChanged, which first notifies listeners and then applies rules. A null
 * selection is swapped for an empty CommonMstData, and an employee with a positive Id copies its
 * Code into EmpCode. A positive earning clears the deduction, and the reverse. When the row was
 * built with an AdhocEarDedViewModel, those amount changes also make it refresh its footer through
 * UpdateFooterData.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Threading;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    public class AdhocEarDedBodyData : INotifyPropertyChanged
    {
        #region Global Variables

        CommonMstData employee = new CommonMstData();
        CommonMstData payLocation = new CommonMstData();
        CommonMstData payComponent = new CommonMstData();
        decimal earnings = default(decimal);
        decimal deductions = default(decimal);
        string empCode = string.Empty;

        #endregion

        /// <summary>
        /// Without a view model the row still applies its rules, but it never triggers a footer
        /// refresh.
        /// </summary>
        public AdhocEarDedBodyData()
        {
        }

        public AdhocEarDedBodyData(AdhocEarDedViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Set only by the constructor. The row calls back into it but does not create it.
        /// </summary>
        private AdhocEarDedViewModel _viewModel;

        #region Public Properties ( public ClassName PropertyName { get; set; } )

        public string EmpCode
        {
            get { return empCode; }
            set
            {
                empCode = value;
                FirePropertyChanged("EmpCode");
            }
        }

        public CommonMstData Employee
        {
            get { return employee; }
            set
            {
                employee = value;
                FirePropertyChanged("Employee");
            }
        }

        public CommonMstData PayLocation
        {
            get { return payLocation; }
            set
            {
                payLocation = value;
                FirePropertyChanged("PayLocation");
            }
        }

        public CommonMstData PayComponent
        {
            get { return payComponent; }
            set
            {
                payComponent = value;
                FirePropertyChanged("PayComponent");
            }
        }

        public decimal Earnings
        {
            get { return earnings; }
            set
            {
                earnings = value;
                FirePropertyChanged("Earnings");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The empty handler keeps the event from starting out null, so the rules below run even
        /// when no one has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Reassigning inside this handler re-enters the method with the same name. A
                    // null Employee is replaced, the nested call sees a non-null value and stops,
                    // and listeners get two notifications, the first while Employee is still null.
                    if (propertyName == "Employee")
                    {
                        if (Employee == null)
                        {
                            Employee = new CommonMstData();
                        }
                        else
                        {
                            // EmpCode is copied only when Id is above zero, so an Employee with Id
                            // zero or less leaves the previous EmpCode in place.
                            if (Employee.Id > 0)
                            {
                                EmpCode = Employee.Code;
                            }
                        }
                    }
                    else if (propertyName == "PayLocation")
                    {
                        if (PayLocation == null)
                        {
                            PayLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PayComponent")
                    {
                        if (PayComponent == null)
                        {
                            PayComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Earnings")
                    {
                        // Example: setting Earnings to 50 notifies listeners and then sets
                        // Deductions to 0. That nested pass does nothing, since 0 is not positive.
                        // The footer is then refreshed and sees a row with only one side filled. A
                        // zero or negative value changes neither the other amount nor the footer.
                        if (Earnings > 0)
                        {
                            Deductions = 0;
                            if(_viewModel != null) _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName == "Deductions")
                    {
                        if (Deductions > 0)
                        {
                            Earnings = 0;
                            if(_viewModel != null) _viewModel.UpdateFooterData();
                        }
                    }
                }
            }
        }

        #endregion
    }
}

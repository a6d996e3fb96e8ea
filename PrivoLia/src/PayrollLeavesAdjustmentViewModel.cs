/*
 * Holds the state of a leave-adjustment screen for one employee and pay period, and fetches leave
 * figures from stored procedures through DataConnHelper. The employee, month, year and month-count
 * fields must be set before the query methods run; most methods return zero or change nothing when
 * any of these is not positive. Each query sends a "Leaves" XElement of attributes plus a
 * transaction-type name, and reads the reply as XML or as a bare number. GetCurrentMonthLeaves
 * sets a row's IsYearlyLeaveType, which GetEMPOpeningLeaves then reads to pick a yearly or monthly
 * query, so the first should run before the second for the same row.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using PrivoLia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class PayrollLeavesAdjustmentViewModel
    {
        #region Data
        /// <summary>
        /// Rows being edited; the constructor seeds one row that holds a reference back to this
        /// view model.
        /// </summary>
        public ObservableCollection<PayrollLeavesAdjustmentsData> _leaveAdjustmentDataSource;

        public List<CommonMstData> leavesTypeList;//CommonMstData



        /// <summary>
        /// Must be positive, together with _month and _year, or the query methods skip the database
        /// call.
        /// </summary>
        public long _employeeId;

        /// <summary>
        /// Expected to be 1 to 12: GetEMPOpeningLeaves passes it to DateTime.DaysInMonth, which
        /// throws ArgumentOutOfRangeException outside that range.
        /// </summary>
        public int _month;

        public int _year;

        /// <summary>
        /// Sent as NoofMonths without any range check of its own.
        /// </summary>
        public int _noOfMonths ;


        #endregion


        #region Constructor
        public PayrollLeavesAdjustmentViewModel()
        {
            _leaveAdjustmentDataSource = new ObservableCollection<PayrollLeavesAdjustmentsData>();
            _leaveAdjustmentDataSource.Add(new PayrollLeavesAdjustmentsData(this));
            leavesTypeList = new List<CommonMstData>();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Reads the current-month leave days and the yearly flag for the row's leave type, writing
        /// them into the row. The row's LeavesType must not be null. Month and year gate the call
        /// but are not sent.
        /// </summary>
        public void GetCurrentMonthLeaves(PayrollLeavesAdjustmentsData data)
        {
            if (data.LeavesType.Id > 0 && _employeeId > 0 && _month > 0 && _year > 0)
            {

                XElement xGetEmployeeLeaves = new XElement("Leaves",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EmployeeLeaveMst)),
                new XAttribute("EmployeeId", _employeeId),
                new XAttribute("LeaveTypeId", data.LeavesType.Id)
                );


                string strReturn = new DataConnHelper().GetResultFromDataBase(SPName.SP_HR_GetEmployeeLeavesDetails.ToString(), xGetEmployeeLeaves, TransType.GetCurrentMonthLeaves.ToString());


                if (!string.IsNullOrEmpty(strReturn))
                {
                    // XElement.Parse throws XmlException if the reply is not well-formed XML.
                    XElement xElementReturn = XElement.Parse(strReturn);

                    if (xElementReturn != null)
                    {
                        if (xElementReturn.Attribute("Days") != null)
                        {
                            decimal _currentMonthLeaves;
                            _currentMonthLeaves = 0.00m;

                            // A failed parse leaves zero, so a reply of "abc" gives 0 while "1.5"
                            // gives 1.5.
                            decimal.TryParse(xElementReturn.Attribute("Days").Value, out _currentMonthLeaves);

                            // If the reply has no Days attribute, CMLeaves keeps its earlier
                            // value.
                            data.CMLeaves = _currentMonthLeaves;
                        }

                        if (xElementReturn.Attribute("IsYearly") != null)
                        {
                            int _IsYearly = 0;
                            // Any positive value makes GetEMPOpeningLeaves treat the row as yearly
                            // and use the yearly query.
                            int.TryParse(xElementReturn.Attribute("IsYearly").Value, out _IsYearly);

                            data.IsYearlyLeaveType = _IsYearly;
                        }
                    }
                }




            }

        }


        /// <summary>
        /// Returns the leave taken in the set month and year for the given type. The reply is a
        /// bare number, not XML. An empty reply gives 0, and non-numeric text makes
        /// Convert.ToDecimal throw FormatException.
        /// </summary>
        public decimal  GetCurrentMonthLeavesTaken(long leaveTypeId)
        {
            decimal currentMonthLeavesTaken;
            currentMonthLeavesTaken = 0.00M;
            if (leaveTypeId > 0 && _employeeId > 0 && _month > 0 && _year > 0)
            {

                XElement xAttendance_LeaveAllocationsStatus = new XElement("Leaves",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EmployeeLeaveMst)),
                new XAttribute("EmployeeId", _employeeId),
                new XAttribute("LeaveTypeId", leaveTypeId),
                new XAttribute("MonthId", _month),
                new XAttribute("Year", _year)
                );


                string xElementString = new DataConnHelper().GetResultFromDataBase(SPName.SP_HR_GetEmployeeLeavesDetails.ToString(), xAttendance_LeaveAllocationsStatus, TransType.GetCurrentMonthLeavesTaken.ToString());


                if (!string.IsNullOrEmpty(xElementString))
                {
                    currentMonthLeavesTaken = Convert.ToDecimal(xElementString);
                }
            }
            return currentMonthLeavesTaken;
        }


        /// <summary>
        /// Only the leave type is checked here, so the employee and period fields go to the query
        /// even when they are zero.
        /// </summary>
        public decimal GetAvailableLeavesBeforeCurrentMonth(long leaveTypeId, decimal emLeaves)
        {
            decimal _AvailableLeavesBeforeCM; 
            _AvailableLeavesBeforeCM = 0.00M;
            if (leaveTypeId > 0)
            {
             
                XElement xCurrentDate = new XElement("Leaves",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LeaveAdjustments)),

                new XAttribute("EOIMenuItemId", Convert.ToInt32(MenuItemId.EmployeeLeaveMst)),
                new XAttribute("EmployeeId", _employeeId),
                new XAttribute("MonthId", _month),
                new XAttribute("Year", _year),
                new XAttribute("NoofMonths", _noOfMonths),
                new XAttribute("LeaveTypeId", leaveTypeId)
                );

                


                //dataConnHelper
                string _ResultString = new DataConnHelper().GetResultFromDataBase(SPName.SP_HR_GetEmployeeLeavesDetails.ToString(), xCurrentDate, TransType.GetAvailableLeavesBeforeCurrentMonth.ToString());


                if (!string.IsNullOrEmpty(_ResultString))
                {
                    XElement xElementReturn = XElement.Parse(_ResultString);

                    if (xElementReturn != null && xElementReturn.HasElements)
                    {
                        // Each child overwrites the result, so the last child decides it. With
                        // OpeningLeaves of 4 and then 6, the result is 6; if the last child has no
                        // OpeningLeaves attribute, the result is 0.
                        foreach (XElement leaveElement in xElementReturn.Elements())
                        {
                            decimal _AdjustedLeaves;
                            _AdjustedLeaves = 0.00M;

                            decimal _LeavesPerMonth;
                            _LeavesPerMonth = 0.00M;

                            decimal _OpeningLeaves;
                            _OpeningLeaves = 0.00M;

                            if (leaveElement.Attribute("AdjustedLeaves") != null)
                            {
                                // Convert.ToDecimal throws FormatException on non-numeric text,
                                // which ends the whole method, not just this child.
                                _AdjustedLeaves = Convert.ToDecimal(leaveElement.Attribute("AdjustedLeaves").Value);
                            }

                            if (leaveElement.Attribute("LeavesPerMonth") != null)
                            {
                                _LeavesPerMonth = Convert.ToDecimal(leaveElement.Attribute("LeavesPerMonth").Value);
                            }

                            if (leaveElement.Attribute("OpeningLeaves") != null)
                            {
                                _OpeningLeaves = Convert.ToDecimal(leaveElement.Attribute("OpeningLeaves").Value);
                            }

                            _AvailableLeavesBeforeCM = _OpeningLeaves;

                        }



                    }


                }

            }
            return _AvailableLeavesBeforeCM;
        }


        /// <summary>
        /// Returns the employee's opening leave balance for the row's leave type as of the end of
        /// the set month, using the yearly or monthly query chosen by IsYearlyLeaveType.
        /// </summary>
        public decimal GetEMPOpeningLeaves(PayrollLeavesAdjustmentsData data)
        {
           decimal _oPendingLeaves;
            _oPendingLeaves = 0.00M;
            if (data.LeavesType.Id > 0 && _employeeId > 0 && _month > 0 && _year > 0)
            {
                int year = _year;
                int month = _month;
                // Gives the last day of the month, e.g. 29 for month 2 of a leap year, so the date
                // built below is that month's final day.
                int totaldaysofmonth = DateTime.DaysInMonth(year, month);

                DateTime currentDateOfPrintPreview = new DateTime(year, month, totaldaysofmonth);

                XElement xCurrentDate = new XElement("Leaves",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LeaveAdjustments)),
                new XAttribute("EOIMenuItemId", Convert.ToInt32(MenuItemId.EmployeeLeaveMst)),
                new XAttribute("EmployeeId", _employeeId),
                new XAttribute("MonthId", _month),
                new XAttribute("Year", _year),
                new XAttribute("CurrentMonthDate", currentDateOfPrintPreview),
                new XAttribute("NoofMonths", _noOfMonths),
                new XAttribute("LeaveTypeId", data.LeavesType.Id)
                );

                string _ResultString  = string.Empty;

                if (data.IsYearlyLeaveType > 0)
                {
                    // Clearing CMLeaves happens before the query and only on the yearly path;
                    // monthly rows keep the value GetCurrentMonthLeaves stored.
                    data.CMLeaves = 0.00M;// Monthly Leaves are not updated in yearly employees
                    _ResultString = new DataConnHelper().GetResultFromDataBase(SPName.SP_GetOpenubgLeaves.ToString(), xCurrentDate, TransType.GetEMPOpeningLeaveExcelDetailsYear.ToString());
                }
                else
                    _ResultString = new DataConnHelper().GetResultFromDataBase(SPName.SP_GetOpenubgLeaves.ToString(), xCurrentDate, TransType.GetEMPOpeningLeaveExcelDetails.ToString());


                if (!string.IsNullOrEmpty(_ResultString))
                {
                    // If the reply does not parse, TryParse leaves the result at zero.
                    decimal.TryParse(_ResultString, out _oPendingLeaves);
                }
            }
            return _oPendingLeaves;
        }

        #endregion
    }
}

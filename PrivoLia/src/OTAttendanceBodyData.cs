/*
 * Holds one employee's overtime-style row for a month: the employee number and record, a joining
 * date, the month, year and day being worked on, a button-binding text, and one decimal per
 * calendar day from Day1 to Day31. Each setter stores its value and then raises PropertyChanged
 * with that property's own name, so every write is announced to listeners. The event starts with
 * an empty handler, and the raise helper applies one extra rule for Employee.
 */
using System;
using System.ComponentModel;

using TalleTor.Constants;

namespace PrivoLia
{
    public class OTAttendanceBodyData : INotifyPropertyChanged
    {
        #region Memeber Variables
        /// <summary>
        /// EmpNo is kept separately from Employee. Nothing here syncs the two, so a caller that
        /// sets one must also set the other if they should match.
        /// </summary>
        private string empNo = string.Empty;
        /// <summary>
        /// Starts empty and is stored and announced exactly as given.
        /// </summary>
        private string lineInfo = string.Empty;
        /// <summary>
        /// Starts as a new CommonMstData, so Employee is non-null on a fresh row. The raise helper
        /// also puts a new instance back if Employee is later set to null.
        /// </summary>
        private CommonMstData employee = new CommonMstData();

        /// <summary>
        /// Defaults to the local clock at construction rather than a neutral date, so a row whose
        /// joining date is never set carries the moment it was created.
        /// </summary>
        private DateTime joiningDate = DateTime.Now;

        /// <summary>
        /// Month, Year and Day start at 0, which falls outside any calendar month or day. Nothing
        /// here checks that assigned values are in range.
        /// </summary>
        private int month = 0;

        private int year = 0;

        private int day = 0;

        /// <summary>
        /// Plain text that is empty until set. It is stored and announced like the other fields,
        /// with no further use in this class.
        /// </summary>
        private string buttonBinding = string.Empty;

        /// <summary>
        /// One decimal per day of the month, with day1 for the 1st through day31. Nothing checks
        /// these against Month and Year, so for a February row day29 to day31 keep 0.00 unless a
        /// caller writes them.
        /// </summary>
        private decimal day1 = 0.00m;
        private decimal day2 = 0.00m;
        private decimal day3 = 0.00m;
        private decimal day4 = 0.00m;
        private decimal day5 = 0.00m;
        private decimal day6 = 0.00m;
        private decimal day7 = 0.00m;
        private decimal day8 = 0.00m;
        private decimal day9 = 0.00m;
        private decimal day10 = 0.00m;
        private decimal day11 = 0.00m;
        private decimal day12 = 0.00m;
        private decimal day13 = 0.00m;
        private decimal day14 = 0.00m;
        private decimal day15 = 0.00m;
        private decimal day16 = 0.00m;
        private decimal day17 = 0.00m;
        private decimal day18 = 0.00m;
        private decimal day19 = 0.00m;
        private decimal day20 = 0.00m;
        private decimal day21 = 0.00m;
        private decimal day22 = 0.00m;
        private decimal day23 = 0.00m;
        private decimal day24 = 0.00m;
        private decimal day25 = 0.00m;
        private decimal day26 = 0.00m;
        private decimal day27 = 0.00m;
        private decimal day28 = 0.00m;
        private decimal day29 = 0.00m;
        private decimal day30 = 0.00m;
        private decimal day31 = 0.00m;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its initializer: empty strings, zero numbers and amounts, a new
        /// Employee, and the current time as the joining date.
        /// </summary>
        public OTAttendanceBodyData()
        {

        } 
        #endregion

        #region Properties
        /// <summary>
        /// The setter stores first and notifies second, so a handler that reads Day already sees
        /// the new value. Writing an equal value is announced again because no comparison is made.
        /// </summary>
        public int Day
        {
            get
            {
                return this.day;
            }
            set
            {
                this.day = value;
                this.FirePropertyChanged("Day");
            }
        }

        public int Month
        {
            get
            {
                return this.month;
            }
            set
            {
                this.month = value;
                this.FirePropertyChanged("Month");
            }
        }

        public int Year
        {
            get
            {
                return this.year;
            }
            set
            {
                this.year = value;
                this.FirePropertyChanged("Year");
            }
        }

        /// <summary>
        /// Accepts any string, including null, and announces it. Only Employee gets the null
        /// replacement in the helper.
        /// </summary>
        public string LineInfo
        {
            get
            {
                return this.lineInfo;
            }
            set
            {
                this.lineInfo = value;
                this.FirePropertyChanged("LineInfo");
            }
        }

        public string EmpNo
        {
            get
            {
                return this.empNo;
            }
            set
            {
                this.empNo = value;
                this.FirePropertyChanged("EmpNo");
            }
        }

        /// <summary>
        /// Assigning null is undone at once. The helper sees the Employee name, finds null and
        /// assigns a new instance through this setter, so handlers get two Employee notifications,
        /// and the first one arrives while the value is still null.
        /// </summary>
        public CommonMstData Employee
        {
            get
            {
                return this.employee;
            }
            set
            {
                this.employee = value;
                this.FirePropertyChanged("Employee");
            }
        }

        /// <summary>
        /// Stores the full DateTime, including the time of day. Nothing trims it to a date.
        /// </summary>
        public DateTime JoiningDate
        {
            get
            {
                return this.joiningDate;
            }
            set
            {
                this.joiningDate = value;
                this.FirePropertyChanged("JoiningDate");
            }
        }

        public string ButtonBinding
        {
            get
            {
                return this.buttonBinding;
            }
            set
            {
                this.buttonBinding = value;
                this.FirePropertyChanged("ButtonBinding");
            }
        }

        /// <summary>
        /// Every DayN property follows this pattern: the setter writes only its own field and
        /// raises only its own name. Changing one day therefore notifies nothing about the other
        /// days.
        /// </summary>
        public decimal Day1
        {
            get
            {
                return this.day1;
            }
            set
            {
                this.day1 = value;
                this.FirePropertyChanged("Day1");
            }
        }

        public decimal Day2
        {
            get
            {
                return this.day2;
            }
            set
            {
                this.day2 = value;
                this.FirePropertyChanged("Day2");
            }
        }

        public decimal Day3
        {
            get
            {
                return this.day3;
            }
            set
            {
                this.day3 = value;
                this.FirePropertyChanged("Day3");
            }
        }

        public decimal Day4
        {
            get
            {
                return this.day4;
            }
            set
            {
                this.day4 = value;
                this.FirePropertyChanged("Day4");
            }
        }

        public decimal Day5
        {
            get
            {
                return this.day5;
            }
            set
            {
                this.day5 = value;
                this.FirePropertyChanged("Day5");
            }
        }

        public decimal Day6
        {
            get
            {
                return this.day6;
            }
            set
            {
                this.day6 = value;
                this.FirePropertyChanged("Day6");
            }
        }

        public decimal Day7
        {
            get
            {
                return this.day7;
            }
            set
            {
                this.day7 = value;
                this.FirePropertyChanged("Day7");
            }
        }

        public decimal Day8
        {
            get
            {
                return this.day8;
            }
            set
            {
                this.day8 = value;
                this.FirePropertyChanged("Day8");
            }
        }

        public decimal Day9
        {
            get
            {
                return this.day9;
            }
            set
            {
                this.day9 = value;
                this.FirePropertyChanged("Day9");
            }
        }

        public decimal Day10
        {
            get
            {
                return this.day10;
            }
            set
            {
                this.day10 = value;
                this.FirePropertyChanged("Day10");
            }
        }

        public decimal Day11
        {
            get
            {
                return this.day11;
            }
            set
            {
                this.day11 = value;
                this.FirePropertyChanged("Day11");
            }
        }

        public decimal Day12
        {
            get
            {
                return this.day12;
            }
            set
            {
                this.day12 = value;
                this.FirePropertyChanged("Day12");
            }
        }

        public decimal Day13
        {
            get
            {
                return this.day13;
            }
            set
            {
                this.day13 = value;
                this.FirePropertyChanged("Day13");
            }
        }

        public decimal Day14
        {
            get
            {
                return this.day14;
            }
            set
            {
                this.day14 = value;
                this.FirePropertyChanged("Day14");
            }
        }

        public decimal Day15
        {
            get
            {
                return this.day15;
            }
            set
            {
                this.day15 = value;
                this.FirePropertyChanged("Day15");
            }
        }

        public decimal Day16
        {
            get
            {
                return this.day16;
            }
            set
            {
                this.day16 = value;
                this.FirePropertyChanged("Day16");
            }
        }

        public decimal Day17
        {
            get
            {
                return this.day17;
            }
            set
            {
                this.day17 = value;
                this.FirePropertyChanged("Day17");
            }
        }

        public decimal Day18
        {
            get
            {
                return this.day18;
            }
            set
            {
                this.day18 = value;
                this.FirePropertyChanged("Day18");
            }
        }

        public decimal Day19
        {
            get
            {
                return this.day19;
            }
            set
            {
                this.day19 = value;
                this.FirePropertyChanged("Day19");
            }
        }

        public decimal Day20
        {
            get
            {
                return this.day20;
            }
            set
            {
                this.day20 = value;
                this.FirePropertyChanged("Day20");
            }
        }

        public decimal Day21
        {
            get
            {
                return this.day21;
            }
            set
            {
                this.day21 = value;
                this.FirePropertyChanged("Day21");
            }
        }

        public decimal Day22
        {
            get
            {
                return this.day22;
            }
            set
            {
                this.day22 = value;
                this.FirePropertyChanged("Day22");
            }
        }

        public decimal Day23
        {
            get
            {
                return this.day23;
            }
            set
            {
                this.day23 = value;
                this.FirePropertyChanged("Day23");
            }
        }

        public decimal Day24
        {
            get
            {
                return this.day24;
            }
            set
            {
                this.day24 = value;
                this.FirePropertyChanged("Day24");
            }
        }

        public decimal Day25
        {
            get
            {
                return this.day25;
            }
            set
            {
                this.day25 = value;
                this.FirePropertyChanged("Day25");
            }
        }

        public decimal Day26
        {
            get
            {
                return this.day26;
            }
            set
            {
                this.day26 = value;
                this.FirePropertyChanged("Day26");
            }
        }

        public decimal Day27
        {
            get
            {
                return this.day27;
            }
            set
            {
                this.day27 = value;
                this.FirePropertyChanged("Day27");
            }
        }

        /// <summary>
        /// Day28 is the last day that every month has. Day29 to Day31 below exist on all rows
        /// alike, whatever the Month value.
        /// </summary>
        public decimal Day28
        {
            get
            {
                return this.day28;
            }
            set
            {
                this.day28 = value;
                this.FirePropertyChanged("Day28");
            }
        }

        public decimal Day29
        {
            get
            {
                return this.day29;
            }
            set
            {
                this.day29 = value;
                this.FirePropertyChanged("Day29");
            }
        }

        public decimal Day30
        {
            get
            {
                return this.day30;
            }
            set
            {
                this.day30 = value;
                this.FirePropertyChanged("Day30");
            }
        }

        /// <summary>
        /// Present even on rows for 30-day months. For an April row it keeps whatever was last
        /// written, 0.00 by default, because nothing here blanks or rejects it.
        /// </summary>
        public decimal Day31
        {
            get
            {
                return this.day31;
            }
            set
            {
                this.day31 = value;
                this.FirePropertyChanged("Day31");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Starts with an empty anonymous handler, so raising the event works even when no real
        /// subscriber has attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Ignores null or empty names, so no all-properties notification can be sent through this
        /// helper.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run before the Employee repair below, so during the first
                    // notification they can observe a null Employee.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Matched by literal name. If the Employee property is renamed without
                    // updating this string, the null repair stops happening.
                    if (propertyName == "Employee")
                    {
                        if (this.Employee == null)
                        {
                            // Goes through the setter, which calls this helper again with
                            // "Employee". That second pass finds a non-null value and stops, so
                            // the recursion is only one level deep.
                            this.Employee = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Stores one row made up of a student, roll number, class, section, teacher, voucher type,
 * reference bill, remarks and thirty-two Day text slots, raising PropertyChanged on every set so a
 * bound view stays current. Each setter stores its value and calls FirePropertyChanged, which
 * raises the event. For the five CommonMstData properties it also replaces a null value with a new
 * empty CommonMstData by calling the setter again. That replacement only happens while at least
 * one handler is attached, because the event starts null. The date strings are read-only views of
 * the stored dates, formatted on each read.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Text; namespace PrivoLia
{
	public class StudentAttendanceDataNew : INotifyPropertyChanged
	{
		#region  Varra

        /// <summary>
        /// Student, Teacher, Class, Section and VoucherType start as fresh CommonMstData objects,
        /// so they are non-null on a new instance even before any handler subscribes.
        /// </summary>
        private CommonMstData student = new CommonMstData();
		/// <summary>
		/// String fields start empty rather than null; a null assigned later is kept as is, since
		/// only the CommonMstData properties get a null replacement.
		/// </summary>
		private string rollNo = string.Empty;
        /// <summary>
        /// Set once by the constructor and never replaced afterwards.
        /// </summary>
        private StudentAttendanceViewModel _viewModel;
		private string buttonBinding = string.Empty;
        /// <summary>
        /// Date, Attendancefor and RefBillDate each read DateTime.Now separately at construction,
        /// so they hold local time including the time of day and may differ by a few ticks.
        /// </summary>
        private DateTime date = DateTime.Now;
		private DateTime attendancefor = DateTime.Now;
        private CommonMstData teacher = new CommonMstData();
        private CommonMstData stdClass = new CommonMstData();
		private CommonMstData section = new CommonMstData();
		private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
		private string remarks = string.Empty;
		/// <summary>
		/// Day1 to Day32 start as empty strings and are 32 independent slots; no code here ties a
		/// slot number to a calendar date or checks the text stored in it.
		/// </summary>
		private string day1 = string.Empty;
		private string day2 = string.Empty;
		private string day3 = string.Empty;
		private string day4 = string.Empty;
		private string day5 = string.Empty;
		private string day6 = string.Empty;
		private string day7 = string.Empty;
		private string day8 = string.Empty;
		private string day9 = string.Empty;
		private string day10 = string.Empty;
		private string day11 = string.Empty;
		private string day12 = string.Empty;
		private string day13 = string.Empty;
		private string day14 = string.Empty;
		private string day15 = string.Empty;
		private string day16 = string.Empty;
		private string day17 = string.Empty;
		private string day18 = string.Empty;
		private string day19 = string.Empty;
		private string day20 = string.Empty;
		private string day21 = string.Empty;
		private string day22 = string.Empty;
		private string day23 = string.Empty;
		private string day24 = string.Empty;
		private string day25 = string.Empty;
		private string day26 = string.Empty;
		private string day27 = string.Empty;
		private string day28 = string.Empty;
		private string day29 = string.Empty;
		private string day30 = string.Empty;
		private string day31 = string.Empty;
		private string day32 = string.Empty;
        #endregion

        /// <summary>
        /// The only constructor, so every instance needs a StudentAttendanceViewModel; the argument
        /// is stored as given, null included, and no other field is touched.
        /// </summary>
        public StudentAttendanceDataNew(StudentAttendanceViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #region Properties
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// A null assigned here is swapped for a new CommonMstData by FirePropertyChanged, but only
        /// while PropertyChanged has a subscriber.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                this.FirePropertyChanged("VoucherType");
            }
        }
        /// <summary>
        /// Only RefBillDate is announced on set; the four string forms below are not, so a view
        /// bound to them is not refreshed by this setter.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                this.FirePropertyChanged("RefBillDate");
            }
        }
        /// <summary>
        /// Gives the same text as RefBillDateAsyyyyMMdd. No culture is passed, so the current
        /// culture's calendar applies; the hyphens are literal in a custom format string.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Day first, then month, then the four-digit year, with day and month padded to two
        /// digits.
        /// </summary>
        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Month first; when both the day and the month are 12 or less, this form and the
        /// dd-MM-yyyy form cannot be told apart by the text alone.
        /// </summary>
        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                this.FirePropertyChanged("RefBillNo");
            }
        }
        public CommonMstData Section
        {
            get { return section; }
            set
            {
                section = value;
                this.FirePropertyChanged("Section");
            }
        }
        /// <summary>
        /// The property is named Class while its field is stdClass; the notification name is Class,
        /// which FirePropertyChanged matches for its null replacement.
        /// </summary>
        public CommonMstData Class
        {
            get { return stdClass; }
            set
            {
                stdClass = value;
                this.FirePropertyChanged("Class");
            }
        }
        public CommonMstData Teacher
        {
            get { return teacher; }
            set
            {
                teacher = value;
                this.FirePropertyChanged("Teacher");
            }
        }
        /// <summary>
        /// Stored with its time of day; nothing here trims it to a date.
        /// </summary>
        public DateTime Attendancefor
        {
            get { return attendancefor; }
            set
            {
                attendancefor = value;
                this.FirePropertyChanged("Attendancefor");
            }
        }
        /// <summary>
        /// With a handler attached, assigning null raises Student while the property is still null,
        /// then FirePropertyChanged assigns a new CommonMstData, which raises Student a second
        /// time. With no handler, the null stays.
        /// </summary>
        public CommonMstData Student
        {
            get { return student; }
            set
            {
                student = value;
                this.FirePropertyChanged("Student");
            }
        }
        /// <summary>
        /// Kept as text, so values such as 01 and 1 stay distinct and no numeric check is made.
        /// </summary>
        public string RollNo
        {
            get { return rollNo; }
            set
            {
                rollNo = value;
                this.FirePropertyChanged("RollNo");
            }
        }
        public string ButtonBinding
        {
            get { return buttonBinding; }
            set
            {
                buttonBinding = value;
                FirePropertyChanged("ButtonBinding");
            }
        }
        /// <summary>
        /// DateAsyyyyMMdd below formats this value on each read but gets no notification of its own
        /// when Date changes.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                this.FirePropertyChanged("Date");
            }
        }
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Each Day setter raises only its own name, with no null replacement and no effect on
        /// other slots.
        /// </summary>
        public string Day1
        {
            get { return day1; }
            set
            {
                day1 = value;
                this.FirePropertyChanged("Day1");
            }
        }
        public string Day2
        {
            get { return day2; }
            set
            {
                day2 = value;
                this.FirePropertyChanged("Day2");
            }
        }
        public string Day3
        {
            get { return day3; }
            set
            {
                day3 = value;
                this.FirePropertyChanged("Day3");
            }
        }
        public string Day4
        {
            get { return day4; }
            set
            {
                day4 = value;
                this.FirePropertyChanged("Day4");
            }
        }
        public string Day5
        {
            get { return day5; }
            set
            {
                day5 = value;
                this.FirePropertyChanged("Day5");
            }
        }
        public string Day6
        {
            get { return day6; }
            set
            {
                day6 = value;
                this.FirePropertyChanged("Day6");
            }
        }
        public string Day7
        {
            get { return day7; }
            set
            {
                day7 = value;
                this.FirePropertyChanged("Day7");
            }
        }
        public string Day8
        {
            get { return day8; }
            set
            {
                day8 = value;
                this.FirePropertyChanged("Day8");
            }
        }
        public string Day9
        {
            get { return day9; }
            set
            {
                day9 = value;
                this.FirePropertyChanged("Day9");
            }
        }
        /// <summary>
        /// From Day10 to Day32 the pattern is unchanged: store the text, then announce that one
        /// slot's name.
        /// </summary>
        public string Day10
        {
            get { return day10; }
            set
            {
                day10 = value;
                FirePropertyChanged("Day10");
            }
        }
        public string Day11
        {
            get { return day11; }
            set
            {
                day11 = value;
                FirePropertyChanged("Day11");
            }
        }
        public string Day12
        {
            get { return day12; }
            set
            {
                day12 = value;
                FirePropertyChanged("Day12");
            }
        }
        public string Day13
        {
            get { return day13; }
            set
            {
                day13 = value;
                FirePropertyChanged("Day13");
            }
        }
        public string Day14
        {
            get { return day14; }
            set
            {
                day14 = value;
                FirePropertyChanged("Day14");
            }
        }
        public string Day15
        {
            get { return day15; }
            set
            {
                day15 = value;
                FirePropertyChanged("Day15");
            }
        }
        public string Day16
        {
            get { return day16; }
            set
            {
                day16 = value;
                FirePropertyChanged("Day16");
            }
        }
        public string Day17
        {
            get { return day17; }
            set
            {
                day17 = value;
                FirePropertyChanged("Day17");
            }
        }
        public string Day18
        {
            get { return day18; }
            set
            {
                day18 = value;
                FirePropertyChanged("Day18");
            }
        }
        public string Day19
        {
            get { return day19; }
            set
            {
                day19 = value;
                FirePropertyChanged("Day19");
            }
        }
        public string Day20
        {
            get { return day20; }
            set
            {
                day20 = value;
                FirePropertyChanged("Day20");
            }
        }
        public string Day21
        {
            get { return day21; }
            set
            {
                day21 = value;
                FirePropertyChanged("Day21");
            }
        }
        public string Day22
        {
            get { return day22; }
            set
            {
                day22 = value;
                FirePropertyChanged("Day22");
            }
        }
        public string Day23
        {
            get { return day23; }
            set
            {
                day23 = value;
                FirePropertyChanged("Day23");
            }
        }
        public string Day24
        {
            get { return day24; }
            set
            {
                day24 = value;
                FirePropertyChanged("Day24");
            }
        }
        public string Day25
        {
            get { return day25; }
            set
            {
                day25 = value;
                FirePropertyChanged("Day25");
            }
        }
        public string Day26
        {
            get { return day26; }
            set
            {
                day26 = value;
                FirePropertyChanged("Day26");
            }
        }
        public string Day27
        {
            get { return day27; }
            set
            {
                day27 = value;
                FirePropertyChanged("Day27");
            }
        }
        public string Day28
        {
            get { return day28; }
            set
            {
                day28 = value;
                FirePropertyChanged("Day28");
            }
        }
        public string Day29
        {
            get { return day29; }
            set
            {
                day29 = value;
                FirePropertyChanged("Day29");
            }
        }
        public string Day30
        {
            get { return day30; }
            set
            {
                day30 = value;
                FirePropertyChanged("Day30");
            }
        }
        public string Day31
        {
            get { return day31; }
            set
            {
                day31 = value;
                FirePropertyChanged("Day31");
            }
        }
        /// <summary>
        /// Day32 is the highest slot; nothing here limits which slots a caller fills or requires
        /// them in order.
        /// </summary>
        public string Day32
        {
            get { return day32; }
            set
            {
                day32 = value;
                FirePropertyChanged("Day32");
            }
        }
        #endregion

        #region INotifyPropertyChange strategy
        /// <summary>
        /// property Changed even handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// property change function
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // The event has no initializer, so it is null until a handler is added; with none,
            // this method does nothing at all, including the null replacements below.
            if (this.PropertyChanged != null)
            {
                // A null or empty name is ignored; each setter passes a fixed name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before the null check, so the first notification for a null
                    // assignment carries the null value, and a handler reading the property at
                    // that moment must expect null.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Each branch reassigns through the property setter, which re-enters this
                    // method once; the re-entry finds a non-null value and ends, so one assignment
                    // gives at most two notifications.
                    if (propertyName == "Student")
                    {
                        if (this.Student == null)
                        {
                            this.Student = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Class")
                    {
                        if (this.Class == null)
                        {
                            this.Class = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Teacher")
                    {
                        if (this.Teacher == null)
                        {
                            this.Teacher = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Section")
                    {
                        if (this.Section == null)
                        {
                            this.Section = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        // VoucherType is the last of the five CommonMstData properties handled
                        // here; string and date properties such as RollNo or Remarks get no null
                        // replacement.
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion
	}
}

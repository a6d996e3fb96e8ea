/*
 * A plain button carrying payroll leave data: a half-day value, a leave name and two untyped tags;
 * its Tag hides the inherited FrameworkElement.Tag.
 */
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomPayRollButton : Button
    {
        private int isHalfDay = 0;
        private string leaveName = string.Empty;

        public object HLTag { get; set; }

        public object Tag { get; set; }

        public int IsHalfDay
        {
            get { return isHalfDay; }
            set { isHalfDay = value; }
        }
        public string LeaveName
        {
            get { return leaveName; }
            set { leaveName = value; }
        }
    }
}

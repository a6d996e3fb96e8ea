using System.Windows;
using System.ComponentModel;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One grade band: an aggregate marks range, the grade record, its grade point and remarks.
    /// ErrorLabel and ToolTip text notify the screen like the other values.
    /// </summary>
    public class GradeStructureData : INotifyPropertyChanged
    {

        /// <summary>
        /// Starts as an empty record, so bindings read its members before any grade is chosen.
        /// </summary>
        CommonMstData marksGrade = new CommonMstData();

        /// <summary>
        /// This property gets or sets the value for MarksGrade. 
        /// </summary> 
        public CommonMstData MarksGrade
        {
            get { return marksGrade; }
            set { marksGrade = value; FirePropertyChanged("MarksGrade"); }
        }


        /// <summary>
        /// Both bounds start at 0 and are stored as given. Nothing here checks that
        /// FromAggregateMarks is at most ToAggregateMarks or that bands line up.
        /// </summary>
        decimal fromAggregateMarks = 0M;
        /// <summary>
        /// This property gets or sets the value for FromAggregateMarks. 
        /// </summary> 
        public decimal FromAggregateMarks
        {
            get { return fromAggregateMarks; }
            set { fromAggregateMarks = value; FirePropertyChanged("FromAggregateMarks"); }
        }

        decimal toAggregateMarks = 0M;
        /// <summary>
        /// This property gets or sets the value for ToAggregateMarks. 
        /// </summary> 
        public decimal ToAggregateMarks
        {
            get { return toAggregateMarks; }
            set { toAggregateMarks = value; FirePropertyChanged("ToAggregateMarks"); }
        }

        decimal gradePoint = 0M;
        /// <summary>
        /// This property gets or sets the value for GradePoint. 
        /// </summary> 
        public decimal GradePoint
        {
            get { return gradePoint; }
            set { gradePoint = value; FirePropertyChanged("GradePoint"); }
        }

        string remarks = string.Empty;
        /// <summary>
        /// This property gets or sets the value for Remarks. 
        /// </summary> 
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        string errorLabel = string.Empty;
        /// <summary>
        /// This property gets or sets the value for ErrorLabel. 
        /// </summary> 
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        string tooltip = string.Empty;
        public string ToolTip
        {
            get { return tooltip; }
            set { tooltip = value; FirePropertyChanged("ToolTip"); }
        }

        /// <summary>
        /// This is an event definition for property changed event
        /// </summary> 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This function fires on property changes.
        /// </summary>
        /// <param name="propertyName">Name of property that has been changed</param>
        private void FirePropertyChanged(string propertyName)
        {
            // The null check on MarksGrade runs only after a listener exists. Without a subscriber
            // a null MarksGrade is kept.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The change for null is raised first. The empty replacement then raises
                    // MarksGrade a second time through the setter.
                    if (propertyName == "MarksGrade")
                    {
                        if (MarksGrade == null) { MarksGrade = new CommonMstData(); }
                    }
                }
            }
        }

    }
}

using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// One detail line of a monthly incentives report row: a task type with its range, achieved
    /// value and score, as the details window edits it.
    /// </summary>
    public class MonthlyIncentivesDetailsData : INotifyPropertyChanged
    {
        private MstType taskType = new MstType();
        private decimal taskRange = 0;
        private decimal achieved = 0;
        private decimal score = 0;
        private decimal weightage = 0;
        private decimal avgScore = 0;
        private string toolTip = string.Empty;
        private string errorLabel = string.Empty;
        public long _designationId;
        public long _branchId;
        public int masterTypeId;

        public MonthlyIncentivesDetailsData()
        {
        }

        public MonthlyIncentivesDetailsData(long designationId, long branchId)
        {
            _designationId = designationId;
            _branchId = branchId;
        }

        public MstType TaskType
        {
            get { return taskType; }
            set { taskType = value; FirePropertyChanged("TaskType"); }
        }

        public decimal TaskRange
        {
            get { return taskRange; }
            set { taskRange = value; FirePropertyChanged("TaskRange"); }
        }

        public decimal Achieved
        {
            get { return achieved; }
            set { achieved = value; FirePropertyChanged("Achieved"); }
        }

        public decimal Score
        {
            get { return score; }
            set { score = value; FirePropertyChanged("Score"); }
        }

        public decimal Weightage
        {
            get { return weightage; }
            set { weightage = value; FirePropertyChanged("Weightage"); }
        }

        public decimal AvgScore
        {
            get { return avgScore; }
            set { avgScore = value; FirePropertyChanged("AvgScore"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        /// <summary>
        /// Empties the values of a row whose task type was cleared.
        /// </summary>
        public void ClearRowData()
        {
            TaskRange = 0;
            Achieved = 0;
            Score = 0;
            Weightage = 0;
            AvgScore = 0;
        }

        /// <summary>
        /// Takes the range that the task-ranges procedure returns for this row's task type (the
        /// TaskRange attribute of the response or of the first element under it that has one).
        /// </summary>
        public void TaskRangeFilling(XElement xResponse)
        {
            XElement xData = xResponse.DescendantsAndSelf().FirstOrDefault(x => x.Attribute("TaskRange") != null);
            if (xData != null)
                TaskRange = Convert.ToDecimal(xData.Attribute("TaskRange").Value);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

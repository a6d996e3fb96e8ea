/*
 * Defines two bindable classes for editing task masters: TasksMstData for one task row and
 * TasksMstHeaderData for the header above it, each raising PropertyChanged from its setters. When
 * a listener is attached, both FirePropertyChanged methods also replace null reference properties
 * with new empty objects, assigning through the setter so the method runs again. TasksMstData also
 * copies the task type's Name into TaskName unless the type's Id equals 10, in which case the
 * current name is kept. With no listener none of this runs, so null values and stale names stay as
 * assigned.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
    public class TasksMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// mstId has no initializer, so it starts at zero.
        /// </summary>
        private long mstId;

        private string errorLabel = string.Empty;

        private string toolTip = string.Empty;

        /// <summary>
        /// Reference members start as new objects rather than null, so bindings to their members
        /// work on a fresh row.
        /// </summary>
        private MstType taskType = new MstType();

        private string taskName = string.Empty;

        private CommonMstData score = new CommonMstData();

        /// <summary>
        /// From and To are stored as given; nothing here checks that From is not above To, or ties
        /// either of them to Weightage.
        /// </summary>
        private decimal from = 0;

        private decimal to = 0;

        private decimal weightage = 0;

        /// <summary>
        /// A list of the same type, started empty. Assigning a new list raises no notification.
        /// Adding items notifies no one either, since List&lt;T&gt; has no change events.
        /// </summary>
        private List<TasksMstData> tasksDataList = new List<TasksMstData>();

        /// <summary>
        /// taskTypes1 backs TaskType1. Its notification name TaskType1 does not match the exact
        /// TaskType comparison in FirePropertyChanged, so setting it never touches TaskName.
        /// </summary>
        private string taskTypes1 = string.Empty;

        public List<TasksMstData> TasksDataList
        {
            get
            {
                return tasksDataList;
            }

            set
            {
                tasksDataList = value;
            }
        }

        public MstType TaskType
        {
            get
            {
                return taskType;
            }

            set
            {
                taskType = value;
                FirePropertyChanged("TaskType");
            }
        }

        public string TaskName
        {
            get
            {
                return taskName;
            }

            set
            {
                taskName = value;
                FirePropertyChanged("TaskName");
            }
        }

        public CommonMstData Score
        {
            get
            {
                return score;
            }

            set
            {
                score = value;
                FirePropertyChanged("Score");
            }
        }

        public decimal From
        {
            get
            {
                return from;
            }

            set
            {
                from = value;
                FirePropertyChanged("From");
            }
        }

        public decimal To
        {
            get
            {
                return to;
            }

            set
            {
                to = value;
                FirePropertyChanged("To");
            }
        }

        public decimal Weightage
        {
            get
            {
                return weightage;
            }

            set
            {
                weightage = value;
                FirePropertyChanged("Weightage");
            }
        }

        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }

            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTip;
            }

            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public long MstId
        {
            get
            {
                return mstId;
            }

            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public string TaskType1
        {
            get
            {
                return taskTypes1;
            }

            set
            {
                taskTypes1 = value;
                FirePropertyChanged("TaskType1");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Unlike the other classes here, these checks run before the event is raised.
                    // A null Score is replaced through the setter, whose nested call raises Score
                    // for the new object. The outer call then raises Score a second time, so
                    // listeners never see a null Score but do get two events.
                    if (propertyName == "Score")
                    {
                        if (Score == null)
                        {
                            Score = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaskType")
                    {
                        // A null TaskType is swapped for a new MstType in the same way, and the
                        // nested call then runs the Id check below on that new object.
                        if (TaskType == null)
                        {
                            TaskType = new MstType();
                        }
                        else
                        {
                            // When the Id equals 10, TaskName is kept as it is, except that a null
                            // or empty name is set to the empty string through its setter. Any
                            // other Id overwrites TaskName with TaskType.Name, so choosing a type
                            // with Id 3 and Name Packing sets TaskName to Packing. Either
                            // assignment raises TaskName before the outer TaskType event fires.
                            if (TaskType.Id.Equals(10))
                            {
                                if (string.IsNullOrEmpty(TaskName))
                                    TaskName = string.Empty;
                            }
                            else
                                TaskName = TaskType.Name;
                        }
                    }

                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }

    /// <summary>
    /// Header for a set of tasks, with a base entry, a designation and a group that each start as
    /// new objects; every setter raises PropertyChanged.
    /// </summary>
    public class TasksMstHeaderData : INotifyPropertyChanged
    {
        private long mstId;

        private CommonMstData baseData = new CommonMstData();

        private CommonMstData designation = new CommonMstData();

        private MstType groupData = new MstType();

        public long MstId
        {
            get
            {
                return mstId;
            }

            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }

            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public CommonMstData Designation
        {
            get
            {
                return designation;
            }

            set
            {
                designation = value;
                FirePropertyChanged("Designation");
            }
        }

        public MstType GroupData
        {
            get
            {
                return groupData;
            }

            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Here the event goes out first. A null Designation or GroupData is then
                    // replaced through its setter, so listeners see one event while the value is
                    // null and a second with the empty object. BaseData gets no such replacement
                    // and can stay null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Designation")
                    {
                        if (Designation == null)
                        {
                            Designation = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                }
            }
        }
    }
}

/*
 * Describes one column or option of a report being generated: source column name and data type,
 * display caption, position, sort text, width, pivot and master types, and integer selection and
 * visibility settings. Each setter stores its value, then calls FirePropertyChanged. That method
 * notifies handlers and, for MstType only, swaps an assigned null for a new empty MstType.
 * NewReportGenerationData holds these objects in its options and columns lists.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace GarlaRex.UserReports
{
    public class NewReportGenerationColumnsData : INotifyPropertyChanged
    {
        #region Constructors
        public NewReportGenerationColumnsData()
        {

        }
        #endregion
        #region Public Delegates and Events
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no handler is attached or the name is empty, so the MstType null
        /// replacement also happens only while someone is subscribed. When it does run, assigning
        /// null to MstType first raises the event with null. The inner assignment then re-enters
        /// this method with a non-null value and raises the event a second time, which ends the
        /// recursion.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                    if (PropertyName.Equals("MstType"))
                    {
                        // Inside this class, MstType in a comparison refers to the property, while
                        // new MstType() names the type.
                        if (MstType == null)
                        {
                            MstType = new MstType();
                        }
                    }
                }
            }
        }
        #endregion
        #region Fields
        CommonMstData customReportOpt = new CommonMstData();
        MstType pivotType = new MstType();
        string columnName = string.Empty;
        string dataType = string.Empty;
        int position = 0;
        string caption = string.Empty;
        string orderBy = string.Empty;
        /// <summary>
        /// Width defaults to 100, while every other numeric field starts at 0. The setter accepts
        /// any double, including negatives.
        /// </summary>
        double width = 100;
        MstType mstType = new MstType();
        int multiSelection = 0;
        /// <summary>
        /// Hide and IsHidden are two separate int fields, each with its own notification name.
        /// Setting one leaves the other unchanged.
        /// </summary>
        int hide = 0;
        int ishidden = 0;
        #endregion
        #region Properties
        public CommonMstData CustomReportOpt
        {
            get { return customReportOpt; }
            set
            {
                customReportOpt = value;
                FirePropertyChanged("CustomReportOpt");
            }
        }
        public MstType PivotType
        {
            get { return pivotType; }
            set
            {
                pivotType = value;
                FirePropertyChanged("PivotType");
            }
        }
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                FirePropertyChanged("ColumnName");
            }
        }
        public string DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                FirePropertyChanged("DataType");
            }
        }
        public int Position
        {
            get { return position; }
            set
            {
                position = value;
                FirePropertyChanged("Position");
            }
        }
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                FirePropertyChanged("Caption");
            }
        }
        public string OrderBy
        {
            get { return orderBy; }
            set
            {
                orderBy = value;
                FirePropertyChanged("OrderBy");
            }
        }
        public double Width
        {
            get { return width; }
            set
            {
                width = value;
                FirePropertyChanged("Width");
            }
        }
        public MstType MstType
        {
            get { return mstType; }
            set
            {
                mstType = value;
                FirePropertyChanged("MstType");
            }
        }
        public int MultiSelection
        {
            get { return multiSelection; }
            set
            {
                multiSelection = value;
                FirePropertyChanged("MultiSelection");
            }
        }
        public int Hide
        {
            get { return hide; }
            set
            {
                hide = value;
                FirePropertyChanged("Hide");
            }
        }
        public int IsHidden
        {
            get { return ishidden; }
            set
            {
                ishidden = value;
                FirePropertyChanged("IsHidden");
            }
        }
        #endregion

    }
}

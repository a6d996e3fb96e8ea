using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of an employee's positions: the position (CategoryType), its category, the pay
    /// structure and the period it holds. Written from its callers.
    /// </summary>
    public class EmployeePositionData : INotifyPropertyChanged
    {
        private string employee = string.Empty;
        public string Employee { get { return employee; } set { employee = value; FirePropertyChanged("Employee"); } }
        private MstType categoryType = new MstType();
        public MstType CategoryType { get { return categoryType; } set { categoryType = value; FirePropertyChanged("CategoryType"); } }
        private CommonMstData category = new CommonMstData();
        public CommonMstData Category { get { return category; } set { category = value; FirePropertyChanged("Category"); } }
        private CommonMstData payStructure = new CommonMstData();
        public CommonMstData PayStructure { get { return payStructure; } set { payStructure = value; FirePropertyChanged("PayStructure"); } }
        private DateTime effectiveFrom = DateTime.Today;
        public DateTime EffectiveFrom { get { return effectiveFrom; } set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); } }
        private DateTime effectiveTo = DateTime.Today;
        public DateTime EffectiveTo { get { return effectiveTo; } set { effectiveTo = value; FirePropertyChanged("EffectiveTo"); } }
        private string errorLabel = string.Empty;
        /// <summary>"*" on a row the position check rejects, with the reason in ToolTip.</summary>
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }
        private string toolTip = string.Empty;
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

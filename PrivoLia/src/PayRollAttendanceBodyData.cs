using System;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// One employee (or student) row of the attendance screens: number, master record, joining
    /// date split into day, month and year, the attendance mark shown on its button, the line
    /// note and the leave details of the row.
    /// </summary>
    public class PayRollAttendanceBodyData
    {
        public string EmpNo { get; set; } = string.Empty;
        public CommonMstData Employee { get; set; } = new CommonMstData();
        public DateTime JoiningDate { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public string ButtonBinding { get; set; } = string.Empty;
        public string LineInfo { get; set; } = string.Empty;
        public ObservableCollection<PayStructureComponentsData> _leavesDataSource = new ObservableCollection<PayStructureComponentsData>();
    }
}

using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;

namespace PrivoLia
{
    /// <summary>
    /// View model of the monthly incentives details window: the task types offered in its grid.
    /// </summary>
    public class MonthlyIncentivesViewModel
    {
        private int _menuItemId;
        private int _transId;
        public List<MstType> TaskTypeList;

        public MonthlyIncentivesViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            TaskTypeList = GetTaskTypeList();
        }

        public List<MstType> GetTaskTypeList()
        {
            List<MstType> list = new List<MstType>();
            foreach (TaskTypes item in Enum.GetValues(typeof(TaskTypes)))
            {
                list.Add(new MstType(Convert.ToInt32(item), LoginUserSession.GetEnumDescription(item)));
            }
            return list;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Controls;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace GarlaRex.DashBoard
{
    /// <summary>
    /// The dashboard of the main window: it lists the logged-in user's quick menu items.
    /// </summary>
    public partial class DashboardUserControl : UserControl
    {
        public DashboardUserControl()
        {
            InitializeComponent();
        }

        public void SetQuickMenuListViewByLogin(List<LandevelMenuItemData> quickMenuList)
        {
            lbQuickMenu.ItemsSource = quickMenuList;
        }

        // The system code of the licence, which the main window hands on at login.
        public string _sysCode;

        /// <summary>
        /// Replaces the entry's period (which holds only its id) with the named period of that id,
        /// so the grid shows its name; an unknown id shows AsAtDate.
        /// </summary>
        public void SetPeriodType(DashBoardConfigurationData data)
        {
            long periodTypeId = data.PeriodType != null ? data.PeriodType.Id : 0;
            PeriodType periodType = Enum.IsDefined(typeof(PeriodType), (int)periodTypeId) ? (PeriodType)periodTypeId : PeriodType.AsAtDate;
            data.PeriodType = new MstType(Convert.ToInt64(periodType), LoginUserSession.GetEnumDescription(periodType));
        }

        /// <summary>
        /// Hands the signed-in user's dashboard options, read at login, on to each entry of the grid.
        /// </summary>
        public void GetUserValue()
        {
            foreach (DashBoardConfigurationData data in LoginUserSession._dashBoardConfigDataList)
            {
                data.ValueShow = LoginUserSession._valueShow ? 1 : 0;
                data.CommissionShow = LoginUserSession._commissionShow ? 1 : 0;
                data.BRANELORShow = LoginUserSession._branelorShow ? 1 : 0;
                data.SortByName = LoginUserSession._sortByName;
            }
        }
    }
}

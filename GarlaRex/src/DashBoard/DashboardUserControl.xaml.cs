using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;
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

        /// <summary>
        /// True when this database is an offline replication client (LType "replication", LMode
        /// "offline", either case), as the sync window reads it; the replication controls show
        /// only then.
        /// </summary>
        public bool GetDataBaseType()
        {
            string result = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBaseForSyncForClient(TalleTor.LandevelEnums.SPName.USP_Get_UpdateProcess.ToString(), new XElement("Mst"), TalleTor.LandevelEnums.TransType.GetDatabaseType.ToString());
            if (string.IsNullOrEmpty(result))
                return false;
            XElement xResult = XElement.Parse(result);
            return (string)xResult.Attribute("LType") != null && ((string)xResult.Attribute("LType")).ToLower() == "replication"
                && (string)xResult.Attribute("LMode") != null && ((string)xResult.Attribute("LMode")).ToLower() == "offline";
        }
    }
}

/*
 * Builds a one-row sales summary and shows it in a modal window as soon as the control is
 * constructed. It gathers the screen ids linked to the SALES and POSSALES menus, then makes four
 * stored-procedure calls, one per period (yearly, monthly, daily, weekly), each sending a date
 * range and the menu ids and reading back one net amount. While building each date range,
 * GetDCBXElement also appends that range to the matching amount column header of dgBody and widens
 * the column. All database calls go through the one DataConnHelper held in dch, so it must be
 * created before any data is loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

using System.Windows.Documents;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using System.Windows;
using TalleTor.DataModel;
using TalleTor.Constants;
using GarlaRex.ControlFactory;

namespace GarlaRex.DashBoard
{
    /// <summary>
    /// Interaction logic for AdvancedSalesDashBoardUC.xaml
    /// </summary>
    public partial class AdvancedSalesDashBoardUC : UserControl
    {
        ObservableCollection<ExcessAdvHeaderData> headerDataSource = new ObservableCollection<ExcessAdvHeaderData>();

        /// <summary>
        /// Modal host window for this control. It is created at the end of the constructor, after
        /// the grid already holds its data.
        /// </summary>
        public ControlFactory.CustomWindow cwin;
        DataConnHelper dch;

        /// <summary>
        /// One entry per PeriodType enum value, used by SetPeriodType to attach a period to a row
        /// by id.
        /// </summary>
        public List<MstType> PeriodTypeList;

        public AdvancedSalesDashBoardUC()
        {
            // The order below matters: dch must exist before the refresh queries the database, and
            // the grid is filled before the window is shown. ShowDialog keeps the constructor from
            // returning until the window closes.
            InitializeComponent();
            dch = new DataConnHelper();
            PeriodTypeList = GetPeriodTypeList();
            DashBoardRefreshButtonClickProcess();
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            cwin = new ControlFactory.CustomWindow(this, "Ok", "", "Sales Dash Board");
            cwin.Height = 200; cwin.Width = 850;
            cwin.ShowDialog();
        }

        /// <summary>
        /// Turns every PeriodType value into an MstType that pairs the numeric enum value with its
        /// description text, in enum declaration order.
        /// </summary>
        private List<MstType> GetPeriodTypeList()
        {
            List<MstType> periodTypeList = new List<MstType>();

            foreach (PeriodType st in Enum.GetValues(typeof(PeriodType)))
            {
                int id = Convert.ToInt32(st);
                MstType typ = new MstType(id, LoginUserSession.GetEnumDescription(st));
                periodTypeList.Add(typ);
            }
            return periodTypeList;
        }

        /// <summary>
        /// Numbers the rows from one in the row header, so the row at index 0 shows "1".
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Shows the grid only when there is at least one row. Otherwise it hides the grid and
        /// clears its source.
        /// </summary>
        private void DashBoardRefreshButtonClickProcess()
        {
            List<DashBoardConfigurationData> dataList = GetDashBoardData();
            if (dataList.Count > 0)
            {
                this.dgBody.Visibility = System.Windows.Visibility.Visible;
                this.dgBody.ItemsSource = dataList;
            }
            else
            {
                this.dgBody.Visibility = System.Windows.Visibility.Collapsed;
                this.dgBody.ItemsSource = null;                
            }
        }

        /// <summary>
        /// Produces a list holding a single row whose four period properties each come from a
        /// separate net-value query. All four queries use the same combined list of menu ids.
        /// </summary>
        public List<DashBoardConfigurationData> GetDashBoardData()
        {
            DashBoardConfigurationData dataRow = new DashBoardConfigurationData();
            List<DashBoardConfigurationData> dataList = new List<DashBoardConfigurationData>();

            // The SALES and POSSALES lookups are merged into one list of derived screen ids before
            // any totals are read.
            List<string> derivedMenusList = this.GetDerivedScreensList( Convert.ToInt32(MenuItemId.SALES));
            List<string> derivedPosSalesMenusList = this.GetDerivedScreensList(Convert.ToInt32(MenuItemId.POSSALES));
            foreach (string derivedMenu in derivedPosSalesMenusList)
            {
                derivedMenusList.Add(derivedMenu);
            }
            List<int> menuItemIdList = new List<int>();
            menuItemIdList.Add(Convert.ToInt32(MenuItemId.SALES));
            menuItemIdList.Add(Convert.ToInt32(MenuItemId.POSSALES));
            // This overload appends the two parent menu ids to derivedMenusList in place rather
            // than to a copy. The caller's list therefore also holds them after each call.
            decimal netValue = GetTransactionsNetValue(derivedMenusList, menuItemIdList, Convert.ToInt64(PeriodType.Yearly));
            dataRow.Yearly = netValue;

            netValue = GetTransactionsNetValue(derivedMenusList, menuItemIdList, Convert.ToInt64(PeriodType.Monthly));
            dataRow.Monthly = netValue;

            netValue = GetTransactionsNetValue(derivedMenusList, menuItemIdList, Convert.ToInt64(PeriodType.Daily));
            dataRow.Daily = netValue;

            netValue = GetTransactionsNetValue(derivedMenusList, menuItemIdList, Convert.ToInt64(PeriodType.Weekly));
            dataRow.Weekly = netValue;
            dataList.Add(dataRow);
            return dataList;
        }

        /// <summary>
        /// Looks up the period by id in PeriodTypeList. When nothing matches, the Yearly period
        /// with its description is used instead.
        /// </summary>
        public void SetPeriodType(DashBoardConfigurationData data, long periodTypeId)
        {
            List<MstType> periodTypeList = PeriodTypeList.Where(x => x.Id.Equals(periodTypeId)).ToList();
            if (periodTypeList != null && periodTypeList.Count > 0)
            {
                data.PeriodType = periodTypeList[0];
            }
            else
            {
                data.PeriodType = new MstType(Convert.ToInt64(PeriodType.Yearly), LoginUserSession.GetEnumDescription(PeriodType.Yearly));
            }
        }

        /// <summary>
        /// Sends a DCB element holding one DCBData with the menu id and collects the UserMenuItemId
        /// attribute of each returned child as a string. Children without that attribute are
        /// skipped, and an empty result gives an empty list.
        /// </summary>
        private List<string> GetDerivedScreensList(int menuItemId)
        {
            List<string> derivedMenusList = new List<string>();
            XElement dcbXEle = new XElement(XName.Get("DCB"), new XElement(XName.Get("DCBData"), new XAttribute(XName.Get("MenuItemId"), menuItemId)));

            string resultXML = dch.GetResultFromDataBase(SPName.SP_DashBoardDerivedScreensProcedure.ToString(), dcbXEle, TransType.DashBoardDerivedScreens.ToString());

            if (!string.IsNullOrEmpty(resultXML))
            {
                XElement employeesXML = XElement.Parse(resultXML);

                foreach (var objInfo in employeesXML.Elements())
                {
                    if (objInfo.Attribute(XName.Get("UserMenuItemId")) != null)
                    {
                        derivedMenusList.Add(objInfo.Attribute(XName.Get("UserMenuItemId")).Value);
                    }
                }
            }
            return derivedMenusList;
        }

        private decimal GetTransactionsNetValue(List<string> derivedMenusList, int menuItemId, long periodTypeId)
        {
            derivedMenusList.Add(menuItemId.ToString());
            return GetTransactionsNetValue(derivedMenusList,periodTypeId);
        }

        /// <summary>
        /// Adds each id in menuItemIdList to the given list, then delegates to the two-argument
        /// overload.
        /// </summary>
        private decimal GetTransactionsNetValue(List<string> derivedMenusList,List<int> menuItemIdList, long periodTypeId)
        {
            foreach (int menuItemId in menuItemIdList)
            {
                derivedMenusList.Add(menuItemId.ToString());
            }
            return GetTransactionsNetValue(derivedMenusList, periodTypeId);
        }


        /// <summary>
        /// Starts from the DCB element carrying the date range and user id, and adds one DCBData
        /// child per menu id. For ids "12" and "15" the request holds two DCBData elements.
        /// </summary>
        private decimal GetTransactionsNetValue(List<string> derivedMenusList, long periodTypeId)
        {
            XElement dcbXEle = GetDCBXElement(periodTypeId);

            foreach (string menuItem in derivedMenusList)
            {
                XElement dcbDataXEle = new XElement(XName.Get("DCBData"), new XAttribute(XName.Get("MenuItemId"), menuItem));
                dcbXEle.Add(dcbDataXEle);
            }


            decimal netAmount = 0;
            string resultXML = dch.GetResultFromDataBase(SPName.SP_DashBoardConfigurationProcedure.ToString(), dcbXEle, TransType.DashBoardNetValues.ToString());

            if (!string.IsNullOrEmpty(resultXML))
            {
                XElement transactionXML = XElement.Parse(resultXML);

                // If several returned elements carry an Amount attribute, the last one overwrites
                // the earlier ones. With none, the result stays 0.
                foreach (var objInfo in transactionXML.Elements())
                {
                    if (objInfo.Attribute(XName.Get("Amount")) != null)
                    {
                        netAmount = Convert.ToDecimal(objInfo.Attribute(XName.Get("Amount")).Value);
                    }
                }
            }

            return netAmount;
        }

        /// <summary>
        /// Computes the from and to dates for the period as yyyy-MM-dd strings and returns them on
        /// a DCB element together with the logged-in user id. As a side effect it labels the
        /// matching grid column.
        /// </summary>
        private XElement GetDCBXElement(long periodTypeId)
        {
            XElement infoXEle = new XElement(XName.Get("CompanyInfo"));
            string resultXML = dch.GetResultFromDataBase(SPName.SP_CommonProcedure.ToString(), infoXEle, TransType.GetCompanyDetail.ToString());

            // The yearly start comes from the company's AccountingYearFromDate. When several
            // elements are returned, the last one sets fromDate.
            XElement companyInfoXML = XElement.Parse(resultXML);
            string fromDate = string.Empty;
            foreach (var objInfo in companyInfoXML.Elements())
            {
                DateTime accountingYearFromDate = Convert.ToDateTime(objInfo.Attribute(XName.Get("AccountingYearFromDate")).Value);
                fromDate = accountingYearFromDate.ToString("yyyy-MM-dd");
            }

            // By default the range ends today. The monthly branch below replaces this with the
            // last day of the month.
            string toDate = DateTime.Now.ToString("yyyy-MM-dd");

            // Daily uses today as both ends of the range, and its column header shows that date.
            if (periodTypeId == Convert.ToInt64(PeriodType.Daily))
            {
                DateTime accountingYearFromDate = DateTime.Now;
                fromDate = accountingYearFromDate.ToString("yyyy-MM-dd");                

                foreach (DataGridColumn column in this.dgBody.Columns)
                {
                    if (column is EntryDataGridAmountColumn)
                    {
                        // A column matches either by its header text or by its SortMemberPath, so
                        // it is still found if the header differs from the property name.
                        if (column.Header.ToString() == "Daily" || column.SortMemberPath == "Daily")
                        {
                            column.Header = column.Header + " (" + fromDate + ")";
                            column.Width = 150;
                        }
                    }
                }
            }
            else if (periodTypeId == Convert.ToInt64(PeriodType.Monthly))
            {
                // Monthly runs from the first to the last day of the current month. In a 30-day
                // month, DaysInMonth gives 30, so toDate is day 30 even though later days have not
                // happened yet.
                DateTime todaysDate = DateTime.Today;
                DateTime accountingYearFromDate = new DateTime(todaysDate.Year, todaysDate.Month, 1);
                fromDate = accountingYearFromDate.ToString("yyyy-MM-dd");

                DateTime fromDateObj = new DateTime(todaysDate.Year, todaysDate.Month, 1);
                DateTime toDateObj = new DateTime(todaysDate.Year, todaysDate.Month, DateTime.DaysInMonth(todaysDate.Year, todaysDate.Month));
                toDate = toDateObj.ToString("yyyy-MM-dd");

                foreach (DataGridColumn column in this.dgBody.Columns)
                {
                    if (column is EntryDataGridAmountColumn)
                    {
                        if (column.Header.ToString() == "Monthly" || column.SortMemberPath == "Monthly")
                        {
                            // The header suffix is the full month name of today, not a date range.
                            column.Header = column.Header + " (" + todaysDate.ToString("MMMM") + ")";
                            column.Width = 150;
                        }
                    }
                }
            }
            else if (periodTypeId == Convert.ToInt64(PeriodType.Weekly))
            {
                // Weekly starts on the most recent Sunday, since DayOfWeek counts Sunday as 0. On
                // a Wednesday it subtracts 3 days, and the range runs from that Sunday to today.
                DateTime todaysDate = DateTime.Today;
                DateTime accountingYearFromDate = DateTime.Today;
                accountingYearFromDate = accountingYearFromDate.AddDays(-1 * (int)(DateTime.Today.DayOfWeek));
                fromDate = accountingYearFromDate.ToString("yyyy-MM-dd");
                DateTime fromDateObj = DateTime.Today;
                DateTime toDateObj = fromDateObj.AddDays(-1 * (int)(DateTime.Today.DayOfWeek));
                toDate = DateTime.Now.ToString("yyyy-MM-dd");

                foreach (DataGridColumn column in this.dgBody.Columns)
                {
                    if (column is EntryDataGridAmountColumn)
                    {
                        if (column.Header.ToString() == "Weekly" || column.SortMemberPath == "Weekly")
                        {
                            // The header shows weekday names only, for example "Sunday To
                            // Wednesday".
                            column.Header = column.Header + " (" + toDateObj.DayOfWeek.ToString() + " To " + todaysDate.DayOfWeek.ToString() + ")";
                            column.Width = 200;
                        }
                    }
                }
            }
            else
            {
                // Every other period id, Yearly included, keeps the accounting-year start and
                // today as its range, and that full range is written into the Yearly header.
                foreach (DataGridColumn column in this.dgBody.Columns)
                {
                    if (column is EntryDataGridAmountColumn)
                    {
                        if (column.Header.ToString() == "Yearly" || column.SortMemberPath == "Yearly")
                        {
                            column.Header = column.Header + " (" + fromDate + " To " + toDate + ")";
                            column.Width = 250;
                        }
                    }
                }
            }

            // The returned element has only attributes. Callers add the DCBData children.
            XElement dcbXEle = new XElement(XName.Get("DCB"), new XAttribute(XName.Get("FromDate"),fromDate),
                                                                                                new XAttribute(XName.Get("ToDate"), toDate),
                                                                                                new XAttribute(XName.Get("UserId"), LoginUserSession._userId));
            return dcbXEle;
        }       

    }
}

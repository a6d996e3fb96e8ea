/*
 * Shows the LandevelAssignInboundColumns rows for one menu item, or for all menu items when the id
 * is zero or less, in a grid meant to sit inside a CustomWindow supplied by the caller. The
 * right-click Modify item stores the grid's current row in rowData and closes that window, so the
 * caller can read rowData after ShowDialog returns.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for LandevelAssignInboundColumnReportUC.xaml
    /// </summary>
    public partial class LandevelAssignInboundColumnReportUC : UserControl
    {
        #region Variables
        /// <summary>
        /// Set by the host after construction; Modify closes it only when it is not null.
        /// </summary>
        public CustomWindow cwin;

        /// <summary>
        /// Stays null unless Modify runs while the grid's current cell belongs to a row.
        /// </summary>
        public DataRowView rowData = null;
        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the LandevelAssignInboundColumnReportUC class.
        /// </summary>
        public LandevelAssignInboundColumnReportUC(int menuItemId)
        {
            InitializeComponent();
            GetLandevelAssignInboundColumnReportViewData(menuItemId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }
        #endregion


        #region EntryDataGrid Index
        /// <summary>
        /// It load the row index.
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {           
            // The row header shows a 1-based number, so the row at index 0 displays as "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Get

        internal void GetLandevelAssignInboundColumnReportViewData(int menuItemId)
        {
            DataTable dt = GetAssignInboundColumnReportView( menuItemId);
            dgReport.ItemsSource = dt.DefaultView;
        }   

        private DataTable GetAssignInboundColumnReportView(int menuItemId)
        {
            string menuCondition = string.Empty;
            // An id of 0 or less leaves the condition empty, so every row of the table is
            // returned.
            if (menuItemId > 0)
            {
                menuCondition = " Where MenuItemId = " + menuItemId.ToString();
            }
            string query = "select * from dbo." + FTables.LandevelAssignInboundColumns.ToString() + menuCondition;
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }
        #endregion

        #region Modify(Right-Click)

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            DataRowView currentrow = this.dgReport.CurrentCell.Item as DataRowView;
            if (currentrow != null)
            {
                rowData = currentrow;
            }
            // The window is closed even when no row was current, in which case rowData keeps its
            // previous value.
            if (cwin != null)
                cwin.Close();
        }
        #endregion
    }
}

/*
 * Shows a checkable grid of tool master or tool transaction entities and sends the ticked ids to
 * the tool sync helper. The constructor builds the grid at once. The screen type picks the query,
 * and the query result becomes a DataTable with an added Select column. That table is both the
 * grid source and the value of btnSync.Tag. Sync reads the ticked rows back from that Tag, joins
 * their EntityId values, runs the sync and then reports through ClosingApplication, while Back
 * puts a fresh main panel into the host window.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor.LandevelEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;
using FenlaTra.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace FenlaTra.Designs
{
    /// <summary>
    /// Interaction logic for InfinitySyncDynamicUC.xaml
    /// </summary>
    public partial class InfinitySyncDynamicUC : UserControl
    {
        /// <summary>
        /// The host window; Back replaces its content with the main panel.
        /// </summary>
        private InfinitySyncWindowUC _syncWin;
        /// <summary>
        /// A value of 1 means masters: the master query, a read-only grid and no check menu. Any
        /// other value loads the transaction query, but only 2 gets a success message.
        /// </summary>
        private int _isScreenType = 0;
        /// <summary>
        /// Stays null until GetDataGridDesingByColumns runs, so the menu handlers test it first.
        /// </summary>
        private EntryDataGrid dg = null;
        public InfinitySyncDynamicUC(InfinitySyncWindowUC syncWin, int isScreenType)
        {
            // Must run first, because the grid build below adds to gridDynamicButons and writes
            // btnSync.Tag, both of which come from the XAML.
            InitializeComponent();
            _syncWin = syncWin;
            _isScreenType = isScreenType;
            // The database query runs here, while the control is being created and before it is
            // shown.
            PreareDataGrid();
        }

        private void btnSync_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button != null)
            {
                // ClosingApplication runs only when ids were selected; for screen types other
                // than 1 or 2 the message stays empty.
                if (string.IsNullOrEmpty(GetSelectedIds(button)))
                {
                    return;
                }
                // GetSelectedIds runs again inside this call. It sees the same table, so it
                // returns the same non-empty list.
                SyncProcessForTools(button);

                string msg = string.Empty;
                if (_isScreenType == 1)
                {
                    msg = "Tool Masters Data Synchronized Successfully.";
                }
                else if (_isScreenType == 2)
                {
                    msg = "Tool Transactions Data Synchronized Successfully.";
                }

                ClosingApplication(msg);
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // A new main panel is built on every Back. This control is removed from the host grid,
            // and its table goes with it.
            _syncWin.SetChildrenLayout(new InfinitySyncMainPanelUC(_syncWin));
        }

        public void SyncProcessForTools(Button btn)
        {
            string strSelectedIds = GetSelectedIds(btn);

            if (!string.IsNullOrEmpty(strSelectedIds))
            {
                // The helper receives the ids as one string, such as "4 , 7 , 9", together with
                // the screen type.
                new Sync_ToolHelper().SyncProcessForTools(strSelectedIds, _isScreenType);
            }
        }

        public void PreareDataGrid()
        {
            #region Variables
            string strQuery = string.Empty;
            #endregion
            // Exceptions here are written to the error log. The grid area then stays empty and
            // btnSync.Tag stays null, so Sync finds no ids.
            try
            {
                if (_isScreenType == 1)
                {
                    strQuery = GetMstToolQuery();
                }
                else
                {
                    strQuery = GetTransToolQuery();
                }

                // A null result leaves the grid unbuilt, just as the catch path does.
                DataTable dt = new GetDataBaseResult().GetDataTableByQueryForSync(strQuery);

                if (dt != null)
                {
                    GetDataGridDesingByColumns(dt);
                }
            }
            catch (Exception ex)
            {
                SyncSchedulerLog.WriteErrorLog(ex.Message);
            }
        }

        public string GetTransToolQuery()
        {
            // The EntityId alias is the column GetSelectedIds reads and the one the grid hides.
            // Name becomes the only visible text column.
            return " Select Id as EntityId,Name from dbo.LandevelTransTool";
        }

        public string GetMstToolQuery()
        {
            return " Select Id as EntityId,Name from dbo.LandevelToolMstTypes";
        }

        #region DataGridDesign
        private void GetDataGridDesingByColumns(DataTable dt)
        {
            var scroll1 = new ScrollViewer();
            scroll1.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            var g1 = new Grid();
            //Prepare DataGrid
            dg = new EntryDataGrid();
            // Numbers each row header as it loads.
            dg.LoadingRow += dg_LoadingRow;
            //Prepare Check Box Column
            DataGridCheckBoxColumn dgcol = new DataGridCheckBoxColumn();
            dgcol.Header = PrepareDataGridHeaderColumnsContextMenu("Select");

            ResourceDictionary myRD = new ResourceDictionary { Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute) };
            dg.ColumnHeaderStyle = (Style)myRD["DataGridColumnHeaderStyle"];
            dg.RowHeaderStyle = (Style)myRD["DataGridRowHeaderStyle"];
            dg.Style = (Style)myRD["DataGridStyle1"];

            dgcol.Width = 60;
            Binding _bindcol1 = new Binding();
            // Binds to the Select column, which is added to the table further down. The path
            // resolves on each DataRowView once ItemsSource is set.
            _bindcol1.Path = new PropertyPath("Select");
            _bindcol1.Mode = BindingMode.TwoWay;
            _bindcol1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgcol.Binding = _bindcol1;
            dg.Padding = new Thickness(5, 0, 0, 0);
            dg.Columns.Add(dgcol);
            //Prepare Auto Generate Columns
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Every query column except EntityId gets a read-only text column. The ids stay in
                // the table for the sync but are not shown.
                if (!dt.Columns[i].ToString().Equals("EntityId"))
                {
                    var dgt1 = new DataGridTextColumn();
                    dgt1.IsReadOnly = true;
                    dgt1.Header = dt.Columns[i].ColumnName;
                    Binding _bind1 = new Binding();
                    _bind1.Path = new PropertyPath(dt.Columns[i].ColumnName);
                    _bind1.Mode = BindingMode.TwoWay;
                    _bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    dgt1.Binding = _bind1;
                    dg.Columns.Add(dgt1);
                }
            }
            //Set Default Column Properties
            if (!dt.Columns.Contains("Select")) dt.Columns.Add("Select", typeof(System.Boolean));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["Select"] = true;
            }
            dg.ItemsSource = dt.DefaultView;
            // For masters the whole grid, checkboxes included, is read-only, and no check menu is
            // attached, so every master row is sent.
            if (_isScreenType == 1)
                dg.IsReadOnly = true;
            gridDynamicButons.Children.Add(dg);
            //Taking temp Data Table for Sync process
            btnSync.Tag = dt;
        }

        private TextBlock PrepareDataGridHeaderColumnsContextMenu(string headerText)
        {
            var tb = new TextBlock
            {
                Text = headerText
            };
            tb.Margin = new Thickness(10, 0, 0, 0);

            // The Check All / Uncheck All menu is attached to the Select header only when the
            // screen type is not masters.
            if (!(_isScreenType == 1))
            {
                var menu = new ContextMenu();
                menu.Background = new SolidColorBrush(Colors.LightYellow);

                MenuItem checkAll = new MenuItem()
                {
                    Header = "Check All"
                };

                checkAll.Click += miCheckAll_Click;

                MenuItem unCheckAll = new MenuItem()
                {
                    Header = "Uncheck All"
                };

                unCheckAll.Click += miUncheckAll_Click;

                menu.Items.Add(checkAll);
                menu.Items.Add(unCheckAll);

                tb.ContextMenu = menu;
            }

            return tb;
        }

        //Context Menue Check_All Click
        private void miCheckAll_Click(object sender, RoutedEventArgs e)
        {
            // Writes go to the table behind the view. The two-way Select binding then shows the
            // new state in the checkboxes.
            if (dg != null && dg.ItemsSource != null)
            {
                DataView dv = dg.ItemsSource as DataView;
                if (dv != null)
                {
                    DataTable dtR = dv.Table;
                    for (int r = 0; r < dtR.Rows.Count; r++)
                    {
                        dtR.Rows[r]["Select"] = true;
                    }
                }
            }
        }

        //Context Menue UnCheck_All Click

        private void miUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            // Same path as Check All, setting every row's Select to false.
            if (dg != null && dg.ItemsSource != null)
            {
                DataView dv = dg.ItemsSource as DataView;
                if (dv != null)
                {
                    DataTable dtR = dv.Table;
                    for (int r = 0; r < dtR.Rows.Count; r++)
                    {
                        dtR.Rows[r]["Select"] = false;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns an empty string, with no message, when the button, its Tag or the table is
        /// missing, or when the table has no rows. Only a table with rows but none ticked shows the
        /// error box. Example: ticked rows with EntityId 4, 7 and 9 give "4 , 7 , 9".
        /// </summary>
        private string GetSelectedIds(Button btn)
        {
            string strIds = string.Empty;
            if (btn != null)
            {
                if (btn.Tag != null)
                {
                    DataTable dt = btn.Tag as DataTable;

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Compares each row's Select value with true.
                        IEnumerable<DataRow> dr = dt.AsEnumerable().Where(x => x.Field<Boolean>("Select") == Boolean.Parse("True"));

                        if (dr.Count() > 0)
                        {
                            strIds = string.Empty;
                            foreach (var row in dr)
                            {
                                if (row["EntityId"] != null)
                                {
                                    // The first id is added without a separator, and each later id
                                    // is prefixed with " , ".
                                    if (string.IsNullOrEmpty(strIds))
                                    {
                                        strIds += row["EntityId"].ToString();
                                    }
                                    else
                                    {
                                        strIds += " , " + row["EntityId"].ToString();
                                    }
                                }
                            }
                        }
                        else
                            new CustomMessageBox(MessageType.Error, "Please Select Atleast one row.").ShowDialog();
                    }
                }
            }
            return strIds;
        }

        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// In an interactive run the user sees the message with a relogin note, and the application
        /// then closes for relogin. In a scheduler run the message only goes to the error log.
        /// </summary>
        public void ClosingApplication(string msg)
        {
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                new SynMSGHelper().CommonMessageBox(msg + " Please relogin the application.");
                new Sync_Conn_Checking_Helper().ClosingandRelogintheApplication();
            }
            else
            {
                SyncSchedulerLog.WriteErrorLog(msg);
            }
        }

    }
}

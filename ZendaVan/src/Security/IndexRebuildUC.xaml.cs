/*
 * Runs a database index rebuild table by table and lists each table's outcome in a grid. A button
 * click asks the database for the table names. A background worker then walks that list and queues
 * one rebuild call per table back onto the UI thread. Each queued call adds a row with the table
 * name and a success or failure status, then scrolls that row into view. The wait cursor and the
 * disabled button stay in place until the worker completes.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace ZendaVan.Security
{
    /// <summary>
    /// Interaction logic for IndexRebuildUC.xaml
    /// </summary>
    public partial class IndexRebuildUC : UserControl
    {
        private DataConnHelper dch;
        /// <summary>
        /// Filled on the UI thread before the worker starts and only read by the worker afterwards,
        /// so the two threads never touch it at the same time.
        /// </summary>
        List<string> tableList = new List<string>();
        private ObservableCollection<TableNamesData> _tableDataSource;
        private delegate void UpdateMyDelegatedelegate(string tablename);
        BackgroundWorker MyWorker = new BackgroundWorker();

        public IndexRebuildUC()
        {
            this.InitializeComponent();
            dch = new DataConnHelper();

            _tableDataSource = new ObservableCollection<TableNamesData>();
            dgTable.ItemsSource = _tableDataSource;
            dgTable.LoadingRow +=
               new EventHandler<DataGridRowEventArgs>(dgTable_LoadingRow);


            MyWorker.DoWork += new DoWorkEventHandler(MyWorker_DoWork);
            MyWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyWorker_RunWorkerCompleted);

            // The grid stays hidden until the first rebuild starts.
            dgTable.Visibility = Visibility.Hidden;

            this.Loaded += IndexRebuildUC_Loaded;
        }
        private void IndexRebuildUC_Loaded(object sender, RoutedEventArgs e)
        {
                     
        }
        private void dgTable_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnIndexRebuild_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing both collections stops a second run from showing or rebuilding the
                // previous run's tables.
                _tableDataSource.Clear();
                tableList.Clear();

                // Disabling the button stops a second click while the worker is busy, since
                // RunWorkerAsync throws on a worker that is still running.
                btnIndexRebuild.IsEnabled = false;
                XElement xInput = new XElement("Data");
                
                // Asks the same stored procedure for the table list. The reply is XML whose child
                // elements carry a TableName attribute.
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spIndexRebuild.ToString(), xInput, TalleTor.LandevelEnums.TransType.GetIndexRebuildTables.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement xData = XElement.Parse(result);
                    if (xData.HasElements)
                    {
                        foreach (XElement xChild in xData.Elements())
                        {
                            // Children without a TableName attribute are skipped. An empty or
                            // element-less reply leaves the list empty, so the worker finishes at
                            // once.
                            if (xChild.Attribute("TableName") != null)
                            {
                                string TableName = xChild.Attribute("TableName").Value;
                                tableList.Add(TableName.Trim());
                            }
                        }
                    }

                }
                dgTable.Visibility = Visibility.Visible;
                StartCursor();
                MyWorker.RunWorkerAsync(); 
               
            }
            catch (Exception ex)
            {
                // Re-enabling here lets the user retry after a failed lookup or parse.
                btnIndexRebuild.IsEnabled = true;
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Runs on the UI thread through the dispatcher. Any exception ends the call without adding
        /// a row.
        /// </summary>
        private void UpdateMyDelegateLabel(string tablename)
        {
            try
            {
                TableNamesData data = new TableNamesData();
                string status = string.Empty;
                    XElement xInput = new XElement("TableData", new XAttribute("TableName", tablename));
                    string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spIndexRebuild.ToString(), xInput,TalleTor.LandevelEnums.TransType.IndexRebuild.ToString());
                    // An empty reply counts as success and any text back counts as failure, so the
                    // status depends only on whether the procedure returned something.
                    if (string.IsNullOrEmpty(result))
                    {
                       status = "ReIndex Successfull";
                    }
                    else
                    {
                        status = "ReIndex Failed";
                    }

                
                data.TableName = tablename;
                data.Status = status;

               _tableDataSource.Add(data);
                Focus(data);


            }
            catch (Exception) { }
        }
        /// <summary>
        /// After a cancellation the cursor and the button are left as they are.
        /// </summary>
        private void MyWorker_RunWorkerCompleted(object Sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                StopCursor();                
                btnIndexRebuild.IsEnabled = true;
            }
        }
        private void MyWorker_DoWork(object Sender, DoWorkEventArgs e)
        {
            foreach (string tables in tableList)
            {
                // BeginInvoke only queues the rebuild and does not wait for it, so this pause is
                // what spaces the requests 500 ms apart.
                System.Threading.Thread.Sleep(500);
                if (MyWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                var delg = new UpdateMyDelegatedelegate(UpdateMyDelegateLabel);
                dgtcTable.Dispatcher.BeginInvoke(DispatcherPriority.Normal, delg, tables);

            }
        }

        /// <summary>
        /// Finds the row for the new item and enables the cell in the dgtcTable column. A
        /// virtualized row has no container until it is scrolled into view, which is why the lookup
        /// is retried after UpdateLayout and ScrollIntoView.
        /// </summary>
        void Focus(TableNamesData data)
        {
            int index = _tableDataSource.IndexOf(data);

            DataGridRow rw = (DataGridRow)dgTable.ItemContainerGenerator.ContainerFromIndex(index);

            if (rw == null)
            {
                dgTable.UpdateLayout();
                dgTable.ScrollIntoView(dgTable.Items[index]);
                rw = (DataGridRow)dgTable.ItemContainerGenerator.ContainerFromIndex(index); ;
            }
            if (rw != null)
            {
                DataGridCellsPresenter dgcp = GetVisualChild<DataGridCellsPresenter>(rw);


                //check if the cells presenter is null (if it is null that means it isnt in view)
                if (dgcp == null)
                {
                    // Scrolling with a column brings that column's cells into view so the cells
                    // presenter can be found.
                    dgTable.ScrollIntoView(dgTable.Items[index], dgTable.Columns[0]);
                    dgcp = GetVisualChild<DataGridCellsPresenter>(rw);
                }

                if (dgcp != null)
                {
                    if (dgcp.Items != null)
                    {
                        int colindex = dgTable.Columns.IndexOf(dgtcTable);
                        DataGridCell cell = (DataGridCell)dgcp.ItemContainerGenerator.ContainerFromIndex(colindex);
                        if (cell != null)
                        {
                            cell.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches depth-first and returns the first descendant of type T. It returns null when
        /// none is found.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);

                child = v as T;
                if (child == null)
                {

                    child = GetVisualChild<T>(v);

                }
                if (child != null)
                {
                    break;
                }
            }

            return child;
        }
        private void StartCursor()
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.AppStarting;
        }

        private void StopCursor()
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

    }
}

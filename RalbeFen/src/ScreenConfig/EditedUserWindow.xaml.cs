/*
 * Shows the user names tied to a transaction id in a small numbered, read-only grid. The
 * constructor binds a one-column grid to an observable collection seeded with one blank
 * EditUserData row, wraps the grid in a CustomWindow, and then calls GetEditedUserData. That
 * method replaces the blank row with the stored procedure's results only when the XML reply has
 * child elements. EditUserData raises PropertyChanged so that bound cells follow changes to
 * UserName.
 */
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace RalbeFen.ScreenConfig
{
    public class EditedUserWindow : Window
    {
        public EntryDataGridTextColumn UserNameCol;
        public CustomWindow cwin;
        private EditUserData data;
        ObservableCollection<EditUserData> dataSource;
        /// <summary>
        /// Its Source is set in the constructor before the row header style is looked up by key.
        /// </summary>
        private ResourceDictionary MyStyle = new ResourceDictionary();

        public EditedUserWindow(long TransId)
        {
            // This blank row is what the grid shows if the lookup is skipped or returns no
            // elements.
            data = new EditUserData();
            dataSource = new ObservableCollection<EditUserData>();
            dataSource.Add(data);
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);       

            #region Defining Grid
            EntryDataGrid dtg = new EntryDataGrid();
            dtg.RowHeaderStyle = (Style)MyStyle["RowHeaderStylePendingWindow"];
            dtg.AutoGenerateColumns = false;
            dtg.CanUserAddRows = false;
            dtg.CanUserDeleteRows = false;
            dtg.CanUserReorderColumns = false;
            dtg.CanUserResizeColumns = false;
            dtg.CanUserResizeRows = false;
            dtg.CanUserSortColumns = false;
            dtg.SelectionUnit = DataGridSelectionUnit.Cell;
            // Row headers are filled per row as rows load, giving 1-based numbers.
            dtg.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);

            UserNameCol = new EntryDataGridTextColumn();
            UserNameCol.Header = "User Name";
            UserNameCol.Width = 200;
            // The binding is TwoWay, but IsReadOnly stops edits from the grid, so only code
            // updates UserName.
            UserNameCol.IsReadOnly = true;
            Binding b = new Binding("UserName");
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            UserNameCol.Binding = b;
            dtg.Columns.Add(UserNameCol);

            // Because the grid is bound to the ObservableCollection itself, the later Clear and
            // Add calls update the grid without rebinding.
            dtg.DataContext = dataSource;
            dtg.ItemsSource = dataSource;
            #endregion

            Grid grid = new Grid();
            grid.Children.Add(dtg);
            cwin = new CustomWindow(grid, "Ok", "", "Edited User");
            cwin.Height = 300;
            cwin.Width = 200;
            
            // This runs last, after the bindings are set, so the loaded rows show up through
            // collection change notifications.
            GetEditedUserData(TransId);
        }

        private void GetEditedUserData(long transId)
        {
            // Zero or negative ids skip the query and leave the blank row in place.
            if( transId > 0)
            {
                XElement xRoot = new XElement("EditUserData", new XAttribute("TransId", transId));
                DataConnHelper dbHelper = new DataConnHelper();
                // The local string here hides the data field of the same name.
                string data = dbHelper.GetResultFromDataBase(SPName.SP_GetEditedUserDetails.ToString(), xRoot, TransType.DataTable.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xEdit = XElement.Parse(data);
                    if(xEdit != null && xEdit.HasElements)
                    {
                        // The blank row is removed only once the reply is known to have child
                        // elements.
                        dataSource.Clear();
                        foreach(XElement el in xEdit.Elements())
                        {
                            EditUserData newData = new EditUserData();
                            if (el.Attribute("UserName") != null) newData.UserName = el.Attribute("UserName").Value;
                            // Elements whose UserName attribute is missing or empty are skipped,
                            // so the grid can end up with no rows.
                            if (!string.IsNullOrEmpty(newData.UserName)) dataSource.Add(newData);
                        }
                    }
                }
            }
        }

        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public class EditUserData : INotifyPropertyChanged
        {
            private string userName = string.Empty;
            public string UserName
            {
                get
                {
                    return userName;
                }

                set
                {
                    userName = value;
                    FirePropertyChanges("UserName");
                }
            }

            public EditUserData()
            {

            }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// No event is raised when nothing is subscribed or the property name is empty.
            /// </summary>
            void FirePropertyChanges(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
    }
}

/*
 * Presents a grid of the column definitions stored in dbo.UserDataStructure and lets the user pick
 * a module, sub-module and transaction to load them. The three header combos cascade: choosing a
 * module loads its sub-modules, and choosing a sub-module loads its transactions, with all
 * selections kept in _headerData. A host can instead call GetCategoryButtonData or
 * SaveAsButtonData with a TransColumnPropertiesData, which becomes the shared TransData. That call
 * fixes the header selection, filters rows by column category, and later receives the row that
 * Save As copies. Rows can be deleted from the database or copied back to the hosting window.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using BrivaVio;
using System;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen
{
    public partial class TransUserColumnsReport : UserControl
    {
        /// <summary>
        /// Holds the module, sub-module and transaction chosen in the header, and serves as the
        /// header panel's DataContext.
        /// </summary>
        TransColumnPropertiesReportData _headerData;
        /// <summary>
        /// Caller-supplied column data. It sets the category used to filter rows and to allow
        /// deletes, and miSaveAs_Click writes the chosen row into it.
        /// </summary>
        TransColumnPropertiesData TransData;
        UserTransHelper _th;
        List<LandevelMenuItemData> MenuItemNameList;
        List<MstType> modulesList, subModuleslist;
        public CustomWindow win;
        /// <summary>
        /// Rows shown in the grid. miDelete_Click removes from this list, so it must be the same
        /// instance that is bound to dgReport.
        /// </summary>
        List<TransColumnPropertiesReportData> dgbodyDataSource = new List<TransColumnPropertiesReportData>();
        public TransUserColumnsReport()
        {
            InitializeComponent();

            TransData = new TransColumnPropertiesData();
            _headerData = new TransColumnPropertiesReportData();
            dgbodyDataSource = new List<TransColumnPropertiesReportData>();

            // The selection handlers and btnGet_Click read the header choices back from
            // _headerData.
            this.wpheader.DataContext = this._headerData;

            this._th = new UserTransHelper();
            // Modules are loaded once, at construction. GetCategoryButtonData matches its module
            // against this list by Id.
            this.modulesList = this._th.GetModulesList();
            this.comboModule.ItemsSource = this.modulesList;

            this.MenuItemNameList = new List<LandevelMenuItemData>();

            // The handler is attached in code, so row numbering applies to every row the grid
            // generates.
            this.dgReport.LoadingRow += dgReport_LoadingRow;

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from one, so the row at index 0 gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
          
         
        }
      
        /// <summary>
        /// Only a transaction with a positive MenuItemId gets loaded; otherwise the user is told to
        /// pick one.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (this._headerData.Transaction != null && this._headerData.Transaction.MenuItemId > 0)
            {
                this.GetButtonData();
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Select Transaction.").ShowDialog();
            }
        }

        /// <summary>
        /// Loads every stored column of the selected transaction and binds it unfiltered, unlike
        /// the category-filtered loads below.
        /// </summary>
        public void GetButtonData()
        {
            string sqlColumns;
            string result;
            DBHelper dbh = new DBHelper();

            // The MenuItemId is concatenated into the SQL text. The result comes back as a JSON
            // string that the helper turns into report rows.
            sqlColumns = "select MenuItemId as MenuItemId,dbo.MenuItemName(MenuItemId) as MenuItemName, ColumnId as ColumnId,ColumnName as ColumnName,ColumnProperties as ColumnProperties  from dbo.UserDataStructure" +
                         " where MenuItemId =" + this._headerData.Transaction.MenuItemId.ToString();
         
            result = dbh.GetJSONResult(sqlColumns);

            // On an empty result the grid is given an empty list.
            if (!string.IsNullOrEmpty(result))
            {
                this.dgbodyDataSource = this._th.GetUserDataStuctureList(result, this._headerData.Transaction.MenuItemId);
            }
            else
            {
                this.dgbodyDataSource = new List<TransColumnPropertiesReportData>();
            }

            this.dgReport.ItemsSource = this.dgbodyDataSource;



        }

        /// <summary>
        /// Used by a host to open the report for one transaction, showing only columns of the
        /// category in TransColData.NonPostingColumn.
        /// </summary>
        public void GetCategoryButtonData(TransColumnPropertiesData TransColData)
        {
            // From here on, TransData is the caller's object, so later Save As changes are visible
            // to the caller.
            TransData = TransColData;

            string sqlColumns;
            string result;
            DBHelper dbh = new DBHelper();

            sqlColumns = "select MenuItemId as MenuItemId,dbo.MenuItemName(MenuItemId) as MenuItemName, ColumnId as ColumnId,ColumnName as ColumnName,ColumnProperties as ColumnProperties  from dbo.UserDataStructure" +
                         " where MenuItemId =" + TransColData.Transaction.MenuItemId.ToString();

            result = dbh.GetJSONResult(sqlColumns);

            if (!string.IsNullOrEmpty(result))
            {
                this.dgbodyDataSource = this._th.GetUserDataStuctureList(result, TransColData.Transaction.MenuItemId);

                // Selects the caller's module in the header and disables the combo, so the user
                // cannot switch away from the supplied transaction.
                var headerList = modulesList.Where(x => x.Id.Equals(TransData.Module.Id)).ToList();
                if (headerList.Count() > 0)
                {
                    this._headerData.Module = headerList[0];
                    this.comboModule.IsEnabled = false;
                }



                // The sub-module list is built only when comboModule_SelectionChanged has not
                // already loaded one. It then holds just the caller's sub-module, so that item can
                // be selected and locked.
                if (subModuleslist == null)
                {
                    subModuleslist = new List<MstType>();
                    this.comboSubModule.ItemsSource = this.subModuleslist;

                    subModuleslist.Add(TransData.SubModule);


                    var subList = subModuleslist.Where(x => x.Id.Equals(TransData.SubModule.Id)).ToList();
                    if (subList.Count() > 0)
                    {
                        this._headerData.SubModule = subList[0];
                        this.comboSubModule.IsEnabled = false;
                    }

                }


                // Replaces the transaction list with a one-item list holding the caller's
                // transaction, then selects and locks it like the module and sub-module.
                if (MenuItemNameList != null)
                {
                    MenuItemNameList = new List<LandevelMenuItemData>();
                    this.comboTransactions.ItemsSource = this.MenuItemNameList;

                    MenuItemNameList.Add(TransData.Transaction);

                    var tList = MenuItemNameList.Where(x => x.MenuItemId.Equals(TransData.Transaction.MenuItemId)).ToList();
                    if (tList.Count() > 0)
                    {
                        this._headerData.Transaction = tList[0];
                        this.comboTransactions.IsEnabled = false;
                    }


                }




            }

            // This filter also runs when the query returned nothing, so it then applies to
            // whatever rows were already in dgbodyDataSource. For example, when NonPostingColumn
            // equals (int)ColumnCategory.Posting, only rows whose colCat matches that value
            // remain.
            this.dgbodyDataSource = this.dgbodyDataSource.Where(x => x.colCat.Equals(TransData.NonPostingColumn)).ToList();

            dgReport.ItemsSource = this.dgbodyDataSource;


        }


        /// <summary>
        /// Cascades from module to sub-modules. Clearing the module clears the sub-module and its
        /// choices.
        /// </summary>
        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this._headerData.Module != null && this._headerData.Module.Id > 0)
            {

                // Sub-modules are reloaded only while no sub-module is selected, so a choice
                // already made, such as one locked by GetCategoryButtonData, is kept.
                if (this._headerData.SubModule == null || this._headerData.SubModule.Id == 0)
                {
                    this.subModuleslist = this._th.GetSubModulesList(this._headerData.Module);
                    // Setting ItemsSource to null first makes the combo rebind even if the same
                    // list instance is assigned again.
                    this.comboSubModule.ItemsSource = null;
                    this.comboSubModule.ItemsSource = subModuleslist;
                }




            }
            else
            {
                this._headerData.SubModule = null;
                this.comboSubModule.ItemsSource = null;
            }

        }

        /// <summary>
        /// Cascades from sub-module to transactions, in the same way the module handler loads
        /// sub-modules.
        /// </summary>
        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          
            if (this._headerData.SubModule != null && this._headerData.SubModule.Id > 0)
            {
                // Transactions are fetched only while none is selected, which keeps a transaction
                // set by GetCategoryButtonData.
                if (this._headerData.Transaction == null || this._headerData.Transaction.MenuItemId == 0)
                {
                    this.MenuItemNameList = this._th.GetMenuItemNameList(this._headerData.SubModule.Id);
                    this.comboTransactions.ItemsSource = null;
                    this.comboTransactions.ItemsSource = MenuItemNameList;
                }


            }
            else
            {               
                // The transaction list itself is left bound; only the header's transaction is
                // cleared.
                this._headerData.Transaction = null;
            }
        }

        private void comboTransactions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the row under the current cell, only for the posting or non-posting category,
        /// and only after the user confirms.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.TransData.NonPostingColumn == (int)ColumnCategory.Non_Posting || this.TransData.NonPostingColumn == (int)ColumnCategory.Posting)
            {

                if(this.dgReport.CurrentCell.Item!=null)
                {
                    var item = this.dgReport.CurrentCell.Item as TransColumnPropertiesReportData;
                    if(item!=null)
                    {
                      if(item.Transaction.MenuItemId>0)
                        {
                            var msg = new CustomMessageBox(MessageType.Information, "Are you Sure want to Delete " + item.ColumnName + "?", "Delete", "Cancel");
                            msg.ShowDialog();
                            if (msg.OKClicked)
                            {
                                // Deletes by ColumnId alone, so the one stored column definition
                                // is removed whatever its transaction.
                                string sqlDelete = "Delete from dbo.UserDataStructure where ColumnId = " + item.ColumnId.ToString();
                                string result = new GetDataBaseResultHelper().GetResultFromDB(sqlDelete);
                                // An empty string from the helper counts as success. Any other
                                // result leaves both the grid and the list unchanged, with no
                                // message.
                                if (string.IsNullOrEmpty(result))
                                {

                                    new CustomMessageBox(MessageType.Information, " Deleted Successfully.").ShowDialog();

                                    // Removing from the bound list and then resetting ItemsSource
                                    // refreshes the grid without querying again.
                                    dgbodyDataSource.Remove(item);
                                    this.dgReport.ItemsSource = null;
                                    this.dgReport.ItemsSource = this.dgbodyDataSource;
                                }

                            }
                        }
                    }
                }
            }
        }

       /// <summary>
       /// Copies the selected row into the shared TransData and closes the hosting window. It needs
       /// win to be set by the host before use.
       /// </summary>
       private void miSaveAs_Click(object sender, RoutedEventArgs e)
        {
            var current=(this.dgReport.CurrentCell.Item as TransColumnPropertiesReportData);
            if (current == null)
            {
                return;
            }
            // TransData.MstTypeGroup and TransData.Function are dereferenced below, so they must
            // already exist on the object the caller supplied.
            TransData.Transaction = current.Transaction;
            TransData.ColumnName = current.ColumnName;
            TransData.Caption = current.Caption;
            TransData.Address = current.Address;
            TransData.ColumnType = current.ColumnType;
            TransData.Position = current.Position;
            TransData.DataType = current.DataType;
            TransData.ColumnId = current.ColumnId;
            TransData.Width = current.Width;
            TransData.Button = current.Button;
            TransData.Formula = current.Formula;
            TransData.MstTypeGroup.Name = current.MstType;
            TransData.ColumnType = current.ColumnType;
            TransData.Function.FunctionId = current.functionId;
            TransData.Function.FunctionName = current.FunctionName;
            TransData.Function.FunctionParameter = current.FunctionParameter;
            TransData.Function.FunctionCode = current.FunctionCode;
            TransData.TableColumnName = current.TableColumnName;
            TransData.TableName = current.TableName;

            // The host can tell this closing apart from a cancel through OKClicked and the
            // "SaveAs" Tag, and then read the copied fields from its TransData.
            this.win.OKClicked = true;
            this.win.Tag = "SaveAs";
            this.win.Close();

        }

        /// <summary>
        /// Lists columns of one category for picking a source row to save as a copy. Its rows go
        /// into a local list, not dgbodyDataSource, so a delete does not remove the row from what
        /// is shown here.
        /// </summary>
        public void SaveAsButtonData(TransColumnPropertiesData TransColData)
        {

            TransData = TransColData;

            List<TransColumnPropertiesReportData> dgbodyData = new List<TransColumnPropertiesReportData>();

            string sqlColumns;
            string result;
            DBHelper dbh = new DBHelper();

            // No WHERE clause here, so stored columns of every transaction are fetched.
            sqlColumns = @"select MenuItemId as MenuItemId,dbo.MenuItemName(MenuItemId) as MenuItemName, ColumnId as ColumnId,ColumnName as ColumnName,ColumnProperties as ColumnProperties  from dbo.UserDataStructure";

            result = dbh.GetJSONResult(sqlColumns);

            if (!string.IsNullOrEmpty(result))
            {
                // The header's transaction is used when one is selected; otherwise the caller's
                // transaction id is passed to the helper.
                dgbodyData = this._th.GetUserDataStuctureList(result, (this._headerData.Transaction ?? TransColData.Transaction).MenuItemId);
            }

            // Keeps only rows whose colCat equals the caller's NonPostingColumn, and yields an
            // empty grid when the query returned nothing.
            dgbodyData = dgbodyData.Where(x => x.colCat.Equals(TransData.NonPostingColumn)).ToList();

            dgReport.ItemsSource = dgbodyData;

        }


    }
}

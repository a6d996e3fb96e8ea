/*
 * Searches vouchers of one menu item in one branch and shows the hits in a grid hosted by a custom
 * window. The constructor builds the layout from the default columns with role settings applied,
 * then sizes the window. Header button clicks reach ButtonProcess, which checks the branch and
 * runs the date range, bill number or customer search. Each search first rebuilds the body grid,
 * then concatenates a SQL query from header values, runs it, and either copies the result rows
 * into the body or shows an error. The shared _configData holds both the header values the
 * searches read and the body definition they replace.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace ZendaVan.Others
{
    /// <summary>
    /// Finds held vouchers of one menu item in the given branch and lists them. A voucher is left
    /// out once its TransId appears as a LinkedId in FLinkedData.
    /// </summary>
    public class UnHoldTransaction : FusilBaseTrans, IFSubWindowConfig
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        public FusilTransProcess _oth;
        public CustomGrid mainGridPanel;

        FIDevExpHelper _dexph;
        FusilDesignerHelper _fdh;
        /// <summary>
        /// Both values are set once by the constructor. Every search query filters on the branch
        /// and the menu item, and GetConfigData passes both on when the window is rebuilt.
        /// </summary>
        long _branchId;
        int _menuItemId;

        public UnHoldTransaction(long branchId, int menuItemId)
        {
            _branchId = branchId;
            _menuItemId = menuItemId;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            _configData = new UnHoldTransactionDesign().GetUnHolTransactionCols();
            // Role-level screen settings are applied over the default columns before the header
            // and body are built from them.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.UnHoldTransaction), LoginUserSession._userRoleId, _configData);
            // Order matters here: the header is designed into mainGrid, then mainGrid is wrapped
            // into the panel that becomes the window content, and only then is the body designed
            // onto mainGrid.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            // _oth is never assigned; it is a stateless struct, so its default value serves.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Un Hold Transaction" + "change", false, this);
            // Size falls back to 600 by 600 when the configuration leaves either dimension at
            // zero.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
        }
        /// <summary>
        /// Only an exact zero is replaced. A width of 0 becomes 600, while 450 or a negative value
        /// is kept as it is. The result is returned, so callers assign it back.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0) { configdata.WindowHeight = 600; }
            if (configdata.WindowWidth == 0) { configdata.WindowWidth = 600; }
            return configdata;
        }
        public void Dispose()
        {
        }
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // Only header buttons, whose address starts with "H", do anything here. Every
                // other click, or a null column, just returns 1.
                if (columnData.Address.StartsWith("H"))
                {
                    // The column name picks the action. A header button whose name matches no case
                    // does nothing.
                    switch (columnData.ColumnName)
                    {
                        case "Get":
                            // The three search buttons need a positive branch id. Clear does not.
                            if (BranchValidation())
                                DateRangeGetProcess();
                            break;
                        case "GetBillNo":
                            if (BranchValidation())
                                BillNoGetProcess();
                            break;
                        case "GetCID":
                            if (BranchValidation())
                                CustomerIdButtonProcess();
                            break;
                        case "Clear":
                            ClearProcess();
                            break;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Returns true for any branch id above zero. For zero or a negative id it shows an error
        /// dialog and returns false, so the caller skips the search.
        /// </summary>
        bool BranchValidation()
        {
            if (_branchId > 0)
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Branch required.").ShowDialog();
                return false;
            }
        }
        void ClearProcess()
        {
            // Unlike the three searches, this runs without the branch check.
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        /// <summary>
        /// A customer id above zero wins. Otherwise a non-empty name is used, and if neither is
        /// given the user is prompted.
        /// </summary>
        void CustomerIdButtonProcess()
        {
            // This runs before the id or name is examined, so the body is rebuilt even when the
            // user only gets the prompt.
            AssignDynamicBody();
            int customerId = _configData._headerData.GetIntTValue(UnHoldEnum.CustomerId.ToString());
            if (customerId > 0)
            {
                string additionalQuery = string.Empty;
                // User id 1 is never limited. For any other user the AllUsers flag restricts
                // results to vouchers by users assigned to this branch.
                if (LoginUserSession._userId != (long)1)
                {
                    if (_configData._headerData.GetBooleanTValue(UnHoldEnum.AllUsers.ToString()))
                    {
                        additionalQuery = "   and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + _branchId + ") ";
                    }
                }

                // Filtering by customer needs the sales header join for CustomerId. The menu item
                // is matched through dbo.GetTransMenuId, not through a.MenuItemId as in the bill
                // number and date searches. Style 105 formats the date as dd-mm-yyyy.
                string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                    " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                    " b.TransId as TransId  " + Environment.NewLine +
                    " from dbo.Voucher a " + Environment.NewLine +
                    " join dbo.CYRARELSalesHeader  c  on a.TransId = c.TransId " + Environment.NewLine +
                    " join dbo.FHeader b on a.TransId = b.TransId  " + Environment.NewLine +
                    " where CustomerId IN(" + customerId + ")  " + Environment.NewLine +
                    " and b.BranchId =  " + _branchId + Environment.NewLine +
                    " and  dbo.GetTransMenuId(a.TransId) = " + _menuItemId + Environment.NewLine +
                    " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) " +
                    additionalQuery;
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                // A null table and an empty one both lead to the same error dialog, and the body
                // stays as it was rebuilt above.
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else new CustomMessageBox(MessageType.Error, "No bills found to this Id").ShowDialog();
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(UnHoldEnum.CustomerName.ToString())))
            {
                string additionalQuery = string.Empty;
                // Same user restriction as in the customer id search.
                if (LoginUserSession._userId != (long)1)
                {
                    if (_configData._headerData.GetBooleanTValue(UnHoldEnum.AllUsers.ToString()))
                    {
                        additionalQuery = "   and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + _branchId + ") ";
                    }
                }
                // Here the customer master is joined so that the name can be matched. LIKE
                // receives the typed text with no wildcards added, so it matches the whole name
                // unless the user types % or _ themselves. Single quotes are doubled so that a
                // name containing an apostrophe stays one string literal.
                string query = " Select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                " b.TransId as TransId " + Environment.NewLine +
                " from dbo.Voucher a " + Environment.NewLine +
                " join dbo.CYRARELSalesHeader  d on a.TransId = d.TransId " + Environment.NewLine +
                " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                " join dbo.FCustomerMst c on d.CustomerId = c.CustomerId " + Environment.NewLine +
                " where c.Name like ('" + _configData._headerData.GetStringTValue(UnHoldEnum.CustomerName.ToString()).Replace("'", "''") + "') " + Environment.NewLine +
                " and b.BranchId = " + _branchId + Environment.NewLine +
                " and dbo.GetTransMenuId(a.TransId) = " + _menuItemId + Environment.NewLine +
                " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) " +
                additionalQuery;

                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                if (dt != null && dt.Rows.Count > 0)
                {
                    FillingBodyDataSource(dt);
                }
                else new CustomMessageBox(MessageType.Error, "No bills found to this name").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please enter customer id or customer name").ShowDialog();
            }

        }

        void BillNoGetProcess()
        {
            // The body grid is rebuilt before every search, so rows from an earlier search never
            // remain.
            AssignDynamicBody();

            string additionalQuery = string.Empty;
            if (LoginUserSession._userId != (long)1)
            {
                if (_configData._headerData.GetBooleanTValue(UnHoldEnum.AllUsers.ToString()))
                {
                    additionalQuery = "   and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + _branchId + ") ";
                }
            }

            // A null bill number concatenates as nothing, so the query then compares the series
            // number with an empty string.
            string billNo = _configData._headerData.GetStringTValue(UnHoldEnum.BillNo.ToString());
            // The bill number is matched against the computed dbo.VoucherSeriesNo(a.TransId), the
            // same value the VoucherNo column shows. Single quotes in it are doubled as in the
            // name search.
            string query = "select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                " b.TransId as TransId " + Environment.NewLine +
                " from dbo.Voucher a" + Environment.NewLine +
                " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                " Where a.MenuItemId = " + _menuItemId + Environment.NewLine +
                " and b.BranchId = " + _branchId + Environment.NewLine +
                " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                " and dbo.VoucherSeriesNo(a.TransId) = '" + (billNo == null ? null : billNo.Replace("'", "''")) + "'" +
                additionalQuery;

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                FillingBodyDataSource(dt);
            }
            else new CustomMessageBox(MessageType.Error, "Invalid voucher no").ShowDialog();
        }

        /// <summary>
        /// The DevExpress body grid is removed and the body definition rebuilt from scratch, with
        /// role settings reapplied just as in the constructor.
        /// </summary>
        void AssignDynamicBody()
        {
            // The current B1 definition is fetched before BfdList is cleared, because its DevExpGC
            // grid is the one removed from mainGrid.
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            mainGrid = _dexph.RemoveDevBodyGrid(bfd.DevExpGC, mainGrid);
            _configData.BfdList.Clear();
            // Refills the emptied BfdList from the default design before role settings are laid on
            // top.
            new UnHoldTransactionDesign().GetBFD(_configData);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.UnHoldTransaction), LoginUserSession._userRoleId, _configData);
            // The body is designed onto mainGrid again, and the field takes the returned grid.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        void DateRangeGetProcess()
        {
            AssignDynamicBody();
            string additionalQuery = string.Empty;
            if (LoginUserSession._userId != (long)1)
            {
                if (_configData._headerData.GetBooleanTValue(UnHoldEnum.AllUsers.ToString()))
                {
                    additionalQuery = "   and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + _branchId + ") ";
                }
            }
            string query = "select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                " b.TransId as TransId " + Environment.NewLine +
                " from dbo.Voucher a" + Environment.NewLine +
                " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                " Where a.MenuItemId = " + _menuItemId + Environment.NewLine +
                " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                " and b.BranchId = " + _branchId + Environment.NewLine +
                " and b.Date between '" + _configData._headerData.GetDateTimeTValue(UnHoldEnum.FromDate.ToString()).ToString("yyyy-MM-dd") + "' and '" + _configData._headerData.GetDateTimeTValue(UnHoldEnum.ToDate.ToString()).ToString("yyyy-MM-dd") + "'" +
                additionalQuery;
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                FillingBodyDataSource(dt);
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "No bills found in this date range").ShowDialog();
            }
        }

        /// <summary>
        /// One body row is added per result row, starting from the default values. Each result
        /// column is copied into the key of the same name: VoucherNo, VoucherDate and TransId.
        /// </summary>
        void FillingBodyDataSource(DataTable dt)
        {
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            // The existing rows are cleared first, so only this search's results show.
            _dexph.ClearBodyDataSource(bfd);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Starting from the defaults means body keys the query does not return keep their
                // default value.
                FTransDynamicData dynData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    var currentColumnName = dt.Columns[j].ColumnName.ToString();
                    dynData.AssignKeyValue(currentColumnName, dt.Rows[i][currentColumnName]);
                }
                _dexph.AddItemsToSource(bfd, dynData);
            }
        }

        /// <summary>
        /// AssignSubWindowConfiguration decides whether a saved layout applies. The new instance
        /// gets the same branch and menu item and is not stored here, and its constructor applies
        /// the layout again.
        /// </summary>
        public void GetConfigData(object sender)
        {
            FConfigHelper fch = new FConfigHelper();
            // Once a saved sub-window configuration is accepted, the window is closed and built
            // again so the new layout takes effect.
            if (fch.AssignSubWindowConfiguration(FOtherTabs.UnHoldTransaction, _configData, this))
            {
                cwin.Close();
                new UnHoldTransaction(_branchId, _menuItemId);
            }
        }
        /// <summary>
        /// Returns the bare default columns. Unlike the restore handler, it applies neither role
        /// settings nor the 600 fallback, so zero sizes stay zero.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData configData;
            configData = new UnHoldTransactionDesign().GetUnHolTransactionCols();
            return configData;
        }

        /// <summary>
        /// Restore returns the defaults with the same size fallback the constructor uses, so a zero
        /// height or width becomes 600.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configData;
            configData = new UnHoldTransactionDesign().GetUnHolTransactionCols();
            configData = SetWindowHeightWidth(configData);
            return configData;
        }
    }
}

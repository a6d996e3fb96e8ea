/*
 * Finds vouchers for one branch and menu item and lists them in the window's body grid. Searches
 * can be by date range, bill number, or customer id or name. The constructor builds the header and
 * body from SMUnHoldTransactionDesign plus the role-specific saved configuration, and creates cwin
 * with a 600×600 fallback size without showing it. Every search first rebuilds the body grid
 * through AssignDynamicBody. It then runs a query from SMTransQuerysHelper and copies the
 * resulting rows into the grid. All searches except Clear require a positive branch id.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZensaTro.Enums;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System;
using System.Windows;

namespace ZensaTro.Transactions
{
    public class SMUnHoldTransactionUC : LandevelBaseTrans, IFSubWindowConfig

    {

        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        public LandevelTransProcess _oth;
        public CustomGrid mainGridPanel;
        private FIDevExpHelper _dexph;
        private TalleTor.LandevelDesigner.LandevelDesignerHelper _fdh;


        /// <summary>
        /// Both values are passed to every query builder. A branch id of 0 or less blocks all
        /// searches.
        /// </summary>
        private long _branchId;
        private int _menuItemId;


        public SMUnHoldTransactionUC(long branchId, int menuItemId)
        {

            _branchId = branchId;
            _menuItemId = menuItemId;

            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();

            _configData = new SMUnHoldTransactionDesign().GetUnHolTransactionCols();
            // The saved configuration is looked up by this screen's id and the logged-in user's
            // role id, and replaces the default design.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.UnHoldTransactionGetting, TalleTor.Constants.LoginUserSession._userRoleId, _configData);

            // The header is designed into mainGrid before MainGridProcess wraps it. The body is
            // added afterwards.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGridPanel = _oth.MainGridProcess(mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);





            // The window is created and sized here, but the constructor does not show it.
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Un Hold Transactionchange", false, this);
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;


        }




        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // Only zero values are replaced. A missing size becomes 600×600, and a saved size is
            // kept.
            if (configdata.WindowHeight == 0) configdata.WindowHeight = 600;
            if (configdata.WindowWidth == 0) configdata.WindowWidth = 600;
            return configdata;
        }


        public void Dispose()
        {

        }

        /// <summary>
        /// Handles only header buttons, whose address starts with "H". The case labels match the
        /// SMUnHoldEnum names Get, GetBillNo, GetCID and Clear. Always returns 1.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Get":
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
       

        private bool BranchValidation()
        {
            // Any branch id of 0 or less shows "Branch required." and returns false.
            if (_branchId > 0)
                return true;
            else
            {
                CustomMessageBox i = new CustomMessageBox(MessageType.Msg, "Branch required.");
                i.ShowDialog();
                return false;
            }
        }


        void ClearProcess()
        {
            // Clears the header fields and then the body grid, without checking the branch.
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);

        }

        /// <summary>
        /// Customer id takes priority: the name is used only when the id is 0 or less. For example,
        /// id 15 with a name also entered runs only the id query. A null table and an empty table
        /// both show the "No bills found" message.
        /// </summary>
        void CustomerIdButtonProcess()
        {
            AssignDynamicBody();
            var customerId = _configData._headerData.GetIntTValue(SMUnHoldEnum.CustomerId.ToString());
            if (customerId > 0)
            {
                string getVouchersTransQuery = new SMTransQuerysHelper().GetCustomerIdBaseUHVouchersGettingQuery(_configData, _branchId, _menuItemId);
                System.Data.DataTable transVoucher = new GetDataBaseResultHelper().GetDataTableByQuery(getVouchersTransQuery);

                if (transVoucher != null && transVoucher.Rows.Count > 0)
                {
                    FillingBodyDataSource(transVoucher);
                }
                else new CustomMessageBox(MessageType.Msg, "No bills found to this Id").ShowDialog();
            }
            else if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(SMUnHoldEnum.CustomerName.ToString())))
            {
                string getVouchersTransQuery = new SMTransQuerysHelper().GetCustomerNameBaseUHVouchersGettingQuery(_configData, _branchId, _menuItemId);
                System.Data.DataTable transVoucher = new GetDataBaseResultHelper().GetDataTableByQuery(getVouchersTransQuery);

                if (transVoucher != null && transVoucher.Rows.Count > 0)
                {
                    FillingBodyDataSource(transVoucher);
                }
                else new CustomMessageBox(MessageType.Msg, "No bills found to this name").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Msg, "Please enter customer id or customer name").ShowDialog();
            }
        }



        void BillNoGetProcess()
        {
            // The body is rebuilt before the query so that an invalid bill number leaves an empty
            // grid rather than the previous results.
            AssignDynamicBody();
            string getVouchersTransQuery = new SMTransQuerysHelper().GetBillNoBaseUHVouchersGettingQuery(_configData, _branchId, _menuItemId);
            System.Data.DataTable transVoucher = new GetDataBaseResultHelper().GetDataTableByQuery(getVouchersTransQuery);
            if (transVoucher != null && transVoucher.Rows.Count > 0)
            {
                FillingBodyDataSource(transVoucher);
            }
            else new CustomMessageBox(MessageType.Msg, "Invalid voucher no").ShowDialog();

        }

        /// <summary>
        /// The old grid control is removed first, because its BFD is found in BfdList, which is
        /// cleared next. GetBFD then adds a fresh body definition. The role configuration is
        /// reapplied and replaces _configData before the body is designed again.
        /// </summary>
        void AssignDynamicBody()
        {
            var bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
            mainGrid = _dexph.RemoveDevBodyGrid(bfd.DevExpGC, mainGrid);

            _configData.BfdList.Clear();
            new SMUnHoldTransactionDesign().GetBFD(_configData);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.UnHoldTransactionGetting, TalleTor.Constants.LoginUserSession._userRoleId, _configData);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

        }

        /// <summary>
        /// Runs the same rebuild, query and fill sequence as the bill-number search, using the
        /// date-range query.
        /// </summary>
        void DateRangeGetProcess()
        {
            AssignDynamicBody();

            string getVouchersTransQuery = new SMTransQuerysHelper().GetDateRangeBaseUHVouchersGettingQuery(_configData, _branchId, _menuItemId);
            System.Data.DataTable transVoucher = new GetDataBaseResultHelper().GetDataTableByQuery(getVouchersTransQuery);
            if (transVoucher != null && transVoucher.Rows.Count > 0)
            {
                FillingBodyDataSource(transVoucher);
            }
            else
            {
                new CustomMessageBox(MessageType.Msg, "No bills found in this date range").ShowDialog();
            }
        }

        /// <summary>
        /// The grid source is cleared first, so each search replaces the previous rows. Each
        /// DataTable row becomes one grid row, starting from the body's default values. Every
        /// DataTable column is then copied in by its column name. For example, 3 rows of 5 columns
        /// give 3 rows with 5 assignments each.
        /// </summary>
        void FillingBodyDataSource(System.Data.DataTable dt)
        {
            var bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
            _dexph.ClearBodyDataSource(bfd);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                FTransDynamicData _trData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string col = dt.Columns[j].ColumnName.ToString();
                    _trData.AssignKeyValue(col, dt.Rows[i][col]);
                }
                _dexph.AddItemsToSource(bfd, _trData);
            }
        }

        public void GetConfigData(object sender)
        {
            // After the configuration is saved, this window is closed and a new instance is built
            // with the same branch and menu item.
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.UnHoldTransactionGetting, _configData, this))
            {
                cwin.Close();
                new SMUnHoldTransactionUC(_branchId, _menuItemId);
            }

        }

        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // Returns the plain default design, without the role configuration or window size.
            return new SMUnHoldTransactionDesign().GetUnHolTransactionCols();
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            // The restored design gets the 600×600 fallback size, matching what the constructor
            // applies.
            FTransFeaturesData _configData = new SMUnHoldTransactionDesign().GetUnHolTransactionCols();
            _configData = SetWindowHeightWidth(_configData);

            return _configData;

        }
    }
}

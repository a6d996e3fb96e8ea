/*
 * Hosts the credit voucher dialog opened from a transaction. It builds its layout from
 * SMCreditVoucherDesign, applies the configuration saved for the user's role, and shows the window
 * from the constructor. Typing a voucher number in the header and pressing Enter checks it against
 * the grid, queries the Pending table for that voucher's unsettled balance and appends a body row.
 * On OK, the whole configuration is stored under the CV key of the caller's header data and the
 * entered voucher numbers are joined into a comma list. When the window is reopened, its Loaded
 * handler reads that stored configuration back into the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System.Data.SqlClient;
using System.Data;
using ZendaVan.BriroRen.TransHelper;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public class SMCreditVoucherWindow : FusilBaseTrans, IFSubWindowConfig
    {
        /// <summary>
        /// Designer helper bound to this window, used to build the layout and to delete rows.
        /// </summary>
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        /// <summary>
        /// The caller's header row; the dialog writes its results into it and, on load, reads
        /// earlier results back from it.
        /// </summary>
        private FTransDynamicData _headerData;
        public CustomGrid mainGridPanel;
        private FIDevExpHelper _dexph;

        /// <summary>
        /// Order matters here: the design config must exist before role configuration is applied,
        /// the layout is built from the final config before the window wraps the panel, and the
        /// handlers are attached before ShowDialog so they are active while the dialog runs.
        /// </summary>
        public SMCreditVoucherWindow(FTransDynamicData headerData)
        {
            _headerData = headerData;

            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            SMCreditVoucherDesign _design = new SMCreditVoucherDesign(this); _configData = _design.GetSystemDefinedColumns();
            _configData.screenFunctionalityList = _design.Functionality(_configData);
            // Replaces the system-defined configuration with the one saved for this screen and the
            // current user's role.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.SMCreditVoucher), LoginUserSession._userRoleId, _configData);
            mainGridPanel = new FusilTransProcess().MainGridProcess(mainGrid);
            Design();
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Credit Voucher", false,this);

            // Zero dimensions fall back to 400, so a configuration without a saved size still gets
            // a usable window.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);

            cwin.ShowDialog();
        }
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }
        /// <summary>
        /// Returns the delete result only for a CustomMenuItem headed "Delete", matching the item
        /// created in the design; any other sender yields null.
        /// </summary>
        FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(item, _configData, this);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies each body tab's rows from a previously stored configuration into the tab of the
        /// current configuration with the same address; tabs with no rows are left untouched.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    ObservableCollection<FTransDynamicData> rowsList = _dexph.GetBodyDataSource(existConfigData.BfdList[i]);
                    if (rowsList.Count() > 0)
                    {

                        BFD bfd = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        _dexph.AssignItemSourceToDataGrid(bfd, rowsList);
                    }
                }
            }

        }

        /// <summary>
        /// Stores the whole configuration in the header first, so the next open can restore it, and
        /// then builds the voucher-number summary from the grid rows.
        /// </summary>
        void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;

                _headerData.AssignKeyValue(SMColsNames.CV.ToString(), _configData);
                // Called with all body tabs and the header before the voucher-number summary is
                // written.
                new FusilFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _headerData);
                BFD bfd = _fdh.GetBFD(FTabs.SMCVTab.ToString(), _configData);
                List<FTransDynamicData> rowsList = _dexph.GetBodyDataSource(bfd).ToList();
                if (rowsList.Count() > 0)
                {
                    string creditVoucherNos = string.Empty;
                    for (int i = 0; i < rowsList.Count; i++)
                    {
                        // A comma follows every number except the last, so rows A, B and C give
                        // "A,B,C".
                        if (rowsList.Count > (i + 1))
                            creditVoucherNos += rowsList[i].GetStringTValue(SMColsNames.CVNo.ToString()) + ",";
                        else
                            creditVoucherNos += rowsList[i].GetStringTValue(SMColsNames.CVNo.ToString());
                    }
                    _headerData.AssignKeyValue(SMColsNames.CVNo.ToString(), creditVoucherNos);
                }
                else
                {
                    // With no rows, the header's voucher-number list is cleared and its amount set
                    // to zero.
                    _headerData.AssignKeyValue(SMColsNames.CVNo.ToString(), string.Empty);
                    _headerData.AssignKeyValue(SMColsNames.CVAmount.ToString(), decimal.Zero);
                }
                cwin.Close();
        }

        /// <summary>
        /// Focuses the first control, then restores rows only when the header's CV value is a
        /// stored FTransFeaturesData, as written by the OK handler.
        /// </summary>
        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper _CFH = new FControlsFocusHelper();
            _CFH.ScreenOpenFirstControlGotFocus(_configData);
            if (_headerData.GetTValue(SMColsNames.CV.ToString()) != null)
            {
                if (_headerData.GetTValue(SMColsNames.CV.ToString()) is FTransFeaturesData)
                {
                    GetExistingData((FTransFeaturesData)_headerData.GetTValue(SMColsNames.CV.ToString()));
                }
            }
        }

        void Design()
        {
            // The header layout is added into mainGrid in place, while the body step returns the
            // grid that then replaces mainGrid.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Fills each zero dimension on its own with 400; for example, height 0 and width 600 give
        /// a 400 by 600 window.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 400;
            return configdata;
        }

        bool OKCLickValidation()
        {
            BFD _bfd = _fdh.GetBFD(FTabs.SMCVTab.ToString(), _configData);

            if (_dexph.GetRowsCountOfBody(_bfd) > 0)
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Body should have atleast one row").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Enter in the voucher-number column starts the lookup; every key, handled or not, returns
        /// 0.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, System.Windows.Input.KeyEventArgs e)
        {
            if (columnData != null)
            {
                switch (e.Key)
                {                    
                    case Key.Enter:
                        if (columnData.ColumnName.Equals(SMColsNames.CVNo.ToString()))
                        {                            
                            CreditVoucherProcess();
                        }
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the number typed into the header field and queries the database only if
        /// CVValidation accepts it.
        /// </summary>
        void CreditVoucherProcess()
        {
            string creditVoucherNo = _configData._headerData.GetStringTValue(SMColsNames.CVNo.ToString());
            
            if(CVValidation(creditVoucherNo))
            {                
            // Selects credit-voucher pendings whose series number matches the typed one, with
            // single quotes doubled inside the literal, and keeps only those whose summed set-offs
            // are below the pending value. PendingBalance is the value minus those set-offs; for
            // example, 500 with set-offs of 120 and 80 gives 300.
            string cmdText =
            " Select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                " ISNULL((select sum(psf.PendingSetoffValue) from dbo.PendingSetoff psf where a.PendingId = psf.PendingId ),0) as PendingSetOffValue, " + Environment.NewLine +
                " (a.PendingValue - ISNULL((select sum(psf.PendingSetoffValue) from dbo.PendingSetoff psf where a.PendingId = psf.PendingId ),0)) as PendingBalance, "+ Environment.NewLine +
                " a.PendingId,a.RNo,a.MenuItemId,a.TransId,a.PendingTypeId,a.PendingBranchId,a.PendingBaseId,a.PendingItemId,a.PendingValue,a.PendingToBranchId " + Environment.NewLine +
                " From dbo.Pending a   " + Environment.NewLine +
                " join FHeader h on a.TransId = h.TransId " + Environment.NewLine +
                " Where a.PendingTypeId = " + Convert.ToInt32(PendingType.CreditVoucher) + 
                Environment.NewLine +
                " And dbo.VoucherSeriesNo(a.TransId) = '" + creditVoucherNo.Replace("'", "''") + "' " +
                Environment.NewLine +
                " and ISNULL((select sum(pss.PendingSetoffValue) from dbo.PendingSetoff pss where a.PendingId = pss.PendingId),0) < a.PendingValue ";

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(cmdText);

            // Only the first returned row is used, even when several match.
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD _bfd = _fdh.GetBFD(FTabs.SMCVTab.ToString(), _configData);
                // The new row starts from the body tab's default values, then takes the voucher
                // number, the remaining balance as its amount, and the pending id as a long-typed
                // member.
                FTransDynamicData _newRow = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(_bfd)));
                _newRow.AssignKeyValue(SMColsNames.CVNo.ToString(), dt.Rows[0]["VoucherNo"].ToString());
                _newRow.AssignKeyValue(SMColsNames.CVAmount.ToString(), dt.Rows[0]["PendingBalance"]);
                _newRow.AddMemberToDict(SMColsNames.CVPendingId.ToString(), FDataTypes.Long.ToString(), dt.Rows[0]["PendingId"]);

                _dexph.AddItemsToSource(_bfd, _newRow);
                // Clears the header field and refocuses it so the next number can be entered
                // straight away.
                _configData._headerData.AssignKeyValue(SMColsNames.CVNo.ToString(), string.Empty);
                GetCVNoFocus();
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "There are no pendings.").ShowDialog();
            }
            }
        }

        /// <summary>
        /// Returns true only for a non-empty number that is not already in the grid; both sides are
        /// upper-cased, so "cv01" matches "CV01". Either failure shows a warning and refocuses the
        /// entry field.
        /// </summary>
        private bool CVValidation(string creditVoucherNo)
        {
            if (!string.IsNullOrEmpty(creditVoucherNo))
            {
                BFD _bfd = _fdh.GetBFD(FTabs.SMCVTab.ToString(), _configData);
                List<FTransDynamicData> rowsList = _dexph.GetBodyDataSource(_bfd).ToList();
                if (rowsList.Where(x => x.GetStringTValue(SMColsNames.CVNo.ToString()).ToUpper().Equals(creditVoucherNo.ToUpper())).ToList().Count == 0)
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Warning, "Already CV No Eneterd.").ShowDialog();
                    GetCVNoFocus();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Please enter CV No.").ShowDialog();
                GetCVNoFocus();
            }
            return false;
        }

        /// <summary>
        /// Focuses the header voucher-number control only when it exists and is a TextBox.
        /// </summary>
        void GetCVNoFocus()
        {
            FTransValuesData _dataModel = _configData._headerData.GetValue(SMColsNames.CVNo.ToString());
            if (_dataModel != null && _dataModel.Element != null && _dataModel.Element is TextBox)
            {
                TextBox _textbox = _dataModel.Element as TextBox;
                if (_textbox != null)
                    _textbox.Focus();
            }
        }

        /// <summary>
        /// When the sub-window configuration is saved, the dialog closes and reopens with the same
        /// header data, so the constructor applies the new configuration.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.SMCreditVoucher, _configData, this))
            {
                cwin.Close();
                new SMCreditVoucherWindow(_headerData);
            }
        }

        /// <summary>
        /// Returns the system-defined layout from a fresh design value, without role configuration
        /// or window-size defaults.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new SMCreditVoucherDesign().GetSystemDefinedColumns();
        }

        /// <summary>
        /// Same layout as the button handler, but with the 400 defaults applied to zero sizes.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData cfgData = new SMCreditVoucherDesign().GetSystemDefinedColumns();
            cfgData = SetWindowHeightWidth(cfgData);
            return cfgData;
        }
    }
}

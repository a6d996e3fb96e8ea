/*
 * Runs a modal credit voucher sub-window in which the user types a CV number in the header and
 * presses Enter. The matching open pending is then looked up in the database and appended as a row
 * in the body grid. The constructor builds the layout from JwlOGCreditVoucherDesign, applies
 * role-based configuration, lays out the grids and shows the dialog, so it returns only after the
 * window closes. On load, rows saved earlier in the parent header data under the CV key are bound
 * back into the grid. OK stores the whole configuration in the parent header, carries totals
 * forward and writes a comma-joined list of the entered CV numbers there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;

using System.Data;
using GarlaRex.ControlFactory;
using TalleTor;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using GarlaRex;
using TalleTor.DataModel;
using GarlaRex.Rules;
using ZendaVan.BriroRen;
using TalvaTec.Transactions.JwlOtherTabs;
using System.Windows.Input;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using Constants = TalleTor.Constants;

namespace TalvaTec.Transactions.JwlOtherTabs
{
    public class JwlOGCreditVoucherWin : LandevelBaseTrans, IFSubWindowConfig
    {
        #region "Variable Declaration."
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        FTransDynamicData _headerData;
        public CustomGrid mainGridPanel;
        FIDevExpHelper _dexph;





        #endregion

        #region Constructor
        /// <summary>
        /// headerData is the parent transaction's data; the window reads saved rows from it on load
        /// and writes its results back into it on OK.
        /// </summary>
        public JwlOGCreditVoucherWin(FTransDynamicData headerData)
        {
            _headerData = headerData;

            _dh = new LandevelTransDesigner(this);

            //Adding Grids

            mainGrid = new CustomGrid();

            JwlOGCreditVoucherDesign dsgn = new JwlOGCreditVoucherDesign(this);

            _configData = dsgn.GetSystemDefinedColumns();
            _configData.screenFunctionalityList = dsgn.Functionality(_configData);

            // Role-specific settings for the credit voucher tab are applied over the system
            // defaults, so the final layout can differ from GetSystemDefinedColumns.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(LandevelEnums.FOtherTabs.CreditVoucher), Constants.LoginUserSession._userRoleId, _configData);

            mainGridPanel = new LandevelTransProcess().MainGridProcess(mainGrid);

            Design();
            //Adding the Grid to the Window
            cwin = new FICustomWindow(mainGridPanel,
                    "OK", "Close",
                    "Credit Voucher", false, this);


            //Window width and height Properties
            _configData = SetWindowHeightWidth(_configData);
            // Sizes are read after the defaults step, so a configuration with no stored size opens
            // at 400 by 400.
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            //Window OnLoad event
            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);

            //OK button click Event
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);

            //Show ing the Window
            cwin.ShowDialog();

        }


        #endregion

        #region Menuitem Click
        //MenuItem.Click
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Only a CustomMenuItem whose header is "Delete" does anything: it hands row deletion to
        /// the designer and returns that result, and any other sender yields null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem menu = sender as CustomMenuItem;
                if (menu != null)
                {
                    if (menu.Header.Equals("Delete"))
                    {
                        FTransDynamicData prod = _dh.RowDeleteProcess(menu, _configData, this);

                        return prod;

                    }
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// For each saved body that has rows, finds the body with the same address in the current
        /// configuration and binds the saved rows to its grid, so reopening the window shows the
        /// vouchers entered earlier. Bodies without rows are skipped.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int bfdcount = 0; bfdcount < existConfigData.BfdList.Count(); bfdcount++)
                {
                    ObservableCollection<FTransDynamicData> coll = _dexph.GetBodyDataSource(existConfigData.BfdList[bfdcount]);
                    if (coll.Count() > 0)
                    {
                        BFD bfdNew = _fdh.GetBFD(existConfigData.BfdList[bfdcount].address, _configData);
                        _dexph.AssignItemSourceToDataGrid(bfdNew, coll);
                    }
                }
            }
        }

        #region "CB Events"


        void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;
            // The whole configuration, including its grid data, is kept under the CV key, and
            // cwin_Loaded reads it back when the window opens again for the same header.
            _headerData.AssignKeyValue(JwlColNames.CV.ToString(), _configData);

            GarlaRex.Rules.BFD _bfd;
            List<GarlaRex.Rules.FTransDynamicData> colBody;

            //Carry forward from body to header to show in cb.
            GarlaRex.Helpers.LandevelFormulaAndFunctionProcess ftemp = new GarlaRex.Helpers.LandevelFormulaAndFunctionProcess();
            ftemp.CarryForwordTotals(_configData.BfdList.ToArray(), _headerData);


            _bfd = _fdh.GetBFD(FTabs.AddProducts.ToString(), _configData);
            colBody = _dexph.GetBodyDataSource(_bfd).ToList();

            if (colBody.Count > 0)
            {
                string cvNo = string.Empty;
                // A comma is appended only while more rows follow, so rows CV1, CV2 and CV3 give
                // "CV1,CV2,CV3" with no trailing comma.
                for (int i = 0; i < colBody.Count; i++)
                {
                    if (colBody.Count > i + 1)
                    {
                        cvNo = cvNo + colBody[i].GetStringTValue(JwlColNames.CVNo.ToString()) + ",";
                    }
                    else
                    {
                        cvNo = cvNo + colBody[i].GetStringTValue(JwlColNames.CVNo.ToString());
                    }
                }
                _headerData.AssignKeyValue(JwlColNames.CVNo.ToString(), cvNo);
            }
            //This maintainced to avoid multi rows save in header.
            else
            {
                // With no rows, the header number and amount are reset to empty and 0, so values
                // from an earlier OK do not remain.
                _headerData.AssignKeyValue(JwlColNames.CVNo.ToString(), string.Empty);
                _headerData.AssignKeyValue(JwlColNames.CVAmount.ToString(), 0m);
            }

            cwin.Close();

        }


        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper cfh = new FControlsFocusHelper();
            cfh.ScreenOpenFirstControlGotFocus(_configData);
            // The CV value is used only when it is an FTransFeaturesData, which is the type the OK
            // handler stores; any other value is ignored.
            if (_headerData.GetTValue(JwlColNames.CV.ToString()) != null
                        && _headerData.GetTValue(JwlColNames.CV.ToString()) is FTransFeaturesData)
                GetExistingData((FTransFeaturesData)_headerData.GetTValue(JwlColNames.CV.ToString()));
        }
        #endregion

        #region "Helpers"


        void Design()
        {
            //Header subwindow part

            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            //Body of subwindow part

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

        }


        /// <summary>
        /// A zero height or width is replaced by 400, and non-zero values pass through unchanged.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 400;
            return configdata;

        }



        /// <summary>
        /// Returns true when the body grid holds at least one row; otherwise it shows an error and
        /// returns false.
        /// </summary>
        private bool OKCLickValidation()
        {
            GarlaRex.Rules.BFD _bfd;
            _bfd = _fdh.GetBFD(FTabs.AddProducts.ToString(), _configData);


            if (_dexph.GetRowsCountOfBody(_bfd) > 0)
            {
                return true;
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, "Body should have atleast one row").ShowDialog();
                return false;
            }



        }




        #endregion

        /// <summary>
        /// Only Enter pressed in the CVNo column starts the lookup, and the method returns 0 in
        /// every case.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {

            if (columnData != null)
            {

                if (e.Key == Key.Return)
                {
                    if (columnData.ColumnName.Equals(JwlColNames.CVNo.ToString()))
                    {
                        //getcredit voucher process
                        CreditVoucherProcess();
                        
                    }
                }
            }
            return 0;
        }

        private void CreditVoucherProcess()
        {
            // The number is read from the header's CVNo field, not from the grid row.
            string creditVocNo = _configData._headerData.GetStringTValue(JwlColNames.CVNo.ToString());

            //Get the cv no from header

            if (CVValidation(creditVocNo))
            {
                #region Query

                // Selects pendings of the two credit voucher types whose series number equals the
                // entered one and whose summed setoffs are still below PendingValue.
                // PendingBalance is PendingValue minus those setoffs, with no setoffs counted as
                // 0. A pending of 1000 with 300 set off gives 700, and one with 1000 set off is
                // excluded.
                string query = " Select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, "+Environment.NewLine
                    +" ISNULL((select sum(psf.PendingSetoffValue) from dbo.PendingSetoff psf where a.PendingId = psf.PendingId ),0) as PendingSetOffValue, " + Environment.NewLine
                            + " (a.PendingValue - ISNULL((select sum(psf.PendingSetoffValue) from dbo.PendingSetoff psf where a.PendingId = psf.PendingId ),0)) as PendingBalance, " + Environment.NewLine
                            + " a.PendingId,a.RNo,a.MenuItemId,a.TransId,a.PendingTypeId,a.PendingBranchId,a.PendingBaseId,a.PendingItemId,a.PendingValue,a.PendingToBranchId "+ Environment.NewLine
                            + " From dbo.Pending a   "+ Environment.NewLine
                            + " join FHeader h on a.TransId = h.TransId "+ Environment.NewLine
                            + " Where a.PendingTypeId in ("+ Convert.ToInt32(LandevelEnums.PendingType.CreditVoucher).ToString() + "," + Convert.ToInt32(LandevelEnums.PendingType.CreditVoucherBulk).ToString() + ")"+ Environment.NewLine
                            + " And dbo.VoucherSeriesNo(a.TransId) = '" + creditVocNo.Replace("'", "''") + "' "+ Environment.NewLine
                            + " and ISNULL((select sum(pss.PendingSetoffValue) from dbo.PendingSetoff pss where a.PendingId = pss.PendingId),0) < a.PendingValue ";

                #endregion

                DataTable table = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                // Only the first returned row is used, even when several pendings match.
                if (table != null && table.Rows.Count > 0)
                {
                    //Get Pending Id 
                    //Write the values

                    BFD _bfd = _fdh.GetBFD(FTabs.AddProducts.ToString(), _configData);


                    // The new row starts from the body's default values, so columns other than the
                    // three set here keep their defaults.
                    FTransDynamicData dynamicRow = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(_bfd)));
                    dynamicRow.AssignKeyValue(JwlColNames.CVNo.ToString(), table.Rows[0]["VoucherNo"].ToString());
                    // CVAmount takes the remaining balance, which the design's setoff rule then
                    // sets off against the pending whose id is stored next.
                    dynamicRow.AssignKeyValue(JwlColNames.CVAmount.ToString(), table.Rows[0]["PendingBalance"]);
                    //this value will pass to body tempGrid for accounts for account postings
                    dynamicRow.AddMemberToDict(JwlColNames.CVPendingId.ToString(), LandevelEnums.FDataTypes.Int.ToString(), table.Rows[0]["PendingId"]);

                    _dexph.AddItemsToSource(_bfd, dynamicRow);

                    // Clearing the header box and moving focus back to it lets the next number be
                    // typed straight away.
                    _configData._headerData.AssignKeyValue(JwlColNames.CVNo.ToString(), string.Empty);

                    GetCVNoFocus();

                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Error, "There are no pendings.").ShowDialog();
                }

            }




        }


        /// <summary>
        /// Rejects an empty number and one already present in the grid. The comparison goes through
        /// ToUpper, so "cv1" and "CV1" count as the same. Each rejection shows a message and
        /// returns focus to the CVNo box.
        /// </summary>
        private bool CVValidation(string creditVoucherNo)
        {

            if (!string.IsNullOrEmpty(creditVoucherNo))
            {

                BFD _bfd = _fdh.GetBFD(FTabs.AddProducts.ToString(), _configData);
                List<FTransDynamicData> colBody = _dexph.GetBodyDataSource(_bfd).ToList();



                if (colBody.Where(x => x.GetStringTValue(JwlColNames.CVNo.ToString()).ToUpper()
                        .Equals(creditVoucherNo.ToUpper())).ToList().Count == 0)
                {


                    return true;
                }

                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Error, "Already CV No Eneterd.").ShowDialog();
                    GetCVNoFocus();
                }
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, "Please enter CV No.").ShowDialog();
                GetCVNoFocus();
            }
            return false;
        }

        private void GetCVNoFocus()
        {
            FTransValuesData valdata = _configData._headerData.GetValue(JwlColNames.CVNo.ToString());

            // Focus moves only when the CVNo field is bound to a TextBox; otherwise nothing
            // happens.
            if (valdata != null && valdata.Element != null && valdata.Element is TextBox)
            {
                TextBox txtBox = valdata.Element as TextBox;

                if (txtBox != null)
                    txtBox.Focus();
            }

        }




        public void GetConfigData(object sender)
        {

            // When the subwindow configuration is saved, this window closes and a new one is built
            // from the same header data so the new layout takes effect. The new window's
            // constructor shows it modally.
            if (new FConfigHelper().AssignSubWindowConfiguration(LandevelEnums.FOtherTabs.CreditVoucher, _configData, this))
            {
                cwin.Close();
                new JwlOGCreditVoucherWin(_headerData);
            }


        }


        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData _configData;
            // Returns the built-in layout without role configuration or size defaults.
            _configData = new JwlOGCreditVoucherDesign().GetSystemDefinedColumns();
            return _configData;
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData _configData;
            _configData = new JwlOGCreditVoucherDesign().GetSystemDefinedColumns();
            // Unlike the config button handler, restore also fills in the 400 by 400 size
            // defaults.
            _configData = SetWindowHeightWidth(_configData);
            return _configData;
        }


    }
}

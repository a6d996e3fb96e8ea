/*
 * Runs a modal product search dialog that fills a results grid from a stored query and can push a
 * picked result into a transaction body. The constructor builds the column configuration, lays out
 * the header and body grids, stores the bin and document date in the header data and then blocks
 * in ShowDialog until the window closes. Find takes the header criteria (product, code, EAN, PLU),
 * runs the query for the menu item and turns each returned row into a body row.
 * AddAllProductsToBody either raises the quantity on a matching body line or appends a new
 * calculated line. Alt+letter shortcuts and header buttons drive the same refresh, clear, find and
 * focus steps.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Serves as both the transaction screen and the sub-window configuration target; GetConfigData
    /// is the IFSubWindowConfig hook that rebuilds the dialog after its layout is saved.
    /// </summary>
    public class SMSearchPanelUC : LandevelBaseTrans, IFSubWindowConfig
    {
        #region Local Variables
        /// <summary>
        /// Used for every read and change of grid data sources and summary rows in the body-filling
        /// and add-product methods.
        /// </summary>
        private FIDevExpHelper _dexph;
        private LandevelTransDesigner _dh;
        private CustomGrid mainGrid;
        public FICustomWindow cwin;
        CommonMstData _binId;
        LandevelDesignerHelper _fdh;
        FRGFHelper _cyrarelHelp;
        CustomContextMenu _contextMenu;
        /// <summary>
        /// Set by KeyDown when Alt goes down, then read and cleared by the next KeyUp, so a
        /// shortcut fires on Alt followed by the letter's release.
        /// </summary>
        private bool IsAltKeyDown = false;
        /// <summary>
        /// Selects which stored query GetQuery runs, and is passed on when GetConfigData rebuilds
        /// the panel.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Written into the header data as DocDate, and reused when the panel is rebuilt.
        /// </summary>
        private DateTime _date;
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters: the column config must exist and have role overrides applied before the
        /// grids are designed from it. The header values are added after the design steps, and the
        /// window is created and sized last. ShowDialog is the final call, so the constructor only
        /// returns once the dialog has closed.
        /// </summary>
        public SMSearchPanelUC(CommonMstData binId, int menuItemId, DateTime date)
        {
            _menuItemId = menuItemId;
            _contextMenu = new CustomContextMenu();
            _binId = binId;
            _date = date;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
            SMSearchPanelDesign _design = new SMSearchPanelDesign(this);
            _configData = _design.GetSearchPanelCols();
            FApplyScreenConfigHelper _applyHelper = new FApplyScreenConfigHelper();
            // Replaces the designed column set with the configuration saved for the SearchPanel
            // tab and the logged-in user's role.
            _configData = _applyHelper.ApplyConfiguration(Convert.ToInt32(FOtherTabs.SearchPanel), LoginUserSession._userRoleId, _configData);
            LandevelTransProcess _transProcess = new LandevelTransProcess();
            CustomGrid sg = _transProcess.MainGridProcess(mainGrid);
            // Header columns are laid out first; the body design then returns the grid that holds
            // the result rows.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);                     //Header Columns Layout
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);  // Child Grid Columns Layout   
            BFD bfd = _fdh.GetBFD(FTabs.FreeSales.ToString(), _configData);
            _cyrarelHelp.AddContextMenuToGrid(bfd, _contextMenu);
            // Header data is passed to ReplaceValuesAndExecuteQuery in GetQuery, so the bin and
            // date stored here are available to that step along with the typed criteria.
            _configData._headerData.AddMemberToDict(FCols.BinId.ToString(), FDataTypes._dtCommmonMst.ToString(), binId);
            _configData._headerData.AddMemberToDict(FCols.DocDate.ToString(), FDataTypes._dtDateTime.ToString(), date);
            //Toolbar
            cwin = new FICustomWindow(sg, "OK", "Close", "Search Panel", false, this);
            // Fills in a default size when the saved configuration has none.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;

            // Handlers are attached before ShowDialog because that call blocks; anything wired
            // after it would only run once the window has closed.
            cwin.Loaded += cwin_Loaded;
            cwin.KeyDown += cwin_KeyDown;
            cwin.KeyUp += cwin_KeyUp;
            // Only the OK button is hooked here; Close is left to the window itself.
            cwin._ButtonOkClickEvent += btnOk_Click;
            cwin.ShowDialog();
        }

        private void cwin_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter through SystemKey rather than Key, which is
            // why every shortcut tests SystemKey.
            if (this.IsAltKeyDown)
            {
                if (e.SystemKey == Key.R)                    //Refresh Process
                {
                    RefreshProcess();
                }
                if (e.SystemKey == Key.Q)                      // Clear Process
                {
                    // Alt+Q clears only the header criteria, leaves the result rows in place and
                    // returns focus to the first control.
                    ClearProcess();
                    FControlsFocusHelper _focushelper = new FControlsFocusHelper();
                    _focushelper.ScreenOpenFirstControlGotFocus(this._configData);
                }
                if (e.SystemKey == Key.I)                      // Product Focus
                {
                    // Alt+I, Alt+D and Alt+E move focus to the product, product code and EAN
                    // criteria fields, looked up by column name.
                    SelecetedColumnFocus(_configData.HeaderColsList.ToArray(), SMColsNames.Product.ToString());
                }
                if (e.SystemKey == Key.D)                      // Product Code Focus
                {
                    SelecetedColumnFocus(_configData.HeaderColsList.ToArray(), SMColsNames.ProductCode.ToString());
                }
                if (e.SystemKey == Key.E)                      // Product EAN Focus
                {
                    SelecetedColumnFocus(_configData.HeaderColsList.ToArray(), SMColsNames.ProductEAN.ToString());
                }
                // Alt+U resolves to the same ProductEAN column as Alt+E.
                if (e.SystemKey == Key.U)                      // Product EAN Focus
                {
                    SelecetedColumnFocus(_configData.HeaderColsList.ToArray(), SMColsNames.ProductEAN.ToString());
                }
                // Cleared after any Alt release, whether or not a shortcut matched, so a later
                // plain key release does not act as a shortcut.
                this.IsAltKeyDown = false;
            }
        }
        private void cwin_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only records the Alt press; the action itself waits for KeyUp.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltKeyDown = true;
            }
        }
        /// <summary>
        /// Focuses the first header column whose name matches and whose data type is not Date,
        /// Button or CheckBox. Only ComboBox, DatePicker and TextBox elements are focused. The loop
        /// stops only at a match that has a non-null Element, so a match with no element lets the
        /// search go on. A null list does nothing.
        /// </summary>
        private void SelecetedColumnFocus(TransColumnPropertiesData[] headerColsList, string columnName)
        {
            if (headerColsList != null)
            {
                for (int i = 0; i < headerColsList.Count(); i++)
                {
                    if (headerColsList[i].ColumnName.Equals(columnName))
                    {
                        if (!headerColsList[i].DataType.Equals(FStringConstants._Date))
                        {
                            if (!headerColsList[i].DataType.Equals("Button"))
                            {
                                if (!headerColsList[i].DataType.Equals("CheckBox"))
                                {
                                    if (headerColsList[i].Element != null)
                                    {
                                        UIElement uiELement = headerColsList[i].Element as UIElement;
                                        if (uiELement != null)
                                        {
                                            if (uiELement is ComboBox)
                                            {
                                                ((ComboBox)((object)uiELement)).Focus();

                                            }
                                            else if (uiELement is DatePicker)
                                            {
                                                ((DatePicker)((object)uiELement)).Focus();

                                            }
                                            else if (uiELement is TextBox)
                                            {
                                                ((TextBox)((object)uiELement)).Focus();
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Treats zero as "not set" and changes the passed object in place. For example, height 0
        /// and width 900 give a 700 by 900 window. A saved non-zero size is never overridden.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 700;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 1200;
            return configdata;
        }

        /// <summary>
        /// Once the layout is saved, the current window is closed and a new panel is built with the
        /// same bin, menu item and date. That constructor shows a new modal dialog with the saved
        /// configuration, so this call blocks until that dialog closes.
        /// </summary>
        public void GetConfigData(object sender)
        {
            FConfigHelper _helper = new FConfigHelper();
            if (_helper.AssignSubWindowConfiguration(FOtherTabs.SearchPanel, this._configData, this))
            {
                this.cwin.Close();
                SMSearchPanelUC _panel = new SMSearchPanelUC(_binId, _menuItemId, _date);
            }
        }

        /// <summary>
        /// Puts focus on the first configured control as soon as the window is shown, so the user
        /// can type criteria at once.
        /// </summary>
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper _focushelper = new FControlsFocusHelper();
            _focushelper.ScreenOpenFirstControlGotFocus(this._configData);
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close so a caller that checks the window after ShowDialog
            // returns can tell OK from Close.
            cwin.OKClicked = true;
            cwin.Close();
        }
        #region Add All Products to Body
        /// <summary>
        /// When DoNotAppendQtyWhileScanning is off, it looks for a body line with the same product
        /// id, a positive quantity and the same barcode. If one exists, the row's quantity is added
        /// to that line, which is recalculated and returned. In every other case, including an
        /// empty or null body, a new line is appended through AddProductsToBody.
        /// </summary>
        public FTransDynamicData AddAllProductsToBody(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            LandevelDesignerHelper _designHelp = new LandevelDesignerHelper();
            BFD bfd = _designHelp.GetBFD(FTabs.FreeSales.ToString(), configData);
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                ObservableCollection<FTransDynamicData> list = _dexph.GetBodyDataSource(bfd);
                if (list != null && list.Count > 0)
                {
                    string barcode = string.Empty;
                    // Free sale, sales and exchange rows take the barcode from PLU or EAN
                    // depending on IsPLUASBarcode. Other rows use their own EANPLU. AddProducts
                    // picks the stored barcode the same way, so matching compares values of the
                    // same kind.
                    if (rowData.GetIntTValue(FCols.TFlag.ToString()) == (int)FScreenFlags._FLFreeSale || rowData.GetIntTValue(FCols.TFlag.ToString()) == (int)FScreenFlags._FLSales || rowData.GetIntTValue(FCols.TFlag.ToString()) == (int)FScreenFlags._FLExch)
                    {
                        if (LoginUserSession.IsPLUASBarcode)
                            barcode = rowData.GetStringTValue(SMColsNames.PLU.ToString());
                        else
                            barcode = rowData.GetStringTValue(SMColsNames.EAN.ToString());
                    }
                    else
                        barcode = rowData.GetStringTValue(FCols.EANPLU.ToString());

                    // Product ids are compared as strings. Lines with zero or negative quantity
                    // are skipped, so such a line is never merged into.
                    List<FTransDynamicData> tranList = list.Where(x => x.GetCMDTValue(FCols.ProdId.ToString()).Id.ToString().Equals(rowData.GetCMDTValue(FCols.ProdId.ToString()).Id.ToString())
                        && x.GetDecimalTValue(FCols.TQty.ToString()) > 0 && x.GetStringTValue(FCols.EANPLU.ToString()).Equals(barcode)).ToList();
                    if (tranList != null && tranList.Count() > 0)
                    {
                        decimal currentQty = Convert.ToDecimal(tranList[0].GetEditTValue(FCols.TQty.ToString()));
                        decimal availableQty = tranList[0].GetDecimalTValue(FCols.TQty.ToString());
                        decimal productQty = rowData.GetDecimalTValue(SMColsNames.SPAvlQty.ToString());
                        // Adds the incoming quantity to the line's current one: a line at 2 plus a
                        // row with 3 becomes 5.
                        tranList[0].AssignKeyValue(FCols.TQty.ToString(), (tranList[0].GetDecimalTValue(FCols.TQty.ToString()) + rowData.GetDecimalTValue(FCols.TQty.ToString())));
                        SMCalculationHelper _calcHelper = new SMCalculationHelper();
                        // Unlike the new-line path in AddProducts, only the last flag is passed as
                        // true here.
                        _calcHelper.SMCalculations(tranList[0], configData._headerData, false, false, false, true);
                        // The summary row is refreshed so totals include the merged quantity.
                        _dexph.UpdateBodySummaryData(bfd);
                        return tranList[0];
                    }
                    else
                    {
                        return AddProductsToBody(bfd, rowData, configData);
                    }
                }
                else
                {
                    return AddProductsToBody(bfd, rowData, configData);
                }
            }
            else
            {
                return AddProductsToBody(bfd, rowData, configData);
            }
        }

        /// <summary>
        /// Builds a fresh row from the body's default dictionary so every body key exists before
        /// AddProducts fills it. It then appends the row and refreshes the summary totals.
        /// </summary>
        private FTransDynamicData AddProductsToBody(BFD bfd, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            FTransDynamicData _transData;
            FV2DesignerHelper _fdh = new FV2DesignerHelper();
            _transData = new FTransDynamicData(_fdh.GetDefaultDictionary(_dexph.GetBodyDict(bfd))); // Adding Dictionary With default values  
            _transData = AddProducts(rowData, _transData, configData);
            _dexph.AddItemsToSource(bfd, _transData);
            _dexph.UpdateBodySummaryData(bfd);
            return _transData;
        }

        /// <summary>
        /// Copies product, pricing, discount and quantity fields from the search row into the body
        /// row, then runs the line calculations. EANPLU is set only for free sale, sales and
        /// exchange flags; other rows keep the default value.
        /// </summary>
        private FTransDynamicData AddProducts(FTransDynamicData rowData, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.ProdId.ToString(), rowData.GetCMDTValue(FCols.ProdId.ToString()));
            if (rowData.GetIntTValue(FCols.TFlag.ToString()) == (int)FScreenFlags._FLFreeSale || rowData.GetIntTValue(FCols.TFlag.ToString()) == (int)FScreenFlags._FLSales || rowData.GetIntTValue(FCols.TFlag.ToString()) == (int)FScreenFlags._FLExch)
            {
                if (LoginUserSession.IsPLUASBarcode)
                    bodyData.AssignKeyValue(FCols.EANPLU.ToString(), rowData.GetStringTValue(SMColsNames.PLU.ToString()));
                else
                    bodyData.AssignKeyValue(FCols.EANPLU.ToString(), rowData.GetStringTValue(SMColsNames.EAN.ToString()));
            }
            bodyData.AssignKeyValue(FCols.ProdCode.ToString(), rowData.GetCMDTValue(FCols.ProdCode.ToString()));
            bodyData.AssignKeyValue(FCols.Product.ToString(), rowData.GetCMDTValue(FCols.Product.ToString()));
            bodyData.AssignKeyValue(FCols.Brand.ToString(), rowData.GetCMDTValue(FCols.Brand.ToString()));
            bodyData.AssignKeyValue(FCols.ProdGp.ToString(), rowData.GetCMDTValue(FCols.ProdGp.ToString()));
            bodyData.AssignKeyValue(FCols.Category.ToString(), rowData.GetCMDTValue(FCols.Category.ToString()));
            bodyData.AssignKeyValue(FCols.Color.ToString(), rowData.GetCMDTValue(FCols.Color.ToString()));

            bodyData.AssignKeyValue(FCols.Size.ToString(), rowData.GetStringTValue(FCols.Size.ToString()));
            bodyData.AssignKeyValue(FCols.Style.ToString(), rowData.GetStringTValue(FCols.Style.ToString()));
            bodyData.AssignKeyValue(FCols.Pattern.ToString(), rowData.GetStringTValue(FCols.Pattern.ToString()));
            bodyData.AssignKeyValue(FCols.SP.ToString(), rowData.GetDecimalTValue(FCols.SP.ToString()));
            bodyData.AssignKeyValue(FCols.DiscRate.ToString(), rowData.GetDecimalTValue(FCols.DiscRate.ToString()));
            bodyData.AssignKeyValue(FCols.Disc.ToString(), rowData.GetDecimalTValue(FCols.Disc.ToString()));
            bodyData.AssignKeyValue(FCols.NSP.ToString(), rowData.GetDecimalTValue(FCols.NSP.ToString()));
            bodyData.AssignKeyValue(FCols.RSP.ToString(), rowData.GetDecimalTValue(FCols.RSP.ToString()));
            bodyData.AssignKeyValue(SMColsNames.RSPDiscRate.ToString(), rowData.GetDecimalTValue(SMColsNames.RSPDiscRate.ToString()));
            bodyData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), rowData.GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
            // Wholesale price is copied only when the EnableWSP option is on.
            if (LoginUserOptions.EnableWSP)
                bodyData.AssignKeyValue(SMColsNames.WSP.ToString(), rowData.GetDecimalTValue(SMColsNames.WSP.ToString()));
            bodyData.AssignKeyValue(FCols.TQty.ToString(), rowData.GetDecimalTValue(FCols.TQty.ToString()));

            // TaxRate is added as an integer member. A one-entry TaxRateList is then built with Id
            // set to that rate and Name set to the row's barcode.
            bodyData.AddMemberToDict(FCols.TaxRate.ToString(), FDataTypes._dtInteger.ToString(), rowData.GetTValue(FCols.TaxRate.ToString()));
            List<CommonMstData> barlist = new List<CommonMstData>();
            CommonMstData bar = new CommonMstData();
            bar.Id = bodyData.GetIntTValue(FCols.TaxRate.ToString());
            bar.Name = bodyData.GetStringTValue(FCols.EANPLU.ToString());
            barlist.Add(bar);
            bodyData.AddMemberToDict(FCols.TaxRateList.ToString(), FDataTypes._dtLstCommonMst.ToString(), barlist);

            SMCalculationHelper _calcHelper = new SMCalculationHelper();
            // The first calculation flag is false only when the row has a positive selling price
            // and a positive TFlag. A zero price or a zero TFlag (BodyFillingProcessByBarcode
            // seeds TFlag with 0) passes true instead.
            if (rowData.GetDecimalTValue(FCols.SP.ToString()) > 0 && (rowData.GetIntTValue(FCols.TFlag.ToString()) > 0))
                _calcHelper.SMCalculations(bodyData, configData._headerData, false, true, true, false);
            else
                _calcHelper.SMCalculations(bodyData, configData._headerData, true, true, true, false);
            return bodyData;
        }
        #endregion Add All Products to Body
        #region Events

        #region Button Click Processes
        /// <summary>
        /// Acts only on columns whose address starts with "H" (header). Find, Clear and Refresh are
        /// matched by column name. The base handler runs in all cases, and its result is returned.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {

                    if (columnData.ColumnName == FTransStringConstants._Find)
                    {
                        FindProcess();
                    }
                    if (columnData.ColumnName == FTransStringConstants._Clear)
                    {
                        // Clear also returns focus to the first control, the same as the Alt+Q
                        // shortcut.
                        ClearProcess();
                        FControlsFocusHelper _focushelper = new FControlsFocusHelper();
                        _focushelper.ScreenOpenFirstControlGotFocus(this._configData);
                    }
                    if (columnData.ColumnName == FTransStringConstants._Refresh)
                    {
                        RefreshProcess();
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }
        #endregion

        #region Lost Keyboard Focus
        /// <summary>
        /// Only body-addressed columns are looked at here. The result always comes from the base
        /// handler.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("B"))
            {
                BFD bfd = _fdh.GetBFD(columnData.Address, this._configData);
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        #endregion

        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            // Enter in any text box runs a search with whatever header criteria are filled in; the
            // base handler still receives the key.
            if (e.Key == Key.Return)
            {
                FindProcess();
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        /// <summary>
        /// Sets each result row's quantity to its available quantity. The summary is refreshed
        /// inside the loop, once per row. An empty or null list does nothing.
        /// </summary>
        private void QtyFillingProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.FreeSales.ToString(), this._configData);
            ObservableCollection<FTransDynamicData> _resultList = _dexph.GetBodyDataSource(bfd);
            if (_resultList != null && _resultList.Count() > 0)
            {
                for (int i = 0; i < _resultList.Count(); i++)
                {
                    _resultList[i].AssignKeyValue(FCols.TQty.ToString(), _resultList[i].GetDecimalTValue(SMColsNames.SPAvlQty.ToString()));
                    _dexph.UpdateBodySummaryData(bfd);
                }
            }
        }

        #endregion
        /// <summary>
        /// Clears both the criteria and the result rows. Clear, by contrast, resets only
        /// header-addressed fields.
        /// </summary>
        private void RefreshProcess()
        {
            _fdh.HeaderClearProcess(this._configData);
            _fdh.BodyClearProcess(this._configData);
            FControlsFocusHelper _focushelper = new FControlsFocusHelper();
            _focushelper.ScreenOpenFirstControlGotFocus(this._configData);
        }

        private void ClearProcess()
        {

            LandevelDesignerHelper _designHelp = new LandevelDesignerHelper();
            _designHelp.HeaderClearProcessByAddress(this._configData, FTabs.Header.ToString());
        }

        /// <summary>
        /// The criteria are wiped after every search, including one that found nothing or was
        /// rejected for empty input.
        /// </summary>
        private void FindProcess()
        {
            GetQuery();
            ClearProcess();
        }

        private void GetQuery()
        {
            // The search runs only if at least one of product, product code, EAN or PLU is filled
            // in; otherwise the user is asked to select an attribute.
            if (!(String.IsNullOrEmpty(_configData._headerData.GetStringTValue(SMColsNames.Product.ToString()))
                && String.IsNullOrEmpty(_configData._headerData.GetStringTValue(FCols.ProductCode.ToString()))
                && String.IsNullOrEmpty(_configData._headerData.GetStringTValue(SMColsNames.ProductEAN.ToString()))
                && String.IsNullOrEmpty(_configData._headerData.GetStringTValue(SMColsNames.ProductPLU.ToString()))))
            {
                // Old results are cleared before the query, so each search replaces rather than
                // adds to the list.
                _fdh.BodyClearProcess(this._configData);
                String query; DataTable dt; GetLandevelQueiresHelper _queryhelper = new GetLandevelQueiresHelper();
                // Looks up the query text stored under the FORGFF key for this menu item, then
                // fills its values from the header data and executes it.
                query = _queryhelper.GetLandevelQueriesData(CYRARELQueriesEnum.FORGFF.ToString(), _menuItemId);
                dt = _queryhelper.ReplaceValuesAndExecuteQuery(query, this._configData._headerData);
                if (dt != null && dt.Rows.Count > 0)
                {
                    BFD bfddetails = _fdh.GetBFD(FTabs.FreeSales.ToString(), this._configData);
                    BodyFillingProcessByBarcode(dt, bfddetails);
                    // Puts focus on the first result row so it can be picked straight from the
                    // keyboard.
                    _dexph.AssignGridControlRowFocusByIndex(bfddetails, 0);
                }
                else
                {
                    CustomMessageBox _frmMsg = new CustomMessageBox(MessageType.information, "There are no barcodes for selected attributies.");
                    _frmMsg.ShowDialog();
                }
            }

            else
            {
                CustomMessageBox _frmMsg = new CustomMessageBox(MessageType.information, "Please select atleast one Attribute.");
                _frmMsg.ShowDialog();
            }
        }

        /// <summary>
        /// Turns each DataTable row into a body row. Each row starts from the body defaults, plus
        /// TaxRate, DecAllow and TFlag set to 0. A table column whose name equals a body column's
        /// TableColumnName is stored as a string under that body column's ColumnName. Any other
        /// column keeps its raw value under its own name. For example, a column matched by a body
        /// column named Product lands under Product as text. If the body has no columns, rows are
        /// still added without query values.
        /// </summary>
        public void BodyFillingProcessByBarcode(DataTable dt, BFD bfd)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    FTransDynamicData _transData; FV2DesignerHelper _fdh = new FV2DesignerHelper();
                    _transData = new FTransDynamicData(_fdh.GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    _transData.AddMemberToDict(FCols.TaxRate.ToString(), FDataTypes._dtInteger.ToString(), 0);
                    _transData.AddMemberToDict(FCols.DecAllow.ToString(), FDataTypes._dtInteger.ToString(), 0);
                    _transData.AddMemberToDict(FCols.TFlag.ToString(), FDataTypes._dtInteger.ToString(), 0);
                    for (int ColumnCount = 0; ColumnCount < dt.Columns.Count; ColumnCount++)
                    {
                        DataColumn dc = dt.Columns[ColumnCount];
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            // When several body columns share a TableColumnName, only the first
                            // one gets the value.
                            TransColumnPropertiesData[] _prop = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                            if (_prop != null && _prop.Count() > 0)
                            {
                                String columnValue = dt.Rows[i][dc].ToString();
                                _transData.AssignKeyValue(_prop[0].ColumnName, columnValue);
                            }
                            else
                            {
                                _transData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                            }
                        }
                    }
                    _dexph.AddItemsToSource(bfd, _transData);
                }
            }
        }

        /// <summary>
        /// Returns a fresh design configuration with no role overrides and no size defaults
        /// applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData _configData; SMSearchPanelDesign _Design = new SMSearchPanelDesign(this);
            _configData = _Design.GetSearchPanelCols();
            return _configData;
        }

        /// <summary>
        /// Same fresh design as the config button, but with the default window size filled in when
        /// none is set.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData _configData; SMSearchPanelDesign _Design = new SMSearchPanelDesign(this);
            _configData = _Design.GetSearchPanelCols();
            _configData = SetWindowHeightWidth(_configData);
            return _configData;
        }

        #endregion Events

    }
}

/*
 * Shows a modal dialog that generates barcode rows for one calling transaction row, one row per
 * colour and size, and then fills their purchase rate, cost, MRP, RSP, WSP and token values from
 * header settings. The constructor builds the column layout, applies role configuration, designs
 * the grid, seeds the required total from the row's Qty and shows the dialog, blocking until it
 * closes. Header buttons go through ButtonProcess to the generation pass or to a stepping pass.
 * The stepping passes look up each row's size sequence in sizesList, which only the Generate
 * button fills. Header edits recompute margins, discounts and Net RSP in LostKeyboardFocus. OK
 * closes the dialog only when header validation, body validation and the quantity total all pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Overrides the FusilBaseTrans hooks for buttons, context-menu items, focus loss and
    /// configuration, and implements IFSubWindowConfig. State is kept in instance fields and in
    /// _configData. Every pass reads and writes _configData's header data and the body source
    /// behind the BCAddProducts grid.
    /// </summary>
    public class CYRARELGarmentsAddProductsWindow : FusilBaseTrans, IFSubWindowConfig
    {
        /// <summary>
        /// Designer bound to this window. Design uses it to lay out header and body into mainGrid,
        /// and MenuItemClick uses it to delete a row.
        /// </summary>
        FusilTransDesigner _dh;
        /// <summary>
        /// Grid that receives the designed header and body. MainGridProcess wraps it into
        /// mainGridPanel before Design runs, and Design then replaces it with the grid that
        /// BodyDesignProcess returns.
        /// </summary>
        CustomGrid mainGrid;
        /// <summary>
        /// Dialog host built in the constructor. btnOk_Click sets OKClicked to true just before
        /// closing, and the Close button path shown here leaves that flag alone.
        /// </summary>
        public FICustomWindow cwin;
        /// <summary>
        /// Calling transaction row. Its Qty seeds BCTotalQty and its Item becomes each generated
        /// row's Barcode. Its BarcodeRateMangeType decides the RateManage member, and GetConfigData
        /// passes it to the reopened window.
        /// </summary>
        FTransDynamicData _rowData;
        /// <summary>
        /// Panel that MainGridProcess builds around mainGrid. It is the content handed to the
        /// dialog host.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Grid helper that gives the body data source, clears and adds rows, sums a column, shows
        /// or collapses columns and refreshes body summaries.
        /// </summary>
        FIDevExpHelper _dexph;
        /// <summary>
        /// Sizes in the range chosen by the header from-size and to-size, as GetSizesBySequence
        /// returns them. Each entry's RoleId serves as its sequence number in the stepping passes.
        /// The field stays null until Generate runs.
        /// </summary>
        List<CommonMstData> sizesList;
        /// <summary>
        /// Calculation helper for margins, discount rates, cost and amounts derived from margins.
        /// The header focus-loss handler and every stepping pass that writes a margin use it.
        /// </summary>
        CYRARELTransHelper _cyrarelHelper;

        /// <summary>
        /// The constructor does all of its work through ConstructorProcess, including the modal
        /// display, so it returns only after the dialog has closed.
        /// </summary>
        public CYRARELGarmentsAddProductsWindow(FTransDynamicData rowData)
        {
            ConstructorProcess(rowData);
        }

        /// <summary>
        /// The steps run in a fixed order. Configuration is applied before Design reads it, the
        /// header total is set after Design, and size and events are set before ShowDialog, because
        /// nothing later in this method runs while the dialog is open.
        /// </summary>
        void ConstructorProcess(FTransDynamicData rowData)
        {
            _rowData = rowData;
            // mainGrid starts empty here. MainGridProcess and Design fill it further down.
            _dh = new FusilTransDesigner(this); mainGrid = new CustomGrid();
            // The barcode design class builds the default column layout for the BCAddProducts body
            // and its header. Role configuration then adjusts that layout before Design reads it.
            CYRARELGarmentsBarcodeAddProductsDesign _bh = new CYRARELGarmentsBarcodeAddProductsDesign(this);
            // This result replaces any configuration the base class held, so every later pass
            // works on this layout.
            _configData = _bh.GetBCAddProductsColumns();
            if (_configData.screenFunctionalityList == null) _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // Role-based screen configuration overrides the column layout built just above. The
            // functionality list is made non-null first so the override has a list to work on.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.CYRARELBarcodeAddProductWindow), LoginUserSession._userRoleId, _configData);
            // The panel is built before Design, so it wraps the same grid instance that
            // GetHeaderDesignProcess then fills.
            mainGridPanel = new FusilTransProcess().MainGridProcess(mainGrid);
            Design();
            // The total is set after Design, so the header data built there already exists.
            // OKCLickValidation later compares against this value.
            _configData._headerData.AssignKeyValue(CYRARELColNames.BCTotalQty.ToString(), rowData.GetDecimalTValue(FCols.Qty.ToString()));

            // The buttons are captioned OK and Close, with the title Size Details. Only OK gets a
            // handler in this class.
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Size Details ", false, this);
            // SetWindowHeightWidth changes the object it is given and returns it, so _configData
            // still refers to the same object after this assignment.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // The Loaded handler moves focus only once the window is loaded. Until then the
            // controls built by Design cannot take focus.
            cwin.Loaded += cwin_Loaded;
            // Routing OK through btnOk_Click lets validation decide whether the dialog closes. A
            // failed check leaves it open.
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            // ShowDialog blocks, so the constructor only returns after the dialog closes. Callers
            // read the results from the window afterwards.
            cwin.ShowDialog();
        }

        void cwin_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The focus helper chooses the first control from the configured layout, so the user
            // can start typing straight away.
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Header design runs before body design. The body step returns a grid that replaces
        /// mainGrid, and that grid is the one later calls act on.
        /// </summary>
        private void Design()
        {
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Each dimension is defaulted on its own. A configured height of 600 with width 0 gives a
        /// window of 600 by 1100.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // A zero size from configuration means not set, so the window falls back to 700 by
            // 1100.
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 700;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 1100;
            return configdata;
        }

        /// <summary>
        /// Context-menu handler. Only an item whose Header equals Delete does anything. A null
        /// sender, a sender that is not a CustomMenuItem, or any other header returns null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(Object sender)
        {
            if (sender != null)
            {
                CustomMenuItem CustomItem = sender as CustomMenuItem;
                if (CustomItem != null)
                {
                    if (CustomItem.Header.Equals("Delete"))
                    {
                       // Deletion is left to the designer, which gets the menu item, the layout
                       // and this window. Its returned row data goes straight back to the caller.
                       return  _dh.RowDeleteProcess(CustomItem, _configData, this);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The three checks run in order, and each runs only if the one before it passed.
        /// OKCLickValidation shows no message itself, so a wrong total leaves the dialog open with
        /// no feedback from this method.
        /// </summary>
        void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
            {
                if (new FusilTransValidationHelper().BodyValidation(_configData))
                {
                    if (OKCLickValidation())
                    {
                        // The flag is set before Close, so it is already true when the blocking
                        // ShowDialog in the constructor returns.
                        cwin.OKClicked = true;
                        cwin.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Sums BarcodeQty over every body row of the BCAddProducts grid and compares the sum with
        /// the header total. For example, a total of 10 passes with rows 4, 3 and 3, and fails with
        /// rows 4, 3 and 2.
        /// </summary>
        private bool OKCLickValidation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            // OK is allowed only when the barcode quantities add up exactly to the total quantity.
            // That total is seeded from the calling row's Qty. The comparison is exact decimal
            // equality, so 9.99 against 10 fails.
            if (_configData._headerData.GetDecimalTValue(CYRARELColNames.BCTotalQty.ToString()) == _dexph.GetSumValue(bfd, FCols.BarcodeQty.ToString()))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Button hook for header and body columns. Header buttons run generation or one of the
        /// stepping passes. A body MBAdd button runs the manual-barcode process on the clicked row.
        /// A null columnData skips both switches, but the base handler still runs.
        /// </summary>
        public override int ButtonProcess(Object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // Header columns have addresses starting with H. Every other address is treated as
                // a body row column.
                if (columnData.Address.StartsWith("H"))
                {
                    // Matching is by exact column name. A header button whose name is not listed
                    // falls through to default and does nothing here.
                    switch (columnData.ColumnName)
                    {
                        // Generate rebuilds the body and loads sizesList. The stepping buttons
                        // below look up size sequences in that list.
                        case "Generate":
                            DataAddToBodyProcess();
                            break;
                        // Rate and cost both read the header's purchase-rate steps. Running both
                        // keeps each row's Rate and PCost on the same ladder.
                        case "PRateCalculate":
                            PRateCalculation();
                            PCostCalculation();
                            break;
                        // RSP stepping. MRPCalculation also calls this pass when the header
                        // CopyMRPToRSP flag is set.
                        case "RSPCalculate":
                            SRateCalculation();
                            break;
                        case "WSPCalculate":
                            WSPCalculation();
                            break;
                        case "MRPCalculate":
                            MRPCalculation();
                            break;
                        case "TokenCalculate":
                            TokenCalculate();
                            break;
                        default: break;
                    }
                }
                else
                {
                    switch (columnData.ColumnName)
                    {
                        // Each click creates a new helper. The helper gets the clicked body row
                        // and the shared configuration, so it can change that row and the layout
                        // data.
                        case "MBAdd":
                            CYRARELCalculationHelper _obj = new CYRARELCalculationHelper();
                            _obj.CYRARELManualBarcodeProcess(rowData, this._configData);
                            break;
                        default: break;
                    }
                }
            }
            // The base handler runs after every button, including unmatched ones.
            return base.ButtonProcess(sender, columnData, rowData);
        }
        /// <summary>
        /// Applies the header token rate and amount to every row unchanged.
        /// </summary>
        private void TokenCalculate()
        {
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            var BodyList = _dexph.GetBodyDataSource(bfd);
            decimal TokenRate = _configData._headerData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString());
            decimal TokenAmt = _configData._headerData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString());
            // An empty or null body writes nothing and skips the summary refresh.
            if (BodyList != null && BodyList.Count() > 0)
            {
                for (int i = 0; i < BodyList.Count(); i++)
                {
                    BodyList[i].AssignKeyValue(CYRARELColNames.TokenRate.ToString(), TokenRate);
                    BodyList[i].AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), TokenAmt);
                }
                // Summaries are refreshed once, after every row has been written, so totals
                // reflect the new token values.
                _dexph.UpdateBodySummaryData(bfd);
            }
        }

        /// <summary>
        /// Writes each body row's MRP and MRPMargin from the header MRP, stepped by size around the
        /// header base size. Rows are rounded by the barcode round-off choice. When CopyMRPToRSP is
        /// set, the header MRP and its steps are then copied into RSP and the RSP pass runs. The
        /// local named PRate holds the header MRP, not a purchase rate.
        /// </summary>
        private void MRPCalculation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            var BodyList = _dexph.GetBodyDataSource(bfd);
            decimal MRPIncby = _configData._headerData.GetDecimalTValue(CYRARELColNames.MRPIncBy.ToString());
            decimal MRPDecby = _configData._headerData.GetDecimalTValue(CYRARELColNames.MRPDecBy.ToString());
            // A default base size has Id 0. The passes below treat that as no base size.
            CommonMstData baseSize = _configData._headerData.GetCMDTValue(CYRARELColNames.BaseSize.ToString());

            if (BodyList != null && BodyList.Count() > 0)
            {
                // Sequence order comes from the size's RoleId. If the base size is not in the
                // generated list, the base sequence stays 0.
                int basesizeSequnece = 0;
                if (sizesList != null && sizesList.Count > 0)
                {
                    // The base size is matched by Id, and the first match supplies its sequence.
                    var sizesListBySelectedSize = (from x in sizesList where x.Id.Equals(baseSize.Id) select x).ToList();
                    if (sizesListBySelectedSize != null && sizesListBySelectedSize.Count > 0)
                    {
                        basesizeSequnece = sizesListBySelectedSize[0].RoleId;
                    }
                }

                decimal PRate = _configData._headerData.GetDecimalTValue(FCols.MRP.ToString());
                decimal MrpMargin = 0;

                // Both the increment and the decrement pass can run on one click. The increment
                // pass writes every row, and the decrement pass then rewrites the base row and the
                // rows below it. For example, base 500, up 20, down 10 and sequences 1, 2, 3
                // (base), 4, 5 give 480, 490, 500, 520, 540.
                if (baseSize.Id > 0 && MRPIncby > 0)
                {
                    decimal totalmrp = PRate;
                    // Forward walk: each row whose size sequence is above the base adds one more
                    // step to a running total. The result is cumulative and depends on rows being
                    // in size order. For example, base MRP 500, step 20 and sequences 1, 2 (base),
                    // 3, 4 give 500, 500, 520, 540. The running total is kept unrounded, and each
                    // row is rounded separately.
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        // A size not found in sizesList counts as sequence 0. It is then treated
                        // as not above the base.
                        decimal itemSequnece = 0;
                        // The row's Size is matched by Id against sizesList, and the first match's
                        // RoleId becomes the row's sequence.
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        // The else-if below is the exact negation of this test, so every row takes
                        // one of the two branches.
                        if (itemSequnece > basesizeSequnece)
                        {

                            totalmrp = totalmrp + MRPIncby;
                            // Round-off applies to each row's value, while the running total stays
                            // unrounded. With round-off to 10, base 505 and step 20, the totals
                            // 525 and 545 are stored as 530 and 550.
                            SetRounoffForBarcodeRates(FCols.MRP.ToString(), totalmrp, _configData._headerData, BodyList[i]);
                            // The margin is recomputed from the row's own purchase rate and the
                            // MRP just written. If the rate is changed later, the purchase-rate
                            // button must be pressed before this one for the margin to match.
                            MrpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.MRP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), MrpMargin);
                        }
                        else if (!(itemSequnece > basesizeSequnece))
                        {
                            SetRounoffForBarcodeRates(FCols.MRP.ToString(), PRate, _configData._headerData, BodyList[i]);
                            MrpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.MRP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), MrpMargin);
                        }
                    }
                }

                // When only a decrement is set, the increment pass is skipped and so is the flat
                // pass, because the decrement is non-zero. Rows above the base are then not
                // written on this click and keep their earlier MRP.
                if (baseSize.Id > 0 && MRPDecby > 0)
                {
                    decimal totalDecMRP = PRate;
                    // Backward walk, so the size just below the base takes the first step down.
                    // For example, base 500, step 20 and sequences 1, 2, 3 (base) give 460, 480,
                    // 500. The loop condition stays true as i falls, so the i < 0 check is what
                    // ends it. Rows above the base have no branch here, which keeps the values the
                    // increment pass gave them.
                    for (int i = BodyList.Count() - 1; BodyList.Count() > i; i--)
                    {
                        if (i < 0)
                        {
                            break;
                        }
                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece < basesizeSequnece)
                        {
                            // If the stepped value reaches zero or below,
                            // SetRounoffForBarcodeRates writes nothing. The row keeps its earlier
                            // MRP, and the margin on the next line is computed from that earlier
                            // value.
                            totalDecMRP = totalDecMRP - MRPDecby;
                            SetRounoffForBarcodeRates(FCols.MRP.ToString(), totalDecMRP, _configData._headerData, BodyList[i]);
                            MrpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.MRP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), MrpMargin);
                        }
                        else if (itemSequnece == basesizeSequnece)
                        {
                            SetRounoffForBarcodeRates(FCols.MRP.ToString(), PRate, _configData._headerData, BodyList[i]);
                            MrpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.MRP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), MrpMargin);
                        }
                    }
                }

                // With no steps, every row gets the flat header MRP. If steps are entered but no
                // base size is set, none of the three passes writes rows, and only the warning
                // below is shown.
                if (MRPIncby == 0 && MRPDecby == 0)
                {
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        SetRounoffForBarcodeRates(FCols.MRP.ToString(), PRate, _configData._headerData, BodyList[i]);
                        MrpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.MRP.ToString()));
                        BodyList[i].AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), MrpMargin);
                    }
                }
                // The CopyMRPToRSP step is an else branch, so it runs only when this warning is
                // not shown.
                if (baseSize.Id == 0 && (MRPIncby > 0 || MRPDecby > 0))
                {
                    new CustomMessageBox(MessageType.Warning, "Increment, Decrement will calculate on Base size. Base Size required.").ShowDialog();
                }
                else if (_configData._headerData.GetBooleanTValue(CYRARELColNames.CopyMRPToRSP.ToString()))
                {
                    // Header RSP takes the header MRP, and the RSP margin is computed with
                    // MRPMarginCalculation from the header Rate.
                    _configData._headerData.AssignKeyValue(FCols.RSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.MRP.ToString()));
                    decimal RSPMargin = _cyrarelHelper.MRPMarginCalculation(_configData._headerData.GetDecimalTValue(FCols.Rate.ToString()), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()));
                    _configData._headerData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), RSPMargin);
                    // Copying the MRP steps into the RSP steps means the SRateCalculation call
                    // below builds the same ladder for RSP. Its MRP ceiling then sees each row's
                    // MRP just written.
                    _configData._headerData.AssignKeyValue(CYRARELColNames.RSPIncBy.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.MRPIncBy.ToString()));
                    _configData._headerData.AssignKeyValue(CYRARELColNames.RSPDecBy.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.MRPDecBy.ToString()));
                    // SRateCalculation refreshes summaries itself, and the refresh on the next
                    // line repeats it for this pass.
                    SRateCalculation();
                }
                _dexph.UpdateBodySummaryData(bfd);
            }
        }

        /// <summary>
        /// Same pattern as the MRP pass, applied to the WSP column with the header WSP and the WSP
        /// steps. Each margin uses the row's own Rate. For example, WSP 400 with up 15, down 15 and
        /// sequences 1, 2 (base), 3 gives 385, 400, 415. Nothing is copied to other columns
        /// afterwards.
        /// </summary>
        private void WSPCalculation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            var BodyList = _dexph.GetBodyDataSource(bfd);
            decimal WSPIncby = _configData._headerData.GetDecimalTValue(CYRARELColNames.WSPIncBy.ToString());
            decimal WSPDecby = _configData._headerData.GetDecimalTValue(CYRARELColNames.WSPDecBy.ToString());
            CommonMstData baseSize = _configData._headerData.GetCMDTValue(CYRARELColNames.BaseSize.ToString());

            if (BodyList != null && BodyList.Count() > 0)
            {
                int basesizeSequnece = 0;
                if (sizesList != null && sizesList.Count > 0)
                {
                    var sizesListBySelectedSize = (from x in sizesList where x.Id.Equals(baseSize.Id) select x).ToList();
                    if (sizesListBySelectedSize != null && sizesListBySelectedSize.Count > 0)
                    {
                        basesizeSequnece = sizesListBySelectedSize[0].RoleId;
                    }
                }

                decimal WSP = _configData._headerData.GetDecimalTValue(CYRARELColNames.WSP.ToString());
                decimal wspMargin = 0;

                // The increment pass writes every row, either stepped or flat. The decrement pass
                // below then rewrites the base row and the rows below it.
                if (baseSize.Id > 0 && WSPIncby > 0)
                {
                    decimal totalwsp = WSP;
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece > basesizeSequnece)
                        {

                            totalwsp = totalwsp + WSPIncby;
                            SetRounoffForBarcodeRates(CYRARELColNames.WSP.ToString(), totalwsp, _configData._headerData, BodyList[i]);
                            wspMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspMargin);
                        }
                        else if (!(itemSequnece > basesizeSequnece))
                        {
                            SetRounoffForBarcodeRates(CYRARELColNames.WSP.ToString(), WSP, _configData._headerData, BodyList[i]);
                            wspMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspMargin);
                        }
                    }
                }

                // The walk runs from the last row to the first, so rows must be in ascending size
                // order for the step nearest the base to be the smallest.
                if (baseSize.Id > 0 && WSPDecby > 0)
                {
                    decimal totalDecWSP = WSP;
                    for (int i = BodyList.Count() - 1; BodyList.Count() > i; i--)
                    {
                        if (i < 0)
                        {
                            break;
                        }
                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece < basesizeSequnece)
                        {
                            totalDecWSP = totalDecWSP - WSPDecby;
                            SetRounoffForBarcodeRates(CYRARELColNames.WSP.ToString(), totalDecWSP, _configData._headerData, BodyList[i]);
                            wspMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspMargin);
                        }
                        else if (itemSequnece == basesizeSequnece)
                        {
                            SetRounoffForBarcodeRates(CYRARELColNames.WSP.ToString(), WSP, _configData._headerData, BodyList[i]);
                            wspMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspMargin);
                        }
                    }
                }

                // With no steps, every row gets the header WSP, whether or not a base size is set.
                if (WSPIncby == 0 && WSPDecby == 0)
                {
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        SetRounoffForBarcodeRates(CYRARELColNames.WSP.ToString(), WSP, _configData._headerData, BodyList[i]);
                        wspMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                        BodyList[i].AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspMargin);
                    }
                }
                // No row is written when steps are entered without a base size. The summary
                // refresh still runs.
                if (baseSize.Id == 0 && (WSPIncby > 0 || WSPDecby > 0))
                {
                    new CustomMessageBox(MessageType.Warning, "Increment, Decrement will calculate on Base size. Base Size required.").ShowDialog();
                }
                _dexph.UpdateBodySummaryData(bfd);
            }
        }
        /// <summary>
        /// Writes each row's RSP, RSPMargin, discount rate and discount, and in the decrement and
        /// flat passes NetRSP too. RSP follows the header RSP, stepped by size. A row with a
        /// positive MRP caps RSP: a value above that MRP zeroes RSP and its margin. Row MRPs should
        /// therefore be computed before this pass.
        /// </summary>
        private void SRateCalculation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            var BodyList = _dexph.GetBodyDataSource(bfd);
            decimal RSPIncby = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPIncBy.ToString());
            decimal RSPDecby = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDecBy.ToString());
            CommonMstData baseSize = _configData._headerData.GetCMDTValue(CYRARELColNames.BaseSize.ToString());

            if (BodyList != null && BodyList.Count() > 0)
            {
                int basesizeSequnece = 0;
                if (sizesList != null && sizesList.Count > 0)
                {
                    var sizesListBySelectedSize = (from x in sizesList where x.Id.Equals(baseSize.Id) select x).ToList();
                    if (sizesListBySelectedSize != null && sizesListBySelectedSize.Count > 0)
                    {
                        basesizeSequnece = sizesListBySelectedSize[0].RoleId;
                    }
                }

                decimal RSP = _configData._headerData.GetDecimalTValue(FCols.RSP.ToString());
                decimal srpMargin = 0;

                // The ceiling is checked against each row's current MRP. Running this pass after
                // the MRP pass makes the check use the new stepped MRP.
                if (baseSize.Id > 0 && RSPIncby > 0)
                {
                    decimal totalrsp = RSP;
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece > basesizeSequnece)
                        {

                            // The running total keeps growing even for rows that get zeroed. With
                            // MRP 520, RSP 480 and step 30, the first row above the base gets 510,
                            // and the next one is tested at 540 and zeroed.
                            totalrsp = totalrsp + RSPIncby;
                            // RSP may not exceed the row's MRP. When the row has an MRP and the
                            // stepped RSP is above it, both RSP and its margin are zeroed instead
                            // of being capped. A row with no MRP accepts any RSP.
                            if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) > 0)
                            {
                                // The ceiling test uses the value before round-off. The value
                                // stored on the next line is the rounded one.
                                if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) >= totalrsp)
                                {
                                    SetRounoffForBarcodeRates(FCols.RSP.ToString(), totalrsp, _configData._headerData, BodyList[i]);
                                    srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);

                                }
                                else
                                {
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                    BodyList[i].AssignKeyValue(FCols.RSP.ToString(), 0m);
                                }
                            }
                            else
                            {
                                SetRounoffForBarcodeRates(FCols.RSP.ToString(), totalrsp, _configData._headerData, BodyList[i]);
                                srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                            }
                        }
                        else if (!(itemSequnece > basesizeSequnece))
                        {
                            if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) > 0)
                            {
                                // The comparison uses the running total, which for these rows is
                                // still the base RSP, because rows at or below the base come
                                // before any step in the forward walk.
                                if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) >= totalrsp)
                                {
                                    SetRounoffForBarcodeRates(FCols.RSP.ToString(), RSP, _configData._headerData, BodyList[i]);
                                    srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                                }
                                else
                                {
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                    BodyList[i].AssignKeyValue(FCols.RSP.ToString(), 0m);
                                }
                            }
                            else
                            {
                                SetRounoffForBarcodeRates(FCols.RSP.ToString(), RSP, _configData._headerData, BodyList[i]);
                                srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                            }
                        }

                        // The increment pass copies the discount fields but does not set NetRSP.
                        // The decrement or flat pass sets it, where one of them runs.
                        BodyList[i].AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                        BodyList[i].AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                    }
                }

                // The decrement pass rewrites only the base row and the rows below it. Rows above
                // the base keep what the increment pass wrote, or their earlier values if no
                // increment is set.
                if (baseSize.Id > 0 && RSPDecby > 0)
                {
                    decimal totalDecRSP = RSP;
                    for (int i = BodyList.Count() - 1; BodyList.Count() > i; i--)
                    {
                        if (i < 0)
                        {
                            break;
                        }

                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece < basesizeSequnece)
                        {
                            // A stepped value that falls to zero or below is not written by
                            // SetRounoffForBarcodeRates, so the row keeps its earlier RSP. The
                            // margin is then computed from that earlier value.
                            totalDecRSP = totalDecRSP - RSPDecby;
                            if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) > 0)
                            {
                                if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) >= totalDecRSP)
                                {
                                    SetRounoffForBarcodeRates(FCols.RSP.ToString(), totalDecRSP, _configData._headerData, BodyList[i]);
                                    srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                                }
                                else
                                {
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                    BodyList[i].AssignKeyValue(FCols.RSP.ToString(), 0m);
                                }
                            }
                            else
                            {
                                SetRounoffForBarcodeRates(FCols.RSP.ToString(), totalDecRSP, _configData._headerData, BodyList[i]);
                                srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                            }
                        }
                        else if (itemSequnece == basesizeSequnece)
                        {
                            if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) > 0)
                            {
                                // For the base row, the comparison is against the base RSP itself.
                                if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) >= RSP)
                                {
                                    SetRounoffForBarcodeRates(FCols.RSP.ToString(), RSP, _configData._headerData, BodyList[i]);
                                    srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                                }
                                else
                                {
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                    BodyList[i].AssignKeyValue(FCols.RSP.ToString(), 0m);
                                }
                            }
                            else
                            {
                                SetRounoffForBarcodeRates(FCols.RSP.ToString(), RSP, _configData._headerData, BodyList[i]);
                                srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                            }
                        }
                        // These discount fields are copied for every row the walk visits,
                        // including rows above the base that neither branch changed.
                        BodyList[i].AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                        BodyList[i].AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                        // Net RSP is the row's RSP less the flat header discount amount. The
                        // discount is copied as an amount, not recalculated per row from the rate.
                        BodyList[i].AssignKeyValue(CYRARELColNames.NetRSP.ToString(), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()) - BodyList[i].GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                    }
                }

                // Flat pass, used only when both RSP steps are zero. It runs whether or not a base
                // size is set.
                if (RSPIncby == 0 && RSPDecby == 0)
                {
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        // A row with no positive MRP has no ceiling and always takes the header
                        // RSP.
                        if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) > 0)
                        {
                            if (BodyList[i].GetDecimalTValue(FCols.MRP.ToString()) >= RSP)
                            {
                                SetRounoffForBarcodeRates(FCols.RSP.ToString(), RSP, _configData._headerData, BodyList[i]);
                                srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                            }
                            else
                            {
                                // In the flat case, an RSP above MRP is still kept when a barcode
                                // round-off option is chosen. It is zeroed only when no round-off
                                // option is chosen.
                                if (_configData._headerData.GetCMDTValue(CYRARELColNames.RoundoffBarcodeRates.ToString()).Id > 0)
                                {
                                    SetRounoffForBarcodeRates(FCols.RSP.ToString(), RSP, _configData._headerData, BodyList[i]);
                                    srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                                }
                                else
                                {
                                    BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                    BodyList[i].AssignKeyValue(FCols.RSP.ToString(), 0m);
                                }
                            }


                        }
                        else
                        {
                            SetRounoffForBarcodeRates(FCols.RSP.ToString(), RSP, _configData._headerData, BodyList[i]);
                            srpMargin = _cyrarelHelper.MRPMarginCalculation(BodyList[i].GetDecimalTValue(FCols.Rate.ToString()), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()));
                            BodyList[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), srpMargin);
                        }
                        BodyList[i].AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                        BodyList[i].AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                        // NetRSP uses the RSP just stored, so a zeroed row gets a negative Net RSP
                        // whenever the header discount is positive.
                        BodyList[i].AssignKeyValue(CYRARELColNames.NetRSP.ToString(), BodyList[i].GetDecimalTValue(FCols.RSP.ToString()) - BodyList[i].GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                    }
                }
                // Steps entered without a base size write no rows, because every stepped pass
                // needs a base Id and the flat pass needs both steps at zero.
                if (baseSize.Id == 0 && (RSPIncby > 0 || RSPDecby > 0))
                {
                    new CustomMessageBox(MessageType.Warning, "Increment, Decrement will calculate on Base size. Base Size required.").ShowDialog();
                }
                _dexph.UpdateBodySummaryData(bfd);
            }
        }

        /// <summary>
        /// Writes each row's Rate, DiscRate and Disc from the header, stepped by size with the
        /// purchase-rate steps. Unlike the price passes, there is no round-off and no positive
        /// check. A rate stepped to zero or below is stored as it is. For example, rate 15, down 10
        /// and sequences 1, 2, 3 (base) give -5, 5, 15.
        /// </summary>
        private void PRateCalculation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            var BodyList = _dexph.GetBodyDataSource(bfd);
            decimal PRateIncby = _configData._headerData.GetDecimalTValue(CYRARELColNames.PRateIncBy.ToString());
            decimal PRateDecby = _configData._headerData.GetDecimalTValue(CYRARELColNames.PRateDecBy.ToString());
            CommonMstData baseSize = _configData._headerData.GetCMDTValue(CYRARELColNames.BaseSize.ToString());

            if (BodyList != null && BodyList.Count() > 0)
            {
                int basesizeSequnece = 0;
                if (sizesList != null && sizesList.Count > 0)
                {
                    var sizesListBySelectedSize = (from x in sizesList where x.Id.Equals(baseSize.Id) select x).ToList();
                    if (sizesListBySelectedSize != null && sizesListBySelectedSize.Count > 0)
                    {
                        basesizeSequnece = sizesListBySelectedSize[0].RoleId;
                    }
                }

                decimal PRate = _configData._headerData.GetDecimalTValue(FCols.Rate.ToString());

                // The increment pass writes Rate and discount on every row. The decrement pass
                // then rewrites the base row and the rows below it.
                if (baseSize.Id > 0 && PRateIncby > 0)
                {
                    decimal totalrate = PRate;
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece > basesizeSequnece)
                        {

                            // Purchase rate uses the same cumulative ladder as MRP, with no
                            // rounding. For example, rate 200, step 10 and sizes above the base
                            // give 210, 220, and so on.
                            totalrate = totalrate + PRateIncby;
                            BodyList[i].AssignKeyValue(FCols.Rate.ToString(), totalrate);

                        }
                        else if (!(itemSequnece > basesizeSequnece))
                        {
                            BodyList[i].AssignKeyValue(FCols.Rate.ToString(), PRate);
                        }
                        // The header discount rate and amount are copied unchanged to every row,
                        // whatever that row's stepped rate is.
                        BodyList[i].AssignKeyValue(FCols.DiscRate.ToString(), _configData._headerData.GetDecimalTValue(FCols.DiscRate.ToString()));
                        BodyList[i].AssignKeyValue(FCols.Disc.ToString(), _configData._headerData.GetDecimalTValue(FCols.Disc.ToString()));

                    }
                }

                if (baseSize.Id > 0 && PRateDecby > 0)
                {
                    decimal totalDecRate = PRate;
                    // Rows above the base are skipped for Rate here, yet they still get the
                    // discount fields, because those assignments sit outside the branches.
                    for (int i = BodyList.Count() - 1; BodyList.Count() > i; i--)
                    {
                        if (i < 0)
                        {
                            break;
                        }

                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        // A backward walk, as in the MRP pass, so the size nearest below the base
                        // is the first to drop.
                        if (itemSequnece < basesizeSequnece)
                        {
                            totalDecRate = totalDecRate - PRateDecby;
                            BodyList[i].AssignKeyValue(FCols.Rate.ToString(), totalDecRate);
                        }
                        else if (itemSequnece == basesizeSequnece)
                        {
                            BodyList[i].AssignKeyValue(FCols.Rate.ToString(), PRate);
                        }
                        BodyList[i].AssignKeyValue(FCols.DiscRate.ToString(), _configData._headerData.GetDecimalTValue(FCols.DiscRate.ToString()));
                        BodyList[i].AssignKeyValue(FCols.Disc.ToString(), _configData._headerData.GetDecimalTValue(FCols.Disc.ToString()));
                    }
                }

                // The flat pass writes every row with the header rate and discount, even when a
                // base size is set.
                if (PRateIncby == 0 && PRateDecby == 0)
                {
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        BodyList[i].AssignKeyValue(FCols.Rate.ToString(), PRate);
                        BodyList[i].AssignKeyValue(FCols.DiscRate.ToString(), _configData._headerData.GetDecimalTValue(FCols.DiscRate.ToString()));
                        BodyList[i].AssignKeyValue(FCols.Disc.ToString(), _configData._headerData.GetDecimalTValue(FCols.Disc.ToString()));

                    }
                }
                // Only the warning appears when steps are set without a base size. No row Rate is
                // changed.
                if (baseSize.Id == 0 && (PRateIncby > 0 || PRateDecby > 0))
                {
                    new CustomMessageBox(MessageType.Warning, "Increment, Decrement will calculate on Base size. Base Size required.").ShowDialog();
                }
                _dexph.UpdateBodySummaryData(bfd);
            }
        }
        /// <summary>
        /// Writes each row's PCost using the same purchase-rate steps and the same sequence logic
        /// as PRateCalculation. Because of this, wherever both passes wrote a row, its PCost equals
        /// its Rate less the header Disc. For example, row Rate 210 with header Disc 20 gives PCost
        /// 190.
        /// </summary>
        private void PCostCalculation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            var BodyList = _dexph.GetBodyDataSource(bfd);
            decimal PRateIncby = _configData._headerData.GetDecimalTValue(CYRARELColNames.PRateIncBy.ToString());
            decimal PRateDecby = _configData._headerData.GetDecimalTValue(CYRARELColNames.PRateDecBy.ToString());
            CommonMstData baseSize = _configData._headerData.GetCMDTValue(CYRARELColNames.BaseSize.ToString());

            if (BodyList != null && BodyList.Count() > 0)
            {
                int basesizeSequnece = 0;
                if (sizesList != null && sizesList.Count > 0)
                {
                    var sizesListBySelectedSize = (from x in sizesList where x.Id.Equals(baseSize.Id) select x).ToList();
                    if (sizesListBySelectedSize != null && sizesListBySelectedSize.Count > 0)
                    {
                        basesizeSequnece = sizesListBySelectedSize[0].RoleId;
                    }
                }

                // Cost starts from the header rate less the header discount amount, then follows
                // the purchase-rate step settings. For example, rate 200, discount 20 and step 10
                // give 180 at the base and 190 for the next size up.
                decimal PRate = _configData._headerData.GetDecimalTValue(FCols.Rate.ToString()) - _configData._headerData.GetDecimalTValue(FCols.Disc.ToString());

                // The increment pass sets PCost on every row. The decrement pass then rewrites the
                // base row and the rows below it from the discounted base.
                if (baseSize.Id > 0 && PRateIncby > 0)
                {
                    decimal totalrate = PRate;
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece > basesizeSequnece)
                        {

                            totalrate = totalrate + PRateIncby;
                            BodyList[i].AssignKeyValue(CYRARELColNames.PCost.ToString(), totalrate);

                        }
                        else if (!(itemSequnece > basesizeSequnece))
                        {
                            BodyList[i].AssignKeyValue(CYRARELColNames.PCost.ToString(), PRate);
                        }

                    }
                }

                // Values stepped below zero are stored as they are, as in the Rate pass. No
                // rounding helper is involved.
                if (baseSize.Id > 0 && PRateDecby > 0)
                {
                    decimal totalDecRate = PRate;
                    for (int i = BodyList.Count() - 1; BodyList.Count() > i; i--)
                    {
                        if (i < 0)
                        {
                            break;
                        }

                        decimal itemSequnece = 0;
                        var itemSizelist = (from x in sizesList where x.Id.Equals(BodyList[i].GetCMDTValue(FCols.Size.ToString()).Id) select x).ToList();
                        if (itemSizelist != null && itemSizelist.Count > 0)
                        {
                            itemSequnece = itemSizelist[0].RoleId;
                        }
                        if (itemSequnece < basesizeSequnece)
                        {
                            totalDecRate = totalDecRate - PRateDecby;
                            BodyList[i].AssignKeyValue(CYRARELColNames.PCost.ToString(), totalDecRate);
                        }
                        else if (itemSequnece == basesizeSequnece)
                        {
                            BodyList[i].AssignKeyValue(CYRARELColNames.PCost.ToString(), PRate);
                        }
                    }
                }

                // With no steps, every row's PCost is the header rate less the header discount.
                if (PRateIncby == 0 && PRateDecby == 0)
                {
                    for (int i = 0; BodyList.Count() > i; i++)
                    {
                        BodyList[i].AssignKeyValue(CYRARELColNames.PCost.ToString(), PRate);

                    }
                }
                if (baseSize.Id == 0 && (PRateIncby > 0 || PRateDecby > 0))
                {
                    new CustomMessageBox(MessageType.Warning, "Increment, Decrement will calculate on Base size. Base Size required.").ShowDialog();
                }
                _dexph.UpdateBodySummaryData(bfd);
            }
        }
        /// <summary>
        /// Writes a rate into one row field, shaped by the header's barcode round-off choice. Only
        /// positive values are written, so a zero or negative stepped price leaves whatever the row
        /// already held. With no round-off key in the header, the default CommonMstData falls to
        /// the default branch and the value is stored unrounded.
        /// </summary>
        private void SetRounoffForBarcodeRates(string finalAmountMenmber, decimal beforeRoundOffValue, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            if (beforeRoundOffValue > 0)
            {
                CommonMstData cm = new CommonMstData();
                // The round-off choice is read only when the header holds that key. Otherwise cm
                // keeps Id 0.
                if (headerData._MyDict.ContainsKey(CYRARELColNames.RoundoffBarcodeRates.ToString()))
                    cm = headerData.GetCMDTValue(CYRARELColNames.RoundoffBarcodeRates.ToString());
                decimal roundOffresult = 0;
                // The choice is matched by Id against the FOtherTabs values cast to long. An Id
                // that matches none of them stores the value unrounded.
                switch (cm.Id)
                {
                    // Roundoff Up To 10.
                    case (long)FOtherTabs.RequireRoundoffUpTo10:
                        // The value goes through double and comes back as a whole number, so
                        // fractions are lost. For example, 512.40 becomes 510.
                        roundOffresult = Convert.ToDecimal(RoundOffToTen(Convert.ToDouble(beforeRoundOffValue)));
                        rowData.AssignKeyValue(finalAmountMenmber, roundOffresult);
                        break;
                    // Roundoff Up To 5.
                    case (long)FOtherTabs.RequireRoundoffUpTo5:
                        // The five rule works on the decimal directly. For example, 512 gives
                        // quotient 102, which is even, and so stores 515.
                        roundOffresult = Convert.ToDecimal(RoundOffToFive(beforeRoundOffValue));
                        rowData.AssignKeyValue(finalAmountMenmber, roundOffresult);
                        break;
                    // Roundoff Up To 9.
                    case (long)FOtherTabs.RequireRoundoffUpTo9:
                        roundOffresult = Convert.ToDecimal(RoundOffToNine(Convert.ToDouble(beforeRoundOffValue)));
                        // The up-to-9 result is already a whole number, so Floor only turns it
                        // back into a decimal with no fraction.
                        rowData.AssignKeyValue(finalAmountMenmber, System.Math.Floor(roundOffresult));
                        break;
                    default:
                        // Default branch, taken when no round-off is chosen. The value is stored
                        // exactly, fraction included.
                        rowData.AssignKeyValue(finalAmountMenmber, beforeRoundOffValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Rounds to the nearest figure ending in 9. The tenth is pushed up by 0.6, so any
        /// remainder of 4 or more goes to the next ten. For example, 123 gives 12.3 + 0.6 = 12.9,
        /// which truncates to 12 and returns 119. 125 gives 13.1, which truncates to 13 and returns
        /// 129. The int cast truncates, so results are only meaningful for positive input, and the
        /// caller guarantees that.
        /// </summary>
        private int RoundOffToNine(double value)
        {
            // The int cast truncates toward zero, which equals floor only for positive input.
            return (((int)((value / 10.0) + 0.6)) * 10) - 1;
        }
        /// <summary>
        /// Rounds half up to a multiple of ten. For example, 124 gives 129 / 10 = 12.9, which
        /// returns 120. 125 gives 130 / 10 = 13, which returns 130.
        /// </summary>
        private int RoundOffToTen(double value)
        {
            // Adding 5 before dividing makes the truncation act as half-up rounding to the nearest
            // ten.
            return (((int)((value + 5.0) / 10.0)) * 10);
        }
        /// <summary>
        /// Always returns an odd multiple of 5, so the result ends in 5. An even quotient moves up
        /// to the next five and an odd quotient stays. For example, 120 gives n = 24 (even) and
        /// returns 125. 123 gives n = 24 and returns 125. 127 gives n = 25 (odd) and returns 125.
        /// 131 gives n = 26 and returns 135. The result can therefore be below the input by up to
        /// almost 5 or above it by up to 5.
        /// </summary>
        private int RoundOffToFive(decimal value)
        {
            // Floor of value over 5 gives the index of the five-band that holds the value. Its
            // parity then picks the result.
            int n = Convert.ToInt32(System.Math.Floor(value / 5));
            if (n % 2 == 0)
            {
                return (n + 1) * 5;
            }
            else
            {
                return (n + 0) * 5;
            }
        }

        /// <summary>
        /// Generation replaces the whole body, so any edited rows are lost. Nothing happens unless
        /// both a from-size and a to-size are chosen. The size list fetched here is also the list
        /// the stepping passes later use for sequence lookups.
        /// </summary>
        private void DataAddToBodyProcess()
        {
            long fromSize = _configData._headerData.GetCMDTValue(CYRARELColNames.FromSize.ToString()).Id;
            long toSize = _configData._headerData.GetCMDTValue(CYRARELColNames.ToSize.ToString()).Id;

            if (fromSize > 0 && toSize > 0)
            {
                // The fetched list replaces any earlier one. Generating again with another range
                // changes the sequences that later stepping passes see.
                this.sizesList = new RGFPVAddProductsProcess().GetSizesBySequence(fromSize, toSize);
                // The header colour value is read as a list. Any other type gives null and takes
                // the no-colour branch.
                List<CommonMstData> colorslist = _configData._headerData.GetTValue(FCols.Colour.ToString()) as List<CommonMstData>;
                // An All entry in the first position is removed from the header's own colour list.
                // It is removed before the check, so choosing only All counts as no colour.
                if (colorslist != null && colorslist.Count() > 0 && colorslist[0].Name == "All")
                    colorslist.Remove(colorslist[0]);

                BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);

                // Clearing before adding keeps a second Generate from appending to the rows of the
                // first.
                _dexph.ClearBodyDataSource(bfd);
                // Rows are created per colour, then per size within each colour. For example, 2
                // colours and 5 sizes give 10 rows, and the Colour column is shown only in this
                // case.
                if (colorslist != null && colorslist.Count > 0)
                {
                    // Colour is shown only when rows carry a colour. The else branch collapses the
                    // column for rows generated without one.
                    _dexph.SetVisibilityVisibleToColumns(bfd, new string[] { FCols.Colour.ToString() });
                    for (int i = 0; i < colorslist.Count(); i++)
                    {
                        AddBodyDataToSourceUsingSizesList(bfd, colorslist[i]);
                    }
                }
                else
                {
                    _dexph.SetVisibilityCollapseToColumns(bfd, new string[] { FCols.Colour.ToString() });
                    // With no colour, a single set of size rows is added and their Colour member
                    // keeps its default.
                    AddBodyDataToSourceUsingSizesList(bfd, null);
                }
            }
        }

        /// <summary>
        /// One row per size, starting from the body's default values. Each row gets the header's
        /// quantity to fill, dimensions, prefix, number and suffix, and the calling item as its
        /// barcode.
        /// </summary>
        void AddBodyDataToSourceUsingSizesList(BFD bfd, CommonMstData colour)
        {
            if (sizesList != null && sizesList.Count > 0)
            {
                for (int i = 0; sizesList.Count() > i; i++)
                {
                    // Each row starts from the body dictionary's default values, so columns not
                    // set below keep their design defaults.
                    FTransDynamicData _fd = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    _fd.AssignKeyValue(FCols.Size.ToString(), sizesList[i]);
                    if (colour != null)
                        _fd.AssignKeyValue(FCols.Colour.ToString(), colour);
                    // Every row gets the same fill quantity, so the body total is rows times fill.
                    // For example, 2 colours, 5 sizes and fill 1 give 10, which passes OK when the
                    // total is 10.
                    _fd.AssignKeyValue(FCols.BarcodeQty.ToString(), _configData._headerData.GetDecimalTValue(CYRARELColNames.BCQtyToFill.ToString()));
                    // Barcode is added as a new member with the DirectString type, and its value
                    // is the calling row's Item.
                    _fd.AddMemberToDict(FCols.Barcode.ToString(), FDataTypes.DirectString.ToString(), _rowData.GetCMDTValue(FCols.Item.ToString()));
                    _fd.AssignKeyValue(FCols.Dimension1.ToString(), _configData._headerData.GetCMDTValue(FCols.Dimension1.ToString()));
                    _fd.AssignKeyValue(FCols.Dimension2.ToString(), _configData._headerData.GetCMDTValue(FCols.Dimension2.ToString()));
                    _fd.AssignKeyValue(FCols.Dimension3.ToString(), _configData._headerData.GetCMDTValue(FCols.Dimension3.ToString()));
                    _fd.AssignKeyValue(FCols.Dimension4.ToString(), _configData._headerData.GetCMDTValue(FCols.Dimension4.ToString()));
                    _fd.AssignKeyValue(FCols.Prefix.ToString(), _configData._headerData.GetStringTValue(FCols.Prefix.ToString()));
                    _fd.AssignKeyValue(FCols.Barcode_Number.ToString(), _configData._headerData.GetStringTValue(FCols.Barcode_Number.ToString()));
                    _fd.AssignKeyValue(FCols.Suffix.ToString(), _configData._headerData.GetStringTValue(FCols.Suffix.ToString()));
                    // The rate-setup type comes from the calling row and is stored on each
                    // generated row.
                    int priceChange = _rowData.GetIntTValue(FCols.BarcodeRateMangeType.ToString());
                    _fd.AddMemberToDict(FCols.BarcodeRateMangeType.ToString(), FDataTypes.DirectInt.ToString(), priceChange);
                    // RateManage is true for the same-rate setups and false for the per-size MRP
                    // setups. Any other setup leaves the member absent from the row.
                    if (priceChange.Equals((int)FHaveBarcodeRateSetUP.SameRateWithMRPAndEAN) || priceChange.Equals((int)FHaveBarcodeRateSetUP.SameRateWithMRPandCalculateEAN))
                    {
                        _fd.AddMemberToDict(FCols.RateManage.ToString(), FDataTypes.DirectBool.ToString(), true);
                    }
                    else if (priceChange.Equals((int)FHaveBarcodeRateSetUP.MRPDiffForEachSize) || priceChange.Equals((int)FHaveBarcodeRateSetUP.MRPSizeDiffWithSameRetailerClrDiff))
                    {
                        _fd.AddMemberToDict(FCols.RateManage.ToString(), FDataTypes.DirectBool.ToString(), false);
                    }
                    _dexph.AddItemsToSource(bfd, _fd);
                }

            }
        }


        /// <summary>
        /// Builds one label column per colour, named from the colour name with whitespace removed,
        /// so "Sky Blue" becomes SkyBlue. With no colours, a single Qty column is built. Positions
        /// continue from the given position, starting at position + 1.
        /// </summary>
        List<TransColumnPropertiesData> AddSizesToDesign(int position, string address, List<CommonMstData> colorscmdList)
        {
            List<TransColumnPropertiesData> newTransColumns = new List<TransColumnPropertiesData>();
            // gridCom collects the new column names joined by plus signs, for example Red+SkyBlue.
            string gridCom = string.Empty;
            if (colorscmdList != null && colorscmdList.Count > 0)
            {
                for (int i = 0; i < colorscmdList.Count(); i++)
                {
                    TransColumnPropertiesData tc = new TransColumnPropertiesData();
                    tc.ColumnName = (new string(colorscmdList[i].Name.Where(x => !Char.IsWhiteSpace(x)).ToArray()));
                    tc.DataType = FDataTypes.Label.ToString();
                    tc.Caption = colorscmdList[i].Name;
                    // Pre-increment gives the first new column position + 1. For example, position
                    // 4 and three colours give 5, 6 and 7.
                    tc.Position = ++position;
                    tc.Address = address;
                    tc.Width = 100;
                    if (string.IsNullOrEmpty(gridCom))
                        gridCom = tc.ColumnName;
                    else
                        gridCom = gridCom + "+" + tc.ColumnName;
                    newTransColumns.Add(tc);
                }
            }
            else
            {
                TransColumnPropertiesData tc = new TransColumnPropertiesData();
                // With no colours, the single column is BarcodeQty, captioned Qty.
                tc.ColumnName = FCols.BarcodeQty.ToString();
                tc.DataType = FDataTypes.Label.ToString();
                tc.Caption = "Qty";
                tc.Position = ++position;
                tc.Address = address;
                tc.Width = 100;
                if (string.IsNullOrEmpty(gridCom))
                    gridCom = tc.ColumnName;
                else
                    gridCom = gridCom + "+" + tc.ColumnName;
                newTransColumns.Add(tc);
            }
            return newTransColumns;
        }
        /// <summary>
        /// Focus-loss hook. A header field edit recomputes the header fields that depend on it.
        /// Body edits are passed to the base handler only. Body summaries are refreshed in both
        /// cases.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // The grid is fetched first so the summary refresh at the end can run on every path,
            // including a null columnData.
            BFD bfd = _fdh.GetBFD(FTabs.BCAddProducts.ToString(), this._configData);
            // BCAddProducts HeaderChanges Calculations.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    // Header recalculation also needs a non-null rowData, because several cases
                    // pass it to CalculateAmountsByMargins.
                    if (rowData != null)
                    {
                        // Margins on header edits are measured from the header Rate itself, not
                        // from Rate less discount.
                        decimal balMargin = _configData._headerData.GetDecimalTValue(FCols.Rate.ToString());
                        decimal PCost = _configData._headerData.GetDecimalTValue(FCols.Rate.ToString());
                        switch (columnData.ColumnName)
                        {
                            // Header cost is rewritten first, so CalculateAmountsByMargins works
                            // from the new rate.
                            case "Rate":
                                // Header cost is rate less discount amount, or zero when the rate
                                // is not positive.
                                if (_configData._headerData.GetDecimalTValue(FCols.Rate.ToString()) > 0)
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.PCost.ToString(), _configData._headerData.GetDecimalTValue(FCols.Rate.ToString()) - _configData._headerData.GetDecimalTValue(FCols.Disc.ToString()));
                                else
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.PCost.ToString(), 0m);


                                _cyrarelHelper.CalculateAmountsByMargins(rowData);

                                break;
                            case "MRP":
                                // The margin is measured from the header Rate. Net RSP is
                                // refreshed even though RSP did not change.
                                decimal MrpMargin = _cyrarelHelper.MRPMarginCalculation(PCost, _configData._headerData.GetDecimalTValue(FCols.MRP.ToString()));
                                _configData._headerData.AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), MrpMargin);
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                                break;
                            case "MRPMargin":
                                decimal mrpMarg = _configData._headerData.GetDecimalTValue(CYRARELColNames.MRPMargin.ToString());
                                if (mrpMarg > 0 && PCost > 0)
                                {
                                    // Marked-up price equals cost plus the margin percent. For
                                    // example, cost 200 at 25% gives 250. A zero margin or zero
                                    // cost sets MRP to 0.
                                    decimal calRate = PCost + ((PCost * mrpMarg) / 100);
                                    _configData._headerData.AssignKeyValue(FCols.MRP.ToString(), calRate);
                                }
                                else
                                    _configData._headerData.AssignKeyValue(FCols.MRP.ToString(), 0m);
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));

                                break;

                            // RSP uses RSPMarginCalculation and the MRP ceiling. For example, MRP
                            // 500 with RSP 520 zeroes both RSP and its margin, while RSP 450 keeps
                            // RSP and sets the margin from the header Rate.
                            case "RSP":
                                decimal rspMarginCost = 0;
                                if (_configData._headerData.GetDecimalTValue(FCols.MRP.ToString()) > 0)
                                {
                                    if (_configData._headerData.GetDecimalTValue(FCols.MRP.ToString()) >= _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()))
                                    {
                                        rspMarginCost = _cyrarelHelper.RSPMarginCalculation(PCost, _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()));
                                        _configData._headerData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), rspMarginCost);
                                    }
                                    else
                                    {
                                        _configData._headerData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                        _configData._headerData.AssignKeyValue(FCols.RSP.ToString(), 0m);
                                    }
                                }
                                else
                                {
                                    rspMarginCost = _cyrarelHelper.RSPMarginCalculation(PCost, _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()));
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), rspMarginCost);
                                }
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));

                                break;
                            // The local named disc holds the header RSP, the base for the discount
                            // percent. A rate of 100 or more gives a discount of at least the RSP
                            // and so stores 0.
                            case "RSPDiscRate":
                                decimal disc = _configData._headerData.GetDecimalTValue(FCols.RSP.ToString());
                                decimal discRate = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString());
                                if (disc > 0)
                                {
                                    decimal discCal = (discRate * disc) / 100;
                                    // A discount that would reach or exceed the RSP is replaced by
                                    // 0. For example, 10% of 300 gives 30, and Net RSP becomes
                                    // 270. When RSP is not positive, the old discount is left as
                                    // it is.
                                    if (discCal < disc)
                                        _configData._headerData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), discCal);
                                    else
                                        _configData._headerData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), 0m);
                                }
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));

                                break;
                            // The rate is derived from the amount and the RSP, the reverse of the
                            // RSPDiscRate case. Net RSP is recomputed from the resulting amount.
                            case "RSPDisc":
                                decimal rspDR = _cyrarelHelper.RSPDiscRateCalculation(_configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()));
                                _configData._headerData.AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), rspDR);
                                // A zero rate from the helper also clears the entered discount, so
                                // the amount and the rate stay consistent.
                                if (rspDR == 0)
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), 0m);
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                                break;
                            // Cost is recomputed only when the rate is positive. For example, rate
                            // 200 at 10% gives Disc 20 and PCost 180. CalculateAmountsByMargins
                            // runs either way.
                            case "DiscRate":
                                // The variable named MRP holds the header purchase rate. The
                                // discount percent applies to the purchase rate.
                                decimal MRP = _configData._headerData.GetDecimalTValue(FCols.Rate.ToString());
                                decimal DRate = _configData._headerData.GetDecimalTValue(FCols.DiscRate.ToString());
                                if (MRP > 0)
                                {
                                    decimal disRate = (DRate * MRP) / 100;
                                    if (disRate < MRP)
                                        _configData._headerData.AssignKeyValue(FCols.Disc.ToString(), disRate);
                                    else
                                        _configData._headerData.AssignKeyValue(FCols.Disc.ToString(), 0m);
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.PCost.ToString(), _configData._headerData.GetDecimalTValue(FCols.Rate.ToString()) - _configData._headerData.GetDecimalTValue(FCols.Disc.ToString()));
                                }
                                _cyrarelHelper.CalculateAmountsByMargins(rowData);
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));

                                break;
                            // The purchase discount is turned into a rate with the same helper the
                            // RSP discount uses, against the header Rate. CalculatePCost then
                            // rewrites the cost from rate and discount.
                            case "Disc":
                                decimal discRate1 = _cyrarelHelper.RSPDiscRateCalculation(_configData._headerData.GetDecimalTValue(FCols.Disc.ToString()), _configData._headerData.GetDecimalTValue(FCols.Rate.ToString()));
                                _configData._headerData.AssignKeyValue(FCols.DiscRate.ToString(), discRate1);
                                if (discRate1 == 0)
                                    _configData._headerData.AssignKeyValue(FCols.Disc.ToString(), 0m);

                                _cyrarelHelper.CalculatePCost(_configData._headerData, _configData._headerData.GetDecimalTValue(FCols.Rate.ToString()), _configData._headerData.GetDecimalTValue(FCols.Disc.ToString()), _configData);
                                _cyrarelHelper.CalculateAmountsByMargins(rowData);
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));

                                break;
                            // The RSP follows cost plus margin percent, capped by a positive MRP.
                            // For example, rate 200 and margin 30 give 260, which is kept under
                            // MRP 300 and zeroed under MRP 250.
                            case "RSPMargin":
                                decimal srpMargin = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPMargin.ToString());
                                if (srpMargin > 0 && PCost > 0)
                                {
                                    decimal sPercentage = PCost + ((PCost * srpMargin) / 100);
                                    if (_configData._headerData.GetDecimalTValue(FCols.MRP.ToString()) > 0)
                                    {
                                        // A margin that would push RSP above a set MRP zeroes both
                                        // RSP and the margin instead of capping them.
                                        if (_configData._headerData.GetDecimalTValue(FCols.MRP.ToString()) >= sPercentage)
                                            _configData._headerData.AssignKeyValue(FCols.RSP.ToString(), sPercentage);
                                        else
                                        {
                                            _configData._headerData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                            _configData._headerData.AssignKeyValue(FCols.RSP.ToString(), 0m);
                                        }
                                    }
                                    else
                                        _configData._headerData.AssignKeyValue(FCols.RSP.ToString(), sPercentage);
                                }
                                else
                                {
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0m);
                                    _configData._headerData.AssignKeyValue(FCols.RSP.ToString(), 0m);
                                }
                                _configData._headerData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSP.ToString()) - _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));

                                break;
                            // The WSP margin uses its own helper and has no MRP ceiling, unlike
                            // RSP.
                            case "WSP":
                                decimal wspMarginCost = _cyrarelHelper.WSPMarginCalculation(PCost, _configData._headerData.GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                                _configData._headerData.AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspMarginCost);
                                break;
                            // WSP uses the same cost-plus-percent formula as MRP. For example,
                            // rate 200 at 10% gives 220, and a zero margin or zero rate sets WSP
                            // to 0.
                            case "WSPMargin":
                                decimal wspMarg = _configData._headerData.GetDecimalTValue(CYRARELColNames.WSPMargin.ToString());
                                if (wspMarg > 0 && PCost > 0)
                                {
                                    decimal calRate = PCost + ((PCost * wspMarg) / 100);
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.WSP.ToString(), calRate);
                                }
                                else
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.WSP.ToString(), 0m);
                                break;
                            case "TokenRate":
                                // Token rate and token amount are mutually exclusive. Entering a
                                // positive value in one clears the other.
                                if (_configData._headerData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString()) > 0)
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), 0m);
                                break;
                            case "TokenAmt":
                                if (_configData._headerData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString()) > 0)
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.TokenRate.ToString(), 0m);
                                break;
                            default:
                                break;

                        }
                    }
                }
            }

            // Body summaries are refreshed after every focus loss, header or body.
            _dexph.UpdateBodySummaryData(bfd);
            // The base handler runs after the summary refresh, whatever the column and whatever
            // branch was taken.
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        public void GetConfigData(Object sender)
        {
            // When the configuration changes, this window closes and a new one opens for the same
            // calling row. That rebuilds the layout from the saved configuration.
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.CYRARELBarcodeAddProductWindow, _configData, this))
            {
                cwin.Close();
                // The new constructor blocks until the reopened dialog closes. Only then are its
                // configuration and dialog host copied into this instance.
                CYRARELGarmentsAddProductsWindow reopened = new CYRARELGarmentsAddProductsWindow(_rowData);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
            }
        }
        /// <summary>
        /// The config button gets the designer's default layout, without the role configuration or
        /// the window-size defaults applied at open.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(Object sender)
        {
            return new CYRARELGarmentsBarcodeAddProductsDesign(this).GetBCAddProductsColumns();
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(Object sender)
        {
            FTransFeaturesData data = new CYRARELGarmentsBarcodeAddProductsDesign(this).GetBCAddProductsColumns();
            // A restored configuration gets the same 700 by 1100 default size as a fresh open.
            data = SetWindowHeightWidth(data);
            return data;
        }
    }
}

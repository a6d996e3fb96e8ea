/*
 * Runs a size-breakdown dialog for adding products against a parent row. The constructor builds
 * the layout from RGFPVBarcodeAddProductsDesign, applies role-based screen configuration, seeds
 * the header total with the requested quantity and shows the window. While the body grid is
 * edited, LostKeyboardFocus recalculates the edited row's pricing fields (discount, cost, MRP,
 * RSP, WSP and their margins), and CheckBoxProcess copies MRP into RSP for every row when the
 * header toggle is ticked. OK closes the window only when the rows' SizeId totals add up to the
 * header quantity, and a configuration change rebuilds the window from the same constructor
 * inputs.
 */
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
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public class RGFPVAddProductsWindow : FusilBaseTrans, IFSubWindowConfig
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        /// <summary>
        /// The parent row; its FK_PVHeaderId is stamped onto each committed body row as RefTransId.
        /// </summary>
        FTransDynamicData _rowData;
        public CustomGrid mainGridPanel;
        /// <summary>
        /// _qty, _sizesList and _bodyColsList are kept only so the layout can be rebuilt with the
        /// same inputs by GetConfigData and the config buttons.
        /// </summary>
        decimal _qty;
        List<CommonMstData> _sizesList;
        List<TransColumnPropertiesData> _bodyColsList;
        CYRARELTransHelper _cyrarelHelper;
        public RGFPVAddProductsWindow(FTransDynamicData rowData, decimal qty, List<CommonMstData> sizesList, List<TransColumnPropertiesData> bodyColsList)
        {
            _rowData = rowData;
            _qty = qty;
            _sizesList = sizesList;
            _bodyColsList = bodyColsList;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            // This object is passed as the context-menu owner, so the design can attach a Delete
            // item to the body tab when this object is an IFContextMenu.
            RGFPVBarcodeAddProductsDesign config = new RGFPVBarcodeAddProductsDesign(this);
            _configData = config.GetBCAddProductsColumns(sizesList, bodyColsList); 
            // An empty functionality list replaces null before the configuration step receives the
            // layout.
            if (_configData.screenFunctionalityList == null) _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // Role-specific settings for the PV_AddProducts screen are applied over the default
            // layout for the logged-in user's role.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.PV_AddProducts, LoginUserSession._userRoleId, _configData);
            mainGridPanel = new FusilTransProcess().MainGridProcess(mainGrid);
            Design();
            // The header BCTotalQty is seeded with the requested quantity once Design has built
            // the header; OKCLickValidation later compares the size totals against this value.
            _configData._headerData.AssignKeyValue(FColumnNames.BCTotalQty.ToString(), qty);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Size Details ", false, this);
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // The handlers are attached before ShowDialog, so first-control focus and OK
            // validation are in place when the window appears.
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }
        private void cwin_Loaded(object sender, global::System.Windows.RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }
        private void Design()
        {
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        /// <summary>
        /// Treats 0 as unset, so a configuration with height 0 and width 700 ends up at 500 by 700.
        /// The argument is updated and returned, and callers reassign the result.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0) configdata.WindowHeight = 500;
            if (configdata.WindowWidth == 0) configdata.WindowWidth = 900;
            return configdata;
        }
        /// <summary>
        /// The window closes with OKClicked set only when validation passes; a failed check leaves
        /// it open after the error message.
        /// </summary>
        private void btnOk_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            if (OKCLickValidation())
            {
                cwin.OKClicked = true;
                cwin.Close();
            }
        }
        /// <summary>
        /// Sums each body row's SizeId, which the design defines as the sum of that row's size
        /// columns, and accepts only an exact match with the header BCTotalQty. For example, a
        /// quantity of 10 passes with rows of 4 and 6, while rows of 4 and 5 show the error and
        /// return false. With no rows the total is 0, so only a quantity of 0 passes.
        /// </summary>
        private bool OKCLickValidation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.AddProductTab.ToString(), _configData);
            decimal totalQ = 0;
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                totalQ += bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.SizeId.ToString());
            }
            if (_configData._headerData.GetDecimalTValue(FColumnNames.BCTotalQty.ToString()) == totalQ) return true;
            else
            {
                new CustomMessageBox(MessageType.Error, "Please Enter Valid Quantity").ShowDialog(); return false;
            }
        }
        /// <summary>
        /// Only body columns (an address starting with B) that have a non-null row are
        /// recalculated. Any non-null column, header or body, then refreshes BalanceQty, and the
        /// base handler always runs last.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            BFD bfd = _fdh.GetBFD(FTabs.AddProductTab.ToString(), _configData);
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("B"))
                {
                    if (rowData != null)
                    {
                        // pRate and mrp are both captured from PurRate on entry, before any case
                        // changes the row.
                        decimal pRate = rowData.GetDecimalTValue(FCols.PurRate.ToString());
                        decimal mrp = rowData.GetDecimalTValue(FCols.PurRate.ToString());
                        switch (columnData.ColumnName)
                        {
                            // PCost becomes PurRate minus Disc, or 0 when PurRate is not positive;
                            // PurRate 100 with Disc 5 gives 95. The margin amounts and the
                            // discount are then recalculated from the captured rate.
                            case "Rate":
                                if (rowData.GetDecimalTValue(FCols.PurRate.ToString()) > 0) 
                                    rowData.AssignKeyValue(CYRARELColNames.PCost.ToString(), (rowData.GetDecimalTValue(FCols.PurRate.ToString()) - rowData.GetDecimalTValue(FCols.Disc.ToString())));
                                else
                                    rowData.AssignKeyValue(CYRARELColNames.PCost.ToString(), 0);
                                _cyrarelHelper.CalculateAmountsByMargins(rowData);
                                DiscRateCalculation(rowData, pRate);
                                break;
                            // The margin is computed from the captured mrp and the new MRP. With
                            // the header CopyMRPToRSP toggle on, RSP follows MRP, and its margin
                            // and NetRSP are refreshed as well.
                            case "MRP":
                                decimal mrpMargin = _cyrarelHelper.MRPMarginCalculation(mrp, rowData.GetDecimalTValue(FCols.MRP.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), mrpMargin);
                                if (_configData._headerData.GetBooleanTValue(CYRARELColNames.CopyMRPToRSP.ToString()))
                                {
                                    rowData.AssignKeyValue(FCols.RSP.ToString(), rowData.GetDecimalTValue(FCols.MRP.ToString()));
                                    decimal rspMargin = _cyrarelHelper.MRPMarginCalculation(rowData.GetDecimalTValue(FCols.PurRate.ToString()), rowData.GetDecimalTValue(FCols.RSP.ToString()));
                                    rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), rspMargin);
                                    rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                }
                                break;
                            // MRP is rebuilt as the captured mrp plus the entered percentage, so
                            // 200 at 10 gives 220. A non-positive margin or base sets MRP to 0,
                            // and the RSP copy then follows as in the MRP case.
                            case "MRPMargin":
                                decimal mrpMargin1 = rowData.GetDecimalTValue(CYRARELColNames.MRPMargin.ToString());
                                if (mrpMargin1 > 0 && mrp > 0)
                                {
                                    decimal mrpPrice = mrp + ((mrp * mrpMargin1) / 100);
                                    rowData.AssignKeyValue(FCols.MRP.ToString(), mrpPrice);
                                }
                                else rowData.AssignKeyValue(FCols.MRP.ToString(), 0);
                                if (_configData._headerData.GetBooleanTValue(CYRARELColNames.CopyMRPToRSP.ToString()))
                                {
                                    rowData.AssignKeyValue(FCols.RSP.ToString(), rowData.GetDecimalTValue(FCols.MRP.ToString()));
                                    decimal rspMargin = _cyrarelHelper.MRPMarginCalculation(rowData.GetDecimalTValue(FCols.PurRate.ToString()), rowData.GetDecimalTValue(FCols.RSP.ToString()));
                                    rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), rspMargin);
                                    rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                }
                                break;
                            // When MRP is positive, an RSP above it is rejected by zeroing both
                            // RSP and RSPMargin. With no positive MRP, the margin is computed
                            // without that cap. NetRSP is refreshed in every branch.
                            case "RSP":
                                decimal margin = 0;
                                if (rowData.GetDecimalTValue(FCols.MRP.ToString()) > 0)
                                {
                                    if (rowData.GetDecimalTValue(FCols.MRP.ToString()) >= rowData.GetDecimalTValue(FCols.RSP.ToString()))
                                    {
                                        margin = _cyrarelHelper.RSPMarginCalculation(mrp, rowData.GetDecimalTValue(FCols.RSP.ToString()));
                                        rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), margin);
                                    }
                                    else
                                    {
                                        rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0);
                                        rowData.AssignKeyValue(FCols.RSP.ToString(), 0);
                                    }
                                }
                                else
                                {
                                    margin = _cyrarelHelper.RSPMarginCalculation(mrp, rowData.GetDecimalTValue(FCols.RSP.ToString()));
                                    rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), margin);

                                }
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                break;
                            // RSPDisc is the given percentage of RSP and must stay below RSP. RSP
                            // 500 at 10 gives 50 and a NetRSP of 450, while a rate of 100 or more
                            // sets RSPDisc to 0. When RSP is not positive, RSPDisc is left
                            // unchanged.
                            case "RSPDiscRate":
                                decimal rspV = rowData.GetDecimalTValue(FCols.RSP.ToString());
                                decimal rspDRate = rowData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString());
                                if (rspV > 0)
                                {
                                    decimal rspDValue = ((rspDRate * rspV) / 100);
                                    if (rspDValue < rspV)
                                        rowData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), rspDValue);
                                    else
                                        rowData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), 0);
                                }
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                break;
                            // Works the other way from RSPDiscRate: the rate is derived from the
                            // amount, and a zero rate also clears the amount before NetRSP is
                            // refreshed.
                            case "RSPDisc":
                                decimal rspDRate1 = _cyrarelHelper.RSPDiscRateCalculation(rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()), rowData.GetDecimalTValue(FCols.RSP.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), rspDRate1);
                                if (rspDRate1 == 0) rowData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), 0);
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                break;
                            // Uses the PurRate value captured on entry as the base.
                            case "DiscRate":
                                DiscRateCalculation(rowData, pRate);
                                break;
                            case "Disc":
                                // The discount rate is derived against PurRate. A zero result
                                // clears the discount before PCost and the margin-based amounts
                                // are recomputed from it.
                                decimal discRate = _cyrarelHelper.RSPDiscRateCalculation(rowData.GetDecimalTValue(FCols.Disc.ToString()), rowData.GetDecimalTValue(FCols.PurRate.ToString()));
                                rowData.AssignKeyValue(FCols.DiscRate.ToString(), discRate);
                                if (discRate == 0) rowData.AssignKeyValue(FCols.Disc.ToString(), 0);
                                _cyrarelHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.PurRate.ToString()), rowData.GetDecimalTValue(FCols.Disc.ToString()), _configData);
                                _cyrarelHelper.CalculateAmountsByMargins(rowData);
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                break;
                            // RSP is derived from the captured mrp and the margin, so 100 at 20
                            // gives 120, and is then capped by a positive MRP: with MRP 110, both
                            // RSP and RSPMargin reset to 0. A non-positive margin or base also
                            // zeroes both.
                            case "RSPMargin":
                                decimal rspMargin1 = rowData.GetDecimalTValue(CYRARELColNames.RSPMargin.ToString());
                                if (rspMargin1 > 0 && mrp > 0)
                                {
                                    decimal rsP = mrp + ((mrp * rspMargin1) / 100);
                                    if (rowData.GetDecimalTValue(FCols.MRP.ToString()) > 0)
                                    {
                                        if (rowData.GetDecimalTValue(FCols.MRP.ToString()) >= rsP)
                                            rowData.AssignKeyValue(FCols.RSP.ToString(), rsP);
                                        else
                                        {
                                            rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0);
                                            rowData.AssignKeyValue(FCols.RSP.ToString(), 0);
                                        }
                                    }
                                    else
                                        rowData.AssignKeyValue(FCols.RSP.ToString(), rsP);
                                }
                                else
                                {
                                    rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), 0);
                                    rowData.AssignKeyValue(FCols.RSP.ToString(), 0);
                                }
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                break;
                            // Only the margin is recomputed from WSP; WSP itself is not changed.
                            case "WSP":
                                decimal wspMargin1 = _cyrarelHelper.WSPMarginCalculation(mrp, rowData.GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspMargin1);
                                break;
                            // WSP is the captured mrp plus the margin percentage, so 80 at 25
                            // gives 100, and otherwise WSP is 0. Unlike RSP, no upper cap applies
                            // here.
                            case "WSPMargin":
                                decimal wspMargin = rowData.GetDecimalTValue(CYRARELColNames.WSPMargin.ToString());
                                if (wspMargin > 0 && mrp > 0)
                                {
                                    decimal wsPrice = mrp + ((mrp * wspMargin) / 100);
                                    rowData.AssignKeyValue(CYRARELColNames.WSP.ToString(), wsPrice);
                                }
                                else rowData.AssignKeyValue(CYRARELColNames.WSP.ToString(), 0);
                                break;
                            // TokenRate and TokenAmt exclude each other: a positive value in one
                            // clears the other, and a zero leaves both as they are.
                            case "TokenRate":
                                if (rowData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString()) > 0) rowData.AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), 0);
                                break;
                            case "TokenAmt":
                                if (rowData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString()) > 0) rowData.AssignKeyValue(CYRARELColNames.TokenRate.ToString(), 0);
                                break;
                        }
                    }
                }
                // BalanceQty is the header TotalQty minus CumulateQuant, so 50 and 30 give 20.
                _configData._headerData.AssignKeyValue(FColumnNames.BalanceQty.ToString(), _configData._headerData.GetDecimalTValue(FColumnNames.TotalQty.ToString())- _configData._headerData.GetDecimalTValue(FColumnNames.CumulateQuant.ToString()));
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        /// <summary>
        /// Derives Disc from DiscRate as a percentage of prate and accepts it only below prate. A
        /// rate of 10 on 200 gives 20 and a PCost of 180, while 100 or more sets Disc to 0 and
        /// PCost to the full PurRate. When prate is not positive, Disc and PCost are left as they
        /// are, but the margin amounts and NetRSP are still refreshed.
        /// </summary>
        private void DiscRateCalculation(FTransDynamicData rowData, decimal prate)
        {
            decimal disc = rowData.GetDecimalTValue(FCols.DiscRate.ToString());
            if (prate > 0)
            {
                decimal discValue = (disc * prate) / 100;
                if (discValue < prate)
                    rowData.AssignKeyValue(FCols.Disc.ToString(), discValue);
                else
                    rowData.AssignKeyValue(FCols.Disc.ToString(), 0);
                rowData.AssignKeyValue(CYRARELColNames.PCost.ToString(), (rowData.GetDecimalTValue(FCols.PurRate.ToString()) - rowData.GetDecimalTValue(FCols.Disc.ToString())));
            }
            _cyrarelHelper.CalculateAmountsByMargins(rowData);
            rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
        }
        /// <summary>
        /// Handles header checkboxes only, and unticking CopyMRPToRSP changes no rows. Ticking it
        /// copies each row's MRP into RSP and recomputes RSPMargin against PurRate. A null or empty
        /// body source is skipped, and the base handler always runs afterwards.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.AddProductTab.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "CopyMRPToRSP":
                            if (_configData._headerData.GetBooleanTValue(CYRARELColNames.CopyMRPToRSP.ToString()))
                            {
                                if (bfd.dgBody._bodyDataSource != null && bfd.dgBody._bodyDataSource.Count() > 0)
                                {
                                    for (int i = 0; bfd.dgBody._bodyDataSource.Count() > i; i++)
                                    {
                                        bfd.dgBody._bodyDataSource[i].AssignKeyValue(FCols.RSP.ToString(), bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FCols.MRP.ToString()));
                                        decimal rspMargin = _cyrarelHelper.MRPMarginCalculation(bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FCols.PurRate.ToString()), bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FCols.RSP.ToString()));
                                        bfd.dgBody._bodyDataSource[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), rspMargin);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        /// <summary>
        /// The designer commits the edited row first, and the row is then stamped with the parent's
        /// FK_PVHeaderId; a null row is returned untouched.
        /// </summary>
        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            FTransDynamicData row = _dh.RowEditEndingProcess(dg, e, bfd);
            if (row != null) row.AssignKeyValue(FColumnNames.RefTransId.ToString(), _rowData.GetCMDTValue(FColumnNames.FK_PVHeaderId.ToString()));
            return row;
        }
        /// <summary>
        /// Only a CustomMenuItem headed Delete is handled, through the designer's delete process;
        /// any other sender, including null, returns null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(item, _configData,this);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// When AssignSubWindowConfiguration reports success, the current window is closed and a
        /// new instance is built from the same constructor inputs. This instance then adopts its
        /// configuration and window.
        /// </summary>
        public void GetConfigData(object sender)
        {
            FConfigHelper ch = new FConfigHelper();
            if (ch.AssignSubWindowConfiguration(FOtherTabs.PV_AddProducts, _configData, this))
            {
                cwin.Close();
                RGFPVAddProductsWindow reopened = new RGFPVAddProductsWindow(_rowData, _qty, _sizesList, _bodyColsList);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
            }
        }

        /// <summary>
        /// Returns the default layout built with the parameterless struct, which leaves
        /// _iContextMenu null, so no Delete item is created.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData getConfigData;
            RGFPVBarcodeAddProductsDesign config = new RGFPVBarcodeAddProductsDesign();
            getConfigData = config.GetBCAddProductsColumns(_sizesList, _bodyColsList);
            return getConfigData;
        }

        /// <summary>
        /// Gives the same default layout as GetTransConfigBtnClick, with the 500 by 900 size
        /// fallback applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData getConfigData;
            RGFPVBarcodeAddProductsDesign config = new RGFPVBarcodeAddProductsDesign();
            getConfigData = config.GetBCAddProductsColumns(_sizesList, _bodyColsList);
            getConfigData = SetWindowHeightWidth(getConfigData);
            return getConfigData;
        }
    }
}

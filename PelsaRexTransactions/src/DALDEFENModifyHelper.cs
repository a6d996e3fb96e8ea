/*
 * Opens a modal window to edit one barcoded transaction row, checks the edited quantity against
 * the window's barcode grid, writes the edits back into the row and recalculates the transaction
 * totals. A caller passes the row and the transaction's config data to
 * ProcessForPurchaseModifyRowProcess or ProcessForSalesModifyRow. That method stores the config
 * and a new DALDEFENModifyRowWindow in the helper's fields, attaches the purchase or sales OK
 * handler, fills the barcode grid and shows the dialog. When the window is built, it copies the
 * row's values into its header data. On OK, the handler validates, copies the header values back
 * into the same row object, marks it modified, sets its barcode list and names, recalculates and
 * closes the window, so the row returned to the caller has been changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;

namespace PelsaRex.Transactions
{
    public struct DALDEFENModifyHelper
    {
        TalleTor.LandevelDesigner.LandevelDesignerHelper _fdh;
        FIDevExpHelper _dexph;
        /// <summary>
        /// Transaction config from the caller of either Process method; both OK handlers
        /// recalculate the summary and bill values against this config, not against the window's
        /// own config.
        /// </summary>
        FTransFeaturesData _configdata;
        /// <summary>
        /// Window opened by the latest Process call; the OK handlers and validators read its header
        /// data, row and grid through this field.
        /// </summary>
        DALDEFENModifyRowWindow modifyWin;
        /// <summary>
        /// Builds the purchase window around the caller's POrder body definition, wires the
        /// purchase OK handler, loads the barcode grid and then shows the dialog; it returns the
        /// same row instance it was given.
        /// </summary>
        public FTransDynamicData ProcessForPurchaseModifyRowProcess(List<TransColumnPropertiesData> colsList,
            FTransDynamicData rowData, string currentCellValue, IFControls ifBaseControls, FTransFeaturesData configData)
        {
            _configdata = configData;
            BFD mainbfd = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), configData);
            modifyWin = new DALDEFENModifyRowWindow(FOtherTabs.DALDEFENModifyPurchaseBarcode, colsList, rowData, ifBaseControls, currentCellValue, mainbfd,_configdata._editTransDetails.EditCatogery);
            // Attached before the dialog is shown; the handler closes the window only when
            // validation passes, so a failed check leaves the dialog open for another try.
            modifyWin._cwin._ButtonOkClickEvent += new GarlaRex.ControlFactory.FICustomWindow.ButtonOkRoutedEventHandler(this.btnPurchaseOk_Click);
            AssignModifyWindowBodyDataSource(rowData);
            modifyWin._cwin.ShowDialog();
            return rowData;
        }
        /// <summary>
        /// Loads the window's own POrder body, found through the window's config, with one grid row
        /// per barcode, but only when the row's SerialBarcode is 1, 4 or 6; any other value just
        /// calls ReadonlyModifyWindowBodyGrid with true and leaves the grid empty.
        /// </summary>
        private void AssignModifyWindowBodyDataSource(FTransDynamicData rowData)
        {
            BFD mainbfd = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), modifyWin._configData);
            if (rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(1) ||
                rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(4)||
                    rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(6))
            {
                _dexph.ReadonlyModifyWindowBodyGrid(mainbfd,false);
            List<CommonMstData> barlist = _dexph.GetBarcodeList(rowData);
            if (barlist.Count > 0)
            {
                for(int i=0;i<barlist.Count;i++)
                {
                        // Barcodes with an Id of zero or less are skipped and get no grid row.
                        if (barlist[i].Id > 0)
                        {
                        // Each grid row starts from the default values of the body dictionary
                        // before Barcode, BarcodeAvlQty and Status are set on it.
                        FTransDynamicData newrow = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(mainbfd)));
                        newrow.AssignKeyValue(FCols.Barcode.ToString(), barlist[i]);
                        // Looks up the barcode's stored record by its integer id.
                        string sql = " select * from dbo." + FTables.Barcodes.ToString() + " a " +
                                " Where a.BarcodeId IN(" + barlist[i].Id.ToString() + ")";

                        DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(sql);
                        // If the query finds a record, the available quantity comes from the first
                        // result row's Qty column and the status is Available; a null table or no
                        // rows gives Sold and leaves BarcodeAvlQty at its default. Example: id 12
                        // with a record of Qty 3 gives 3 and Available, while id 13 with no record
                        // gives Sold.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            newrow.AssignKeyValue(FCols.BarcodeAvlQty.ToString(), dt.Rows[0]["Qty"]);
                            newrow.AssignKeyValue(FCols.Status.ToString(), "Available");
                        }
                        else
                        {
                            newrow.AssignKeyValue(FCols.Status.ToString(), "Sold");
                        }
                            _dexph.AddItemsToSource(mainbfd, newrow);
                        }
                }
            }
            }
            else
            {
                _dexph.ReadonlyModifyWindowBodyGrid(mainbfd,true);
            }
        }
        /// <summary>
        /// Purchase OK handler: after validation passes, it writes the window's values into the
        /// row, then updates the transaction totals.
        /// </summary>
        private void btnPurchaseOk_Click(object sender, RoutedEventArgs e)
        {
            // Acts only when the custom window reports that OK was clicked.
            if (modifyWin != null && modifyWin._cwin.OKClicked)
            {
                // On false, the validator has already shown a message, nothing is written back and
                // the window stays open.
                if (PurchaseBarcodeCheckForEdit(modifyWin._configData, modifyWin._rowData))
                {
                    // Copies every header value of the window, including the fields the user
                    // edited, into the row by key.
                    for (int i = 0; i < modifyWin._configData._headerData._MyDict.Count; i++)
                    {
                        KeyValuePair<string, FTransValuesData> toID = modifyWin._configData._headerData._MyDict.ElementAt(i);
                        FTransValuesData x = modifyWin._configData._headerData.GetValue(toID.Key);
                        modifyWin._rowData.AssignKeyValue(toID.Key, x.TValue);
                    }
                    // Flags the row as modified with the Int value 1.
                    modifyWin._rowData.AddMemberToDict(FCols.IsModified.ToString(), FDataTypes.Int.ToString(), 1);
                    BFD mainbfd = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), modifyWin._configData);

                    int ccount = _dexph.GetDevExpGridRowsCount(mainbfd);

                    // For purchases, the barcode list comes from the row itself through
                    // GetBarcodeList; the sales handler builds it from the window grid instead.
                    List<CommonMstData> barlist = _dexph.GetBarcodeList(modifyWin._rowData);
                    modifyWin._rowData.AssignKeyValue(FCols.Barcodes.ToString(), barlist);
                    string sel = string.Empty;

                    // Joins the barcode names with commas, for example names B1, B2 and B3 give
                    // "B1,B2,B3"; because the test is on sel being empty, empty leading names add
                    // no leading comma.
                    for (int i = 0; i < barlist.Count; i++)
                    {
                        if (string.IsNullOrEmpty(sel))
                            sel = barlist[i].Name;
                        else
                            sel = sel + "," + barlist[i].Name;
                    }
                    modifyWin._rowData.AssignKeyValue(FCols.BarcodeNames.ToString(), sel); 


                    //Update summary

                    BFD mainbfd1 = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), _configdata);

                    _dexph.UpdateBodySummaryData(mainbfd1);

                    // Runs the body summary update, then the bill value before round-off, then the
                    // bill value and balance, each calculation on a fresh helper instance.
                    DALDEFENCalculationHelper ehac = new DALDEFENCalculationHelper();
                    ehac.CalculateBVBfrRoundoff(mainbfd1, _configdata);
                    ehac = new DALDEFENCalculationHelper();

                    ehac.CalculateBillValueAndBalance(_configdata);

                    modifyWin._cwin.Close();
                }
            }
        }
        /// <summary>
        /// Picks the purchase validator from the row's SerialBarcode: 1 or 4 uses the serial-number
        /// check, 6 uses the batch check, and any other value passes. The row's Qty is still the
        /// value from before the edit, because header values are copied back only after this
        /// returns true.
        /// </summary>
        private bool PurchaseBarcodeCheckForEdit(FTransFeaturesData modifyWinconfigData, FTransDynamicData rowData)
        {
            BFD mainbfd = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), modifyWinconfigData);
            List<FTransDynamicData> windBodyDataSource = _dexph.GetBodyDataSource(mainbfd).ToList();
            decimal beforeQty = rowData.GetDecimalTValue(FCols.Qty.ToString());
            if (rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(1) ||
                rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(4))
            {
                return PurchaseSerialNoBarcodeValidation(beforeQty, modifyWinconfigData._headerData, windBodyDataSource);
            }
            else if (rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(6))
            {
                return PurchaseBatchBarcodeValidation(beforeQty, modifyWinconfigData._headerData, windBodyDataSource);
            }
            return true;
            
        }
        /// <summary>
        /// Serial-number check: the edited header Qty must be above zero, at least the number of
        /// grid rows and at least the number of rows whose Status is Sold. Example: Qty 5 with 4
        /// grid rows, 2 of them Sold, passes; Qty 3 with 4 rows shows the body-count message. Each
        /// failure shows an information message and returns false.
        /// </summary>
        private bool PurchaseSerialNoBarcodeValidation(decimal beforeQty, FTransDynamicData winConfigData,
           List<FTransDynamicData> windBodyDataSource)
        {
            decimal qty = winConfigData.GetDecimalTValue(FCols.Qty.ToString());

            if (qty > 0)
            {
                decimal tempcount = Convert.ToDecimal(windBodyDataSource.Count());
                if (qty >= tempcount)
                {
                    List<FTransDynamicData> list = windBodyDataSource.Where(y => y.GetStringTValue(FCols.Status.ToString()).Equals("Sold")).ToList();
                    if (list != null && list.Count > 0)
                    {
                        if (qty >= list.Count())
                        { return true; }
                        else
                        {
                            CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to " + list.Count().ToString("0.00"));
                            cmb.ShowDialog();
                            return false;
                        }
                    }
                    else
                        return true;

                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to body data count");
                    cmb.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to 1");
                cmb.ShowDialog();
            }

            return false;
        }
        /// <summary>
        /// Batch check: qty receives the row's Qty from before the edit, and only the first grid
        /// row's BarcodeAvlQty is used. The header Qty must be above zero and strictly greater than
        /// qty minus that available amount, and an empty grid passes once the header Qty is
        /// positive. Example: a previous Qty of 10 with 3 available needs a header Qty above 7, so
        /// 8 passes and 7 fails.
        /// </summary>
        private bool PurchaseBatchBarcodeValidation(decimal qty, FTransDynamicData windowHeaderData, List<FTransDynamicData> winBodyDataSource)
        {

            decimal headerQty = windowHeaderData.GetDecimalTValue(FCols.Qty.ToString());
            if (headerQty > 0)
            {
                if (winBodyDataSource.Count > 0)
                {
                    decimal sum = winBodyDataSource[0].GetDecimalTValue(FCols.BarcodeAvlQty.ToString());
                    if (headerQty > qty - sum)
                    {
                        return true;
                    }
                    else
                    {
                        // The message shows the threshold with two decimals, for example "7.00",
                        // even though the comparison above is strict.
                        CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to " + (qty - sum).ToString("0.00"));
                        cmb.ShowDialog();
                    }
                }
                else
                    return true;
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to 1");
                cmb.ShowDialog();
            }

            return false;
        }
        /// <summary>
        /// Sales version of the purchase entry point: it builds the window with the
        /// DALDEFENModifySalesBarcode tab and attaches the sales OK handler; loading the grid and
        /// the in-place return work the same way.
        /// </summary>
        public FTransDynamicData ProcessForSalesModifyRow(List<TransColumnPropertiesData> colsList,
            FTransDynamicData rowData, string currentCellValue, IFControls ifBaseControls,FTransFeaturesData configData)
        {
            _configdata = configData;
            BFD mainbfd = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), configData);
            modifyWin = new DALDEFENModifyRowWindow(FOtherTabs.DALDEFENModifySalesBarcode, colsList, rowData, ifBaseControls, currentCellValue, mainbfd,_configdata._editTransDetails.EditCatogery);
            modifyWin._cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(this.btnSaleOk_Click);
            AssignModifyWindowBodyDataSource(rowData);
            modifyWin._cwin.ShowDialog();
            return rowData;
        }
        /// <summary>
        /// Sales OK handler: it writes back the header values and IsModified the same way as the
        /// purchase handler but differs in how it builds the barcode list and in the recalculation
        /// steps.
        /// </summary>
        private void btnSaleOk_Click(object sender, RoutedEventArgs e)
        {
            if (modifyWin != null && modifyWin._cwin.OKClicked)
            {
                if (SalesBarcodeCheckForEdit(modifyWin._configData, modifyWin._rowData))
                {
                    for (int i = 0; i < modifyWin._configData._headerData._MyDict.Count; i++)
                    {
                        KeyValuePair<string, FTransValuesData> toID = modifyWin._configData._headerData._MyDict.ElementAt(i);
                        FTransValuesData x = modifyWin._configData._headerData.GetValue(toID.Key);
                        modifyWin._rowData.AssignKeyValue(toID.Key, x.TValue);
                    }
                    modifyWin._rowData.AddMemberToDict(FCols.IsModified.ToString(), FDataTypes.Int.ToString(), 1);
                    BFD mainbfd = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), modifyWin._configData);

                    int ccount = _dexph.GetDevExpGridRowsCount(mainbfd);

                    // Builds the barcode list from the window grid, reading rows 0 to ccount - 1
                    // and tagging each barcode with that row's Status text, which is Available or
                    // Sold as set when the grid was loaded.
                    List<CommonMstData> barlist = new List<CommonMstData>();
                    for (int i = 0; i < ccount; i++)
                    {
                        FTransDynamicData dr = _dexph.GetRowDataByIndex(mainbfd, i);
                        CommonMstData cmd = dr.GetCMDTValue(FCols.Barcode.ToString());
                         cmd.Tag =dr.GetStringTValue(FCols.Status.ToString());
                        barlist.Add(cmd);
                    }
                    modifyWin._rowData.AssignKeyValue(FCols.Barcodes.ToString(), barlist);
                    // Joins the names with commas the same way as the purchase handler, for
                    // example "B1,B2".
                    string sel = string.Empty;

                    for (int i = 0; i < barlist.Count; i++)
                    {
                        if (string.IsNullOrEmpty(sel))
                            sel = barlist[i].Name;
                        else
                            sel = sel + "," + barlist[i].Name;
                    }
                    modifyWin._rowData.AssignKeyValue(FCols.BarcodeNames.ToString(), sel);

                    //Update summary

                    BFD mainbfd1 = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), _configdata);

                    _dexph.UpdateBodySummaryData(mainbfd1);

                    // Sales recalculation order: body summary, bill value before round-off, bill
                    // value, then cash and card values, each calculation on a fresh helper
                    // instance.
                    DALDEFENCalculationHelper ehac = new DALDEFENCalculationHelper();
                    ehac.CalculateBVBfrRoundoff(mainbfd1, _configdata);
                    ehac = new DALDEFENCalculationHelper();

                    ehac.CalculateBV(_configdata);
                    ehac = new DALDEFENCalculationHelper();

                    ehac.AssignCashCardValues(_configdata);

                    modifyWin._cwin.Close();
                }
               
            }
        }
        /// <summary>
        /// For sales, only SerialBarcode 1 or 4 is checked; 6 and every other value pass without a
        /// check.
        /// </summary>
        private bool SalesBarcodeCheckForEdit(FTransFeaturesData modifyWinconfigData, FTransDynamicData rowData)
        {
            BFD mainbfd = _fdh.GetBFD(((FTabs)FTabs.POrder).ToString(), modifyWinconfigData);
            List<FTransDynamicData> windBodyDataSource = _dexph.GetBodyDataSource(mainbfd).ToList();
            decimal beforeQty = rowData.GetDecimalTValue(FCols.Qty.ToString());
            if (rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(1) ||
                rowData.GetIntTValue(FCols.SerialBarcode.ToString()).Equals(4))
            {
                return SalesSerialNoBarcodeValidation(beforeQty, modifyWinconfigData._headerData, windBodyDataSource);
            }
            return true;
        }
        /// <summary>
        /// Requires the edited header Qty to equal the number of grid rows exactly. Example: with 3
        /// rows, Qty 3 passes while 2 or 4 fails; an empty grid passes only with Qty 0.
        /// </summary>
        private bool SalesSerialNoBarcodeValidation(decimal beforeQty, FTransDynamicData winConfigData,
           List<FTransDynamicData> windBodyDataSource)
        {
            decimal headerQty = winConfigData.GetDecimalTValue(FCols.Qty.ToString());
            decimal bodyQty = Convert.ToDecimal(windBodyDataSource.Count());
            if (headerQty == bodyQty)
            {
                return true;
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Qty Should be equals to body data count");
                cmb.ShowDialog();
            }
            
            return false;
            
        }
    }
    /// <summary>
    /// Modal editor for one row: a header built from the given columns and filled with the row's
    /// values, plus a Barcodes body grid. It exposes _rowData and _cwin so the helper can attach
    /// its OK handler and write the results back.
    /// </summary>
    public class DALDEFENModifyRowWindow : ZendaVan.LandevelDesigner.LandevelBaseTrans, IFSubWindowConfig
    {
        List<TransColumnPropertiesData> _colsList;
        /// <summary>
        /// The same row object the caller passed in; the helper's OK handlers write the edited
        /// values back into it.
        /// </summary>
        public FTransDynamicData _rowData;
        IFControls _ifBaseControls;
        /// <summary>
        /// Dialog host for the window; the helper attaches its OK handler to it, reads OKClicked
        /// from it and closes it.
        /// </summary>
        public FICustomWindow _cwin;
        CustomGrid mainGrid;
        CustomGrid mainGridPanel;
        string _currentCellValue;
        FOtherTabs _otEnum;
        LandevelTransDesigner _dh;
        BFD _mainbfd;
        string _editCategory;
        /// <summary>
        /// The build order matters: a default config is created first, ApplyConfiguration then
        /// replaces it for this tab and the user's role, the header and body are designed, and the
        /// window is prepared last, so its size and header values come from the final config.
        /// </summary>
        public DALDEFENModifyRowWindow(FOtherTabs otEnum, List<TransColumnPropertiesData> colsList,
            FTransDynamicData rowData, IFControls ifBaseControls, string currentCellValue, BFD mainBfd,string editcategory)
        {

            _mainbfd = mainBfd;
            _otEnum = otEnum;
            _colsList = colsList;
            _rowData = rowData;
            _ifBaseControls = ifBaseControls;
            _currentCellValue = currentCellValue;
            _editCategory = editcategory;
            mainGrid = new CustomGrid();
            mainGridPanel = new ZendaVan.LandevelDesigner.LandevelTransProcess().MainGridProcess(mainGrid);


            GetConfigData();

            _dh = new LandevelTransDesigner(ifBaseControls);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(otEnum), LoginUserSession._userRoleId, _configData);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            ModifyWindowPreparation();
            ReadonlyWindowColsByEditCatogery(editcategory);
        }

        /// <summary>
        /// Does nothing for a null or empty category; otherwise it passes each header column,
        /// together with the header data and the category, to
        /// MakeReadOnlyInventoryAndFinancialColumns.
        /// </summary>
        private void ReadonlyWindowColsByEditCatogery(string editcategory)
        {
            if (!string.IsNullOrEmpty(editcategory))
            {
                for (int i = 0; i < _configData.HeaderColsList.Count(); i++)
                {
                    new FV2DesignerHelper().MakeReadOnlyInventoryAndFinancialColumns(_configData.HeaderColsList[i],
                        _configData._headerData, editcategory);
                }
            }
        }
        public override FTransDynamicData MenuItemClick(object sender)
        {
          return  base.MenuItemClick(sender);
        }

        /// <summary>
        /// Builds the default layout and stores it in _configData as well as returning it. The
        /// header uses the given columns and the title "Modify Row " plus the current cell value,
        /// for example "Modify Row 1001". The Barcodes body is addressed as POrder, requires a
        /// footer and has no default row; its barcode, available-quantity and status columns take
        /// indexes 0, 1 and 2 from the running count.
        /// </summary>
        FTransFeaturesData GetConfigData()
        {
            _configData = new FTransFeaturesData(0);
            HFD hfd = new HFD(0);
            hfd.MaxHeaderHeight = 250;
            hfd.GridLength = 30;
            hfd.GBName = "Modify Row " + _currentCellValue;
            hfd.RowDefinitions = 0;
            hfd.ColumnDefinitions = 0;
            hfd.address = ((FTabs)FTabs.POrder).ToString();
            _configData.HeaderColsList.AddRange(_colsList);
            _configData.HfdList.Add(hfd);
            BFD bfd = new BFD(1);
            bfd.TabName = "Barcodes";

            bfd.address = ((FTabs)FTabs.POrder).ToString();
            bfd.RequiredFooter = 1;
            bfd.DontRequiredDefaultRow = 1;

            bfd.bodyColsList.Add(new FIBarcodeModify(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodeAvlQty(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodesStatus(bfd.bodyColsList.Count(), bfd.address).colData);
            _configData.BfdList.Add(bfd);
            return _configData;
        }
        /// <summary>
        /// Wraps the grid panel in a scroll viewer inside the custom window, sizes the window from
        /// the config and then loads the row's values into the header data.
        /// </summary>
        private void ModifyWindowPreparation()
        {
            CustomScrollViewer cwin = new CustomScrollViewer();
            cwin.Content = mainGridPanel;

            _cwin = new FICustomWindow(cwin, "Ok", "Close", "Modify", false, this);
            _configData = SetWindowHeightWidth(_configData);
            _cwin.Height = _configData.WindowHeight;
            _cwin.Width = _configData.WindowWidth;


             // Copies each entry of the row into the header data: a key the header already has
             // gets its value assigned, and a missing key is added with the row's data type.
             // Example: if the row has Qty and Rate and the header has only Qty, Qty is assigned
             // and Rate is added.
             for (int i = 0; i < _rowData._MyDict.Count; i++)
            {
                KeyValuePair<string, FTransValuesData> toID = _rowData._MyDict.ElementAt(i);
                if (_configData._headerData._MyDict.ContainsKey(toID.Key))
                {
                    FTransValuesData x = toID.Value;
                    _configData._headerData.AssignKeyValue(toID.Key, x.TValue);
                }
                else
                {
                    FTransValuesData x = toID.Value;
                    _configData._headerData.AddMemberToDict(toID.Key, x.DataType, x.TValue);
                }
            }
        }
        /// <summary>
        /// Fills in only dimensions that are zero: a 0 by 0 config becomes 500 high and 600 wide,
        /// and values already set are kept.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 500;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 600;
            return configdata;
        }

        /// <summary>
        /// When the sub-window configuration helper returns true, closes this window and constructs
        /// a new one from the same arguments, which runs the whole build again.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(_otEnum, _configData, this))
            {
                _cwin.Close();
                new DALDEFENModifyRowWindow(_otEnum, _colsList, _rowData, _ifBaseControls, _currentCellValue, _mainbfd,_editCategory);
            }


        }
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // The open window keeps its filled config data; a fresh default config is returned.
            FTransFeaturesData openConfigData = _configData;
            // GetConfigData reads _colsList before the next lines reassign it, so the default
            // returned here uses the current columns; later calls use the main body's columns.
            FTransFeaturesData ftfd = GetConfigData();
            _configData = openConfigData;
            _colsList = _mainbfd.bodyColsList;
            return ftfd;
        }
        /// <summary>
        /// Works like the config button handler, but also gives the returned default a size, so a
        /// zero height and width become 500 by 600.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData openConfigData = _configData;
            FTransFeaturesData ftfd = GetConfigData();
            _configData = openConfigData;
            _colsList = _mainbfd.bodyColsList;

            ftfd = SetWindowHeightWidth(ftfd);
            return ftfd;
        }
    }
}

/*
 * Runs a modal exchange dialog against a caller-supplied row. The constructor builds the column
 * configuration, applies role-specific settings and lays out the grid. It also restores any
 * earlier exchange stored on that row, then shows the window. While the dialog is open, the grid
 * raises callbacks that route into this class by address prefix ("H" for header, "B" for body) and
 * column name. Enter on the bill number triggers filling, leaving the quantity cell recalculates
 * the row, the clear button resets the grid, and the barcode button opens a barcode picker.
 * Deleting a line also deletes its composite detail rows. The OK handler validates the grid, then
 * writes the total net and the whole configuration back into the caller's row, which is how
 * results leave the dialog and how they are restored next time.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZendaVan.FusilDesigner;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Constants;
using GarlaRex;
using GarlaRex.ControlFactory;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.TransHelper;
using TalleTor.DataModel;
using TalleTor.Helpers;


namespace PelsaRex.Transactions
{
    /// <summary>
    /// Implements IFSubWindowConfig so that GetConfigData can rebuild and reopen this dialog after
    /// its configuration changes.
    /// </summary>
    public class FExchange : FusilBaseTrans, IFSubWindowConfig
    {
        /// <summary>
        /// Designer that builds the header and body controls and handles row-edit ending and row
        /// deletion for the grid.
        /// </summary>
        FusilTransDesigner _dh;
        /// <summary>
        /// Layout grid that receives the header and body controls; MainGridProcess wraps it in the
        /// frame that becomes the window content.
        /// </summary>
        CustomGrid mainGrid;
        /// <summary>
        /// Dialog window; its OKClicked flag and Close call are how the OK handler ends the dialog.
        /// </summary>
        public FICustomWindow cwin;
        /// <summary>
        /// Caller's row; the OK handler writes TotalLines and the full configuration into it, and
        /// the constructor reads a saved configuration back from it.
        /// </summary>
        FTransDynamicData _rowData;
        /// <summary>
        /// Menu item passed in by the caller; its MenuItemId scopes the voucher lookup in
        /// GetTransIdForGivenBill, and it is passed on when the dialog is reopened.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// Helper for reading and assigning body grid item sources, barcode lists and summary rows.
        /// </summary>
        FIDevExpHelper _dexph;

        public FExchange(FusilMenuItemData fmData, FTransDynamicData rowData)
        {
            _fmData = fmData;
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            FExchangeDesign ed = new FExchangeDesign(this);
            // Column definitions come from FExchangeDesign, and its functionality list is appended
            // just below.
            _configData = ed.GetExchangeCols();
            // AddRange needs a non-null list, so an empty one is created when the design returns
            // none.
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            _configData.screenFunctionalityList.AddRange(ed.GetFunctionality(_configData));
            // The role-adjusted result replaces _configData, so every later step, including header
            // and body design, works on the configuration for the logged-in user's role.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.Exchange), LoginUserSession._userRoleId, _configData);

            // Runs before the designers so that mainGrid already has its three row definitions
            // when header and body controls are placed into it.
            CustomGrid mainGridFrame = MainGridProcess();
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // These header members are registered with defaults (false, 0, 0), so later reads find
            // a key: the storage bin is read in the composite barcode process and TotalLines is a
            // header member.
            _configData._headerData.AddMemberToDict(DALDEFENColNames.ExInclusive.ToString(), FDataTypes.fBoolean.ToString(), false);
            _configData._headerData.AddMemberToDict(DALDEFENColNames.ExStorageBin.ToString(), FDataTypes.fCMDI.ToString(), 0);
            _configData._headerData.AddMemberToDict(FCols.TotalLines.ToString(), FDataTypes.fInt.ToString(), 0);
            // A previous OK stores an FTransFeaturesData under InputDynamicProperties, so
            // reopening the exchange from the same row restores its header values and body rows.
            if (rowData.GetTValue(FCols.InputDynamicProperties.ToString()) != null && rowData.GetTValue(FCols.InputDynamicProperties.ToString()) is FTransFeaturesData)
            {
                 GetExistingData((FTransFeaturesData)rowData.GetTValue(FCols.InputDynamicProperties.ToString()));
            }
            // "OK" and "Close" are the button captions and "Exchange" is the title; the last
            // argument hands this instance to the window.
            cwin = new FICustomWindow(mainGridFrame, "OK", "Close", "Exchange", false, this);
            // Size defaults are filled only where the configuration holds zero, before the window
            // dimensions are copied from it.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // Handlers are attached before ShowDialog because the modal call does not return until
            // the window closes.
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }
        /// <summary>
        /// Once the window is loaded, focus is moved to the first control defined in the
        /// configuration.
        /// </summary>
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Mutates and returns the same configuration object, replacing only zero dimensions: a
        /// height of 0 and a width of 1200 become 500 by 1200.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 500;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 900;
            return configdata;
        }

        #region RowEditEndingProcess
        /// <summary>
        /// Row-edit ending is delegated to the designer, which returns the edited row.
        /// </summary>
        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            return _dh.RowEditEndingProcess(dg, e, bfd);
        }
        #endregion RowEditEndingProcess


        #region ButtonClickEvents

        /// <summary>
        /// Reads the transaction body rows and ends the dialog only through one of two paths; if
        /// the data source is null nothing happens and the window stays open.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            BFD bfd = _fdh.GetBFD(FTabs.Transactions.ToString(), _configData);
            List<FTransDynamicData> bbBodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
            if (bbBodyDataSource != null)
            {
                if (bbBodyDataSource.Count() > 0)
                {
                    // Header validation, body validation and barcode validation run in that order,
                    // and each is reached only if the previous one passed; only a barcode failure
                    // shows a message from this method.
                    if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
                    {
                        if (new FusilTransValidationHelper().BodyValidation(_configData))
                        {
                            if (BarcodeValidation(bbBodyDataSource))
                            {
                                // TotalLines receives the sum of ExNet over all body rows: rows
                                // with ExNet 120.5 and 79.5 give 200.
                                _rowData.AssignKeyValue(FCols.TotalLines.ToString(), bbBodyDataSource.Sum(x => x.GetDecimalTValue(DALDEFENColNames.ExNet.ToString())));
                                _rowData.AssignKeyValue(FCols.InputDynamicProperties.ToString(), _configData);//added for getting the data back whenever the exchange is loaded from create bill
                                cwin.OKClicked = true;
                                cwin.Close();
                            }
                            else
                            {
                                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Mismatch of Qty and Barcodes.").ShowDialog();
                            }
                        }
                    }
                }
                else
                {
                    // An empty grid is still accepted: header and body are cleared, TotalLines is
                    // set to 0m, and the cleared configuration is stored, so a later reopen starts
                    // empty.
                    ClearButtonClickProcess();
                    _rowData.AssignKeyValue(FCols.TotalLines.ToString(), 0m);
                    _rowData.AssignKeyValue(FCols.InputDynamicProperties.ToString(), _configData);//added for getting the data back whenever the exchange is loaded from create bill
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }
        /// <summary>
        /// Builds the outer frame: the first two rows are Auto, so they size to their content, and
        /// the third row is star-sized, so it takes the remaining height.
        /// </summary>
        public CustomGrid MainGridProcess()
        {
            CustomGrid frame_Main = new CustomGrid();
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            frame_Main.Children.Add(mainGrid);
            return frame_Main;
        }

        /// <summary>
        /// Restores a saved exchange into the freshly designed configuration; only header keys
        /// present in both dictionaries are copied, so members missing from the saved data keep
        /// their defaults.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            for (int i = 0; i < _configData._headerData._MyDict.Count(); i++)
            {
                KeyValuePair<string, FTransValuesData> data = _configData._headerData._MyDict.ElementAt(i);
                if (existConfigData._headerData._MyDict.ContainsKey(data.Key))
                    _configData._headerData.AssignKeyValue(data.Key, existConfigData._headerData.GetTValue(data.Key));
            }
            // Each saved body definition that has rows is matched to the current configuration by
            // its address, and the rows are assigned to that grid with its summary refreshed;
            // saved definitions with no rows are skipped.
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int j = 0; j < existConfigData.BfdList.Count(); j++)
                {
                    ObservableCollection<FTransDynamicData> bbBodyDataSource = _dexph.GetBodyDataSource(existConfigData.BfdList[j]);
                    if (bbBodyDataSource.Count() > 0)
                    {
                        BFD bfdT = _fdh.GetBFD(existConfigData.BfdList[j].address, _configData);
                        _dexph.AssignItemSourceToDataGrid(bfdT, bbBodyDataSource);
                        _dexph.UpdateBodySummaryData(bfdT);
                    }
                }
            }
        }

        #endregion ButtonClickEvents

        #region KeyDownEvents

        /// <summary>
        /// Handles only the Return key on header columns; pressing Enter in ExBillNo runs every
        /// header column whose Tag is FusilCustomFillingData, and the method always returns 0.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e != null && e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    //Header
                    if (columnData.Address.StartsWith("H"))
                    {
                        switch (columnData.ColumnName)
                        {
                            case "ExBillNo":
                                List<TransColumnPropertiesData> fillingListColumn = _configData.HeaderColsList.Where(x => x.Tag != null && x.Tag is FusilCustomFillingData).ToList();
                                if (fillingListColumn != null && fillingListColumn.Count > 0)
                                {
                                    for (int i = 0; i < fillingListColumn.Count; i++)
                                    {
                                        // Calls base.ButtonProcess directly rather than this
                                        // class's override, so the ExClear and DALDEFEN handling
                                        // below is not triggered by these filling columns.
                                        base.ButtonProcess(sender, fillingListColumn[i], rowData);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return 0;
        }

        #endregion KeyDownEvents

        #region LostKeyboardFocus

        /// <summary>
        /// Only body columns are handled here: leaving ExQty recalculates that row's exchange
        /// values with all three flags false, and any body column leaving focus refreshes the
        /// summary, even when rowdata is null.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowdata)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("B"))
                {
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if (rowdata != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "ExQty":
                                new DALDEFENCalculationHelper().CalculateExchangeBodyValues(rowdata, _configData._headerData, false, false, false);
                                break;
                        }
                    }
                    _dexph.UpdateBodySummaryData(bfd);
                }
            }
            // The base handling always runs after the exchange-specific work.
            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }
        #endregion LostKeyboardFocus

        #region buttonclick

        /// <summary>
        /// Header ExClear clears the whole grid; body DALDEFEN opens the barcode selection for the
        /// row, and only when a row is given. The base button processing runs in every case.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowdata)
        {
            if (columnData != null)
            {
                #region Header
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "ExClear":
                            ClearButtonClickProcess();
                            break;
                    }
                }
                #endregion Header
                #region Body
                else if (columnData.Address.StartsWith("B"))
                {
                    if (rowdata != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                DALDEFENButtonClickProcess(rowdata, columnData);
                                break;
                        }
                    }
                }
                #endregion Body
            }
            return base.ButtonProcess(sender, columnData, rowdata);
        }

        /// <summary>
        /// Header is cleared before body, both through the shared helper.
        /// </summary>
        private void ClearButtonClickProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }
        /// <summary>
        /// Resolves the bill number typed in a header column to a transaction id, returning 0 on
        /// every failure after showing one matching error message.
        /// </summary>
        private long GetTransIdForGivenBill(string columnName)
        {
            long value = 0;
            string transactionBillId = _configData._headerData.GetStringTValue(columnName).Trim();
            if (!string.IsNullOrEmpty(transactionBillId))
            {
                // The bill text must split into exactly two parts, a voucher series and a serial
                // number; the series must be non-empty.
                string[] voucherDetails = new VoucherSeriesNoDisplayHelper().GetVoucherSeriesAndVoucherNoBySpliting(transactionBillId);
                if (voucherDetails != null && voucherDetails.Count() == 2)
                {
                    if (!string.IsNullOrEmpty(voucherDetails[0]))
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(voucherDetails[1]))
                            {
                                // A non-numeric serial makes Convert.ToInt32 throw, and the catch
                                // below reports "Invalid Bill Number."
                                int serialNo = Convert.ToInt32(voucherDetails[1]);
                                TransHelpers refHelper = new TransHelpers(0);
                                value = refHelper.VoucherTransIdGetting(voucherDetails[0],serialNo, _fmData.MenuItemId);
                                if (value == 0)
                                {
                                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Bill Number.").ShowDialog();
                                }
                                else
                                {
                                    // A bill already used as a linked transaction is rejected.
                                    // Otherwise it is accepted only when
                                    // VerifyTransactionNonInventoryPosting finds a row, that is a
                                    // posting with CB and WOI both 0; if none is found, the id is
                                    // reset to 0.
                                    if (VerifyLinkedTransaction(value).Equals(0))
                                    {
                                        if(VerifyTransactionNonInventoryPosting(value).Equals(0))
                                        {
                                            value = 0;
                                            new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Credit sales or without inventory sales can't be exchanged.").ShowDialog();
                                        }
                                    }
                                    else
                                    {
                                        value = 0;
                                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Exchange already completed for this bill.").ShowDialog();
                                    }
                                }
                                
                            }
                            else
                            {
                                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Voucher Number.").ShowDialog();
                            }
                        }
                        catch
                        {
                            new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Bill Number.").ShowDialog();
                        }
                    }
                    else
                    {
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Voucher Series.").ShowDialog();
                    }
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Bill Number.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Enter Bill Number.").ShowDialog();
            }
            return value;
        }        

        
        //Check, whether the delected transaction(bill) is linked to some other transaction
        public int VerifyLinkedTransaction(long transId)
        {
            // The ISNULL wrapper makes the query return 1 when a TransExecution row has this id as
            // LinkedTransId, and 0 otherwise, so the caller can test against 0.
            int transKeyValue = 0;
            string query = " Select ISNULL((Select 1 from " + FTables.TransExecution.ToString() + " Where " + FTableColumns.LinkedTransId.ToString() + " = " + transId.ToString() + "),0) as Value";
            string value = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(value))
            {
                // If parsing fails, TryParse leaves 0, so an unreadable result counts as "not
                // linked".
                Int32.TryParse(value, out transKeyValue);
                return transKeyValue;
            }
            return transKeyValue;
        }

        /// <summary>
        /// Returns 1 when a TransNumeric row exists for this transId with CB = 0 and WOI = 0; an
        /// empty result or unparsable text gives 0.
        /// </summary>
        public int VerifyTransactionNonInventoryPosting(long transId)
        {
            int transKeyValue = 0;
            string query = " select 1 from dbo." + FTables.TransNumeric.ToString() + " where TransId=" + transId.ToString() + " and CB =0 and WOI=0";
            string value = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(value))
            {
                Int32.TryParse(value, out transKeyValue);
                return transKeyValue;
            }
            return transKeyValue;
        }

        /// <summary>
        /// Opens barcode selection only for a row that has a product type above 0, a product id
        /// above 0 and ExQty of at least 1, and otherwise reports which check failed. Types other
        /// than Product and CompositeProducts pass all checks but do nothing.
        /// </summary>
        private void DALDEFENButtonClickProcess(FTransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            if (rowData.GetIntTValue(FCols.CBProductType.ToString()) > 0)
            {
                if (rowData.GetCMDTValue(FCols.Product.ToString()).Id > 0)
                {
                    if (rowData.GetDecimalTValue(DALDEFENColNames.ExQty.ToString()) >= 1)
                    {
                        switch (rowData.GetIntTValue(FCols.CBProductType.ToString()))
                        {
                            case (int)FCBTypes.Product:
                                DALDEFENBtnProductProcess(rowData);
                                break;
                            case (int)FCBTypes.CompositeProducts:
                                DALDEFENBtnCompositeProductProcess(rowData);
                                break;
                        }
                    }
                    else
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Qty should not be less than One.").ShowDialog();
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Product Should not be empty.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "This is not a barcode product.").ShowDialog();
            }
        }

        /// <summary>
        /// Any barcodes already chosen for the row are passed to the picker as its starting list.
        /// </summary>
        private void DALDEFENBtnProductProcess(FTransDynamicData rowData)
        {
            List<CommonMstData> tagList_product = new List<CommonMstData>();
            if (rowData.GetTValue(FCols.DALDEFENBarcodesList.ToString()) != null && rowData.GetTValue(FCols.DALDEFENBarcodesList.ToString()) is List<CommonMstData>)
            {
                tagList_product = rowData.GetTValue(FCols.DALDEFENBarcodesList.ToString()) as List<CommonMstData>;
            }
            // CustomWindow with customgrid
            DALDEFENSalesBarcodeDesign wc = new DALDEFENSalesBarcodeDesign(rowData, rowData.GetCMDTValue(FCols.Product.ToString()).Id, tagList_product, _configData._headerData.GetCMDTValue(FCols.RefPriceCategory.ToString()).Id, DALDEFENColNames.ExQty.ToString(), false);
            // OKClicked is read right after the picker is constructed, and the picker's cwin is
            // checked the same way this class checks its own window. On OK, the row keeps both the
            // comma-joined names (checked later by BarcodeValidationCheck) and the list itself.
            if (wc.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FCols.Barcode.ToString(), GetConatinationBarodes(wc.barcodesList));
                rowData.AssignKeyValue(FCols.DALDEFENBarcodesList.ToString(), wc.barcodesList);
            }
        }

        /// <summary>
        /// Collects the composite detail rows that share this row's product id, together with their
        /// barcodes, and opens the composite barcode picker with them and the header storage bin
        /// id.
        /// </summary>
        private void DALDEFENBtnCompositeProductProcess(FTransDynamicData rowData)
        {
            BFD bfd = _fdh.GetBFD(FTabs.CompositeSalePurchaseDetails.ToString(), _configData);
            List<FTransDynamicData> bbBodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
            if (bbBodyDataSource != null)
            {
                List<FTransDynamicData> rItemsList = bbBodyDataSource.Where(x => x.GetCMDTValue(FCols.Product.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.Product.ToString()).Id)).ToList();
                List<CommonMstData> barcodesList = new List<CommonMstData>();
                if (rItemsList != null && rItemsList.Count() > 0)
                {
                    for (int i = 0; i < rItemsList.Count(); i++)
                    {
                        // Detail rows' barcodes accumulate in order; while nothing has been
                        // gathered yet, the list is replaced by the main row's own barcodes as a
                        // fallback.
                        barcodesList.AddRange(_dexph.GetBarcodeList(rItemsList[i]));
                        if (barcodesList.Count() == 0)
                        {
                            barcodesList = _dexph.GetBarcodeList(rowData);
                        }
                    }
                }

                long storageId = _configData._headerData.GetCMDTValue(DALDEFENColNames.ExStorageBin.ToString()).Id;
                DALDEFENSalesBarcodesCompositeProductsDesign wd = new DALDEFENSalesBarcodesCompositeProductsDesign(rowData, rItemsList, barcodesList, storageId, false, FCols.Product.ToString(), DALDEFENColNames.ExCompositeProduct.ToString(), DALDEFENColNames.ExQty.ToString());

                // On OK, every detail row whose CompositeProductId matches a row returned by the
                // picker takes the main row's Quantity and that picked row's barcode string and
                // barcode list.
                if (wd.cwin.OKClicked)
                {
                    BFD bfd_bb = _fdh.GetBFD(FTabs.CompositeSalePurchaseDetails.ToString(), _configData);
                    List<FTransDynamicData> bbBodyDataSource_bb = _dexph.GetBodyDataSource(bfd_bb).ToList();
                    if (bbBodyDataSource_bb != null && bbBodyDataSource_bb.Count() > 0)
                    {
                        string bDetailsString = string.Empty;
                        for (int j = 0; j < bbBodyDataSource_bb.Count(); j++)
                        {
                            List<FTransDynamicData> selectedRow = wd._daldefenBodyDataSource.Where(x => x.GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id.Equals(bbBodyDataSource_bb[j].GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id)).ToList();
                            if (selectedRow != null && selectedRow.Count() > 0)
                            {
                                bbBodyDataSource_bb[j].AssignKeyValue(FCols.Quantity.ToString(), rowData.GetDecimalTValue(FCols.Quantity.ToString()));
                                bbBodyDataSource_bb[j].AssignKeyValue(FCols.Barcode.ToString(), selectedRow[0].GetStringTValue(FCols.Barcode.ToString()));
                                List<CommonMstData> barcodeList_bb = _dexph.GetBarcodeList(selectedRow[0]);
                                bbBodyDataSource_bb[j].AssignKeyValue(FCols.DALDEFENBarcodesList.ToString(), barcodeList_bb);
                            }
                            if (!string.IsNullOrEmpty(bDetailsString))
                                bDetailsString = bDetailsString + "," + bbBodyDataSource_bb[j].GetStringTValue(FCols.Barcode.ToString());
                            else
                                bDetailsString += bbBodyDataSource_bb[j].GetStringTValue(FCols.Barcode.ToString());
                        }
                        // The detail grid's summary is refreshed after its rows were edited in
                        // place.
                        _dexph.UpdateBodySummaryData(bfd_bb);
                    }
                }

            }

        }

        /// <summary>
        /// Joins barcode names with commas and no trailing comma: names A1, B2 and C3 give
        /// "A1,B2,C3", and an empty list gives an empty string.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string name = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    name += barcodeList[i].Name;
                }
                else
                {
                    name = name + barcodeList[i].Name + ",";
                }
            }
            return name;
        }
        #endregion buttonclick

        #region MenuItemClickEvents

        /// <summary>
        /// Only the "Delete" menu item is handled: the designer removes the row, its composite
        /// detail rows are removed next, and the deleted row is returned; anything else returns
        /// null.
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
                        FTransDynamicData deletedRow = _dh.RowDeleteProcess(item, _configData, this);
                        RowDeleteProcess(deletedRow);
                        BFD bfd = _fdh.GetBFD(item.address, _configData);
                        return deletedRow;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Cascades a deletion to the composite detail grid by removing every detail row with the
        /// same product id.
        /// </summary>
        private void RowDeleteProcess(FTransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                int tab = deletedRow.GetIntTValue(FCols.Tab.ToString());
                BFD bfd = _fdh.GetBFD(FTabs.CompositeSalePurchaseDetails.ToString(), _configData);
                ObservableCollection<FTransDynamicData> bbCompositeProductDesignDataSource = _dexph.GetBodyDataSource(bfd);
                if (bbCompositeProductDesignDataSource.Count() > 0)
                {
                    // ToList takes a copy, so removing items from the ObservableCollection inside
                    // the loop does not disturb the iteration.
                    List<FTransDynamicData> selectedRows = bbCompositeProductDesignDataSource.Where(x => x.GetCMDTValue(FCols.Product.ToString()).Id.Equals(deletedRow.GetCMDTValue(FCols.Product.ToString()).Id)).ToList();
                    if (selectedRows != null && selectedRows.Count() > 0)
                    {
                        for (int s = 0; s < selectedRows.Count(); s++)
                        {
                            // Each row is recorded in the definition's deleted-rows list before it
                            // leaves the collection.
                            new FIDevExpHelper().AddDeletedRowsListToBfd(bfd, selectedRows[s]);
                            bbCompositeProductDesignDataSource.Remove(selectedRows[s]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// When the header WOI flag is true, barcode checks are skipped entirely; otherwise every
        /// row must pass BarcodeValidationWhileOkclick.
        /// </summary>
        private bool BarcodeValidation(List<FTransDynamicData> bList)
        {
            if (!_configData._headerData.GetBooleanTValue(DALDEFENColNames.WOI.ToString()))
            {
                if (BarcodeValidationWhileOkclick(bList))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }
        //To check quantity count and barcodes count when ok is clicked.
        public bool BarcodeValidationWhileOkclick(List<FTransDynamicData> bList)
        {
            // Starts false, so a null or empty list fails; the OK handler only calls this with at
            // least one row.
            bool isvalid = false;
            if (bList != null)
            {
                for (int i = 0; i < bList.Count(); i++)
                {
                    // Rows with ExQty of zero or less, and rows of any other product type, pass.
                    // Product rows and composite rows must match their barcode counts, and the
                    // first failing row returns false at once.
                    if (bList[i].GetDecimalTValue(DALDEFENColNames.ExQty.ToString()) > decimal.Zero)
                    {
                        if (bList[i].GetIntTValue(FCols.CBProductType.ToString()).Equals((int)FCBTypes.Product))
                        {
                            if (BarcodeValidationCheck(bList[i]))
                            {
                                isvalid = true;
                            }
                            else
                                return false;
                        }
                        else if (bList[i].GetIntTValue(FCols.CBProductType.ToString()).Equals((int)FCBTypes.CompositeProducts))
                        {
                            if (BarcodeValidationCheckForComposite(bList[i]))
                            {
                                isvalid = true;
                            }
                            else
                                return false;
                        }
                        else
                            isvalid = true;
                    }
                    else
                    {
                        isvalid = true;
                    }
                }
            }
            return isvalid;
        }
        /// <summary>
        /// The Barcode text is split on commas and the count must equal ExQty exactly: "A1,B2,C3"
        /// with ExQty 3 passes, while ExQty 2.5 can never match.
        /// </summary>
        private bool BarcodeValidationCheck(FTransDynamicData rowData)
        {
            if (!string.IsNullOrEmpty((rowData.GetTValue(FCols.Barcode.ToString())).ToString()))
            {
                string[] bcdetails = (rowData.GetTValue(FCols.Barcode.ToString())).ToString().Split(',');
                if (bcdetails != null && bcdetails.Count() > 0)
                {
                    if (bcdetails.Count() == rowData.GetDecimalTValue(DALDEFENColNames.ExQty.ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// A composite row needs exactly twice ExQty entries in its barcode list, so ExQty 2 needs
        /// 4 barcodes; a missing list or a value of another type fails.
        /// </summary>
        private bool BarcodeValidationCheckForComposite(FTransDynamicData rowData)
        {
            if (rowData.GetTValue(FCols.DALDEFENBarcodesList.ToString()) != null && rowData.GetTValue(FCols.DALDEFENBarcodesList.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> bcList = rowData.GetTValue(FCols.DALDEFENBarcodesList.ToString()) as List<CommonMstData>;
                if (bcList != null)
                {
                    if (bcList.Count() == rowData.GetDecimalTValue(DALDEFENColNames.ExQty.ToString()) * 2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion MenuItemClickEvents

        #region Body Row Calculations

        /// <summary>
        /// isexisting is true only when the transaction type is TransactionEdit, and the
        /// calculation helper receives it together with this dialog's configuration.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            bool isexisting = false;
            if (transactionType.Equals(TypeOfInterface.TransactionEdit.ToString()))
                isexisting = true;
            new DALDEFENCalculationHelper().GetExchangeBodyValuesCalculations(bfd, rowData, transId, tabId, isexisting, _configData);
        }

        #endregion Body Row Calculations

        #region IFSubWindowConfig Members
        public void GetConfigData(object sender)
        {
            // Identifies this dialog to the sub-window configuration process as the Exchange entry
            // under the "Other Tabs" module.
            FusilMenuItemData menuItemData = new FusilMenuItemData();
            menuItemData.MenuItemName = FOtherTabs.Exchange.ToString();
            menuItemData.MenuItemId = Convert.ToInt32(FOtherTabs.Exchange);
            menuItemData.Module = "Other Tabs";
            // When the configuration process returns true, this window is closed and a new
            // FExchange is built with the same menu item and caller row; its constructor shows the
            // dialog again and restores any exchange previously saved on that row.
            if (new FConfigHelper().TransSubWindowConfigProcess(menuItemData, _configData, this))
            {
                cwin.Close();
                new FExchange(_fmData, _rowData);
            }
        }

        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // Returns the design defaults without the role configuration or the window size
            // defaults.
            return new FExchangeDesign(this).GetExchangeCols();
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            // Restoring returns the design defaults, with zero dimensions filled in as 500 by 900.
            FTransFeaturesData ConfigData = new FExchangeDesign(this).GetExchangeCols();
            ConfigData = SetWindowHeightWidth(ConfigData);
            return ConfigData;
        }


        #endregion
    }
}

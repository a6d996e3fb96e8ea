/*
 * A WPF sales screen builds its header and two item grids from configuration, recalculates row
 * amounts as the user edits, collects barcodes for each row through popup windows, and saves
 * everything as one batch of SQL text. The main grid (tab B1) holds the sold products. The second
 * grid (tab B2) holds the parts of composite products, each tied to its main row by RefRNo, the
 * 1-based position of that row in the main grid. IsSerialNoProduct picks the row kind: 1 keeps a
 * flat barcode list on the row, 4 keeps parts that carry their own barcodes, and any other value
 * is saved as a single stock line. Saving validates first, then joins the common transaction
 * query, the composite part inserts and the stock ledger inserts, and runs them in one call.
 * Viewing or reprinting a stored transaction rebuilds the second grid from the database and sets
 * isViewTransaction, which changes how the composite popup behaves.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Views.Designs;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ZendaVan.BriroRen.Views.Sales
{
    /// <summary>
    /// Implements the transaction, control-event and menu contracts; the host calls these members,
    /// and each one works through the shared _viewModel helpers and _configData.
    /// </summary>
    public class DALDEFENDeliveriesJSON : UserControl , ILandevelTransaction, ITransactionControls, IMenuItem
    {
        /// <summary>
        /// Menu entry data for this screen; it is passed to nearly every helper call and supplies
        /// LockDays to GettingTransactionDate.
        /// </summary>
        public TalleTor.Constants.LandevelMenuItemData FMData { get; set; }
        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Holds the helpers (_dh, _th, _fsh, _helper, _valHel), the grid panel and the current
        /// _transId that the methods below share.
        /// </summary>
        private TransDynamicViewModel _viewModel;
        /// <summary>
        /// Screen configuration: header values in _headerData plus the body tabs B1 and B2 that
        /// every grid lookup goes through.
        /// </summary>
        private GarlaRex.Helpers.TransFeaturesData _configData;
        /// <summary>
        /// Set to true by CompositeProductsFilling after a stored transaction is loaded, and set
        /// back to false after a pending setoff fills the grids; only
        /// DALDEFENBtnCompositeProductProcess reads it.
        /// </summary>
        private bool isViewTransaction = false;

        /// <summary>
        /// The order of these steps matters: the configured columns must exist before
        /// MainGridProcess, Design needs the main grid that MainGridProcess creates, and the
        /// round-off default is applied only after Design has replaced _headerData.
        /// </summary>
        public DALDEFENDeliveriesJSON(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            FMData = fmData;
            // Starts from the system-defined columns; ApplyScreenConfiguraion then returns the
            // configuration that the rest of the screen uses.
            _configData = new EHADLDesign(this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            _viewModel.MainGridProcess();
            Design();
            // Runs after Design because Design reassigns _configData._headerData, and the default
            // must be written into that new header object.
            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
            // Loading work is deferred to the Loaded event, so it runs once the control is part of
            // the visual tree.
            this.Loaded += DALDEFENDeliveriesJSON_Loaded;
        }

        /// <summary>
        /// Leaves FMData, _viewModel and _configData null, so an instance built this way can't run
        /// the transaction members that go through those fields.
        /// </summary>
        public DALDEFENDeliveriesJSON(bool forConfiguration)
        {

        }

        private void DALDEFENDeliveriesJSON_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands the full configuration to the view model once the control has loaded.
            _viewModel.ScreenLoadingProcess(_configData);
        }

        private void ProductComboBoxFocus()
        {
            // The lookup returns dynamic, so the type test below decides whether Focus is called;
            // a Product control that isn't a ComboBox is left alone.
            dynamic uiControl = _viewModel._dh.GetControlByColumnName(_viewModel._dh.GetHeaderColumnsList(_configData), FColumnNames.Product.ToString());
            if (uiControl != null && uiControl is ComboBox)
            {
                ((ComboBox)uiControl).Focus();
            }
        }

        /// <summary>
        /// Builds the visible layout: the panel becomes this control's content, then the header and
        /// body are generated into the main grid.
        /// </summary>
        private void Design()
        {
            this.Content = _viewModel.mainGridPanel;
            // The header design returns a fresh header data object, so every later read of
            // _configData._headerData sees the values bound to these controls.
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #region "Screen Specific Interface Methods"

        #region "ITransaction Methods....."

        /// <summary>
        /// Clears the screen only when the save succeeds; the result is 1 whether or not saving
        /// worked.
        /// </summary>
        public int SaveTransaction()
        {
            if (SaveProcess())
            {
                ClearProcess();
            }

            return 1;
        }

        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
        }

        public void PrintDesignTransaction()
        {
            // Opens the print layout designer in transaction mode for this menu entry.
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.transaction, _configData);
        }

        /// <summary>
        /// Printing always saves first; the print and the clear run only when SaveProcess returns
        /// true, and true is returned in every case.
        /// </summary>
        public bool PrintTransaction()
        {
            if (SaveProcess())
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }

            return true;
        }

        public bool ReprintTransaction()
        {
            long transId = 0;
            TransReprintProcess trp = new TransReprintProcess();
            // The reprint helper returns the id of the chosen transaction, or a value of 0 or
            // below when there is nothing to reprint.
            transId = trp.ReprintTransactionProcess(FMData, _configData);
            if (transId > 0)
            {
                // Rebuilds the second grid from the stored composite parts before printing, so the
                // printout includes them; this also sets isViewTransaction.
                ViewCalCulation(new TransViewProcess(), transId);
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            // Opens group-filter configuration for this screen; the argument 1 is passed through
            // unchanged.
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        /// <summary>
        /// Always reports valid; the real checks run inside ValidationOfTransaction during save.
        /// </summary>
        public bool ValidTransaction()
        {
            return true;
        }

        public void RefreshTransaction()
        {
            // Refresh and clear hand FMData to the menu helper instead of resetting the grids
            // here.
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }

        public void ClearTransaction()
        {
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }

        /// <summary>
        /// The cancel, update and import members below do no work and return 0.
        /// </summary>
        public int CancelTransaction()
        {
            return 0;
        }

        public int DeleteTransaction()
        {
            // The return value is 0 whatever the delete dialog did.
            DeleteTransactionProcess();
            return 0;
        }

        public int GenerateStatementOfTransaction()
        {
            GenerateStatementHelper gsh = new GenerateStatementHelper();
            // The statement data comes from FMData alone; no screen values are read.
            gsh.GetTransactionToReportData(FMData);
            return 0;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Returns the header Date and, through lockDays, the menu's lock-day count, so the caller
        /// can check the date against the lock window.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        public int ImportTransaction()
        {
            return 0;
        }

        public int ImportSaveTransaction()
        {
            return 0;
        }

        public int ImportCalculateTransaction()
        {
            return 0;
        }

        #endregion

        #region "ITransactionControls Methods...."

        /// <summary>
        /// Columns whose Address starts with "H" are header fields and those starting with "B" are
        /// grid cells; any other address is ignored.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                // Saves the picked date on the header data through the helper before the
                // date-driven recalculations below read it.
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        // Only the header Date column triggers recalculation: the main grid rows
                        // and then the header product values are recomputed for the new date.
                        _viewModel._fsh.PurchaseDateSelectionCalculation(bodyData, _configData._headerData);
                        _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                        break;
                }

            }
            else if (columnData.Address.StartsWith("B"))
            {
                // Finds the grid row that owns the date control; if no row is found, the date
                // isn't stored.
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
                }

            }

            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        /// <summary>
        /// Recalculates a grid row when one of its cells loses focus; header cells and a null
        /// columnData are ignored.
        /// </summary>
        public int LostKeyboardFocus(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {

                if (columnData.Address.StartsWith("B"))
                {
                    // Looks up the body tab named by the column's own Address, so the formulas and
                    // the summary use that tab's columns.
                    TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);
                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            // Each case starts the calculation chain at the value that changed.
                            // Qty and Rate run the full chain: the balance check, gross, discount,
                            // amount after discount, then taxes. DiscRate skips the gross step,
                            // and Disc starts at the amount after discount. In each case the
                            // header Inclusive flag is passed to the after-discount and tax steps.
                            case "Qty":
                            case "Rate":
                                _viewModel._fsh.BalanceQtyAndQtyValidaion(rowData);
                                _viewModel._fsh.GetGrossValue(rowData);
                                _viewModel._fsh.GetDiscValue(rowData);
                                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                break;

                            case "DiscRate":
                                _viewModel._fsh.GetDiscValue(rowData);
                                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                break;

                            case "Disc":
                                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                break;
                        }

                        // Formulas and configured functions run for every column, including ones
                        // with no case above, so derived cells stay current.
                        _viewModel._fsh.FormulaCalculation(rowData, bodyData.bodyColsList.ToArray());
                        _viewModel._helper.FunctionCalculation(bodyData.bodyColsList.ToArray(), columnData, rowData);
                    }
                    // Totals are refreshed even when no row was found for the sender.
                    _viewModel._dh.UpdateSummaryData(bodyData);
                }
            }
            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Only header combo boxes are handled; grid combo box changes return without doing
        /// anything.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            // Only a Branch or Location change runs the storage bin loading step;
                            // other header combos go straight to the function recalculation.
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;
                    }
                    // Header functions are recalculated after every header combo change, including
                    // Branch and Location.
                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                }
            }

            return 0;
        }
        public int ButtonProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                // The second grid is fetched up front because the DALDEFEN branch passes a copy of
                // its rows to the popup.
                TransBodyFeaturesData cpBodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    //popup buttons
                    if (columnData.Tag != null && columnData.Tag is LandevelCustomPendingsSetoffData)
                    {
                        TransBodyFeaturesData itemListData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                        // Adds IsSerialNoProduct with value 0 to the main grid's row template when
                        // it is absent, so rows created from pendings carry the field that the
                        // DALDEFEN button and save switch on.
                        if (!((Dictionary<string, object>)itemListData.dgBody._bodyDict).ContainsKey(FColumnNames.IsSerialNoProduct.ToString())) ((Dictionary<string, object>)itemListData.dgBody._bodyDict).Add(FColumnNames.IsSerialNoProduct.ToString(), 0);
                        // Inclusive is forced to false in the header before the pending rows are
                        // filled in.
                        _configData._headerData.AddMemberToDict(FColumnNames.Inclusive.ToString(), false);
                        new CustomPendingsSetoffHelper().CustomPendingSetoffProcess(columnData, _configData, itemListData);
                        _viewModel._dh.UpdateSummaryData(itemListData);
                        // Filling from pendings begins a new entry, so later DALDEFEN popups write
                        // their results back into the grids again.
                        isViewTransaction = false;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    TransBodyFeaturesData itemData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        // IndexOf is 0-based, so adding 1 gives the row number used as RefRNo; for
                        // example, the third row gets 3.
                        int rowindex = itemData.dgBody._bodyDataSource.IndexOf(rowData) + 1;
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                // ToList passes a snapshot of the second grid rows, so the popup
                                // filtering below doesn't enumerate the live collection.
                                DALDEFENButtonClickProcess(rowData, cpBodyData.dgBody._bodyDataSource.ToList(),rowindex);
                                break;

                        }
                    }
                }
            }
            return 0;
        }
        public int CheckBoxProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Every committed row edit reruns the view model's additional calculations over the whole
        /// configuration.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            _viewModel.CalculateAdditionalFunctionality(_configData);
            return 0;
        }

        /// <summary>
        /// The context menu action is chosen by comparing the item's Header with the literal text
        /// "Delete" or "Insert"; any other item does nothing.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null)
                {
                    if (((MenuItem)cmi).Header.Equals("Delete"))
                    {
                        // The helper removes the row from the main grid and returns it, or null;
                        // the linked parts are then removed here.
                        TransDynamicData rData = _viewModel._dh.RowDeleteProcess(cmi, _configData);
                        RowDeleteProcess(rData);
                    }
                    else if (((MenuItem)cmi).Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Removes every second grid row whose RefRNo equals the deleted row's RefRNo member; a
        /// null row or an empty second grid leaves everything unchanged.
        /// </summary>
        private void RowDeleteProcess(TransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                int refRno = deletedRow.GetIntResultOfMember(FColumnNames.RefRNo.ToString());

                TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData("B2", _configData);

                if (bodyData.dgBody._bodyDataSource.Count() > 0)
                {
                    // ToArray fixes the matches before removal starts, so the collection isn't
                    // changed while the Where is still enumerating it.
                    var deletedRows = bodyData.dgBody._bodyDataSource.Where((x) => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(refRno)).ToArray();

                    if (deletedRows != null && deletedRows.Count() > 0)
                    {
                        for (int i = 0; i < deletedRows.Count(); i++)
                        {
                            bodyData.dgBody._bodyDataSource.Remove(deletedRows[i]);
                        }
                    }
                }
            }
        }

        private void RowInsertProcess()
        {

        }

        /// <summary>
        /// Opens a barcode popup only when the row has a product (Id above 0) and a Qty of at least
        /// 1; for example, Qty 0.5 gives the warning below. With both set, an IsSerialNoProduct
        /// value other than 1 or 4 does nothing.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData,List<TransDynamicData> cpBodyDataSource,int rowindex)
        {
            if ((rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString())).Id > 0)
            {
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                {
                    switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                    {
                        case 1:
                            DALDEFENBtnProductProcess(rowData);
                            break;
                        case 4:
                            DALDEFENBtnCompositeProductProcess(rowData, cpBodyDataSource, rowindex);
                            break;
                    }
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.");
                    cmb.ShowDialog();
                }
                
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Warning, "Product Should not be empty.");
                cmb.ShowDialog();
            }

        }

        /// <summary>
        /// Serial-number rows: the popup starts from the barcodes already on the row, and on OK the
        /// chosen list and its comma-joined names replace them.
        /// </summary>
        private void DALDEFENBtnProductProcess(TransDynamicData rowData)
        {
            List<CommonMstData> cmb = new List<CommonMstData>();
            // If BarcodesList is absent or isn't a List<CommonMstData>, the popup starts with an
            // empty list.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                cmb = (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString())) as List<CommonMstData>;
            }
            // Passes the row, the product Id, the current barcodes, the header StorageBin Id and
            // the Qty column name; the last argument is passed through as true.
            DALDEFENSalesDesign daldefenWin = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, cmb, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);
            // On cancel the row is left untouched.
            if (daldefenWin.cwin.OKClicked)
            {
                rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), daldefenWin.barcodesList);
                // The display text uses the same list as BarcodesList, so the two always match
                // after OK.
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(daldefenWin.barcodesList));
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), daldefenWin.barcodesList);
            }
        }

        /// <summary>
        /// Composite rows: collects the barcodes already chosen for the parts of this product,
        /// opens the parts popup, and on OK merges the returned part rows into the second grid
        /// under this row's RefRNo.
        /// </summary>
        private void DALDEFENBtnCompositeProductProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource,int rowindex)
        {
            bool isViewMode = false;
            // Filters by product Id, not by RefRNo, so two main rows holding the same product
            // share the barcodes gathered here.
            List<TransDynamicData> filterDataSource = cpBodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
            List<CommonMstData> barcodeIdList = new List<CommonMstData>();
            if (filterDataSource != null && filterDataSource.Count() > 0)
            {
                for (int j = 0; j < filterDataSource.Count(); j++)
                {
                    if (filterDataSource[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && filterDataSource[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                    {
                        barcodeIdList.AddRange(filterDataSource[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>);
                    }
                }
            }
            // isViewMode is the opposite of isViewTransaction: true for normal entry and false
            // after a stored transaction was loaded. It goes to the popup as is.
            if (isViewTransaction) isViewMode = false;
            else isViewMode = true;
            DALDEFENSalesCompositeProductsDesign ehacpWin = new DALDEFENSalesCompositeProductsDesign(rowData, filterDataSource, barcodeIdList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id,isViewMode);
            if (ehacpWin.cwin.OKClicked)
            {
                // After a stored transaction was loaded, OK in the popup changes nothing on the
                // screen.
                if (!isViewTransaction)
                {
                    // BarcodesList on the main row holds the popup's combined list.
                    rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), ehacpWin.barcodesList);

                    GarlaRex.Helpers.TransBodyFeaturesData cpBodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

                    int cpBodyCount = cpBodyData.dgBody._bodyDataSource.Count();
                    if (cpBodyCount > 0)
                    {
                        GarlaRex.Helpers.TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
                        if (bfd.dgBody._bodyDataSource.Count() > 0)
                        {
                            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                            {
                                // Parts returned by the popup are matched to the second grid rows
                                // of this main row (same RefRNo) by CompositeProduct Id. A match
                                // copies the main row Qty and the new barcodes onto the existing
                                // row; popup rows that match no row are appended after this loop.
                                List<TransDynamicData> existingRows = ehacpWin._daldefenBodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.Equals(bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id)).ToList();
                                // A second grid row is updated only if it belongs to this main row
                                // and the popup returned a part with the same CompositeProduct Id;
                                // rows of other main rows keep their values.
                                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(rowindex) && existingRows != null && existingRows.Count() > 0)
                                {
                                    // Copies the main row quantity onto the part; for example,
                                    // main Qty 3 gives the part row Qty 3.
                                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Barcodes.ToString(), existingRows[0].GetStringResultOfMember(FColumnNames.Barcodes.ToString()));
                                    List<CommonMstData> commonMst = existingRows[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                                    // BarcodesList is replaced only when the existing row already
                                    // holds a List<CommonMstData>; otherwise only the Barcodes
                                    // text changes.
                                    if (bfd.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && bfd.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                                    {
                                        bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.BarcodesList.ToString(), commonMst);
                                    }

                                }

                                _viewModel._dh.UpdateSummaryData(cpBodyData);
                            }
                            for (int k = 0; k < ehacpWin._daldefenBodyDataSource.Count(); k++)
                            {
                                // Appends a popup part only if no row with the same RefRNo and
                                // CompositeProduct Id exists, so opening the popup again for the
                                // same row doesn't add duplicates.
                                if (!bfd.dgBody._bodyDataSource.Any(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(rowindex) && x.GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.Equals(ehacpWin._daldefenBodyDataSource[k].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id)))
                                {
                                    // Stamps the part with this row's number, so
                                    // BarcodeUpdationInDB and RowDeleteProcess can find it.
                                    ehacpWin._daldefenBodyDataSource[k].AddMemberToDict(FColumnNames.RefRNo.ToString(), rowindex);
                                    bfd.dgBody._bodyDataSource.Add(ehacpWin._daldefenBodyDataSource[k]);
                                }
                            }

                            _viewModel._dh.UpdateSummaryData(bfd);
                        }

                    }
                    else
                    {
                        // With an empty second grid, the popup rows become the whole grid; the new
                        // collection must be set as ItemsSource again because the grid still
                        // points at the old collection object.
                        cpBodyData.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<TransDynamicData>(ehacpWin._daldefenBodyDataSource);
                        for (int i = 0; i < cpBodyData.dgBody._bodyDataSource.Count(); i++)
                        {
                            cpBodyData.dgBody._bodyDataSource[i].AddMemberToDict(FColumnNames.RefRNo.ToString(), rowindex);
                        }
                        cpBodyData.dgBody.ItemsSource = cpBodyData.dgBody._bodyDataSource;
                    }
                    _viewModel._dh.UpdateSummaryData(cpBodyData);
                }
            }
        }

        /// <summary>
        /// Joins the Name of each barcode with commas and no trailing comma; for example, names A,
        /// B and C give "A,B,C", and an empty list gives an empty string.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string barcodes = string.Empty;

            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == (barcodeList.Count() - 1))
                {
                    barcodes = barcodes + (barcodeList[i].Name);
                }
                else
                {
                    barcodes = barcodes + (barcodeList[i].Name) + ",";
                }
            }

            return barcodes;
        }

        private void BalanceQtyAndQtyValidaion(TransDynamicData rowData)
        {
            // Sets Qty to 0 when it is higher than PendingBalanceQty; for example, a balance of 2
            // with Qty 5 leaves Qty 0.
            if (rowData.GetDecimalResultOfMember(FColumnNames.PendingBalanceQty.ToString()) < rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()))
            {
                rowData.AssignKeyValue(FColumnNames.Qty.ToString(), 0m);
            }
        }

        #endregion


        #region "Save Process....."

        /// <summary>
        /// Returns true only when validation passes, a transaction id exists and the combined SQL
        /// runs with an empty result; all other paths return false.
        /// </summary>
        private bool SaveProcess()
        {
            if (ValidationOfTransaction())
            {
                // _transId is read after this call, so whatever the call leaves in it decides
                // which branch runs.
                string commonQuery = _viewModel.GetTransCommonQuery(_configData, FMData);

                if (_viewModel._transId > 0)
                {
                    // The common query, the composite part inserts and the stock ledger inserts
                    // are joined in this order and sent as one text to a single execute call.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(commonQuery);

                    string cpBodyData = GetCompositeProductsBodyQuery(_viewModel._transId);
                    sb.AppendLine(cpBodyData);

                    sb.AppendLine(BarcodeUpdationInDB());

                    string returnString = new TalleTor.Helpers.GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    // A null or empty reply from the database helper counts as success; any
                    // returned text is treated as a failure and shown as a generic error.
                    if (string.IsNullOrEmpty(returnString))
                    {
                        _viewModel.GetMsgAfterSave(_configData);

                        // The SMS goes out only after a successful save, and only when the
                        // configuration enables it.
                        if (_configData.SendSMS) new SMSHelper().AdvSMSProcess(FMData, _configData);
                        return true;
                    }
                    else
                    {
                        CustomMessageBox menuMsg = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                        menuMsg.ShowDialog();
                    }
                }
                else
                {
                    // Without a transaction id nothing is sent to the database; a line is appended
                    // to TransId.Log.txt in the application folder, and the user sees no message.
                    using (StreamWriter stream = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/TransId.Log.txt"))
                    {
                        stream.WriteLine(DateTime.Now + "\t" + "TransId : " + _viewModel._transId.ToString() + "\n" + "TransId Getting Failed in Sales Invoice Screen.");
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one FCompositeProducts insert per second grid row, grouped by product. RNo
        /// restarts at 1 for each product, PRNo is the row's RefRNo and Qty is copied from the row;
        /// an empty second grid gives an empty string.
        /// </summary>
        private string GetCompositeProductsBodyQuery(long transId)
        {
            StringBuilder sb = new StringBuilder();
            GarlaRex.Helpers.TransBodyFeaturesData cpbodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
            // Products are made distinct by Id, so each product's rows are written once.
            List<CommonMstData> items = cpbodyData.dgBody._bodyDataSource.Select(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString())).GroupBy(x => x.Id).Select(g => g.First()).ToList();
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count(); i++)
                {
                    // z walks all second grid rows for each product, and j counts only the
                    // matches, so j gives the per-product RNo.
                    for (int j = 0, z = 0; z < cpbodyData.dgBody._bodyDataSource.Count(); z++)
                    {
                        if (cpbodyData.dgBody._bodyDataSource[z].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(items[i].Id))
                        {
                            j++;
                            sb.AppendLine(" Insert into dbo." + FTables.FCompositeProducts + " (TransId,RNo,PRNo,CompositeProductId,Qty) values " +
                            " ( " + transId + " , " + j + "," + cpbodyData.dgBody._bodyDataSource[z].GetIntResultOfMember(FColumnNames.RefRNo.ToString()) + "," +
                                    cpbodyData.dgBody._bodyDataSource[z].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id + "," + cpbodyData.dgBody._bodyDataSource[z].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) +
                                    ")");
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Produces the stock ledger inserts for the main grid, one row at a time; the method used
        /// depends on IsSerialNoProduct.
        /// </summary>
        private string BarcodeUpdationInDB()
        {
            StringBuilder sb = new StringBuilder();
            GarlaRex.Helpers.TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (bodyData.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
                {
                    // rno is the 1-based position in the main grid and must match the RefRNo
                    // stamped on second grid rows by the DALDEFEN button, or
                    // UpdateCompositeQtyInDataBase finds no parts for the row.
                    int rno = (i + 1);
                    if (bodyData.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1)) //serial no product
                    {
                        sb.Append(UpdateSerialNoQtyInDataBase(bodyData.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                    }
                    else if (bodyData.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                    {
                        sb.Append(UpdateCompositeQtyInDataBase(bodyData.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                    }
                    else
                    {
                        // A plain product is written as one stock line: RNo 1, PRNo set to the row
                        // number, the product Id as BarcodeId, and Qty as OutputQty. For example,
                        // row 3 with product 42 and Qty 5 gives values(transId,1,3,42,0,5,0).
                        long barcodes = bodyData.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember("Product").Id;
                        sb.AppendLine("Insert into dbo." + FTables.FStockLedger + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + _viewModel._transId + ",1," + rno + "," + barcodes + ",0," + bodyData.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + ",0)");
                    }
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Gives the second grid rows that belong to main row rno their own 1-based number cno, in
        /// grid order, and writes the barcode lines of each.
        /// </summary>
        private string UpdateCompositeQtyInDataBase(TransDynamicData transDynamicData, int rno, long transId)
        {
            StringBuilder sb = new StringBuilder();
            GarlaRex.Helpers.TransBodyFeaturesData cpBodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

            int cno = 0;
            for (int i = 0; i < cpBodyData.dgBody._bodyDataSource.Count(); i++)
            {
                // Parts are linked to their main row only by RefRNo, so parts stamped with another
                // number are skipped here.
                if (cpBodyData.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(rno))
                {
                    cno++;
                    sb.AppendLine(UpdateCompositeBarcodeDataRowWiseInDataBase(cpBodyData.dgBody._bodyDataSource[i], rno, cno, _viewModel._transId));
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Writes one stock line per barcode of a part. RNo is the barcode position, PRNo the main
        /// row, CRNo the part number, and OutputQty is 1. For example, two barcodes on part 2 of
        /// row 3 give RNo 1 and 2 with PRNo 3 and CRNo 2.
        /// </summary>
        private string UpdateCompositeBarcodeDataRowWiseInDataBase(TransDynamicData rowData, int refRno, int cRNo, long transId)
        {
            StringBuilder sb = new StringBuilder();
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                if (barList != null && barList.Count > 0)
                {
                    for (int i = 0; i < barList.Count(); i++)
                    {
                        int rno = (i + 1);
                        sb.AppendLine("Insert into dbo." + FTables.FStockLedger + " (TransId,RNo,PRNo,CRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId + "," + rno + "," + refRno + "," + cRNo + "," + barList[i].Id + ",0,1,0)");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes one stock line per barcode of a serial-number row, with RNo counting from 1, PRNo
        /// the main row number and OutputQty 1; a row with no barcode list gives an empty string.
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(TransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> commonMb = new List<CommonMstData>();
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                commonMb = (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString())) as List<CommonMstData>;
            }
            for (int i = 0; i < commonMb.Count(); i++)
            {
                int rno = (i + 1);
                sb.AppendLine("Insert into dbo." + FTables.FStockLedger + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId + "," + rno + "," + refRno + "," + commonMb[i].Id + ",0,1,0)");
            }
            return sb.ToString();
        }

        #endregion
        #region "Validation Process"
        /// <summary>
        /// Runs the checks in order and stops at the first failure: header, body, the finance or
        /// credit balance, then barcode count against Qty. Only the last two failures show a
        /// message from this method.
        /// </summary>
        public bool ValidationOfTransaction()
        {
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_viewModel._valHel.BodyValidation(_configData))
                {
                    if (ValidateTransactionRequiredFields(_configData))
                    {
                        if (BarcodeValidation())
                        {
                            return true;
                        }
                        else
                        {
                            CustomMessageBox menuMsg = new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.");
                            menuMsg.ShowDialog();
                        }
                    }
                    else
                    {
                        CustomMessageBox menuMsg = new CustomMessageBox(MessageType.Warning, "There is no balance for financing/credit bill.");
                        menuMsg.ShowDialog();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Passes the main grid to the barcode helper, which compares the barcodes with each row's
        /// quantity before saving.
        /// </summary>
        private bool BarcodeValidation()
        {
            GarlaRex.Helpers.TransBodyFeaturesData itemListData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            LandevelBarcodeHelper fbh = new LandevelBarcodeHelper();

            if (fbh.BarcodeValidationWhileSave(itemListData))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the header has IsFinance or CB set, the bill needs a positive balance; with neither
        /// set this check passes.
        /// </summary>
        private bool ValidateTransactionRequiredFields(GarlaRex.Helpers.TransFeaturesData configData)
        {
            if (_configData._headerData.GetBoolResultOfMember(FColumnNames.IsFinance.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            else if (_configData._headerData.GetBoolResultOfMember(FColumnNames.CB.ToString()))
            {
                return ValidateBalanceValue(configData);
            }

            return true;
        }

        /// <summary>
        /// Reads BalanceTotal from the _configData field rather than the parameter; exactly 0
        /// fails, so a bill with BalanceTotal 0 and IsFinance set can't be saved.
        /// </summary>
        private bool ValidateBalanceValue(GarlaRex.Helpers.TransFeaturesData configData)
        {
            if (_configData._headerData.GetDecimalResultOfMember(FColumnNames.BalanceTotal.ToString()) > 0)
            {
                return true;
            }
            return false;
        }

        #endregion
        #region "ClearProcess....."

        private void ClearProcess()
        {
            // Clears the header first and then every body grid; this runs only after a successful
            // save or print.
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        #endregion

        #region "ViewTransactionProcess........."

        private void ViewTransactionProcess()
        {
            TransViewProcess vp = new TransViewProcess();
            // The view helper lets the user pick a transaction and returns its id, or a value of 0
            // or below when none was picked.
            long transId = vp.ViewTransactionProcess(FMData, _configData);

            if (transId > 0)
            {
                ViewCalCulation(vp, transId);
            }
        }

        private void ViewCalCulation(TransViewProcess vp, long transId)
        {
            CompositeProductsFilling(vp, transId);
        }

        /// <summary>
        /// Rebuilds the second grid from the stored FCompositeProducts rows of transId. Each part
        /// is linked to the main row whose RNo equals the stored PRNo, and its barcodes are read
        /// back from the stock data.
        /// </summary>
        private void CompositeProductsFilling(TransViewProcess vp, long transId)
        {
            // Set before the grid is refilled, so any later DALDEFEN popup opens in view state and
            // doesn't write back.
            isViewTransaction = true;
            GarlaRex.Helpers.TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            GarlaRex.Helpers.TransBodyFeaturesData cpBodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

            cpBodyData.dgBody._bodyDataSource.Clear();

            DataTable dt = vp.GetDataTableByTableName(FTables.FCompositeProducts.ToString(), transId);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each part row is created from the second grid's row template, so it has the same
                // fields as rows added by the popup.
                TransDynamicData rowData = new TransDynamicData((IDictionary<string, object>)(Dictionary<string, object>)cpBodyData.dgBody._bodyDict);
                // RefRNo and RNo start at 0, so a part still has both fields when the stored
                // values are absent.
                rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                rowData.AddMemberToDict( FColumnNames.RNo.ToString(), 0);
                if (dt.Rows[i]["PRNo"] != null) rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), dt.Rows[i]["PRNo"]);
                // The product name comes from the main grid row whose RNo matches; with no match,
                // Product stays at its template value.
                TransDynamicData[] filterData = bodyData.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RNo.ToString()).Equals(rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()))).ToArray();

                if (filterData != null && filterData.Count() > 0)
                {
                    rowData.AssignKeyValue(FColumnNames.Product.ToString(), filterData[0].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                }

                if (dt.Rows[i]["CompositeProductId"] != null) rowData.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), vp.GetCommonMstData(dt.Rows[i]["CompositeProductId"].ToString()));
                if (dt.Rows[i]["Qty"] != null) rowData.AssignKeyValue(FColumnNames.Qty.ToString(), dt.Rows[i]["Qty"]);

                if (dt.Rows[i]["RNo"] != null)
                {
                    var Rno = (int)dt.Rows[i]["RNo"];
                    rowData.AssignKeyValue(FColumnNames.RNo.ToString(), Rno);

                    // Barcode names and ids are looked up by transaction, main row and part
                    // number, in the same key order used when they were saved.
                    string barcodes = new GetBarcodesInfo().GetCompositBarcodesString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), Rno, 0);
                    rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), barcodes);

                    var barcodeIdString = new GetBarcodesInfo().GetCompositBarcodesIdsString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), Rno, 0);
                    if (!String.IsNullOrEmpty(barcodeIdString))
                    {
                        List<CommonMstData> commondata = new List<CommonMstData>();
                        // Ids and names are paired by position; for example, ids "5,6" with names
                        // "X,Y" give (5,X) and (6,Y), and ids without a matching name are dropped.
                        string[] idsList = barcodeIdString.Split(',');
                        for (int j = 0; j < idsList.Count(); j++)
                        {
                            if (!string.IsNullOrEmpty(barcodes))
                            {
                                string[] barList = barcodes.Split(',');
                                if (barList.Count() > j)
                                {
                                    commondata.Add(new CommonMstData(Convert.ToInt64(idsList[j]), barList[j]));
                                }
                            }
                        }
                        rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), commondata);
                    }
                }

                cpBodyData.dgBody._bodyDataSource.Add(rowData);
            }

            // Totals are refreshed once, after all stored parts have been added.
            _viewModel._th.UpdateSummaryData(cpBodyData);
        }
        private void DeleteTransactionProcess()
        {
            // The delete helper writes its transaction id back into _viewModel._transId through
            // the out argument, using the header Date passed as text.
            GarlaRex.NewDeleteTransactionWindow cwin = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);
        }

        #endregion

        #region "ManualVoucherProcess......"

        /// <summary>
        /// Asks for a manual voucher series and number, then saves or prints with them. Save takes
        /// priority when both flags are set.
        /// </summary>
        public void ManualVoucherProcess()
        {
            ManualVoucherJSON mv = new ManualVoucherJSON("Manual Voucher", FMData);
            mv.cwin.ShowDialog();
            if (mv._data.saveClicked || mv._data.printClicked)
            {
                _viewModel.manualVoucherSeries = mv._data.VoucherSeries;
                _viewModel.manualVoucherNo = mv._data.VoucherNo;
                _viewModel.manualVoucher = true;
                // A voucher number of 0 or below skips the save or print, but the flags are still
                // reset below.
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (mv._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (mv._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }

                // The number and flag are reset after the save or print, so later saves fall back
                // to automatic numbering; manualVoucherSeries keeps its last value.
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Runs a modal exchange screen: the user enters an earlier sales bill number, that bill's lines
 * are loaded, quantities and barcodes are adjusted, and the exchange value is written back to the
 * calling row. The constructor builds the column configuration, lays out the grid, restores any
 * earlier exchange stored under the row's Ex member, and then shows the window modally, so it
 * returns only after the window closes. A bill load runs from GetTransIdForGivenBill into the
 * header, then the B1 body rows, then the B2 rows, which point back to B1 rows through RefRNo =
 * RNo. A Qty edit recomputes a fixed chain: gross, discount, GMD, assessable value, then taxes and
 * net. Every step reads and writes the shared _configData through the one DesignerHelper _dh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Views;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Implements the menu, control-event and dispose contracts so the shared designer can route
    /// events back here. Most handlers return 0 after doing their work, or without doing anything.
    /// </summary>
    public class Exchange : IMenuItem, ITransactionControls, IDisposable
    {
        /// <summary>
        /// Builds and queries the header and body tabs for this screen. It is created with this
        /// instance so its events can reach the handlers below.
        /// </summary>
        DesignerHelper _dh;
        /// <summary>
        /// Layout grid. MainGridProcess wraps it in an outer grid, and Design fills it and
        /// reassigns it with the result of BodyDesignProcess.
        /// </summary>
        CustomGrid mainGrid;
        /// <summary>
        /// Column configuration and live data for the header and both body tabs. On OK it is stored
        /// whole in the caller's row under Ex, which lets GetExistingData restore it next time.
        /// </summary>
        public TransFeaturesData _configData;
        /// <summary>
        /// Modal window that hosts the grid. Callers can read cwin.OKClicked after the constructor
        /// returns, because ShowDialog blocks until the window closes.
        /// </summary>
        public CustomWindow cwin;

        /// <summary>
        /// Menu item data. Its MenuItemId narrows the voucher lookup in GetTransIdForGivenBill.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Caller's row. It supplies TaxClass, DateyyyyMMdd and ExSalesAccount to
        /// GetSalesProductTaxes, and receives ExchangeAmount, Ex and the carried-forward totals on
        /// OK.
        /// </summary>
        TransDynamicData _rowData;
        public Exchange(LandevelMenuItemData fmData, TransDynamicData rowData)
        {
            _fmData = fmData;
            // The helper needs this instance at construction, so it is created before any design
            // or lookup call below.
            _dh = new DesignerHelper(this);

            this.mainGrid = new CustomGrid();
            _rowData = rowData;
            // Starts from the system-defined exchange columns, then applies the stored
            // configuration for the Exchange tab and the logged-in user's role. The role-specific
            // settings therefore override the defaults.
            this._configData = new SystemDefinedColumns(this).GetExchangeCols();
            this._configData = new TransConfigJSONHelper(this).ApplyConfiguration((int)FOtherTabs.Exchange, LoginUserSession._userRoleId, this._configData);
            // The outer grid is built here, before Design runs, so the three row definitions exist
            // when the header and body are placed into mainGrid.
            CustomGrid mainGridProcess = MainGridProcess();
            this.Design();


            // These three header members get defaults after Design and before GetExistingData.
            // Because GetExistingData walks every header key, any saved values for them replace
            // these defaults.
            this._configData._headerData.AddMemberToDict(FColumnNames.ExInclusive.ToString(), false);
            this._configData._headerData.AddMemberToDict(FColumnNames.ExStorageBin.ToString(), 0);
            this._configData._headerData.AddMemberToDict(FColumnNames.ExchangeAmount.ToString(), 0);

            // Restores a previous exchange only when the caller's row already holds a
            // TransFeaturesData under Ex. Any other value, or null, opens an empty screen.
            if (rowData.GetObjectResultOfMember(FColumnNames.Ex.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.Ex.ToString()) is TransFeaturesData)
            {
                this.GetExistingData((TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.Ex.ToString()));
            }

            this.cwin = new CustomWindow(mainGridProcess, "OK", "Close", "Exchange", false);
            this.cwin.Height = 500.0;
            this.cwin.Width = 950.0;
            // Handlers are attached before ShowDialog because ShowDialog does not return until the
            // window is closed.
            cwin.Loaded += Cwin_Loaded;
            this.cwin.btnOk.Click += new RoutedEventHandler(this.btnOk_Click);
            this.cwin.ShowDialog();
        }
        private void Cwin_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus moves to the first configured control on Loaded, once the window's controls
            // exist.
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(this._configData);
        }
        private void Design()
        {
            // The header design returns the header data object, and it replaces _headerData. Code
            // that reads header values must run after this call.
            this._configData._headerData = _dh.GetHeaderDesignProcess(this._configData, mainGrid, this._configData._headerData);
            mainGrid = _dh.BodyDesignProcess(this._configData, mainGrid);
        }
        private void GetExistingData(TransFeaturesData existConfigData)
        {
            // Copies every key of the current header from the saved exchange, by index over the
            // dictionary. Keys added to the header before this call are included.
            for (int i = 0; i < this._configData._headerData._MyDict.Count(); i++)
            {
                KeyValuePair<string, object> dicColName = this._configData._headerData._MyDict.ElementAt(i);
                this._configData._headerData.AssignKeyValue(dicColName.Key, existConfigData._headerData.GetObjectResultOfMember(dicColName.Key));
            }
            if (existConfigData.TransBodyColsList.Count() > 0)
            {
                // Each saved body tab that has rows is matched by its address to the same tab in
                // the new configuration. That tab takes the saved row source and is rebound to the
                // grid, and its summary is recomputed so the footer totals match the restored
                // rows.
                for (int rows = 0; rows < existConfigData.TransBodyColsList.Count(); rows++)
                {
                    if (existConfigData.TransBodyColsList[rows].dgBody._bodyDataSource.Count() > 0)
                    {
                        TransBodyFeaturesData bfd = this._dh.GetTransBodyFeaturesData(existConfigData.TransBodyColsList[rows].address, this._configData);
                        bfd.dgBody._bodyDataSource = existConfigData.TransBodyColsList[rows].dgBody._bodyDataSource;
                        bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                        this._dh.UpdateSummaryData(bfd);
                    }
                }
            }
        }
        public CustomGrid MainGridProcess()
        {
            CustomGrid customGrid = new CustomGrid();

            // Three rows are used. The first two are Auto, so they size to their content and the 5
            // and 45 do not set their heights. The third is the only star row, so it takes all
            // remaining height.
            this.mainGrid.RowDefinitions.Add(new RowDefinition());
            this.mainGrid.RowDefinitions.Add(new RowDefinition());
            this.mainGrid.RowDefinitions.Add(new RowDefinition());

            this.mainGrid.RowDefinitions[0].Height = new GridLength(5.0, GridUnitType.Auto);
            this.mainGrid.RowDefinitions[1].Height = new GridLength(45.0, GridUnitType.Auto);
            this.mainGrid.RowDefinitions[2].Height = new GridLength(50.0, GridUnitType.Star);

            // mainGrid is returned inside a fresh outer grid, and that outer grid is what the
            // window hosts.
            customGrid.Children.Add(mainGrid);
            return customGrid;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The B1 tab decides the branch. With rows, the exchange is validated and saved; with
            // none, the screen is cleared and a zero exchange is saved.
            TransBodyFeaturesData bfd1 = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);

            if (bfd1.dgBody._bodyDataSource.Count() > 0)
            {
                TransBasicValidations tbv = new TransBasicValidations();
                // Header, body and barcode checks run in that order, and each one must pass before
                // the next is tried. Only the barcode failure shows its own message here.
                if (tbv.HeaderValidation(this._configData, this._configData._headerData))
                {
                    tbv = new TransBasicValidations();
                    if (tbv.BodyValidation(this._configData))
                    {
                        if (BarcodeValidation(bfd1))
                        {
                            // ExchangeAmount takes the B1 footer's ExNet total. For example, two
                            // rows with ExNet 212.40 and 180.00 give 392.40 if the footer sums
                            // them.
                            this._rowData.AssignKeyValue(FColumnNames.ExchangeAmount.ToString(), bfd1.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.ExNet.ToString()));
                            // The whole configuration is stored on the row so a reopened exchange
                            // can be restored by GetExistingData.
                            this._rowData.AssignKeyValue(FColumnNames.Ex.ToString(), this._configData);
                            OtherFunHelper ofh = new OtherFunHelper();
                            ofh.CarryForwordTotals(this._configData.TransBodyColsList.ToArray(), _rowData);

                            this.cwin.OKClicked = true;
                            this.cwin.Close();
                        }
                        else
                        {
                            CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Mismatch of Qty and Barcodes.");
                            cmb.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                // With no B1 rows the header is cleared too, so the stored configuration and a
                // zero ExchangeAmount still close the window as OK. The caller then sees an empty
                // exchange rather than a cancelled one.
                this.ClearButtonClickProcess();
                this._rowData.AssignKeyValue(FColumnNames.ExchangeAmount.ToString(), decimal.Zero);
                this._rowData.AssignKeyValue(FColumnNames.Ex.ToString(), this._configData);
                OtherFunHelper ofh = new OtherFunHelper();
                ofh.CarryForwordTotals(this._configData.TransBodyColsList.ToArray(), _rowData);
                this.cwin.OKClicked = true;
                this.cwin.Close();
            }
        }

        private bool BarcodeValidation(TransBodyFeaturesData bfd1)
        {
            // Returns exactly what the barcode helper's save-time check returns.
            LandevelBarcodeHelper fbh = new LandevelBarcodeHelper();

            if (fbh.BarcodeValidationWhileSave(bfd1) == true)
            {
                return true;
            }

            else
            {
                return false;
            }

        }

        /// <summary>
        /// Handles only a menu item whose Header equals "Delete". The designer removes the row,
        /// then RowDeleteProcess removes the rows linked to it. Any other sender is ignored, and 0
        /// is returned in every case.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            TransDynamicData deletedRow;
            if (sender != null)
            {
                CustomMenuItem cMenuItem = sender as CustomMenuItem;
                if (cMenuItem != null)
                {
                    if ((cMenuItem.Header).Equals("Delete"))
                    {
                        deletedRow = _dh.RowDeleteProcess(cMenuItem, this._configData);
                        RowDeleteProcess(deletedRow);
                    }
                }
            }
            return 0;

        }
        private void RowDeleteProcess(TransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                // The deleted row's RNo is the key that B2 rows carry in RefRNo. For example,
                // deleting the B1 row with RNo 3 removes every B2 row whose RefRNo is 3.
                int refRno = deletedRow.GetIntResultOfMember(FColumnNames.RNo.ToString());

                TransBodyFeaturesData bfdb2 = _dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), this._configData);
                if (bfdb2.dgBody._bodyDataSource.Count() > 0)
                {
                    // The matches are copied into an array first, so removing them from
                    // _bodyDataSource does not modify the collection while it is being enumerated.
                    TransDynamicData[] results = bfdb2.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(refRno)).ToArray();

                    if (results != null && results.Count() > 0)
                    {
                        for (int i = 0; i < results.Count(); i++)
                        {
                            bfdb2.dgBody._bodyDataSource.Remove(results[i]);
                        }
                    }

                }



            }
        }
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Reacts only to key presses in header controls, and only in the ExBillNo column.
        /// </summary>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            if (columnData != null)
            {

                if (columnData.Address.StartsWith(TalleTor.LandevelEnums.TransAddressType.H.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "ExBillNo":
                            this.GetAgainstBillData(columnData, e);
                            break;
                    }
                }
            }
            return 0;
        }
        private void GetAgainstBillData(TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            // Enter in the bill number box runs the same load as the Get button, using the column
            // that received the key.
            if (Key.Return == e.Key)
            {
                GetButtonClickProcess(columnData.ColumnName);
            }
        }
        /// <summary>
        /// Turns the typed bill number into a transaction id, or returns 0 after showing a message.
        /// A bill is accepted only when it splits into exactly two parts with a non-empty series
        /// and number, the lookup finds it, it is not already linked, and it passes the
        /// non-inventory check.
        /// </summary>
        private long GetTransIdForGivenBill(string columnName)
        {
            long transId = 0;
            // The value is trimmed first, so a bill number made only of spaces is treated as empty
            // and reported as missing.
            string billNo = this._configData._headerData.GetStringResultForPosting(columnName).Trim();

            if (!string.IsNullOrEmpty(billNo))
            {
                string[] prepSeriesNo = new VoucherSeriesNoDisplayHelper().GetVoucherSeriesAndVoucherNoBySpliting(billNo);

                if (prepSeriesNo != null && prepSeriesNo.Count() == 2)
                {
                    if (!string.IsNullOrEmpty(prepSeriesNo[0]))
                    {
                        // The try covers the integer conversion and the database lookups below. A
                        // non-numeric or out-of-range number such as "A-12x" makes Convert.ToInt32
                        // throw, which ends in the "Invalid Bill Number." message.
                        try
                        {
                            if (!string.IsNullOrEmpty(prepSeriesNo[1]))
                            {
                                int voucherNo = Convert.ToInt32(prepSeriesNo[1]);
                                TransHelpers tHelp = new TransHelpers(0);

                                // The series, the numeric voucher number and this menu item's id
                                // identify the bill. A result of 0 means no match.
                                transId = tHelp.VoucherTransIdGetting(prepSeriesNo[0], voucherNo, _fmData.MenuItemId);
                                if (transId == 0)
                                {
                                    CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Invalid Bill Number.");
                                    cmb.ShowDialog();
                                }
                                else
                                {
                                    // A non-zero result means the bill already appears as a
                                    // LinkedId in the linked-data table. That exchange is refused
                                    // and transId is reset to 0 so nothing loads.
                                    if (this.VerifyLinkedTransaction(transId).Equals(0))
                                    {
                                        // Zero means no DALDEFENSalesHeader row matched CB=0 and WOI=0,
                                        // so the bill is rejected as a credit or non-inventory
                                        // sale. transId is reset to 0 so the caller loads nothing.
                                        if (this.VerifyTransactionNonInventoryPosting(transId).Equals(0))
                                        {
                                            transId = 0;
                                            CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Credit sales or without inventory sales can't be exchanged.");
                                            cmb.ShowDialog();
                                        }
                                    }
                                    else
                                    {
                                        transId = 0;
                                        CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Exchange already completed for this bill.");
                                        cmb.ShowDialog();
                                    }
                                }
                            }
                            else
                            {
                                CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Invalid Voucher Number.");
                                cmb.ShowDialog();
                            }
                        }
                        catch
                        {
                            CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Invalid Bill Number.");
                            cmb.ShowDialog();
                        }
                    }
                    else
                    {
                        CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Invalid Voucher Series.");
                        cmb.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Invalid Bill Number.");
                    cmb.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Please Enter Bill Number.");
                cmb.ShowDialog();
            }

            return transId;
        }
        /// <summary>
        /// Returns 1 when FLinkedData has a row whose LinkedId equals transId, and 0 otherwise.
        /// ISNULL turns the empty subquery into 0.
        /// </summary>
        public int VerifyLinkedTransaction(long transId)
        {
            int value = 0;
            // transId is a long, so only digits are spliced into the SQL text.
            string query = " Select ISNULL((Select 1 from " + FTables.FLinkedData.ToString() + " Where " + FTableColumns.LinkedId.ToString() + " = " + transId.ToString() + "),0) as Value";

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                // An empty result, or text that does not parse as an integer, leaves value at 0,
                // which callers treat as "not linked".
                int.TryParse(result, out value);
                return value;
            }
            return value;
        }
        /// <summary>
        /// Returns 1 when the sales header row for transId has CB = 0 and WOI = 0. It returns 0
        /// when no such row exists or the result is empty or not numeric.
        /// </summary>
        public int VerifyTransactionNonInventoryPosting(long transId)
        {
            int value = 0;
            string query = " select 1 from dbo." + FTables.DALDEFENSalesHeader.ToString() + " where TransId=" + transId.ToString() + " and CB =0 and WOI=0";

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out value);
                return value;
            }
            return value;
        }
        /// <summary>
        /// Applies only to body controls. A Qty change recomputes the row, and the tab summary is
        /// refreshed after any body column loses focus.
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(LandevelEnums.TransAddressType.B.ToString()))
                {
                    TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(columnData.Address, this._configData);
                    TransDynamicData rowData = _dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        LandevelTransHelper fth = new LandevelTransHelper();
                        switch (columnData.ColumnName)
                        {
                            case "Qty":
                                // The order matters because each step reads the value written by
                                // the one before. Qty 2 at ExRate 100 gives ExGross 200, a 10%
                                // rate gives ExDisc 20, GMD is 180, and a non-inclusive row has AV
                                // 180.
                                this.GetGrossValue(rowData);
                                this.GetDiscValue(rowData);
                                this.GetGMDValue(rowData);
                                this.GetAssasbleValue(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.ExInclusive.ToString()));
                                fth.GetNetValue(rowData, FColumnNames.ExAV.ToString(), FColumnNames.ExNet.ToString());

                                // GetTaxesCalculation runs last and reassigns ExAV and ExNet. With
                                // 9% CGST and 9% SGST on AV 180, each tax is 16.20 and ExNet
                                // becomes 212.40.
                                this.GetTaxesCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.ExInclusive.ToString()));
                                break;
                        }
                    }
                    // The summary is recomputed even when the row was not found or the column was
                    // not Qty.
                    this._dh.UpdateSummaryData(bfd);
                }
            }
            return 0;
        }
        /// <summary>
        /// ExGross = Qty × ExRate. For example, 2.5 × 40 = 100.
        /// </summary>
        public void GetGrossValue(TransDynamicData rowData)
        {

            decimal value = ((rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) * rowData.GetDecimalResultOfMember(FColumnNames.ExRate.ToString())));
            rowData.AssignKeyValue(FColumnNames.ExGross.ToString(), value);
        }
        /// <summary>
        /// Converts the row's ExDiscRate percentage into ExDisc, capped per user. User id 1 may use
        /// up to 99, and other users up to their session maximum. When the rate is over the cap,
        /// only the rate is reset to 0.
        /// </summary>
        public void GetDiscValue(TransDynamicData rowData)
        {

            decimal value = rowData.GetDecimalResultOfMember(FColumnNames.ExDiscRate.ToString());
            if (value != 0)
            {
                if (LoginUserSession._userId == 1)
                {
                    // For example, with ExGross 200 and a rate of 10, ExDisc becomes 200 × 10 /
                    // 100 = 20. A rate of 150 for user id 1 sets ExDiscRate back to 0.
                    if (value <= 99)
                        rowData.AssignKeyValue(FColumnNames.ExDisc.ToString(), (rowData.GetDecimalResultOfMember(FColumnNames.ExGross.ToString()) * value / 100));
                    else
                        rowData.AssignKeyValue(FColumnNames.ExDiscRate.ToString(), 0m);
                }
                else
                {
                    if (value <= LoginUserSession._userMaxDiscRate)
                        rowData.AssignKeyValue(FColumnNames.ExDisc.ToString(), (rowData.GetDecimalResultOfMember(FColumnNames.ExGross.ToString()) * value / 100));
                    else
                        rowData.AssignKeyValue(FColumnNames.ExDiscRate.ToString(), 0m);
                }
            }
            else
            {
                // A zero rate clears any leftover ExDisc, so GMD is not reduced by a discount that
                // no longer has a rate.
                if (rowData.GetDecimalResultOfMember(FColumnNames.ExDisc.ToString()) != 0)
                    rowData.AssignKeyValue(FColumnNames.ExDisc.ToString(), 0m);
            }

        }
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {

            return 0;
        }
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Header buttons load or clear the exchange. A body button named "DALDEFEN" opens barcode
        /// entry for the row whose controls raised the event.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {

            if (columnData != null)
            {

                if (columnData.Address.StartsWith(LandevelEnums.TransAddressType.H.ToString()))
                {

                    switch (columnData.ColumnName)
                    {
                        case "Get":
                            // The Get button always reads the ExBillNo column, the same column the
                            // Enter key handler uses.
                            this.GetButtonClickProcess("ExBillNo");
                            break;
                        case "Clear":
                            this.ClearButtonClickProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith(LandevelEnums.TransAddressType.B.ToString()))
                {
                    TransDynamicData rowData = _dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                this.DALDEFENButtonClickProcess(rowData, columnData);
                                break;
                        }
                    }
                }
            }
            return 0;
        }
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            // Barcode entry needs a row flagged as a serial-number product, a selected product and
            // a Qty of at least 1, checked in that order with one message for each failure.
            if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()) > 0)
            {
                if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
                {
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                    {
                        // Flag 1 opens entry for a single product and 4 opens entry for a
                        // composite product. Any other positive flag passes the checks and does
                        // nothing.
                        switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                        {
                            case 1:
                                this.DALDEFENBtnProductProcess(rowData);
                                break;
                            case 4:
                                this.DALDEFENBtnCompositeProductProcess(rowData);
                                break;
                        }
                    }
                    else
                    {
                        CustomMessageBox msgBox = new CustomMessageBox(LandevelEnums.MessageType.Error, "Qty should not be less than One.");
                        msgBox.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox msgBox = new CustomMessageBox(LandevelEnums.MessageType.Error, "Product Should not be empty.");
                    msgBox.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox msgBox = new CustomMessageBox(LandevelEnums.MessageType.Error, "This is not a barcode product.");
                msgBox.ShowDialog();
            }
        }
        private void DALDEFENBtnProductProcess(TransDynamicData rowData)
        {
            // Starts from the row's existing barcode list when it holds a List<CommonMstData>, so
            // the dialog opens with earlier entries; otherwise it starts from an empty list.
            List<CommonMstData> barcodeList = new List<CommonMstData>();

            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }

            // The dialog receives the row, product id, barcodes, the header StorageBin id and the
            // Qty column name. Its cwin is read right after construction.
            DALDEFENSalesDesign daldeFenSalesDesign = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodeList, this._configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), false);

            if (daldeFenSalesDesign.cwin.OKClicked)
            {
                // Only an OK result changes the row. Barcodes gets the comma-joined names and
                // BarcodesList gets the dialog's list, so the two stay in step.
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(daldeFenSalesDesign.barcodesList));

                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), daldeFenSalesDesign.barcodesList);
            }
        }
        private void DALDEFENBtnCompositeProductProcess(TransDynamicData rowData)
        {
            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), this._configData);
            // Collects every B2 row for the same product as the clicked row. Their barcode lists
            // are merged so the dialog shows all the product's part barcodes together.
            List<TransDynamicData> results = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
            List<CommonMstData> barcodeList = new List<CommonMstData>();

            if (results != null && results.Count() > 0)
            {
                for (int i = 0; i < results.Count(); i++)
                {
                    if (results[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && results[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                    {
                        barcodeList.AddRange((List<CommonMstData>)results[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()));
                    }
                    // While nothing has been collected yet, the clicked row's own barcode list is
                    // used instead, so a product whose parts carry no barcodes still opens with
                    // the row's list.
                    if (barcodeList.Count() == 0)
                    {
                        if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                        {
                            barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                        }
                    }
                }
            }
            // The storage bin comes from the header's ExStorageBin posting text. Empty text leaves
            // 0, and non-numeric text makes Convert.ToInt64 throw.
            string stgBinId = this._configData._headerData.GetStringResultForPosting(FColumnNames.ExStorageBin.ToString());
            long stgId = 0;
            if (!string.IsNullOrEmpty(stgBinId))
                stgId = Convert.ToInt64(stgBinId);

            DALDEFENSalesCompositeProductsDesign daldeFenSalesCompositeProductsDesign = new DALDEFENSalesCompositeProductsDesign(rowData, results, barcodeList, stgId, false);
            if (daldeFenSalesCompositeProductsDesign.cwin.OKClicked)
            {
                TransBodyFeaturesData bfdb2 = _dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), this._configData);
                if (bfdb2.dgBody._bodyDataSource.Count() > 0)
                {
                    string barCodes = string.Empty;
                    for (int i = 0; i < bfdb2.dgBody._bodyDataSource.Count(); i++)
                    {
                        // A part row of this product is matched to the edited part lines by
                        // CompositeProduct id and takes the parent's Qty and the new barcodes.
                        List<TransDynamicData> results1 = daldeFenSalesCompositeProductsDesign._daldefenBodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.Equals(bfdb2.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id)).ToList();

                        // A B2 row is updated only when it is for the clicked product and the
                        // dialog returned a line with the same CompositeProduct id.
                        if (results1 != null && results1.Count() > 0 && bfdb2.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id))
                        {
                            bfdb2.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                            bfdb2.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Barcodes.ToString(), results1[0].GetStringResultOfMember(FColumnNames.Barcodes.ToString()));

                            List<CommonMstData> bList = results1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                            // BarcodesList is replaced only on rows that already hold a list of
                            // that type.
                            if (bfdb2.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && bfdb2.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                            {
                                bfdb2.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.BarcodesList.ToString(), bList);
                            }
                        }

                        if (!string.IsNullOrEmpty(barCodes))
                            barCodes = barCodes + "," + bfdb2.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                        else
                            barCodes += bfdb2.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                    }
                    // B2 totals are recomputed after the part rows take the new quantities and
                    // barcodes.
                    this._dh.UpdateSummaryData(bfdb2);
                }
            }
        }
        /// <summary>
        /// Rebuilds the B2 tab from the loaded bill's FCompositeProducts rows. It must run after
        /// the B1 tab is filled, because each part row copies its Product from the B1 row whose RNo
        /// equals the part's PRNo.
        /// </summary>
        private void CompositeProductsFilling(long transId)
        {

            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
            TransBodyFeaturesData bfdb2 = _dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), this._configData);
            // B2 is emptied first, so loading a bill twice does not duplicate the part rows.
            bfdb2.dgBody._bodyDataSource.Clear();
            TransViewProcess vp = new TransViewProcess();
            DataTable dtCP = vp.GetDataTableByTableName(FTables.FCompositeProducts.ToString(), transId);
            for (int i = 0; i < dtCP.Rows.Count; i++)
            {
                TransDynamicData rowData = new TransDynamicData(bfdb2.dgBody._bodyDict);
                // RefRNo and RNo are seeded with 0 so both members exist even when the data row
                // gives no value.
                rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                rowData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);
                if (dtCP.Rows[i]["PRNo"] != null)
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), dtCP.Rows[i]["PRNo"]);
                // For example, a part row with PRNo 2 takes the Product of the B1 row with RNo 2.
                // When no B1 row matches, Product keeps the body template's value.
                TransDynamicData[] result = bfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RNo.ToString()).Equals(rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()))).ToArray();
                if (result != null && result.Count() > 0)
                {
                    rowData.AssignKeyValue(FColumnNames.Product.ToString(), result[0].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                }
                if (dtCP.Rows[i]["CompositeProductId"] != null)
                    rowData.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), vp.GetCommonMstData(dtCP.Rows[i]["CompositeProductId"].ToString()));
                if (dtCP.Rows[i]["Qty"] != null)
                    rowData.AssignKeyValue(FColumnNames.Qty.ToString(), dtCP.Rows[i]["Qty"]);
                if (dtCP.Rows[i]["RNo"] != null)
                {
                    // The cast requires the RNo column to hold a boxed int.
                    int rno = (int)dtCP.Rows[i]["RNo"];

                    rowData.AssignKeyValue(FColumnNames.RNo.ToString(), rno);
                    // Barcode names and their ids are fetched separately, both by transaction,
                    // parent row and part row number, with mode 0.
                    string barCodes = new GetBarcodesInfo().GetCompositBarcodesString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), rno, 0);
                    rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), barCodes);
                    string barCodesIds = new GetBarcodesInfo().GetCompositBarcodesIdsString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), rno, 0);
                    if (!string.IsNullOrEmpty(barCodesIds))
                    {
                        List<CommonMstData> barcodeList = new List<CommonMstData>();
                        string[] ids = barCodesIds.Split(',');
                        // Ids and names are paired by position. Ids "5,7" with names "A1,A2" give
                        // (5, A1) and (7, A2), and an id with no name at its position is skipped.
                        for (int j = 0; j < ids.Count(); j++)
                        {
                            if (!string.IsNullOrEmpty(barCodes))
                            {
                                string[] names = barCodes.Split(',');
                                if (names.Count() > j)
                                {
                                    barcodeList.Add(new CommonMstData(Convert.ToInt64(ids[j]), names[j]));
                                }
                            }
                        }
                        rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodeList);
                    }
                }
                // Each part row is added even without barcodes. The B2 summary is then recomputed
                // once, after every row is added.
                bfdb2.dgBody._bodyDataSource.Add(rowData);
            }
            _dh.UpdateSummaryData(bfdb2);
        }
        /// <summary>
        /// Joins the barcode names with commas and no trailing comma. [A, B, C] gives "A,B,C", and
        /// an empty list gives an empty string.
        /// </summary>
        string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string barcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    barcodes = barcodes + barcodeList[i].Name;
                }
                else
                {
                    barcodes = barcodes + barcodeList[i].Name + ",";
                }
            }
            return barcodes;
        }
        /// <summary>
        /// Loads a bill only when a valid, unlinked transId is found. The body is cleared first,
        /// then the header, B1 and B2 are filled in that order, because B2 needs the B1 rows.
        /// </summary>
        void GetButtonClickProcess(string columnName)
        {
            long transId = GetTransIdForGivenBill(columnName);
            if (transId > 0)
            {
                this._dh.BodyClearProcess(this._configData);

                this.HeaderColumnsFilling(transId);
                this.BodyColumnsFilling(transId);
                this.CompositeProductsFilling(transId);
            }
        }
        private void HeaderColumnsFilling(long transId)
        {
            // The selected columns are aliased to the header's Ex-prefixed names. Style 105
            // formats the bill date as dd-mm-yyyy.
            string bodyQuery = "Select a.TransId as AgainstTransId,CONVERT(VARCHAR(10), b.Date, 105) as ExBillDate,a.BinId as ExStorageBin,a.BillValue as ExBillValue,a.Inclusive as ExInclusive from dbo.DALDEFENHeader a "
                                + Environment.NewLine + " join dbo.FHeader b on a.TransId = b.TransId  "
                                + Environment.NewLine + " where a.TransId IN(" + transId.ToString() + ")";
            DataTable dtH = new GetDataBaseResultHelper().GetDataTableByQuery(bodyQuery);
            new CustomPendingsSetoffHelper().HeaderFillingValues(dtH, _configData);
        }
        private void BodyColumnsFilling(long transId)
        {
            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);

            // Qty and ExIssuedQty both come from the sold quantity, so the issued amount stays as
            // a reference while Qty can be edited. The MstBaseUnit join with IsNonInventory = 0
            // leaves out non-inventory lines.
            string bodyQuery = " Select "
                                + Environment.NewLine + " a.TransId as AgainstTransId,   "
                                + Environment.NewLine + " c.RNo as RNo,c.ProductId as Product,  "
                                + Environment.NewLine + " c.Qty as ExIssuedQty ,c.Qty as Qty,c.NLC as ExNLC, c.MRP as ExMRP, c.Rate as ExRate,c.DiscRate as ExDiscRate,c.Disc as ExDisc,c.SGSTRate as ExSGSTRate, c.CGSTRate as ExCGSTRate, "
                                + Environment.NewLine + " c.IGSTRate as ExIGSTRate,c.Narration as ExNarration,bu.IsNonInventory,bu.IsSerialNoProduct     "
                                + Environment.NewLine + " From dbo.FHeader a  "
                                + Environment.NewLine + " join dbo.FProducts c on a.TransId = c.TransId  "
                                + Environment.NewLine + " join dbo.MstBaseUnit bu on c.ProductId = bu.MstId and  bu.IsNonInventory = 0"
                                + Environment.NewLine + " where a.TransId IN(" + transId.ToString() + ")";
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(bodyQuery);
            // IsSerialNoProduct and BarcodeIds are added to the body template when missing, so
            // rows built from it carry these members for the barcode checks.
            if (!bfd.dgBody._bodyDict.ContainsKey(FColumnNames.IsSerialNoProduct.ToString()))
            {
                bfd.dgBody._bodyDict.Add(FColumnNames.IsSerialNoProduct.ToString(), 0);
            }

            if (!bfd.dgBody._bodyDict.ContainsKey(FColumnNames.BarcodeIds.ToString()))
            {
                bfd.dgBody._bodyDict.Add(FColumnNames.BarcodeIds.ToString(), string.Empty);
            }

            TransViewProcess vp = new TransViewProcess();
            vp.BodyFillingByColumnName(dt, bfd, transId, this._configData._headerData, 0);
            // Loaded rows get the same calculation chain as a Qty edit, plus tax account lookup,
            // before the summary is refreshed.
            this.TaxCalculation(bfd);
            this._dh.UpdateSummaryData(bfd);

        }

        /// <summary>
        /// Clears the header values and every body tab of the shared configuration.
        /// </summary>
        private void ClearButtonClickProcess()
        {
            this._dh.HeaderClearProcess(this._configData, this._configData._headerData);
            this._dh.BodyClearProcess(this._configData);
        }
        private void TaxCalculation(TransBodyFeaturesData bfd)
        {
            LandevelTransHelper fth = new LandevelTransHelper();
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                this.GetGrossValue(bfd.dgBody._bodyDataSource[i]);
                this.GetDiscValue(bfd.dgBody._bodyDataSource[i]);
                this.GetGMDValue(bfd.dgBody._bodyDataSource[i]);
                this.GetAssasbleValue(bfd.dgBody._bodyDataSource[i], this._configData._headerData.GetBoolResultOfMember(FColumnNames.ExInclusive.ToString()));
                fth.GetNetValue(bfd.dgBody._bodyDataSource[i], FColumnNames.ExAV.ToString(), FColumnNames.ExNet.ToString());

                // Tax accounts are resolved against the caller's row, which supplies the TaxClass,
                // date and ExSalesAccount.
                this.GetSalesProductTaxes(bfd.dgBody._bodyDataSource[i], this._rowData);
                this.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], this._configData._headerData.GetBoolResultOfMember(FColumnNames.ExInclusive.ToString()));
            }
        }
        /// <summary>
        /// Sets the CGST, SGST and IGST account members for one row. Nothing is set unless the
        /// product and tax class ids are both positive, a tax row exists for the date, and its
        /// first TaxRateId matches a session tax rate.
        /// </summary>
        public void GetSalesProductTaxes(TransDynamicData rowData, TransDynamicData headerData)
        {
            long prodId = rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;
            long taxClassId = headerData.GetCommonMstDataResultOfMember(FColumnNames.TaxClass.ToString()).Id;

            if (prodId > 0 && taxClassId > 0)
            {
                LandevelTransHelper fth = new LandevelTransHelper();
                DataTable taxesList = fth.GetMSTTaxesData(taxClassId, prodId, headerData.GetStringResultOfMember("DateyyyyMMdd"));

                if (taxesList != null && taxesList.Rows.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {

                    List<TaxRatesData> taxRatesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxesList.Rows[0]["TaxRateId"])).ToList();
                    if (taxRatesList.Count > 0)
                    {
                        TaxRatesData trData = taxRatesList[0];
                        // When the rate does not post to the sales account, the rate's own sales
                        // accounts are used: the service tax account for CGST, VAT for SGST and
                        // CST for IGST.
                        if (trData.DoesNotPostToSalesAccount == true)
                        {
                            rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), new CommonMstData(trData.ServiceTaxAccountIdForSales, string.Empty));
                            rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), new CommonMstData(trData.VATAccountIdForSales, string.Empty));
                            rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), new CommonMstData(trData.CSTAccountIdForSales, string.Empty));

                        }
                        else
                        {
                            // Otherwise, each tax with a positive rate on this row is posted to
                            // the header's ExSalesAccount id, and taxes with a zero rate get no
                            // account.
                            if (rowData.GetDecimalResultOfMember(FColumnNames.ExCGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.CGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.ExSalesAccount.ToString()).Id);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.ExSGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.SGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.ExSalesAccount.ToString()).Id);
                            if (rowData.GetDecimalResultOfMember(FColumnNames.ExIGSTRate.ToString()) > 0)
                                rowData.AddMemberToDict(FColumnNames.IGSTAccount.ToString(), headerData.GetCommonMstDataResultOfMember(FColumnNames.ExSalesAccount.ToString()).Id);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ExGMD = ExGross − ExDisc. For example, 200 − 20 = 180.
        /// </summary>
        public void GetGMDValue(TransDynamicData rowData)
        {

            decimal ExGross = rowData.GetDecimalResultOfMember(FColumnNames.ExGross.ToString());
            decimal ExDisc = rowData.GetDecimalResultOfMember(FColumnNames.ExDisc.ToString());
            decimal ExGMD = ExGross - (ExDisc);

            rowData.AddMemberToDict(FColumnNames.ExGMD.ToString(), ExGMD);
        }
        /// <summary>
        /// For inclusive rows, the assessable value is backed out of GMD. Otherwise it equals GMD.
        /// </summary>
        public void GetAssasbleValue(TransDynamicData rowData, bool inclusive)
        {
            if (inclusive)
            {
                // These three terms are always 0, so the divisor reduces to 100 + CGST + SGST +
                // IGST. With GMD 180 and 9% CGST and SGST, AV = 180 × 100 / 118 ≈ 152.5424.
                decimal DiscPer = 0;
                decimal GMDPer = 0;
                decimal tIGSTaxRate = 0;

                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), (rowData.GetDecimalResultOfMember(FColumnNames.ExGMD.ToString()) * 100
                    / (100 + rowData.GetDecimalResultOfMember(FColumnNames.ExCGSTRate.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.ExCGSTRate.ToString()) * (DiscPer + GMDPer) / 100
                + rowData.GetDecimalResultOfMember(FColumnNames.ExSGSTRate.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.ExIGSTRate.ToString()) + tIGSTaxRate)));
            }
            else
                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.ExGMD.ToString()));
        }
        /// <summary>
        /// Computes each tax as a two-decimal share of ExAV. It then sets ExAV and ExNet, rounded
        /// to two decimals.
        /// </summary>
        public void GetTaxesCalculation(TransDynamicData rowData, bool inclusive)
        {
            decimal ExAV = rowData.GetDecimalResultOfMember(FColumnNames.ExAV.ToString());

            rowData.AssignKeyValue(FColumnNames.ExSGST.ToString(), Math.Round(ExAV * rowData.GetDecimalResultOfMember(FColumnNames.ExSGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(FColumnNames.ExCGST.ToString(), Math.Round(ExAV * rowData.GetDecimalResultOfMember(FColumnNames.ExCGSTRate.ToString()) / 100, 2));
            rowData.AssignKeyValue(FColumnNames.ExIGST.ToString(), Math.Round(ExAV * rowData.GetDecimalResultOfMember(FColumnNames.ExIGSTRate.ToString()) / 100, 2));

            if (inclusive)
            {
                // Rounded is the gap between Qty × Rate − ExDisc and AV plus the rounded taxes.
                // With AV ≈ 152.5424 and taxes of 13.73 each, Rounded ≈ 180 − 180.0024 = −0.0024,
                // so AV becomes 152.54 and ExNet 180.00, the inclusive price.
                decimal Rounded = ((rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) * rowData.GetDecimalResultOfMember(FColumnNames.ExRate.ToString()))
                                        - (rowData.GetDecimalResultOfMember(FColumnNames.ExDisc.ToString()))
                                        - ((ExAV) + (rowData.GetDecimalResultOfMember(FColumnNames.ExCGST.ToString()))
                                                  + (rowData.GetDecimalResultOfMember(FColumnNames.ExSGST.ToString()))
                                                  + (rowData.GetDecimalResultOfMember(FColumnNames.ExIGST.ToString()))));


                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), Math.Round(ExAV + Rounded, 2));
                rowData.AssignKeyValue(FColumnNames.ExNet.ToString(), Math.Round(rowData.GetDecimalResultOfMember(FColumnNames.ExAV.ToString())
                                         + rowData.GetDecimalResultOfMember(FColumnNames.ExCGST.ToString())
                                         + rowData.GetDecimalResultOfMember(FColumnNames.ExSGST.ToString())
                                         + rowData.GetDecimalResultOfMember(FColumnNames.ExIGST.ToString()), 2));
            }
            else
            {
                // Non-inclusive rows keep AV and add the taxes on top. For example, 180 + 16.20 +
                // 16.20 gives 212.40.
                rowData.AssignKeyValue(FColumnNames.ExAV.ToString(), Math.Round(ExAV, 2));
                rowData.AssignKeyValue(FColumnNames.ExNet.ToString(), Math.Round(ExAV
                                       + rowData.GetDecimalResultOfMember(FColumnNames.ExCGST.ToString())
                                       + rowData.GetDecimalResultOfMember(FColumnNames.ExSGST.ToString())
                                       + rowData.GetDecimalResultOfMember(FColumnNames.ExIGST.ToString()), 2));
            }
        }

        /// <summary>
        /// Refills the B2 tab using the given view process.
        /// </summary>
        private void ViewCalCulation(TransViewProcess vp, long transId)
        {
            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);

            this.CompositeProductsFilling(vp, transId);
        }
        /// <summary>
        /// Rebuilds B2 the same way as the transaction-only overload, with two differences: barcode
        /// names are fetched with mode 3, and no barcode id list or summary refresh is produced.
        /// </summary>
        private void CompositeProductsFilling(TransViewProcess vp, long transId)
        {

            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
            TransBodyFeaturesData bfdb2 = _dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), this._configData);
            bfdb2.dgBody._bodyDataSource.Clear();

            DataTable dtCP = vp.GetDataTableByTableName(FTables.FCompositeProducts.ToString(), transId);
            for (int i = 0; i < dtCP.Rows.Count; i++)
            {
                TransDynamicData rowData = new TransDynamicData(bfdb2.dgBody._bodyDict);
                rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                rowData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);
                if (dtCP.Rows[i]["PRNo"] != null)
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), dtCP.Rows[i]["PRNo"]);
                // The part row's Product is copied from the B1 row whose RNo equals its RefRNo, so
                // B1 must already be filled.
                TransDynamicData[] result = bfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RNo.ToString()).Equals(rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()))).ToArray();
                if (result != null && result.Count() > 0)
                {
                    rowData.AssignKeyValue(FColumnNames.Product.ToString(), result[0].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                }
                if (dtCP.Rows[i]["CompositeProductId"] != null)
                    rowData.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), vp.GetCommonMstData(dtCP.Rows[i]["CompositeProductId"].ToString()));
                if (dtCP.Rows[i]["Qty"] != null)
                    rowData.AssignKeyValue(FColumnNames.Qty.ToString(), dtCP.Rows[i]["Qty"]);
                if (dtCP.Rows[i]["RNo"] != null)
                {
                    int rno = (int)dtCP.Rows[i]["RNo"];
                    rowData.AssignKeyValue(FColumnNames.RNo.ToString(), rno);
                    // Only the comma-joined barcode names are stored, so rows filled here carry no
                    // BarcodesList.
                    string barCodes = new GetBarcodesInfo().GetCompositBarcodesString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), rno, 3);
                    rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), barCodes);
                }
                bfdb2.dgBody._bodyDataSource.Add(rowData);
            }
        }
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }
        public void Dispose()
        {
        }
    }
}

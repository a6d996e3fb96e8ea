/*
 * Handles the buttons of a purchase voucher screen: deleting body rows, editing charges and
 * deductions in a dialog, enabling the price fields, adding product rows, and saving or updating
 * the voucher. Saving runs through TransSaveProcess, which picks a plain insert (SaveMechanism),
 * an update (TransUpdateProcess) or an import save. Each path first seeds the barcodeInstNo
 * counter with GetBarcodes and then settles PLU codes with EliminatingDuplicatePLUCode, so that
 * call order must be kept. The PLU step asks the database first, then removes clashes in memory
 * and against the database, repeating until none remain. Flags such as isBarcodeGenerate,
 * editDone, reprintDone and deleteDone are set around calls and read by the code they wrap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using FenlaTra;
using RalbeFen.Tools;
using TalleTor.LandevelEnums;
using BrivaVio;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    public partial class SMPurchaseVouchersUC : UserControl
    {
        #region Events
        /// <summary>
        /// Nothing happens when no row is selected or the body list is empty; otherwise the user
        /// must confirm before the row is removed.
        /// </summary>
        private void btnDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.SelectedItem != null)
            {
                // if user tries to delete a new row after the last saved row
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    // The `as` cast gives null for the grid's placeholder row or any item of
                    // another type, and the null check then skips it.
                    SMPurchaseVouchersBodyData BodyData = dgBody.SelectedItem as SMPurchaseVouchersBodyData;
                    if (BodyData != null)
                    {
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(BodyData);
                            // Totals are recomputed from the shortened list before the row headers
                            // are renumbered with the new count; deleting row 2 of 5 leaves
                            // headers 1 to 4.
                            _viewModel.UpdateSummaryData();
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After confirmation the body list is emptied and the summary recomputed from the empty
        /// list. The charges and deductions list is left as it is.
        /// </summary>
        private void btnDeleteAllRows_Click(object sender, RoutedEventArgs e)
        {
            if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete all rows?", "Yes", "No"))
            {
                _viewModel._bodyDataSource.Clear();
                _viewModel.UpdateSummaryData();
            }
        }

        private void btnRemoveZeroQty_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnModifyRow_Click(object sender, RoutedEventArgs e)
        {
            ModifySelectedDataGridProducts();
        }

        /// <summary>
        /// Opens the charges and deductions dialog, seeded with the header date and tax class.
        /// </summary>
        private void btnChargesAndDeductions_Click(object sender, RoutedEventArgs e)
        {
            SMChargesAndDeductionsUC sMChargesAndDeductionsUC = new SMChargesAndDeductionsUC(1m, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            CustomWindow customWindow = new CustomWindow(sMChargesAndDeductionsUC, "Ok", "Close", "Charges Deductions");

            // window properties
            customWindow.Width = 900;
            customWindow.Height = 400;

            // When charges already exist, the dialog works on the view model's own list rather
            // than a copy. ItemsSource is set to null first so the grid drops its old binding and
            // rebuilds its rows from that list.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                sMChargesAndDeductionsUC._SMChargesAndDeductionsDataSource = _viewModel._chargesDeductionDataSource;
                sMChargesAndDeductionsUC.dgBody.ItemsSource = null;
                sMChargesAndDeductionsUC.dgBody.ItemsSource = sMChargesAndDeductionsUC._SMChargesAndDeductionsDataSource;
            }

            // ShowDialog blocks until the window closes, so the OKClicked check below sees the
            // final state.
            customWindow.ShowDialog();

            if (customWindow.OKClicked)
            {
                // The dialog's collection is adopted only if it passes Validation. The summary is
                // recalculated whenever the dialog closes, since edits reach the shared list even on Cancel.
                if (sMChargesAndDeductionsUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = sMChargesAndDeductionsUC._SMChargesAndDeductionsDataSource;
                }
            }
            _viewModel.UpdateChargedDeductionsSummary();
        }

        /// <summary>
        /// Unlocks the price, quantity, discount and expiry fields. BtnNewClicked lets btnAdd_Click
        /// accept a row that has no barcode.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            spBasicCost.IsEnabled = true;
            spMRP.IsEnabled = true;
            spSalePrice.IsEnabled = true;
            spWSPrice.IsEnabled = true;
            spRecdQty.IsEnabled = true;
            spDisc1Percentage.IsEnabled = true;
            spDisc2Percentage.IsEnabled = true;
            spCDPercentage.IsEnabled = true;
            spCashDisc.IsEnabled = true;
            spExpiryDate.IsEnabled = true;

            _viewModel._barcodePrpertiesData.BtnNewClicked = true;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {           
            if (TransSaveProcess())
                RefreshTransaction();
        }

        /// <summary>
        /// Unlocks the same fields as btnNew_Click but clears the PLU code and resets
        /// BtnNewClicked, so adding a row needs a barcode again.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            spBasicCost.IsEnabled = true;
            spMRP.IsEnabled = true;
            spSalePrice.IsEnabled = true;
            spWSPrice.IsEnabled = true;
            spRecdQty.IsEnabled = true;
            spDisc1Percentage.IsEnabled = true;
            spDisc2Percentage.IsEnabled = true;
            spCDPercentage.IsEnabled = true;
            spCashDisc.IsEnabled = true;
            spExpiryDate.IsEnabled = true;
            _viewModel._barcodePrpertiesData.PLUCode = string.Empty;

            _viewModel._barcodePrpertiesData.BtnNewClicked = false;
        }

        private void btnEditTransaction_Click(object sender, RoutedEventArgs e)
        {
            // editDone is true while EditTransaction runs, so a second click that arrives during
            // that call is ignored. The flag is cleared afterwards.
            if (!editDone)
            {
                editDone = true;

                EditTransaction();

                editDone = false;
            }
        }

        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            PrintDesignTransaction();
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintTransaction();
        }

        private void btnRePrint_Click(object sender, RoutedEventArgs e)
        {
            // Same guard as the edit button, using reprintDone around ReprintTransaction.
            if (!reprintDone)
            {
                reprintDone = true;

                ReprintTransaction();

                reprintDone = false;
            }
        }

        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            ConfigureTransaction();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Same guard as the edit button, using deleteDone around DeleteMechanism.
            if (!deleteDone)
            {
                deleteDone = true;

                DeleteMechanism();

                deleteDone = false;
            }
        }
        #endregion

        #region Add,Modify,Remove SelectedRow

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Three conditions must all hold: a barcode or a click on New, a total of received and
            // free quantity above zero, and a chosen product. Qty 0 with FreeQty 2 passes; Qty 0
            // with FreeQty 0 fails and shows the message below.
            if ((!string.IsNullOrEmpty(_viewModel._barcodePrpertiesData.Barcode) || _viewModel._barcodePrpertiesData.BtnNewClicked) && (_viewModel._barcodePrpertiesData.Qty + _viewModel._barcodePrpertiesData.FreeQty>0) && _viewModel._barcodePrpertiesData.Product.Id>0)
            {
                // The row is filled only when the sale rate passes the check against MRP.
                if (ValidateSaleRateWithMRPForAdd(_viewModel._barcodePrpertiesData.SalesPrice, _viewModel._barcodePrpertiesData.MRP))
                {
                    FillingBodayDataWhenAddClick();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "(SKU Code or Click Button 'New') , Product and (Received Qty or Free Qty) should be mandatory.");
                // Focus returns to the received quantity field so the user can fill in the missing
                // value.
                txtRecdQty.Focus();
            }
        }
        #endregion

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // The flag is raised only for the length of the save, so TransSaveProcess prints
            // barcodes after a successful save from this button and never after a plain Save.
            isBarcodeGenerate = true;
            btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        private void btnIMC_Click(object sender, RoutedEventArgs e)
        {
            ItemsMst itemsMst = new ItemsMst(1);
        }

        private void btnReCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Runs only for a chosen product with a received quantity above zero. When the
            // calculator ends with OK, its computed rate becomes the row's basic cost.
            if (this._viewModel._barcodePrpertiesData.Product != null && this._viewModel._barcodePrpertiesData.Product.Id > 0 && this._viewModel._barcodePrpertiesData.Qty > 0)
            {
                CalculatorUC ucCalc = new CalculatorUC(this._viewModel._barcodePrpertiesData, this._viewModel._headerData.Inclusive, true);
                if (ucCalc.win.OKClicked)
                {
                    this._viewModel._barcodePrpertiesData.BasicCost = ucCalc._calculatordata.Rate;
                }
            }
        }

        #region Transaction Button Triggers

        /// <summary>
        /// Clearing the Entire Transaction in this method
        /// </summary>
        private void btnClearEntry_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }
        #endregion

        #region Button Configurations
        /// <summary>
        /// To Configurations in Transactions
        /// </summary>
        public bool ConfigureTransaction()
        {
            // A positive BaseMenuItemId uses the two-argument call; any other value passes an
            // extra 1. The method returns true in both cases.
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
            return true;
        }
        #endregion

        #region Main Transaction Save and Update Process
        /// <summary>
        /// To Save and Update Transactions
        /// </summary>
        private bool TransSaveProcess()
        {
            // The pending id is read here for every path; SaveMechanism reads it again just before
            // building its XML.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool isDone = false;

            // IsChecked is a nullable bool, so an indeterminate check box matches neither branch:
            // nothing is saved and false is returned.
            if (chbxImport.IsChecked == false)
            {
                // editMode picks between inserting a new voucher and updating the one being
                // edited.
                if (editMode == false)
                    isDone = SaveMechanism();
                else
                    isDone = TransUpdateProcess();
            }
            else if (chbxImport.IsChecked == true)
            {
                // The import path runs the same barcode and PLU steps as a normal save. It shows
                // its own success message, while the other paths show theirs inside SaveMechanism
                // and UpdateMechanism.
                if (ImportValidation())
                {
                    GetBarcodes();
                    EliminatingDuplicatePLUCode();
                    isDone = ImportSaveProcess(false);
                    
                    if(isDone)
                    {
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(MessageType.Information, "Transactions saved successfully.");
                    }
                }
            }

            // Barcode files are printed only when the save succeeded and the call came from
            // btnBarcode_Click.
            if (isDone)
            {
                if (isBarcodeGenerate == true)
                {
                    // Barcode Generation and Print
                    new GarlaRex.Helpers.PrintHelper().BarcodeFileGenerationAndPrintProcessForRMAReports(_viewModel._headerData, _viewModel._bodyDataSource, false);
                }
            }
            return isDone;

        }

        /// <summary>
        /// To Save Transactions
        /// </summary>
        private bool SaveMechanism()
        {
            // ValidTransaction shows its own message on failure, so no further message is shown
            // here when it fails.
            bool isDone = false;

            if (ValidTransaction())
            {
                // GetBarcodes must run first because EliminatingDuplicatePLUCode takes new codes
                // from the counter it sets.
                GetBarcodes();
                EliminatingDuplicatePLUCode();

                // The new transaction id is one past the current id for the branch.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

                XElement xelem = GetXElementForSave();

                // The stored procedure returns the new voucher number as text. "125" gives
                // voucherNo 125 and success; an empty string, "0" or any non-numeric text counts
                // as failure and shows the error message.
                string result = dch.GetResultFromDataBase(SPName.InsertPurchaseVouchers.ToString(), xelem, TransType.PurchaseVouchers.ToString());

                isDone = Int32.TryParse(result, out voucherNo) && voucherNo > 0;

                if (isDone && voucherNo>0)
                {
                    // Master barcode prices are pushed only when this login option is on.
                    if (LoginUserOptions.UpdateItemPriceInPurchaseForStaticBarcode)
                    {
                        UpdateItemPrice(_viewModel._bodyDataSource.ToList());
                    }

                    // To Display Series And Voucher No.
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                    // LastVNo combines the voucher series with the number, and the same text goes
                    // to the series display.
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                    // Filling _FMCData
                    _fmData.LastVoucherSeries = _voucherSeries;
                    // The last series and number are kept in _fmData for use after this save.
                    _fmData.LastVoucherNo = voucherNo;

                    // for SMS
                    if (sendSMS)
                    {
                        // SMS is sent only after a successful save and only when sendSMS is set.
                        SMSHelper sms = new SMSHelper();
                        sms.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Check The Entered Values.");
                }
            }
            return isDone;
        }

        private void UpdateItemPrice(List<SMPurchaseVouchersBodyData> list)
        {
            // Collects one ItemsData element for each qualifying row and sends them in a single
            // call.
            XElement mainXelem = new XElement("Items");
            foreach (SMPurchaseVouchersBodyData item in list)
            {
                // A row qualifies only when IsItemPrice is 1 and its product's master data is
                // found with a serial number setting equal to BatchNo. Each row needs its own
                // master lookup.
                if (item.IsItemPrice == 1)
                {
                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (baseUnitData != null && baseUnitData.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.BatchNo)))
                    {
                        XElement subXelem = new XElement("ItemsData",
                                                            new XAttribute("ProductId", item.Product.Id),
                                                            new XAttribute("Barcode", item.Barcode),
                                                            new XAttribute("SalePrice", item.SalesPrice),
                                                            new XAttribute("BasicCost", item.BasicCost),
                                                            new XAttribute("MRP", item.MRP));
                        mainXelem.Add(subXelem);
                    }
                }
            }

            // When no row qualifies, the database is not called at all.
            if (mainXelem.HasElements)
            {
                string ret = dch.GetResultFromDataBase(SPName.UpdateMstBarcodePrice.ToString(), mainXelem, TransType.EditItemPriceUpdate.ToString());
            }
        }

        /// <summary>
        /// To Update Transactions
        /// </summary>
        private bool TransUpdateProcess()
        {
            // On success the last voucher number is highlighted and the screen is cleared for a
            // new entry.
            bool isDone = UpdateMechanism();
            if (isDone)
            {
                SetColorToTheLastVoucherNo();

                RefreshTransaction();
            }
            return isDone;
        }
                /// <summary> 
        /// To do update
        /// </summary>
        private bool UpdateMechanism()
        {
            // Follows the same steps as SaveMechanism but keeps the existing transaction id and
            // sends the update trans type.
            bool ret = false;

            if (ValidTransaction())
            {
                GetBarcodes();
                EliminatingDuplicatePLUCode();

                XElement xmain = GetXElementForSave();

                string result = dch.GetResultFromDataBase(SPName.InsertPurchaseVouchers.ToString(), xmain, TransType.PurchaseVouchersUpdate.ToString());

                // Unlike an insert, an update counts as successful only when the database returns
                // an empty string.
                if (string.IsNullOrEmpty(result))
                {
                    // The series and number of the voucher being edited become the current ones.
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;

                    // BRS details are removed using the current _transId, so this call must come
                    // before the id is reset to 0.
                    ch.RemoveBRSTransactionDetails(_viewModel._transId);

                    ret = true;
                    _viewModel._transId = 0;

                    if (LoginUserOptions.UpdateItemPriceInPurchaseForStaticBarcode)
                    {
                        UpdateItemPrice(_viewModel._bodyDataSource.ToList());
                    }

                    string voucherNoWithCharacter = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction '" + voucherNoWithCharacter + "' updated successfully.");

                    // for SMS
                    if (sendSMS)
                    {
                        SMSHelper sms = new SMSHelper();
                        sms.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Get BarcodeData to eliminate
        /// </summary>
        private void GetBarcodes()
        {
            // Sets barcodeInstNo from the highest barcode number stored. An empty reply keeps the
            // previous value. A reply of "50000120" makes the next generated code 50000121.
            try
            {
                string MaxRetval = string.Empty;
                XElement xelem = new XElement("Value");
                MaxRetval = dch.GetResultFromDataBase(SPName.GetMaxBarcodeForPurchase.ToString(), xelem, TransType.GetMaxBarcodeForPurchase.ToString());

                if (!string.IsNullOrEmpty(MaxRetval))
                {
                    barcodeInstNo = Convert.ToInt32(MaxRetval);
                }

                // Values below 50000000 are raised to it, so generated codes are never lower than
                // 50000001; a reply of "1200" becomes 50000000.
                if (barcodeInstNo < 50000000)
                {
                    barcodeInstNo = 50000000;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// To Eliminate PLUCode
        /// </summary>
        private void EliminatingDuplicatePLUCode()
        {
            // Sends every row with a 1-based RNo and reads back, per RNo, a PLUCode and a
            // NewPLUCode flag. Nothing is sent for an empty body.
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                XElement xmain = new XElement("Barcode");
                // RNo counts from 1, so the reply is mapped back with RNo − 1. The body must not
                // be reordered between sending and reading the reply.
                int rnocount = 0;
                foreach (SMPurchaseVouchersBodyData bodydata in _viewModel._bodyDataSource)
                {
                    rnocount++;
                    XElement xelem = new XElement("BarcodeData",
                                                new XAttribute("RNo", rnocount),
                                                new XAttribute("Barcode", bodydata.Barcode),
                                                new XAttribute("EANCode", bodydata.ENCode),
                                                new XAttribute("PLUCode", bodydata.PLUCode),
                                                new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                                new XAttribute("ProductId", bodydata.Product.Id),
                                                new XAttribute("MRP", bodydata.MRP),
                                                new XAttribute("SalesRate", bodydata.SalesPrice),
                                                new XAttribute("SDiscRate", bodydata.SalesDiscount),
                                                new XAttribute("ExpiryDate", bodydata.ExpiryDateAsyyyyMMdd)
                                    );
                    xmain.Add(xelem);
                }

                string result = dch.GetResultFromDataBase(SPName.InsertPurchaseVouchers.ToString(), xmain, TransType.PLUCodeGeneration.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement rootElement = XElement.Parse(result);
                    if (rootElement != null)
                    {
                        foreach (XElement item in rootElement.Elements())
                        {
                            // Reply elements missing any of the three attributes are ignored.
                            if (item.Attribute("RNo") != null && item.Attribute("PLUCode") != null && item.Attribute("NewPLUCode") != null)
                            {
                                // "false" means the database already has a code for this row, and
                                // the row takes it; RNo "3" writes to index 2.
                                if (item.Attribute("NewPLUCode").Value == "false")
                                    _viewModel._bodyDataSource[Convert.ToInt32(item.Attribute("RNo").Value) - 1].PLUCode
                                    = item.Attribute("PLUCode").Value;
                                else
                                {
                                    // A row that already has a PLU code keeps it. An empty one
                                    // gets the next counter value, taken after the increment, so a
                                    // counter of 50000000 gives 50000001. Either way the row is
                                    // marked as a new code.
                                    if (string.IsNullOrEmpty(_viewModel._bodyDataSource[Convert.ToInt32(item.Attribute("RNo").Value) - 1].PLUCode))
                                    {
                                        barcodeInstNo = barcodeInstNo + 1;
                                        _viewModel._bodyDataSource[Convert.ToInt32(item.Attribute("RNo").Value) - 1].PLUCode
                                        = barcodeInstNo.ToString();
                                    }
                                    _viewModel._bodyDataSource[Convert.ToInt32(item.Attribute("RNo").Value) - 1].NewPLUCode = true;
                                }
                            }
                        }
                        // The in-memory clash check runs before the database check, and the
                        // database check may call it again.
                        CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
                        CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase();
                    }
                }
            }
        }

        /// <summary>
        /// To CheckDupPLUCode
        /// </summary>
        private void CheckDuplicatePLUCodeExistsForNewPLUCodeOnly()
        {
            // Only rows with a non-empty new PLU code are checked. A row's code is replaced when:
            foreach (SMPurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.PLUCode) && data.NewPLUCode == true)
                {
                    // it equals the row's own barcode or EAN; or another row with the same code
                    // differs in barcode, MRP, sales discount, sales price or expiry, or has that
                    // code as its EAN or barcode; or a row with a different code uses this code as
                    // its barcode or EAN. A row never counts against itself.
                    if (!(data.Barcode != data.PLUCode && data.ENCode != data.PLUCode
                        && _viewModel._bodyDataSource.Where(x => (x.PLUCode.Equals(data.PLUCode) && (
                     !(x.Barcode.Equals(data.Barcode) && x.MRP.Equals(data.MRP) && x.SalesDiscount.Equals(data.SalesDiscount) && x.SalesPrice.Equals(data.SalesPrice) && x.ExpiryDate.Equals(data.ExpiryDate) && !x.Barcode.Equals(data.PLUCode))
                      || x.ENCode.Equals(data.PLUCode)))).Count() <= 0)
                        || _viewModel._bodyDataSource.Where(x => !x.PLUCode.Equals(data.PLUCode) && (x.Barcode.Equals(data.PLUCode)
                                || x.ENCode.Equals(data.PLUCode))).Count() > 0)
                    {
                        // Example: two new rows share 50000001 but differ in MRP. The first row
                        // gets 50000002. When the second row is checked, no other row holds
                        // 50000001 any more, so it keeps it.
                        barcodeInstNo = barcodeInstNo + 1;
                        data.PLUCode = barcodeInstNo.ToString();
                        data.IsDuplicate = true;
                    }
                    else
                    { data.IsDuplicate = false; }
                }
            }
            // The check repeats while any row is still flagged IsDuplicate, so every newly
            // assigned code is checked again.
            if (_viewModel._bodyDataSource.Where(x => x.IsDuplicate.Equals(true)).Count() > 0)
                CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
        }

        /// <summary>
        /// To check DupPLUCode From DB
        /// </summary>
        private void CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase()
        {
            // Sends only rows with new PLU codes. RNo is counted over all rows so it matches body
            // positions.
            XElement xmain = new XElement("Barcode");
            int rnocount = 0;
            foreach (SMPurchaseVouchersBodyData bodydata in _viewModel._bodyDataSource)
            {
                rnocount++;
                if (bodydata.NewPLUCode)
                {
                    XElement xelem = new XElement("BarcodeData",
                                                    new XAttribute("RNo", rnocount),
                                                    new XAttribute("PLUCode", bodydata.PLUCode)
                                        );
                    xmain.Add(xelem);
                }
            }

            string result = dch.GetResultFromDataBase(SPName.InsertPurchaseVouchers.ToString(), xmain, TransType.PLUCodeGenerationCheck.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The reply is a comma-separated list of RNo values. A reply without a comma
                // changes nothing and ends the loop.
                if (result.Contains(','))
                {
                    string[] plucoderaw = result.Split(',');
                    foreach (var plucode in plucoderaw)
                    {
                        // "0" entries are skipped. For "0,3", the row at index 2 gets the next
                        // counter value.
                        if (plucode != "0")
                        {
                            barcodeInstNo = barcodeInstNo + 1;
                            _viewModel._bodyDataSource[Convert.ToInt32(plucode) - 1].PLUCode = barcodeInstNo.ToString();
                        }
                    }
                    // New codes are checked again in memory and against the database, which
                    // repeats until the database reply has no comma.
                    CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
                    CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase();
                }
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// To do Transaction Validation
        /// </summary>
        public bool ValidTransaction()
        {
            // The body is checked only after the header passes, and each failure shows one message
            // naming the failing part.
            bool isV1 = _viewModel.DoHeaderTransactionValidation();
            if (isV1)
            {
                bool isV2 = _viewModel.DoBodyTransactionValidation();
                if (isV2)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// To check EANCode is exist in Database
        /// </summary>
        /// <returns></returns>
        private bool EANCodeValidation()
        {
            // Sends all rows for an EAN check. It returns true only when the reply has no comma
            // and no row ends up with a ToolTip. An empty reply, a reply containing a comma or an
            // exception all return false.
            try
            {
                XElement xmain = new XElement("Barcode");
                int rnocount = 0;
                foreach (SMPurchaseVouchersBodyData bodydata in _viewModel._bodyDataSource)
                {
                    rnocount++;
                    XElement xelem = new XElement("BarcodeData",
                                                new XAttribute("RNo", rnocount),
                                                new XAttribute("Barcode", bodydata.Barcode),
                                                new XAttribute("EANCode", bodydata.ENCode),
                                                new XAttribute("PLUCode", bodydata.PLUCode),
                                                new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                                new XAttribute("ProductId", bodydata.Product.Id),
                                                new XAttribute("MRP", bodydata.MRP),
                                                new XAttribute("SalesRate", bodydata.SalesPrice),
                                                new XAttribute("SDiscRate", bodydata.SalesDiscount),
                                                new XAttribute("ExpiryDate", bodydata.ExpiryDateAsyyyyMMdd)
                                    );
                    xmain.Add(xelem);
                }

                string result = dch.GetResultFromDataBase(SPName.InsertPurchaseVouchers.ToString(), xmain, TransType.EANCodeValidationTransType.ToString());

                // Marks the rows whose EANCode already exists
                if (!string.IsNullOrEmpty(result))
                {
                    // Earlier marks are cleared first, so flags from a previous run do not remain.
                    foreach (SMPurchaseVouchersBodyData data in _viewModel._bodyDataSource)
                    {
                        data.ToolTip = string.Empty;
                        data.ErrorLabel = string.Empty;
                    }
                    if (result.Contains(','))
                    {
                        string[] rowrno = result.Split(',');
                        foreach (var item in rowrno)
                        {
                            // Listed RNo values are 1-based and "0" entries are skipped. This
                            // branch returns false even when no row was marked.
                            if (item != "0")
                            {
                                _viewModel._bodyDataSource[Convert.ToInt32(item) - 1].ToolTip = "EANCode already exists";
                                _viewModel._bodyDataSource[Convert.ToInt32(item) - 1].ErrorLabel = "*";
                            }
                        }
                    }
                    else
                    {
                        foreach (SMPurchaseVouchersBodyData eanCodedata in _viewModel._bodyDataSource)
                        {
                            if (!string.IsNullOrEmpty(eanCodedata.ENCode) && string.IsNullOrEmpty(eanCodedata.ToolTip))
                            {
                                // Rows that share an EAN code but differ in product, MRP, sales
                                // price, sales discount or expiry date are flagged together. The
                                // outer loop only starts from rows that do not yet carry a ToolTip.
                                List<SMPurchaseVouchersBodyData> validList = _viewModel._bodyDataSource.Where(x => x.ENCode.Trim().Equals(eanCodedata.ENCode.Trim())
                                                                                    && (!(x.Product.Id.Equals(eanCodedata.Product.Id) && x.MRP.Equals(eanCodedata.MRP) && x.SalesPrice.Equals(eanCodedata.SalesPrice)
                                                                                            && x.SalesDiscount.Equals(eanCodedata.SalesDiscount)) || !x.ExpiryDate.Equals(eanCodedata.ExpiryDate))
                                                                                )
                                                                          .ToList();
                                if (validList != null && validList.Count() > 0)
                                {
                                    foreach (SMPurchaseVouchersBodyData itemdata in validList)
                                    {
                                        itemdata.ToolTip = "EANCode already exists";
                                        itemdata.ErrorLabel = "*";
                                    }
                                }
                            }
                        }

                        // Passes only when the number of rows without a ToolTip equals the total
                        // row count.
                        if (_viewModel._bodyDataSource.Where(x => string.IsNullOrEmpty(x.ToolTip)).Count() == _viewModel._bodyDataSource.Count())
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            { }
            return false;
        }
        #endregion
    }
}

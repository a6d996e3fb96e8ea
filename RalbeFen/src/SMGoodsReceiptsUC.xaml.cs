/*
 * Code-behind for a goods-receipt entry screen: item button handlers build body rows from the
 * barcode panel and merge repeat entries, while the save path turns the screen into one XML
 * payload for a stored procedure. Before any save or update, GetBarcodes seeds the running number
 * barcodeInstNo, and EliminatingDuplicatePLUCode then assigns or reassigns PLU codes from it,
 * checking first within the grid and then against the database. GetXElementForSave reads that
 * final counter and those codes, so this order must hold. Import mode instead groups the rows by
 * header fields and saves each group as its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using TransType = TalleTor.LandevelEnums.TransType;
 
namespace RalbeFen
{
    public partial class SMGoodsReceiptsUC : UserControl
    {
        #region Button Click's

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Unlocks the price, quantity, discount and expiry editors so the loaded line can be
            // changed.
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
            // Clearing BtnNewClicked means btnAdd_Click will again require a non-empty barcode
            // before it accepts the line.
            _viewModel._barcodePrpertiesData.PLUCode = string.Empty;
            _viewModel._barcodePrpertiesData.BtnNewClicked = false;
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
            // The flag blocks a second reprint from starting while the first is still running. It
            // is reset straight after the call, so it only covers re-entry during that call.
            if (!reprintDone)
            {
                reprintDone = true;
                ReprintTransaction();
                reprintDone = false;
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Same re-entry guard as reprint, here around the delete path.
            if (!deleteDone)
            {
                deleteDone = true;
                DeleteMechanism();
                deleteDone = false;
            }
        }

        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            ConfigureTransaction();
        }

        private void btnTender_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnCreditVoucher_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnClearEntry_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // A line is accepted only when it has a barcode or came from the New button, a
            // positive total of received plus free quantity, and a product with a positive id.
            if ((!string.IsNullOrEmpty(_viewModel._barcodePrpertiesData.Barcode) || _viewModel._barcodePrpertiesData.BtnNewClicked) && _viewModel._barcodePrpertiesData.Qty + _viewModel._barcodePrpertiesData.FreeQty > 0 && _viewModel._barcodePrpertiesData.Product.Id > 0)
            {
                // Row index used to move focus to the added or merged line in the grid.
                int ElementAtRemoveItemHere = 0;
                var data = new SMPurchaseBodyData(_viewModel);
                data.Barcode = _viewModel._barcodePrpertiesData.Barcode;
                data.Product = _viewModel._barcodePrpertiesData.Product;
                data.HSN = _viewModel._barcodePrpertiesData.HSN;
                data.Unit = _viewModel._barcodePrpertiesData.Unit;
                data.IsSerialNoProduct = _viewModel._barcodePrpertiesData.IsSerialNoProduct;

                data.PLUCode = _viewModel._barcodePrpertiesData.PLUCode;
                data.ENCode = _viewModel._barcodePrpertiesData.ENCode;
                data.BasicCost = _viewModel._barcodePrpertiesData.BasicCost;
                data.CostPrice = _viewModel._barcodePrpertiesData.CostPrice;
                data.MRP = _viewModel._barcodePrpertiesData.MRP;
                data.SalesDiscount = _viewModel._barcodePrpertiesData.SalesDiscount;
                data.SalesPrice = _viewModel._barcodePrpertiesData.SalesPrice;
                data.ExpiryDate = _viewModel._barcodePrpertiesData.ExpiryDate;
                data.WSPrice = _viewModel._barcodePrpertiesData.WSPrice;
                data.Qty = _viewModel._barcodePrpertiesData.Qty;
                data.FreeQty = _viewModel._barcodePrpertiesData.FreeQty;

                data.CPValue = _viewModel._barcodePrpertiesData.CPValue;
                data.Disc1Percentage = _viewModel._barcodePrpertiesData.Disc1Percentage;
                data.Disc2Percentage = _viewModel._barcodePrpertiesData.Disc2Percentage;
                data.CDPercentage = _viewModel._barcodePrpertiesData.CDPercentage;
                data.Disc1 = _viewModel._barcodePrpertiesData.Disc1;
                data.Disc2 = _viewModel._barcodePrpertiesData.Disc2;
                data.CashDisc = _viewModel._barcodePrpertiesData.CashDisc;
                data.VATRate = _viewModel._barcodePrpertiesData.VATRate;
                data.VAT = _viewModel._barcodePrpertiesData.VAT;
                data.CSTRate = _viewModel._barcodePrpertiesData.CSTRate;
                data.CST = _viewModel._barcodePrpertiesData.CST;
                data.CessRate = _viewModel._barcodePrpertiesData.CessRate;
                data.Cess = _viewModel._barcodePrpertiesData.Cess;

                data.Net = _viewModel._barcodePrpertiesData.Net;
                data.Narration = _viewModel._barcodePrpertiesData.Remarks;
                data.SKUQOH = _viewModel._barcodePrpertiesData.SKUQOH;
                data.PLUQty = _viewModel._barcodePrpertiesData.PLUQty;
                data.BtnNewClicked = _viewModel._barcodePrpertiesData.BtnNewClicked;
                data.ContraAccount = _viewModel._headerData.ContraAccount;

                // Finds an existing row for the same product and unit, with the same barcode, EAN
                // and PLU codes compared case-insensitively, and the same basic cost, MRP, sale
                // price, sales discount and expiry date.
                var collection = (_viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.Unit.Id.Equals(data.Unit.Id) && x.Barcode.ToLower().Equals(data.Barcode.ToLower()) &&
                    x.ENCode.ToLower().Equals(data.ENCode.ToLower()) && x.PLUCode.ToLower().Equals(data.PLUCode.ToLower()) && x.BasicCost.Equals(data.BasicCost)
                    && x.MRP.Equals(data.MRP) && x.SalesPrice.Equals(data.SalesPrice) && x.SalesDiscount.Equals(data.SalesDiscount) && x.ExpiryDate.Equals(data.ExpiryDate))).ToList();

                // On a match the new entry is folded into the first matching row instead of adding
                // a row. For example, an existing Qty of 5 plus a new Qty of 3 gives 8, and
                // CPValue, taxes and Net are summed the same way.
                if (collection != null && collection.Count > 0)
                {
                    collection[0].Qty = collection[0].Qty + data.Qty;
                    collection[0].FreeQty = collection[0].FreeQty + data.FreeQty;
                    collection[0].CPValue = collection[0].CPValue + data.CPValue;
                    collection[0].VAT = collection[0].VAT + data.VAT;
                    collection[0].CST = collection[0].CST + data.CST;
                    collection[0].Cess = collection[0].Cess + data.Cess;
                    collection[0].Net = collection[0].Net + data.Net;
                    ElementAtRemoveItemHere = _viewModel._bodyDataSource.IndexOf(collection[0]);
                }
                else
                {
                    _viewModel._bodyDataSource.Add(data);
                    ElementAtRemoveItemHere = _viewModel._bodyDataSource.IndexOf(data);
                }
                // Totals are recalculated after each add or merge, before the panel is cleared and
                // focus moves to the affected row.
                _viewModel.UpdateSummaryData();
                ClearBarcodePropertiesPanel();
                ShowingFocusOnRecentlyAddedProduct(ElementAtRemoveItemHere);
                txtSKUPLUEANCode.Text = string.Empty;
                txtSKUPLUEANCode.Focus();
            }
            else
            {
                // Shown when the check above fails; the line is not added.
                msh.MessageBox(MessageType.Success, "(SKU Code or Click Button 'New') , Product and (Received Qty or Free Qty) should be mandatory.");
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        #endregion

        #region Transaction Configurations

        public bool ConfigureTransaction()
        {
            // A positive BaseMenuItemId uses the default overload; otherwise the extra argument 1
            // is passed. Both paths return true.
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

        bool TransSaveProcess()
        {
            // The pending id is fetched again for the header branch before any save path runs.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool isValid = false;
            // Non-import mode either inserts or updates depending on editMode. Import mode
            // validates first and then saves the grid as several transactions.
            if (chbxImport.IsChecked == false)
            {
                if (!editMode)
                    isValid = SaveMechanism();
                else
                    isValid = TransUpdateProcess();
            }
            else if (chbxImport.IsChecked == true)
            {
                if (ImportValidation())
                {
                    // Barcode numbering must be seeded and PLU codes resolved before the import
                    // rows are serialized.
                    GetBarcodes();
                    EliminatingDuplicatePLUCode();
                    isValid = ImportSaveProcess(false);
                    if (isValid)
                    {
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(MessageType.Success, "Transactions saved successfully.");
                    }
                }
            }
            if (isValid)
            {
                // Barcode label generation runs only after a successful save and only when
                // isBarcodeGenerate is set. It uses the body rows after their PLU codes were
                // assigned.
                if (isBarcodeGenerate)
                {
                    var helper = new PrintHelper();
                    helper.BarcodeFileGenerationAndPrintProcessForRMAReports(_viewModel._headerData, _viewModel._bodyDataSource, false);
                }
            }
            return isValid;
        }

        bool SaveMechanism()
        {
            bool isValid = false;
            // Nothing is sent unless ValidTransaction passes, and a failed validation returns
            // false.
            if (ValidTransaction())
            {
                GetBarcodes();
                EliminatingDuplicatePLUCode();
                // The new transaction id is the stored last id for the branch plus one.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                var xElement = GetXElementForSave();
                var result = dch.GetResultFromDataBase(SPName.LandevelTransInput.ToString(), xElement, TransType.S_Add.ToString());
                // The procedure's result is read as the new voucher number; text that is not a
                // number makes the save fail.
                isValid = int.TryParse(result, out voucherNo);
                if (isValid && voucherNo > 0)
                {
                    // The formatted voucher number is shown to the user and kept on _fmData as the
                    // last series and number, which SetColorToTheLastVoucherNo reads later.
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    // An SMS is sent only after a positive voucher number and only when sendSMS is
                    // set.
                    if (sendSMS)
                    {
                        var smsHelper = new SMSHelper();
                        smsHelper.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Check The Entered Values.");
                }
            }
            return isValid;
        }

        bool TransUpdateProcess()
        {
            // On success the last voucher display is restored and the screen is reset for a new
            // entry.
            bool isValid = UpdateMechanism();
            if (isValid)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return isValid;
        }

        bool UpdateMechanism()
        {
            bool isValid = false;

            if (ValidTransaction())
            {
                GetBarcodes();
                EliminatingDuplicatePLUCode();

                var xElement = GetXElementForSave();
                // The update path treats an empty result from the procedure as success.
                string result = dch.GetResultFromDataBase(SPName.LandevelTransInput.ToString(), xElement, TransType.D_Update.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The series and number go back to the ones being edited so later display and
                    // printing refer to the updated voucher.
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;
                    // BRS details are removed using _transId before it is reset to 0 below;
                    // swapping these two lines would pass 0.
                    ch.RemoveBRSTransactionDetails(_viewModel._transId);
                    isValid = true;
                    _viewModel._transId = 0;
                    var editedTransactionNo = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Success, "Transaction '" + editedTransactionNo + "' updated successfully.");
                    if (sendSMS)
                    {
                        var smsHelper = new SMSHelper();
                        smsHelper.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }
            return isValid;
        }

        XElement GetXElementForSave()
        {
            XElement returnXElement = new XElement("Trans");
            // The transacting user is stamped only on new entries, so an update keeps the original
            // user.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The voucher series is worked out again from menu item, date, branch and executive
            // series text each time the payload is built, and the result is stored in
            // _voucherSeries.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, _voucherSeries);
            XElement xElementVI = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);
            XElement xElementTH = _viewModel.GetHeaderDataXElement();
            XElement xElementTD = _viewModel.GetProductsDataXElementRowWise(editMode);
            XElement xElementNP = _viewModel.GetPendingBalanceDataXElement();
            XElement xElementLD = _viewModel.GetLedgerDataXElementRowWise();
            XElement xElementSD = _viewModel.GetStockLedgerDataXElementRowWiseForInput(editMode);
            XElement xElementSV = _viewModel.GetStockValuationDataXElementRowWiseForInput();
            XElement xElementTS = _viewModel.GetSummaryDataXElement();
            XElement xElementTD_TAX = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement xElementTCRDD = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            // In edit mode the voucher-info element is left out, so only the new entry path sends
            // fresh numbering data.
            if (editMode)
            {
                returnXElement.Add(xElementTH, xElementTD, xElementNP, xElementLD, xElementSD, xElementSV, xElementTS, xElementTD_TAX, xElementTCRDD);
            }
            else
            {
                returnXElement.Add(xElementVI, xElementTH, xElementTD, xElementNP, xElementLD, xElementSD, xElementSV, xElementTS, xElementTD_TAX, xElementTCRDD);
            }

            #region This code is used for BarCode Printing.
            // Barcode rows are built with the edit or new variant to match the mode.
            XElement xElementERD = new XElement("Data");
            if (editMode)
                xElementERD = _viewModel.GetProductsBarcodeDataXElementRowWiseForInputEditMode();
            else
                xElementERD = _viewModel.GetProductsBarcodeDataXElementRowWiseForInput();

            // When barcodeInstNo is 0 an empty Data element is still appended, so the payload
            // keeps the same element count.
            XElement xElementMaxInstNo = new XElement("Data");
            if (barcodeInstNo > 0)
            {
                xElementMaxInstNo = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
            }
            returnXElement.Add(xElementERD, xElementMaxInstNo);
            #endregion
            return returnXElement;
        }

        void GetBarcodes()
        {
            // Fetches the latest barcode instance number from the database and raises it to at
            // least 50000000. Any exception is swallowed; if it happens during the call or the
            // conversion, the floor step is skipped and barcodeInstNo keeps its earlier value.
            try
            {
                string result = string.Empty;
                XElement xElement = new XElement("Value");
                result = dch.GetResultFromDataBase(SPName.LandevelGetLatestDataCount.ToString(), xElement, TransType.TrnslInstNo.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    barcodeInstNo = Convert.ToInt32(result);
                }
                if (barcodeInstNo < 50000000)
                {
                    barcodeInstNo = 50000000;
                }
            }
            catch
            {
            }
        }

        void EliminatingDuplicatePLUCode()
        {
            // An empty or null grid sends nothing and leaves PLU codes unchanged.
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                XElement xElement = new XElement("Barcode");
                int RowNumber = 0;
                foreach (SMPurchaseBodyData data in _viewModel._bodyDataSource)
                {
                    RowNumber++;
                    // RNo is 1-based, so the reply's RNo must be reduced by one to index
                    // _bodyDataSource; the rows must not be reordered between sending and reading
                    // the reply.
                    XElement xElementProduct = new XElement("BarcodeData", new XAttribute("RNo", RowNumber), new XAttribute("Barcode", data.Barcode), new XAttribute("EANCode", data.ENCode), new XAttribute("PLUCode", data.PLUCode), new XAttribute("BinId", _viewModel._headerData.StorageBin.Id), new XAttribute("ProductId", data.Product.Id), new XAttribute("MRP", data.MRP), new XAttribute("SalesRate", data.SalesPrice), new XAttribute("SDiscRate", data.SalesDiscount), new XAttribute("ExpiryDate", data.ExpiryDateAsyyyyMMdd));
                    xElement.Add(xElementProduct);
                }
                var result = dch.GetResultFromDataBase(SPName.LandevelTransInput.ToString(), xElement, TransType.CodeAsPs.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultDocument = XElement.Parse(result);
                    if (resultDocument != null)
                    {
                        foreach (XElement element in resultDocument.Elements())
                        {
                            // Reply elements without RNo, PLUCode and NewPLUCode attributes are
                            // ignored.
                            if (element.Attribute("RNo") != null && element.Attribute("PLUCode") != null && element.Attribute("NewPLUCode") != null)
                            {
                                // "false" means an existing PLU code was found for the row, and
                                // that code is copied onto it.
                                if (element.Attribute("NewPLUCode").Value == "false")
                                    _viewModel._bodyDataSource[Convert.ToInt32(element.Attribute("RNo").Value) - 1].PLUCode = element.Attribute("PLUCode").Value;
                                else
                                {
                                    // For a new code, a row with no PLU code gets the next counter
                                    // value. For example, with barcodeInstNo at 50000000, two such
                                    // rows get 50000001 and 50000002. Rows that already had a code
                                    // keep it but are still marked NewPLUCode.
                                    if (string.IsNullOrEmpty(_viewModel._bodyDataSource[Convert.ToInt32(element.Attribute("RNo").Value) - 1].PLUCode))
                                    {
                                        barcodeInstNo++;
                                        _viewModel._bodyDataSource[Convert.ToInt32(element.Attribute("RNo").Value) - 1].PLUCode = Convert.ToString(barcodeInstNo);
                                    }
                                    _viewModel._bodyDataSource[Convert.ToInt32(element.Attribute("RNo").Value) - 1].NewPLUCode = true;
                                }
                            }
                        }
                        // Only new codes are checked, first against other grid rows and then
                        // against the database.
                        CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
                        CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase();
                    }
                }
            }
        }

        /// <summary>
        /// Looks only at rows with a non-empty new PLU code. A row gets the next counter value and
        /// is flagged IsDuplicate when its code equals its own barcode or EAN code; when another
        /// row holds the same code but differs in barcode, MRP, sales discount, sale price or
        /// expiry, or uses it as EAN or barcode; or when a row with a different PLU code uses this
        /// code as its barcode or EAN.
        /// </summary>
        void CheckDuplicatePLUCodeExistsForNewPLUCodeOnly()
        {
            foreach (SMPurchaseBodyData data in _viewModel._bodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.PLUCode) && data.NewPLUCode == true)
                {
                    if (!(data.Barcode != data.PLUCode && data.ENCode != data.PLUCode && _viewModel._bodyDataSource.Where(x => x.PLUCode.Equals(data.PLUCode) && (!(x.Barcode.Equals(data.Barcode) && x.MRP.Equals(data.MRP) && x.SalesDiscount.Equals(data.SalesDiscount) &&
                        x.SalesPrice.Equals(data.SalesPrice) && x.ExpiryDate.Equals(data.ExpiryDate) && !x.Barcode.Equals(data.PLUCode)) || x.ENCode.Equals(data.PLUCode))).Count() <= 0) ||
                        _viewModel._bodyDataSource.Where(x => x.PLUCode.Equals(data.PLUCode) == false && (x.Barcode.Equals(data.PLUCode) || x.ENCode.Equals(data.PLUCode))).Count() > 0)
                    {
                        barcodeInstNo++;
                        // The replacement code is always a fresh counter value, higher than any
                        // earlier one given out in this run.
                        data.PLUCode = Convert.ToString(barcodeInstNo);
                        data.IsDuplicate = true;
                    }
                    else
                        data.IsDuplicate = false;
                }
            }
            // Runs further passes until one flags no row; a row that passes a later check is set
            // back to IsDuplicate false there.
            if (_viewModel._bodyDataSource.Where(x => x.IsDuplicate.Equals(true)).Count() > 0)
                CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
        }

        /// <summary>
        /// Sends the row number and PLU code of every NewPLUCode row; RowNumber counts all rows, so
        /// these numbers stay 1-based grid positions.
        /// </summary>
        void CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase()
        {
            XElement xElement = new XElement("Barcode");
            int RowNumber = 0;
            foreach (SMPurchaseBodyData data in _viewModel._bodyDataSource)
            {
                RowNumber++;
                if (data.NewPLUCode)
                {
                    XElement xElementProduct = new XElement("BarcodeData", new XAttribute("RNo", RowNumber), new XAttribute("PLUCode", data.PLUCode));
                    xElement.Add(xElementProduct);
                }
            }
            var result = dch.GetResultFromDataBase(SPName.LandevelTransInput.ToString(), xElement, TransType.DupPluOne.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                // The reply is a comma-separated list of row numbers and "0" entries. For example,
                // "0,3" gives row 3 the next counter value. A reply with no comma is not acted on.
                if (result.Contains(','))
                {
                    string[] vs = result.Split(',');
                    foreach (string s in vs)
                    {
                        if (s != "0")
                        {
                            barcodeInstNo++;
                            _viewModel._bodyDataSource[Convert.ToInt32(s) - 1].PLUCode = Convert.ToString(barcodeInstNo);
                        }
                    }
                    // Fresh codes could clash again, so both checks are run again. The cycle stops
                    // once the database reply has no comma.
                    CheckDuplicatePLUCodeExistsForNewPLUCodeOnly();
                    CheckDuplicatePLUCodeExistsForNewPLUCodeOnlyFromDataBase();
                }

            }
        }

        void SetColorToTheLastVoucherNo()
        {
            // Rebuilds the last voucher label from the values on _fmData, which the save paths set
            // after each successful insert.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        bool ImportSaveProcess(bool printMode)
        {
            bool isValid = false;
            // Import rows are grouped by date, party, reference bill number, remarks, voucher
            // type, reference bill date and executive. Each group becomes one header object whose
            // party, voucher type and executive are reloaded from master data.
            var dataGroup = from t in _viewModel._bodyDataSource
                            group t by new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id } into grp
                            select new SMPurchaseBodyData(_viewModel)
                            {
                                 Date = Convert.ToDateTime(grp.Key.date), Party = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()), RefBillNo = grp.Key.refBillNo, Remarks = grp.Key.remarks, VoucherType = _viewModel.lh.GetCommonMstData(grp.Key.voucherType), RefBillDate = Convert.ToDateTime(grp.Key.refBillDate), Executive = _viewModel.lh.GetCommonMstData(grp.Key.executive)
                            };
            var headerList = dataGroup.ToList();
            // With no rows there are no groups and the method returns false.
            if (headerList != null && headerList.Count > 0)
            {
                foreach (var headData in headerList)
                {
                    // Collects the body rows of the current group, comparing both dates by their
                    // date part only, and saves them as one transaction.
                    var filterList = _viewModel._bodyDataSource.Where(x => Convert.ToDateTime(x.Date.Date).Equals(Convert.ToDateTime(headData.Date).Date) && x.Party.Id.Equals(headData.Party.Id) && x.RefBillNo.Equals(headData.RefBillNo) && x.Remarks.Equals(headData.Remarks) && x.VoucherType.Id.Equals(headData.VoucherType.Id) && Convert.ToDateTime(x.RefBillDate.Date).Equals(Convert.ToDateTime(headData.RefBillDate).Date) && x.Executive.Id.Equals(headData.Executive.Id)).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        isValid = SavingTransactionsProcess(filterList);
                        // Stops at the first group that fails; groups saved before it stay saved.
                        if (!isValid)
                            return false;
                    }
                }
            }
            return isValid;
        }

        bool SavingTransactionsProcess(List<SMPurchaseBodyData> filterList)
        {
            bool isValid = false;
            // Each group gets its own pending id and a new transaction id, the stored last id plus
            // one, read again per group so that every group is numbered after the one saved before
            // it.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            var xElement = GetXElementForSave(filterList);
            string result = dch.GetResultFromDataBase(SPName.LandevelTransInput.ToString(), xElement, TransType.S_Add.ToString());
            // As in SaveMechanism, the procedure result is read as the voucher number, and only a
            // positive number updates the last voucher values on the header and on _fmData.
            isValid = int.TryParse(result, out voucherNo);
            if (isValid && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (isValid && !(voucherNo > 0))
            {

            }
            else
            {
                // Reached only when the result is not a number; the method then returns false and
                // the import stops.
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return isValid;
        }

        #endregion
    }
}

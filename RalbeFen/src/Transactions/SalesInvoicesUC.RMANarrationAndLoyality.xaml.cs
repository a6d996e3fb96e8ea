/*
 * Event handlers for the sales invoice screen: the sales account combo in the grid, the RMA
 * serial-number dialog, the last-transaction rate picker, the sale-rate change dialog, row
 * narration, the bill customer discount toggle, filling delivery dates, and loyalty lookup and
 * redemption. Most grid handlers take their row from dgBody.CurrentCell or the sender's
 * DataContext as an AccountingSalesBodyData and write results back into that row. Header, body and
 * footer state all live on _viewModel. The RMA path runs RMAButtonClickProcess, then
 * RMAUCLoadingProcess, then BarcodeAttributesAddingProcessForRMA per serial, then
 * AddRMADatatoBody. Loyalty lookups by mobile or card number prepare the footer values that
 * LRMethod later checks and redeems against.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        #region Transaction Engine's Events

        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Acts only while constructorOpen is set and CustomComboBox.accoountWindowOpened is
            // not, so loading the combo while that account window is open does not refocus it or
            // fetch lists.
            if (constructorOpen)
            {
                if (!CustomComboBox.accoountWindowOpened)
                {
                    ComboBox combo = sender as ComboBox;
                    if (combo != null)
                    {
                        combo.Focus();
                        AccountingSalesBodyData bodyData = combo.DataContext as AccountingSalesBodyData;
                        if (bodyData != null)
                        {
                            List<CommonMstData> partyList = new List<CommonMstData>();

                            // The extra party list is fetched only for a row with no contra
                            // account yet (Id 0). For a row that already has one, an empty list is
                            // passed to the loader below.
                            if (bodyData.ContraAccount.Id == 0)
                            {
                                partyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.AccountMst, MasterType.GlobalItem, _viewModel._headerData.Branch);
                            }

                            ch.GetMastersListInMasterLoadedEventForAllTypes(combo, bodyData.ContraAccount, _viewModel.ContraAccountList, partyList);
                        }
                    }
                }
            }
        }

        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing and key handling both pass the account master type, MasterType.GlobalItem and
            // the header's branch. Together with the Loaded handler, they work from the same
            // _viewModel.ContraAccountList.
            ch.comboCommonMstPreviewTextInput(MstTypeId.AccountMst, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.GlobalItem, _viewModel._headerData.Branch);
        }

        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.AccountMst, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.GlobalItem, _viewModel._headerData.Branch);
        }

        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.Focus();
        }

        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            RMAButtonClickProcess();
        }

        public void RMAButtonClickProcess()
        {
            var ss = dgBody.CurrentCell;
            // A storage bin must be chosen before any row check, because the RMA dialog is built
            // around _viewModel._headerData.StorageBin.
            if (_viewModel._headerData.StorageBin.Id > 0)
            {
                AccountingSalesBodyData data = dgBody.CurrentCell.Item as AccountingSalesBodyData;
                // The row needs a product and a combined quantity of at least one. Free quantity
                // counts, so Qty 0 with FreeQty 1 passes, while Qty 0.5 with FreeQty 0.3 (sum 0.8)
                // fails.
                if (data != null && data.Product != null && data.Product.Id > 0 && (data.Qty + data.FreeQty) >= 1)
                {
                    // With row-wise single barcode on, the row is forced to non-unique (0). This
                    // lets the batch-barcode branch of the check below accept it.
                    if (LoginUserOptions.EnableRowWiseSingleBarcode) data.IsUnique = 0;
                    // The product's base unit data supplies IsSerialNoProduct, which both
                    // barcode-type validations use to decide if RMA entry is allowed.
                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    // The row passes if the serial/manual barcode validation succeeds, or if the
                    // batch validation succeeds and the row is non-unique. Any other case shows
                    // the manual-barcode error.
                    if (data != null && data.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(baseUnitData.IsSerialNoProduct) || (_viewModel.bvh.ValidationForBatchBarcodeTypes(baseUnitData.IsSerialNoProduct) && data.IsUnique.Equals(0))))
                    {
                        RMAUCLoadingProcess(data);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please select manual barcode.");
                    }
                }
                else
                {
                    // The messages are checked from most general to most specific, so exactly one
                    // error is shown. A missing product outranks a low quantity unless both apply,
                    // as in Product.Id 0 with Qty 0.
                    if (data == null || data.Product == null)
                    {
                        msh.MessageBox(MessageType.Error, "Product should not be Empty.");
                    }
                    else if (data.Product.Id == 0 && data.Qty < 1)
                    {
                        msh.MessageBox(MessageType.Error, "Product should not be Empty and Qty should not be less than One.");
                    }
                    else if (data.Product.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "Product should not be Empty.");
                    }
                    else if (data.Qty < 1)
                    {
                        msh.MessageBox(MessageType.Error, "Qty should not be less than One.");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the storage bin.");
            }
        }

        public void RMAUCLoadingProcess(AccountingSalesBodyData data)
        {
            // uc holds a BarcodeWindowForSales that receives the bin, the product, the total count
            // (Qty + FreeQty), the row's existing RMA list, the whole body list, the row's
            // IsUnique value and editMode.
            uc = new BarcodeWindowForSales(_viewModel._headerData.StorageBin, data.Product, data.Qty + data.FreeQty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;

            // Rows of the NonConversion pending type get the serial-number combo disabled before
            // the dialog opens.
            if (data.PendingTypeId == Convert.ToInt32(PendingType.NonConversion)) uc.comboSerialNo.IsEnabled = false;
            cwin.ShowDialog();

            // After the modal dialog closes, the row is read again from the grid's current cell.
            // All the writes below go to whichever row is current at that point.
            data = dgBody.CurrentCell.Item as AccountingSalesBodyData;
            if (cwin.OKClicked)
            {
                // On OK, the number of entries must equal the combined quantity. For example, Qty
                // 2 with FreeQty 1 needs exactly 3 entries in uc._dataSource.
                if ((data.Qty + data.FreeQty) == uc._dataSource.Count)
                {
                    // The row's list is cleared and rebuilt with fresh RMAData copies carrying
                    // SerialNo, VoucherNo, Date, Details and AgainstTransId. Each copy is also
                    // appended to uc._tempDataSource.
                    data.RMADataSource.Clear();
                    foreach (RMAData _data in uc._dataSource)
                    {
                        RMAData rmaData = new RMAData();
                        rmaData.SerialNo = _data.SerialNo;
                        rmaData.VoucherNo = _data.VoucherNo;
                        rmaData.Date = _data.Date;
                        rmaData.Details = _data.Details;
                        rmaData.AgainstTransId = _data.AgainstTransId;
                        data.RMADataSource.Add(rmaData);

                        uc._tempDataSource.Add(rmaData);

                        // Each serial may also overwrite the row's colour, size, rates and expiry
                        // from its barcode data, so the last serial processed decides the final
                        // values.
                        BarcodeAttributesAddingProcessForRMA(data, _data);
                    }

                    // The dialog's row holding list is emptied only on a successful accept, before
                    // the window is closed.
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // A non-unique row accepts a single entry whatever its quantity, for example
                    // one batch barcode for Qty 5. The list is then rebuilt the same way as in the
                    // matching-count branch.
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData _data in uc._dataSource)
                        {
                            RMAData rmaData = new RMAData();
                            rmaData.SerialNo = _data.SerialNo;
                            rmaData.VoucherNo = _data.VoucherNo;
                            rmaData.Date = _data.Date;
                            rmaData.Details = _data.Details;
                            rmaData.AgainstTransId = _data.AgainstTransId;
                            data.RMADataSource.Add(rmaData);

                            uc._tempDataSource.Add(rmaData);
                            BarcodeAttributesAddingProcessForRMA(data, _data);
                        }

                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // On a count mismatch the dialog stays open, and every entry in
                        // uc._tempRowRMADataSource is added back onto the row's RMA list.
                        msh.MessageBox(MessageType.Error, "Qty doesn't Match.");

                        foreach (RMAData _data in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(_data);
                        }
                    }
                }
            }
            else
            {
                // Cancel adds the same _tempRowRMADataSource entries back onto the row's list.
                foreach (RMAData _data in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(_data);
                }
            }

            // LineInfo is rebuilt only when the row has entries. Serials are joined with ", " and
            // no separator follows the last one, so A1, B2 and C3 give "A1, B2, C3". An empty list
            // leaves LineInfo unchanged.
            if (data.RMADataSource.Count > 0)
            {
                int len = 0;
                data.LineInfo = string.Empty;

                foreach (RMAData _data in data.RMADataSource)
                {
                    len++;
                    if (len < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + _data.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + _data.SerialNo;
                    }
                }
            }
        }



        private void BarcodeAttributesAddingProcessForRMA(AccountingSalesBodyData data, RMAData rmaData)
        {
            // Barcode attributes are applied only with row-wise single barcode on. The serial is
            // resolved in the header's storage bin, and only the first returned XElement is used.
            if (LoginUserOptions.EnableRowWiseSingleBarcode)
            {
                string s = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(rmaData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
                var xEleList = abh.GetXelementListByGivenString(s);
                if (xEleList != null && xEleList.Count > 0)
                {
                    AddRMADatatoBody(xEleList[0], data);
                }
            }
        }

        public void AddRMADatatoBody(System.Xml.Linq.XElement xele, AccountingSalesBodyData data)
        {
            // Attributes are applied in a fixed order. If any value fails to convert, the empty
            // catch stops the remaining assignments and keeps those already made.
            try
            {
                if (xele.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                if (xele.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                if (xele.Attribute("MarginRate") != null) data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                if (xele.Attribute("SDiscRate") != null) data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                if (xele.Attribute("ExpiryDate") != null)
                {
                    data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                    // ExpiryDateString is refreshed from ExpiryDateAsddMMyyyy right after
                    // ExpiryDate is set, so the display form follows the new date.
                    data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                }

                // The barcode's SalesRate becomes Rate only when
                // SetRateAndMRPByChangeOfProductOrUnit returns false for the product. Otherwise
                // the Rate already on the row stays.
                if (!_viewModel.SetRateAndMRPByChangeOfProductOrUnit(data.Product.Id))
                {
                    if (xele.Attribute("SalesRate") != null) data.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }
                if (xele.Attribute("MRP") != null) data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                if (xele.Attribute("AddlCommissionRate") != null) data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                if (xele.Attribute("PRate") != null) data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                // SalesRate and SRate are both taken from the same attribute whether or not Rate
                // was set above.
                if (xele.Attribute("SalesRate") != null)
                {
                    data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                    data.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }
            }
            catch
            {
            }
        }

        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing the date picker as soon as it loads puts keyboard input into the expiry
            // cell editor.
            TransDefaultDatePicker date = sender as TransDefaultDatePicker;
            date.Focus();
        }

        private void btnLTI_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button btn = sender as Button;
                btn.Focus();
            }
        }

        private void btnLTI_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo cell = dgBody.CurrentCell;
            AccountingSalesBodyData data = dgBody.CurrentCell.Item as AccountingSalesBodyData;
            // Both a product and a party are required, because LTIWindowUC is built from the pair.
            if (data != null && data.Product != null && data.Product.Id > 0 && _viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
            {
                LTIWindowUC lTIWindow = new LTIWindowUC(data.Product, _viewModel._headerData.Party);

                // The OK state is read once the LTIWindowUC object has been built.
                if (lTIWindow._cwin.OKClicked)
                {
                    if (lTIWindow._bodyDataSource != null && lTIWindow._bodyDataSource.Count > 0)
                    {
                        // Among the rows marked Select, the first one's Rate becomes the row rate.
                        // If none are selected, the rate is left as it was.
                        var LTI_Data = lTIWindow._bodyDataSource.Where(x => x.Select).ToList();
                        if (LTI_Data != null && LTI_Data.Count > 0)
                        {
                            data.Rate = LTI_Data[0].Rate;
                        }
                    }
                }

                if (sender is Button)
                {
                    // LTIContent is set to the rate rounded to two places, so 12.345 shows as
                    // "12.35". This happens even when the dialog was cancelled, but only when the
                    // sender is a Button.
                    data.LTIContent = Math.Round(data.Rate, 2).ToString();
                }
            }
            else
            {
                // Both missing gives the combined message. A missing party alone gives the party
                // message. The remaining case here is a missing product.
                if ((data == null || data.Product == null || data.Product.Id == 0) && (_viewModel._headerData.Party == null || _viewModel._headerData.Party.Id == 0))
                {
                    msh.MessageBox(MessageType.Error, "Please select the Party and Product.");
                }
                else if (_viewModel._headerData.Party == null || _viewModel._headerData.Party.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please select the Party.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Product.");
                }
            }
        }

        private void chbxChangeSaleRate_Loaded(object sender, RoutedEventArgs e)
        {
            // The sale-rate cell editor is focused on load, like the other editors in this grid.
            Button btn = sender as Button;
            btn.Focus();
        }

        private void chbxChangeSaleRate_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                AccountingSalesBodyData data = btn.DataContext as AccountingSalesBodyData;
                if (data != null)
                {
                    if (data.Product.Id > 0)
                    {
                        // The dialog is seeded with both VAT ratios, the current and purchase
                        // rates, the exchange rate data, the currency and the previous profit
                        // percentage.
                        SalesRateModificationUC rateModWin = new SalesRateModificationUC(data.RatioWithVAT, data.RatioWithoutVAT, data.Rate, data.PRate, data.ExchangeRate, data.CurrencyId, data.PrevPerc, data.NewExchangeRate);
                        rateModWin.cwin.ShowDialog();
                        // Rate, PrevPerc and NewExchangeRate are copied back only on OK. Cancel
                        // leaves the row untouched.
                        if (rateModWin.cwin.OKClicked)
                        {
                            data.Rate = rateModWin._data.SalesRate;
                            data.PrevPerc = rateModWin._data.ProfitPerc;
                            data.NewExchangeRate = rateModWin._data.NewExchangeRate;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Select Product");
                    }
                }
            }
        }

        private void txtNarration_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Pressing Ctrl only sets IsShortCtrlKeyDown. txtNarration_KeyUp reads the flag to
                // detect Ctrl+I.
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                {
                    IsShortCtrlKeyDown = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.FileLoadError, ex.Message);
            }
        }

        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row comes from the grid's current cell. A null row passes through, and
                // NotepadCallingProcess ignores it.
                DataGridCellInfo cell = dgBody.CurrentCell;
                AccountingSalesBodyData data = dgBody.CurrentCell.Item as AccountingSalesBodyData;
                NotepadCallingProcess(data);
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.FileLoadError, ex.Message);
            }
        }

        private void NotepadCallingProcess(AccountingSalesBodyData data)
        {
            try
            {
                if (data != null)
                {
                    // The narration dialog opens with the row's current Narration1. The text is
                    // written back only on OK.
                    NarrationShortCutKeyForBodyUC ncut = new NarrationShortCutKeyForBodyUC(data.Narration1, "Narration");
                    if (ncut.win.OKClicked)
                    {
                        data.Narration1 = ncut._narrationData.Narration1;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.FileLoadError, ex.Message);
            }
        }

        private void txtNarration_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (IsShortCtrlKeyDown)
                {
                    if (e.Key == Key.I)
                    {
                        SalesOrderKeyUp(sender as TextBox);
                    }
                }

                IsShortCtrlKeyDown = false;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.FileLoadError, ex.Message);
            }
        }

        public void SalesOrderKeyUp(object sender)
        {
            try
            {
                TextBox txtBox = sender as TextBox;
                if (txtBox != null)
                {
                    // The row is found through the text box's DataContext rather than the grid's
                    // current cell.
                    AccountingSalesBodyData data = txtBox.DataContext as AccountingSalesBodyData;
                    NotepadCallingProcess(data);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.FileLoadError, ex.Message);
            }
        }

        private void txtNarration1_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox != null)
            {
                // The narration editor takes focus as soon as it loads in the cell.
                txtBox.Focus();
            }
        }
        private void chbxBCDBCV_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box reapplies party discount rates on every row through
            // AssingPartyDiscRateWithProductType.
            SetBillCustomerDiscByCopyVNo();
        }

        private void SetBillCustomerDiscByCopyVNo()
        {
            // Rows change only when the header's IsBCDBCV reads 1 at the time of the event.
            if (_viewModel._headerData.IsBCDBCV == 1)
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    foreach (AccountingSalesBodyData data in _viewModel._bodyDataSource)
                    {
                        data.AssingPartyDiscRateWithProductType();
                    }
                }
            }
        }

        private void chbxBCDBCV_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking sets DiscRate to 0 on every row, but only when IsBCDBCV reads 0.
            if (_viewModel._headerData.IsBCDBCV == 0)
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    foreach (AccountingSalesBodyData data in _viewModel._bodyDataSource)
                    {
                        data.DiscRate = 0;
                    }
                }
            }
        }

        private void dpDeliveryDate_Loaded(object sender, RoutedEventArgs e)
        {
            TransDefaultDatePicker date = sender as TransDefaultDatePicker;
            date.Focus();
        }

        private void btnDateFill_Click(object sender, RoutedEventArgs e)
        {
            // The date is read from the header and written into every row. Rows keep their own
            // values until this button is clicked.
            var deliveryDate = _viewModel._headerData.DeliveryDate;
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // Select is used for its side effect. ToList forces the lazy projection to run,
                // and without it no row would be updated.
                _viewModel._bodyDataSource.Select(x =>
                {
                    x.DeliveryDate = _viewModel._headerData.DeliveryDate;
                    return x;
                }).ToList();
            }
        }

        private void txtMobileNo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the field and pressing Enter both run the same lookup. The loyalty lookup
            // takes precedence, and the name-only lookup runs only when loyalty points are off.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
            }
            else if (LoginUserOptions.FetchCustomerNameByMobileNo)
            {
                GetCustomerDataBasedOnMobileNumber();
            }
        }

        private void txtMobileNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (LoginUserOptions.EnableLoyalityPoints)
                {
                    GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
                }
                else if (LoginUserOptions.FetchCustomerNameByMobileNo)
                {
                    GetCustomerDataBasedOnMobileNumber();
                }
            }
        }

        private void GetCustomerLoyalityPointsAndCustomerInfobyMobileNo()
        {
            // Loyalty values are cleared (argument false) before the lookup. An empty mobile
            // number therefore still resets them.
            ClearValuesOfLoyalityPoints(false);
            if (!String.IsNullOrEmpty(_viewModel._headerData.MobileNo))
            {
                // The request sent is <LoyalityPoints><LoyalityPointsData
                // MobileNo="..."/></LoyalityPoints>.
                var LPElement = new System.Xml.Linq.XElement("LoyalityPoints",
                                new System.Xml.Linq.XElement("LoyalityPointsData",
                                new System.Xml.Linq.XAttribute("MobileNo", _viewModel._headerData.MobileNo)));

                var result = dch.GetResultFromDataBase(SPName.uspFn_Get_TransDetailsBasedOnMobileOrCardNo.ToString(), LPElement, TransType.MobileNoBasedLoyalityPointsInfo.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    var xEle = System.Xml.Linq.XElement.Parse(result);
                    // Child elements are routed by name. LoyalityPointsData goes to LoyaltyPoints
                    // with true, and CollectionData goes to WithoutLoyalityCard. Any other element
                    // is ignored.
                    foreach (var xEle1 in xEle.Elements())
                    {
                        if (xEle1.Name.ToString() == "LoyalityPointsData")
                        {
                            LoyaltyPoints(xEle1, true);
                        }

                        if (xEle1.Name.ToString() == "CollectionData")
                        {
                            WithoutLoyalityCard(xEle1);
                        }
                    }
                }
            }
        }

        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            GetCustomerLoyalityPointsAndCustomerInfoNew();
        }

        private void GetCustomerLoyalityPointsAndCustomerInfoNew()
        {
            // The card lookup clears loyalty values with true, unlike the mobile lookup, which
            // passes false.
            ClearValuesOfLoyalityPoints(true);
            if (!String.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {
                var LPElement = new System.Xml.Linq.XElement("LoyalityPoints",
                                new System.Xml.Linq.XElement("LoyalityPointsData",
                                new System.Xml.Linq.XAttribute("LCardNo", _viewModel._headerData.CardNo)));

                var result1 = dch.GetResultFromDataBase(SPName.uspFn_Get_TransDetailsBasedOnMobileOrCardNo.ToString(), LPElement, TransType.CardNoBasedLoyalityPointsInfo.ToString());
                if (!string.IsNullOrEmpty(result1))
                {
                    var xEle = System.Xml.Linq.XElement.Parse(result1);
                    foreach (var xEle1 in xEle.Elements())
                    {
                        // Every child element goes to LoyaltyPoints with false, whatever its name.
                        LoyaltyPoints(xEle1, false);
                    }

                    // Once a card matches, the party combo is disabled, so the party stays tied to
                    // the card's data.
                    comboParty.IsEnabled = false;
                }
                else
                {
                    // If the card has no data, the user is asked whether to issue a new card. OK
                    // calls LoyalityCardIssueBtnClickProcess with true, while the issue button
                    // passes false.
                    if (msh.MessageBox(MessageType.Error, "Ther is no data for given card.\n You want to create a new card ?", "OK", "Cancel"))
                        LoyalityCardIssueBtnClickProcess(true);
                }
            }
        }

        public void GetCustomerDataBasedOnMobileNumber()
        {
            if (!String.IsNullOrEmpty(_viewModel._headerData.MobileNo))
            {
                // The request carries the screen's MenuItemId from _fmData together with the
                // mobile number.
                var LPElement = new System.Xml.Linq.XElement("Customer",
                                new System.Xml.Linq.XElement("CustomerData", new System.Xml.Linq.XAttribute("MenuItemId", _fmData.MenuItemId),
                                new System.Xml.Linq.XAttribute("MobileNo", _viewModel._headerData.MobileNo)));

                var result = dch.GetResultFromDataBase(SPName.uspFn_Get_PartyMstDetailsByMobileId.ToString(), LPElement, TransType.PartyMstDetailsNoBasedOnMobileNo.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    var xEle = System.Xml.Linq.XElement.Parse(result);
                    foreach (var xEle1 in xEle.Elements())
                    {
                        // Each returned element overwrites Customer, so the last one returned
                        // decides the name.
                        _viewModel._headerData.Customer = xEle1.Attribute("Customer").Value;
                    }
                }
            }
        }

        private void btnLR_Click(object sender, RoutedEventArgs e)
        {
            LRMethod();
        }

        public void LRMethod()
        {
            // Redemption needs points above zero and at least MinimumPoints. For example, with 80
            // points available and a minimum of 100, the dialog never opens.
            if (_viewModel._footerData.AvailableLoyalityPoints > 0)
            {
                if (_viewModel._loyalityPointsDefData.MinimumPoints <= _viewModel._footerData.AvailableLoyalityPoints)
                {
                    LoyalityPointsUC lpUC = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, _viewModel._footerData.AvailableLoyalityPoints, _viewModel._headerData.ExchangeRate, true);

                    CustomWindow cwin = new CustomWindow(lpUC, "OK", "Cancel", "Loyality Redumption");
                    cwin.Width = 180;
                    cwin.Height = 340;
                    cwin.ShowDialog();

                    if (cwin.OKClicked)
                    {
                        // After OK, the redemption must pass three checks in order: the value must
                        // not exceed BillValue, the points must not exceed those available, and
                        // the points must satisfy the MaxRedimPoints cap.
                        if (lpUC._pointsRedemptionData.TotalValue <= _viewModel._footerData.BillValue)
                        {
                            if (lpUC._pointsRedemptionData.RedimPoints <= _viewModel._footerData.AvailableLoyalityPoints)
                            {
                                if (ValidationForMaxRedimPoints(lpUC._pointsRedemptionData.RedimPoints))
                                {
                                    FusilMenuItemData fm = new FusilMenuItemData();
                                    // The SMS configuration is looked up for this fixed menu item
                                    // id.
                                    fm.MenuItemId = 21311;
                                    var SMSConfigElement = new System.Xml.Linq.XElement("SMSConfigurationData",
                                                           new System.Xml.Linq.XAttribute("MenuItemId", fm.MenuItemId));

                                    var SMSResult = dch.GetResultFromDataBase(SPName.uspFn_Get_SmsConfigurationDetails.ToString(), SMSConfigElement, TransType.SmsConfigurationDetails.ToString());
                                    if (!string.IsNullOrEmpty(SMSResult))
                                    {
                                        // A result of "1" requires an OTP. The footer values are
                                        // set only if that dialog returns OK and isValidOTP holds.
                                        if (SMSResult.Equals("1"))
                                        {
                                            GenerateOTPForLoyalityRedumptionUC uc = new GenerateOTPForLoyalityRedumptionUC(fm, _viewModel._headerData, _viewModel._footerData);
                                            uc.cwin.Height = 150;
                                            uc.cwin.Width = 200;

                                            uc.cwin.ShowDialog();

                                            if (uc.cwin.OKClicked)
                                            {
                                                if (uc.isValidOTP)
                                                {
                                                    _viewModel._footerData.RedimLoyalityPoints = lpUC._pointsRedemptionData.RedimPoints;
                                                    _viewModel._footerData.RedimValue = lpUC._pointsRedemptionData.TotalValue;
                                                    _viewModel._footerData.PerPointValue = lpUC._pointsRedemptionData.EachPointValue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other non-empty result applies the redemption
                                            // with no OTP. An empty result applies nothing.
                                            _viewModel._footerData.RedimLoyalityPoints = lpUC._pointsRedemptionData.RedimPoints;
                                            _viewModel._footerData.RedimValue = lpUC._pointsRedemptionData.TotalValue;
                                            _viewModel._footerData.PerPointValue = lpUC._pointsRedemptionData.EachPointValue;
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Error, "Redim Points Should Be Less Than Or Equal To Max Redim Points. Please Reassign The Redemption Points");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints. Please Reassign The Redemption Points");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Redim Value Should Not Be Greater Than Or Equal To BillValue. Please Reassign The Redemption Points");
                        }
                    }
                }
                else
                {
                    // The minimum is rounded to two places in the message, so 99.999 is shown as
                    // 100.
                    msh.MessageBox(MessageType.Error, "Available Loyality Points Are Less Than The Redemption Eligibilty Points(" + Math.Round(_viewModel._loyalityPointsDefData.MinimumPoints, 2) + ").");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "No Available Loyality Points To Redim");
            }
        }

        private bool ValidationForMaxRedimPoints(decimal redimPoints)
        {
            // A MaxRedimPoints of zero or less means no cap, and every amount passes. With a cap
            // of 200, 200 passes and 201 fails.
            if (_viewModel._loyalityPointsDefData.MaxRedimPoints > 0)
            {
                if (redimPoints <= _viewModel._loyalityPointsDefData.MaxRedimPoints)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            // The issue button calls the card issue process with false. The card lookup calls it
            // with true after the user agrees to create a card.
            LoyalityCardIssueBtnClickProcess(false);
        }

        #endregion
    }
}

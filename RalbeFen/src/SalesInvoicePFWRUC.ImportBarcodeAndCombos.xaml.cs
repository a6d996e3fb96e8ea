/*
 * Builds and saves an imported sales invoice, and handles row entry, discount and lookup events
 * for the sales invoice control. SavingTransactionsProcess fetches the pending and transaction
 * ids, has GetXElementForSave put the header, product, balance, set-off, ledger, stock, tax,
 * summary, charge and payment sections of one group of body rows into a single "Trans" element,
 * sends it to the voucher-number stored procedure and records the returned number.
 * GetXElementForSave sets _voucherSeries, and the save path reads it afterwards, so the two must
 * run in that order. The other handlers act on the shared _viewModel header and body rows. They
 * cover the import checkbox, barcode or product entry, bulk discount rates, the search panel and
 * combo box lookups.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using RalbeFen.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Sales Invoice View Class which handles user interactions and manipulations
    /// </summary>
    public partial class SalesInvoicePFWRUC : UserControl, ITransaction
    {
        #region SaveTransaction regionForImportNew

        /// <summary>
        /// Returns true whenever the returned string parses as an integer, even when that integer
        /// is zero or negative. Only a positive number is recorded as the last voucher, and the
        /// warning appears only when parsing fails. For example, "57" sets LastVNo to the series, a
        /// space and 57; "0" returns true with nothing recorded and no message.
        /// </summary>
        bool SavingTransactionsProcess(List<ProductionFENTAZASalesBodyData> filterList)
        {
            bool boolVoucherNo = false;

            // Both ids must be set before GetXElementForSave, which passes _transId into the
            // voucher and charges sections. If the branch lookup gives 41, the new transaction
            // uses id 42.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            ///--xmlObject in which tables has to be created.
            XElement xmltrans = GetXElementForSave(filterList);

            ///--sending xmlobject to strored procedure and getting results from stored procedure
            string strVoucherNo = dch.GetResultFromDataBase(SPName.VOUCHERNO_PRODUCTIONFWR.ToString(), xmltrans, TransType.INFO.ToString());

            // TryParse writes the voucherNo field even on failure, when it becomes 0.
            // GetXElementForSave already read the previous value of voucherNo before this call.
            boolVoucherNo = int.TryParse(strVoucherNo, out voucherNo);
            ///--setting the last voucher number.
            if (boolVoucherNo && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();

                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else
            {
                if (!boolVoucherNo)
                {
                    msh.MessageBox(MessageType.INFORMATION, "Please check the entered values.");
                }
            }
            return boolVoucherNo;
        }

        /// <summary>
        /// Needs at least one row in filterList, because the header and the RefBillNo filters read
        /// filterList[0]; an empty list throws before any XML is built. All rows are expected to
        /// share that first row's RefBillNo, since charges and payments are matched on it alone.
        /// </summary>
        private XElement GetXElementForSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement xmltrans = new XElement("Trans");
            // When editing, the stored transacting user is kept. Only a new transaction takes the
            // logged-in user's name.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The series is worked out again from the menu item, the date and the series texts of
            // branch, party, executive, voucher type and contra account, with the current series
            // passed in last. It has to come before the voucher element below, and
            // SavingTransactionsProcess reuses it to build LastVNo.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, 
                _viewModel._headerData.Date, 
                _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, 
                _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, "",
                _viewModel._headerData.ManualVoucher,
                _voucherSeries);

            // Built in both modes, but added to the result only for a new transaction. Edit mode
            // leaves it out.
            XElement xeVoucherNo = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo,
                editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement xHeaderData = _viewModel.GetHeaderDataXElementForImport(filterList[0]);

            XElement xProductsData = _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList);

            XElement xPendingBalance = _viewModel.GetPendingBalanceDataXElementForSalesInvoicesMultiple(filterList);

            XElement xPendingSetoff = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);

            // Only the charges and payments whose RefBillNo equals the first row's bill belong to
            // this save.
            List<ChargesDeductionData> lstChargesDeductionData =
                 _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();

            List<PaymentsData> lstPaymentsData =
                 _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();

            // The ledger section is built from the charges list as it stands here, before the
            // extra row below can be appended.
            XElement xLedgerData = _viewModel.GetLedgerDataXElementRowWiseForSIImportSave(filterList, lstChargesDeductionData, lstPaymentsData);

            XElement xstockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForSIForImportSave(filterList);

            XElement xSummary = _viewModel.GetSummaryDataXElementForSalesInvoicesMultiple(filterList);

            XElement xTaxAccountsdata = _viewModel.GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(filterList);

            // With more than one matching charge row, one more ChargesDeductionData is appended
            // from the header date, exchange rate and tax class. For example, two matching rows
            // give the ledger two and the charges section three. With zero or one row, nothing is
            // added.
            if (lstChargesDeductionData.Count > 1)
                lstChargesDeductionData.Add(new ChargesDeductionData(_viewModel._headerData.Date, 
                    _viewModel._headerData.ExchangeRate,
                    _viewModel._headerData.TaxClass, "2"));

            XElement xeChargesDeduction = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, lstChargesDeductionData);

            ///--calling method to create xmlstatement
            XElement xPaymentsData = _viewModel.GetPaymentsDataXElementForSIImportSave(filterList);

            // The section order is the same in both branches. A new transaction also puts the
            // voucher-number element first.
            if (editMode)
            {
                xmltrans.Add(xHeaderData,
                xProductsData,
                xPendingBalance,
                xPendingSetoff,
                xLedgerData,
                xstockLedgerData,
                xTaxAccountsdata,
                xSummary,
                xeChargesDeduction,
                xPaymentsData);
            }
            else
            {
                xmltrans.Add(xeVoucherNo,
                xHeaderData,
                xProductsData,
                xPendingBalance,
                xPendingSetoff,
                xLedgerData,
                xstockLedgerData,
                xTaxAccountsdata,
                xSummary,
                xeChargesDeduction,
                xPaymentsData);
            }

            return xmltrans;
        }

        #endregion

        #region chbxImport_Checked regionForImportNew

        /// <summary>
        /// Acts only when the Import flag is 1. It clears the body, forces new-entry mode, copies
        /// header fields into the body and collapses them in the header. The loop casts every
        /// header child to StackPanel, so each child of wpHeader must be one. The count of panels
        /// still visible then drives the screen layout adjustment.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int count = 0;
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        count++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(count);
            }
        }

        #endregion

        #region chbxImport_Unchecked regionForSetOff
        /// <summary>
        /// Flag is 0 .. refreshing all the data to its original format
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Runs only when the Import flag has returned to 0, and then reloads the whole
            // transaction.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }
        #endregion

        #region txtBarcode_KeyDown region

        /// <summary>
        /// Enter in the barcode box adds the scanned item, just as the Add button does when a
        /// serial number is present.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
            }
        }

        #endregion

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }

        /// <summary>
        /// Enter in the product combo adds the chosen product row.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }

        /// <summary>
        /// The lookup returns a string that is split into one XElement per match. No match adds
        /// nothing. A single match is added at once, and several matches open a chooser whose
        /// selection is added only when OK is clicked.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string TempBarCode = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtBarcode, comboBranch, null);

            List<XElement> checkSerialNoExists = abh.GetXelementListByGivenString(TempBarCode);

            if (checkSerialNoExists != null && checkSerialNoExists.Count > 0)
            {
                if (checkSerialNoExists.Count == 1)
                {
                    _viewModel.AddRMADatatoDataGrid(checkSerialNoExists[0]);
                }
                else
                {
                    // OKClicked is read right after construction, with no separate show call here.
                    DuplicateBarcodePopUpUC PopUpUC = new DuplicateBarcodePopUpUC(checkSerialNoExists, _fmData.MenuItemId);
                    if (PopUpUC.cwin.OKClicked)
                    {
                        _viewModel.AddRMADatatoDataGrid(PopUpUC.xEle);
                    }
                }
            }
        }

        /// <summary>
        /// Button Add clicking process.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            // Serial number takes priority over product. A row is added from the serial number if
            // one was entered, otherwise from the product if its Id is above zero. Otherwise an
            // error is shown.
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess();
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                ProductAddedToBodyByEnteringProduct();
            }
            else
            {
                // With a branch chosen, the user is asked for a serial number. Without one, the
                // user is asked for a branch, and focus moves to the branch combo.
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                        msh.MessageBox(MessageType.ERROR, "Please enter SerialNo.");
                }
                else
                {
                    msh.MessageBox(MessageType.ERROR, "Please enter Branch.");
                    comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// Product adding to body by entering product. 
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            // A product counts as entered only when its Id is greater than zero.
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
            }
            else
            {
                msh.MessageBox(MessageType.ERROR, "Please enter the Product.");
            }
        }

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCTION_FENTAZA_PRODUCT, sender as ComboBox, e, _viewModel.WSProductList,MasterType.ACCOUNTING,0);
        }

        /// <summary>
        /// Enter moves focus to the next header control, or on into the body grid.
        /// </summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BRANCH, sender as ComboBox, e, _viewModel.BranchList, MasterType.CODE);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.ACCOUNTS, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.NAME, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Skipped while constructorOpen is false or the account window flag is set. A row with no
        /// contra account (Id 0) gets a preloaded list of parties with cash and bank accounts for
        /// the header branch. Otherwise an empty list is passed with the row's current account.
        /// </summary>
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox combo = sender as ComboBox;
                if (combo != null)
                {
                    ProductionFENTAZASalesBodyData _data = combo.DataContext as ProductionFENTAZASalesBodyData;
                    if (_data != null)
                    {
                        List<CommonMstData> lstItems = new List<CommonMstData>();
                        if (_data.ContraAccount.Id == 0)
                        {
                            lstItems = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.ACCOUNTS, MasterType.NAME, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, _data.ContraAccount, _viewModel.ContraAccountList, lstItems);
                    }
                }
            }
        }

        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.ACCOUNTS, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.NAME, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Rebuilds the shared UnitList for the row's product: the base unit first, then each
        /// alternative unit whose Id differs from it. For example, base unit 3 with alternatives 3
        /// and 5 gives the base unit and unit 5. The list is replaced on every load, and a row with
        /// product Id 0 keeps its previous items.
        /// </summary>
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                ProductionFENTAZASalesBodyData _data = combo.DataContext as ProductionFENTAZASalesBodyData;
                if (_data != null)
                {
                    if (_data.Product.Id > 0)
                    {
                        _viewModel.UnitList = new List<CommonMstData>();
                        MasterPropertiesHelper mp = new MasterPropertiesHelper();
                        MstBaseUnitData baseUnitData = mp.GetMstBaseUnitDataByGivenId(_data.Product.Id);
                        List<ItemAlternativeUnitsData> lstAlternativeUnits = mp.GetMstAlternativeUnitsDataListByGivenId(_data.Product.Id);
                        _viewModel.UnitList.Add(baseUnitData.BaseUnit);
                        foreach (ItemAlternativeUnitsData unitData in lstAlternativeUnits)
                        {
                            if (unitData.AlternativeUnit.Id != baseUnitData.BaseUnit.Id)
                            {
                                _viewModel.UnitList.Add(unitData.AlternativeUnit);
                            }
                        }
                        combo.ItemsSource = _viewModel.UnitList;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the header additional discount rate to every body row with a product. ToList only
        /// forces the Select to run, so each row is assigned.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidAddlDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.AddlDiscRate = _viewModel._headerData.AddlDiscRate;
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// A zero rate always returns false, so zero can't be pushed to the rows. Admin users are
        /// checked by the percentage rule, other users against their maximum discount rate. A
        /// failing rate is reset to 0. For example, with a maximum of 10, entering 12 resets the
        /// rate and returns false, while 8 returns true.
        /// </summary>
        private bool IsValidAddlDiscRate()
        {
            if (_viewModel._headerData.AddlDiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.AddlDiscRate))
                    {
                        return true;
                    }
                    _viewModel._headerData.AddlDiscRate = 0;
                }
                else
                {
                    if (_viewModel._headerData.AddlDiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    _viewModel._headerData.AddlDiscRate = 0;
                }
            }
            return false;
        }

        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.ACCOUNTS, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.NAME, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.ACCOUNTS, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.NAME, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// The party lookup group depends on ShowOnlyCustomersInSales: customers only, or all
        /// parties, each with cash, bank and OD accounts.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.NAME, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.NAME, _viewModel._headerData.Branch);
            }
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.PRODUCTION_FENTAZA_PRODUCT, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ACCOUNTING, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.PRODUCTION_FENTAZA_PRODUCT, sender as ComboBox, e, _viewModel.ProductList, MasterType.NAME, 0);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BRANCH, sender as ComboBox, e, _viewModel.BranchList, MasterType.CODE, 0);
        }

        /// <summary>
        /// Same as the additional-discount update, but for the header DiscRate.
        /// </summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.DiscRate = _viewModel._headerData.DiscRate;
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// Same rules as IsValidAddlDiscRate, applied to DiscRate: zero gives false, admin users
        /// pass the percentage check, other users are limited to their maximum rate, and failure
        /// resets the rate to 0.
        /// </summary>
        private bool IsValidDiscRate()
        {
            if (_viewModel._headerData.DiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate))
                    {
                        return true;
                    }
                    _viewModel._headerData.DiscRate = 0;
                }
                else
                {
                    if (_viewModel._headerData.DiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    _viewModel._headerData.DiscRate = 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens only when the body holds more than one row. The calculator gets the current cell's
        /// row and the Inclusive flag, and its Rate is written back only on OK with a non-null row.
        /// </summary>
        private void miCalculatorRow_Click(object sender, RoutedEventArgs e)
        {
            var curr = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                ProductionFENTAZASalesBodyData _data = dgBody.CurrentCell.Item as ProductionFENTAZASalesBodyData;
                CalculatorUC calc = new CalculatorUC(_data, _viewModel._headerData.Inclusive);
                if (calc.win.OKClicked && _data != null)
                {
                    _data.Rate = calc._calculatordata.Rate;
                }
            }
        }

        #region tab item2  validation region

        /// <summary>
        /// Gives back the header date and, through lockDays, the form's LockDays value.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        
        #endregion

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        /// <summary>
        /// A storage bin must be chosen first. The panel opens for that bin, price list and date,
        /// and on OK only lines with QtyIssued above zero are taken. Each line is matched to body
        /// rows by LineInfo: a new line becomes a row, while an existing one has its quantity
        /// raised. The method then calls itself to reopen the panel, so the loop ends when the user
        /// closes the panel or confirms with nothing issued. Exceptions are logged by message only.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SearchPanelUC _ucSearchPanel = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow win = new CustomWindow(_ucSearchPanel, "Add", "Close", "Search Panel");
                    win.Width = 1300;
                    win.Height = 520;
                    win.ShowDialog();
                    if (win.OKClicked)
                    {
                        List<AccountingPOSSearchPanelBodyData> searchpaneldata = _ucSearchPanel._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (searchpaneldata != null && searchpaneldata.Count > 0)
                        {
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                // The last body row is removed here, and a fresh row is appended
                                // after merging, so new lines go in before it.
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }
                            foreach (AccountingPOSSearchPanelBodyData data in searchpaneldata)
                            {
                                List<ProductionFENTAZASalesBodyData> lstBodyRows = _viewModel._bodyDataSource.Where(x => x.LineInfo.Equals(data.LineInfo)).ToList();
                                if (lstBodyRows != null && lstBodyRows.Count == 0)
                                {
                                    ProductionFENTAZASalesBodyData _bodyData = new ProductionFENTAZASalesBodyData(_viewModel);
                                    _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                    _bodyData.ConsignmentNo = data.ConsignmentNo;
                                    _bodyData.Brand = data.Brand;
                                    _bodyData.Category = data.Category;
                                    _bodyData.SubCategory = data.SubCategory;
                                    _bodyData.PartNo2 = data.PartNo2;
                                    _bodyData.Color = data.Color;
                                    _bodyData.Size = data.Size;
                                    _bodyData.Qty = data.QtyIssued;
                                    _bodyData.Rate = data.SalesRate;
                                    _bodyData.PRate = data.PRate;
                                    _bodyData.RatioWithVAT = data.RatioWithVAT;
                                    _bodyData.RatioWithoutVAT = data.RatioWithoutVAT;
                                    _bodyData.SalesRate = data.SRate;
                                    _bodyData.LineInfo = data.LineInfo;
                                    _bodyData.CurrencyId = data.CurrencyId;
                                    _bodyData.ExchangeRate = data.ExchangeRate;
                                    _bodyData.MRP = data.MRP;
                                    _viewModel._bodyDataSource.Add(_bodyData);
                                    _viewModel.UpdateFooterData();
                                }
                                else
                                {
                                    // The merged quantity may not exceed AvailableQty. For
                                    // example, with 2 already in the row, 3 issued and 4
                                    // available, 5 exceeds 4, so the row is left as it was and an
                                    // error is shown.
                                    if ((lstBodyRows[0].Qty + data.QtyIssued) <= data.AvailableQty)
                                    {
                                        lstBodyRows[0].Qty = lstBodyRows[0].Qty + data.QtyIssued;
                                        lstBodyRows[0].Rate = data.SRate;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.ERROR, "Already Scanned or Qty exceeded.");
                                    }
                                }
                            }
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            // Clears the old report grid before the panel is opened again.
                            _ucSearchPanel.dynamicReport.dgReport.ItemsSource = null;
                            SearchPanel();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.ERROR,"Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        private void dgComboSizeSet_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                combo.ItemsSource = _viewModel.SizeSetList;
            }
        }

        /// <summary>
        /// Changing the size set drops the row's previously entered sizes.
        /// </summary>
        private void dgComboSizeSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                ProductionFENTAZASalesBodyData _data = combo.DataContext as ProductionFENTAZASalesBodyData;
                if (_data != null)
                {
                    _data.SizesDataSource.Clear();
                }
            }
        }

        /// <summary>
        /// This handler reads its DataContext as SalesInvoicesBodyData. It focuses the combo and,
        /// when no alias is set, preloads the first 50 product aliases. The KeyUp handler is
        /// attached on each Loaded, even when the constructorOpen check skips the rest.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    SalesInvoicesBodyData _data = combo.DataContext as SalesInvoicesBodyData;
                    if (_data != null)
                    {
                        List<CommonMstData> lstItems = new List<CommonMstData>();
                        if (_data.ProductAlias.Id == 0)
                        {
                            lstItems = lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCTION_FENTAZA_PRODUCT, MasterType.PRODUCT_ALIAS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, _data.ProductAlias, _viewModel.ProductAliasList, lstItems);
                    }
                }
                combo.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCTION_FENTAZA_PRODUCT, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.PRODUCT_ALIAS, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.PRODUCTION_FENTAZA_PRODUCT, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.PRODUCT_ALIAS, 0);
        }

        /// <summary>
        /// The party alias group depends on ShowOnlyCustomersInSales, in the same way as the party
        /// combo.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PRODUCT_ALIAS, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PRODUCT_ALIAS, _viewModel._headerData.Branch);
            }
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PRODUCT_ALIAS, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PRODUCT_ALIAS, _viewModel._headerData.Branch);
            }
        }
    }
}

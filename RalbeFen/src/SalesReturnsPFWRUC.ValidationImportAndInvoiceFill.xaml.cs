/*
 * Runs a sales-returns transaction screen: it configures the form, validates header and body
 * before a save, clears values, deletes vouchers, imports body rows from an Excel sheet, and fills
 * the header and body from an earlier sales invoice. Most steps read and write the shared view
 * model (_headerData, _bodyDataSource, the footer data and the collections for charges, payments
 * and bills adjustments), so each dialog's result reaches the summaries only through the view
 * model. Filling from an invoice goes btnInvFill_Click, then ValidInvoiceNo to split "series
 * number", then DoInvNoFillMechanism and GetInvoiceNoData to fetch XML, then FillingInvoiceValues
 * to route the Header and Products elements. The Charges Deductions, Bills Adjustment and Payments
 * dialogs copy their data back only when OK is clicked, and then the matching summary is
 * recomputed. The atEditMode flag is set by a confirmed bills adjustment in edit mode and reset
 * when the header is cleared.
 */
#region All Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using Windows = System.Windows;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
#endregion

namespace RalbeFen
{
        public partial class SalesReturnsPFWRUC : UserControl, ITransaction
        {
            #region User Defined Methods
            /// <summary>
            /// Passes the form data and this control to ch.ConfigurationInTransactions; when
            /// BaseMenuItemId is zero or negative, the extra argument 1 is also passed. The method
            /// returns true in both branches, so a caller can't detect a failed configuration from
            /// its result.
            /// </summary>
            public bool ConfigureTransaction()
            {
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

            /// <summary>
            /// Returns exactly what DoTransactionValidation returns; the message boxes are shown by
            /// that method, not here.
            /// </summary>
            public bool ValidTransaction()
            {
                if (DoTransactionValidation())
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Runs seven checks in a fixed order: header, user-required header fields, body,
            /// user-required body fields, bill value, reference bill number, then adjustment
            /// amounts. The first check that fails shows one message and the method returns false,
            /// so later checks never run. Both header checks share one message and both body checks
            /// share another, so the user can't tell which check of a pair failed. Only a pass
            /// through all seven returns true.
            /// </summary>
            private bool DoTransactionValidation()
            {
                bool headerValid = _viewModel.DoHeaderTransactionValidation();
                if (headerValid)
                {
                    bool userHeaderValid = ch.DoUserRequiredHeaderValidation(wpHeader);
                    if (userHeaderValid)
                    {
                        bool bodyValid = false;
                        // Invoices entered against an earlier invoice use their own body
                        // validation. In that mode the body is filled from the invoice rather than
                        // typed in.
                        if (_viewModel._headerData.AgainstInvNo)
                        {
                            bodyValid = _viewModel.DoBodyTransactionValidationForAgainstInvoice();
                        }
                        else
                        {
                            bodyValid = _viewModel.DoBodyTransactionValidation();
                        }
                        if (bodyValid)
                        {
                            // The user-required body check receives the grid, its data source, the
                            // row count and userRequiredBodyDict. The dictionary of required
                            // columns is kept elsewhere in the class.
                            bool userBodyValid = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                            if (userBodyValid)
                            {
                                if (_viewModel.BillValueValidation())
                                {
                                    // The duplicate reference bill check runs only after the bill
                                    // value check passes. This keeps a database lookup from
                                    // running for a voucher that is already invalid.
                                    if (RefBillNoValidation())
                                    {
                                        if (_viewModel.AmountValidation())
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Bill value should be greater than or equal to adjustments amount.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Bill Value should be greater than zero.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please enter the required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please enter the required fields in Header.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please enter the required fields in Header.");
                }
                return false;
            }

            /// <summary>
            /// Returns true without any lookup when RefBillNo is null or empty, or when
            /// DoNotAllowDuplicateRefBillNoForSamePartyInSales is off. Only when both hold is
            /// ch.RefBillNumberValidation called, with the menu item, the current transaction id,
            /// the party id, the reference number and editMode. Passing the transaction id and
            /// editMode lets the current voucher be told apart while it is being edited.
            /// </summary>
            private bool RefBillNoValidation()
            {
                bool RefBillNoStatus = false;
                if (!string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                {
                    if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales)
                    {
                        // Reads _headerData.Party.Id, so Party must be set whenever a reference
                        // bill number is entered and the option is on.
                        RefBillNoStatus = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
                    }
                    else
                    {
                        RefBillNoStatus = true;
                    }
                }
                else
                {
                    RefBillNoStatus = true;
                }

                return RefBillNoStatus;
            }

            /// <summary>
            /// Refresh and clear both hand the form data to ch and use no state from this control.
            /// </summary>
            public void RefreshTransaction()
            {
                ch.NewMenuCallingWhenRefreshTransaction(_fmData);
            }

            public void ClearTransaction()
            {
                ch.NewMenuCallingWhenClearTransaction(_fmData);
            }

            /// <summary>
            /// Header values are cleared before the body. ClearingBodyValues then moves focus into
            /// the grid, which would otherwise be taken by the header reset.
            /// </summary>
            private void ClearingTheTransactionValues()
            {
                ClearingHeaderValues();
                ClearingBodyValues();
            }

            /// <summary>
            /// Resets the four date pickers, the view model's text fields and the invoice-link
            /// fields (InvNo, InvDate, InvRefBillNo, InvRefBillDate). It also resets atEditMode, so
            /// the next bills adjustment dialog is opened as not yet adjusted.
            /// </summary>
            private void ClearingHeaderValues()
            {
                dpDate.ClearSelDate();
                dpDueDate.ClearSelDate();
                dpLRDate.ClearSelDate();
                dpRefBillDate.ClearSelDate();
                _viewModel.ClearingTextFields();

                _viewModel._headerData.InvNo = string.Empty;

                // Party is cleared only in against-invoice mode. In that mode the party comes from
                // the invoice and comboParty is disabled by SetAgainstInvNoConfiguration. In
                // normal mode the chosen party is kept for the next voucher.
                if (_viewModel._headerData.AgainstInvNo)
                    _viewModel._headerData.Party = null;
                _viewModel._headerData.InvDate = string.Empty;
                _viewModel._headerData.InvRefBillNo = string.Empty;
                _viewModel._headerData.InvRefBillDate = string.Empty;

                atEditMode = false;
            }

            /// <summary>
            /// After ClearBody, ItemsSource is set again so the grid shows whatever collection
            /// _bodyDataSource refers to now. Focus moves into the grid only for new entries; in
            /// edit mode focus is left where it is.
            /// </summary>
            private void ClearingBodyValues()
            {
                {
                    _viewModel.ClearBody();
                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                    if (!editMode)
                        ch.GotFocusToBodyDataGrid(dgBody);
                }
            }

            
            /// <summary>
            /// A new location can carry a different set of storage bins, so the bin list is
            /// reloaded on every selection change.
            /// </summary>
            private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                GetStorageBinsList();
            }

            #region Charges Deductions
            /// <summary>
            /// Opens the Charges Deductions dialog with the header's exchange rate, date and tax
            /// class. When rows already exist, they are handed to the dialog and bound to its grid.
            /// After OK, the dialog's collection replaces the view model's only if chdUC.Validation
            /// passes, but the summary is recomputed after any OK. Closing the dialog changes
            /// nothing.
            /// </summary>
            private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
            {
                ChargesDeductionsUC chdUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate,_viewModel._headerData.Date,_viewModel._headerData.TaxClass,"2");
                CustomWindow cwinCD = new CustomWindow(chdUC, "Ok", "Close", "Charges Deductions");
                cwinCD.Width = 820;
                cwinCD.Height = 400;
                if (_viewModel._chargesDeductionDataSource.Count > 0)
                {
                    chdUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                    chdUC.dgBody.ItemsSource = chdUC._chargesDeductionDataSource;
                }
                cwinCD.ShowDialog();

                if (cwinCD.OKClicked)
                {
                    if (chdUC.Validation())
                    {
                        _viewModel._chargesDeductionDataSource = chdUC._chargesDeductionDataSource;
                    }
                    _viewModel.UpdateChargedDeductionsSummary();
                }
            }
            #endregion

            #region Combo Box Methods
            /// <summary>
            /// Runs only while constructorOpen is set and no account window has been opened through
            /// ProductComboBox.accoountWindowOpened. It then focuses the combo and loads its
            /// masters for the row bound to it. The top 50 product masters are fetched only when
            /// the row has no product yet (Product.Id 0); otherwise an empty list is passed. The
            /// KeyUp handler is attached whether or not those conditions hold.
            /// </summary>
            private void comboProduct_Loaded(object sender, RoutedEventArgs e)
            {
                ComboBox ComboBox = sender as ComboBox;
                if (ComboBox != null)
                {
                    if (constructorOpen)
                    {
                        if (ProductComboBox.accoountWindowOpened == false)
                        {
                            ComboBox.Focus();
                            ProductionFENTAZASalesBodyData _bodyData = ComboBox.DataContext as ProductionFENTAZASalesBodyData;
                            if (_bodyData != null)
                            {
                                List<CommonMstData> _top50 = new List<CommonMstData>();
                                if (_bodyData.Product.Id == 0)
                                {
                                    _top50 = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.ProductAccounts, TalleTor.LandevelEnums.MasterType.Common);
                                }
                                ch.GetMastersListInMasterLoadedEventForAllTypes(ComboBox, _bodyData.Product, _viewModel.ProductList, _top50);
                            }
                        }
                    }
                    ComboBox.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
                }
            }

            private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
            {
                // Forwards typed text to ch along with the ProductAccounts type and ProductList,
                // so matching is done against the view model's product list.
                ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.ProductAccounts, sender as ComboBox, e, _viewModel.ProductList, TalleTor.LandevelEnums.MasterType.Common);
            }

            private void comboProduct_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                {
                }
                int currentTabIndex = (sender as ComboBox).TabIndex;
            }

            private void comboProduct_KeyUp(object sender, KeyEventArgs e)
            {
            }

            /// <summary>
            /// Acts only when the combo has a positive TypeId. The session menu list must contain
            /// an entry whose MenuItemId equals TypeId, because [0] on an empty result throws. The
            /// page opens only when a main window is found. The minimize container is then
            /// disabled, and the TypeId is stored in the static ProductComboBox.typeIdOfComboBox,
            /// where other code can read it.
            /// </summary>
            private void AccountsMasterWindowOpen(GarlaRex.ControlFactory.ProductComboBox customCombo)
            {
                if (customCombo.TypeId > 0)
                {
                    FusilMenuItemData menuData = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];

                    MainWindowPanelHelper window = new MainWindowPanelHelper();
                    MainWindowPanel win = window.GetMainWindow();
                    if (win != null)
                    {
                        MenuItemHelper mih = new MenuItemHelper(win);
                        mih.AddPage(menuData);
                        win.MinimizeContainer.IsEnabled = false;
                        ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                    }
                }
            }
            #endregion

            /// <summary>
            /// The ShowOnlyCustomersInSales option picks which account group the party combo
            /// searches. Either customer accounts or all parties are searched, both with cash, bank
            /// and OD accounts, and both filtered by the header's branch.
            /// </summary>
            private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, TalleTor.LandevelEnums.MasterType.Common, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, TalleTor.LandevelEnums.MasterType.Common, _viewModel._headerData.Branch);
                }
            }

            /// <summary>
            /// Always returns 1. The real outcome depends on the dialog loop in DeleteMechanism,
            /// which ends either on cancel or on a completed deletion.
            /// </summary>
            public int DeleteTransaction()
            {
                DeleteMechanism();
                return 1;
            }

            /// <summary>
            /// Opens the delete dialog, seeded with the voucher's date and the form data, and puts
            /// the cursor in the voucher number box. Cancel ends the delete flow; OK passes the
            /// entered series and number to the overload.
            /// </summary>
            private void DeleteMechanism()
            {
                NewDeleteTransactionWindow dw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);

                dw.txtVoucherNo.Focus();
                dw.cwin.ShowDialog();
                if (dw.cwin.OKClicked)
                {
                    DeleteMechanism(dw.VoucherSeries, dw.VoucherNo);
                }
            }

            /// <summary>
            /// Input without a positive voucher number or with an empty series reopens the dialog;
            /// for example, number 0 with series "SR" asks again. A deletion result of 3 also
            /// reopens the dialog. Any other result refreshes the transaction. This call and
            /// DeleteMechanism() call each other until the user cancels or the result is not 3.
            /// </summary>
            private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
            {
                if ((deleteVoucherNo > 0) && (!string.IsNullOrEmpty(deleteVoucherSeries)))
                {
                    int type = ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, deleteVoucherNo, TalleTor.LandevelEnums.SPName.SalesReturnsProductionFinishedWithRetail.ToString());
                    if (type == 3)
                    {
                        DeleteMechanism();
                    }
                    else
                    {
                        RefreshTransaction();
                    }
                }
                else
                {
                    DeleteMechanism();
                }
            }


            /// <summary>
            /// Inserts a new row before the current row, so with rows A, B, C and B current, the
            /// new row takes index 1 and B moves to index 2. Nothing happens when the body has one
            /// row or none, when the current item is not in the body collection, or when the user
            /// answers No. The new row takes ContraAccount and Executive from the header so it
            /// matches rows entered normally. Row header numbers are then recomputed for the longer
            /// list.
            /// </summary>
            private void miInsertRow_Click(object sender, RoutedEventArgs e)
            {
                var cell = dgBody.CurrentCell;
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    ProductionFENTAZASalesBodyData _Current = dgBody.CurrentCell.Item as ProductionFENTAZASalesBodyData;
                    if (_viewModel._bodyDataSource.Contains(_Current) && msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                    {
                        ProductionFENTAZASalesBodyData _tempBodyData = new ProductionFENTAZASalesBodyData(_viewModel);
                        _tempBodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                        _tempBodyData.Executive = _viewModel._headerData.Executive;
                        _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(_Current), _tempBodyData);
                        GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Row Inserted successfully.");
                    }
                }
            }

            
            #region Bills Adjustment
            private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
            {
                DoBillsAdjustmentProcess();
            }
            /// <summary>
            /// Checks that branch, party and currency are chosen, in that order, and reports only
            /// the first one missing. The adjustment inputs use the Debtors_Advance pending type.
            /// The amount offered is footer Balance plus Adjusted, so Balance 700 and Adjusted 300
            /// pass 1000.
            /// </summary>
            private void DoBillsAdjustmentProcess()
            {
                if (_viewModel._headerData.Branch.Id > 0)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (_viewModel._headerData.Currency.Id > 0)
                        {
                            XElement baInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, TalleTor.LandevelEnums.PendingType.Debtors_Advance, _viewModel._headerData.Currency, false);
                            var bAWind = new BillsAdjustment(baInputs, (_viewModel._footerData.Balance + _viewModel._footerData.Adjusted), editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                            // AutoAdjust goes into the dialog and comes back on OK, so the user's
                            // choice is kept between openings of the dialog.
                            bAWind._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                            bAWind.cwin.ShowDialog();
                            if (bAWind.cwin.OKClicked)
                            {
                                _viewModel._billsAdjustmentsHeaderData.AutoAdjust = bAWind._viewModel._headerData.AutoAdjust;
                                _viewModel._billsAdjustmentsDataSource = bAWind._viewModel._billsAdjustmentsDataSource;
                                bAWind._viewModel.UpdateSummaryData();
                                _viewModel.UpdateBillsAdjustmentsSummary();
                                // atEditMode is set only when editing. It is passed to the next
                                // bills adjustment dialog and stays set until ClearingHeaderValues
                                // resets it.
                                if (editMode)
                                {
                                    atEditMode = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select Currency.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select Party.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select Branch.");
                }
                
            }
            #endregion

            #region Payments
            private void btnPay_Click(object sender, RoutedEventArgs e)
            {
                DoPaymentsProcess();
            }
            /// <summary>
            /// Works like the Charges Deductions flow. Existing payment rows are bound to the
            /// dialog. After OK they replace the view model's rows only when paymentsUC.Validation
            /// passes, while UpdatePaymentsSummary runs after any OK.
            /// </summary>
            private void DoPaymentsProcess()
            {
                PaymentsUC paymentsUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);
                if (_viewModel._paymentsDataSource.Count > 0)
                {
                    paymentsUC._paymentsDataSource = _viewModel._paymentsDataSource;
                    paymentsUC.dgBody.ItemsSource = paymentsUC._paymentsDataSource;
                }

                paymentsUC.cwin.ShowDialog();

                if (paymentsUC.cwin.OKClicked)
                {
                    if (paymentsUC.Validation())
                    {
                        _viewModel._paymentsDataSource = paymentsUC._paymentsDataSource;
                    }
                    _viewModel.UpdatePaymentsSummary();
                }
            }
            #endregion


            #region ImportTransaction

            /// <summary>
            /// Always returns 1, whether the import succeeded, was cancelled or showed an error.
            /// </summary>
            public int ImportTransaction()
            {
                ImportFromExcelProcess();
                return 1;
            }
            /// <summary>
            /// An empty file name from the open dialog ends the import at once. Only a worksheet
            /// whose name equals the grid's Name (dgBody) is read; the first match fills the body
            /// and the loop stops. If no sheet matches, the body is left as it was. Any exception,
            /// including one from Excel, is shown as an error message.
            /// </summary>
            private void ImportFromExcelProcess()
            {
                try
                {
                    string FileName = ih.OpenDialogBox();
                    if (!string.IsNullOrEmpty(FileName))
                    {
                        Microsoft.Office.Interop.Excel.Application excelapp = new Microsoft.Office.Interop.Excel.Application();
                        Microsoft.Office.Interop.Excel.Workbook workBook = null;
                        try
                        {
                        // Each optional parameter of Workbooks.Open gets Missing.Value, so Excel
                        // uses its own default for it.
                        workBook = excelapp.Workbooks.Open(FileName, Missing.Value, Missing.Value, Missing.Value,
                                                                          Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                                                          Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workBook.Worksheets)
                        {
                            if (sheet.Name == dgBody.Name.ToString())
                            {
                                var origin = (Microsoft.Office.Interop.Excel.Worksheet)workBook.Sheets[dgBody.Name.ToString()];
                                Microsoft.Office.Interop.Excel.Range module = origin.UsedRange;

                                FillingValuesToBody(module);

                                break;
                            }
                        }
                        }
                        finally
                        {
                            if (workBook != null)
                                workBook.Close(true, Missing.Value, Missing.Value);
                            excelapp.Quit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
                }
            }

            /// <summary>
            /// Replaces the body with rows read from the range. Row 1 is treated as column
            /// headings, so reading starts at row 2 and runs to Rows.Count; a five-row range reads
            /// rows 2 to 5. A row is kept only if it maps to a product with Id &gt; 0 and Qty &gt;
            /// 0, so blank or partial lines are dropped. One empty row is added at the end so new
            /// lines can be typed, and footer totals are then recomputed.
            /// </summary>
            public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range)
            {
                _viewModel._bodyDataSource.Clear();
                for (int row = 2; row <= range.Rows.Count; row++)
                {
                    object content = ih.GetImportColumnsData(range, dgBody, new ProductionFENTAZASalesBodyData(_viewModel), row);
                    if (content != null)
                    {
                        ProductionFENTAZASalesBodyData _tempData = content as ProductionFENTAZASalesBodyData;
                        if (_tempData.Product.Id > 0 && _tempData.Qty > 0)
                        {
                            _viewModel._bodyDataSource.Add(_tempData);
                        }
                    }
                }
                _viewModel._bodyDataSource.Add(new ProductionFENTAZASalesBodyData(_viewModel));
                _viewModel.UpdateFooterData();
            }

            #endregion

            /// <summary>
            /// Opens the statement for this transaction type with the same form data and always
            /// returns 1.
            /// </summary>
            public int GenerateStatementOfTransaction()
            {
                ch.GenerateStatementOfRequiredTransaction(TalleTor.LandevelEnums.MenuItemId.SalesReturnsProductionFinishedWithRetailStatement, _fmData);
                return 1;
            }

            #region Against Invoice Number
            /// <summary>
            /// Shows the invoice number panel and the invoice and return quantity columns in the
            /// body and the footer. It then locks the party combo and the product, alias, color,
            /// sales account, unit, discount rate, discount and executive columns, so these values
            /// stay as the invoice filled them. Columns not named here keep their current settings.
            /// </summary>
            private void SetAgainstInvNoConfiguration()
            {
                spInvNo.Visibility = Windows.Visibility.Visible;
                dgtcInvQty.Visibility = Windows.Visibility.Visible;
                dgtcFtrInvQty.Visibility = Windows.Visibility.Visible;

                dgtcReturnQty.Visibility = Windows.Visibility.Visible;
                dgtcFtrReturnQty.Visibility = Windows.Visibility.Visible;

                #region ReadOnly
                comboParty.IsEnabled = false;

                dgtmpProduct.IsReadOnly = true;
                dgtmpProductAlias.IsReadOnly = true;
                dgComboColor.IsReadOnly = true;

                dgSalesAcc.IsReadOnly = true;
                dgUnit.IsReadOnly = true;
                dgtcDiscRate.IsReadOnly = true;
                dgtcDisc.IsReadOnly = true;
                dgComboExecutive.IsReadOnly = true;
                #endregion
            }

            private void btnInvFill_Click(object sender, RoutedEventArgs e)
            {
                ValidInvoiceNo();
            }

            /// <summary>
            /// InvNo must be "series number" split by one space; "SR 125" gives series "SR" and
            /// number 125. A null or whitespace-only InvNo does nothing. A missing second part
            /// makes invNoArray[1] throw, and a non-numeric part makes Convert.ToInt32 throw; both
            /// end in the catch with "Invalid Voucher Number". Two spaces, as in "SR  125", leave
            /// an empty second part, which shows the same message from the else branch.
            /// </summary>
            private void ValidInvoiceNo()
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
                {
                    string[] invNoArray = _viewModel._headerData.InvNo.Trim().Split(' ');
                    string voucherSeries_Copy = invNoArray[0];
                    if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                    {
                        try
                        {
                            string s = invNoArray[1];
                            if (!string.IsNullOrEmpty(s))
                            {
                                int voucherNo_Copy = Convert.ToInt32(invNoArray[1]);
                                DoInvNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Invalid Voucher Number.");
                            }
                        }
                        catch
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Invalid Voucher Number.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Invalid Voucher Series.");
                    }
                }
            }

            /// <summary>
            /// Failures from the fill are caught here, so ValidInvoiceNo's catch only sees parsing
            /// errors. An empty result shows a plain WPF message box. Otherwise the XML is parsed
            /// and both header and body are filled, with editMode false.
            /// </summary>
            private void DoInvNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
            {
                try
                {
                    string xml = GetInvoiceNoData(voucherSeries_Copy, voucherNo_Copy);
                    if (!string.IsNullOrEmpty(xml))
                    {
                        var editedDataXEle = XElement.Parse(xml);

                        bool requiredClear = true;
                        FillingInvoiceValues(editedDataXEle, requiredClear, false);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Please enter valid Voucher No", "Message", System.Windows.MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
                }
            }

            /// <summary>
            /// Builds a Voucher element whose VoucherData child carries the sales and sales-returns
            /// menu item ids plus VS and VN. For "SR" and 125 this gives VS="SR" VN="125". The
            /// element is sent to dch.GetResultFromDataBase with the CommonInvNoDataFillForSorR
            /// procedure name and the Invoice transaction type, and the returned string is passed
            /// back unchanged.
            /// </summary>
            public string GetInvoiceNoData(string vs, int vno)
            {
                string xml = string.Empty;

                XElement xEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesProductionFinishedWithRetail)), new XAttribute("SRMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesReturnsProductionFinishedWithRetail)), new XAttribute("VS", vs), new XAttribute("VN", vno)));

                xml = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.CommonInvNoDataFillForSorR.ToString(), xEle, TalleTor.LandevelEnums.TransType.Invoice.ToString());

                return xml;
            }

            /// <summary>
            /// Walks two levels: each child of the root, then each of its children. A Header
            /// element fills the header only when requiredClear is true. A Products element fills
            /// the body and recomputes footer totals right after, once per Products element.
            /// Elements with other names are ignored, and the order of filling follows the order of
            /// the XML. Inside this method the editMode parameter hides the class's editMode field.
            /// </summary>
            public void FillingInvoiceValues(XElement editedDataXEle, bool requiredClear, bool editMode)
            {
                foreach (XElement mainElement in editedDataXEle.Elements())
                {
                    foreach (XElement subElements in mainElement.Elements())
                    {
                        if (subElements.Name.ToString() == "Header")
                        {
                            if (requiredClear)
                            {
                                HeaderFillingValues(subElements, editMode);
                            }
                        }
                        else if (subElements.Name.ToString() == "Products")
                        {
                            BodyFillingValues(subElements, requiredClear);
                            _viewModel.UpdateFooterData();
                        }
                    }
                }
            }

            /// <summary>
            /// Each child of Header overwrites the same header fields, so if there are several, the
            /// last one wins. Attributes read without a null check are required; a missing one
            /// throws, and the exception is reported by DoInvNoFillMechanism. Attributes checked
            /// against null are optional and keep their old values when absent. Branch, party and
            /// contra account are loaded by id and then matched against the view model's lists, so
            /// the combos get items from their own lists.
            /// </summary>
            public void HeaderFillingValues(XElement headerXEle, bool editMode)
            {
                foreach (XElement hdr in headerXEle.Elements())
                {
                    // The invoice's TransId is stored in MrVNo, which links this return to that
                    // invoice.
                    _viewModel._headerData.MrVNo = hdr.Attribute("TransId").Value;
                    // The return's date is the current time. The invoice's own date is kept only
                    // as the InvDate text below.
                    _viewModel._headerData.Date = DateTime.Now;
                    var branch = lh.GetMasterDataFromDataBaseUsingMstId(hdr.Attribute("BranchId").Value);
                    _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(branch, _viewModel.BranchList);
                    _viewModel._headerData.Location = lh.GetCommonMstData(hdr.Attribute("LocationId").Value);
                    var lstPartyList = lh.GetMasterDataFromDataBaseUsingMstId(hdr.Attribute("AccountId").Value);
                    _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(lstPartyList, _viewModel.PartyList);
                    _viewModel._headerData.DueDate = Convert.ToDateTime(hdr.Attribute("DueDate").Value);
                    var cont = lh.GetMasterDataFromDataBaseUsingMstId(hdr.Attribute("ContraAccountId").Value);
                    _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(cont, _viewModel.ContraAccountList);
                    if (hdr.Attribute("BinId") != null)
                    {
                        _viewModel._headerData.StorageBin = lh.GetCommonMstData(hdr.Attribute("BinId").Value);
                    }
                    if (hdr.Attribute("TaxClassId") != null)
                    {
                        _viewModel._headerData.TaxClass = lh.GetCommonMstData(hdr.Attribute("TaxClassId").Value);
                    }
                    if (hdr.Attribute("TaxTypeId") != null)
                    {
                        _viewModel._headerData.TaxType = lh.GetCommonMstData(hdr.Attribute("TaxTypeId").Value);
                    }
                    _viewModel._headerData.PriceList = lh.GetCommonMstData(hdr.Attribute("PriceListId").Value);
                    if (hdr.Attribute("SHEdCessAccountId") != null)
                    {
                        // The SHEdCessAccountId attribute, when present, fills DiscStructure.
                        _viewModel._headerData.DiscStructure = lh.GetCommonMstData(hdr.Attribute("SHEdCessAccountId").Value);
                    }
                    var agentId = Convert.ToInt64(hdr.Attribute("AgentId").Value);
                    // An agent id of zero, or a positive id not in AgentList, leaves the agent
                    // unchanged.
                    if (agentId > 0)
                    {
                        var agent = _viewModel.AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                        if (agent != null)
                            _viewModel._headerData.Agent = agent;
                    }
                    _viewModel._headerData.Transporter = lh.GetCommonMstData(hdr.Attribute("TransporterId").Value);
                    _viewModel._headerData.VoucherType = lh.GetCommonMstData(hdr.Attribute("VoucherTypeId").Value);
                    _viewModel._headerData.Executive = lh.GetCommonMstData(hdr.Attribute("ExecutiveId").Value);
                    // RefBillNo and RefBillDate are copied into the editable reference fields and
                    // also into the InvRefBillNo and InvRefBillDate display fields, so the
                    // invoice's values stay visible after the user edits the editable ones.
                    _viewModel._headerData.RefBillNo = hdr.Attribute("RefBillNo").Value;
                    _viewModel._headerData.RefBillDate = Convert.ToDateTime(hdr.Attribute("RefBillDate").Value);

                    // InvDate and InvRefBillDate are stored as short date strings in the current
                    // culture, not as DateTime values.
                    _viewModel._headerData.InvDate = Convert.ToDateTime(hdr.Attribute("Date").Value).ToShortDateString();
                    _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(hdr.Attribute("RefBillDate").Value).ToShortDateString();
                    _viewModel._headerData.InvRefBillNo = hdr.Attribute("RefBillNo").Value;
                    if (hdr.Attribute("LRNo") != null)
                    {
                        _viewModel._headerData.LRNo = hdr.Attribute("LRNo").Value;
                    }
                    if (hdr.Attribute("LRDate") != null)
                    {
                        _viewModel._headerData.LRDate = Convert.ToDateTime(hdr.Attribute("LRDate").Value);
                    }
                    // Inclusive is set true only when OrderVNoId is present and greater than zero.
                    // Zero or a missing attribute leaves the existing value as it was.
                    if (hdr.Attribute("OrderVNoId") != null)
                    {
                        if (Convert.ToInt64(hdr.Attribute("OrderVNoId").Value) > 0)
                        {
                            _viewModel._headerData.Inclusive = true;
                        }
                    }

                    if (hdr.Attribute("Broker") != null)
                    {
                        _viewModel._headerData.Broker = hdr.Attribute("Broker").Value;
                    }
                    if (hdr.Attribute("Waybill") != null)
                    {
                        _viewModel._headerData.Waybill = hdr.Attribute("Waybill").Value;
                    }
                    if (hdr.Attribute("Vehicle") != null)
                    {
                        _viewModel._headerData.Vehicle = hdr.Attribute("Vehicle").Value;
                    }
                    if (hdr.Attribute("Driver") != null)
                    {
                        _viewModel._headerData.Driver = hdr.Attribute("Driver").Value;
                    }
                    _viewModel._headerData.Remarks = hdr.Attribute("Remarks").Value;

                    // Currency, exchange rate type and exchange rate are set last. ExchangeRate is
                    // parsed with Convert.ToDecimal in the current culture and is later passed to
                    // the Charges Deductions and Payments dialogs.
                    _viewModel._headerData.Currency = lh.GetCommonMstData(hdr.Attribute("CurrencyId").Value);
                    _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(hdr.Attribute("ExchangeRateTypeId").Value);
                    _viewModel._headerData.ExchangeRate = Convert.ToDecimal(hdr.Attribute("ExchangeRate").Value);
                }
            }
            #endregion

        }
        #endregion
}

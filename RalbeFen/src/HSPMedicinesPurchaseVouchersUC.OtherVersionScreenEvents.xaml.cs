/*
 * Event handlers for a purchase voucher entry screen. Most handlers do little themselves and pass
 * this control, its grid and its bound tables to DbHelper and TransactionExtensions. Footer and
 * form buttons open tagged payments, bills adjustment, allocated and import costs, orders,
 * attachments and barcode printing. A multi-size panel checks colour, size range and total
 * quantity before the quantity is spread across pieces. Handlers share state through fields such
 * as CurrentBalanceFlag, which picks the barcode query, and through spW_Code, whose text feeds the
 * WS product auto-select. Focus-loss handlers rebind the colour and size combos and detach and
 * reattach their selection handlers around each rebind.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TalleTor;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows.Threading;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesPurchaseVouchersUC.xaml
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region Constructor

        /// <summary>
        /// Field initializers such as snct run before this body, so the serial-number category
        /// table is loaded before InitializeComponent builds the XAML controls.
        /// </summary>
        public HSPMedicinesPurchaseVouchersUC()
        {
            InitializeComponent();
        }

        #endregion

        #region Form Level Events

        #region Buttons Click Events


        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            // With at least one tagged payment row, a lookup lists those vouchers. A null or empty
            // table falls to the else branch.
            if (taggedPaymentVoucherTable != null && taggedPaymentVoucherTable.Rows.Count > 0)
            {
                // Picks only the payment vouchers whose VID appears in the tagged table, oldest
                // date first, then by voucher number within a date, so the list is stable when
                // several share a date.
                string strOrderBy = "SELECT [VID], [VNo] AS 'Voucher No', [VDate] AS 'Date', [Narration], [Amount] FROM " + DbHelper.BankAndCashPayment() + " WHERE [VID] IN " +
                                "(SELECT tpvt.[VID] FROM " + taggedPaymentVoucherTable.TableName + " tpvt) ORDER BY [VDate], [VNo]";

                // One link is built per tagged row, with the VID as text as its content. The
                // lookup receives these links with the query.
                DevExpress.Xpf.Bars.BarItemLinkCollection lnkClctn = new DevExpress.Xpf.Bars.BarItemLinkCollection();

                foreach (DataRow item in taggedPaymentVoucherTable.Rows)
                {
                    DevExpress.Xpf.Bars.BarItemLink lnk = new DevExpress.Xpf.Bars.BarItemLink();

                    lnk.Content = Convert.ToString(item["VID"]);

                    lnkClctn.Add(lnk);
                }

                // Always true here, because the outer check makes sure there is at least one row,
                // but it guards the lookup against an empty link set.
                if (lnkClctn.Count > 0)
                {
                    // The lookup returns the chosen voucher's VID as a string. Null or empty means
                    // nothing was picked, and no tab opens.
                    string strPaymentVID = DbHelper.LookUp(strOrderBy, lnkClctn, false);

                    if (!string.IsNullOrEmpty(strPaymentVID))
                    {
                        // The screen is built once with the default type. For a cash payment
                        // transaction it is replaced with one built with CASHPAYMENT, so the type
                        // passed matches the current transaction.
                        BankAndCashPaymentUC bankandcashPaymentUC = new BankAndCashPaymentUC(strPaymentVID);

                        if (Transaction.TransactionType == TransactionTypes.CASHPAYMENT) bankandcashPaymentUC = new BankAndCashPaymentUC(strPaymentVID, TransactionTypes.CASHPAYMENT);

                        // The account combo is enabled only when the loaded voucher has a party,
                        // which means PartyID is above zero.
                        if (bankandcashPaymentUC.PartyID > 0) bankandcashPaymentUC.comboAccount.IsEnabled = true;

                        FusilMainWindow.AddTransactionTab(bankandcashPaymentUC);
                    }
                }
            }
            else
            {
                // With no tagged payments, the tagging view opens instead. An empty table name is
                // passed when the table reference is null.
                TransactionExtensions.viewTaggingTables(string.Empty, taggedPaymentVoucherTable != null ? taggedPaymentVoucherTable.TableName : string.Empty, false, transactionType);
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            if (taggedLinkedTransactionTable != null && taggedLinkedTransactionTable.Rows.Count > 0)
            {
                // Tagged linked transactions exist, so the adjustment view opens over that table
                // and writes into txtAdjusted.
                DbHelper.ViewBillsAdjustment(txtAdjusted, taggedLinkedTransactionTable.TableName);
            }
            else
            {
                // With no tagged rows, the tagging view opens for bills adjustment, keyed by the
                // linked table's name.
                TransactionExtensions.viewTaggingTables(string.Empty, taggedLinkedTransactionTable.TableName, false, QueryConstants.BillsAdjustment);
            }
        }

        private void btnAllocatedCosts_Click(object sender, RoutedEventArgs e)
        {
            // The whole control is passed, so the helper reads the voucher state it needs from
            // this instance.
            DbHelper.ViewAllocatedCosts(this);
        }

        private void btnImportsCosts_Click(object sender, RoutedEventArgs e)
        {
            // Opens the import-costs view for this voucher. As with allocated costs, it receives
            // the control itself.
            DbHelper.ViewIC(this);
        }

        #endregion

        #region Form Level Grid Events

        /// <summary>
        /// Loaded once per control instance. txtBarcode_KeyDown passes it into both barcode query
        /// builders.
        /// </summary>
        SerialNumberCategoryTable snct = DbHelper.GetSerialNumberCategoryTable();

        #endregion

        #endregion

        #region ComboBox PreviewTextInput & PreviewkeyDown To Select Items Based On Imput Start

        /// <summary>
        /// This method is used to invoke and automatically select the matched item based on 
        /// the letter combination of typed text.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            DbHelper.DependentInvokeAndAutoSelect((CustomComboBox)sender, (DataTable)bindCurrentCompanyTable, (TextCompositionEventArgs)e, QueryStringConstants.BRANCH);
        }







        /// <summary>
        /// Typing in the party combo sets costCentreFlag and records this combo in cmboxCheck. The
        /// contra account combo sets the same state, so cmboxCheck holds whichever of the two was
        /// typed in last.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            costCentreFlag = true;

            cmboxCheck = (CustomComboBox)sender;
        }



        /// <summary>
        /// Same state change as the party combo. After this, cmboxCheck refers to the contra
        /// account combo.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            costCentreFlag = true;

            cmboxCheck = (CustomComboBox)sender;
        }



        #endregion

        #region On Load Grid Events

        private void txtCreditDays_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only the exact text "0" is cleared, so typing replaces the default rather than
            // appending to it. Text such as "00" or "0.0" is left as is.
            if (txtCreditDays.Text == "0") txtCreditDays.Text = string.Empty;
        }

        #endregion

        #region WS Product Combo Box Events

        /// <summary>
        /// The WS product view. It stays null until something assigns it, and the key-up handler
        /// checks for that.
        /// </summary>
        public ListCollectionView lcvWS { get; set; }



        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Assigning Filter makes a ListCollectionView refresh, so every key-up runs WSFilter
            // again over the items.
            if (lcvWS != null) lcvWS.Filter = WSFilter;
        }

        private void comboWSMProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The code in spW_Code, set by the WS product KeyDown handlers, is passed as the query
            // key. Auto-select results therefore depend on which WS product was last confirmed.
            DbHelper.DependentInvokeAndAutoSelect((CustomComboBox)sender, (DataTable)bindWSProduct, (TextCompositionEventArgs)e, spW_Code.Text);
        }

        private void comboWSMProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DbHelper.RemoveSelectedItemOnKeyDown((CustomComboBox)sender, (KeyEventArgs)e);
        }






        #endregion

        #region Checkbox Events

        #region Form Level CheckBox Events



        /// <summary>
        /// Sets CurrentBalanceFlag to true, so the next barcode scan uses the non-inventory query.
        /// Selecting a product in comboProduct_PreviewKeyDown sets it back to false.
        /// </summary>
        private void chbxNonInventory_Checked(object sender, RoutedEventArgs e)
        {
            btnPendingOrders.IsEnabled = false;

            CurrentBalanceFlag = true;

            DbHelper.SetNonInventoryControlProperties();
        }




        #endregion

        /// <summary>
        /// Checked and Unchecked both call the same method with no argument. The toggle direction
        /// is never passed to it.
        /// </summary>
        private void chbxFWIsMB_Checked(object sender, RoutedEventArgs e)
        {
            DbHelper.FWIsMBSetControlProperties();
        }

        private void chbxFWIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            DbHelper.FWIsMBSetControlProperties();
        }

        /// <summary>
        /// Same pattern as the FW multi-box toggle: both directions call IsMBSetControlProperties.
        /// </summary>
        private void chbxIsMB_Checked(object sender, RoutedEventArgs e)
        {
            DbHelper.IsMBSetControlProperties();
        }

        private void chbxIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            DbHelper.IsMBSetControlProperties();
        }

        #endregion

        #region Generic Button Events

        #region FwProduct Multiple Selelction

        #region Private Events

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            DbHelper.ViewPurchaseOrders(this);
        }

        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            // The previous purchase order comes from TransactionExtensions here. The internal
            // overload below lets callers supply that Guid directly.
            DbHelper.ViewPendingOrders(this, TransactionExtensions.GetPurchaseOrderVID());
        }



        #endregion

        #region Internal Methods

        /// <summary>
        /// Called from code, not from XAML. It uses the given previous voucher instead of looking
        /// one up.
        /// </summary>
        internal void btnPendingOrders_Click(object sender, RoutedEventArgs e, Guid previousVoucher)
        {
            DbHelper.ViewPendingOrders(this, previousVoucher);
        }

        /// <summary>
        /// Opens the advanced pending-orders view, starting from the given last purchase order.
        /// </summary>
        internal void btnPendingOrdersAdv_Click(object sender, RoutedEventArgs e, Guid lastPOVNo)
        {
            DbHelper.ViewAdvPendingOrders(this, lastPOVNo);
        }

        #endregion

        #endregion

        #region Summary Buttons Click Events



        #endregion

        #region Serial_No fill button click events



        #endregion

        #region Sizes Grid Events

        /// <summary>
        /// The sender is cast as a CheckBox. When the handler is fired by a button, the cast yields
        /// null and the caption branch runs.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            Button btn = btnAdd;
            // Shows the multi-size panels only when a product row is selected (index not -1) and
            // the sender is a visible, checked checkbox. IsChecked is nullable, so null is ruled
            // out before the conversion.
            if (selectProductIndex != -1 && chbx != null && chbx.IsChecked != null && Convert.ToBoolean(chbx.IsChecked) && chbx.Visibility == Visibility.Visible)
            {
                spColor.Visibility = Visibility.Visible;
                spFromSize.Visibility = Visibility.Visible;
                spToSize.Visibility = Visibility.Visible;
                spTotalQty.Visibility = Visibility.Visible;
                spImage.Visibility = Visibility.Visible;
                btn.Visibility = Visibility.Visible;
            }
            else
            {
                // The caption is compared exactly and case-sensitively. Captions other than "Add"
                // or "Edit" do nothing.
                if (btnAdd.Content.ToString() == "Add")
                {
                    TransactionExtensions.SelectColourAndSize(btnAdd.Content.ToString());
                }
                else if (btnAdd.Content.ToString() == "Edit")
                {
                    // Edit also puts the pending-order labels and tooltips back and collapses
                    // every panel of the multi-size entry. It clears the style number and total
                    // quantity too.
                    TransactionExtensions.SelectColourAndSize(btnAdd.Content.ToString());

                    #region Changing To Default

                    #region Pending Lables

                    spPendingOrders.Visibility = Visibility.Visible;
                    lblPendingOrders.Label = "Pending Orders";
                    btnPendingOrders.CustomToolTip = "Shortcut F7";
                    spPendingReceipts.Visibility = Visibility.Visible;
                    lblPendingReceipts.Label = "Pending Receipts";
                    btnPendingReceipts.CustomToolTip = "Shortcut F7";

                    #endregion

                    #region ColorAndSize Grid

                    spColor.Visibility = Visibility.Collapsed;
                    txtStyleNo.Text = string.Empty;

                    spFromSize.Visibility = Visibility.Collapsed;

                    spToSize.Visibility = Visibility.Collapsed;

                    spTotalQty.Visibility = Visibility.Collapsed;
                    txtTotalQty.Text = string.Empty;

                    spImage.Visibility = Visibility.Collapsed;
                    btnAdd.Visibility = Visibility.Collapsed;

                    #endregion

                    #endregion
                }
            }
        }

        /// <summary>
        /// Checks, in order: colour, from size, to size, from ≤ to, then total quantity. Each valid
        /// ID is written into the current grid row before the next check. Example: colour 3, from
        /// 5, to 2 writes all three IDs, then stops on the size-order message with those IDs
        /// already in the row.
        /// </summary>
        private void chbxFWIsMB_Checked(object sender, RoutedEventArgs e, EntryDataGrid dataGrid, CustomComboBox comboColor,
            CustomComboBox comboFromSize, CustomComboBox comboToSize, DecimalTextBox txtTotalQty, Button btnAdd)
        {
            CheckBox chbx = (CheckBox)sender;

            // When the checkbox is not checked, or no product is selected, the else branch only
            // collapses the panel.
            if (selectProductIndex != -1 && chbx.IsChecked != null && Convert.ToBoolean(chbx.IsChecked))
            {
                DataRowView view = (DataRowView)dataGrid.CurrentItem;
                DataRow row = view.Row;

                // A selected value of -1 means no real choice was made. It is rejected before
                // anything is written to the row.
                if (Convert.ToInt32(comboColor.SelectedValue) == -1)
                {
                    MessageRender.ShowMessage("Color Is Mandatory Inorder To Add Multi Size-QTY", true);
                    return;
                }
                else
                    row["dgtcColorID"] = Convert.ToInt32(comboColor.SelectedValue);

                if (Convert.ToInt32(comboFromSize.SelectedValue) == -1)
                {
                    MessageRender.ShowMessage("Select Valid From Size", true);
                    return;
                }
                else
                    row["dgtcFrmSizeID"] = Convert.ToInt32(comboFromSize.SelectedValue);

                if (Convert.ToInt32(comboToSize.SelectedValue) == -1)
                {
                    MessageRender.ShowMessage("Select Valid To Size", true);
                    return;
                }
                else
                    row["dgtcToSizeID"] = Convert.ToInt32(comboToSize.SelectedValue);

                if (Convert.ToInt32(comboFromSize.SelectedValue) > Convert.ToInt32(comboToSize.SelectedValue))
                {
                    MessageRender.ShowMessage("From Size Must Be Lesser Or Equal To The To Size Value", true);
                    return;
                }

                // Empty text or a value of zero stops the add. Only non-empty text is converted.
                if (string.IsNullOrEmpty(txtTotalQty.Text) || Convert.ToDecimal(txtTotalQty.Text) == 0)
                {
                    MessageRender.ShowMessage("Total Qty Is Mandatory", true);
                    return;
                }

                // The checked total quantity text is passed on so the helper can spread it over
                // the pieces of the colour and size range.
                TransactionExtensions.QuickFillNoOfPieces(this, txtTotalQty.Text);

                btnAdd.Visibility = Visibility.Collapsed;
                spColor.Visibility = Visibility.Collapsed;
                spFromSize.Visibility = Visibility.Collapsed;
                spToSize.Visibility = Visibility.Collapsed;
                spTotalQty.Visibility = Visibility.Collapsed;
                spImage.Visibility = Visibility.Collapsed;

                // After a successful add the panels are hidden and the checkbox is cleared, ready
                // for the next entry.
                chbx.IsChecked = false;
            }
            else
            {
                spColor.Visibility = Visibility.Collapsed;
                spFromSize.Visibility = Visibility.Collapsed;
                spToSize.Visibility = Visibility.Collapsed;
                spTotalQty.Visibility = Visibility.Collapsed;
                spImage.Visibility = Visibility.Collapsed;
                btnAdd.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #endregion


        #region Fixed Header Events

        #region Product_PreviewKeyDown for Important

        /// <summary>
        /// Takes the row behind the selected combo item, resets CurrentBalanceFlag so barcode scans
        /// use the regular purchase query, and passes the key event and every detail TextBlock to
        /// the helper that fills them.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e, EntryDataGrid dataGrid, TextBlock pendingQty, TextBlock pendingBalQty,
            TextBlock txtConsignmentNo, TextBlock brand, TextBlock category, TextBlock subCategory, TextBlock type,
            TextBlock subType, TextBlock style, TextBlock variant, TextBlock partNo2, TextBlock color, TextBlock size, TextBlock SNLabel,
            TextBlock expiryDate, TextBlock expiryDateLabel, TextBlock colorLbl, TextBlock sizeLbl, TextBlock rateLbl, TextBlock styleNoLbl,
            TextBlock rackLbl, TextBlock manualBarcodeLbl, TextBlock isUniqueLbl, TextBlock styleNo,
            TextBlock rack, TextBlock pendingQtyLbl, TextBlock pendingBalQtyLbl, TextBlock consignmentNoLbl, TextBlock brandLbl, TextBlock categoryLbl,
            TextBlock subCategoryLbl, TextBlock typeLbl, TextBlock subTypeLbl, TextBlock styleLbl, TextBlock variantLbl, TextBlock partNo2Lbl,
            TextBlock historyLbl, TextBlock purchaseAccLbl, TextBlock pendingVNoLbl, TextBlock pendingDateLbl, TextBlock pendingRefBillNoLbl,
            TextBlock pendingRefBillDateLbl, TextBlock unitLbl, TextBlock convesionFactorLbl, TextBlock convesionQtyLbl, TextBlock qtyLbl, TextBlock focQtyLbl,
            TextBlock qtyInBaseLbl, TextBlock qtyToPrintLbl, TextBlock schemeLbl, TextBlock bsdLbl, TextBlock narration5, TextBlock narration5Lbl, TextBlock convesionRateLbl)
        {
            CustomComboBox comboBox = (CustomComboBox)sender;
            // The container generated for the selected item is looked up, and its content is cast
            // to a DataRowView.
            ListBoxItem item = (ListBoxItem)comboBox.ItemContainerGenerator.ContainerFromItem(comboBox.SelectedItem);
            DataRowView dataRowView = ((DataRowView)item.Content);
            DataRow row = dataRowView.Row;

            CurrentBalanceFlag = false;
            TransactionExtensions.DgProductPreviewKeyDownSetControlProperties(e, dataGrid, pendingQty, pendingBalQty,
            txtConsignmentNo, brand, category, subCategory, type,
            subType, style, variant, partNo2, color, size, SNLabel,
            expiryDate, expiryDateLabel, colorLbl, sizeLbl, rateLbl, styleNoLbl,
            rackLbl, manualBarcodeLbl, isUniqueLbl, styleNo,
            rack, pendingQtyLbl, pendingBalQtyLbl, consignmentNoLbl, brandLbl, categoryLbl,
            subCategoryLbl, typeLbl, subTypeLbl, styleLbl, variantLbl, partNo2Lbl,
            historyLbl, purchaseAccLbl, pendingVNoLbl, pendingDateLbl, pendingRefBillNoLbl,
            pendingRefBillDateLbl, unitLbl, convesionFactorLbl, convesionQtyLbl, qtyLbl, focQtyLbl,
            qtyInBaseLbl, qtyToPrintLbl, schemeLbl, bsdLbl, narration5, narration5Lbl, convesionRateLbl);
        }

        #endregion

        #endregion

        #region CustomDataGrid

        #region BarCode Scanning

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key starts a barcode lookup. Other keys pass through untouched.
            if (e.Key == Key.Return && e.Key != Key.Back)
            {
                tabOrSFlag = true;

                // Focus and the current column move to the third column of the first grid item
                // before the lookup, so the result is entered from there.
                Keyboard.Focus((FrameworkElement)dgBody.Columns[2].GetCellContent(dgBody.Items[0]));
                dgBody.CurrentColumn = dgBody.Columns[2];

                string strBarcodeQuery;
                bool tempFlag = false;

                // CurrentBalanceFlag selects the query. True, set by the non-inventory checkbox,
                // gives the non-inventory query. False gives the purchase query, which also takes
                // SalesRetailID.
                if (CurrentBalanceFlag == true)
                {
                    strBarcodeQuery = QueryConstants.NonInvPurchaseBarcode(snct, splitConfigID, divisionCount);
                }
                else
                {
                    strBarcodeQuery = QueryConstants.PurchaseBarcodeQuery(SalesRetailID, snct, splitConfigID, divisionCount);
                }

                // The text searched is txtSerialNo, not the barcode box. tempFlag starts false and
                // goes in by reference; its value afterwards is not read here.
                DbHelper.LookUp(0, txtSerialNo.Text, strBarcodeQuery, QueryConstants.Java(splitConfigID), new WholesaleParameters(), false, ref tempFlag);
            }
        }

        #endregion

        #region Expiry Date Pickeer

        private void dpExpiryDate_KeyDown(object sender, KeyEventArgs e)
        {
            // Space opens the date picker shortcut, and other keys behave as usual.
            if (e.Key == Key.Space) datePicker_ShortCut((DatePicker)sender, e);
        }

        #endregion


        #endregion

        #region SerialNoAndRack Grid Events

        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // Space or Return confirms the WS product. A product ID of -1 is a no-product row and
            // clears the code, while any other row copies its code into spW_Code for later
            // auto-selects.
            if (e.Key == Key.Space || e.Key == Key.Return)
            {
                CustomComboBox comboBox = (CustomComboBox)sender;
                ListBoxItem item = (ListBoxItem)comboBox.ItemContainerGenerator.ContainerFromItem(comboBox.SelectedItem);
                try
                {
                    DataRowView dataRowView = (DataRowView)comboBox.SelectedItem;
                    DataRow row = dataRowView.Row;

                    if (Convert.ToInt32(row["dgtcWSTransProductID"]) != -1) spW_Code.Text = Convert.ToString(row["dgtcWSTransCode"]);
                    else
                    {
                        spW_Code.Text = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    string str = ex.Message;
                }
            }
        }

        /// <summary>
        /// Same logic as comboWSProduct_KeyDown, for the multi-product combo. Both update the same
        /// spW_Code.
        /// </summary>
        private void comboWSMProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Return)
            {
                CustomComboBox comboBox = (CustomComboBox)sender;
                ListBoxItem item = (ListBoxItem)comboBox.ItemContainerGenerator.ContainerFromItem(comboBox.SelectedItem);
                try
                {
                    DataRowView dataRowView = (DataRowView)comboBox.SelectedItem;
                    DataRow row = dataRowView.Row;

                    if (Convert.ToInt32(row["dgtcWSTransProductID"]) != -1) spW_Code.Text = Convert.ToString(row["dgtcWSTransCode"]);
                    else
                    {
                        spW_Code.Text = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    string str = ex.Message;
                }
            }
        }


        private void comboWSMProduct_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands the combo, the selection-code box and the bound WS product table to the shared
            // loader.
            TransactionExtensions.ComboBoxWSLoad((CustomComboBox)sender, txtWSSelectionCode, bindWSProduct);
        }

        #endregion


        #region Footer Buttons Events

        #region Attachment Button Click Events

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The attachment is tied to the first row returned for the current company ID.
            DbHelper.SelectAttachment((DataRow)TransactionExtensions.GetCurrentRW(compId)[0]);
        }

        #endregion

        #region Inclusive Button Click Events

        private void btnInclusive_Click(object sender, RoutedEventArgs e)
        {
            // Save validation runs only when the view-voucher info box is empty, and its result is
            // kept in localShortcut. The inclusive calculation runs in both cases.
            if (string.IsNullOrEmpty(txtFwShowViewVoucherInfo.Text))
            {
                localShortcut = (TransactionExtensions.SaveControlValidation() == true);
            }
            TransactionExtensions.InclusiveForPurchase(txtBillValue, this);
        }

        #endregion

        #region Barcode Button Click Events

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // Any failure while printing barcodes rolls back, then calls CommitTransaction, asks
            // the user to save first, and logs the exception.
            try
            {
                TransactionExtensions.BarcodeForPurchase(this);
            }
            catch (Exception ex)
            {
                DbHelper.Rollback();
                DbHelper.CommitTransaction();

                MessageRender.ShowMessage("Please Save the Record First", false);

                new ErrorLog("", ex);
            }
        }

        #endregion

        #region Browse Button Click Events
        /// <summary>
        /// The image browser opens for the first row only when the tax-grid check passes for the
        /// current row.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e, EntryDataGrid dataGrid, DataRow currentRW, DataRow[] rw)
        {
            if (TransactionExtensions.CheckForTaxGrid(dataGrid, currentRW))
            {
                DbHelper.BrowseImage((DataRow)rw[0]);
            }
        }
        #endregion

        #region BSDButton


        #endregion

        #endregion

        #region Summary Controls Event

        #region combobox textchange

        #endregion
        #endregion





        #region Gotfocus & Lostfocus Events

        private void dgColor_GotFocus(object sender, RoutedEventArgs e)
        {
            // The helper runs before the current item is read, so dgBody.CurrentItem refers to the
            // row being edited.
            TransactionExtensions.GotFocusDataRowView(dgBody);

            CustomComboBox comboColor = (CustomComboBox)sender;
            DataRowView view = (DataRowView)dgBody.CurrentItem;
            DataRow row = view.Row;

            AutoSizeColorCombobox(row, comboColor);
        }

        private void dgSize_GotFocus(object sender, RoutedEventArgs e)
        {
            TransactionExtensions.GotFocusDataRowView(dgBody);

            CustomComboBox comboSize = (CustomComboBox)sender;
            ListBoxItem item = (ListBoxItem)comboSize.ItemContainerGenerator.ContainerFromItem(comboSize.SelectedItem);

            // Here the row comes from the size combo's selected item, not the grid's current item.
            // With no selection the handler returns before sizeInDgHeader is touched.
            DataRowView dataRowView = comboSize.SelectedItem as DataRowView;
            if (dataRowView == null) return;
            DataRow row = dataRowView.Row;

            // The size column's header is parsed as an integer and held in sizeInDgHeader only
            // during the auto-size call, then reset to 0 at the end.
            sizeInDgHeader = Convert.ToInt32(dgtcSizeID.Header);

            AutoSizeColorCombobox(row, comboSize, comboFromSize, comboToSize);

            // Both range combos take the row's single size ID, so the default range starts and
            // ends on that size.
            comboFromSize.SelectedValue = row["dgtcSizeID"];
            comboToSize.SelectedValue = row["dgtcSizeID"];


            sizeInDgHeader = 0;
        }

        private void dgColor_LostFocus(object sender, RoutedEventArgs e)
        {
            // Runs before the header check, so it takes effect even when the handler returns
            // early.
            TransactionExtensions.CurrentItemPropertySize();
            System.Windows.Point point;
            // The mouse position is moved into the coordinate space of the grid header presenter
            // by subtracting that presenter's origin, as seen from this control.
            point = new System.Windows.Point(DbHelper.GetMousePosition().X - dgBody.GetHeaderPresenter().TransformToAncestor(this).Transform(new Point(0, 0)).X,
                DbHelper.GetMousePosition().Y - dgBody.GetHeaderPresenter().TransformToAncestor(this).Transform(new Point(0, 0)).Y);

            // If focus was lost by clicking a column header, nothing is rebound, and the column's
            // header click keeps its normal effect.
            if (dgBody.InputHitTest(point) is System.Windows.Controls.Primitives.DataGridColumnHeader) return;

            CustomComboBox comboColor = (CustomComboBox)sender;

            DataRowView view = (DataRowView)dgBody.CurrentItem;
            DataRow row = view.Row;

            AutoSizeColorCombobox(row, comboColor);

            // The three handlers are detached before ItemsSource is swapped, so the rebind's
            // selection change does not run them. Removing before adding also keeps each focus
            // loss from attaching another copy.
            comboColor.SelectionChanged -= new SelectionChangedEventHandler(dgColor_SelectionChanged);
            comboColor.SelectionChanged -= new SelectionChangedEventHandler(SetEditableRatioWithVatJavaDB);
            comboColor.SelectionChanged -= new SelectionChangedEventHandler(SetEditableRatioWithoutVatJavaDB);

            if (comboColor.ItemsSource != null) comboColor.ItemsSource = null;
            comboColor.ItemsSource = bindColor;

            comboColor.SelectionChanged += new SelectionChangedEventHandler(dgColor_SelectionChanged);
            comboColor.SelectionChanged += new SelectionChangedEventHandler(SetEditableRatioWithVatJavaDB);
            comboColor.SelectionChanged += new SelectionChangedEventHandler(SetEditableRatioWithoutVatJavaDB);
        }

        /// <summary>
        /// Same header check and rebind as dgColor_LostFocus, for the size combo. The from and to
        /// range combos are also pointed at bindSize.
        /// </summary>
        private void dgSize_LostFocus(object sender, RoutedEventArgs e)
        {
            System.Windows.Point point;
            point = new System.Windows.Point(DbHelper.GetMousePosition().X - dgBody.GetHeaderPresenter().TransformToAncestor(this).Transform(new Point(0, 0)).X,
  DbHelper.GetMousePosition().Y - dgBody.GetHeaderPresenter().TransformToAncestor(this).Transform(new Point(0, 0)).Y);

            if (dgBody.InputHitTest(point) is System.Windows.Controls.Primitives.DataGridColumnHeader) return;

            CustomComboBox comboSize = (CustomComboBox)sender;
            ListBoxItem item = (ListBoxItem)comboSize.ItemContainerGenerator.ContainerFromItem(comboSize.SelectedItem);
            DataRowView dataRowView = comboSize.SelectedItem as DataRowView;
            if (dataRowView == null) return;
            DataRow row = dataRowView.Row;

            // As on focus gain, the header value is held only during the auto-size call and reset
            // to 0 right after it.
            sizeInDgHeader = Convert.ToInt32(dgtcSizeID.Header);

            if (row != null && dataRowView != null && Convert.ToInt32(row["dgtcSizeID"]) != -1)
            {
                AutoSizeColorCombobox((DataRow)dataRowView.Row, comboFromSize, comboToSize);
            }
            else
            {
                AutoSizeColorCombobox((DataRow)dataRowView.Row, comboFromSize, comboToSize);
            }

            sizeInDgHeader = 0;

            // Only dgColor_SelectionChanged is detached and reattached around the size rebind. The
            // two ratio handlers are left as they are.
            comboSize.SelectionChanged -= new SelectionChangedEventHandler(dgColor_SelectionChanged);

            if (comboSize.ItemsSource != null) comboSize.ItemsSource = null;
            comboSize.ItemsSource = bindSize;
            comboFromSize.ItemsSource = bindSize;
            comboToSize.ItemsSource = bindSize;

            comboSize.SelectionChanged += new SelectionChangedEventHandler(dgColor_SelectionChanged);
        }




        #endregion

        #region Interface Implementations

        /// <summary>
        /// Declared in the interface region with an empty body, so a call does nothing for this
        /// screen.
        /// </summary>
        public void SummaryControlEvents()
        {
        }

        #endregion



        #region MyFields

        #endregion

        const string strFGVN_OrderBy = "";

        private static string TransactionID = "";

    }
}

/*
 * Runs a point-of-sale voucher entry screen: wires keyboard, checkbox and button handlers, lets
 * its lookup combos filter cached lists as the user types, saves the sale and the grid layout, and
 * pulls delivery or copy-voucher lines into the body grid. Most actions read or write shared
 * state: `OperationKey` (its ID, ProgramID and TransactionKey), `headerGrid` for header values,
 * `dgBody` for item rows, the `ButtonName` field, and the `IsFromScan` label kept in the grid
 * resources. The constructor must build the XAML controls before any handler is attached. Saving
 * goes through `GSF.Call` procedures, then printing, clearing, ledger backup and sync, in that
 * order.
 */
namespace RalbeFen
{
    using DevExpress.Xpf.Grid;
    using GarlaRex;
    using FensaLia;
    using TalleTor;
    using TalleTor.Rules;
    using ZendaVan;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region Constructor
        /// <summary>
        /// Builds the control. `InitializeComponent` creates every named element, so it has to run
        /// before `WireControlEvents`, which dereferences those elements.
        /// </summary>
        public AccountingPosUC()
        {
            InitializeComponent();
            // Attaching handlers here instead of in XAML means any control renamed or removed in
            // the markup breaks this method at runtime.
            WireControlEvents();
        }

        #endregion

        #region Control Events
        /// <summary>
        /// Attaches every handler the screen uses in one pass. It must run only once per instance,
        /// because each `+=` or `AddHandler` call adds another subscription and a second run would
        /// fire every handler twice.
        /// </summary>
        private void WireControlEvents()
        {
            chbxCard.Checked += chbxCard_Checked;
            chbxCard.Unchecked += chbxCard_Unchecked;
            chbxUPI.Checked += chbxUPI_Checked;
            chbxUPI.Unchecked += chbxUPI_Unchecked;
            chbxCreditBill.Checked += chbxCreditBill_Checked;
            chbxCreditBill.Unchecked += chbxCreditBill_Unchecked;
            btnSearchPanel.Click += btnSearchPanel_Click;
            btnSearchPanelBranch.Click += btnSearchPanelBranch_Click;
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnCreditVouchers.Click += btnCreditVouchers_Click;
            btnExchange.Click += btnExchange_Click;
            btnLR.Click += btnLR_Click;
            btnLCI.Click += btnLCI_Click;
            btnBH.Click += btnBH_Click;
            btnCS.Click += btnCS_Click;
            btnCP.Click += btnCP_Click;
            btnHold.Click += btnHold_Click;
            btnApplyAdvSchemes.Click += btnApplyAdvSchemes_Click;
            chbxCMPL.Checked += chbxIsComplementary_Checked;
            chbxCMPL.Unchecked += chbxIsComplementary_Unchecked;
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            btnMPCVNo.Click += btnMPCVNo_Click;
            chbxFM.Checked += chbxFM_Checked;
            chbxFM.Unchecked += chbxFM_Unchecked;
            btnGV.Click += btnGV_Click;
            chbxDFCV.Checked += chbxDFCV_Checked;
            chbxDFCV.Unchecked += chbxDFCV_Unchecked;

            // The line executive combo and the header executive combo further down share the same
            // three handlers.
            comboExecutive.PreviewTextInput += dgComboExecutive_PreviewTextInput;
            comboExecutive.PreviewKeyDown += dgComboExecutive_PreviewKeyDown;
            // `AddHandler` with two arguments subscribes to the routed `KeyDown` event like `+=`
            // does, so handlers registered this way do not see keys that an inner element already
            // marked handled.
            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboExecutive_KeyDown));

            txtBarcode.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));

            // The article combo, like the item combo below, gets separate preview handlers for key
            // down, text input and key up. Together they let typing filter the list while other
            // keys clear the filter and reopen the dropdown.
            comboArticle.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboArticle_KeyDown));
            comboArticle.Loaded += comboArticle_Loaded;
            comboArticle.PreviewTextInput += comboArticle_PreviewTextInput;
            comboArticle.PreviewKeyDown += comboArticle_PreviewKeyDown;
            comboArticle.PreviewKeyUp += comboArticle_PreviewKeyUp;

            comboItems.Loaded += comboItems_Loaded;
            comboItems.KeyDown += comboItems_KeyDown;
            comboItems.PreviewKeyDown += comboItems_PreviewKeyDown;
            comboItems.PreviewTextInput += comboItems_PreviewTextInput;
            comboItems.PreviewKeyUp += comboItems_PreviewKeyUp;

            txtMultipleCopyVNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtMultipleCopyVNo_KeyDown));
            txtMultipleDeliveries.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtMultipleDeliveries_KeyDown));

            // The unit, color, size, quantity, rate and discount inputs each have their own
            // `KeyDown` handler, which gives the item entry row its key-driven field sequence.
            comboUnit.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboUnit_KeyDown));
            comboUnit.GotFocus += comboUnit_GotFocus;
            comboColor.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboColor_KeyDown));
            comboSize.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboSize_KeyDown));
            txtQty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtQty_KeyDown));
            txtRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtRate_KeyDown));
            txtDiscRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscRate_KeyDown));
            txtDisc.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDisc_KeyDown));
            btnAdd.Click += btnAdd_Click;

            txtCash.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtCash_KeyDown));
            txtCard.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtCard_KeyDown));
            txtUPI.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtUPI_KeyDown));
            chbxApplyTotalBillDisc.Checked += chbxApplyBillDisc_Checked;
            chbxApplyTotalBillDisc.Unchecked += chbxApplyBillDisc_Unchecked;

            // The branch combo filters on code, name or short name as the user types.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            // The currency, exchange rate type, voucher type, agent, transporter and division
            // combos all reuse `dpDate_KeyDown` for their key handling.
            comboCurrency.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboExchangeRateType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));

            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            btnPendingOrders.Click += btnPendingOrders_Click;
            btnPendingDeliveries.Click += btnPendingDeliveries_Click;

            // Each account combo gets the same trio of preview handlers: text input filters, key
            // down clears, and key up reopens the list unless the key is Enter.
            comboSalesAccount.PreviewTextInput += comboSalesAccount_PreviewTextInput;
            comboSalesAccount.PreviewKeyDown += comboSalesAccount_PreviewKeyDown;
            comboSalesAccount.PreviewKeyUp += comboSalesAccount_PreviewKeyUp;
            comboExSalesAccount.PreviewTextInput += comboExSalesAccount_PreviewTextInput;
            comboExSalesAccount.PreviewKeyDown += comboExSalesAccount_PreviewKeyDown;
            comboExSalesAccount.PreviewKeyUp += comboExSalesAccount_PreviewKeyUp;
            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCashAccount.PreviewKeyDown += comboCashAccount_PreviewKeyDown;
            comboCashAccount.PreviewKeyUp += comboCashAccount_PreviewKeyUp;
            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            comboCardAccount.PreviewKeyDown += comboCardAccount_PreviewKeyDown;
            comboCardAccount.PreviewKeyUp += comboCardAccount_PreviewKeyUp;
            comboUPIAccount.PreviewTextInput += comboUPIAccount_PreviewTextInput;
            comboUPIAccount.PreviewKeyDown += comboUPIAccount_PreviewKeyDown;
            comboUPIAccount.PreviewKeyUp += comboUPIAccount_PreviewKeyUp;
            comboLoyalityAccount.PreviewTextInput += comboLoyalityAccount_PreviewTextInput;
            comboLoyalityAccount.PreviewKeyDown += comboLoyalityAccount_PreviewKeyDown;
            comboLoyalityAccount.PreviewKeyUp += comboLoyalityAccount_PreviewKeyUp;
            comboCouponAccount.PreviewTextInput += comboCouponAccount_PreviewTextInput;
            comboCouponAccount.PreviewKeyDown += comboCouponAccount_PreviewKeyDown;
            comboCouponAccount.PreviewKeyUp += comboCouponAccount_PreviewKeyUp;

            // The header executive combo reuses the line executive handlers.
            // `dgComboExecutive_PreviewKeyDown` resets `comboExecutive` itself, whichever of the
            // two combos raised the event.
            comboHeaderExecutive.PreviewTextInput += dgComboExecutive_PreviewTextInput;
            comboHeaderExecutive.PreviewKeyDown += dgComboExecutive_PreviewKeyDown;
            comboHeaderExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboExecutive_KeyDown));

            txtDiscPercentage.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscPercentage_KeyDown));
            btnCopyFill.Click += btnCopyFill_Click;
            txtDiscAmount.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscAmount_KeyDown));
            btnDiscFill.Click += btnDiscFill_Click;
            txtCopyVNo.GotFocus += txtCopyVNo_GotFocus;
            btnCopyVNoFill.Click += btnCopyVNoFill_Click;

            comboVoucherType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // The agent combo has both a filtering preview handler and the shared `dpDate_KeyDown`
            // handler, so a key press can reach both.
            comboAgent.PreviewTextInput += dgComboAgents_PreviewTextInput;
            comboAgent.PreviewKeyDown += dgComboAgents_PreviewKeyDown;
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboDivision.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtRemarks.KeyDown += txtRemarks_KeyDown;
        }
        #endregion

        #region CheckBox Checked & UnChecked




        /// <summary>
        /// Credit bill on or off changes only the party caption. `SetPartyCaption` reads the
        /// checkbox state itself.
        /// </summary>
        private void chbxCreditBill_Checked(object sender, RoutedEventArgs e) => SetPartyCaption();

        private void chbxCreditBill_Unchecked(object sender, RoutedEventArgs e) => SetPartyCaption();



        /// <summary>
        /// Ticking complementary switches the transaction key to `CMPLPOS`, and unticking switches
        /// it back to plain `POS`. Code that reads `OperationKey.TransactionKey` afterwards sees
        /// whichever mode was set last.
        /// </summary>
        private void chbxIsComplementary_Checked(object sender, RoutedEventArgs e) => OperationKey.TransactionKey = Transactions.CMPLPOS;

        private void chbxIsComplementary_Unchecked(object sender, RoutedEventArgs e) => OperationKey.TransactionKey = Transactions.POS;

        /// <summary>
        /// Shows the multiple copy voucher panel and re-runs `WrapOrder` on the header wrap panel
        /// after the visibility change. Exceptions go to the shared handler, tagged with class and
        /// method name.
        /// </summary>
        private void chbxFM_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.spMPCVNo.Visibility = Visibility.Visible;
                wpHeader.WrapOrder();
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// DFCV forces both FM and generate-CV on and disables their panels so neither can be
        /// unticked while DFCV stays checked.
        /// </summary>
        private void chbxDFCV_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting `IsChecked` here raises `chbxFM_Checked`, which also makes the copy
                // voucher panel visible.
                chbxFM.IsChecked = true;
                spFM.IsEnabled = false;
                chbxGenerateCV.IsChecked = true;
                spGenerateCV.IsEnabled = false;
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Only re-enables the two panels. FM and generate-CV stay checked until the user clears
        /// them.
        /// </summary>
        private void chbxDFCV_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                spFM.IsEnabled = true;
                spGenerateCV.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Clears any pending copy voucher numbers, then re-runs `WrapOrder` on the copy voucher
        /// and header panels.
        /// </summary>
        private void chbxFM_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.txtMultipleCopyVNo.Text = string.Empty;

                this.wpMultipleCopyVNo.WrapOrder();
                this.wpHeader.WrapOrder();
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// The total bill discount box is shown only when a bill discount rate is present and
        /// `NullToDecimal` turns it into a value above zero. A blank, zero or negative rate takes
        /// the collapse path, exactly as unchecking does.
        /// </summary>
        private void chbxApplyBillDisc_Checked(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtBillDiscRate.Text) && ConvertHelper.NullToDecimal(this.txtBillDiscRate.Text, 2) > 0)
            {
                // Clears any previous total before the panel appears, so an old figure is not
                // reused.
                this.txtTotalBillDisc.Text = null;
                this.spTotalBillDisc.Visibility = Visibility.Visible;
            }
            else
            {
                // `WrapOrder` then re-runs on every entry panel in this sequence, matching the
                // sequence used by `chbxApplyBillDisc_Unchecked`.
                this.spTotalBillDisc.Visibility = Visibility.Collapsed;

                this.wpImage.WrapOrder();
                this.wpItems.WrapOrder();
                this.wpSplitableBarcode.WrapOrder();
                this.wpColorSizeQty.WrapOrder();
                this.wpMultipleDeliveries.WrapOrder();
                this.wpMultipleCopyVNo.WrapOrder();

                this.spRate.WrapOrder();
                this.spGross.WrapOrder();
                this.spDiscRate.WrapOrder();
                this.spDisc.WrapOrder();
                this.spSTRate.WrapOrder();
                this.spST.WrapOrder();
                this.spVATRate.WrapOrder();
                this.spVAT.WrapOrder();
                this.spCSTRate.WrapOrder();
                this.spCST.WrapOrder();
                this.spCessRate.WrapOrder();
                this.spCess.WrapOrder();
                this.spGMD.WrapOrder();
                this.spAssVal.WrapOrder();
                this.spNet.WrapOrder();
                this.wpArticle.WrapOrder();
            }
        }

        /// <summary>
        /// Collapses the total bill discount box and re-runs `WrapOrder` on the item entry panels
        /// in the same sequence as the checked handler's else branch. Keep the two lists in step
        /// when panels are added or removed.
        /// </summary>
        private void chbxApplyBillDisc_Unchecked(object sender, RoutedEventArgs e)
        {
            this.spTotalBillDisc.Visibility = Visibility.Collapsed;

            this.wpImage.WrapOrder();
            this.wpItems.WrapOrder();
            this.wpSplitableBarcode.WrapOrder();
            this.wpColorSizeQty.WrapOrder();
            this.wpMultipleDeliveries.WrapOrder();
            this.wpMultipleCopyVNo.WrapOrder();

            this.spRate.WrapOrder();
            this.spGross.WrapOrder();
            this.spDiscRate.WrapOrder();
            this.spDisc.WrapOrder();
            this.spSTRate.WrapOrder();
            this.spST.WrapOrder();
            this.spVATRate.WrapOrder();
            this.spVAT.WrapOrder();
            this.spCSTRate.WrapOrder();
            this.spCST.WrapOrder();
            this.spCessRate.WrapOrder();
            this.spCess.WrapOrder();
            this.spGMD.WrapOrder();
            this.spAssVal.WrapOrder();
            this.spNet.WrapOrder();
            this.wpArticle.WrapOrder();
        }
        #endregion

        #region Horizontal Stack Sample Panel wise settings
        /// <summary>
        /// Escapes user text for a `DataView.RowFilter` LIKE pattern. Null or empty input comes
        /// back unchanged. A single quote is doubled so it cannot close the string literal, and the
        /// wildcard and bracket characters are wrapped in brackets so they match literally. For
        /// example, `O'Ne*` becomes `O''Ne[*]` and `50%` becomes `50[%]`.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Every other character, including `_`, is copied as is.
                switch (c)
                {
                    case '\'':
                        sb.Append("''");
                        break;
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Filters whichever executive combo raised the event to rows whose `ExecutiveName`
        /// contains the typed text. The source may be a `DataView` or a `DataTable`, whose default
        /// view is used. `e.Text` holds only the characters of this input event, so the filter
        /// matches those, not the whole text in the box.
        /// </summary>
        private void dgComboExecutive_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var itemsSource = ((ItemsControl)sender).ItemsSource;
            // A source that is neither a `DataView` nor a `DataTable` makes the cast throw, and
            // this handler has no try/catch.
            var dataView = (itemsSource as DataView) ?? ((DataTable)itemsSource).DefaultView;
            // The typed text goes through `EscapeLikeValue` so quotes and wildcards cannot break
            // the filter expression. The `%` on each side makes this a contains-match.
            dataView.RowFilter = string.Format("ExecutiveName LIKE '%{0}%'", EscapeLikeValue(e.Text));

            ((ComboBox)sender).ItemsSource = dataView;
            ((ComboBox)sender).IsDropDownOpen = true;
        }

        /// <summary>
        /// Runs on every key down, before `PreviewTextInput` for character keys, so each keystroke
        /// first clears the filter and the text input handler then applies a new one. It always
        /// acts on `comboExecutive`.
        /// </summary>
        private void dgComboExecutive_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DataView dataView = this.comboExecutive.ItemsSource as DataView;
            dataView.RowFilter = null;
            this.comboExecutive.ItemsSource = dataView;
            this.comboExecutive.IsDropDownOpen = true;
        }



        /// <summary>
        /// Enter returns early so a confirmed choice keeps its filtered list. Any other key rebinds
        /// the article combo to the article column's view with no filter and reopens the dropdown.
        /// </summary>
        private void comboArticle_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            DataView source = this.colProductArticle.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboArticle.ItemsSource = source;
            this.comboArticle.IsDropDownOpen = true;
        }

        /// <summary>
        /// When the agent combo has no `DataView`, the agent column is first given the cached
        /// agents' default view. The combo's own source is then filtered on `AgentName`.
        /// </summary>
        private void dgComboAgents_PreviewTextInput(object sender, TextCompositionEventArgs e) 
        {
            if ((this.comboAgent.ItemsSource as DataView) == null)
            {
                this.colAgent.ItemsSource = CacheHelper.Agents().DefaultView;
            }
            DataView source = this.comboAgent.ItemsSource as DataView;
            source.RowFilter = string.Format("AgentName LIKE '%{0}%' ", EscapeLikeValue(e.Text));
            this.comboAgent.ItemsSource = source;
            this.comboAgent.IsDropDownOpen = true;
        }

        /// <summary>
        /// Same lazy load as the text input handler, but it clears the agent filter instead of
        /// setting one, so the next text input starts from the full list.
        /// </summary>
        private void dgComboAgents_PreviewKeyDown(object sender, KeyEventArgs e) 
        {
            if ((this.comboAgent.ItemsSource as DataView) == null)
            {
                this.colAgent.ItemsSource = CacheHelper.Agents().DefaultView;
            }
            DataView source = this.comboAgent.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboAgent.ItemsSource = source;
            this.comboAgent.IsDropDownOpen = true;
        }

        /// <summary>
        /// The branch filter is an OR over three columns with the same escaped text. For example,
        /// typing `N` keeps branches whose code, name or short name contains `N`.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if ((this.comboBranch.ItemsSource as DataView) == null)
            {
                this.colBranch.ItemsSource = CacheHelper.BranchesForInvoices().DefaultView;
            }
            DataView source = this.comboBranch.ItemsSource as DataView;
            source.RowFilter = string.Format("BranchCode LIKE '%{0}%' or BranchName LIKE '%{0}%' or ShortName LIKE '%{0}%'", EscapeLikeValue(e.Text));
            this.comboBranch.ItemsSource = source;
            this.comboBranch.IsDropDownOpen = true;
        }

        /// <summary>
        /// Clears the branch filter on key down. Branches come lazily from
        /// `CacheHelper.BranchesForInvoices` through the branch column when the combo has no view
        /// yet.
        /// </summary>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((this.comboBranch.ItemsSource as DataView) == null)
            {
                this.colBranch.ItemsSource = CacheHelper.BranchesForInvoices().DefaultView;
            }
            DataView source = this.comboBranch.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboBranch.ItemsSource = source;
            this.comboBranch.IsDropDownOpen = true;
        }



        /// <summary>
        /// Key up for the cash account combo follows the account combo pattern: Enter is ignored,
        /// the cached cash accounts are loaded through the column if needed, then the filter is
        /// cleared and the dropdown opened.
        /// </summary>
        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                return;

            if ((this.comboCashAccount.ItemsSource as DataView) == null)
            {
                this.colCashAccount.ItemsSource = CacheHelper.CashAccounts().DefaultView;
            }
            DataView source = this.comboCashAccount.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboCashAccount.ItemsSource = source;
            this.comboCashAccount.IsDropDownOpen = true;
        }



        /// <summary>
        /// Same as the cash account handler, but for card accounts from `CacheHelper.CardAccounts`.
        /// </summary>
        private void comboCardAccount_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            if ((this.comboCardAccount.ItemsSource as DataView) == null)
            {
                this.colCardAccount.ItemsSource = CacheHelper.CardAccounts().DefaultView;
            }
            DataView source = this.comboCardAccount.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboCardAccount.ItemsSource = source;
            this.comboCardAccount.IsDropDownOpen = true;
        }



        /// <summary>
        /// Clears the item filter on every key up except Enter and reopens the dropdown. There is
        /// no null check, so the item combo must already hold a `DataView`.
        /// </summary>
        private void comboItems_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            DataView source = this.comboItems.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboItems.ItemsSource = source;
            this.comboItems.IsDropDownOpen = true;
        }



        /// <summary>
        /// Loyalty account version of the key up reset, with `CacheHelper.LoyalityAccounts` as the
        /// lazy source.
        /// </summary>
        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            if ((this.comboLoyalityAccount.ItemsSource as DataView) == null)
            {
                this.colLoyalityAccount.ItemsSource = CacheHelper.LoyalityAccounts().DefaultView;
            }
            DataView source = this.comboLoyalityAccount.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboLoyalityAccount.ItemsSource = source;
            this.comboLoyalityAccount.IsDropDownOpen = true;
        }



        /// <summary>
        /// Coupon account version of the key up reset, with `CacheHelper.CouponAccounts` as the
        /// lazy source.
        /// </summary>
        private void comboCouponAccount_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            if ((this.comboCouponAccount.ItemsSource as DataView) == null)
            {
                this.colCouponAccount.ItemsSource = CacheHelper.CouponAccounts().DefaultView;
            }
            DataView source = this.comboCouponAccount.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboCouponAccount.ItemsSource = source;
            this.comboCouponAccount.IsDropDownOpen = true;
        }

        /// <summary>
        /// Rebinds `comboExecutive` to the executive column's view without touching its
        /// `RowFilter`, so any filter still set on that view stays in force.
        /// </summary>
        private void dgComboExecutive_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            this.comboExecutive.ItemsSource = this.colExecutive.ItemsSource as DataView;
            this.comboExecutive.IsDropDownOpen = true;
        }



        /// <summary>
        /// Ex-sales account version of the key up reset, with `CacheHelper.ExSalesAccounts` as the
        /// lazy source.
        /// </summary>
        private void comboExSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            if ((this.comboExSalesAccount.ItemsSource as DataView) == null)
            {
                this.colExSalesAccount.ItemsSource = CacheHelper.ExSalesAccounts().DefaultView;
            }
            DataView source = this.comboExSalesAccount.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboExSalesAccount.ItemsSource = source;
            this.comboExSalesAccount.IsDropDownOpen = true;
        }



        /// <summary>
        /// Party key up only rebinds to the party column's view and opens the list, without
        /// clearing the filter.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            this.comboParty.ItemsSource = this.colParty.ItemsSource as DataView;
            this.comboParty.IsDropDownOpen = true;
        }



        /// <summary>
        /// Sales account key up rebinds to the sales account column's view and opens the list,
        /// leaving any filter in place.
        /// </summary>
        private void comboSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            this.comboSalesAccount.ItemsSource = this.colSalesAccount.ItemsSource as DataView;
            this.comboSalesAccount.IsDropDownOpen = true;
        }



        /// <summary>
        /// UPI account version of the key up reset, with `CacheHelper.UPIAccounts` as the lazy
        /// source.
        /// </summary>
        private void comboUPIAccount_PreviewKeyUp(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Enter)
                return;

            if ((this.comboUPIAccount.ItemsSource as DataView) == null)
            {
                this.colUPIAccount.ItemsSource = CacheHelper.UPIAccounts().DefaultView;
            }
            DataView source = this.comboUPIAccount.ItemsSource as DataView;
            source.RowFilter = null;
            this.comboUPIAccount.ItemsSource = source;
            this.comboUPIAccount.IsDropDownOpen = true;
        }



        #endregion

        #region GridSubmit

        /// <summary>
        /// Handles the OK buttons of the floating sub-grid. The items OK button adds the selected
        /// products to the body. Any other button saves the grid's layout settings, and the
        /// receivables OK button also saves the body column state.
        /// </summary>
        private void gridSub_GridSubmit(object Sender, GridSubmitEventArgs e)
        {
            string strStep = GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name;
            try
            {
                // Resets the shared `ButtonName` field before anything else, so the `SaveGrdSubOK`
                // check in `ReceivablesGrid_GridMenu` sees `None` until something sets it again.
                ButtonName = ButtonNames.None;
                ControlFactory.CustomGrid grid = (ControlFactory.CustomGrid)Sender;
                // Button names are compared as strings, so they must match the
                // `ControlFactory.ButtonNames` text exactly.
                if (e.ButtonName.ToString() == ControlFactory.ButtonNames.BtnItemsOK.ToString())
                {
                    gridSub.CloseFixedMenu();
                    ((Label)grid.Resources["IsFromScan"]).Content = false;

                    // Marks the rows as not coming from a scan, then takes the selected rows keyed
                    // by product ID. Column 0 of each selected row is read as the product ID
                    // below.
                    DataTable selectedRows = ControlFactory.GetSelectedRows(grid.NewGrid, ProductColumns.ProductID);
                    DataRow dr = null;
                    for (int i = 0; i < selectedRows.Rows.Count; i++)
                    {
                        dr = null;
                        DataColumn[] dcs = { EnumHelper.GetEnumStringValue(ProductColumns.DimensionSetID) };
                        object[] objs = { ConvertHelper.NullToInt64(selectedRows.Rows[i][0]), null };
                        // Looks up the best matching row in `Condition()` on `DimensionSetID`,
                        // using the selected row's first value.
                        dr = DataTableHelper.SelectBestMatch(this.Condition(), dcs, objs);
                        // The loop stops at the first selection with no match, so later selected
                        // rows are not added either. Rows found before it stay in the grid.
                        if (dr == null)
                            break;
                        else
                            SetValues(dr, grid, true);
                    }
                }
                else
                {
                    // Builds a one-row table shaped like the grid's settings, to hold the layout
                    // being saved.
                    DataTable dt = ExtendedMethods.CreateTable(ControlFactory.AddColumns(grid.NewGrid, 2).Columns);
                    DataRow dr = ControlFactory.NewRow(dt);

                    // The control ID joins the screen, grid type and sub-grid constants with the
                    // separator and then the pressed button's name, so each button stores its own
                    // settings row.
                    dr["ControlID"] = ControlFactory.POSUC_AccountingPosUC + ControlFactory.ControlSeparator + ControlFactory.GRD_CustomGrid + ControlFactory.ControlSeparator + ControlFactory.CF_CustomGrid_GrdSub + e.ButtonName.ToString();
                    // `Param1` comes from the session parameter row's `Param2`. `Param2` to
                    // `Param4` record the current heights of the voucher header, header and body
                    // areas.
                    dr["Param1"] = ControlFactory.GetParamDatarow(LcSession)["Param2"];
                    dr["Param2"] = voucherhdr.Height;
                    dr["Param3"] = hrd.Height;
                    dr["Param4"] = brd.Height;
                    ApplicationHelper.ControlFactory.SaveGridSettings(OperationKey.ProgramID, dr, "Save", headerGrid, ReceivablesGrid);
                    DataRow drProg = null;
                    // Only the receivables OK button also persists the body grid's column
                    // parameters, per program, user and location, and then releases the fixed
                    // menu.
                    if(e.ButtonName.ToString()==ControlFactory.ButtonNames.ReceivablesGrdSubOK.ToString())
                    {
                        drProg = ControlFactory.GetParamDatarow(dgBody);
                        object[] objs = { OperationKey.ProgramID, drProg ["Param1"],drProg["Param2"],drProg["Param3"], LcSession.UserID, LcSession.LocationID };
                        ApplicationHelper.ControlFactory.SaveBodyGrid(objs);
                        this.gridSub.ReleaseFixedMenu();
                    } 
                }
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, strStep);
            }
        }

        /// <summary>
        /// Opens the fixed menu of the sub-grid.
        /// </summary>
        private void gridSub_IsFixGridMenu(object Sender, EventArgs e) => this.gridSub.OpenFixedMenu();

        /// <summary>
        /// Closes the fixed menu of the sub-grid.
        /// </summary>
        private void gridSub_IsReleaseGridMenu(object Sender, EventArgs e) => this.gridSub.CloseFixedMenu();

        #endregion

        #region GridMenu
        /// <summary>
        /// Dispatches the receivables grid menu buttons: new, save, cancel, and opening or closing
        /// the image menu. Save has two meanings. When the header grid's save tag is `True` it
        /// saves the POS transaction; any other tag saves the grid layout. Several `if` blocks are
        /// checked in turn, but a button name matches only one of them.
        /// </summary>
        private void ReceivablesGrid_GridMenu(object Sender, GridMenuEventArgs e)
        {
            string strStep = GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name;
            try
            {
                if (e.ButtonName == ButtonNames.NewGrd)
                {
                    this.ReceivablesGrid.ClearAllGridMenuElementsToNew();
                }
                if (e.ButtonName == ButtonNames.SaveGrd)
                {
                    // With no save tag set, save does nothing.
                    if(this.headerGrid.ButtonSaveTag == null )
                    { 
                        return;
                    } 
                      
                    if (this.headerGrid.ButtonSaveTag.ToString() == "True")
                    {
                        string strMsg = null;
                        // When `ValidationSummary` returns true it has produced messages, so they
                        // are shown and nothing is saved.
                        if (ApplicationHelper.ValidationSummary(dgFooter, this.headerGrid.ButtonSaveTag.ToString(), this, out strMsg))
                        {
                            MessageBox.Show(strMsg, Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        // `bIsNew` is the result of `IsRowNotNull` on the body. A false result
                        // leads to the "at least one row" message below.
                        bool bIsNew = ExtendedMethods.IsRowNotNull(dgBody);
                        // The header is sent in full, but only the changed body rows go to the
                        // save procedure.
                        DataTable dtHeaderAll = ApplicationHelper.GetGridDataTableAll(this.headerGrid, this);
                        DataTable dtBodyChanged = ApplicationHelper.GetGridDataTableChanged(dgBody, this);
                        DataTable dtBodyAll = ApplicationHelper.GetGridDataTableAll(dgBody, this); 


                        // A current ID of exactly 15 characters is replaced by a fresh ID from
                        // `CreateIDMBILL` before the save.
                        if (OperationKey.ID.ToString().Length == 15)
                        {
                            object[] objsTemp = { Transactions.POS};
                            OperationKey.ID = (long)GSF.Call<object>(GSFVersions.GSF_1_1_3_0, Procedures.CreateIDMBILL, objsTemp);
                        }

                        // The ID is captured as a string once and used for the save, the print and
                        // the ledger backup.
                        string ID = ConvertHelper.NullToString(OperationKey.ID);

                        if (bIsNew)
                        {

                            // A null changed-rows table and an empty one both end with the same
                            // "not saved" message.
                            if (dtBodyChanged != null)
                            {
                                if (dtBodyChanged.Rows.Count > 0)
                                {
                                    DataRow drPriceList = DataTableHelper.GetValueRow(this.headerGrid, ColumnHeadersField.PriceList.ToString());
                                    DataRow drExchangeRateType = headerGrid.GetDataRowFromColumn(ColumnHeadersField.ExchangeRateType.ToString());
                                  
                                    // The actual save: one procedure call with the master option,
                                    // the full header table, the changed body rows and the ID.
                                    GSF.Call<object>(GSFVersions.GSF_1_1_3_0, Procedures.SaveTransactionPOS, new object[]{ Master.Option
                                                                             , dtHeaderAll
                                                                             , dtBodyChanged
                                                                             , ID});
                                              
                                    
                                    // Writes the saved ID back into `OperationKey` and shows it as
                                    // the invoice number in the header, then commits the header
                                    // edit.
                                    OperationKey.ID = Convert.ToInt64(ID); 
                                    headerGrid.SetValue(ColumnHeadersField.InvoiceNo.ToString(), new object[] { null, OperationKey.ID, null, null });
                                    headerGrid.CommitChanges();

                                    // Collects ten header values in a fixed order (site, branch,
                                    // currency, exchange rate, location, payment mode, invoice
                                    // mode, customer, sales account, ex-sales account) and writes
                                    // them back through the site description column. Some take
                                    // index 0 of the column's data row and others index 1, so keep
                                    // the indexes in step with the column layout.
                                    DataColumn[] cols = { headerGrid.GetEnumStringValue( ColumnHeadersField.SiteDescription) };
                                    object[] objs = {   headerGrid.GetDataRowFromColumn(ColumnHeadersField.SiteDescription)[0],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.Branch)[1],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.Currency)[1],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.ExchangeRate)[0],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.Location)[1],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.PaymentMode)[0],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.InvoiceMode)[0],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.Customer)[0],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.SalesAccount)[1],
                                                        headerGrid.GetDataRowFromColumn(ColumnHeadersField.ExSalesAccount)[1]
                                   };

                                    headerGrid.SetValue(ColumnHeadersField.SiteDescription.ToString(), objs, 18); 


                                    // Copies each changed row's value from the column named by
                                    // `ColumnHeadersField.Item` into the `Item` column.
                                    for (int i = 0; i < dtBodyChanged.Rows.Count; i++)
                                    {
                                        DataRow drRow = dtBodyChanged.Rows[i];
                                        drRow["Item"] = drRow[ColumnHeadersField.Item.ToString()];
                                    }

                                    // Pushes the grid data and ends the receivables data operation
                                    // before printing, so the invoice prints from the saved state.
                                    dgBody.UpdateData();
                                    ReceivablesGrid.EndDataOperation();

                                    // Prints with the string ID before `ClearGrid` runs.
                                    PrintInvoice(ID, OperationKey.ProgramID);

                                    ClearGrid();

                                    // Backs up the sales pick ledger using row 0, column 1 of
                                    // `Condition()` together with the saved ID, company and
                                    // location. This runs after `ClearGrid`.
                                    GSF.Call(GSFVersions.GSF_1_1_3_0, Procedures.BackUpSalesPickLedger, new object[] { Condition().Rows[0][1].ToString()
                                                                                           , ID
                                                                                           , LcSession.CompanyID
                                                                                           , LcSession.LocationID});
                                    // The confirmation shows `OperationKey.ID` as it stands after
                                    // `ClearGrid`.
                                    MessageBox.Show("Document saved with the #" +OperationKey.ID , Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);




                                    // Sync is the last step, after the save has been confirmed to
                                    // the user.
                                    ApplicationHelper.SyncHelper();
                                }
                                else
                                {
                                    MessageBox.Show("Transaction details are not saved", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Transaction details are not saved", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                                return;
                            } 
                        }
                        else
                        {
                            // With no body rows the save stops. The first header column and the
                            // generate-CV and FM panels are re-enabled so the user can keep
                            // editing.
                            MessageBox.Show("Atleast one row should be exists in body to save transaction", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                            headerGrid.Columns[0].IsEnabled = true;
                            this.spGenerateCV.IsEnabled = true;
                            this.spFM.IsEnabled = true;
                        }
                    }
                    else
                    {
                        // Layout save path: collects the voucher header, header and body heights
                        // under the pressed button's caption, then stores them as grid settings.
                        DataColumn[] dc = GetCheckColumns();

                        DataRow[] drArray = new DataRow[] { GetVoucherhdrHeight(e.ButtonName.ToString()), GetHrdHeight(e.ButtonName.ToString()), GetBrdHeight(e.ButtonName.ToString()) };
                        // The three height rows are packed into one parameter row using the menu
                        // key at `ParamsIndex`.
                        DataRow drParam = ExtendedMethods.CreateNewRow(ApplicationHelper.RuleFactory.MenuKeys[ApplicationHelper.ParamsIndex], drArray);
                        ControlFactory.SaveGridSettings(OperationKey.ProgramID, drParam, "Save", headerGrid, ReceivablesGrid);
                        // The body column status is stored only when the shared `ButtonName`
                        // equals `SaveGrdSubOK`. `gridSub_GridSubmit` resets that field to `None`.
                        if (ButtonName == ButtonNames.SaveGrdSubOK)
                        {         
                            // A null `dtObjs` sends empty strings for the three parameters instead
                            // of failing on `Rows[0]`.
                            DataTable dtObjs = ExtendedMethods.CreateNewRow(ApplicationHelper.RuleFactory.MenuKeys[ApplicationHelper.ObjsIndex], dgBody.ColumnsStatus(dc)); 

                            object[] objs = {   OperationKey.ProgramID
                                                            ,dtObjs == null? string.Empty:dtObjs.Rows[0]["Param1"]
                                                            ,dtObjs == null ? string.Empty: dtObjs.Rows[0]["Param2"]
                                                            ,dtObjs == null ? string.Empty:dtObjs.Rows[0]["Param3"]
                                                            ,LcSession.UserID
                                                            ,LcSession.LocationID};
                            ApplicationHelper.ControlFactory.SaveBodyGrid(objs);
                            this.ReceivablesGrid.ClearAllGridMenuElementsToNew();
                            this.gridSub.ReleaseFixedMenu();
                        }

                    }
                }
                // Cancel discards the current body edit and clears the screen, but only in
                // transaction mode. A null save tag here throws, and the catch below handles it.
                if (e.ButtonName == ButtonNames.CancelGrd)
                {
                    if (this.headerGrid.ButtonSaveTag.ToString() == "True")
                    {
                       

                        ControlFactory.EntryDataGrid grid = dgBody;
                        grid.ClearAndEndEditTransaction();

                        ClearGrid();
                    }
                }
                // The image button opens the fixed menu, and the cancel image button closes it.
                if (e.ButtonName == ButtonNames.ImageGrd)
                {
                    this.ReceivablesGrid.OpenFixedMenu();
                }
                if (e.ButtonName == ButtonNames.CancelImageGrd)
                {
                    this.ReceivablesGrid.CloseFixedMenu();
                }               
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, strStep);
                // If the image button's handling throws, the fixed menu is closed again so it is
                // not left open.
                if (e.ButtonName == ButtonNames.ImageGrd)
                {
                    this.ReceivablesGrid.CloseFixedMenu();
                }
            }
        }

        /// <summary>
        /// Sender must be a `ControlFactory.CustomGrid`. The grid's menu elements are reset for the
        /// fixed-menu state.
        /// </summary>
        private void ReceivablesGrid_IsFixGridMenu(object Sender, EventArgs e)
        {
            var grid = (ControlFactory.CustomGrid)Sender;
            grid.ClearAllGridMenuElementsToExecuteFixMenu();
        }

        /// <summary>
        /// Sender must be a `ControlFactory.CustomGrid`. The grid's menu elements are reset for the
        /// released state.
        /// </summary>
        private void ReceivablesGrid_IsReleaseGridMenu(object Sender, EventArgs e)
        {
            var grid = (ControlFactory.CustomGrid)Sender;
            grid.ClearAllGridMenuElementsToReleaseFixMenu();
        }
        #endregion 

        #region Get Grid Last Row Cell Values
        /// <summary>
        /// Works out the refund in the chosen currency. It sums `NetInCC` over the body rows,
        /// subtracts the header's `TotalValueCC`, and divides by the `ExPrice` of the currency row
        /// matching the header's currency and exchange rate type. For example, nets of 1200 and 800
        /// against a total of 1500 leave 500; at an `ExPrice` of 2 the refund is 250.
        /// </summary>
        private int GetRefundAmount()
        {
            int iGrossAmount1 = 0;
            // Each net goes through `NullToInt32` before it is added, so the sum is kept as an
            // `int`.
            foreach (var row in dgBody.ItemsSource)
            {
                iGrossAmount1 += ConvertHelper.NullToInt32((row as DataRowView).Row["NetInCC"]);
            }

            int iTotalValueCC = ConvertHelper.NullToInt32(DataTableHelper.GetValueRow(this.headerGrid, ColumnHeadersField.TotalValueCC.ToString())[0]);

            int iRefundInCC = iGrossAmount1 - iTotalValueCC;

            // The exchange rates come from the currency combo's current view, copied into a table,
            // so any filter on that view limits the rows that can match.
            DataTable dtPPP = ((DataView)this.comboCurrency.ItemsSource).ToTable();

            DataRow drPPP = null;

            DataColumn[] dcs = { EnumHelper.GetEnumStringValue(ColumnHeadersField.Currency), EnumHelper.GetEnumStringValue(ColumnHeadersField.ExchangeRateType) };
            object[] objs = { DataTableHelper.GetValueRow(this.headerGrid, ColumnHeadersField.Currency)[0], DataTableHelper.GetValueRow(this.headerGrid, ColumnHeadersField.ExchangeRateType)[0] };
            drPPP = DataTableHelper.SelectBestMatch(dtPPP, dcs, objs); 

            // `drPPP` is used without a null check, so a currency and rate type pair with no
            // matching row throws here.
            double dbExce = ConvertHelper.NullToDouble(drPPP["ExPrice"], Master.RateDecimalDigits);

            // `iRefundInCC` is an `int` divided by a `double`, so this is floating-point division.
            // The result is rounded to the rate decimal digits, then converted back to an `int`.
            int iRefund = ConvertHelper.NullToInt32(Math.Round((iRefundInCC / dbExce), Master.RateDecimalDigits));

            return iRefund;
        }

        #endregion

        #region GridSetting
        /// <summary>
        /// Saves the column set edited in the settings grid for this program, closes the sub-grid
        /// menu, then lets `GridSettingColumnChanged` apply the new columns.
        /// </summary>
        private void gridSettingColumns(object sender, RoutedEventArgs e)
        {
            try
            {
                string strStep = GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name;
                ControlFactory.CustomGrid gridSetting = (ControlFactory.CustomGrid)sender;
                DataTable dt = gridSetting.NewGrid;
                ApplicationHelper.ControlFactory.SaveGridColumn(OperationKey.ProgramID, dt);
                gridSub.CloseFixedMenu();
                GridSettingColumnChanged();
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            } 
        }
        #endregion

        #region Columns
        /// <summary>
        /// Returns the `ControlFactory` column descriptors in the order that `ColumnsStatus` and
        /// `ColumnStatusString` read them. Any change to the order or the entries changes the
        /// status data those calls build.
        /// </summary>
        private DataColumn[] GetCheckColumns()
        {
            DataColumn[] drCol = { ControlFactory.Column1
                                                            , ControlFactory.Column2
                                                            , ControlFactory.Column3
                                                            , ControlFactory.Column4
                                                            , ControlFactory.Column5
                                                            , ControlFactory.Column6
                                                            , ControlFactory.Column7
                                                            , ControlFactory.Column8
                                                            , ControlFactory.Column9
                                                            , ControlFactory.Column10
                                                            , ControlFactory.Column11
                                                            , ControlFactory.Column12
                                                            , ControlFactory.Column13
                                                            , ControlFactory.Column14
                                                            , ControlFactory.Column15
                                                            , ControlFactory.Column16
                                                            , ControlFactory.Column17
                                                            , ControlFactory.Column18
                                                            , ControlFactory.Column19
                                                            , ControlFactory.Column20
                                                            , ControlFactory.Column21
                                                            , ControlFactory.Column22
                                                            , ControlFactory.Column23
                                                            , ControlFactory.Column24
                                                            , ControlFactory.Column25
                                                            , ControlFactory.Column26
                                                            , ControlFactory.Column27
                                                            , ControlFactory.Column28
                                                            , ControlFactory.Column29
                                                            , ControlFactory.Column30
                                                            , ControlFactory.Column31
                                                            , ControlFactory.Column32
                                                            , ControlFactory.Column33
                                                            , ControlFactory.Column34
                                                            , ControlFactory.Column35
                                                            , ControlFactory.Column36
                                                            , ControlFactory.Column37
                                                            , ControlFactory.Column38
                                                            , ControlFactory.Column39
                                                            , ControlFactory.Column40
                                                            , ControlFactory.Column41
                                                            , ControlFactory.Column42
                                                            , ControlFactory.Column43
                                                            , ControlFactory.Column44
                                                            , ControlFactory.Column45
                                                            , ControlFactory.Column46
                                                            , ControlFactory.Column47
                                                            , ControlFactory.Column48
                                                            , ControlFactory.Column49
                                                            , ControlFactory.Column50
                                                            , ControlFactory.Column51
                                                            , ControlFactory.Column52
                                                            , ControlFactory.Column53
                                                            , ControlFactory.Column54
                                                            , ControlFactory.Column55
                                                            , ControlFactory.Column56
                                                            , ControlFactory.Column57
                                                            , ControlFactory.Column58
                                                            , ControlFactory.Column59
                                                            , ControlFactory.Column60
                                                            , ControlFactory.Column61
                                                            , ControlFactory.Column62
                                                            , ControlFactory.Column63
                                                            , ControlFactory.Column64
                                                            , ControlFactory.Column65
                                                            , ControlFactory.Column66
                                                            , ControlFactory.Column67
                                                            , ControlFactory.Column68
                                                            , ControlFactory.Column69
                                                            , ControlFactory.Column68
                                                            , ControlFactory.Column69
                                                            };

            return drCol;
        } 
        #endregion

        #region SaveGridMenuHeights
        /// <summary>
        /// Builds the settings row for the voucher header area. `Param1` names the area, `Param2`
        /// holds the menu button caption, and `Param3` holds the current height. `SaveGrdSubOK` is
        /// stored under the New button's caption.
        /// </summary>
        private DataRow GetVoucherhdrHeight(string strGridCaption)
        {
            DataRow drArray = ControlFactory.NewRow(headerGrid.NewGrid);
            drArray["ControlID"] = "ControlID";
            drArray["Param1"] = "voucherhdr";

            // When the application setting `IsChangeGridMenuAsCaptions` is true, the button name
            // is used directly as the caption key. Otherwise the caption is looked up in the
            // resource `"CaptionButton"` plus the name; for example, a name `X` reads the resource
            // `CaptionButtonX`.
            if (ConvertHelper.NullToBoolean(ApplicationHelper.GetApplicationSetting(ApplicationHelper.ConvertStringToList(ApplicationConfig.ApplicationSettings()), ApplicationConstants.IsChangeGridMenuAsCaptions)) == true)
                drArray["Param2"] = strGridCaption == ButtonNames.SaveGrdSubOK ? ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, ButtonNames.NewGrd))
                                                                             : ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, strGridCaption));
            else
                drArray["Param2"] = strGridCaption == ButtonNames.SaveGrdSubOK ? ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, Application.Current.Resources["CaptionButtonNew"].ToString()))
                                                                              : ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, Application.Current.Resources["CaptionButton" + strGridCaption].ToString()));

            drArray["Param3"] = voucherhdr.Height;

            return drArray;
        }

        /// <summary>
        /// Same as `GetVoucherhdrHeight`, but for the header area: `Param1` is `hrd` and `Param3`
        /// holds the `hrd` height. The application settings are read again on each call.
        /// </summary>
        private DataRow GetHrdHeight(string strGridCaption)
        {
            DataRow drArray = ControlFactory.NewRow(headerGrid.NewGrid);
            drArray["ControlID"] = "ControlID";
            drArray["Param1"] = "hrd";

            if (ConvertHelper.NullToBoolean(ApplicationHelper.GetApplicationSetting(ApplicationHelper.ConvertStringToList(ApplicationConfig.ApplicationSettings()), ApplicationConstants.IsChangeGridMenuAsCaptions)) == true)
                drArray["Param2"] = strGridCaption == ButtonNames.SaveGrdSubOK ? ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, ButtonNames.NewGrd))
                                                                            : ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, strGridCaption));
            else
                drArray["Param2"] = strGridCaption == ButtonNames.SaveGrdSubOK ? ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, Application.Current.Resources["CaptionButtonNew"].ToString()))
                                                                              : ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, Application.Current.Resources["CaptionButton" + strGridCaption].ToString()));
            drArray["Param3"] = hrd.Height;

            return drArray;
        }

        /// <summary>
        /// Same as `GetVoucherhdrHeight`, but for the body area: `Param1` is `brd` and `Param3`
        /// holds the `brd` height.
        /// </summary>
        private DataRow GetBrdHeight(string strGridCaption)
        {
            DataRow drArray = ControlFactory.NewRow(headerGrid.NewGrid);
            drArray["ControlID"] = "ControlID";
            drArray["Param1"] = "brd";
            if (ConvertHelper.NullToBoolean(ApplicationHelper.GetApplicationSetting(ApplicationHelper.ConvertStringToList(ApplicationConfig.ApplicationSettings()), ApplicationConstants.IsChangeGridMenuAsCaptions)) == true)
                drArray["Param2"] = strGridCaption == ButtonNames.SaveGrdSubOK ? ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, ButtonNames.NewGrd))
                                                                             : ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, strGridCaption));
            else
                drArray["Param2"] = strGridCaption == ButtonNames.SaveGrdSubOK ? ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, Application.Current.Resources["CaptionButtonNew"].ToString()))
                                                                              : ConvertHelper.NullToString(ExtendedMethods.GetGridMenuButtonCaption(headerGrid, Application.Current.Resources["CaptionButton" + strGridCaption].ToString()));
            drArray["Param3"] = brd.Height;

            return drArray;
        }
        #endregion

        #region Barcode & SplitableBarcode
        #endregion

        #region MultipleDeliveries
        /// <summary>
        /// On Tab or Enter, loads the pending deliveries typed into the box into the body. If a
        /// party is selected (index 1 of its header value is not null), the lookup is limited to
        /// that party's ID; otherwise deliveries are matched by number alone. Empty input does
        /// nothing. The text is not cleared afterwards.
        /// </summary>
        private void txtMultipleDeliveries_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                if (DataTableHelper.GetValueRowCC(headerGrid, ColumnHeadersField.Party)[1] != null)
                {
                    if (this.txtMultipleDeliveries.Text.Trim().Length == 0)
                    {
                        return;
                    }
                    // For a comma list such as `101,102`, the whole text goes to the lookups as
                    // typed. The split array is not passed on.
                    if (this.txtMultipleDeliveries.Text.Trim().Contains(","))
                    {
                        string[] numarray = txtMultipleDeliveries.Text.Trim().Split(',');

                        // All pending delivery headers are fetched first, and both the pick status
                        // check and the party filter work on that table.
                        DataTable dtPending = ((POS)this.DataContext).GetPendingDeliveriesHeaderAll();

                        DataTable dtPendingPickStatus = ((POS)this.DataContext).GetPendingDeliveriesHeaderForPickStatus(dtPending, txtMultipleDeliveries.Text);
                        // If any listed delivery is already picked, the whole entry is refused and
                        // no rows are added.
                        if (dtPendingPickStatus.Rows.Count > 0)
                        {
                            MessageBox.Show("This TRANS#s " +this.txtMultipleDeliveries.Text+ " are already Picked. Please verify the TRANS#s", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }

                        // Rows are flagged as coming from a scan before they are added, one at a
                        // time, through `setProductInDataGrid`.
                        DataTable dtPendingDeliveriesPartyWise = ((POS)this.DataContext).GetPendingDeliveriesHeaderPartyWise(dtPending, DataTableHelper.GetValueRowCC(headerGrid, ColumnHeadersField.Party)[0], txtMultipleDeliveries.Text);
                        ((Label)dgBody.Resources["IsFromScan"]).Content = true;
                        for (int i = 0; i < dtPendingDeliveriesPartyWise.Rows.Count; i++)
                        {
                            setProductInDataGrid(dtPendingDeliveriesPartyWise.Rows[i]);
                        }
                    }
                    else if (!txtMultipleDeliveries.Text.Trim().Contains(","))
                    {
                        // Single delivery with a party: the same pick status check and party
                        // filter, but an empty result shows the "already added" message.
                        DataTable dtPending = ((POS)this.DataContext).GetPendingDeliveriesHeaderAll();
                        DataTable dtPendingPickStatus = ((POS)this.DataContext).GetPendingDeliveriesHeaderForPickStatus(dtPending, txtMultipleDeliveries.Text);
                        if(dtPendingPickStatus.Rows.Count>0)
                        {
                            MessageBox.Show("This TRANS# " + this.txtMultipleDeliveries.Text + " is already Picked. Please verify the TRANS#", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                            DataTable dtPendingDeliveriesPartyWise = ((POS)this.DataContext).GetPendingDeliveriesHeaderPartyWise(dtPending, DataTableHelper.GetValueRowCC(headerGrid, ColumnHeadersField.Party)[0], txtMultipleDeliveries.Text);
                        if (dtPendingDeliveriesPartyWise.Rows.Count == 0)
                        {
                            MessageBox.Show("All the items in this delivery are already added, if need more quantities please add seperate delivery or sales delivery entry", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);

                        }
                        else
                        {
                            ((Label)dgBody.Resources["IsFromScan"]).Content = true;
                            for (int i = 0; i < dtPendingDeliveriesPartyWise.Rows.Count; i++)
                            {
                                setProductInDataGrid(dtPendingDeliveriesPartyWise.Rows[i]);
                            }
                        }
                    }
                }
                else
                {
                    // The no-party branch mirrors the party branch but uses
                    // `GetPendingDeliveriesHeader`, which takes no party ID.
                    if (this.txtMultipleDeliveries.Text.Trim().Length == 0)
                    {
                        return;
                    }
                    if (this.txtMultipleDeliveries.Text.Trim().Contains(","))
                    {
                        string[] numarray = txtMultipleDeliveries.Text.Trim().Split(',');
                        DataTable dtPending = ((POS)this.DataContext).GetPendingDeliveriesHeaderAll();
                        DataTable dtPendingPickStatus = ((POS)this.DataContext).GetPendingDeliveriesHeaderForPickStatus(dtPending, txtMultipleDeliveries.Text);
                        if (dtPendingPickStatus.Rows.Count > 0)
                        {
                            MessageBox.Show("This TRANS#s " + this.txtMultipleDeliveries.Text + " are already Picked. Please verify the TRANS#s", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        // In the comma-list case an empty result adds nothing and shows no
                        // message. Only the single-number branch reports that everything is
                        // already added.
                        DataTable dtPendingDeliveriesHeader = ((POS)this.DataContext).GetPendingDeliveriesHeader(dtPending, txtMultipleDeliveries.Text);
                        ((Label)dgBody.Resources["IsFromScan"]).Content = true;
                        
                        for (int i = 0; i < dtPendingDeliveriesHeader.Rows.Count; i++)
                        {
                            this.setProductInDataGrid(dtPendingDeliveriesHeader.Rows[i]);
                        }
                    }
                    else if (!txtMultipleDeliveries.Text.Trim().Contains(","))
                    {
                        DataTable dtPending = ((POS)this.DataContext).GetPendingDeliveriesHeaderAll();
                        DataTable dtPendingPickStatus = ((POS)this.DataContext).GetPendingDeliveriesHeaderForPickStatus(dtPending, txtMultipleDeliveries.Text);
                        if (dtPendingPickStatus.Rows.Count > 0)
                        {
                            MessageBox.Show("This TRANS# " + this.txtMultipleDeliveries.Text + " is already Picked. Please verify the TRANS#", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        // Single delivery without a party: an empty result shows the "already
                        // added" message; otherwise each row is added.
                        DataTable dtPendingDeliveriesHeader = ((POS)this.DataContext).GetPendingDeliveriesHeader(dtPending, txtMultipleDeliveries.Text);
                        if (dtPendingDeliveriesHeader.Rows.Count == 0)
                        {
                            MessageBox.Show("All the items in this delivery are already added, if need more quantities please add seperate delivery or sales delivery entry", Application.Current.Resources["AppCaption"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);

                        }
                        else
                        {
                            ((Label)dgBody.Resources["IsFromScan"]).Content = true;
                            for (int i = 0; i < dtPendingDeliveriesHeader.Rows.Count; i++)
                            {
                                setProductInDataGrid(dtPendingDeliveriesHeader.Rows[i]);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region MultipleCopyVNo
        /// <summary>
        /// On Tab or Enter, copies lines from one or more voucher numbers, then clears the box so
        /// the same numbers are not applied twice.
        /// </summary>
        private void txtMultipleCopyVNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                // The empty check trims, so input of only spaces is ignored.
                if (this.txtMultipleCopyVNo.Text.Trim().Length == 0)
                {
                    return;
                }
                // Parts are passed to `setCopyVNo` without trimming. For example, `12, 15` sends
                // `12` and ` 15`.
                if (this.txtMultipleCopyVNo.Text.Contains(","))
                {
                    string[] numarray = txtMultipleCopyVNo.Text.Split(',');
                    for (int i = 0; i < numarray.Length; i++)
                    {
                        setCopyVNo(numarray[i]);
                    }
                }
                else
                {
                    setCopyVNo(this.txtMultipleCopyVNo.Text);
                }
                this.txtMultipleCopyVNo.Text = string.Empty;
            }
        }

        int[] arry = new int[1000];
        #endregion

        #region DataGrid Events
        /// <summary>
        /// Hands the print cell to `GlobalPrintSetup` together with the body's money, rate, tax and
        /// quantity columns, which supplies the printed values for those columns.
        /// </summary>
        private void dgBody_PreviewPrintCellInfo(object Sender, PreviewPrintCellInfoArgs e)
        {
            GlobalPrintSetup.PrintBodyValues(e,dgtcMRP, dgtcRate, dgtcDisc, dgtcDiscRate, dgtcGross, dgtcVATRate, dgtcVAT, dgtcNet, dgtcAddlDiscRate, dgtcAddlDisc,dgtcQty,dgtcQtyInBase);
        }

        #endregion

        #region Button Events       
        /// <summary>
        /// Toggles between entering and selecting articles. The label shows the current mode: from
        /// `SelectArticle`, pending body edits are ended and focus moves to the balance box;
        /// otherwise focus moves to the article combo.
        /// </summary>
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {          
            if (this.lblSearchPanel.Content.ToString().Equals(ControlFactory.ButtonNames.SelectArticle.ToString()))
            {
                this.dgBody.ClearAndEndEditTransaction();
                this.txtBalance.Focus();
                this.lblSearchPanel.Content = ControlFactory.ButtonNames.EnterArticle;
            }
            else
            {
                comboArticle.Focus();
                this.lblSearchPanel.Content = ControlFactory.ButtonNames.SelectArticle;
            }
        }

        /// <summary>
        /// Switches the article source between the balances of all branches and of the current
        /// branch. The label names the mode the next click loads: when it reads `AllBranch`, all
        /// branches are loaded and it changes to `CurrentBranch`.
        /// </summary>
        private void btnSearchPanelBranch_Click(object sender, RoutedEventArgs e)
        {
            if (this.lblSearchPaneBranchl.Content.ToString().Equals(ControlFactory.ButtonNames.AllBranch.ToString()))
            {

                DataTable dtArticle = ((POS)this.DataContext).GetAllBranchBalance();

                // The balance table goes through `ExtendedMethods.FixDp` before it is bound to the
                // article column.
                this.colProductArticle.ItemsSource = ExtendedMethods.FixDp(dtArticle);
                this.txtBalance.Focus();
                this.lblSearchPaneBranchl.Content = ControlFactory.ButtonNames.CurrentBranch;
            }
            else
            {
                DataTable dtArticle = ((POS)this.DataContext).GetCurrentBranchBalance();

                this.colProductArticle.ItemsSource = ExtendedMethods.FixDp(dtArticle);
                comboArticle.Focus();
                this.lblSearchPaneBranchl.Content = ControlFactory.ButtonNames.AllBranch;
            }
        }

        /// <summary>
        /// Enters the ordered state only when the label reads `Order` and the current ID has
        /// exactly 15 characters. It highlights the orders label and sets the deliveries label to
        /// `Delivered` with default colors. Any other click, including an ID of another length,
        /// resets orders to `Order`.
        /// </summary>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e) 
        {
            if (this.lblPendingOrders.Content.ToString().Equals(ControlFactory.ButtonNames.Order.ToString()) && OperationKey.ID.ToString().Length == 15)
            {
                this.lblPendingOrders.Content = ControlFactory.ButtonNames.Ordered;
                this.lblPendingOrders.Background =  new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedHighlightColor"]);
                this.lblPendingOrders.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedTextColor"]);
                this.lblPendingDeliveries.Content = ControlFactory.ButtonNames.Delivered;
                this.lblPendingDeliveries.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultTextColor"]);
                this.lblPendingDeliveries.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultBackgroundColor"]);
            }
            else
            {
                this.lblPendingOrders.Content = ControlFactory.ButtonNames.Order;
                this.lblPendingOrders.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultBackgroundColor"]);
                this.lblPendingOrders.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultTextColor"]);
            }
        }

        /// <summary>
        /// Mirror of the pending orders toggle: from `Deliver` with a 15-character ID it highlights
        /// deliveries and sets the orders label to `Ordered`; otherwise it resets to `Deliver`.
        /// </summary>
        private void btnPendingDeliveries_Click(object sender, RoutedEventArgs e) 
        {
            if (this.lblPendingDeliveries.Content.ToString().Equals(ControlFactory.ButtonNames.Deliver.ToString()) && OperationKey.ID.ToString().Length == 15)
            {
                this.lblPendingDeliveries.Content = ControlFactory.ButtonNames.Delivered;
                this.lblPendingDeliveries.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedHighlightColor"]);
                this.lblPendingDeliveries.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedTextColor"]);
                this.lblPendingOrders.Content = ControlFactory.ButtonNames.Ordered;
                this.lblPendingOrders.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultTextColor"]);
                this.lblPendingOrders.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultBackgroundColor"]);
            }
            else
            {
                this.lblPendingDeliveries.Content = ControlFactory.ButtonNames.Deliver;
                this.lblPendingDeliveries.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultBackgroundColor"]);
                this.lblPendingDeliveries.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultTextColor"]);
            }
        }

        /// <summary>
        /// Lets `imgImage` choose the image through its own browse routine.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e) 
        {
            imgImage.BrowseBestImage();
        }
 
        /// <summary>
        /// Switches between multiple-copy and multiple-delivery entry. Exactly one of the two input
        /// boxes is enabled at a time, and the highlighted label shows that copying is active.
        /// </summary>
        private void btnMPCVNo_Click(object sender, RoutedEventArgs e) 
        {
            if(this.lblMPCVNo.Content.ToString().Equals(ControlFactory.ButtonNames.MultipleCopyVNo.ToString()))
            {
                this.lblMPCVNo.Content = ControlFactory.ButtonNames.Copying;
                this.lblMPCVNo.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedHighlightColor"]);
                this.lblMPCVNo.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedTextColor"]);
                this.txtMultipleDeliveries.IsEnabled = false;
                this.txtMultipleCopyVNo.IsEnabled = true;
            }
            else
            {
                this.lblMPCVNo.Content = ControlFactory.ButtonNames.MultipleCopyVNo;
                this.lblMPCVNo.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultBackgroundColor"]);
                this.lblMPCVNo.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultTextColor"]);
                this.txtMultipleDeliveries.IsEnabled = true;
                this.txtMultipleCopyVNo.IsEnabled = false;
            }
        }
              
        /// <summary>
        /// Adds the party's latest rate line for the selected item. The method does nothing when no
        /// item, no item row or no product ID is selected, or when the party list is missing or
        /// empty. If no party is selected the user is told to pick one first.
        /// </summary>
        private void btnLatestProductRate_Click(object sender, RoutedEventArgs e)
        {
            string strStep = GetType().Name + ": " + System.Reflection.MethodBase.GetCurrentMethod().Name;
            try
            {
                if (comboParty.SelectedValue == null)
                {
                    MessageBox.Show("Please select the salesaccount or party before selecting the product, so we can deterime the concept and base currency to display product rate & balance");
                    return;
                }
                if (colParty.ItemsSource == null)
                {
                    return;
                }
                if (((DataView)colParty.ItemsSource).Count == 0)
                {
                    return;
                }

                DataRowView drCurrentProduct = (DataRowView)this.comboItems.SelectedItem;
                if (drCurrentProduct == null)
                {
                    return;
                }
                if (drCurrentProduct.Row == null)
                {
                    return;
                }
                // A product ID equal to what `NullToString` returns for `DBNull` counts as no
                // product.
                if (drCurrentProduct.Row["ProductID"].ToString() == ConvertHelper.NullToString(DBNull.Value))
                {
                    return;
                }

                // Only the first row of the latest rate result is used. No rows means nothing is
                // added.
                DataTable dt = this.ProductLastLatestRate(ConvertHelper.NullToInt64(drCurrentProduct.Row["ProductID"]));
                if (dt.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = dt.Rows[0];

                // The article and item selections are cleared before the fields are filled and
                // cleared again after the line is added, so the next entry starts with no
                // selection.
                this.comboArticle.SelectedItem = null;
                this.comboItems.SelectedItem = null;

                // Color, size and rate come from the latest rate row. Quantity is set to what
                // `NullToString` returns for `DBNull`, and the balance box is emptied and hidden.
                this.comboColor.Text = ConvertHelper.NullToString(dr["ColorName"]);
                this.comboSize.Text = ConvertHelper.NullToString(dr["SizeName"]);
                this.txtQty.Text = ConvertHelper.NullToString(DBNull.Value);
                this.txtRate.Text = ConvertHelper.NullToString(dr["Rate"]);

                this.txtBalance.Text = null;
                
                this.spBalance.Visibility = Visibility.Collapsed;

                // The barcode goes through the body grid's barcode column resource, then
                // `setProductInDataGrid` adds the line by that barcode.
                ControlFactory.TextBoxInStakePanel colProduct = (ControlFactory.TextBoxInStakePanel)this.dgBody.Resources["BarcodeColumn"];

                colProduct.Text = ConvertHelper.NullToString(dr["Barcode"]);
                
                this.comboArticle.SelectedItem = null;

                setProductInDataGrid(colProduct.Text);

                // Shows the latest rate row's description and quantity as the last product
                // entered.
                this.txtLastProduct.Text = ConvertHelper.NullToString(dr["ProductDescription"]);
                this.txtLastQty.Text = ConvertHelper.NullToString(dr["Qty"]);

                comboArticle.SelectedItem = null;
                comboItems.SelectedItem = null;
            }
            catch (Exception ex)
            {
                ApplicationHelper.ExceptionHandling(ex, strStep);
            }
        }

        /// <summary>
        /// Starts or stops scanning of alteration data. On starting, only the first stored
        /// alteration row is used: it adds the row's barcode, applies its values, then deletes the
        /// stored data for the current party.
        /// </summary>
        private void btnGV_Click(object sender, RoutedEventArgs e) 
        {
            if (this.lblGV.Content.ToString().Equals(ControlFactory.ButtonNames.Scan.ToString()))
            {
                this.lblGV.Content = ControlFactory.ButtonNames.Scanning;
                this.lblGV.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedHighlightColor"]);
                this.lblGV.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedTextColor"]);
                // `DataContext` is set to null and the body selection to single cell while the
                // alteration row is applied. Both are restored before the method returns.
                this.DataContext = null;

                this.dgBody.SelectionUnit = DataGridSelectionUnit.Cell;
                this.dgBody.SelectionMode = DataGridSelectionMode.Single;
                var dgAlteration = ApplicationHelper.ControlFactory.GetAlterationGridData(OperationKey.ProgramID).Tables[0];

                // With no stored alteration rows, only the label and highlight change.
                if(dgAlteration.Rows.Count!=0)
                {
                    string barcode = dgAlteration.Rows[0].Field<string>("barcode");

                    setProductInDataGrid(barcode);

                    DataRow dr= dgAlteration.Rows[0];

                    this.SetValues(dr);

                    // Deletion is keyed by program ID and the trimmed party value at index 0.
                    var ds= ApplicationHelper.ControlFactory.DeleteAlterationGridData(OperationKey.ProgramID, ConvertHelper.NullToStringTrim(DataTableHelper.GetValueRowCC(headerGrid,ColumnHeadersField.Party)[0]));
                    this.lblGV.Content = ControlFactory.ButtonNames.Scanning;
                    this.lblGV.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedHighlightColor"]);
                    this.lblGV.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonSelectedTextColor"]);
                }
                // `DataContext` is taken back from `dgBody`, and the body returns to full-row
                // selection.
                this.DataContext = this.dgBody.DataContext;
                this.dgBody.SelectionMode = DataGridSelectionMode.Single;
                this.dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;

            }
            else
            {
                // Stopping only resets the label to `Scan` and its default colors.
                this.lblGV.Content = ControlFactory.ButtonNames.Scan;
                this.lblGV.Background = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultBackgroundColor"]);
                this.lblGV.Foreground = new SolidColorBrush((Color)Application.Current.Resources["CommandButtonDefaultTextColor"]);
            }
        }

        /// <summary>
        /// Opens the bills adjustment window only when the party's total balance in account
        /// currency works out to zero. `PartyBalances` runs first, and then the first row of the
        /// `Balance` table is read.
        /// </summary>
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e) 
        {
            POS dataObject = this.DataContext as POS;
            dataObject.PartyBalances(DataTableHelper.GetRequiredDataRowFromDataTable(dataObject.AccountingPos.Tables[ColumnHeaders.Master], this.comboArticle.ItemsSource as DataView, ColumnHeaders.ID, ColumnHeaders.Parameter));

            double balance = ConvertHelper.NullToDouble(dataObject.AccountingPos.Tables[ColumnHeaders.Balance].Rows[0][BalanceColumns.Balance.ToString()].ToString());
            double balanceClr = ConvertHelper.NullToDouble(dataObject.AccountingPos.Tables[ColumnHeaders.Balance].Rows[0][BalanceColumns.BalanceClr.ToString()].ToString());
            // The cleared balance is divided by `ExPrice` and rounded to the rate decimal digits,
            // then added to the plain balance. For example, a balance of -50 and a cleared balance
            // of 100 at an `ExPrice` of 2 give -50 + 50 = 0, so the window opens.
            double balanceClrInAC = ConvertHelper.NullToDouble(Math.Round((balanceClr / dataObject.ExPrice), Master.RateDecimalDigits));
            double balanceInAC = balance + balanceClrInAC;
            
            if (ConvertHelper.NullToDouble(balanceInAC) == 0)
            {
                BillsAdjustmentWindow billsAdjustmentWindow = new BillsAdjustmentWindow();
                // The window shares this screen's `DataContext`, and `ShowDialog` blocks until it
                // closes.
                billsAdjustmentWindow.DataContext = this.DataContext;
                billsAdjustmentWindow.ShowDialog();
            }
        }



        /// <summary>
        /// Credit voucher editing runs only when the body column status built from
        /// `GetCheckColumns` contains `Qty`.
        /// </summary>
        private void btnCreditVouchers_Click(object sender, RoutedEventArgs e)
        {
            if (ConvertHelper.NullToString(this.dgBody.ColumnStatusString(GetCheckColumns())).Contains("Qty"))
            {
                CreditVouchersEdit();
            }
        }

        /// <summary>
        /// Passes straight to the exchange edit routine.
        /// </summary>
        private void btnExchange_Click(object sender, RoutedEventArgs e) 
        {            
                this.ExchnageEdit();      
        }

        #endregion
       
        #region Update HorizontalStackPanel Config

        #region Configure Entry Window Style        
        /// <summary>
        /// Applies the styles stored for this screen to the main area, the empty label and the
        /// voucher display panel.
        /// </summary>
        private void ConfigureAccountingPos()
        {
            AccountingPos.Style = (Style)ControlFactory.GetStyleSetting(ControlFactory.UC_AccountingPosUC, ControlFactory.Main);
            lblEmpty.Style = (Style)ControlFactory.GetStyleSetting(ControlFactory.UC_AccountingPosUC, ControlFactory.Lbl);
            wpVoucherDisplay.Style = (Style)ControlFactory.GetStyleSetting(ControlFactory.UC_AccountingPosUC, ControlFactory.WP);
        }
        #endregion
               
        #region Bulk Settings Command

        /// <summary>
        /// Runs the bulk free quantity setting over the body grid through `FlipView.AtomicEventV2`.
        /// The first lambda returns index 0 of the header's interaction mode string; the second
        /// always returns true.
        /// </summary>
        private void chbxFPH_Checked(object sender, RoutedEventArgs e)
        {
            DataRow[] result = ((DataTable)dgBody.ItemsSource).Select("FreeBatch=FALSE OR FreeBatch IS NULL");
            new ControlFactory.FlipView().AtomicEventV2(new SettingsInfo(string.Empty
                                                               , ControlFactory.SettingColumn.FreeQty
                                                               , this.dgBody
                                                               , this
                                                               , txt => ConvertHelper.NullToString(DataTableHelper.GetValueRowCC(headerGrid, ColumnHeadersField.InteractionMode))[0]
                                                               , txt => true));
        }

        /// <summary>
        /// Same bulk flow as free quantity, applied to the double quantity setting column.
        /// </summary>
        private void chbxDoubleQuotes_Checked(object sender, RoutedEventArgs e)
        {
            DataRow[] result = ((DataTable)dgBody.ItemsSource).Select("DoubleQuote=FALSE OR DoubleQuote IS NULL");
            new ControlFactory.FlipView().AtomicEventV2(new SettingsInfo(string.Empty
                                                               , ControlFactory.SettingColumn.DoubleQuantity
                                                               , this.dgBody
                                                               , this
                                                               , txt => ConvertHelper.NullToString(DataTableHelper.GetValueRowCC(headerGrid, ColumnHeadersField.InteractionMode))[0]
                                                               , txt => true));
        }
        #endregion

        #endregion        
    }
}

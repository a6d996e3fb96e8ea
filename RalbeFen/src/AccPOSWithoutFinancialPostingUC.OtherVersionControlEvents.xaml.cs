/*
 * Routes the XAML events of this point-of-sale user control to helper objects held in fields,
 * split by screen area: body grid columns, footer totals and points, header accounts, card popup,
 * exchange/credit features and the collection group box. Most handlers pass the sender, cast with
 * `as` to the editor type the helper expects, plus the event args; a cast of the wrong control
 * type yields null rather than throwing. Only the Loaded handler holds its own logic: a one-time
 * setup guarded by a LoadState flag on the accounting helper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using Newtonsoft.Json;
using System.Net.Http;

namespace RalbeFen
{
    public partial class AccPOSWithoutFinancialPostingUC : UserControl, ITransaction
    {
        /// <summary>
        /// WPF can raise Loaded each time the control re-enters the visual tree, so LoadState keeps
        /// LoadUI, CreateLinks and ApplyPowerUserRights from running again. The flag is set to 1
        /// only after all three return, so if any of them throws, LoadState stays 0 and the next
        /// Loaded runs the whole sequence again from LoadUI.
        /// </summary>
        private void AccountingPos_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_AccountingPosHelper.LoadState == 0)
                {
                    _AccountingPosHelper.LoadUI();
                    _AccountingPosHelper.CreateLinks();
                    _AccountingPosHelper.ApplyPowerUserRights();

                    _AccountingPosHelper.LoadState = 1;
                }
            }
            catch (PrivoLia.CommonClasses.Exceptions.LandevelException fe)
            {
                // The domain exception type goes to its dedicated handler class, and any other
                // exception only shows its message in a box, so a failed setup never escapes the
                // Loaded event.
                FilogLandevelExceptionClass fee = new FilogLandevelExceptionClass();
                fee.FilogLandevelException(fe);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        
        #region Body Events

        #region Article Column Events
        /// <summary>
        /// Article combo events forward the sender as a ComboBoxEdit and the raw args, so the
        /// helper can inspect typed text before the editor applies it.
        /// </summary>
        private void comboArticle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _BodyEventsHelper.ArticleColumnEntryDetails_PreviewInput(sender as ComboBoxEdit, e);
        }
        private void comboArticle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape clears the pending quantity-change flag and the product ID (-1) on every
            // press, even when nothing is opened afterwards.
            if (e.Key == Key.Escape)
            {
                _BodyEventsHelper.QtyHasChanged = false;
                _BodyEventsHelper.ProductID = -1;
                // The ID is read from the comboArticle field, not from sender. Values -1 and -2
                // returned by the lookup are skipped. For example, a selected ID of 15 calls
                // OpenClick(15), while -1 leaves only the two resets above.
                int ID = TransactionsGeneralFill.COMBO_BOX_EDIT_GET_SELECTED_ID(comboArticle);
                if (ID != -1 && ID != -2)
                {
                    _BodyEventsHelper.OpenClick(ID);
                }
            }
        }
        private void comboArticle_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.ArticleColumnEntryDetails_PreviewKeyUp(sender as ComboBoxEdit, e);
        }
        #endregion

        #region Size Column Events
        /// <summary>
        /// Size, quantity, rate and discount handlers each forward KeyDown with the sender cast to
        /// the editor type the helper method expects.
        /// </summary>
        private void comboSize_KeyDown(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.SizeColumnEntryDetails_KeyDown(sender as ComboBoxEdit, e);
        }
        #endregion

        #region Stock Column Events
        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.QtyColumnEntryDetails_KeyDown(sender as DecimalTextBox, e);
        }
        #endregion

        #region Rate Column Events
        private void txtRate_KeyDown(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.RateColumnEntryDetails_KeyDown(sender as DecimalTextBox, e);
        }
        #endregion

        #region Discount Column Events
        /// <summary>
        /// The rate field is cast to PercentageTextBox while the amount field below uses
        /// DecimalTextBox; a control of a different type reaching either handler arrives at the
        /// helper as null.
        /// </summary>
        private void txtDiscRate_KeyDown(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.DiscountRateColumnEntryDetails_KeyDown(sender as PercentageTextBox, e);
        }

        private void txtDisc_KeyDown(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.DiscountColumnEntryDetails_KeyDown(sender as DecimalTextBox, e);
        }
        #endregion

        #region Executive
        #endregion

        #region ML
        /// <summary>
        /// Card and cash row entries go through the body helper, unlike the footer CashTax and
        /// CardTax fields further down, which use the footer helper.
        /// </summary>
        private void txtCard_KeyDown(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.CardColumnEntryDetails_KeyDown(sender as DecimalTextBox, e);
        }

        private void txtCash_KeyDown(object sender, KeyEventArgs e)
        {
            _BodyEventsHelper.CashColumnEntryDetails_KeyDown(sender as DecimalTextBox, e);
        }
        #endregion
        #endregion

        #region Footer Events

        #region Scheme
        private void btnScheme_Click(object sender, RoutedEventArgs e)
        {
            // The footer helper receives no sender or args here, so it must reach the scheme
            // controls through its own references.
            _FooterEventsHelper.Schema_Click();
        }
        #endregion

        #region ML         
        /// <summary>
        /// Loyalty and redeem points are each handled on both LostFocus and KeyDown, so leaving the
        /// field by mouse and pressing keys in it both reach the footer helper.
        /// </summary>
        private void txtLoyalityPoints_LostFocus(object sender, RoutedEventArgs e)
        {
            _FooterEventsHelper.LoyalityPoints_LostFocus();
        }

        private void txtLoyalityPoints_KeyDown(object sender, KeyEventArgs e)
        {
            _FooterEventsHelper.LoyalityPoints_KeyDown(e);
        }

        private void txtRedimPoints_LostFocus(object sender, RoutedEventArgs e)
        {
            _FooterEventsHelper.RedimPInts_LostFocus();
        }

        private void txtRedimPoints_KeyDown(object sender, KeyEventArgs e)
        {
            _FooterEventsHelper.RedimPoints_KeyDown(e);
        }
        #endregion

        #region Card & Cash
        /// <summary>
        /// Footer key handlers pass only the event args, not the sender, unlike the body handlers.
        /// </summary>
        private void txtCashTax_KeyDown(object sender, KeyEventArgs e)
        {
            _FooterEventsHelper.CashTax_KeyDown(e);

        }

        private void txtCardTax_KeyDown(object sender, KeyEventArgs e)
        {
            _FooterEventsHelper.CardTax_KeyDown(e);
        }

        private void comboPayMode_KeyDown(object sender, KeyEventArgs e)
        {
            _FooterEventsHelper.PayMode_KeyDown(e);
        }
        #endregion

        #region Discount
        /// <summary>
        /// Bill-level discount has a rate field and an amount field, each with its own KeyDown
        /// route into the footer helper.
        /// </summary>
        private void txtBillDiscountRate_KeyDown(object sender, KeyEventArgs e)
        {
            _FooterEventsHelper.BillDiscountRate_KeyDown(e);
        }

        private void txtBillDiscount_KeyDown(object sender, KeyEventArgs e)
        {
            _FooterEventsHelper.BillDiscount_KeyDown(e);
        }
        #endregion
        #endregion

        #region Header Events

        #region Date & Branch
        /// <summary>
        /// Branch has PreviewTextInput and PreviewKeyDown handlers only; there is no KeyUp route
        /// for this combo.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _HeaderEventsHelper.BranchColumnEntryDetails_PreviewTextInput(sender as ComboBoxEdit, e);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.BranchColumnEntryDetails_PreviewKeyDown(sender as ComboBoxEdit, e);
        }
        #endregion

        #region Party
        /// <summary>
        /// Party, sales, cash and card account combos each wire three preview events (text input,
        /// key down, key up) to matching header helper methods.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _HeaderEventsHelper.PartyColumnEntryDetails_PreviewTextInput(sender as ComboBoxEdit, e);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.PartyColumnEntryDetails_PreviewKeyDown(sender as ComboBoxEdit, e);
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.PartyColumnEntryDetails_PreviewKeyUp(sender as ComboBoxEdit, e);
        }

        #endregion

        #region Sales Account
        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _HeaderEventsHelper.SalesAccountColumnEntryDetails_PreviewTextInput(sender as ComboBoxEdit, e);
        }

        private void comboSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.SalesAccountColumnEntryDetails_PreviewKeyDown(sender as ComboBoxEdit, e);
        }

        private void comboSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.SalesAccountColumnEntryDetails_PreviewKeyUp(sender as ComboBoxEdit, e);
        }
        #endregion

        #region Cash Account
        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _HeaderEventsHelper.CashAccountColumnEntryDetails_PreviewTextInput(sender as ComboBoxEdit, e);
        }

        private void comboCashAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.CashAccountColumnEntryDetails_PreviewKeyDown(sender as ComboBoxEdit, e);
        }

        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.CashAccountColumnEntryDetails_PreviewKeyUp(sender as ComboBoxEdit, e);
        }
        #endregion

        #region Card Account
        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _HeaderEventsHelper.CardAccountColumnEntryDetails_PreviewTextInput(sender as ComboBoxEdit, e);
        }

        private void comboCardAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.CardAccountColumnEntryDetails_PreviewKeyDown(sender as ComboBoxEdit, e);
        }

        private void comboCardAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.CardAccountColumnEntryDetails_PreviewKeyUp(sender as ComboBoxEdit, e);
        }
        #endregion

        #region Loyality Account
        /// <summary>
        /// Loyalty account wires only text input and key up; no PreviewKeyDown handler exists for
        /// this combo here.
        /// </summary>
        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _HeaderEventsHelper.LoyalityAccountColumnEntryDetails_PreviewTextInput(sender as ComboBoxEdit, e);
        }


        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _HeaderEventsHelper.LoyalityAccountColumnEntryDetails_PreviewKeyUp(sender as ComboBoxEdit, e);
        }
        #endregion

        #region Remarks
        private void txtRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            // Remarks forwards only the key args to the header helper.
            _HeaderEventsHelper.Remarks_KeyDown(e);
        }
        #endregion

        #region Copy Fill
        private void btnCopyVNoFill_Click(object sender, RoutedEventArgs e)
        {
            // Copy-by-voucher-number fill; the separate CopyFill button at the end of the class
            // uses a different header helper method.
            _HeaderEventsHelper.CopyVNo_Click();
        }
        #endregion
        #endregion

        #region Card Popup Events
        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking the card box map to separate helper calls, so each state
            // change is handled once in its own direction.
            _CardEventsHelper.CardPopup_Checked();
        }

        private void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            _CardEventsHelper.CardPopup_Unchecked();
        }
        #endregion

        #region ExchangeBH



        private void chbxCreditBill_Checked(object sender, RoutedEventArgs e)
        {
            // The credit bill check box toggles through a Checked/Unchecked pair on the exchange
            // helper, mirroring the card popup pair above.
            _ExchangeBHEventsHelper.IsCreditBillActive_Checked();

        }

        private void chbxCreditBill_Unchecked(object sender, RoutedEventArgs e)
        {
            _ExchangeBHEventsHelper.IsCreditBillActive_Unhecked();

        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            // Search panel, charges/deductions and credit voucher buttons each call one exchange
            // helper method with no arguments.
            _ExchangeBHEventsHelper.btnSearchPanel_Click();
        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            _ExchangeBHEventsHelper.btnChargesDeductions_Click();
        }

        private void btnCreditVouchers_Click(object sender, RoutedEventArgs e)
        {
            _ExchangeBHEventsHelper.btnCreditVoucher_Click();
        }






        #endregion

        #region GroupBox Events

        #region Collection
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The collection group box Add button is the only route here into the group box
            // helper.
            _GroupBoxHelper.CollectionAddClick();
        }
        #endregion
        #endregion

        /// <summary>
        /// The exchange, BH and SS buttons sit outside the regions above but all call the same
        /// exchange helper as the credit bill controls.
        /// </summary>
        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {
            _ExchangeBHEventsHelper.btnExchangeAdd_Click();
        }



        private void btnBH_Click(object sender, RoutedEventArgs e)
        {
            _ExchangeBHEventsHelper.btnBH_Click();
        }

        private void btnSS_Click(object sender, RoutedEventArgs e)
        {
            _ExchangeBHEventsHelper.btnSS_Click();
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            // Calls the header helper's CopyFill, distinct from the CopyVNo_Click route used by
            // the copy voucher number button.
            _HeaderEventsHelper.CopyFill_Click();
        }
    }
}

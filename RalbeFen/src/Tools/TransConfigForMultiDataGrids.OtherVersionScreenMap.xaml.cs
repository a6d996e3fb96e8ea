/*
 * Builds the screens and grid-cell behaviour for a tool that configures transaction screens for
 * user roles. A switch turns a transaction id into a fresh instance of that transaction's screen
 * control. The data-grid event handlers keep each body row's Required, Hidden and Read Only flags
 * consistent with its default value. A row counts as having a default when CommonMst.Id is above
 * zero or, failing that, when CommonMst.Name is non-empty. The fields defaultString, txtbox and
 * index are shared by all rows: mouse-enter and focus handlers fill them, and later handlers read
 * them, so the last row touched decides their value.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen.Tools
{
    public partial class TransConfigForMultiDataGrids
    {

        #region "Functions"
        /// <summary>
        /// Maps a transaction id to a newly constructed screen control, passing true to each
        /// constructor. Every call creates a new instance, so callers get their own copy. An id
        /// with no matching case falls through the switch, and the method returns the blank
        /// UserControl made at the start, so the result is never null.
        /// </summary>
        private UserControl GetSelectedTransIdUserControlName(int selectedTransId)
        {
            // Fallback for unmatched ids; each case below replaces it. An id missing from the
            // switch therefore yields an empty control rather than an exception.
            UserControl ucName = new UserControl();
            switch (selectedTransId)
            {

                #region "StockNStore"
                case (int)TransactionIds.StockAdjustmentLine:
                    ucName = new StockAdjustmentsPFWRUC(true);
                    break;
                case (int)TransactionIds.JobworkTaxAdjustment:
                    ucName = new RalbeFen.Production.ProductionTaxAdjustmentsNewUC(true);
                    break;
                #endregion

                #region "Finance"
                // Finance transactions map to screens in the Transactions namespace, except
                // OpeningLoyalityPoints, which uses an unqualified control name.
                case (int)TransactionIds.CashReceipts:
                    ucName = new RalbeFen.Transactions.CashReceiptsUC(true);
                    break;
                case (int)TransactionIds.CashPayments:
                    ucName = new RalbeFen.Transactions.CashPaymentsUC(true);
                    break;
                case (int)TransactionIds.BankReceipts:
                    ucName = new RalbeFen.Transactions.BankReceiptsUC(true);
                    break;
                case (int)TransactionIds.BankPayments:
                    ucName = new RalbeFen.Transactions.BankPaymentsUC(true);
                    break;
                case (int)TransactionIds.JournalEntries:
                    ucName = new RalbeFen.Transactions.JournalEntriesUC(true);
                    break;
                case (int)TransactionIds.ContraEntries:
                    ucName = new RalbeFen.Transactions.ContraEntriesUC(true);
                    break;
                case (int)TransactionIds.DebitNotes:
                    ucName = new RalbeFen.Transactions.DebitNotesUC(true);
                    break;
                case (int)TransactionIds.CreditNotes:
                    ucName = new RalbeFen.Transactions.CreditNotesUC(true);
                    break;
                case (int)TransactionIds.OpeningBalances:
                    ucName = new RalbeFen.Transactions.OpeningBalancesUC(true);
                    break;
                case (int)TransactionIds.OpeningLoyalityPoints:
                    ucName = new OpeningLoyalityPointsUC(true);
                    break;
                case (int)TransactionIds.BankReconciliation:
                    ucName = new RalbeFen.Transactions.BRSUC(true);
                    break;
                case (int)TransactionIds.StockConversion:
                    ucName = new RalbeFen.Transactions.StockConversionUC(true);
                    break;
                #endregion
                #region "Production"
                case (int)TransactionIds.PhysicalStockCheck:
                    ucName = new PhysicalStockCheckUC(true);
                    break;
                case (int)TransactionIds.ProductionRePlanning:
                    ucName = new ProductionRePlanningPFWRUC(true);
                    break;
                case (int)TransactionIds.MaterilIssuesToProduction:
                    ucName = new MaterialIssuesToProductionPFWRUC(true);
                    break;
                case (int)TransactionIds.MaterialReceiptsFromProduction:
                    ucName = new MaterialReceiptsFromProductionPFWRUC(true);
                    break;
                case (int)TransactionIds.MaterialIndentAgainstProductionOrder:
                    ucName = new RalbeFen.Production.MaterialIndentAgainstProductionOrderUC(true);
                    break;
                case (int)TransactionIds.MaterialIssuesForProduction:
                    ucName = new RalbeFen.Production.MaterialIssuesForProductionUC(true);
                    break;
                case (int)TransactionIds.MaterialIssuesToJobwork:
                    ucName = new RalbeFen.Production.MaterialIssuestoJobworkUC(true);
                    break;
                case (int)TransactionIds.MaterialReturnFromJobwork:
                    ucName = new MaterialReturnfromJobworkUC(true);
                    break;
                case (int)TransactionIds.MaterilIssuesToProductionJWIn:
                    ucName = new MaterialIssuesToProductionForJWInUC(true);
                    break;
                case (int)TransactionIds.MaterialReceiptsFromProductionJWIn:
                    ucName = new MaterialReceiptsFromProductionForJWInUC(true);
                    break;
                case (int)TransactionIds.MaterialReturnToJobwork:
                    ucName = new MaterialReturnToJobworkUC(true);
                    break;
                case (int)TransactionIds.MaterialReceiptsAgainstProductionOrder:
                    ucName = new RalbeFen.Production.MaterialReceiptsAgainstProductionOrderUC(true);
                    break;
                case (int)TransactionIds.MaterialReceiptsFromJobwork:
                    ucName = new RalbeFen.Production.MaterialReceiptsfromJobworkUC(true);
                    break;
                case (int)TransactionIds.ProductionStockAdjustment:
                    ucName = new RalbeFen.Production.ProductionStockAdjustmentsUC(true);
                    break;
                case (int)TransactionIds.CaptiveInvoices:
                    ucName = new RalbeFen.Production.CaptiveInvoicesUC(true);
                    break;
                #endregion

                #region "Retail"
                case (int)TransactionIds.RetailPurchaseVouchers:
                    ucName = new RalbeFen.Transactions.RetailPurchaseVouchersUC(true);
                    break;
                case (int)TransactionIds.RetailOpeningStock:
                    ucName = new RetailOpeningStockNewUC(true);
                    break;
                #endregion

                #region "PayRoll"
                case (int)TransactionIds.EmployeeInfo:
                    ucName = new EmployeeInfoUC(true);
                    break;
                case (int)TransactionIds.GeneratePaySlip:
                    ucName = new GeneratePaySlipUC(true);
                    break;
                case (int)TransactionIds.GeneratePaySlipNew:
                    ucName = new GeneratePaySlipNewUC(true);
                    break;
                case (int)TransactionIds.PayRollLoans:
                    ucName = new PayRollLoansUC(true);
                    break;
                #endregion

                #region "Restaurant"
                case (int)TransactionIds.KOTBillID:
                    ucName = new KOTBills(true);
                    break;
                #endregion

                #region "Hospital"
                case (int)TransactionIds.HSPOutPatient:
                    ucName = new HSPOutPatientsUC(true);
                    break;
                case (int)TransactionIds.HSPFinalBill:
                    ucName = new HSPFinalBillUC(true);
                    break;
                case (int)TransactionIds.HSPDischargeSummaryGenerationID:
                    ucName = new HSPDischargeSummaryUC(true);
                    break;
                #endregion

                #region "AutoModule"

                // The nested regions only group cases visually; all of them are cases of this one
                // switch.
                case (int)TransactionIds.JobCardInvoiceAM:
                    ucName = new RalbeFen.AutoModule.JobCardInvoiceUC(true);
                    break;

                #region "BIKE_Showroom"
                case (int)TransactionIds.VehicleSales:
                    ucName = new VehicleSalesInvoicesUC(true);
                    break;
                #endregion
                #region "Insurance_Company"
                case (int)TransactionIds.InsuranceCompanyInvoiceAM:
                    ucName = new InsuranceCompanyProformaInvoice(true);
                    break;
                case (int)TransactionIds.JobcardInvoiceReturns:
                    ucName = new JobcardInvoiceReturnsUC(true);
                    break;
                #endregion
                #endregion
            }
            // Reached for every id, matched or not; no case returns early.
            return ucName;
        }
        #endregion

        #region "Events"

        /// <summary>
        /// Resets the tool to its starting state: both selection combos lose their text, and both
        /// the header and body grid sources are emptied.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
           
            comboTransaction.Text = null;
            comboUserRole.Text = null;
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
        }

        #region "CheckBox For DataGrid"



        /// <summary>
        /// Runs as each row's Required checkbox is created. Rows of type TextBoxes, Label,
        /// ComboBox, CheckBox or DateControl cannot have Required changed by the user. Of these,
        /// only TextBoxes and Label rows are also forced to checked, so they always load as
        /// required. For example, a ComboBox row keeps whatever IsChecked it was given but is
        /// greyed out.
        /// </summary>
        private void cbRequired_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            TransactionConfigurationBodyData data = cb.DataContext as TransactionConfigurationBodyData;
            if (data.ConfigTypeId == (int)ScreenConfigurations.TextBoxes ||
                data.ConfigTypeId == (int)ScreenConfigurations.Label ||
                data.ConfigTypeId == (int)ScreenConfigurations.ComboBox ||
                data.ConfigTypeId == (int)ScreenConfigurations.CheckBox || data.ConfigTypeId == (int)ScreenConfigurations.DateControl)

            {
                (sender as CheckBox).IsEnabled = false;
            }
            // This applies to a subset of the types disabled above, so a forced-checked row is
            // also always locked.
            if (data.ConfigTypeId == (int)ScreenConfigurations.TextBoxes ||
                data.ConfigTypeId == (int)ScreenConfigurations.Label)
            {
                (sender as CheckBox).IsChecked = true;
            }

        }

        /// <summary>
        /// Stops a row from becoming required when it is hidden or read-only and has no default
        /// value. In that case the user could never supply the value. Label rows are exempt,
        /// because they carry no value.
        /// </summary>
        private void cbRequired_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            TransactionConfigurationBodyData data = cb.DataContext as TransactionConfigurationBodyData;
            if (data.IsHidden || data.IsReadOnly)
            {
                // Default resolution: Id 7 gives "7"; Id 0 with Name "Cash" gives "Cash"; Id 0
                // with an empty Name, or a null CommonMst, gives "".
                string id = string.Empty;
                if (data.CommonMst != null)
                {
                    if (data.CommonMst.Id > 0)
                    {
                        id = data.CommonMst.Id.ToString();
                    }
                    else if (!string.IsNullOrEmpty(data.CommonMst.Name))
                    {
                        id = data.CommonMst.Name;
                    }
                }
                // On failure the tick is undone and a message is shown. Rows that are neither
                // hidden nor read-only skip this check entirely.
                if (string.IsNullOrEmpty(id) && (data.ConfigTypeId != (int)ScreenConfigurations.Label))
                {
                    msh.MessageBox(MessageType.Information, "Please Set Default Value.");
                    cb.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Label rows cannot be hidden or unhidden by the user. For ControlBox and DateControl
        /// rows, the checkbox is set from the row's IsHidden value when it loads. Other types keep
        /// whatever the binding gives them.
        /// </summary>
        private void cbHidden_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            TransactionConfigurationBodyData data = cb.DataContext as TransactionConfigurationBodyData;
            if (data.ConfigTypeId == (int)ScreenConfigurations.Label)
            {
                (sender as CheckBox).IsEnabled = false;
            }
            else if (data.ConfigTypeId == (int)ScreenConfigurations.ControlBox ||
                data.ConfigTypeId == (int)ScreenConfigurations.DateControl)
            {
                if (data.IsHidden)
                    (sender as CheckBox).IsChecked = true;
                else
                    (sender as CheckBox).IsChecked = false;
            }

        }

        /// <summary>
        /// Hiding a row is refused when the row needs a value and has no default. This applies to
        /// any required row and to every TextBoxes or Label row, whether or not it is marked
        /// required.
        /// </summary>
        private void cbHidden_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            TransactionConfigurationBodyData data = cb.DataContext as TransactionConfigurationBodyData;
            if (data.IsRequired || data.ConfigTypeId == (int)ScreenConfigurations.TextBoxes || data.ConfigTypeId == (int)ScreenConfigurations.Label)
            {
                string id = string.Empty;
                if (data.CommonMst != null)
                {
                    if (data.CommonMst.Id > 0)
                    {
                        id = data.CommonMst.Id.ToString();
                    }
                    else if (!string.IsNullOrEmpty(data.CommonMst.Name))
                    {
                        id = data.CommonMst.Name;
                    }
                }
                // An empty id means no default could be resolved, so the tick is removed before
                // the message is shown.
                if (string.IsNullOrEmpty(id))
                {
                    cb.IsChecked = false;
                    msh.MessageBox(MessageType.Information, "This is Required Field. So Set the Default Value.");
                }
            }
        }

        /// <summary>
        /// ComboBox, CheckBox and DateControl rows cannot be switched to read-only from this
        /// column.
        /// </summary>
        private void cbReadOnly_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            TransactionConfigurationBodyData data = cb.DataContext as TransactionConfigurationBodyData;
            if (data.ConfigTypeId == (int)ScreenConfigurations.ComboBox ||
                data.ConfigTypeId == (int)ScreenConfigurations.CheckBox ||
                data.ConfigTypeId == (int)ScreenConfigurations.DateControl)
            {
                (sender as CheckBox).IsEnabled = false;
            }
        }

        /// <summary>
        /// Uses the same guard as hiding. The difference is that a Label row is always left ticked,
        /// whatever its default. Other qualifying rows are unticked when no default resolves.
        /// </summary>
        private void cbReadOnly_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            TransactionConfigurationBodyData data = cb.DataContext as TransactionConfigurationBodyData;
            if (data.IsRequired || data.ConfigTypeId == (int)ScreenConfigurations.TextBoxes || data.ConfigTypeId == (int)ScreenConfigurations.Label)
            {
                string id = string.Empty;
                if (data.CommonMst != null)
                {
                    if (data.CommonMst.Id > 0)
                    {
                        id = data.CommonMst.Id.ToString();
                    }
                    else if (!string.IsNullOrEmpty(data.CommonMst.Name))
                    {
                        id = data.CommonMst.Name;
                    }
                }
                // The Label check comes before the default test. A Label row with no default
                // therefore stays read-only instead of being rejected.
                if (data.ConfigTypeId == (int)ScreenConfigurations.Label)
                    (sender as CheckBox).IsChecked = true;
                else if (string.IsNullOrEmpty(id))
                {
                    (sender as CheckBox).IsChecked = false;
                    msh.MessageBox(MessageType.Information, "This is Required Field. So Set the Default Value.");
                }
            }
        }

        #endregion

        #region "TextBox For DataGrid"

        /// <summary>
        /// The caption cell of a Label row is disabled, so its caption cannot be edited here.
        /// </summary>
        private void txtCaption_Loaded(object sender, RoutedEventArgs e)
        {
            CustomTextBox cbData = sender as CustomTextBox;
            TransactionConfigurationBodyData data = cbData.DataContext as TransactionConfigurationBodyData;
            if (data.ConfigTypeId == (int)ScreenConfigurations.Label)
            {
                (sender as CustomTextBox).IsEnabled = false;
            }
        }

        /// <summary>
        /// When a required field is also hidden or read-only and its default value is cleared, the
        /// text is put back to the value captured on mouse enter or focus, and the user is told.
        /// </summary>
        private void newtxtConfig_LostFocus(object sender, RoutedEventArgs e)
        {
            CustomTextBox cb = sender as CustomTextBox;
            if (cb != null)
            {
                TransactionConfigurationBodyData _ScrId = (cb).DataContext as TransactionConfigurationBodyData;

                if (_ScrId != null)
                {
                    // Only rows that are required and also hidden or read-only are checked. Other
                    // rows may clear their default freely.
                    if (_ScrId.IsRequired && (_ScrId.IsHidden || _ScrId.IsReadOnly))
                    {
                        string id = string.Empty;
                        if (_ScrId.CommonMst != null)
                        {
                            if (_ScrId.CommonMst.Id > 0)
                            {
                                id = _ScrId.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(_ScrId.CommonMst.Name))
                            {
                                id = _ScrId.CommonMst.Name;
                            }
                        }
                        // No default resolves, so the typed text is rolled back. defaultString is
                        // shared across all rows, so it holds the text of whichever box was last
                        // hovered over or focused.
                        if (string.IsNullOrEmpty(id))
                        {
                            (sender as CustomTextBox).Text = defaultString;
                            msh.MessageBox(MessageType.Information, "Please Uncheck Required or Hidden / Read Only.");
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Captures the text before editing so that newtxtConfig_LostFocus can restore it. Hovering
        /// over another box overwrites the saved value.
        /// </summary>
        private void newtxtConfig_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            defaultString = (sender as CustomTextBox).Text;
        }

        /// <summary>
        /// Also captures on keyboard focus, which covers entry without the mouse. This handler is
        /// attached to each row's text box in newdgCACBDefaultValue_Loaded.
        /// </summary>
        private void newtxtConfig_GotFocus(object sender, RoutedEventArgs e)
        {
            defaultString = (sender as CustomTextBox).Text;
        }
        #endregion

        #region "ComboBox For DataGrid"

        /// <summary>
        /// Sets up each row's default-value cell, which holds a combo box and a text box named
        /// "newtxtConfig" in one StackPanel. A TypeId of 0 means free text: the combo is hidden and
        /// the text box is used. Any other TypeId hides the text box and fills the combo with the
        /// list of choices. The txtbox field is reassigned for every row that loads, so afterwards
        /// it refers to the last row loaded.
        /// </summary>
        private void newdgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                StackPanel sp = cb.Parent as StackPanel;
                if (sp != null)
                {
                    // Finds the sibling text box by name and hooks its focus handlers. This lets
                    // the LostFocus and GotFocus handlers track edits in this cell.
                    txtbox = sp.FindName("newtxtConfig") as CustomTextBox;
                    txtbox.LostFocus += txtbox_LostFocus;
                    txtbox.GotFocus += newtxtConfig_GotFocus;
                    TransactionConfigurationBodyData _ScrId = cb.DataContext as TransactionConfigurationBodyData;
                    if (_ScrId != null)
                    {
                        // Free-text rows: the text box is disabled for Label, ComboBox, CheckBox,
                        // DateControl, CaptiveConsumption and Canvas rows, so only other types
                        // take typed defaults.
                        if (_ScrId.TypeId == 0)
                        {
                            cb.Visibility = Visibility.Collapsed;
                            if (_ScrId.ConfigTypeId == (int)ScreenConfigurations.Label ||
                                _ScrId.ConfigTypeId == (int)ScreenConfigurations.ComboBox ||
                                _ScrId.ConfigTypeId == (int)ScreenConfigurations.CheckBox || _ScrId.ConfigTypeId == (int)ScreenConfigurations.DateControl || _ScrId.ConfigTypeId == (int)ScreenConfigurations.CaptiveConsumption ||
                                _ScrId.ConfigTypeId == (int)ScreenConfigurations.Canvas)
                            {
                                txtbox.IsEnabled = false;
                            }
                        }
                        else
                        {
                            txtbox.Visibility = Visibility.Collapsed;
                            // KOT group rows draw from allMastersList when it has entries. A row
                            // that already has a default (Id above zero) is offered only that one
                            // entry. A row without a default is offered the whole list.
                            if (_ScrId.TypeId == Convert.ToInt32(MstTypeId.KOT_Grp))
                            {
                                List<CommonMstData> _KGRP = new List<CommonMstData>();
                                if (allMastersList != null && allMastersList.Count > 0)
                                {
                                    if (_ScrId.CommonMst.Id > 0)
                                    {
                                        _KGRP.Add(_ScrId.CommonMst);
                                        cb.ItemsSource = _KGRP;
                                    }
                                    else
                                        cb.ItemsSource = allMastersList;
                                }
                                else
                                {
                                    // With no master list loaded, the combo shows just the current
                                    // default, or nothing when Id is 0. The same items are
                                    // appended to the row's CommonMstList.
                                    if (_ScrId.CommonMst.Id > 0)
                                        _KGRP.Add(_ScrId.CommonMst);
                                    cb.ItemsSource = _KGRP;
                                    _ScrId.CommonMstList.AddRange(_KGRP);
                                    // In this branch, Label, ComboBox, DateControl and
                                    // CaptiveConsumption rows get a read-only combo. The
                                    // allMastersList branch above leaves its combo enabled.
                                    if (_ScrId.ConfigTypeId == (int)ScreenConfigurations.Label ||
                                        _ScrId.ConfigTypeId == (int)ScreenConfigurations.ComboBox ||
                                        _ScrId.ConfigTypeId == (int)ScreenConfigurations.DateControl ||
                                        _ScrId.ConfigTypeId == (int)ScreenConfigurations.CaptiveConsumption)
                                    {
                                        (sender as CustomComboBox).IsEnabled = false;
                                    }
                                }
                            }
                            else
                            {
                                // Non-KOT master types are limited to the row's current default
                                // entry. For example, a row with CommonMst.Id 12 lists that one
                                // item, and a row with Id 0 lists none.
                                List<CommonMstData> _MSG = new List<CommonMstData>();
                                if (_ScrId.CommonMst.Id > 0)
                                    _MSG.Add(_ScrId.CommonMst);
                                cb.ItemsSource = _MSG;
                                // CommonMstList is appended to rather than replaced, so each load
                                // of this cell adds the current entry to it again.
                                _ScrId.CommonMstList.AddRange(_MSG);
                                if (_ScrId.ConfigTypeId == (int)ScreenConfigurations.Label ||
                                    _ScrId.ConfigTypeId == (int)ScreenConfigurations.ComboBox ||
                                    _ScrId.ConfigTypeId == (int)ScreenConfigurations.DateControl ||
                                    _ScrId.ConfigTypeId == (int)ScreenConfigurations.CaptiveConsumption)
                                {
                                    (sender as CustomComboBox).IsEnabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the combo's selection position as the pointer enters. This is kept in the shared
        /// index field, so it reflects the combo most recently hovered over.
        /// </summary>
        private void newdgCACBDefaultValue_MouseEnter(object sender, MouseEventArgs e)
        {
            index = (sender as ComboBox).SelectedIndex;
        }

        #endregion

        #endregion
    }
}

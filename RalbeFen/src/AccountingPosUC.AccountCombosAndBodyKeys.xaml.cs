/*
 * Handles the keyboard and selection events for the cash, card and UPI account combos, the
 * price-list and bill-wise scheme selectors, the Import checkbox, sample-file export, and
 * Enter-key focus movement through the item-entry fields. The account combos all follow one rule:
 * a non-null Tag sends the event to the helper `ch` in auto-master mode, using a group list built
 * by `tch`. Otherwise the helper gets popup mode and the matching list from `_viewModel`. Scheme
 * selection sends an XML request through `dch`, stores the returned elements on the view model,
 * and recalculates the bill discount in `_viewModel._summaryData`. The focus handlers move through
 * a fixed field order, skip any field that is disabled or whose panel is hidden, and end on
 * btnAdd.
 */
namespace RalbeFen
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Effects;
    using TalleTor.Rules;
    using TalleTor;
    using System.Xml.Serialization;
    using TalleTor.LandevelEnums;
    using GarlaRex;
    using System.Xml.Linq;
    using TalleTor.Helpers;
    using PrivoLia;
    using ValdaVio;
    using GarlaRex.Helpers;
    using System.Windows.Controls.Primitives;
    using System.Windows.Threading;
    using TalleTor.DataModel;
    using TalleTor.Constants;
    using FensaLia;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.IO;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Security.Policy;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region  ComboBox Key Events and methods

        #region comboCashAccount PreviewKeyDown, PreviewKeyUp event

        /// <summary>
        /// This event handles PreviewKeyDown for CashAccount field master in text box 
        /// </summary>
        private void comboCashAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The cast gives null when the sender is not a ComboBox, and then the handler does
            // nothing.
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                // A non-null Tag marks the combo as auto-configured. The configured group list is
                // then built from the combo itself instead of using the view model's account list.
                if (combo.Tag != null)
                {
                    // The cash handlers pass a whole group value from MstTypeGroup, while the card
                    // and UPI handlers pass a single MstTypeId.
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, combo, e, MasterType.AutoMaster, tch.PrepareConfiguredGroupList(combo));
                }
                else
                {
                    // Popup mode also passes the header's current branch, so the branch can be
                    // taken into account for the cash account lookup.
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.Popup, _viewModel._headerData.Branch); //For auto MasterDropDwon.
                }
            }
        }


        #endregion comboCashAccount PreviewKeyDown, PreviewKeyUp event

        #region comboCardAccount PreviewKeyDown,PreviewTextInput, PreviewKeyUp event

        /// <summary>
        /// This event handles PreviewTextInput for CardAccount field master in text box 
        /// </summary>
        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (combo.Tag != null)
                {
                    // In auto mode, typed characters go to the auto-master text-input handler with
                    // the same configured group list that the key-down handler uses.
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.CardAccounts, combo, e, MasterType.AutoMaster, tch.PrepareConfiguredGroupList(combo));//To set automatic configured parties in AccWise page registration configuration
                }
                else
                {
                    // In normal mode, typed text is matched against the view model's
                    // CardAccountList in popup mode.
                    ch.comboCommonMstPreviewTextInput(MstTypeId.CardAccounts, sender as ComboBox, e, _viewModel.CardAccountList, MasterType.Popup);// For normal mode.
                }
            }
        }

        /// <summary>
        /// This event handles PreviewKeyDown for CardAccount field master in text box 
        /// </summary>
        private void comboCardAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                if (combo.Tag != null)
                {
                    // The key-down path matches the text-input path, so typing and navigation keys
                    // use the same mode for a given combo.
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.CardAccounts, combo, e, MasterType.AutoMaster, tch.PrepareConfiguredGroupList(combo));
                }
                else
                {
                    // The as-cast yields null when CardAccountList is not a List<CommonMstData>,
                    // and the helper then gets no list.
                    ch.ComboMastersPreviewKeyDown(MstTypeId.CardAccounts, sender as ComboBox, e, _viewModel.CardAccountList as List<CommonMstData>, MasterType.Popup, 0);

                }
            }
        }


        #endregion comboCardAccount PreviewKeyDown,PreviewTextInput, PreviewKeyUp event

        #region comboUPIAccount PreviewKeyDown,PreviewTextInput, PreviewKeyUp event

        /// <summary>
        /// This event handles PreviewTextInput for UPIAccount field master in text box 
        /// </summary>
        private void comboUPIAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (combo.Tag != null)
                {
                    // Same auto-mode routing as for card accounts, but with the UPI account type
                    // id.
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Type_UpiAccounts, combo, e, MasterType.AutoMaster, tch.PrepareConfiguredGroupList(combo));//To set automatic configured parties in AccWise page registration configuration
                }
                else
                {
                    // In normal mode, typed text is matched against UPIAccountList.
                    ch.comboCommonMstPreviewTextInput(MstTypeId.Type_UpiAccounts, sender as ComboBox, e, _viewModel.UPIAccountList, MasterType.Popup);// For normal mode.
                }
            }
        }

        /// <summary>
        /// This event handles PreviewKeyDown for UPIAccount field master in text box 
        /// </summary>
        private void comboUPIAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                if (combo.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Type_UpiAccounts, combo, e, MasterType.AutoMaster, tch.PrepareConfiguredGroupList(combo));
                }
                else
                {
                    // As with card accounts, UPIAccountList is handed over through an as-cast to
                    // List<CommonMstData>, and the last argument is a literal 0.
                    ch.ComboMastersPreviewKeyDown(MstTypeId.Type_UpiAccounts, sender as ComboBox, e, _viewModel.UPIAccountList as List<CommonMstData>, MasterType.Popup, 0);

                }
            }
        }


        #endregion comboUPIAccount PreviewKeyDown,PreviewTextInput, PreviewKeyUp event

        #region comboPriceList
        /// <summary>
        /// A price-list change only matters when products depend on the price list.
        /// </summary>
        private void comboPriceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When EnablePriceListWiseProducts is off, the product combo keeps its current items.
            if (LoginUserOptions.EnablePriceListWiseProducts)
                LoadedForProductComboBox(comboArticle);
        }
        #endregion

        #region comboBillwiseScheme

        /// <summary>
        /// A null scheme and a scheme with Id 0 are both treated as no scheme.
        /// </summary>
        private void comboBillwiseScheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The scheme rules must be loaded before
            // CalculateBillWiseDiscRateBasedonApplicableValue runs, because the recalculation
            // follows the rules fetch.
            if (_viewModel._headerData.Scheme != null && _viewModel._headerData.Scheme.Id > 0)
            {
                ApplyDiscountBasedonScheme();
                _viewModel._summaryData.CalculateBillWiseDiscRateBasedonApplicableValue();
            }
            else
            {
                // Clearing the rate, the applicable value and the discount together ensures no
                // discount from the previously selected scheme stays on the bill.
                _viewModel._summaryData.BillDiscRate = 0.0M;
                _viewModel._summaryData.BillwiseSchemeApplicableValue = 0.0M;
                _viewModel._summaryData.BillDisc = 0.0M;
            }
        }

        /// <summary>
        /// Sends a request of the form Scheme &gt; SchemeData with a SchemeId attribute to
        /// sp_GetApplicableSchemeForBillwiseDiscount, using trans type MstScheme. It requires
        /// _headerData.Scheme to be non-null, which the caller checks.
        /// </summary>
        private void ApplyDiscountBasedonScheme()
        {
            List<string> docNos = new List<string>();
            XElement docList = new XElement("Scheme",
                                     new XElement("SchemeData",
                                         new XAttribute("SchemeId", _viewModel._headerData.Scheme.Id)));

            string xmlResult = dch.GetResultFromDataBase(SPName.sp_GetApplicableSchemeForBillwiseDiscount.ToString(), docList,
               TransType.MstScheme.ToString());

            // When the result is null or empty, ResultBillwiseApplicableSchemeList keeps whatever
            // value it had before.
            if (!string.IsNullOrEmpty(xmlResult))
            {
                var xmlRes = XElement.Parse(xmlResult);
                // Walks the grandchildren of the root. For each one that has children, the list is
                // replaced with that element's own grandchildren. If several qualify, the last one
                // wins; for example, root > A > B > C > D stores the D-level elements.
                foreach (var element in xmlRes.Elements().Elements())
                {
                    if (element != null && element.HasElements)
                    {
                        _viewModel.ResultBillwiseApplicableSchemeList = new List<XElement>();
                        _viewModel.ResultBillwiseApplicableSchemeList = element.Elements().Elements().ToList();

                    }
                }
            }
        }

        /// <summary>
        /// To Get Billwise Scheme List
        /// </summary>
        private List<CommonMstData> GetApplicableBillwiseSchemes()
        {
            // Returns an empty list when the branch is null or has Id 0, or when the database
            // returns nothing.
            List<CommonMstData> mst = new List<CommonMstData>();

            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                // Uses the same stored procedure as the scheme lookup, but sends Date and BranchId
                // and uses trans type MstScheme_BillWiseSchemeApplicableList, so it returns the
                // list of applicable schemes rather than one scheme's rules.
                XElement docList = new XElement("Scheme",
                                      new XElement("SchemeData",
                                          new XAttribute("Date", _viewModel._headerData.DateAsString),
                                           new XAttribute("BranchId", _viewModel._headerData.Branch.Id)));

                string xmlResult = dch.GetResultFromDataBase(SPName.sp_GetApplicableSchemeForBillwiseDiscount.ToString(), docList,
                   TransType.MstScheme_BillWiseSchemeApplicableList.ToString());

                if (!string.IsNullOrEmpty(xmlResult))
                {
                    var xmlRes = XElement.Parse(xmlResult);

                    if (xmlRes != null && xmlRes.HasElements)
                    {
                        // Each direct child of the result root becomes one CommonMstData, in
                        // document order.
                        foreach (var ele in xmlRes.Elements())
                        {
                            CommonMstData data = new CommonMstData();
                            // MstId through GroupId are required. A missing attribute throws a
                            // NullReferenceException on .Value, and a non-numeric value throws a
                            // FormatException from Convert.
                            data.Id = Convert.ToInt64(((XAttribute)ele.Attribute("MstId")).Value);
                            data.Name = ((XAttribute)ele.Attribute("Name")).Value;
                            data.TypeId = Convert.ToInt32(((XAttribute)ele.Attribute("TypeId")).Value);
                            data.TypeName = ((XAttribute)ele.Attribute("TypeName")).Value;
                            data.Code = ((XAttribute)ele.Attribute("Code")).Value;
                            data.Description = ((XAttribute)ele.Attribute("Description")).Value;
                            data.Inactive = Convert.ToInt32(((XAttribute)ele.Attribute("Inactive")).Value);
                            data.ParentId = Convert.ToInt64(((XAttribute)ele.Attribute("ParentId")).Value);
                            data.GroupId = Convert.ToInt32(((XAttribute)ele.Attribute("GroupId")).Value);
                            // RoleId is optional. When it is absent, data.RoleId keeps its default
                            // value.
                            if (((XAttribute)ele.Attribute("RoleId")) != null)
                                data.RoleId = Convert.ToInt32(((XAttribute)ele.Attribute("RoleId")).Value);
                            mst.Add(data);
                        }
                    }
                }
            }
            return mst;
        }

        #endregion comboBillwiseScheme

        #endregion

        #region Checkboxes Events and Methods

        #region chbxImport Checked Event and Methods

        /// <summary>
        /// This event resets values when Import is check
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // The handler acts only when the summary's Import flag is 1; in any other case,
            // checking the box changes nothing.
            if (_viewModel._summaryData.Import == 1)
            {
                //To clear body values
                ClearingBodyValues();

                // To set Body with one row
                AccountingPOSBodyData data = new AccountingPOSBodyData(_viewModel);
                // After the clear, the body is left with a single blank row tied to the view
                // model, and the grid is rebound to that collection.
                _viewModel._bodyDataSource.Add(data);
                dgBody.ItemsSource = _viewModel._bodyDataSource;

                //Setting Edit Mode to false
                editMode = false;

                // The last-voucher colouring and label type ids are set again after editMode is
                // turned off, so they match the new import state.
                SetColorToTheLastVoucherNo();

                //To Set MstTypeIds to Labels
                SettingMstTypeIdsToCustomLabelsForConfiguration();

                // Header fields are added as body columns for the current branch and then
                // collapsed in the header, so each imported row carries its own header values. The
                // sample-file and Browse buttons become visible only in this mode.
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;

                int i = 0;
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        i++;
                    }
                }
            }
        }

        #endregion chbxImport Checked Event and Methods

        #region chbxImport Unchecked Event and Methods

        /// <summary>
        /// This event resets values when Import is uncheck
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking resets the whole transaction, but only when the Import flag has returned
            // to 0.
            if (_viewModel._summaryData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        #endregion chbxImport Unchecked Event

        #endregion

        #region Browse, Import and Export Methods

        /// <summary>
        /// Builds new charges/deductions and exchange controls that each carry an extra Ref Bill No
        /// column. It passes the grids in the order main body, charges/deductions, exchange to the
        /// sample-file generator titled "POS Sample File".
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesDeductionsUC = GetChargesDeductionsUC();
            AccountingExchangeUC accountingExchangeUC = GetExchangingUC();
            GenerateSampleFile generateSampleFile = new GenerateSampleFile();
            List<DataGrid> grdList = new List<DataGrid>();
            grdList.Add(dgBody);
            grdList.Add(chargesDeductionsUC.dgBody);
            grdList.Add(accountingExchangeUC.dgBody);
            generateSampleFile.GenerateSampleFileForTransactionsWithTabsAccountingPOS(grdList, "POS Sample File");
        }


        /// <summary>
        /// To Get Exchanging UC
        /// </summary>
        private AccountingExchangeUC GetExchangingUC()
        {
            // A new exchange control is created on each call, so columns added here never reach
            // any exchange control already shown.
            AccountingExchangeUC retUC = new AccountingExchangeUC(true);

            DataGridTextColumn dgRefBillNo = new DataGridTextColumn();
            dgRefBillNo.Header = "Ref Bill No";
            dgRefBillNo.Width = 100;
            // The column binds two-way to RefBillNo and pushes every edit to the source as it
            // happens, not only when the cell loses focus.
            Binding bindRefBillNo = new Binding("RefBillNo");
            bindRefBillNo.Mode = BindingMode.TwoWay;
            bindRefBillNo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgRefBillNo.Binding = bindRefBillNo;
            retUC.dgBody.Columns.Add(dgRefBillNo);

            return retUC;
        }

        /// <summary>
        /// To Get GetChargesDeductionsUC
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            // Same construction as GetExchangingUC: a new control with a 100-wide two-way Ref Bill
            // No column added to its grid.
            ChargesDeductionsUC retUC = new ChargesDeductionsUC(true);
            DataGridTextColumn dgRefBillNo = new DataGridTextColumn();
            dgRefBillNo.Header = "Ref Bill No";
            dgRefBillNo.Width = 100;
            Binding bindRefBillNo = new Binding("RefBillNo");
            bindRefBillNo.Mode = BindingMode.TwoWay;
            bindRefBillNo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgRefBillNo.Binding = bindRefBillNo;
            retUC.dgBody.Columns.Add(dgRefBillNo);
            return retUC;
        }

        #endregion Browse, Import and Export Methods

        #region Keydown methods to bodyFields

        /// <summary>
        /// On Enter, moves focus to the first field after the product that is both enabled and on a
        /// visible panel, in the order color, size, qty, rate, disc rate, disc, and otherwise to
        /// btnAdd. For example, with color hidden, size disabled and qty shown, qty gets focus and
        /// its text is selected.
        /// </summary>
        private void comboArticle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (comboColor.IsEnabled && spColor.Visibility == Visibility.Visible)
                {
                    comboColor.Focus();
                }
                else if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    // Selecting all the text lets the next keystroke replace the old number
                    // instead of adding to it.
                    txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// After the executive, focus goes to barcode, then product, then btnAdd, skipping any
        /// field that is disabled or hidden.
        /// </summary>
        private void comboExecutive_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                }
                else if (comboArticle.IsEnabled && spArticle.Visibility == Visibility.Visible)
                {
                    comboArticle.Focus();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// The unit combo uses the same chain as the product combo, starting at color.
        /// </summary>
        private void comboUnit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (comboColor.IsEnabled && spColor.Visibility == Visibility.Visible)
                {
                    comboColor.Focus();
                }
                else if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// The color chain starts at size and otherwise follows the same order.
        /// </summary>
        private void comboColor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// The size chain starts at qty.
        /// </summary>
        private void comboSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// The qty chain starts at rate, then disc rate, then disc, then btnAdd.
        /// </summary>
        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// The rate chain skips to disc rate, then disc, then btnAdd.
        /// </summary>
        private void txtRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// The disc rate chain goes to disc if it can take input, and otherwise to btnAdd.
        /// </summary>
        private void txtDiscRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// Disc is the last entry field, so Enter always goes to btnAdd.
        /// </summary>
        private void txtDisc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnAdd.Focus();
            }
        }

        /// <summary>
        /// Enter in cash always moves to card, with no check that card is enabled or visible.
        /// </summary>
        private void txtCash_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                txtCard.Focus();
                txtCard.SelectAll();
            }
        }

        /// <summary>
        /// Only panel visibility is checked here, not IsEnabled. The order is executive, barcode,
        /// then product as the fallback.
        /// </summary>
        private void txtCard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (spExecutive.Visibility == Visibility.Visible)
                {
                    comboExecutive.Focus();
                }
                else if (spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }
        }

        /// <summary>
        /// UPI uses the same next-field order as card.
        /// </summary>
        private void txtUPI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (spExecutive.Visibility == Visibility.Visible)
                {
                    comboExecutive.Focus();
                }
                else if (spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }
        }

        /// <summary>
        /// Remarks reacts to Tab rather than Enter. It goes to barcode when its panel is visible,
        /// and otherwise to the product combo.
        /// </summary>
        private void txtRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }
        }
        #endregion

        #region Gotfoucs methods to body fields

        private void comboUnit_GotFocus(object sender, RoutedEventArgs e)
        {
           
            // Passing false means focusing the unit combo only reloads units and never opens the
            // serial-weight window.
            GetProductUnits(false);
        }

        /// <summary>
        /// To get ProductUnits based on Code
        /// </summary>
        private void GetProductUnits(bool isKeyDown)
        {
            // With no product selected, nothing happens and the current unit list stays. A product
            // with Id 0 clears the list and rebinds the combo to that empty list.
            if (_viewModel._articlesData.Product != null)
            {
                _viewModel.UnitList.Clear();
                if (_viewModel._articlesData.Product.Id > 0)
                {
                    var proBUnitsData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);
                    // The base unit is always added first, so it heads the list.
                    _viewModel.UnitList.Add(proBUnitsData.BaseUnit);
                    var alUnitslist = new MasterPropertiesHelper().GetMstAlternativeUnitsDataListByGivenId(_viewModel._articlesData.Product.Id);

                    if (alUnitslist != null && alUnitslist.Count > 0)
                    {
                        foreach (var proAltUnitsData in alUnitslist)
                        {
                            // An alternative unit is added only if its Id is not already in the
                            // list. For example, base unit 5 with alternatives 5 and 7 gives the
                            // list [5, 7].
                            var find = _viewModel.UnitList.Where(x => x.Id.Equals(proAltUnitsData.AlternativeUnit.Id)).ToList();
                            if (find != null && find.Count == 0)
                                _viewModel.UnitList.Add(proAltUnitsData.AlternativeUnit);
                        }
                    }

                    // Setting ItemsSource to null first forces the combo to rebind, even though
                    // the same UnitList instance is assigned again.
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;
                    var data = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(_viewModel._articlesData.Product.Id);
                    // The product's preferred sales unit becomes the selected unit when its Id is
                    // above 0; otherwise the base unit is used.
                    if (data.SalesUnit.Id > 0)
                    {
                        _viewModel._articlesData.Unit = data.SalesUnit;
                    }
                    else
                    {
                        _viewModel._articlesData.Unit = proBUnitsData.BaseUnit;
                    }
                    // The non-short-circuit & on two bools gives the same result as && here. The
                    // weight prompt runs only with EnableSM on and a key-down call.
                    if (LoginUserOptions.EnableSM & isKeyDown)
                    {
                        // The prompt applies only when the product's serial-number type equals
                        // BarcodeTypeId2 converted to int.
                        if (proBUnitsData!=null &&proBUnitsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeId2)))
                        {
                            SMProductWeightWindow SerialWin = new SMProductWeightWindow(_viewModel._articlesData.Product.Name);
                            // OK takes the quantity from the window's data.
                            if (SerialWin._cwin.OKClicked)
                            {
                                _viewModel._articlesData.Qty = SerialWin.data.Qty;
                            }
                            else
                            {
                                // Otherwise the product is dropped, both product combos are
                                // emptied, qty goes back to 1, and focus returns to the product
                                // combo for a new choice.
                                comboArticle.Text = string.Empty;
                                comboItems.Text = string.Empty;
                                _viewModel._articlesData.Product = null;
                                _viewModel._articlesData.Qty = 1.0M;
                                comboArticle.Focus();
                            }
                        }
                    }
                }
                else
                {
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;
                }
            }

        }

        #endregion
    

        /// <summary>
        /// This event handles PreviewKeyUp for CashAccount field master in text box 
        /// </summary>
        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up goes to the same auto helper whether or not the combo has a Tag, unlike the
            // key-down and text-input handlers.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// This event handles PreviewKeyUp for CardAccount field master in text box 
        /// </summary>
        private void comboCardAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// This event handles PreviewKeyUp for UPIAccount field master in text box 
        /// </summary>
        private void comboUPIAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The UPI key-up behaves the same as the cash and card key-up handlers.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Browse starts the Excel import; the button is only made visible when Import is
            // checked.
            ImportFromExcelProcess();
        }
    }
}

/*
 * Holds the invoice screen's helpers and event handlers: stock barcode rows are re-saved when an
 * invoice is deleted or edited, saved invoice XML is tagged with discount rates and branch,
 * location and bin ids, a voucher is loaded for viewing, and header and grid events are handled.
 * Header changes cascade through shared `_viewModel` state: a branch change reloads locations,
 * then storage bins, then bill-wise schemes. Choosing a bill-wise scheme fetches its detail into
 * the view model before the summary recomputes the bill discount. Every database round trip goes
 * through `dch.GetResultFromDataBase` with a procedure name, an XML input and a transaction type
 * string.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailSalesInvoices.xaml
    /// </summary>
    public partial class RetailSalesInvoices : UserControl, ITransaction
    {
        #region Other functionalities
        /// <summary>
        /// For each sold barcode line and then each exchange line, fetches the barcode's master
        /// data, puts the line's quantity and its branch, location and bin onto it, and saves it.
        /// Every child element must carry Barcode, Qty, BranchId, LocationId and BinId, or reading
        /// `.Value` throws. Lines whose lookup returns an empty string are skipped, and the save
        /// results are not read.
        /// </summary>
        private void UpdateBarcodesDataForDelete(XElement inputXEle)
        {
            foreach (XElement ele in inputXEle.Elements("ProductsBarcodeSalesData"))
            {
                // The request is one Input element with four InputData children: the barcode,
                // followed by the three MenuItemId entries for base unit factor, pack unit factor
                // and standard quantity.
                XElement gmdInput = new XElement("Input");
                XElement gmdInputData = new XElement("InputData", new XAttribute("Barcode", ele.Attribute("Barcode").Value));
                gmdInput.Add(gmdInputData);
                XElement baseUnitConvfactInput = new XElement("InputData", new XAttribute("MenuItemId",
                           Convert.ToInt32(LandevelEnums.MenuItemId.BaseUnitConvFact)));
                gmdInput.Add(baseUnitConvfactInput);
                XElement packUnitConFact = new XElement("InputData", new XAttribute("MenuItemId",
                           Convert.ToInt32(LandevelEnums.MenuItemId.PackUnitConvFact)));
                gmdInput.Add(packUnitConFact);
                XElement stdQtyInput = new XElement("InputData", new XAttribute("MenuItemId",
                         Convert.ToInt32(LandevelEnums.MenuItemId.StdQty)));
                gmdInput.Add(stdQtyInput);
                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetMasterDataResult.ToString(),
                    gmdInput, LandevelEnums.TransType.GetProductBarcodeProductMasterData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement upcbansdXele = XElement.Parse(result);
                    // The returned element must already have a Qty attribute, because only its
                    // value is replaced here; the line's quantity overrides whatever master data
                    // returned.
                    upcbansdXele.Attribute("Qty").Value = ele.Attribute("Qty").Value;
                    // XElement.Add throws on a duplicate attribute name, so the master data result
                    // must not already hold BranchId, LocationId or BinId.
                    upcbansdXele.Add(new XAttribute("BranchId", ele.Attribute("BranchId").Value));
                    upcbansdXele.Add(new XAttribute("LocationId", ele.Attribute("LocationId").Value));
                    upcbansdXele.Add(new XAttribute("BinId", ele.Attribute("BinId").Value));
                    string SaveResult = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveTransactionResult.ToString(),
                        upcbansdXele, LandevelEnums.TransType.Save.ToString());

                }
            }
            // Exchange lines use the same lookup, but their quantity is made positive before
            // saving.
            foreach (XElement ele in inputXEle.Elements("ExchangeProductsData"))
            {
                XElement gmdInput = new XElement("Input");
                XElement gmdInputData = new XElement("InputData", new XAttribute("Barcode", ele.Attribute("Barcode").Value));
                gmdInput.Add(gmdInputData);
                XElement baseUnitConvfactInput = new XElement("InputData", new XAttribute("MenuItemId",
                           Convert.ToInt32(LandevelEnums.MenuItemId.BaseUnitConvFact)));
                gmdInput.Add(baseUnitConvfactInput);
                XElement packUnitConFact = new XElement("InputData", new XAttribute("MenuItemId",
                           Convert.ToInt32(LandevelEnums.MenuItemId.PackUnitConvFact)));
                gmdInput.Add(packUnitConFact);
                XElement stdQtyInput = new XElement("InputData", new XAttribute("MenuItemId",
                         Convert.ToInt32(LandevelEnums.MenuItemId.StdQty)));
                gmdInput.Add(stdQtyInput);
                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetMasterDataResult.ToString(),
                    gmdInput, LandevelEnums.TransType.GetProductBarcodeProductMasterData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement upcbansdXele = XElement.Parse(result);
                    // The sign is dropped. For example, Qty "-3" is saved as "3", and Qty "2" is
                    // copied unchanged.
                    if (Convert.ToDecimal(ele.Attribute("Qty").Value) < 0)
                    {
                        upcbansdXele.Attribute("Qty").Value = Convert.ToString(-Convert.ToDecimal(ele.Attribute("Qty").Value));
                    }
                    else
                    {
                        upcbansdXele.Attribute("Qty").Value = ele.Attribute("Qty").Value;
                    }
                    upcbansdXele.Add(new XAttribute("BranchId", ele.Attribute("BranchId").Value));
                    upcbansdXele.Add(new XAttribute("LocationId", ele.Attribute("LocationId").Value));
                    upcbansdXele.Add(new XAttribute("BinId", ele.Attribute("BinId").Value));
                    string SaveResult = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveTransactionResult.ToString(),
                       upcbansdXele, LandevelEnums.TransType.Save.ToString());

                }
            }
        }

        /// <summary>
        /// Re-saves the barcode element for every line in four passes, in this order: the pre-edit
        /// body snapshot, the current body rows, the pre-edit exchange snapshot, and the current
        /// exchange rows. The element for each row is built by the view model methods.
        /// </summary>
        private void UpdateBarcodesDataForEdit()
        {
            // The snapshot lists may be null or empty, for example when nothing was loaded for
            // editing. In that case their pass is skipped.
            if (_viewModel.beforeEditingList != null && _viewModel.beforeEditingList.Count > 0)
            {
                foreach (RetailSalesInvoicesBodyData bodyData in _viewModel.beforeEditingList)
                {
                    XElement upcbansdXele = _viewModel.GetUniqueProductBarcodeXElementForEditOrDelete(bodyData);
                    string result = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveTransactionResult.ToString(),
                        upcbansdXele, LandevelEnums.TransType.Save.ToString());
                }
            }
            // The current body collection has no null check, so `_bodyDataSource` must exist
            // before this is called.
            foreach (RetailSalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
            {
                XElement upcbansdXele = _viewModel.GetUniqueProductBarcodeXElementForEditOrDelete(bodyData);
                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveTransactionResult.ToString(),
                       upcbansdXele, LandevelEnums.TransType.Save.ToString());
            }
            if (_viewModel.beforeEditingExchangeList != null && _viewModel.beforeEditingExchangeList.Count > 0)
            {
                foreach (RetailExchangeData exchangeData in _viewModel.beforeEditingExchangeList)
                {
                    // Exchange rows with zero or negative quantity are skipped, both here and in
                    // the current-exchange pass.
                    if (exchangeData.Qty > 0)
                    {
                        XElement upcbansdXele = _viewModel.GetUniqueProductBarcodeXElementForExchange(exchangeData);
                        string result = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveTransactionResult.ToString(),
                            upcbansdXele, LandevelEnums.TransType.Save.ToString());
                    }
                }
            }
            foreach (RetailExchangeData exchangeData in _viewModel._exchangebodyDataSource)
            {
                if (exchangeData.Qty > 0)
                {
                    XElement upcbansdXele = _viewModel.GetUniqueProductBarcodeXElementForExchange(exchangeData);
                    string result = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveTransactionResult.ToString(),
                           upcbansdXele, LandevelEnums.TransType.Save.ToString());
                }
            }
        }

        /// <summary>
        /// Enriches saved invoice XML in place. It first copies the header's branch, location and
        /// bin ids into `_viewModel._headerData`, overwriting the screen's current header
        /// selections. It then stamps each matching barcode line with the product line's discount
        /// and duty rates and those ids.
        /// </summary>
        private void AddDiscRateToExistingXele(XElement xele)
        {
            List<XElement> headerXeles = xele.Elements("HeaderData").ToList();
            // ToList never returns null, so only the count matters. With no HeaderData element,
            // the view model ids keep their existing values and are still stamped below.
            if (headerXeles != null && headerXeles.Count > 0)
            {
                // Branch.BaseData, Location and StorageBin must be non-null, and the header
                // attributes must be present and numeric.
                _viewModel._headerData.Branch.BaseData.Id = Convert.ToInt64(headerXeles[0].Attribute("BranchId").Value);
                _viewModel._headerData.Location.Id = Convert.ToInt64(headerXeles[0].Attribute("LocationId").Value);
                _viewModel._headerData.StorageBin.Id = Convert.ToInt64(headerXeles[0].Attribute("BinId").Value);
            }
            foreach (XElement tempxele in xele.Elements("ProductsData"))
            {
                // A product line is matched to barcode lines by Barcode equal to LineInfo, and
                // only a single unique match is accepted. For example, two barcode lines with
                // Barcode "X" against LineInfo "X" give a count of 2, so the code falls back to
                // matching by RNo.
                List<XElement> search = xele.Elements("ProductsBarcodeSalesData").Where(x => x.Attribute("Barcode").Value.Equals(tempxele.Attribute("LineInfo").Value)).ToList();
                if (search != null && search.Count == 1)
                {
                    // AddDiscRateToExistingXele: the product line's AddlDutyRate is written to the
                    // barcode line under the name AddlCommissionRate.
                    search[0].Add(new XAttribute("DiscRate", tempxele.Attribute("DiscRate").Value));
                    search[0].Add(new XAttribute("AddlCommissionRate", tempxele.Attribute("AddlDutyRate").Value));
                    search[0].Add(new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id));
                    search[0].Add(new XAttribute("LocationId", _viewModel._headerData.Location.Id));
                    search[0].Add(new XAttribute("BinId", _viewModel._headerData.StorageBin.Id));
                }
                else
                {
                    // On the RNo fallback only the first match is stamped. If no barcode line has
                    // the same RNo, the product line adds nothing.
                    List<XElement> search1 = xele.Elements("ProductsBarcodeSalesData").Where(x => x.Attribute("RNo").Value.Equals(tempxele.Attribute("RNo").Value)).ToList();
                    if (search1 != null && search1.Count > 0)
                    {
                        search1[0].Add(new XAttribute("DiscRate", tempxele.Attribute("DiscRate").Value));
                        search1[0].Add(new XAttribute("AddlCommissionRate", tempxele.Attribute("AddlDutyRate").Value));
                        search1[0].Add(new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id));
                        search1[0].Add(new XAttribute("LocationId", _viewModel._headerData.Location.Id));
                        search1[0].Add(new XAttribute("BinId", _viewModel._headerData.StorageBin.Id));
                    }
                }
            }
            // For exchange lines the search runs over the same ExchangeProductsData set. It looks
            // for the one element whose Barcode equals the current element's LineInfo. Exchange
            // lines get no DiscRate.
            foreach (XElement tempxele in xele.Elements("ExchangeProductsData"))
            {
                List<XElement> search = xele.Elements("ExchangeProductsData").Where(x => x.Attribute("Barcode").Value.Equals(tempxele.Attribute("LineInfo").Value)).ToList();
                if (search != null && search.Count == 1)
                {
                    // Exchange lines always carry an AddlCommissionRate of zero.
                    search[0].Add(new XAttribute("AddlCommissionRate", 0m));
                    search[0].Add(new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id));
                    search[0].Add(new XAttribute("LocationId", _viewModel._headerData.Location.Id));
                    search[0].Add(new XAttribute("BinId", _viewModel._headerData.StorageBin.Id));
                }
            }
        }

        /// <summary>
        /// Shows the voucher picker as a modal dialog titled "View Transaction". Focus is set on
        /// the voucher number box before ShowDialog, so the box is ready for typing when the dialog
        /// opens. On OK the chosen voucher is loaded; on cancel the screen is reset with
        /// RefreshTransaction.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow newEditTransactionWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            newEditTransactionWindow.txtVoucherNo.Focus();
            newEditTransactionWindow.cwin.ShowDialog();
            if (newEditTransactionWindow.cwin.OKClicked)
            {
                ViewMechanism(newEditTransactionWindow.VoucherSeries, newEditTransactionWindow.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Loads a voucher read-only. It does nothing at all, not even a refresh, when the number
        /// is not positive or the series is empty.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = EditProcess(viewVoucherSeries, viewVoucherNo);
                // This runs before the result is checked, so the voucher display is updated with
                // LastVno whether or not the load returned data.
                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 2);
                if (!string.IsNullOrEmpty(result))
                {
                    // A non-empty load leaves the screen out of edit mode and sets the session's
                    // view flag. An empty result resets the screen instead.
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }
        #endregion

        #region Event Handling
        #region Schemes

        /// <summary>
        /// A date change makes the bill-wise scheme list stale, so it is reloaded and rebound, and
        /// per-line schemes are cleared. Loyalty points are then recomputed for the new date's
        /// definition.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableSchemes)
            {
                _viewModel.SchemesList = GetApplicableBillwiseSchemes();
                comboBillwiseScheme.ItemsSource = _viewModel.SchemesList;
                ClearingBodySchemesWhenDateorBranchChanged();
            }
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                GetCustomerLoyalityPointsDef();
                // Any redemption entered earlier is discarded, since it was made under the
                // previous definition.
                _viewModel._summaryData.RedimLoyalityPoints = 0;
                _viewModel._summaryData.RedimValue = 0;
                // Points = BillValue × Points ÷ AmountValue. For example, a bill of 1500 with 1
                // point per 100 gives 15. Points are zero when there is no card number or when
                // AmountValue is not positive, and that guard keeps the divisor positive.
                if (!String.IsNullOrEmpty(_viewModel._headerData.CardNo) && _viewModel._loyalityPointsDefData.AmountValue > 0)
                    _viewModel._summaryData.LoyalityPoints = (_viewModel._summaryData.BillValue * _viewModel._loyalityPointsDefData.Points) / _viewModel._loyalityPointsDefData.AmountValue;
                else
                    _viewModel._summaryData.LoyalityPoints = 0;
            }
        }
        #endregion

        #region Events on Header
        /// <summary>
        /// Removes the scheme, applicable quantity and scheme discount rate from every body line.
        /// This is called after the scheme list is reloaded, so no line keeps a scheme chosen under
        /// the previous date or branch.
        /// </summary>
        private void ClearingBodySchemesWhenDateorBranchChanged()
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (RetailSalesInvoicesBodyData retailSalesInvoicesBodyData in _viewModel._bodyDataSource)
                {
                    retailSalesInvoicesBodyData.Scheme = null;
                    retailSalesInvoicesBodyData.ApplicableQty = 0;
                    retailSalesInvoicesBodyData.SchemeDiscRate = 0;
                }
            }
        }

        /// <summary>
        /// Resets the round-off account first, then spreads the sales account to the body lines.
        /// When a header account is chosen, lines either derive their own account (product-wise
        /// option) or all take the header's account. With no header account, each line derives its
        /// own.
        /// </summary>
        private void comboSalesAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.SalesAccount != null && _viewModel._headerData.SalesAccount.BaseData.Id > 0)
            {
                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                {
                    foreach (RetailSalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
                    {
                        bodyData.SetSalesAccountWhenProductChanged();
                    }
                }
                else
                {
                    foreach (RetailSalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
                    {
                        bodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                    }
                }
            }
            else// condition added for general sales account and if no sales account is added, we have to set sales account
            {
                foreach (RetailSalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
                {
                    bodyData.SetSalesAccountWhenProductChanged();
                }
            }
        }

        /// <summary>
        /// Copies the selected product's description onto the article entry, and drops any image
        /// when the entry has no image path. Product and its BaseData must be non-null whenever
        /// Article is set.
        /// </summary>
        private void comboArticle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._articlesData.Article != null)
            {
                _viewModel._articlesData.Description = _viewModel._articlesData.Product.BaseData.Description;
                if (string.IsNullOrEmpty(_viewModel._articlesData.ImagePath))
                {
                    _viewModel._articlesData.Image = null;
                }
            }
        }
        #endregion

        #region Preview text input
        /// <summary>
        /// Each preview-text handler below forwards the typed text, the combo box and the list it
        /// searches to the shared `ch` helper.
        /// </summary>
        private void comboArticle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.ProductBarcode,
                sender as ComboBox, e, _viewModel.ProductList, LandevelEnums.MasterType.Entity, 0);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Both party and sales account combos pass an empty string and a type group that
            // limits which accounts can match.
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.PartyList,
                 string.Empty, new MstTypeGroup().PartiesGroupWithCashBankODAccounts);
        }

        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.SalesAccountList,
                 string.Empty, new MstTypeGroup().SalesAccountsGroup);
        }

        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.CashAccount, sender as ComboBox, e,
                 _viewModel.CashAccountList, MasterType.Account);
        }

        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The card account combo searches the same CashAccountList as the cash account combo,
            // but passes the BankODAssetsAccountsGroup type group instead of the CashAccount type
            // id.
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e,
                 _viewModel.CashAccountList, MasterType.Account);
        }

        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e,
                 _viewModel.LoyalityAccountList, MasterType.Account);
        }
        #endregion
        #region Preview key down
        private void comboArticle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the article combo goes to the same helper, with the same product
            // list and type arguments used for its text input.
            ch.ComboProduct_PreviewKeyDown(LandevelEnums.MstTypeId.ProductBarcode,
                sender as ComboBox, e, _viewModel.ProductList, LandevelEnums.MasterType.Entity, 0);
        }
        #endregion
        #region Got focus
        private void txtBarcode_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all text on focus lets the next keystroke replace the whole barcode or
            // quantity instead of appending to it.
            txtBarcode.SelectAll();
        }

        private void txtQty_GotFocus(object sender, RoutedEventArgs e)
        {
            txtQty.SelectAll();
        }
        #endregion

        /// <summary>
        /// With a scheme chosen, its detail is fetched and the bill discount is recomputed from it.
        /// With no scheme, or an Id of zero, the bill discount rate, applicable value and discount
        /// amount are all zeroed.
        /// </summary>
        private void comboBillwiseScheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Scheme != null && _viewModel._headerData.Scheme.Id > 0)
            {
                ApplyDiscountBasedonScheme();
                // ApplyDiscountBasedonScheme also recomputes for each group it finds, so this call
                // runs once more against the final list.
                _viewModel._summaryData.CalculateBillWiseDiscRateBasedonApplicableValue();
            }
            else
            {
                _viewModel._summaryData.BillDiscRate = 0;
                _viewModel._summaryData.BillwiseSchemeApplicableValue = 0;
                _viewModel._summaryData.BillDisc = 0;
            }
        }
        /// <summary>
        /// Requests the selected scheme's applicability data by SchemeId. It walks the
        /// grandchildren of the returned root; for each one that has children, it replaces
        /// ResultBillwiseApplicableSchemeList with that element's grandchildren and recomputes.
        /// With several such groups, the last one decides the list.
        /// </summary>
        private void ApplyDiscountBasedonScheme()
        {
            List<string> resultBodyMsgAlert = new List<string>();
            XElement gmoSchemesinput = new XElement("Scheme", new XElement("SchemeData", new XAttribute("SchemeId", _viewModel._headerData.Scheme.Id)));
            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetCustomResult.ToString(), gmoSchemesinput, LandevelEnums.TransType.GetApplicableSchemesforOthers.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultele = XElement.Parse(result);
                // Elements().Elements() yields only existing grandchildren, so tempResult is never
                // null; HasElements is the check that matters.
                foreach (XElement tempResult in resultele.Elements().Elements())
                {
                    if (tempResult != null && tempResult.HasElements)
                    {
                        _viewModel.ResultBillwiseApplicableSchemeList = new List<XElement>();
                        _viewModel.ResultBillwiseApplicableSchemeList = tempResult.Elements().Elements().ToList();
                        _viewModel._summaryData.CalculateBillWiseDiscRateBasedonApplicableValue();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the bill-wise schemes valid for the header date and branch, or an empty list
        /// when no branch is chosen, the result is empty, or the root has no children.
        /// </summary>
        private List<CommonMstData> GetApplicableBillwiseSchemes()
        {
            List<CommonMstData> applicableSchemeList = new List<CommonMstData>();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                // DateAsString is sent as it stands. The branch id must be positive to reach this
                // point.
                XElement gmoSchemesinput = new XElement("Scheme", new XElement("SchemeData", new XAttribute("Date", _viewModel._headerData.DateAsString),
                    new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id)));
                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetCustomResult.ToString(), gmoSchemesinput, LandevelEnums.TransType.GetApplicableSchemes.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultele = XElement.Parse(result);
                    if (resultele != null && resultele.HasElements)
                    {
                        foreach (XElement schemeEle in resultele.Elements())
                        {
                            // Each child of the root becomes one entry. Every attribute read here
                            // except RoleId must be present, or `.Value` throws a
                            // NullReferenceException; the numeric ones must also parse.
                            CommonMstData dataSource = new CommonMstData();
                            dataSource.Id = Convert.ToInt64(schemeEle.Attribute("MstId").Value);
                            dataSource.Name = schemeEle.Attribute("Name").Value;
                            dataSource.TypeId = Convert.ToInt32(schemeEle.Attribute("TypeId").Value);
                            dataSource.TypeName = schemeEle.Attribute("TypeName").Value;
                            dataSource.Code = schemeEle.Attribute("Code").Value;
                            dataSource.Description = schemeEle.Attribute("Description").Value;
                            dataSource.Inactive = Convert.ToInt32(schemeEle.Attribute("Inactive").Value);
                            dataSource.ParentId = Convert.ToInt64(schemeEle.Attribute("ParentId").Value);
                            dataSource.GroupId = Convert.ToInt32(schemeEle.Attribute("GroupId").Value);
                            // RoleId is optional; when it is absent the entry keeps its default
                            // RoleId.
                            if (schemeEle.Attribute("RoleId") != null)
                                dataSource.RoleId = Convert.ToInt32(schemeEle.Attribute("RoleId").Value);
                            applicableSchemeList.Add(dataSource);
                        }
                    }
                }
            }
            return applicableSchemeList;
        }

        #region Events on Body

        /// <summary>
        /// A branch change reloads the locations for that branch, or an empty list when no branch
        /// is chosen. Storage bins and bill-wise schemes are then refreshed, because both depend on
        /// the header branch.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.BaseData.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            // Bins are recomputed right away. The location may still hold the old branch's
            // selection, and GetStorageBinsList checks both ids before querying.
            GetStorageBinsList();
            //schemes
            if (LoginUserOptions.EnableSchemes)
            {
                _viewModel.SchemesList = GetApplicableBillwiseSchemes();
                comboBillwiseScheme.ItemsSource = _viewModel.SchemesList;
                ClearingBodySchemesWhenDateorBranchChanged();
            }
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        /// <summary>
        /// Bins are queried by location id alone, but only when both branch and location ids are
        /// positive; otherwise the list is empty. The combo is rebound in both cases so it never
        /// shows a stale list.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0 &&
                _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        #endregion

        #region dgArticles behavior
        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1".
        /// </summary>
        public void dgArticles_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Delete only acts while the grid is in FullRow selection mode. After confirmation it
        /// removes the current row and renumbers the headers. Renumbering is needed because
        /// LoadingRow sets numbers only as rows load, so later rows would keep their old numbers.
        /// The summary totals are then recomputed.
        /// </summary>
        private void dgArticles_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DataGridCellInfo cellInfo = this.dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 0)
                    {
                        // The row comes from the current cell's item. If that item is not a body
                        // line, the cast yields null and Remove finds nothing to remove.
                        RetailSalesInvoicesBodyData rowSelected = this.dgBody.CurrentCell.Item as RetailSalesInvoicesBodyData;
                        if (msh.MessageBox(LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", true))
                        {
                            _viewModel._bodyDataSource.Remove(rowSelected);
                            GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            msh.MessageBox(LandevelEnums.MessageType.Question, "Row deleted successfully");
                            _viewModel.UpdateSummaryData();
                        }
                    }
                    // The grid always returns to CellOrRowHeader, whether or not the deletion was
                    // confirmed, so a later Delete does nothing here until FullRow mode is set
                    // again.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
        }
        #endregion

        #endregion
    }
}

/*
 * Runs the point-of-sale retail sales screen: it applies the screen configuration, handles
 * function-key shortcuts on the item grid, and adds scanned barcodes to the bill body. Most
 * handlers work on the shared view model: header data, summary data and the `_bodyDataSource` row
 * list. Row shortcuts scan `dgBody` for the selected row, then pass a 1-based position to the
 * quantity, rate or delete helpers. After a change they call `UpdateSummaryData` so totals follow
 * the rows. A Ctrl shortcut only works because `AccRetailPOSUC_KeyDown` sets `isCtrlKeyDown`
 * before the matching `AccRetailPOSUC_KeyUp` reads and clears it.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.ControlFactory.CustomControls;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

// Purpose:			Reatail Sales in accounting POS View 

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccRetailPOSUC.xaml
    /// </summary>
    public partial class AccRetailPOSUC : UserControl
    {
        /// <summary>
        /// Loads the bill-wise schemes for the header's branch and date from the database and maps
        /// each returned element to a CommonMstData.
        /// </summary>
        private List<CommonMstData> GetApplicableBillwiseSchemes()
        {
            List<CommonMstData> lstScheme = new List<CommonMstData>();
            // Without a branch whose Id is positive, no query is made and an empty list is
            // returned.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                // The request has the form <Scheme><SchemeData Date=".." BranchId=".."/></Scheme>,
                // with the date taken from the header's string form.
                XElement schemeXelemnet = new XElement("Scheme",
                    new XElement("SchemeData", new XAttribute("Date", _viewModel._headerData.DateAsString),
                    new XAttribute("BranchId", _viewModel._headerData.Branch.Id)));
                string lstschml = dch.GetResultFromDataBase(SPName.USPGetSchemeMst.ToString(), schemeXelemnet,
                    TransType.SchemeMst_Bill.ToString());
                // An empty or null result also yields the empty list. A non-empty result must be
                // well-formed XML, or XElement.Parse throws.
                if (!string.IsNullOrEmpty(lstschml))
                {
                    XElement elemnts = XElement.Parse(lstschml);
                    if (elemnts != null && elemnts.HasElements)
                    {
                        foreach (XElement xlmn in elemnts.Elements())
                        {
                            CommonMstData cmd = new CommonMstData();
                            // Every attribute except RoleId is read without a null check, so each
                            // returned element must carry all of them. Numeric ones must also
                            // parse as integers.
                            cmd.Id = Convert.ToInt64(xlmn.Attribute("MstId").Value);
                            cmd.Name = xlmn.Attribute("Name").Value;
                            cmd.TypeId = Convert.ToInt32(xlmn.Attribute("TypeId").Value);
                            cmd.TypeName = xlmn.Attribute("TypeName").Value;
                            cmd.Code = xlmn.Attribute("Code").Value;
                            cmd.Description = xlmn.Attribute("Description").Value;
                            cmd.Inactive = Convert.ToInt32(xlmn.Attribute("Inactive").Value);
                            cmd.ParentId = Convert.ToInt64(xlmn.Attribute("ParentId").Value);
                            cmd.GroupId = Convert.ToInt32(xlmn.Attribute("GroupId").Value);
                            // RoleId is optional, and it is left at its default when absent.
                            if (xlmn.Attribute("RoleId") != null) cmd.RoleId = Convert.ToInt32(xlmn.Attribute("RoleId").Value);
                            lstScheme.Add(cmd);
                        }
                    }
                }
            }
            return lstScheme;
        }

        /// <summary>
        /// Reads the configuration for this menu item and the logged-in user's role, then applies
        /// it to the header, summary, voucher display, button and body areas.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement xele = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (xele != null && xele.Attribute("SendSMS") != null)
            {
                // The flag is stored as an integer string and converted through Int32, so "1" (or
                // any non-zero number) gives true and "0" gives false.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("SendSMS").Value));
            }

            if (xele != null && xele.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("SendEmail").Value));
            }
            if (xele != null && xele.HasElements)
            {
                foreach (XElement xe in xele.Elements())
                {
                    if (xe.Name.ToString() == "Header")
                    {
                        // The Header element is kept in `moreConigXELe` for later use. The same
                        // element list then drives all four wrap panels.
                        moreConigXELe = xe;
                        List<XElement> xl = xe.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xl, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xl, _viewModel._summaryData, wpSummary);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xl, _viewModel._summaryData, wpVoucherDisplay);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xl, null, wpButtons);
                    }
                    else if (xe.Name.ToString() == "Body")
                    {
                        // The Body element configures the body and footer grids and may update
                        // `userRequiredBodyDict` through the ref argument.
                        ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, xe, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no configuration, or configuration with no child elements, every area still
                // goes through the same calls with an empty list or null, so defaults are applied.
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._summaryData, wpSummary);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._summaryData, wpVoucherDisplay);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), null, wpButtons);
                ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
            // This runs after the configuration, so the panels it collapses stay collapsed
            // whatever the configuration set.
            UnHideHeaderFeilds();

            // The voucher display group box is checked last, once its panels have their final
            // visibility.
            PanelsHidingProcess(wpVoucherDisplay, gbvoucherDisplay);
        }

        /// <summary>
        /// Collapses the group box when none of the wrap panel's children is visible with a
        /// non-zero height. Every child must be a StackPanel, or the foreach cast throws.
        /// </summary>
        private void PanelsHidingProcess(WrapPanel wrapPanel, GroupBox groupBox)
        {
            bool isVisible = false;
            foreach (StackPanel stpnl in wrapPanel.Children)
            {
                // An auto-sized panel has a Height of NaN, and NaN != 0 is true, so it counts as
                // shown; only an explicit Height of 0 counts as hidden.
                if (stpnl.Visibility == Visibility.Visible && stpnl.Height != 0)
                {
                    isVisible = true;
                    break;
                }
            }
            // This only ever collapses the box. It is never made visible again here.
            if (!isVisible) groupBox.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Collapses a fixed set of header and option panels, whatever their previous visibility.
        /// </summary>
        private void UnHideHeaderFeilds()
        {
            spBranch.Visibility = Visibility.Collapsed;
            spCurrency.Visibility = Visibility.Collapsed;
            spExchangeRateType.Visibility = Visibility.Collapsed;
            spExchangeRate.Visibility = Visibility.Collapsed;
            spLocation.Visibility = Visibility.Collapsed;
            spStorageBin.Visibility = Visibility.Collapsed;
            spParty.Visibility = Visibility.Collapsed;
            spSalesAccount.Visibility = Visibility.Collapsed;
            spCashAccount.Visibility = Visibility.Collapsed;
            spCardAccount.Visibility = Visibility.Collapsed;
            spCouponAccount.Visibility = Visibility.Collapsed;
            spLoyalityAccount.Visibility = Visibility.Collapsed;
            spTaxClass.Visibility = Visibility.Collapsed;
            spPriceList.Visibility = Visibility.Collapsed;
            spHeaderExecutive.Visibility = Visibility.Collapsed;
            spVoucherType.Visibility = Visibility.Collapsed;
            spAgent.Visibility = Visibility.Collapsed;
            spTransporter.Visibility = Visibility.Collapsed;
            spExSalesAccount.Visibility = Visibility.Collapsed;
            spDiscStructure.Visibility = Visibility.Collapsed;
            spRoundoffType.Visibility = Visibility.Collapsed;
            spDivision.Visibility = Visibility.Collapsed;
            spInclusive.Visibility = Visibility.Collapsed;
            spIsCreditBill.Visibility = Visibility.Collapsed;
            spchRefund.Visibility = Visibility.Collapsed;
            spSearchPanelBranch.Visibility = Visibility.Collapsed;
            spLCI.Visibility = Visibility.Collapsed;
            spBH.Visibility = Visibility.Collapsed;
            spCS.Visibility = Visibility.Collapsed;
            spApplyAdvSchemes.Visibility = Visibility.Collapsed;
            spDiscPercentage.Visibility = Visibility.Collapsed;
            spDiscAmount.Visibility = Visibility.Collapsed;
            spchFPH.Visibility = Visibility.Collapsed;
            spBillDisc.Visibility = Visibility.Collapsed;
            spBillDiscRate.Visibility = Visibility.Collapsed;
            spApplyTotalBillDisc.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Every row action below works out a 1-based position by scanning the grid for the
        /// selected row and then incrementing d. If no row is selected, rowFound stays false and
        /// the key does nothing. Example: with 3 rows and the second row selected, d is 2 and the
        /// item used is index 1.
        /// </summary>
        private void AccRetailPOSUC_KeyUp(object sender, KeyEventArgs e)
        {
            // The Ctrl flag applies only to the next key release. Releasing Ctrl first gives a
            // KeyUp for Ctrl, which matches neither branch and clears the flag, so a later F is
            // handled as a plain key.
            if (isCtrlKeyDown)
            {
                if (e.Key == Key.F)
                {
                    if (spSearchPanel.Visibility == Visibility.Visible)
                    {
                        SearchPanel();
                    }
                }
                else if (e.Key == Key.F6)
                {
                    if (spCreditVoucher.Visibility == Visibility.Visible)
                    {
                        MultpleCreditVouchersBtnClickProcess();
                    }
                }
                // The flag is cleared after any key release, including keys other than F or F6.
                isCtrlKeyDown = false;
            }
            else
            {
                if (e.Key == Key.F3)
                {
                    // When this option is set, F3 does nothing.
                    if (!LoginUserOptions.DisableQtyModificationForF3Button)
                    {
                        //To Know the Selected Index in Body
                        int d = 0;
                        bool rowFound = false;
                        for (d = 0; d < _viewModel._bodyDataSource.Count(); d++)
                        {
                            DataGridRow dr = DataGridHelper.GetRow(dgBody, d);
                            if (dr != null)
                            {
                                if (dr.IsSelected)
                                {
                                    d++;
                                    rowFound = true;
                                    break;
                                }
                            }
                        }
                        if (rowFound && d > 0)
                        {
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= d)
                            {
                                OpenQtyUpdationWindow(d);
                            };
                            // Totals are recomputed even if the quantity window was cancelled.
                            _viewModel.UpdateSummaryData();
                            txtBarcode.Focus();
                        }
                    }

                }
                else if (e.Key == Key.F4)
                {
                    //To Know the Selected Index in Body
                    int d = 0;
                    bool rowFound = false;
                    for (d = 0; d < _viewModel._bodyDataSource.Count(); d++)
                    {
                        DataGridRow dr = DataGridHelper.GetRow(dgBody, d);
                        if (dr != null)
                        {
                            if (dr.IsSelected)
                            {
                                d++;
                                rowFound = true;
                                break;
                            }
                        }
                    }
                    if (rowFound && d > 0)
                    {
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= d)
                        {
                            // The 1-based position d is passed on; the helper removes index d - 1.
                            DeleteRightsVerification(d);
                        }
                        _viewModel.UpdateSummaryData();
                        // After removal, index d - 1 holds the row that followed the deleted one.
                        // Example: 4 rows, delete row 2, Count becomes 3, so index 1 (formerly row
                        // 3) is focused. If the deleted row was last, or d now equals Count, the
                        // last row is focused instead.
                        if (d < _viewModel._bodyDataSource.Count() && d != 0)
                        {
                            GetBorderRowFocus(d - 1);
                            ShowingFocusOnRecentlyAddedProduct(d - 1);
                        }
                        else
                        {
                            GetBorderRowFocus(_viewModel._bodyDataSource.Count() - 1);
                            ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.Count() - 1);
                        }
                    }
                }
                else if (e.Key == Key.F1)
                {
                    if (spSave.Visibility == Visibility.Visible) Save();
                }
                else if (e.Key == Key.F2)
                {
                    if (spPrint.Visibility == Visibility.Visible) PrintTransaction();
                }
                else if (e.Key == Key.F5)
                {
                    if (spRefresh.Visibility == Visibility.Visible)
                    {
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // The confirmation appears only when the body has rows; an empty body
                            // is refreshed straight away.
                            if (msh.MessageBox(MessageType.Information, "Entered data will be lost.Do you want to refresh ?.", "Yes", "No"))
                            {
                                RefreshTransaction();
                            }
                        }
                        else
                        {
                            RefreshTransaction();
                        }
                    }
                }
                else if (e.Key == Key.F6)
                {
                    if (spTender.Visibility == Visibility.Visible) btnTenderFunctionality();
                }
                else if (e.Key == Key.F7)
                {
                    if (spExchange.Visibility == Visibility.Visible) btnExchangeFunctionality();
                }
                else if (e.Key == Key.F8)
                {
                    if (!LoginUserOptions.DisableRateModificationForF8Button)
                    {
                        //To Know the Selected Index in Body
                        int d = 0;
                        bool rowFound = false;
                        for (d = 0; d < _viewModel._bodyDataSource.Count(); d++)
                        {
                            DataGridRow dr = DataGridHelper.GetRow(dgBody, d);
                            if (dr != null)
                            {
                                if (dr.IsSelected)
                                {
                                    d++;
                                    rowFound = true;
                                    break;
                                }
                            }
                        }
                        if (rowFound && d > 0)
                        {
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= d)
                            {
                                // With authentication required, the verification window replaces
                                // the rate window, and the rate is taken from the BillDiscRate of
                                // that window's header data. It is applied only if OK was clicked
                                // and the check passed.
                                if (LoginUserOptions.RequiredAuthenticationWhileRateChanging)
                                {
                                    UserDeleteRightsVerificationWindow ws =
                                   new UserDeleteRightsVerificationWindow(true, "Updatable Rate");
                                    if (ws._cwin.OKClicked && ws.isDeleteValid)
                                    {
                                        _viewModel._bodyDataSource[d - 1].Rate = ws._headerData.BillDiscRate;
                                    }
                                }
                                else
                                {
                                    OpenRateUpdationWindow(d);
                                }
                            }
                            _viewModel.UpdateSummaryData();
                        }
                    }
                }
                else if (e.Key == Key.F9)
                {
                    if (spHold.Visibility == Visibility.Visible)
                    {
                        btnHoldFunctionality();
                    }
                }
                else if (e.Key == Key.Up)
                {
                    if (txtBarcode.IsFocused)
                    {
                        // Here d is not incremented, so it stays the 0-based index of the selected
                        // row. If none is selected, d ends at Count.
                        int d = 0;
                        for (d = 0; d < _viewModel._bodyDataSource.Count(); d++)
                        {
                            DataGridRow dr = DataGridHelper.GetRow(dgBody, d);
                            if (dr != null)
                            {
                                if (dr.IsSelected)
                                {
                                    break;
                                }
                            }
                        }
                        // Selection moves one row up. From the first row, or with no selection, it
                        // wraps to the last row. Example: with 3 rows and row 0 selected, index 2
                        // is focused.
                        if (d < _viewModel._bodyDataSource.Count() && d != 0)
                        {
                            GetBorderRowFocus(d - 1);
                            ShowingFocusOnRecentlyAddedProduct(d - 1);
                        }
                        else
                        {
                            GetBorderRowFocus(_viewModel._bodyDataSource.Count() - 1);
                            ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.Count() - 1);
                        }
                    }
                }
                else if (e.Key == Key.Down)
                {
                    if (txtBarcode.IsFocused)
                    {
                        // Here d becomes the index after the selected row. Past the end, or with
                        // no selection, focus wraps to row 0.
                        int d = 0;
                        for (d = 0; d < _viewModel._bodyDataSource.Count(); d++)
                        {
                            DataGridRow dr = DataGridHelper.GetRow((DataGrid)dgBody, d);
                            if (dr != null)
                            {
                                if (dr.IsSelected)
                                {
                                    d++;
                                    break;
                                }
                            }
                        }
                        if (d < _viewModel._bodyDataSource.Count())
                        {
                            GetBorderRowFocus(d);
                            ShowingFocusOnRecentlyAddedProduct(d);
                        }
                        else
                        {
                            GetBorderRowFocus(0);
                            ShowingFocusOnRecentlyAddedProduct(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only Ctrl is tracked here; the shortcut itself is acted on in the KeyUp handler.
        /// </summary>
        private void AccRetailPOSUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                isCtrlKeyDown = true;
            }
        }

        /// <summary>
        /// Shows the update window with the row's SalesRate and current Rate, where x is the
        /// 1-based row position. The row's Rate changes only if OK is clicked and the entered value
        /// is positive.
        /// </summary>
        private void OpenRateUpdationWindow(int x)
        {
            CustomUpdationWindow reduction = new CustomUpdationWindow(_viewModel._bodyDataSource[x - 1].SalesRate,
                _viewModel._bodyDataSource[x - 1].Rate, 2);
            // Cancelling leaves the rate unchanged.
            if (reduction._cwin.OKClicked)
            {
                if (Convert.ToDecimal(reduction.txtQty.Text) > 0)
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= x)
                    {
                        _viewModel._bodyDataSource[x - 1].Rate = Convert.ToDecimal(reduction.txtQty.Text);
                        AccountingPOSBodyDataNew apos = _viewModel._bodyDataSource[x - 1];
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Rate should be greater than zero.");
                    // A zero or negative rate shows a message and reopens the window. This repeats
                    // until a positive rate is entered or the window is cancelled.
                    OpenRateUpdationWindow(x);
                }
            }
        }

        /// <summary>
        /// Shows the update window with the row's Balance and current Qty for the 1-based row
        /// position x, and stores the entered quantity when it passes the checks below.
        /// </summary>
        private void OpenQtyUpdationWindow(int x)
        {
            CustomUpdationWindow qtyWindow = new CustomUpdationWindow(_viewModel._bodyDataSource[x - 1].Balance,
                _viewModel._bodyDataSource[x - 1].Qty, 1);
            if (qtyWindow._cwin.OKClicked)
            {
                // A quantity must be positive. It must also not exceed Balance, unless negative
                // stock is allowed. Example: Balance 5 and entry 7 is accepted only when
                // DoNotAllowNegativeStock is false; entry 0 is always rejected.
                if (Convert.ToDecimal(qtyWindow.txtQty.Text) > 0 && (Convert.ToDecimal(qtyWindow.txtQty.Text) <= _viewModel._bodyDataSource[x - 1].Balance
                    || !LoginUserOptions.DoNotAllowNegativeStock))
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= x)
                    {
                        _viewModel._bodyDataSource[x - 1].Qty = Convert.ToDecimal(qtyWindow.txtQty.Text);
                        AccountingPOSBodyDataNew apos = _viewModel._bodyDataSource[x - 1];
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Qty should be greater than zero and should be less than or equal to Avail Qty.");
                    // Invalid input reopens the window, so the user stays here until a valid
                    // quantity is entered or the window is cancelled.
                    OpenQtyUpdationWindow(x);
                }
            }
        }

        /// <summary>
        /// Removes the row at 1-based position x, refreshes the grid's row headers for the new
        /// count, and renumbers RNo from 1.
        /// </summary>
        private void DeleteRightsVerification(int x)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= x)
            {
                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[x - 1]);
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                int i = 0;
                foreach (AccountingPOSBodyDataNew apos in _viewModel._bodyDataSource)
                {
                    i++;
                    // Renumbering keeps RNo gap-free. Example: deleting row 2 of 4 turns the
                    // former rows 3 and 4 into RNo 2 and 3.
                    apos.RNo = i;
                }
            }
        }

        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the first press of Enter or Tab is handled, not auto-repeats. Shift alone as
            // the modifier is excluded, so Shift+Tab keeps its normal backward navigation.
            if (e.IsUp == false && e.IsRepeat == false && (e.Key == Key.Return || e.Key == Key.Tab)
                && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
            {
                // A lookup needs barcode text and a storage bin with a positive Id; the result
                // string is passed on to BarcodeScaning.
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    string result = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._headerData.Barcode,
                        _viewModel._headerData.StorageBin, txtBarcode, comboBranch, sbConfigList);
                    BarcodeScaning(result);
                }
                else
                {
                    // Tab with missing data shows no message, so focus moves on normally. Only
                    // Enter warns and returns focus to the barcode box.
                    if (e.Key != Key.Tab)
                    {
                        msh.MessageBox(MessageType.Information, "Branch && Barcode is Required.", true);
                        txtBarcode.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the lookup result into elements, adds one of them to the body, and then focuses
        /// and highlights the added row.
        /// </summary>
        private void BarcodeScaning(string result)
        {
            //Note:Here FIFO= MultiUOm
            List<XElement> xlmnt = abh.GetXelementListByGivenString(result);
            if (xlmnt != null && xlmnt.Count > 0)
            {
                // One match, or the FIFO flag set, takes the first element directly; index is
                // filled by reference with the added row's position.
                if (xlmnt.Count == 1 || _viewModel._summaryData.FIFO)
                {
                    int index = 0;
                    FillingValuesOfTheEnteredBarcodeByScan(xlmnt[0], ref index, 0, false);
                    //focusing on main border of the quantity or the border column of the activelyaddded product in the datagrid
                    GetBorderRowFocus(index);
                    //after focusing on main border of the column
                    //the focus blincking will come to the recently added product to notice which product is entered.
                    ShowingFocusOnRecentlyAddedProduct(index);
                }
                else
                {
                    // With several matches, a pop-up lets the user choose one. Cancelling adds
                    // nothing.
                    DuplicateBarcodePopUpUC dp = new DuplicateBarcodePopUpUC(xlmnt, (int)MenuItemId.BarcodeWindow);
                    if (dp.cwin.OKClicked)
                    {
                        int index = 0;
                        FillingValuesOfTheEnteredBarcodeByScan(dp.xEle, ref index, 0, false);

                        //focusing on main border of the quantity or the border column of the activelyaddded product in the datagrid
                        GetBorderRowFocus(index);
                        //after focusing on main border of the column
                        //the focus blincking will come to the recently added product to notice which product is entered.
                        ShowingFocusOnRecentlyAddedProduct(index);
                    }
                }
            }

            // Whatever the outcome, the box is cleared, header Items is reset, and focus returns
            // with the text selected, ready for the next scan.
            txtBarcode.Text = string.Empty;
            _viewModel._headerData.Items = null;
            txtBarcode.Focus();
            txtBarcode.SelectAll();
        }
    }
}

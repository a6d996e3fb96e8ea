/*
 * Handles the header-level buttons and checkboxes of the purchase voucher screen. Most handlers
 * read a value from _viewModel._headerData and copy it into the rows of _viewModel._bodyDataSource
 * whose Product.Id is above 0, so the empty entry row is left alone. Other handlers open the
 * import-costs and last-rate dialogs, switch the grid into non-inventory or Excel-import mode, and
 * pull pending purchase-order vouchers into the voucher. The pending flow checks Branch, Party and
 * Currency in that order. It then lets the user pick vouchers, fetches their products as XML, and
 * fills the header, body and charges before rebinding the grid and recomputing the footer.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
using Constants = TalleTor.Constants;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchers.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        #region Private Declarations

        /// <summary>
        /// Builds a charges/deductions control with an extra "Ref Bill No" column. The column is
        /// bound two-way to each row's RefBillNo property.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC chargesDeductionsUC = new ChargesDeductionsUC(true);

            DataGridTextColumn refBillNoDGTxtCol = new DataGridTextColumn();
            refBillNoDGTxtCol.Header = "Ref Bill No";
            refBillNoDGTxtCol.Width = 100;
            Binding refBillNoDGTxtColBinding = new Binding("RefBillNo");
            refBillNoDGTxtColBinding.Mode = BindingMode.TwoWay;
            // PropertyChanged pushes each keystroke into RefBillNo at once, instead of waiting
            // until the cell loses focus.
            refBillNoDGTxtColBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillNoDGTxtCol.Binding = refBillNoDGTxtColBinding;

            chargesDeductionsUC.dgBody.Columns.Add(refBillNoDGTxtCol);
            return chargesDeductionsUC;
        }

        /// <summary>
        /// Builds a payments control with the same "Ref Bill No" column as the charges/deductions
        /// builder above. A change to the column in one builder needs the same change in the other
        /// to keep the two grids alike.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC paymentsUC = new PaymentsUC(true);

            DataGridTextColumn refBillNoDGTxtCol = new DataGridTextColumn();
            refBillNoDGTxtCol.Header = "Ref Bill No";
            refBillNoDGTxtCol.Width = 100;
            Binding refBillNoDGTxtColBinding = new Binding("RefBillNo");
            refBillNoDGTxtColBinding.Mode = BindingMode.TwoWay;
            refBillNoDGTxtColBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillNoDGTxtCol.Binding = refBillNoDGTxtColBinding;

            paymentsUC.dgBody.Columns.Add(refBillNoDGTxtCol);
            return paymentsUC;
        }

        #endregion

        #region Events

        /// <summary>
        /// Event to check the excel file is proper or not because we do not have column header row.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // All Excel import work is done in ImportFromExcelProcess.
            ImportFromExcelProcess();
        }

        private void btnImportsCosts_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets the view model so it can work against the current voucher.
            ImportCosts importCosts = new ImportCosts(_viewModel);

            // Seeding happens only when costs already exist. Charge values are first recomputed
            // from the total quantity, so the dialog opens with current figures.
            if (_viewModel._importCostsDataSource.Count > 0)
            {
                _viewModel.SetChargesValueBasedOnTotalQty();

                importCosts._importCostsDataSource = _viewModel._importCostsDataSource;
                // Clearing ItemsSource first makes the grid rebind even when the assigned
                // collection is the same reference.
                importCosts.dgImportCosts.ItemsSource = null;
                importCosts.dgImportCosts.ItemsSource = importCosts._importCostsDataSource;
            }

            importCosts.cwin.ShowDialog();

            // Cancelling changes nothing. On OK, the dialog rows replace the view model's costs
            // only if Validation passes. The summary and landed cost are recomputed in either
            // case.
            if (importCosts.cwin.OKClicked)
            {
                if (importCosts.Validation())
                {
                    _viewModel._importCostsDataSource = importCosts._importCostsDataSource;
                }

                _viewModel.UpdateImportCostsSummary();
                _viewModel.FillingValuesOfLandedCost();
            }
        }

        /// <summary>
        /// Event to perform disc rate update to body data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                // ToList forces the lazy query to run; without it the side-effecting Select lambda
                // would never execute. Only rows with a product get the header discount rate.
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscRate; return x; }).ToList();
            }
        }

        /// <summary>
        /// Returns true only for a non-zero rate. For an admin user the rate must pass
        /// PercentageHelper.DiscPercValidation; for any other user it must not exceed the session's
        /// _userMaxDiscRate. A rejected rate is reset to 0 in the header as a side effect. For
        /// example, a non-admin with a maximum of 10 entering 12 gets DiscRate set to 0 and false,
        /// so no rows change. A rate already at 0 returns false and nothing changes.
        /// </summary>
        private bool IsValidDiscRate()
        {
            if (_viewModel._headerData.DiscRate != 0)
            {
                if (TalleTor.Helpers.UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate))
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                        return false;
                    }
                }
                else
                {
                    if (_viewModel._headerData.DiscRate <= Constants.LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Event to perform Additional disc rate update to body data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidAddlDiscRate())
            {
                // Same forced evaluation as the discount-rate update, writing AddlDiscRate into
                // every product row.
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.AddlDiscRate = _viewModel._headerData.AddlDiscRate; return x; }).ToList();
            }
        }

        /// <summary>
        /// Follows the same rules as IsValidDiscRate, applied to AddlDiscRate. Non-admin users are
        /// checked against the same _userMaxDiscRate limit as the main discount.
        /// </summary>
        private bool IsValidAddlDiscRate()
        {
            if (_viewModel._headerData.AddlDiscRate != 0)
            {
                if (TalleTor.Helpers.UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.AddlDiscRate))
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.AddlDiscRate = 0;
                        return false;
                    }
                }
                else
                {
                    if (_viewModel._headerData.AddlDiscRate <= Constants.LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.AddlDiscRate = 0;
                        return false;
                    }
                }
            }
            return false;
        }

        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            // Proceeds if at least one header fill value is set: consignment, either ratio, rack,
            // style, discount amount, margin or sales discount. Otherwise the user is told which
            // fields can be filled.
            if (!string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo) || _viewModel._headerData.RatioWithVAT > 0 || _viewModel._headerData.RatioWithoutVAT > 0 || ((_viewModel._headerData.Rack != null && _viewModel._headerData.Rack.Id > 0) || !string.IsNullOrEmpty(_viewModel._headerData.StyleNo) || _viewModel._headerData.DiscAmount > 0 || _viewModel._headerData.MarginPercentage > 0) || _viewModel._headerData.SalesDiscPercentage > 0)
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    // Consignment No is copied only into product rows that have none, so values
                    // already typed per row are kept.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.ConsignmentNo) && !string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo)).Select(x => { x.ConsignmentNo = _viewModel._headerData.ConsignmentNo; return x; }).ToList();

                    // Ratios go through the EditRatio setters and only into rows whose ratio is
                    // still 0.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.RatioWithVAT == 0 && _viewModel._headerData.RatioWithVAT > 0).Select(x => { x.EditRatioWithVAT = _viewModel._headerData.RatioWithVAT; return x; }).ToList();

                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.RatioWithoutVAT == 0 && _viewModel._headerData.RatioWithoutVAT > 0).Select(x => { x.EditRatioWithoutVAT = _viewModel._headerData.RatioWithoutVAT; return x; }).ToList();

                    // Rack is copied only to rows whose rack Id is 0.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Rack.Id == 0 && _viewModel._headerData.Rack.Id > 0).Select(x => { x.Rack = _viewModel._headerData.Rack; return x; }).ToList();

                    // Style No fills only blank row values.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && (string.IsNullOrEmpty(x.StyleNo) && !string.IsNullOrEmpty(_viewModel._headerData.StyleNo))).Select(x => { x.StyleNo = _viewModel._headerData.StyleNo; return x; }).ToList();

                    // Margin and sales discount overwrite any non-negative row value, unlike the
                    // fields above, which only fill blanks.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.MarginPercentage >= 0 && _viewModel._headerData.MarginPercentage > 0).Select(x => { x.MarginPercentage = _viewModel._headerData.MarginPercentage; return x; }).ToList();

                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.SaleDiscPercentage >= 0 && _viewModel._headerData.SalesDiscPercentage > 0).Select(x => { x.SaleDiscPercentage = _viewModel._headerData.SalesDiscPercentage; return x; }).ToList();

                    // When FQWDA is false, every product row gets the whole DiscAmount. When it is
                    // true, the amount is shared in proportion to quantity over the summed Qty of
                    // all rows. For example, 100 split over quantities 2 and 3 gives 40 and 60.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Disc >= 0 && _viewModel._headerData.DiscAmount > 0).Select(x => { if (!_viewModel._headerData.FQWDA) { x.Disc = _viewModel._headerData.DiscAmount; } else if (_viewModel._headerData.FQWDA) { x.Disc = _viewModel._headerData.DiscAmount / _viewModel._bodyDataSource.Sum(y => y.Qty) * x.Qty; } return x; }).ToList();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter Consignment No / Ratio With VAT / Ratio WithOut VAT / Rack / Style No / Disc Amount / Margin % / Sales Disc %");
            }
        }

        private void btnLTI_Click(object sender, RoutedEventArgs e)
        {
            // The row is taken from the grid's current cell, so the user must first place the
            // cursor on a product row.
            var bodyData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

            if (bodyData != null && bodyData.Product != null && bodyData.Product.Id > 0)
            {
                LTIWindowUC lti = new LTIWindowUC(bodyData.Product);

                // On OK, the rate of the first selected row in the last-rate window becomes the
                // row's Rate.
                if (lti._cwin.OKClicked)
                {
                    if (lti._bodyDataSource != null && lti._bodyDataSource.Count > 0)
                    {
                        List<LTIWindowData> data = lti._bodyDataSource.Where(x => x.Select).ToList();

                        if (data != null && data.Count > 0)
                        {
                            bodyData.Rate = data[0].Rate;
                        }
                    }
                }
                // LTIContent shows the rate rounded to two places only when a Button raised the
                // event; for example, 12.3456 shows as "12.35".
                if (sender is Button)
                {
                    bodyData.LTIContent = Math.Round(bodyData.Rate, 2).ToString();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the product.");
            }
        }
        /// <summary>
        /// Moves keyboard focus to the button as soon as it is loaded.
        /// </summary>
        private void btnLTI_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                (sender as Button).Focus();
            }
        }
        /// <summary>
        /// Event for Non-Inventory check
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxNonInventory_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox non_INV_checkbox = sender as CheckBox;

            // Any CheckBox sender triggers loading of the preferred non-inventory product.
            if (non_INV_checkbox != null)
            {
                GetPreferedNIProduct();
            }
        }

        /// <summary>
        /// Event for retrieval of NI Prefered Product
        /// </summary>
        private void GetPreferedNIProduct()
        {
            // The preferred product id comes back as a string. An empty string means none is
            // configured. A non-numeric value makes Convert.ToInt64 throw.
            string niProdId = _viewModel.lh.GetPreferedNIProductfromGeneralSettings();

            if (!string.IsNullOrEmpty(niProdId))
            {
                if (Convert.ToInt64(niProdId) > 0)
                {
                    PurchaseVouchersBodyData body = new PurchaseVouchersBodyData(_viewModel);

                    body.Product = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(niProdId);
                    body.Qty = 1;
                    // The contra account is reloaded by Id from the database, while executive and
                    // location are copied straight from the header.
                    body.ContraAccount = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    body.Executive = _viewModel._headerData.Executive;
                    body.Location = _viewModel._headerData.Location;

                    // Only a product that loaded with a positive Id replaces the body. The grid is
                    // unbound while the collection is cleared and refilled. The result is the
                    // non-inventory row plus one fresh row carrying the header values.
                    if (body.Product != null && body.Product.Id > 0)
                    {
                        dgBody.ItemsSource = null;
                        _viewModel._bodyDataSource.Clear();

                        _viewModel._bodyDataSource.Add(body);

                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                    }
                }
            }
        }

        /// <summary>
        /// Event to clear the body data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxNonInventory_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking discards every row, including the non-inventory one, and leaves a single
            // fresh row.
            _viewModel._bodyDataSource.Clear();

            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        /// <summary>
        /// Reads the comma-separated GroupId of the first CustomLabel in spWSProduct. For example,
        /// "3,7" becomes [3, 7]. No label, or a blank GroupId, gives an empty list, and a
        /// non-numeric part throws a FormatException.
        /// </summary>
        private List<long> GetParentIdList()
        {
            List<long> lstParentIds = new List<long>();

            string groupId = string.Empty;

            var lblControls = spWSProduct.Children.OfType<CustomLabel>().ToList();

            if (lblControls != null && lblControls.Count > 0)
                groupId = lblControls[0].GroupId;

            if (!string.IsNullOrEmpty(groupId))
            {
                string[] grps = groupId.Split(',');

                if (grps != null && grps.Count() > 0)
                {
                    foreach (var item in grps)
                    {
                        lstParentIds.Add(Convert.ToInt64(item));
                    }
                }
            }

            return lstParentIds;
        }

        /// <summary>
        /// This Code is used to Fill Expiry Date to body grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExpiryDateFill_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // Expiry date overwrites every product row, even rows that already have a date.
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.ExpiryDate = _viewModel._headerData.ExpiryDate; return x; }).ToList();
            }
        }

        /// <summary>
        /// Event to Import From Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Acts on the header's Import value rather than on the checkbox state.
            if (_viewModel._headerData.Import == 1)
            {
                // Body values are cleared and edit mode is turned off before the header fields are
                // moved into the body for importing.
                ClearingAccountsBodyValues();

                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                // Counts the header fields left visible after the import fields are collapsed.
                // That count drives the layout adjustment.
                int visiblityCounter = 0;

                foreach (UIElement element in wpHeader.Children)
                {
                    if (element.Visibility == Visibility.Visible)
                    {
                        visiblityCounter++;
                    }
                }

                SalesScreenConfigurationAdjustmentProcess(visiblityCounter);

                // Makes the GSF and Browse buttons visible once import mode is on.
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Event to Uncheck the Import.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // The whole transaction is reset only when the header's Import value is 0.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        private void DoPendingsProcessForPOAdvance(PendingType pendingType, int menuItemId)
        {
            // Branch, Party and Currency are checked in that order. The first one missing shows a
            // message and stops the process.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper pendingsHelper = new PendingsHelper();

                        // Pending vouchers are filtered by party, branch, menu item, currency and
                        // the voucher date in yyyyMMdd form.
                        var pendingsColl = pendingsHelper.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                        if (pendingsColl.Count > 0)
                        {
                            PendingsWindow pendingsWindow = new PendingsWindow(pendingsColl, pendingType.ToString());
                            pendingsWindow.cwin.ShowDialog();

                            // Closing the window with no voucher selected leaves the voucher
                            // untouched.
                            if (pendingsWindow.SelectedVouchersList.Count > 0)
                            {
                                //For Passing Vouchers

                                XElement pendingVouchersData = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));

                                foreach (string voucherNo in pendingsWindow.SelectedVouchersList)
                                {
                                    XElement voucherData = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo));

                                    pendingVouchersData.Add(voucherData);
                                }

                                //For getting Data

                                XElement xele = pendingsHelper.GetProductsXElementByGivenPendingsXElement(pendingVouchersData, SPName.uspFillProductsForEntryWhenPending, TransType.DC);

                                // headerStatus stays true unless the user declines to clear; it is
                                // passed on to the body filling.
                                bool headerStatus = true;

                                // A count above 1 means the grid holds more than the empty entry
                                // row. In a new entry the user is asked whether to clear. When the
                                // prompt returns false, headerStatus becomes false and data filled
                                // earlier for this pending type is cleared. In edit mode there is
                                // no prompt, but editMode is switched off so the next fetch asks.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        if (!msh.MessageBox(MessageType.Information,
                                            "Do you want to clear the data?", "Yes", "No"))
                                        {
                                            headerStatus = false;
                                            ClearTheFilledPendingData(Convert.ToInt32(pendingType));

                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }

                                // Header, then body, then charges are filled from the same XML.
                                // The grid is rebound afterwards and the footer totals are
                                // recomputed last, from the filled rows.
                                _viewModel.HeaderFillingProcessForPendings(xele, pendingsWindow.SelectedVouchersList.Count);
                                _viewModel.BodyFillingValuesForPendings(xele, headerStatus, pendingType);
                                ChargesDeductionsFillingValues(xele);

                                dgBody.ItemsSource = _viewModel._bodyDataSource;


                                _viewModel.UpdateFooterData();
                            }
                        }
                        else
                        {
                            // The message names the pending type and the selected party so the
                            // user can see which filter found nothing.
                            msh.MessageBox(MessageType.Information,
                            "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }

                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        #endregion
    }
}

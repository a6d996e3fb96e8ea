/*
 * Handles the purchase voucher screen's button and checkbox events that fill, trim or rebuild the
 * rows in `_viewModel._bodyDataSource` using values from `_viewModel._headerData`. Several fill
 * handlers copy one header value into every row whose `Product.Id` is above zero; the two discount
 * handlers first validate the header rate and reset it to zero if it fails. Other handlers rebuild
 * the grid: they drop pending rows, replace all rows with one preferred non-inventory product, or
 * switch the layout into import mode. Sample file generation builds throwaway charges and payments
 * controls only to borrow their grid columns. Because every handler works through the shared view
 * model, the grid must be rebound after its collection is replaced.
 */
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region Grid Population

        /// <summary>
        /// Keeps only rows whose PendingTypeId is 0, rebinds the grid to that filtered set, then
        /// recalculates the footer.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // With one row or none the filter is skipped, so a lone row stays even if its
            // PendingTypeId is not zero. The footer is still recalculated in both cases.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // A new ObservableCollection replaces the old one, so the grid is pointed at it on
                // the next line; otherwise it would keep showing the discarded rows.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<MedicinesPurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
                if (LoginUserOptions.EnableRMA)
                {
                    // Non-editable body fields are set on the new collection only when RMA is
                    // enabled and the screen is in edit mode.
                    if (editMode)
                        abh.SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
                }
            }
            _viewModel.UpdateFooterData();
        }

        #endregion Grid Population

        #region Button Events

        #region Pendings

        private void btnPendingOrdersAdv_Click(object sender, RoutedEventArgs e)
        {
            // Passes the pending type and the menu item id, converted to int, to the shared
            // pending process.
            DoPendingsProcessForPOAdvance(LandevelEnums.PendingType.PendingPOtoPurchaseAdvance, Convert.ToInt32(LandevelEnums.MenuItemId.CreatePurchaseAdvances));
        }

        #endregion Pendings

        #region Document Attachment


        #endregion Document  Attachment

        #region Payment

        private void btnGetReceipts_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion Payment

        #region Generate Sample File

        /// <summary>
        /// The sample file gets three grids in a fixed order: this screen's body grid, then the
        /// charges/deductions body grid, then the payments body grid.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            var chargesDeductions = GetChargesDeductionsUC();
            var payments = GetPaymentsUC();
            var gsh = new GenerateSampleFile();
            var dgList = new List<DataGrid>();
            dgList.Add(dgBody);
            dgList.Add(chargesDeductions.dgBody as DataGrid);
            dgList.Add(payments.dgBody as DataGrid);
            gsh.GenerateSampleFileForTransactionsWithTabs(dgList, "Purchase Vouchers Sample File");
        }

        /// <summary>
        /// Creates a ChargesDeductionsUC with true and appends a "Ref Bill No" text column, 100
        /// wide. The column is bound two-way to RefBillNo and updates on every change, so the
        /// sample file includes that column.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            var chargeUC = new ChargesDeductionsUC(true);
            var column = new DataGridTextColumn();
            column.Header = "Ref Bill No";
            column.Width = 100;
            var refBillNoBinding = new Binding("RefBillNo");
            refBillNoBinding.Mode = BindingMode.TwoWay;
            refBillNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            column.Binding = refBillNoBinding;
            (chargeUC.dgBody as DataGrid).Columns.Add(column);
            return chargeUC;
        }

        /// <summary>
        /// Same steps as GetChargesDeductionsUC, but for a PaymentsUC; the two differ only in the
        /// control they build.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            var paymentUC = new PaymentsUC(true);
            var column = new DataGridTextColumn();
            column.Header = "Ref Bill No";
            column.Width = 100;
            var refBillNoBinding = new Binding("RefBillNo");
            refBillNoBinding.Mode = BindingMode.TwoWay;
            refBillNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            column.Binding = refBillNoBinding;
            (paymentUC.dgBody as DataGrid).Columns.Add(column);
            return paymentUC;
        }

        #endregion Generate Sample File

        #region Browse


        #endregion Browse

        #region Imports


        #endregion Imports

        #region Disc%

        /// <summary>
        /// Copies the header DiscRate to every product row only when IsValidDiscRate passes. The
        /// trailing ToList forces the lazy Select to run; without it no row would change.
        /// </summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscRate; return x; }).ToList();
            }
        }

        /// <summary>
        /// A zero rate returns false, so the rows are left alone. Admin users are checked with
        /// DiscPercValidation; other users must not exceed LoginUserSession._userMaxDiscRate. Any
        /// failure also sets the header rate back to 0. Example: a user maximum of 10 with a header
        /// rate of 12 resets the header to 0 and changes no rows; a header rate of 10 passes.
        /// </summary>
        private bool IsValidDiscRate()
        {
            if (_viewModel._headerData.DiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PrivoLia.PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate))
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
                    if (LoginUserSession._userMaxDiscRate >= _viewModel._headerData.DiscRate)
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
            else
                return false;
        }

        #endregion Disc%

        #region Update

        /// <summary>
        /// Same flow as the Disc% button, but for AddlDiscRate, which is copied to every product
        /// row once validated.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidAddlDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.AddlDiscRate = _viewModel._headerData.AddlDiscRate; return x; }).ToList();
            }
        }

        /// <summary>
        /// Mirrors IsValidDiscRate on AddlDiscRate and checks it against the same per-user maximum.
        /// On failure it resets AddlDiscRate, not DiscRate, to 0.
        /// </summary>
        private bool IsValidAddlDiscRate()
        {
            if (_viewModel._headerData.AddlDiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PrivoLia.PercentageHelper.DiscPercValidation(_viewModel._headerData.AddlDiscRate))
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
                    if (LoginUserSession._userMaxDiscRate >= _viewModel._headerData.AddlDiscRate)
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
            else
                return false;
        }

        #endregion Update

        #region ConsignmentNo

        /// <summary>
        /// Fills row fields from the header, one header field per pass over the rows. Each pass
        /// runs only if its header value is set.
        /// </summary>
        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            // At least one header fill value must be set; otherwise the user gets a message
            // listing them all.
            if ((!string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo)) || (_viewModel._headerData.RatioWithVAT > 0) || (_viewModel._headerData.RatioWithoutVAT > 0) || (_viewModel._headerData.Rack != null && _viewModel._headerData.Rack.Id > 0) || (!string.IsNullOrEmpty(_viewModel._headerData.StyleNo)) || (_viewModel._headerData.DiscAmount > 0) || (_viewModel._headerData.MarginPercentage > 0) || (_viewModel._headerData.SalesDiscPercentage > 0))
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    // ConsignmentNo and StyleNo fill only rows where they are empty, and the
                    // ratios and Rack fill only rows where they are zero. Margin, sales disc and
                    // Disc replace any non-negative row value.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.ConsignmentNo) && !string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo)).Select(x => { x.ConsignmentNo = _viewModel._headerData.ConsignmentNo; return x; }).ToList();
                    // The filter tests RatioWithVAT, but the value is written through
                    // EditRatioWithVAT; the next line works the same way for RatioWithoutVAT.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.RatioWithVAT == 0 && _viewModel._headerData.RatioWithVAT > 0).Select(x => { x.EditRatioWithVAT = _viewModel._headerData.RatioWithVAT; return x; }).ToList();
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.RatioWithoutVAT == 0 && _viewModel._headerData.RatioWithoutVAT > 0).Select(x => { x.EditRatioWithoutVAT = _viewModel._headerData.RatioWithoutVAT; return x; }).ToList();
                    // This dereferences Rack on both the header and each row. The header Rack is
                    // never null, since its setter swaps null for an empty object.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Rack.Id == 0 && _viewModel._headerData.Rack.Id > 0).Select(x => { x.Rack = _viewModel._headerData.Rack; return x; }).ToList();
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.StyleNo) && !string.IsNullOrEmpty(_viewModel._headerData.StyleNo)).Select(x => { x.StyleNo = _viewModel._headerData.StyleNo; return x; }).ToList();
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.MarginPercentage >= 0 && _viewModel._headerData.MarginPercentage > 0).Select(x => { x.MarginPercentage = _viewModel._headerData.MarginPercentage; return x; }).ToList();
                    // The header field is SalesDiscPercentage, while the row field is
                    // SaleDiscPercentage.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.SaleDiscPercentage >= 0 && _viewModel._headerData.SalesDiscPercentage > 0).Select(x => { x.SaleDiscPercentage = _viewModel._headerData.SalesDiscPercentage; return x; }).ToList();
                    // When FQWDA is false, each product row gets the full header DiscAmount. When
                    // it is true, the amount is split by quantity: DiscAmount 100 with row
                    // quantities 3 and 1 gives 75 and 25. The quantity sum covers every row,
                    // including rows without a product.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Disc >= 0 && _viewModel._headerData.DiscAmount > 0).Select(x =>
                    {
                        if (_viewModel._headerData.FQWDA == false)
                        {
                            x.Disc = _viewModel._headerData.DiscAmount;
                        }
                        else if (_viewModel._headerData.FQWDA == true && _viewModel._bodyDataSource.Sum(y => y.Qty) != 0)
                        {
                            // If every row has zero Qty the split is skipped, so nothing is
                            // divided by zero.
                            x.Disc = (_viewModel._headerData.DiscAmount / _viewModel._bodyDataSource.Sum(y => y.Qty)) * x.Qty;
                        }
                        return x;
                    }).ToList();
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please enter Consignment No / Ratio With VAT / Ratio WithOut VAT / Rack / Style No / Disc Amount / Margin % / Sales Disc %");
            }
        }

        #endregion ConsignmentNo

        #region LTI

        /// <summary>
        /// Opens LTIWindowUC for the current row's product and reads its OK state straight after
        /// construction. If OK was clicked and at least one row is selected, the first selected
        /// row's Rate becomes the current row's Rate.
        /// </summary>
        private void btnLTI_Click(object sender, RoutedEventArgs e)
        {
            // CurrentCell.Item is cast with as, so a placeholder or non-row item gives null and
            // leads to the "select the product" message.
            var currentCell = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
            if (currentCell != null && currentCell.Product != null && currentCell.Product.Id > 0)
            {
                var lti = new LTIWindowUC(currentCell.Product);
                if (lti._cwin.OKClicked)
                {
                    if (lti._bodyDataSource != null && lti._bodyDataSource.Count > 0)
                    {
                        var selectedlti = lti._bodyDataSource.Where(x => x.Select).ToList();
                        if (selectedlti != null && selectedlti.Count > 0)
                        {
                            currentCell.Rate = selectedlti[0].Rate;
                        }
                    }
                }
                // LTIContent is refreshed only when a Button raised the event, using Rate rounded
                // to two places, e.g. 12.348 becomes "12.35".
                if (sender is Button)
                {
                    currentCell.LTIContent = Math.Round(currentCell.Rate, 2).ToString();
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please select the product.");
            }
        }

        /// <summary>
        /// Moves keyboard focus to the LTI button once it has loaded.
        /// </summary>
        private void btnLTI_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                (sender as Button).Focus();
            }
        }

        #endregion LTI

        #endregion Button Events

        #region NonInventory


        /// <summary>
        /// Reads the preferred non-inventory product id from general settings; a non-numeric value
        /// makes Convert.ToInt64 throw. For a positive id with a product found, all rows are
        /// replaced by one row with Qty 1 plus the header's contra account, executive and location,
        /// followed by the usual blank row.
        /// </summary>
        private void GetPreferedNIProduct()
        {
            var productId = _viewModel.lh.GetPreferedNIProductfromGeneralSettings();
            if (!string.IsNullOrEmpty(productId))
            {
                if (Convert.ToInt64(productId) > 0)
                {
                    var newRow = new MedicinesPurchaseVouchersBodyData(_viewModel);
                    newRow.Product = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(productId);
                    newRow.Qty = 1;
                    newRow.ContraAccount = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    newRow.Executive = _viewModel._headerData.Executive;
                    newRow.Location = _viewModel._headerData.Location;
                    if (newRow.Product != null && newRow.Product.Id > 0)
                    {
                        // The grid is detached while the collection is cleared and refilled, then
                        // reattached to the same collection.
                        dgBody.ItemsSource = null;
                        _viewModel._bodyDataSource.Clear();
                        _viewModel._bodyDataSource.Add(newRow);
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                    }
                }
            }
        }

        /// <summary>
        /// Unchecking non-inventory discards every row and leaves only the blank row that the view
        /// model adds.
        /// </summary>
        private void chbxNonInventory_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._bodyDataSource.Clear();
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        #endregion NonInventory

        #region ParentId

        /// <summary>
        /// Reads GroupId from the first CustomLabel in spWSProduct, splits it on commas and
        /// converts each part to long, e.g. "12,40" gives [12, 40]. No label or an empty GroupId
        /// gives an empty list; an empty part such as in "12,,40" throws.
        /// </summary>
        private List<long> GetParentIdList()
        {
            var parentIdList = new List<long>();
            string groupId = string.Empty;
            var labelList = spWSProduct.Children.OfType<CustomLabel>().ToList();
            if (labelList != null && labelList.Count > 0)
                groupId = labelList[0].GroupId;
            if (!string.IsNullOrEmpty(groupId))
            {
                var stringList = groupId.Split(',');
                if (stringList != null && stringList.Count() > 0)
                {
                    foreach (var item in stringList)
                    {
                        parentIdList.Add(Convert.ToInt64(item));
                    }
                }
            }
            return parentIdList;
        }

        #endregion ParentId

        #region Expiry Date

        /// <summary>
        /// Copies the header ExpiryDate into every product row, overwriting dates already set on
        /// those rows.
        /// </summary>
        private void btnExpiryDateFill_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.ExpiryDate = _viewModel._headerData.ExpiryDate; return x; }).ToList();
            }
        }

        #endregion Expiry Date

        #region Import

        /// <summary>
        /// Acts only when the header Import value is 1. It clears the accounts body, leaves edit
        /// mode, reconfigures labels, moves header fields into the body, and collapses those fields
        /// in the header. It then sizes the layout from the count of header fields still visible
        /// and shows the sample file and browse buttons.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int noOfVisibleHeaderFields = 0;
                // Counting happens after the header fields are collapsed, so the count passed to
                // the layout adjustment reflects the import layout.
                foreach (var item in wpHeader.Children)
                {
                    if ((item as UIElement).Visibility == Visibility.Visible)
                    {
                        noOfVisibleHeaderFields++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(noOfVisibleHeaderFields);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Unchecking refreshes the whole transaction, but only when the header Import value is 0.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        #endregion Import
    }
}

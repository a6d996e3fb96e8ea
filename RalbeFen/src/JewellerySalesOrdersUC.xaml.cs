/*
 * Lets the user pick jewellery stock from a modal search dialog and turns the chosen rows into new
 * lines of the sales body grid. SearchPanel needs a storage bin on the header first. It then reads
 * the search rows, skips any that fail the expiry check or already have a matching body line, and
 * copies the rest into new body objects. After each add, GetBorderRowFocus selects only that line
 * and ShowingFocusOnRecentlyAddedProduct focuses it. When a batch finishes, the method clears the
 * search grid and calls itself again, so the dialog keeps reopening until the user closes it
 * without confirming or confirms with nothing picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using System.Timers;
using TalleTor.Helpers;
using TalleTor.Rules;
using BrivaVio;
using System.Windows.Threading;
using TalleTor.Constants;
using Windows=System.Windows;
using RalbeFen.Helpers;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using DevExpress.Xpf.Grid;
using TalleTor.LandevelEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class JewellerySalesOrdersUC : System.Windows.Controls.UserControl,ITransaction
    {
        private void SearchPanel()
        {
            // Any exception in the flow, including in reopened dialogs, is written to the error
            // log and not shown to the user.
            try{
            // The bin id is passed to the search panel, so a missing bin or an id of zero or less
            // stops the search before the dialog opens.
            if ((_viewModel._headerData.StorageBin != null) && _viewModel._headerData.StorageBin.Id > 0)
            {
                // The search panel is scoped by bin, price list and the header date string, so it
                // only offers stock for the current header.
                SearchPanelJewllary searchPanel = new SearchPanelJewllary(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                CustomWindow Obj = new CustomWindow(searchPanel, "Add", "Close", "jewellerySearch Panel");
                Obj.Width = 1300;
                Obj.Height = 520;
                Obj.ShowDialog();
                // Rows are taken only when the user confirms with the dialog's Add button, which
                // sets OKClicked; closing the dialog leaves the body untouched.
                if (Obj.OKClicked == true)
                {
                    // Only rows where the user entered a positive issued quantity are processed;
                    // rows with zero or negative quantity are dropped here.
                    List<JewellerySearchPanelBodyData> _jewellerysearchPanelList = searchPanel._jewellerysearchPanelList.Where(x => x.QtyIssued > 0).ToList();

                    if (_jewellerysearchPanelList != null && _jewellerysearchPanelList.Count > 0)
                    {
                        foreach (JewellerySearchPanelBodyData _row in _jewellerysearchPanelList)
                        {
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }

                            // A true result means the product and expiry date pass the expiry
                            // rule; otherwise the row is skipped with an error message.
                            if (_viewModel.DoNotAllowExpiryStockForSearchPanel(_row.Product.Id, _row.ExpiryDate) == true)
                            {
                                List<JewellerySalesInvoicesBodyData> data = new List<JewellerySalesInvoicesBodyData>();

                                // With the SM, garments or footwear options on, a body line counts
                                // as a duplicate only if pricing, margin, discount and expiry date
                                // also match. Otherwise product, barcode, colour, size, rack and
                                // style number are enough. Barcode and style number are compared
                                // without regard to case.
                                if ((LoginUserOptions.EnableSM == true || LoginUserOptions.EnableGarments == true || LoginUserOptions.EnableFootwear == true) == true)
                                {
                                    data = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_row.Product.Id) &&
                                           x.Barcode.ToLower().Equals(_row.LineInfo.ToLower()) &&
                                           x.Color.Id.Equals(_row.Color.Id) &&
                                           x.Size.Id.Equals(_row.Size.Id)
                                           && x.MRP.Equals(_row.MRP)
                                           && x.PRate.Equals(_row.PRate)
                                           && x.SalesRate.Equals(_row.SalesRate)
                                           && x.ExpiryDate.Date.Equals(_row.ExpiryDate.Date)
                                           && x.MarginPercentage.Equals(_row.MarginPercentage)
                                           && x.SaleDiscPercentage.Equals(_row.SaleDiscPercentage)
                                           && x.Rack.Id.Equals(_row.Rack.Id)
                                           && x.StyleNo.ToLower().Equals(_row.StyleNo.ToLower())).ToList<JewellerySalesInvoicesBodyData>();
                                }
                                else
                                {
                                    data = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_row.Product.Id) &&
                                                x.Barcode.ToLower().Equals(_row.LineInfo.ToLower()) &&
                                                x.Color.Id.Equals(_row.Color.Id) &&
                                                x.Size.Id.Equals(_row.Size.Id) && x.Rack.Id.Equals(_row.Rack.Id)
                                                && x.StyleNo.ToLower().Equals(_row.StyleNo.ToLower())).ToList<JewellerySalesInvoicesBodyData>();
                                }


                                // A search row that already has a matching body line is skipped
                                // silently, so picking the same stock twice adds no second line.
                                if (data != null && data.Count > 0)
                                {
                                    continue;
                                }

                                string _uPLUG = string.Empty;

                                JewellerySalesInvoicesBodyData jewelleryBodyData = new JewellerySalesInvoicesBodyData(_viewModel);

                                // The product is reloaded from master data by its id rather than
                                // taken from the search row object.
                                jewelleryBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(_row.Product.Id.ToString());
                                jewelleryBodyData.ConsignmentNo = _row.ConsignmentNo;
                                jewelleryBodyData.Brand = _row.Brand;
                                jewelleryBodyData.Category = _row.Category;
                                jewelleryBodyData.SubCategory = _row.SubCategory;
                                jewelleryBodyData.Type = _row.Type;
                                jewelleryBodyData.SubType = _row.SubType;
                                jewelleryBodyData.Style = _row.Style;
                                jewelleryBodyData.Variant = _row.Variant;
                                jewelleryBodyData.PartNo2 = _row.PartNo2;
                                jewelleryBodyData.ExpiryDate = _row.ExpiryDate;
                                jewelleryBodyData.ExpiryDateString = _row.ExpiryDateAsddMMyyyy;

                                // Quantity is capped by stock only when negative stock is
                                // disallowed. For example, with 3 available and 5 issued, the line
                                // gets 3 if negative stock is disallowed and 5 if it is allowed;
                                // with 5 available it gets 5 either way.
                                if (_row.AvailableQty >= _row.QtyIssued)
                                    jewelleryBodyData.Qty = _row.QtyIssued;
                                else
                                {
                                    if (LoginUserOptions.DoNotAllowNegativeStock ==false)                                    
                                    {
                                        jewelleryBodyData.Qty = _row.QtyIssued;
                                    }
                                    else
                                    {
                                        jewelleryBodyData.Qty = _row.AvailableQty;
                                    }
                                }
                                jewelleryBodyData.Gold = _row.Gold;
                                jewelleryBodyData.WastagePercentage = _row.WastagePercentage;
                                jewelleryBodyData.WastageGrams = _row.WastageGrams;
                                jewelleryBodyData.MarginPercentage = _row.MarginPercentage;
                                jewelleryBodyData.SalesRate = _row.SRate;
                                jewelleryBodyData.Size = _row.Size;
                                jewelleryBodyData.Color = _row.Color;
                                jewelleryBodyData.Barcode = _row.LineInfo;
                                jewelleryBodyData.StonesWeight = _row.StonesWeight;
                                jewelleryBodyData.StonesCharges = _row.StonesCharges;
                                jewelleryBodyData.RawWeight = _row.Weight;
                                jewelleryBodyData.StoneCarat = _row.Carat;
                                jewelleryBodyData.GrossMinusDisc = _row.GivenPercentage;

                                // Currency is looked up by the row's currency id. An id of 0 means
                                // none was found, and the next check falls back to the header
                                // currency when negative stock is allowed and SM is enabled.
                                jewelleryBodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(_row.CurrencyId.ToString());

                                if (jewelleryBodyData.Currency.Id == 0 && LoginUserOptions.DoNotAllowNegativeStock == false && LoginUserOptions.EnableSM == true)
                                {
                                    jewelleryBodyData.Currency = _viewModel._headerData.Currency;
                                }

                                jewelleryBodyData.ExchangeRate = _row.ExchangeRate;
                                jewelleryBodyData.MakingCharges = _row.MakingCharges;

                                jewelleryBodyData.Rack = _row.Rack;

                                jewelleryBodyData.StyleNo = _row.StyleNo;

                                jewelleryBodyData.UPLUG = _row.UPLUG;

                                // Balance is read for this product at the header's branch,
                                // location and bin, so those header values must be set before rows
                                // are added.
                                jewelleryBodyData.Balance = jewelleryBodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, jewelleryBodyData.Product);

                                _viewModel._bodyDataSource.Add(jewelleryBodyData);

                                // IndexOf locates the line just added. It is used first to select
                                // that row alone and then to move focus to its first editable
                                // cell.
                                GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(jewelleryBodyData));
                                ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(jewelleryBodyData));
                            }
                            else
                            {
                                // This error is raised once for each expired row, so picking
                                // several expired items shows several messages.
                                msh.MessageBox(MessageType.Error, "Expired products should not be allowed.");
                            }
                        }

                        // The search grid's source is cleared before the dialog reopens, and
                        // duplicates in the body are handled before the next round.
                        searchPanel.dynamicReport.dgReport.ItemsSource = null;
                        _viewModel.DoNotAllowDuplicateProductsInSales();
                        SearchPanel();
                    }
                }
                // Runs after the dialog closes. Because of the recursive reopen, it also runs once
                // as each nested call returns.
                ch.ControlFocusApplying(wpHeader);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Bin.");
                // Focus moves to the bin combo so the user can fix the missing bin and try again.
                comboStorageBin.Focus();
            }
            }catch(Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }       
        /// <summary>
        /// Makes the row at index the only selected row in dgBody. It does nothing when the body is
        /// empty, and rows for which the helper returns null are skipped.
        /// </summary>
        private void GetBorderRowFocus(int index)
        {
            DataGridRow dataGridRow = null;

            var cell = dgBody.CurrentCell;

            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                var rowIndex = index;

                // A negative index leaves every row unselected, because the loop below then
                // deselects all rows.
                if (rowIndex >= 0 && dgBody.ItemsSource != null)
                {
                    dataGridRow = DataGridHelper.GetRow(dgBody, rowIndex);

                    if (dataGridRow != null)
                    {
                        dataGridRow.IsSelected = true;
                    }
                }

                // Each line's position is looked up with IndexOf, so the work grows with the
                // square of the number of lines.
                foreach (var dataGridRowIndex in _viewModel._bodyDataSource)
                {
                    if (_viewModel._bodyDataSource.IndexOf(dataGridRowIndex) != rowIndex)
                    {
                        dataGridRow = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(dataGridRowIndex));

                        if (dataGridRow != null)
                        {
                            dataGridRow.IsSelected = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Focuses the cell in the first visible, editable column of the given row and scrolls it
        /// into view. Errors are shown as a warning instead of being logged.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (dgBody != null)
                {
                    UserControl uc = new UserControl();

                    int With = 0;

                    // Reading Columns[0] throws when the grid has no columns, and the catch below
                    // reports that as a warning.
                    DataGridColumn Column = dgBody.Columns[0];

                    // The loop stops at the first column that is visible and not read-only; With
                    // then holds that column's position.
                    for (With = 0; With < dgBody.Columns.Count; With++)
                    {
                        Column = dgBody.Columns[With];

                        if (Column != null)
                            if ((Column.Visibility == Visibility.Visible == true) == true && Column.IsReadOnly == false)
                                break;
                    }

                    var RowIndex = index;

                    DataGridCell dataGridCell = DataGridHelper.GetCell(dgBody, RowIndex, With);

                    if (dataGridCell != null)
                    {
                        dataGridCell.Focus();

                        if (dgBody.CurrentItem != null)
                            if (dgBody.CurrentColumn != null)
                            {
                                // The scroll viewer is nudged to offset 1 before the grid scrolls
                                // to the current item and column.
                                svDataGrid.ScrollToVerticalOffset(1);

                                dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                            }
                    }
                    // Keyboard focus ends on the serial number box, so the cell focus above only
                    // positions the grid's current cell and scroll.
                    txtSerialNo.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warn, ex.Message);
            }
        }
    }
}

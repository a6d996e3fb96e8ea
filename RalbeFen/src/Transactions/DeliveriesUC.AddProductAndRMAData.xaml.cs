/*
 * Adds scanned or chosen products to the body rows of the deliveries screen, merging a repeat scan
 * into a matching row or filling in the last row of _viewModel._bodyDataSource.
 * AddProductDatatoDataGrid works from the product selected in _viewModel._headerData.
 * AddRMADatatoDataGrid works from the attributes of an XElement. After the quantity changes, both
 * call ApplySchemesAndOffersForFreeProducts, then the discount, quantity-discount and combo scheme
 * methods. When they fill a row and no free products were bound, they append a fresh row through
 * AddNewRowToTheDataGridWithHeaderMstValues. The file also builds a negative-balance list dialog,
 * moves focus on Enter, checks user-defined required fields and asks for a quantity for one
 * barcode type.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using TalleTor.Constants;
using GarlaRex;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using PrivoLia;
using System.Windows.Resources;
using TalleTor.DataModel;
using GarlaRex.ControlFactory.CustomControls;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for DeliveriesUC.xaml
    /// </summary>
    public partial class DeliveriesUC : UserControl, ITransaction, ITransEInv
    {
        #region Internal Constants
        /// <summary>
        /// Builds a dialog with the label text on top and a numbered, read-only Product/Description
        /// grid below, bound to negativeBalancesList. The dialog is stored in the shared win field
        /// and not returned, so a caller reads it from win after this method.
        /// </summary>
        private void NegativeBalancesListWindow(List<NegativeBalancesData> negativeBalancesList, string labelContent, string okTitle, string cancelTitle, string winTitle)
        {
            // The label sits in a horizontal StackPanel that fills the top grid row.
            StackPanel SP = new StackPanel();
            SP.Orientation = Orientation.Horizontal;
            Label lbl = new Label();
            lbl.Content = labelContent;
            lbl.Height = 50;
            lbl.Width = 350;
            lbl.FontSize = 14;
            SP.Children.Add(lbl);

            // Every user edit of the grid's shape is turned off (adding, deleting, reordering,
            // resizing and sorting), and selection is by cell. The list therefore shows exactly
            // the items passed in, in their given order.
            EntryDataGrid dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            // Each row's header gets a 1-based number as it loads; see dg_LoadingRow.
            dg.LoadingRow += (dg_LoadingRow);
            EntryDataGridTextColumn firstColumn = new EntryDataGridTextColumn();
            firstColumn.Header = "Product";
            firstColumn.Width = 200;
            firstColumn.IsReadOnly = true;
            // The column reads the Product property of each NegativeBalancesData item; the column
            // is read-only, so the two-way mode has no path to write back from the grid.
            Binding inundationBinding = new Binding("Product");
            inundationBinding.Mode = BindingMode.TwoWay;
            inundationBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            firstColumn.Binding = inundationBinding;
            EntryDataGridTextColumn secondColumn = new EntryDataGridTextColumn();
            secondColumn.Header = "Description";
            secondColumn.Width = 200;
            secondColumn.IsReadOnly = true;
            // The second column reads the Description property of each item in the same way.
            Binding inundProp = new Binding("Description");
            inundProp.Mode = BindingMode.TwoWay;
            inundProp.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            secondColumn.Binding = inundProp;
            dg.Columns.Add(firstColumn);
            dg.Columns.Add(secondColumn);
            dg.ItemsSource = negativeBalancesList;

            // The two star rows split the height 0.25 to 0.75, so the label row takes a quarter of
            // the space the dialog gives the grid. The StackPanel stays in row 0 by default.
            Grid gr = new Grid();
            RowDefinition rdl = new RowDefinition();
            rdl.Height = new GridLength(0.25, GridUnitType.Star);
            RowDefinition rg = new RowDefinition();
            rg.Height = new GridLength(0.75, GridUnitType.Star);
            gr.RowDefinitions.Add(rdl);
            gr.RowDefinitions.Add(rg);   
            gr.Children.Add(SP);
            gr.Children.Add(dg);
            // Only the DataGrid needs an explicit row; without this call both children would
            // overlap in row 0.
            Grid.SetRow(dg, 1);
            // The size is set on the window after construction, fixing it at 550 wide by 350 high.
            win = new CustomWindow(gr, okTitle, cancelTitle, winTitle);
            win.Height = 350;
            win.Width = 550;
        }
        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1", the second "2", and so on.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        /// <summary>
        /// On Enter, focus moves to the serial number box if it is enabled and visible, otherwise
        /// to the product combo under the same test, and otherwise to the Add button. Other keys
        /// are ignored.
        /// </summary>
        private void comboSerialNoExecutive_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (txtSerialNo.IsEnabled && spSerialNo.Visibility == Visibility.Visible)
                {
                    txtSerialNo.Focus();
                }
                else if (comboWSProduct.IsEnabled && comboWSProduct.Visibility == Visibility.Visible)
                {
                    comboWSProduct.Focus();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// Walks the user-defined required field list and returns false after a message on the
        /// first failure. Only the "SExecutive" entry is checked; any other name passes, and an
        /// empty list returns true.
        /// </summary>
        public bool DoArticleUserDefinedRequiredValidation()
        {
            if (_viewModel._articleUserDefinedRequiredList.Count > 0)
            {
                foreach (string str in _viewModel._articleUserDefinedRequiredList)
                {
                    switch (str)
                    {
                        // An executive Id of 0 counts as not entered. SExecutive is read without a
                        // null check, so it must be set whenever "SExecutive" is in the list.
                        case ("SExecutive"): if (_viewModel._headerData.SExecutive.Id == 0) { msh.MessageBox(MessageType.Information, "Please enter the required field."); return false; }
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Adds one unit of the header's selected product. If a row with that product in its base
        /// unit exists, the first such row is incremented; otherwise the last body row is filled.
        /// The header product is cleared at the end in every case.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            bool ApplyProduct = false;
            string PosNarration5 = string.Empty;
            bool isFreeProductBinded = false;
            // Matches on product Id and on the base unit of the header product, so a row holding
            // the same product in another unit is not merged. The header Product must be non-null
            // here.
            List<SalesInvoicesBodyData> salesInvBody = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._headerData.Product.Id) && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Product.Id).BaseUnit.Id)).ToList();
            if (salesInvBody != null && salesInvBody.Count > 0)
            {
                // The header executive is copied only when one with a positive Id is chosen;
                // otherwise the row keeps its existing executive.
                if (_viewModel._headerData.SExecutive != null && _viewModel._headerData.SExecutive.Id > 0)
                {
                    salesInvBody[0].Executive = _viewModel._headerData.SExecutive;
                }
                // The quantity change happens between clearing isSchemeApply and setting it back
                // to true; keep any new quantity edits inside that bracket.
                salesInvBody[0].isSchemeApply = false;

                // Executive sales returns count scans in AcceptedQty and other menus in Qty. For
                // example, a row with Qty 2 becomes 3.
                if (_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.EXECUTIVE_SALES_RETURNS)))
                    salesInvBody[0].AcceptedQty = salesInvBody[0].AcceptedQty + (decimal)1;
                else
                    salesInvBody[0].Qty = salesInvBody[0].Qty + (decimal)1;

                salesInvBody[0].isSchemeApply = true;

                // Return balance is looked up for the header storage bin. Stock balance uses
                // branch, location and bin, plus PendingRaisedQty: a looked-up balance of 10 with
                // 2 pending gives 10 + 2 = 12.
                salesInvBody[0].ReturnBalance = salesInvBody[0].GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, salesInvBody[0].Product);
                salesInvBody[0].Balance = salesInvBody[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, salesInvBody[0].Product) + salesInvBody[0].PendingRaisedQty;

                // Scheme lookup for a merged row passes 0 as the second argument; the new-row path
                // in AddRMADatatoDataGrid passes 1. When it returns false, the quantity and
                // balance changes above still stand, but no schemes are applied.
                if(ApplySchemesAndOffersForFreeProducts(salesInvBody[0].Product.Id,0,out ApplyProduct,_viewModel._headerData.SerialNo,out PosNarration5))
                {
                    // Gift quantity is taken from the free products control only when a product
                    // offer applies and gifts are listed. FillingFreeProductsDataToBody gets false
                    // on this merge path.
                    if (ApplyProduct && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                    {
                        salesInvBody[0].GivenFreeQty = freePrUC._giftData.Qty; FillingFreeProductsDataToBody(false);
                    }
                    // The three scheme passes run in this order (discount, quantity-based
                    // discount, combo), each on the same row.
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                    {
                        _viewModel.ApplyDiscSchemes(salesInvBody[0]);
                        _viewModel.ApplyQtyBaseDiscSchemes(salesInvBody[0]);
                        _viewModel.ApplyComboSchemes(salesInvBody[0]);
                    }
                    // Narration5 is replaced only when product-wise schemes are enabled and the
                    // scheme call returned a non-empty narration.
                    if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(PosNarration5)) salesInvBody[0].Narration5 = PosNarration5;
                }
            }
            else
            {
                // With no matching row, the last body row is used; an empty body list makes this
                // index -1 and throws.
                SalesInvoicesBodyData bodyRow = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                // Only a last row whose Product is non-null is filled; otherwise nothing is added
                // and only the header product is cleared below.
                if (bodyRow.Product != null)
                {
                    bodyRow.Product = _viewModel._headerData.Product;
                    if (_viewModel._headerData.SExecutive != null && _viewModel._headerData.SExecutive.Id > 0)
                    {
                        bodyRow.Executive = _viewModel._headerData.SExecutive;
                    }
                    bodyRow.isSchemeApply = false;

                    if (_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.EXECUTIVE_SALES_RETURNS)))
                        bodyRow.AcceptedQty = bodyRow.AcceptedQty + (decimal)1;
                    else
                        bodyRow.Qty = (decimal)1;

                    bodyRow.isSchemeApply = true;

                    bodyRow.ReturnBalance = bodyRow.GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, bodyRow.Product);
                    // Unlike the merge branch, Balance here does not add PendingRaisedQty.
                    bodyRow.Balance = bodyRow.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyRow.Product);

                    if (ApplySchemesAndOffersForFreeProducts(bodyRow.Product.Id, 0, out ApplyProduct, _viewModel._headerData.SerialNo, out PosNarration5))
                    {
                        if (ApplyProduct && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                        {
                            // FillingFreeProductsDataToBody gets true on this path, and the flag
                            // set here stops the extra empty row below.
                            bodyRow.GivenFreeQty = freePrUC._giftData.Qty; FillingFreeProductsDataToBody(true); isFreeProductBinded = true;
                        }
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel.ApplyDiscSchemes(bodyRow);
                            _viewModel.ApplyQtyBaseDiscSchemes(bodyRow);
                            _viewModel.ApplyComboSchemes(bodyRow);
                        }
                        if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(PosNarration5)) bodyRow.Narration5 = PosNarration5;
                    }
                    // A fresh row with header master values is appended only when free products
                    // were not bound in this call.
                    if (!isFreeProductBinded)
                    {
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    }
                }
            }

            // Clearing the header product makes the next selection or scan start from an empty
            // product.
            _viewModel._headerData.Product = null;
        }
        /// <summary>
        /// Adds or merges one line from an XElement whose attributes carry barcode, product, unit,
        /// quantity, rates and optional master Ids. Any exception, including an empty body list or
        /// a malformed or missing attribute, ends in an error message. Changes made before the
        /// failure stay in place.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                bool isFreeProductBinded = false;
                // The last body row is the one filled when no existing line matches.
                SalesInvoicesBodyData bodyRow = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                if (bodyRow != null)
                {
                    CommonMstData productData = new CommonMstData();
                    CommonMstData unitData = new CommonMstData();
                    decimal QTY = 0;
                    // The barcode is written to the last row's LineInfo before matching, so it is
                    // set there even when the scan later merges into another row or stops on a
                    // zero quantity.
                    if (xele.Attribute("Barcode") != null)
                        bodyRow.LineInfo = xele.Attribute("Barcode").Value;
                    // Product and unit default to new CommonMstData objects when their attributes
                    // are absent. When both UnitId and Unit are present, the lookup by Unit name
                    // runs last and wins.
                    if (xele.Attribute("ProductId") != null)
                        productData = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null)
                        unitData = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unitData = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // Base unit data for the product supplies both the fallback unit and the
                    // barcode type in IsSerialNoProduct used below.
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productData.Id);
                    // A unit that did not resolve to a non-zero Id falls back to the product's
                    // base unit.
                    if (unitData.Id == 0)
                        unitData = mstBaseUnitData.BaseUnit;

                    decimal totalGivenQty = 0;
                    // The Qty attribute is the total quantity given, used as the limit for the
                    // quantity window and for the merge check below.
                    if (xele.Attribute("Qty") != null)
                        totalGivenQty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                    // With garments enabled and that barcode type, the user is asked for a
                    // quantity capped by totalGivenQty. Every other case adds exactly 1.
                    if (LoginUserOptions.EnableGarments && mstBaseUnitData.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.NoINStockBarcode)))
                        QTY = QtyWindowForTonBarcodes(totalGivenQty, 1);
                    else
                        QTY = 1;
                    // A zero quantity, which the window returns on cancel, ends the method without
                    // touching any row beyond LineInfo.
                    if (QTY == 0) return;

                    decimal schemeQty = 0;
                    decimal schemeDiscRate = 0;
                    // Scheme quantity and scheme rate default to 0 when absent; a zero rate never
                    // changes the line rate below.
                    if (xele.Attribute("SchemeQty") != null)
                        schemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                    if (xele.Attribute("SchemeDiscRate") != null)
                        schemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);

                    // A product that did not resolve to a positive Id adds nothing.
                    if (productData.Id > 0)
                    {
                        List<SalesInvoicesBodyData> SalesInvoicesBodyExistingData = new List<SalesInvoicesBodyData>();
                        // With SM, garments or footwear and a barcode type that passes validation,
                        // a line merges only if its rates, MRP, expiry date, margin and discount
                        // also match. Otherwise barcode, unit, colour, size, rack, style and UPLUG
                        // are enough. These attributes are read without null checks, so each one
                        // must be present on the element, except ColorId, SizeId, RackId, StyleNo
                        // and UPLUG, which match any line when missing.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && _viewModel.bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                        {
                            SalesInvoicesBodyExistingData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productData.Id)
                                        && x.Unit.Id.Equals(unitData.Id) &&
                                        x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                        x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                                        x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                        x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                                        x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                                        x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                                        x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                                        (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                        (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                        (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                        (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                        (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))).ToList();
                        }
                        else
                        {
                            SalesInvoicesBodyExistingData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productData.Id)
                                   && x.Unit.Id.Equals(unitData.Id) &&
                                   x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                   (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                   (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                   (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                   (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                   (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))).ToList();
                        }

                        // Only the first matching line is updated when several match.
                        if (SalesInvoicesBodyExistingData != null && SalesInvoicesBodyExistingData.Count > 0)
                        {
                            // For barcode types other than 0, manufacturing and master, with
                            // negative stock disallowed, a scan that would push the line past the
                            // given Qty is refused. For example, line Qty 2 plus QTY 1 against Qty
                            // attribute 2 gives 3 > 2, so it is refused. The scheme step below
                            // still runs after the message.
                            if (!mstBaseUnitData.IsSerialNoProduct.Equals(0) && !mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.MANUFACTURINGBARCODE)) && !mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.MASTERBARCODE)) && (SalesInvoicesBodyExistingData[0].Qty + QTY) > Convert.ToDecimal(xele.Attribute("Qty").Value) && LoginUserOptions.DoNotAllowNegativeStock)
                            {
                                msh.MessageBox(MessageType.Information, "Already scanned or Qty exceeded.");
                            }
                            else
                            {
                                SalesInvoicesBodyExistingData[0].isSchemeApply = false;
                                // Here Qty always grows, and AcceptedQty grows too for executive
                                // sales returns; the header-product path changes only one of them.
                                SalesInvoicesBodyExistingData[0].Qty = SalesInvoicesBodyExistingData[0].Qty + QTY;
                                if (_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.EXECUTIVE_SALES_RETURNS)))
                                    SalesInvoicesBodyExistingData[0].AcceptedQty = SalesInvoicesBodyExistingData[0].AcceptedQty + QTY;
                                SalesInvoicesBodyExistingData[0].isSchemeApply = true;

                                // PendingRaisedQty is added to the balance only when the current
                                // storage bin equals the header EditBinId.
                                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                                    SalesInvoicesBodyExistingData[0].Balance = SalesInvoicesBodyExistingData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, SalesInvoicesBodyExistingData[0].Product) + SalesInvoicesBodyExistingData[0].PendingRaisedQty;
                                else
                                    SalesInvoicesBodyExistingData[0].Balance = SalesInvoicesBodyExistingData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, SalesInvoicesBodyExistingData[0].Product);
                            }

                            bool IsApplyProduct = false;
                            string narration5 = string.Empty;
                            if (ApplySchemesAndOffersForFreeProducts(SalesInvoicesBodyExistingData[0].Product.Id, 0, out IsApplyProduct, _viewModel._headerData.SerialNo, out narration5))
                            {
                                // The balance is recomputed by the same bin rule and overwrites
                                // the value set above, so this assignment decides the final
                                // Balance when schemes apply.
                                SalesInvoicesBodyExistingData[0].Balance = SalesInvoicesBodyExistingData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, SalesInvoicesBodyExistingData[0].Product);
                                if (_viewModel._headerData.StorageBin.Id.Equals(_viewModel._headerData.EditBinId))
                                    SalesInvoicesBodyExistingData[0].Balance = SalesInvoicesBodyExistingData[0].Balance + SalesInvoicesBodyExistingData[0].PendingRaisedQty;
                                // The header discount rate is recomputed from the discount
                                // structure before the line's schemes run.
                                _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                if (IsApplyProduct)
                                {
                                    if (freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                    {
                                        // On a merge the gift quantity accumulates onto
                                        // GivenFreeQty, while a newly filled row takes the gift
                                        // quantity as is.
                                        SalesInvoicesBodyExistingData[0].GivenFreeQty = SalesInvoicesBodyExistingData[0].GivenFreeQty + freePrUC._giftData.Qty; FillingFreeProductsDataToBody(false);
                                    }
                                }
                                if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(narration5)) SalesInvoicesBodyExistingData[0].Narration5 = narration5;
                                // The scheme rate becomes the line rate once the quantity reaches
                                // the scheme quantity. With SchemeQty 3 and rate 90, the third
                                // scan sets Rate to 90, and the second leaves the rate unchanged.
                                if (schemeDiscRate > 0 && SalesInvoicesBodyExistingData[0].Qty >= schemeQty) SalesInvoicesBodyExistingData[0].Rate = schemeDiscRate;
                                SalesInvoicesBodyExistingData[0].SchemeQty = schemeQty;
                                SalesInvoicesBodyExistingData[0].BSchemeDiscRate = schemeDiscRate;
                                _viewModel.ApplyDiscSchemes(SalesInvoicesBodyExistingData[0]);
                                _viewModel.ApplyQtyBaseDiscSchemes(SalesInvoicesBodyExistingData[0]);
                                _viewModel.ApplyComboSchemes(SalesInvoicesBodyExistingData[0]);

                                // Footer totals are refreshed and the header serial number cleared
                                // only when the scheme call returned true.
                                _viewModel.UpdateFooterData();
                                _viewModel._headerData.SerialNo = string.Empty;
                            }
                        }
                        else
                        {
                            // The product is assigned before the scheme check, so if that check
                            // returns false the row keeps the product but none of the other
                            // attributes or the quantity.
                            bodyRow.Product = productData;
                            bool IsApplyProduct = false;
                            string narration5 = string.Empty;
                            // New lines pass 1 as the second argument to the scheme lookup, where
                            // merged lines pass 0.
                            if (ApplySchemesAndOffersForFreeProducts(bodyRow.Product.Id, 1, out IsApplyProduct, _viewModel._headerData.SerialNo, out narration5))
                            {
                                // All fields are filled while isSchemeApply is false; it is set
                                // back to true only after the rate, balance and scheme values are
                                // in place.
                                bodyRow.isSchemeApply = false;
                                bodyRow.Product = productData;
                                // Each optional master Id is looked up and set only when its
                                // attribute is present, so missing ones leave the row's current
                                // values.
                                if (xele.Attribute("ColorId") != null)
                                    bodyRow.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);

                                if (xele.Attribute("SizeId") != null)
                                    bodyRow.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                                if (xele.Attribute("BrandId") != null)
                                    bodyRow.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);

                                if (xele.Attribute("CategoryId") != null)
                                    bodyRow.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);

                                if (xele.Attribute("SubCategoryId") != null)
                                    bodyRow.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                                if (xele.Attribute("TypeId") != null)
                                    bodyRow.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);

                                if (xele.Attribute("SubTypeId") != null)
                                    bodyRow.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);

                                if (xele.Attribute("StyleId") != null)
                                    bodyRow.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);

                                if (xele.Attribute("VariantId") != null)
                                    bodyRow.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);


                                // SDiscRate feeds both DiscRate and SaleDiscPercentage, the field
                                // the merge filter compares against.
                                if (xele.Attribute("MarginRate") != null)
                                    bodyRow.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                if (xele.Attribute("SDiscRate") != null)
                                {
                                    bodyRow.DiscRate = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                    bodyRow.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                }


                                if (xele.Attribute("ConsignmentNo") != null)
                                    bodyRow.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                if (xele.Attribute("PartNo2") != null)
                                    bodyRow.PartNo2 = xele.Attribute("PartNo2").Value;
                                if (xele.Attribute("ExpiryDate") != null)
                                {
                                    // ExpiryDate must be set before ExpiryDateString, because the
                                    // string is copied from ExpiryDateAsddMMyyyy.
                                    bodyRow.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                    bodyRow.ExpiryDateString = bodyRow.ExpiryDateAsddMMyyyy;
                                }



                                // The unit is replaced only when it has a positive Id; the
                                // base-unit fallback above normally supplies one.
                                if (unitData.Id > 0)
                                    bodyRow.Unit = unitData;

                                if (_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.EXECUTIVE_SALES_RETURNS)))
                                    bodyRow.AcceptedQty = QTY;

                                bodyRow.Qty = QTY;


                                // When SetRateAndMRPByChangeOfProductOrUnit returns false, the
                                // element's SalesRate and MRP are used as the line's rate and MRP
                                // instead.
                                if (!_viewModel.SetRateAndMRPByChangeOfProductOrUnit(bodyRow.Product.Id))
                                {
                                    if (xele.Attribute("SalesRate") != null)
                                        bodyRow.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        bodyRow.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                }
                                if (xele.Attribute("AddlCommissionRate") != null)
                                    bodyRow.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                                if (xele.Attribute("PRate") != null)
                                {
                                    bodyRow.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                // SalesRate is copied to SalesRate and SRate whenever present,
                                // independent of the rate lookup above.
                                if (xele.Attribute("SalesRate") != null)
                                {
                                    bodyRow.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    bodyRow.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                }
                                if (xele.Attribute("RatioWithVAT") != null)
                                {
                                    bodyRow.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                }
                                if (xele.Attribute("RatioWithoutVAT") != null)
                                {
                                    bodyRow.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                }
                                if (xele.Attribute("CurrencyId") != null)
                                {
                                    bodyRow.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                }
                                if (xele.Attribute("ExchangeRate") != null)
                                {
                                    bodyRow.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                }
                                // Rack, StyleNo and UPLUG are set here so that a later scan of the
                                // same barcode can match this line on them.
                                if (xele.Attribute("RackId") != null)
                                    bodyRow.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                                if (xele.Attribute("StyleNo") != null)
                                    bodyRow.StyleNo = xele.Attribute("StyleNo").Value;
                                if (xele.Attribute("UPLUG") != null)
                                    bodyRow.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                                // As in AddProductDatatoDataGrid, the header executive is copied
                                // only when its Id is positive.
                                if (_viewModel._headerData.SExecutive != null && _viewModel._headerData.SExecutive.Id > 0)
                                {
                                    bodyRow.Executive = _viewModel._headerData.SExecutive;
                                }
                                // The balance of a new line does not include PendingRaisedQty,
                                // unlike the merge branch.
                                bodyRow.Balance = bodyRow.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyRow.Product);
                                // The scheme rate is applied after the rate lookup, so it
                                // overrides whatever rate that step set once Qty reaches
                                // SchemeQty.
                                if (schemeDiscRate > 0 && bodyRow.Qty >= schemeQty) bodyRow.Rate = schemeDiscRate;
                                bodyRow.SchemeQty = schemeQty;
                                bodyRow.BSchemeDiscRate = schemeDiscRate;
                                bodyRow.isSchemeApply = true;
                                if (IsApplyProduct)
                                {
                                    if (freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                    {
                                        // Gift binding passes true here; the flag then stops the
                                        // extra empty row below.
                                        bodyRow.GivenFreeQty = freePrUC._giftData.Qty; FillingFreeProductsDataToBody(true); isFreeProductBinded = true;
                                    }
                                }
                                if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(narration5)) bodyRow.Narration5 = narration5;
                                _viewModel.ApplyDiscSchemes(bodyRow);
                                _viewModel.ApplyQtyBaseDiscSchemes(bodyRow);
                                _viewModel.ApplyComboSchemes(bodyRow);
                                _viewModel.UpdateFooterData();
                                // The next empty row is appended only when free products were not
                                // bound, after the footer has been updated.
                                if (!isFreeProductBinded)
                                {
                                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                                }
                                // The serial number is cleared so the next scan starts without it.
                                _viewModel._headerData.SerialNo = string.Empty;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure above, such as an unparseable number or date in an attribute, is
                // shown to the user instead of being rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Asks for a quantity and returns it, or 0 when OK is not clicked. An invalid entry shows
        /// a message and reopens the window with the same arguments until a valid value or a
        /// cancel.
        /// </summary>
        private decimal QtyWindowForTonBarcodes(decimal balance, decimal Qty)
        {
            // The window's result is read as soon as the constructor returns, through
            // _cwin.OKClicked and txtQty.
            CustomUpdationWindow win = new CustomUpdationWindow(balance, Qty, 1);
            if (win._cwin.OKClicked)
            {
                // A value is accepted when it is above zero and at most balance, or at any size
                // when negative stock is allowed. With balance 5 and negative stock disallowed, 6
                // is refused and 5 is returned. Non-numeric text throws from Convert.ToDecimal.
                if (Convert.ToDecimal(win.txtQty.Text) > 0 && (Convert.ToDecimal(win.txtQty.Text) <= balance || !LoginUserOptions.DoNotAllowNegativeStock))
                {
                    return Convert.ToDecimal(win.txtQty.Text);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Qty should be greater than zero and should be less than or equal to Avail Qty.");
                    return QtyWindowForTonBarcodes(balance, Qty);
                }
            }
            // Zero signals a cancel; AddRMADatatoDataGrid stops without adding anything when it
            // gets 0.
            return 0;
        }
    }
}

/*
 * Turns a scanned serial number or a chosen product into a line of the sales return grid, and
 * keeps the grid's expiry date cells in step. A scan starts from the Enter key or the Add button
 * and runs through BarcodeAddingProcess. That method validates the serial number and bin, fetches
 * the matching barcode records as XML, lets the user pick one when there are several, and hands it
 * to AddRMADatatoDataGridForSalesReturn. The record either adds a unit to a matching row, or fills
 * the last grid row, asks the view model for a new row and loads stone details for the barcode
 * still held in the header. State is shared through _viewModel's header data and body collection,
 * and the header SerialNo is cleared once a scan is added.
 */
using PrivoLia;
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan.Configuration;
using RalbeFen;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Hands the menu item found for the combo's TypeId to AssignScreenToContentPanel. A TypeId
        /// of zero or less does nothing. ToList()[0] throws when the session menu list holds no
        /// item with that id.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                TalleTor.Constants.LandevelMenuItemData fMData = TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper mpHelper = new MainWindowPanelHelper();
                MainWindowPanel mainWin = mpHelper.GetMainWindow();
                // When GetMainWindow returns null, no screen is assigned and the static type id is
                // left unchanged.
                if (mainWin != null)
                {
                    mpHelper.AssignScreenToContentPanel(mainWin, fMData.MenuItemId);
                    // The TypeId is kept in the static ProductComboBox.typeIdOfComboBox, so the
                    // value is shared by every ProductComboBox rather than held by this one
                    // instance.
                    mainWin.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers a scan. The expiry cells are re-evaluated after the add so that
            // a newly created row is covered too.
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
                ExpiryDateForScanning();
            }
        }

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the product combo is handled by the shared combo helper, which is given
            // WSProductList, MasterType.Product and 0L as its last argument.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct_WS, sender as ComboBox, e, _viewModel.WSProductList, MasterType.Product, 0L);
        }

        private void ExpiryDateForScanning()
        {
            // Visits every row of the body collection, so each row's expiry cell is set from its
            // own product's barcode type.
            foreach (JewellerySalesInvoicesBodyData item in _viewModel._bodyDataSource)
            {
                ExpiryDateEnableProcess(item);
            }
        }

        private void ExpiryDateEnableProcess(JewellerySalesInvoicesBodyData data)
        {
            // Rows that are not realized by the DataGrid have no container yet. The retry forces a
            // layout pass and scrolls the item into view before asking again, and if it is still
            // null the row is skipped.
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (row != null)
            {
                // The cells presenter is found by searching the row's visual tree. If none is
                // found, a ScrollIntoView call is made and the search is repeated once; a second
                // failure leaves the row untouched.
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(index, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // The expiry column is located by its current position in Columns, so the
                        // lookup follows the column even if columns are reordered.
                        int columnIndex = dgBody.Columns.IndexOf(dgtcExpiryDate);
                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                        if (cell != null)
                        {
                            // The cell changes state only when EnableRMA is on; otherwise it keeps
                            // whatever state it had. A true result from
                            // ValidationForAllBarcodeTypes for the product's IsSerialNoProduct
                            // value disables the cell, and anything else enables it.
                            if (LoginUserOptions.EnableRMA)
                            {
                                PrivoLia.MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                if (_viewModel.bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                                {
                                    cell.IsEnabled = false;
                                }
                                else
                                {
                                    cell.IsEnabled = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this function is reposibile for returning the child elements
        /// only visual elements of wpf are applicable to be pass
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Depth-first search: each child is tested, and if it is not a T its own subtree is
            // searched before the next sibling, so the first T found in that order wins. Returns
            // null when no descendant is a T, including when parent has no children.
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // A serial number, a product or a warning is handled first, and then every row's
            // expiry cell is refreshed.
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
            ExpiryDateForScanning();
        }

        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the product combo adds the header product without the expiry cell refresh
            // that the barcode box and the Add button perform.
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }

        private void BarcodeAddingProcess()
        {
            // Validation, the barcode lookup and any warning all happen inside this call. It
            // returns an empty string when validation fails or the barcode is refused.
            string xmlString = BarcodeDataAddedtoBodyByEnteringSerialNoForSalesReturn(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, _viewModel._bodyDataSource, txtSerialNo, comboBranch, comboWSProduct, sBConfigList);
            List<XElement> xElist = abh.GetXelementListByGivenString(xmlString);
            // Each XElement is one candidate barcode record. A single record is added straight
            // away, while several records go to DuplicateBarcodePopUpUC for the user to choose.
            if (xElist != null && xElist.Count > 0)
            {
                if (xElist.Count == 1)
                {
                    // After an add, focus returns to txtSerialNo so the next scan can follow at
                    // once.
                    AddRMADatatoDataGridForSalesReturn(xElist[0]);
                    txtSerialNo.Focus();
                }
                else
                {
                    DuplicateBarcodePopUpUC dbarcode = new DuplicateBarcodePopUpUC(xElist, _fmData.MenuItemId);
                    // OKClicked is read right after the popup is built. Only a true value adds the
                    // element exposed as dbarcode.xEle; otherwise nothing is added.
                    if (dbarcode.cwin.OKClicked)
                    {
                        AddRMADatatoDataGridForSalesReturn(dbarcode.xEle);
                        txtSerialNo.Focus();
                    }
                }
                // The duplicate check runs whenever at least one record came back, even when the
                // popup was not confirmed.
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
            }
        }

        /// <summary>
        /// Adds one barcode record to the grid. dr is the last row of the body collection, which is
        /// filled when no existing row matches. An empty collection makes the indexer throw; that
        /// exception, like a bad number or date in any attribute, ends in the catch as a warning.
        /// </summary>
        public void AddRMADatatoDataGridForSalesReturn(XElement xele)
        {
            try
            {
                JewellerySalesInvoicesBodyData dr = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                if (dr != null)
                {
                    // Records without an IsReturn attribute are ignored silently. IsReturn "0"
                    // lets the record through, and any other value gets the already-returned
                    // warning.
                    if (xele.Attribute("IsReturn") != null)
                    {
                        if (xele.Attribute("IsReturn").Value.Equals("0"))
                        {
                            CommonMstData product = new CommonMstData();
                            CommonMstData unit = new CommonMstData();
                            decimal balQty = 0;
                            // Without ProductId, product stays a freshly created CommonMstData,
                            // and the later Id check decides whether anything is added.
                            if (xele.Attribute("ProductId") != null)
                                product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                            // When both UnitId and Unit are present, the name lookup runs last and
                            // its result is the one kept.
                            if (xele.Attribute("UnitId") != null)
                                unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                            if (xele.Attribute("Unit") != null)
                                unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                            // balancequatity is the record's Qty, or 0 when absent, and is the
                            // ceiling for the quantity check below. balQty is fixed at 1, so each
                            // scan counts one unit.
                            decimal balancequatity = 0;
                            if (xele.Attribute("Qty") != null)
                                balancequatity = Convert.ToDecimal(xele.Attribute("Qty").Value);
                            balQty = 1;
                            // Nothing is added and no message is shown unless the product resolves
                            // to a positive Id.
                            if (product.Id > 0)
                            {
                                PrivoLia.MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                                // A record with no resolvable unit falls back to the product's
                                // base unit, so the match below and a new row both use that unit.
                                if (unit.Id == 0)
                                    unit = baseUnitData.BaseUnit;
                                List<JewellerySalesInvoicesBodyData> bodyData = new List<JewellerySalesInvoicesBodyData>();
                                // A row counts as the same line only when product, unit, barcode
                                // (case-insensitive), colour, size, rack, style number
                                // (case-insensitive) and UPLUG all match. Barcode is read here
                                // without a null check, so a missing Barcode throws and surfaces
                                // through the catch. A missing ColorId, SizeId, RackId, StyleNo or
                                // UPLUG matches any row.
                                bodyData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                    && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                    && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                    && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))).ToList();
                                // When several rows match, only bodyData[0] is checked and
                                // updated.
                                if (bodyData != null && bodyData.Count > 0)
                                {
                                    // Single-barcode products are never stopped by this check and
                                    // always get another unit. Other products are refused once the
                                    // existing Qty plus 1 exceeds the scanned Qty. Example:
                                    // scanned Qty 3, row Qty 3, then 3 + 1 > 3 and the scan is
                                    // refused, so at most 3 can be scanned against a Qty of 3.
                                    if (!(baseUnitData.IsSerialNoProduct.Equals((long)BarcodeTypeId.SingleBarcode)) && bodyData[0].Qty + balQty > balancequatity)
                                    {
                                        // A refusal leaves the matched row and the header SerialNo
                                        // as they were.
                                        msh.MessageBox(MessageType.Warning, "Already scanned or Qty exceeded.");
                                    }
                                    else
                                    {
                                        // The matched row gains one unit, and every attribute that
                                        // is present then overwrites the row's earlier value.
                                        // Several attributes land in differently named fields:
                                        // PRate to RawWeight, SchemeQty to StoneCarat, MarginRate
                                        // to StonesCharges, SDiscRate to StonesWeight,
                                        // RatioWithVAT to WastageGrams, RatioWithoutVAT to
                                        // WastagePercentage and MRP to MakingCharges.
                                        bodyData[0].Qty = bodyData[0].Qty + 1;
                                        if (xele.Attribute("PRate") != null)
                                        {
                                            bodyData[0].RawWeight = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                        }
                                        if (xele.Attribute("SalesRate") != null)
                                        {
                                            bodyData[0].SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                            // SalesRate fills both SalesRate and SRate with the
                                            // same value.
                                            bodyData[0].SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        }
                                        if (xele.Attribute("ConsignmentNo") != null)
                                            bodyData[0].ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                        if (xele.Attribute("BrandId") != null)
                                            bodyData[0].Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                        if (xele.Attribute("CategoryId") != null)
                                            bodyData[0].Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                        if (xele.Attribute("SubCategoryId") != null)
                                            bodyData[0].SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                        if (xele.Attribute("TypeId") != null)
                                            bodyData[0].Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                        if (xele.Attribute("SubTypeId") != null)
                                            bodyData[0].SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                        if (xele.Attribute("StyleId") != null)
                                            bodyData[0].Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                        if (xele.Attribute("VariantId") != null)
                                            bodyData[0].Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                        if (xele.Attribute("SchemeQty") != null)
                                            bodyData[0].StoneCarat = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                                        if (xele.Attribute("MarginRate") != null)
                                            bodyData[0].StonesCharges = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                        if (xele.Attribute("SDiscRate") != null)
                                            bodyData[0].StonesWeight = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                        if (xele.Attribute("SizeId") != null)
                                            bodyData[0].Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                        if (xele.Attribute("ColorId") != null)
                                            bodyData[0].Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                        if (xele.Attribute("PartNo2") != null)
                                            bodyData[0].PartNo2 = xele.Attribute("PartNo2").Value;
                                        if (xele.Attribute("RatioWithVAT") != null)
                                        {
                                            bodyData[0].WastageGrams = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                        }
                                        if (xele.Attribute("RatioWithoutVAT") != null)
                                        {
                                            bodyData[0].WastagePercentage = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                        }
                                        if (xele.Attribute("CurrencyId") != null)
                                        {
                                            bodyData[0].CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                        }
                                        if (xele.Attribute("ExchangeRate") != null)
                                        {
                                            bodyData[0].ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                        }
                                        if (xele.Attribute("ExpiryDate") != null)
                                        {
                                            bodyData[0].ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                            // ExpiryDateString is refreshed from
                                            // ExpiryDateAsddMMyyyy right after the date is set, so
                                            // the text follows the new date.
                                            bodyData[0].ExpiryDateString = bodyData[0].ExpiryDateAsddMMyyyy;
                                        }
                                        if (xele.Attribute("MRP") != null)
                                        {
                                            bodyData[0].MakingCharges = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                        }
                                        if (xele.Attribute("Rate") != null)
                                        {
                                            bodyData[0].Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                        }
                                        // Clearing SerialNo ends the scan. Stone details are not
                                        // reloaded for a row that only gained quantity.
                                        _viewModel._headerData.SerialNo = string.Empty;
                                    }
                                }
                                else
                                {
                                    // No row matched, so dr becomes a new line with Qty 1. It
                                    // takes the same attribute-to-field mapping as above, plus
                                    // Rack, StyleNo and UPLUG, the values the match uses as keys.
                                    if (xele.Attribute("Barcode") != null)
                                        dr.LineInfo = xele.Attribute("Barcode").Value;
                                    dr.Product = product;
                                    if (xele.Attribute("ColorId") != null)
                                        dr.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                    if (xele.Attribute("SizeId") != null)
                                        dr.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                    if (xele.Attribute("BrandId") != null)
                                        dr.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                    if (xele.Attribute("CategoryId") != null)
                                        dr.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                    if (xele.Attribute("SubCategoryId") != null)
                                        dr.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                    if (xele.Attribute("TypeId") != null)
                                        dr.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                    if (xele.Attribute("SubTypeId") != null)
                                        dr.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                    if (xele.Attribute("StyleId") != null)
                                        dr.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                    if (xele.Attribute("VariantId") != null)
                                        dr.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                    if (xele.Attribute("SchemeQty") != null)
                                        dr.StoneCarat = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                                    if (xele.Attribute("MarginRate") != null)
                                        dr.StonesCharges = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                    if (xele.Attribute("SDiscRate") != null)
                                        dr.StonesWeight = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                    if (xele.Attribute("ConsignmentNo") != null)
                                        dr.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                    if (xele.Attribute("PartNo2") != null)
                                        dr.PartNo2 = xele.Attribute("PartNo2").Value;
                                    if (xele.Attribute("ExpiryDate") != null)
                                    {
                                        dr.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                        dr.ExpiryDateString = dr.ExpiryDateAsddMMyyyy;
                                    }
                                    // A unit Id of 0 leaves dr's existing unit in place. This can
                                    // only happen when the base unit fallback also had Id 0.
                                    if (unit.Id > 0)
                                        dr.Unit = unit;
                                    dr.Qty = 1;
                                    if (xele.Attribute("PRate") != null)
                                    {
                                        dr.RawWeight = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                    }
                                    if (xele.Attribute("SalesRate") != null)
                                    {
                                        dr.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        dr.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    }
                                    if (xele.Attribute("RatioWithoutVAT") != null)
                                    {
                                        dr.WastagePercentage = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (xele.Attribute("RatioWithVAT") != null)
                                    {
                                        dr.WastageGrams = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                    }
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        dr.MakingCharges = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    if (xele.Attribute("CurrencyId") != null)
                                    {
                                        dr.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                    }
                                    if (xele.Attribute("ExchangeRate") != null)
                                    {
                                        dr.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                    }
                                    if (xele.Attribute("RackId") != null)
                                        dr.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                                    if (xele.Attribute("StyleNo") != null)
                                        dr.StyleNo = xele.Attribute("StyleNo").Value;
                                    if (xele.Attribute("UPLUG") != null)
                                        dr.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                                    // The header sales executive is copied only when one with a
                                    // positive Id is selected.
                                    if (_viewModel._headerData.SExecutive != null && _viewModel._headerData.SExecutive.Id > 0)
                                    {
                                        dr.Executive = _viewModel._headerData.SExecutive;
                                    }
                                    // Balance is taken for the header's branch, location and
                                    // storage bin. A null Branch, Location or StorageBin throws
                                    // here and ends in the catch.
                                    dr.Balance = dr.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, dr.Product);

                                    // Order matters here. The new row is requested only after dr
                                    // is complete, and GetStoneDetails must run before SerialNo is
                                    // cleared because it reads the barcode from the header
                                    // SerialNo.
                                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                                    GetStoneDetails(dr);
                                    _viewModel._headerData.SerialNo = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            // Reached when IsReturn holds anything other than "0"; the record is
                            // not added.
                            if (msh.MessageBox(MessageType.Warning, "This Product already return", true))
                            {

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception above, including one from GetStoneDetails, is shown as a warning
                // with its message. Changes already made to dr or a matched row before the failure
                // are kept.
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        /// <summary>
        /// Loads stone lines for the barcode in the header SerialNo and replaces data's stone list
        /// with them. Nothing happens when SerialNo is empty or the database returns an empty
        /// string.
        /// </summary>
        private void GetStoneDetails(JewellerySalesInvoicesBodyData data)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                // The request holds the barcode plus two MenuData elements, for Jewellery and
                // Jewellery_StockIssue_Stone. It is passed to dch.GetResultFromDataBase under
                // SPName.GetBarcodeStoneDetails as an Information transaction.
                XElement xEle = new XElement("StoneDetails");
                XElement xEle1 = new XElement("StoneDetailsData", new XAttribute("BarcodeString", _viewModel._headerData.SerialNo));
                xEle.Add(xEle1);
                xEle1 = new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Jewellery)));
                xEle.Add(xEle1);
                xEle1 = new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Jewellery_StockIssue_Stone)));
                xEle.Add(xEle1);
                string str = dch.GetResultFromDataBase(SPName.GetBarcodeStoneDetails.ToString(), xEle, TransType.Information.ToString());
                if (!string.IsNullOrEmpty(str))
                {
                    XElement xele = XElement.Parse(str);
                    // The list is cleared only after a non-empty reply arrives, so an empty reply
                    // keeps the previous stones. Only child elements named StoneData are read, and
                    // other names are skipped.
                    data.StonesDataSource.Clear();
                    foreach (XElement xl in xele.Elements())
                    {
                        if (xl.Name.ToString() == "StoneData")
                        {
                            StoneDeatilsData sData = new StoneDeatilsData();
                            // Every attribute read here is required. A missing one throws a
                            // NullReferenceException and a non-numeric value throws from Convert,
                            // leaving the list partly refilled.
                            sData.Stone = lh.GetMasterDataFromDataBaseUsingMstId(xl.Attribute("Item").Value);
                            sData.StoneCarat = Convert.ToDecimal(xl.Attribute("NetWeight").Value);
                            sData.StoneCF = Convert.ToDecimal(xl.Attribute("CurrentRate").Value);
                            sData.StoneWeight = Convert.ToDecimal(xl.Attribute("Weight").Value);
                            sData.StoneCharge = Convert.ToDecimal(xl.Attribute("EligibleAmount").Value);
                            sData.TotalValue = Convert.ToDecimal(xl.Attribute("AmountGiven").Value);
                            data.StonesDataSource.Add(sData);
                        }
                    }
                    // A blank StoneDeatilsData is appended after the stones, but only when at
                    // least one stone was read.
                    if (data.StonesDataSource != null && data.StonesDataSource.Count > 0)
                    {
                        data.StonesDataSource.Add(new StoneDeatilsData());
                    }
                    // StoneCarat becomes the sum over every entry, the appended blank one
                    // included, and replaces any value set from SchemeQty. Example: stones of 0.50
                    // and 0.25 give 0.75 plus whatever the blank entry holds. With no StoneData
                    // elements the list is empty and the sum is 0.
                    data.StoneCarat = data.StonesDataSource.Sum(x => x.StoneCarat);
                }
            }
        }

        /// <summary>
        /// The Add button follows a fixed priority. A non-empty SerialNo is scanned first;
        /// otherwise a header product with a positive Id is added. Failing both, the user is asked
        /// for the serial number when a branch is set, and for the branch otherwise.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess();
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                ProductAddedToBodyByEnteringProduct();
            }
            else
            {
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter Branch.");
                    // Focus moves to the control the user must fill next.
                    comboBranch.Focus();
                }
            }
        }

        private void ProductAddedToBodyByEnteringProduct()
        {
            // Adds the header product through the view model, runs the duplicate check and moves
            // focus to the serial number box for the next scan. Without a product it warns and
            // refocuses the product combo.
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Returns the barcode lookup XML for serialNo. It returns an empty string when validation
        /// fails or CheckSameBarcodeExist returns false. In that second case a warning is shown and
        /// the serial number text is selected, so the next scan replaces it.
        /// </summary>
        public string BarcodeDataAddedtoBodyByEnteringSerialNoForSalesReturn(string serialNo, CommonMstData bin, ObservableCollection<JewellerySalesInvoicesBodyData> _bodyDataSource, TextBox txtSerialNo, ComboBox comboBranch, ComboBox comboProduct, List<SplitableBarcodeConfigurationData> spBConfigDataList)
        {
            string xmlString = string.Empty;
            if (IsValidSerialNoandBranch(serialNo, bin, txtSerialNo, comboBranch))
            {
                if (CheckSameBarcodeExist(serialNo, bin, _bodyDataSource))
                {
                    return GettingValuesOfTheEnteredBarcodeForSalesReturn(serialNo, bin, txtSerialNo, spBConfigDataList);
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "This Barcode Was Already Scanned or Qty exceeded.");
                    txtSerialNo.Focus();
                    txtSerialNo.SelectAll();
                }
            }
            return xmlString;
        }

        /// <summary>
        /// this function is responsible for checking the serial no and the bin selected by the user
        /// if serial no is empty it will show an warning that Barcode should not be empty
        /// if bin is not selected it will show an warning that user should
        /// select the bin first
        /// </summary>
        private bool IsValidSerialNoandBranch(string serialNo, CommonMstData bin, TextBox txtSerialNo, ComboBox comboBranch)
        {
            // The bin is checked before the serial number when choosing the message. With both
            // missing, only the bin warning is shown and focus goes to comboBranch rather than the
            // serial box.
            if (!string.IsNullOrEmpty(serialNo) && bin != null && bin.Id > 0)
            {
                return true;
            }
            else
            {
                if (bin != null && bin.Id > 0)
                {
                    msh.MessageBox(MessageType.Warning, "Barcode should not be empty.");
                    txtSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select Bin.");
                    comboBranch.Focus();
                }
                return false;
            }
        }
    }
}

/*
 * Adds lines to the sales-return body grid, either from a scanned serial number (barcode) or from
 * the product picked in the header, and sets which cells of a grid row can be edited. The Add
 * button and the Enter key in the product combo both lead into the add methods. The barcode path
 * checks the serial number and bin, then checks for duplicates already in the body. It fetches the
 * barcode data as a string, which abh parses into XElements, and if several elements come back the
 * user picks one in a popup. AddRMADatatoDataGridForSalesReturn then either bumps a matching row
 * or fills the last row of the body, which serves as the entry row. All paths share
 * _viewModel._headerData and _viewModel._bodyDataSource.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ValdaVio;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesReturnsUC.xaml
    /// </summary>
    public partial class SalesReturnsUC : UserControl, ITransaction, ITransEInv
    {
        #region Designer Methods

        /// <summary>
        /// Enables or disables the expiry-date and unique-flag cells of the grid row that shows
        /// data. The row and cell containers may not exist yet when the grid virtualizes rows that
        /// are off-screen, so each lookup is retried once after forcing layout or scrolling. If a
        /// container still cannot be found, the method does nothing. data must be an item of
        /// _bodyDataSource, because its index is used to read dgBody.Items.
        /// </summary>
        private void ExpiryDateEnableProcess(SalesInvoicesBodyData data)
        {
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // Forcing a layout pass and then scrolling the item into view makes the grid
                // generate the row container, so the second ContainerFromIndex call can return a
                // row.
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (row != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    // The cells presenter is created only once the row has been laid out, so the
                    // method scrolls and then searches the row's visual tree again.
                    dgBody.ScrollIntoView(index, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // The expiry cell is located by the position of dgtcExpiryDate in
                        // dgBody.Columns, and the same index is used in the presenter's container
                        // generator.
                        var columnIndex = dgBody.Columns.IndexOf(dgtcExpiryDate);
                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                        if (cell != null)
                        {
                            // When EnableRMA is off, the expiry cell's IsEnabled is left as it
                            // was. When it is on, the cell is locked whenever the product's
                            // barcode type passes ValidationForAllBarcodeTypes, and unlocked
                            // otherwise.
                            if (LoginUserOptions.EnableRMA)
                            {
                                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                                MstBaseUnitData bd = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                                if (_viewModel.bvh.ValidationForAllBarcodeTypes(bd.IsSerialNoProduct))
                                {
                                    cell.IsEnabled = false;
                                }
                                else
                                    cell.IsEnabled = true;
                            }
                        }
                        // The unique-flag cell is locked only for rows raised against an invoice,
                        // with AgainstRNo above zero, while RMA and some form of row-wise barcode
                        // entry are enabled. Nothing here ever re-enables that cell.
                        if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel._headerData.AgainstInvNo && data.AgainstRNo > 0)
                        {
                            var columnIndex1 = dgBody.Columns.IndexOf(dgckbIsUnique);
                            DataGridCell cell1 = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex1);
                            if (cell1 != null)
                            {
                                cell1.IsEnabled = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Searches depth-first below parent for the first visual of type T. Each child is tested,
        /// then its own subtree is searched, before the next sibling is visited. The parent itself
        /// is never tested. Returns default(T), which is null, when nothing matches or when parent
        /// has no children.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child1 = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child1 = v as T;
                if (child1 == null)
                {
                    // The recursion searches the child's whole subtree before the loop moves on,
                    // so the match returned is the first one in pre-order.
                    child1 = GetVisualChild<T>(v);
                }
                if (child1 != null)
                {
                    break;
                }
            }
            return child1;
        }

        #endregion

        #region Events
        /// <summary>
        /// Runs the serial-number or product add path, then ExpiryDateForScanning, even when the
        /// add path only showed a validation message.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
            ExpiryDateForScanning();

        }

        /// <summary>
        /// Pressing Enter in the product combo adds the chosen product directly and skips the
        /// serial-number check that the Add button makes first.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Turns the header serial number into body data. The lookup returns an empty string when
        /// validation fails or the barcode is blocked as a duplicate, and then no elements are
        /// parsed and nothing is added.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string barcodeData = BarcodeDataAddedtoBodyByEnteringSerialNoForSalesReturn(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin,
                                                                                _viewModel._bodyDataSource, txtSerialNo, comboBranch, comboWSProduct, sBConfigList);

            List<XElement> xeles = abh.GetXelementListByGivenString(barcodeData);
            if (xeles != null && xeles.Count > 0)
            {
                // A single matching barcode record is added straight away. Several records mean
                // the same barcode maps to more than one entry, so the user has to choose one.
                if (xeles.Count == 1)
                {
                    AddRMADatatoDataGridForSalesReturn(xeles[0]);
                    txtSerialNo.Focus();
                }
                else
                {
                    DuplicateBarcodePopUpUC uc = new DuplicateBarcodePopUpUC(xeles, _fmData.MenuItemId);
                    // The chosen element is added only when the popup is closed with OK. On cancel
                    // nothing is added and the serial box keeps its focus state.
                    if (uc.cwin.OKClicked)
                    {
                        AddRMADatatoDataGridForSalesReturn(uc.xEle);
                        txtSerialNo.Focus();
                    }
                }
                // Runs whenever at least one element came back, even if the user cancelled the
                // popup.
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
        }
        /// <summary>
        /// Merges one barcode record into the body. The record is only processed when its IsReturn
        /// attribute is "0". Other values show an error, and a missing IsReturn attribute does
        /// nothing at all. The body must hold at least one row, because the last row is the entry
        /// row that a new line is written into. If the body is empty, indexing throws and the catch
        /// shows that message. Any attribute that fails to convert also ends in the catch, and
        /// changes already made to a row before the failure remain.
        /// </summary>
        public void AddRMADatatoDataGridForSalesReturn(XElement xele)
        {
            try
            {
                var last = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                if (last != null)
                {
                    if (xele.Attribute("IsReturn") != null)
                    {
                        if (xele.Attribute("IsReturn").Value.Equals("0"))
                        {
                            CommonMstData product = new CommonMstData();
                            CommonMstData unit = new CommonMstData();
                            decimal baseQty = 0;

                            // Without a ProductId attribute the product stays a new instance, and
                            // the record is only used when its Id is above zero.
                            if (xele.Attribute("ProductId") != null)
                                product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                            if (xele.Attribute("UnitId") != null)
                                unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                            // The Unit name is applied after UnitId, so when both attributes are
                            // present the name-based lookup wins.
                            if (xele.Attribute("Unit") != null)
                                unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                            decimal qty = 0;
                            if (xele.Attribute("Qty") != null)
                                qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                            // Each scan adds exactly one unit. This value feeds the quantity limit
                            // check further down.
                            baseQty = 1;

                            if (product.Id > 0)
                            {
                                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                                MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Id);
                                // When no unit could be resolved (Id 0), the product's base unit
                                // is used. This keeps the row match and the new row consistent
                                // with how the product is stocked.
                                if (unit.Id == 0)
                                    unit = baseUnit.BaseUnit;

                                List<SalesInvoicesBodyData> bList = new List<SalesInvoicesBodyData>();

                                // For serial-number-type products in SM, garments or footwear
                                // mode, a row counts as the same line only if MRP, rates, expiry
                                // date, margin and discount also match. Otherwise barcode, unit
                                // and the colour, size, rack, style and UPLUG fields are enough.
                                // Every attribute named in the filter except ColorId, SizeId,
                                // RackId, StyleNo and UPLUG, which match any row when missing, must
                                // exist on the element, or reading .Value throws.
                                if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && _viewModel.bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                                {
                                    // Both sides of the barcode comparison are lowercased, so
                                    // matching ignores case. Only the first matching row is used
                                    // afterwards.
                                    bList = _viewModel._bodyDataSource.Where(x =>
                                    x.Product.Id.Equals(product.Id) && (x.Unit.Id.Equals(unit.Id) &&
                                    x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                    && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                                    x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                    x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                                    x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                                    x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                                    x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                                    (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                    (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value))))).ToList();
                                }
                                else
                                {
                                    bList = _viewModel._bodyDataSource.Where(x =>
                                    x.Product.Id.Equals(product.Id) && (x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())) &&
                                    (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                    (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))).ToList();
                                }

                                // A matching row means the same barcode line is already in the
                                // body, so its quantity is bumped instead of a new line being
                                // created.
                                if (bList != null && bList.Count > 0)
                                {
                                    // For every barcode type except SerialNo, the scan is refused
                                    // once existing Qty plus one reaches the record's Qty. For
                                    // example, with Qty 3, a row at 1 gives 2, which is below 3,
                                    // so the row goes to 2. A row at 2 gives 3, so the error
                                    // shows. When there is no Qty attribute, qty is 0 and every
                                    // repeat is refused. SerialNo products skip this check and
                                    // always increment.
                                    if (!baseUnit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)) && (bList[0].Qty + baseQty) >= qty)
                                    {
                                        msh.MessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                    }
                                    else
                                    {
                                        // The existing row is incremented by one, and its pricing
                                        // and classification fields are refreshed from the record
                                        // whenever the matching attribute is present.
                                        bList[0].Qty = bList[0].Qty + 1;
                                        if (xele.Attribute("PRate") != null)
                                        {
                                            bList[0].PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                        }
                                        if (xele.Attribute("SalesRate") != null)
                                        {
                                            bList[0].SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                            // Both SalesRate and SRate take the record's sales
                                            // rate, so the two fields agree on the merged row.
                                            bList[0].SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        }
                                        if (xele.Attribute("ConsignmentNo") != null) bList[0].ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                        if (xele.Attribute("BrandId") != null) bList[0].Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                        if (xele.Attribute("CategoryId") != null) bList[0].Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                        if (xele.Attribute("SubCategoryId") != null) bList[0].SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                        if (xele.Attribute("TypeId") != null) bList[0].Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                        if (xele.Attribute("SubTypeId") != null) bList[0].SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                        if (xele.Attribute("StyleId") != null) bList[0].Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                        if (xele.Attribute("VariantId") != null) bList[0].Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                        if (xele.Attribute("MarginRate") != null) bList[0].MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                        if (xele.Attribute("SDiscRate") != null) bList[0].SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                        if (xele.Attribute("SizeId") != null) bList[0].Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                        if (xele.Attribute("ColorId") != null) bList[0].Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                        if (xele.Attribute("PartNo2") != null) bList[0].PartNo2 = xele.Attribute("PartNo2").Value;
                                        if (xele.Attribute("RatioWithVAT") != null)
                                        {
                                            last.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                        }
                                        if (xele.Attribute("RatioWithoutVAT") != null)
                                        {
                                            last.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                        }
                                        if (xele.Attribute("CurrencyId") != null)
                                        {
                                            bList[0].CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                        }
                                        if (xele.Attribute("ExchangeRate") != null)
                                        {
                                            bList[0].ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                        }
                                        if (xele.Attribute("ExpiryDate") != null)
                                        {
                                            bList[0].ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                            // The display string is rebuilt from the newly set
                                            // date. Without this line the grid would keep showing
                                            // the old expiry text.
                                            bList[0].ExpiryDateString = bList[0].ExpiryDateAsddMMyyyy;
                                        }
                                        if (xele.Attribute("MRP") != null)
                                        {
                                            bList[0].MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                        }
                                        if (xele.Attribute("Rate") != null)
                                        {
                                            bList[0].Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                        }
                                        // Clearing the header serial number readies the box for
                                        // the next scan. It is not cleared when the quantity check
                                        // refuses the scan.
                                        _viewModel._headerData.SerialNo = string.Empty;
                                    }
                                }
                                else
                                {
                                    // With no matching row, the record fills the last (entry) row
                                    // and starts it at quantity 1.
                                    if (xele.Attribute("Barcode") != null) last.LineInfo = xele.Attribute("Barcode").Value;
                                    last.Product = product;
                                    last.Unit = unit;
                                    last.Qty = 1;
                                    if (xele.Attribute("ColorId") != null) last.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                    if (xele.Attribute("SizeId") != null) last.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                    if (xele.Attribute("BrandId") != null) last.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                    if (xele.Attribute("CategoryId") != null) last.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                    if (xele.Attribute("SubCategoryId") != null) last.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                    if (xele.Attribute("TypeId") != null) last.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                    if (xele.Attribute("SubTypeId") != null) last.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                    if (xele.Attribute("StyleId") != null) last.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                    if (xele.Attribute("VariantId") != null) last.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                    if (xele.Attribute("MarginRate") != null) last.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                    if (xele.Attribute("SDiscRate") != null) last.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                    if (xele.Attribute("ConsignmentNo") != null) last.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                    if (xele.Attribute("PartNo2") != null) last.PartNo2 = xele.Attribute("PartNo2").Value;
                                    if (xele.Attribute("ExpiryDate") != null)
                                    {
                                        last.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                        last.ExpiryDateString = last.ExpiryDateAsddMMyyyy;
                                    }

                                    if (xele.Attribute("PRate") != null)
                                    {
                                        last.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                    }
                                    if (xele.Attribute("SalesRate") != null)
                                    {
                                        last.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    }
                                    if (xele.Attribute("RatioWithVAT") != null)
                                    {
                                        last.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                    }
                                    if (xele.Attribute("RatioWithoutVAT") != null)
                                    {
                                        last.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (xele.Attribute("CurrencyId") != null)
                                    {
                                        last.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                    }
                                    if (xele.Attribute("ExchangeRate") != null)
                                    {
                                        last.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                    }
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        last.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    if (xele.Attribute("Rate") != null) last.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                    if (xele.Attribute("RackId") != null) last.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                                    if (xele.Attribute("StyleNo") != null) last.StyleNo = xele.Attribute("StyleNo").Value;
                                    if (xele.Attribute("UPLUG") != null) last.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                                    if (xele.Attribute("SchemeQty") != null) last.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                                    if (xele.Attribute("SchemeDiscRate") != null) last.BSchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                                    // The return balance depends on the header storage bin and the
                                    // product, so it is computed only after last.Product has been
                                    // assigned.
                                    last.ReturnBalance = last.GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, last.Product);
                                    // Called only after the entry row is fully filled, because
                                    // every later scan again treats the last body row as the entry
                                    // row.
                                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                                    _viewModel._headerData.SerialNo = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            // The record is already marked as returned, so it is refused. The
                            // dialog's result is not used.
                            if (msh.MessageBox(MessageType.Error, "This Product already return", true))
                            {

                            }
                        }
                    
                    }
                }
            }
            catch (Exception bal)
            {
                // Any exception in the merge, such as a missing attribute read inside the row
                // filter or a value Convert cannot parse, is shown as an error message and not
                // rethrown.
                msh.MessageBox(MessageType.Error, bal.Message);

            }
        }
        /// <summary>
        /// Chooses how the Add button adds a line. A header serial number takes priority, then a
        /// header product with Id above zero. Otherwise the user is prompted: for the serial number
        /// when a branch is set, or for the branch first when none is.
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
                        msh.MessageBox(MessageType.Error, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter Branch.");
                    comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// Adds the header product through the view model, applies the duplicate-product rule, and
        /// returns focus to the serial box for the next entry. Without a product (null or Id 0), it
        /// shows an error and focuses the product combo.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
                _viewModel.DoNotAllowDuplicateProductsInSales();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }
        /// <summary>
        /// Returns the barcode data string for serialNo, or an empty string when the serial number
        /// or bin is invalid or the barcode is blocked as already scanned. The controls passed as
        /// parameters, not the fields of the same names, are the ones that get focus and selection.
        /// </summary>
        public string BarcodeDataAddedtoBodyByEnteringSerialNoForSalesReturn(string serialNo, CommonMstData bin, ObservableCollection<SalesInvoicesBodyData> _bodyDataSource,
            TextBox txtSerialNo, ComboBox comboBranch, ComboBox comboProduct, List<SplitableBarcodeConfigurationData> spBConfigDataList)
        {
            if (IsValidSerialNoandBranch(serialNo, bin, txtSerialNo, comboBranch))
            {
                if (CheckSameBarcodeExist(serialNo, bin, _bodyDataSource))
                {
                    return GettingValuesOfTheEnteredBarcodeForSalesReturn(serialNo, bin, txtSerialNo, spBConfigDataList);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "This Barcode Was Already Scanned or Qty exceeded.");
                    txtSerialNo.Focus();
                    // Selecting the text lets the next scan overwrite the rejected barcode.
                    txtSerialNo.SelectAll();
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Accepts only a non-empty serial number together with a bin whose Id is above zero. A
        /// missing bin is reported first, so when both are missing the user is asked for the bin
        /// and the branch combo gets focus.
        /// </summary>
        private bool IsValidSerialNoandBranch(string serialNo, CommonMstData bin, TextBox txtSerialNo, ComboBox comboBranch)
        {
            bool isValid;
            if (!string.IsNullOrEmpty(serialNo) && bin != null && bin.Id > 0)
            {
                isValid = true;
            }
            else
            {
                if (bin != null && bin.Id > 0)
                {
                    msh.MessageBox(MessageType.Error, "Barcode should not be empty.");
                    txtSerialNo.Focus();

                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select Bin.");
                    comboBranch.Focus();

                }
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// Returns false to block a barcode already present in the body. Rows are compared by
        /// exact, case-sensitive LineInfo. Unique-type products are blocked at the first match.
        /// QtyWise products are checked against warehouse balance by a stored procedure, and only a
        /// result of 1 blocks. All other barcode types always pass. If the QtyWise check does not
        /// block, the loop keeps going, so the procedure can run once for each matching row.
        /// </summary>
        private bool CheckSameBarcodeExist(string barCode, CommonMstData bin, ObservableCollection<SalesInvoicesBodyData> _bodyDataSource)
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {

                foreach (SalesInvoicesBodyData data in _bodyDataSource)
                {
                    if (data.LineInfo.Equals(barCode))
                    {
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData bd = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                        if (bd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Unique)))
                        {
                            return false;
                        }
                        else if (bd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.QtyWise)))
                        {
                            // Totals the quantity over every row carrying this barcode. For
                            // example, rows with Qty 2 and 1 send a ScannedQty of 3.
                            decimal currentScannedQty = Convert.ToDecimal((_bodyDataSource.Where(x => x.LineInfo.Equals(barCode)).Sum(x => x.Qty)).ToString());
                            // Builds an RMA element containing one RMAData child. It carries the
                            // barcode, the bin Id, the scanned total, and the sales and
                            // sales-return menu ids as the procedure's input.
                            XElement xmlString = new XElement("RMA", new XElement("RMAData",
                                new XAttribute("BarcodeString", barCode), new XAttribute("BinId", bin.Id),
                                new XAttribute("ScannedQty", currentScannedQty), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesMenu)),
                                new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.SalesReturnMenu))));
                            string warningMessage = dch.GetResultFromDataBase(SPName.ValidateRMABarcodeQtyAgainstWHBalance.ToString(), xmlString, TransType.CheckStock.ToString());
                            // The procedure's result is read as an integer. A value that is not
                            // numeric makes Convert throw, and nothing in this method catches it.
                            int result = Convert.ToInt32(warningMessage);
                            if (result == 1)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        #endregion
    }
}

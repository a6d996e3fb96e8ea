/*
 * Adds lines to a medicine-returns grid, either from a scanned barcode or serial number or from a
 * product picked in the header, and sets which cells of a line can be edited. The Add button
 * checks the header fields in order. A non-empty SerialNo goes through validation, a duplicate
 * check and a database lookup that returns XML, and the resulting element (chosen in a popup when
 * there are several) is written into the grid. A picked product is handed to the view model
 * instead. Everything works on shared view-model state: `_headerData` holds the scan inputs, and
 * `_bodyDataSource` holds the lines, whose last entry is the blank row that the next scan fills.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System.Xml.Linq;
using PrivoLia;
using RalbeFen.Helpers;
using ZendaVan.Configuration;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesNewReturnsUC.xaml
    /// </summary>
    public partial class HSPMedicinesNewReturnsUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        /// <summary>
        /// Finds the grid cells for one body line and sets their IsEnabled flags. The expiry-date
        /// cell follows the product's barcode-type validation when RMA is on, and the IsUnique cell
        /// is disabled for scanned lines that are against an invoice.
        /// </summary>
        private void ExpiryDateEnableProcess(HSPMedicinesReturnsNewBodyData data)
        {
            // The collection index is used directly as the grid item index, so this depends on the
            // grid listing `_bodyDataSource` in the same order.
            int Rindex = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row =
   (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(Rindex);
            // A row that has not been realized has no container, so ContainerFromIndex returns
            // null. Updating the layout and scrolling the item into view forces WPF to generate
            // the row, and the lookup is then tried once more.
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[Rindex]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(Rindex);
            }


            if (row != null)
            {
                // The cells live inside the row's template, so the presenter is found by searching
                // the row's visual tree.
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);


                // A row can exist before its cells have been generated. Scrolling to the row's
                // first column makes the cells appear, and then the search runs again.
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(Rindex, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // The cell is taken from the presenter by the column's position in the
                        // Columns collection. ContainerFromIndex gives null for a cell that is not
                        // generated, and in that case the expiry cell is left as it is.
                        int columnIndex = dgBody.Columns.IndexOf(dgtcExpiryDate);

                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                        if (cell != null)
                        {
                            // When RMA is off, the expiry cell's enabled state is not touched
                            // here. When it is on, the cell is disabled if the validator accepts
                            // the product's barcode type (IsSerialNoProduct) and enabled
                            // otherwise.
                            if (LoginUserOptions.EnableRMA == true)
                            {
                                MstBaseUnitData mstBase = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                if (_viewModel.bvh.ValidationForAllBarcodeTypes(mstBase.IsSerialNoProduct))
                                {
                                    cell.IsEnabled = false;
                                }
                                else
                                    cell.IsEnabled = true;
                            }
                        }

                        // All four conditions must hold: RMA on, a row-wise single or multiple
                        // barcode option on, a header marked against an invoice, and a positive
                        // AgainstRNo on the line. This method only ever disables the IsUnique cell
                        // and never enables it again.
                        if (LoginUserOptions.EnableRMA == true && (LoginUserOptions.EnableRowWiseMultipleBarcodes == true || LoginUserOptions.EnableRowWiseSingleBarcode == true) && _viewModel._headerData.AgainstInvNo == true && data.AgainstRNo > 0)
                        {

                            //Disabling for scanned products 
                            int uniqueColumnIndex = dgBody.Columns.IndexOf(dgckbIsUnique);

                            DataGridCell uniqueCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(uniqueColumnIndex);
                            if (uniqueCell != null)
                            {

                                uniqueCell.IsEnabled = false;

                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Depth-first search that returns the first descendant of type T. Child i is tested and
        /// then searched recursively before child i+1 is looked at. The parent itself is never
        /// tested, and the result is null when no match exists.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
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


        /// <summary>
        /// The line is added first, so the follow-up expiry-date handling sees the grid with the
        /// new line already in it.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
            ExpiryDateForScanning();
        }

        /// <summary>
        /// Pressing Enter in the product combo adds the selected product directly and skips the
        /// serial-number path that the Add button tries first.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }

        /// <summary>
        /// Turns the header SerialNo into one or more XML elements and applies them. When
        /// validation or the lookup fails, the string is empty and no element comes out, so nothing
        /// is added.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string barcodeString = BarcodeDataAddedtoBodyByEnteringSerialNoForSalesReturn(_viewModel._headerData.SerialNo,
            _viewModel._headerData.StorageBin, _viewModel._bodyDataSource, txtSerialNo, comboBranch, comboWSProduct, sBConfigList);

            List<XElement> xeleList = abh.GetXelementListByGivenString(barcodeString);
            if (xeleList != null && xeleList.Count > 0)
            {
                // A single match is applied at once. With several matches the user picks one in
                // the popup, and nothing is added unless OKClicked is set.
                if (xeleList.Count == 1)
                {
                    AddRMADatatoDataGridForSalesReturn(xeleList[0]);
                    txtSerialNo.Focus();
                }
                else
                {
                    DuplicateBarcodePopUpUC dupBapup = new DuplicateBarcodePopUpUC(xeleList, _fmData.MenuItemId);
                    if (dupBapup.cwin.OKClicked)
                    {
                        AddRMADatatoDataGridForSalesReturn(dupBapup.xEle);
                        txtSerialNo.Focus();
                    }
                }
                // The duplicate-product merge runs whenever the lookup produced elements, even if
                // the popup was cancelled.
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
        }

        /// <summary>
        /// Applies one barcode element to the grid. If a line already matches the barcode and its
        /// attributes, that line's Qty goes up by one. Otherwise the element fills the blank last
        /// row and a new blank row is appended. Any exception, such as a failed attribute
        /// conversion or an empty body where index Count-1 is -1, ends up as a warning message.
        /// </summary>
        public void AddRMADatatoDataGridForSalesReturn(XElement xele)
        {
            try
            {
                HSPMedicinesReturnsNewBodyData tag = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                if (tag != null)
                {
                    // An element without an IsReturn attribute is ignored without any message.
                    // Only "0" is applied, and any other value gives the "already return" warning.
                    if (xele.Attribute("IsReturn") != null)
                    {
                        if (xele.Attribute("IsReturn").Value.Equals("0"))
                        {

                            CommonMstData product = new CommonMstData();
                            CommonMstData unit = new CommonMstData();
                            decimal decimalobje = new decimal();

                            // If there is no ProductId attribute, product stays a newly created
                            // CommonMstData, and the rest runs only when its Id is positive.
                            if (xele.Attribute("ProductId") != null) product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                            if (xele.Attribute("UnitId") != null) unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                            if (xele.Attribute("Unit") != null) unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);


                            if (product.Id > 0)
                            {


                                MstBaseUnitData mstBase = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);

                                if (unit.Id == 0) unit = mstBase.BaseUnit;

                                List<HSPMedicinesReturnsNewBodyData> scannedBodyDataList = new List<HSPMedicinesReturnsNewBodyData>();

                                // A line matches on the same product and a LineInfo equal to the
                                // Barcode attribute, ignoring case. Each of ColorId, SizeId,
                                // RackId, StyleNo and UPLUG narrows the match only if the element
                                // has it. For example, Barcode "AB12" with ColorId 5 matches a
                                // line with LineInfo "ab12" and Color.Id 5, whatever its size.
                                scannedBodyDataList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&

                                (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&

                                (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                 (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))).ToList();

                                if (scannedBodyDataList != null && scannedBodyDataList.Count > 0)
                                {
                                    // Product-barcode types skip the balance check and always add
                                    // one. Other types are refused once Qty reaches ReturnBalance:
                                    // with Qty 2 and ReturnBalance 2 the warning is shown, and
                                    // with Qty 1 the Qty becomes 2.
                                    if (!mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductBarcode)) &&
                                        scannedBodyDataList[0].Qty >= scannedBodyDataList[0].ReturnBalance)
                                    {
                                        msh.MessageBox(MessageType.Warning, "Already scanned or Qty exceeded.");

                                    }
                                    else
                                    {
                                        // Only the first matching line is updated. Every attribute
                                        // the scan carries overwrites that line's value, so the
                                        // latest scan's prices and master data are the ones kept.
                                        scannedBodyDataList[0].Qty = scannedBodyDataList[0].Qty + 1;

                                        if (xele.Attribute("PRate") != null)
                                        {
                                            scannedBodyDataList[0].PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                        }
                                        if (xele.Attribute("SalesRate") != null)
                                        {
                                            scannedBodyDataList[0].SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                            // On an existing line, SRate is set equal to
                                            // SalesRate. A new line gets ConversionRate set
                                            // instead.
                                            scannedBodyDataList[0].SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        }

                                        if (xele.Attribute("ConsignmentNo") != null) scannedBodyDataList[0].ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                        if (xele.Attribute("BrandId") != null) scannedBodyDataList[0].Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                        if (xele.Attribute("CategoryId") != null) scannedBodyDataList[0].Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                        if (xele.Attribute("SubCategoryId") != null) scannedBodyDataList[0].SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                        if (xele.Attribute("TypeId") != null) scannedBodyDataList[0].Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                        if (xele.Attribute("SubTypeId") != null) scannedBodyDataList[0].SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                        if (xele.Attribute("StyleId") != null) scannedBodyDataList[0].Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                        if (xele.Attribute("VariantId") != null) scannedBodyDataList[0].Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                        if (xele.Attribute("MarginRate") != null) scannedBodyDataList[0].MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                        if (xele.Attribute("SDiscRate") != null) scannedBodyDataList[0].SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                        if (xele.Attribute("SizeId") != null) scannedBodyDataList[0].Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                        if (xele.Attribute("ColorId") != null) scannedBodyDataList[0].Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                        if (xele.Attribute("PartNo2") != null) scannedBodyDataList[0].PartNo2 = xele.Attribute("PartNo2").Value;

                                        if (xele.Attribute("RatioWithVAT") != null)
                                        {
                                            scannedBodyDataList[0].RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);

                                        }
                                        if (xele.Attribute("RatioWithoutVAT") != null)
                                        {
                                            scannedBodyDataList[0].RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);

                                        }
                                        if (xele.Attribute("CurrencyId") != null)
                                        {
                                            scannedBodyDataList[0].CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);

                                        }
                                        if (xele.Attribute("ExchangeRate") != null)
                                        {
                                            scannedBodyDataList[0].ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);

                                        }
                                        if (xele.Attribute("ExpiryDate") != null)
                                        {
                                            scannedBodyDataList[0].ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                            // ExpiryDateString is set again from the formatted
                                            // property right after ExpiryDate, so the shown text
                                            // matches the new date.
                                            scannedBodyDataList[0].ExpiryDateString = scannedBodyDataList[0].ExpiryDateAsddMMyyyy;
                                        }

                                        if (xele.Attribute("MRP") != null)
                                        {
                                            scannedBodyDataList[0].MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                        }
                                        if (xele.Attribute("Rate") != null)
                                        {
                                            scannedBodyDataList[0].Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                        }

                                        // Clearing SerialNo in the header gets it ready for the
                                        // next scan.
                                        _viewModel._headerData.SerialNo = string.Empty;

                                    }
                                }
                                else
                                {
                                    // The new item is written into the blank last row (`tag`)
                                    // rather than inserted as a separate entry.
                                    if (xele.Attribute("Barcode") != null) tag.LineInfo = xele.Attribute("Barcode").Value;

                                    tag.Product = product;
                                    // A unit already on the row is kept. ConversionQty 1 means
                                    // each scan counts as one unit.
                                    if (tag.Unit.Id == 0) tag.Unit = unit;
                                    tag.ConversionQty = 1;
                                    if (xele.Attribute("ColorId") != null) tag.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                    if (xele.Attribute("SizeId") != null) tag.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                    if (xele.Attribute("BrandId") != null) tag.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                    if (xele.Attribute("CategoryId") != null) tag.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                    if (xele.Attribute("SubCategoryId") != null) tag.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                    if (xele.Attribute("TypeId") != null) tag.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                    if (xele.Attribute("SubTypeId") != null) tag.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                    if (xele.Attribute("StyleId") != null) tag.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                    if (xele.Attribute("VariantId") != null) tag.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                    if (xele.Attribute("MarginRate") != null) tag.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                    if (xele.Attribute("SDiscRate") != null) tag.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                    if (xele.Attribute("ConsignmentNo") != null) tag.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                    if (xele.Attribute("PartNo2") != null) tag.PartNo2 = xele.Attribute("PartNo2").Value;


                                    if (xele.Attribute("ExpiryDate") != null)
                                    {
                                        tag.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                        tag.ExpiryDateString = tag.ExpiryDateAsddMMyyyy;
                                    }
                                    if (xele.Attribute("PRate") != null)
                                    {
                                        tag.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                    }
                                    if (xele.Attribute("SalesRate") != null)
                                    {
                                        tag.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        // For example, SalesRate 12.50 with the row's current CF
                                        // of 10 gives a ConversionRate of 125.
                                        tag.ConversionRate = tag.SalesRate * tag.CF;
                                    }
                                    if (xele.Attribute("RatioWithVAT") != null)
                                    {
                                        tag.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                    }
                                    if (xele.Attribute("RatioWithoutVAT") != null)
                                    {
                                        tag.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (xele.Attribute("CurrencyId") != null)
                                    {
                                        tag.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                    }
                                    if (xele.Attribute("ExchangeRate") != null)
                                    {
                                        tag.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                    }
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        tag.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    if (xele.Attribute("Rate") != null) tag.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);


                                    if (xele.Attribute("RackId") != null) tag.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                                    if (xele.Attribute("StyleNo") != null) tag.StyleNo = xele.Attribute("StyleNo").Value;
                                    if (xele.Attribute("UPLUG") != null) tag.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                                    if (xele.Attribute("SchemeQty") != null) tag.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                                    if (xele.Attribute("SchemeDiscRate") != null) tag.BSchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);

                                    tag.ReturnBalance = tag.GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, tag.Product);

                                    // The new blank row is appended only after `tag` is filled, so
                                    // `tag` stops being the last row and the next scan fills the
                                    // fresh one.
                                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                                    _viewModel._headerData.SerialNo = string.Empty;

                                }

                            }
                        }
                        else
                        {
                            // The answer from the confirmation message is not used, and nothing is
                            // added.
                            if (msh.MessageBox(MessageType.Warning, "This Product already return", true) == true)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                msh.MessageBox(MessageType.Warning, er.Message);
            }
        }

        /// <summary>
        /// Decides what Add does, in this priority: a non-empty SerialNo means a barcode lookup,
        /// otherwise a header product with a positive Id is added, otherwise the user is prompted.
        /// The prompt asks for the serial number when a branch is set and for the branch when it is
        /// not.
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
                    comboBranch.Focus();
                }
            }


        }

        /// <summary>
        /// Asks the view model to add the header product, then merges duplicate products. Focus
        /// goes back to the serial box, ready for scanning.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();

                //For preventing duplicate products in sales purpose
                _viewModel.DoNotAllowDuplicateProductsInSales();

                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Returns the lookup's XML string, or an empty string when validation fails or the barcode
        /// may not be scanned again. Warning messages and focus changes happen inside, so the
        /// caller only has to check for emptiness.
        /// </summary>
        public string BarcodeDataAddedtoBodyByEnteringSerialNoForSalesReturn(string serialNo, CommonMstData bin, ObservableCollection<HSPMedicinesReturnsNewBodyData> _bodyDataSource,
      TextBox txtSerialNo, ComboBox comboBranch, ComboBox comboProduct, List<SplitableBarcodeConfigurationData> spBConfigDataList)
        {
            if (IsValidSerialNoandBranch(serialNo, bin, txtSerialNo, comboBranch) == true)
            {
                if (CheckSameBarcodeExist(serialNo, bin, _bodyDataSource) == true)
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
            return string.Empty;
        }

        /// <summary>
        /// Needs both a non-empty serial number and a bin with a positive Id. When the bin is
        /// missing, the bin message is shown even if the serial is also empty, and focus goes to
        /// the branch combo.
        /// </summary>
        bool IsValidSerialNoandBranch(string serialNo, CommonMstData bin, TextBox txtSerialNo, ComboBox comboBranch)
        {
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

        /// <summary>
        /// Returns true when the barcode may be scanned. An empty or null body always allows it.
        /// Lines are compared by exact, case-sensitive LineInfo. A matching serial-number product
        /// blocks at once. For a bin barcode the database decides, and a result of 1 blocks. Other
        /// barcode types never block here.
        /// </summary>
        bool CheckSameBarcodeExist(string barCode, CommonMstData bin, ObservableCollection<HSPMedicinesReturnsNewBodyData> _bodyDataSource)
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                foreach (HSPMedicinesReturnsNewBodyData data in _bodyDataSource)
                {
                    if (data.LineInfo.Equals(barCode))
                    {
                        MstBaseUnitData mstBase = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        if (mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoProduct)))
                        {
                            return false;
                        }
                        else if (mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BinBarcode)))
                        {
                            // Sums Qty over every line carrying this barcode. For example, lines
                            // with Qty 3 and 2 send ScannedQty 5.
                            decimal scannedQty = Convert.ToDecimal(_bodyDataSource.Where(x => x.LineInfo.Equals(barCode)).Sum(x => x.Qty).ToString());

                            XElement xele = new XElement("RMA", new XElement("RMAData",
                                new XAttribute("BarcodeString", barCode),
                                new XAttribute("BinId", bin.Id),
                                new XAttribute("ScannedQty", scannedQty),
                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MedicinesSalesNewUC)),
                                new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.HSPMedicinesReturnsNewUC))
                                ));

                            string result = dch.GetResultFromDataBase(SPName.GetBarcodeBalance.ToString(), xele, TransType.GetScannedBarcodeQty.ToString());
                            int retResult = Convert.ToInt32(result);


                            // Any result other than 1 lets the loop go on, so a later line with
                            // the same barcode triggers the same database query again.
                            if (retResult == 1)
                            {
                                return false;
                            }
                        }
                    }
                }
            }


            return true;
        }



        /// <summary>
        /// Tries the database lookup first. If it returns nothing, the barcode is split using the
        /// splitable-barcode configurations. If neither gives data, a warning is shown and an empty
        /// string is returned.
        /// </summary>
        private string GettingValuesOfTheEnteredBarcodeForSalesReturn(string barcodeString, CommonMstData bin, TextBox txtSerialNo,
              List<SplitableBarcodeConfigurationData> spBConfigDataList)
        {
            string barcodeDetails = GetGivenBarcodeDataForSalesReturn(barcodeString, bin.Id);

            if (!string.IsNullOrEmpty(barcodeDetails))
            {
                return barcodeDetails;
            }
            else
            {
                string splitableBarcodeConfigurationXElement = string.Empty;
                if (spBConfigDataList != null && spBConfigDataList.Count > 0)
                {
                    splitableBarcodeConfigurationXElement = SetSplitableBarcodeConfigurationXElement(spBConfigDataList, barcodeString);
                }
                if (!string.IsNullOrEmpty(splitableBarcodeConfigurationXElement))
                {
                    // The configuration result must parse as one XML root. Its child elements are
                    // what later get applied to the grid.
                    XElement returnXele = XElement.Parse(splitableBarcodeConfigurationXElement);
                    foreach (XElement xEle in returnXele.Elements())
                    {
                        // Marking each split element with IsReturn 0 is needed because
                        // AddRMADatatoDataGridForSalesReturn ignores elements without that
                        // attribute and rejects any value other than "0".
                        xEle.Add(new XAttribute("IsReturn", 0));
                    }
                    return returnXele.ToString();
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Barcode invalid or sold.");

                    txtSerialNo.Focus();
                    txtSerialNo.SelectAll();
                    return string.Empty;
                }

            }

        }

        /// <summary>
        /// Builds the lookup request from the barcode, the bin and the sales and returns menu ids,
        /// each id in its own MenuItemIdData element. When EnableSM is on, the GetBarcodeBalanceSM
        /// procedure is used instead of GetBarcodeBalance, with the same transaction type.
        /// </summary>
        public string GetGivenBarcodeDataForSalesReturn(string serialNo, long binId)
        {
            XElement xele = new XElement("RMA", new XElement("RMAData",
                 new XAttribute("BarcodeString", serialNo),
                  new XAttribute("BinId", binId),
                  new XElement("MenuItemIdData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MedicinesSalesNewUC))),
                  new XElement("MenuItemIdData", new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.HSPMedicinesReturnsNewUC)))
                 ));

            if (!LoginUserOptions.EnableSM) return dch.GetResultFromDataBase(SPName.GetBarcodeBalance.ToString(), xele, TransType.GetBarcodeForSalesReturn.ToString());
            else return dch.GetResultFromDataBase(SPName.GetBarcodeBalanceSM.ToString(), xele, TransType.GetBarcodeForSalesReturn.ToString());
        }
    }
}

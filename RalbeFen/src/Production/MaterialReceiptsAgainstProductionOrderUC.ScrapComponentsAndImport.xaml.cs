/*
 * Keeps the product group, product and grade combo boxes of each body row consistent with one
 * another. It also rebuilds two derived grids, scrap products and adhoc components, from the
 * production body rows or from an XML element of products. It computes pending raw-material
 * balances for the adhoc rows and imports power consumption rows from an Excel workbook. The
 * derived rows in _bodyDataSourceForScrapProducts and _bodyDataSourceForAdhocProducts link back to
 * _bodyDataSource by finished product name together with AgainestRNo, which is compared with a
 * body row's RNo. In edit mode, GetScrapDataInEditMode sets Scrap on the body rows before it
 * rebuilds the scrap grid, and the adhoc rebuild computes pending balances only after all
 * component rows exist.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Helpers;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Production;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using TextBox = System.Windows.Controls.TextBox;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Production
{
    public partial class MaterialReceiptsAgainstProductionOrderUC
    {
        /// <summary>
        /// Clears the row's product and grade when the newly chosen group is not the product's
        /// parent, so a product from another group cannot stay selected.
        /// </summary>
        private void comboProductsGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbo = sender as ComboBox;

            if (cbo != null)
            {
                // The handler acts only while constructorOpen is true and the product combo's
                // account window is not open; otherwise the selection change is ignored.
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    var data = cbo.DataContext as PrivoLia.ProductionModels.ProductionProductionBodyData;

                    if (data != null)
                    {
                        if (data.ProductsGroupMstType != null && data.ProductsGroupMstType.Id > 0)
                        {
                            // A group Id of 0 or less is not compared, so leaving the group empty
                            // keeps the current product and grade.
                            if (data.ProductsGroupMstType.Id != data.Product.ParentId)
                            {
                                data.Product = new CommonMstData();
                                data.Grade = new CommonMstData();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the grade valid for the newly chosen product, and resets the grade to an empty
        /// master when no product is chosen.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbo = sender as ComboBox;

            if (cbo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    var data = cbo.DataContext as PrivoLia.ProductionModels.ProductionProductionBodyData;

                    if (data != null)
                    {
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            List<CommonMstData> gradesList = lh.GetGradesListBasedOnProduct(data.Product);

                            // The current grade is kept only if its Id is in the product's grade
                            // list. For example, with grades {4, 7} and a current grade of 9, the
                            // grade is reset.
                            if (gradesList.Where(x => x.Id.Equals(data.Grade.Id)).Count() == 0)
                            {
                                data.Grade = new CommonMstData();
                            }
                        }
                        else
                        {
                            data.Grade = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Key handling for the group combo always offers the full product group list, with parent
        /// Id 0.
        /// </summary>
        private void comboProductsGroup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.QualityControlMstTypeId, sender as ComboBox, e, _viewModel.ProductGroupList, TalleTor.LandevelEnums.MasterType.ProductGroup, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var cbo = sender as ComboBox;

            if (cbo != null)
            {
                PrivoLia.ProductionModels.ProductionProductionBodyData data = cbo.DataContext as PrivoLia.ProductionModels.ProductionProductionBodyData;

                // With a group chosen, the lookup list is narrowed to products of that group,
                // passing the group Id as parent; otherwise the full product list is used with
                // parent 0.
                if (data.ProductsGroupMstType.Id > 0)
                {
                    ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.QualityControlMstTypeId, sender as ComboBox, e, _viewModel.GroupBasedProductList, TalleTor.LandevelEnums.MasterType.GroupProduct, data.ProductsGroupMstType.Id);
                }
                else
                {
                    ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.QualityControlMstTypeId, sender as ComboBox, e, _viewModel.ProductList, TalleTor.LandevelEnums.MasterType.ProductItem, 0);
                }
            }
        }

        /// <summary>
        /// Rebuilds the scrap products grid from each "ProductsData" child of the given element,
        /// and creates one scrap row per such child. Children with any other name are skipped and
        /// do not advance the row counter.
        /// </summary>
        public void GetScrapDataOfFinishedProduct(XElement dataXElement)
        {
            if (dataXElement != null)
            {
                _viewModel._bodyDataSourceForScrapProducts.Clear();
                // againstRNo counts only the "ProductsData" elements. The n-th such element is
                // paired with the body row whose RNo is n.
                int againstRNo = 0;
                foreach (XElement xElement in dataXElement.Elements())
                {
                    if (xElement.Name.ToString().Equals("ProductsData"))
                    {
                        ProductionProductionBodyData bodydata = new ProductionProductionBodyData(_viewModel);
                        againstRNo++;
                        if (xElement.Attribute("ProductId") != null)
                        {
                            // The finished product name is taken from the master loaded by
                            // ProductId. Without that attribute, FinishedProduct stays unset and
                            // the later lookup cannot match by name.
                            bodydata.Product = lh.GetMasterDataFromDataBaseUsingMstId(xElement.Attribute("ProductId").Value);
                            bodydata.FinishedProduct = bodydata.Product.Name;
                        }
                        if (xElement.Attribute("ScrapProductId") != null)
                        {
                            bodydata.Scrap = lh.GetMasterDataFromDataBaseUsingMstId(xElement.Attribute("ScrapProductId").Value);
                        }
                        bodydata.AgainestRNo = againstRNo;


                        // Finds the body row for this scrap row by product name and row number, to
                        // read its scrap, weight and damaged quantities.
                        List<ProductionProductionBodyData> bodydataList = _viewModel._bodyDataSource.Where(x => x.Product.Name.Equals(bodydata.FinishedProduct) && x.RNo.Equals(bodydata.AgainestRNo)).ToList();

                        if (bodydataList != null && bodydataList.Count > 0)
                        {
                            // The scrap quantity is the body row's scrap plus its damaged count
                            // converted to weight. For example, ScrapQty 4, Weight 2.5 and
                            // DamagedQty 2 give 4 + 5 = 9. If no body row matches, the quantities
                            // are left unset.
                            bodydata.SScrapQty = bodydataList[0].ScrapQty;
                            bodydata.SDamagedQty = bodydataList[0].Weight * bodydataList[0].DamagedQty;
                            bodydata.ScrapProductQty = bodydata.SScrapQty + bodydata.SDamagedQty;
                        }

                        _viewModel._bodyDataSourceForScrapProducts.Add(bodydata);
                    }
                }
            }
        }

        /// <summary>
        /// Edit-mode counterpart of GetScrapDataOfFinishedProduct: builds the scrap rows from the
        /// body rows already loaded, taking Scrap straight from each row.
        /// </summary>
        public void GetScrapDataOfFinishedProductInEditMode()
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // The list is cleared only when there are body rows, so with an empty body the
                // scrap grid keeps its previous rows.
                _viewModel._bodyDataSourceForScrapProducts.Clear();
                int againstRNo = 0;

                foreach (ProductionProductionBodyData data in _viewModel._bodyDataSource)
                {
                    // Rows with no product chosen are skipped but still advance againstRNo, so
                    // AgainestRNo stays aligned with RNo when a blank row sits between filled
                    // rows.
                    againstRNo++;
                    // Only rows with a chosen product, Id above 0, produce a scrap row.
                    if (data.Product.Id > 0)
                    {
                        ProductionProductionBodyData bodydata = new ProductionProductionBodyData(_viewModel);
                        bodydata.FinishedProduct = data.Product.Name;
                        bodydata.Scrap = data.Scrap;
                        bodydata.AgainestRNo = againstRNo;

                        List<ProductionProductionBodyData> bodydataList = _viewModel._bodyDataSource.Where(x => x.Product.Name.Equals(bodydata.FinishedProduct) && x.RNo.Equals(bodydata.AgainestRNo)).ToList();

                        if (bodydataList != null && bodydataList.Count > 0)
                        {
                            bodydata.SScrapQty = bodydataList[0].ScrapQty;
                            bodydata.SDamagedQty = bodydataList[0].Weight * bodydataList[0].DamagedQty;
                            bodydata.ScrapProductQty = bodydata.SScrapQty + bodydata.SDamagedQty;
                        }
                        _viewModel._bodyDataSourceForScrapProducts.Add(bodydata);
                    }


                }
            }
        }

        /// <summary>
        /// Builds the adhoc components grid from the products in the element. For each product it
        /// adds one row per adhoc cost entry that the master properties helper returns for that
        /// product.
        /// </summary>
        public void GetComponentDataOfFinishedProduct(XElement dataXElement)
        {
            if (dataXElement != null)
            {
                if (_viewModel._bodyDataSourceForAdhocProducts != null)
                {
                    _viewModel._bodyDataSourceForAdhocProducts.Clear();

                    // As in the scrap rebuild, the counter advances only on "ProductsData"
                    // elements, so AgainestRNo matches the body row number.
                    int againstRNo = 0;
                    foreach (XElement xElement in dataXElement.Elements())
                    {
                        if (xElement.Name.ToString().Equals("ProductsData"))
                        {
                            ProductionProductionBodyData bodydata = new ProductionProductionBodyData(_viewModel);
                            againstRNo++;
                            if (xElement.Attribute("ProductId") != null)
                            {
                                bodydata.Product = lh.GetMasterDataFromDataBaseUsingMstId(xElement.Attribute("ProductId").Value);
                            }

                            if (bodydata.Product.Id > 0)
                            {
                                // Each cost entry becomes a row tagged with the finished product
                                // name and row number. Weight comes from the component's base unit
                                // and WeightLoss from the entry's Cost.
                                List<ItemAdhocCostData> itemAdhocCostList = new MasterPropertiesHelper().GetMstAdhocCostDataByGivenId(bodydata.Product.Id);

                                foreach (ItemAdhocCostData itemAdhocCostData in itemAdhocCostList)
                                {
                                    ProductionProductionBodyData newBodyData = new ProductionProductionBodyData(_viewModel);
                                    newBodyData.FinishedProduct = bodydata.Product.Name;
                                    newBodyData.AgainestRNo = againstRNo;
                                    newBodyData.Component = lh.GetMasterDataFromDataBaseUsingMstId(itemAdhocCostData.Component.Id.ToString());
                                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(itemAdhocCostData.Component.Id);
                                    newBodyData.Weight = baseUnitData.Weight;
                                    newBodyData.WeightLoss = itemAdhocCostData.Cost;
                                    _viewModel._bodyDataSourceForAdhocProducts.Add(newBodyData);
                                }
                                // Consumed weights are recomputed after each product's component
                                // rows are added.
                                _viewModel.GetConsumedWeightOfAdhoc();
                            }

                        }

                    }
                }
            }
            // This check sits outside the null checks, so it runs whether or not any element was
            // read. When nothing was added, the grid gets one row prefilled from the header master
            // values.
            if (_viewModel._bodyDataSourceForAdhocProducts.Count == 0)
            {
                _viewModel.AddNewRowToTheAdhocProductsGridWithHeaderMstValues();
            }
        }

        /// <summary>
        /// Edit-mode counterpart of the adhoc rebuild: walks the loaded body rows and uses each
        /// row's own RNo as AgainestRNo instead of a running counter.
        /// </summary>
        public void GetComponentDataOfFinishedProductInEditMode()
        {
            // The list is cleared unconditionally here, without the null check used in the import
            // version.
            _viewModel._bodyDataSourceForAdhocProducts.Clear();

            foreach (var existingBodyData in _viewModel._bodyDataSource)
            {
                if (existingBodyData.Product.Id > 0)
                {
                    List<ItemAdhocCostData> itemAdhocCostList = new MasterPropertiesHelper().GetMstAdhocCostDataByGivenId(existingBodyData.Product.Id);

                    foreach (ItemAdhocCostData itemAdhocCostData in itemAdhocCostList)
                    {
                        ProductionProductionBodyData newBodyData = new ProductionProductionBodyData(_viewModel);
                        newBodyData.FinishedProduct = existingBodyData.Product.Name;
                        newBodyData.AgainestRNo = existingBodyData.RNo;
                        newBodyData.Component = lh.GetMasterDataFromDataBaseUsingMstId(itemAdhocCostData.Component.Id.ToString());
                        MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(newBodyData.Component.Id);
                        newBodyData.Weight = baseUnitData.Weight;
                        newBodyData.WeightLoss = itemAdhocCostData.Cost;
                        _viewModel._bodyDataSourceForAdhocProducts.Add(newBodyData);
                    }
                    _viewModel.GetConsumedWeightOfAdhoc();
                }
            }

            // Pending balances need every adhoc row in place, so they are computed only after the
            // loop has finished.
            SetRowPendingBalanceForAdhocBodyInEditMode();

            if (_viewModel._bodyDataSourceForAdhocProducts.Count == 0)
            {
                _viewModel.AddNewRowToTheAdhocProductsGridWithHeaderMstValues();
            }
        }

        /// <summary>
        /// Computes each component's pending raw-material balance. It adds, to the first adhoc row
        /// holding that component, the quantity each matching body row needs. It then copies that
        /// total into the Balance of every adhoc row holding the same component.
        /// </summary>
        private void SetRowPendingBalanceForAdhocBodyInEditMode()
        {
            int i = 0;
            decimal PrdctQty = 0;
            // Resets RawMatBalance and the RawMatBalCal flag on every adhoc row that has either
            // one set. ToList forces the Select to run, because its lambda is where the
            // assignments happen.
            _viewModel._bodyDataSourceForAdhocProducts.Where(x => x.RawMatBalance > 0 || x.RawMatBalCal > 0).Select(x => { x.RawMatBalance = 0; x.RawMatBalCal = 0; return x; }).ToList();

            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (var headerdata in _viewModel._bodyDataSource)
                {
                    i++;
                    // i is incremented before this check, so the last row of _bodyDataSource is
                    // passed over; for a body of 4 rows, only rows 1 to 3 are used.
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        if (headerdata.Product.Id > 0)
                        {
                            foreach (var adhocbodydata in _viewModel._bodyDataSourceForAdhocProducts)
                            {
                                // An adhoc row belongs to this body row when both the finished
                                // product name and the row number match.
                                if (headerdata.Product.Name == adhocbodydata.FinishedProduct && headerdata.RNo == adhocbodydata.AgainestRNo)
                                {
                                    // PrdctQty is reset for each match, so a row whose
                                    // ConsumedWeight is 0 adds nothing further down.
                                    PrdctQty = 0;
                                    if (adhocbodydata.ConsumedWeight != 0)
                                    {
                                        MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(headerdata.Product.Id);
                                        if (baseUnitData.Weight > 0)
                                        {
                                            // The weight factor cancels out, so PrdctQty equals
                                            // Qty times WeightLoss. For example, Qty 10, Weight 2
                                            // and WeightLoss 0.5 give 10 × 2 × 0.5 / 2 = 5. A
                                            // product weight of 0 leaves PrdctQty at 0.
                                            PrdctQty = headerdata.Qty * baseUnitData.Weight * adhocbodydata.WeightLoss / baseUnitData.Weight;
                                            // Rounds to six decimal places by formatting the value
                                            // and parsing it back.
                                            PrdctQty = Convert.ToDecimal(PrdctQty.ToString("0.000000"));
                                        }
                                    }

                                    if (adhocbodydata.Component.Id > 0)
                                    {
                                        // The running total for a component is always kept on the
                                        // first adhoc row holding that component, whichever
                                        // matching row triggered it.
                                        List<ProductionProductionBodyData> bodyDataForReferece = _viewModel._bodyDataSourceForAdhocProducts.Where(x => x.Component.Id.Equals(adhocbodydata.Component.Id)).ToList();
                                        if (bodyDataForReferece != null && bodyDataForReferece.Count > 0)
                                        {
                                            // RawMatBalCal acts as a started flag. The first
                                            // contribution starts from Balance and later ones add
                                            // to the running value. For example, Balance 100 with
                                            // contributions 5 and 3 gives 105, then 108.
                                            if (bodyDataForReferece[0].RawMatBalCal != 1)
                                            {
                                                bodyDataForReferece[0].RawMatBalance = bodyDataForReferece[0].Balance + PrdctQty;
                                                bodyDataForReferece[0].RawMatBalCal = 1;
                                            }
                                            else
                                            {
                                                bodyDataForReferece[0].RawMatBalance = bodyDataForReferece[0].RawMatBalance + PrdctQty;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Spreads each component's total to every row that shares it. The total ends up in
                // Balance, so the displayed balance becomes the accumulated figure.
                foreach (var adhocbodydata in _viewModel._bodyDataSourceForAdhocProducts)
                {
                    List<ProductionProductionBodyData> bodyData = _viewModel._bodyDataSourceForAdhocProducts.Where(x => x.Component.Id.Equals(adhocbodydata.Component.Id)).ToList();

                    i = 0;

                    for (; i < (bodyData.Count); i++)
                    {
                        bodyData[i].Balance = bodyData[0].RawMatBalance;
                    }
                }
                // Consumed weights are recomputed on the new balances.
                _viewModel.GetConsumedWeightOfAdhoc();
            }
        }

        /// <summary>
        /// Asks the scrap stored procedure, through the pendings helper, for the scrap product of
        /// each finished product in the body, sets Scrap on the matching body rows, then rebuilds
        /// the scrap grid.
        /// </summary>
        public void GetScrapDataInEditMode()
        {
            var cnt = 0;
            XElement ProductprocessDetailXelement = new XElement("Product");
            foreach (var headerData in _viewModel._bodyDataSource)
            {
                // cnt is compared before it is incremented, so the final body row never gets a
                // ProductData element; with 4 rows, only the first 3 are sent.
                if (cnt < _viewModel._bodyDataSource.Count - 1)
                {
                    cnt++;

                    XElement productData = new XElement("ProductData", new XAttribute("FinishedProductId", headerData.Product.Id));
                    ProductprocessDetailXelement.Add(productData);

                }
            }


            XElement ScrapProductXElement = new TalleTor.Helpers.PendingsHelper().GetProductsXElementByGivenPendingsXElement(ProductprocessDetailXelement, TalleTor.LandevelEnums.SPName.ProductScrapSpName, (TransType)LandevelEnums.SPProductionsIndexes.GetScrapProductsData);


            // When the helper returns null, neither Scrap nor the scrap grid is touched.
            if (ScrapProductXElement != null)
            {
                foreach (var bodyDataFromMaster in _viewModel._bodyDataSource)
                {



                    // Every returned element is compared with every body row. If several elements
                    // carry the same ProductId, the last one read sets Scrap.
                    foreach (XElement xElement in ScrapProductXElement.Elements())
                    {
                        if (xElement.Attribute("ProductId") != null)
                        {
                            if (Convert.ToInt64(xElement.Attribute("ProductId").Value) == bodyDataFromMaster.Product.Id)
                            {
                                if (xElement.Attribute("ScrapProductId") != null)
                                {
                                    bodyDataFromMaster.Scrap = lh.GetMasterDataFromDataBaseUsingMstId(xElement.Attribute("ScrapProductId").Value);
                                }
                            }
                        }
                    }
                }
                // Runs after all Scrap values are set, because the edit-mode rebuild copies Scrap
                // from the body rows.
                GetScrapDataOfFinishedProductInEditMode();
            }
        }



        /// <summary>
        /// On load, focuses the grade combo and binds it to the grades of the row's product.
        /// Without a product or a row data context, it binds to the full grade list, and without a
        /// product the grade is also cleared.
        /// </summary>
        private void comboMIGrade_Loaded(object sender, RoutedEventArgs e)
        {
            var cbo = sender as ComboBox;

            if (cbo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cbo.Focus();
                    var data = cbo.DataContext as PrivoLia.ProductionModels.ProductionProductionBodyData;

                    if (data != null)
                    {
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            List<CommonMstData> gradesList = lh.GetGradesListBasedOnProduct(data.Product);
                            cbo.ItemsSource = gradesList;

                            // Same rule as on product change: a grade not offered for the product
                            // is reset to an empty master.
                            if (gradesList.Where(x => x.Id.Equals(data.Grade.Id)).Count() == 0)
                            {
                                data.Grade = new CommonMstData();
                            }
                        }
                        else
                        {
                            data.Grade = new CommonMstData();
                            cbo.ItemsSource = _viewModel.GradeList;
                        }
                    }
                    else
                    {
                        cbo.ItemsSource = _viewModel.GradeList;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the header date and hands back the form's lock days through the out parameter,
        /// for callers that check the transaction date against the lock period.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #region Production Order
        private void comboBOMGrade_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.BillsOfMaterialMstTypeId, sender as ComboBox, e, _viewModel.GradeList, TalleTor.LandevelEnums.MasterType.ProductItem, 0);
        }
        private void comboBOMGrade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.BillsOfMaterialMstTypeId, sender as ComboBox, e, _viewModel.GradeList, TalleTor.LandevelEnums.MasterType.ProductItem, 0);
        }
        #endregion Production Order
        /// <summary>
        /// Always returns 1; nothing is undone here.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }

        #region Log Sheet & Power Consumption

        /// <summary>
        /// Deletes the current power consumption row after confirmation. When only one row exists,
        /// nothing is removed, so the grid never becomes empty through this menu.
        /// </summary>
        private void miDelete5_Click(object sender, RoutedEventArgs e)
        {
            var activeCell = this.dgBody5.CurrentCell;
            if (_viewModel._powerConsumptionBodyDataSource.Count > 1)
            {
                // The row to delete is the item of the grid's current cell, not a selected row.
                ProductionPowerConsumptionBodyData bodyData = this.dgBody5.CurrentCell.Item as ProductionPowerConsumptionBodyData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._powerConsumptionBodyDataSource.Remove(bodyData);
                    // Row headers are renumbered from the new count and footer totals recomputed
                    // after the removal.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody5, _viewModel._powerConsumptionBodyDataSource.Count);
                    _viewModel.UpdateFooterData();

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }
            // Runs whether or not a row was deleted, so the selection unit is always put back to
            // cell or row header.
            dgBody5.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Log sheet counterpart of miDelete5_Click, with the same keep-one-row rule, acting on
        /// dgBody6 and _logSheetBodyDataSource.
        /// </summary>
        private void miDelete6_Click(object sender, RoutedEventArgs e)
        {
            var activeCell = this.dgBody6.CurrentCell;
            if (_viewModel._logSheetBodyDataSource.Count > 1)
            {
                ProductionLogSheetBodyData bodyData = this.dgBody6.CurrentCell.Item as ProductionLogSheetBodyData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._logSheetBodyDataSource.Remove(bodyData);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody6, _viewModel._logSheetBodyDataSource.Count);
                    _viewModel.UpdateFooterData();

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody6.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Import mode clears the body rows, leaves edit mode and shows the sample-file and browse
        /// buttons.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ClearingBodyValues();
            editMode = false;
            SetColorToTheLastVoucherNo();

            btnGSF.Visibility = Visibility.Visible;
            btnBrowse.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unchecking import resets the whole transaction instead of only hiding the two buttons.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        /// <summary>
        /// The sample generator uses each grid's Name as the tab name. The grids are renamed for
        /// the call so the tabs read "PowerConsumption" and "LogSheet", the names the import looks
        /// for, and their own names are put back afterwards.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile gsf = new GenerateSampleFile();
            List<DataGrid> dataGridList = new List<DataGrid>();

            string dgBody5Name = dgBody5.Name;
            string dgBody6Name = dgBody6.Name;

            dgBody5.Name = "PowerConsumption";
            dgBody6.Name = "LogSheet";
            dataGridList.Add(dgBody5);
            dataGridList.Add(dgBody6);

            gsf.GenerateSampleFileForTransactionsWithTabs(dataGridList, "Log Sheet And Power Consumption Sample File");

            dgBody5.Name = dgBody5Name;
            dgBody6.Name = dgBody6Name;


        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();

        }

        /// <summary>
        /// Opens the workbook picked in the file dialog through Excel interop and fills grids from
        /// the recognised sheets. Any error is shown as a message instead of being thrown.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            Microsoft.Office.Interop.Excel.Application xlApp = null;
            Workbook xlWorkBook = null;
            try
            {

                string fileName = ih.OpenDialogBox();
                // An empty file name, as when the dialog returns nothing, skips Excel entirely and
                // the finally block then has nothing to close.
                if (!string.IsNullOrEmpty(fileName))
                {
                    xlApp = new Microsoft.Office.Interop.Excel.Application();
                    xlWorkBook = xlApp.Workbooks.Open(fileName); ;

                    // Only "PowerConsumption" and "LogSheet1" (or "LogSheet", as the sample file
                    // names it) are read; sheets with any other name are skipped. The workbook and
                    // Excel are closed afterwards, in the finally block.
                    foreach (Worksheet sheet in xlWorkBook.Worksheets)
                    {
                        if (sheet.Name == "PowerConsumption")
                        {
                            // The sheet is fetched again by name, and only its used range is
                            // passed on for reading.
                            Worksheet xlWorkSheetPowerConsumption = (Worksheet)xlWorkBook.Sheets["PowerConsumption"];
                            Range xlRangePowerConsumption = xlWorkSheetPowerConsumption.UsedRange;

                            FillingValuesToBody5(xlRangePowerConsumption, fileName, sheet.Name);

                        }
                        else if (sheet.Name == "LogSheet1" || sheet.Name == "LogSheet")
                        {
                            Worksheet xlWorkSheetLogSheet = (Worksheet)xlWorkBook.Sheets[sheet.Name];
                            Range xlRangeLogSheet = xlWorkSheetLogSheet.UsedRange;

                            // The sheet's actual name is passed so the reader can address the same
                            // tab in the file.
                            FillingValuesToBody6(xlRangeLogSheet, fileName, sheet.Name);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.ErrorMessage, ex.Message);
            }
            finally
            {
                if (xlWorkBook != null)
                {
                    // Closes without saving changes, so the workbook on disk is never modified by
                    // the import.
                    xlWorkBook.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                }
                if (xlApp != null)
                {
                    xlApp.Quit();
                }
            }
        }

        /// <summary>
        /// Replaces the power consumption rows with those read from the Excel range. Only rows with
        /// UnitsConsumed above 0 are kept, and one empty row is added at the end. For example, 5
        /// rows read with 2 at zero units leave 3 rows plus the empty one.
        /// </summary>
        public void FillingValuesToBody5(Range range, string fileName, string sheetName)
        {
            _viewModel._powerConsumptionBodyDataSource.Clear();

            List<ProductionPowerConsumptionBodyData> list = new List<ProductionPowerConsumptionBodyData>();
            // The reader returns untyped objects built on the ProductionPowerConsumptionBodyData
            // template. They are cast to that type, so a row of any other type would make the cast
            // throw, which the import's catch then reports.
            list = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody5, new ProductionPowerConsumptionBodyData(), new object[] { new PrivoLia.ProductionModels.ProductionProductionViewModel(_fmData.MenuItemId) }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EmployeeMstTypeId))).Cast<ProductionPowerConsumptionBodyData>().ToList();
            

            if (list!=null && list.Count>0)
            {
                // The filtered rows go into a new collection object, which is why the grid has to
                // be rebound below.
                _viewModel._powerConsumptionBodyDataSource = new ObservableCollection<ProductionPowerConsumptionBodyData>(list.Where(x => x.UnitsConsumed > 0).ToList());
            }

            // Added whether or not anything was imported, so an empty or failed read still leaves
            // a single blank row.
            _viewModel._powerConsumptionBodyDataSource.Add(new ProductionPowerConsumptionBodyData());

            // Clearing the source first makes the grid drop its old binding before taking the
            // collection the view model now holds.
            dgBody5.ItemsSource = null;
            dgBody5.ItemsSource = _viewModel._powerConsumptionBodyDataSource;
            _viewModel.UpdateFooterData();
        }
        #endregion
    }
}

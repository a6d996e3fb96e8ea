/*
 * Builds the rows of the stock-transfer body grid from pending-document XML and recalculates size
 * quantities for rows ordered in packs. BodyFillingValues and BodyFillingValues1 both clear
 * _viewModel._bodyDataSource and add one body row per RefRNo group, each with size sub-rows whose
 * Qty starts at their pending balance; the first groups by RefRNo alone, the second by PVNo and
 * then RefRNo. ReassignSizeWiseQtysOnPacksWiseOrder works on the rows already in that collection,
 * cutting sizes down to the largest whole number of packs that every size can fill.
 * GetPendingsDataCollectionForProduction turns the XML returned for a named procedure into rows
 * for a pending-selection list. Both body fillers read the header's Branch, Location and
 * StorageBin, so those must be set before either runs.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ProductionFENTAZAModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class StockTransferToBranchPFWRUC : UserControl, ITransaction
    {

        /// <summary>
        /// For each packs-wise row, works out how many whole packs each size's pending balance can
        /// cover, takes the smallest of those counts as the row's pack count, and trims size
        /// quantities to fit; afterwards every row's Qty is re-summed from its sizes. Worked
        /// example: PendingPacks 4; size S has OriginalOrderPendingQty 8 (2 per pack) and balance
        /// 7, giving floor(3.5)=3; size M has 12 (3 per pack) and balance 12, giving 4; the row
        /// gets 3 packs.
        /// </summary>
        private void ReassignSizeWiseQtysOnPacksWiseOrder()
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                // Rows not ordered in packs skip the recalculation and only get their Qty
                // re-summed at the end of the loop.
                if (item.IsPacksWiseOrder == 1)
                {
                    List<decimal> qtysPerPack = new List<decimal>();
                    // Sizes with Id 0 or below are left out of the pack calculation, and duplicate
                    // size ids collapse so each size is worked once even when several sub-rows
                    // share it.
                    List<long> notEmptySizeIds = item.SizesDataSource.Where(x => x.Size.Id > 0).Select(x => x.Size.Id).Distinct().ToList();
                    if (notEmptySizeIds != null && notEmptySizeIds.Count > 0)
                    {
                        foreach (var sizeId in notEmptySizeIds)
                        {
                            List<ProductsSizeWiseQtyData> sizeSubModelByAssingedSizeId = item.SizesDataSource.Where(x => x.Size.Id.Equals(sizeId)).ToList();
                            if (sizeSubModelByAssingedSizeId != null && sizeSubModelByAssingedSizeId.Count > 0)
                            {
                                // Total balance for this size across all its sub-rows; the pack
                                // count for the size is based on this.
                                decimal totalPendingBalQty = sizeSubModelByAssingedSizeId.Sum(x => x.PendingBalQty);
                                decimal pendingQtyPerPack = 0;
                                foreach (var SubModel in sizeSubModelByAssingedSizeId)
                                {
                                    // Per-pack quantity is the sub-row's original order quantity
                                    // spread over the row's pending packs. When PendingPacks is
                                    // zero or negative no division happens and the value stays 0,
                                    // which keeps this size out of the pack counts below. Each
                                    // sub-row stores its own value, but the value left for the
                                    // floor below is the last sub-row's.
                                    if (item.PendingPacks > 0) pendingQtyPerPack = SubModel.OriginalOrderPendingQty / item.PendingPacks;
                                    SubModel.SizesQtyPerPack = pendingQtyPerPack;
                                }
                                if (pendingQtyPerPack > 0)
                                {
                                    // Floor keeps only complete packs: a balance of 7 at 2 per
                                    // pack gives 3, not 3.5.
                                    decimal packs = Math.Floor(totalPendingBalQty / pendingQtyPerPack);
                                    qtysPerPack.Add(packs);
                                }
                            }
                        }
                        if (qtysPerPack != null && qtysPerPack.Count > 0)
                        {
                            // Sorting ascending puts the smallest pack count first, so index 0 is
                            // the number of packs that every counted size can fill.
                            qtysPerPack = qtysPerPack.OrderBy(x => x).ToList();
                            // With only one counted size there is nothing to balance against, so
                            // the pack count comes from it and every sub-row in the row keeps its
                            // full pending balance.
                            if (qtysPerPack.Count == 1)
                            {
                                item.PendingBalancePacks = Convert.ToDecimal(qtysPerPack[0]);
                                item.ReceivedBalancePacks = Convert.ToDecimal(qtysPerPack[0]);
                                // Convert.ToInt32 rounds to a whole number, but the value is
                                // already whole after Math.Floor, so NoofPacks equals the pack
                                // count.
                                item.NoofPacks = Convert.ToDecimal(Convert.ToInt32(Convert.ToDecimal(qtysPerPack[0])));
                                foreach (var size in item.SizesDataSource)
                                {
                                    size.Qty = size.PendingBalQty;
                                }
                            }
                            else
                            {
                                item.PendingBalancePacks = Convert.ToDecimal(qtysPerPack[0]);
                                item.ReceivedBalancePacks = Convert.ToDecimal(qtysPerPack[0]);
                                item.NoofPacks = Convert.ToDecimal(Convert.ToInt32(Convert.ToDecimal(qtysPerPack[0])));
                                // With several sizes, each size is limited to SizesQtyPerPack
                                // times NoofPacks, filled from its sub-rows in list order.
                                foreach (var sizeId in notEmptySizeIds)
                                {
                                    List<ProductsSizeWiseQtyData> sizeSubModelByAssingedSizeId = item.SizesDataSource.Where(x => x.Size.Id.Equals(sizeId)).ToList();
                                    if (sizeSubModelByAssingedSizeId != null && sizeSubModelByAssingedSizeId.Count > 0)
                                    {
                                        bool isStop = false;
                                        decimal countBal = 0;
                                        foreach (var SubModel in sizeSubModelByAssingedSizeId)
                                        {
                                            if (isStop)
                                            {
                                                SubModel.Qty = 0;
                                            }
                                            else
                                            {
                                                // The allowance left is per-pack quantity times
                                                // packs minus what earlier sub-rows of this size
                                                // already took. A sub-row whose balance exceeds it
                                                // gets only the remainder, and every later sub-row
                                                // of the size gets 0. Example at 2 per pack and 3
                                                // packs (allowance 6) with balances 5 then 2: the
                                                // first takes 5 (countBal 5), the second exceeds 1
                                                // and takes 1, for a total of 6.
                                                if (SubModel.PendingBalQty > ((SubModel.SizesQtyPerPack * item.NoofPacks) - countBal))
                                                {
                                                    SubModel.Qty = (SubModel.SizesQtyPerPack * item.NoofPacks) - countBal;
                                                    isStop = true;
                                                }
                                                else
                                                {
                                                    // countBal grows only on this branch; once the
                                                    // capped branch runs, the size is stopped and no
                                                    // further quantity is counted.
                                                    SubModel.Qty = SubModel.PendingBalQty;
                                                    countBal += SubModel.Qty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs for every row, packs-wise or not, so after this method each row's Qty
                // equals the sum of its size quantities.
                item.Qty = item.SizesDataSource.Sum(x => x.Qty);
            }
        }

        /// <summary>
        /// Auto Filling Values Into Table
        /// </summary>
        /// <param name="productsXEle"></param>
        public void BodyFillingValues(XElement productsXEle)
        {
            // Existing rows are dropped first, so a null or empty productsXEle leaves the grid
            // empty rather than unchanged.
            _viewModel._bodyDataSource.Clear();

            if (productsXEle != null)
            {
                if (productsXEle != null && productsXEle.HasElements)
                {
                    // Child elements are grouped by their RefRNo attribute. Elements without
                    // RefRNo are ignored, and each distinct RefRNo becomes one body row, in
                    // first-seen order.
                    List<string> uniqueProducts = productsXEle.Elements().Where(x => x.Attribute("RefRNo") != null).Select(x => x.Attribute("RefRNo").Value).Distinct().ToList();
                    if (uniqueProducts != null && uniqueProducts.Count > 0)
                    {
                        foreach (var refRNo in uniqueProducts)
                        {
                            List<XElement> filteredProductWiseXEle = productsXEle.Elements().Where(x => x.Attribute("RefRNo") != null && x.Attribute("RefRNo").Value.Equals(refRNo)).ToList();
                            if (filteredProductWiseXEle != null && filteredProductWiseXEle.Count > 0)
                            {
                                ProductionFENTAZAInterBranchBodyDataNew bodyData = new ProductionFENTAZAInterBranchBodyDataNew(_viewModel);
                                // Row-level values come from the group's first element. ProductId,
                                // CF, UnitId, Rate and LineInfo are read without a null check, so
                                // they must be present on that element or the call throws.
                                bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(filteredProductWiseXEle[0].Attribute("ProductId").Value);
                                // The header's Product is overwritten for each group, so after the
                                // loop it holds the product of the last group.
                                _viewModel._headerData.Product = lh.GetMasterDataFromDataBaseUsingMstId(filteredProductWiseXEle[0].Attribute("ProductId").Value);
                                // Stock balance is looked up for the header's branch, location and
                                // storage bin, so all three must be set on the header before this
                                // method is called.
                                bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData.Product);
                                if (filteredProductWiseXEle[0].Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(filteredProductWiseXEle[0].Attribute("ColorId").Value);
                                // RouteId fills SizeSet here, whereas BodyFillingValues1 reads
                                // SizeSetId for it.
                                if (filteredProductWiseXEle[0].Attribute("RouteId") != null) bodyData.SizeSet = lh.GetCommonMstData(filteredProductWiseXEle[0].Attribute("RouteId").Value);
                                bodyData.CF = Convert.ToDecimal(filteredProductWiseXEle[0].Attribute("CF").Value);
                                if (filteredProductWiseXEle[0].Attribute("SalesOrderTransId") != null)
                                {
                                    bodyData.SalesOrderTransId = Convert.ToInt64(filteredProductWiseXEle[0].Attribute("SalesOrderTransId").Value);
                                }
                                if (filteredProductWiseXEle[0].Attribute("IsPacksWiseOrder") != null)
                                {
                                    bodyData.IsPacksWiseOrder = Convert.ToInt64(filteredProductWiseXEle[0].Attribute("IsPacksWiseOrder").Value);
                                }
                                if (filteredProductWiseXEle[0].Attribute("ParentPlanningVNo") != null)
                                {
                                    bodyData.PendingVNo = filteredProductWiseXEle[0].Attribute("ParentPlanningVNo").Value;
                                }
                                if (filteredProductWiseXEle[0].Attribute("ParentPlanningVDate") != null)
                                {
                                    bodyData.PendingVDate = filteredProductWiseXEle[0].Attribute("ParentPlanningVDate").Value;
                                }
                                bodyData.Unit = lh.GetCommonMstData(filteredProductWiseXEle[0].Attribute("UnitId").Value);
                                // NoofPacks sets both the pending and the current pack count.
                                // SizesQtyPerPack is not read here;
                                // ReassignSizeWiseQtysOnPacksWiseOrder derives it from
                                // PendingPacks and each size's OriginalOrderPendingQty.
                                if (filteredProductWiseXEle[0].Attribute("NoofPacks") != null)
                                {
                                    bodyData.PendingPacks = Convert.ToDecimal(filteredProductWiseXEle[0].Attribute("NoofPacks").Value);
                                    bodyData.NoofPacks = Convert.ToDecimal(filteredProductWiseXEle[0].Attribute("NoofPacks").Value);
                                }

                                // Every element in the group, the first included, becomes one size
                                // sub-row.
                                foreach (XElement refChildItem in filteredProductWiseXEle)
                                {
                                    ProductsSizeWiseQtyData subModel = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                                    if (refChildItem.Attribute("PendingVNo") != null) subModel.PlanningVNo = refChildItem.Attribute("PendingVNo").Value;
                                    if (refChildItem.Attribute("PendingId") != null) subModel.PlanningPendingId = Convert.ToInt64(refChildItem.Attribute("PendingId").Value);
                                    if (refChildItem.Attribute("PendingQty") != null) subModel.PendingQty = Convert.ToDecimal(refChildItem.Attribute("PendingQty").Value);
                                    // The RejectedQty attribute is stored into ReceivedQty.
                                    if (refChildItem.Attribute("RejectedQty") != null) subModel.ReceivedQty = Convert.ToDecimal(refChildItem.Attribute("RejectedQty").Value);
                                    if (refChildItem.Attribute("PendingBalanceQty") != null)
                                    {
                                        subModel.PendingBalQty = Convert.ToDecimal(refChildItem.Attribute("PendingBalanceQty").Value);
                                        // The quantity to transfer starts at the size's full
                                        // pending balance.
                                        subModel.Qty = subModel.PendingBalQty;
                                    }
                                    if (refChildItem.Attribute("OriginalOrderPendingQty") != null) subModel.OriginalOrderPendingQty = Convert.ToDecimal(refChildItem.Attribute("OriginalOrderPendingQty").Value);
                                    if (refChildItem.Attribute("SizeId") != null) subModel.Size = lh.GetCommonMstData(refChildItem.Attribute("SizeId").Value);
                                    if (refChildItem.Attribute("RNo") != null) subModel.AgainstRNo = Convert.ToInt32(refChildItem.Attribute("RNo").Value);
                                    // Sub-rows without a positive balance are not added, so fully
                                    // settled sizes never appear and do not count toward the row
                                    // totals below.
                                    if (subModel.PendingBalQty > 0) bodyData.SizesDataSource.Add(subModel);
                                }

                                // When present, ParentPendingQty gives the row's pending quantity
                                // directly; otherwise it is summed from the sub-rows that were
                                // kept.
                                if (filteredProductWiseXEle[0].Attribute("ParentPendingQty") != null) bodyData.PendingQty = Convert.ToDecimal(filteredProductWiseXEle[0].Attribute("ParentPendingQty").Value);
                                if (bodyData.PendingQty == 0)
                                {
                                    bodyData.PendingQty = bodyData.SizesDataSource.Sum(x => x.PendingQty);
                                    // In the fallback case, PendingVNo and PendingVNoDate replace
                                    // the ParentPlanningVNo and ParentPlanningVDate values set
                                    // above, but only when those attributes exist.
                                    if (filteredProductWiseXEle[0].Attribute("PendingVNo") != null)
                                    {
                                        bodyData.PendingVNo = filteredProductWiseXEle[0].Attribute("PendingVNo").Value;
                                    }
                                    if (filteredProductWiseXEle[0].Attribute("PendingVNoDate") != null)
                                    {
                                        bodyData.PendingVDate = filteredProductWiseXEle[0].Attribute("PendingVNoDate").Value;
                                    }
                                }
                                // Row totals are the sum of the size Qty values, and QtyInBase
                                // scales that by CF: sizes of 5 and 3 with CF 12 give Qty 8 and
                                // QtyInBase 96.
                                bodyData.PendingBalanceQty = bodyData.SizesDataSource.Sum(x => x.Qty);
                                bodyData.Qty = bodyData.PendingBalanceQty;
                                bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;

                                bodyData.Rate = Convert.ToDecimal(filteredProductWiseXEle[0].Attribute("Rate").Value);
                                bodyData.Narration1 = filteredProductWiseXEle[0].Attribute("LineInfo").Value;
                                _viewModel._bodyDataSource.Add(bodyData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same rows as BodyFillingValues, but takes a list grouped first by PVNo and
        /// then by RefRNo, so one RefRNo under two PVNo values yields two rows. Elements without
        /// PVNo or RefRNo are ignored. It also carries PendingId, MITransId, PendingBalancePacks
        /// and each size's SizesQtyPerPack from the XML.
        /// </summary>
        public void BodyFillingValues1(List<XElement> productsXEle)
        {
            // The grid is cleared before the null check, so a null or empty list empties it.
            _viewModel._bodyDataSource.Clear();

            if (productsXEle != null && productsXEle.Count > 0)
            {
                List<string> uniqueVNos = productsXEle.Where(x => x.Attribute("PVNo") != null).Select(x => x.Attribute("PVNo").Value).Distinct().ToList();
                if (uniqueVNos != null && uniqueVNos.Count > 0)
                {
                    foreach (var vno in uniqueVNos)
                    {
                        List<XElement> vnoWiseXEle = productsXEle.Where(x => x.Attribute("PVNo") != null && x.Attribute("PVNo").Value.Equals(vno)).ToList();
                        if (vnoWiseXEle != null && vnoWiseXEle.Count > 0)
                        {
                            List<string> uniqueProducts = vnoWiseXEle.Where(x => x.Attribute("RefRNo") != null).Select(x => x.Attribute("RefRNo").Value).Distinct().ToList();
                            if (uniqueProducts != null && uniqueProducts.Count > 0)
                            {
                                foreach (var refRNo in uniqueProducts)
                                {
                                    List<XElement> filteredProductWiseXEle = vnoWiseXEle.Where(x => x.Attribute("RefRNo") != null && x.Attribute("RefRNo").Value.Equals(refRNo)).ToList();
                                    if (filteredProductWiseXEle != null && filteredProductWiseXEle.Count > 0)
                                    {
                                        XElement firstXEle = filteredProductWiseXEle[0];
                                        ProductionFENTAZAInterBranchBodyDataNew bodyData = new ProductionFENTAZAInterBranchBodyDataNew(_viewModel);
                                        // The row's PendingId comes from the first element only;
                                        // each size sub-row reads its own PendingId below.
                                        if (firstXEle.Attribute("PendingId") != null)
                                        {
                                            bodyData.PendingId = Convert.ToInt64(firstXEle.Attribute("PendingId").Value);
                                        }
                                        // ProductId, CF, UnitId, Rate and LineInfo on the first
                                        // element are read without null checks and must be
                                        // present.
                                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(firstXEle.Attribute("ProductId").Value);
                                        _viewModel._headerData.Product = lh.GetMasterDataFromDataBaseUsingMstId(firstXEle.Attribute("ProductId").Value);
                                        // Needs the header's Branch, Location and StorageBin to be
                                        // set; the header's Product ends as the last group's
                                        // product.
                                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData.Product);
                                        if (firstXEle.Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(firstXEle.Attribute("ColorId").Value);
                                        if (firstXEle.Attribute("SizeSetId") != null) bodyData.SizeSet = lh.GetCommonMstData(firstXEle.Attribute("SizeSetId").Value);
                                        bodyData.CF = Convert.ToDecimal(firstXEle.Attribute("CF").Value);
                                        if (firstXEle.Attribute("IsPacksWiseOrder") != null)
                                        {
                                            bodyData.IsPacksWiseOrder = Convert.ToInt64(firstXEle.Attribute("IsPacksWiseOrder").Value);
                                        }
                                        // PendingVNo starts as the PVNo being grouped on and may
                                        // be replaced by the PendingVNo attribute further down.
                                        if (firstXEle.Attribute("PVNo") != null)
                                        {
                                            bodyData.PendingVNo = firstXEle.Attribute("PVNo").Value;
                                        }
                                        if (firstXEle.Attribute("PVNoDate") != null)
                                        {
                                            bodyData.PendingVDate = firstXEle.Attribute("PVNoDate").Value;
                                        }
                                        if (firstXEle.Attribute("SalesOrderTransId") != null)
                                        {
                                            bodyData.SalesOrderTransId = Convert.ToInt64(firstXEle.Attribute("SalesOrderTransId").Value);
                                        }
                                        if (firstXEle.Attribute("MITransId") != null)
                                        {
                                            bodyData.MITransId = Convert.ToInt64(firstXEle.Attribute("MITransId").Value);
                                        }
                                        bodyData.Unit = lh.GetCommonMstData(firstXEle.Attribute("UnitId").Value);
                                        // Unlike BodyFillingValues, PendingBalancePacks is set
                                        // here too, so the balance pack count equals the XML pack
                                        // count before any recalculation.
                                        if (firstXEle.Attribute("NoofPacks") != null)
                                        {
                                            decimal noofPacks = Convert.ToDecimal(firstXEle.Attribute("NoofPacks").Value);
                                            bodyData.PendingBalancePacks = noofPacks;
                                            bodyData.PendingPacks = noofPacks;
                                            bodyData.NoofPacks = noofPacks;
                                        }

                                        // Sizes are collected in a separate list and assigned to
                                        // the row at the end, replacing SizesDataSource rather
                                        // than adding to it.
                                        List<ProductsSizeWiseQtyData> sizesList = new List<ProductsSizeWiseQtyData>();
                                        foreach (XElement refChildItem in filteredProductWiseXEle)
                                        {
                                            ProductsSizeWiseQtyData subModel = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                                            if (refChildItem.Attribute("PVNo") != null) subModel.PlanningVNo = refChildItem.Attribute("PVNo").Value;
                                            if (refChildItem.Attribute("PendingQty") != null) subModel.PendingQty = Convert.ToDecimal(refChildItem.Attribute("PendingQty").Value);
                                            if (refChildItem.Attribute("RejectedQty") != null) subModel.ReceivedQty = Convert.ToDecimal(refChildItem.Attribute("RejectedQty").Value);
                                            if (refChildItem.Attribute("PendingBalanceQty") != null)
                                            {
                                                subModel.PendingBalQty = Convert.ToDecimal(refChildItem.Attribute("PendingBalanceQty").Value);
                                                subModel.Qty = subModel.PendingBalQty;
                                            }
                                            if (refChildItem.Attribute("PendingId") != null) subModel.PendingId = Convert.ToInt64(refChildItem.Attribute("PendingId").Value);
                                            if (refChildItem.Attribute("OriginalOrderPendingQty") != null) subModel.OriginalOrderPendingQty = Convert.ToDecimal(refChildItem.Attribute("OriginalOrderPendingQty").Value);
                                            if (refChildItem.Attribute("SizeId") != null) subModel.Size = lh.GetCommonMstData(refChildItem.Attribute("SizeId").Value);
                                            if (refChildItem.Attribute("RNo") != null) subModel.AgainstRNo = Convert.ToInt32(refChildItem.Attribute("RNo").Value);
                                            // The per-pack quantity is taken as given in the XML
                                            // here rather than computed from pending packs.
                                            if (refChildItem.Attribute("SizesQtyPerPack") != null) subModel.SizesQtyPerPack = Convert.ToDecimal(refChildItem.Attribute("SizesQtyPerPack").Value);
                                            if (subModel.PendingBalQty > 0) sizesList.Add(subModel);
                                        }

                                        // No ParentPendingQty is read in this method, so this
                                        // branch depends only on the value the new row starts
                                        // with. When it is zero, pending quantity is summed from
                                        // the sizes, and the PendingVNo and PendingVNoDate
                                        // attributes override PVNo and PVNoDate.
                                        if (bodyData.PendingQty == 0)
                                        {
                                            bodyData.PendingQty = sizesList.Sum(x => x.PendingQty);
                                            if (firstXEle.Attribute("PendingVNo") != null)
                                            {
                                                bodyData.PendingVNo = firstXEle.Attribute("PendingVNo").Value;
                                            }
                                            if (firstXEle.Attribute("PendingVNoDate") != null)
                                            {
                                                bodyData.PendingVDate = firstXEle.Attribute("PendingVNoDate").Value;
                                            }
                                        }
                                        // Totals follow BodyFillingValues: Qty is the sum of the
                                        // size Qty values, and QtyInBase multiplies that by CF.
                                        bodyData.PendingBalanceQty = sizesList.Sum(x => x.Qty);
                                        bodyData.Qty = bodyData.PendingBalanceQty;
                                        bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                                        bodyData.SizesDataSource = sizesList;

                                        bodyData.Rate = Convert.ToDecimal(firstXEle.Attribute("Rate").Value);
                                        bodyData.Narration1 = firstXEle.Attribute("LineInfo").Value;
                                        _viewModel._bodyDataSource.Add(bodyData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the enum names of spname and trasType, together with inputXEle, to
        /// dch.GetResultFromDataBase, then turns each child element of the returned XML into one
        /// pending-selection row. A null or empty result gives an empty collection.
        /// </summary>
        public ObservableCollection<ProductionFENTAZASalesOrderPendingWindow> GetPendingsDataCollectionForProduction(XElement inputXEle, LandevelEnums.SPName spname, LandevelEnums.TransType trasType)
        {
            ObservableCollection<PrivoLia.ProductionFENTAZASalesOrderPendingWindow> dataArranged = new ObservableCollection<PrivoLia.ProductionFENTAZASalesOrderPendingWindow>();
            string pendingData = dch.GetResultFromDataBase(spname.ToString(), inputXEle, trasType.ToString());
            if (!string.IsNullOrEmpty(pendingData))
            {
                // The result must be well-formed XML, or XElement.Parse throws.
                XElement pendingXEle = XElement.Parse(pendingData);
                foreach (var pendingItem in pendingXEle.Elements())
                {
                    ProductionFENTAZASalesOrderPendingWindow pendingSet = new ProductionFENTAZASalesOrderPendingWindow();
                    // Every row carries the current screen's MenuItemId, taken from _fmData.
                    pendingSet.CurrentScreenMenuItemId = _fmData.MenuItemId;
                    // Every attribute is optional; a missing one leaves that property as the new
                    // object starts.
                    if (pendingItem.Attribute("StorageBinId") != null)
                        pendingSet.StorageBin = lh.GetMasterDataFromDataBaseUsingMstId(pendingItem.Attribute("StorageBinId").Value);
                    if (pendingItem.Attribute("SOVNo") != null)
                        pendingSet.SOVoucherNo = pendingItem.Attribute("SOVNo").Value;
                    if (pendingItem.Attribute("VoucherNo") != null)
                        pendingSet.WOVoucherNo = pendingItem.Attribute("VoucherNo").Value;
                    if (pendingItem.Attribute("ProductId") != null)
                        pendingSet.Product = lh.GetMasterDataFromDataBaseUsingMstId(pendingItem.Attribute("ProductId").Value);
                    // SizeSet and Color are resolved through GetMasterDataFromDataBaseUsingMstId
                    // here, whereas the body fillers use GetCommonMstData for them.
                    if (pendingItem.Attribute("SizeSetId") != null)
                        pendingSet.SizeSet = lh.GetMasterDataFromDataBaseUsingMstId(pendingItem.Attribute("SizeSetId").Value);
                    if (pendingItem.Attribute("ColorId") != null)
                        pendingSet.Color = lh.GetMasterDataFromDataBaseUsingMstId(pendingItem.Attribute("ColorId").Value);
                    if (pendingItem.Attribute("SOQty") != null)
                        pendingSet.SaleOrderQty = Convert.ToDecimal(pendingItem.Attribute("SOQty").Value);
                    if (pendingItem.Attribute("WOQty") != null)
                        pendingSet.WOQty = Convert.ToDecimal(pendingItem.Attribute("WOQty").Value);
                    if (pendingItem.Attribute("ActualQty") != null)
                        pendingSet.ActualQty = Convert.ToDecimal(pendingItem.Attribute("ActualQty").Value);
                    if (pendingItem.Attribute("BalanceQty") != null)
                        pendingSet.BalanceQty = Convert.ToDecimal(pendingItem.Attribute("BalanceQty").Value);
                    // These ids are parsed as 64-bit integers, so a non-numeric value throws.
                    if (pendingItem.Attribute("IsPacksWiseOrder") != null) pendingSet.IsPacksWiseOrder = Convert.ToInt64(pendingItem.Attribute("IsPacksWiseOrder").Value);
                    if (pendingItem.Attribute("SalesOrderTransId") != null) pendingSet.SalesOrderTransId = Convert.ToInt64(pendingItem.Attribute("SalesOrderTransId").Value);
                    if (pendingItem.Attribute("PlanningTransId") != null) pendingSet.PlanningTransId = Convert.ToInt64(pendingItem.Attribute("PlanningTransId").Value);
                    if (pendingItem.Attribute("ParentPlanningTransId") != null) pendingSet.ParentPlanningTransId = Convert.ToInt64(pendingItem.Attribute("ParentPlanningTransId").Value);
                    dataArranged.Add(pendingSet);
                }
            }
            return dataArranged;
        }

    }
}

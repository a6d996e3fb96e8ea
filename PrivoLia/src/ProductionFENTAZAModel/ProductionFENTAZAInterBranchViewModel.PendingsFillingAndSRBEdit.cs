/*
 * Turns XML about pending orders and saved vouchers into rows of the inter-branch transfer grid
 * held in _bodyDataSource. Three fill methods build ProductionFENTAZAInterBranchBodyDataNew rows.
 * The first matches each ProductsData element against a separate pending tree and subtracts
 * set-off totals read from PendingSetoff.xml. The two server variants group flat elements by
 * pending voucher number and then by DepartmentId or BeatId, and roll each group's elements into
 * size lines. All three fill methods end by calling AddNewRowToTheDataGridWithHeaderMstValues. The
 * two edit-mode methods walk a saved voucher, send its Header to HeaderFillingValuesAtEditMode and
 * its Products to a body filler, and pass along whichever PendingSetoff element they met earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.Data.SqlClient;
using TalleTor.DataModel;
using PrivoLia;
using TalleTor;

namespace PrivoLia.ProductionFENTAZAModel
{
        public partial class ProductionFENTAZAInterBranchViewModel
        {
            /// <summary>
            /// Builds one grid row per ProductsData child of productsXEle and takes pending
            /// voucher, route, location and pending quantity from pendingXele. It then reduces the
            /// pending quantity by the set-offs already stored for that PendingId and uses the
            /// remainder as the row's default quantity.
            /// </summary>
            public void BodyFillingValuesForPendingsFilling(XElement productsXEle, XElement pendingXele,bool clearingRequired)
            {
                // With clearingRequired the grid is rebuilt from scratch. Otherwise existing rows
                // stay and only the last one is dropped before the new rows are appended after
                // them.
                if (clearingRequired)
                {
                    _bodyDataSource.Clear();
                }
                else
                {
                    // Expects the collection to hold at least one row here, because RemoveAt(Count
                    // - 1) on an empty collection throws ArgumentOutOfRangeException.
                    _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
                }
                // Only children named ProductsData become rows. Any other child name is skipped
                // silently.
                foreach (XElement subParentxELe in productsXEle.Elements())
                {
                    if (subParentxELe.Name.ToString() == "ProductsData")
                    {
                        // Each row is constructed with this view model, so the row can reach
                        // view-model state later.
                        ProductionFENTAZAInterBranchBodyDataNew m_prodFENTAZAInterBranchBodyData = new ProductionFENTAZAInterBranchBodyDataNew(this);

                        // ProductId, TransId and RNo are read without a null check, so a
                        // ProductsData element missing any of them throws.
                        m_prodFENTAZAInterBranchBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(subParentxELe.Attribute("ProductId").Value);
                        // transId is kept only in this local variable, where it is used together
                        // with RNo to pick this product's entries out of the Pending section.
                        Int64 transId = Convert.ToInt64(subParentxELe.Attribute("TransId").Value);
                        m_prodFENTAZAInterBranchBodyData.RNo = Convert.ToInt32(subParentxELe.Attribute("RNo").Value);

                        // pendingXele is optional. When it is null or empty, the pending fields
                        // keep whatever the row's constructor set, and the set-off lookup below
                        // still runs with that PendingId.
                        if (pendingXele != null)
                        {
                            if (pendingXele.HasElements)
                            {
                                // The same pending tree is scanned for every product, so the
                                // Voucher and Header sections give identical values to every row
                                // built in this call.
                                foreach (XElement headPendElement in pendingXele.Elements())
                                {
                                    if (headPendElement.Name.ToString() == "Voucher")
                                    {
                                        // If the Voucher section has several children, each one
                                        // overwrites PendingVNo and the last child wins.
                                        foreach (XElement voucherNodes in headPendElement.Elements())
                                        {
                                            // Series and number are joined with a single space,
                                            // for example VS "A" and VN "7" give "A 7".
                                            m_prodFENTAZAInterBranchBodyData.PendingVNo = voucherNodes.Attribute("VS").Value + " " + voucherNodes.Attribute("VN").Value.ToString();
                                        }
                                    }
                                    if (headPendElement.Name.ToString() == "Header")
                                    {
                                        foreach (XElement headerNodes in headPendElement.Elements())
                                        {
                                            // RouteId and LocationId are each optional. An absent
                                            // attribute leaves TransitBin or FromLocation
                                            // untouched, and a later header child can overwrite an
                                            // earlier one.
                                            if (headerNodes.Attribute("RouteId") != null)
                                            {
                                                m_prodFENTAZAInterBranchBodyData.TransitBin = lh.GetCommonMstData(headerNodes.Attribute("RouteId").Value);
                                            }
                                            if (headerNodes.Attribute("LocationId") != null)
                                            {
                                                m_prodFENTAZAInterBranchBodyData.FromLocation = lh.GetCommonMstData(headerNodes.Attribute("LocationId").Value);
                                            }
                                        }
                                    }
                                    if (headPendElement.Name.ToString() == "Pending")
                                    {
                                        // Selects the pending entries whose RNo and TransId both
                                        // equal this product's. Every child of Pending must carry
                                        // both attributes, because reading .Value on a missing
                                        // attribute throws before the comparison.
                                        List<XElement> pendList = headPendElement.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(m_prodFENTAZAInterBranchBodyData.RNo) && Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                        if (pendList != null && pendList.Count > 0)
                                        {
                                            // When several entries match, each overwrites
                                            // PendingId and PendingQty, so only the last match
                                            // counts. Its quantity is not added to the others.
                                            foreach (XElement pendingNodes in pendList)
                                            {
                                                m_prodFENTAZAInterBranchBodyData.PendingId = Convert.ToInt64(pendingNodes.Attribute("PendingId").Value);
                                                m_prodFENTAZAInterBranchBodyData.PendingQty = Convert.ToDecimal(pendingNodes.Attribute("PendingValue").Value);
                                            }
                                        }
                                    }

                                }
                            }
                        }

                            // Adds up every PendingSetoffValue recorded in PendingSetoff.xml under
                            // this PendingId. If there are no matching records the sum of the
                            // empty sequence is 0, and the balance equals the full pending
                            // quantity.
                            decimal m_pendSetoffQty = (from tp in tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", m_prodFENTAZAInterBranchBodyData.PendingId.ToString())
                                                       select Convert.ToDecimal(tp.Attribute("PendingSetoffValue").Value)).Sum();



                            // For example, a pending quantity of 100 with set-offs of 30 and 20
                            // leaves a balance of 50.
                            m_prodFENTAZAInterBranchBodyData.PendingBalanceQty = m_prodFENTAZAInterBranchBodyData.PendingQty - m_pendSetoffQty;
                            m_prodFENTAZAInterBranchBodyData.Unit = lh.GetCommonMstData(subParentxELe.Attribute("UnitId").Value);
                            m_prodFENTAZAInterBranchBodyData.CF = Convert.ToDecimal(subParentxELe.Attribute("CF").Value);
                            // The entry quantity starts at the outstanding balance, so by default
                            // a row takes everything still pending.
                            m_prodFENTAZAInterBranchBodyData.Qty = m_prodFENTAZAInterBranchBodyData.PendingBalanceQty;
                            // Quantity in base units is the entered quantity times the conversion
                            // factor. Continuing the example, 50 × CF 12 gives 600.
                            m_prodFENTAZAInterBranchBodyData.QtyInBase = (m_prodFENTAZAInterBranchBodyData.Qty) * m_prodFENTAZAInterBranchBodyData.CF;
                            // The base unit is looked up from the product's Id, so Product must
                            // already be set at this point.
                            MstBaseUnitData m_mstBaseUnitData = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(m_prodFENTAZAInterBranchBodyData.Product.Id);
                            m_prodFENTAZAInterBranchBodyData.BaseUnit = m_mstBaseUnitData.BaseUnit;

                            m_prodFENTAZAInterBranchBodyData.Rate = Convert.ToDecimal(subParentxELe.Attribute("Rate").Value);
                            m_prodFENTAZAInterBranchBodyData.Gross = Convert.ToDecimal(subParentxELe.Attribute("Gross").Value);
                            // GrossInCC converts Gross with the header's exchange rate, for
                            // example 200 × 1.5 = 300.
                            m_prodFENTAZAInterBranchBodyData.GrossInCC = m_prodFENTAZAInterBranchBodyData.Gross * _headerData.ExchangeRate;
                            // The row's storage bin comes from the product element's BinId.
                            m_prodFENTAZAInterBranchBodyData.StorageBin = lh.GetCommonMstData(subParentxELe.Attribute("BinId").Value);
                            // The stock balance is queried with the header's branch, location and
                            // storage bin, not with the row's own StorageBin set just above, so
                            // _headerData must have all three set.
                            m_prodFENTAZAInterBranchBodyData.Balance = m_prodFENTAZAInterBranchBodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id,
                                _headerData.Location.Id, _headerData.StorageBin.Id, m_prodFENTAZAInterBranchBodyData.Product);
                            m_prodFENTAZAInterBranchBodyData.Executive = lh.GetCommonMstData(subParentxELe.Attribute("ExecutiveId").Value);
                            // An executive Id of 0 means the product element named no executive,
                            // so the header's executive is used instead.
                            if (m_prodFENTAZAInterBranchBodyData.Executive.Id == 0)
                                m_prodFENTAZAInterBranchBodyData.Executive = _headerData.Executive;
                            m_prodFENTAZAInterBranchBodyData.LineInfo = subParentxELe.Attribute("LineInfo").Value;
                            // Rows are appended in the order their ProductsData elements appear.
                            _bodyDataSource.Add(m_prodFENTAZAInterBranchBodyData);
                    }
                }
                // Runs after all product rows are added, so whatever row it adds follows them.
                AddNewRowToTheDataGridWithHeaderMstValues();
            }

            /// <summary>
            /// Builds rows from a flat list of product elements. It groups the elements first by
            /// PendingVNo and then by DepartmentId, makes one row per group and one size line per
            /// element in the group. Row totals are the sums of the size lines, and descriptive
            /// fields come from the group's first element.
            /// </summary>
            public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle,bool clearingRequired)
            {
                // There is no else branch here, so when clearingRequired is false every existing
                // row is kept and new rows are appended after them.
                if (clearingRequired)
                {
                    _bodyDataSource.Clear();
                }
                
                // A null or childless productsXEle adds no product rows, and control falls through
                // to the final new-row call.
                if (productsXEle != null)
                {
                    if (productsXEle.HasElements)
                    {

                        // Distinct keeps the order of first appearance, so groups follow document
                        // order. Elements without PendingVNo never reach any row.
                        List<string> pendingVNos = productsXEle.Elements().Where(x => x.Attribute("PendingVNo") != null).Select(x => x.Attribute("PendingVNo").Value).Distinct().ToList();

                        if (pendingVNos != null && pendingVNos.Count > 0)
                        {
                            foreach (string sPendingVNo in pendingVNos)
                            {

                                // Collects every element that belongs to the current pending
                                // voucher number.
                                List<XElement> vNoWiseProductListXele = productsXEle.Elements().Where(x => x.Attribute("PendingVNo") != null && x.Attribute("PendingVNo").Value.Equals(sPendingVNo)).ToList();
                                if (vNoWiseProductListXele != null && vNoWiseProductListXele.Count > 0)
                                {

                                    // Within a voucher, elements are further grouped by distinct
                                    // DepartmentId values. Elements lacking DepartmentId are
                                    // dropped.
                                    List<string> prodIds = vNoWiseProductListXele.Where(x => x.Attribute("DepartmentId") != null).Select(x => x.Attribute("DepartmentId").Value).Distinct().ToList();
                                    if (prodIds != null && prodIds.Count > 0)
                                    {
                                        foreach (string prodId in prodIds)
                                        {
                                            // Each DepartmentId subgroup becomes exactly one grid
                                            // row.
                                            List<XElement> prodWiseSizesEle = vNoWiseProductListXele.Where(x => x.Attribute("DepartmentId") != null && x.Attribute("DepartmentId").Value.Equals(prodId)).ToList();
                                            if (prodWiseSizesEle != null && prodWiseSizesEle.Count > 0)
                                            {

                                        // One row per pair of voucher number and DepartmentId. For
                                        // example, voucher A with DepartmentIds 1 and 2 and
                                        // voucher B with DepartmentId 1 produce three rows.
                                        ProductionFENTAZAInterBranchBodyDataNew m_prodFENTAZAInterBranchBodyData = new ProductionFENTAZAInterBranchBodyDataNew(this);
                                        // Row-level fields are read only from the group's first
                                        // element. Later elements in the group contribute only to
                                        // the size lines.
                                        m_prodFENTAZAInterBranchBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(prodWiseSizesEle[0].Attribute("ProductId").Value);
                                        // ProductGroup is the name of the item record found
                                        // through the product's ParentId.
                                        m_prodFENTAZAInterBranchBodyData.ProductGroup = lh.GetItemMstData(m_prodFENTAZAInterBranchBodyData.Product.ParentId).BaseData.Name;//item group

                                        if (prodWiseSizesEle[0].Attribute("SalesOrderTransId") != null)
                                             m_prodFENTAZAInterBranchBodyData.SalesOrderTransId = Convert.ToInt64(prodWiseSizesEle[0].Attribute("SalesOrderTransId").Value);
                                        // AreaId is parsed as an Int64 and stored in
                                        // IsPacksWiseOrder.
                                        if (prodWiseSizesEle[0].Attribute("AreaId") != null)
                                             m_prodFENTAZAInterBranchBodyData.IsPacksWiseOrder = Convert.ToInt64(prodWiseSizesEle[0].Attribute("AreaId").Value);

                                        // BEDRate, when present, sets both the pending pack count
                                        // and the entered pack count to the same value.
                                        if (prodWiseSizesEle[0].Attribute("BEDRate") != null)
                                        {
                                            m_prodFENTAZAInterBranchBodyData.PendingPacks = Convert.ToDecimal(prodWiseSizesEle[0].Attribute("BEDRate").Value);
                                            m_prodFENTAZAInterBranchBodyData.NoofPacks = Convert.ToDecimal(prodWiseSizesEle[0].Attribute("BEDRate").Value);
                                        }
                                        // PendingVNo is read without a check because the filtering
                                        // above guarantees that every element in the group has it.
                                        m_prodFENTAZAInterBranchBodyData.PendingVNo = prodWiseSizesEle[0].Attribute("PendingVNo").Value;
                                        if (prodWiseSizesEle[0].Attribute("SaleOrderLocationId") != null)
                                            m_prodFENTAZAInterBranchBodyData.ToLocation = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("SaleOrderLocationId").Value);
                                        if (prodWiseSizesEle[0].Attribute("SaleOrderBinId") != null)
                                            m_prodFENTAZAInterBranchBodyData.ToStorageBin = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("SaleOrderBinId").Value);
                                        if (prodWiseSizesEle[0].Attribute("RouteId") != null)
                                            m_prodFENTAZAInterBranchBodyData.SizeSet = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("RouteId").Value);
                                        if (prodWiseSizesEle[0].Attribute("ColorId") != null)
                                            m_prodFENTAZAInterBranchBodyData.Color = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("ColorId").Value);
                                        if (prodWiseSizesEle[0].Attribute("Narration3") != null)
                                            m_prodFENTAZAInterBranchBodyData.ConsignmentNo = prodWiseSizesEle[0].Attribute("Narration3").Value;
                                        if (prodWiseSizesEle[0].Attribute("Narration2") != null)
                                            m_prodFENTAZAInterBranchBodyData.PartNo2 = prodWiseSizesEle[0].Attribute("Narration2").Value;

                                        // UnitId and CF are required on the first element, and a
                                        // missing one throws.
                                        m_prodFENTAZAInterBranchBodyData.Unit = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("UnitId").Value);
                                        m_prodFENTAZAInterBranchBodyData.CF = Convert.ToDecimal(prodWiseSizesEle[0].Attribute("CF").Value);
                                        // Every element of the group becomes one size line
                                        // attached to the row.
                                        foreach (XElement subSizesProductsXele in prodWiseSizesEle)
                                        {
                                            // Each size line is created with its own new
                                            // ProductsSizeWiseQtyViewModel.
                                            ProductsSizeWiseQtyData m_productsSizeWiseQtyData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                                                    if (subSizesProductsXele.Attribute("PlanningVNo") != null)
                                                        m_productsSizeWiseQtyData.PlanningVNo = subSizesProductsXele.Attribute("PlanningVNo").Value;
                                                    if (subSizesProductsXele.Attribute("SizeId") != null)
                                                        m_productsSizeWiseQtyData.Size = lh.GetCommonMstData(subSizesProductsXele.Attribute("SizeId").Value);

                                                    if (subSizesProductsXele.Attribute("PendingId") != null)
                                                        m_productsSizeWiseQtyData.PendingId = Convert.ToInt64(subSizesProductsXele.Attribute("PendingId").Value);
                                                    if (subSizesProductsXele.Attribute("PlanningPendingId") != null)
                                                        m_productsSizeWiseQtyData.PlanningPendingId = Convert.ToInt64(subSizesProductsXele.Attribute("PlanningPendingId").Value);

                                                    // AddlDiscRate is stored as the size's quantity per
                                                    // pack.
                                                    if (subSizesProductsXele.Attribute("AddlDiscRate") != null)
                                                        m_productsSizeWiseQtyData.SizesQtyPerPack = Convert.ToDecimal(subSizesProductsXele.Attribute("AddlDiscRate").Value);
                                                    if (subSizesProductsXele.Attribute("PendingQty") != null)
                                                        m_productsSizeWiseQtyData.PendingQty = Convert.ToDecimal(subSizesProductsXele.Attribute("PendingQty").Value);
                                                    // The size's entry quantity starts at its
                                                    // outstanding balance, the same default the row
                                                    // itself uses.
                                                    if (subSizesProductsXele.Attribute("PendingBalanceQty") != null)
                                                    {
                                                        m_productsSizeWiseQtyData.PendingBalQty = Convert.ToDecimal(subSizesProductsXele.Attribute("PendingBalanceQty").Value);
                                                        m_productsSizeWiseQtyData.Qty = Convert.ToDecimal(subSizesProductsXele.Attribute("PendingBalanceQty").Value);
                                                    }
                                                    m_prodFENTAZAInterBranchBodyData.SizesDataSource.Add(m_productsSizeWiseQtyData);
                                                }
                                                // Row totals are recomputed from all size lines. For
                                                // example, sizes with balances 4, 6 and 10 give a
                                                // row PendingBalanceQty of 20, and Qty is then 20.
                                                m_prodFENTAZAInterBranchBodyData.PendingQty = m_prodFENTAZAInterBranchBodyData.SizesDataSource.Sum(x => x.PendingQty);
                                                m_prodFENTAZAInterBranchBodyData.PendingBalanceQty = m_prodFENTAZAInterBranchBodyData.SizesDataSource.Sum(x => x.PendingBalQty);

                                                m_prodFENTAZAInterBranchBodyData.Qty = m_prodFENTAZAInterBranchBodyData.PendingBalanceQty;
                                                // With CF 1 the example's QtyInBase is 20 × 1 = 20.
                                                m_prodFENTAZAInterBranchBodyData.QtyInBase = (m_prodFENTAZAInterBranchBodyData.Qty) * m_prodFENTAZAInterBranchBodyData.CF;
                                                MstBaseUnitData m_mstBaseUnitData = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(m_prodFENTAZAInterBranchBodyData.Product.Id);
                                                m_prodFENTAZAInterBranchBodyData.BaseUnit = m_mstBaseUnitData.BaseUnit;

                                                // Rate and Gross come from the first element only
                                                // and are not summed across sizes. PRate starts
                                                // equal to Rate.
                                                m_prodFENTAZAInterBranchBodyData.Rate = Convert.ToDecimal(prodWiseSizesEle[0].Attribute("Rate").Value);
                                                m_prodFENTAZAInterBranchBodyData.PRate = m_prodFENTAZAInterBranchBodyData.Rate;
                                                m_prodFENTAZAInterBranchBodyData.Gross = Convert.ToDecimal(prodWiseSizesEle[0].Attribute("Gross").Value);
                                                // GrossInCC uses the header exchange rate, which is
                                                // read before the row's own ExchangeRate attribute
                                                // is applied further down.
                                                m_prodFENTAZAInterBranchBodyData.GrossInCC = m_prodFENTAZAInterBranchBodyData.Gross * _headerData.ExchangeRate;
                                        // TransitBinId and TransferedLocationId are optional and
                                        // fill the row's transit bin and source location when
                                        // present.
                                        if (prodWiseSizesEle[0].Attribute("TransitBinId") != null)
                                        {
                                            m_prodFENTAZAInterBranchBodyData.TransitBin = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("TransitBinId").Value);
                                        }
                                        if (prodWiseSizesEle[0].Attribute("TransferedLocationId") != null)
                                        {
                                            m_prodFENTAZAInterBranchBodyData.FromLocation = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("TransferedLocationId").Value);
                                        }                                                        
                                                
                                                // The stock balance is queried with the header's
                                                // branch, location and storage bin, so _headerData
                                                // must have all three set.
                                                m_prodFENTAZAInterBranchBodyData.Balance = m_prodFENTAZAInterBranchBodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                    _headerData.Location.Id, _headerData.StorageBin.Id, m_prodFENTAZAInterBranchBodyData.Product);
                                                // ExecutiveId is required. An executive Id of 0
                                                // falls back to the header's executive.
                                                m_prodFENTAZAInterBranchBodyData.Executive = lh.GetCommonMstData(prodWiseSizesEle[0].Attribute("ExecutiveId").Value);
                                                if (m_prodFENTAZAInterBranchBodyData.Executive.Id == 0)
                                                    m_prodFENTAZAInterBranchBodyData.Executive = _headerData.Executive;
                                                // Narration1, LineInfo, CurrencyId and ExchangeRate
                                                // are all optional and are copied only when present.
                                                if (prodWiseSizesEle[0].Attribute("Narration1") != null)
                                                    m_prodFENTAZAInterBranchBodyData.Narration1 = prodWiseSizesEle[0].Attribute("Narration1").Value;
                                                if (prodWiseSizesEle[0].Attribute("LineInfo") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.LineInfo = prodWiseSizesEle[0].Attribute("LineInfo").Value;
                                                }
                                                if (prodWiseSizesEle[0].Attribute("CurrencyId") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.CurrencyId = Convert.ToInt64(prodWiseSizesEle[0].Attribute("CurrencyId").Value);
                                                }
                                                if (prodWiseSizesEle[0].Attribute("ExchangeRate") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.ExchangeRate = Convert.ToDecimal(prodWiseSizesEle[0].Attribute("ExchangeRate").Value);
                                                }
                                                
                                                
                                                // Each row is added only once all of its size lines
                                                // and totals are in place.
                                                _bodyDataSource.Add(m_prodFENTAZAInterBranchBodyData);
                                            }//prodWiseSizesEle
                                        }//for productid
                                    }//productIds
                                }//vNoWiseProductListXele
                            }//pendingVnos
                        }
                    }
                }

                // Runs whether or not any rows were built, so even empty input ends with this
                // call.
                AddNewRowToTheDataGridWithHeaderMstValues();
            }

            /// <summary>
            /// Follows the same scheme as the DepartmentId variant but groups each voucher's
            /// elements by BeatId. It also reads MITransId and a row-level PendingId, sets the
            /// pending balance packs, uses PendingVNo as each size's planning voucher number, and
            /// lets SizesQtyPerPack override AddlDiscRate.
            /// </summary>
            public void BodyFillingValuesForPendingsFillingAtServer1(XElement productsXEle, bool clearingRequired)
            {
                if (clearingRequired)
                {
                    // When clearingRequired is false, existing rows are kept and new rows are
                    // appended after them.
                    _bodyDataSource.Clear();
                }

                // A null or childless productsXEle adds no product rows, and control falls through
                // to the final new-row call.
                if (productsXEle != null)
                {
                    if (productsXEle.HasElements)
                    {

                        // Distinct keeps the order of first appearance, so groups follow document
                        // order. Elements without PendingVNo never reach any row.
                        List<string> pendingVNos = productsXEle.Elements().Where(x => x.Attribute("PendingVNo") != null).Select(x => x.Attribute("PendingVNo").Value).Distinct().ToList();

                        if (pendingVNos != null && pendingVNos.Count > 0)
                        {
                            foreach (string sPendingVNo in pendingVNos)
                            {

                                List<XElement> vNoWiseProductListXele = productsXEle.Elements().Where(x => x.Attribute("PendingVNo") != null && x.Attribute("PendingVNo").Value.Equals(sPendingVNo)).ToList();
                                if (vNoWiseProductListXele != null && vNoWiseProductListXele.Count > 0)
                                {

                                    // Groups the voucher's elements by distinct BeatId. Elements
                                    // without BeatId are not shown in the grid.
                                    List<string> BeatIds = vNoWiseProductListXele.Where(x => x.Attribute("BeatId") != null).Select(x => x.Attribute("BeatId").Value).Distinct().ToList();
                                    if (BeatIds != null && BeatIds.Count > 0)
                                    {
                                        foreach (string BeatId in BeatIds)
                                        {
                                            List<XElement> beatWiseSizesEle = vNoWiseProductListXele.Where(x => x.Attribute("BeatId") != null && x.Attribute("BeatId").Value.Equals(BeatId)).ToList();
                                            if (beatWiseSizesEle != null && beatWiseSizesEle.Count > 0)
                                            {

                                                // One row per pair of voucher number and BeatId.
                                                // Row-level values come from the group's first
                                                // element.
                                                ProductionFENTAZAInterBranchBodyDataNew m_prodFENTAZAInterBranchBodyData = new ProductionFENTAZAInterBranchBodyDataNew(this);
                                                m_prodFENTAZAInterBranchBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(beatWiseSizesEle[0].Attribute("ProductId").Value);
                                                m_prodFENTAZAInterBranchBodyData.ProductGroup = lh.GetItemMstData(m_prodFENTAZAInterBranchBodyData.Product.ParentId).BaseData.Name;//item group

                                                if (beatWiseSizesEle[0].Attribute("SalesOrderTransId") != null)
                                                        m_prodFENTAZAInterBranchBodyData.SalesOrderTransId = Convert.ToInt64(beatWiseSizesEle[0].Attribute("SalesOrderTransId").Value);
                                                // MITransId is read here and not in the DepartmentId
                                                // variant.
                                                if (beatWiseSizesEle[0].Attribute("MITransId") != null)
                                                    m_prodFENTAZAInterBranchBodyData.MITransId = Convert.ToInt64(beatWiseSizesEle[0].Attribute("MITransId").Value);
                                                if (beatWiseSizesEle[0].Attribute("AreaId") != null)
                                                    m_prodFENTAZAInterBranchBodyData.IsPacksWiseOrder = Convert.ToInt64(beatWiseSizesEle[0].Attribute("AreaId").Value);

                                                // The row's PendingId comes from the first element,
                                                // while each size line below keeps its own
                                                // PendingId.
                                                if (beatWiseSizesEle[0].Attribute("PendingId") != null)
                                                    m_prodFENTAZAInterBranchBodyData.PendingId = Convert.ToInt64(beatWiseSizesEle[0].Attribute("PendingId").Value);

                                                // BEDRate sets three pack figures at once: balance,
                                                // pending and entered packs all start equal.
                                                if (beatWiseSizesEle[0].Attribute("BEDRate") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.PendingBalancePacks = Convert.ToDecimal(beatWiseSizesEle[0].Attribute("BEDRate").Value);
                                                    m_prodFENTAZAInterBranchBodyData.PendingPacks = Convert.ToDecimal(beatWiseSizesEle[0].Attribute("BEDRate").Value);
                                                    m_prodFENTAZAInterBranchBodyData.NoofPacks = Convert.ToDecimal(beatWiseSizesEle[0].Attribute("BEDRate").Value);
                                                }
                                                m_prodFENTAZAInterBranchBodyData.PendingVNo = beatWiseSizesEle[0].Attribute("PendingVNo").Value;
                                                if (beatWiseSizesEle[0].Attribute("RouteId") != null)
                                                    m_prodFENTAZAInterBranchBodyData.SizeSet = lh.GetCommonMstData(beatWiseSizesEle[0].Attribute("RouteId").Value);
                                                if (beatWiseSizesEle[0].Attribute("ColorId") != null)
                                                    m_prodFENTAZAInterBranchBodyData.Color = lh.GetCommonMstData(beatWiseSizesEle[0].Attribute("ColorId").Value);
                                                if (beatWiseSizesEle[0].Attribute("Narration3") != null)
                                                    m_prodFENTAZAInterBranchBodyData.ConsignmentNo = beatWiseSizesEle[0].Attribute("Narration3").Value;
                                    
                                                if (beatWiseSizesEle[0].Attribute("Narration2") != null)
                                                    m_prodFENTAZAInterBranchBodyData.PartNo2 = beatWiseSizesEle[0].Attribute("Narration2").Value;

                                                // UnitId and CF are required on the first element,
                                                // and a missing one throws.
                                                m_prodFENTAZAInterBranchBodyData.Unit = lh.GetCommonMstData(beatWiseSizesEle[0].Attribute("UnitId").Value);
                                                m_prodFENTAZAInterBranchBodyData.CF = Convert.ToDecimal(beatWiseSizesEle[0].Attribute("CF").Value);
                                                foreach (XElement subSizesProductsXele in beatWiseSizesEle)
                                                {
                                                    ProductsSizeWiseQtyData m_productsSizeWiseQtyData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());

                                                    // The size line's PlanningVNo is filled from
                                                    // PendingVNo, not from a PlanningVNo attribute.
                                                    if (subSizesProductsXele.Attribute("PendingVNo") != null)
                                                        m_productsSizeWiseQtyData.PlanningVNo = subSizesProductsXele.Attribute("PendingVNo").Value;
                                                    if (subSizesProductsXele.Attribute("SizeId") != null)
                                                        m_productsSizeWiseQtyData.Size = lh.GetCommonMstData(subSizesProductsXele.Attribute("SizeId").Value);

                                                    if (subSizesProductsXele.Attribute("PendingId") != null)
                                                        m_productsSizeWiseQtyData.PendingId = Convert.ToInt64(subSizesProductsXele.Attribute("PendingId").Value);
                                                    

                                                    // AddlDiscRate sets the per-pack quantity first. A
                                                    // SizesQtyPerPack attribute further down replaces it
                                                    // when present.
                                                    if (subSizesProductsXele.Attribute("AddlDiscRate") != null)
                                                        m_productsSizeWiseQtyData.SizesQtyPerPack = Convert.ToDecimal(subSizesProductsXele.Attribute("AddlDiscRate").Value);
                                                    if (subSizesProductsXele.Attribute("PendingQty") != null)
                                                        m_productsSizeWiseQtyData.PendingQty = Convert.ToDecimal(subSizesProductsXele.Attribute("PendingQty").Value);
                                                    // Balance quantity also sets the size's entry
                                                    // quantity, so each size defaults to its full
                                                    // outstanding amount.
                                                    if (subSizesProductsXele.Attribute("PendingBalanceQty") != null)
                                                    {
                                                        m_productsSizeWiseQtyData.PendingBalQty = Convert.ToDecimal(subSizesProductsXele.Attribute("PendingBalanceQty").Value);
                                                        m_productsSizeWiseQtyData.Qty = Convert.ToDecimal(subSizesProductsXele.Attribute("PendingBalanceQty").Value);
                                                    }
                                                    
                                                    // Because it runs after the AddlDiscRate step,
                                                    // SizesQtyPerPack wins when both attributes are
                                                    // present.
                                                    if (subSizesProductsXele.Attribute("SizesQtyPerPack") != null)
                                                    {
                                                        m_productsSizeWiseQtyData.SizesQtyPerPack = Convert.ToDecimal(subSizesProductsXele.Attribute("SizesQtyPerPack").Value);
                                                    }

                                                    m_prodFENTAZAInterBranchBodyData.SizesDataSource.Add(m_productsSizeWiseQtyData);
                                                }
                                                // Row totals are the sums over all size lines. For
                                                // example, pending quantities 5 and 7 give 12.
                                                m_prodFENTAZAInterBranchBodyData.PendingQty = m_prodFENTAZAInterBranchBodyData.SizesDataSource.Sum(x => x.PendingQty);
                                                m_prodFENTAZAInterBranchBodyData.PendingBalanceQty = m_prodFENTAZAInterBranchBodyData.SizesDataSource.Sum(x => x.PendingBalQty);

                                                m_prodFENTAZAInterBranchBodyData.Qty = m_prodFENTAZAInterBranchBodyData.PendingBalanceQty;
                                                // QtyInBase is the summed balance times CF, for
                                                // example 12 × 2 = 24.
                                                m_prodFENTAZAInterBranchBodyData.QtyInBase = (m_prodFENTAZAInterBranchBodyData.Qty) * m_prodFENTAZAInterBranchBodyData.CF;
                                                MstBaseUnitData m_mstBaseUnitData = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(m_prodFENTAZAInterBranchBodyData.Product.Id);
                                                m_prodFENTAZAInterBranchBodyData.BaseUnit = m_mstBaseUnitData.BaseUnit;

                                                m_prodFENTAZAInterBranchBodyData.Rate = Convert.ToDecimal(beatWiseSizesEle[0].Attribute("Rate").Value);
                                                m_prodFENTAZAInterBranchBodyData.PRate = m_prodFENTAZAInterBranchBodyData.Rate;
                                                m_prodFENTAZAInterBranchBodyData.Gross = Convert.ToDecimal(beatWiseSizesEle[0].Attribute("Gross").Value);
                                                // GrossInCC uses the header exchange rate, which is
                                                // read before the row's own ExchangeRate attribute
                                                // is applied further down.
                                                m_prodFENTAZAInterBranchBodyData.GrossInCC = m_prodFENTAZAInterBranchBodyData.Gross * _headerData.ExchangeRate;
                                                if (beatWiseSizesEle[0].Attribute("TransitBinId") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.TransitBin = lh.GetCommonMstData(beatWiseSizesEle[0].Attribute("TransitBinId").Value);
                                                }
                                                if (beatWiseSizesEle[0].Attribute("TransferedLocationId") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.FromLocation = lh.GetCommonMstData(beatWiseSizesEle[0].Attribute("TransferedLocationId").Value);
                                                }

                                                // The stock balance is queried with the header's
                                                // branch, location and storage bin, so _headerData
                                                // must have all three set.
                                                m_prodFENTAZAInterBranchBodyData.Balance = m_prodFENTAZAInterBranchBodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                    _headerData.Location.Id, _headerData.StorageBin.Id, m_prodFENTAZAInterBranchBodyData.Product);
                                                // ExecutiveId is required. An executive Id of 0
                                                // falls back to the header's executive.
                                                m_prodFENTAZAInterBranchBodyData.Executive = lh.GetCommonMstData(beatWiseSizesEle[0].Attribute("ExecutiveId").Value);
                                                if (m_prodFENTAZAInterBranchBodyData.Executive.Id == 0)
                                                    m_prodFENTAZAInterBranchBodyData.Executive = _headerData.Executive;
                                                if (beatWiseSizesEle[0].Attribute("Narration1") != null)
                                                    m_prodFENTAZAInterBranchBodyData.Narration1 = beatWiseSizesEle[0].Attribute("Narration1").Value;
                                                if (beatWiseSizesEle[0].Attribute("LineInfo") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.LineInfo = beatWiseSizesEle[0].Attribute("LineInfo").Value;
                                                }
                                                if (beatWiseSizesEle[0].Attribute("CurrencyId") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.CurrencyId = Convert.ToInt64(beatWiseSizesEle[0].Attribute("CurrencyId").Value);
                                                }
                                                if (beatWiseSizesEle[0].Attribute("ExchangeRate") != null)
                                                {
                                                    m_prodFENTAZAInterBranchBodyData.ExchangeRate = Convert.ToDecimal(beatWiseSizesEle[0].Attribute("ExchangeRate").Value);
                                                }


                                                // Each row is added only once all of its size lines
                                                // and totals are in place.
                                                _bodyDataSource.Add(m_prodFENTAZAInterBranchBodyData);
                                            }//beatWiseSizesEle
                                        }//for beatid
                                    }//BeatIds
                                }//vNoWiseProductListXele
                            }//pendingVnos
                        }
                    }
                }

                // Runs whether or not any rows were built.
                AddNewRowToTheDataGridWithHeaderMstValues();
            }

            /// <summary>
            /// Loads a saved voucher for editing by walking the grandchildren of editedDataXEle in
            /// document order. Header goes to HeaderFillingValuesAtEditMode, Products goes to
            /// BodyFillingValuesForStockReceived, and a PendingSetoff element becomes the set-off
            /// data handed to any Products section that follows it.
            /// </summary>
            public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRB(XElement editedDataXEle, bool requiredClear,bool editMode)
            {
                // Until a PendingSetoff element is met, the body filler receives this empty Data
                // element.
                XElement xEl = new XElement("Data");
                string m_orderNo = string.Empty;
                foreach (XElement parentXNode in editedDataXEle.Elements())
                {
                    // Only grandchildren of editedDataXEle are inspected, so Header, Products and
                    // PendingSetoff must sit one level below a parent node.
                    foreach (XElement xNode in parentXNode.Elements())
                    {
                     if (xNode.Name.ToString() == "Header")
                        {
                            // The header is refilled only when requiredClear is true. Otherwise
                            // the current header values stay.
                            if (requiredClear)
                            {
                                HeaderFillingValuesAtEditMode(xNode, editMode);
                            }
                        }
                        else if (xNode.Name.ToString() == "Products")
                        {
                            // Receives whatever xEl holds at this moment, so the set-off data
                            // reaches this Products section only if PendingSetoff came earlier in
                            // document order, even under a previous parent node.
                            BodyFillingValuesForStockReceived(xNode,xEl,requiredClear);
                            // Footer totals are recomputed after each Products section is loaded.
                            UpdateFooterData();
                        }
                        else if (xNode.Name.ToString() == "PendingSetoff")
                        {
                            // The latest PendingSetoff element replaces the previous one for every
                            // Products section that follows.
                            xEl = xNode;                         
                        }
                    }
                }
            }

            /// <summary>
            /// Works like the SRB edit loader but fills rows through
            /// BodyFillingValuesForStockTransfer, and stamps each PendingSetoff element with its
            /// parent's VoucherNo before passing it on.
            /// </summary>
            public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRBServer(XElement editedDataXEle, bool requiredClear, bool editMode)
            {
                // Until a PendingSetoff element is met, the body filler receives this empty Data
                // element.
                XElement xEl = new XElement("Data");
                string m_orderNo = string.Empty;
                foreach (XElement parentXNode in editedDataXEle.Elements())
                {
                    foreach (XElement xNode in parentXNode.Elements())
                    {
                        if (xNode.Name.ToString() == "Header")
                        {
                            // The header is refilled only when requiredClear is true.
                            if (requiredClear)
                            {
                                HeaderFillingValuesAtEditMode(xNode, editMode);
                            }
                        }
                        else if (xNode.Name.ToString() == "Products")
                        {
                            // Receives whatever xEl holds at this moment, so only a PendingSetoff
                            // placed earlier in document order reaches this call.
                            BodyFillingValuesForStockTransfer(xNode, xEl, requiredClear);
                            // Footer totals are recomputed after each Products section is loaded.
                            UpdateFooterData();
                        }
                        else if (xNode.Name.ToString() == "PendingSetoff")
                        {
                            // Adds the attribute to the caller's own XML tree. The parent node
                            // must carry VoucherNo or this throws, and passing the same tree a
                            // second time throws InvalidOperationException because the element
                            // already has a VoucherNo attribute.
                            xNode.Add(new XAttribute("VoucherNo", parentXNode.Attribute("VoucherNo").Value));
                            xEl = xNode;
                        }
                    }
                }
            }
        }
}

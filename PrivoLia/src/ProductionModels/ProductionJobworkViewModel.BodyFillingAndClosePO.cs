/*
 * Turns XML product rows into line objects for the production jobwork screen's grids, keeping each
 * filled collection as real lines followed by one blank entry row. BodyFillingValues builds the
 * main lines: it resolves master data, the BOM quantity, pending voucher details and CF-scaled
 * quantities, then appends the blank row, recomputes totals and refreshes balances for the header
 * branch and location. Other methods fill the BOM, invoice pending and close-PO views, and
 * GetPendingOrdersList queries the database for receiving pendings. When a fill method appends
 * instead of clearing, it first drops the current last row.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;

namespace PrivoLia.ProductionModels
{
    using PendingType = TalleTor.LandevelEnums.PendingType;
    public partial class ProductionJobworkViewModel
    {
        /// <summary>
        /// ClearingRequired false appends to the existing lines after dropping the last one, and
        /// fromPendingsbtn decides which built lines are kept. pendingType decides where pending
        /// voucher numbers are stored and is saved on every built line as PendingTypeId.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType, bool fromPendingsbtn)
        {
            //clearing the data source collections
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // The guard lets an empty collection through. Otherwise the last entry, normally
                // the blank row appended by a previous fill, is removed so it does not sit between
                // the old lines and the new ones.
                if (_bodyDataSource.Count > 0)
                {
                    _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
                }
            }
            // RNo counts only lines that pass the route check, so route ids 1, 2, 1, 3 give the
            // built lines RNo 1 and 2. It is assigned before the pendings filter further down, so
            // a line that filter discards still uses up a number.
            int RNo = 0;
            if (productsXEle != null)
            {
                // RtId is declared outside the loop, so an element with no RouteId attribute keeps
                // the previous element's route id. A first element without one sees 0 and is
                // built.
                int RtId = 0;
                foreach (XElement productsDataXEle in productsXEle.Elements())
                {
                    // Child elements with any other name are skipped and do not advance RNo.
                    if (productsDataXEle.Name.ToString() == StringHelper.ProductsData)
                    {
                        ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
                        if (productsDataXEle.Attribute(AttributeHelper.RouteId) != null)
                        {
                            RtId = Convert.ToInt32(productsDataXEle.Attribute(AttributeHelper.RouteId).Value);
                        }
                        // Elements with route id 1 are not built into main lines. Those are the
                        // rows BOMBodyFillingValuesForJW matches against the BOM collection.
                        if (RtId != 1)
                        {
                            RNo += 1;
                            data.RNo = RNo;

                            if (productsDataXEle.Attribute(AttributeHelper.ProductId) != null)
                            {
                                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute(AttributeHelper.ProductId).Value);
                            }
                            // When both ProductId and RawMaterialId are present, the raw material
                            // wins because it is assigned second.
                            if (productsDataXEle.Attribute(AttributeHelper.RawMaterialId) != null)
                            {
                                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute(AttributeHelper.RawMaterialId).Value);
                            }

                            // The scrap product is resolved separately and does not affect
                            // Product, Grade, Unit or the group handling below.
                            if (productsDataXEle.Attribute(AttributeHelper.ScrapProductId) != null)
                            {
                                data.Scrap = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute(AttributeHelper.ScrapProductId).Value);
                            }

                            // Grade starts as the product's grade master, found through lh by the
                            // product id. A SizeId attribute further down replaces it.
                            data.Grade = lh.GetMasterDataFromDataBaseUsingMstId(lh.GetGradeId(data.Product.Id));

                            //unit :
                            MstBaseUnitData already = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            // The product's base unit is used only when its id is positive. A
                            // UnitId attribute read later overrides it either way.
                            if (already.BaseUnit.Id > 0)
                            {
                                data.Unit = already.BaseUnit;
                            }

                            // ProductGroupList collects one MstType per group id. Two products in
                            // the same group add a single entry, but each line still gets its own
                            // MstType instance for that group.
                            if (data.Product != null)
                            {
                                MstType mstTypeData = new MstType();
                                mstTypeData.Id = data.Product.ParentId;
                                mstTypeData.Name = data.Product.Group.Name;
                                List<MstType> gult = new List<MstType>();
                                gult = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                                if (gult != null && gult.Count == 0)
                                {
                                    ProductGroupList.Add(mstTypeData);
                                }
                                data.ProductsGroupMstType = mstTypeData;
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.SizeId) != null)
                                data.Grade = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.SizeId).Value);

                            #region Ingradients
                            List<ItemIngradientsData> li = new List<ItemIngradientsData>();
                            // The BOM quantity comes from the ingredients of the header's finished
                            // product, so that product must be set on the header before lines are
                            // filled. The first ingredient whose id equals this line's product
                            // sets BOMQty; with no match BOMQty keeps its default.
                            li = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(_headerData.FinishedProduct.Id);
                            if (li != null && li.Count > 0)
                            {
                                List<ItemIngradientsData> resullt = li.Where(x => x.Ingradient.Id.Equals(data.Product.Id)).ToList();
                                if (resullt != null && resullt.Count > 0)
                                {
                                    data.BOMQty = resullt[0].Qty;
                                }
                            }
                            #endregion
                            // Each built line copies the header's finished product quantity as it
                            // is at fill time. This method does not pass later header changes on
                            // to the lines.
                            data.FinishedProductQty = _headerData.FinishedProductQty;
                            data.PendingTypeId = Convert.ToInt32(pendingType);

                            if (productsDataXEle.Attribute(AttributeHelper.CF) != null)
                            {
                                data.CF = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.CF).Value);
                            }

                            if (productsDataXEle.Attribute(AttributeHelper.PendingId) != null)
                            {
                                data.PendingId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.PendingId).Value);
                            }

                            // A positive ProjectId fills AgainestTransId first, and a positive
                            // AgainestTransId attribute then overwrites it. ProjectId 5 with
                            // AgainestTransId 9 gives 9, and ProjectId 5 with AgainestTransId 0
                            // keeps 5.
                            if (productsDataXEle.Attribute(AttributeHelper.ProjectId) != null && Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.ProjectId).Value) > 0) //Against SalesOrder we are storing projectid in previous design
                            {
                                data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.ProjectId).Value);
                            }

                            if (productsDataXEle.Attribute(AttributeHelper.AgainestTransId) != null && Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.AgainestTransId).Value) > 0)
                            {
                                data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.AgainestTransId).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.RefBillNo) != null)
                            {
                                data.PendingRefBillNo = productsDataXEle.Attribute(AttributeHelper.RefBillNo).Value;
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.RefBillDate) != null)
                            {
                                data.PendingRefBillDate = productsDataXEle.Attribute(AttributeHelper.RefBillDate).Value;
                            }
                            //conditional point for po module and so mdoule

                            if (pendingType.Equals(PendingType.Jobwork))
                            {
                                // For Jobwork, and in the final else for any type other than
                                // Receiving, the element's PendingVNo and its date go straight
                                // into the line's pending fields.
                                if (productsDataXEle.Attribute(AttributeHelper.PendingVNo) != null)
                                {
                                    data.PendingVNo = productsDataXEle.Attribute(AttributeHelper.PendingVNo).Value;
                                }
                                if (productsDataXEle.Attribute(AttributeHelper.PendingVNoDate) != null)
                                {
                                    data.PendingDate = productsDataXEle.Attribute(AttributeHelper.PendingVNoDate).Value;
                                }
                            }
                            else if (pendingType.Equals(PendingType.Receiving))
                            {
                                // For Receiving, the element's voucher number and date are stored
                                // as the indent. The pending voucher is then looked up in the
                                // database result by the element's RNo attribute, and the first
                                // matching row supplies PendingVNo and PendingDate. With no result
                                // or no match, those fields stay unset.
                                if (productsDataXEle.Attribute(AttributeHelper.PendingVNo) != null)
                                {
                                    data.IndentNo = productsDataXEle.Attribute(AttributeHelper.PendingVNo).Value;
                                }
                                if (productsDataXEle.Attribute(AttributeHelper.PendingVNoDate) != null)
                                {
                                    data.IndentDate = productsDataXEle.Attribute(AttributeHelper.PendingVNoDate).Value;
                                }
                                // The lookup runs once for each receiving line, so ten lines make
                                // ten database calls even when they share one indent number.
                                XElement pxe = GetPendingOrdersList(data.IndentNo, pendingType);
                                if (pxe != null)
                                {
                                    // The match compares the RNo attribute text of the source
                                    // element with that of each pending row, not the RNo counter
                                    // assigned above.
                                    List<XElement> xl = pxe.Elements().Where(x => x.Attribute(AttributeHelper.RNo).Value.Equals(productsDataXEle.Attribute(AttributeHelper.RNo).Value)).ToList();
                                    if (xl != null && xl.Count > 0)
                                    {
                                        if (xl[0].Attribute(AttributeHelper.PendingVNo) != null)
                                        {
                                            data.PendingVNo = xl[0].Attribute(AttributeHelper.PendingVNo).Value;
                                        }
                                        if (xl[0].Attribute(AttributeHelper.PendingVNoDate) != null)
                                        {
                                            data.PendingDate = xl[0].Attribute(AttributeHelper.PendingVNoDate).Value;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (productsDataXEle.Attribute(AttributeHelper.PendingVNo) != null)
                                {
                                    data.PendingVNo = productsDataXEle.Attribute(AttributeHelper.PendingVNo).Value;
                                }
                                if (productsDataXEle.Attribute(AttributeHelper.PendingVNoDate) != null)
                                {
                                    data.PendingDate = productsDataXEle.Attribute(AttributeHelper.PendingVNoDate).Value;
                                }
                            }
                           
                            if (productsDataXEle.Attribute(AttributeHelper.PendingQty) != null)
                            {
                                // Pending quantities are divided by CF to get line units. A
                                // missing or non-positive CF leaves PendingQty at its default, so
                                // no division by zero happens. For example, PendingQty 36 with CF
                                // 12 gives 3.
                                if (data.CF > 0)
                                {
                                    data.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.PendingQty).Value) / data.CF;
                                }
                            }

                            // The balance follows the same rule: 24 with CF 12 gives 2, and that
                            // value then sets Qty below.
                            if (productsDataXEle.Attribute(AttributeHelper.PendingBalanceQty) != null && data.CF > 0)
                            {
                                data.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.PendingBalanceQty).Value) / data.CF;
                            }

                            if (productsDataXEle.Attribute(AttributeHelper.UnitId) != null)
                            {
                                data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.UnitId).Value);
                            }
                            // An open pending balance overrides any saved quantity, so lines
                            // pulled from pendings start at the outstanding amount. Qty takes the
                            // balance that has already been divided by CF, QtyInBase that times CF.
                            if(data.PendingBalanceQty > 0)
                            {
                                data.Qty = data.PendingBalanceQty;
                                data.QtyInBase = data.PendingBalanceQty * data.CF;
                            }
                            else
                            {                                
                                // With no positive balance, the saved Qty and QtyInBase are taken
                                // as stored, with no CF conversion. Either one keeps its default
                                // when its attribute is absent.
                                if (productsDataXEle.Attribute(AttributeHelper.Qty) != null)
                                {
                                    data.Qty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.Qty).Value);
                                }
                                if (productsDataXEle.Attribute(AttributeHelper.QtyInBase) != null)
                                {
                                    data.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.QtyInBase).Value);
                                }
                            }
                            
                            // These attributes are stored under differently named line fields:
                            // FreeCF fills DamagedQty, FreeQty fills ScrapQty, ColorId fills
                            // Machine and CustomsDuty fills ConsumedElUnits.
                            if (productsDataXEle.Attribute(AttributeHelper.FreeCF) != null)
                            {
                                data.DamagedQty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.FreeCF).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.FreeQty) != null)
                            {
                                data.ScrapQty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.FreeQty).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.ColorId) != null)
                            {
                                data.Machine = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.ColorId).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.CustomsDuty) != null)
                            {
                                data.ConsumedElUnits = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.CustomsDuty).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.Rate) != null)
                            {
                                data.Rate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.Rate).Value);
                            }
                            // Narration1 holds either a number or text. A value of 3 sets Select
                            // to 3, while any text that does not parse as an integer becomes
                            // LineInfo. An empty value is ignored.
                            if (productsDataXEle.Attribute(AttributeHelper.Narration1) != null && !string.IsNullOrEmpty(productsDataXEle.Attribute(AttributeHelper.Narration1).Value))
                            {
                                int y = 0;
                                bool t = Int32.TryParse(productsDataXEle.Attribute(AttributeHelper.Narration1).Value, out y);
                                if (t)
                                    data.Select = y;
                                else
                                    data.LineInfo = productsDataXEle.Attribute(AttributeHelper.Narration1).Value;

                            }
                            if (productsDataXEle.Attribute(AttributeHelper.Grosss) != null)
                            {
                                data.FGCost = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.Gross).Value);
                            }
                            // LineInfo is read after Narration1, so when both are present it
                            // overwrites text that came from Narration1.
                            if (productsDataXEle.Attribute(AttributeHelper.LineInfo) != null)
                            {
                                data.LineInfo = productsDataXEle.Attribute(AttributeHelper.LineInfo).Value;
                            }
                            // Gross uses the Qty settled above, so for pending lines it follows
                            // the balance. Qty 2 at Rate 50 gives Gross 100, and with a header
                            // exchange rate of 1.5 GrossInCC is 150.
                            data.Gross = data.Qty * data.Rate;
                            data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                            // Discount rates and amounts are taken as stored in the element and
                            // are not recomputed from Gross here.
                            if (productsDataXEle.Attribute(AttributeHelper.DiscRate) != null)
                                data.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.DiscRate).Value);
                            if (productsDataXEle.Attribute(AttributeHelper.Disc) != null)
                                data.Disc = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.Disc).Value);
                            if (productsDataXEle.Attribute(AttributeHelper.AddlDiscRate) != null)
                                data.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.AddlDiscRate).Value);
                            if (productsDataXEle.Attribute(AttributeHelper.AddlDisc) != null)
                                data.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.AddlDisc).Value);
                            // Only Disc is converted by the exchange rate here; AddlDisc keeps no
                            // converted counterpart in this method.
                            data.DiscInCC = data.Disc * _headerData.ExchangeRate;
                            if (productsDataXEle.Attribute(AttributeHelper.DueDate) != null)
                                data.DueDate = Convert.ToDateTime(productsDataXEle.Attribute(AttributeHelper.DueDate).Value);
                            // Tax rates are copied as stored. Any tax amounts derived from them
                            // come from the line object, not from this method.
                            if (productsDataXEle.Attribute(AttributeHelper.ServiceTaxRate) != null)
                            {
                                data.STRate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.ServiceTaxRate).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.EdCessRate) != null)
                            {
                                data.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.EdCessRate).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.SHEdCessRate) != null)
                            {
                                data.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.SHEdCessRate).Value);
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.VATRate) != null)
                            {
                                data.VATRate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.VATRate).Value);
                            }
                            // VAT and Net are not read from the element in this method. VATInCC
                            // and NetInCC therefore scale whatever values the line object holds at
                            // this point by the header exchange rate.
                            data.VATInCC = data.VAT * _headerData.ExchangeRate;
                            if (productsDataXEle.Attribute(AttributeHelper.CSTRate) != null)
                            {
                                data.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.CSTRate).Value);
                            }

                            data.NetInCC = data.Net * _headerData.ExchangeRate;
                            if (productsDataXEle.Attribute(AttributeHelper.ExecutiveId) != null)
                                data.Executive = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.ExecutiveId).Value);
                            // An executive id of 0, whether the attribute held 0 or was absent,
                            // falls back to the header's executive. The contra account below
                            // follows the same rule.
                            if (data.Executive.Id == 0)
                            {
                                data.Executive = _headerData.Executive;
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.ContraAccountId) != null)
                            {
                                data.ContraAccount = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.ContraAccountId).Value);
                            }
                            if (data.ContraAccount.Id == 0)
                            {
                                data.ContraAccount = _headerData.ContraAccount;
                            }
                            // From the pendings button, a line is kept if its balance is positive.
                            // A line with no positive balance is kept only for DirectReceiving
                            // when the menu item is ProductionJobwork, and is otherwise discarded.
                            // Outside that path every built line is kept.
                            if (fromPendingsbtn)
                            {
                                if (data.PendingBalanceQty > 0)
                                {
                                    _bodyDataSource.Add(data);
                                }
                                else if ((int)pendingType == (int)PendingType.DirectReceiving && _menuItemId == Convert.ToInt32(MenuItemId.ProductionJobwork))
                                {
                                    _bodyDataSource.Add(data);
                                }

                            }
                            else
                            {
                                _bodyDataSource.Add(data);
                            }
                        }
                    }
                }
                // The blank entry row is added here, and adding it also recomputes totals; product
                // balances are then refreshed for the header branch and location. A null
                // productsXEle skips both, so the collection is left cleared or trimmed with no
                // blank row.
                AddNewRowToTheDataGridWithHeaderMstValues();
                _headerData.SetBodyProductBalanceByChangeOfBranchOrLocation(_headerData.Branch.Id, _headerData.Location.Id);
            }

        }
        /// <summary>
        /// Replaces the BOM collection with lines built from productsXEle and ends with a blank
        /// entry row. A null argument leaves the collection as it is, without even clearing it.
        /// </summary>
        public void BOMBodyFillingValues(XElement productsXEle)
        {
            if (productsXEle != null)
            {
                _bodyDataSourceForBOMProducts.Clear();

                foreach (XElement productsDataXEle in productsXEle.Elements())
                {
                    if (productsDataXEle.Name.ToString() == StringHelper.ProductsData)
                    {
                        ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
                        // Elements without a ProductId produce no BOM line.
                        if (productsDataXEle.Attribute(AttributeHelper.ProductId) != null)
                        {
                            if (productsDataXEle.Attribute(AttributeHelper.ProductId) != null)
                                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute(AttributeHelper.ProductId).Value);
                            if (data.Product != null)
                            {
                                MstType mstTypeData = new MstType();
                                mstTypeData.Id = data.Product.ParentId;
                                mstTypeData.Name = data.Product.Group.Name;                                
                                List<MstType> gult = new List<MstType>();
                                gult = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                                if (gult != null && gult.Count == 0)
                                {
                                    ProductGroupList.Add(mstTypeData);
                                }
                                data.ProductsGroupMstType = mstTypeData;
                            }
                            if (productsDataXEle.Attribute(AttributeHelper.UnitId) != null)
                                data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.UnitId).Value);
                            if (productsDataXEle.Attribute(AttributeHelper.SizeId) != null)
                                data.Grade = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.SizeId).Value);
                            // In the BOM grid, Qty is stored as NewQty and FreeQty as Lost, not in
                            // the Qty and ScrapQty fields the main grid uses.
                            if (productsDataXEle.Attribute(AttributeHelper.Qty) != null)
                                data.NewQty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.Qty).Value);
                            if (productsDataXEle.Attribute(AttributeHelper.FreeQty) != null)
                                data.Lost = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.FreeQty).Value);
                            if (productsDataXEle.Attribute(AttributeHelper.LineInfo) != null)
                                data.LineInfo = productsDataXEle.Attribute(AttributeHelper.LineInfo).Value;
                            if (productsDataXEle.Attribute(AttributeHelper.ProjectId) != null)
                                data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.ProjectId).Value);
                            _bodyDataSourceForBOMProducts.Add(data);
                        }
                    }
                }
                AddNewRowToTheBOMProductsGridWithHeaderMstValues();               
            }
        }

        /// <summary>
        /// Updates existing BOM lines and adds none. For each ProductsData element with route id 1,
        /// every BOM line with the same product id takes that element's SizeId grade and ProjectId.
        /// It has an effect only after BOMBodyFillingValues has filled the collection.
        /// </summary>
        public void BOMBodyFillingValuesForJW(XElement productsXEle)
        {
            if (productsXEle != null)
            {
                foreach (XElement productsDataXEle in productsXEle.Elements())
                {
                    if (productsDataXEle.Name.ToString() == StringHelper.ProductsData)
                    {
                        // RtId is reset for each element, so an element without RouteId counts as
                        // route 0 and updates nothing.
                        int RtId = 0;
                        foreach (ProductionJobworkBodyData l in _bodyDataSourceForBOMProducts)
                        {
                            if (productsDataXEle.Attribute(AttributeHelper.ProductId) != null)
                            {
                                if (productsDataXEle.Attribute(AttributeHelper.RouteId) != null)
                                {
                                    RtId = Convert.ToInt32(productsDataXEle.Attribute(AttributeHelper.RouteId).Value);
                                }
                                // The match is by product id, so several BOM lines for the same
                                // product are all updated by one element.
                                if (RtId == 1 && l.Product.Id == Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.ProductId).Value))
                                {
                                    if (productsDataXEle.Attribute(AttributeHelper.SizeId) != null)
                                        l.Grade = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.SizeId).Value);
                                    if (productsDataXEle.Attribute(AttributeHelper.ProjectId) != null)
                                        l.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.ProjectId).Value);
                                }
                            }
                            
                        }
                    }
                }  
            }
        }

        ///
        ///body member methods for InvoicePending
        /// 
        public void InvoicePendingBodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType, bool fromPendingsbtn)
        {
            //clearing the data source collections
            if (ClearingRequired)
            {
                _bodyDataSourceForInvoicePending.Clear();
            }
            else
            {
                // Like BodyFillingValues, only the trailing blank entry row is dropped.
                if (_bodyDataSourceForInvoicePending.Count > 0)
                {
                    _bodyDataSourceForInvoicePending.RemoveAt(_bodyDataSourceForInvoicePending.Count - 1);
                }
            }
            if (productsXEle != null)
            {
                foreach (XElement productsDataXEle in productsXEle.Elements())
                {
                    // Elements are not filtered by name here, and every item row is added; a
                    // blank entry row is always appended after.
                    ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);

                    // PendingItemId and ProductId both set Product, and ProductId wins when both
                    // are present. Likewise Qty overrides PendingValue, so PendingValue 500 with
                    // Qty 4 leaves Qty at 4.
                    if (productsDataXEle.Attribute(AttributeHelper.PendingItemId) != null)
                    {
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute(AttributeHelper.PendingItemId).Value);
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.AgainestTransId) != null)
                    {
                        data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.AgainestTransId).Value);
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.PendingId) != null)
                    {
                        data.PendingId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.PendingId).Value);
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.PendingValue) != null)
                    {
                        data.Qty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.PendingValue).Value);
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.ProductId) != null)
                    {
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute(AttributeHelper.ProductId).Value);
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.Qty) != null)
                    {
                        data.Qty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.Qty).Value);
                    }

                    _bodyDataSourceForInvoicePending.Add(data);
                }
            }
            // Unlike BodyFillingValues, the blank row is added even when productsXEle is null, and
            // no totals or balances are recomputed.
            AddNewRowToTheInvoicePendingDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Only Receiving triggers a query; any other pending type returns null without calling the
        /// database. The request is a Voucher element with one VoucherData child carrying the
        /// voucher number and the ProductionJobwork menu item id. It is sent to spGetPendings under
        /// the ProductionJobwork transaction type, a non-empty reply is parsed as XML, and an empty
        /// one yields null.
        /// </summary>
        private XElement GetPendingOrdersList(string voucherNo, PendingType pendingType)
        {

            XElement XmlInputForReport = null;
            if (pendingType.Equals(PendingType.Receiving))
            {
                XElement INPUTXmlElement = new XElement(StringHelper.Voucher);
                XElement DataElement = new XElement(StringHelper.VoucherData,
                   new XAttribute(AttributeHelper.VoucherNo, voucherNo),
                  new XAttribute(AttributeHelper.MenuItemId, Convert.ToInt32(MenuItemId.ProductionJobwork))
                  );
                INPUTXmlElement.Add(DataElement);
                string Result = new DataConnHelper().GetResultFromDataBase(SPName.spGetPendings.ToString(), INPUTXmlElement, TransType.ProductionJobwork.ToString());
                if (!string.IsNullOrEmpty(Result))
                {
                    XmlInputForReport = XElement.Parse(Result);
                }
                else
                {
                    XmlInputForReport = null;
                }
            }
            return XmlInputForReport;
        }

        /// <summary>
        /// Builds main lines that carry only the product, group, grade, CF and pending details.
        /// Unlike BodyFillingValues there is no route filter, no rate, discount or tax reading and
        /// no pendings-button filter. It ends with a blank row and a totals refresh but no balance
        /// refresh.
        /// </summary>
        public void BodyFillingValuesForClosePO(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            //clearing the data source collections
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // This throws when the collection is empty.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            int RNo = 0;
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                RNo += 1;
                if (productsDataXEle.Name.ToString() == StringHelper.ProductsData)
                {
                    ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute(AttributeHelper.ProductId).Value);
                    if (data.Product != null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = data.Product.ParentId;
                        mstTypeData.Name = data.Product.Group.Name;
                        List<MstType> gult = new List<MstType>();
                        gult = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (gult != null && gult.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        data.ProductsGroupMstType = mstTypeData;
                    }

                    if (productsDataXEle.Attribute(AttributeHelper.SizeId) != null)
                        data.Grade = lh.GetCommonMstData(productsDataXEle.Attribute(AttributeHelper.SizeId).Value);
                    data.PendingTypeId = Convert.ToInt32(pendingType);

                    // CF is read before the pending quantities because both divisions below depend
                    // on it.
                    if (productsDataXEle.Attribute(AttributeHelper.CF) != null)
                    {
                        data.CF = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.CF).Value);
                    }

                    if (productsDataXEle.Attribute(AttributeHelper.PendingVNo) != null)
                    {
                        data.PendingVNo = productsDataXEle.Attribute(AttributeHelper.PendingVNo).Value;
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.PendingVNoDate) != null)
                    {
                        data.PendingDate = productsDataXEle.Attribute(AttributeHelper.PendingVNoDate).Value;
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.PendingQty) != null)
                    {
                        if (data.CF > 0)
                        {
                            // Pending quantities are divided by CF as in BodyFillingValues and
                            // stay at their default when CF is missing or not positive. Qty is not
                            // taken from the balance here.
                            data.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.PendingQty).Value) / data.CF;
                        }
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.PendingBalanceQty) != null && data.CF > 0)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute(AttributeHelper.PendingBalanceQty).Value) / data.CF;
                    }
                    if (productsDataXEle.Attribute(AttributeHelper.PendingId) != null)
                    {
                        data.PendingId = Convert.ToInt64(productsDataXEle.Attribute(AttributeHelper.PendingId).Value);
                    }
                    // Every ProductsData element becomes a line, including those with a zero
                    // balance.
                    _bodyDataSource.Add(data);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Resets header fields for a new document: both dates to the current time, text fields to
        /// empty and numeric fields to zero, then clears attachments. Body collections are left
        /// alone; ClearBody handles them.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.FinishedProductQty = 0;
            _headerData.ElecUnits = 0;
            _headerData.RT = 0;
            DocumentAttachmentClearProcess();
        }
        /// <summary>
        /// Empties all five line collections, then gives each one a single blank entry row so every
        /// grid has a row to type into. Of these adds, only the main grid's also recomputes totals.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            _bodyDataSourceForBOMProducts.Clear();
            _bodyDataSourceForInvoicePending.Clear();
            _bodyDataSourceForScrapProducts.Clear();
            _bodyDataSourceForAdhocProducts.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            AddNewRowToTheBOMProductsGridWithHeaderMstValues();
            AddNewRowToTheScrapProductsGridWithHeaderMstValues();
            AddNewRowToTheAdhocProductsGridWithHeaderMstValues();
            AddNewRowToTheInvoicePendingDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Appends a blank line and recomputes totals. Any fill that ends here leaves the totals
        /// matching the collection, including the new empty row.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
            _bodyDataSource.Add(data);
            GetTotalValuesOfTotalCostsAndLCostPerUnit();
        }
        /// <summary>
        /// Adds a blank line to the invoice pending collection without recomputing any totals.
        /// </summary>
        public void AddNewRowToTheInvoicePendingDataGridWithHeaderMstValues()
        {
            ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
            _bodyDataSourceForInvoicePending.Add(data);
        }
        /// <summary>
        /// Adds a blank line to the BOM collection. BOMBodyFillingValues and ClearBody rely on this
        /// to leave a trailing entry row.
        /// </summary>
        public void AddNewRowToTheBOMProductsGridWithHeaderMstValues()
        {
            ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
            _bodyDataSourceForBOMProducts.Add(data);
        }

        /// <summary>
        /// Adds a blank line to the scrap collection; ClearBody is the caller shown here.
        /// </summary>
        public void AddNewRowToTheScrapProductsGridWithHeaderMstValues()
        {
            ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
            _bodyDataSourceForScrapProducts.Add(data);
        }

        /// <summary>
        /// Adds a blank line to the adhoc collection; like the scrap version, it triggers no totals
        /// refresh.
        /// </summary>
        public void AddNewRowToTheAdhocProductsGridWithHeaderMstValues()
        {
            ProductionJobworkBodyData data = new ProductionJobworkBodyData(this);
            _bodyDataSourceForAdhocProducts.Add(data);
        }
    }
}

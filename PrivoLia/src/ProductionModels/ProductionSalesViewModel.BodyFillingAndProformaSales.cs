/*
 * Two public methods rebuild the body rows of the production sales grid from an XML list of
 * product lines. Each child element named ProductsData whose RouteId is 0 becomes a
 * ProductionSalesBodyData. Its master records come from lookups on lh, its numbers from decimal
 * conversions, and it is appended to _bodyDataSource. The general method sends every other
 * ProductsData element into _bodyDataSourceForBOMProducts; the proforma variant skips them. Some
 * row attributes also write header fields held in _headerData, and both methods add to
 * ProductGroupList and read OrderTypeList. Both begin by clearing the grid or dropping its last
 * row, and both end by calling AddNewRowToTheDataGridWithHeaderMstValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor.LandevelEnums;
using System.Windows;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        #region to fill value in UI
        /// <summary>
        /// ClearingRequired true replaces all rows and false appends to the existing ones.
        /// pendingType is stored as a number on every main row. Elements are handled in document
        /// order, so header values written by later rows override earlier ones. If a conversion
        /// throws partway through, the rows already added stay in the grid and the closing call is
        /// not reached.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            // An appending call removes only the last row before adding new ones, so it needs at
            // least one row present; with an empty grid the index would be -1. After an earlier
            // fill by either method, that last row is whatever
            // AddNewRowToTheDataGridWithHeaderMstValues left at the end.
            if (ClearingRequired)
                _bodyDataSource.Clear();
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            // BOM component lines are reset together with the main rows. An appending fill keeps
            // the earlier components and adds those of this XML.
            if (ClearingRequired)
                _bodyDataSourceForBOMProducts.Clear();

            // Only direct children are visited, and any child not named ProductsData is ignored.
            foreach (XElement element in productsXEle.Elements())
            {
                if (element.Name.ToString() == "ProductsData")
                {
                    // A RouteId that parses to 0 marks a main product row. An element with no
                    // RouteId, or with any other value, takes the component branch further down. A
                    // RouteId that is not an integer throws FormatException here.
                    if (element.Attribute("RouteId") != null && Convert.ToInt32(element.Attribute("RouteId").Value) == 0)
                    {
                        ProductionSalesBodyData temp = new ProductionSalesBodyData(this);
                        // ProductId has no presence check: if it is missing, reading .Value throws
                        // NullReferenceException. The product master record is looked up with the
                        // id as text.
                        temp.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                        // The check is on temp.ProductGroup, but the group entry is built from
                        // temp.Product's ParentId and Group.Name.
                        if (temp.ProductGroup != null)
                        {
                            MstType MstTypeData = new MstType();
                            MstTypeData.Id = temp.Product.ParentId;
                            MstTypeData.Name = temp.Product.Group.Name;

                            var v = new List<MstType>();
                            // ProductGroupList gains an entry only when no entry with the same Id
                            // exists, so ten rows of one group add a single entry. Each row still
                            // receives its own new MstType, not the instance held in the list.
                            v = (from x in ProductGroupList where x.Id.Equals(MstTypeData.Id) select x).ToList();
                            if (v != null)
                            {
                                if (v.Count == 0)
                                {
                                    ProductGroupList.Add(MstTypeData);
                                }
                            }
                            temp.ProductsGroupMstType = MstTypeData;
                        }
                        // SizeId feeds Grade here and Size further down, each through its own
                        // GetCommonMstData lookup.
                        if (element.Attribute("SizeId") != null)
                            temp.Grade = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                        if (element.Attribute("WarehouseId") != null)
                            temp.FinishedGood = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("WarehouseId").Value);
                        // AreaId picks the order type from the preloaded OrderTypeList, not from
                        // the database. A null list, an id of zero or below, or no match leaves
                        // OrderType unchanged. For example, AreaId "7" with a list entry of Id 7
                        // assigns that entry; if several entries share the id, the first one is
                        // used.
                        if (element.Attribute("AreaId") != null)
                        {
                            if (OrderTypeList != null)
                            {
                                long orderTypeId = Convert.ToInt64(element.Attribute("AreaId").Value);
                                if (orderTypeId > 0)
                                {
                                    var v = new List<CommonMstData>();
                                    v = (from x in OrderTypeList where x.Id.Equals(orderTypeId) select x).ToList();
                                    if (v != null)
                                    {
                                        if (v.Count > 0)
                                        {
                                            temp.OrderType = v[0];
                                        }
                                    }
                                }
                            }
                        }
                        if (element.Attribute("ColorId") != null)
                            temp.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                        if (element.Attribute("SizeId") != null)
                            temp.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                       
                        // These three attributes write header fields, not row fields. Every row
                        // carrying one overwrites the header, so across several rows the last one
                        // wins.
                        if (element.Attribute("HeaderContraAccountId") != null)
                            _headerData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("HeaderContraAccountId").Value);
                        if (element.Attribute("TaxClassId") != null)
                            _headerData.TaxClass = lh.GetCommonMstData(element.Attribute("TaxClassId").Value);
                        if (element.Attribute("PriceListId") != null)
                            _headerData.PriceList = lh.GetCommonMstData(element.Attribute("PriceListId").Value);
                        // ContraAccountId sets the row's own account; the next block covers rows
                        // without a usable one.
                        if (element.Attribute("ContraAccountId") != null)
                            temp.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ContraAccountId").Value);

                        {
                            // A row account with Id 0 is replaced by _headerData.ContraAccount.
                            // This applies whether the account was never set or was looked up as
                            // 0. At this point the header holds the value set by this element, by
                            // an earlier element, or by whatever the header held before the call.
                            // temp.ContraAccount must not be null here.
                            if (temp.ContraAccount.Id == 0)
                            {                                
                                temp.ContraAccount= _headerData.ContraAccount;
                            }
                        }

                        temp.PendingTypeId = Convert.ToInt32(pendingType);
                        // The pending voucher number, dates and reference bill fields are copied
                        // as raw text, with no date parsing.
                        if (element.Attribute("PendingVNo") != null)
                        {
                            temp.PendingVNo = element.Attribute("PendingVNo").Value;
                        }
                        if (element.Attribute("PendingVNoDate") != null)
                        {
                            temp.PendingDate = element.Attribute("PendingVNoDate").Value;
                        }
                        if (element.Attribute("RefBillNo") != null)
                        {
                            temp.PendingRefBillNo = element.Attribute("RefBillNo").Value;
                        }
                        if (element.Attribute("RefBillDate") != null)
                        {
                            temp.PendingRefBillDate = element.Attribute("RefBillDate").Value;
                        }
                        // Pending quantities are parsed as decimals and PendingId as a long; any
                        // one that is absent keeps the row's initial value.
                        if (element.Attribute("PendingQty") != null)
                        {
                            temp.PendingQty = Convert.ToDecimal(element.Attribute("PendingQty").Value);
                        }
                        if (element.Attribute("PendingBalanceQty") != null)
                        {
                            temp.PendingBalanceQty = Convert.ToDecimal(element.Attribute("PendingBalanceQty").Value);
                        }
                        if (element.Attribute("PendingId") != null)
                        {
                            temp.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                        }

                        // Inside this branch RouteId is always present and parses to 0, so for
                        // cancellation return advices the reason lookup receives that same RouteId
                        // text.
                        if (element.Attribute("RouteId") != null && _menuItemId == Convert.ToInt32(MenuItemId.CancellationReturnAdvices))
                        {
                            temp.Reason = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                        }

                        // Unit and CF are read before quantities, but CF is not applied to
                        // QtyInBase below.
                        if (element.Attribute("UnitId") != null)
                            temp.Unit = lh.GetCommonMstData(element.Attribute("UnitId").Value);
                        if (element.Attribute("CF") != null)
                            temp.CF = Convert.ToDecimal(element.Attribute("CF").Value);

                        // A positive pending balance takes precedence over the Qty and QtyInBase
                        // attributes. Example: PendingBalanceQty 40, Qty 50 and QtyInBase 100 give
                        // Qty 40 and QtyInBase 40. For DeliveryChallanUnplaned, Qty is not
                        // assigned and keeps its prior value, while QtyInBase still becomes 40. A
                        // zero or absent balance reads both from their attributes.
                        if (temp.PendingBalanceQty > 0)
                        {
                            if (!(_menuItemId == Convert.ToInt32(MenuItemId.DeliveryChallanUnplaned)))
                            {
                                temp.Qty = temp.PendingBalanceQty;
                            }
                            temp.QtyInBase = temp.PendingBalanceQty;
                        }
                        else
                        {
                            if (element.Attribute("Qty") != null)
                                temp.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                            if (element.Attribute("QtyInBase") != null)
                                temp.QtyInBase = Convert.ToDecimal(element.Attribute("QtyInBase").Value);
                        }
                        // BeatId carries the difference amount, and it is read only for credit
                        // notes; on other menus it is ignored.
                        if (element.Attribute("BeatId") != null && _menuItemId == Convert.ToInt32(MenuItemId.CreditNote))
                            temp.DifferAmount = Convert.ToDecimal(element.Attribute("BeatId").Value);

                        // MRP, Rate, DiscRate, Disc and AssVal have no presence check. A missing
                        // one throws NullReferenceException and a non-numeric one throws
                        // FormatException, and in both cases this row is never added.
                        temp.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);
                        temp.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                        temp.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                        temp.Disc = Convert.ToDecimal(element.Attribute("Disc").Value);
                        if (element.Attribute("RNo") != null)
                            temp.RNo = Convert.ToInt32(element.Attribute("RNo").Value);
                        if (element.Attribute("AddlDiscRate") != null)
                            temp.AddlDiscRate = Convert.ToDecimal(element.Attribute("AddlDiscRate").Value);
                        if (element.Attribute("AddlDisc") != null)
                            temp.AddlDisc = Convert.ToDecimal(element.Attribute("AddlDisc").Value);
                        temp.AssVal = Convert.ToDecimal(element.Attribute("AssVal").Value);

                        // The service tax attributes are stored in EDMRate and EDM.
                        if (element.Attribute("ServiceTaxRate") != null)
                        {
                            temp.EDMRate = Convert.ToDecimal(element.Attribute("ServiceTaxRate").Value);
                        }
                        if (element.Attribute("ServiceTax") != null)
                        {
                            temp.EDM = Convert.ToDecimal(element.Attribute("ServiceTax").Value);
                        }

                        // Each duty and tax rate and amount is copied as supplied, and only when
                        // present. Nothing is recomputed here, so an absent attribute leaves the
                        // row's initial value.
                        if (element.Attribute("CustomsDutyRate") != null)
                            temp.CustomsDutyRate = Convert.ToDecimal(element.Attribute("CustomsDutyRate").Value);
                        if (element.Attribute("BEDRate") != null)
                            temp.BEDRate = Convert.ToDecimal(element.Attribute("BEDRate").Value);
                        if (element.Attribute("EdCessRate") != null)
                            temp.EdCessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                        if (element.Attribute("SHEdCessRate") != null)
                            temp.SHEdCessRate = Convert.ToDecimal(element.Attribute("SHEdCessRate").Value);
                        if (element.Attribute("AddlDutyRate") != null)
                            temp.AddlDutyRate = Convert.ToDecimal(element.Attribute("AddlDutyRate").Value);
                        if (element.Attribute("VATRate") != null)
                            temp.VATRate = Convert.ToDecimal(element.Attribute("VATRate").Value);
                        if (element.Attribute("CSTRate") != null)
                            temp.CSTRate = Convert.ToDecimal(element.Attribute("CSTRate").Value);
                        if (element.Attribute("CustomsDuty") != null)
                            temp.CustomsDuty = Convert.ToDecimal(element.Attribute("CustomsDuty").Value);
                        if (element.Attribute("BED") != null)
                            temp.BED = Convert.ToDecimal(element.Attribute("BED").Value);
                        if (element.Attribute("EdCess") != null)
                            temp.EdCess = Convert.ToDecimal(element.Attribute("EdCess").Value);
                        if (element.Attribute("SHEdCess") != null)
                            temp.SHEdCess = Convert.ToDecimal(element.Attribute("SHEdCess").Value);
                        if (element.Attribute("AddlDuty") != null)
                            temp.AddlDuty = Convert.ToDecimal(element.Attribute("AddlDuty").Value);
                        if (element.Attribute("VAT") != null)
                            temp.VAT = Convert.ToDecimal(element.Attribute("VAT").Value);
                        if (element.Attribute("CST") != null)
                            temp.CST = Convert.ToDecimal(element.Attribute("CST").Value);

                        // ExecutiveId and LineInfo are required in the same way as the price
                        // fields, and LineInfo is kept as raw text.
                        temp.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                        temp.LineInfo = element.Attribute("LineInfo").Value;
                        // In this method AgainestMenuItemId comes from DivisionId; without that
                        // attribute the comparison below uses the row's initial value.
                        if (element.Attribute("DivisionId") != null)
                            temp.AgainestMenuItemId = Convert.ToInt32(element.Attribute("DivisionId").Value);
                        // For rows raised against a CENVAT debit entry, the PP duty amounts are
                        // read from the Narration1 to Narration4 attributes, each parsed as a
                        // decimal. The proforma variant instead copies them from the row's own
                        // duty amounts.
                        if (temp.AgainestMenuItemId == Convert.ToInt32(MenuItemId.CenvatDebitEntry))
                        {
                            if (element.Attribute("Narration1") != null)
                                temp.PPBED = Convert.ToDecimal(element.Attribute("Narration1").Value);
                            if (element.Attribute("Narration2") != null)
                                temp.PPEdCess = Convert.ToDecimal(element.Attribute("Narration2").Value);
                            if (element.Attribute("Narration3") != null)
                                temp.PPSHEdCess = Convert.ToDecimal(element.Attribute("Narration3").Value);
                            if (element.Attribute("Narration4") != null)
                                temp.PPAddlDuty = Convert.ToDecimal(element.Attribute("Narration4").Value);
                        }

                        // The row is added only after every field is set, so a throw earlier in
                        // this element leaves no partial row in the grid.
                        _bodyDataSource.Add(temp);
                    }
                    else
                    {
                        // Component lines carry only product, grade, warehouse and a raw material
                        // quantity. They read no header, pending, price or tax data, and they
                        // never enter _bodyDataSource.
                        ProductionSalesBodyData tempBOMProducts = new ProductionSalesBodyData(this);
                        tempBOMProducts.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                        if (element.Attribute("SizeId") != null)
                            tempBOMProducts.Grade = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                        if (element.Attribute("WarehouseId") != null)
                            tempBOMProducts.FinishedGood = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("WarehouseId").Value);
                        // For component lines the Qty attribute goes into RMQty, not Qty.
                        if (element.Attribute("Qty") != null)
                            tempBOMProducts.RMQty = Convert.ToDecimal(element.Attribute("Qty").Value);
                        _bodyDataSourceForBOMProducts.Add(tempBOMProducts);
                    }
                }
            }

            // Runs once after all elements, even when none matched; it is skipped if any element
            // threw.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion

        #region to fill value in UI for ProformaSales
        /// <summary>
        /// Builds main rows the same way as BodyFillingValues, with these differences. Elements
        /// whose RouteId is absent or not 0 are skipped, and _bodyDataSourceForBOMProducts is not
        /// touched. No contra account is read. Tax class and price list fill the header only while
        /// it is empty. AgainestMenuItemId comes from its own attribute, and PP duties are copied
        /// from the row's duties.
        /// </summary>
        public void BodyFillingValuesForProformaSales(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            // Uses the same rule as the other method: clear everything, or remove the last row,
            // which needs at least one row present.
            if (ClearingRequired)
                _bodyDataSource.Clear();
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            foreach (XElement element in productsXEle.Elements())
            {
                if (element.Name.ToString() == "ProductsData")
                {
                    if (element.Attribute("RouteId") != null && Convert.ToInt32(element.Attribute("RouteId").Value) == 0)
                    {
                        // The header tax class and price list are set only while their Id is 0, so
                        // the first row carrying each attribute wins and a value already chosen is
                        // kept. Example: row one with TaxClassId 5 and row two with TaxClassId 8,
                        // on an empty header, leave 5. Both header objects must be non-null here.
                        if (_headerData.TaxClass.Id == 0)
                        {
                            if (element.Attribute("TaxClassId") != null)
                                _headerData.TaxClass = lh.GetCommonMstData(element.Attribute("TaxClassId").Value);
                        }
                        if (_headerData.PriceList.Id == 0)
                        {
                            if (element.Attribute("PriceListId") != null)
                                _headerData.PriceList = lh.GetCommonMstData(element.Attribute("PriceListId").Value);
                        }

                        ProductionSalesBodyData temp = new ProductionSalesBodyData(this);
                        // ProductId is required here too; the product record is looked up with the
                        // id as text.
                        temp.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);

                        // Registers the product group exactly as in BodyFillingValues: an entry is
                        // added only for an Id not yet in ProductGroupList.
                        if (temp.ProductGroup != null)
                        {
                            MstType MstTypeData = new MstType();
                            MstTypeData.Id = temp.Product.ParentId;
                            MstTypeData.Name = temp.Product.Group.Name;

                            var v = new List<MstType>();
                            v = (from x in ProductGroupList where x.Id.Equals(MstTypeData.Id) select x).ToList();
                            if (v != null)
                            {
                                if (v.Count == 0)
                                {
                                    ProductGroupList.Add(MstTypeData);
                                }
                            }
                            temp.ProductsGroupMstType = MstTypeData;
                        }
                        if (element.Attribute("SizeId") != null)
                            temp.Grade = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                        if (element.Attribute("WarehouseId") != null)
                            temp.FinishedGood = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("WarehouseId").Value);
                        // The order type comes from OrderTypeList with the same rules: a non-null
                        // list, an id above zero, and the first matching entry.
                        if (element.Attribute("AreaId") != null)
                        {
                            if (OrderTypeList != null)
                            {
                                long orderTypeId = Convert.ToInt64(element.Attribute("AreaId").Value);
                                if (orderTypeId > 0)
                                {
                                    var v = new List<CommonMstData>();
                                    v = (from x in OrderTypeList where x.Id.Equals(orderTypeId) select x).ToList();
                                    if (v != null)
                                    {
                                        if (v.Count > 0)
                                        {
                                            temp.OrderType = v[0];
                                        }
                                    }
                                }
                            }
                        }
                        if (element.Attribute("ColorId") != null)
                            temp.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                        if (element.Attribute("SizeId") != null)
                            temp.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);

                        // The pending fields below follow the same presence checks and conversions
                        // as in BodyFillingValues.
                        temp.PendingTypeId = Convert.ToInt32(pendingType);
                        if (element.Attribute("PendingVNo") != null)
                        {
                            temp.PendingVNo = element.Attribute("PendingVNo").Value;
                        }
                        if (element.Attribute("PendingVNoDate") != null)
                        {
                            temp.PendingDate = element.Attribute("PendingVNoDate").Value;
                        }
                        if (element.Attribute("RefBillNo") != null)
                        {
                            temp.PendingRefBillNo = element.Attribute("RefBillNo").Value;
                        }
                        if (element.Attribute("RefBillDate") != null)
                        {
                            temp.PendingRefBillDate = element.Attribute("RefBillDate").Value;
                        }
                        if (element.Attribute("PendingQty") != null)
                        {
                            temp.PendingQty = Convert.ToDecimal(element.Attribute("PendingQty").Value);
                        }
                        if (element.Attribute("PendingBalanceQty") != null)
                        {
                            temp.PendingBalanceQty = Convert.ToDecimal(element.Attribute("PendingBalanceQty").Value);
                        }
                        if (element.Attribute("PendingId") != null)
                        {
                            temp.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                        }

                        // Here AgainestMenuItemId is read from an attribute of that name, not from
                        // DivisionId.
                        if (element.Attribute("AgainestMenuItemId") != null)
                        {
                            temp.AgainestMenuItemId = Convert.ToInt32(element.Attribute("AgainestMenuItemId").Value);
                        }

                        if (element.Attribute("RouteId") != null && _menuItemId == Convert.ToInt32(MenuItemId.CancellationReturnAdvices))
                        {
                            temp.Reason = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                        }

                        if (element.Attribute("UnitId") != null)
                            temp.Unit = lh.GetCommonMstData(element.Attribute("UnitId").Value);
                        if (element.Attribute("CF") != null)
                            temp.CF = Convert.ToDecimal(element.Attribute("CF").Value);

                        // Uses the same quantity precedence as BodyFillingValues: a positive
                        // pending balance sets QtyInBase, and it sets Qty except for
                        // DeliveryChallanUnplaned.
                        if (temp.PendingBalanceQty > 0)
                        {
                            if (!(_menuItemId == Convert.ToInt32(MenuItemId.DeliveryChallanUnplaned)))
                            {
                                temp.Qty = temp.PendingBalanceQty;
                            }
                            temp.QtyInBase = temp.PendingBalanceQty;
                        }
                        else
                        {
                        if (element.Attribute("Qty") != null)
                            temp.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                        if (element.Attribute("QtyInBase") != null)
                            temp.QtyInBase = Convert.ToDecimal(element.Attribute("QtyInBase").Value);
                        }
                        if (element.Attribute("BeatId") != null && _menuItemId == Convert.ToInt32(MenuItemId.CreditNote))
                            temp.DifferAmount = Convert.ToDecimal(element.Attribute("BeatId").Value);

                        // These price fields and AssVal are required; a missing or non-numeric
                        // value throws before the row is added.
                        temp.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);
                        temp.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                        temp.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                        temp.Disc = Convert.ToDecimal(element.Attribute("Disc").Value);
                        if (element.Attribute("RNo") != null)
                            temp.RNo = Convert.ToInt32(element.Attribute("RNo").Value);
                        if (element.Attribute("AddlDiscRate") != null)
                            temp.AddlDiscRate = Convert.ToDecimal(element.Attribute("AddlDiscRate").Value);
                        if (element.Attribute("AddlDisc") != null)
                            temp.AddlDisc = Convert.ToDecimal(element.Attribute("AddlDisc").Value);
                        temp.AssVal = Convert.ToDecimal(element.Attribute("AssVal").Value);

                        if (element.Attribute("ServiceTaxRate") != null)
                        {
                            temp.EDMRate = Convert.ToDecimal(element.Attribute("ServiceTaxRate").Value);
                        }
                        if (element.Attribute("ServiceTax") != null)
                        {
                            temp.EDM = Convert.ToDecimal(element.Attribute("ServiceTax").Value);
                        }

                        if (element.Attribute("CustomsDutyRate") != null)
                            temp.CustomsDutyRate = Convert.ToDecimal(element.Attribute("CustomsDutyRate").Value);
                        if (element.Attribute("BEDRate") != null)
                            temp.BEDRate = Convert.ToDecimal(element.Attribute("BEDRate").Value);
                        if (element.Attribute("EdCessRate") != null)
                            temp.EdCessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                        if (element.Attribute("SHEdCessRate") != null)
                            temp.SHEdCessRate = Convert.ToDecimal(element.Attribute("SHEdCessRate").Value);
                        if (element.Attribute("AddlDutyRate") != null)
                            temp.AddlDutyRate = Convert.ToDecimal(element.Attribute("AddlDutyRate").Value);
                        if (element.Attribute("VATRate") != null)
                            temp.VATRate = Convert.ToDecimal(element.Attribute("VATRate").Value);
                        if (element.Attribute("CSTRate") != null)
                            temp.CSTRate = Convert.ToDecimal(element.Attribute("CSTRate").Value);
                        if (element.Attribute("CustomsDuty") != null)
                            temp.CustomsDuty = Convert.ToDecimal(element.Attribute("CustomsDuty").Value);
                        if (element.Attribute("BED") != null)
                            temp.BED = Convert.ToDecimal(element.Attribute("BED").Value);
                        if (element.Attribute("EdCess") != null)
                            temp.EdCess = Convert.ToDecimal(element.Attribute("EdCess").Value);
                        if (element.Attribute("SHEdCess") != null)
                            temp.SHEdCess = Convert.ToDecimal(element.Attribute("SHEdCess").Value);
                        if (element.Attribute("AddlDuty") != null)
                            temp.AddlDuty = Convert.ToDecimal(element.Attribute("AddlDuty").Value);
                        if (element.Attribute("VAT") != null)
                            temp.VAT = Convert.ToDecimal(element.Attribute("VAT").Value);
                        if (element.Attribute("CST") != null)
                            temp.CST = Convert.ToDecimal(element.Attribute("CST").Value);


                        // For CENVAT debit entries the PP amounts copy the duties parsed just
                        // above, so this block must stay after them. If a duty attribute is
                        // absent, its initial value is copied.
                        if (temp.AgainestMenuItemId == Convert.ToInt32(MenuItemId.CenvatDebitEntry))
                        {
                            temp.PPBED = temp.BED;
                            temp.PPEdCess = temp.EdCess;
                            temp.PPSHEdCess = temp.SHEdCess;
                            temp.PPAddlDuty = temp.AddlDuty;
                        }


                        // ExecutiveId and LineInfo are required, with LineInfo kept as raw text.
                        temp.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                        temp.LineInfo = element.Attribute("LineInfo").Value;

                        _bodyDataSource.Add(temp);
                    }
                }
            }

            // Called once after the loop, as in BodyFillingValues; it is not reached if any
            // element threw.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion
    }
}

/*
 * Moves the jobwork-in view model's data between memory and XML. Two methods write the header
 * fields and the body rows' pending quantities into Header and Pending elements. Three loaders
 * read product XML back into either the main body list `_bodyDataSource` or the BOM list
 * `_bodyDataSourceForBOMProducts`. The main loader treats the last entry of `_bodyDataSource` as a
 * trailing row: it removes that row before appending and re-adds it after loading, and
 * `GetPendingDataXElement` leaves that last entry out when writing. Id attributes are resolved to
 * master records through `lh` and `MasterPropertiesHelper`, and product groups seen while loading
 * are merged into `ProductGroupList` without duplicate ids.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    using PendingType = TalleTor.LandevelEnums.PendingType;
    public partial class ProductionJobworkInViewModel
    {
        #region Common Methods
        /// <summary>
        /// method used to fill all the data to the header tag in xml and its related attribute
        /// </summary>
        /// <returns>return's a xml element</returns>
        public XElement GetHeaderDataXElementForJobworkInInvoices()
        {
            // The Header element wraps exactly one HeaderData child, and every header value sits
            // on that child as an attribute.
            XElement headerXEle = new XElement("Header");
            // Each `*.Id` attribute reads `.Id` from a master object on `_headerData`, so each of
            // those properties must be non-null when this runs or a NullReferenceException is
            // thrown. Attributes given the literal "0" are written as zero whatever the header
            // holds. Dates are written through their `AsString` properties. OrderVNoId takes
            // `_headerData.Inclusive` converted with Convert.ToInt32. BRSClearDate comes from
            // `LoginUserSession._defaultDate`, not from the header.
            XElement headerDataXEle = new XElement("HeaderData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Date", _headerData.DateAsString),
                                               new XAttribute("DueDate", _headerData.DueDateAsString),
                                               new XAttribute("BranchId", _headerData.Branch.Id),
                                               new XAttribute("LocationId", _headerData.Location.Id),
                                               new XAttribute("WarehouseId","0"),
                                               new XAttribute("AccountId", _headerData.Party.Id),
                                               new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                                               new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                               new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                                               new XAttribute("PriceListId", _headerData.PriceList.Id),
                                               new XAttribute("AgentId", _headerData.Agent.Id),                                                                                                                  
                                               new XAttribute("TransporterId", _headerData.Transporter.Id),
                                               new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                               new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                               new XAttribute("DepartmentId", "0"),
                                               new XAttribute("DivisionId", "0"),
                                               new XAttribute("ProjectId", "0"),
                                               new XAttribute("ProfitCentreId", "0"),
                                               new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                               new XAttribute("AreaId","0"),
                                               new XAttribute("BeatId", "0"),
                                               new XAttribute("RouteId", "0"),
                                               new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                               new XAttribute("MRVNoId","0"),
                                               new XAttribute("RefBillNo", _headerData.RefBillNo),
                                               new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                               new XAttribute("LRNo", _headerData.LRNo),
                                               new XAttribute("LRDate", _headerData.LRDateAsString),
                                               new XAttribute("Remarks", _headerData.Remarks),
                                               new XAttribute("CSTAccountId", "0"),
                                               new XAttribute("TaxClassId", _headerData.TaxClass.Id),

                                               new XAttribute("ServiceTaxAccountId", "0"),
                                               new XAttribute("BEDAccountId", "0"),
                                               new XAttribute("EdCessAccountId", "0"),
                                               new XAttribute("SHEdCessAccountId", "0"),
                                               new XAttribute("Broker", _headerData.Broker),
                                               new XAttribute("Waybill", _headerData.Waybill),
                                               new XAttribute("Vehicle", _headerData.Vehicle),
                                               new XAttribute("Driver", _headerData.Driver),                                               
                                               new XAttribute("CurrencyId", _headerData.Currency.Id),
                                               new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                               new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                               new XAttribute("BinId", _headerData.StorageBin.Id),
                                               new XAttribute("BRSStatus", string.Empty),
                                               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                               );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// method used to fill all the pending data to the pending tag in xml
        /// </summary>
        /// <returns>return's a xml element</returns>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            // With an empty body, or a body of exactly one row, the Pending element comes back
            // with no children. For one row, Count - 1 is 0, so `k < 0` is never true.
            XElement pendingXEle = new XElement("Pending");
            // `k` counts the rows written so far and also serves as the 1-based RNo of each
            // PendingData element.
            int k = 0;
            foreach (ProductionJobworkInBodyData item in _bodyDataSource)
            {
                // Writes every row except the last one. For example, with 4 rows, `k` is 0, 1 and
                // 2 at the check, so three elements are written with RNo 1, 2 and 3. For the
                // fourth row `k` is 3, which is not below 3, so it is skipped.
                if (k < _bodyDataSource.Count - 1)
                {
                    k = k + 1;
                    // `_pendingId` is a field and is incremented before use, so the first id
                    // written is one more than its value on entry. Numbering continues across
                    // calls instead of restarting.
                    _pendingId = _pendingId + 1;

                    // PendingValue carries the row's QtyInBase, not Qty. Branch and base account
                    // (party) come from the header, so every PendingData element in one call
                    // shares them.
                    XElement pendingDataXEle = new XElement("PendingData",
                                          new XAttribute("MenuItemId", _menuItemId),
                                          new XAttribute("TransId", _transId),
                                          new XAttribute("PendingId", _pendingId),
                                          new XAttribute("RNo", k),
                                          new XAttribute("PendingTypeId",Convert.ToInt32(pendingType)),
                                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                                          new XAttribute("PendingItemId", item.Product.Id),
                                          new XAttribute("PendingValue", item.QtyInBase),
                                          new XAttribute("PendingToBranchId", "0")
                                          );
                    pendingXEle.Add(pendingDataXEle);
                }
            }
            return pendingXEle;
        }

        /// <summary>
        /// method used to fill data into the BOM product gridview 
        /// </summary>
        /// <param name="productsXEle">xml element that carries all the data</param>
        public void BodyFillingValues(XElement productsXEle)
        {
            // The list is cleared before the null check, so a null argument leaves the BOM list
            // empty. Unlike `BOMBodyFillingValues`, this overload never adds a trailing row
            // afterwards.
            _bodyDataSourceForBOMProducts.Clear();

            if (productsXEle != null)
            {                
                // Takes every child element whatever its name, while the other two loaders only
                // accept elements named ProductsData.
                foreach (XElement productsDataXEle in productsXEle.Elements())
                {
                    ProductionJobworkInBodyData data = new ProductionJobworkInBodyData(this);

                    if (productsDataXEle.Attribute("ProductId") != null)
                    {
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    }

                    // The grade is found by asking `lh` for the product's grade id and then
                    // loading that id as a master record.
                    data.Grade = lh.GetMasterDataFromDataBaseUsingMstId(lh.GetGradeId(data.Product.Id));

                    if (data.Product!=null)
                    {
                        var mstTypeData = new MstType();
                        mstTypeData.Id = data.Product.ParentId;
                        mstTypeData.Name = data.Product.Group.Name;
                        List<MstType> productGroup = new List<MstType>();
                        // The group goes into `ProductGroupList` only when no entry with the same
                        // Id exists yet. Many products from one group therefore add a single list
                        // entry, although each row still gets its own MstType instance.
                        productGroup = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (productGroup!=null && productGroup.Count==0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        data.ProductsGroupMstType = mstTypeData;
                    }
                    
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        // Quantities are kept exactly as written in the XML; unlike the
                        // four-argument overload, nothing here divides by CF.
                        data.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value);
                    }
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                    }
                    // Only a positive ProjectId is stored, so 0 or a negative value leaves
                    // `AgainestTransId` as it was. Convert.ToInt64 throws FormatException when the
                    // text is not numeric.
                    if (productsDataXEle.Attribute("ProjectId") != null && Convert.ToInt64(productsDataXEle.Attribute("ProjectId").Value) > 0)
                    {
                        data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute("ProjectId").Value);
                    }
                    // Only products with a positive pending balance reach the BOM list; all others
                    // are dropped after being built.
                    if (data.PendingBalanceQty > 0)
                        _bodyDataSourceForBOMProducts.Add(data);
                }
                
            }
        }

        /// <summary>
        /// method used to fill data into the product gridview 
        /// </summary>
        /// <param name="productsXEle">xml element that carries all the data</param>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired,PendingType pendingType,bool fromPendingsbtn)
        {
            // True replaces the whole body with the XML rows. False appends the XML rows to the
            // rows already loaded.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                if (_bodyDataSource.Count > 0)
                {
                    _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
                }
            }

            // `ROrder` is local, so RNo starts again at 1 on every call, even in append mode. It
            // counts only rows that pass the RouteId check.
            int ROrder = 0;
            // For null input, only the clear/remove step above runs. In append mode this means the
            // trailing row is removed and not re-added, and the branch/location balance call is
            // skipped.
            if (productsXEle != null)
            {                
                // `actRecord` is declared outside the loop, so an element without a RouteId
                // attribute inherits the previous element's value. For example, an element with
                // RouteId 1 followed by one with no RouteId causes both to be skipped.
                int actRecord = 0;
                foreach (XElement productsDataXEle in productsXEle.Elements())
                {
                    // Child elements with any other name are ignored and do not advance `ROrder`.
                    if (productsDataXEle.Name.ToString() == "ProductsData")
                    {
                        ProductionJobworkInBodyData data = new ProductionJobworkInBodyData(this);

                        if (productsDataXEle.Attribute("RouteId") != null)
                        {
                            actRecord = Convert.ToInt32(productsDataXEle.Attribute("RouteId").Value);
                        }

                        // Elements whose RouteId is 1 are skipped entirely: they get no RNo, no
                        // lookups, and are never added to the body.
                        if (actRecord != 1)
                        {
                            ROrder = ROrder + 1;
                            data.RNo = ROrder;

                            if (productsDataXEle.Attribute("ProductId") != null)
                            {
                                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                            }

                            if (productsDataXEle.Attribute("AgainestTransId") != null && Convert.ToInt64(productsDataXEle.Attribute("AgainestTransId").Value) > 0)
                            {
                                data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute("AgainestTransId").Value);
                            }
                            // ProjectId is read after AgainestTransId, so a positive ProjectId
                            // wins. For example, AgainestTransId 5 and ProjectId 9 give 9;
                            // ProjectId 0 keeps the 5.
                            if (productsDataXEle.Attribute("ProjectId") != null && Convert.ToInt64(productsDataXEle.Attribute("ProjectId").Value) > 0)
                            {
                                data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute("ProjectId").Value);
                            }
                        

                        // RawMaterialId, when present, replaces the product loaded from ProductId.
                        // The grade, base unit, group and BOM lookups below then all use the raw
                        // material.
                        if (productsDataXEle.Attribute("RawMaterialId") != null)
                        {
                            data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("RawMaterialId").Value);
                        }

                        // The scrap product is kept separately in `Scrap` and does not affect
                        // `Product`.
                        if (productsDataXEle.Attribute("ScrapProductId") != null)
                        {
                            data.Scrap = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ScrapProductId").Value);
                        }

                        


                            data.Grade = lh.GetMasterDataFromDataBaseUsingMstId(lh.GetGradeId(data.Product.Id));

                            var currentItemBaseData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                            if (currentItemBaseData.BaseUnit.Id > 0)
                            {
                                data.Unit = currentItemBaseData.BaseUnit;
                            }

                            List<ItemIngradientsData> currentItemIngredientsData = null;

                            if (data.Product != null)
                            {
                                // The same group merge as in the BOM loader: one
                                // `ProductGroupList` entry per distinct ParentId.
                                var mstTypeData = new MstType();
                                mstTypeData.Id = data.Product.ParentId;
                                mstTypeData.Name = data.Product.Group.Name;
                                List<MstType> productGroup = new List<MstType>();
                                productGroup = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                                if (productGroup != null && productGroup.Count == 0)
                                {
                                    ProductGroupList.Add(mstTypeData);
                                }
                                data.ProductsGroupMstType = mstTypeData;
                            }

                            if (productsDataXEle.Attribute("SizeId") != null)
                                data.Grade = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value); 

                            // Ingredients are read for the header's finished product, not for the
                            // row's product. BOMQty is taken from the first ingredient whose id
                            // equals this row's product id. When the finished product has no
                            // ingredients or none match, BOMQty is left unchanged.
                            currentItemIngredientsData = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(_headerData.FinishedProduct.Id);
                            if (currentItemIngredientsData != null && currentItemIngredientsData.Count > 0)
                            {
                                var currentItemForMachine = currentItemIngredientsData.Where(x => x.Ingradient.Id.Equals(data.Product.Id)).ToList();
                                if (currentItemForMachine != null && currentItemForMachine.Count > 0)
                                {
                                    data.BOMQty = currentItemForMachine[0].Qty;
                                }
                            }
                            // Every row copies the header's finished-product quantity, so changing
                            // the header later does not update rows that are already loaded.
                            data.FinishedProductQty = _headerData.FinishedProductQty;                            
                        // The pending type of the whole call is stamped on each row.
                        data.PendingTypeId = Convert.ToInt32(pendingType);

                        if (productsDataXEle.Attribute("CF") != null)
                        {
                            data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                        }

                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            data.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }

                        if (productsDataXEle.Attribute("RefBillNo") != null)
                        {
                            data.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                        }

                        if (productsDataXEle.Attribute("RefBillDate") != null)
                        {
                            data.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                        }

                        // SalesOrder and the final else branch read the same two attributes the
                        // same way; only Indent handles them differently.
                        if (pendingType.Equals(PendingType.SalesOrder))
                        {
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                data.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }

                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                data.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                        }
                        else if (pendingType.Equals(PendingType.Indent))
                        {
                            // For indents, PendingVNo and PendingVNoDate hold the indent's number
                            // and date. The order number and date are then looked up from the
                            // pending list of that indent.
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                data.IndentNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }

                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                data.IndentDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }

                            // Fetches the pending list for the indent number just read. When the
                            // element had no PendingVNo, `IndentNo` keeps the row's initial value.
                            var pendingElementForIndent = GetPendingOrdersList(data.IndentNo, pendingType);

                            if (pendingElementForIndent != null)
                            {
                                // Rows are matched on the RNo text. Both this element and every
                                // child of the returned element must carry an RNo attribute, or
                                // `.Value` throws NullReferenceException. Only the first match is
                                // used.
                                var ordersList = pendingElementForIndent.Elements().Where(x => x.Attribute("RNo").Value.Equals(productsDataXEle.Attribute("RNo").Value)).ToList();
                                if (ordersList != null && ordersList.Count > 0)
                                {
                                    if (ordersList[0].Attribute("PendingVNo") != null)
                                    {
                                        data.PendingVNo = ordersList[0].Attribute("PendingVNo").Value;
                                    }

                                    if (ordersList[0].Attribute("PendingVNoDate") != null)
                                    {
                                        data.PendingDate = ordersList[0].Attribute("PendingVNoDate").Value;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                data.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }

                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                data.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                        }

                        if (productsDataXEle.Attribute("PendingQty") != null)
                        {
                            // Division happens only for a positive CF, which avoids a
                            // DivideByZeroException on decimal. When CF is zero, negative or
                            // absent, PendingQty keeps the value the new row already has.
                            if (data.CF > 0)
                            {
                                data.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / data.CF;
                            }
                        }

                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            if (data.CF > 0)
                            {
                                data.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / data.CF;
                            }
                        }

                        if (productsDataXEle.Attribute("UnitId") != null)
                        {
                            data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                        }

                        // A positive pending balance replaces the stored Qty and QtyInBase. Qty is
                        // set to the balance after CF conversion, and QtyInBase to that times CF.
                        if (data.PendingBalanceQty > 0)
                        {
                            data.Qty = data.PendingBalanceQty;
                            data.QtyInBase = data.PendingBalanceQty * data.CF;
                        }
                        else
                        {
                            // With no positive balance, Qty and QtyInBase are taken from the XML
                            // as stored, with no CF conversion.
                            if (productsDataXEle.Attribute("Qty") != null)
                            {
                                data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                            }

                            if (productsDataXEle.Attribute("QtyInBase") != null)
                            {
                                data.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                            }
                        }

                        // Several attribute names differ from the properties they fill: FreeCF
                        // goes to DamagedQty, FreeQty to ScrapQty, ColorId to Machine, CustomsDuty
                        // to ConsumedElUnits, Narration1 to Select and Gross to FGCost. Whatever
                        // produces this XML must keep these pairings.
                        if (productsDataXEle.Attribute("FreeCF") != null)
                        {
                            data.DamagedQty = Convert.ToDecimal(productsDataXEle.Attribute("FreeCF").Value);
                        }
                        if (productsDataXEle.Attribute("FreeQty") != null)
                        {
                            data.ScrapQty = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);
                        }
                        if (productsDataXEle.Attribute("ColorId") != null)
                        {
                            data.Machine = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                        }

                        if (productsDataXEle.Attribute("CustomsDuty") != null)
                        {
                            data.ConsumedElUnits = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDuty").Value);
                        }

                        if (productsDataXEle.Attribute("Rate") != null)
                        {
                            data.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        }

                        // An empty Narration1 is skipped, because Convert.ToInt32 would throw
                        // FormatException on an empty string.
                        if (productsDataXEle.Attribute("Narration1") != null && !string.IsNullOrEmpty(productsDataXEle.Attribute("Narration1").Value))
                        {
                            data.Select = Convert.ToInt32(productsDataXEle.Attribute("Narration1").Value);
                        }

                        // The Gross attribute feeds FGCost only; `data.Gross` is recalculated two
                        // steps later and never read from the XML.
                        if (productsDataXEle.Attribute("Gross") != null)
                        {
                            data.FGCost = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);
                        }

                        if (productsDataXEle.Attribute("LineInfo") != null)
                        {
                            data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                        }

                        // For example, Qty 10 and Rate 2.5 give Gross 25. With ExchangeRate 3,
                        // GrossInCC is 75. Both use the Qty chosen above, so a positive balance
                        // drives the gross amount.
                        data.Gross = data.Qty * data.Rate;
                        data.GrossInCC = data.Gross * _headerData.ExchangeRate;

                        if (productsDataXEle.Attribute("DiscRate") != null)
                            data.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                        if (productsDataXEle.Attribute("Disc") != null)
                            data.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);

                        if (productsDataXEle.Attribute("AddlDiscRate") != null)
                            data.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                        if (productsDataXEle.Attribute("AddlDisc") != null)
                            data.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);

                        // Only Disc is converted to the CC amount; DiscRate and the additional
                        // discount are not converted here.
                        data.DiscInCC = data.Disc * _headerData.ExchangeRate;

                        if (productsDataXEle.Attribute("DueDate") != null)
                            data.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);
                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        {
                            data.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                        }
                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        {
                            data.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                        {
                            data.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("VATRate") != null)
                        {
                            data.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        }
                        data.VATInCC = data.VAT * _headerData.ExchangeRate;

                        if (productsDataXEle.Attribute("CSTRate") != null)
                        {
                            data.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                        }
                        data.NetInCC = data.Net * _headerData.ExchangeRate;

                        if (productsDataXEle.Attribute("ExecutiveId") != null)
                            data.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                        // A row whose executive id is 0 inherits the header's executive, whether
                        // the attribute was missing or resolved to id 0. The contra account below
                        // falls back the same way.
                        if (data.Executive.Id == 0)
                        {
                            data.Executive = _headerData.Executive;
                        }
                        if (productsDataXEle.Attribute("ContraAccountId") != null)
                        {
                            data.ContraAccount = lh.GetCommonMstData(productsDataXEle.Attribute("ContraAccountId").Value);
                        }
                        if (data.ContraAccount.Id == 0)
                        {
                            data.ContraAccount = _headerData.ContraAccount;
                        }
                        // Rows loaded from the pendings path are kept only if they still have a
                        // positive balance. Rows from any other path are always kept.
                        if (fromPendingsbtn)
                        {
                            if (data.PendingBalanceQty > 0)
                            {
                                _bodyDataSource.Add(data);
                            }
                            else if (pendingType == PendingType.ProductionOrder && _menuItemId == Convert.ToInt32(MenuItemId.ProductionJobworkInRequest))
                            {
                                // The exception keeps zero-balance rows when loading production
                                // orders into the ProductionJobworkInRequest menu.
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
                // Runs after all rows are added, so the trailing row is the last entry again,
                // which `GetPendingDataXElement` relies on when it skips the last row.
                AddNewRowToTheDataGridWithHeaderMstValues();
                // Passes the header's current branch and location ids to `_headerData` once the
                // new rows are in place, so the call sees every row just loaded.
                _headerData.SetBodyProductBalanceByChangeOfBranchOrLocation(_headerData.Branch.Id, _headerData.Location.Id);
            }               
        }

        /// <summary>
        /// method used to fill data into the BOM product gridview 
        /// </summary>
        /// <param name="productsXEle">xml element that carries all the data</param>
        public void BOMBodyFillingValues(XElement productsXEle)
        {
            // Unlike `BodyFillingValues(XElement)`, a null argument leaves the BOM list untouched
            // instead of emptying it.
            if (productsXEle != null)
            {
                _bodyDataSourceForBOMProducts.Clear();
                foreach (XElement productsDataXEle in productsXEle.Elements())
                {
                    if (productsDataXEle.Name.ToString() == "ProductsData")
                    {
                        ProductionJobworkInBodyData data = new ProductionJobworkInBodyData(this);
                        // ProductsData elements without a ProductId attribute are skipped
                        // entirely; the inner check repeats the same test.
                        if (productsDataXEle.Attribute("ProductId") != null)
                        {
                            if (productsDataXEle.Attribute("ProductId") != null)
                                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);

                            if (data.Product != null)
                            {
                                var mstTypeData = new MstType();

                                mstTypeData.Id = data.Product.ParentId;
                                mstTypeData.Name = data.Product.Group.Name;
                                List<MstType> productGroup = new List<MstType>();
                                productGroup = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                                if (productGroup != null && productGroup.Count == 0)
                                {
                                    ProductGroupList.Add(mstTypeData);
                                }
                                data.ProductsGroupMstType = mstTypeData;
                            }
                            if (productsDataXEle.Attribute("UnitId") != null)
                                data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                            if (productsDataXEle.Attribute("SizeId") != null)
                                data.Grade = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);                            
                            // Qty goes to NewQty and FreeQty to Lost, with no CF conversion and no
                            // balance filter, so every accepted element becomes a BOM row.
                            if (productsDataXEle.Attribute("Qty") != null)
                                data.NewQty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);                            
                            if (productsDataXEle.Attribute("FreeQty") != null)
                                data.Lost = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);                           
                            if (productsDataXEle.Attribute("LineInfo") != null)
                                data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;                            
                            // Unlike the other loaders, ProjectId is stored without a positive
                            // check, so 0 is kept as 0. Non-numeric text throws FormatException.
                            if (productsDataXEle.Attribute("ProjectId") != null)
                                data.AgainestTransId = Convert.ToInt64(productsDataXEle.Attribute("ProjectId").Value);                           
                            _bodyDataSourceForBOMProducts.Add(data);
                        }
                    }                    
                }

                // Adds the trailing row to the BOM grid after loading, but only when the input was
                // not null.
                AddNewRowToTheBOMProductsGridWithHeaderMstValues();
            }            
        }
        #endregion
    }
}

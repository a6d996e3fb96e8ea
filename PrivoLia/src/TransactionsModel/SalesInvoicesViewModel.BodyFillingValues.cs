/*
 * Loads a sales invoice from XML into the view model's shared state. FillESDResponseData copies
 * fiscal response attributes into _headerData. CollectionsFillingValues sets _transId and customer
 * details from header child elements. BodyFillingValues turns each ProductsData element into a
 * SalesInvoicesBodyData row in _bodyDataSource. That includes master lookups, quantities derived
 * from pending balances, accepted and rejected quantities matched by position, and, when RMA
 * options are on, one RMAData entry per barcode. Row building reads _headerData.Branch, Location,
 * StorageBin, ContraAccount and AgainstTransId, so those must be set before BodyFillingValues
 * runs. It ends by calling AddNewRowToTheDataGridWithHeaderMstValues.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Copies fiscal response attributes onto the header, but only when _headerData.IsZRA
        /// equals 1; otherwise nothing changes. Each attribute is optional, and a missing one
        /// leaves the existing header value in place.
        /// </summary>
        public void FillESDResponseData(XElement headerDataXEle)
        {
            if (_headerData.IsZRA.Equals(1))
            {
                // The sale type is forced to the Tax_Invoice description whenever this branch
                // runs, whatever the response contains.
                _headerData.InvoiceSaleType = LoginUserSession.GetEnumDescription(SaleType.Tax_Invoice);

                if (headerDataXEle.Attribute(XName.Get("AGNInvoiceCode")) != null) { _headerData.OriginalInvCode = headerDataXEle.Attribute(XName.Get("AGNInvoiceCode")).Value; }
                if (headerDataXEle.Attribute(XName.Get("AGNInvoiceNumber")) != null) { _headerData.OriginalInvNo = headerDataXEle.Attribute(XName.Get("AGNInvoiceNumber")).Value; }

                if (headerDataXEle.Attribute(XName.Get("TerminalID")) != null) { _headerData.TerminalId = headerDataXEle.Attribute(XName.Get("TerminalID")).Value; }
                if (headerDataXEle.Attribute(XName.Get("InvoiceCode")) != null) { _headerData.InvoiceCode = headerDataXEle.Attribute(XName.Get("InvoiceCode")).Value; }
                if (headerDataXEle.Attribute(XName.Get("InvoiceNumber")) != null) { _headerData.InvoiceNumber = headerDataXEle.Attribute(XName.Get("InvoiceNumber")).Value; }
                if (headerDataXEle.Attribute(XName.Get("FiscalCode")) != null) { _headerData.InvoiceFiscalCode = headerDataXEle.Attribute(XName.Get("FiscalCode")).Value; }
                if (headerDataXEle.Attribute(XName.Get("Date_Time")) != null) { _headerData.InvoiceDate_Time = headerDataXEle.Attribute(XName.Get("Date_Time")).Value; }
                
                // InvoiceDate_Time may hold a value from an earlier fill even when the current
                // element lacks Date_Time, so the split below can run on an older value.
                if (!string.IsNullOrEmpty(_headerData.InvoiceDate_Time))
                {
                    try
                    {
                        // The value must be exactly 14 digits: year, month, day, hour, minute and
                        // second. It is parsed with the invariant culture so the result does not
                        // depend on the machine's locale.
                        DateTime result = DateTime.ParseExact(_headerData.InvoiceDate_Time, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                        // The date part uses the current culture's short date pattern, while the
                        // time uses a fixed 24-hour "HH:mm" form.
                        _headerData.InvoiceDate = result.ToShortDateString();
                        _headerData.InvoiceTime = result.ToString("HH:mm");
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Walks every child of headerXEle and overwrites the same fields on each pass, so with
        /// several children the last one wins. Edit mode keeps the stored transaction id. A new
        /// entry resets the id to 0 and stamps the header with the current date and time.
        /// </summary>
        public void CollectionsFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement boxEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode every child must carry TransId; the value is read without a
                    // null check and converted to a 64-bit integer.
                    _transId = Convert.ToInt64(boxEle.Attribute(XName.Get("TransId")).Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (boxEle.Attribute(XName.Get("Customer")) != null) { _headerData.Customer = boxEle.Attribute(XName.Get("Customer")).Value; }
                if (boxEle.Attribute(XName.Get("MobileNo")) != null) { _headerData.MobileNo = boxEle.Attribute(XName.Get("MobileNo")).Value; }
                // The redeem value is stored as a magnitude, so "-25.50" and "25.50" both give
                // 25.50. decimal.Parse uses the current culture.
                if (boxEle.Attribute(XName.Get("RedimValue")) != null) { _footerData.RevRedeemValue = Math.Abs(decimal.Parse(boxEle.Attribute(XName.Get("RedimValue")).Value)); }
           }
        }

        /// <summary>
        /// Rebuilds the grid rows from productsXEle. ClearingRequired empties the list first;
        /// otherwise only the final row is dropped, so the list must hold at least one row.
        /// pendingType is stamped on every row. fillQty decides, under RMA, whether pending
        /// balances become quantities. acceptedRejectedXele may be null.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType, bool fillQty)
        {
            if (ClearingRequired) { _bodyDataSource.Clear(); }
            else { _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1); }

            // RNo counts every child element, not only ProductsData ones, and starts at 1. For
            // children ProductsData, Other, ProductsData, the second product has RNo 3. This
            // position is the key used to match accepted and rejected entries further down.
            int RNo = 0;

            foreach (XElement productsEle in productsXEle.Elements())
            {
                RNo = RNo + 1;

                if (productsEle.Name.ToString() == "ProductsData")
                {
                    SalesInvoicesBodyData body = new SalesInvoicesBodyData(this);

                    // LineInfo is required on every product element, and it is the value compared
                    // against validBarcodesList before the row is added.
                    body.LineInfo = productsEle.Attribute(XName.Get("LineInfo")).Value;
                    if (productsEle.Attribute(XName.Get("Narration1")) != null) { body.Narration1 = productsEle.Attribute(XName.Get("Narration1")).Value; }
                    if (productsEle.Attribute(XName.Get("Narration4")) != null) { body.Narration4 = productsEle.Attribute(XName.Get("Narration4")).Value; }
                    if (productsEle.Attribute(XName.Get("Narration5")) != null) { body.Narration5 = productsEle.Attribute(XName.Get("Narration5")).Value; }
                    CommonMstData cmd;
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsEle.HasElements)
                        {
                            // Under RMA, each child element can carry cost and classification
                            // attributes; later children overwrite earlier ones. Several of these
                            // fields (Color, Size, and possibly Brand, Category, SubCategory,
                            // ConsignmentNo, PartNo2) are set again from the product element
                            // below, and those later values win.
                            foreach (XElement CostCEle in productsEle.Elements())
                            {
                                if (CostCEle.Attribute(XName.Get("ColorId")) != null) { body.Color = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("ColorId")).Value); }
                                if (CostCEle.Attribute(XName.Get("SizeId")) != null) { body.Size = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("SizeId")).Value); }

                                if (CostCEle.Attribute(XName.Get("BrandId")) != null) { body.Brand = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("BrandId")).Value); }
                                if (CostCEle.Attribute(XName.Get("CategoryId")) != null) { body.Category = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("CategoryId")).Value); }
                                if (CostCEle.Attribute(XName.Get("SubCategoryId")) != null) { body.SubCategory = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("SubCategoryId")).Value); }
                                if (CostCEle.Attribute(XName.Get("TypeId")) != null) { body.Type = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("TypeId")).Value); }
                                if (CostCEle.Attribute(XName.Get("SubTypeId")) != null) { body.SubType = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("SubTypeId")).Value); }
                                if (CostCEle.Attribute(XName.Get("StyleId")) != null) { body.Style = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("StyleId")).Value); }
                                if (CostCEle.Attribute(XName.Get("VariantId")) != null) { body.Variant = lh.GetCommonMstData(CostCEle.Attribute(XName.Get("VariantId")).Value); }

                                if (CostCEle.Attribute(XName.Get("MarginRate")) != null) { body.MarginPercentage = Convert.ToDecimal(CostCEle.Attribute(XName.Get("MarginRate")).Value); }
                                if (CostCEle.Attribute(XName.Get("SDiscRate")) != null) { body.SaleDiscPercentage = Convert.ToDecimal(CostCEle.Attribute(XName.Get("SDiscRate")).Value); }

                                if (CostCEle.Attribute(XName.Get("ConsignmentNo")) != null) { body.ConsignmentNo = CostCEle.Attribute(XName.Get("ConsignmentNo")).Value; }
                                if (CostCEle.Attribute(XName.Get("PartNo2")) != null) { body.PartNo2 = CostCEle.Attribute(XName.Get("PartNo2")).Value; }

                                if (CostCEle.Attribute(XName.Get("PRate")) != null) { body.PRate = Convert.ToDecimal(CostCEle.Attribute(XName.Get("PRate")).Value); }

                                // SalesRate fills both SalesRate and SRate with the same converted
                                // value.
                                if (CostCEle.Attribute(XName.Get("SalesRate")) != null)
                                {
                                    body.SalesRate = Convert.ToDecimal(CostCEle.Attribute(XName.Get("SalesRate")).Value);
                                    body.SRate = Convert.ToDecimal(CostCEle.Attribute(XName.Get("SalesRate")).Value);
                                }

                                if (CostCEle.Attribute(XName.Get("RatioWithVAT")) != null) { body.RatioWithVAT = Convert.ToDecimal(CostCEle.Attribute(XName.Get("RatioWithVAT")).Value); }
                                if (CostCEle.Attribute(XName.Get("RatioWithoutVAT")) != null) { body.RatioWithoutVAT = Convert.ToDecimal(CostCEle.Attribute(XName.Get("RatioWithoutVAT")).Value); }

                                if (CostCEle.Attribute(XName.Get("CurrencyId")) != null)
                                {
                                    body.CurrencyId = Convert.ToInt64(CostCEle.Attribute(XName.Get("CurrencyId")).Value);
                                }
                                if (CostCEle.Attribute(XName.Get("ExchangeRate")) != null)
                                {
                                    body.ExchangeRate = Convert.ToDecimal(CostCEle.Attribute(XName.Get("ExchangeRate")).Value);
                                }

                                if (CostCEle.Attribute(XName.Get("SchemeQty")) != null) {body.SchemeQty = Convert.ToDecimal(CostCEle.Attribute(XName.Get("SchemeQty")).Value); }
                                if (CostCEle.Attribute(XName.Get("SchemeDiscRate")) != null) {body.BSchemeDiscRate = Convert.ToDecimal(CostCEle.Attribute(XName.Get("SchemeDiscRate")).Value); }
                            }
                        }
                    }

                    // ProductId is required, and the result must have a Group, because Description
                    // and ProductGroup are read from it right after.
                    body.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsEle.Attribute(XName.Get("ProductId")).Value);

                    if (productsEle.Attribute(XName.Get("RNo")) != null) { body.RNo = Convert.ToInt32(productsEle.Attribute(XName.Get("RNo")).Value); }

                    body.Description = body.Product.Description;
                    body.ProductGroup = body.Product.Group.Name;
                    // The stock balance is looked up for the header's branch, location and storage
                    // bin, so all three must be set on the header before this method runs.
                    body.Balance = body.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, body.Product);
                    // The reserved quantity is loaded only when the header's CRS flag is 1;
                    // otherwise ResQty keeps its default.
                    if (_headerData.CRS == 1) body.ResQty = body.GetResQtyByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, body.Product);
                    // ColorId and SizeId are mandatory on the product element, and they replace
                    // any colour or size taken from the child elements above.
                    body.Color = lh.GetCommonMstData(productsEle.Attribute(XName.Get("ColorId")).Value);
                    body.Size = lh.GetCommonMstData(productsEle.Attribute(XName.Get("SizeId")).Value);

                    // AreaId, BeatId and RouteId fill Brand, Category and SubCategory, and
                    // override the child-element values only when present.
                    if (productsEle.Attribute(XName.Get("AreaId")) != null)
                    {
                        body.Brand = lh.GetCommonMstData(productsEle.Attribute(XName.Get("AreaId")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("BeatId")) != null)
                    {
                        body.Category = lh.GetCommonMstData(productsEle.Attribute(XName.Get("BeatId")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("RouteId")) != null)
                    {
                        body.SubCategory = lh.GetCommonMstData(productsEle.Attribute(XName.Get("RouteId")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("Narration3")) != null)
                    {
                        body.ConsignmentNo = Convert.ToString(productsEle.Attribute(XName.Get("Narration3")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("Narration2")) != null)
                    {
                        body.PartNo2 = Convert.ToString(productsEle.Attribute(XName.Get("Narration2")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("Date1")) != null)
                    {
                        body.ExpiryDate = Convert.ToDateTime(productsEle.Attribute(XName.Get("Date1")).Value);
                        body.ExpiryDateString = body.ExpiryDateAsddMMyyyy;
                    }

                    if (productsEle.Attribute(XName.Get("Date2")) != null) body.DeliveryDate = Convert.ToDateTime(productsEle.Attribute(XName.Get("Date2")).Value);
                    // ContraAccountId is required. The looked-up account is checked against
                    // ContraAccountList, and an Id of 0 from that check means no match, so the row
                    // falls back to the header's contra account.
                    cmd = lh.GetMasterDataFromDataBaseUsingMstId(productsEle.Attribute(XName.Get("ContraAccountId")).Value);

                    body.ContraAccount = lh.ValidateWithGivenIdAndList(cmd, ContraAccountList);

                    if (body.ContraAccount.Id == 0) { body.ContraAccount = _headerData.ContraAccount; }

                    body.PendingTypeId = Convert.ToInt32(pendingType);
                    // CF is required and must be read before the pending quantities, which are
                    // divided by it. A CF of 0 makes those divisions throw.
                    body.CF = Convert.ToDecimal(productsEle.Attribute(XName.Get("CF")).Value);

                    if (productsEle.Attribute(XName.Get("AgainestTransId")) != null)
                    {
                        body.AgainstTransId = Convert.ToInt64(productsEle.Attribute(XName.Get("AgainestTransId")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("PendingVNo")) != null)
                    {
                        body.PendingVNo = productsEle.Attribute(XName.Get("PendingVNo")).Value;
                    }

                    if (productsEle.Attribute(XName.Get("PendingVNoDate")) != null)
                    {
                        body.PendingDate = productsEle.Attribute(XName.Get("PendingVNoDate")).Value;
                    }

                    if (productsEle.Attribute(XName.Get("RefBillNo")) != null)
                    {
                        body.PendingRefBillNo = productsEle.Attribute(XName.Get("RefBillNo")).Value;
                    }

                    if (productsEle.Attribute(XName.Get("RefBillDate")) != null)
                    {
                        body.PendingRefBillDate = productsEle.Attribute(XName.Get("RefBillDate")).Value;
                    }

                    if (productsEle.Attribute(XName.Get("PendingQty")) != null)
                    {
                        // Pending quantities arrive in base units and are turned into row units.
                        // PendingQty 24 with CF 12 gives 2.
                        body.PendingQty = Convert.ToDecimal(productsEle.Attribute(XName.Get("PendingQty")).Value) / body.CF;
                    }

                    if (productsEle.Attribute(XName.Get("PendingBalanceQty")) != null)
                    {
                        body.PendingBalanceQty = Convert.ToDecimal(productsEle.Attribute(XName.Get("PendingBalanceQty")).Value) / body.CF;
                    }

                    // PendingId fills both PendingId and AgainstRNo with the same value.
                    if (productsEle.Attribute(XName.Get("PendingId")) != null)
                    {
                        body.PendingId = Convert.ToInt64(productsEle.Attribute(XName.Get("PendingId")).Value);
                        body.AgainstRNo = Convert.ToInt64(productsEle.Attribute(XName.Get("PendingId")).Value); 
                    }

                    // The same RouteId attribute that filled SubCategory above also fills Reason.
                    if (productsEle.Attribute(XName.Get("RouteId")) != null)
                    {
                        body.Reason = lh.GetCommonMstData(productsEle.Attribute(XName.Get("RouteId")).Value);
                    }

                    body.Unit = lh.GetCommonMstData(productsEle.Attribute(XName.Get("UnitId")).Value);

                    // With a pending balance, the quantity comes from that balance: under RMA only
                    // when fillQty is true, else 0. Without RMA it is always used. Balance 2 and
                    // CF 12 give Qty 2 and QtyInBase 24. With no balance, Qty and QtyInBase are
                    // read directly and must both be present.
                    if (body.PendingBalanceQty > 0)
                    {
                        // Enable RMA ?
                        //
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (fillQty)
                            {
                                body.Qty = body.PendingBalanceQty;
                                body.QtyInBase = body.PendingBalanceQty * body.CF;
                            }
                            else
                            {
                                body.Qty = 0;
                                body.QtyInBase = 0;

                            }
                        }
                        else
                        {
                            body.Qty = body.PendingBalanceQty;
                            body.QtyInBase = body.PendingBalanceQty * body.CF;
                        }
                    }
                    else
                    {
                        body.Qty = Convert.ToDecimal(productsEle.Attribute(XName.Get("Qty")).Value);
                        body.QtyInBase = Convert.ToDecimal(productsEle.Attribute(XName.Get("QtyInBase")).Value);
                    }

                    body.PendingRaisedQty = body.Qty;

                    // When copying another voucher, the whole quantity starts as accepted; a
                    // matching accepted and rejected entry below can replace it.
                    if (IsCopyVNoFilling)
                    {
                        body.AcceptedQty = body.Qty;
                    }

                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        // Entries are matched on their RNo attribute against this element's
                        // position. Every entry must carry RNo, AcceptedQty and RejectedQty. If
                        // several match, the last one wins. If none match, both quantities keep
                        // their earlier values.
                        List<XElement> acRjs = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(RNo)).ToList();
                        foreach (XElement acs in acRjs)
                        {
                            body.AcceptedQty = Convert.ToDecimal(acs.Attribute("AcceptedQty").Value);
                            body.RejectedQty = Convert.ToDecimal(acs.Attribute("RejectedQty").Value);
                        }
                    }


                    if (productsEle.Attribute(XName.Get("FreeUnitId")) != null) { body.FreeUnit = lh.GetCommonMstData(productsEle.Attribute(XName.Get("FreeUnitId")).Value); }
                    if (productsEle.Attribute(XName.Get("FreeCF")) != null) { body.FreeCF = Convert.ToDecimal(productsEle.Attribute(XName.Get("FreeCF")).Value); }
                    if (productsEle.Attribute(XName.Get("FreeQty")) != null) { body.FreeQty = Convert.ToDecimal(productsEle.Attribute(XName.Get("FreeQty")).Value); }

                    // MRP is required. The three optional attributes below map to differently
                    // named fields: BEDRate to MinRate, CustomsDutyRate to MaxRate, and
                    // CustomsDuty to NLC.
                    body.MRP = Convert.ToDecimal(productsEle.Attribute(XName.Get("MRP")).Value);

                    if (productsEle.Attribute(XName.Get("BEDRate")) != null)
                    {
                        body.MinRate = Convert.ToDecimal(productsEle.Attribute("BEDRate").Value);
                    }

                    if (productsEle.Attribute(XName.Get("CustomsDutyRate")) != null)
                    {
                        body.MaxRate = Convert.ToDecimal(productsEle.Attribute("CustomsDutyRate").Value);
                    }

                    if (productsEle.Attribute(XName.Get("CustomsDuty")) != null)
                    {
                        body.NLC = Convert.ToDecimal(productsEle.Attribute("CustomsDuty").Value);
                    }

                    body.PendingRaisedQty = body.Qty;

                    body.Rate = Convert.ToDecimal(productsEle.Attribute(XName.Get("Rate")).Value);

                    // MRPAmount is Qty times MRP, so Qty 3 with MRP 50 gives 150. MRPMinusRate
                    // with Rate 40 then gives 10. Gross is not set in this method, so
                    // MRPAmountMinusGross uses whatever Gross the row already holds.
                    body.MRPAmount = body.Qty * body.MRP;
                    body.MRPMinusRate = body.MRP - body.Rate;
                    body.MRPAmountMinusGross = body.MRPAmount - body.Gross;
                    // DiscRate, Disc, GrossMinusDisc and AssVal are required; the additional
                    // discount pair is optional.
                    body.DiscRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("DiscRate")).Value);
                    body.Disc = Convert.ToDecimal(productsEle.Attribute(XName.Get("Disc")).Value);

                    if (productsEle.Attribute(XName.Get("AddlDiscRate")) != null) body.AddlDiscRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("AddlDiscRate")).Value);
                    if (productsEle.Attribute(XName.Get("AddlDisc")) != null) body.AddlDisc = Convert.ToDecimal(productsEle.Attribute(XName.Get("AddlDisc")).Value);

                    body.GrossMinusDisc = Convert.ToDecimal(productsEle.Attribute(XName.Get("GrossMinusDisc")).Value);
                    body.AssVal = Convert.ToDecimal(productsEle.Attribute(XName.Get("AssVal")).Value);

                    if (productsEle.Attribute(XName.Get("ServiceTaxRate")) != null)
                    {
                        body.STRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("ServiceTaxRate")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("EdCessRate")) != null)
                    {
                        // For Foreign_Sales and Local_Sales tax types, the EdCessRate attribute
                        // goes into CessRate; for any other tax type it goes into EdCessRate.
                        if (body.taxTypeId.Equals(Convert.ToInt32(TaxType.Foreign_Sales)) || body.taxTypeId.Equals(Convert.ToInt32(TaxType.Local_Sales)))
                            body.CessRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("EdCessRate")).Value);
                        else
                            body.EdCessRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("EdCessRate")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("SHEdCessRate")) != null)
                    {
                        body.SHEdCessRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("SHEdCessRate")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("VATRate")) != null)
                    {
                        body.VATRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("VATRate")).Value);
                    }

                    if (productsEle.Attribute(XName.Get("CSTRate")) != null)
                    {
                        body.CSTRate = Convert.ToDecimal(productsEle.Attribute(XName.Get("CSTRate")).Value);
                    }

                    // BED is taken as the bill discount only when not copying another voucher, so
                    // a copied row keeps its default BillDisc.
                    if (productsEle.Attribute(XName.Get("BED")) != null && !IsCopyVNoFilling)
                    {
                        body.BillDisc = Convert.ToDecimal(productsEle.Attribute(XName.Get("BED")).Value);
                    }

                    // ExecutiveId is required; RackId, StyleNo and UPLUG are optional.
                    body.Executive = lh.GetCommonMstData(productsEle.Attribute(XName.Get("ExecutiveId")).Value);

                    if (productsEle.Attribute(XName.Get("RackId")) != null) body.Rack = lh.GetCommonMstData(productsEle.Attribute(XName.Get("RackId")).Value);
                    
                    if (productsEle.Attribute(XName.Get("StyleNo")) != null) body.StyleNo = productsEle.Attribute(XName.Get("StyleNo")).Value;
                    if (productsEle.Attribute(XName.Get("UPLUG")) != null) body.UPLUG = Convert.ToInt32(productsEle.Attribute(XName.Get("UPLUG")).Value);

                    // When a barcode filter list is present, a row is added only if its LineInfo
                    // exactly equals one of the entries. An empty or null list adds every row.
                    if (validBarcodesList != null && validBarcodesList.Count > 0)
                    {
                        List<string> val = validBarcodesList.Where(x => x.Equals(body.LineInfo)).ToList();

                        if (val != null && val.Count > 0)
                        {
                            _bodyDataSource.Add(body);
                        }
                    }
                    else
                    {
                        _bodyDataSource.Add(body);
                    }

                    // A non-zero AgainstTransId on the header replaces any per-row value read from
                    // the AgainestTransId attribute.
                    if (_headerData.AgainstTransId != 0) body.AgainstTransId = _headerData.AgainstTransId;

                    // Barcode detail is built only when RMA and one of the row-wise barcode
                    // options are on. CostCentreId, when present, is stored as IsUnique and passed
                    // to GetRMAQty.
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        if (productsEle.Attribute(XName.Get("CostCentreId")) != null)
                            body.IsUnique = Convert.ToInt32(productsEle.Attribute(XName.Get("CostCentreId")).Value);
                       
                        if (productsEle.HasElements)
                        {
                            // The child elements read earlier for cost attributes are read again
                            // here as barcode entries, and each one must carry a Barcode
                            // attribute. Clearing first stops entries from repeating if the row is
                            // rebuilt.
                            body.RMADataSource.Clear();
                            foreach (XElement rmaEle in productsEle.Elements())
                            {
                                RMAData rma = new RMAData();

                                rma.SerialNo = rmaEle.Attribute("Barcode").Value;
                                // The available quantity is fetched one barcode at a time, so a
                                // row with many barcodes makes one data call per barcode.
                                rma.ValidAvailableQty = GetBarcodeAvlQty(body, rma.SerialNo);
                                rma.PreviousQty = GetRMAQty(body.IsUnique, body.Qty, body.Product);

                                body.RMADataSource.Add(rma);
                            }

                            // LineInfo is rebuilt as a comma-separated list of serials: A1, B2, C3
                            // give "A1, B2, C3", with no trailing separator after the last. This
                            // happens after the barcode filter check, which therefore used the
                            // original LineInfo.
                            int i = 0; body.LineInfo = string.Empty;
                            foreach (RMAData rma in body.RMADataSource)
                            {
                                i++;
                                if (i < body.RMADataSource.Count)
                                {
                                    body.LineInfo = body.LineInfo + rma.SerialNo + ", ";
                                }
                                else
                                {
                                    body.LineInfo = body.LineInfo + rma.SerialNo;
                                }
                            }
                            
                        }
                    }
                }
            }

            // Runs once after all product elements are processed, whether or not any row was
            // added.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Asks the database for the quantity available for one barcode, product and storage bin.
        /// The request is a BarcodeData element holding those three values. A null or empty result
        /// gives 0, and text that does not parse as a decimal in the current culture also gives 0.
        /// </summary>
        private decimal GetBarcodeAvlQty(SalesInvoicesBodyData data, string barcodeStr)
        {
            // new decimal() is 0, which is the value returned for an empty result.
            decimal barcodeDecimalValue = new decimal();
            XElement BarcodeEle = new XElement(XName.Get("BarcodeData"),
              new XAttribute(XName.Get("BinId"), _headerData.StorageBin.Id),
              new XAttribute(XName.Get("ProductId"), data.Product.Id),
              new XAttribute(XName.Get("Barcode"), barcodeStr));

            // A fresh DataConnHelper is created for each call. The procedure name and transaction
            // type both come from the GetBarcodeQty enum members, converted to strings.
            string str = new DataConnHelper().GetResultFromDataBase(SPName.GetBarcodeQty.ToString(), BarcodeEle, TransType.GetBarcodeQty.ToString());

            if (!string.IsNullOrEmpty(str))
            {
                if (decimal.TryParse(str, out barcodeDecimalValue))
                {
                    return barcodeDecimalValue;
                }
                else
                    return 0;
            }
            else
                return barcodeDecimalValue;

        }
    }
}

/*
 * Builds sales invoice header and rows from pending sales orders or way-bill documents that arrive
 * as XML. HeaderFillingProcessForPendings copies header values from the first data element into
 * _headerData, but only when exactly one pending list was selected.
 * BodyFillingValuesForPendingSalesOrders turns each matching ProductsData element into an
 * AccountingPOSBodyDataNew row in _bodyDataSource. For way-bill rows it calls
 * GetPendingOrdersList, which queries the database for the order details behind a way-bill
 * voucher. Rows read _headerData.SalesAccount as a fallback and Branch, Location and StorageBin
 * for stock balance, so those header values need to be set before the body is filled.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;


namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        #region --M E T H O D S-----

        //Fills Header Values For Pending SalesOrders For SalesInvoice
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            // With any other count of selected lists, the header is left exactly as it was.
            if (selectedPendingListsCount == 1)
            {
                // Only the first child element's attributes are read below; any further children
                // are ignored.
                List<XElement> myxe = new List<XElement>();
                myxe = dataXElement.Elements().ToList();

                if (myxe != null && myxe.Count > 0)
                {
                    // Id attributes are applied only when present and parsing to a positive long;
                    // a zero id leaves the header field unchanged, and a non-numeric value makes
                    // Convert.ToInt64 throw. Each id is resolved against the matching cached list
                    // through lh.GetCommonMstDataByGivenList.
                    if ((myxe[0].Attribute("LocationId") != null) && Convert.ToInt64(myxe[0].Attribute("LocationId").Value) > 0L)
                        _headerData.Location = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("LocationId").Value, LocationList);

                    if ((myxe[0].Attribute("BinId") != null) && Convert.ToInt64(myxe[0].Attribute("BinId").Value) > 0L)
                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("BinId").Value, StorageBinList);

                    if ((myxe[0].Attribute("ExchangeRateTypeId") != null) && Convert.ToInt64(myxe[0].Attribute("ExchangeRateTypeId").Value) > 0L)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);

                    // Dates are applied whenever the attribute exists, with no range check; text
                    // that does not parse as a date throws.
                    if ((myxe[0].Attribute("DueDate") != null))
                        _headerData.DueDate = Convert.ToDateTime(myxe[0].Attribute("DueDate").Value);

                    // The contra account is not resolved from a cached list directly: it is first
                    // fetched from the database by id and then checked against SalesAccountList by
                    // lh.ValidateWithGivenIdAndList, whose result becomes the header sales
                    // account.
                    if ((myxe[0].Attribute("ContraAccountId") != null) && Convert.ToInt64(myxe[0].Attribute("ContraAccountId").Value) > 0L)
                    {
                        var bankAlone = lh.GetMasterDataFromDataBaseUsingMstId(myxe[0].Attribute("ContraAccountId").Value);
                        _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(bankAlone, SalesAccountList);
                    }

                    if ((myxe[0].Attribute("TaxClassId") != null) && Convert.ToInt64(myxe[0].Attribute("TaxClassId").Value) > 0L)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("TaxClassId").Value, TaxClassList);

                    if ((myxe[0].Attribute("PriceListId") != null) && Convert.ToInt64(myxe[0].Attribute("PriceListId").Value) > 0L)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("PriceListId").Value, PriceListList);

                    if ((myxe[0].Attribute("VoucherTypeId") != null) && Convert.ToInt64(myxe[0].Attribute("VoucherTypeId").Value) > 0L)
                        _headerData.VoucherType = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("VoucherTypeId").Value, VoucherTypeList);

                    if ((myxe[0].Attribute("AgentId") != null) && Convert.ToInt64(myxe[0].Attribute("AgentId").Value) > 0L)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("AgentId").Value, AgentList);

                    if ((myxe[0].Attribute("TransporterId") != null) && Convert.ToInt64(myxe[0].Attribute("TransporterId").Value) > 0L)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("TransporterId").Value, TransporterList);

                    if ((myxe[0].Attribute("ExecutiveId") != null) && Convert.ToInt64(myxe[0].Attribute("ExecutiveId").Value) > 0L)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(myxe[0].Attribute("ExecutiveId").Value, ExecutiveList);

                    if ((myxe[0].Attribute("RefBillNo") != null))
                        _headerData.RefBillNo = myxe[0].Attribute("RefBillNo").Value;

                    if ((myxe[0].Attribute("RefBillDate") != null))
                        _headerData.RefBillDate = Convert.ToDateTime(myxe[0].Attribute("RefBillDate").Value);

                    if ((myxe[0].Attribute("LRNo") != null))
                        _headerData.LRNo = myxe[0].Attribute("LRNo").Value;

                    if ((myxe[0].Attribute("LRDate") != null))
                        _headerData.LRDate = Convert.ToDateTime(myxe[0].Attribute("LRDate").Value);

                    // Broker is mirrored into Address1, and likewise WayBill into Address2,
                    // Vehicle into Address3 and Driver into Email, so each pair holds the same
                    // text after this step.
                    if ((myxe[0].Attribute("Broker") != null))
                    {
                        _headerData.Broker = myxe[0].Attribute("Broker").Value;
                        _headerData.Address1 = _headerData.Broker;
                    }

                    if ((myxe[0].Attribute("WayBill") != null))
                    {
                        _headerData.Waybill = myxe[0].Attribute("WayBill").Value;
                        _headerData.Address2 = _headerData.Waybill;
                    }

                    if ((myxe[0].Attribute("Vehicle") != null))
                    {
                        _headerData.Vehicle = myxe[0].Attribute("Vehicle").Value;
                        _headerData.Address3 = _headerData.Vehicle;
                    }

                    if ((myxe[0].Attribute("Driver") != null))
                    {
                        _headerData.Driver = myxe[0].Attribute("Driver").Value;
                        _headerData.Email = _headerData.Driver;
                    }

                    if ((myxe[0].Attribute("Remarks") != null))
                        _headerData.Remarks = myxe[0].Attribute("Remarks").Value;
                }
            }
        }

        //Filling Body Values For Pending SalesOrders
        public void BodyFillingValuesForPendingSalesOrders(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType)
        {
            // Without clearing, the new rows are appended after whatever rows are already in the
            // grid.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }

            // rNo counts every child element, including ones skipped below, so it is the 1-based
            // position among all children. For example, with children of pending types 1 and 2 and
            // pendingType 2, the single row built gets rNo 2. That position is what RNo in
            // acceptedRejectedXele is matched against.
            int rNo = 0;
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                rNo++;

                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // Only elements whose PendingTypeId equals the integer value of pendingType
                    // become rows; an element without that attribute is skipped.
                    if (productsDataXEle.Attribute("PendingTypeId") != null && Convert.ToInt32(pendingType) == Convert.ToInt32(productsDataXEle.Attribute("PendingTypeId").Value))
                    {
                        AccountingPOSBodyDataNew bodyData = new AccountingPOSBodyDataNew(this);
                        // ProductId is required. The cached ProductList is tried first, and the
                        // database is queried only when no cached product has that id.
                        var prod = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();

                        if (prod != null && prod.Count > 0)
                        {
                            bodyData.Product = prod[0];
                        }
                        else
                        {
                            bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                        }

                        // Product and its Group are read without null checks, so the lookup must
                        // yield a product with a group.
                        bodyData.Description = bodyData.Product.Description;
                        bodyData.ProductGroup = bodyData.Product.Group.Name;
                        // ColorId, SizeId, ContraAccountId, CF, UnitId, MRP, Rate, DiscRate, Disc,
                        // ExecutiveId and LineInfo are read without presence checks, so every
                        // ProductsData element must carry them.
                        bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                        bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                        bodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        // An account with Id 0 means the row has no account of its own, so the
                        // header sales account is used instead.
                        if(bodyData.SalesAccount.Id == 0)
                        {
                            bodyData.SalesAccount = _headerData.SalesAccount;
                        }
                        bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                        // CF is the divisor for the pending quantities below; a CF of zero makes
                        // those decimal divisions throw DivideByZeroException.
                        bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);

                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            // The same PendingId value is stored both as PendingId and as
                            // AgainstRNo.
                            bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                            bodyData.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }

                        // For sales orders, the voucher details go straight into the PendingOrder
                        // fields. Each row that carries AgentId overwrites _headerData.Agent, so
                        // the last such row decides the header agent.
                        if (pendingType.Equals(PendingType.SalesOrder))
                        {
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                bodyData.PendingOrderVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }
                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                bodyData.PendingOrderDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillNo") != null)
                            {
                                bodyData.PendingOrderRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillDate") != null)
                            {
                                bodyData.PendingOrderRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                            }
                            if (productsDataXEle.Attribute("AgentId") != null)
                            {
                                _headerData.Agent = lh.GetCommonMstData(productsDataXEle.Attribute("AgentId").Value);
                            }
                        }
                        else if (pendingType.Equals(PendingType.WayBillAgainst))
                        {
                            // For way bills, the row's own voucher details go into the Pending
                            // fields, and the order behind the way bill is looked up afterwards to
                            // fill the PendingOrder fields.
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }
                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                bodyData.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillNo") != null)
                            {
                                bodyData.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillDate") != null)
                            {
                                bodyData.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                            }

                            // This is one database call per way-bill row, keyed by the voucher
                            // number just read. A row without PendingVNo passes a null voucher
                            // number.
                            var pendingorders = GetPendingOrdersList(bodyData.PendingVNo, pendingType);
                            if (pendingorders != null)
                            {
                                // Returned elements are matched by string equality of RNo, so both
                                // this element and every returned element must carry RNo. When
                                // several match, only the first is used.
                                var myxele = pendingorders.Elements().Where(x => x.Attribute("RNo").Value.Equals(productsDataXEle.Attribute("RNo").Value)).ToList();
                                if (myxele != null && myxele.Count > 0)
                                {
                                    if (myxele[0].Attribute("PendingVNo") != null)
                                    {
                                        bodyData.PendingOrderVNo = myxele[0].Attribute("PendingVNo").Value;
                                    }
                                    if (myxele[0].Attribute("PendingVNoDate") != null)
                                    {
                                        bodyData.PendingOrderDate = myxele[0].Attribute("PendingVNoDate").Value;
                                    }
                                    if (myxele[0].Attribute("RefBillNo") != null)
                                    {
                                        bodyData.PendingOrderRefBillNo = myxele[0].Attribute("RefBillNo").Value;
                                    }
                                    if (myxele[0].Attribute("RefBillDate") != null)
                                    {
                                        bodyData.PendingOrderRefBillDate = myxele[0].Attribute("RefBillDate").Value;
                                    }
                                }
                            }
                        }

                        if (productsDataXEle.Attribute("PendingQty") != null)
                        {
                            // Pending quantities arrive in base units and are divided by CF. For
                            // example, PendingBalanceQty 24 with CF 12 gives 2, and the block
                            // below then sets Qty 2 and QtyInBase 24.
                            bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / bodyData.CF;
                        }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                        }

                        if (productsDataXEle.Attribute("RouteId") != null)
                        {
                            // The RouteId attribute is stored as the row's Reason.
                            bodyData.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                        }
                        bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);

                        // A positive balance becomes Qty, and times CF QtyInBase, so the row opens
                        // with exactly the outstanding quantity. If the balance is zero or missing,
                        // the stored Qty and QtyInBase are used unchanged and are not divided by CF.
                        if (bodyData.PendingBalanceQty > 0)
                        {
                            bodyData.Qty = bodyData.PendingBalanceQty;
                            bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                        }
                        else
                        {
                            bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                            bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                        }

                        // For way bills, PAVPQty is AssVal per pending unit, using PendingQty
                        // after the CF division. For example, AssVal 500 with PendingQty 2 gives
                        // 250. When PendingQty is not positive, PAVPQty is left unset. For other
                        // types, AddlDuty is copied as is.
                        if (pendingType.Equals(PendingType.WayBillAgainst))
                        {
                            if (productsDataXEle.Attribute("AssVal") != null)
                            {
                                decimal value = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                                if (bodyData.PendingQty > 0)
                                    bodyData.PAVPQty = value / bodyData.PendingQty;
                            }
                        }
                        else
                        {
                            if (productsDataXEle.Attribute("AddlDuty") != null)
                            {
                                bodyData.PAVPQty = Convert.ToDecimal(productsDataXEle.Attribute("AddlDuty").Value);
                            }
                        }

                        // Every element of acceptedRejectedXele must carry RNo. When several
                        // elements match this row's position, the values from the last one remain.
                        if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements == true)
                        {
                            var acceptedOrRejectedListsOnThisRow = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(rNo)).ToList();
                            foreach (XElement myele in acceptedOrRejectedListsOnThisRow)
                            {
                                bodyData.AcceptedQty = Convert.ToDecimal(myele.Attribute("AcceptedQty").Value);
                                bodyData.RejectedQty = Convert.ToDecimal(myele.Attribute("RejectedQty").Value);
                            }
                        }

                        bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                        bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        // MRPAmount is Qty times MRP, for example 2 × 150 = 300.
                        // MRPAmountMinusGross reads Gross as it stands on bodyData after the
                        // assignments above.
                        bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                        bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;
                        bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;
                        bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                        bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);

                        // Tax rates are optional; a missing attribute leaves the row's default
                        // rate in place.
                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        {
                            bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                        }
                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        {
                            bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                        {
                            bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("VATRate") != null)
                        {
                            bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        }
                        if (productsDataXEle.Attribute("CSTRate") != null)
                        {
                            bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                        }

                        bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                        bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                        // The barcode takes the same text as LineInfo.
                        bodyData.Barcode = bodyData.LineInfo;

                        if (productsDataXEle.Attribute("Narration1") != null) bodyData.Narration1 = productsDataXEle.Attribute("Narration1").Value;

                        // With RMA enabled, each child element of the product element can override
                        // row fields. Children are applied in order, so for the same attribute the
                        // last child wins. Color and Size set here replace the values taken from
                        // the row's own attributes.
                        if (LoginUserOptions.EnableRMA == true)
                        {
                            if (productsDataXEle.HasElements == true)
                            {
                                foreach (XElement mySubXEle in productsDataXEle.Elements())
                                {
                                    if (mySubXEle.Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(mySubXEle.Attribute("ColorId").Value);
                                    if (mySubXEle.Attribute("SizeId") != null) bodyData.Size = lh.GetCommonMstData(mySubXEle.Attribute("SizeId").Value);
                                    if (mySubXEle.Attribute("BrandId") != null) bodyData.Brand = lh.GetCommonMstData(mySubXEle.Attribute("BrandId").Value);
                                    if (mySubXEle.Attribute("CategoryId") != null) bodyData.Category = lh.GetCommonMstData(mySubXEle.Attribute("CategoryId").Value);
                                    if (mySubXEle.Attribute("SubCategoryId") != null) bodyData.SubCategory = lh.GetCommonMstData(mySubXEle.Attribute("SubCategoryId").Value);
                                    if (mySubXEle.Attribute("ConsignmentNo") != null) bodyData.ConsignmentNo = mySubXEle.Attribute("ConsignmentNo").Value;
                                    if (mySubXEle.Attribute("PartNo2") != null) bodyData.PartNo2 = mySubXEle.Attribute("PartNo2").Value;

                                    if (mySubXEle.Attribute("PRate") != null)
                                    {
                                        bodyData.PRate = Convert.ToDecimal(mySubXEle.Attribute("PRate").Value);
                                    }
                                    if (mySubXEle.Attribute("SalesRate") != null)
                                    {
                                        bodyData.SalesRate = Convert.ToDecimal(mySubXEle.Attribute("SalesRate").Value);
                                        // SalesRate fills both SalesRate and SRate with the same
                                        // value.
                                        bodyData.SRate = Convert.ToDecimal(mySubXEle.Attribute("SalesRate").Value);
                                    }
                                    if (mySubXEle.Attribute("RatioWithVAT") != null)
                                    {
                                        bodyData.RatioWithVAT = Convert.ToDecimal(mySubXEle.Attribute("RatioWithVAT").Value);
                                    }
                                    if (mySubXEle.Attribute("RatioWithoutVAT") != null)
                                    {
                                        bodyData.RatioWithoutVAT = Convert.ToDecimal(mySubXEle.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (mySubXEle.Attribute("CurrencyId") != null)
                                    {
                                        bodyData.Currency = lh.GetCommonMstData(mySubXEle.Attribute("CurrencyId").Value);
                                    }
                                    if (mySubXEle.Attribute("ExchangeRate") != null)
                                    {
                                        bodyData.ExchangeRate = Convert.ToDecimal(mySubXEle.Attribute("ExchangeRate").Value);
                                    }
                                    if (mySubXEle.Attribute("ExpiryDate") != null)
                                    {
                                        bodyData.ExpiryDate = Convert.ToDateTime(mySubXEle.Attribute("ExpiryDate").Value);
                                        // ExpiryDateString is copied from ExpiryDateAsddMMyyyy
                                        // only after ExpiryDate has been assigned, so it reflects
                                        // the new date.
                                        bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                                    }
                                    if (mySubXEle.Attribute("MarginRate") != null)
                                    {
                                        bodyData.MarginPercentage = Convert.ToDecimal(mySubXEle.Attribute("MarginRate").Value);
                                    }

                                    if (mySubXEle.Attribute("RackId") != null) bodyData.Rack = lh.GetCommonMstData(mySubXEle.Attribute("RackId").Value);
                                    if (mySubXEle.Attribute("StyleNo") != null) bodyData.StyleNo = mySubXEle.Attribute("StyleNo").Value;
                                    if (mySubXEle.Attribute("UPLUG") != null) bodyData.UPLUG = Convert.ToInt32(mySubXEle.Attribute("UPLUG").Value);
                                }
                            }
                        }

                        // Stock balance uses the header's Branch, Location and StorageBin ids, so
                        // all three must be non-null here. The header filling sets Location and
                        // StorageBin only when the source carries positive ids.
                        bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                        // The row is added only after all its fields are set.
                        _bodyDataSource.Add(bodyData);
                    }
                }
            }
        }

        //Get SalesOrders
        public XElement GetPendingOrdersList(string voucherNo, PendingType pendingType)
        {
            // The result is null for any pending type other than WayBillAgainst, and also when the
            // database returns nothing.
            XElement GetPendingOrdersList = null;

            if (pendingType.Equals(PendingType.WayBillAgainst))
            {
                XElement voucherXEle = new XElement("Voucher");

                // The request is a Voucher element holding one VoucherData element with the
                // voucher number and the WayBill menu item id as an integer.
                XElement voucherDataXEle = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.WayBill)));
                voucherXEle.Add(voucherDataXEle);
                // The stored procedure name and transaction type are passed as the enum members'
                // names, and the result comes back as XML text.
                var gspPNOResult = new DataConnHelper().GetResultFromDataBase(SPName.GSP_PEND_ORDERS_PENDING.ToString(), voucherXEle, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(gspPNOResult))
                {
                    // XElement.Parse throws if the returned text is not well-formed XML.
                    GetPendingOrdersList = XElement.Parse(gspPNOResult);
                }
                else
                {
                    GetPendingOrdersList = null;
                }
            }

            return GetPendingOrdersList;
        }
        #endregion
    }
}

/*
 * Fills a point-of-sale voucher from pending sales orders and delivery notes held as XML, and
 * checks stock expiry for sale. The header comes from the first element of a pending list, but
 * only when exactly one list is selected. Body rows are built for each ProductsData element whose
 * PendingTypeId matches the requested type. For delivery notes, each row also queries
 * GetPendingOrdersList to find its originating order, and rows are totalled per delivery voucher
 * in _multipleDeliveriesDataSource. After rows exist,
 * DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess sets each bill's adjustment from the net
 * of the rows carrying its voucher number. Body rows read the header sales account, branch,
 * location and bin, so the header should be filled before the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Returns false when LoginUserOptions.DoNotAllowExpiryStockForSales is set,
        /// bvh.ValidationForAllBarcodeTypes accepts the product's IsSerialNoProduct value, and
        /// expiryDate is before the date from lh.GetServerDate(). Every other case returns true, so
        /// a true result lets the line through. Only the date parts are compared, so stock expiring
        /// today still returns true. The caller supplies both the product id and the date to test.
        /// </summary>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId, DateTime expiryDate)
        {
            bool Expired = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime ServerDate = lh.GetServerDate();
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    if (expiryDate.Date < ServerDate.Date)
                    {
                        Expired = false;
                    }
                }
            }
            return Expired;
        }
        /// <summary>
        /// Runs the same expiry test as DoNotAllowExpiryStockForSearchPanel, but on the current
        /// _articlesData line, using its product id and ExpiryDate. A product is exempt when its
        /// IsSerialNoProduct equals the SerialNoBarCode type, instead of going through bvh. With
        /// the option on, a non-serial line that expired yesterday gives false, and one expiring
        /// today gives true.
        /// </summary>
        public bool DoNotAllowExpiryStockForSMProducts()
        {
            bool Expired = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime ServerDate = lh.GetServerDate();
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(_articlesData.Product.Id));
                if (!(mstBaseUnitData.IsSerialNoProduct == Convert.ToInt32(BarcodeTypeId.SerialNoBarCode)))
                {
                    if (_articlesData.ExpiryDate.Date < ServerDate.Date)
                    {
                        Expired = false;
                    }
                }
            }
            return Expired;
        }
        /// <summary>
        /// Spreads the net of the loaded body rows over the bills in _billsAdjustmentsDataSource. A
        /// row belongs to a bill when its PendingOrderVNo equals the bill's VoucherNo, compared
        /// case-sensitively. Each bill gets the smaller of that net and its Balance, or zero when
        /// the net is not positive. Bills with no matching row keep their previous Adjustments.
        /// Nothing happens when either list is empty.
        /// </summary>
        public void DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess()
        {
            if (_billsAdjustmentsDataSource.Count > 0 && _bodyDataSource.Count > 0)
            {
                foreach (var _bills in _billsAdjustmentsDataSource)
                {
                    List<AccountingPOSBodyData> collection = _bodyDataSource.Where(x => x.PendingOrderVNo.Equals(_bills.VoucherNo)).ToList();
                    if (collection != null && collection.Count > 0)
                    {
                        // Net is summed over every row of this voucher, so several lines from one
                        // order count together against its single bill.
                        decimal net = collection.Sum(x => x.Net);
                        decimal tempNetAmount;
                        tempNetAmount = new decimal();
                        tempNetAmount = net;
                        if (tempNetAmount > 0)
                        {
                            decimal tempBalanceAmount = _bills.Balance;
                            // A net above the balance caps the adjustment at the balance: net 150
                            // against balance 100 adjusts 100.
                            if (tempNetAmount > tempBalanceAmount)
                            {
                                tempNetAmount = tempNetAmount - tempBalanceAmount;
                                _bills.Adjustments = tempBalanceAmount;
                            }
                            else
                            {
                                // A net at or below the balance is adjusted in full: net 80
                                // against balance 100 adjusts 80.
                                if (tempNetAmount == tempBalanceAmount)
                                {
                                    _bills.Adjustments = tempBalanceAmount;
                                }
                                else
                                {
                                    _bills.Adjustments = tempNetAmount;
                                }
                                tempNetAmount = tempNetAmount - _bills.Adjustments;
                            }
                        }
                        else
                        {
                            // A zero or negative net resets the adjustment to zero rather than
                            // leaving an older value in place.
                            _bills.Adjustments = 0;
                        }
                    }
                }
                // Called once after the loop, so the summary reflects every bill's new
                // Adjustments; it is skipped along with the loop when either list is empty.
                UpdateBillsAdjustmentsSummary();
            }

        }
        /// <summary>
        /// Copies header fields from the first child of dataXElement, and only when
        /// selectedPendingListsCount is exactly 1; with any other count, no header value changes.
        /// Each attribute is optional, and a missing one leaves the current header value. Id
        /// attributes apply only when they parse above zero, so an id of 0 never clears a
        /// selection. Most ids are passed with their matching loaded list to
        /// lh.GetCommonMstDataByGivenList.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                List<XElement> collection = dataXElement.Elements().ToList();
                if (collection != null && collection.Count > 0)
                {
                    // Convert.ToInt64 throws FormatException when an id attribute is present but
                    // not numeric, which stops the remaining header fields from being filled.
                    if (collection[0].Attribute("LocationId") != null && Convert.ToInt64(collection[0].Attribute("LocationId").Value) > 0)
                        _headerData.Location = lh.GetCommonMstDataByGivenList(collection[0].Attribute("LocationId").Value, LocationList);

                    if (collection[0].Attribute("BinId") != null && Convert.ToInt64(collection[0].Attribute("BinId").Value) > 0)
                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(collection[0].Attribute("BinId").Value, StorageBinList);

                    if (collection[0].Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(collection[0].Attribute("ExchangeRateTypeId").Value) > 0)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(collection[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);

                    // Convert.ToDateTime parses with the current culture, so the stored date text
                    // has to match it.
                    if (collection[0].Attribute("DueDate") != null)
                        _headerData.DueDate = Convert.ToDateTime(collection[0].Attribute("DueDate").Value);

                    // The contra account is fetched by id through lh first and only then checked
                    // against SalesAccountList, unlike the other ids, which are resolved straight
                    // from their lists.
                    if (collection[0].Attribute("ContraAccountId") != null && Convert.ToInt64(collection[0].Attribute("ContraAccountId").Value) > 0)
                    {
                        CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(collection[0].Attribute("ContraAccountId").Value);
                        _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(commonMstData, SalesAccountList);
                    }
                    if (collection[0].Attribute("TaxClassId") != null && Convert.ToInt64(collection[0].Attribute("TaxClassId").Value) > 0)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(collection[0].Attribute("TaxClassId").Value, TaxClassList);

                    if (collection[0].Attribute("PriceListId") != null && Convert.ToInt64(collection[0].Attribute("PriceListId").Value) > 0)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(collection[0].Attribute("PriceListId").Value, PriceListList);

                    if (collection[0].Attribute("VoucherTypeId") != null && Convert.ToInt64(collection[0].Attribute("VoucherTypeId").Value) > 0)
                        _headerData.VoucherType = lh.GetCommonMstDataByGivenList(collection[0].Attribute("VoucherTypeId").Value, VoucherTypeList);

                    if (collection[0].Attribute("AgentId") != null && Convert.ToInt64(collection[0].Attribute("AgentId").Value) > 0)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(collection[0].Attribute("AgentId").Value, AgentList);

                    if (collection[0].Attribute("TransporterId") != null && Convert.ToInt64(collection[0].Attribute("TransporterId").Value) > 0)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(collection[0].Attribute("TransporterId").Value, TransporterList);

                    if (collection[0].Attribute("ExecutiveId") != null && Convert.ToInt64(collection[0].Attribute("ExecutiveId").Value) > 0)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(collection[0].Attribute("ExecutiveId").Value, ExecutiveList);
                    if (collection[0].Attribute("RefBillNo") != null)
                        _headerData.RefBillNo = collection[0].Attribute("RefBillNo").Value;
                    if (collection[0].Attribute("RefBillDate") != null)
                        _headerData.RefBillDate = Convert.ToDateTime(collection[0].Attribute("RefBillDate").Value);

                    if (collection[0].Attribute("LRNo") != null)
                        _headerData.LRNo = collection[0].Attribute("LRNo").Value;
                    if (collection[0].Attribute("LRDate") != null)
                        _headerData.LRDate = Convert.ToDateTime(collection[0].Attribute("LRDate").Value);

                    // Broker, WayBill, Vehicle and Driver are each written to two header fields;
                    // Address1, Address2, Address3 and Email receive the same text respectively.
                    if (collection[0].Attribute("Broker") != null)
                    {
                        _headerData.Broker = collection[0].Attribute("Broker").Value;
                        _headerData.Address1 = _headerData.Broker;
                    }
                    if (collection[0].Attribute("WayBill") != null)
                    {
                        _headerData.Waybill = collection[0].Attribute("WayBill").Value;
                        _headerData.Address2 = _headerData.Waybill;
                    }
                    if (collection[0].Attribute("Vehicle") != null)
                    {
                        _headerData.Vehicle = collection[0].Attribute("Vehicle").Value;
                        _headerData.Address3 = _headerData.Vehicle;
                    }
                    if (collection[0].Attribute("Driver") != null)
                    {
                        _headerData.Driver = collection[0].Attribute("Driver").Value;
                        _headerData.Email = _headerData.Driver;
                    }
                    if (collection[0].Attribute("Remarks") != null)
                        _headerData.Remarks = collection[0].Attribute("Remarks").Value;
                }
            }
        }
        /// <summary>
        /// Returns the VoucherPendingDetailsReport result for one delivery-note voucher as parsed
        /// XML. The request has the shape Voucher containing VoucherData with VoucherNo and the
        /// delivery-notes MenuItemId. It is sent through dch.GetResultFromDataBase with the
        /// SelectDynamic transaction type. Any pending type other than PendingDeliveryNote returns
        /// null without a call, and so does a null or empty result.
        /// </summary>
        public XElement GetPendingOrdersList(string voucherNo, PendingType pendingType)
        {
            XElement responseXelem = null;
            if (pendingType.Equals(PendingType.PendingDeliveryNote))
            {
                XElement purchaseOrderEle = new XElement("Voucher");
                XElement subEle = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DeliveryNotes_TDL)));
                purchaseOrderEle.Add(subEle);

                string strXml = dch.GetResultFromDataBase(SPName.VoucherPendingDetailsReport.ToString(), purchaseOrderEle, TransType.SelectDynamic.ToString());

                if (!string.IsNullOrEmpty(strXml))
                {
                    // XElement.Parse throws XmlException when the returned text is not well-formed
                    // XML.
                    responseXelem = XElement.Parse(strXml);
                }
                else
                {
                    responseXelem = null;
                }
            }
            return responseXelem;
        }

        /// <summary>
        /// Builds AccountingPOSBodyData rows from the ProductsData children of productsXEle whose
        /// PendingTypeId equals pendingType and appends them to _bodyDataSource. ClearingRequired
        /// empties the list first; false lets rows from several calls accumulate. Several
        /// attributes are read without a null check, such as ProductId, ColorId, SizeId,
        /// ContraAccountId, CF, UnitId, MRP, Rate, DiscRate, Disc, ExecutiveId and LineInfo. A
        /// missing one throws NullReferenceException partway, with earlier rows already added.
        /// acceptedRejectedXele may be null.
        /// </summary>
        public void BodyFillingValuesForPendingSalesOrders(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            // index counts every child element, not only matching ProductsData ones, so i is the
            // 1-based position in productsXEle. It is the key for the accepted and rejected
            // quantities below: for children ProductsData, Other, ProductsData, the second product
            // row gets i = 3.
            int index = 0;
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                int i = ++index;
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    if (productsDataXEle.Attribute("PendingTypeId") != null && Convert.ToInt32(pendingType) == Convert.ToInt32(productsDataXEle.Attribute("PendingTypeId").Value))
                    {
                        AccountingPOSBodyData _posBodyData = new AccountingPOSBodyData(this);
                        // The loaded ProductList is searched first; only a product id missing from
                        // it is fetched through lh.GetMasterDataFromDataBaseUsingMstId.
                        List<CommonMstData> collection = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                        if (collection != null && collection.Count > 0)
                        {
                            _posBodyData.Product = collection[0];
                        }
                        else
                        {
                            _posBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                        }
                        _posBodyData.Description = _posBodyData.Product.Description;
                        _posBodyData.ProductGroup = _posBodyData.Product.Group.Name;
                        _posBodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                        _posBodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                        _posBodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        // When the row's ContraAccountId resolves to Id 0, the header sales
                        // account is used instead, which is why the header should be filled before
                        // the body.
                        if (_posBodyData.SalesAccount.Id == 0)
                        {
                            _posBodyData.SalesAccount = _headerData.SalesAccount;
                        }
                        _posBodyData.PendingTypeId = Convert.ToInt32(pendingType);
                        _posBodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            // PendingId is stored twice, as PendingId and as AgainstRNo.
                            _posBodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                            _posBodyData.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }
                        // For sales orders, the row's own voucher fields go into the PendingOrder
                        // fields, which DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess
                        // matches bills on.
                        if (pendingType.Equals(PendingType.PendingSalesOrder))
                        {
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                _posBodyData.PendingOrderVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }
                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                _posBodyData.PendingOrderDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillNo") != null)
                            {
                                _posBodyData.PendingOrderRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillDate") != null)
                            {
                                _posBodyData.PendingOrderRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                            }
                            // AgentId overwrites the header agent for each row that carries it, so
                            // with several rows the last one's agent remains.
                            if (productsDataXEle.Attribute("AgentId") != null)
                            {
                                _headerData.Agent = lh.GetCommonMstData(productsDataXEle.Attribute("AgentId").Value);
                            }
                        }
                        else if (pendingType.Equals(PendingType.PendingDeliveryNote))
                        {
                            // For delivery notes, the row's voucher fields go into the Pending
                            // fields, and the PendingOrder fields are filled from the lookup that
                            // follows.
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                _posBodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }
                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                _posBodyData.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillNo") != null)
                            {
                                _posBodyData.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillDate") != null)
                            {
                                _posBodyData.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                            }
                            // Makes one database call per delivery-note row. The delivery
                            // voucher's pending details are fetched, and the element with the same
                            // RNo supplies the PendingOrder fields, so bills adjustment can also
                            // match delivery rows. Every returned element must have an RNo
                            // attribute.
                            XElement pendingOrderData = GetPendingOrdersList(_posBodyData.PendingVNo, pendingType);
                            if (pendingOrderData != null)
                            {
                                List<XElement> ele = pendingOrderData.Elements().Where(x => x.Attribute("RNo").Value.Equals(productsDataXEle.Attribute("RNo").Value)).ToList();
                                if (ele != null && ele.Count > 0)
                                {
                                    if (ele[0].Attribute("PendingVNo") != null)
                                    {
                                        _posBodyData.PendingOrderVNo = ele[0].Attribute("PendingVNo").Value;
                                    }
                                    if (ele[0].Attribute("PendingVNoDate") != null)
                                    {
                                        _posBodyData.PendingOrderDate = ele[0].Attribute("PendingVNoDate").Value;
                                    }
                                    if (ele[0].Attribute("RefBillNo") != null)
                                    {
                                        _posBodyData.PendingOrderRefBillNo = ele[0].Attribute("RefBillNo").Value;
                                    }
                                    if (ele[0].Attribute("RefBillDate") != null)
                                    {
                                        _posBodyData.PendingOrderRefBillDate = ele[0].Attribute("RefBillDate").Value;
                                    }
                                }
                            }
                        }
                        // PendingQty and PendingBalanceQty are divided by CF to get line units: 24
                        // with CF 12 gives 2, and QtyInBase below turns that back into 24. CF must
                        // be non-zero here, because decimal division by zero throws
                        // DivideByZeroException.
                        if (productsDataXEle.Attribute("PendingQty") != null)
                        {
                            _posBodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / _posBodyData.CF;
                        }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            _posBodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / _posBodyData.CF;
                        }
                        if (productsDataXEle.Attribute("RouteId") != null)
                        {
                            _posBodyData.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                        }
                        _posBodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                        // The remaining pending balance is preferred. The posted Qty is used only
                        // when no balance is left. QtyInBase is the balance in the line unit
                        // multiplied by CF.
                        if (_posBodyData.PendingBalanceQty > 0)
                        {
                            _posBodyData.Qty = _posBodyData.PendingBalanceQty;
                            _posBodyData.QtyInBase = _posBodyData.PendingBalanceQty * _posBodyData.CF;
                        }
                        else
                        {
                            _posBodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                            _posBodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                        }
                        // PendingTypeId decides how PAVPQty is set. For a delivery note it is the
                        // AssVal total divided by PendingQty in line units: 500 over 4 gives 125.
                        // It is left untouched when PendingQty is not positive. For other types,
                        // AddlDuty is taken as it is.
                        int status = _posBodyData.PendingTypeId;
                        if (status.Equals(Convert.ToInt32(PendingType.PendingDeliveryNote)))
                        {
                            if (productsDataXEle.Attribute("AssVal") != null)
                            {
                                decimal PAVP = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                                if (_posBodyData.PendingQty > 0)
                                    _posBodyData.PAVPQty = PAVP / _posBodyData.PendingQty;
                            }
                        }
                        else
                        {
                            if (productsDataXEle.Attribute("AddlDuty") != null)
                            {
                                _posBodyData.PAVPQty = Convert.ToDecimal(productsDataXEle.Attribute("AddlDuty").Value);
                            }
                        }

                        if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                        {
                            // Elements are matched on RNo equal to i, the position counted above,
                            // and if several match, the last one's quantities remain. Each
                            // matching element must have RNo, AcceptedQty and RejectedQty
                            // attributes.
                            List<XElement> collection2 = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(i)).ToList();
                            foreach (XElement item in collection2)
                            {
                                _posBodyData.AcceptedQty = Convert.ToDecimal(item.Attribute("AcceptedQty").Value);
                                _posBodyData.RejectedQty = Convert.ToDecimal(item.Attribute("RejectedQty").Value);
                            }
                        }
                        _posBodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                        _posBodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);

                        // MRPAmount uses the final Qty: Qty 2 at MRP 50 gives 100, and with Rate
                        // 45, MRPMinusRate is 5. Gross is not assigned in this method, so
                        // MRPAmountMinusGross uses whatever Gross the row reports at this point.
                        _posBodyData.MRPAmount = _posBodyData.Qty * _posBodyData.MRP;
                        _posBodyData.MRPMinusRate = _posBodyData.MRP - _posBodyData.Rate;
                        _posBodyData.MRPAmountMinusGross = _posBodyData.MRPAmount - _posBodyData.Gross;
                        _posBodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                        _posBodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                        // The tax rates are optional; a missing one leaves the row's existing
                        // value.
                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        {
                            _posBodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                        }
                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        {
                            _posBodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                        {
                            _posBodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("VATRate") != null)
                        {
                            _posBodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        }
                        if (productsDataXEle.Attribute("CSTRate") != null)
                        {
                            _posBodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                        }
                        _posBodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                        _posBodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                        // The barcode is the LineInfo text itself.
                        _posBodyData.Barcode = _posBodyData.LineInfo;
                        if (productsDataXEle.Attribute("Narration1") != null)
                            _posBodyData.Narration1 = productsDataXEle.Attribute("Narration1").Value;

                        // With EnableRMA on, each child element of the product row may override
                        // values set above. Children are applied in document order, so a later
                        // child wins for the same attribute, and Color and Size here replace the
                        // ones read from the row.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (productsDataXEle.HasElements)
                            {
                                foreach (XElement rmaXelem in productsDataXEle.Elements())
                                {
                                    if (rmaXelem.Attribute("ColorId") != null)
                                        _posBodyData.Color = lh.GetCommonMstData(rmaXelem.Attribute("ColorId").Value);
                                    if (rmaXelem.Attribute("SizeId") != null)
                                        _posBodyData.Size = lh.GetCommonMstData(rmaXelem.Attribute("SizeId").Value);
                                    if (rmaXelem.Attribute("BrandId") != null)
                                        _posBodyData.Brand = lh.GetCommonMstData(rmaXelem.Attribute("BrandId").Value);
                                    if (rmaXelem.Attribute("CategoryId") != null)
                                        _posBodyData.Category = lh.GetCommonMstData(rmaXelem.Attribute("CategoryId").Value);
                                    if (rmaXelem.Attribute("SubCategoryId") != null)
                                        _posBodyData.SubCategory = lh.GetCommonMstData(rmaXelem.Attribute("SubCategoryId").Value);
                                    if (rmaXelem.Attribute("ConsignmentNo") != null)
                                        _posBodyData.ConsignmentNo = rmaXelem.Attribute("ConsignmentNo").Value;
                                    if (rmaXelem.Attribute("PartNo2") != null)
                                        _posBodyData.PartNo2 = rmaXelem.Attribute("PartNo2").Value;
                                    if (rmaXelem.Attribute("PRate") != null)
                                    {
                                        _posBodyData.PRate = Convert.ToDecimal(rmaXelem.Attribute("PRate").Value);
                                    }
                                    if (rmaXelem.Attribute("SalesRate") != null)
                                    {
                                        // SalesRate fills both SalesRate and SRate with the same
                                        // value.
                                        _posBodyData.SalesRate = Convert.ToDecimal(rmaXelem.Attribute("SalesRate").Value);
                                        _posBodyData.SRate = Convert.ToDecimal(rmaXelem.Attribute("SalesRate").Value);
                                    }
                                    if (rmaXelem.Attribute("RatioWithVAT") != null)
                                    {
                                        _posBodyData.RatioWithVAT = Convert.ToDecimal(rmaXelem.Attribute("RatioWithVAT").Value);
                                    }
                                    if (rmaXelem.Attribute("RatioWithoutVAT") != null)
                                    {
                                        _posBodyData.RatioWithoutVAT = Convert.ToDecimal(rmaXelem.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (rmaXelem.Attribute("CurrencyId") != null)
                                    {
                                        _posBodyData.Currency = lh.GetCommonMstData(rmaXelem.Attribute("CurrencyId").Value);
                                    }
                                    if (rmaXelem.Attribute("ExchangeRate") != null)
                                    {
                                        _posBodyData.ExchangeRate = Convert.ToDecimal(rmaXelem.Attribute("ExchangeRate").Value);
                                    }
                                    if (rmaXelem.Attribute("ExpiryDate") != null)
                                    {
                                        // ExpiryDate is set before ExpiryDateAsddMMyyyy is read,
                                        // so the string reflects the new date.
                                        _posBodyData.ExpiryDate = Convert.ToDateTime(rmaXelem.Attribute("ExpiryDate").Value);
                                        _posBodyData.ExpiryDateString = _posBodyData.ExpiryDateAsddMMyyyy;
                                    }
                                    if (rmaXelem.Attribute("MarginRate") != null)
                                    {
                                        _posBodyData.MarginPercentage = Convert.ToDecimal(rmaXelem.Attribute("MarginRate").Value);
                                    }
                                    if (rmaXelem.Attribute("RackId") != null)
                                        _posBodyData.Rack = lh.GetCommonMstData(rmaXelem.Attribute("RackId").Value);
                                    if (rmaXelem.Attribute("StyleNo") != null)
                                        _posBodyData.StyleNo = rmaXelem.Attribute("StyleNo").Value;
                                    if (rmaXelem.Attribute("UPLUG") != null)
                                        _posBodyData.UPLUG = Convert.ToInt32(rmaXelem.Attribute("UPLUG").Value);
                                }
                            }
                        }
                        // Reads the Ids of the header Branch, Location and StorageBin directly, so
                        // all three must be set. The balance is computed for each row with its
                        // resolved product.
                        _posBodyData.Balance = _posBodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _posBodyData.Product);
                        // Delivery totals are updated before the row is appended, using the row's
                        // Qty and Net as they stand at this point.
                        if (pendingType.Equals(PendingType.PendingDeliveryNote))
                            FillingForMultipleDeliveriesVoucherDetails(_posBodyData);
                        _bodyDataSource.Add(_posBodyData);
                    }

                }
            }
        }

        /// <summary>
        /// Keeps one total per delivery voucher in _multipleDeliveriesDataSource. The first entry
        /// whose VoucherNo matches the row's PendingVNo, ignoring case, gets the row's Qty and Net
        /// added; otherwise a new entry is created. Two rows from one delivery with Qty 3 and 2
        /// give one entry with Qty 5. PendingVNo must be non-null for the ToLower call.
        /// </summary>
        void FillingForMultipleDeliveriesVoucherDetails(AccountingPOSBodyData data)
        {
            if (_multipleDeliveriesDataSource != null && _multipleDeliveriesDataSource.Count > 0)
            {
                List<AccountingPOSMCPVNOBodyData> collection = _multipleDeliveriesDataSource.Where(x => x.VoucherNo.ToLower().Equals(data.PendingVNo.ToLower())).ToList();
                if (collection != null && collection.Count > 0)
                {
                    collection[0].Qty += data.Qty;
                    collection[0].Net += data.Net;
                }
                else
                {
                    FillingDeliveriesData(data);
                }
            }
            else
            {
                FillingDeliveriesData(data);
            }
        }
        /// <summary>
        /// Starts a new delivery total from one row; the list must already exist, because Add is
        /// called on it directly.
        /// </summary>
        void FillingDeliveriesData(AccountingPOSBodyData data)
        {
            AccountingPOSMCPVNOBodyData deliveriesData = new AccountingPOSMCPVNOBodyData();
            deliveriesData.VoucherNo = data.PendingVNo;
            deliveriesData.Qty = data.Qty;
            deliveriesData.Net = data.Net;
            _multipleDeliveriesDataSource.Add(deliveriesData);
        }
        /// <summary>
        /// Loads a copied voucher in a fixed order: header, then body rows, then customer details,
        /// and the summary last so totals come from the filled rows. All three fill steps read the
        /// same XElement.
        /// </summary>
        public void FillingForMultipleCopyVNo(XElement Xele)
        {
            HeaderFillingValuesForMultipleCopyVNo(Xele);
            BodyFillingValuesMultipleCopyVno(Xele, false);
            CollectionValuesFillingProcessForCustomerDetailsForCopyVno(Xele);
            UpdateSummaryData();
        }
    }
}
